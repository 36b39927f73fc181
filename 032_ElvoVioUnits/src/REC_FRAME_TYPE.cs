
/*
 * Frame choice: NONE = 0, KEY_FRAME = 1 and ALL_FRAMES = 2, assigned implicitly.
 */
namespace ElvoVio.Units
{
    public enum REC_FRAME_TYPE : int
    {
        NONE,
        KEY_FRAME,
        ALL_FRAMES,
    }
}
