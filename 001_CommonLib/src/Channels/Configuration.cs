namespace CommonLib.Channels
{
    /// <summary>
    /// Values are grouped in numbered blocks: system configuration from 0x10000000, wall items from
    /// 0x10001000, entity types from 0x20001000. Members without an explicit value count up from
    /// the last one, so new entries go at the end of their block.
    /// </summary>
    public enum CONFIGURATION_TYPE : uint
    {
        /// <summary>
        /// NONE and DUMMY_MGMT share the value 0, so a zero parsed back into this enum cannot tell
        /// them apart.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 하위 ChannelAgent의 Configuration을 모두 포함
        /// </summary>
        DUMMY_MGMT = 0,

        /// <summary>
        /// System Information
        /// </summary>
        SYSTEM_INFO = 0x10000000,
        
        /// <summary>
        /// User
        /// </summary>
        USER,

        /// <summary>
        /// UserGroup
        /// </summary>
        USER_GROUP,

        /// <summary>
        /// Client
        /// </summary>
        CLIENT,

        /// <summary>
        /// EventAction
        /// </summary>
        EVENTACTION,

        /// <summary>
        /// EventAction Table
        /// </summary>
        EVENTACTION_TABLE,

        /// <summary>
        /// Layout
        /// </summary>
        LAYOUT,

        /// <summary>
        /// Schedule Information
        /// </summary>
        SCHEDULE_INFO,

        /// <summary>
        /// Favorite
        /// </summary>
        FAVORITE,

        /// <summary>
        /// Record Schedule
        /// </summary>
        RECORD_SCHEDULE,

        /// <summary>
        /// Federation Group
        /// </summary>
        FEDERATION_EVENT,

        /// <summary>
        /// Federation Child
        /// </summary>
        FEDERATION_SITE,

        /// <summary>
        /// Federation Request State
        /// </summary>
        FEDERATION_REQUEST,

        /// <summary>
        /// GIS Server
        /// </summary>
        GIS_SERVER,

        /// <summary>
        /// LDAP Server
        /// </summary>
        LDAP_SERVER,

        /// <summary>
        /// E Mail
        /// </summary>
        EMAIL,

        /// <summary>
        /// Backup Schedule
        /// </summary>
        BACKUP_SCHEDULE,

        /// <summary>
        /// Interesting Event
        /// </summary>
        INTERESTING_EVENT,

        /// <summary>
        /// Event Table
        /// </summary>
        EVENT_TABLE,

        /// <summary>
        /// Camera Mask Area
        /// </summary>
        CAMERA_MASK,

        /// <summary>
        /// Audio Talk Action File
        /// </summary>
        TALKACTION_FILE,

        /// <summary>
        /// SVM Wall Layout
        /// </summary>
        WALL_LAYOUT = 0x10001000,

        /// <summary>
        /// SVM Wall Sequence
        /// </summary>
        WALL_SEQUENCE,

        /// <summary>
        /// SVM WallSpot
        /// </summary>
        WALL_SPOT,

        /// <summary>
        /// SVM Monitor Sequence
        /// </summary>
        MONITOR_SEQUENCE,

        /// <summary>
        /// SVM Monitor Spot
        /// </summary>
        MONITOR_SPOT,

        /// <summary>
        /// SVM Tile Spot
        /// </summary>
        TILE_SPOT,

        /// <summary>
        /// Entity type Live Video
        /// </summary>
        ENTITY_LIVE_VIDEO = 0x20001000,

        /// <summary>
        /// Entity type Playback Video
        /// </summary>
        ENTITY_PLAYBACK_VIDEO,

        /// <summary>
        /// Entity type Audio Talk
        /// </summary>
        ENTITY_AUDIO_TALK,

        /// <summary>
        /// Entity type Control PTZ
        /// </summary>
        ENTITY_CONTROL_PTZ,
        // members the callers name
        ABS_WallLayout = WALL_LAYOUT,
        CFG_TYPE_MONITOR_LAYOUT = LAYOUT,
        CFG_TYPE_MONITOR_SEQUENCE = MONITOR_SEQUENCE,
        CFG_TYPE_MONITOR_SPOT = MONITOR_SPOT,
        CFG_TYPE_REMOTE_GROUP = FEDERATION_SITE,
        CFG_TYPE_TILE_SPOT = TILE_SPOT,
        CFG_TYPE_USER_GROUP = 536875018,
        CFG_TYPE_WALL_LAYOUT = WALL_LAYOUT,
        CFG_TYPE_WALL_SEQUENCE = WALL_SEQUENCE,
        CFG_TYPE_WALL_SPOT = WALL_SPOT,
        CF_LAYOUT = LAYOUT,
        CONFIGURATION_LAYOUT = LAYOUT,
        CONFIGURATION_MONITORSEQUENCE2 = MONITOR_SEQUENCE,
        CONFIGURATION_MONITORSPOT2 = MONITOR_SPOT,
        CONFIGURATION_TILESPOT2 = TILE_SPOT,
        CONFIGURATION_TYPE_FEDERATION_SITE_INFO = FEDERATION_SITE,
        CONFIGURATION_TYPE_MONITOR_LAYOUT = LAYOUT,
        CONFIGURATION_TYPE_USER_GROUP = 536875029,
        CONFIG_CHANNELTYPE_MONITORSPOT = MONITOR_SPOT,
        CONFIG_CHANNELTYPE_MONITOR_SEQUENCE = MONITOR_SEQUENCE,
        CONFIG_CHANNELTYPE_TILESPOT = TILE_SPOT,
        CONFIG_CHANNELTYPE_VIDEOWALL_SEQUENCE = WALL_SEQUENCE,
        CONFIG_CHANNELTYPE_WALLLAYOUT = WALL_LAYOUT,
        CONFIG_CHANNELTYPE_WALLSPOT = WALL_SPOT,
        CONFIG_LAYOUT = LAYOUT,
        CONFIG_MONITORSEQUENCE = MONITOR_SEQUENCE,
        CONFIG_MONITORSPOT = MONITOR_SPOT,
        CONFIG_TILESPOT = TILE_SPOT,
        CONFIG_WALL_LAYOUT = WALL_LAYOUT,
        CONFIG_WALL_LAYOUT_SEQ = WALL_SEQUENCE,
        CONF_TYPE_LAYOUT = 536875042,
        CT_LAYOUT = LAYOUT,
        CURRENT_MONITOR_GROUP_LAYOUT_ITEM = LAYOUT,
        LAYOUT_SEQ = WALL_SEQUENCE,
        MONITORSEQUENCE = MONITOR_SEQUENCE,
        MONITORSPOT = MONITOR_SPOT,
        MONITOR_GROUP = MONITOR_SPOT,
        MONITOR_LAYOUT = LAYOUT,
        MONITOR_LAYOUT_TABLE = 536875050,
        MONITOR_SEQ = MONITOR_SEQUENCE,
        MONITOR_TILE_SPOT = TILE_SPOT,
        MonitorLayout = LAYOUT,
        MonitorSeq = MONITOR_SEQUENCE,
        PRESET = LAYOUT,
        PRESET_SYSTEM = WALL_LAYOUT,
        ROLE_PRIVILEGE = 536875057,
        SAVED_LAYOUT = WALL_LAYOUT,
        TILE = TILE_SPOT,
        TILESPOT = TILE_SPOT,
        TYPE_VIDEOWALL_LAYOUT = WALL_LAYOUT,
        TYPE_VIDEOWALL_MONITOR_LAYOUT = LAYOUT,
        WALLLAYOUT = WALL_LAYOUT,
        WALLSEQUENCE = WALL_SEQUENCE,
        WALLSPOT = WALL_SPOT,
        WALL_MODE = WALL_LAYOUT,
        WALL_SEQUENCE_V2 = WALL_SEQUENCE,
    }

    /// <summary>
    /// Members count up from NONE, which makes TS_CONTAINER 7. NET_I_WARE is pinned to 8 and
    /// PANORAMA follows as 9, so inserting a member before TS_CONTAINER would collide with 8.
    /// </summary>
    public enum RECORDER_TYPE : uint
    {
        NONE = 0,

        DVR,
        NETWORK_CAMERA,
        NVR,
        ENCODER,
        RECORDING_SERVER,
        IO_MODULE,

        TS_CONTAINER,
        NET_I_WARE = 8,

        PANORAMA,
        MOBILE,
        AWARE,
        ANALOG = 10,
        ANALOG_ND42 = 11,
        ANALOG_NRC3 = 12,
        ANALOG_NRC4 = 13,
        DIGITAL = 15,
        HRDIP = 16,
        HRDIP2 = 17,
        IP_CAMERA = 18,
        SIP = 20,
        ServerBase = 21,
        UNKNOWN = 22,
        VIRTUAL_EMAP = 23,
        VIRTUAL_RS = 24,
        VIRTUAL_VMS = 25,
    }

    /// <summary>
    /// The numeric values 0 to 3 are part of the contract, so members should be appended rather
    /// than reordered.
    /// </summary>
    public enum UNIT_ASSIGN_OPERATION
    {
        GET_OBJECT = 0,
        ADD,
        REMOVE,
        ORDERING
    }
}
