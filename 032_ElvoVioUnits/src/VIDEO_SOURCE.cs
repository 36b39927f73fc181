/*
 * Source numbers 1 to 4 equal their member suffixes, and NONE is 0.
 */
namespace ElvoVio.Units
{
    public enum VIDEO_SOURCE
    {
        NONE = 0,
        VIDEO_1 = 1,
        VIDEO_2 = 2,
        VIDEO_3 = 3,
        VIDEO_4 = 4
    }
}
