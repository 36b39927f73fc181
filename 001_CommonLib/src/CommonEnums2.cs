namespace CommonLib
{
    // Enums the files name and the tree lacked; members are the ones the callers name.

    /// <summary>
    /// Screen mode of a layout or a screen; stored as its int value in the layout XML.
    /// </summary>
    public enum SCREEN_MODE
    {
        NONE = 0,
        NORMAL, SINGLE, SingleScreen, FULL, FULL_SCREEN, FULL_SCREEN_ON, FULL_SCREEN_OFF, SCREEN_1x1_FULL, SCREEN_2x2_FULL,
        MODE_1x2, MODE_2x2, MODE_4x4, FOUR_VIEWER, SCREEN_MODE_3X3, SCREEN_MODE_5X5, SCREEN_MODE_4DIVISION, SCREEN_MODE_9DIVISION,
        SCREEN_MODE_4x4OUTPUT, SCREEN_MODE_SXGA, SCREEN_MODE_HS, SCREEN_MODE_AUTO, SCREEN_MODE_MANUAL, SCREEN_MODE_PIP, SCREEN_MODE_POP,
        SCREEN_MODE_2D, SCREEN_MODE_3D_U, SCREEN_INDIVIDUAL, SPLIT_SCREEN, MULTI_SCREEN, MULTI_MONITOR, MULTIMONITORING, DIVIDE_SCREEN_FIX,
        DIVIDE_SCREEN_MAP, TILE, TILE_PLUS_MAP, STAR, LIVE, LIVE_AUTO_ZOOM_ON, PLAYBACK, PLAYBACK_CURRENT_TIME, MULTI_PLAYBACK_MODE,
        TIME_MACHINE, BACKUP, EVENTMONITORING, EVENT_BASIC, NAME_SEARCH, CAMERA_CHANGE, DIGITAL_ZOOM, VIRTUAL_DIGITAL_ZOOM,
        MAP, MAP_ONLY, MAP_ALL, MAP_GROUP, MODE_MAP_GROUP, MAP_MEDIA, MAP_1_MEDIA, MAP_FREESTYLE, SCREEN_MAP, GIS_MAP,
        SCREEN_MODE_DIGITALMAP, SCREEN_MODE_FREEMAP, SCREEN_MODE_MAP_FIT, SCREEN_MODE_MAP_SPECIFIC, PIP1_MAP, PIP1_MAP_FULL,
        PANORAMA, PANORAMA_LAYOUT, PANORAMA_CAM_CHANGE, FULLDOME, HALFDOME, VIDEOWALL_FULLSCREEN, DANA, PLUGIN, _FM_MODE, _TMAP_MODE,
        // members the callers name
        EVENT_MAP = 76,
        MODE_1x1 = 77,
        ONLY_GRID_6X6 = 78,
        ONLY_GRID_8X8 = 79,
        PANNORAMA_GROUP = 80,
        PIP = 81,
        SCREEN_1x4 = 82,
        SCREEN_MODE_CCTV = 83,
        SCREEN_MODE_VIRTUAL_MATRIX = 84,
    }

    /// <summary>
    /// Bit flags: the screens test their type with (nScreenType &amp; X) == X (043, 044).
    /// </summary>
    [System.Flags]
    public enum SCREEN_TYPE
    {
        eST_Normal = 0,
        NODE = 1 << 0, SETUP = 1 << 1, VIDEO_SEARCH = 1 << 2, PLAYBACK = 1 << 3, PTZ = 1 << 4, MAP = 1 << 5,
        SCREEN_TYPE_MAP = 1 << 6, SCREEN_PANORAMA = 1 << 7, VIDEO_WALL = 1 << 8, FULL1 = 1 << 9, CASE_ROK = 1 << 10,
        EVENT_SCREEN_MODE = 1 << 11, MINI_PIP_SCREEN = 1 << 12, HIDE_VIEW_MODE_MENU = 1 << 13, USE_MEDIA_CLOSE_SCREEN = 1 << 14,
        SYSCONFIG = 1 << 15,
        X_SPLIT_VIEW = 1 << 16, XPRESS_MODE = 1 << 17, SMART_SEARCH_MASK = 1 << 18, FAKE_MASK = 1 << 19
    }

    /// <summary>
    /// Which of a camera's video profiles (streams) is meant.
    /// </summary>
    public enum PROFILE_TYPE
    {
        UNKNOWN = 0,
        PRIMARY, HIGH, MEDIUM, LOW, LARGE, SMALL, LIVETIME, PLAYBACK,
        High = HIGH, Low = LOW,
        VIDEO_PROFILE_TYPE_FIRST = PRIMARY, VIDEO_PROFILE_TYPE_SECOND = MEDIUM, VIDEO_PROFILE_TYPE_PLAYBACK = PLAYBACK
    }

    /// <summary>
    /// Aspect ratio of a resolution (CommUtil.GetResolutionRate).
    /// </summary>
    public enum RESOLUTION_RATE
    {
        RESOLUTION_UNKNOWN = 0,
        RESOLUTION_4X3,
        RESOLUTION_5X4,
        RESOLUTION_16X9
    }

    /// <summary>
    /// Commands fmifs.dll hands to the FormatEx callback (DiskControl).
    /// </summary>
    public enum CALLBACKCOMMAND
    {
        PROGRESS = 0,
        DONEWITHSTRUCTURE,
        UNKNOWN2,
        UNKNOWN3,
        UNKNOWN4,
        UNKNOWN5,
        INSUFFICIENTRIGHTS,
        FSNOTSUPPORTED,
        VOLUMEINUSE,
        UNKNOWN9,
        UNKNOWNA,
        DONE,
        UNKNOWNC,
        UNKNOWND,
        OUTPUT,
        STRUCTUREPROGRESS,
        CLUSTERSIZETOOSMALL
    }

    /// <summary>
    /// Result of the _SystemInfo calls.
    /// </summary>
    public enum SS_ERR
    {
        OK = 0
    }

    /// <summary>
    /// Result of CMailSender.SendMail.
    /// </summary>
    public enum MAIL_ERR
    {
        OK = 0,
        SEND_FAIL
    }

    /// <summary>
    /// Results of the CommUtil helpers that read files, registry and OIDs.
    /// </summary>
    public enum ERROR_CODE
    {
        XMAN_ERR_OK = 0,
        XMAN_ERR_INVALID_PARAMETER,
        XMAN_ERR_OTHER_OID_NOT_FOUND,
        XMAN_ERR_FAIL_REGISTRY,
        XLIB_ERR_FILE_OPEN,
        ERR_SYSTEM_MEMORY_FULL,
        ERR_EXTRA_PARAM = 5,
        ERR_INVALID_REQUEST = 6,
        ERR_NONE = XMAN_ERR_OK,
        ERR_PARAM = 8,
        ERR_SUCCESS = XMAN_ERR_OK,
        MGMT_ERR_CANCEL_APP = 11,
        MGMT_ERR_FAIL_CONN = 12,
        OK = XMAN_ERR_OK,
    }

    /// <summary>
    /// Format of printed images (client setting PrintFormat).
    /// </summary>
    public enum PRINT_FORMAT_TYPE
    {
        NONE = 0
    }

    /// <summary>
    /// File format of a local recording or backup (client setting RecordFileType).
    /// </summary>
    public enum RECORD_FILE_TYPE
    {
        AVI_FILE = 0,
        SEC_FILE,
        UNILINK,
        AVI = AVI_FILE,
        // members the callers name
        RAW = 3,
        SEC = SEC_FILE,
    }

    /// <summary>
    /// wProcessorArchitecture values of SYSTEM_INFO (CommUtil's platform check).
    /// </summary>
    public enum SystemProcessorArchitecture : ushort
    {
        Intel = Win32API.PROCESSOR_ARCHITECTURE_INTEL,
        IA64_ARM64 = Win32API.PROCESSOR_ARCHITECTURE_IA64,
        AMD64_x64 = Win32API.PROCESSOR_ARCHITECTURE_AMD64,
        Unknown = Win32API.PROCESSOR_ARCHITECTURE_UNKNOWN
    }

    /// <summary>
    /// Title of a message box the parts show (the text comes from the language table).
    /// </summary>
    public enum MESSAGEBOX_TITLE
    {
        NONE = 0,
        // members the callers name
        ASK = 1,
        AST_04_001 = 2,
        AddWindow = 3,
        CHANGE_GUIDLINE = 4,
        CHANGE_VIDEOWALL_MONITOR_LAYOUT = 5,
        CONFIRM = 6,
        DEL_DEVICE = 7,
        ERROR = 8,
        INFO = 9,
        INFOMATION = 10,
        INFORM = 11,
        INFORMATION = 12,
        Info = 13,
        MB_ERROR = 14,
        MB_INFO = 15,
        MB_QUESTION = 16,
        MB_WARNING = 17,
        MESSAGE = 18,
        MESSAGEBOX_TITLE_ALERT = 19,
        MESSAGEBOX_TITLE_ERROR = 20,
        MESSAGEBOX_TITLE_WARNING = 21,
        MONITOR_SEQUENCE = 22,
        MT_ADD_WALLLAYOUT = 23,
        MT_CONFIRM = 24,
        MT_ERROR = 25,
        MT_INFORM = 26,
        MT_MONITOR_LAYOUT_MANAGEMENT = 27,
        MT_NONE = 28,
        MT_WALLLAYOUT_MANAGEMENT = 29,
        MT_WALLMODE = 30,
        MT_WARNING = 31,
        MonitorLayoutSaveAs = 32,
        REGI_DEVICE = 33,
        SVM_WARNING = 34,
        SYSTEM = 35,
        VIDEO_WALL = 36,
        VMP_01_001 = 37,
        WALL = 38,
        WARNING = 39,
        WallLayoutAdd = 40,
        WallLayoutSaveAs = 41,
        _INFO = 42,
        tlt_NOTICE = 43,
        tlt_WARNING = 44,
    }
}

