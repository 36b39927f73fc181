/*
 * Scheduled backup error codes numbered 0 to 10. The last member has no initializer, so it takes
 * 10, one past ERROR_DISK_BANDWIDTHFULL.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_SCHEDULE_BACKUP_ERR_CODE
    {
        ERROR_NONE = 0,
        ERROR_SYSTEM_CANCEL = 1,
        ERROR_NETDRIVE_CONNECTION = 2,
        ERROR_NETDRIVE_LOGON = 3,
        ERROR_DISKINSUFFICIENT = 4,
        ERROR_ACCESSDENIED = 5,
        ERROR_THREAD = 6,
        ERROR_NOFILE_TO_BACKUP = 7,
        ERROR_DISK_INVALID = 8,
        ERROR_DISK_BANDWIDTHFULL = 9,
        ERROR_REC_DISK_INVALID,
    }
}
