using ElvoVio.Serializes;
using ElvoVio.Controls;

namespace ElvoVio.Units
{
    /// <summary>
    /// Values are implicit and run from 0 with no gaps, so a new request type goes at the end;
    /// inserting one renumbers everything after it.
    /// </summary>
    public enum REQ_TYPE : int
    {
        NONE,
        ADD_OBJECT,
        DELETE_OBJECT,
        UPDATE_OBJECT,
        GET_OBJECT,
        OBJECT_LIST,
        STORAGE_CONNECT,
        STORAGE_DISCONNECT,
        STORAGE_AUTOSCAN,
        STORAGE_HEARTBEAT,
        DEVICE_CONNECT,
        DEVICE_DISCONNECT,
        DEVICE_AUTOSCAN,
        DEVICE_IPINSTALL,
        MEDIA_OPEN,
        MEDIA_CLOSE,
        MEDIA_CONTROL,
        MEDIA_TALK_CONTROL,
        MEDIA_TALK_SEND,
        MANUAL_RECORD,
        SEARCH_CALENDAR,
        SEARCH_TIMERECORD,
        PTZ_CONTROL,
        ALARM_OUT_CONTROL,
        SW_UPLOAD,
        CFG_IMPORT,
        CFG_EXPORT,
        QUERY_DB,
        CLIENT_LOGIN,
        CLIENT_LOGOUT,
        LICENSE_ACTIVATION,
        INITIALIZE,
        SET_SERVER_MODE,
        SEND_EMAIL,
        SERVICE_RESTART,
        SYSTEM_RESTART,
        SYSTEM_SHUT_DOWN,
        SYSTEM_INIT,
        LOG_SEARCH,
        BACKUP_CALCULATE,
        BACKUP_MANUAL,
        GET_INTERNET_TIME,
        SET_CAMERA_VIDEO_INFO,
        RECORD_DELETE,
        BACKUP_FTP_TEST,
        DDNS_TEST,
        BACKUP_CANCEL,
        AUTO_DISK_DISTRIBUTE,
        SERVICE_START,
        SERVICE_STOP,
        DEVICE_DISCONNECT_AFTER_REGISTER,
        EMAIL_TEST,
        WINDOWS_LOGON,
        TEST_DB,
        LICENSE_DATE_SET,
        LICENSE_DATE_CHECK,
        LICENSE_DONGLE,
        STORAGE_SERVICE_START,
        STORAGE_SERVICE_STOP,
        STORAGE_SERVICE_RESTART,
        LOG_DELETE,
        IV_RULE_INFO,
        DEVICE_RECONNECT,
        PANORAMA_GET,
        PANORAMA_CREATE,
        GET_TIMEZONE_INFO,
        PTZ_IMAGE_GET,
        PTZ_IMAGE_GET_START,
        PTZ_IMAGE_GET_STOP,
        NTP_SERVER_START,
        NTP_SERVER_STOP,
        GET_LICENSE_INFO,
        GET_MODEL,
        GET_VERSION,
        FACTORY_RESET,
        SYSTEM_POWER_OFF,
        GET_MONITORING_PORT_INFO,
        SET_MONITORING_PORT_INFO,
        SET_MONITORING_PORT_DDNS,
        GET_SOURCE_PORT_INFO,
        SET_SOURCE_PORT_INFO,
        GET_PDRIVE_WRITE,
        /// <summary>
        /// These last four are still numbered straight on from GET_PDRIVE_WRITE.
        /// </summary>
        GET_SETUP_AUTH, // not in wxml
        RET_SETUP_AUTH, // not in wxml
        GET_ABS_SETUP_AUTH, // not in wxml
        EVENT_SCHEDULE_AUTH_AFTER_UPDATE_USERGROUP, // not in wxml
    }
}
