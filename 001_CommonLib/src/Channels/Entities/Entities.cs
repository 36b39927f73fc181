/*
 * Defines the numeric codes a channel entity carries: what kind of entity it is, what kind of
 * media server hosts it, which stream it uses, and which playback, speed and PTZ abilities it
 * reports. Every enum here is uint-based except CAMERA_CAP_TYPE, which is ulong. Most members are
 * single bits, so one value can hold several abilities joined with | and be tested with &.
 * PTZ_INSTALL_TYPE is the exception: its members are plain ordinals and must be compared with ==.
 */
namespace CommonLib.Channels.Entities
{
    public enum ENTITY_TYPE : uint
    {
        NONE = 0,

        /// <summary>
        /// One bit per media or control kind, so an entity offering live and playback video carries
        /// 0x1 | 0x2 = 0x3.
        /// </summary>
        MEDIA_VIDEO_LIVE    = 0x00000001,
        MEDIA_VIDEO_PLAYBACK = 0x00000002,
        MEDIA_AUDIO_TALK    = 0x00000004,
        MEDIA_META_VA       = 0x00000008,
        MEDIA_META_POS      = 0x00000010,
        CONTROL_RELAY       = 0x00000020,
        CONTROL_PTZ         = 0x00000040,
        SENSOR              = 0x00000080,
        // members the callers name
        BASE = 0x100,
        /// <summary>
        /// BASE (0x100) and LIVE_VIDEO (0x200) lie above the low eight flag bits, so setting them
        /// never changes a test for any media or control flag.
        /// </summary>
        LIVE_VIDEO = 0x200,
    }

    public enum MEDIA_SERVER_TYPE : uint
    {
        NONE    = 0,
        CAMERA  = 0x00000001,
        ALARM   = 0x00000004,

        DVR     = 0x00000010,
        NVR     = 0x00000020,
        RS      = 0x00000100,
    }

    /// <summary>
    /// Every member is a single bit. Live kinds use bits below 0x100, playback kinds 0x100 and
    /// 0x200, and clone and backup use higher bits, so a mask such as PLAYBACK | PLAYBACK_RTSP
    /// (0x300) matches either playback stream.
    /// </summary>
    public enum MEDIA_STREAM_TYPE : uint
	{
		NONE					= 0,
		LIVE					= 1,
		LIVE_RTSP				= 2,
		LIVE_MULTICAST	 = 16,
		LIVE_MULTICAST2			= 32,

		PLAYBACK		= 256,
		PLAYBACK_RTSP	= 512,

		PLAYBACK_CLONE	= 4096,
		BACKUP			= 65536,
		BACKUP_MULTI	= 131072
	}

    public enum PLAYBACK_CAP : uint
    {
        NONE			= 0,
		PLAY			= 1,
        SLOW_PLAY		= 1 << 1,
        PAUSE			= 1 << 2,
        SEEK			= 1 << 3,
        FSTEP			= 1 << 4,
        BSTEP			= 1 << 5,
        SYNC_PLAY		= 1 << 6,
        CONSECUTIVE		= 1 << 7,
        CONTINIOUS_PAUSE= 1 << 8,
    }

    /// <summary>
    /// Forward speeds take the low byte and backward speeds the next one, so 2x forward with 2x
    /// backward is 0x2 | 0x200 = 0x202. The PLAYBACK_ members fill bits 16 to 31 in plain and _BK
    /// pairs, and PLAYBACK_8X_BK is 0x80000000, which needs the unsigned base type.
    /// </summary>
    public enum PLAYBACK_SPEED_CAP : uint
    {
        NONE = 0,
        F1   = 0x00000001,
        F2   = 0x00000002,
        F4   = 0x00000004,
        F8   = 0x00000008,
        F16  = 0x00000010,
        F32  = 0x00000020,
        F64  = 0x00000040,
        F128 = 0x00000080,
        B1   = 0x00000100,
        B2   = 0x00000200,
        B4   = 0x00000400,
        B8   = 0x00000800,
        B16  = 0x00001000,
        B32  = 0x00002000,
        B64  = 0x00004000,
        B128 = 0x00008000,
        // members the callers name
        PLAYBACK_128X = 0x10000,
        PLAYBACK_128X_BK = 0x20000,
        PLAYBACK_16X = 0x40000,
        PLAYBACK_16X_BK = 0x80000,
        PLAYBACK_1X = 0x100000,
        PLAYBACK_1X_BK = 0x200000,
        PLAYBACK_2X = 0x400000,
        PLAYBACK_2X_BK = 0x800000,
        PLAYBACK_32X = 0x1000000,
        PLAYBACK_32X_BK = 0x2000000,
        PLAYBACK_4X = 0x4000000,
        PLAYBACK_4X_BK = 0x8000000,
        PLAYBACK_64X = 0x10000000,
        PLAYBACK_64X_BK = 0x20000000,
        PLAYBACK_8X = 0x40000000,
        PLAYBACK_8X_BK = 0x80000000,
    }

