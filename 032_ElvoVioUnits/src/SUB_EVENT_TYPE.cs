
/*
 * Sub-kinds numbered implicitly by position, from NONE = 0 to DEVICE_MACADDR = 58. The first 17
 * members match SUB_REQ_TYPE in name and value. BACKUP_MANUAL at 17 shifts everything after it, so
 * from there on the same name no longer means the same number.
 */
namespace ElvoVio.Units
{
    public enum SUB_EVENT_TYPE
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
        /// <summary>
        /// BACKUP_MANUAL has no SUB_REQ_TYPE counterpart. From here on a cast through int lands on
        /// a different member, e.g. STORAGE_REGISTER (18) here becomes STORAGE_DISK_ALLOC in
        /// SUB_REQ_TYPE.
        /// </summary>
        BACKUP_MANUAL,
        STORAGE_REGISTER,           // 18
        STORAGE_DISK_ALLOC,
        STORAGE_RECORD,
        STORAGE_NETWORK,
        STORAGE_NIC_LIST,
        STORAGE_DDNS,
        DEVICE_REGISTER,
        CAMERA,
        CAMERA_AV,
        CAMERA_REC_EVENT,
        CAMERA_RECORD,
        CAMERA_SCHEDULE,
        CAMERA_EVENT,
        CAMERA_DISK,
        EVENT_SOUND,
        EVENT_SOUND_FILE,
        SERVICE_START,
        SERVICE_STOP,
        SYSTEM_SETTING,
        SYSTEM_INITIALIZE,
        SYSTEM_INFORMATION,
        SYSTEM_INFORMATION_START,
        SYSTEM_INFORMATION_END,
        SYSTEM_LOG,
        IMPORT_CFG,                 // 42
        IMPORT_CFG_DEVICE_REGISTER,
        INIT_SYSTEM,
        VIDEO_INFO,
        CAMERA_ACTIVATE,
        DEVICE_CONNECT,
        DEVICE_DISCONNECT,
        BACKUP_COMMON,
        EVENT_ALARM_PRESET,
        CODEC_ADD,
        CODEC_CHANGED,
        CODEC_REMOVED,              // 53
        SCHEDULE_REMOTE_BACKUP,
        CAMERA_SCHEDULE_REMOTE_BACKUP,
        SCHEDULE_REMOTE_BACKUP_COMMON,
        DISK_CHANGED,
        DEVICE_MACADDR,
    }
}
