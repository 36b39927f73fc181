/*
 * Holds one drawable shape in video coordinates: its figure type, event type, point list, source
 * video size, selection, hover and error flags, and a start and end time. The positional
 * constructor seeds the point list with a single point, and Dispose empties and releases that list
 * and zeroes the position and size fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CommonLib;

namespace XTile
{    
    public class Figure : IDisposable
    {
        /// <summary>
        /// Members after BACKUP_MASK_RECT are numbered implicitly: DATETIME is 7, FIGURE_CHAR 8,
        /// FIGURE_TYPE_PRIVACY 9, FIG_PRIVACYZONE an alias of that same 9, and
        /// FIG_OBJECULATION_AREA 10.
        /// </summary>
        public enum FIGURE_TYPE
        {
            NONE            = 0,
            ROI_RECT        = 1,
            ROI_LINE        = 2,
            ROI_POLY        = 3,
            EX_POLY         = 4,
            MASK_RECT       = 5,
            BACKUP_MASK_RECT= 6,
            DATETIME,
            FIGURE_CHAR,
            FIGURE_TYPE_PRIVACY,
            FIG_PRIVACYZONE = FIGURE_TYPE_PRIVACY,
            FIG_OBJECULATION_AREA
        }
        /// <summary>
        /// Every listed value is zero or a distinct power of two.
        /// </summary>
        public enum EVENT_TYPE
        {
            NONE        = 0,
            MOTION          = 2,
            ENTER           = 4,
            EXIT            = 8,
            LEFT            = 32,
            RIGHT           = 64,
        }

        public EVENT_TYPE               m_nEventType;
        public FIGURE_TYPE              m_nFigureType = FIGURE_TYPE.ROI_RECT;    
        public List<Point>              m_lstPoints;
        public Point                    m_PosTemp = new Point(0, 0);    
        public Size                     m_SizeOrg = new Size(1, 1);
        public bool                     m_bSeleted = false;
        public bool                     m_bOvered = false;
        public bool                     m_bError = false;
        public SYSTEM_TIME              m_tStart = new SYSTEM_TIME();
        public SYSTEM_TIME              m_tEnd = new SYSTEM_TIME();
     
        /// <summary>
        /// Leaves the event type at its zero value NONE and the figure type at the field default
        /// ROI_RECT.
        /// </summary>
        public Figure()
        {
            m_lstPoints = new List<Point>();
        }
        public Figure(int PosX, int PosY, FIGURE_TYPE type, Size VideoSize)
        {
            m_lstPoints = new List<Point>();
            Point pointTemp = new Point(PosX, PosY);
            m_lstPoints.Add(pointTemp);
            m_nFigureType = type;
            m_nEventType = EVENT_TYPE.NONE;
            m_SizeOrg = VideoSize;
        }

        /// <summary>
        /// After this runs the point list is null, so the figure must not be used to hold points
        /// again.
        /// </summary>
        public void Dispose()
        {
            if (m_lstPoints != null)
            {
                m_lstPoints.Clear();
                m_lstPoints = null;
            }
            m_PosTemp.X = 0;
            m_PosTemp.Y = 0;
            m_SizeOrg.Width = 0;            
            m_SizeOrg.Height = 0;
            m_bSeleted = false;
            m_bOvered = false;            
        }
    }
}
