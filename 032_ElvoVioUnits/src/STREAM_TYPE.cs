
/*
 * Single-bit stream kinds, so a mask can hold several, e.g. LIVE | PLAYBACK = 3.
 */
namespace ElvoVio.Units
{
    public enum STREAM_TYPE : int
    {
        NONE = 0,
        LIVE = 0x00000001,
        PLAYBACK = 0x00000002,
        BACKUP = 0x00000004,
        PLAYBACK_DEVICE = 0x00000008,
        BACKUP_DEVICE = 0x00000010,
    }
}
