/*
 * Declares the shared numeric vocabularies (device models, manager kinds, layouts, map objects,
 * media commands, log codes, licence bits, camera image settings), all as enums with no methods or
 * state. The rules here are about values only. Some members alias another member's value. Some
 * enums number later members by position rather than by literal. [Flags] enums give each member
 * its own bit so members can be OR-combined. Since an enum value is only its integer, aliased
 * names are indistinguishable once stored, and moving a positionally numbered member changes the
 * integer every later member decodes to.
 */
using System;
using System.Drawing.Design;
using System.Net.Sockets;

namespace CommonLib
{
    #region MODEL_TYPE
    /// <summary>
    /// The first values run 1-8 and the SVM group starts at 16. The caller-named block starts at
    /// 4097, one past OPEN_CONSOLE's 0x1000 (4096). default(MODEL_TYPE) is NONE (0), so an unset
    /// field reads as no model.
    /// </summary>
    public enum MODEL_TYPE
    {
        NONE                    = 0,
        SYSTEM_MANAGER          = 1,
        MEDIA_GATEWAY           = 2,
        CONSOLE                 = 3,
        CONFIG_MANAGER          = 4,
        SERVICE_MANAGER         = 5,
        SCHEDULE_BACKUP         = 6,
        HEALTH_CHECKER          = 7,
        UPDATER                 = 8,
        SVM_VMD                 = 16,
        SVM_VMM                 = 17,
        SVM_VMG                 = 18,
        OPEN_CONSOLE            = 0x1000,
        /// <summary>
        /// CLIENT_SDK repeats OPEN_CONSOLE's 0x1000, so both names are the value 4096. A switch may
        /// hold a case for only one of them, and Enum.ToString on 4096 may print either name.
        /// </summary>
        CLIENT_SDK              = 0x1000,
        // members the callers name
        ADMIN_CLIENT = 4097,
        /// <summary>
        /// From ADMIN_CLIENT on, each caller-named member takes the next integer, so MODEL_TYPE
        /// values from 4097 upward are distinct from the low model codes unless written as an
        /// alias.
        /// </summary>
        ADMIN_LIGHT_CLIENT = 4098,
        APPLIANCE_EVENTOVER_NHP = 4099,
        APPLIANCE_EVENTOVER_V1 = 4100,
        BERLINE = 4101,
        BRM_CLIENT = 4102,
        BRM_LIGHT_CLIENT = 4103,
        CONFIG_MAN = 4104,
        CONTROL = 4105,
        CONTROLLER = 4106,
        DEMO_SDK = 4107,
        DESKTOP_CMS = 4108,
        DESKTOP_CMS_V3 = 4109,
        LITE = 4110,
        MDS = 4111,
        MEDIA = 4112,
        MODEL_AM = 4113,
        MODEL_DR = 4114,
        MODEL_EB = 4115,
        MODEL_OVAVIEWER = 4116,
        MODEL_TYPE_CONSOLE = 4117,
        MODEL_TYPE_VMC = 4118,
        MODEL_VC_CONSOLE = 4119,
        /// <summary>
        /// MODEL_VMD reuses SVM_VMD's 16 instead of taking the next number, so 4120 belongs to no
        /// member. A value of 16 compares equal to both names.
        /// </summary>
        MODEL_VMD = SVM_VMD,
        /// <summary>
        /// MODEL_VMM is 4121 and is not SVM_VMM (17). Unlike MODEL_VMD, it is a separate value, so
        /// code that treats the two VMD names alike cannot do the same for the two VMM names.
        /// </summary>
        MODEL_VMM = 4121,
        POLICE_CMS = 4122,
        RST = 4123,
        RUNIX_TWINS = 4124,
        SCHECDULE = 4125,
        STANDALONE = 4126,
        VIEWER = 4127,
        /// <summary>
        /// VMD (4128) is a different value from MODEL_VMD and SVM_VMD (both 16), so the three VMD
        /// names compare as two distinct values.
        /// </summary>
        VMD = 4128,
    };

    #endregion

    #region MAN_TYPE

    /// <summary>
    /// Values up to DOCKING_MAN run 0-10 and then 16-47, leaving 11-15 unassigned. The caller-named
    /// block counts one per member from 48. Five of its members alias earlier values (PTZ, SYSTEM,
    /// TAG_MEDIA, TAG_UNKNOWN and VMD_CLIENT), so 149, 165, 167, 169 and 188 go to no member.
    /// </summary>
    public enum MAN_TYPE
    {
        NONE                    = 0,
        LIVE_VIEW_MAN           = 1,
        EVENT_VIEW_MAN          = 2,
        SEARCH_VIEW_MAN         = 3,
        SETUP_VIEW_MAN          = 4,
        GIS_VIEW_MAN            = 5,
        INSTANT_MAN             = 6,
        MULTIMONITOR_MAN        = 7,
        VMD_VIEW_MAN            = 8,
        VMD_AGENT_MAN           = 9,
        VMG_CTRL_MAN            = 10,
        SYSTEM_MAN              = 16,
        DATA_MAN                = 17,
        MEDIA_MAN               = 18,
        BACKUP_MAN              = 19,
        SM_MAN                  = 20,
        CONSOLE_MAN             = 21,
        RTSPSERVER_MAN          = 22,
        DEVICE_MAN              = 23,
        METADATA_MAN            = 24,
        RTSPCLIENT_MAN          = 25,
        SB_DEVICE_MAN           = 26,
        SB_DATA_MAN             = 27,
        SB_FORM                 = 28,
        ONETIME_SCHEDULE_BACKUP_MAN = 29,
        SVM_AGENT_MAN           = 30,
        SVM_PROXY_MAN           = 31,
        SVMS_PROXY_MAN          = 32,
        SVMS_STUB_MAN           = 33,
        SVM_MANAGER_MAN         = 34,
        SVM_SERVER_MAN          = 35,
        /// <summary>
        /// CONFIG_MAN (36) is distinct from MAN_CONFIG (80) and CONFIG (56). These near-identical
        /// spellings never compare equal, so each must be handled by its own name.
        /// </summary>
        CONFIG_MAN              = 36,
        CLIENT_SDK_MAN          = 37,
        AUDIO_BROADCAST_MAN     = 38,
        GOOGLE_MAP_VIEWER_MAN   = 39,
        TRANSACTION_MAN         = 40,
        PLUGIN_VIEW_MAN         = 41,
        NOTICE_VIEW_MAN         = 42,
        VA_MAN                  = 43,
        HEALTH_CHECK_MAN        = 44,
        POS_MAN                 = 45,
        CONTROL_DEVICE_MAN      = 46,
        DOCKING_MAN             = 47,
        // members the callers name
        AGENT_MANAGER = 48,
        AGENT_STATUS_MONITOR = 49,
        ALARM_POPUP = 50,
        ARCHIVER_PLAYER = 51,
        CCTV_PANORAMA = 52,
        CHANNEL_MANAGER = 53,
        CLIENT = 54,
        CMS_LIVE_XHD = 55,
        CONFIG = 56,
        CSS_NETWORK = 57,
        DEVICE = 58,
        DOCKEXTERNAL = 59,
        DOMETV = 60,
        DX_MONITOR = 61,
        DX_UCD = 62,
        EVENT = 63,
        EVENT_MAN = 64,
        /// <summary>
        /// EventMan (65) is a value of its own, separate from EVENT_MAN (64), MAN_EVENT (88), EVENT
        /// (63) and EVENT_VIEW_MAN (2).
        /// </summary>
        EventMan = 65,
        FULL_SCREEN = 66,
        LIGHTHOUSE = 67,
        LIVECLIENT = 68,
        LOCAL_VMD = 69,
        LOGIN = 70,
        LOGIN_MAN = 71,
        MAIN2_MAN = 72,
        MAIN3_MAN = 73,
        MAIN_MAN = 74,
        MAN = 75,
        MAN_030 = 76,
        MAN_CAMERA = 77,
        MAN_CLIENT = 78,
        MAN_COM = 79,
        MAN_CONFIG = 80,
        MAN_CONTOLLER_METAL_MULTI = 81,
        MAN_CS = 82,
        MAN_DATA = 83,
        MAN_DEV = 84,
        MAN_DEVICE = 85,
        MAN_DOMEPTZ = 86,
        MAN_ELOG = 87,
        MAN_EVENT = 88,
        MAN_FACTORY_SETTING = 89,
        MAN_FE = 90,
        MAN_IDX_INFO = 91,
        MAN_INSTANT_EVENT = 92,
        MAN_IPVPROXY = 93,
        MAN_LOG = 94,
        MAN_MAIL = 95,
        MAN_MAP = 96,
        MAN_MEDIA = 97,
        /// <summary>
        /// MAN_NONE is 98, not 0. Only NONE and its alias TAG_UNKNOWN are the zero value that
        /// default(MAN_TYPE) produces.
        /// </summary>
        MAN_NONE = 98,
        MAN_PLAY_CTRL = 99,
        MAN_POPUP = 100,
        MAN_REMOTE = 101,
        MAN_SVM = 102,
        MAN_SVM_AGENT = 103,
        MAN_SVM_CONTROLLER = 104,
        MAN_SYSTEM = 105,
        MAN_TP = 106,
        MAN_TS = 107,
        MAN_TYPE_UNKNOWN = 108,
        MAN_UDP = 109,
        MAN_USER = 110,
        MAN_VF = 111,
        MAN_VIDEO = 112,
        MAN_VMD_AGENT = 113,
        MAN_VMD_VIEW = 114,
        MAN_WALL = 115,
        MASTER = 116,
        MATRIX_VIEWER = 117,
        /// <summary>
        /// MAX_CNT is an ordinary member valued 118. Members after it reach 200, so its value is
        /// not above every member.
        /// </summary>
        MAX_CNT = 118,
        MC = 119,
        MDOG_MAN = 120,
        MEDIA = 121,
        MG_CONTROL = 122,
        MG_CONTROLLER = 123,
        MG_DECODER = 124,
        MG_EVENTCONTROLLER = 125,
        MG_EVENT_MONITORING = 126,
        MG_EVENT_PLAYBACK = 127,
        MG_MASTERSEARCHMAN = 128,
        MG_MONITORING = 129,
        MG_MVIEWER = 130,
        MG_NVIEWER = 131,
        MG_PLAYBACK = 132,
        MG_REVIEWER = 133,
        MG_TRANSACTION = 134,
        MG_VSCONTAINER = 135,
        MM = 136,
        MULTIMONITOR = 137,
        MULTIPLEX = 138,
        MUVI_MON = 139,
        MUVI_MON_EVENTEX = 140,
        MUVI_MON_MBILE = 141,
        NETWORK_MAN = 142,
        NX700 = 143,
        New_ManClient = 144,
        PLAYBACK = 145,
        PLAYBACK_MANAGER = 146,
        PLAYER = 147,
        POPUP_VMS = 148,
        /// <summary>
        /// PTZ is the same value as MAN_MEDIA (97), as is TAG_MEDIA further down. A PTZ value and a
        /// media-manager value are therefore indistinguishable once stored.
        /// </summary>
        PTZ = MAN_MEDIA,
        RECEPTIONIST = 150,
        RECORD = 151,
        RECORDERAGENT = 152,
        REMOTELOG = 153,
        SCHEDULE_MAN = 154,
        SESSION_VIEWER = 155,
        SETTING = 156,
        SETUP = 157,
        START_WIN_EVENT_MANAGER = 158,
        START_WIN_LOG_MANAGER = 159,
        START_WIN_STAT_MANAGER = 160,
        STORE = 161,
        SURVEILLANCE = 162,
        SVR_SERVER_NONE = 163,
        SYSCONFIG = 164,
        /// <summary>
        /// SYSTEM aliases MAN_SYSTEM (105) and is unrelated to SYSTEM_MAN (16) and SystemMan (166),
        /// which are two more distinct values.
        /// </summary>
        SYSTEM = MAN_SYSTEM,
        SystemMan = 166,
        TAG_MEDIA = MAN_MEDIA,
        TAG_SYSTEM = 168,
        TAG_UNKNOWN = NONE,
        TIMESEARCH = 170,
        TSMAN = 171,
        TTRANSACTION = 172,
        TV_DETECTMAN = 173,
        UI_COM = 174,
        UPGRADE = 175,
        USER = 176,
        USER_MAN = 177,
        USER_SHARING = 178,
        VIDEOMANAGER = 179,
        VIDEOMANAGER_EXPORT = 180,
        VIDEO_REPORT = 181,
        VIDEO_WALL = 182,
        VIEWER = 183,
        VIEWER_REMOTEX_CTRL = 184,
        VIEW_MAN = 185,
        VLIST_MAN = 186,
        VMD = 187,
        /// <summary>
        /// VMD_CLIENT aliases MAN_VMD_VIEW (114). VMD_VIEW_MAN (8) and VMD (187) stay separate
        /// values.
        /// </summary>
        VMD_CLIENT = MAN_VMD_VIEW,
        VMD_MANAGER = 189,
        WIN_CAB_MANAGER = 190,
        WIN_CONTROL_MANAGER = 191,
        WIN_DB_MANAGER = 192,
        WIN_SYSTEM = 193,
        WIN_VMG_MANAGER = 194,
        XMAP = 195,
        XPRESS_MODE = 196,
        X_SPLIT_VIEW = 197,
        ZALNORO = 198,
        _MAN_X_FULL = 199,
        eSETUP = 200,
    };

