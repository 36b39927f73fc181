/*
 * Error codes with explicit values 0 to 5, where NONE is 0.
 */
namespace DataManMS.Enumerations
{
    public enum WVNPE_ARB_ERR_CODE
    {
        NONE = 0,
        NO_RESPONSE = 1,
        NO_BACKUP_DATA = 2,
        DISK_FULL = 3,
        DISCONNECTED = 4,
        NO_SERVICE = 5,
    }
}
