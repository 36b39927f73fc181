/*
 * Carries polygons for one channel and media id, with an event time and session ids. Each polygon
 * has a type, id, ROI id, type name and unsigned x/y points.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CommonLib.Control
{
    [Serializable()]
    public class VAMMetaInfo : BaseCommand
    {
        public ushort m_nCh = 0;
        public UInt32 m_nMediaID = 0;
        public UInt32 m_nEventTime = 0;
        public List<UInt32> m_lstSessID = new List<uint>();

        [Serializable()]
        public class PointInfo
        {
            public UInt32 m_x = 0;
            public UInt32 m_y = 0;
        }

        [Serializable()]
        public class PolygonInfo
        {
            public ushort m_nPolyType = 0;
            public ushort m_nPolyID = 0;
            public ushort m_nRoiID = 0;
            public string m_strPolyType = "";

            public List<PointInfo> m_lstPoint = new List<PointInfo>();
        }

        public List<PolygonInfo> m_lstPolygonInfo = new List<PolygonInfo>();

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares m_lstSessID, m_lstPolygonInfo and every
        /// PolygonInfo in it with the original.
        /// </summary>
        public VAMMetaInfo Copy()
        {
            return (VAMMetaInfo)MemberwiseClone();
        }
    }
}