    #endregion

    #region MONITOR_ITEM_TYPE
    /// <summary>
    /// The first six values are 0-5 and the caller-named members take 6-50, one apiece with no
    /// aliases. Similar spellings are therefore separate values: TILE_SPOT 5,
    /// MONITOR_ITEM_TILE_SPOT 29, MONITOR_ITEM_TYPE_TILE_SPOT 33, TILESPOT 44.
    /// </summary>
    public enum MONITOR_ITEM_TYPE
    {
        NONE               = 0,
        MONITOR_LAYOUT     = 1,
        GIS_LAYER          = 2,
        MONITOR_SEQUENCE   = 3,
        MONITOR_SPOT       = 4,
        TILE_SPOT          = 5,
        // members the callers name
        APPLICATIONLAYOUT = 6,
        BACKUP = 7,
        BACKUP_LIVE = 8,
        CAMERALAYOUT = 9,
        CAM_GROUP_CELL = 10,
        CHANGE_CAMERA_CELL = 11,
        CREDENCETAG = 12,
        CUSTOM = 13,
        GPIORELAY = 14,
        ITEM_CAMERA_GROUP = 15,
        LAYOUT = 16,
        LAYOUT_MULTI_FIXED = 17,
        LAYOUT_SINGLE_FIXED = 18,
        LAYOUT_USER_FIXED = 19,
        LIVE = 20,
        ML = 21,
        MONITORLAYOUT = 22,
        MONITORSPOT = 23,
        MONITOR_EVENT_SPOT = 24,
        MONITOR_ITEM_CAMERAGROUP = 25,
        MONITOR_ITEM_MONITOR_SEQUENCE = 26,
        MONITOR_ITEM_MONITOR_SPOT = 27,
        /// <summary>
        /// MONITOR_ITEM_NONE is 28. The zero value that default(MONITOR_ITEM_TYPE) produces is
        /// NONE.
        /// </summary>
        MONITOR_ITEM_NONE = 28,
        MONITOR_ITEM_TILE_SPOT = 29,
        MONITOR_ITEM_TYPE_MONITOR_LAYOUT = 30,
        MONITOR_ITEM_TYPE_MONITOR_SEQUENCE = 31,
        MONITOR_ITEM_TYPE_MONITOR_SPOT = 32,
        MONITOR_ITEM_TYPE_TILE_SPOT = 33,
        MONITOR_NORMERL = 34,
        /// <summary>
        /// Monitor_Layout (35), MONITORLAYOUT (22), MONITOR_ITEM_TYPE_MONITOR_LAYOUT (30) and
        /// MONITOR_LAYOUT (1) are four distinct values, so name lookups are case- and
        /// underscore-sensitive.
        /// </summary>
        Monitor_Layout = 35,
        PLANAR = 36,
        POPUP = 37,
        SECONDARYCOSOLE = 38,
        SEQUENCE = 39,
        SITE = 40,
        SOURCE = 41,
        SPOT = 42,
        TILED = 43,
        TILESPOT = 44,
        UNKNOWN = 45,
        VIEW = 46,
        VIEWER_FREE = 47,
        VIEWER_ZOOM = 48,
        VIRTUAL = 49,
        WMATRIX = 50,
    };

    #endregion

    #region READING_UNIT_STATUS
    /// <summary>
    /// NONE and DISCONNECT are both 0. The other members sit on separate bits (0x1, 0x10, 0x100,
    /// 0x200), so a status can be built by OR: CONNECT | RECORD | VIDEOLOSS is 0x111, and (s &amp;
    /// RECORD) != 0 reads one bit. The type has no [Flags] attribute, so ToString on 0x111 prints
    /// the number.
    /// </summary>
    public enum MONITORING_UNIT_STATUS
    {
        NONE                = 0x0000,
        /// <summary>
        /// Because DISCONNECT is 0, s &amp; DISCONNECT is always 0. A disconnected unit shows up
        /// only as the CONNECT bit being clear, e.g. 0x110 is recording with video loss while
        /// disconnected.
        /// </summary>
        DISCONNECT          = 0x0000,
        CONNECT             = 0x0001,
        RECORD              = 0x0010,
        VIDEOLOSS           = 0x0100,
        RELAY_ON            = 0x0200
    };
    #endregion

    #region MONITORING_DISK_STATUS
    /// <summary>
    /// These are plain ordered codes, not bits. default(MONITORING_DISK_STATUS) is DISK_INVALID, so
    /// a status left unset reads as an invalid disk rather than NORMAL.
    /// </summary>
    public enum MONITORING_DISK_STATUS
    {
        DISK_INVALID        = 0,  // NO_DISK , WRONG_DISK, DISK_DETACHED 
        NORMAL              = 1,  // NORMAL
        UNDER_RAID          = 2,  // SCANNING_DISK, BACKUP_DISK      
        DISK_FAIL           = 3,  // FAIL_DISK, INVALID_DISK              
        DISK_FULL           = 4   // LIMITED_DISK, DISK_FULL
    };
    #endregion

    #region LOGIN_MENU_TYPE

    /// <summary>
    /// Each UI region has one bit, so a look is a union of regions. TITLE_BAR | TOP_MENU | LEFT_TAB
    /// is 0xD and prints as those three names. NONE is the empty set, and HasFlag(NONE) is true for
    /// every value.
    /// </summary>
    [Flags]
    public enum LOOK_CAP
    {
        NONE                = 0,
        TITLE_BAR           = 0x1,
        LOGIN_MENU          = 0x2,
        TOP_MENU            = 0x4,
        LEFT_TAB            = 0x8,
        BOTTOM_LIST         = 0x10
    };

    #endregion

    #region INSTNANT_TYPE
    /// <summary>
    /// These are three plain codes. default(INSTNANT_TYPE) is NONE, so neither the viewer nor the
    /// player is selected until a value is assigned.
    /// </summary>
    public enum INSTNANT_TYPE
    {
		NONE			= 0,
        INSTANT_VIEWER  = 1,
        INSTNAT_PLAYER  = 2
    }
    #endregion

    #region LANGUAGE_TYPE
    /// <summary>
    /// Full names take 1-26 and three-letter names take 27-36 as separate values. ENG (28) does not
    /// equal ENGLISH (1), and KOR (33) does not equal KOREAN (2), so the two spellings of one
    /// language never match by comparison.
    /// </summary>
    public enum LANGUAGE_TYPE
    {
		NONE	    = 0,
		ENGLISH	    = 1,
		KOREAN	    = 2,
		BULGARIAN   = 3,
		CHINESE	    = 4,
		CROATIAN    = 5,
		CZECH	    = 6,
		DANISH	    = 7,
		DUTCH	    = 8,
		FINNISH	    = 9,
		FRENCH	    = 10,
		GERMAN	    = 11,
		GREEK	    = 12,
		HUNGARIAN   = 13,
		ITALIAN		= 14,
		JAPANESE	= 15,
		NORWEGIAN	= 16,
		POLISH		= 17,
		PORTUGUESE  = 18,
		ROMANIAN    = 19,
		RUSSIAN		= 20,
		SERBIAN		= 21,
		SPANISH		= 22,
		SWEDISH		= 23,
		TAIWANESE	= 24,
		THAI		= 25,
		TURKISH		= 26,
		// members the callers name
		CHI = 27,
		ENG = 28,
		FRA = 29,
		GER = 30,
		ITA = 31,
		JAP = 32,
		KOR = 33,
		RUS = 34,
		SPA = 35,
		TUR = 36,
    };
    #endregion

    #region MEDIA_PROTOCOL_TYPE

    /// <summary>
    /// RTSP_TCP (7) and RTSP_UDP (8) are values of their own, not RTSP combined with TCP or UDP.
    /// The type is not a bit set, and RTSP | TCP would be 4 | 1 = 5, which is MULTICAST.
    /// </summary>
    public enum MEDIA_PROTOCOL_TYPE
    {
        NONE                = 0,
        TCP                 = 1,
        UDP                 = 2,
        HTTP                = 3,
        RTSP                = 4,
        MULTICAST           = 5,
        MULTICAST2           = 6,
        // members the callers name
        RTSP_TCP = 7,
        RTSP_UDP = 8,
    };

    #endregion

    #region MEDIA_TYPE
    /// <summary>
    /// The ushort base fixes storage at two bytes. In an unchecked cast from a wider integer only
    /// the low 16 bits survive: 65537 becomes 1, which is VIDEO. All declared values 0-16 fit.
    /// </summary>
    public enum MEDIA_TYPE : ushort
    {
        NONE                = 0,
        VIDEO               = 1,
        AUDIO               = 2,
        BACKUP_END          = 3,
        BACKUP_FAILED       = 4,
        METADATA            = 5,
        METADATA_BACKUP_END = 6,
        METADATA_BACKUP_FAILED = 7,
        BACKUP_CHUNK_END = 8,
        BACKUP_CHUNK_SLICE_END = 9,
        // members the callers name
        EVENT = 10,
        FILE_TMNAIL = 11,
        FILE_ZAUDIO = 12,
        FILE_ZVIDEO = 13,
        JPG_IMAGE = 14,
        POSLOG = 15,
        TEXT = 16,
    };

    #endregion

    #region METADATA_TYPE
    /// <summary>
    /// These are plain codes 0-3. default(METADATA_TYPE) is NONE.
    /// </summary>
    public enum METADATA_TYPE
    {
        NONE = 0,
        EPOS = 1,
        VIDEO_SUMMARY = 2,
        VA = 3
    };

