/*
 * Declares the field-only data classes and enums that carry control requests and results: camera
 * and recording event codes, PTZ commands and actions, and session, backup, disk, log, time, video
 * and PTZ position records. None of the classes has methods, so every rule about their contents is
 * kept by the code that fills and reads them. The field initializers only set the starting state,
 * which is mostly null references, zero and DateTime.MinValue. BaseCtrl supplies a UID and a
 * parent UID that OverlapTrack, ThumbnailCtrl and MediaMultiTalkCtrl inherit, while most other
 * classes derive from BaseObj and declare their own identifiers. Every class is marked
 * [Serializable], so its public fields are what an attribute-based serializer writes and reads.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
	/// <summary>
	/// Base for the control classes here that need an object UID and its parent UID; neither field
	/// has an initializer, so both start at 0.
	/// </summary>
	[Serializable()]
	public class BaseCtrl : BaseObj
	{
		public uint m_nUID;
		public uint m_nParentUID;
	}

    /// <summary>
    /// One bit per event, so values can be ORed into a mask and tested with &amp;; for example
    /// MOTION | ALARM is 0x3. The enum has no [Flags] attribute, so ToString on a combined value
    /// such as 0x3 prints the number rather than the member names.
    /// </summary>
    public enum CAMERA_EVENT_TYPE : int
    {
        NONE			    = 0x00000000,    /*!< none */
        MOTION			    = 0x00000001,    ///*!< motion */
        ALARM			    = 0x00000002,    ///*!< alarm */
        VIDEOLOSS           = 0x00000004,    ///*!< Video Loss */ 
        /// <summary>
        /// The six IV_ bits from 0x8 to 0x100 are in the same order as VNPE_IV_EVENT_TYPE, so that
        /// enum's value shifted left by 3 gives the bit here: EVT_IV_EXITING 0x4 &lt;&lt; 3 = 0x20
        /// = IV_EXITING.
        /// </summary>
        IV_PASSING		    = 0x00000008,    /*!< intelligent video_passing */
        IV_ENTERING		    = 0x00000010,    /*!< intelligent video_entering */
        IV_EXITING		    = 0x00000020,    /*!< intelligent video_exiting */
        IV_APPEARING	    = 0x00000040,    /*!< intelligent video_appearing */
        IV_DISAPPEARING	    = 0x00000080,    /*!< intelligent video_disappearing */
        IV_SCENE_CHANGE     = 0x00000100,    /*!< intelligent video_scenechange */
        FACE_DETECTION      = 0x00000200,    /*!< face detection */
        AUDIO               = 0x00000400,    /*!< audio detect */
    }

    /// <summary>
    /// Single bits from 0x1 to 0x8000 select recording kinds, and ALL (0xFFFF) covers every bit in
    /// that low half. The bit order differs from VNPE_REC_TYPE, where MOTION is 0x2, so values must
    /// be mapped by name and not cast.
    /// </summary>
    public enum RECORD_TYPE : int
    {
        NONE            = 0x00000000,
        VIDEOLOSS       = 0x00000001,
        ALARM           = 0x00000002,
        MOTION          = 0x00000004,
        MANUAL          = 0x00000008,
        CONTINUOUS      = 0x00000010,
        EVENT           = 0x00000020,
        ESB             = 0x00000040,
        IV              = 0x00000080,
        FACE_DETECTION  = 0x00004000,
        AUDIO           = 0x00008000,
        ALL             = 0x0000ffff,
        // members the callers name
        POST_ALARM = 0x10000,
        PRE_ALARM = 0x10001,
        SHOCK_SENSOR = 0x10002,
        TAMPERING = 0x10003,
        TEXT = 0x10004,
    }

    // MEDIA_CONTROL stands once, in CommonDefine.cs (CommonLib.MEDIA_CONTROL).

    #region Ptz Ctrl
    /// <summary>
    /// ptz command ID
    /// </summary>
    public enum PTZ_COMMAND : int
    {
        NONE		= 0,		// none
        MOVE_PTZ	= 1,		// MOVE_PTZ
        MOVE_PPTZ	= 2,		// Axis Command
        MENU		= 3,		// MENU
        PRESET		= 4,		// Preset
        AUTOPAN		= 5,		// autopan
        SCAN		= 6,		// scan
        PATTERN		= 7,		// pattern
        AREA_ZOOM	= 8,		// area zoom
        ZOOM_1x     = 9,		// 1X zoom
        SWING		= 10,		// Swing
        TOUR		= 11,		// tour
        AREA_ZOOM_ABS = 12,		// area zoom absolute. Normalized coordinate
        AUTORUN    = 13,		// 3/4 auto run
        /// <summary>
        /// PTZ_CMD_SETTING and PTZ_SPECIFIC take the next implicit values, 14 and 15, which are
        /// also the explicit values of CMD_ABSOULUTE and CMD_AUTO. Each pair is one number, so a
        /// switch cannot carry case labels for both names, and ToString of 14 or 15 may return
        /// either name.
        /// </summary>
        PTZ_CMD_SETTING,
        PTZ_SPECIFIC,
        CMD_ABSOULUTE = 14,
        CMD_AUTO = 15,
        CMD_BOX = 16,
        CMD_GROUP = 17,
        CMD_MENU = 18,
        CMD_PATTERN = 19,
        CMD_PRESET = 20,
        CMD_PTZ = 21,
        CMD_SEQUENCE = 22,
        CMD_SWING = 23,
        CMD_TOUR = 24,
        MOVE = 25,
        PTZ_CMD_AREA_ZOOM = 26,
        PTZ_CMD_LIVE_ACTION = 27,
        PTZ_CMD_PRESET = 28,
        PTZ_CMD_PRESET_MOVE = 29,
    };

    /// <summary>
    /// ptz action type
    /// </summary>
    public enum PTZ_ACTION : int
    {
        /// <summary>
        /// Members are not declared in numeric order (CANCEL = 6 comes before UP_LEFT = 5), but
        /// every value from 0 to 75 is assigned explicitly to exactly one name, so reordering the
        /// lines changes no value.
        /// </summary>
        NONE = 0,
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4,
        CANCEL = 6,
        UP_LEFT = 5,
        UP_RIGHT = 7,
        DOWN_LEFT = 8,
        DOWN_RIGHT = 9,
        ZOOM_IN = 10,
        ZOOM_OUT = 11,
        FOCUS_NEAR = 12,
        FOCUS_FAR = 13,
        FOCUS_STOP = 14,
        IRIS_OPEN = 15,
        IRIS_CLOSE = 16,
        FREE_MOVE = 17,
        SPEED_ZOOM_IN = 18,
        SPEED_ZOOM_OUT = 19,

        STOP = 20,
        ENTER = 21,
        ON = 22,
        OFF = 23,

        MOVE = 24,
        LIST_GET = 25,
        LIST_ADD = 26,
        LIST_DELETE = 27,
        LIST_DELETE_ALL = 28,
        HOME_GO = 29,
        HOME_SET = 30,
        SIMPLE_FOCUS = 31,
        THREE_AXIS_MOVE = 32,
        LEFT_DOWN = 47,
        LEFT_UP = 48,
        PAN_LEFT = 52,
        PAN_RIGHT = 53,
        PTZ_CMD_ABS_POINT_START = 56,
        PTZ_CMD_ABS_POINT_STOP = 57,
        RIGHT_DOWN = 59,
        RIGHT_UP = 60,
        TILT_DOWN = 66,
        TILT_UP = 67,
        WORK_PRESET = 70,
        ZOOM_STOP = 74,
        /// <summary>
        /// From here on the values fill 33 to 75. Several actions already have a name above under a
        /// different number, for example UP_LEFT 5 and UPLEFT 68, or ZOOM_IN 10 and ZOOMIN 71, so a
        /// handler that matches one of these numbers does not match the other.
        /// </summary>
        ABSOULUTE = 33,
        ADD = 34,
        BOXZOOM_STOP = 35,
        CONTROL_STOP = 36,
        DEL = 37,
        DELETE_ALL = 38,
        DOWNLEFT = 39,
        DOWNRIGHT = 40,
        FOCUSIN = 41,
        FOCUSOUT = 42,
        F_FOCUS = 43,
        HOME = 44,
        IRISIN = 45,
        IRISOUT = 46,
        MENU_OFF = 49,
        MENU_ON = 50,
        N_FOCUS = 51,
        PRESET_GOTO = 54,
        PRESET_LIST = 55,
        PTZ_ZOOM_STOP = 58,
        SELECT_ZOOM = 61,
        SETHOME = 62,
        SIMPLE_ZOOM_IN = 63,
        SIMPLE_ZOOM_OUT = 64,
        SNAP_SHOT = 65,
        UPLEFT = 68,
        UPRIGHT = 69,
        ZOOMIN = 71,
        ZOOMOUT = 72,
        ZOOMOUT1X = 73,
        _3AXIS = 75,
    }
    #endregion

    /// <summary>
    /// authority_type and action_type are bytes, while AUTH_TYPE and ACTION_TYPE are int-based.
    /// Storing or reading them therefore needs an explicit cast, for example (byte)AUTH_TYPE.SEARCH
    /// is 1 and (AUTH_TYPE)authority_type turns it back into the enum.
    /// </summary>
    [Serializable]
    public class Authority : BaseObj
    {
        public uint m_nParentUID;
        public uint m_nUID;
        public byte authority_type; //auth_type_t
        public byte action_type;    //action_type_t
    }

    public enum AUTH_TYPE : int
    {
        NONE = 0x00,
        SEARCH = 0X01
    }
    public enum ACTION_TYPE : int
    {
        GET = 0x00,
        RELEASE = 0x01,
    }

    #region SessionInfo
    /// <summary>
    /// Holds both a list of session IDs and a single ID. The list starts null, so it must be
    /// created before anything is added, and m_clientType starts at CLIENT_TYPE.NONE.
    /// </summary>
    [Serializable()]
    public class SessionInfo : BaseObj
    {
        public List<uint> m_lstSessionID = null;
        public uint m_sessionID = 0;
        public CLIENT_TYPE m_clientType = CLIENT_TYPE.NONE;
    }
    #endregion

    #region Record Delete
    /// <summary>
    /// The camera can be given both by m_nCameraUID and by the OID bytes, and nothing here requires
    /// either one. m_tDate stays DateTime.MinValue until it is assigned.
    /// </summary>
    [Serializable()]
    public class RecordDeleteInfo : BaseObj
    {
        public uint m_nCameraUID = 0; //camera UID
        public byte[] m_byteCameraOID = null; //camera OID
        public DateTime m_tDate = DateTime.MinValue; //date
        public RECORD_DELETE_TYPE m_deleteType = RECORD_DELETE_TYPE.NONE;
    }
    #endregion      

    #region DayNight
    /// <summary>
    /// Neither field has an initializer, so m_nUID starts at 0 and m_nMode at (DAY_NIGHT_MODE)0.
    /// </summary>
    [Serializable()]
    public class DayNight : BaseObj
    {
        public uint m_nUID;
        public DAY_NIGHT_MODE m_nMode;
    }
    #endregion

    #region F/G IV
    #region UdpIv class
    /// <summary>
    /// Adds a time window and a list of track values to the IDs inherited from BaseCtrl. The window
    /// starts with both ends at MinValue and the list starts null.
    /// </summary>
    [Serializable()]
    public class OverlapTrack : BaseCtrl
    {
        public DateTime m_tStart = DateTime.MinValue;
        public DateTime m_tEnd = DateTime.MinValue;
        public List<uint> m_lstTrackValue = null;
    }
    #endregion

    #region Iv Enum
    /// <summary>
    /// NONE is 0, so a SEARCH_TYPE field that is never assigned reads as NONE.
    /// </summary>
    public enum SEARCH_TYPE : int
    {
        NONE		= 0x00,		    /*!< 사용하지 않음*/
        SYNC		= 0x01,		    /*!< 동기 검색*/
        NONSYNC		= 0x02,		    /*!< 비동기 검색*/
    }
    #endregion
    #endregion

    #region Thumbnail
    /// <summary>
    /// m_nImageFileSize is stored apart from m_btImageData, and nothing here keeps it equal to the
    /// array's Length.
    /// </summary>
    [Serializable()]
    public class ThumbnailCtrl : BaseCtrl
    {
        public DateTime m_tTime = DateTime.MinValue;
        public uint m_nImageFileSize = 0;
        public byte[] m_btImageData = null;
    }
    #endregion

    #region timezoneinfo
    /// <summary>
    /// Eleven int fields, all 0 by default; nothing here checks the month, day-of-week, day or hour
    /// ranges.
    /// </summary>
    [Serializable()]
    public class SOLRALIXTimeZoneInfo : BaseObj
    {
        public int m_Bias = 0;
        public int m_StandardMonth = 0;
        public int m_StandardDayOfweek = 0;
        public int m_StandardDay = 0;
        public int m_StandardHour = 0;
        public int m_StandardBias = 0;
        public int m_DaylightMonth = 0;
        public int m_DaylightDayOfweek = 0;
        public int m_DaylightDay = 0;
        public int m_DaylightHour = 0;
        public int m_DaylightBias = 0;
    }
    #endregion

    #region ConfigImportCtrl
    /// <summary>
    /// m_nFileSize is an int, so a size above int.MaxValue cannot be held. m_byteOID and
    /// m_strFileName start null.
    /// </summary>
    [Serializable()]
    public class ConfgImport : BaseObj
    {
        public byte[] m_byteOID = null;
        public string m_strFileName = null;
        public int m_nFileSize = 0;
        public CFG_IMPORT_TYPE m_CfgImportType = CFG_IMPORT_TYPE.NONE;
    }
    #endregion

    #region VideoInfoCtrl
    /// <summary>
    /// m_ChangedType starts at NONE, but the codec starts at CODEC_TYPE.XNPE_CODEC_TYPE_H264, so an
    /// untouched object already names a codec. m_Resolution starts null.
    /// </summary>
    [Serializable()]
    public class CameraVideoInfo : BaseObj
    {
        public uint m_nUID = 0;
        public VIDEO_CHANGE_TYPE m_ChangedType = VIDEO_CHANGE_TYPE.NONE;
        public CODEC_TYPE m_CodecType = CODEC_TYPE.XNPE_CODEC_TYPE_H264;
        public UInt16 m_Quality = 0;
        public UInt16 m_Compression = 0;
        public UInt16 m_FrameRate = 0;
        public CameraResolution m_Resolution = null;
        public BITRATE_CONTROL_TYPE m_BitrateControl = BITRATE_CONTROL_TYPE.NONE;
        public uint m_Bitrate = 0;
        public UInt16 m_GOPSize = 0;
    }

    /// <summary>
    /// m_nCodecCount is a separate number from m_lstCodecInfo.Count, and nothing here keeps them
    /// equal. No field has an initializer, so the list and token start null and m_bGet starts
    /// false.
    /// </summary>
    [Serializable()]
    public class VideoGetInfo : BaseObj
    {
        public uint m_nUID;
        public UInt16 m_nCodecCount;
        public UInt16 m_nCurrentCodecID;
        public List<CodecInfo> m_lstCodecInfo;
        public string m_strProfileToken;
        public bool m_bGet;
    }
    #endregion

    // SystemInfo stands once, in Channels/SystemInfo.cs (CommonLib.Channels.SystemInfo), with these fields.

    #region SystemInformation
    [Serializable()]
    public class SystemInformation : BaseObj
    {
        /// <summary>
        /// The performance values are floats and the use amounts are ints, and all start at 0, so
        /// an unfilled report cannot be told apart from a real zero reading.
        /// </summary>
        public uint m_nStorageUID = 0;
        public float m_nCPUPerformance = 0;
        public float m_nMemoryPerformance = 0;
        public int m_nMemoryUseAmount = 0;
        public float m_nNetwork01Performance = 0;
        public int m_nNetwork01UseAmount = 0;
        public float m_nNetwork02Performance = 0;
        public int m_nNetwork02UseAmount = 0;
        public int m_nPowerStatus = 0;
        public int m_nFanStatus = 0;
        public int m_nTemperature = 0;
        public int m_nUPSBatteryRate = 0;
    }
    #endregion

    #region SystemLog
    [Serializable()]
    public class SystemLog : BaseObj
    {
        /// <summary>
        /// Both ends of the window start at MinValue and m_LogFilter starts at XNSE_LOG_HOUR.
        /// m_lstLog stays null until a list is assigned.
        /// </summary>
        public uint m_nStorageUID = 0;
        public DateTime m_tStart = DateTime.MinValue;
        public DateTime m_tEnd = DateTime.MinValue;
        public LOG_FILTER_TYPE
            
            m_LogFilter = LOG_FILTER_TYPE.XNSE_LOG_HOUR;
        public List<Log> m_lstLog = null;
    }
    #endregion

    #region Backup Manual
    [Serializable()]
    public class BackupManual : BaseObj
    {
        /// <summary>
        /// The range is held as DateTime values and again as the ints m_nRangeStartTime and
        /// m_nRangeEndTime. No code here links the two forms, so each must be set separately.
        /// </summary>
        public DateTime m_tRangeStartTime = DateTime.MinValue;
        public DateTime m_tRangeEndTime = DateTime.MinValue;
        public DateTime m_tRangeStartTimeLocal = DateTime.MinValue;
        public BACKUP_FILE_TYPE m_nFileFormat = BACKUP_FILE_TYPE.NONE;
        public BACKUP_DEVICE_TYPE m_nDeviceType = BACKUP_DEVICE_TYPE.NONE;
        public string m_strPath = null;
        public uint m_nSize = 0;
        public uint m_nProgress = 0;
        /// <summary>
        /// m_lstCameraUID starts null and must be created before camera UIDs are added.
        /// </summary>
        public List<uint> m_lstCameraUID = null;
        public int m_nOverlapTrackID = 0;
        public int m_nOverlapTrackIndex = 0;
        public int m_nOverlapTrackCount = 0;
        public int m_nRangeStartTime = 0;
        public int m_nRangeEndTime = 0;
    }

    [Serializable()]
    public class BackupManualResponse : BaseObj
    {
        /// <summary>
        /// m_nJob and m_nResult share the BACKUP_JOB type and both start at NONE. The size fields
        /// are uint, so no value above uint.MaxValue can be held.
        /// </summary>
        public BACKUP_DEVICE_TYPE m_nDeviceType = BACKUP_DEVICE_TYPE.NONE;
        public uint m_nBackupSize = 0;
        public uint m_nDiskFreeSize = 0;
        public uint m_nDiskTotalSize = 0;
        public string m_strJob = null;
        public BACKUP_JOB m_nJob = BACKUP_JOB.NONE;
        public uint m_nProgress = 0;
        public BACKUP_JOB m_nResult = BACKUP_JOB.NONE;
        public string m_strDisk = null;
        public int m_nOverlapTrackCount = 0;
    }
    #endregion

    #region TimeSync
    [Serializable()]
    public class SystemTimeServer : BaseObj
    {
        public string m_strURL = null;
        public DateTime m_tDateTime = DateTime.MinValue;
    }

    #endregion    

    /// <summary>
    /// system init 기능
    /// </summary>
    [Serializable()]
    public class SystemInitialize : BaseObj //system_init_t
    {
        public SYSTEM_INIT_TYPE m_InitType = SYSTEM_INIT_TYPE.NONE;
    }

    [Serializable()]
    public class WDictionary : BaseObj
    {
        /// <summary>
        /// m_dicData starts null and holds values typed as object. When the instance goes through
        /// [Serializable]-based serialization, every stored value must itself be of a serializable
        /// type, or serialization throws.
        /// </summary>
        public string m_strName = null;
        public Dictionary<string, object> m_dicData = null;
    }

    #region Disk

    [Serializable()]
    public class RaidDriveGroupInfo : BaseObj
    {
        /// <summary>
        /// Both disk lists start null, m_nIndex starts at 0 and the vendor starts at NONE.
        /// </summary>
        public List<VirtualDiskInfo> m_lstVirtualDisk = null;
        public List<PhysicalDiskInfo> m_lstPhysicalDisk = null;
        public int m_nIndex = 0;
        public RAID_CONTROLLER_VENDOR m_nDeviceVendor = RAID_CONTROLLER_VENDOR.NONE;
    }

    [Serializable()]
    public class DiskInfo : BaseObj
    {
        /// <summary>
        /// The space figures are UInt64, and nothing here checks free plus used space against
        /// m_nTotalSpace. m_nDriveType, m_strName, m_strVolumeName, m_nStorageUID and m_strDeviceID
        /// have no initializer and start at 0 or null.
        /// </summary>
        public DRIVE_TYPE m_nDriveType;
        public string m_strName;
        public string m_strVolumeName;
        public UInt64 m_nFreeSpace = 0;
        public UInt64 m_nUsedSpace = 0;
        public UInt64 m_nRealRecordedSpace = 0;
        public UInt64 m_nTempRecordedSpace = 0;
        public UInt64 m_nTotalSpace = 0;
        public DISK_STATUS m_nDiskStatus = DISK_STATUS.NONE;
        public FORMAT_STATUS m_nFormatStatus = FORMAT_STATUS.NONE;
        public int m_nFormatRate = 0;
        public int m_nDoFormat = 0;
        public uint m_nStorageUID;
        public string m_strDeviceID;
        public uint m_nWriteBandwidth = 0;
        public DISPLAY_OPTION m_nDisplayOption = DISPLAY_OPTION.DISPLAY_OPTION_NONE; 
    }

    #endregion Disk

    #region ESB
    [Serializable()]
    public class ESBInfo : BaseObj
    {
        /// <summary>
        /// Both times start at MinValue, so a record whose m_tReConnTime is still MinValue has had
        /// no reconnect time assigned. The status fields are plain uints with no enum behind them.
        /// </summary>
        public uint m_nUID = 0;
        public uint m_nOID = 0;
        public DateTime m_tDisConnTime = DateTime.MinValue;
        public DateTime m_tReConnTime = DateTime.MinValue;
        public uint m_nCameraStatus = 0;
        public uint m_nEdgeStatus = 0;
        public uint m_nExcepStatus = 0;
        public uint m_nVideoSourceUID = 0;
        public uint m_nReConnT = 0;
    }
    #endregion ESB

    #region NTP Server
    [Serializable()]
    public class NTPServerEvt : BaseObj
    {
        /// <summary>
        /// m_nStatus starts at XNSE_NTP_CONNECTING rather than at a zero value, so a new event
        /// object already reports that status.
        /// </summary>
        public byte[] m_byteOID = null;
        public NTP_SERVER_STATUS m_nStatus = NTP_SERVER_STATUS.XNSE_NTP_CONNECTING;
    }

    /// <summary>
    /// Each member is one bit from 0x01 to 0x400, so several parameters can be named in one mask;
    /// for example LOCALTIME | UTCTIME is 0x18.
    /// </summary>
    public enum TIMESYNC_PARAM : int
    {
        XNSE_SYSTEM_DATE_PARAM_NTPSTATUS = 0x01,
        XNSE_SYSTEM_DATE_PARAM_NTPLASTUPDATEDTIME = 0x02,
        XNSE_SYSTEM_DATE_PARAM_DHCPNTPSERVER = 0x04,
        XNSE_SYSTEM_DATE_PARAM_LOCALTIME = 0x08,
        XNSE_SYSTEM_DATE_PARAM_UTCTIME = 0x10,
        XNSE_SYSTEM_DATE_PARAM_SYNCTYPE = 0x20,
        XNSE_SYSTEM_DATE_PARAM_NTPTYPE = 0x40,
        XNSE_SYSTEM_DATE_PARAM_NTPURLLIST = 0x80,
        XNSE_SYSTEM_DATE_PARAM_DSTENABLE = 0x100,
        XNSE_SYSTEM_DATE_PARAM_TIMEZONEINDEX = 0X200,
        XNSE_SYSTEM_DATE_PARAM_POSIXTIMEZONE = 0X400
    }
    #endregion

	#region Panorama
	[Serializable()]
	public class PanoramaReq : BaseObj
	{
		public byte[] m_byteOID = null;
	}
	[Serializable()]
	public class PanoramaRes : BaseObj
	{
		public byte[] m_byteOID = null;
		public string m_strCreateTime = null;
	}
	#endregion

	#region ptz
	/// <summary>
	/// Pan, tilt and zoom are Int32 here, while PtzPosNormalize has the same fields with float pan,
	/// tilt and zoom, so copying between the two needs an explicit conversion. m_nUID is Int32,
	/// unlike the uint UIDs elsewhere, so assigning it from a uint needs a cast.
	/// </summary>
	[Serializable()]
	public class PtzPos : BaseObj
	{
		public byte[] m_aOID;
		public Int32 m_nUID;
		public Int32 m_nMode;
		public Int32 m_nPan;
		public Int32 m_nTilt;
		public Int32 m_nZoom;
		public Int32 m_Flip;
		public Int32 m_nCeiling;
		public Int32 m_nSpeed;
		public uint m_nParentPID;
	}

	[Serializable()]
	public class PtzPosNormalize : BaseObj
	{
		public byte[] m_aOID;
		public Int32 m_nUID;
		public Int32 m_nMode;
		public float m_nPan;
		public float m_nTilt;
		public float m_nZoom;
		public Int32 m_Flip;
		public Int32 m_nCeiling;
		public Int32 m_nSpeed;
		public uint m_nParentPID;
	}
    #endregion ptz

    #region Multi Talk
    /// <summary>
    /// Adds a list of target UIDs, a MEDIA_CONTROL value and a frame byte array to BaseCtrl. None
    /// of these has an initializer, so they start null or as (MEDIA_CONTROL)0.
    /// </summary>
    [Serializable()]
    public class MediaMultiTalkCtrl : BaseCtrl
    {
        public List<uint> m_lstUID;
        public MEDIA_CONTROL m_nControl;
        public byte[] m_btFrameData;
    }
    #endregion 

    #region ExternalControl
    /// <summary>
    /// m_nCount is kept apart from m_list.Count, and nothing here makes the two agree; m_list
    /// starts null.
    /// </summary>
    [Serializable()]
    public class ExternalControlList : BaseObj
    {
        public byte[] m_aOID;
        public uint m_nUID;
        public byte[] m_aReserved;
        public uint m_nCount;
        public List<ExternalControlUnit> m_list;
        public uint m_nParentPID;
    }

    /// <summary>
    /// m_nIndex is a ushort, so it can only hold 0 to 65535.
    /// </summary>
    [Serializable()]
    public class ExternalControlUnit : BaseObj
    {
        public byte[] m_aOID;
        public uint m_nUID;
        public EXTERNAL_CONTROL_TYPE m_nType;
        public EXTERNAL_AUX_STATUS m_nStatus;
        public ushort m_nIndex;
        public string m_strName;
        public uint m_nParentPID;
    }
    #endregion ExternalControl

    #region Event Sound
    [Serializable()]
    public class EventSound : BaseObj
    {
        public string m_strDeviceEventSound;
        public string m_strRecordEventSound;
        public EVENT_SOUND_TYPE m_UseEventSoundType;
    }
    #endregion

    /// <summary>
    /// Width and height are signed and 0 by default, and nothing here rejects negative values.
    /// </summary>
    [Serializable()]
    public class SensorResolution : BaseObj
    {
        public int m_nWidth = 0;
        public int m_nHeight = 0;
    }
}
