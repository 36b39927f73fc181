/*
 * Status bits that are combined with OR. TEMP is -1, so all of its bits are set and any bit test
 * against it succeeds.
 */
namespace ElvoVio.Units
{
    public enum UNIT_STATUS
    {
        TEMP = -1,
        NONE = 0,
        CONNECT = 1,
        REC_MANUAL = 1 << 1,
        REC_CONTINUE = 1 << 2,
        REC_MOTION = 1 << 3,
        REC_ALARM = 1 << 4,
        REC_VLOSS = 1 << 5,
        REC_NORMAL = 1 << 6,
        VIDEO_LOSS = 1 << 7,
        REC_IV = 1 << 8,
        DEACTIVATE = 1 << 9,
        UNAUTHORIZED = 1 << 10
    }
}