    #endregion

    #region MEDIA_CONTROL

    /// <summary>
    /// Codes are grouped by high nibble: 0x0X play-state commands, 0x1X talk, 0x2X listen, and 0x30
    /// the unpaced play. The caller-named codes then run 0x31-0x50 one apiece, so none of them
    /// collides with the grouped codes.
    /// </summary>
    public enum MEDIA_CONTROL
    {
        STOP                = 0x00,
        PLAY                = 0x01,
        SLOW_PLAY           = 0x02,
        SEEK                = 0x03,
        STEP                = 0x04,
        PAUSE               = 0x05,
        RECORD              = 0x06,
        /// <summary>
        /// PAUSE_CANCEL repeats RECORD's 0x06, so the two are one value. A switch cannot list both,
        /// Enum.Parse of either name yields 6, and ToString on 6 may print either.
        /// </summary>
        PAUSE_CANCEL        = 0x06,
        TALK_START          = 0x10,
        TALK_STOP           = 0x11,
        TALK_SEND           = 0x12,
        LISTEN_START        = 0x20,
        LISTEN_STOP         = 0x21,
        PLAY_NO_RATE_CONTROL= 0x30,
        // members the callers name
        BACK_SPEED = 0x31,
        EN_MEDIA_CONTROL_PAUSE = 0x32,
        EN_MEDIA_CONTROL_PLAY = 0x33,
        EN_MEDIA_CONTROL_STEP = 0x34,
        EN_MEDIA_CONTROL_STOP = 0x35,
        EN_MEDIA_CONTROL_SYNC = 0x36,
        FP_TO_LOCAL = 0x37,
        FP_TO_REMOTE_SERVER = 0x38,
        LISTEN_OFF = 0x39,
        LISTEN_ON = 0x3a,
        MEDIA_AUDIO_OFF = 0x3b,
        MEDIA_AUDIO_ON = 0x3c,
        MEDIA_CONTROL_TALK_DATA = 0x3d,
        MEDIA_FORWARD = 0x3e,
        MEDIA_JUMP = 0x3f,
        /// <summary>
        /// MEDIA_PAUSE (0x40), PLAYBACK_PAUSE (0x47) and EN_MEDIA_CONTROL_PAUSE (0x32) are distinct
        /// from PAUSE (0x05), so each pause spelling reaches a different code.
        /// </summary>
        MEDIA_PAUSE = 0x40,
        MEDIA_SEEK = 0x41,
        MEDIA_SLOW_FORWARD = 0x42,
        PB_FORWARD_STEP = 0x43,
        PLAYBACK_BACKWARD = 0x44,
        PLAYBACK_FORWARD = 0x45,
        PLAYBACK_OPEN = 0x46,
        PLAYBACK_PAUSE = 0x47,
        PLAYBACK_PLAY = 0x48,
        PLAYBACK_SET_TIME_WITHOUT_PAUSE = 0x49,
        RECORDER_CONTROL_NORMAL_SPEED = 0x4a,
        RECORDER_CONTROL_PLAYBACK_PAUSE = 0x4b,
        RECORD_ON = 0x4c,
        REVERSE_PLAY = 0x4d,
        SLOW = 0x4e,
        TALK_OFF = 0x4f,
        TALK_ON = 0x50,
    };

    #endregion

    #region MEDIA_ERROR_CODE
    /// <summary>
    /// The ushort base gives a two-byte error code. NO_ERR is 0, so default(MEDIA_ERROR_CODE)
    /// already means no error.
    /// </summary>
    public enum MEDIA_ERROR_CODE : ushort
    {
        NO_ERR              = 0,
        ERR_ENCRYPT         = 1,
    };

    #endregion

    #region PLAY_CAP

    /// <summary>
    /// Each playback capability is one bit, e.g. PLAY | PAUSE | SEEK = 0x0D, and (caps &amp; SEEK)
    /// == SEEK tests one. CONTINIOUS_PAUSE at 0x100 needs a ninth bit, so narrowing the set to a
    /// byte would drop it.
    /// </summary>
    [Flags]
    public enum PLAY_CAP
    {
        NONE                = 0x00,
        PLAY                = 0x01,
        SLOW_PLAY           = 0x02,
        PAUSE               = 0x04,
        SEEK                = 0x08,
        FSTEP               = 0x10,
        BSTEP               = 0x20,
        SYNC_PLAY           = 0x40,
        CONSECUTIVE         = 0x80,
        CONTINIOUS_PAUSE    = 0x100
    };
    #endregion

    #region IV_RULE_DETECT_TYPE
    /// <summary>
    /// LINE_BOTH is the union of LINE_LEFT and LINE_RIGHT (0x01 | 0x02). HasFlag(LINE_BOTH) is true
    /// only when both directions are set, while (v &amp; LINE_BOTH) != 0 is true for either one.
    /// Bit 0x04 has no member.
    /// </summary>
    [Flags]
    public enum IV_RULE_DETECT_TYPE
    {
        NONE                = 0,

        LINE_LEFT           = 0x01,
        LINE_RIGHT          = 0x02,
        LINE_BOTH           = 0x03,

        AREA_ENTER          = 0x08,
        AREA_EXIT           = 0x10,
		AREA_APPEAR			= 0x20,
		AREA_DISAPPEAR		= 0x40,    
        
        FULL_APPEAR			= 0x80,
		FULL_DISAPPEAR		= 0x100,
		FULL_SCENE_CHANGED	= 0x200,

        AREA_MOTION         = 0x400,  

        AREA_INTRUSION      = 0x0800,
        AREA_LOITERING      = 0x1000,

        AREA_EXCLUDED       = 0x2000,

        MOTION_INCLUDED     = 0x4000,
        MOTION_EXCLUDED     = 0x8000,

        LINE_OFF            = 0x10000,
        AREA_OFF            = 0x20000,
        MOTION_OFF          = 0x40000,
        /// <summary>
        /// LEFT_RULE, NONE_RULE and RIGHT_RULE take no literal, so they count on from MOTION_OFF as
        /// 0x40001, 0x40002 and 0x40003. Each carries the MOTION_OFF bit plus line bits. MOTION_OFF
        /// | LINE_BOTH equals RIGHT_RULE, and a RIGHT_RULE value passes HasFlag(LINE_LEFT).
        /// </summary>
        LEFT_RULE,
        NONE_RULE,
        RIGHT_RULE,
    };
    #endregion

    #region IV_RULE_TYPE
    /// <summary>
    /// These are plain rule kinds 0-5, not bits. IV_RULE_FULL (3) is not IV_RULE_LINE |
    /// IV_RULE_AREA, even though the numbers OR to 3.
    /// </summary>
    public enum IV_RULE_TYPE
    {
        NONE                = 0,
        IV_RULE_LINE        = 0x01,
        IV_RULE_AREA        = 0x02,
        IV_RULE_FULL        = 0x03,
        IV_RULE_SIZEFILTER  = 0x04,
        IV_RULE_MOTION      = 0x05
    }
    #endregion

    #region IV_RULE_DETECTION_AREA_TYPE
    /// <summary>
    /// These are two region kinds plus NONE. default(IV_RULE_DETECTION_AREA_TYPE) is NONE, so an
    /// area with no kind set is neither ROI nor ROE.
    /// </summary>
    public enum IV_RULE_DETECTION_AREA_TYPE
    {
        NONE                = 0,
        ROI                 = 0x01,
        ROE                 = 0x02
    }
    #endregion

    #region IV_EVENT_TYPE
    /// <summary>
    /// Members NONE through LOITERING are single bits, and ALL (0xFFFF) sets every bit of the low
    /// 16, so v &amp; ALL keeps any combination of them. The type lacks [Flags], so combinations
    /// print as numbers.
    /// </summary>
    public enum IV_EVENT_TYPE
    {
        NONE                = 0,

        PASSING             = 0x01,
        ENTERING            = 0x02,
        EXITING             = 0x04,

		APPEARING			= 0x08,
		DISAPPEARING		= 0x10,

        SCENE_CHANGE        = 0x20,

        TRACKING            = 0x40,

        FACE_DETECTING      = 0x80,

        NORMAL              = 0x100,
        DEFOCUSED           = 0x200,
        INTRUSION           = 0x400,
        LOITERING           = 0x800,

        ALL                = 0xFFFF,
        // members the callers name
        IV_CROWDEDNESS = 0x10000,
        IV_DIRECTION = 0x10001,
        IV_ESCAPINGOBJECT = 0x10002,
        IV_FACERECOG = 0x10003,
        IV_INOUTFIELD = 0x10004,
        IV_LINECROSS = 0x10005,
        IV_LOITERING = 0x10006,
        IV_OBJECTDETECT = 0x10007,
        IV_PASSEDTIME_LONG = 0x10008,
        IV_PASSEDTIME_SHORT = 0x10009,
    }
    #endregion

    #region GIS_DEFINE
    
    #region MINIMAP_POSITION
    /// <summary>
    /// The UP/DOWN names and TOP/BOTTOM names alias the same four values 0-3. Enum.GetNames returns
    /// eight names for four values, and a switch may list only one name per value.
    /// </summary>
    public enum MINIMAP_POSITION
    {
        RIGHT_UP			= 0,
        RIGHT_DOWN			= 1,
        LEFT_UP				= 2,
        LEFT_DOWN			= 3,
        RIGHT_TOP = RIGHT_UP,
        RIGHT_BOTTOM = RIGHT_DOWN,
        LEFT_TOP = LEFT_UP,
        LEFT_BOTTOM = LEFT_DOWN,
    }
    #endregion

    #region MAP_OBJECT_TYPE
    /// <summary>
    /// Values 0-9 come first. Later names either alias one of them or take the new numbers 10-34.
    /// Aliased names are one stored value: MAP_OBJECT_SENSOR, SENSOR_MAP_ICON and ALARM_IN all read
    /// back as 3, while SENSOR (27) and MSENSOR (20) are separate values.
    /// </summary>
    public enum MAP_OBJECT_TYPE
    {
		CAMERA			    = 0,
		PTZ_CAMERA		    = 1,
		ALARM_OUT		    = 2,
		ALARM_IN		    = 3,
		ROTATE_ICON		    = 4,
		MAPLINK_ICON	    = 5,		
		CAMERA_TILE		    = 6,
		CUSTOM_ICON		    = 7,
        GPS_POINT           = 8,
        WALL                = 9,
        MAP_OBJECT_CAM = CAMERA,
        MAP_OBJECT_PTZ = PTZ_CAMERA,
        MAP_OBJECT_LINK = MAPLINK_ICON,
        MAP_OBJECT_USER_DEF = CUSTOM_ICON,
        MAP_OBJECT_XVIEWTILE = CAMERA_TILE,
        MAP_OBJECT_SENSOR = ALARM_IN,
        MAP_OBJECT_RELAY = ALARM_OUT,
        GPS = GPS_POINT,
        DO = 10,
        EVENT_NOTICE = 11,
        FLOOR_PLANE = 12,
        INFO_PLANE = 13,
        LINE = 14,
        MAP = 15,
        MAP_OBJECT_ANALOG_INPUT = 16,
        MAP_OBJECT_AO = 17,
        MMEDIA = 18,
        MPTZ = 19,
        MSENSOR = 20,
        MVOS = 21,
        MVRUIS = 22,
        PLANE = 23,
        /// <summary>
        /// PTZ (24) is a different value from PTZ_CAMERA and its alias MAP_OBJECT_PTZ (both 1), and
        /// from MPTZ (19).
        /// </summary>
        PTZ = 24,
        ROI_AOI = 25,
        ROI_COMMON = 26,
        SENSOR = 27,
        SPEAKER = 28,
        TILE = 29,
        UNDEF = 30,
        CAM_MAP_ICON = CAMERA,
        CAM_STATIC_ICON = 31,
        GPS_ICON = GPS_POINT,
        LINK_MAP_ICON = MAPLINK_ICON,
        RELAY_MAP_ICON = ALARM_OUT,
        SENSOR_MAP_ICON = ALARM_IN,
        TEXT_ICON = 32,
        ANALOG_CAM_OBJECT = 33,
        MAPLINKENTRY = 34,
    }
    #endregion

