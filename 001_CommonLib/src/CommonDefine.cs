using System;
using System.Drawing.Design;
using System.Net.Sockets;

namespace CommonLib
{
    #region MODEL_TYPE
    public enum MODEL_TYPE
    {
        /// <summary>
        /// Module type IDs. Values 9 to 15 are not used, and the SVM modules start at 16.
        /// </summary>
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
        /// <summary>
        /// OPEN_CONSOLE and CLIENT_SDK share 0x1000, so the two names are aliases: a value of
        /// 0x1000 cannot tell them apart, and ToString() or Enum.GetName returns only one of the
        /// two names.
        /// </summary>
        OPEN_CONSOLE            = 0x1000,
        CLIENT_SDK              = 0x1000
    };

    #endregion

    #region MAN_TYPE

    public enum MAN_TYPE
    {
        /// <summary>
        /// Manager IDs. Values 11 to 15 are not used, and the server-side managers start at 16.
        /// </summary>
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
        DOCKING_MAN             = 47
    };

    #endregion

    #region MONITOR_ITEM_TYPE
    public enum MONITOR_ITEM_TYPE
    {
        NONE               = 0,
        MONITOR_LAYOUT     = 1,
        GIS_LAYER          = 2,
        MONITOR_SEQUENCE   = 3,
        MONITOR_SPOT       = 4,
        TILE_SPOT          = 5              
    };

    #endregion

    #region READING_UNIT_STATUS
    /// <summary>
    /// The other values are single bits (0x1, 0x10, 0x100, 0x200), so a status is built by OR-ing
    /// them. For example, a connected, recording unit with its relay on is 0x0211. There is no
    /// [Flags] attribute, so ToString() on a combination prints a number and not the names.
    /// </summary>
    public enum MONITORING_UNIT_STATUS
    {
        /// <summary>
        /// NONE and DISCONNECT are both 0, so a unit with no bits set reads as disconnected. Test
        /// for DISCONNECT with equality to zero, because HasFlag(DISCONNECT) and (x &amp;
        /// DISCONNECT) != 0 give true and false for every value.
        /// </summary>
        NONE                = 0x0000,
        DISCONNECT          = 0x0000,
        CONNECT             = 0x0001,
        RECORD              = 0x0010,
        VIDEOLOSS           = 0x0100,
        RELAY_ON            = 0x0200
    };
    #endregion

    #region MONITORING_DISK_STATUS
    public enum MONITORING_DISK_STATUS
    {
        /// <summary>
        /// Each status merges several disk states, which are listed in the comment next to it.
        /// </summary>
        DISK_INVALID        = 0,  // NO_DISK , WRONG_DISK, DISK_DETACHED 
        NORMAL              = 1,  // NORMAL
        UNDER_RAID          = 2,  // SCANNING_DISK, BACKUP_DISK      
        DISK_FAIL           = 3,  // FAIL_DISK, INVALID_DISK              
        DISK_FULL           = 4   // LIMITED_DISK, DISK_FULL
    };
    #endregion

    #region LOGIN_MENU_TYPE

    [Flags]
    public enum LOOK_CAP
    {
        NONE                = 0,
        /// <summary>
        /// The window parts are combined with OR to choose which ones show. NONE shows none of
        /// them, and all five together are 0x1F.
        /// </summary>
        TITLE_BAR           = 0x1,
        LOGIN_MENU          = 0x2,
        TOP_MENU            = 0x4,
        LEFT_TAB            = 0x8,
        BOTTOM_LIST         = 0x10
    };

    #endregion

    #region INSTNANT_TYPE
    public enum INSTNANT_TYPE
    {
		NONE			= 0,
        INSTANT_VIEWER  = 1,
        INSTNAT_PLAYER  = 2
    }
    #endregion

