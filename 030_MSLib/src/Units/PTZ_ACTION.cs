/*
 * Three camera-control enums: PTZ_ACTION and PTZ_COMMAND are sequential codes, not bits, while
 * PTZ_CAP is a bit set whose members combine with |.
 */
namespace MSLib.Units
{
    /// <summary>
    /// Defines the PTZ (Pan-Tilt-Zoom) actions that can be performed.
    /// </summary>
    public enum PTZ_ACTION
    {
        NONE = 0x00,
        UP = 0x01,
        DOWN = 0x02,
        LEFT = 0x03,
        RIGHT = 0x04,
        UP_LEFT = 0x05,
        /// <summary>
        /// CANCEL = 0x06 sits between the diagonal moves UP_LEFT and UP_RIGHT, so a range test from
        /// UP to DOWN_RIGHT (0x01 to 0x09) also takes in CANCEL.
        /// </summary>
        CANCEL = 0x06,
        UP_RIGHT = 0x07,
        DOWN_LEFT = 0x08,
        DOWN_RIGHT = 0x09,
        ZOOM_IN = 0x0A,
        ZOOM_OUT = 0x0B,
        FOCUS_NEAR = 0x0C,
        FOCUS_FAR = 0x0D,
        FOCUS_STOP = 0x0E,
        IRIS_OPEN = 0x0F,
        IRIS_CLOSE = 0x10,
        FREE_MOVE = 0x11,
        SPEED_ZOOM_IN = 0x12,
        SPEED_ZOOM_OUT = 0x13,
        STOP = 0x14,
        ENTER = 0x15,
        ON = 0x16,
        OFF = 0x17,
        MOVE = 0x18,
        LIST_GET = 0x19,
        LIST_ADD = 0x1A,
        LIST_DELETE = 0x1B,
        LIST_DELETE_ALL = 0x1C,
        HOME_GO = 0x1D,
        HOME_SET = 0x1E,
        SIMPLE_FOCUS = 0x1F
    }

    /// <summary>
    /// Defines the PTZ capabilities.
    /// </summary>
    public enum PTZ_CAP
    {
        /// <summary>
        /// Each member is one bit, from PAN = 0x01 to SET_POS_SPEED = 0x01000000 (bit 24), so a
        /// camera that pans, tilts and zooms reports 0x07.
        /// </summary>
        NONE = 0x00,
        PAN = 0x01,
        TILT = 0x02,
        ZOOM = 0x04,
        IRIS = 0x08,
        FOCUS = 0x10,
        POWER = 0x20,
        PRESET = 0x40,
        FUNCTION = 0x80,
        MENU = 0x0100,
        BRIGHTNESS = 0x0200,
        CONTRAST = 0x0400,
        SPEED = 0x0800,
        FREE_MOVE = 0x1000,
        SPEED_ZOOM = 0x2000,
        AREA_ZOOM = 0x4000,
        AUTOPAN = 0x8000,
        SCAN = 0x010000,
        PATTERN = 0x020000,
        SWING = 0x040000,
        TOUR = 0x080000,
        AUTORUN = 0x100000,
        GET_POS = 0x200000,
        SET_POS = 0x400000,
        GET_POS_SPEED = 0x800000,
        SET_POS_SPEED = 0x01000000
    }

    /// <summary>
    /// Defines the PTZ commands.
    /// </summary>
    public enum PTZ_COMMAND
    {
        /// <summary>
        /// Consecutive codes 0 to 0x0C with no gaps; unlike PTZ_CAP, MENU = 0x03 is its own command
        /// and not MOVE_PTZ | MOVE_PPTZ.
        /// </summary>
        NONE = 0x00,
        MOVE_PTZ = 0x01,
        MOVE_PPTZ = 0x02,
        MENU = 0x03,
        PRESET = 0x04,
        AUTOPAN = 0x05,
        SCAN = 0x06,
        PATTERN = 0x07,
        AREA_ZOOM = 0x08,
        ZOOM_1x = 0x09,
        SWING = 0x0A,
        TOUR = 0x0B,
        AREA_ZOOM_ABS = 0x0C
    }
}