    #region MAP_OBJECT_SUBTYPE
    /// <summary>
    /// Only NONE through INTERCOM have literals (0-13). Every later member is numbered by position:
    /// ALARM_BOX 14, CAMERA 18, CAMERA_PTZ 69, SENSOR_VIDEOANALYTICS 82. Inserting, removing or
    /// reordering any of those lines shifts every later number, changing what a stored integer
    /// decodes to.
    /// </summary>
    public enum MAP_OBJECT_SUBTYPE
    {
        NONE                = 0,

        PTZ                 = 1,
        BOX                 = 2,
        DOME                = 3,
        PT_DRIVER           = 4,
        WIDE_LENS           = 5,
        IR                  = 6,
        ID                  = 7,

        SIREN               = 8,
        LIGHT               = 9,

        DOOR                = 10,
        ACS                 = 11,

        MAP_GROUP           = 12,
        INTERCOM            = 13,
        ALARM_BOX,
        ALARM_E,
        ANALOG,
        AUDIO,
        CAMERA,
        COMMON_ACCSESSRIGHTS,
        COMMON_BLUR,
        COMMON_BLURINVERSE,
        COMMON_GLOBAL,
        COMMON_PRIVACY,
        COMMON_TAMPERING,
        CONTROLLER,
        DI,
        EQUIP_DO,
        FIXED,
        HIDDEN,
        HOME_VIEW,
        INTERCOM_VERINT,
        INTERCOM_XML,
        MAP_ANALOG_INPUT_NORMAL,
        MAP_AO_NORMAL,
        MAP_CAM_FIXED_BALL,
        MAP_CAM_FIXED_CASE,
        MAP_CAM_FIXED_DOME,
        MAP_CAM_FIXED_LENS,
        MAP_CAM_PTZ_BALL,
        MAP_CAM_PTZ_DOME,
        MAP_LINK_MAP,
        MAP_LINK_MAPGROUP,
        MAP_RELAY_ACS,
        MAP_RELAY_ALARM,
        MAP_RELAY_DOOR,
        MAP_RELAY_INTERCOM,
        MAP_RELAY_LIGHT,
        MAP_RELAY_SIREN,
        MAP_SENSOR_IR,
        MAP_SENSOR_NORMAL,
        MAP_SENSOR_RFID,
        MAP_USERDEFINED_ICON,
        MPTZ_CONE_ICON,
        MPTZ_ICON,
        MPTZ_PREVIEW,
        MPTZ_VERTEX,
        MPTZ_VIEW,
        MSENSOR_COLOR,
        MSENSOR_HEAD,
        MSENSOR_ICON,
        MSENSOR_VERTEX,
        PLANE,
        SENSOR,
        SPEAKER,
        CAMERA_DEG360,
        CAMERA_NORMAL,
        CAMERA_NORMAL_BALL,
        CAMERA_PAN,
        CAMERA_PTZ,
        CAMERA_PTZ_BALL,
        GPS_GENERAL,
        LINK_GENERAL,
        LINK_PANO,
        RELAY_AUDIOOUT,
        RELAY_DO,
        RELAY_GENERAL,
        RELAY_SIREN,
        SENSOR_FIRE,
        SENSOR_GENERAL,
        SENSOR_ULTRASONIC,
        SENSOR_VIBRATION,
        SENSOR_VIDEOANALYTICS,
    };
    #endregion

    #region MAP_COORD_TYPE
    /// <summary>
    /// GLOBAL_COORD and LOCAL_COORD alias GPS (0) and XY (1). default(MAP_COORD_TYPE) is GPS.
    /// </summary>
    public enum MAP_COORD_TYPE
    {
        GPS                 = 0,
        XY                  = 1,
        DECIMAL = 2,
        DEGREE = 3,
        MAP_COORD_WGS84PIXEL = 4,
        GLOBAL_COORD = GPS,
        LOCAL_COORD = XY,
    };
    #endregion

    #region MAP_SETUP_COMMAND
    /// <summary>
    /// Commands 0-22 have literals. The MAP_EVENT_ members count on from SET_GPS_POS, so
    /// MAP_EVENT_ADD is 23 and MAP_EVENT_WALL_SET is 34, and their numbers depend on their order.
    /// </summary>
    public enum MAP_SETUP_COMMAND
    {
		ADD_MAPPLANE		    = 0,
		SEL_MAPPLANE		    = 1,
		DEL_MAPPLANE		    = 2,
		CHANGE_IMAGE		    = 3,
		SAVE_MAP			    = 4,
		APPLY_MAP			    = 5,
		CANCEL_MAP			    = 6,
		DISPOSE_MAP			    = 7,
		ADD_OBJECT			    = 8,
		SAVE_TEMP			    = 9,
		CHANGE_FLOOR		    = 10,
		GET_MAPDATA			    = 11,
		CHANGE_TEXT			    = 12,
		GET_LAYOUTUID		    = 13,
		SAVE_TEMP_MAP		    = 14,
		SEL_TEMP_MAPPLANE	    = 15,
		SET_ICON_TEXT_SIZE	    = 16,
		GET_ICON_TEXT_SIZE	    = 17,
		CHANGE_GPS_SET_MODE     = 18,
        CHANGE_WALL_SET_MODE    = 19,
        CHANGE_MAP_SET_MODE     = 20,
        CHANGE_MAP_COORD_TYPE   = 21,
        SET_GPS_POS             = 22,
        MAP_EVENT_ADD,
        MAP_EVENT_APPLY,
        MAP_EVENT_GET_ATTRIBUTE,
        MAP_EVENT_GPS_CANCEL,
        MAP_EVENT_GPS_COORDTYPE,
        MAP_EVENT_GPS_LOCATION,
        MAP_EVENT_GPS_SET,
        MAP_EVENT_LOAD_MAP,
        MAP_EVENT_SEND_MAP,
        MAP_EVENT_SET_ATTRIBUTE,
        MAP_EVENT_UPDATE_MAP,
        MAP_EVENT_WALL_SET,
    };
    #endregion

    #endregion

    #region PANORAMA
    /// <summary>
    /// OK and ERR_FAIL alias SUCCESS (0) and FAIL (1). A test of result != SUCCESS groups the
    /// warning value 3 with FAIL and ASPECT_RATIO_ABNORMAL.
    /// </summary>
    public enum PANORAMA_RES_CODE
    {
        SUCCESS                 = 0,
        FAIL                    = 1,
        ASPECT_RATIO_ABNORMAL   = 2,
        OK                      = SUCCESS,
        ERR_FAIL                = FAIL,
        WARN_MV_POINT_IS_FURTHER_THAN_THRESHOLD = 3,
    }
    #endregion

    #region LAYOUT_PATTERN_BIT
    /// <summary>
    /// Each member is 1 shifted left by the same name's value in LAYOUT_PATTERN. SQURE_4X4 is 5
    /// there and 0x20 = 1 &lt;&lt; 5 here, and CUSTOM_T7_M is 23 there and 0x800000 here. A set of
    /// supported layouts is an OR of these bits, and 1 &lt;&lt; (int)pattern converts any of the 24
    /// indexed patterns to its bit.
    /// </summary>
    public enum LAYOUT_PATTERN_BIT : int
    {
        SQURE_1X1               = 0x0001,
        SQURE_2X2               = 0x0002,
        SQURE_3X2               = 0x0004,
        SQURE_3X3               = 0x0008,
        SQURE_4X3               = 0x0010,
        SQURE_4X4               = 0x0020,
        SQURE_5X4               = 0x0040,
        SQURE_5X5               = 0x0080,
        SQURE_6X5               = 0x0100,
        SQURE_6X6               = 0x0200,
        SQURE_7X7               = 0x0400,
        SQURE_8X8               = 0x0800,
        CUSTOM_T6               = 0x1000,
        CUSTOM_T8               = 0x2000,
        CUSTOM_T10              = 0x4000,
        CUSTOM_T10_2            = 0x8000,
        CUSTOM_T11              = 0x10000,
        CUSTOM_T12              = 0x20000,
        CUSTOM_T13              = 0x40000,
        CUSTOM_T17              = 0x80000,
        CUSTOM_T21              = 0x100000, 
        CUSTOM_T5_M             = 0x200000,
        CUSTOM_T6_M             = 0x400000,
        CUSTOM_T7_M             = 0x800000
    }
    #endregion

