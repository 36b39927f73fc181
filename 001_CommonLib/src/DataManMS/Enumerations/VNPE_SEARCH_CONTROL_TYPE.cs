/*
 * Search playback control values from 1 to 6. Zero, the default value, names no member.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_SEARCH_CONTROL_TYPE
    {
        SEARCH_STOP = 1,
        SEARCH_PLAY,
        SEARCH_BACK_PLAY,
        SEARCH_SEEK,
        SEARCH_STEP_FORWARD,
        SEARCH_STEP_BACKWARD,
    };
}
