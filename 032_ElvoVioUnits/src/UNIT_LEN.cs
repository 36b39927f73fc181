/*
 * Named integer limits: character lengths, item counts, log thresholds and time gaps. The values
 * are read as numbers, not as flags.
 */
namespace ElvoVio.Units
{
    public enum UNIT_LEN
    {
        NAME_LEN = 64,
        DESC_LEN = 50,
        MAC_LEN = 17,
        NIC_LEN = 255,
        IP_LEN = 15,
        URL_LEN = 128,
        MULTI_IP_LEN = 16,
        OID_LEN = 20,
        VENDOR_LEN = 50,
        MODEL_LEN = 50,
        VERSION_LEN = 128,
        DEVICE_ID_LEN = 50,
        DEVICE_PWD_LEN = 50,
        SITE_URL_LEN = 128,
        USER_ID_LEN = 64,
        USER_PWD_LEN = 32,
        LICENSE_LEN = 4000,
        SERIAL_LEN = 16,

        /// <summary>
        /// Evaluated at compile time to 24 * 7 * 2 = 336.
        /// </summary>
        RECORD_TIMETABLE = 24 * 7 * 2,

        LOG_DESCRIPTION = 128,
        NVR_VERSION = 32,
        DATE_TIME = 50,
        NVR_SYSTEM = 64,

        LAYOUT_CAM_MAX = 16,

        ALLOWED_IP_COUNT = 10,
        SCHEDULE_DAY_COUNT = 8,

        EMAIL_SUBJECT = 128,
        EMAIL_ADDRESS = 64,
        EMAIL_SENDER_ID = 32,
        PATH = 128,
        PHONE_NUMBER = 32,

        /// <summary>
        /// LOG_SEND_COUNT and MAX_LOG_COUNT share 20000, and several members share 32. Converting
        /// such a value back with Enum.ToString or GetName may return any of the names that share
        /// it.
        /// </summary>
        LOG_SEND_COUNT = 20000,

        MAX_CAMERA = 128,
        MAX_DEVICE = 128,
        MAX_USER = 32,
        NIC_COUNT = 10,
        TIME_CHANGE_IGNORE_GAP = 3,
        TIME_CHANGE_IGNORE_GAP_TO_FUTURE = 30,

        MAX_LOG_COUNT = 20000,
        MAX_LOG_DELETE_UNIT = 1000,
        MIN_SYS_DISK_FREE_SPACE = 2,
        DELETE_LOG_FILE_COUNT = 200,

        ID_LEN = 32,
        PWD_LEN = 32,

        TRIAL_CAM_COUNT = -16,

        DALBEREX_DDNS_ID_LEN = 20,

        LOG_WHAT_LEN = 64,

        SCHEDULE_REMOTE_BACKUP_DAY_COUNT = 7
    }
}