    #region LAYOUT_PATTERN
    /// <summary>
    /// Values 0-23 match the bits of LAYOUT_PATTERN_BIT, and TYPE_COUNT (24) equals their number,
    /// so counting from 0 below TYPE_COUNT visits exactly the square and custom patterns. The
    /// caller-named values from 25 upward lie past TYPE_COUNT, and 1 &lt;&lt; 25 or higher matches
    /// no LAYOUT_PATTERN_BIT member.
    /// </summary>
    public enum LAYOUT_PATTERN : int
    {
        SQURE_1X1               = 0,
        SQURE_2X2               = 1,
        SQURE_3X2               = 2,
        SQURE_3X3               = 3,
        SQURE_4X3               = 4,
        SQURE_4X4               = 5,
        SQURE_5X4               = 6,
        SQURE_5X5               = 7,
        SQURE_6X5               = 8,
        SQURE_6X6               = 9,
        SQURE_7X7               = 10,
        SQURE_8X8               = 11,
        CUSTOM_T6               = 12,
        CUSTOM_T8               = 13,
        CUSTOM_T10              = 14,
        CUSTOM_T10_2            = 15,
        CUSTOM_T11              = 16,
        CUSTOM_T12              = 17,
        CUSTOM_T13              = 18,
        CUSTOM_T17              = 19,
        CUSTOM_T21              = 20, 
        CUSTOM_T5_M             = 21,
        CUSTOM_T6_M             = 22,
        CUSTOM_T7_M             = 23,
        TYPE_COUNT              = 24,
        // members the callers name
        CUSTOM = 25,
        CUSTOM_5_7 = 26,
        FIVE_1_5 = 27,
        FIVE_5_1 = 28,
        FOUR_1_4 = 29,
        FULL = 30,
        FULLSCREEN = 31,
        FULLVIEW = 32,
        GROUPMATRIX = 33,
        L1P1 = 34,
        LAYOUT_1x1 = 35,
        LAYOUT_FULLSCREEN = 36,
        LAYOUT_MAP_11 = 37,
        LAYOUT_MAP_16 = 38,
        LAYOUT_MAP_1_12 = 39,
        LAYOUT_MAP_1_3 = 40,
        LAYOUT_MAP_1_4 = 41,
        LAYOUT_MAP_1_5 = 42,
        LAYOUT_MAP_1_7 = 43,
        LAYOUT_MAP_20 = 44,
        LAYOUT_MAP_9 = 45,
        LAYOUT_MAP_FREE = 46,
        LAYOUT_PATTERN_1x1 = 47,
        LAYOUT_PATTERN_2x2 = 48,
        LAYOUT_PATTERN_ANALOG_DECODER = 49,
        LAYOUT_PATTERN_RATIO_1x1 = 50,
        LAYOUT_PATTERN_RATIO_2x2 = 51,
        LAYOUT_PATTERN_RATIO_3x2 = 52,
        LAYOUT_PATTERN_RATIO_3x3 = 53,
        LAYOUT_PATTERN_RATIO_4x3 = 54,
        LAYOUT_PATTERN_RATIO_4x4 = 55,
        LAYOUT_PATTERN_RATIO_5x4 = 56,
        LAYOUT_PATTERN_RATIO_5x5 = 57,
        LAYOUT_PATTERN_RATIO_6x5 = 58,
        LAYOUT_PATTERN_RATIO_6x6 = 59,
        LAYOUT_PATTERN_RATIO_7x7 = 60,
        LAYOUT_PATTERN_RATIO_8x8 = 61,
        LAYOUT_PATTERN_RATIO_T10 = 62,
        LAYOUT_PATTERN_RATIO_T10_2 = 63,
        LAYOUT_PATTERN_RATIO_T12 = 64,
        LAYOUT_PATTERN_RATIO_T13 = 65,
        LAYOUT_PATTERN_RATIO_T17 = 66,
        LAYOUT_PATTERN_RATIO_T21 = 67,
        LAYOUT_PATTERN_RATIO_T6 = 68,
        LAYOUT_PATTERN_RATIO_T8 = 69,
        MATRIX1x1 = 70,
        MATRIX5x5 = 71,
        MAX_NUM = 72,
        /// <summary>
        /// NONE is 73, not 0. default(LAYOUT_PATTERN) and an uninitialised field hold SQURE_1X1, so
        /// a fresh value never equals NONE.
        /// </summary>
        NONE = 73,
        P1 = 74,
        P1x1 = 75,
        PATTERN_1X1 = 76,
        PATTERN_1_1_0 = 77,
        PATTERN_1_1_2 = 78,
        PATTERN_1_3_0 = 79,
        PATTERN_1_3_1 = 80,
        PATTERN_1_3_2 = 81,
        PATTERN_1_7_1 = 82,
        PATTERN_1_7_2 = 83,
        PATTERN_1x1 = 84,
        PATTERN_2_2_0 = 85,
        PATTERN_2x2 = 86,
        PATTERN_3_3_0 = 87,
        PATTERN_3_3_4 = 88,
        PATTERN_3_5_0 = 89,
        PATTERN_3_7_0 = 90,
        PATTERN_3x3 = 91,
        PATTERN_4_4_0 = 92,
        PATTERN_4_4_4 = 93,
        PATTERN_4x4 = 94,
        PATTERN_5_5_0 = 95,
        PATTERN_5_5_4 = 96,
        PATTERN_5x5 = 97,
        PATTERN_6_6_0 = 98,
        PATTERN_6_6_4 = 99,
        PATTERN_6x6 = 100,
        PATTERN_7_7_0 = 101,
        PATTERN_8_8_0 = 102,
        PATTERN_99_99_99 = 103,
        PATTERN_LOAD_LAYOUT = 104,
        PATTERN_ONE_2x2 = 105,
        PATTERN_PLAYBACKPIP = 106,
        PATTERN_PTZ = 107,
        PATTERN_VM_1_10 = 108,
        PATTERN_VM_1_12 = 109,
        PATTERN_VM_1_13 = 110,
        PATTERN_VM_1_14 = 111,
        PATTERN_VM_1_17 = 112,
        PATTERN_VM_1_20 = 113,
        PATTERN_VM_1_21 = 114,
        PATTERN_VM_1_30 = 115,
        PATTERN_VM_1_6 = 116,
        PATTERN_VM_1_8 = 117,
        PATTERN_VM_1_A_12 = 118,
        PATTERN_VM_1_B_12 = 119,
        PATTERN_VM_2x2 = 120,
        PATTERN_VM_3x3 = 121,
        PIP_1BIG = 122,
        PIP_2BIG = 123,
        PTRN_1X1 = 124,
        PTRN_2X2 = 125,
        PTRN_3X2 = 126,
        PTRN_3X3 = 127,
        PTRN_4X3 = 128,
        PTRN_4X4 = 129,
        PTRN_5X4 = 130,
        PTRN_5X5 = 131,
        PTRN_6X5 = 132,
        PTRN_6X6 = 133,
        PTRN_7X7 = 134,
        PTRN_8X8 = 135,
        PTRN_T10 = 136,
        PTRN_T10_2 = 137,
        PTRN_T12 = 138,
        PTRN_T13 = 139,
        PTRN_T17 = 140,
        PTRN_T21 = 141,
        PTRN_T6 = 142,
        PTRN_T8 = 143,
        REGULAR = 144,
        SINGLE_SCREEN = 145,
        SPECIAL_PATTERN = 146,
        THREE_1_4 = 147,
        THREE_4_1 = 148,
        // rows_columns names of the square grids (043 indexes its layout table with them)
        TILE_1_1 = SQURE_1X1,
        TILE_2_2 = SQURE_2X2,
        /// <summary>
        /// TILE_2_3 equals SQURE_3X2 (2) and TILE_3_4 equals SQURE_4X3 (4). The digits appear in
        /// opposite order in the two names, yet each pair is one value.
        /// </summary>
        TILE_2_3 = SQURE_3X2,
        TILE_3_3 = SQURE_3X3,
        TILE_3_4 = SQURE_4X3,
        TILE_4_4 = SQURE_4X4,
        TILE_4_5 = SQURE_5X4,
        TILE_5_5 = SQURE_5X5,
        TILE_5_6 = SQURE_6X5,
        TILE_6_6 = SQURE_6X6,
        TILE_7_7 = SQURE_7X7,
        TILE_8_8 = SQURE_8X8,
        /// <summary>
        /// The twelve TILE_ aliases fall at positions 149-160 without using those numbers, and
        /// T_1X1 likewise aliases 0. So 149-160 and 164 belong to no member, and this literal 161
        /// continues the count.
        /// </summary>
        TWO_1_3 = 161,
        TWO_3_1 = 162,
        TWO_BY_TWO = 163,
        T_1X1 = SQURE_1X1,
        UNDEFINE = 165,
    }
    #endregion

    #region LAYOUT_TYPE
    /// <summary>
    /// NONE is 23, so default(LAYOUT_TYPE) is NORMAL. Several spellings of one idea are separate
    /// numbers: SVM_CAMERA_GROUP_TYPE 2, CAMERAGROUP 6, CAMERA_GROUP 7 and CAM_GROUP 9 never
    /// compare equal.
    /// </summary>
    public enum LAYOUT_TYPE : int
    {
        NORMAL                  = 0,
        SVM_NORMAL_TYPE         = 1,
        SVM_CAMERA_GROUP_TYPE   = 2,
        // members the callers name
        APP_LAYOUT_CAM_GROUP = 3,
        APP_LAYOUT_NOT_CHANGE = 4,
        AUTO = 5,
        CAMERAGROUP = 6,
        CAMERA_GROUP = 7,
        CAMERA_GROUP_LAYOUT = 8,
        CAM_GROUP = 9,
        CUSTOM = 10,
        CYCLE = 11,
        FIXED_CAMERA = 12,
        FIXED_CAMERAGROUP = 13,
        GRID = 14,
        LAYOUT_TYPE_MONITOR_WORKGROUP = 15,
        LAYOUT_TYPE_VIDEO_WALL = 16,
        LOAD_LAYOUT = 17,
        LT_GIS = 18,
        LT_LIVE = 19,
        LT_SVM = 20,
        MAP_ON_SOURCE = 21,
        MONITOR_CAMGROUP_LAYOUT = 22,
        NONE = 23,
        PLAYBACK = 24,
        POINT_ON_SOURCE = 25,
        SEQUENCE_ON_SOURCE = 26,
        SINGLE = 27,
        SKYLINE = 28,
        SVM = 29,
        UNASSIGNED = 30,
        WALL = 31,
        WALLLAYOUT = 32,
    }
    #endregion

    #region MESSAGE_LOG
    /// <summary>
    /// Stored as uint, the values are grouped by thousand, each group opened by a header ending in
    /// 000 (USER, SYSTEM, DEVICE, CAMERA, SENSOR, ALARM_OUT, HIGH_AVAILABILITY, ACCESS_CONTROL, VA,
    /// EXTERNAL). So v / 1000 * 1000 is the header: 4057 gives CAMERA. Headers at 5500, 8100, 8200
    /// and 9100 split some groups further.
    /// </summary>
    public enum LOG_TYPE : uint
    {
        NONE                            = 0,
        USER                            = 1000,
        LOG_IN                          = 1001,
        LOG_OUT                         = 1002,

        SYSTEM                          = 2000,
        SYSTEM_START                    = 2001,
        SYSTEM_STOP                     = 2002,
        CONFIG_ENTER                    = 2003,
        CONFIG_EXIT                     = 2004,
        CONFIG_INITIALIZE               = 2005,
        CONFIG_IMPORT                   = 2006,
        CONFIG_EXPORT                   = 2007,
        COMPOSITE_EVENT                 = 2008, 
        SYSTEM_MESSAGE_EVENT            = 2009,

        DEVICE                          = 3000,
        CONNECT                         = 3001,
        DISCONNECT                      = 3002,

        TIME_CHANGED                    = 3003,
        DISK_FULL                       = 3004,
        DISK_FAIL                       = 3005,

        RECORD_START                    = 3006,
        RECORD_STOP                     = 3007,
        BACKUP_START                    = 3008,
        BACKUP_STOP                     = 3009,

        MEDIA_COVERT                    = 3010,
        CAMERA_OFF                      = 3011,

        NO_HDD                          = 3012,
        BEING_UPDATED                   = 3013,

        RECORDING_FILTERING_START       = 3014,
        RECORDING_FILTERING_END         = 3015,


        FAN_STATUS_FAIL                 = 3016,
        FAN_STATUS_RECOVER              = 3017,

        BATTERY_FAIL                    = 3018,

        NETWORK_TRAFFIC_OVERFLOW        = 3019,
        NETWORK_TRAFFIC_RECOVER         = 3020,

        OVERWRITE_DECODING              = 3021,

        RECORD_ERROR                    = 3022,
        SYSTEM_SHUTDOWN                 = 3023,
        REBOOT_MANUALLY                 = 3024,
        REBOOT_UPGRADE                  = 3025,
        DEVICE_CONNECT_FAIL             = 3026,

        ARB_FAILED                      = 3027,
        ARB_FAILED_NO_RESPONSE          = 3028,
        ARB_FAILED_NO_BACKUP_DATA       = 3029,
        ARB_FAILED_NO_SERVICE           = 3030,
        ARB_FAILED_DISK_FULL            = 3031,
        ARB_FAILED_DEVICE_DISCONNECT    = 3032,
        ARB_START                       = 3033,
        ARB_STOP                        = 3034,

