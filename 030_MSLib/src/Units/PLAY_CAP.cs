/*
 * Playback capabilities as bits that combine with |, e.g. PLAY | SEEK = 0x09.
 */
namespace MSLib.Units
{
    /// <summary>
    /// Defines the playback capabilities.
    /// </summary>
    public enum PLAY_CAP
    {
        NONE = 0x00,
        PLAY = 0x01,
        SLOW_PLAY = 0x02,
        PAUSE = 0x04,
        SEEK = 0x08,
        FSTEP = 0x10,
        BSTEP = 0x20
    }

    /// <summary>
    /// Defines the playback speed capabilities.
    /// </summary>
    public enum PLAY_SPEED_CAP
    {
        NONE = 0x00,
        F1 = 0x01,
        F2 = 0x02,
        F4 = 0x04,
        F8 = 0x08,
        F16 = 0x10,
        F32 = 0x20,
        F64 = 0x40,
        F128 = 0x80,
        /// <summary>
        /// Each F value equals its speed number in the low byte and each B value is the same number
        /// shifted into the high byte, e.g. B4 = 4 &lt;&lt; 8 = 0x0400.
        /// </summary>
        B1 = 0x0100,
        B2 = 0x0200,
        B4 = 0x0400,
        B8 = 0x0800,
        B16 = 0x1000,
        B32 = 0x2000,
        B64 = 0x4000,
        B128 = 0x8000
    }
}
