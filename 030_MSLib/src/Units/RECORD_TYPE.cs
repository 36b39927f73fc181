/*
 * Recording reasons as single bits; ALL = 0xffff sets the low 16 bits, so it covers every member
 * including FACE_DETECTION = 0x4000.
 */
namespace MSLib.Units
{
    /// <summary>
    /// Defines the record types.
    /// </summary>
    public enum RECORD_TYPE
    {
        NONE = 0x00,
        VIDEOLOSS = 0x01,
        ALARM = 0x02,
        MOTION = 0x04,
        MANUAL = 0x08,
        CONTINUOUS = 0x10,
        EVENT = 0x20,
        ESB = 0x40,
        IV = 0x80,
        FACE_DETECTION = 0x4000,
        ALL = 0xffff,
    }
}
