using System;
using System.Xml.Serialization;

namespace Common.Xml
{
    // One disk of a DiskInfoList record (the units library's DiskInfo as XML).
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class DiskInfo
    {
        public uint DriveType { get; set; }
        public string Name { get; set; }
        public string VolumeName { get; set; }
        public ulong FreeSpace { get; set; }
        public ulong UsedSpace { get; set; }
        public ulong TotalSpace { get; set; }
        public uint DiskStatus { get; set; }
        public uint FormatStatus { get; set; }
        public uint StorageUID { get; set; }
        public string DeviceID { get; set; }
    }
}
