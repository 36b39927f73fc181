using System;
using Common.Xml;
using Xml;

namespace Common.Xml
{
    /// <summary>
    /// MsVideo
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsVideo
    {

        private MsUnit msUnitField;

        private string oIDField;

        private uint unitCapField;

        private uint unitCap2Field;

        private uint unitCap3Field;

        private uint videoInfoSizeField;

        private MsVideoInfo msVideoInfoField;

        private uint fisheyeLensTypeField;

        private uint fisheyeLensLocationField;

        private uint fisheyeViewModeField;

        private MsFishEyeSubMenu[] msFishEyeSubMenuField;

        public MsUnit MsUnit
        {
            get
            {
                return this.msUnitField;
            }
            set
            {
                this.msUnitField = value;
            }
        }

        public string OID
        {
            get
            {
                return this.oIDField;
            }
            set
            {
                this.oIDField = value;
            }
        }

        public uint UnitCap
        {
            get
            {
                return this.unitCapField;
            }
            set
            {
                this.unitCapField = value;
            }
        }

        public uint UnitCap2
        {
            get
            {
                return this.unitCap2Field;
            }
            set
            {
                this.unitCap2Field = value;
            }
        }

        public uint UnitCap3
        {
            get
            {
                return this.unitCap3Field;
            }
            set
            {
                this.unitCap3Field = value;
            }
        }

        public uint VideoInfoSize
        {
            get
            {
                return this.videoInfoSizeField;
            }
            set
            {
                this.videoInfoSizeField = value;
            }
        }

        public MsVideoInfo MsVideoInfo
        {
            get
            {
                return this.msVideoInfoField;
            }
            set
            {
                this.msVideoInfoField = value;
            }
        }

        public uint FisheyeLensType
        {
            get
            {
                return this.fisheyeLensTypeField;
            }
            set
            {
                this.fisheyeLensTypeField = value;
            }
        }

        public uint FisheyeLensLocation
        {
            get
            {
                return this.fisheyeLensLocationField;
            }
            set
            {
                this.fisheyeLensLocationField = value;
            }
        }

        public uint FisheyeViewMode
        {
            get
            {
                return this.fisheyeViewModeField;
            }
            set
            {
                this.fisheyeViewModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("MsFishEyeSubMenu")]
        public MsFishEyeSubMenu[] MsFishEyeSubMenu
        {
            get
            {
                return this.msFishEyeSubMenuField;
            }
            set
            {
                this.msFishEyeSubMenuField = value;
            }
        }
    }

    /// <summary>
    /// MsVideoInfo
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsVideoInfo
    {

        private ushort codecCountField;

        private ushort currentCocecIDField;

        private MsCodecInfo[] msCodecInfoField;

        public ushort CodecCount
        {
            get
            {
                return this.codecCountField;
            }
            set
            {
                this.codecCountField = value;
            }
        }

        public ushort CurrentCocecID
        {
            get
            {
                return this.currentCocecIDField;
            }
            set
            {
                this.currentCocecIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("MsCodecInfo")]
        public MsCodecInfo[] MsCodecInfo
        {
            get
            {
                return this.msCodecInfoField;
            }
            set
            {
                this.msCodecInfoField = value;
            }
        }
    }
    /// <summary>
    /// MsCodecInfo
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsCodecInfo
    {

        private ushort codecIDField;

        private uint changedItmeField;

        private uint codecTypeField;
        
        private ushort qualityCountField;

        private ushort qualityValueField;

        private ushort compressionCountField;

        private ushort compressionValueField;

        private ushort frameRateValueField;

        private ushort bitrateControlCountField;

        private ushort bitrateControlValueField;

        private ushort bitrateValueField;

        private ushort gopSizeMinField;

        private ushort gopSizeMaxField;

        private ushort gopSizeValueField;

        private ushort resolutionInfoCountField;

        private ushort resolutionInofValueField;

        private ushort profileModeField;

        private MsResolution[] msResolutionField;

        public ushort CodecID
        {
            get
            {
                return this.codecIDField;
            }
            set
            {
                this.codecIDField = value;
            }
        }

        public uint ChangedItme
        {
            get
            {
                return this.changedItmeField;
            }
            set
            {
                this.changedItmeField = value;
            }
        }


        public uint CodecType
        {
            get
            {
                return this.codecTypeField;
            }
            set
            {
                this.codecTypeField = value;
            }
        }
        
        public ushort QualityCount
        {
            get
            {
                return this.qualityCountField;
            }
            set
            {
                this.qualityCountField = value;
            }
        }

        public ushort QualityValue
        {
            get
            {
                return this.qualityValueField;
            }
            set
            {
                this.qualityValueField = value;
            }
        }

        public ushort CompressionCount
        {
            get
            {
                return this.compressionCountField;
            }
            set
            {
                this.compressionCountField = value;
            }
        }

        public ushort CompressionValue
        {
            get
            {
                return this.compressionValueField;
            }
            set
            {
                this.compressionValueField = value;
            }
        }

        public ushort FrameRateValue
        {
            get
            {
                return this.frameRateValueField;
            }
            set
            {
                this.frameRateValueField = value;
            }
        }

        public ushort BitrateControlCount
        {
            get
            {
                return this.bitrateControlCountField;
            }
            set
            {
                this.bitrateControlCountField = value;
            }
        }

        public ushort BitrateControlValue
        {
            get
            {
                return this.bitrateControlValueField;
            }
            set
            {
                this.bitrateControlValueField = value;
            }
        }

        public ushort BitrateValue
        {
            get
            {
                return this.bitrateValueField;
            }
            set
            {
                this.bitrateValueField = value;
            }
        }

        public ushort GopSizeMin
        {
            get
            {
                return this.gopSizeMinField;
            }
            set
            {
                this.gopSizeMinField = value;
            }
        }

        public ushort GopSizeMax
        {
            get
            {
                return this.gopSizeMaxField;
            }
            set
            {
                this.gopSizeMaxField = value;
            }
        }

        public ushort GopSizeValue
        {
            get
            {
                return this.gopSizeValueField;
            }
            set
            {
                this.gopSizeValueField = value;
            }
        }

        public ushort ResolutionInfoCount
        {
            get
            {
                return this.resolutionInfoCountField;
            }
            set
            {
                this.resolutionInfoCountField = value;
            }
        }

        public ushort ResolutionInofValue
        {
            get
            {
                return this.resolutionInofValueField;
            }
            set
            {
                this.resolutionInofValueField = value;
            }
        }

        public ushort ProfileMode
        {
            get
            {
                return this.profileModeField;
            }
            set
            {
                this.profileModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("MsResolution")]
        public MsResolution[] MsResolution
        {
            get
            {
                return this.msResolutionField;
            }
            set
            {
                this.msResolutionField = value;
            }
        }
    }
    /// <summary>
    /// MsResolution
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsResolution
    {

        private ushort widthField;

        private ushort heightField;

        private ushort framerateMaxField;

        private ushort bitrateCbrMinField;

        private ushort bitrateCbrMaxField;

        private ushort bitrateVbrMinField;

        private ushort bitrateVbrMaxField;

        private ushort bitrateCbrDefaultField;

        private ushort bitrateVbrDefaultField;

        public ushort Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        public ushort Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        public ushort FramerateMax
        {
            get
            {
                return this.framerateMaxField;
            }
            set
            {
                this.framerateMaxField = value;
            }
        }

        public ushort BitrateCbrMin
        {
            get
            {
                return this.bitrateCbrMinField;
            }
            set
            {
                this.bitrateCbrMinField = value;
            }
        }

        public ushort BitrateCbrMax
        {
            get
            {
                return this.bitrateCbrMaxField;
            }
            set
            {
                this.bitrateCbrMaxField = value;
            }
        }

        public ushort BitrateVbrMin
        {
            get
            {
                return this.bitrateVbrMinField;
            }
            set
            {
                this.bitrateVbrMinField = value;
            }
        }

        public ushort BitrateVbrMax
        {
            get
            {
                return this.bitrateVbrMaxField;
            }
            set
            {
                this.bitrateVbrMaxField = value;
            }
        }

        public ushort BitrateCbrDefault
        {
            get
            {
                return this.bitrateCbrDefaultField;
            }
            set
            {
                this.bitrateCbrDefaultField = value;
            }
        }

        public ushort BitrateVbrDefault
        {
            get
            {
                return this.bitrateVbrDefaultField;
            }
            set
            {
                this.bitrateVbrDefaultField = value;
            }
        }
    }

    /// <summary>
    /// MsFishEyeSubMenu
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsFishEyeSubMenu
    {

        private uint indexField;

        private uint typeField;

        private float panField;

        private float tiltField;

        private float zoomField;

        public uint Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
            }
        }

        public uint Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public float Pan
        {
            get
            {
                return this.panField;
            }
            set
            {
                this.panField = value;
            }
        }

        public float Tilt
        {
            get
            {
                return this.tiltField;
            }
            set
            {
                this.tiltField = value;
            }
        }

        public float Zoom
        {
            get
            {
                return this.zoomField;
            }
            set
            {
                this.zoomField = value;
            }
        }
    }

    /// <summary>
    /// MsSchedule
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsSchedule
    {

        private MsUnit msUnitField;

        private uint lineCount1Field;

        private uint lineCount2Field;

        private uint lineCount3Field;

        private uint lineCount4Field;

        private uint lineCount5Field;

        private uint lineCount6Field;

        private uint lineCount7Field;

        private uint lineCount8Field;

        private MsScheduleLine[] msScheduleLineField;

        private string gUIDField;

        private uint revisionNumberField;

        public MsUnit MsUnit
        {
            get
            {
                return this.msUnitField;
            }
            set
            {
                this.msUnitField = value;
            }
        }

        public uint LineCount1
        {
            get
            {
                return this.lineCount1Field;
            }
            set
            {
                this.lineCount1Field = value;
            }
        }

        public uint LineCount2
        {
            get
            {
                return this.lineCount2Field;
            }
            set
            {
                this.lineCount2Field = value;
            }
        }

        public uint LineCount3
        {
            get
            {
                return this.lineCount3Field;
            }
            set
            {
                this.lineCount3Field = value;
            }
        }

        public uint LineCount4
        {
            get
            {
                return this.lineCount4Field;
            }
            set
            {
                this.lineCount4Field = value;
            }
        }

        public uint LineCount5
        {
            get
            {
                return this.lineCount5Field;
            }
            set
            {
                this.lineCount5Field = value;
            }
        }

        public uint LineCount6
        {
            get
            {
                return this.lineCount6Field;
            }
            set
            {
                this.lineCount6Field = value;
            }
        }

        public uint LineCount7
        {
            get
            {
                return this.lineCount7Field;
            }
            set
            {
                this.lineCount7Field = value;
            }
        }

        public uint LineCount8
        {
            get
            {
                return this.lineCount8Field;
            }
            set
            {
                this.lineCount8Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("MsScheduleLine")]
        public MsScheduleLine[] MsScheduleLine
        {
            get
            {
                return this.msScheduleLineField;
            }
            set
            {
                this.msScheduleLineField = value;
            }
        }

        public string GUID
        {
            get
            {
                return this.gUIDField;
            }
            set
            {
                this.gUIDField = value;
            }
        }

        public uint RevisionNumber
        {
            get
            {
                return this.revisionNumberField;
            }
            set
            {
                this.revisionNumberField = value;
            }
        }
    }
    /// <summary>
    /// MsScheduleLine
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsScheduleLine
    {

        private MsUnit msUnitField;

        private uint typeField;

        private uint parentUid_lField;

        private uint dayOfWeekField;

        private uint startHourField;

        private uint startMinuteField;

        private uint endHourField;

        private uint endMinuteField;

        private uint recTypeField;

        private uint useHolidayField;

        public MsUnit MsUnit
        {
            get
            {
                return this.msUnitField;
            }
            set
            {
                this.msUnitField = value;
            }
        }

        public uint Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public uint ParentUid_l
        {
            get
            {
                return this.parentUid_lField;
            }
            set
            {
                this.parentUid_lField = value;
            }
        }

        public uint DayOfWeek
        {
            get
            {
                return this.dayOfWeekField;
            }
            set
            {
                this.dayOfWeekField = value;
            }
        }

        public uint StartHour
        {
            get
            {
                return this.startHourField;
            }
            set
            {
                this.startHourField = value;
            }
        }

        public uint StartMinute
        {
            get
            {
                return this.startMinuteField;
            }
            set
            {
                this.startMinuteField = value;
            }
        }

        public uint EndHour
        {
            get
            {
                return this.endHourField;
            }
            set
            {
                this.endHourField = value;
            }
        }

        public uint EndMinute
        {
            get
            {
                return this.endMinuteField;
            }
            set
            {
                this.endMinuteField = value;
            }
        }

        public uint RecType
        {
            get
            {
                return this.recTypeField;
            }
            set
            {
                this.recTypeField = value;
            }
        }

        public uint UseHoliday
        {
            get
            {
                return this.useHolidayField;
            }
            set
            {
                this.useHolidayField = value;
            }
        }
    }
    /// <summary>
    /// Holiday
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Holiday
    {

        private MsUnit msUnitField;

        private ulong dateField;

        private uint cycleTypeField;

        private uint cycleCountField;

        private ulong rangeStartField;

        private uint rangeTypeField;

        private uint rangeCountField;

        private ulong rangeEndField;

        private string ruleField;

        public MsUnit MsUnit
        {
            get
            {
                return this.msUnitField;
            }
            set
            {
                this.msUnitField = value;
            }
        }

        public ulong Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        public uint CycleType
        {
            get
            {
                return this.cycleTypeField;
            }
            set
            {
                this.cycleTypeField = value;
            }
        }

        public uint CycleCount
        {
            get
            {
                return this.cycleCountField;
            }
            set
            {
                this.cycleCountField = value;
            }
        }

        public ulong RangeStart
        {
            get
            {
                return this.rangeStartField;
            }
            set
            {
                this.rangeStartField = value;
            }
        }

        public uint RangeType
        {
            get
            {
                return this.rangeTypeField;
            }
            set
            {
                this.rangeTypeField = value;
            }
        }

        public uint RangeCount
        {
            get
            {
                return this.rangeCountField;
            }
            set
            {
                this.rangeCountField = value;
            }
        }

        public ulong RangeEnd
        {
            get
            {
                return this.rangeEndField;
            }
            set
            {
                this.rangeEndField = value;
            }
        }

        public string Rule
        {
            get
            {
                return this.ruleField;
            }
            set
            {
                this.ruleField = value;
            }
        }
    }
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsVendor
    {

        private MsUnit msUnitField;

        private string vendorNameField;

        private string deviceNameField;

        private uint deviceSpIdField;

        private uint existMacField;

        private uint updateField;

        private string httpPortDefaultField;

        private string httpPortRangeField;

        private string httpPortTypeField;

        private string macTypeField;

        private string portDefaultField;

        private string portRangeField;

        private string portTypeField;

        private string addressTypeField;

        private string ipField;

        private string urlField;

        private string samsungDdnsField;

        private string dalberexDdnsField;

        public MsUnit MsUnit
        {
            get
            {
                return this.msUnitField;
            }
            set
            {
                this.msUnitField = value;
            }
        }

        public string VendorName
        {
            get
            {
                return this.vendorNameField;
            }
            set
            {
                this.vendorNameField = value;
            }
        }

        public string DeviceName
        {
            get
            {
                return this.deviceNameField;
            }
            set
            {
                this.deviceNameField = value;
            }
        }

        public uint DeviceSpId
        {
            get
            {
                return this.deviceSpIdField;
            }
            set
            {
                this.deviceSpIdField = value;
            }
        }

        public uint ExistMac
        {
            get
            {
                return this.existMacField;
            }
            set
            {
                this.existMacField = value;
            }
        }

        public uint Update
        {
            get
            {
                return this.updateField;
            }
            set
            {
                this.updateField = value;
            }
        }

        public string HttpPortDefault
        {
            get
            {
                return this.httpPortDefaultField;
            }
            set
            {
                this.httpPortDefaultField = value;
            }
        }

        public string HttpPortRange
        {
            get
            {
                return this.httpPortRangeField;
            }
            set
            {
                this.httpPortRangeField = value;
            }
        }

        public string HttpPortType
        {
            get
            {
                return this.httpPortTypeField;
            }
            set
            {
                this.httpPortTypeField = value;
            }
        }

        public string MacType
        {
            get
            {
                return this.macTypeField;
            }
            set
            {
                this.macTypeField = value;
            }
        }

        public string PortDefault
        {
            get
            {
                return this.portDefaultField;
            }
            set
            {
                this.portDefaultField = value;
            }
        }

        public string PortRange
        {
            get
            {
                return this.portRangeField;
            }
            set
            {
                this.portRangeField = value;
            }
        }

        public string PortType
        {
            get
            {
                return this.portTypeField;
            }
            set
            {
                this.portTypeField = value;
            }
        }

        public string AddressType
        {
            get
            {
                return this.addressTypeField;
            }
            set
            {
                this.addressTypeField = value;
            }
        }

        public string Ip
        {
            get
            {
                return this.ipField;
            }
            set
            {
                this.ipField = value;
            }
        }

        public string Url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }

        public string SamsungDdns
        {
            get
            {
                return this.samsungDdnsField;
            }
            set
            {
                this.samsungDdnsField = value;
            }
        }

        public string DalberexDdns
        {
            get
            {
                return this.dalberexDdnsField;
            }
            set
            {
                this.dalberexDdnsField = value;
            }
        }
    }

    /// <summary>
    /// MsCfgExport
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsCfgExport
    {

        private string fileNameField;

        private uint fileSizeField;

        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        public uint FileSize
        {
            get
            {
                return this.fileSizeField;
            }
            set
            {
                this.fileSizeField = value;
            }
        }
    }
    /// <summary>
    /// MsCfgImport
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsCfgImport
    {

        private uint typeField;

        private uint fileSizeField;

        private uint itemField;

        private string fileNameField;

        private uint progressField;

        public uint Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public uint FileSize
        {
            get
            {
                return this.fileSizeField;
            }
            set
            {
                this.fileSizeField = value;
            }
        }

        public uint Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        public uint Progress
        {
            get
            {
                return this.progressField;
            }
            set
            {
                this.progressField = value;
            }
        }
    }

    /// <summary>
    /// MsSwUpgrade
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsSwUpgrade
    {

        private string oIDField;

        private uint dBUidField;

        private string fileNameField;

        private uint fileSizeField;

        private uint progressField;

        public string OID
        {
            get
            {
                return this.oIDField;
            }
            set
            {
                this.oIDField = value;
            }
        }

        public uint DBUid
        {
            get
            {
                return this.dBUidField;
            }
            set
            {
                this.dBUidField = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        public uint FileSize
        {
            get
            {
                return this.fileSizeField;
            }
            set
            {
                this.fileSizeField = value;
            }
        }

        public uint Progress
        {
            get
            {
                return this.progressField;
            }
            set
            {
                this.progressField = value;
            }
        }
    }
    /// <summary>
    /// AutoScan
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class AutoScan
    {

        private uint scanWaitTimeField;

        private string macField;

        private string ipField;

        private string subnetField;

        private string gatewayField;

        private string modelNameField;

        private string vendorNameField;

        private string devicenameField;

        private string modelTypeField;

        private uint portField;

        private uint httpPortField;

        private uint ipInstallField;

        private string uuidField;

        public uint ScanWaitTime
        {
            get
            {
                return this.scanWaitTimeField;
            }
            set
            {
                this.scanWaitTimeField = value;
            }
        }

        public string Mac
        {
            get
            {
                return this.macField;
            }
            set
            {
                this.macField = value;
            }
        }

        public string Ip
        {
            get
            {
                return this.ipField;
            }
            set
            {
                this.ipField = value;
            }
        }

        public string Subnet
        {
            get
            {
                return this.subnetField;
            }
            set
            {
                this.subnetField = value;
            }
        }

        public string Gateway
        {
            get
            {
                return this.gatewayField;
            }
            set
            {
                this.gatewayField = value;
            }
        }

        public string ModelName
        {
            get
            {
                return this.modelNameField;
            }
            set
            {
                this.modelNameField = value;
            }
        }

        public string VendorName
        {
            get
            {
                return this.vendorNameField;
            }
            set
            {
                this.vendorNameField = value;
            }
        }

        public string Devicename
        {
            get
            {
                return this.devicenameField;
            }
            set
            {
                this.devicenameField = value;
            }
        }

        public string ModelType
        {
            get
            {
                return this.modelTypeField;
            }
            set
            {
                this.modelTypeField = value;
            }
        }

        public uint Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        public uint HttpPort
        {
            get
            {
                return this.httpPortField;
            }
            set
            {
                this.httpPortField = value;
            }
        }

        public uint IpInstall
        {
            get
            {
                return this.ipInstallField;
            }
            set
            {
                this.ipInstallField = value;
            }
        }

        public string Uuid
        {
            get
            {
                return this.uuidField;
            }
            set
            {
                this.uuidField = value;
            }
        }
    }
    /// <summary>
    /// MsDeviceIpInstall
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MsDeviceIpInstall
    {

        private string vendorNameField;

        private string modelNameField;

        private string deviceNameField;

        private string macAddrField;

        private string ipAddrField;

        private string subnetAddrField;

        private string gatewayAddrField;

        private uint portField;

        private uint httpPortField;

        private string passwordField;

        private uint resField;

        public string VendorName
        {
            get
            {
                return this.vendorNameField;
            }
            set
            {
                this.vendorNameField = value;
            }
        }

        public string ModelName
        {
            get
            {
                return this.modelNameField;
            }
            set
            {
                this.modelNameField = value;
            }
        }

        public string DeviceName
        {
            get
            {
                return this.deviceNameField;
            }
            set
            {
                this.deviceNameField = value;
            }
        }

        public string MacAddr
        {
            get
            {
                return this.macAddrField;
            }
            set
            {
                this.macAddrField = value;
            }
        }

        public string IpAddr
        {
            get
            {
                return this.ipAddrField;
            }
            set
            {
                this.ipAddrField = value;
            }
        }

        public string SubnetAddr
        {
            get
            {
                return this.subnetAddrField;
            }
            set
            {
                this.subnetAddrField = value;
            }
        }

        public string GatewayAddr
        {
            get
            {
                return this.gatewayAddrField;
            }
            set
            {
                this.gatewayAddrField = value;
            }
        }

        public uint Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        public uint HttpPort
        {
            get
            {
                return this.httpPortField;
            }
            set
            {
                this.httpPortField = value;
            }
        }

        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        public uint Res
        {
            get
            {
                return this.resField;
            }
            set
            {
                this.resField = value;
            }
        }
    }
    /// <summary>
    /// SystemInitialization
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class SystemInitialization
    {

        private uint initializeItemField;

        public uint InitializeItem
        {
            get
            {
                return this.initializeItemField;
            }
            set
            {
                this.initializeItemField = value;
            }
        }
    }
    /// <summary>
    /// DiskInfoList
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class DiskInfoList
    {

        private uint uIDField;

        private uint typeField;

        private uint dBParentUidField;

        private DiskInfo[] diskInfoField;

        public uint UID
        {
            get
            {
                return this.uIDField;
            }
            set
            {
                this.uIDField = value;
            }
        }

        public uint Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public uint DBParentUid
        {
            get
            {
                return this.dBParentUidField;
            }
            set
            {
                this.dBParentUidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DiskInfo")]
        public DiskInfo[] DiskInfo
        {
            get
            {
                return this.diskInfoField;
            }
            set
            {
                this.diskInfoField = value;
            }
        }
    }
    /// <summary>
    /// EventSoundFile
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class EventSoundFile
    {

        private string fileNameField;

        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }
    }

    /// <summary>
    /// MediaTalkCtrlXml
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MediaTalkCtrlXml
    {

        private uint parentUIDField;

        private uint deviceUIDField;

        private uint controlField;

        private uint videoUIDField;

        private uint mediaIDField;

        private uint paramField;

        private uint codecField;

        public uint ParentUID
        {
            get
            {
                return this.parentUIDField;
            }
            set
            {
                this.parentUIDField = value;
            }
        }

        public uint DeviceUID
        {
            get
            {
                return this.deviceUIDField;
            }
            set
            {
                this.deviceUIDField = value;
            }
        }

        public uint Control
        {
            get
            {
                return this.controlField;
            }
            set
            {
                this.controlField = value;
            }
        }

        public uint VideoUID
        {
            get
            {
                return this.videoUIDField;
            }
            set
            {
                this.videoUIDField = value;
            }
        }

        public uint MediaID
        {
            get
            {
                return this.mediaIDField;
            }
            set
            {
                this.mediaIDField = value;
            }
        }

        public uint Param
        {
            get
            {
                return this.paramField;
            }
            set
            {
                this.paramField = value;
            }
        }

        public uint Codec
        {
            get
            {
                return this.codecField;
            }
            set
            {
                this.codecField = value;
            }
        }
    }
    /// <summary>
    /// MulticastInfoXml
    /// </summary>
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class MulticastInfoXml
    {

        private uint camUIDField;

        private uint videoUIDField;

        private uint mediaIDField;

        private string multicastIPField;

        private ushort multicastPortField;

        private ushort multicastPort2Field;

        public uint CamUID
        {
            get
            {
                return this.camUIDField;
            }
            set
            {
                this.camUIDField = value;
            }
        }

        public uint VideoUID
        {
            get
            {
                return this.videoUIDField;
            }
            set
            {
                this.videoUIDField = value;
            }
        }

        public uint MediaID
        {
            get
            {
                return this.mediaIDField;
            }
            set
            {
                this.mediaIDField = value;
            }
        }

        public string MulticastIP
        {
            get
            {
                return this.multicastIPField;
            }
            set
            {
                this.multicastIPField = value;
            }
        }

        public ushort MulticastPort
        {
            get
            {
                return this.multicastPortField;
            }
            set
            {
                this.multicastPortField = value;
            }
        }

        public ushort MulticastPort2
        {
            get
            {
                return this.multicastPort2Field;
            }
            set
            {
                this.multicastPort2Field = value;
            }
        }
    }
}
