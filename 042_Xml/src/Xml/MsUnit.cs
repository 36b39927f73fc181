using System;
using System.Xml.Serialization;

namespace Xml
{
    // The unit part of the Ms* XML records (MsAlarmIn, MsAlarmOut, MsCamera, MsDevice and Common.Xml's
    // MsVideo, MsSchedule, MsScheduleLine, Holiday, MsVendor): the base fields of a unit.
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MsUnit
    {
        public uint UID { get; set; }
        public uint Type { get; set; }
        public int DepthP { get; set; }
        public int DepthL { get; set; }
        public uint ParentPID { get; set; }
        public uint ParentLID { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
        public string Description { get; set; }
    }
}
