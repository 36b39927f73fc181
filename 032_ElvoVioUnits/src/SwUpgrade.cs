/*
 * Serializable control holding a unit type, a file name, a file size and a progress counter; the
 * numbers start at zero and the name starts empty.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class SwUpgrade : BaseCtrl
    {
        public UNIT_TYPE m_nUnitType;
        public string m_strFileName;
        public uint m_nFileSize;
        public uint m_nProgress;

        public SwUpgrade()
        {
            this.m_nUnitType = UNIT_TYPE.NONE;
            this.m_nFileSize = 0u;
            this.m_nProgress = 0u;
            this.m_strFileName = "";
        }
    }
}
