
/*
 * Single-bit schedule kinds that combine with OR. Their bit order differs from RECORD_TYPE, e.g.
 * VIDEOLOSS is 8 here but 1 there.
 */
namespace ElvoVio.Units
{
    public enum SCHEDULE_TYPE : int
    {
        NONE = 0,
        CONTINUOUS = 0x00000001,
        MOTION = 0x00000002,
        ALARM = 0x00000004,
        VIDEOLOSS = 0x00000008,
        IV = 0x00000010,
    }
}
