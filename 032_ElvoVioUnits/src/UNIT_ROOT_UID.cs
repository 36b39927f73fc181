/*
 * Fixed ids 1 to 4 for the root nodes. The numbering is separate from UNIT_TYPE, where SYSTEM_ROOT
 * is 19.
 */
namespace ElvoVio.Units
{
    public enum UNIT_ROOT_UID
    {
        SYSTEM_ROOT = 1,
        SCHEDULE_ROOT = 2,
        MACRO_ROOT = 3,
        USER_ROOT = 4
    }
}