        /// <summary>
        /// Device codes jump from 3034 to 3100 and again to 3200 and 3210, so the numbers between
        /// them go to no member.
        /// </summary>
        POWER_FAIL                      = 3100,
        POWER_RECOVERY                  = 3101,

        NETWORK_FAIL                    = 3102,
        NETWORK_RECOVERY                = 3103,

        SERVER_SERVICE_START            = 3104,
        SERVER_SERVICE_STOP             = 3105,

        SYSTEM_TIME_CHANGED             = 3106,
        SYSTEM_RESTART                  = 3107,
        SYSTEM_RESET                    = 3108,

        PROFILE_CHANGED                 = 3109,
        DISK_ADD                        = 3110,
        DISK_ERASE                      = 3111,
        RECORD_FAIL                     = 3112,

        DISK_THROUGHPUT_EXCEEDED        = 3113,

        RAID_MODE_ENABLE                = 3200,
        RAID_MODE_DISABLE               = 3201,
        RAID_SETUP_CHANGE               = 3202,
        RAID_BUILD_CANCEL               = 3203,
        RAID_BUILD_FAIL                 = 3204,
        RAID_REBUILD_START              = 3205,
        RAID_REBUILD_END                = 3206,
        RAID_REBUILD_FAIL               = 3207,
        RAID_DEGRADED                   = 3208,
        RAID_ERROR                      = 3209, 

        ISCSI_CONNECTED                 = 3210,
        ISCSI_DISCONNECTED              = 3211,

        CAMERA                          = 4000,
        MOTION_DETECT                   = 4001,
 
        VIDEO_LOSS                      = 4002,
        VIDEO_LOSS_END                  = 4003,
        IV_DETECT                       = 4004,
        IV_PASSING                      = 4005,
        IV_ENTERING                     = 4006,
        IV_EXITING                      = 4007,
        IV_APPEARING					= 4008,
		IV_DISAPPEARING					= 4009,
		IV_SCENE_CHANGE					= 4010,		
		IV_TRACKING                     = 4011,
		IV_FACE_DETECTING               = 4012,
		IV_ILLEGAL_PARKING				= 4013,
		IV_CROWDING						= 4014,
		IV_WRONG_WAY					= 4015,

        AUDIO_DETECTION                 = 4016,
        /// <summary>
        /// AUDIO_DETECT aliases AUDIO_DETECTION (4016). It is unrelated to CAMERA_AUDIO_DETECT
        /// (10017) and B_EVT_AUDIO_DETECTION (10002).
        /// </summary>
        AUDIO_DETECT = AUDIO_DETECTION,

        CAMERA_CONNECT_FAIL             = 4017,

        CAMERA_CONNECT                  = 4018,
        CAMERA_DISCONNECT               = 4019,

        ARB_RECORD_START                = 4020,
        ARB_RECORD_STOP                 = 4021,

        SDCARD_FULL                     = 4022,
        SDCARD_FAIL                     = 4023,

        VA_ZONE_DWELLTIME               = 4024,
        VA_ZONE_OCCUPANCY               = 4025,

        USER_CAMERA_CAPTURE             = 4026,
        USER_CAMERA_PRINT               = 4027,
        USER_CAMERA_BACKUP_START        = 4028,
        USER_CAMERA_BACKUP_END          = 4029,
        USER_CAMERA_LOCALRECORDING_START = 4030,
        USER_CAMERA_LOCALRECORDING_END  = 4031,
        USER_CAMERA_PTZ                 = 4032,

        NO_SDCARD                       = 4033,
        SD_CARD_STORAGE_ERR             = 4034,
        SD_CARD_RECORDING_ERR           = 4035,
        SD_CARD_ADD                     = 4036,
        SD_CARD_REMOVE                  = 4037,
        SD_CARD_FORMAT                  = 4038,

        NAS_FORMAT                      = 4039,
        NAS_FAIL                        = 4040,
        NAS_FULL                        = 4041,
        NAS_CONNECT                     = 4042,
        NAS_DISCONNECT                  = 4043,

        DEFOCUSED                       = 4044,
        ASSET_PROTECTION                = 4045,
        CAMERA_TEMPERING                = 4046,
        CROWD_DETECTION                 = 4047,
        LOITERING                       = 4048,
        OCCUPANCY                       = 4049,
        STERILE_ZONE                    = 4050,
        STOPPED_VEHICLE                 = 4051,
        SUSPICIOUS_OBJECT               = 4052,
        THERMAL_CAMERA                  = 4053,
        VEHICLE_TAILGATING              = 4054,
        DAT_START                       = 4055,
        DAT_STOP                        = 4056,
        IV_INTRUSION                    = 4057,
        IV_LOITERING                    = 4058,
        FOG_DETECTION                   = 4059,

        AUDIO_ANALYTICS_SCREAM          = 4060,
        AUDIO_ANALYTICS_GUNSHOT         = 4061,
        AUDIO_ANALYTICS_EXPLOSION       = 4062,
        AUDIO_ANALYTICS_GLASSBREACK     = 4063,

        SENSOR                          = 5000,
        ALARM_IN                        = 5001,

        INTRUSION_DETECT                = 5500,
        ID_BURGLARY_ALARM               = 5501,

        ALARM_OUT                       = 6000,
        ALARM_OUT_ON                    = 6001,
        ALARM_OUT_OFF                   = 6002,

        HIGH_AVAILABILITY               = 7000,  //HA
        HA_SERVICE_START                = 7001,
        HA_SERVICE_STOP                 = 7002,
        HA_NO_STANDBY_CLIENT            = 7003,
        HA_STANDBY_CLIENT_BROKEN        = 7004,
        HA_FAILOVER_REQUEST             = 7005,
        HA_FAILOVER_SUCCEEDED           = 7006,
        HA_FAILOVER_FAILED              = 7007,
        HA_FAILBACK_REQUEST             = 7008,
        HA_FAILBACK_SUCCEEDED           = 7009,
        HA_FAILBACK_FAILED              = 7010,
        HA_ACTIVE_CLIENT_ENABLED        = 7011,
        HA_ACTIVE_CLIENT_DISABLED       = 7012,
        HA_STANDBY_CLIENT_ENABLED       = 7013,
        HA_STANDBY_CLIENT_DISABLED      = 7014,
        HA_ACTIVE_CLIENT_RECOVERY_REQUEST = 7015,
        HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED = 7016,
        HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED = 7017,
        HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL = 7018,
        HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE = 7019,
        HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL = 7020,
        HA_STANDBY_CLIENT_RECOVERY_RESPONSE = 7021,
        HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED = 7022,
        HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL = 7023,
        HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE = 7024,
        HA_NO_SETTING_RESTORE_DISK      = 7025,
        HA_RECOVERY_FAIL                = 7026,
        
        ACCESS_CONTROL                  = 8000,
        AC_INPUT_SIGNAL_OCCURED         = 8001, 
        AC_INPUT_SIGNAL_RELEASED        = 8002, 
        AC_SYSTEM_SETUP_MODE            = 8003, 
        AC_INPUT_DISCONNECTED           = 8004, 

        WAC_TAMPERSWITCH_SIGNAL_OCCURED = 8005,
        WAC_TAMPERSWITCH_SIGNAL_RELEASED = 8006,
        WAC_TAMPERSWITCH_ALARM_OCCURED  = 8007, 
        WAC_TAMPERSWITCH_ALARM_CLEARED  = 8008,

        WAC_FAILURE_SIGNAL_OCCURED      = 8009,
        WAC_FAILURE_SIGNAL_RELEASED     = 8010,
        WAC_FAILURE_ALARM_OCCURED       = 8011,
        WAC_FAILURE_ALARM_CLEARED       = 8012,

        WAC_BATTERY_FAILURE_SIGNAL_OCCURED = 8013,
        WAC_BATTERY_FAILURE_SIGNAL_RELEASED = 8014,
        WAC_BATTERY_FAILURE_ALARM_OCCURED = 8015,
        WAC_BATTERY_FAILURE_ALARM_CLEARED = 8016,

        WAC_ACESS_CONTROL_DEVICE_CONNECTED = 8017,
        WAC_ACESS_CONTROL_DEVICE_DISCONNECTED = 8018,

        WAC_INPUT_POINT_ALARM_CLEARED   = 8019,

        AC_DOOR                         = 8100,
        AC_ACCESS_GRANTED               = 8101, 
        AC_ACCESS_DENIED                = 8102,
        AC_INVALID_TIME_SCHEDULE        = 8103, 
        AC_ANTIPASS_BACK_ENTRY          = 8104, 
        AC_ANTIPASS_BACK_EXIT           = 8105, 
        AC_INVALID_PASSWORD             = 8106, 
        AC_ACCESS_DOOR_ERROR            = 8107, 
        AC_BIOMETRIC_ERROR              = 8108, 
        AC_DURESS_ALARM                 = 8109, 
        AC_ARM                          = 8110, 
        AC_DISARM                       = 8111, 
        AC_OVERTIME_DOOR_OPENED         = 8112, 
        AC_OVERTIME_DOOR_CLOSED         = 8113, 
        AC_FORCED_DOOR_OPENED           = 8114,         
        AC_2Men_TIME                    = 8115,
        AC_ACCESS_TRIAL_WHILE_ARMED     = 8116, 
        AC_IO_STATUS_CHANGE             = 8117,

        WAC_GRANT_ACCESS_EXTENDED       = 8118,
        WAC_GRANT_ELEVATOR_ACCESS       = 8119,

        /// <summary>
        /// The access-control numbering skips 8120, so WAC_DENY_ACCESS_UNKNOWN_READER is 8121 right
        /// after WAC_GRANT_ELEVATOR_ACCESS at 8119.
        /// </summary>
        WAC_DENY_ACCESS_UNKNOWN_READER  = 8121,
        WAC_DENY_ACCESS_CARDORPIN_DELETED = 8122,
        WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED = 8123,
        WAC_DENY_ACCESS_CARD_NOT_ACTIVE = 8124,

        WAC_ANTIPASSBACK_VIOLATED       = 8125,
        WAC_REX_SWITCH_SIGNAL_OCCURED   = 8126, 
        WAC_REX_SWITCH_SIGNAL_RELEASED  = 8127,
        WAC_REX_SWITCH_ALARAM_OCCURED   = 8128,
        WAC_REX_SWITCH_ALARAM_CLEARED   = 8129,

        WAC_DOOR_SWITCH_SIGNAL_OCCURED  = 8130,
        WAC_DOOR_SWITCH_SIGNAL_RELEASED = 8131,
        WAC_DOOR_SWITCH_ALARAM_OCCURED  = 8132,
        WAC_DOOR_SWITCH_ALARAM_CLEARED  = 8133,

        WAC_DOOR_FORCED_ALARAM_RELEASED = 8134,

        STENTOFON                       = 8200,
        STNT_STATION_BUSY               = 8201,
        STNT_STATION_FREE               = 8202,
        STNT_CALL_CONNECT               = 8203,
        STNT_CALL_DISCONNECT            = 8204,
        STNT_CALL_REQUEST               = 8205,
        STNT_IO_STATUS_CHANGE           = 8206,
        STNT_STATION_OFF                = 8207,

        VA                              = 9000,
        VA_DWELL_TIME_ZONE1             = 9001,
        VA_DWELL_TIME_ZONE2             = 9002,
        VA_DWELL_TIME_ZONE3             = 9003,
        VA_OCCUAPNCY_TIME_ZONE1         = 9004,
        VA_OCCUAPNCY_TIME_ZONE2         = 9005,
        VA_OCCUAPNCY_TIME_ZONE3         = 9006,