    public enum PTZ_CAP_TYPE : uint
    {
        NONE		= 0,

        PAN 		= 1,
        TILT		= 1 << 1,
        ZOOM		= 1 << 2,
        IRIS		= 1 << 3,
        FOCUS		= 1 << 4,
        PRESET		= 1 << 5,
        AUTOPAN		= 1 << 7,
        SCAN		= 1 << 8,
        PATTERN		= 1 << 9,
        SWING		= 1 << 10,
        TOUR		= 1 << 11,
        MENU		= 1 << 12,
        SPEED_PAN_TILT = 1 << 15,           // 2015.07.10, Speed
        SPEED_ZOOM    = 1 << 17,            // 2015.07.10, Speed
        MOVE_FREE     = 1 << 16,            // 2015.07.10, Speed
        MOVE_3AXIS = 1 << 25,          // 2015.07.28, 3-Axis
        POWER_ZOOM = 1 << 18,
        AREA_ZOOM  = 1 << 19,
        HOME       = 1 << 26,
        GET_POSITION = 1 << 21,	 // 2017.11.21, position query
        SET_POSITION = 1 << 22, // 2017.11.21, position set
        GET_POSITION_SPEED = 1<<23, // 2018.10.16, position speed query
        SET_POSITION_SPEED = 1<<24, // 2018.10.16, position speed set
        GET_POS_NORMALIZE = 1<<28, // 2018.10.31, position normalized
        SET_POS_NORMALIZE = 1<<29, // 2018.10.31, position normalized
        SIMPLE_FOCUS = 1<<27, // 2020.07.03, simple focus control
        BRIGHTNESS = 1 << 13, // 2015.07.10, Image Setup
        CONTRAST = 1 << 14, // 2015.07.10, Image Setup
        /// <summary>
        /// These two names are aliases: PTZ_COORD_ABS has the SET_POSITION bit and
        /// PTZ_CAP_ABS_QUERY the GET_POSITION bit, so a test with either name matches the same
        /// capability.
        /// </summary>
        PTZ_COORD_ABS = SET_POSITION,
        PTZ_CAP_ABS_QUERY = GET_POSITION,
        /// <summary>
        /// PTZ_CAP_NONE is bit 31, not zero, so it does not equal NONE, and a capability value of 0
        /// does not contain it.
        /// </summary>
        PTZ_CAP_NONE = 2147483648,
    }

    /// <summary>
    /// INSTALL_SIDE_TYPE takes the next value after GROUND, which is 4. The other names added after
    /// it are aliases of WALL or CEILING, except PTZ_WALL_UPSIDEDOWN, which is 5.
    /// </summary>
    public enum PTZ_INSTALL_TYPE : uint
    {
        NONE = 0,
        WALL = 1,
        CEILING = 2,
        GROUND = 3,
        // members the callers name
        INSTALL_SIDE_TYPE,
        INSTALL_WALL_TYPE = WALL,
        INSTALL_CEIL_TYPE = CEILING,
        PTZ_WALL_DEFAULT = WALL,
        PTZ_WALL_UPSIDEDOWN = 5
    }

    /// <summary>Capability bits of a camera as the map reads them (PTZ control).</summary>
    public enum CAMERA_CAP_TYPE : ulong
    {
        CAP_PTZ = ENTITY_CAPABILITY.PTZ_CONTROL,
    }
}
