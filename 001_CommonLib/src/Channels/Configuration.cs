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

        PANORAMA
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
