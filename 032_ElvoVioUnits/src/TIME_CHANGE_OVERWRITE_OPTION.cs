/*
 * Three mutually exclusive options, numbered 0 to 2, not bit flags.
 */
namespace ElvoVio.Units
{
    public enum TIME_CHANGE_OVERWRITE_OPTION
    {
        NONE = 0,
        DELETE = 1,
        REMAIN = 2
    }
}