namespace CommonLib
{
    /// <summary>
    /// The search tool a playback screen switches to (043's context menu).
    /// </summary>
    public enum SEARCH_MODE_CONTEXT
    {
        MASK_BACKUP = 0,
        HEATMAP = 1,
        MOTION_SEARCH = 2,
        VIDEO_SUMMARY = 3,
        FORENSIC = 4,
    }
}

namespace CommonLib
{
    /// <summary>
    /// A tile's playback speed codes (043): 0 is paused, 1 is normal play.
    /// </summary>
    public enum PLAYBACK_SPEED
    {
        PAUSE = 0,
        PLAY = 1,
    }

    /// <summary>
    /// Results of the screen's tile requests (043): success is 0, errors are negative.
    /// </summary>
    public enum COMMON_RESULT
    {
        RESULT_SUCCEEDED = 0,
        RESULT_ERROR_SCREEN_TILE_NOT_EXIST = -1,
        RESULT_ERROR_TILECONTROLLER_BAD_MEDIA_ID = -2,
        RESULT_ERROR_MEDIA_MEMORY_FULL = -3,
    }

    /// <summary>
    /// Errors of the screen's local devices (043's audio out).
    /// </summary>
    public enum CommError
    {
        err_audio_out_device_open = -100,
    }

    /// <summary>
    /// Bits of a profile's extended capability (043 casts ENTITY_CAPABILITY to it).
    /// </summary>
    [System.Flags]
    public enum PROFILE_CAPABILITIES_EXT : ulong
    {
        NONE = 0,
        SUPPORT_MULTI_VIEW_DEVICE = 0x4000000000000000,
    }

    /// <summary>
    /// Extended server status bits (043).
    /// </summary>
    [System.Flags]
    public enum SVR_STATUS_EX : long
    {
        NONE = 0,
        ERSO = 0x1,
    }

    /// <summary>
    /// Third set of user capability bits (043 tests them against a tile's user capability).
    /// </summary>
    [System.Flags]
    public enum USER_CAP_V3
    {
        NONE = 0,
        WATERMARK_UNMARKING_CAMERA = 0x1,
    }
}

namespace CommonLib
{
    /// <summary>
    /// The keyword an operator confirms an event log with (008's confirm box, in its order).
    /// </summary>
    public enum IP_KEYWORD : uint
    {
        FALSE_ALARM = 0,
        NEGECTING = 1,
        OTHER = 2,
    }
}
