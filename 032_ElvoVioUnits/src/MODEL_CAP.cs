
/*
 * Model capability keys in four ranges: 1 to 2, 10001 to 10006, 20001 to 20019 and 30001 to 30034,
 * each written as 1000 * tier + index. MODEL_CAP_VALUE is a separate three-state enum numbered 1
 * to 3.
 */
namespace ElvoVio.Units
{
    /// <summary>
    /// These are plain codes, not flags. Integer division by 10000 gives the range, e.g. HW_CAMERA
    /// = 20003 / 10000 = 2, while SETUP = 1 gives 0.
    /// </summary>
    public enum MODEL_CAP : int
    {
        SETUP = 1,
        MANUAL_BACKUP = 2,

        HARDWARE = 1000 * 10 + 1,
        RECORD = 1000 * 10 + 2,
        EVENT = 1000 * 10 + 3,
        BACKUP = 1000 * 10 + 4,
        NETWORK = 1000 * 10 + 5,
        SYSTEM = 1000 * 10 + 6,

        /// <summary>
        /// The index runs from 1 to 19 straight across the HW_, REC_, EVT_, BACK_, NET_ and SYS_
        /// names, so no prefix owns its own sub-range.
        /// </summary>
        HW_REGISTER = 1000 * 20 + 1,
        HW_ACTIVATE = 1000 * 20 + 2,
        HW_CAMERA = 1000 * 20 + 3,
        HW_VIDEO = 1000 * 20 + 4,
        REC_SOLRALIX = 1000 * 20 + 5,
        REC_SCHEDULE = 1000 * 20 + 6,
        REC_EVENT = 1000 * 20 + 7,
        REC_CAMERA = 1000 * 20 + 8,
        EVT_CAMERA = 1000 * 20 + 9,
        EVT_EMAIL = 1000 * 20 + 10,
        EVT_ALERT = 1000 * 20 + 11,
        EVT_PRESET = 1000 * 20 + 12,
        BACK_SCHEDULE = 1000 * 20 + 13,
        BACK_NAS = 1000 * 20 + 14,
        NET_NETWORK = 1000 * 20 + 15,
        NET_DDNS = 1000 * 20 + 16,
        SYS_USER = 1000 * 20 + 17,
        SYS_SET = 1000 * 20 + 18,
        SYS_LOG = 1000 * 20 + 19,

        DATETIME = 1000 * 30 + 1,
        HW_FIRMWARE_UPDATE = 1000 * 30 + 2,
        HW_SHOW_DEVICEPAGE = 1000 * 30 + 3,
        HW_IP_INSTALL = 1000 * 30 + 4,
        NET_NIC1 = 1000 * 30 + 5,
        NET_NIC2 = 1000 * 30 + 6,
        NET_REMOTE = 1000 * 30 + 7,
        NET_DDNS_DALBEREX = 1000 * 30 + 8,
        NET_DDNS_QUAVILOR = 1000 * 30 + 9,
        NET_DDNS_PUBLIC = 1000 * 30 + 10,
        SYS_USERGROUP_ADD = 1000 * 30 + 11,
        SYS_USERGROUP_DELETE = 1000 * 30 + 12,
        SYS_USERGROUP_MODIFY = 1000 * 30 + 13,
        SYS_USER_AUTHENTICATION = 1000 * 30 + 14,
        SYS_LANGUAGE = 1000 * 30 + 15,
        SYS_DATE_FORMAT = 1000 * 30 + 16,
        SYS_WIN_LOGON = 1000 * 30 + 17,
        SYS_OVERWRITE_OPTION = 1000 * 30 + 18,
        SYS_IP_FILTER = 1000 * 30 + 19,
        SYS_INITIALIZE = 1000 * 30 + 20,
        SYS_UPDATER = 1000 * 30 + 21,
        SYS_SCHEDULE_RESTART = 1000 * 30 + 22,
        SYS_CONFIG = 1000 * 30 + 23,

        /// <summary>
        /// The log and manual-backup members continue the same 30000 range at 24 and 32, so a new
        /// entry after SYS_CONFIG cannot take 24 without duplicating SYS_LOG_SYSTEM.
        /// </summary>
        SYS_LOG_SYSTEM = 1000 * 30 + 24,
        SYS_LOG_USER = 1000 * 30 + 25,
        SYS_LOG_BACKUP = 1000 * 30 + 26,
        SYS_LOG_RECORDING = 1000 * 30 + 27,
        SYS_LOG_MOTION = 1000 * 30 + 28,
        SYS_LOG_ALARM = 1000 * 30 + 29,
        SYS_LOG_VIDEOLOSS = 1000 * 30 + 30,
        SYS_LOG_IV = 1000 * 30 + 31,

        MAN_BACK_MEDIA_USB_HDD = 1000 * 30 + 32,
        MAN_BACK_MEDIA_DVD = 1000 * 30 + 33,
        MAN_BACK_MEDIA_FLASH = 1000 * 30 + 34,
    }

    /// <summary>
    /// Numbered from 1, so a default value of 0 matches none of the three; the same holds for
    /// MODEL_CAP.
    /// </summary>
    public enum MODEL_CAP_VALUE : int
    {
        SUPPORT = 1,
        NOT_SUPPORT = 2,
        DISABLE = 3,
    }
}
