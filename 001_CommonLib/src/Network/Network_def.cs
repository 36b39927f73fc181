/*
 * Declares the numeric codes for the network layer: command IDs, event parameters, event IDs and
 * types, recording and IV event bit masks, IV rule types, connection modes, device object types
 * and transport protocols. Only numbers are defined and there are no methods, so each member means
 * its integer value to the code that uses it. Renumbering a member changes what a cast to int
 * yields wherever the enum is stored or exchanged. Several enums cover overlapping events with
 * different numbering, for example VNPE_EVENT_PARAM and VNPE_EVENT_TYPE, so values cannot be cast
 * from one to the other.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Network
{
    /// <summary>
    /// Values run without gaps from CMD_NONE 0 to CMD_AREA_ZOOM_HISTORY 57, so (VNPE_COMMAND_ID)n
    /// is a named member for every n from 0 to 57.
    /// </summary>
    public enum VNPE_COMMAND_ID : int
    {
        CMD_NONE = 0,
        CMD_LOGIN = 1,
        CMD_LOGOUT = 2,
        CMD_GET_CAPACITY = 3,
        CMD_OBJECT_LIST = 4,
        CMD_GET_OBJECT = 5,
        CMD_ADD_OBJECT = 6,
        CMD_DELETE_OBJECT = 7,
        CMD_UPDATE_OBJECT = 8,
        CMD_EXOBJECT_LIST = 9,
        CMD_DATA_SEARCH_TOKEN = 10,
        CMD_DATA_SEARCH = 11,
        CMD_MEDIA_INFO = 12,
        CMD_MEDIA_REQUEST = 13,
        CMD_MEDIA_TALK_CONTROL = 14,
        CMD_MEDIA_CONTROL = 15,
        CMD_DEVICE_EVENT = 16,
        CMD_MENU = 17,
        CMD_PTZ = 18,
        CMD_PTZ_PWR = 19,
        CMD_PRESET = 20,
        CMD_AUTOPAN = 21,
        CMD_SCAN = 22,
        CMD_PATTERN = 23,
        CMD_OSD_TEXT = 24,
        CMD_OSD_IMAGE = 25,
        CMD_HTTP_DOWNLOAD = 26,
        CMD_GET_OBJECT_INFO = 27,
        CMD_MEDIA_LINK = 28,
        CMD_RECORD = 29,
        CMD_ALARM_OUT_CONTROL = 30,
        CMD_AUTO_SCAN = 31,
        CMD_IP_INSTALL = 32,
        CMD_CONFIG_IMPORT = 33,
        CMD_CONFIG_EXPORT = 34,
        CMD_SW_UPGRADE = 35,
        CMD_SYSTEM_INIT = 36,
        CMD_LOG_SEARCH = 37,
        CMD_BACKUP_CALCULATE = 38,
        CMD_BACKUP_MANUAL = 39,
        CMD_GET_INTERNET_TIME = 40,
        CMD_SYSTEM_SHUT_DOWN = 41,
        CMD_DELETE_RECORD_DATA = 42,
        CMD_BACKUP_FTP_TEST = 43,
        CMD_DDNS_TEST = 44, 
        CMD_BACKUP_CANCEL = 45,
        CMD_AUTO_DISK_DIST = 46,
        CMD_DEVICE_CONNECT = 47,
        CMD_SERVICE_RESTART = 48,
        CMD_EMAIL_TEST = 49,
        CMD_HEARTBEAT = 50, 
        CMD_WINDOWS_LOGON = 51,
        CMD_LOG_DELETE = 52,
        CMD_GET_IV_RULE = 53,
        CMD_PTZ_AREA_ZOOM = 54,
        CMD_PTZ_ZOOM_1x = 55,
        CMD_DEVICE_RECONNECT = 56,
        CMD_AREA_ZOOM_HISTORY = 57,
    }

    /// <summary>
    /// Values run without gaps from 0 to 57, and the blank lines only group related events. The
    /// early events are one higher than in VNPE_EVENT_TYPE: motion is 1 here and 0 there, so
    /// conversion between the two must go by name.
    /// </summary>
    public enum VNPE_EVENT_PARAM : int
    {
        EVT_PARAM_NONE = 0,
        EVT_PARAM_MOTION_DETECT = 1,
        EVT_PARAM_VIDEO_LOSS = 2,
        EVT_PARAM_ALARM = 3,
        EVT_PARAM_ALARM_IN = 4,
        EVT_PARAM_ALARM_OUT = 5,
        EVT_PARAM_CODEC_CHANGE = 6,
        EVT_PARAM_VIDEO_LOSS_END = 7,
        EVT_PARAM_SYSTEM_LOG = 8,
        EVT_PARAM_ADD_OBJECT = 9,
        EVT_PARAM_DELETE_OBJECT = 10,
        EVT_PARAM_UPDATE_OBJECT = 11,

        EVT_PARAM_MEDIA_ON = 12,
        EVT_PARAM_MEDIA_OFF = 13,
        EVT_PARAM_MEDIA_CLOSE = 14,
        EVT_PARAM_MEDIA_PLAY = 15,
        EVT_PARAM_MEDIA_PAUSE = 16,

        EVT_PARAM_STORAGE_CONNECT = 17,
        EVT_PARAM_STORAGE_DISCONNECT = 18,
        EVT_PARAM_STORAGE_AUTOSCAN = 19,
        EVT_PARAM_STORAGE_LOG = 20,
        EVT_PARAM_STORAGE_LEAVE = 21,

        EVT_PARAM_DEVICE_CONNECT = 22,
        EVT_PARAM_DEVICE_DISCONNECT = 23,
        EVT_PARAM_DEVICE_AUTOSCAN = 24,
        EVT_PARAM_DEVICE_IPINSTALL = 25,
        EVT_PARAM_DEVICE_LOG = 26,

        EVT_PARAM_CAMERA_ON = 27,
        EVT_PARAM_CAMERA_OFF = 28,

        EVT_PARAM_SERVICE_START = 29,
        EVT_PARAM_SERVICE_STOP = 30,
        EVT_PARAM_SERVICE_RESTART = 31,
        EVT_PARAM_SERVICE_FAIL = 32,
        EVT_PARAM_SERVICE_SHUTDOWN = 33,

        EVT_PARAM_RECORD_START = 34,
        EVT_PARAM_RECORD_STOP = 35,
        EVT_PARAM_RECORD_FAIL = 36,

        EVT_PARAM_BACKUP_START = 37,
        EVT_PARAM_BACKUP_STOP = 38,
        EVT_PARAM_BACKUP_FAIL = 39,

        EVT_PARAM_DISK_FULL = 40,
        EVT_PARAM_DISK_ERASE = 41,
        EVT_PARAM_DISK_FAIL = 42,
        EVT_PARAM_DISK_RECOVER = 43,
        EVT_PARAM_DISK_CHANGED = 44,
        EVT_PARAM_DISK_SPACE_INSUFFICIENT = 45,

        EVT_PARAM_TIME_CHANGED = 46,
        EVT_PARAM_POWER_FAIL = 47,

        EVT_PARAM_LOG = 48,  //Internal Eventlog Or External Eventlog
        EVT_PARAM_LICENSE_INVALID = 49,
        EVT_PARAM_LICENSE_VALID = 50,

        EVT_PARAM_MEDIA_INFO = 51,
        EVT_PARAM_IV_DETECT = 52,

        EVT_PARAM_IV_RULE_INFO = 53,

        EVT_PARAM_PTZ_AREA_ZOOM = 54, // area zoom
        EVT_PARAM_CODEC_RECONNECT = 55,  //Device Reconnect
        EVT_PARAM_CLIENTMAN_LISTEN_RESTART = 56, //Clientman LISTEN restart

        EVT_PARAM_PANORAMA_CREATED = 57, //Create Panorama
    }
    /// <summary>
    /// There is no NONE member, and 0 is EVENT_DEVICE_EVENT, so a field of this type that is never
    /// assigned reads as a device event. Values run from 0 to 20 without gaps.
    /// </summary>
    public enum VNPE_EVENT_ID
    {
        EVENT_DEVICE_EVENT = 0,
        EVENT_OBJECT_LIST = 1,
        EVENT_MEDIA_STATUS = 2,
        EVENT_DEVICE_CONNECT = 3,
        EVENT_DEVICE_DISCONNECT = 4,
        EVENT_OBJECT_STATUS = 5,
        EVENT_MEDIA_EVENT = 6,
        EVENT_OBJECT_ADD = 7,
        EVENT_OBJECT_UPDATE = 8,
        EVENT_OBJECT_DELETE = 9,
        EVENT_NVR_AUTOSCAN = 10,
        EVENT_DEVICE_AUTOSCAN = 11,
        EVENT_DEVICE_IPINSTALL = 12,
        EVENT_LOG = 13,
        EVENT_MEDIA_INFO = 14,
        EVENT_DISK_FULL = 15,
        EVENT_DISK_FAIL = 16,
        EVENT_DISK_SPACE_INSUFFICIENT = 17,
        EVENT_LICENSE_INVALID = 18,
        EVENT_IV_RULE_INFO = 19,
        EVENT_AREA_ZOOM = 20, // controller, cameraman status
    }
	/// <summary>
	/// One bit per kind from 0x1 to 0x100, and VNPE_RTYPE_ALL (0xFFFF) also covers the unnamed bits
	/// up to 0x8000. The order differs from RECORD_TYPE: here MOTION is 0x2 and ALARM is 0x4, while
	/// there they are 0x4 and 0x2, so a direct cast swaps their meanings.
	/// </summary>
	public enum VNPE_REC_TYPE : int
	{
		VNPE_RTYPE_NONE = 0,
		VNPE_RTYPE_PANIC = 0x00000001,
		VNPE_RTYPE_MOTION = 0x00000002,
		VNPE_RTYPE_ALARM = 0x00000004,
		VNPE_RTYPE_VIDEOLOSS = 0x00000008,
		VNPE_RTYPE_MANUAL = 0x00000010,
		VNPE_RTYPE_SCHEDULE = 0x00000020,
		VNPE_RTYPE_EVENT = 0x00000040,
		VNPE_RTYPE_ESB = 0x00000080,
		VNPE_RTYPE_IV_EVENT = 0x00000100,
		VNPE_RTYPE_ALL = 0x0000ffff,
	}
	/// <summary>
	/// Sequential from 0 to 18 with no NONE member, so a field that is never assigned reads as
	/// EVENT_MOTION.
	/// </summary>
	public enum VNPE_EVENT_TYPE
	{
		EVENT_MOTION = 0,
		EVENT_VIDEO_LOSS = 1,
		EVENT_ALARM = 2,
		EVENT_ALARM_OUT = 3,
		EVENT_CODEC_CHANGE = 4,
		EVENT_VIDEO_LOSS_END = 5,
		EVENT_SYSTEM_LOG = 6,
		EVENT_ADD_OBJECT = 7,
		EVENT_DELETE_OBJECT = 8,
		EVENT_UPDATE_OBJECT = 9,
		EVENT_MEDIA_ON = 10,
		EVENT_MEDIA_OFF = 11,
		EVENT_MEDIA_CLOSE = 12,
		EVENT_MEDIA_PLAY = 13,
		EVENT_MEDIA_PAUSE = 14,
		EVENT_IV = 15,
		EVENT_REC_START = 16,
		EVENT_REC_STOP = 17,
		EVENT_AREA_ZOOM = 18,
	}
	/// <summary>
	/// Bits 1 &lt;&lt; 0 to 1 &lt;&lt; 5 (0x1 to 0x20). Shifting one of them left by 3 gives the
	/// matching CAMERA_EVENT_TYPE IV bit; for example EVT_IV_SCENE_CHANGE 0x20 &lt;&lt; 3 is 0x100,
	/// which is IV_SCENE_CHANGE.
	/// </summary>
	public enum VNPE_IV_EVENT_TYPE : int
	{
		EVT_IV_PASSING = (1 << 0),
		EVT_IV_ENTERING = (1 << 1),
		EVT_IV_EXITING = (1 << 2),
		EVT_IV_APPEARING = (1 << 3),
		EVT_IV_DISAPPEARING = (1 << 4),
		EVT_IV_SCENE_CHANGE = (1 << 5),
	}
    /// <summary>
    /// Declared without an access modifier, so it is internal and only code in the same assembly
    /// can name it. Its values 0 to 3 are plain indexes, not bits.
    /// </summary>
    enum VNPE_IV_RULE_TYPE : int
    {
        IV_RULE_LINE = 0,
        IV_RULE_AREA = 1,
        IV_RULE_FULL = 2,
        IV_RULE_SIZEFILTER = 3,
    }
	/// <summary>
	/// MODE_NONE is 0, so a field that is never assigned reads as no mode. The values run
	/// consecutively up to 7.
	/// </summary>
	public enum VNPE_MODE
	{
		MODE_NONE = 0,
		MODE_NET_LIVE = 1,
		MODE_NET_SEARCH = 2,
		MODE_NET_SETUP = 3,
		MODE_NET_BACKUP = 4,
		MODE_NET_SWUPDATE = 5,
		MODE_NETI = 6,
        MODE_SOLRALIX_SETUP = 7,
	};

	/// <summary>
	/// Values 0 to 18 are consecutive, and the numbering then resumes at 32 and runs without gaps
	/// to 65. Numbers 19 to 31 have no name, so casting one of them gives a value that
	/// Enum.IsDefined reports as false.
	/// </summary>
	public enum VNPE_DEVICE_TYPE
	{
		SOLVIVIK_OTYPE_NONE = 0,
		SOLVIVIK_OTYPE_DVR = 1,
		SOLVIVIK_OTYPE_ENCODER = 2,
		SOLVIVIK_OTYPE_IPDOME = 3,
		SOLVIVIK_OTYPE_CAMERA = 4,
		SOLVIVIK_OTYPE_ALARM_IN = 5,
		SOLVIVIK_OTYPE_CHANNEL = 6,
		SOLVIVIK_OTYPE_REPLAY = 7,
		SOLVIVIK_OTYPE_LAYOUT = 8,
		SOLVIVIK_OTYPE_SITE = 9,
		SOLVIVIK_OTYPE_SITE_MAP = 10,
		SOLVIVIK_OTYPE_LOGICAL = 11,
		SOLVIVIK_OTYPE_PHYSICAL = 12,
		SOLVIVIK_OTYPE_SYSTEM = 13,
		SOLVIVIK_OTYPE_DEVICE = 14,
		SOLVIVIK_OTYPE_ROOT = 15,
		SOLVIVIK_OTYPE_ALL = 16,
		SOLVIVIK_OTYPE_SCHEDULE = 17,
		SOLVIVIK_OTYPE_ALARM_OUT = 18,
		SOLVIVIK_OTYPE_NVR = 32,
		SOLVIVIK_OTYPE_USER = 33,
		SOLVIVIK_OTYPE_USER_GROUP = 34,
		SOLVIVIK_OTYPE_SYSTEM_ROOT = 35,
		SOLVIVIK_OTYPE_SCHEDULE_ROOT = 36,
		SOLVIVIK_OTYPE_USERGROUP_ROOT = 37,
		SOLVIVIK_OTYPE_HOLIDAY = 38,
        SOLVIVIK_OTYPE_NVR_XNS_INFO = 39,      //nvr system setting information type
        SOLVIVIK_OTYPE_NVR_DISK_INFO = 40,     //nvr disk information type
        SOLVIVIK_OTYPE_NVR_RECORD_INFO = 41,   //nvr record information type
		SOLVIVIK_OTYPE_NVR_NETWORK_INFO = 42,  //nvr network information type
		SOLVIVIK_OTYPE_NVR_DDNS_INFO = 43,     //nvr ddns information type
		SOLVIVIK_OTYPE_SCHEDULE_LINE = 44,	  //schedule line base resource
		SOLVIVIK_OTYPE_EMAIL = 45,             //Email Setting Root
		SOLVIVIK_OTYPE_EMAIL_RECEIVER = 46,    //Email Setting Receiver
		SOLVIVIK_OTYPE_EMAIL_CC = 47,          //Email Setting CC
		SOLVIVIK_OTYPE_EMAIL_CAMERA = 48,      //Email Setting Camera
		SOLVIVIK_OTYPE_BACKUP_SCHEDULE = 49,   // Backup Schedule Setting
		SOLVIVIK_OTYPE_CAMERA_ALARM = 50,      // Camera Alarm Schedule Setting
		SOLVIVIK_OTYPE_EMAIL_CAMERA_ALARM = 51,  // Camera Alarm In Selected Email Schedule Setting
		SOLVIVIK_OTYPE_EVENT_SOUND = 52,      // Nvr Event Sound
		SOLVIVIK_OTYPE_EVENT_SOUND_FILE = 53, // Nvr Event Sound File List
		SOLVIVIK_OTYPE_SYSTEM_SETTING = 54,
        SOLVIVIK_OTYPE_BACKUP_REMOTE = 55, // Backup Remote Base Resource
        SOLVIVIK_OTYPE_SYSTEM_IPFILTER = 56, //System IPFilter Setting Resource        
        SOLVIVIK_OTYPE_NVR_ROOT = 57,    //Nvr Root Base Resource
        SOLVIVIK_OTYPE_REG_DEVICE_SP = 58,   //Regist Device SP Type
        SOLVIVIK_OTYPE_REG_VENDOR = 59,  // Regist Device Vendor Type
        SOLVIVIK_OTYPE_BACKUP_COMMON = 60,   //  Backup Common Base Resource
        SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP = 61, // Schedule Remote Backup Base Resource
        SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP_LINE = 62, // Schedule Remote Backup Line Base Resource
        SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP_ROOT = 63, // Schedule Remote Backup Root Base Resource
        SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP_COMMON = 64, // Schedule Remote Backup Common Base Resource
		SOLVIVIK_OTYPE_SOLRALIX = 65, // SOLRALIX 

	}
    /// <summary>
    /// Starts at 1 and has no member for 0, so default(VNPE_PROTOCOL_TYPE), or a field that is
    /// never assigned, holds 0, which matches no name.
    /// </summary>
    public enum VNPE_PROTOCOL_TYPE : int
    {
        PROTOCOL_TCP = 1,
        PROTOCOL_UDP = 2,
        PROTOCOL_MULTICAST = 3
    }
}
