/*
 * Sub-command identifiers numbered by implicit increment from CMD_SUB_NONE at 0, with the trailing
 * comments marking every tenth value. Only CMD_SUB_NONE and CMD_SUB_CAMERA_CHANGE set a number.
 * Inserting, removing or moving a member above CMD_SUB_CAMERA_CHANGE shifts the value of every
 * later member up to it. The same change below it shifts all members after that point. Either way,
 * the integers that existing names stand for change.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_SUB_COMMAND_ID
    {
        CMD_SUB_NONE = 0x00,
        CMD_SUB_SINGLE_OBJ,
        CMD_SUB_SINGLE_OBJ_SUBSET,
        CMD_SUB_SINGLE_OBJ_LIST,
        CMD_SUB_ALL_OBJ_LIST,
        CMD_SUB_SERVER_MODE,
        CMD_SUB_NVR,
        CMD_SUB_DEVICE,
        CMD_SUB_SITE,
        CMD_SUB_LAYOUT,
        CMD_SUB_USERGROUP,
        CMD_SUB_USER,
        CMD_SUB_SCHEDULE,
        CMD_SUB_HOLIDAY,
        CMD_SUB_EMAIL,
        CMD_SUB_BACKUP_SCHEDULE,
        CMD_SUB_NVR_REGISTER,
        CMD_SUB_NVR_DISK_ALLOC,
        CMD_SUB_NVR_RECORD,
        CMD_SUB_NVR_NETWORK,
        CMD_SUB_NVR_DDNS,             // 20
        CMD_SUB_DEVICE_REGISTER,
        CMD_SUB_CAMERA,
        CMD_SUB_CAMERA_AV,
        CMD_SUB_CAMERA_REC_EVENT,
        CMD_SUB_CAMERA_SCHEDULE,
        CMD_SUB_CAMERA_EVENT,
        CMD_SUB_CAMERA_RECORD,
        CMD_SUB_CAMERA_DISK,
        CMD_SUB_CAMERA_ACTIVATE,
        CMD_SUB_ALARM_OUT_ACTIVATE,   // 30
        CMD_SUB_EVENT_SOUND,
        CMD_SUB_EVENT_SOUND_FILE,
        CMD_SUB_SYSTEM_INFORMATION_START,
        CMD_SUB_SYSTEM_INFORMATION,
        CMD_SUB_SYSTEM_INFORMATION_END,
        CMD_SUB_SYSTEM_SETTING,
        CMD_SUB_SYSTEM_RAID,
        CMD_SUB_SYSTEM_UPS,
        CMD_SUB_SYSTEM_LOG,
        CMD_SUB_BACKUP_REMOTE,        // 40
        CMD_SUB_SYSTEM_IPFILTER,
        CMD_SUB_VIDEO_INFO,
        CMD_SUB_BACKUP_COMMON,
        CMD_SUB_EVENT_ALARM_PRESET,
        CMD_SUB_SCHEDULE_REMOTE_BACKUP,
        CMD_SUB_CAMERA_SCHEDULE_REMOTE_BACKUP,
        CMD_SUB_SCHEDULE_REMOTE_BACKUP_COMMON,
        CMD_SUB_DISK_CHANGED,
        CMD_SUB_SYSTEM_NTP,
        CMD_SUB_SYSTEM_NTP_SERVER,    // 50
        CMD_SUB_DEVICE_MACADDR,
        CMD_SUB_CAMERA_REC_EXP_HOUR,
        CMD_SUB_DISK_LIST_CHANGED,
        CMD_SUB_VENDOR,
        CMD_SUB_CAMERA_RECV_BITRATE,
        CMD_SUB_VIDEO_SOURCE,
        CMD_SUB_DISCONNECT_OBJECT,
        CMD_SUB_DELETE_OBJECT,
        CMD_SUB_INVALID_PACKET,
        CMD_SUB_SYSTEM_SETTING_ETC,   // 60
        CMD_SUB_NVR_DISK_RECORD,
        CMD_SUB_CAMERA_REC_SETTING,
        CMD_SUB_VA_CAMERA_LIST,
        CMD_SUB_DVR_SCHEDULE,
        /// <summary>
        /// The explicit 66 leaves 65 without a name, since CMD_SUB_DVR_SCHEDULE just before it
        /// counts to 64.
        /// </summary>
        CMD_SUB_CAMERA_CHANGE = 66,
        CMD_SUB_ARCHIVING_SCHEDULE,
        CMD_SUB_ARCHIVING_TASK,
        CMD_SUB_ARCHIVING_SCENARIO_CAMERA,
        /// <summary>
        /// Counting on from 66 gives 70 here, matching the trailing comment.
        /// CMD_SUB_SSL_CONFIG_CHANGED is then 71 and CMD_SUB_NAS is 72.
        /// </summary>
        CMD_SUB_SSL_CONFIG,           // 70
        CMD_SUB_SSL_CONFIG_CHANGED,

        CMD_SUB_NAS,

        /// <summary>
        /// The NAS_ERROR members continue the same sequence rather than starting a new one.
        /// NAS_ERROR_ACCESS_DENIED is 73, and the last member, NAS_ERROR_DEFAULT, is 87.
        /// </summary>
        NAS_ERROR_ACCESS_DENIED,
        NAS_ERROR_ALREADY_ASSIGNED,
        NAS_ERROR_BAD_DEVICE,
        NAS_ERROR_BAD_NET_NAME,
        NAS_ERROR_BAD_PROVIDER,
        NAS_ERROR_CANCELLED,
        NAS_ERROR_EXTENDED_ERROR,
        NAS_ERROR_INVALID_ADDRESS,
        NAS_ERROR_INVALID_PARAMETER,
        NAS_ERROR_INVALID_PASSWORD,
        NAS_ERROR_MORE_DATA,
        NAS_ERROR_NO_MORE_ITEMS,
        NAS_ERROR_NO_NET_OR_BAD_PATH,
        NAS_ERROR_NO_NETWORK,         // 86
        NAS_ERROR_DEFAULT,
    };

}
