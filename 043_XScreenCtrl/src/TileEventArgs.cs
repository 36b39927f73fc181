/*
 * Event data reporting a screen ID and a tile status, fixed by the two-argument constructor and
 * read back only through get-only properties.
 */
using System;
using CommonLib.Control;

namespace XScreenCtrl
{
    public class TileEventArgs : EventArgs
    {
        private uint                    m_nScreenID;
         private TileStatus m_Status;    

        /// <summary>
        /// Leaves the screen ID at 0 and the status at its default value, and no setter can change
        /// them later.
        /// </summary>
        public TileEventArgs()
        {
        }

        public TileEventArgs(uint nScreenID, TileStatus Status)
        {
            m_nScreenID = nScreenID;
            m_Status = Status;
        }

        public uint nScreenID
        {
            get
            {
                return m_nScreenID;
            }
        }
        public  TileStatus Status
        {
            get
            {
                return m_Status;
            }
        }
    }
}