        EPOS                            = 9100,
        EPOS_OCCUR                      = 9101,

        EXTERNAL                        = 10000,
        // members the callers name
        B_EVT_APPEARING_DISAPPEARING = 10001,
        B_EVT_AUDIO_DETECTION = 10002,
        B_EVT_CROWDING = 10003,
        B_EVT_DIGITALINPUT = 10004,
        B_EVT_ENTERING = 10005,
        B_EVT_EXITING = 10006,
        B_EVT_FACE_DETECTION = 10007,
        B_EVT_ILLEGAL_PARKING = 10008,
        B_EVT_MOTION_DETECTION = 10009,
        B_EVT_PASSING = 10010,
        B_EVT_SCENE_CHANGE_DETECTION = 10011,
        B_EVT_TRACKING = 10012,
        B_EVT_VIDEO_LOSS = 10013,
        B_EVT_WRONGWAY_DETECTION = 10014,
        CALDAVIO_SYSTEM_START = 10015,
        CALDAVIO_USER_START = 10016,
        CAMERA_AUDIO_DETECT = 10017,
        CAMERA_MOTION_DETECT = 10018,
        CAMERA_VIDEO_BRIGHT = 10019,
        CAMERA_VIDEO_CHANGE = 10020,
        CAMERA_VIDEO_CROWD_START = 10021,
        CAMERA_VIDEO_DARK = 10022,
        CAMERA_VIDEO_DWELL = 10023,
        CAMERA_VIDEO_FOCUS = 10024,
        CAMERA_VIDEO_FOG = 10025,
        CAMERA_VIDEO_GLARE_1 = 10026,
        CAMERA_VIDEO_GLARE_2 = 10027,
        CAMERA_VIDEO_LOSS = 10028,
        CAMERA_VIDEO_MOVE = 10029,
        CAMERA_VIDEO_OBJECT_1_ENTER = 10030,
        CAMERA_VIDEO_OBJECT_1_EXIT = 10031,
        CAMERA_VIDEO_OBJECT_2_ENTER = 10032,
        CAMERA_VIDEO_OBJECT_2_EXIT = 10033,
        CAMERA_VIDEO_OCCUPY = 10034,
        DEVICE_ALARM_OUT_START = 10035,
        DEVICE_BACKUP_START = 10036,
        DEVICE_BACKUP_STOP = 10037,
        DEVICE_CALDAVIO_START = 10038,
        DEVICE_CAMERA_START = 10039,
        DEVICE_INTRUSION_START = 10040,
        DEVICE_SENSOR_START = 10041,
        DEVICE_SYSTEM_START = 10042,
        ESM_EVENT = 10043,
        EVENT_BACKUP = 10044,
        EVENT_LOG_VA_LINE = 10045,
        EVENT_RESTORE = 10046,
        EXTERNAL_START = 10047,
        HA_LOG_NONE = 10048,
        LOG_DISPLAY_MONITORING = 10049,
        LOG_MEDIA_START = 10050,
        LOG_PRINT_MONITORING = 10051,
        LOG_SVM2_RECORDER_LOST_CONNECTION = 10052,
        LOG_SVM_DEVICE_LOST_CONNECTION = 10053,
        LOG_TYPE_ACS_GRANTED_BY_ID = 10054,
        LOG_TYPE_ALARMOUT_MAKE = 10055,
        LOG_TYPE_ANALYTICS_GADADD_BEHAVIORDEF_EVENT = 10056,
        LOG_TYPE_ANALYTICS_GADADD_LOITERING_EVENT = 10057,
        LOG_TYPE_ASSET_PORTECTION_DETECT = 10058,
        LOG_TYPE_AUDIO_LEVEL_DETECT = 10059,
        LOG_TYPE_CAMERA_COMMAND_CONTROLLED = 10060,
        LOG_TYPE_CAMERA_CONFIG_MODIFY_FAIL = 10061,
        LOG_TYPE_CAMERA_CONFIG_MODIFY_SUCCESS = 10062,
        LOG_TYPE_CAMERA_CONFIG_READ_FAIL = 10063,
        LOG_TYPE_CAMERA_CONNECTED = 10064,
        LOG_TYPE_CAMERA_FIRMWARE_UPGRADE = 10065,
        LOG_TYPE_CAMERA_FIRMWARE_UPGRADE_FAIL = 10066,
        LOG_TYPE_CAMERA_GET_SNAPSHOT = 10067,
        LOG_TYPE_CAMERA_NOT_CONNECTED = 10068,
        LOG_TYPE_CAMERA_PTZ_CONTROLLED = 10069,
        LOG_TYPE_CAMERA_REBOOT = 10070,
        LOG_TYPE_CAMERA_REBOOT_FAIL = 10071,
        LOG_TYPE_CAMERA_RECORD_FAIL = 10072,
        LOG_TYPE_CAMERA_RECORD_START = 10073,
        LOG_TYPE_CAMERA_RECORD_STOP = 10074,
        LOG_TYPE_CAMERA_SIGNAL_DETECT = 10075,
        LOG_TYPE_CAMERA_SIGNAL_DETECT_RESTORE = 10076,
        LOG_TYPE_CAMERA_SIGNAL_DETECT_RESTORE_MANUAL = 10077,
        LOG_TYPE_CAMERA_SIGNAL_NOTDETECT = 10078,
        LOG_TYPE_CAMERA_SIGNAL_NOTDETECT_MANUAL = 10079,
        LOG_TYPE_CAMERA_STORAGE_ERROR = 10080,
        LOG_TYPE_CAMERA_STORAGE_FULL = 10081,
        LOG_TYPE_CAMERA_STREAM_FAIL = 10082,
        LOG_TYPE_CAMERA_STREAM_START = 10083,
        LOG_TYPE_CAMERA_STREAM_STOP = 10084,
        LOG_TYPE_CAMERA_TEMPERING_DETECT = 10085,
        LOG_TYPE_DB_ADD = 10086,
        LOG_TYPE_DEFOCUSED_DETECT = 10087,
        LOG_TYPE_DEVICE_DETECT_SENSOR = 10088,
        LOG_TYPE_DEVICE_NORMAL = 10089,
        LOG_TYPE_DOOR_NORMAL = 10090,
        LOG_TYPE_ENCODING_CHANGED = 10091,
        LOG_TYPE_EPOS = 10092,
        LOG_TYPE_EPOS_NORMAL = 10093,
        LOG_TYPE_HA_IN_SIGNAL_DETECT_ON_AUTO = 10094,
        LOG_TYPE_INTERCOM_ANSWER = 10095,
        LOG_TYPE_INTERCOM_ANSWERING = 10096,
        LOG_TYPE_INTERCOM_CALL = 10097,
        LOG_TYPE_INTERCOM_CALLING = 10098,
        LOG_TYPE_INTERCOM_END = 10099,
        LOG_TYPE_INTERCOM_ENDING = 10100,
        LOG_TYPE_MW_PIR_DETECT = 10101,
        LOG_TYPE_MW_PIR_NOT_DETECT = 10102,
        LOG_TYPE_RECORD_START = 10103,
        LOG_TYPE_SENSOR_MAKE = 10104,
        LOG_TYPE_SYSTEM_NORMAL = 10105,
        LOG_TYPE_SYSTEM_RECOVER = 10106,
        LOG_TYPE_SYSTEM_USER_ACCESS_BLOCKING = 10107,
        LOG_TYPE_USER_LOGIN = 10108,
        LOG_TYPE_USER_NORMAL = 10109,
        LOG_TYPE_VA_CROWD_DETECTION = 10110,
        LOG_TYPE_VA_DISAPPEAR = 10111,
        LOG_TYPE_VA_ENTRY = 10112,
        LOG_TYPE_VA_EXIT = 10113,
        LOG_TYPE_VA_FD = 10114,
        LOG_TYPE_VA_FOG_DETECTION = 10115,
        LOG_TYPE_VA_IV_INTRUSION = 10116,
        LOG_TYPE_VA_IV_LOITERING = 10117,
        LOG_TYPE_VA_LOITERING = 10118,
        LOG_TYPE_VA_OCCUPANCY = 10119,
        LOG_TYPE_VA_PASSING = 10120,
        LOG_TYPE_VA_SCENE_CHANGE = 10121,
        LOG_TYPE_VA_STOPPED_VEHICLE = 10122,
        LOG_TYPE_VA_SUSPICIOUS_OBJECT = 10123,
        LOG_TYPE_VA_THERMAL_CAMERA = 10124,
        LOG_TYPE_VA_TRACKING = 10125,
        LOG_TYPE_VA_VEHICLE_TAIL_GATING = 10126,
        LOG_TYPE_VA_ZONE_DWELLTIME = 10127,
        LOG_TYPE_VA_ZONE_OCCUPANCY = 10128,
        LOG_TYPE_VIDEO_MOTION_DETECT = 10129,
        MOTION_DETECTION_START = 10130,
        MOTION_IVE_START = 10131,
        MSG_AUDIT_FAIL_LOGIN = 10132,
        MSG_CALDAVIO_START = 10133,
        MSG_DEVICE_CONNECT = 10134,
        MSG_DEVICE_DISCONNECT = 10135,
        M_CON_DEVICE_DISCONNECT = 10136,
        P_EVT_LICENSE_PLATE_RECOGNITION = 10137,
        P_EVT_PoS = 10138,
        RECORD_END = 10139,
        SYSTEM_LOGOUT = 10140,
        SYSTEM_REBOOT = 10141,
        S_WATCHDOG_RAID_ERROR = 10142,
        S_WATCHDOG_RAID_REBUILD = 10143,
        T_LOG_ON_EVENT = 10144,
        UNDEFINE = 10145,
        USER_OPERATION = 10146,
        U_EVT_SENSOR = 10147,
        /// <summary>
        /// The last six members take no literal and follow U_EVT_SENSOR, so they run from 10148 to
        /// 10153 (EVT_VMD_CAMPER_EVENT_NOTIFY), and their values depend on their order.
        /// </summary>
        EVT_VMD_CAMPER_INFO_REQUEST,
        EVT_VMD_CAMPER_INFO_REPORT,
        EVT_SVR_NOTIFY_CONFIG_UPDATE,
        EVT_VMD_SEARCH_CAMPER_INFO_REQUEST,
        EVT_VMD_SEARCH_CAMPER_INFO_REPORT,
        EVT_VMD_CAMPER_EVENT_NOTIFY
    };
    #endregion

