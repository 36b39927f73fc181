using System;
namespace DataManMS.Enumerations
{
///<summary> VNPE_COMMAND_ID ; Message ID </summary>
public enum VNPE_COMMAND_ID
{
    ///<summary> none; </summary>
    CMD_NONE = 0,
    ///<summary> client basic; </summary>
    CMD_LOGIN = 1,
    /// <summary>
    /// Logout and capacity follow login as 2 and 3. Only the explicit numbers identify a command,
    /// not the order of the lines.
    /// </summary>
    CMD_LOGOUT = 2,
    CMD_GET_CAPACITY = 3,
    ///<summary> client CRUD; </summary>
    CMD_OBJECT_LIST = 4,
    /// <summary>
    /// Object commands run from 4 to 9, and the extended list is 9.
    /// </summary>
    CMD_GET_OBJECT = 5,
    CMD_ADD_OBJECT = 6,
    CMD_DELETE_OBJECT = 7,
    CMD_UPDATE_OBJECT = 8,
    CMD_EXOBJECT_LIST = 9,
    ///<summary> client search; </summary>
    CMD_DATA_SEARCH_TOKEN = 10,
    /// <summary>
    /// Search uses a token request, 10, and the search itself, 11.
    /// </summary>
    CMD_DATA_SEARCH = 11,
    ///<summary> client media; </summary>
    CMD_MEDIA_INFO = 12,
    CMD_MEDIA_REQUEST = 13,
    CMD_MEDIA_TALK_CONTROL = 14,
    CMD_MEDIA_CONTROL = 15,
    ///<summary> client media event; </summary>
    CMD_DEVICE_EVENT = 16,
    ///<summary> client media ptz; </summary>
    CMD_MENU = 17,
    /// <summary>
    /// PTZ commands here run from 18 to 23. Later PTZ commands were added by number further down,
    /// so they are not grouped together.
    /// </summary>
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
    CMD_PTZ_SWING = 58,
    CMD_PTZ_TOUR = 59,
    CMD_PANORAMA_GET = 60,
    CMD_PANORAMA_CREATE = 61,
    CMD_GET_TIMEZONE_INFO = 62,
    CMD_AREA_ZOOM_ABSOLUTE = 63,
    CMD_PTZ_IMAGE_GET = 64,
    CMD_NTP_SERVER_START = 65,
    CMD_NTP_SERVER_STOP = 66,
    CMD_GET_SETUP_AUTH = 67,
    CMD_RET_SETUP_AUTH = 68,
    CMD_GET_ABS_SETUP_AUTH = 69,
    CMD_GET_EXTERNAL_CONTROL_INFO = 70,
    CMD_EXTERNAL_CONTROL = 71,
    CMD_PTZ_AUTORUN = 72,
    CMD_PTZ_GET_POS = 73,
    CMD_PTZ_SET_POS = 74,
    CMD_DEVICE_POWER_RESTART = 75,
    CMD_PTZ_GET_POS_SPEED = 76,
    CMD_PTZ_SET_POS_SPEED = 77,
    CMD_OVERLAP_TRACK_NUM = 78,
    CMD_DAY_NIGHT_GET = 79,
    CMD_DAY_NIGHT_SET = 80,
    CMD_PTZ_GET_POS_SPEED_FOCUS = 81,
    CMD_PTZ_SET_POS_SPEED_FOCUS = 82,
    CMD_DEVICE_DISCONNECT = 83,
    CMD_GET_SNMP = 84,
    CMD_MG_CONNECT_COMPLETED = 85,
    /// <summary>
    /// This and the other _RES_OK commands (87 and 113) have their own IDs, separate from the
    /// requests they answer.
    /// </summary>
    CMD_SYSTEM_INIT_RES_OK = 86,
    CMD_CONFIG_IMPORT_RES_OK = 87,
    CMD_FORENSIC_SEARCH = 88,
    CMD_MEDIA_REQUEST2 = 89,
    CMD_IMAGE_ENHANCEMENTS_OPTION = 90,
    CMD_IMAGE_ENHANCEMENTS_GET = 91,
    CMD_IMAGE_ENHANCEMENTS_SET = 92,
    CMD_IMAGE_CAMERA_OPTIONS = 93,
    CMD_IMAGE_CAMERA_GET = 94,
    CMD_IMAGE_CAMERA_SET = 95,
    CMD_AUTOTRACKING_OPTIONS = 96,
    CMD_AUTOTRACKING_CONTROL = 97,
    CMD_AUTOTRACKING_GET = 98,
    CMD_AUTOTRACKING_SET = 99,
    CMD_IMAGE_FOCUS_OPTIONS = 100,
    CMD_IMAGE_FOCUS_CONTROL = 101,
    CMD_PTZ_GET_POS_NORMALIZE = 102,
    CMD_PTZ_SET_POS_NORMALIZE = 103,
    /// <summary>
    /// Numbers 102 and 103 are the normalized position commands, which correspond to the
    /// CAP_PTZ_GET_POS_NORMALIZE and CAP_PTZ_SET_POS_NORMALIZE capability bits.
    /// </summary>
    CMD_DEFOG = 104,
    CMD_ADD_BOOKMARK = 105,
    CMD_UPDATE_BOOKMARK = 106,
    CMD_DELETE_BOOKMARK = 107,
    CMD_GET_BOOKMARK = 108,
    CMD_THUMBNAIL = 109,
    CMD_GET_MONITORING_INFO = 110,
    CMD_CAMERA_CONFIG_IMPORT = 111,
    CMD_CAMERA_CONFIG_EXPORT = 112,
    CMD_CAMERA_CONFIG_IMPORT_RES_OK = 113,
    CMD_ALARM_OUT_SETUP = 114,
    CMD_GET_THUMBNAIL_LIST = 115,
    CMD_NAS_CONNECTION_CHECK = 116,
    /// <summary>
    /// Command IDs are numbered explicitly because they identify messages between peers. A new
    /// command takes the next free number, 118. An existing number must never be reused or changed.
    /// </summary>
    CMD_SET_DIGITAL_AUTO_TRACKING = 117
}
///<summary> Media device day and night mode </summary>
public enum VNPE_DAY_NIGHT_MODE
{
    ///<summary> Color mode </summary>
    VNPE_DAY_NIGHT_COLOR,
    ///<summary> Black and White mode </summary>
    VNPE_DAY_NIGHT_BW,
    ///<summary> Auto </summary>
    VNPE_DAY_NIGHT_AUTO
}
///<summary> Day of Week </summary>
public enum VNPE_DAY_WEEK
{
    ///<summary> not use </summary>
    DAY_WEEK_NONE,
    ///<summary> Monday </summary>
    MON,
    ///<summary> Tuesday </summary>
    TUE,
    ///<summary> Wedneday </summary>
    WED,
    ///<summary> Thursday </summary>
    THU,
    ///<summary> Friday </summary>
    FRI,
    ///<summary> Saturday </summary>
    SAT,
    ///<summary> Sunday </summary>
    SUN
}
///<summary> VNPE_DEVICE_TYPE set Base event object ID and User Class </summary>
public enum VNPE_DEVICE_TYPE
{
    ///<summary> not task(for initial define) </summary>
    SOLVIVIK_OTYPE_NONE,
    ///<summary> DVR </summary>
    SOLVIVIK_OTYPE_DVR,
    ///<summary> Encoder </summary>
    SOLVIVIK_OTYPE_ENCODER,
    ///<summary> IP-Dome </summary>
    SOLVIVIK_OTYPE_IPDOME,
    ///<summary> IP camera </summary>
    SOLVIVIK_OTYPE_CAMERA,
    ///<summary> Alarm Input Device </summary>
    SOLVIVIK_OTYPE_ALARM_IN,
    ///<summary> Encoder Input Channel </summary>
    SOLVIVIK_OTYPE_CHANNEL,
    ///<summary> Play Video(File, DVR, NVR)  </summary>
    SOLVIVIK_OTYPE_REPLAY,
    ///<summary> Screen Layout Object </summary>
    SOLVIVIK_OTYPE_LAYOUT,
    ///<summary> Site Object </summary>
    SOLVIVIK_OTYPE_SITE,
    ///<summary> Site Map Object </summary>
    SOLVIVIK_OTYPE_SITE_MAP,
    ///<summary> Logical Device </summary>
    SOLVIVIK_OTYPE_LOGICAL,
    ///<summary> Phsycial Device </summary>
    SOLVIVIK_OTYPE_PHYSICAL,
    ///<summary> System Node </summary>
    SOLVIVIK_OTYPE_SYSTEM,
    ///<summary> a DVR, an encoder, ... </summary>
    SOLVIVIK_OTYPE_DEVICE,
    ///<summary> a Root </summary>
    SOLVIVIK_OTYPE_ROOT,
    ///<summary> for event </summary>
    SOLVIVIK_OTYPE_ALL,
    ///<summary> Ex Object </summary>
    SOLVIVIK_OTYPE_SCHEDULE,
    SOLVIVIK_OTYPE_ALARM_OUT,
    /// <summary>
    /// Values 19 to 31 have no name here, because SOLVIVIK_OTYPE_ALARM_OUT is 18 and this entry jumps to
    /// 32. Every later member counts up from 32: SOLVIVIK_OTYPE_USER is 33 and SOLVIVIK_OTYPE_NVR_ROOT is 57.
    /// A member inserted anywhere after this line shifts all of those numbers. A member inserted
    /// just above it takes 19 and shifts nothing.
    /// </summary>
    SOLVIVIK_OTYPE_NVR = 32,
    SOLVIVIK_OTYPE_USER,
    SOLVIVIK_OTYPE_USER_GROUP,
    SOLVIVIK_OTYPE_SYSTEM_ROOT,
    SOLVIVIK_OTYPE_SCHEDULE_ROOT,
    SOLVIVIK_OTYPE_USERGROUP_ROOT,
    SOLVIVIK_OTYPE_HOLIDAY,
    SOLVIVIK_OTYPE_NVR_XNS_INFO,
    SOLVIVIK_OTYPE_NVR_DISK_INFO,
    SOLVIVIK_OTYPE_NVR_RECORD_INFO,
    SOLVIVIK_OTYPE_NVR_NETWORK_INFO,
    SOLVIVIK_OTYPE_NVR_DDNS_INFO,
    SOLVIVIK_OTYPE_SCHEDULE_LINE,
    SOLVIVIK_OTYPE_EMAIL,
    SOLVIVIK_OTYPE_EMAIL_RECEIVER,
    SOLVIVIK_OTYPE_EMAIL_CC,
    SOLVIVIK_OTYPE_EMAIL_CAMERA,
    SOLVIVIK_OTYPE_BACKUP_SCHEDULE,
    SOLVIVIK_OTYPE_CAMERA_ALARM,
    SOLVIVIK_OTYPE_EMAIL_CAMERA_ALARM,
    SOLVIVIK_OTYPE_EVENT_SOUND,
    SOLVIVIK_OTYPE_EVENT_SOUND_FILE,
    SOLVIVIK_OTYPE_SYSTEM_SETTING,
    SOLVIVIK_OTYPE_BACKUP_REMOTE,
    SOLVIVIK_OTYPE_SYSTEM_IPFILTER,
    /// <summary>
    /// This is 57, and SOLVIVIK_OTYPE_REG_DEVICE_SP below it is 58. Members from here on are numbered
    /// only by their position, so reordering them changes their stored values.
    /// </summary>
    SOLVIVIK_OTYPE_NVR_ROOT,
    ///<summary> Device SP(ex. Milestone, Genetec, .., etc) </summary>
    SOLVIVIK_OTYPE_REG_DEVICE_SP,
    SOLVIVIK_OTYPE_REG_VENDOR,
    SOLVIVIK_OTYPE_BACKUP_COMMON,
    SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP,
    SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP_LINE,
    SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP_ROOT,
    SOLVIVIK_OTYPE_SCHEDULE_REMOTE_BACKUP_COMMON,
    SOLVIVIK_OTYPE_SOLRALIX,
    SOLVIVIK_OTYPE_NTP,
    SOLVIVIK_OTYPE_AUTH_CAMERA,
    SOLVIVIK_OTYPE_CAM_RECV_BITRATE,
    SOLVIVIK_OTYPE_CAM_REC_EXP_HOUR,
    SOLVIVIK_OTYPE_DVR_SCHEDULE,
    ///<summary> DAR </summary>
    SOLVIVIK_OTYPE_ARCHIVING_SCHEDULE,
    SOLVIVIK_OTYPE_ARCHIVING_TASK,
    SOLVIVIK_OTYPE_NVR_SSL_CONFIG
}
/// <summary>
/// The values match System.IO.DriveType member for member: Unknown 0, NoRootDirectory 1, Removable
/// 2, Fixed 3, Network 4, CDRom 5, Ram 6. A DriveType converts to this enum by a plain cast.
/// </summary>
public enum VNPE_DISK_TYPE
{
    ///<summary> The type of drive is unknown </summary>
    UNKNOWN = 0,
    ///<summary> The root path is invalid; for example, there is no volume mounted at the specified path </summary>
    NO_ROOT_DIRECTORY = 1,
    ///<summary> The drive has removable media; for example, a floppy drive, thumb drive, or flash card reader. </summary>
    REMOVABLE_DISK = 2,
    ///<summary> The drive has fixed media; for example, a hard disk drive or flash drive </summary>
    LOCAL_DISK = 3,
    ///<summary> The drive is a remote (network) drive </summary>
    NETWORK_DRIVE = 4,
    ///<summary> The drive is a CD-ROM drive </summary>
    COMPACT_DISC = 5,
    ///<summary> The drive is a RAM disk </summary>
    RAM_DISK = 6
}
/// <summary>
/// Each letter is one bit, from A as bit 0 (1) to Z as bit 25 (33554432). A set of drives is their
/// OR, for example C | D = 12, and DRIVE_NONE is the empty set. The enum has no [Flags] attribute,
/// so ToString on a combined value prints the number, not the letter names.
/// </summary>
public enum VNPE_DRIVE_INDEX
{
    DRIVE_NONE = 0,
    A = 1,
    B = 2,
    C = 4,
    D = 8,
    E = 16,
    F = 32,
    G = 64,
    H = 128,
    I = 256,
    J = 512,
    K = 1024,
    L = 2048,
    M = 4096,
    N = 8192,
    O = 16384,
    P = 32768,
    Q = 65536,
    R = 131072,
    S = 262144,
    T = 524288,
    U = 1048576,
    V = 2097152,
    W = 4194304,
    X = 8388608,
    Y = 16777216,
    Z = 33554432
}
///<summary> generated Event object type </summary>
public enum VNPE_EVENT_ID
{
    ///<summary> from Messenger </summary>
    EVENT_DEVICE_EVENT,
    ///<summary> from Messenger </summary>
    EVENT_OBJECT_LIST,
    ///<summary> media event </summary>
    EVENT_MEDIA_STATUS,
    ///<summary> device connect </summary>
    EVENT_DEVICE_CONNECT,
    ///<summary> device disconnect </summary>
    EVENT_DEVICE_DISCONNECT,
    ///<summary> database object status </summary>
    EVENT_OBJECT_STATUS,
    ///<summary> media event </summary>
    EVENT_MEDIA_EVENT,
    ///<summary> database object event </summary>
    EVENT_OBJECT_ADD,
    /// <summary>
    /// Position makes ADD 7, UPDATE 8 and DELETE 9, in a different order from VNPE_EVENT_PARAM,
    /// where ADD, DELETE and UPDATE are 9, 10 and 11.
    /// </summary>
    EVENT_OBJECT_UPDATE,
    EVENT_OBJECT_DELETE,
    ///<summary> autoscan event </summary>
    EVENT_NVR_AUTOSCAN,
    EVENT_DEVICE_AUTOSCAN,
    EVENT_DEVICE_IPINSTALL,
    ///<summary> service status event </summary>
    EVENT_LOG,
    /// <summary>
    /// Position numbering continues here, so EVENT_LOG is 13 and EVENT_MEDIA_INFO is 14.
    /// </summary>
    EVENT_MEDIA_INFO,
    EVENT_DISK_FULL,
    EVENT_DISK_FAIL,
    EVENT_DISK_SPACE_INSUFFICIENT,
    EVENT_LICENSE_INVALID,
    EVENT_IV_RULE_INFO,
    EVENT_AREA_ZOOM_ID,
    ///<summary> service auto event </summary>
    EVENT_PANORAMA_CREATED,
    EVENT_SYSTEM_RESTART,
    EVENT_NTP_SERVER,
    EVENT_RET_ABS_SETUP_AUTH,
    EVENT_LOGIN_USER_DELETED,
    EVENT_HTTP_PORT_CHANGED,
    EVENT_POWER_FAIL,
    EVENT_NETWORK_CONNECT,
    EVENT_NETWORK_DISCONNECT,
    EVENT_RAID_STATUS_INFO,
    EVENT_RAID_ERROR,
    EVENT_RAID_REBUILD_FAILED,
    EVENT_MS_SERVICE_START,
    EVENT_MS_SERVICE_STOP,
    EVENT_DISK_ADDED,
    EVENT_DISK_REMOVED,
    EVENT_TIME_CHANGED,
    EVENT_SYSTEM_RESET,
    EVENT_MS_VIDEO_PROFILE_CHANGED,
    EVENT_RECORD_FAIL,
    EVENT_CONNECT_FAIL,
    EVENT_ENCRYPT_ERROR,
    EVENT_NETWORK_DISK_CONNECT,
    EVENT_NETWORK_DISK_DISCONNECT,
    /// <summary>
    /// This is the last event ID, at 52 by position. New events go after it so existing numbers
    /// stay fixed.
    /// </summary>
    EVENT_NETWORK_DISK_FAIL
}
///<summary> Device Event Param </summary>
public enum VNPE_EVENT_PARAM
{
    EVT_PARAM_NONE,
    ///<summary> video event </summary>
    EVT_PARAM_MOTION_DETECT,
    EVT_PARAM_VIDEO_LOSS,
    ///<summary> alarm event </summary>
    EVT_PARAM_ALARM = 3,
    EVT_PARAM_ALARM_IN,
    ///<summary> (recv only) </summary>
    EVT_PARAM_ALARM_OUT,
    ///<summary> codec or resolution change </summary>
    EVT_PARAM_CODEC_CHANGE,
    ///<summary> video loos recovery </summary>
    EVT_PARAM_VIDEO_LOSS_END,
    ///<summary> sys log event </summary>
    EVT_PARAM_SYSTEM_LOG,
    ///<summary> DB event </summary>
    EVT_PARAM_ADD_OBJECT,
    EVT_PARAM_DELETE_OBJECT,
    EVT_PARAM_UPDATE_OBJECT,
    ///<summary> media status event </summary>
    EVT_PARAM_MEDIA_ON,
    EVT_PARAM_MEDIA_OFF,
    EVT_PARAM_MEDIA_CLOSE,
    EVT_PARAM_MEDIA_PLAY,
    EVT_PARAM_MEDIA_PAUSE,
    EVT_PARAM_STORAGE_CONNECT,
    EVT_PARAM_STORAGE_DISCONNECT,
    EVT_PARAM_STORAGE_AUTOSCAN,
    EVT_PARAM_STORAGE_LOG,
    ///<summary> (for ListManagerEvent) </summary>
    EVT_PARAM_STORAGE_LEAVE,
    ///<summary> autoscan event </summary>
    EVT_PARAM_DEVICE_CONNECT,
    EVT_PARAM_DEVICE_DISCONNECT,
    EVT_PARAM_DEVICE_AUTOSCAN,
    EVT_PARAM_DEVICE_IPINSTALL,
    ///<summary> device info log </summary>
    EVT_PARAM_DEVICE_LOG,
    ///<summary> camera on/off event </summary>
    EVT_PARAM_CAMERA_ON,
    EVT_PARAM_CAMERA_OFF,
    ///<summary> service status event </summary>
    EVT_PARAM_SERVICE_START,
    EVT_PARAM_SERVICE_STOP,
    EVT_PARAM_SERVICE_RESTART,
    EVT_PARAM_SERVICE_FAIL,
    EVT_PARAM_SERVICE_SHUTDOWN,
    EVT_PARAM_RECORD_START,
    EVT_PARAM_RECORD_STOP,
    EVT_PARAM_RECORD_FAIL,
    EVT_PARAM_BACKUP_START,
    EVT_PARAM_BACKUP_STOP,
    EVT_PARAM_BACKUP_FAIL,
    EVT_PARAM_DISK_FULL,
    EVT_PARAM_DISK_ERASE,
    EVT_PARAM_DISK_FAIL,
    EVT_PARAM_DISK_RECOVER,
    EVT_PARAM_DISK_CHANGED,
    EVT_PARAM_DISK_SPACE_INSUFFICIENT,
    /// <summary>
    /// The explicit 46 matches the value this member would get anyway, since
    /// EVT_PARAM_DISK_SPACE_INSUFFICIENT is 45. It fixes 46 to 50 in place, so a member inserted
    /// above it collides instead of shifting them.
    /// </summary>
    EVT_PARAM_TIME_CHANGED = 46,
    EVT_PARAM_POWER_FAIL,
    EVT_PARAM_LOG,
    EVT_PARAM_LICENSE_INVALID,
    EVT_PARAM_LICENSE_VALID,
    ///<summary> media info event </summary>
    EVT_PARAM_MEDIA_INFO,
    ///<summary> I/V event </summary>
    EVT_PARAM_IV_DETECT,
    EVT_PARAM_IV_RULE_INFO,
    EVT_PARAM_PTZ_AREA_ZOOM,
    ///<summary> etc event </summary>
    EVT_PARAM_CODEC_RECONNECT,
    EVT_PARAM_CLIENTMAN_LISTEN_RESTART,
    EVT_PARAM_PANORAMA_CREATED
}
///<summary> EVENT type for event procedure </summary>
public enum VNPE_EVENT_TYPE
{
    ///<summary> video event </summary>
    EVENT_MOTION,
    EVENT_VIDEO_LOSS,
    ///<summary> alarm event </summary>
    EVENT_ALARM = 2,
    ///<summary> (recv only) </summary>
    EVENT_ALARM_OUT,
    ///<summary> codec change event </summary>
    EVENT_CODEC_CHANGE,
    ///<summary> video loss recovery event </summary>
    EVENT_VIDEO_LOSS_END,
    ///<summary> logger event </summary>
    EVENT_SYSTEM_LOG,
    ///<summary> DB object event </summary>
    EVENT_ADD_OBJECT,
    /// <summary>
    /// DELETE comes before UPDATE here, as in VNPE_EVENT_PARAM, but the numbers are ADD 7, DELETE
    /// 8, UPDATE 9.
    /// </summary>
    EVENT_DELETE_OBJECT,
    EVENT_UPDATE_OBJECT,
    ///<summary> media play event </summary>
    EVENT_MEDIA_ON,
    EVENT_MEDIA_OFF,
    EVENT_MEDIA_CLOSE,
    EVENT_MEDIA_PLAY,
    EVENT_MEDIA_PAUSE,
    ///<summary> IV event </summary>
    EVENT_IV,
    ///<summary> record event </summary>
    EVENT_REC_START,
    EVENT_REC_STOP,
    ///<summary> VIO area zoom </summary>
    EVENT_AREA_ZOOM,
    ///<summary> live media not connected </summary>
    EVENT_MEDIA_ACCESS_ERROR,
    EVENT_TRACKING_OCCUR,
    EVENT_TRACKING_START,
    EVENT_TRACKING_END,
    EVENT_FACE_DETECTION_OCCUR,
    EVENT_FACE_DETECTION_START,
    EVENT_FACE_DETECTION_END,
    EVENT_AUDIO_CODEC_CHANGED,
    EVENT_AUDIO_DETECTION,
    EVENT_DISCONNECT_VIDEOLOSS,
    EVENT_AUTO_RECOVERY_BACKUP_START,
    EVENT_AUTO_RECOVERY_BACKUP_STOP,
    EVENT_AUTO_RECOVERY_BACKUP_FAIL,
    EVENT_ENCRYPT_ERROR,
    EVENT_HDD_CONDITION,
    EVENT_DEFOCUSED,
    EVENT_DIGITAL_AUTO_TRACKING,
    /// <summary>
    /// This is 35 by position. It is the last entry, so new event types go below it.
    /// </summary>
    EVENT_DIGITAL_AUTO_TRACKING_END
}
/// <summary>
/// Apart from EVT_IV_NONE, each member is a single bit. EVT_IV_PASSING gets 1 from position, and
/// the rest are explicit powers of two up to 128. So kinds can be ORed into one mask, and a value
/// is tested with a bitwise AND.
/// </summary>
public enum VNPE_IV_EVENT_TYPE
{
    EVT_IV_NONE,
    EVT_IV_PASSING,
    EVT_IV_ENTERING = 2,
    EVT_IV_EXITING = 4,
    EVT_IV_APPEARING = 8,
    EVT_IV_DISAPPEARING = 16,
    EVT_IV_SCENE_CHANGE = 32,
    EVT_IV_FASE_DETECTION = 64,
    EVT_IV_DEFOCUSED = 128
}
/// <summary>
/// A filter is an OR of categories. For example, LOG_MOTION | LOG_ALARM = 12 selects both.
/// LOG_FILTER_NONE (0) selects no category.
/// </summary>
public enum VNPE_LOG_FILTER
{
    LOG_FILTER_NONE,
    LOG_SYSTEM = 1,
    LOG_NETWORK = 2,
    LOG_MOTION = 4,
    LOG_ALARM = 8,
    LOG_VIDEOLOSS = 16,
    LOG_BACKUP = 32,
    LOG_SETUP = 64,
    LOG_USER = 128,
    LOG_IV = 256,
    LOG_RECORD = 512
}
/// <summary>
/// Here TCP is 0, while in VNPE_PROTOCOL_TYPE PROTOCOL_TCP is 1. A number from one enum means a
/// different transport in the other.
/// </summary>
public enum VNPE_MEDIA_PROTOCOL_TYPE
{
    ///<summary> for backward compatibility </summary>
    TCP,
    UDP,
    MULTICAST,
    HTTP,
    TCP_RTSP
}
/// <summary>
/// Directions start at 1, and 0 has no name.
/// </summary>
public enum VNPE_MENU_DIRECTION
{
    PTZ_MENU_UP = 1,
    PTZ_MENU_DOWN,
    PTZ_MENU_LEFT,
    PTZ_MENU_RIGHT,
    PTZ_MENU_ENTER,
    PTZ_MENU_CANCEL,
    PTZ_MENU_ON,
    PTZ_MENU_OFF
}
public enum VNPE_MODE
{
    ///<summary> for initial </summary>
    MODE_NONE,
    /// <summary>
    /// Modes are numbered by position from MODE_NONE at 0. MODE_NETI is 6 and MODE_MS_VIEWER is 12,
    /// so inserting a mode shifts every one after it.
    /// </summary>
    MODE_NET_LIVE,
    MODE_NET_SEARCH,
    MODE_NET_SETUP,
    ///<summary> BackupManager </summary>
    MODE_NET_BACKUP,
    ///<summary> SWUpdateManager </summary>
    MODE_NET_SWUPDATE,
    ///<summary> NVR - SOLVIVIK(default) protocol, NetI </summary>
    MODE_NETI,
    MODE_SOLRALIX_SETUP,
    ///<summary> WEBSETUP </summary>
    MODE_WEB_SETUP,
    ///<summary> WEB viewer </summary>
    MODE_WEB_VIEWER,
    ///<summary> MOBILE viewer </summary>
    MODE_MOBILE_VIEWER,
    MODE_MEDIA_GATEWAY,
    ///<summary> SOLVIVIK market SP's viewer </summary>
    MODE_MS_VIEWER
}
public enum VNPE_MONITORING_CAMERA_DISK_STATUS
{
    /// <summary>
    /// DISK_INVALID is 0, and the numbered comments below match the positions, 1 to 4.
    /// </summary>
    DISK_INVALID,
    ///<summary> 1 </summary>
    NORMAL,
    ///<summary> 2 </summary>
    UNDER_RAID,
    ///<summary> 3 </summary>
    DISK_FAIL,
    ///<summary> 4 </summary>
    DISK_FULL
}
///<summary> SOLRALIX event </summary>
public enum VNPE_SOLRALIX_VIDEO_SOURCE
{
    /// <summary>
    /// SOLRALIX_VS_NONE is 0, so an unset source means none.
    /// </summary>
    SOLRALIX_VS_NONE,
    SOLRALIX_VS_LIVE_1,
    SOLRALIX_VS_LIVE_2,
    SOLRALIX_VS_RECORD
}
public enum VNPE_PROTOCOL_TYPE
{
    /// <summary>
    /// Numbering starts at 1, so 0, the default of an unset field, names no protocol.
    /// </summary>
    PROTOCOL_TCP = 1,
    PROTOCOL_UDP,
    PROTOCOL_MULTICAST
}
///<summary> PTZ Action Type Parameter </summary>
public enum VNPE_PTZ_ACTIONS
{
    /// <summary>
    /// Actions start at 1, and 0 has no name.
    /// </summary>
    PTZ_ACTION_MOVE = 1,
    PTZ_ACTION_ADD,
    PTZ_ACTION_DELETE,
    PTZ_ACTION_DELETE_ALL,
    PTZ_ACTION_GETLIST,
    PTZ_ACTION_START,
    PTZ_ACTION_STOP
}
///<summary> Device Capacity Parameter </summary>
public enum VNPE_PTZ_CAP
{
    /// <summary>
    /// One bit per capability, from bit 0 (pan) to bit 29 (536870912). Only bit 30 (1073741824) is
    /// left inside the int range, since bit 31 turns the value negative. A device with pan, tilt
    /// and zoom reports 1 | 2 | 4 = 7.
    /// </summary>
    CAP_PTZ_NONE = 0,
    CAP_PTZ_PAN = 1,
    CAP_PTZ_TILT = 2,
    CAP_PTZ_ZOOM = 4,
    CAP_PTZ_IRIS = 8,
    CAP_PTZ_FOCUS = 16,
    CAP_PTZ_POWER = 32,
    CAP_PTZ_PRESET = 64,
    CAP_PTZ_FUNCTION = 128,
    CAP_PTZ_MENU = 256,
    CAP_PTZ_BRIGHTNESS = 512,
    CAP_PTZ_CONTRAST = 1024,
    CAP_PTZ_SPEED = 2048,
    CAP_PTZ_FREE_MOVE = 4096,
    CAP_PTZ_SPEED_ZOOM = 8192,
    CAP_PTZ_AREA_ZOOM = 16384,
    CAP_PTZ_AUTOPAN = 32768,
    CAP_PTZ_SCAN = 65536,
    CAP_PTZ_PATTERN = 131072,
    CAP_PTZ_SWING = 262144,
    CAP_PTZ_TOUR = 524288,
    CAP_PTZ_AUTORUN = 1048576,
    CAP_PTZ_GET_POS = 2097152,
    CAP_PTZ_SET_POS = 4194304,
    CAP_PTZ_GET_POS_SPEED = 8388608,
    CAP_PTZ_SET_POS_SPEED = 16777216,
    CAP_PTZ_3AXIS_MOVE = 33554432,
    CAP_PTZ_HOME = 67108864,
    CAP_PTZ_SIMPLE_FOCUS = 134217728,
    CAP_PTZ_GET_POS_NORMALIZE = 268435456,
    CAP_PTZ_SET_POS_NORMALIZE = 536870912
}
///<summary> PTZ Action Type Parameter </summary>
public enum VNPE_PTZ_DIRECTION
{
    /// <summary>
    /// PTZ_STOP is 0, so a zero or unset direction means stop.
    /// </summary>
    PTZ_STOP,
    PTZ_UP,
    PTZ_DOWN,
    PTZ_LEFT,
    PTZ_RIGHT,
    PTZ_UP_LEFT,
    PTZ_UP_RIGHT,
    PTZ_DOWN_LEFT,
    PTZ_DOWN_RIGHT,
    PTZ_ZOOM_IN,
    PTZ_ZOOM_OUT,
    PTZ_FOCUS_NEAR,
    PTZ_FOCUS_FAR,
    PTZ_FOCUS_STOP,
    PTZ_IRIS_OPEN,
    PTZ_IRIS_CLOSE,
    PTZ_FREE_MOVE,
    PTZ_SPEED_ZOOM_IN,
    PTZ_SPEED_ZOOM_OUT,
    PTZ_3AXIS_MOVE,
    PTZ_HOME_GO,
    PTZ_HOME_SET,
    PTZ_SIMPLE_FOCUS
}
public enum VNPE_RECORD_ERR_CODE
{
    ///<summary> no error </summary>
    REC_ERR_NONE,
    ///<summary> camera record disk fail </summary>
    REC_ERR_CAMERA_DISK,
    ///<summary> video signal off </summary>
    REC_ERR_VIDEO_OFF,
    ///<summary> video data transfer fail </summary>
    REC_ERR_DEVICE_DISCONNECT,
    ///<summary> storage full error </summary>
    REC_ERR_DISK_FULL,
    ///<summary> storage prohibition error </summary>
    REC_ERR_REC_DISK_INVALID
}
/// <summary>
/// Each record type is one bit, so one value can carry several causes. For example, MOTION | ALARM
/// = 6. VNPE_RTYPE_ALL is 65535, bits 0 to 15, which ends at VNPE_RTYPE_USER_DEFINED. A type on bit
/// 16 or above would not be part of ALL.
/// </summary>
public enum VNPE_RECORD_TYPE
{
    VNPE_RTYPE_NONE,
    VNPE_RTYPE_PANIC = 1,
    VNPE_RTYPE_MOTION = 2,
    ///<summary> order shouldn't be changed, because it works like masking </summary>
    VNPE_RTYPE_ALARM = 4,
    VNPE_RTYPE_VIDEOLOSS = 8,
    VNPE_RTYPE_MANUAL = 16,
    VNPE_RTYPE_SCHEDULE = 32,
    VNPE_RTYPE_EVENT = 64,
    ///<summary> external camera ESB record </summary>
    VNPE_RTYPE_ESB = 128,
    ///<summary> IV event record, user defined event is included. </summary>
    VNPE_RTYPE_IV_EVENT = 256,
    ///<summary> object track event id included </summary>
    VNPE_RTYPE_TRACKING = 512,
    /// <summary>
    /// 1024 is bit 10. The types from here to USER_DEFINED fill bits 10 to 15.
    /// </summary>
    VNPE_RTYPE_FACE_DETECTION = 1024,
    VNPE_RTYPE_NETWORK_DISCONNECT = 2048,
    VNPE_RTYPE_NORMAL = 4096,
    VNPE_RTYPE_AUDIO_DETECTION = 8192,
    ///<summary> encrypted data </summary>
    VNPE_RTYPE_ENCRYPTED = 16384,
    VNPE_RTYPE_USER_DEFINED = 32768,
    /// <summary>
    /// Every bit from 0 to 15 is set. A mask test against this value therefore matches any single
    /// type above it.
    /// </summary>
    VNPE_RTYPE_ALL = 65535
}
/// <summary>
/// The shared names have the same numbers as in VNPE_RECORD_TYPE, so a cast between the two keeps
/// their meaning. VNPE_RTYPE_ALL is also 65535 here, so it includes bits 9 to 15, which have no
/// name in this enum.
/// </summary>
public enum VNPE_REC_TYPE
{
    VNPE_RTYPE_NONE,
    VNPE_RTYPE_PANIC = 1,
    VNPE_RTYPE_MOTION = 2,
    ///<summary> order shouldn't be changed, because it works like masking </summary>
    VNPE_RTYPE_ALARM = 4,
    VNPE_RTYPE_VIDEOLOSS = 8,
    VNPE_RTYPE_MANUAL = 16,
    VNPE_RTYPE_SCHEDULE = 32,
    VNPE_RTYPE_EVENT = 64,
    ///<summary> external camera ESB record </summary>
    VNPE_RTYPE_ESB = 128,
    VNPE_RTYPE_IV_EVENT = 256,
    VNPE_RTYPE_ALL = 65535
}
}