    #region LANGUAGE_TYPE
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
		TURKISH		= 26

    };
    #endregion

    #region MEDIA_PROTOCOL_TYPE

    public enum MEDIA_PROTOCOL_TYPE
    {
        NONE                = 0,
        TCP                 = 1,
        UDP                 = 2,
        HTTP                = 3,
        /// <summary>
        /// MULTICAST and MULTICAST2 are separate IDs; treat them as different values.
        /// </summary>
        RTSP                = 4,
        MULTICAST           = 5,
        MULTICAST2           = 6
    };

    #endregion

    #region MEDIA_TYPE
    /// <summary>
    /// The ushort base fixes each value at 2 bytes when it is cast for a wire or file field. A
    /// value above 65535 cannot be added.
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
        BACKUP_CHUNK_SLICE_END = 9
    };

    #endregion

    #region METADATA_TYPE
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
    /// The values are grouped by their high nibble: 0x0_ for playback, 0x1_ for talk, 0x2_ for
    /// listen and 0x30 for playback without rate control. STOP is 0, so a zeroed field reads as
    /// stop.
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
        TALK_START          = 0x10,
        TALK_STOP           = 0x11,
        TALK_SEND           = 0x12,
        LISTEN_START        = 0x20,
        LISTEN_STOP         = 0x21,
        PLAY_NO_RATE_CONTROL= 0x30
    };

    #endregion

    #region MEDIA_ERROR_CODE
    /// <summary>
    /// Uses the same 2-byte ushort base as MEDIA_TYPE. Zero means success.
    /// </summary>
    public enum MEDIA_ERROR_CODE : ushort
    {
        NO_ERR              = 0,
        ERR_ENCRYPT         = 1,
    };

    #endregion

    #region PLAY_CAP

    /// <summary>
    /// Single bits combined with OR. For example, a stream that supports only play and pause is
    /// 0x05. NONE means no playback control is allowed.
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
    [Flags]
    public enum IV_RULE_DETECT_TYPE
    {
        NONE                = 0,

        LINE_LEFT           = 0x01,
        LINE_RIGHT          = 0x02,
        /// <summary>
        /// LINE_BOTH is LINE_LEFT | LINE_RIGHT (0x01 | 0x02), so HasFlag(LINE_LEFT) is also true
        /// for a both-direction rule. Compare with equality where the exact direction matters.
        /// </summary>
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
    };
    #endregion

    #region IV_RULE_TYPE
    public enum IV_RULE_TYPE
    {
        NONE                = 0,
        IV_RULE_LINE        = 0x01,
        IV_RULE_AREA        = 0x02,
        /// <summary>
        /// IV_RULE_FULL is 0x03, which equals LINE | AREA. These are plain rule IDs, not bits, so
        /// do not combine them with OR.
        /// </summary>
        IV_RULE_FULL        = 0x03,
        IV_RULE_SIZEFILTER  = 0x04,
        IV_RULE_MOTION      = 0x05
    }
    #endregion

    #region IV_RULE_DETECTION_AREA_TYPE
    public enum IV_RULE_DETECTION_AREA_TYPE
    {
        NONE                = 0,
        ROI                 = 0x01,
        ROE                 = 0x02
    }
    #endregion

    #region IV_EVENT_TYPE
    /// <summary>
    /// Each event is its own bit, but the enum has no [Flags] attribute, so a combined value such
    /// as ENTERING | EXITING (0x06) prints as the number 6.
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

        /// <summary>
        /// ALL covers the low 16 bits (0xFFFF), which is more than the defined events, whose
        /// highest is 0x800. Any new event at 0x10000 or above falls outside ALL.
        /// </summary>
        ALL                = 0xFFFF,
    }
    #endregion

    #region GIS_DEFINE
    
    #region MINIMAP_POSITION
    public enum MINIMAP_POSITION
    {
        /// <summary>
        /// The corners are numbered from 0, so a zeroed field means the upper right.
        /// </summary>
        RIGHT_UP			= 0,
        RIGHT_DOWN			= 1,
        LEFT_UP				= 2,
        LEFT_DOWN			= 3
    }
    #endregion

    #region MAP_OBJECT_TYPE
    public enum MAP_OBJECT_TYPE
    {
		/// <summary>
		/// CAMERA is 0 and there is no NONE member, so a default or zeroed field reads as a camera.
		/// </summary>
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
    }
    #endregion

    #region MAP_OBJECT_SUBTYPE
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
        INTERCOM            = 13
    };
    #endregion

    #region MAP_COORD_TYPE
    public enum MAP_COORD_TYPE
    {
        /// <summary>
        /// GPS is 0, so a default value means GPS coordinates.
        /// </summary>
        GPS                 = 0,
        XY                  = 1
    };
    #endregion

    #region MAP_SETUP_COMMAND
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
        SET_GPS_POS             = 22
    };
    #endregion

    #endregion

    #region PANORAMA
    public enum PANORAMA_RES_CODE
    {
        SUCCESS                 = 0,
        FAIL                    = 1,
        ASPECT_RATIO_ABNORMAL   = 2
    }
    #endregion

    #region LAYOUT_PATTERN_BIT
    /// <summary>
    /// Each member here must stay the bit 1 &lt;&lt; n for the member of LAYOUT_PATTERN with the
    /// same name, where n is that member's value. For example, SQURE_3X3 is 3 there and 0x0008 = 1
    /// &lt;&lt; 3 here. A new layout needs a matching entry in both enums.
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
    /// The values run with no gaps from 0 to 23, and TYPE_COUNT is the number of patterns. A new
    /// pattern goes before TYPE_COUNT, and TYPE_COUNT goes up by one.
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
        /// <summary>
        /// Not a layout. It holds the count of patterns, so it can size arrays or bound loops over
        /// the values 0 to 23.
        /// </summary>
        TYPE_COUNT              = 24
    }
    #endregion

    #region LAYOUT_TYPE
    public enum LAYOUT_TYPE : int
    {
        NORMAL                  = 0,
        SVM_NORMAL_TYPE         = 1,
        SVM_CAMERA_GROUP_TYPE   = 2
    }
    #endregion

    #region MESSAGE_LOG
    /// <summary>
    /// Codes are grouped by their thousand. A code ending in 000 names a category (USER 1000,
    /// SYSTEM 2000, DEVICE 3000, CAMERA 4000, SENSOR 5000, ALARM_OUT 6000, HIGH_AVAILABILITY 7000,
    /// ACCESS_CONTROL 8000, VA 9000), and the codes that follow it belong to that category. New
    /// codes must not reuse a number, since the value is what gets logged.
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
        /// The device codes jump from 3034 to 3100, and 3200 starts the RAID codes. These are
        /// separate sub-blocks within the DEVICE range.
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

        /// <summary>
        /// INTRUSION_DETECT sits at 5500 inside the 5000 range but heads its own group.
        /// </summary>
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
        /// 8120 is not used; the access-denied codes start at 8121.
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


    };
    #endregion

    #region LICENSE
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
        CALDAVIO_GB11                        = 802
    }
    #endregion

    #region LOADING_STYLE
    public enum LOADING_STYLE
    {
        STATIC          = 0,
        BOOLEAN_FLAG    = 1,
        COUNTER         = 2
    }
    #endregion

    #region INTELLIGENT_VIEW_DEFINE

    public enum PARENT_TYPE
    {
        SITE                    = 0,
        USER_GROUP              = 1
    }

    #endregion

    #region HEALTH_CHECK_DEFINE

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

    public enum OPEN_SDK_PERMISSION
    {
        NONE                    = 0,
        DEVICE                  = 1,
        SDCARD                  = 2,
        PTZ                     = 3
    }

    #endregion

    #region PROTOCOL_TYPE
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
    /// Each bit marks one image parameter in a set of parameters, so only the parameters whose bits
    /// are set need to be handled.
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
    /// The values are bits (0x01 to 0x10), but there is no [Flags] attribute, so a combined value
    /// prints as a number.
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
        NEGATIVEMODEENABLE                  = 0x000800
    }
    #endregion

    #region IMAGE_CAMERA_EXPOSURE_PARAM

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
        SSNRLEVEL           = 0x04000        
    }

    public enum IMAGE_CAMERA_PIRISMODE
    {
        NONE                = 0x00,
        AUTO                = 0x01,
        MANUAL              = 0x02
    }

    #endregion

    #region IMAGE_FOCUS_PARAM
    [Flags]
    public enum IMAGE_FOCUS_PARAM
    {
        NONE                = 0x00,
        ZOOM                = 0x01,	
        FOCUS               = 0x02
    }
    #endregion

    #region MONITOR_COLOR_MODE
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
