/*
 * Change bits that can be combined. For example, CHANGE_CODEC | CHANGE_RESOLUTION gives 1 | 8 = 9.
 */
namespace ElvoVio.Units
{
    public enum VIDEO_CHANGE_TYPE
    {
        NONE = 0,

        CHANGE_CODEC = 1 << 0,
        CHANGE_FRAME_RATE = 1 << 1,
        CHANGE_QUALITY = 1 << 2,
        CHANGE_RESOLUTION = 1 << 3
    }
}
