/*
 * Plain data classes for commands and status records: display and monitor settings, decoder
 * layouts and events, SNMP health data, disk groups, forensic and heatmap searches, and camera
 * masks. Most derive from BaseCommand, and PasswordChangeInfo derives from BaseObj. Fields marked
 * JsonProperty take the given name in Newtonsoft.Json output, and MessageDistributor tags each
 * field with a MessageType group. The Copy methods return MemberwiseClone results, which are
 * shallow. In a copy, value fields are independent, but arrays, lists and nested objects are the
 * same instances as in the source. Nested records such as DecoderDeviceInfo → MonitorDeviceInfo →
 * LayoutDeviceInfo are held as lists that their constructors create empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CommonLib.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// Defog request whose three fields serialize as "Get", "Mode" and "Level", all in the Command
    /// distribution group. The bool m_bGet sits beside the mode and level values in the same
    /// message.
    /// </summary>
    [Serializable]
    public class DefogCtrl : BaseCommand  
    {
        [JsonProperty("Get")]
        [MessageDistributor(MessageType.Command)]
        public bool m_bGet;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Mode")]
        public UInt32 m_nMode;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Level")]
        public UInt32 m_nLevel;

        public DefogCtrl Copy()
        {
	        // Every field is a value type, so the clone shares nothing with the source and can be
	        // edited freely.
	        return (DefogCtrl) this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MatrixInfo : BaseCommand  
    {
        /// <summary>
        /// Has no initializer, so it stays null until set; serializers and callers see null rather
        /// than an empty string.
        /// </summary>
        public string m_strMappingData;

        public MatrixInfo Copy()
        {
            return (MatrixInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class WallMonitorInfo : BaseCommand
    {
        /// <summary>
        /// Each assignment repeats the field's default of zero, so a new instance and an
        /// all-default instance hold the same values.
        /// </summary>
        public WallMonitorInfo()
            : base()
        {
            m_nMonitorIndex = 0;
            m_nVideoMode = 0;
            m_nWhiteBalance = 0;
            m_nContrast = 0;
            m_nColor = 0;
            m_nSharpness = 0;
            m_nTint = 0;
            m_nColorTemp = 0;
            m_nBrightness = 0;
            m_nXZoom = 0;
            m_nYZoom = 0;
            m_nXOffset = 0;
            m_nYOffset = 0;
        }
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nVideoMode;
        public UInt32 m_nWhiteBalance;       
        public UInt32 m_nContrast;
        public UInt32 m_nColor; 
        public UInt32 m_nSharpness;  
        public UInt32 m_nTint; 
        public UInt32 m_nColorTemp; 
        public UInt32 m_nBrightness;       
        /// <summary>
        /// Zoom and offset are signed, unlike the unsigned picture settings above, so negative
        /// values can be held here.
        /// </summary>
        public Int32 m_nXZoom;
        public Int32 m_nYZoom;
        public Int32 m_nXOffset;
        public Int32 m_nYOffset;

        public WallMonitorInfo Copy()
        {
            return (WallMonitorInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MonitorAnalogAutoPhase : BaseCommand  
    {
        public UInt32 m_nMonitorIndex;

        public MonitorAnalogAutoPhase Copy()
        {
            return (MonitorAnalogAutoPhase)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class PowerSaving : BaseCommand  
    {
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nType;

        public PowerSaving Copy()
        {
            return (PowerSaving)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MonitorTestPattern : BaseCommand
    {
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nPatternMode;
        public UInt32 m_nType;
 
        public MonitorTestPattern Copy()
        {
            return (MonitorTestPattern)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MonitorMode : BaseCommand
    {
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nMode;

        public MonitorMode Copy()
        {
            return (MonitorMode)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MonitorColor : BaseCommand
    {
        public UInt32 m_nMonitorIndex;
        /// <summary>
        /// Selects which colour option m_nValue applies to, so one message type can carry any of
        /// the MONITOR_COLOR_MODE settings.
        /// </summary>
        public MONITOR_COLOR_MODE m_nOptionType;
        public UInt32 m_nValue;

        public MonitorColor Copy()
        {
            return (MonitorColor)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MonitorBezel : BaseCommand
    {
        public UInt32 m_nMonitorIndex;
        /// <summary>
        /// Same signed zoom and offset set as in WallMonitorInfo, but sent as its own command for a
        /// single monitor index.
        /// </summary>
        public Int32 m_nXZoom;
        public Int32 m_nYZoom;
        public Int32 m_nXOffset;
        public Int32 m_nYOffset;

        public MonitorBezel Copy()
        {
            return (MonitorBezel)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class FactoryReset : BaseCommand
    {
        /// <summary>
        /// Carries no fields of its own; only the BaseCommand state and the type itself tell the
        /// receiver what to do.
        /// </summary>
        public FactoryReset Copy()
        {
            return (FactoryReset)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class LayoutDeviceInfo : BaseCommand
    {
        public LayoutDeviceInfo()
            : base()
        {
            // The constructor fixes the connection type to IP, allocates a zeroed 10-byte ID
            // buffer and makes the strings non-null. Ports and m_nCellID stay 0 until a caller
            // sets them.
            m_nIPType = CONNECT_TYPE.IP;                                     
            m_btObjectID = new byte[10];         
            m_strAddress = "";                                               
            m_strUserID = "";                                               
            m_strPassword = "";                                             
            m_strDDNS_ID = "";                                              
        }

        public CONNECT_TYPE m_nIPType;  
        public byte[] m_btObjectID;     
        public string m_strAddress;     
        public UInt32 m_nPort;
        public UInt32 m_nHttpPort;
        public string m_strUserID;      
        public string m_strPassword;    
        public string m_strDDNS_ID;
        public UInt32 m_nCellID;

        public LayoutDeviceInfo Copy()
        {
            // The clone shares m_btObjectID with the source, so writing a byte of the copy's ID
            // also changes the original. The strings are immutable, so replacing one on the copy
            // does not affect the source.
            return (LayoutDeviceInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MonitorDeviceInfo : BaseCommand
    {
        public MonitorDeviceInfo()
            : base()                    
        {
            // Both collections start allocated, so callers can write ID bytes and add layout
            // sources without null checks.
            m_btObjectID = new byte[10];   
            m_lstLayoutSourceInfo = new List<LayoutDeviceInfo>();
        }
        
        public byte[] m_btObjectID;
        public LAYOUT_PATTERN m_nLayoutID;         
        /// <summary>
        /// This count is a separate field; nothing in this class updates it when
        /// m_lstLayoutSourceInfo changes, so the sender must keep the two in agreement.
        /// </summary>
        public UInt32 m_nCount;
        public List<LayoutDeviceInfo> m_lstLayoutSourceInfo;
    
        public MonitorDeviceInfo Copy()
        {
            // Shallow: the copy and the source share one m_lstLayoutSourceInfo list and its
            // LayoutDeviceInfo items, so adding to either list shows in both.
            return (MonitorDeviceInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class DecoderDeviceInfo : BaseCommand
    {
        public DecoderDeviceInfo()
            : base()
        {
            // Top of the nesting: a decoder lists monitors, each monitor lists layout sources, and
            // a copy at this level shares the whole tree below.
            m_lstMonitorDeviceInfo = new List<MonitorDeviceInfo>();
        }
        public UInt32 m_nCount;
        public List<MonitorDeviceInfo> m_lstMonitorDeviceInfo;

        public DecoderDeviceInfo Copy()
        {
            return (DecoderDeviceInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class ChangePatternInfo :BaseCommand
    {
        public ChangePatternInfo()
            : base()
        {
            // Same 10-byte zeroed ID buffer that the other layout records allocate, paired here
            // with the layout pattern to switch to.
            m_btObjectID = new byte[10];    
        }

        public byte[] m_btObjectID;
        public LAYOUT_PATTERN m_nLayoutID;

        public ChangePatternInfo Copy()
        {
            return (ChangePatternInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class CameraSetInfo : BaseCommand
    {
        public CameraSetInfo()
            : base()
        {
            // Created eagerly so callers can set m_LayoutSourceInfo fields at once. Copy keeps a
            // reference to this same nested object, so a change through the copy also shows in the
            // source.
            m_LayoutSourceInfo = new LayoutDeviceInfo();                           
        }

        public uint m_nMonitorID;
        public LayoutDeviceInfo m_LayoutSourceInfo;

        public CameraSetInfo Copy()
        {
            return (CameraSetInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class LayoutInfo : BaseCommand
    {
        public LayoutInfo()
            : base()
        {
            m_btObjectID = new byte[10];     
            // Only the pattern capability gets a non-default starting value. m_nObjectCap and
            // m_nOsdCap start at their enums' zero value.
            m_nPatternCap = LAYOUT_PATTERN_BIT.SQURE_1X1;               
        }

        public byte[] m_btObjectID;
        public DECODER_UNIT_CAP m_nObjectCap;
        public LAYOUT_PATTERN_BIT m_nPatternCap;
        public DISPLAY_OSD_TYPE m_nOsdCap;
        public LayoutInfo Copy()
        {
            return (LayoutInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class LayoutInfoList : BaseCommand
    {
        public LayoutInfoList()
            : base()
        {
            m_btObjectID = new byte[10];    
            m_lstLayoutInfo = new List<LayoutInfo>();
        }

        public byte[] m_btObjectID;
        public DECODER_UNIT_CAP m_nObjectCap;
        /// <summary>
        /// Kept apart from the list, as in MonitorDeviceInfo; the list and the count are not linked
        /// by this class.
        /// </summary>
        public UInt32 m_nCount;
        public List<LayoutInfo>    m_lstLayoutInfo;
        public LayoutInfoList Copy()
        {
            return (LayoutInfoList)this.MemberwiseClone();
        }

    }

    [Serializable]
    public class DecoderShowOsd : BaseCommand    
    {
        public DecoderShowOsd()
            : base()
        {
            // The constructor only allocates the device ID; OSD, date and time formats stay at
            // their enums' zero values until set.
            m_btDeviceID = new byte[10];   
        }


        public byte[] m_btDeviceID;
        public DISPLAY_OSD_TYPE m_nOsdType;
        public DATE_FORMAT_TYPE m_nDataFormat;
        public TIME_FORMAT_TYPE m_nTimeFormat;

        public DecoderShowOsd Copy()
        {
            return (DecoderShowOsd)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class DecoderEvent : BaseCommand
    {
        public DecoderEvent()
            : base()
        {
            // Two separate 10-byte buffers, so the monitor and object IDs can be written
            // independently, though a Copy shares both with its source.
            m_btMonitorID = new byte[10];   
            m_btObjectID = new byte[10];    
        }
        public byte[] m_btMonitorID;
        public byte[] m_btObjectID;
        public RES_CODE m_nEventType;
        public UInt32 m_nCellID;
        /// <summary>
        /// Stored as an unsigned 32-bit number rather than a date type; the class does no
        /// conversion on it.
        /// </summary>
        public UInt32 m_tEventTime;

        public DecoderEvent Copy()
        {
            return (DecoderEvent)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class PasswordChangeInfo : BaseObj
    {
        public string m_strUserID;
        public string m_strNewPassword;
        public string m_strOldPassword;

        /// <summary>
        /// All three strings start empty, so a new instance never holds null user or password
        /// values.
        /// </summary>
        public PasswordChangeInfo()
            : base()
        {
            m_strUserID = "";
            m_strNewPassword = "";
            m_strOldPassword = "";
        }

        public PasswordChangeInfo Copy()
        {
            return (PasswordChangeInfo)this.MemberwiseClone();
        }

    }

    [Serializable]
    public class SmAssignInfo : BaseCommand
    {
        [MessageDistributor(MessageType.SystemSetting)]
        [JsonProperty("IPAddress")]
	    public string m_strAddress;  
        [MessageDistributor(MessageType.SystemSetting)]
	    [JsonProperty("Port")]
	    public UInt16 m_nPort;     
        [MessageDistributor(MessageType.SystemSetting)]
        [JsonProperty("SiteUuid")]
	    public Guid   m_nSiteGuid; 

	    /// <summary>
	    /// Only the address is set here; the port stays 0 and the site Guid keeps its default until
	    /// assigned.
	    /// </summary>
	    public SmAssignInfo()
        {
            m_strAddress = "";
        }

        public SmAssignInfo Copy()
        {
	        return (SmAssignInfo) this.MemberwiseClone();
        }
    }

    [Serializable]
    public class DdnsRegister : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Address")]
	    public string m_strAddress;
	
	    [JsonProperty("DdnsID")]
        [MessageDistributor(MessageType.Command)]
	    public string m_strDdnsID;
        [JsonProperty("Port")]
        [MessageDistributor(MessageType.Command)]
        public UInt16 m_nPort;
        [JsonProperty("Active")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nActivate;
        [JsonProperty("Status")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nStatus;

	    public DdnsRegister()
        {
	        m_strAddress = "";
	        m_strDdnsID = "";
        }

        public DdnsRegister Copy()
        {
	        return (DdnsRegister) this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MediaServerConfig : BaseCommand
    {
        [MessageDistributor(MessageType.SystemSetting)]
        [JsonProperty("RsCommand")]
        public UInt32 m_nMsCommand;
        [MessageDistributor(MessageType.SystemSetting)]
        [JsonProperty("RsSubCommand")]
        public UInt32 m_nMsSubCommand;
        [MessageDistributor(MessageType.SystemSetting)]
        [JsonProperty("XmlData")]
        public string m_strXmlData;
        /// <summary>
        /// Unlike the three fields above, this one has no JsonProperty or MessageDistributor
        /// attribute. It is also not set by the constructor and stays null until assigned.
        /// </summary>
        public byte[] m_btMsBinaryData;

        public MediaServerConfig()
        {
            m_strXmlData = "";
        }
        public MediaServerConfig Copy()
        {
            return (MediaServerConfig)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class SnmpInfo : BaseCommand
    {
        public SnmpInfo()
        {
            // The list starts empty, so a receiver can iterate it at once; Copy shares it with the
            // source.
            m_lstSnmpData = new List<SnmpData>();
        }

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("SnmpDataList")]
        public List<SnmpData> m_lstSnmpData;

        public SnmpInfo Copy()
        {
            return (SnmpInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class NVRSnmpInfo : BaseCommand
    {
        public NVRSnmpInfo()
        {
            // NVR and DVR variants hold their own record types in separate lists; each constructor
            // creates its list empty.
            m_lstNvrSnmpData = new List<NVRSnmpData>();
        }

        public List<NVRSnmpData> m_lstNvrSnmpData;

        public NVRSnmpInfo Copy()
        {
            return (NVRSnmpInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class DVRSnmpInfo : BaseCommand
    {
        public DVRSnmpInfo()
        {
            m_lstDvrSnmpData = new List<DVRSnmpData>();
        }

        public List<DVRSnmpData> m_lstDvrSnmpData;

        public DVRSnmpInfo Copy()
        {
            return (DVRSnmpInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class SnmpData
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Uuid")]
        public Guid m_Uuid; //FS Setting Uuid
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ParentUuid")]
        public Guid m_ParentUuid;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Address")]
        public string m_strAddress = "";

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Memory")]
        public double m_nMemory;    //MB
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Bps")]
        public double m_nBPS;       //MB

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Cpu")]
        public double m_nCPU;       //Percent
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Hdd")]
        public double m_nHDD;       //MB

        //Use instead of Hdd
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("DiskFreeSize")]
        public Int64 m_nDiskFreeSize;   //B

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("DiskTotalSize")]
        public Int64 m_nDiskTotalSize;//B

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Name")]
        public string m_sName; //Using in NVR. NVR name or camera name
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("NameEx")]
        public string m_sNameExt; //Using in NVR only. Phsical drive name(ex. Drive 0) or device name.

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ResCode")]
        public UInt32 m_nResCode;	//0 - OK, Otherwise -1
        [MessageDistributor(MessageType.Command)]  
        [JsonProperty("SubType")]
        public UInt32 m_nSubType;   //Using in Nvr in order to distinguish between NVR and DVR (eRS_SUBTYPE_DVR, eRS_SUBTYPE_NVR)
        [MessageDistributor(MessageType.Command)] 
        [JsonProperty("CreateTime")]
        public Int64 m_nCreateTime; //Unixtime For Event Retention Gadget. Using in NVR only.

	    public SnmpData Copy()
        {
	        // All fields are value types, Guids or immutable strings, so this shallow clone
	        // behaves as an independent copy.
	        return (SnmpData) this.MemberwiseClone();
        }
    }

    [Serializable]
    public class DriveGroupInfo : BaseCommand
    {
        public string m_strAddress;
        public string m_strName; //DriveGroup
        public string m_strModelName; //DriveModel
        /// <summary>
        /// Both disk lists are created empty in the constructor and shared with any Copy of this
        /// object.
        /// </summary>
        public List<PhysicalDiskInfo> m_lstPhysicalDiskInfo;
        public List<VirtualDiskInfo> m_lstVirtualDiskInfo;
        public DriveGroupInfo()
            : base()
        {
            m_lstPhysicalDiskInfo = new List<PhysicalDiskInfo>();
            m_lstVirtualDiskInfo = new List<VirtualDiskInfo>();
            m_strAddress = "";
            m_strModelName = "";
            m_strName = "";
        }

        public DriveGroupInfo Copy()
        {
            return (DriveGroupInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class VirtualDiskInfo
    {
        public string m_strName;
        public int m_nStatus;
        /// <summary>
        /// Total, used, free and ratio are stored independently; this class does not derive one
        /// from another, so the sender must fill them consistently.
        /// </summary>
        public Int64 m_nTotalSpace; //MB
        public Int64 m_nUsedSpace;  //MB
        public Int64 m_nFreeSpace;  //MB
        public int m_nUsedRatio;    //Percent

        public VirtualDiskInfo Copy()
        {
            return (VirtualDiskInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class PhysicalDiskInfo
    {
        public int m_nStatus;
        /// <summary>
        /// Slot number and status are the whole record; a PhysicalDiskInfo has no link back to its
        /// DriveGroupInfo.
        /// </summary>
        public int m_nSlotNumber;//PhysicalDrive

        public PhysicalDiskInfo Copy()
        {
            return (PhysicalDiskInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class TalkInfo : BaseCommand
    {
        /// <summary>
        /// The camera can be named by numeric UID or by Guid; this class does not check that the
        /// two refer to the same camera.
        /// </summary>
        public UInt32 m_nCameraUID;
        public Guid   m_CameraUuid;
        public UInt32 m_nIndex;

        public TalkInfo Copy()
        {
            return (TalkInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class FishEyeSubMenu
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Index")]
        public UInt32 m_nIndex;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Type")]
        public CAMERA_VIEW_MODE m_nType;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Pan")]
        public float m_fPan;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Tilt")]
        public float m_fTilt;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Zoom")]
        public float m_fZoom;
        public FishEyeSubMenu Copy()
        {
            return (FishEyeSubMenu)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MediaServerCameraMapping
    {
        public UInt32 m_nCameraUID;
        public Guid   m_CameraUuid;

        /// <summary>
        /// The numeric and Guid lists for alarm inputs and outputs are separate collections; adding
        /// to one does not update its counterpart.
        /// </summary>
        public List<UInt32> m_lstAlarmInUID;
        public List<UInt32> m_lstAlarmOutUID;
        public List<Guid>   m_lstAlarmInUuid;
        public List<Guid>   m_lstAlarmOutUuid;

        public MediaServerCameraMapping()
        {
            m_lstAlarmInUID = new List<UInt32>();
            m_lstAlarmOutUID = new List<UInt32>();
            m_lstAlarmInUuid = new List<Guid>();
            m_lstAlarmOutUuid = new List<Guid>();
        }

        public MediaServerCameraMapping Copy()
        {
            // Shallow: all four alarm lists are shared between the copy and the source.
            return (MediaServerCameraMapping)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class ForensicSearch : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStart;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EndTime")]
        public SYSTEM_TIME m_tEnd;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TrackID")]
        public int m_nTrackID = -1;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("DetectAreaType")]
        public IV_RULE_DETECTION_AREA_TYPE m_nDetectionAreaType;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("DetectArea")]
        public List<DetectionArea> m_lstDetectionArea;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RuleList")]
        public List<VirtualRule> m_lstVirtualRule;
         [MessageDistributor(MessageType.Command)]
        [JsonProperty("Report")]
        public List<ForensicSearchReport> m_lstReport;
        public ForensicSearch()
        {
            // Three lists are created empty. The detection areas and virtual rules describe the
            // query, and m_lstReport holds the result entries.
            m_lstDetectionArea = new List<DetectionArea>();
            m_lstVirtualRule = new List<VirtualRule>();
            m_lstReport = new List<ForensicSearchReport>();
        }

        public ForensicSearch Copy()
        {
            return (ForensicSearch)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Has no Copy method and no base class. The point list starts empty, and whether the area
    /// takes part is carried by m_bEnable.
    /// </summary>
    [Serializable]
    public class DetectionArea
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Enable")]
        public bool m_bEnable;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("PointList")]
        public List<POINTF> m_lstPoint;

        public DetectionArea()
        {
            m_lstPoint = new List<POINTF>();
        }
    }

    [Serializable]
    public class VirtualRule
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RuleID")]
        public UInt32 m_nRuleID;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RuleType")]
        public IV_RULE_TYPE m_nIvRuleType;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("DetectType")]
        public IV_RULE_DETECT_TYPE m_nIvRuleDetectType;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Enable")]
        public bool m_bEnable;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("PointList")]
        public List<POINTF> m_lstPoint;

        /// <summary>
        /// Like DetectionArea, the rule holds its own point list, created empty, plus a type and
        /// detect type that select how those points are used.
        /// </summary>
        public VirtualRule()
        {
            m_lstPoint = new List<POINTF>();
        }
    }

    [Serializable]
    public class ForensicSearchReport
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ID")]
        public UInt32 m_nVaObjectID;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("RuleID")]
        public UInt32 m_nRuleID;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EventTime")]
        public SYSTEM_TIME m_tEvent;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EventType")]
        public EVENT_TYPE m_nEventType;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("IVEventType")]
        public IV_EVENT_TYPE m_nIvEventType;
    }

    [Serializable]
    public class ChangeMediagatewayInfo : BaseCommand
    {
        public ChangeMediagatewayInfo()
            : base()
        {
            // Each DeviceInfo entry pairs a device with its old media gateway. The single
            // m_NewMediagatewayUuid is the new gateway for every listed device.
            ltDevice = new List<DeviceInfo>();
        }

        /// <summary>
        /// Nested type, so code outside refers to it as ChangeMediagatewayInfo.DeviceInfo.
        /// </summary>
        [Serializable]
        public class DeviceInfo
        {
            public Guid m_OldMediagatewayUuid;
            public Guid m_DeviceUuid;
        }

        public List<DeviceInfo> ltDevice;
        public Guid m_NewMediagatewayUuid;

        public ChangeMediagatewayInfo Copy()
        {
            return (ChangeMediagatewayInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class HeatmapGrid : BaseCommand
    {
        /// <summary>
        /// Grid size alone, for asking about or reporting the heatmap grid; it has no grid
        /// contents.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("GridWidth")]
        public int m_nGridWidth;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("GridHeight")]
        public int m_nGridHeight;

        public HeatmapGrid Copy()
        {
            return (HeatmapGrid)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class HeatmapGridSearchQuery : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("StartTime")]
        public SYSTEM_TIME m_tStart;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("EndTime")]
        public SYSTEM_TIME m_tEnd;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TimeOption")]
        public uint m_nTimeOption;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("MotionType")]
        public RECORD_TYPE m_nMotionType;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("TrackID")]
        public int m_nTrackID = -1;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("GridWidth")]
        public int m_nGridWidth;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("GridHeight")]
        public int m_nGridHeight;
        /// <summary>
        /// Neither grid array is allocated by a constructor, so both are null until assigned; only
        /// the colour array has a helper.
        /// </summary>
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Grid")]
        public int[,] m_arrGrid;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Color")]
        public int[,] m_arrGridColor;

        public HeatmapGridSearchQuery Copy()
        {
            // Shallow: the copy shares m_arrGrid and m_arrGridColor until SetColorArray gives one
            // side a fresh colour array.
            return (HeatmapGridSearchQuery)this.MemberwiseClone();
        }

        /// <summary>
        /// Replaces m_arrGridColor with a new zeroed array whose first dimension is Width and
        /// second is Height. For example, SetColorArray(4, 3) gives GetLength(0) = 4, GetLength(1)
        /// = 3 and 12 cells. It does not touch m_nGridWidth, m_nGridHeight or m_arrGrid. A zero
        /// size gives an empty array, and a negative size makes the allocation throw.
        /// </summary>
        public void SetColorArray(int Width, int Height)
        {
            m_arrGridColor = new int[Width, Height];
        }
    }

    [Serializable]
    public class MaskRect
    {
        [MessageDistributor(MessageType.RemoteClient)]
        public List<System.Drawing.Point> m_lstPoints = new List<System.Drawing.Point>();
        [MessageDistributor(MessageType.RemoteClient)]
        public System.Drawing.Size sizeOrg;

    }

    [Serializable]
    public class CameraMask : BaseCommand
    {
        [MessageDistributor(MessageType.RemoteClient)]
        public List<MaskRect> m_ltMask = new List<MaskRect>();

        /// <summary>
        /// The copy shares the m_ltMask list and its MaskRect objects with the source.
        /// </summary>
        public CameraMask Copy()
        {
            return (CameraMask)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class FileManageCtrl : BaseCommand
    {
        public class FileItem
        {
            public UInt32 m_nIndex;
            public string m_strFilePath = "";
            public string m_strFileName = "";
            /// <summary>
            /// A new FileItem starts with this file type and empty strings. The outer class has no
            /// Copy method.
            /// </summary>
            public FILE_TYPE m_nFileType = FILE_TYPE.GOOGLE_MAP;
            public string m_strQueryString = "";
        }

        public List<FileItem> m_lstFile = new List<FileItem>();
    }

    [Serializable]
    public class ImageEnhancementOptions : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("DisableAction")]
        public CAMERA_SETTING_ACTION m_nDISEnableAction;
    }

    [Serializable]
    public class ImageEnhancement : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Parameter")]
        public IMAGE_ENHANCEMENT_PARAM m_nParameter;
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Disable")]
        public bool m_bDISEnable;
    }
}
