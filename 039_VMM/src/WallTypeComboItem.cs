/*
 * Wraps a WALL_TYPE as a combo box item: ToString supplies the text shown for it, and GetComboType
 * returns the wrapped value.
 */
using CommonLib;

namespace VMM
{
    public class WallTypeComboItem
    {
        private WALL_TYPE m_wallType;

        public WallTypeComboItem(WALL_TYPE wallType)
        {
            m_wallType = wallType;
        }

        public override string ToString()
        {
            return m_wallType.ToString();
        }

        public WALL_TYPE GetComboType()
        {
            return m_wallType;
        }
    }
}
