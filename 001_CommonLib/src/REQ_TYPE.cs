namespace CommonLib
{
    /// <summary>
    /// Defines the request types for operations.
    /// </summary>
    public enum REQ_TYPE
    {
        /// <summary>
        /// Request kinds are numbered without gaps from 0x00 to 0x59. They are not bits, so each
        /// request carries exactly one kind.
        /// </summary>
        NONE = 0x00,
        ADD_OBJECT = 0x01,
        DELETE_OBJECT = 0x02,
        UPDATE_OBJECT = 0x03,
        GET_OBJECT = 0x04,
        OBJECT_LIST = 0x05,
        STORAGE_CONNECT = 0x06,
        STORAGE_DISCONNECT = 0x07,
        STORAGE_AUTOSCAN = 0x08,
        STORAGE_HEARTBEAT = 0x09,
        DEVICE_CONNECT = 0x0A,
        DEVICE_DISCONNECT = 0x0B,
        DEVICE_AUTOSCAN = 0x0C,
        DEVICE_IPINSTALL = 0x0D,
        MEDIA_OPEN = 0x0E,
        MEDIA_CLOSE = 0x0F,
        MEDIA_CONTROL = 0x10,
        MEDIA_TALK_CONTROL = 0x11,
        MEDIA_TALK_SEND = 0x12,
        /// <summary>
        /// MANUAL_RECORD comes between the media requests and the search requests.
        /// </summary>
        MANUAL_RECORD = 0x13,
        SEARCH_CALENDAR = 0x14,
        SEARCH_TIMERECORD = 0x15,
        PTZ_CONTROL = 0x16,
        ALARM_OUT_CONTROL = 0x17,
        SW_UPLOAD = 0x18,
        CFG_IMPORT = 0x19,
        CFG_EXPORT = 0x1A,
        QUERY_DB = 0x1B,
        CLIENT_LOGIN = 0x1C,
        CLIENT_LOGOUT = 0x1D,
        LICENSE_ACTIVATION = 0x1E,
        INITIALIZE = 0x1F,
        SET_SERVER_MODE = 0x20,
        SEND_EMAIL = 0x21,
        SERVICE_RESTART = 0x22,
        SYSTEM_RESTART = 0x23,
        SYSTEM_SHUT_DOWN = 0x24,
        SYSTEM_INIT = 0x25,
        LOG_SEARCH = 0x26,
        BACKUP_CALCULATE = 0x27,
        BACKUP_MANUAL = 0x28,
        GET_INTERNET_TIME = 0x29,
        SET_CAMERA_VIDEO_INFO = 0x2A,
        RECORD_DELETE = 0x2B,
        BACKUP_FTP_TEST = 0x2C,
        DDNS_TEST = 0x2D,
        BACKUP_CANCEL = 0x2E,
        AUTO_DISK_DISTRIBUTE = 0x2F,
        SERVICE_START = 0x30,
        SERVICE_STOP = 0x31,
        /// <summary>
        /// DEVICE_DISCONNECT_AFTER_REGISTER is numbered far from DEVICE_DISCONNECT at 0x0B, so the
        /// device requests do not form one numeric block.
        /// </summary>
        DEVICE_DISCONNECT_AFTER_REGISTER = 0x32,
        EMAIL_TEST = 0x33,
        WINDOWS_LOGON = 0x34,
        TEST_DB = 0x35,
        LICENSE_DATE_SET = 0x36,
        LICENSE_DATE_CHECK = 0x37,
        LICENSE_DONGLE = 0x38,
        STORAGE_SERVICE_START = 0x39,
        STORAGE_SERVICE_STOP = 0x3A,
        STORAGE_SERVICE_RESTART = 0x3B,
        LOG_DELETE = 0x3C,
        IV_RULE_INFO = 0x3D,
        DEVICE_RECONNECT = 0x3E,
        PANORAMA_GET = 0x3F,
        PANORAMA_CREATE = 0x40,
        GET_TIMEZONE_INFO = 0x41,
        PTZ_IMAGE_GET = 0x42,
        PTZ_IMAGE_GET_START = 0x43,
        PTZ_IMAGE_GET_STOP = 0x44,
        NTP_SERVER_START = 0x45,
        NTP_SERVER_STOP = 0x46,
        GET_LICENSE_INFO = 0x47,
        GET_MODEL = 0x48,
        GET_VERSION = 0x49,
        FACTORY_RESET = 0x4A,
        SYSTEM_POWER_OFF = 0x4B,
        GET_MONITORING_PORT_INFO = 0x4C,
        SET_MONITORING_PORT_INFO = 0x4D,
        SET_MONITORING_PORT_DDNS = 0x4E,
        GET_SOURCE_PORT_INFO = 0x4F,
        SET_SOURCE_PORT_INFO = 0x50,
        /// <summary>
        /// From 0x51 onward, values keep the same sequence. A new request kind would take 0x5A
        /// unless it is placed elsewhere.
        /// </summary>
        GET_PDRIVE_WRITE = 0x51,
        GET_SETUP_AUTH = 0x52,
        RET_SETUP_AUTH = 0x53,
        GET_ABS_SETUP_AUTH = 0x54,
        EVENT_SCHEDULE_AUTH_AFTER_UPDATE_USERGROUP = 0x55,
        ADD_BOOKMARK = 0x56,
        UPDATE_BOOKMARK = 0x57,
        DELETE_BOOKMARK = 0x58,
        GET_BOOKMARK = 0x59
    }
}
