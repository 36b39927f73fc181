
/*
 * Outcome codes: SUCCESS is 0, the failures are negative, and NONE is 1.
 */
namespace ElvoVio.Units
{
    public enum RET_TYPE
    {
        ERROR = -2,
        FAIL = -1,
        SUCCESS = 0,
        NONE = 1,
    }
}
