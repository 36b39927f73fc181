
/*
 * Query codes in four prefixed groups, S_, I_, U_ and D_. Numbering is explicit at the start of
 * each run and implicit inside it. Together the members fill 0 to 106 with each value used once.
 * The entries appended from 97 upward interleave the groups: 97 to 99 and 106 are S_, 100, 101,
 * 103 and 104 are I_, and 102 and 105 are U_.
 */
namespace ElvoVio.Units
{
    public enum QUERY_MODE : int
    {
        /// <summary>
        /// This implicit run puts S_WINDOWS_LOGON_INSTALL at 39, just below I_UNIT = 40. A member
        /// inserted anywhere in the run pushes its tail onto 40, and the compiler accepts that
        /// duplicate.
        /// </summary>
        NONE_MODE = 0,
        INIT,
        S_SYSTEM_ROOT,
        S_SITE_ROOT,
        S_SCHEDULE_ROOT,
        S_MACRO_ROOT,
        S_USERGROUP_ROOT,
        S_MASTER_SERVER_ALL,
        S_STORAGE_SERVER_ALL,
        S_DEVICE_ALL,
        S_CAMERA_ALL,
        S_CAMERA_ALARM_IN_CUID,
        S_ALARM_IN_ALL,
        S_ALARM_OUT_ALL,
        S_VIDEO_ALL,
        S_SITE_ALL,
        S_MAP_ALL,
        S_LAYOUT_ALL,
        S_MACRO_ALL,
        S_SCHEDULE_RECORD_ALL,
        S_HOLIDAY_ALL,
        S_EMAIL_ALL,
        S_EMAIL_RECEIVER_EUID,
        S_EMAIL_CC_EUID,
        S_EMAIL_CAMERA_EUID,
        S_EMAIL_CAMERA_ALARM_CUID,
        S_BACKUP_SCHEDULE_ALL,
        S_BACKUP_SCHEDULE_CAMERA_BSUID,
        S_BACKUP_REMOTE_ALL,
        S_BACKUP_REMOTE_DEVICE_BRUID,
        S_USERANDGROUP_ALL,
        S_USERGROUP_SITE,
        S_STORAGE_DISK_SUIDNAME,
        S_STORAGE_DISK_SUID,
        S_SCHEDULE_LINE_SUID_WEEK,
        S_EVENT_SOUND_FILE,
        S_LOG_TYPE,
        S_IPFILTER,
        S_WINDOWS_LOGON,
        S_WINDOWS_LOGON_INSTALL,
        /// <summary>
        /// 97 resumes right after D_LOG_SEARCH = 96, and the next two members become 98 and 99.
        /// </summary>
        S_SCHEDULE_REMOTE_BACKUP_ROOT = 97, // not use
        S_SCHEDULE_REMOTE_BACKUP_ALL,  // not use
        S_SCHEDULE_LINE_SRBUID_WEEK,   // not use
        S_USERGROUP_CAMERA_UGUID = 106,      // not use


        /// <summary>
        /// The I_ run counts from 40 to I_IPFILTER = 68, ending just below U_UNIT = 69.
        /// </summary>
        I_UNIT = 40,
        I_MASTER_SERVER,
        I_STORAGE_SERVER,
        I_DEVICE,
        I_CAMERA,
        I_CAMERA_ALARM_IN,
        I_ALARM_IN,
        I_ALARM_OUT,
        I_VIDEO,
        I_USER,
        I_SITE_USERGROUP,
        I_SITE,
        I_LAYOUT,
        I_SCHEDULE,
        I_SCHEDULE_LINE,
        I_HOLIDAY,
        I_EMAIL,
        I_EMAIL_RECEIVER,
        I_EMAIL_CC,
        I_EMAIL_CAMERA,
        I_EMAIL_CAMERA_ALARM,
        I_BACKUP_SCHEDULE,
        I_BACKUP_SCHEDULE_CAMERA,
        I_BACKUP_REMOTE,
        I_BACKUP_REMOTE_DEVICE,
        I_LOG,
        I_STORAGE_DISK,
        I_EVENT_SOUND_FILE,      // not use
        I_IPFILTER,
        /// <summary>
        /// These are 100 and 101; after the jump come 103 and 104, which leaves 102 for
        /// U_SCHEDULE_REMOTE_BACKUP.
        /// </summary>
        I_SCHEDULE_REMOTE_BACKUP = 100,      // not use
        I_SCHEDULE_REMOTE_BACKUP_LINE, // not use
        I_USERGROUP = 103,
        I_USERGROUP_CAMERA,     


        /// <summary>
        /// The U_ run counts from 69 to U_WINDOWS_LOGON = 86, ending just below D_UNIT_UID = 87.
        /// </summary>
        U_UNIT = 69,
        U_MASTER_SERVER,
        U_STORAGE_SERVER,
        U_DEVICE,
        U_CAMERA,
        U_ALARM_IN,
        U_ALARM_OUT,
        U_VIDEO,
        U_USER,
        U_SITE,
        U_LAYOUT,
        U_SCHEDULE,
        U_HOLIDAY,
        U_EMAIL,
        U_BACKUP_SCHEDULE,
        U_BACKUP_REMOTE,
        U_STORAGE_DISK,
        U_WINDOWS_LOGON,
        U_SCHEDULE_REMOTE_BACKUP = 102,      // not use
        U_USERGROUP = 105,

        /// <summary>
        /// The D_ run counts from 87 to 96, and the S_ continuation at 97 picks up right after it.
        /// </summary>
        D_UNIT_UID = 87,
        D_UNIT_STATUS,
        D_UNIT_TYPE,
        D_SITE_USERGROUP_USERUID,
        D_SITE_USERGROUP_SITEUID,
        D_ALL,
        D_STORAGE_DISK_SUIDNAME,
        D_LOG_DURATION,
        D_IPFILTER,
        D_LOG_SEARCH,
    }
}
