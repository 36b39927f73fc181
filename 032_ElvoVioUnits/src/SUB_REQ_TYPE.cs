
/*
 * Request sub-kinds numbered implicitly from NONE = 0 to DEVICE_MACADDR = 53. Appending a member
 * keeps existing numbers, but inserting one shifts every later value.
 */
namespace ElvoVio.Units
{
    public enum SUB_REQ_TYPE
    {
        NONE = 0,
        SINGLE_OBJ,
        SINGLE_OBJ_SUBSET,
        SINGLE_OBJ_LIST,
        ALL_OBJ_LIST,
        SERVER_MODE,
        STORAGE,
        DEVICE,
        SITE,
        LAYOUT,
        USERGROUP,
        USER,
        SCHEDULE,
        HOLIDAY,
        EMAIL,
        BACKUP_SCHEDULE,
        BACKUP_REMOTE,
        STORAGE_REGISTER,           // 17
        STORAGE_DISK_ALLOC,
        STORAGE_RECORD,
        STORAGE_NETWORK,
        STORAGE_DDNS,
        DEVICE_REGISTER,
        CAMERA,
        CAMERA_AV,                  
        CAMERA_REC_EVENT,
        CAMERA_RECORD,
        CAMERA_SCHEDULE,
        CAMERA_EVENT,
        CAMERA_DISK,
        CAMERA_ACTIVATE,
        /// <summary>
        /// ALARM_OUT_ACTIVATE, LOGIN_SESSION and NTP have no SUB_EVENT_TYPE member, and
        /// SUB_EVENT_TYPE has members missing here, so DEVICE_MACADDR is 53 here but 58 there.
        /// </summary>
        ALARM_OUT_ACTIVATE,
        EVENT_SOUND,
        EVENT_SOUND_FILE,
        SYSTEM_SETTING,
        SYSTEM_INITIALIZE,
        SYSTEM_INFORMATION,
        SYSTEM_INFORMATION_START,
        SYSTEM_INFORMATION_END,
        SYSTEM_LOG,
        IMPORT_CFG,                 // 40
        IMPORT_CFG_DEVICE_REGISTER,
        INIT_SYSTEM,
        LOGIN_SESSION,             
        VIDEO_INFO,
        DEVICE_CONNECT,
        DEVICE_DISCONNECT,
        BACKUP_COMMON,
        EVENT_ALARM_PRESET,
        SCHEDULE_REMOTE_BACKUP,
        CAMERA_SCHEDULE_REMOTE_BACKUP,
        SCHEDULE_REMOTE_BACKUP_COMMON,
        NTP,
        DEVICE_MACADDR,
    }
}