    #region LICENSE
    /// <summary>
    /// Each licensed capability is one bit, bit 0 through bit 30 (0x40000000). A licence is the OR
    /// of its bits, e.g. MULTI_SITE | MULTI_SITE_CONSOLE = 0x60, and (caps &amp; GIS_GOOGLEMAP) !=
    /// 0 tests one feature. The ulong base leaves bits 31-63 for more members, and casting to int
    /// drops everything above bit 31.
    /// </summary>
    [Flags]
    public enum LICENSE_CAP : ulong
    {
        NONE                            = 0,
        REGISTER_UNLIMIT_MG             = 0x000000000001,
        REGISTER_UNLIMIT_RS_SOLRALIX         = 0x000000000002,
        MULTICAST_STREAMING             = 0x000000000004,
        EXTERNAL_DEVICE                 = 0x000000000008,
        EXTERNAL_EVENT                  = 0x000000000010,
        MULTI_SITE                      = 0x000000000020,
        MULTI_SITE_CONSOLE              = 0x000000000040,
        TRANSACTION_SERVER              = 0x000000000080,
        REPORTING                       = 0x000000000100,   
        GIS_EGIS			            = 0x000000000200,
        GIS_GOOGLEMAP                   = 0x000000000400,
        ADVANCED_3D_MAP                 = 0x000000000800,
        WEB_CLIENT			            = 0x000000001000,
        INTRUSION_DETECT                = 0x000000002000,
        PLUGIN_SDK                      = 0x000000004000,
        GB28181                         = 0x000000008000,
        VA10                            = 0x000000010000,
        PANORAMA                        = 0x000000020000,
        SM_DASHBOARD                    = 0x000000040000,
        TRANSCODER                      = 0x000000080000,
        LDAP                            = 0x000000100000,        
        DIGITAL_SIGNATURE               = 0x000000200000,
        SYSTEM_CONTROLLER               = 0x000000400000,
        RECORDING_ENCRYPTION            = 0x000000800000,
        USER_DEFINED_EVENT_RECORDING    = 0x000001000000,
        COMPOSITE_EVENT                 = 0x000002000000,
        ONE_TIME_SCHEDULE_BACKUP        = 0x000004000000,
        MULTI_SEC_BACKUP                = 0x000008000000,
        TWO_MAN_RULE                    = 0x000010000000,
        ARCHIVING                       = 0x000020000000,
        // members the callers name
        PRODUCT_TYPE_TS_NVR = 0x40000000,
    };

    /// <summary>
    /// These are plain IDs, not bits. Hundreds mark the product family (200 CALDAVIO RS, 300 VM, 400 VA,
    /// 500 SC, 600 TC, 700 TS, 800 GB), and the last digits count the tiers within a family.
    /// </summary>
    public enum LICENSE_FEATURE_ID : int
    {
        NO_LICENSE                      = 0,

        CUSTOMIZE                       = 100,
        PROMOTION                       = 101,
        ENTERPRISE                      = 102,

        //CALDAVIO
        CALDAVIO_RS00                        = 201,
        CALDAVIO_RS10                        = 202,
        CALDAVIO_RS20                        = 203,
        CALDAVIO_RS30                        = 204,

        //VM
        CALDAVIO_VM00                        = 301,
        CALDAVIO_VM10                        = 302,
        CALDAVIO_VM20                        = 303,

        //VA
        CALDAVIO_VA10                        = 401,

        //SC
        CALDAVIO_SC10                        = 501,

        //TC
        CALDAVIO_TC10                        = 601,

        //TS
        CALDAVIO_TS10                        = 701,

        //GB
        CALDAVIO_GB10                        = 801,
        CALDAVIO_GB11                        = 802,
        /// <summary>
        /// FEATURE_ID_FOR_VMS has no literal, so it takes 803, one past the member before it.
        /// CASE_LIGHTWEIGHT is also 803, making the two names one value: only one of them can be a
        /// switch case, and ToString on 803 may return either.
        /// </summary>
        FEATURE_ID_FOR_VMS,
        CASE_LIGHTWEIGHT = 803,
        CASE_WEB_EVENT_REVIEW = 804,
    }
    #endregion

    #region LOADING_STYLE
    /// <summary>
    /// These are plain styles 0-3. default(LOADING_STYLE) is STATIC.
    /// </summary>
    public enum LOADING_STYLE
    {
        STATIC          = 0,
        BOOLEAN_FLAG    = 1,
        COUNTER         = 2,
        LOADING_AT_CENTER = 3,
    }
    #endregion

    #region INTELLIGENT_VIEW_DEFINE

    /// <summary>
    /// These are two owner kinds. default(PARENT_TYPE) is SITE, so an unset parent reads as a site
    /// rather than a user group.
    /// </summary>
    public enum PARENT_TYPE
    {
        SITE                    = 0,
        USER_GROUP              = 1
    }

    #endregion

    #region HEALTH_CHECK_DEFINE

    /// <summary>
    /// The numbers do not follow the order of the stages the names describe. UNINSTALLING is 1,
    /// INSTALLED 2 and INSTALLING 3, so a test such as status &gt;= INSTALLED also accepts
    /// INSTALLING, and only equality picks out one state.
    /// </summary>
    public enum OPEN_SDK_STATUS
    {
        NONE                    = 0,
        UNINSTALLING            = 1,
        INSTALLED               = 2,
        INSTALLING              = 3,
        STARTED_NOT_RUNNING     = 4,
        RUNNING                 = 5,
        STOPPED                 = 6
    }

    /// <summary>
    /// These are plain codes, not bits: DEVICE | SDCARD would be 1 | 2 = 3, which is PTZ. A single
    /// value names a single permission.
    /// </summary>
    public enum OPEN_SDK_PERMISSION
    {
        NONE                    = 0,
        DEVICE                  = 1,
        SDCARD                  = 2,
        PTZ                     = 3
    }

    #endregion

    #region PROTOCOL_TYPE
    /// <summary>
    /// The numbers 0-3 match the first four of MEDIA_PROTOCOL_TYPE, but the two are separate types,
    /// so moving a value between them needs an explicit cast.
    /// </summary>
    public enum ONVIF_PROTOCOL_TYPE
    {
        NONE    = 0,
        TCP     = 1,
        UDP     = 2,
        HTTP    = 3
    }
    #endregion

    #region IMAGE_ENHANCEMENT_PARAM
    /// <summary>
    /// Each bit names one image setting carried in a request. BRIGHTNESS | GAMMA is 0x0C, and all
    /// eight bits fit in one byte.
    /// </summary>
    [Flags]
    public enum IMAGE_ENHANCEMENT_PARAM
    {
        NONE                = 0x000000,
        SHARPNESSENABLE     = 0x000001,      
        SHARPNESSLEVEL      = 0x000002,          
        BRIGHTNESS          = 0x000004, 
        GAMMA               = 0x000008, 
        SATURATION          = 0x000010, 
        DEFOGMODE           = 0x000020, 
        DEFOGLEVEL          = 0x000040, 
        DISENABLE           = 0x000080
    }

    /// <summary>
    /// Levels are bits, so a set of allowed levels is a union: LOW | HIGH is 0x05 and prints as
    /// both names.
    /// </summary>
    [Flags]
    public enum IMAGE_SETTING_LEVEL
    {
        NONE                = 0,
        LOW                 = 0x01,
        MEDIUM              = 0x02,
        HIGH                = 0x04,
    }
    #endregion

    #region IMAGE_CAMERA_DAYNIGHT_MODE

    /// <summary>
    /// The values are powers of two without [Flags], so each is meant to stand alone. COLOR | BW =
    /// 3 has no name and prints as the number.
    /// </summary>
    public enum IMAGE_CAMERA_DAYNIGHT_MODE
    {
        NONE                = 0x00,
        COLOR               = 0x01,
        BW                  = 0x02,
        AUTO                = 0x04,
        EXTERNALBW          = 0x08,
        SCHEDULE            = 0x10
    }
    #endregion

    #region IMAGE_CAMERA_DAYNIGHT_PARAM

    /// <summary>
    /// Each day/night setting is one bit up to NEGATIVEMODEENABLE (0x800). DAYNIGHT takes the next
    /// bit, 0x1000, and is separate from DAYNIGHTMODE (0x1), so setting one never sets the other.
    /// </summary>
    [Flags]
    public enum IMAGE_CAMERA_DAYNIGHT_PARAM
    {
        NONE                                = 0x000000,
        DAYNIGHTMODE                        = 0x000001,	
        DAYNIGHTMODESCHEDULE                = 0x000002,
        DAYNIGHTMODESCHEDULE_EVERYDAY       = 0x000004,
        SIMPLEFOCUS_AFTER_DAYNIGHT          = 0x000008,
        DAYNIGHTSWITCHINGTIME               = 0x000010,
        DAYNIGHTSWITCHINGTIMECOLORTOBW      = 0x000020,
        DAYNIGHTSWITCHINGBRIGHTNESSCOLORTOBW= 0x000040,
        DAYNIGHTSWITCHINGTIMEBWTOCOLOR      = 0x000080,
        DAYNIGHTSWITCHINGBRIGHTNESSBWTOCOLOR= 0x000100,
        DAYNIGHTSWITCHINGMODE               = 0x000200,
        DAYNIGHTALARMIN                     = 0x000400,
        NEGATIVEMODEENABLE                  = 0x000800,
        // members the callers name
        DAYNIGHT = 0x1000,
    }
    #endregion

    #region IMAGE_CAMERA_EXPOSURE_PARAM

    /// <summary>
    /// Each exposure setting is one bit from 0x1 to 0x4000. PIRIS_POSITION (0x8000) and
    /// PIRISPOSITION (0x200) are different bits, so a mask holding one does not pass a test for the
    /// other.
    /// </summary>
    [Flags]
    public enum IMAGE_CAMERA_EXPOSURE_PARAM
    {
        NONE                = 0x00000,
        SHUTTERMODE         = 0x00001,	
        MANUALSHUTTERSPEED  = 0x00002,
        AUTOLONGSHUTTERSPEED= 0x00004,
        AUTOSHORTSHUTTERSPEED=0x00008,
        AGCMODE             = 0x00010,
        AGCLEVEL            = 0x00020,
        AFLKMODE            = 0x00040,
        IRISMODE            = 0x00080,
        PIRISMODE           = 0x00100,
        PIRISPOSITION       = 0x00200,
        IRISFNO             = 0x00400,
        SENSUPMODE          = 0x00800,
        SENSUPLEVEL         = 0x01000,
        SSNRENABLE          = 0x02000,
        SSNRLEVEL           = 0x04000,
        // members the callers name
        PIRIS_POSITION = 0x8000,
    }

    /// <summary>
    /// These are plain modes. default(IMAGE_CAMERA_PIRISMODE) is NONE, which is neither AUTO nor
    /// MANUAL.
    /// </summary>
    public enum IMAGE_CAMERA_PIRISMODE
    {
        NONE                = 0x00,
        AUTO                = 0x01,
        MANUAL              = 0x02
    }

    #endregion

    #region IMAGE_FOCUS_PARAM
    /// <summary>
    /// MANUAL_FOCUS (0x3) is exactly ZOOM | FOCUS. ZOOM | FOCUS prints as MANUAL_FOCUS, and
    /// HasFlag(MANUAL_FOCUS) is true only when both bits are set.
    /// </summary>
    [Flags]
    public enum IMAGE_FOCUS_PARAM
    {
        NONE                = 0x00,
        ZOOM                = 0x01,	
        FOCUS               = 0x02,
        // members the callers name
        MANUAL_FOCUS = 0x3,
    }
    #endregion

    #region MONITOR_COLOR_MODE
    /// <summary>
    /// These are sequential modes, not bits. COLOR (0x03) equals CONTRAST | BRIGHTNESS numerically,
    /// so OR-ing two modes produces a third mode's value.
    /// </summary>
    public enum MONITOR_COLOR_MODE
    {
        NONE                = 0x00,
        CONTRAST            = 0x01,
        BRIGHTNESS          = 0x02,
        COLOR               = 0x03,
        SHARPNESS           = 0x04,
        TINT                = 0x05,
        COLOR_TEMP          = 0x06,
        WHITE_BALANCE       = 0x07
    }
    #endregion
}
