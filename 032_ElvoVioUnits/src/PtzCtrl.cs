/*
 * Serializable control holding a PTZ command and action, with integer parameter groups for plain
 * moves, area zoom, tour, and click or drag moves, plus a list of index and name items. The
 * constructor sets the command to NONE, zeroes most of the integers and creates an empty item
 * list.
 */
using System;
using System.Collections.Generic;

namespace ElvoVio.Units
{
    [Serializable]
    public class PtzCtrl : BaseCtrl
    {
        /// <summary>
        /// One entry of m_lstItem: a numeric index that starts at 0 and a name that starts empty.
        /// </summary>
        public class ListItem
        {
            public uint m_nIndex;
            public string m_strName;
            public ListItem()
            {
                m_nIndex = 0;
                m_strName = "";
            }
        }

        // Command
        public PTZ_COMMAND m_nCommand;

        // Controller
        public PTZ_ACTION m_nAction;
        public int m_nX;
        public int m_nY;
        public int m_nZ;
        public int m_nParam;

        // Infomation
        public List<PtzCtrl.ListItem> m_lstItem;

        // Area Zoom
        public int m_nX1;
        public int m_nY1;
        public int m_nX2;
        public int m_nY2;

        // Tour
        public int m_nTileWidth;
        public int m_nTileHeight;
        public int m_nHistory;

        // NETaPS PTZ move by mouse click
        public int m_nPan;
        public int m_nTilt;
        public int m_nZoom;
        // NETaPS PTZ move by mouse drag
        public int m_nFrameWidth;
        public int m_nFrameHeight;
                
        /// <summary>
        /// m_nAction, m_nParam, m_nPan, m_nTilt and m_nZoom are not set here, so they keep their
        /// default values: 0 for the ints and the zero value for the enum.
        /// </summary>
        public PtzCtrl()
        {
            this.m_nCommand = PTZ_COMMAND.NONE;
            this.m_nX = 0;
            this.m_nY = 0;
            this.m_nZ = 0;
            this.m_nX1 = 0;
            this.m_nY1 = 0;
            this.m_nX2 = 0;
            this.m_nY2 = 0;
            this.m_nTileWidth = 0;
            this.m_nTileHeight = 0;
            this.m_nHistory = 0;
            this.m_nFrameWidth = 0;
            this.m_nFrameHeight = 0;
            this.m_lstItem = new List<PtzCtrl.ListItem>();
        }
    }
}
