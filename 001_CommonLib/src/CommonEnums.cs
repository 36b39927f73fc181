namespace CommonLib
{
    public enum SOUND_LOOP_TYPE
    {
        NONE = 0,
        ONCE = 1,
        LOOP = 2,
    }

    /// <summary>
    /// Bit flags, with ALL covering the low 8 bits. SOURCE_TYPE below uses a separate numbering
    /// that is not bitwise, so the two cannot be converted by cast.
    /// </summary>
    public enum SOURCE_CAP
    {
        NONE = 0,
        VIDEO = 1,
        COMPONENT = 2,
        ANALOG_PC = 4,
        HDMI_DVI = 8,
        ALL = 255,
    }

    /// <summary>
    /// Plain codes, not flags: 6 and 7 share bits, so never combine or mask them.
    /// </summary>
    public enum SOURCE_TYPE
    {
        NONE = 0,
        VIDEO = 2,
        COMPONENT = 4,
        ANALOG_PC = 6,
        HDMI_DVI = 7,
    }

    public enum SPOT_EVENT_SENDER_TYPE
    {
        NORMAL = 0,
        EXTERNAL = 1,
    }

    /// <summary>
    /// Bit flags that can be combined; ALL sets the low 8 bits, including bits no member uses.
    /// </summary>
    public enum SPOT_EVENT_TYPE
    {
        NONE = 0,
        MOTION_EVENT = 1,
        ALARM_EVENT = 2,
        IV_EVENT = 4,
        AUDIO_DETECTION = 8,
        ALL = 255,
    }

    public enum SSL_OPTION_TYPE
    {
        NONE = 0,
        SSL = 1,
    }

    /// <summary>
    /// Backed by ushort, so every value must stay at or below 65535. META_BACKUP is 16384 and the
    /// next doubling, 32768, is the last bit left.
    /// </summary>
    public enum STREAM_TYPE : ushort
    {
        NONE = 0,
        CONTROL = 1,
        LIVE = 2,
        PLAYBACK = 4,
        PLAYBACK_FILE = 8,
        BACKUP = 16,
        SVM_CONTROL = 256,
        SVMS_CONTROL = 512,
        MULTI_BACKUP = 1024,
        PLAYBACK_CLONE = 2048,
        META_LIVE = 4096,
        META_PLAYBACK = 8192,
        META_BACKUP = 16384,
    }

    /// <summary>
    /// Values from 65536 upward are a second range kept clear of the small codes. New entries
    /// should go at the end of their own range so existing numeric codes keep their meaning.
    /// </summary>
    public enum SUB_EVENT_TYPE
    {
        NONE = 0,
        SYSTEM = 1,
        MGMT_SERVER = 2,
        SITE = 3,
        USER_GROUP = 4,
        USER = 5,
        MEDIA_GATEWAY = 6,
        DEVICE_GROUP = 7,
        DEVICE = 8,
        CAMERA = 9,
        VIDEO = 10,
        ALARMIN = 11,
        ALARMOUT = 12,
        LAYOUT = 13,
        MAP = 14,
        EMAIL = 15,
        SEQUENCE = 16,
        EVENT_SCHEDULE = 17,
        BACKUP_SCHEDULE = 18,
        REGISTER_MEDIAGATEWAY = 19,
        REGISTER_DEVICE = 20,
        VIDEO_INFO = 21,
        CALLBACK_EVENT = 22,
        EVENT_ACTION = 23,
        RELEASE_PTZ_AUTHORITY = 24,
        LOG_CONFIRM = 25,
        VMD = 26,
        VMG = 27,
        VAM = 28,
        ACS = 29,
        DOOR = 30,
        SM_DISCONNECT = 31,
        IV_META_DATA_RECT = 32,
        IV_META_DATA_POLYGON = 33,
        CONFIG_INITIALIZE = 34,
        CONFIG_IMPORT = 35,
        INSTANTVIEWER_SETNORMAL = 36,
        VMD_SHOW_LAYOUT = 37,
        VMD_SHOW_CUSTOM_LAYOUT = 38,
        VMD_SHOW_PATTERN = 39,
        SCHEDULE = 40,
        REGISTER_CAMERA = 41,
        MEDIA_SERVER = 42,
        TRANSACTION_SERVER = 43,
        VA_SERVER = 44,
        FEDERATION_SYSTEM = 45,
        EPOS = 46,
        GIS_SERVER = 47,
        SITE_ASSIGN_TABLE = 48,
        USERGROUP_ASSIGN_TABLE = 49,
        LAYOUT_ASSIGN_TABLE = 50,
        COMPONENT_ORDERING = 51,
        GIS_OBJECT = 65536,
        SVM_SERVER = 65537,
        SVM_DECODER = 65538,
        SVM_DECODER_MONITOR = 65539,
        DEVICE_WALL = 65540,
        WALL_LAYOUT = 65541,
        WALL_LAYOUT_SEQ = 65542,
        WALL_SPOT = 65543,
        MONITOR_SEQ = 65544,
        TILE_SPOT = 65545,
        MONITOR_SPOT = 65546,
        GIS_LAYER = 65547,
        UNIT_LIST = 65548,
        SVMSERVER = 65549,
        CHANGE_MONITOR = 65550,
        SEND_MONITOR = 65551,
        SEND_RESPONSE = 65552,
        SEND_EVENT = 65553,
        SET_LAST_ENVIRONMENT = 65554,
        SEND_LAST_ENVIRONMENT = 65555,
        CLOSE_ALL_MONITOR = 65556,
    }

    /// <summary>
    /// Numeric codes grouped in ranges starting at 0, 8192, 10000 and 12000. The numbers are the
    /// identity of each request, so renumbering breaks any peer that sends them.
    /// </summary>
    public enum SUB_REQ_TYPE
    {
        NONE = 0,
        ALL_OBJECT = 1,
        SYSTEM = 2,
        MGMT_SERVER = 3,
        SITE = 4,
        USER_GROUP = 5,
        USER = 6,
        MEDIA_GATEWAY = 7,
        MEDIA_SERVER = 8,
        VAM = 9,
        VMD = 10,
        DEVICE_GROUP = 11,
        DEVICE = 12,
        CAMERA = 13,
        VIDEO = 14,
        ALARMIN = 15,
        ALARMOUT = 16,
        LAYOUT = 17,
        MAP = 18,
        EMAIL = 19,
        SEQUENCE = 20,
        EVENT_SCHEDULE = 21,
        BACKUP_SCHEDULE = 22,
        RECORD_SCHEDULE = 23,
        REGISTER_MEDIAGATEWAY = 24,
        REGISTER_DEVICE = 25,
        REGISTER_CAMERA = 26,
        REGISTER_VAM = 27,
        REGISTER_ACM = 28,
        REGISTERED_DEVICE = 29,
        GET_SEARCH_AUTHORITY = 30,
        RELEASE_SEARCH_AUTHORITY = 31,
        VIDEO_INFO = 32,
        EVENT_ACTION = 33,
        GET_PTZ_AUTHORITY = 34,
        RELEASE_PTZ_AUTHORITY = 35,
        REGISTER_OFS = 36,
        OFS = 37,
        CONFIRM_MENU_ITEM = 38,
        CAMERA_MENU_ITEM = 39,
        BIT_DEVICE = 40,
        ONC_PORT = 41,
        INTERNEL_MEDIA_REOPEN = 42,
        INTERNEL_MEDIA_REQUEST = 43,
        SM_DISCONNECT = 44,
        INSTANTVIEWER_SETNORMAL = 45,
        PRESET_GROUP = 46,
        ALL_OBJECT_REPOSITORY = 47,
        SCHEDULE = 48,
        LAYOUT_ASSIGN = 49,
        ZERO_CONFIG_SM = 50,
        GET_BACKUP_STATUS = 51,
        STOP_BACKUP_STATUS = 52,
        STOP_MEDIASERVER = 53,
        BACKUP_OPTION = 54,
        GET_EVENT_ACTION = 55,
        SOLRALIX_CHANNEL_INFO = 56,
        DEFOG = 57,
        EMG_BROADCAST_FILE = 58,
        GIS_SERVER = 59,
        EPOS = 60,
        INTERNAL_META_REOPEN = 61,
        INTERNAL_META_REQUEST = 62,
        CHANGE_DEVICE = 63,
        MOVE_DEVICE = 64,
        CHANGE_CAMERA = 65,
        ALL_VIDEO_INFO = 66,
        GET_VMG_AUTHORITY = 8192,
        RELEASE_VMG_AUTHORITY = 8193,
        GET_VMG_LAYOUT = 8194,
        REGISTER_TRANSACTION_SERVER = 8195,
        TRANSACTION_SERVER = 8196,
        REGISTER_VA_SERVER = 8197,
        VA_SERVER = 8198,
        LDAP_SERVER = 8199,
        SITE_ASSIGN_TABLE = 8200,
        USERGROUP_ASSIGN_TABLE = 8201,
        COMPONENT_ORDERING = 8202,
        ALL_ENTITIES_REPOSITORY = 8203,
        FORCED_CONNECT = 8204,
        ONETIME_SCHEDULE_BACKUP = 8205,
        SVM_DECODER = 10000,
        PRE_REGISTER_SVM_DECODER = 10001,
        REGISTER_SVM_DECODER = 10002,
        GET_WALL_LAYOUT = 10003,
        GET_WALL_LAYOUT_LIST = 10004,
        SET_WALL_LAYOUT = 10005,
        GET_MONITOR_LAYOUT = 10006,
        AUTO_SEARCH = 10007,
        WALL_INFO = 10008,
        GET_SVM_DECODER_MONITOR = 10009,
        GET_SVM_DECODER_LIST = 10010,
        GET_SVM_DECODER_PRE_LIST = 10011,
        REGISTER_WALL = 10012,
        REGISTER_WALL_MONITOR = 10013,
        GET_WALL_INFO = 10014,
        GET_WALL_LIST = 10015,
        SET_WALL_INFO = 10016,
        GET_WALL_MONITOR_LIST = 10017,
        GET_WALL_LAYOUT_SEQ = 10018,
        GET_WALL_LAYOUT_SEQ_LIST = 10019,
        SET_WALL_LAYOUT_SEQ = 10020,
        SEARCH_WALL_LAYOUT = 10021,
        SEARCH_WALL_DEVICE = 10022,
        GET_GIS_OBJECT = 10023,
        GET_GIS_OBJECT_LIST = 10024,
        SET_GIS_OBJECT = 10025,
        SET_GIS_LAYER = 10026,
        GET_MONITOR_SPOT = 10027,
        GET_MONITOR_SPOT_LIST = 10028,
        SET_MONITOR_SPOT = 10029,
        GET_UNIT_LIST = 10030,
        GET_WALL_SPOT = 10031,
        GET_WALL_SPOT_LIST = 10032,
        SET_WALL_SPOT = 10033,
        GET_TILE_SPOT = 10034,
        SET_TILE_SPOT = 10035,
        GET_MONITOR_SEQ = 10036,
        GET_MONITOR_SEQ_LIST = 10037,
        SET_MONITOR_SEQ = 10038,
        SVMS_PROXY = 10039,
        MONITOR_LAYOUT_LIST = 10040,
        VMG = 10041,
        VMG_LIST = 10042,
        DEVICE_LIST = 10043,
        NETPC = 10044,
        NETPC_LIST = 10045,
        APP = 10046,
        APP_LIST = 10047,
        SET_WALL_SEQUENCE = 10048,
        IMPORT_MONITOR = 10049,
        IMPORT_WL = 10050,
        IMPORT_WALL = 10051,
        MONITOR_LAYOUT_SIMPLE = 10052,
        MONITOR_LAYOUT_COMPLEX = 10053,
        SHOW_MONITOR_LAYOUT = 10054,
        SHOW_CUSTOM_MONITOR_LAYOUT = 10055,
        SHOW_CHANGE_PATTERN = 10056,
        SHOW_WALL_LAYOUT = 10057,
        SHOW_WALL_LAYOUT_EX = 10058,
        SHOW_WALL_LAYOUT_EX2 = 10059,
        SVM_ALL_OBJECT = 10060,
        GET_SESSION = 10061,
        SERVICE_LIST = 10062,
        VMG_ASSIGN = 10063,
        REGISTER_IPWALL = 10064,
        REGISTER_IPWALL_DECODER = 10065,
        REGISTER_IPWALL_NETPC = 10066,
        SHOW_IPWALL_VMD = 10067,
        SHOW_IPWALL_NETPC = 10068,
        SHOW_IPWALL_APP = 10069,
        SHOW_IPWALLLAYOUT_EX2 = 10070,
        IMPORT_IPWALLLAYOUT = 10071,
        WINDOW_CLEAR = 10072,
        IP_VIDEOWALL = 10073,
        USER_GROUP_MAPPING = 10074,
        SVM_PLAYBACK_DISPLAY = 10075,
        SVM_PLAYBACK_CONTROL = 10076,
        MS_DISK_INFO = 10077,
        MS_RECORDING_INFO = 10078,
        MS_INFO_REPOSITORY = 10079,
        MS_SYSTEM_INIT = 10080,
        MS_SYSTEM_IMPORT = 10081,
        MS_SYSTEM_EXPORT = 10082,
        MS_CAMERA_INFO = 10083,
        MS_CAMERA_DISK_INFO = 10084,
        MS_CAMERA_RECORD_INFO = 10085,
        MS_CAMERA_EVENT_RECORD_INFO = 10086,
        MS_SYSTEM_SETTING = 10087,
        MS_CAMERA_UPDATE = 10088,
        MS_CAMERA_INFO_WITH_EXP_RETENTION = 10089,
        MS_CAMERA_SCHEDULE_INFO = 10090,
        MS_GET_VENDOR = 10091,
        MS_GET_REC_PROFILE = 10092,
        MS_ALL_OBJECT = 10093,
        MS_INFO_REPOSITORY_BY_KEY = 10094,
        MS_CAMERA_RECORD_SETTING = 10095,
        MS_DISK_RECORD = 10096,
        MS_SSL_UPDATE = 10097,
        MS_ARCHIVING_SCHEDULE = 10098,
        FEDERATION_SITE = 10099,
        ALL_FEDERATION_SITES_REPOSITORY = 10100,
        MANNUAL_SYNC_OBJECT = 10101,
        FEDERATION_REQUEST = 10102,
        FEDERATION_EVENT = 10103,
        CHANGE_MONITOR = 10104,
        SEND_MONITOR = 10105,
        SEND_RESPONSE = 10106,
        SET_LAST_ENVIRONMENT = 10107,
        SEND_LAST_ENVIRONMENT = 10108,
        TC_AUTHORITY = 10109,
        MS_CAMERA_IMPORT = 12000,
        MS_CAMERA_EXPORT = 12001,
    }

    public enum SVM_DEVICE_TYPE
    {
        NONE = 0,
        DECODER = 1,
        EXTERNAL_DEVICE = 2,
    }

    /// <summary>
    /// Bit flags that can be combined to pick several areas at once, for example HARDWARE | NETWORK
    /// = 17.
    /// </summary>
    public enum SYSTEM_INIT_TYPE
    {
        NONE = 0,
        HARDWARE = 1,
        RECORDING = 2,
        EVENT = 4,
        BACKUP = 8,
        NETWORK = 16,
        SYSTEM = 32,
    }

    public enum TIME_FORMAT_TYPE
    {
        NONE = 0,
        HHMMSS = 1,
        HHMM = 2,
    }

    public enum TRANSCODER_AUDIO_CODEC
    {
        NONE = 0,
        G711 = 1,
        G723 = 2,
        G726 = 3,
    }

    public enum TRANSCODER_PROFILE
    {
        BASELINE = 0,
        MAIN = 1,
        HIGH = 2,
        HIGH10 = 3,
        HIGH422 = 4,
        HIGH444 = 5,
    }

    public enum TRANSCODER_PROFILE_TYPE
    {
        NONE = 0,
        HIGH = 1,
        MID = 2,
        LOW = 3,
    }

    /// <summary>
    /// Backed by ushort to match a 16-bit result field.
    /// </summary>
    public enum TRANSCODER_RES_CODE : ushort
    {
        NO_ERR = 0,
        RES_EXCEED_USAGE = 1,
    }

    public enum TRANSCODER_TRANSFORMATION_MODE
    {
        RESIZE_HQ = 0,
        RESIZE_LQ = 1,
        PIP = 2,
        ENRIQ = 3,
        PYRAMIDAL_DECOMPOSITION_2 = 4,
        PYRAMIDAL_DECOMPOSITION_3 = 5,
    }

    public enum TS_STATUS_TYPE
    {
        LOCK_CLOSE = 8000,
        LOCK_OPEN = 8001,
        UNLOCK_CLOSE = 8002,
        UNLOCK_OPEN = 8003,
        IDLE = 15000,
        CALL_REQUEST = 15001,
        CONNECT = 15002,
        DISCONNECT = 15003,
        OFF = 15004,
    }

    /// <summary>
    /// Bit flags. ALL is 255 and so covers only the values up to 128; 256, 1024 and 2048 fall
    /// outside it.
    /// </summary>
    public enum UNIT_LIST_TYPE
    {
        TYPE_DECODER = 1,
        TYPE_DECODER_MONITOR = 2,
        TYPE_WALL = 4,
        TYPE_WALL_LAYOUT = 8,
        TYPE_WALL_LAYOUT_SEQ = 16,
        TYPE_WALL_SPOT = 32,
        TYPE_MONITOR_LAYOUT = 64,
        TYPE_MONITOR_SEQ = 128,
        TYPE_MONITOR_SPOT = 256,
        TYPE_GIS_LAYER = 1024,
        TYPE_GIS_OBJECT = 2048,
        ALL = 255,
    }

    /// <summary>
    /// NONE and DISCONNECT share 0, so Enum.ToString may return either name for that value. From
    /// DISABLE upward the values are single bits that can be combined with CONNECT, for example
    /// CONNECT | RECORD = 17. REGISTER is -1, which sets every bit, so a bitwise test will match it
    /// against any flag.
    /// </summary>
    public enum UNIT_STATUS
    {
        REGISTER = -1,
        NONE = 0,
        DISCONNECT = 0,
        CONNECT = 1,
        DISABLE = 2,
        CAMERA_OFF = 4,
        DEACTIVATED = 8,
        RECORD = 16,
        COVERT = 32,
        COVERT2 = 64,
        COVERT_PLAYBACK = 128,
        VIDEOLOSS = 256,
    }

    /// <summary>
    /// Plain codes used as identifiers, not flags. The numbers matter and the declaration order
    /// does not, which is why SYSTEM (4096) is listed before SVM_DECODER (512).
    /// </summary>
    public enum UNIT_TYPE
    {
        NONE = 0,
        MGMT_SERVER = 1,
        SITE = 2,
        USER_GROUP = 3,
        USER = 4,
        MEDIA_GATEWAY = 5,
        DEVICE_GROUP = 6,
        DEVICE = 7,
        CAMERA = 8,
        VIDEO = 9,
        ALARM_IN = 10,
        ALARM_OUT = 11,
        LAYOUT = 12,
        EMAIL = 13,
        EVENT_ACTION = 14,
        AUX = 15,
        SCHEDULE = 16,
        MEDIA_SERVER = 17,
        EPOS = 18,
        TALKACTION_FILE = 32,
        VA_SERVER = 48,
        VAM = 256,
        VIDEO_WALL = 257,
        VMD = 258,
        ACS = 259,
        DOOR = 260,
        OCC = 261,
        ONC = 262,
        ONC_PORT = 263,
        UPS = 264,
        SWITCH = 265,
        SIRENLIGHT = 266,
        RFID = 267,
        ACTION = 268,
        FAVORITE = 269,
        RECORD_SCHEDULE = 270,
        GIS_SERVER = 271,
        TRANSACTION_SERVER = 272,
        HA_SERVER = 273,
        INTRUSION_DETECTION_SYSTEM = 274,
        LDAP_SERVER = 275,
        INTERCOM = 276,
        SYSTEM = 4096,
        BACKUP_SCHEDULE = 4097,
        SVM_DECODER = 512,
        SVM_DECODER_MONITOR = 513,
        DEVICE_WALL = 514,
        WALL_LAYOUT = 515,
        WALL_LAYOUT_SEQ = 516,
        WALL_SPOT = 517,
        MONITOR_SEQ = 518,
        TILE_SPOT = 519,
        MONITOR_SPOT = 520,
        GIS_LAYER = 521,
        GIS_OBJECT = 522,
        VMG = 523,
        UNIT_LIST = 524,
        SVMSERVER = 525,
        SVM_ZERO_CONFIG = 526,
        SERVICE_INFO = 527,
        INTERESTING_EVENT = 8192,
        FEDERATION_SITE = 8193,
        FEDERATION_REQUEST = 8194,
        FEDERATION_EVENT = 8195,
        ARCHIVING_SCHEDULE = 8196,
        ARCHIVING_TASK = 8197,
    }

    /// <summary>
    /// Backed by uint so that TWOMEN_RULE can use bit 31. ADMIN is 0x7FFFFFFF, which sets every
    /// lower bit but leaves TWOMEN_RULE clear, so ADMIN &amp; TWOMEN_RULE is 0.
    /// </summary>
    public enum USER_CAP : uint
    {
        NONE = 0u,
        ADMIN = 0x7FFFFFFFu,
        LIVE = 1u,
        LIVE_PTZ = 2u,
        LIVE_ALARM_OUT = 4u,
        LIVE_DEVICE_REC = 8u,
        LIVE_PRINT = 16u,
        LIVE_EVENT_CONFIRM = 32u,
        LIVE_LOCAL_REC = 64u,
        DEVICE_CONTROL = 128u,
        LIVE_COVERT = 1048576u,
        LIVE_MASK = 131072u,
        SEARCH = 256u,
        SEARCH_BACKUP = 512u,
        SEARCH_PRINT = 1024u,
        SEARCH_COVERT = 2097152u,
        /// <summary>
        /// SEARCH_MASK and SETUP_GIS share the value 4194304.
        /// </summary>
        SEARCH_MASK = 4194304u,
        SETUP_DEVICE = 262144u,
        SETUP_GIS = 4194304u,
        EVENT = 8388608u,
        GIS = 33554432u,
        SCHEDULE_BACKUP = 67108864u,
        VIDEO_WALL = 134217728u,
        CONSOLE = 268435456u,
        WEB = 536870912u,
        MOBILE = 1073741824u,
        EVENT_GOOGLE = 16384u,
        GOOGLE_MAP = 8192u,
        CONFIGMAN = 65536u,
        CONFIGMAN_SYSTEM = 2048u,
        CONFIGMAN_LAYOUT = 4096u,
        TWOMEN_RULE = 0x80000000u,
    }

    public enum USER_GROUP_TYPE
    {
        NONE = 0,
        CALDAVIO = 1,
        LDAP = 2,
        APPROVAL = 3,
    }

    /// <summary>
    /// Backed by ulong; every value fits in 64 bits and combines bitwise.
    /// </summary>
    public enum USER_PERMISSION : ulong
    {
        NONE = 0ul,
        LIVE_VIEWER = 1ul,
        EVENT_VIEWER = 2ul,
        PLAYBACK_VIEWER = 4ul,
        PLUGIN_VIEWER = 8ul,
        CONFIGURATION = 16ul,
        MOBILE_VIEWER = 256ul,
        WEB_VIEWER = 512ul,
        SEARCH_ADVANCED = 65536ul,
        TALK_BROADCAST = 131072ul,
        SCHEDULE_BACKUP = 262144ul,
        CAPTURE = 1048576ul,
        PRINT = 2097152ul,
        EXPORT = 4194304ul,
        /// <summary>
        /// SYSTEM_CONFIG and COMPONENT_CONFIG are the same bit, so granting one also grants the
        /// other.
        /// </summary>
        SYSTEM_CONFIG = 16777216ul,
        COMPONENT_CONFIG = 16777216ul,
        LAYOUT_CONFIG = 33554432ul,
        PTZ_CONFIG = 67108864ul,
    }

    public enum USER_SUB_LOG_TYPE : uint
    {
        CONSOLE = 1u,
        SCHEDULE_BACUP = 2u,
        WEB_CLIENT = 3u,
        CONFIG_MAN = 4u,
        VMM = 6u,
        DMS = 7u,
        MOBILE = 8u,
        LOG_IN_FAIL = 1000u,
    }

    public enum USER_TYPE
    {
        NONE = 0,
        CALDAVIO = 1,
        LDAP = 2,
    }

    /// <summary>
    /// Bit flags, so several changes can be reported at once, for example CHANGE_CODEC |
    /// CHANGE_RESOLUTION = 9.
    /// </summary>
    public enum VIDEO_CHANGE_TYPE
    {
        NONE = 0,
        CHANGE_CODEC = 1,
        CHANGE_FRAME_RATE = 2,
        CHANGE_QUALITY = 4,
        CHANGE_RESOLUTION = 8,
        CHANGE_BITRATE = 16,
        CHANGE_BITRATE_CONTROL = 32,
        CHANGE_GOP_SIZE = 64,
    }

    public enum VIDEO_SOURCE
    {
        NONE = 0,
        VIDEO_1 = 1,
        VIDEO_2 = 2,
        VIDEO_3 = 3,
        VIDEO_4 = 4,
    }

    public enum VIEWER_CAP
    {
        NONE = 0,
        LIVE_VIEWER = 1,
        GIS_VIEWER = 2,
        EVENT_VIEWER = 4,
        SEARCH_VIEWER = 8,
    }

    /// <summary>
    /// Bit flags naming the operations a unit supports; combine them with OR and test them with
    /// AND.
    /// </summary>
    public enum VMG_UNIT_CAP
    {
        NONE = 0,
        WL_SHOW = 1,
        WSEQ = 2,
        WSPOT = 4,
        MSPOT = 8,
        COMPLEX_WL = 16,
        WL_IMPORT = 32,
        ML_IMPORT = 64,
        GET_MODE = 128,
        GIS = 256,
        ML_CONTROL = 512,
    }

    public enum WALLMODE
    {
        NORMAL = 0,
        WALL_SEQUENCE = 1,
        WALL_SPOT = 2,
        MONITOR_SPOT = 3,
        TILE_SPOT = 4,
        MONITOR_SEQUENCE = 5,
        ADVANCED_WALL_LAYOUT = 6,
    }

    /// <summary>
    /// Bit flags. ALL is -1, which sets every bit of the int, so it also covers bits that no member
    /// uses.
    /// </summary>
    public enum WALL_CAP
    {
        NONE = 0,
        POWER = 1,
        MONITOR_MODE = 2,
        INPUT_SELECT = 4,
        MONITOR_CONTRAST = 8,
        MONITOR_BRIGHTNESS = 16,
        MONITOR_COLOR = 32,
        MONITOR_SHARPNESS = 64,
        MONITOR_TINT = 128,
        MONITOR_COLOR_TEMP = 256,
        OUTPUT_SELECT1 = 512,
        OUTPUT_SELECT2 = 1024,
        VIDEO_MERGE = 2048,
        VIDEO_UNMERGE = 4096,
        FAN_TEMPERATURE = 8192,
        MONITOR_WHITEBALANCE = 16384,
        MONITOR_ANALOG_AUTOPHASE = 32768,
        FACTORY_RESET = 65536,
        MONITOR_TESTPATTERN = 131072,
        MATRIX_PATTERN = 262144,
        VIDEO_MULTI_MERGE = 524288,
        VIDEO_MULTI_UNMERGE = 1048576,
        VIDEO_UPGRADE_UNMERGE = 2097152,
        MATRIX_INFO = 4194304,
        ADBOARD_INFO = 8388608,
        MATRIX_SET = 16777216,
        MONITOR_BEZEL = 33554432,
        NETWORK_INFO = 67108864,
        MATRIX_VERSION = 134217728,
        ADBOARD_VERSION = 268435456,
        /// <summary>
        /// Because ALL sets every bit, (caps &amp; X) != 0 is true for any X when caps is ALL.
        /// </summary>
        ALL = -1,
    }

    public enum WALL_LAYOUT_TYPE
    {
        NORMAL = 0,
        ADVANCED = 1,
    }

    public enum WALL_TYPE
    {
        NONE = 0,
        MONITORWALL = 1,
        MATRIX_WALL = 2,
        IPWALL = 3,
        MONITORMERGEWALL = 4,
    }

    public enum WIN_UNIT_TYPE
    {
        NONE = 0,
        VMD = 1,
        APP = 2,
        NETPC = 3,
    }

    public enum LANNORIA_CMD
    {
        FIND_TILE = 0,
        DEL_TILE = 1,
        PROPERTIE = 2,
        REQ_LINKED_MAP = 3,
        REQ_SET_LAYOUT_LINKED_MAP = 4,
        SELECT_XSCREEN = 5,
        TILE_BILLBOARD = 6,
        GET_CHANNEL_OBJECT = 7,
        GET_CONFIG_OBJECT = 8,
        GET_UNIT_OBJECT = 9,
        GET_TILEINFO = 10,
        IS_ON_TILE = 11,
        REQ_MEDIA_OPEN = 12,
        REQ_INSTANT_VIEW = 13,
        REQ_SET_EVENT_LINK_ICON = 14,
        REQ_SET_EVENT_All_LINK_ICON = 15,
        REQ_USER_ICON_NAME_CHANGE = 16,
        REQ_INSTANT_PLAYER = 17,
        GET_GPS_POS = 18,
        REQ_SHOW_MESSAGE = 19,
        REQ_LOAD_MINIMAP = 20,
        REQ_CLOSE_MINIMAP = 21,
        REQ_GET_TILERECT = 22,
        NOTIFY_PTZAREA = 23,
        NOTIFY_PTZAREA_SET_POS = 24,
    }

    public enum Z_SERVICE_STATUS
    {
        UNREGISTERED = 0,
        REGISTERED = 1,
    }
}
