namespace CommonLib
{
    /// <summary>
    /// Defines the response codes and error codes for operations.
    /// </summary>
    public enum RES_CODE
    {
        /// <summary>
        /// NOERR is zero, so an uninitialised code reads as success.
        /// </summary>
        NOERR = 0x00,
        /// <summary>
        /// ERR_UNKNOWN is 0xFFFF, above every other code, so it does not collide with any group
        /// below.
        /// </summary>
        ERR_UNKNOWN = 0xFFFF,

        /// <summary>
        /// Status values from 0x10 to 0x13 are not in the 0x0100 and higher error groups.
        /// </summary>
        FILE_TRANSFERRING = 0x10,
        WAITING_RESPONSE = 0x11,

        /// <summary>
        /// RES_VIDEO_LOSS and RES_VIDEO_COVERT are status codes alongside the transfer states, not
        /// members of an error group.
        /// </summary>
        RES_VIDEO_LOSS = 0x12,
        RES_VIDEO_COVERT = 0x13,

        /* ErrorCode - Service */
        ERR_NO_OBJECT = 0x0100,
        /// <summary>
        /// The high byte 0x02 marks connection and service errors.
        /// </summary>
        ERR_DISCONNECTED = 0x0200,
        ERR_NOTCONNECT = 0x0201,
        ERR_REMOTE_NOTCONNECT = 0x0202,
        ERR_NETWORK = 0x0203,
        ERR_DO_STOP = 0x0204,
        ERR_DO_START = 0x0205,

        /* ErrorCode - CPacket */
        ERR_SEND_PACKET = 0x0300,
        /// <summary>
        /// The 0x03xx block covers packet errors.
        /// </summary>
        ERR_RECV_PACKET = 0x0301,
        ERR_INVALID_SESSION = 0x0302,
        ERR_INVALID_PACKET_LENGTH = 0x0303,
        ERR_INVALID_HEADER = 0x0304,
        ERR_INVALID_DATA = 0x0305,
        ERR_INVALID_FORMAT = 0x0306,
        ERR_INVALID_PARAMETER = 0x0307,
        ERR_INVALID_RESPONSE = 0x0308,
        ERR_INVALID_REQUEST = 0x0309,
        ERR_INVALID_RANGE = 0x030A,
        ERR_INVALID_CRC_HEADER = 0x030B,
        ERR_INVALID_CRC_DATA = 0x030C,
        ERR_INVALID_OBJECT = 0x030D,

        /* ErrorCode - CQueue */
        ERR_NO_RESPONSE = 0x0400,
        /// <summary>
        /// The 0x04xx block covers queue, address, session and upload errors.
        /// </summary>
        ERR_PEND_REQUEST = 0x0401,
        ERR_PEND_RESPONSE = 0x0402,
        ERR_ADDRESS = 0x0403,
        ERR_MAC_ADDRESS = 0x0404,
        ERR_LOGOUT_BY_ADMIN = 0x0405,
        ERR_AUTHORITY = 0x0406,
        ERR_BANNED = 0x0407,
        ERR_ADDRESS_CONFLICTED = 0x0408,
        ERR_MAC_CONFLICTED = 0x0409,
        ERR_INVALID_MAC = 0x040A,
        ERR_NO_HEARTBEAT = 0x040B,
        ERR_UPLOAD_FILESIZE = 0x040C,
        ERR_UPLOAD_DEVICE_FAIL = 0x040D,
        ERR_UPLOAD_ING = 0x040E,

        /* ErrorCode - SOLRALIX_Session */
        ERR_MEDIA_USER_FULL = 0x0500,
        /// <summary>
        /// The 0x05xx block covers media, file, PTZ, license, backup and IV errors. It is the
        /// largest group and runs up to 0x053B.
        /// </summary>
        ERR_MEDIA_AUTHORITY = 0x0501,
        ERR_MEDIA_LIMIT_FULL = 0x0502,
        ERR_MEDIA_SKIPPED_BY_BANDWIDTH_LIMIT = 0x0503,
        ERR_UNSUPPORTED_MEDIA_TYPE = 0x0504,
        ERR_DEVICE_NOT_SUPPORTED = 0x0505,
        ERR_VERSION_NOT_SUPPORTED = 0x0506,
        ERR_DB_ERROR = 0x0507,
        ERR_SEND_EVENT = 0x0508,
        ERR_FILEOPEN = 0x0509,
        ERR_INVALID_FILE = 0x050A,
        ERR_INVALID_VERSION = 0x050B,
        ERR_UPLOAD = 0x050C,
        ERR_IMPORT = 0x050D,
        ERR_EXPORT = 0x050E,
        ERR_NO_OLDEST_FILE = 0x050F,
        ERR_DISK_FULL = 0x0510,
        ERR_CREATE_DIRECTORY = 0x0511,
        ERR_CREATE_FILE = 0x0512,
        ERR_REQUEST_VLOSS = 0x0513,
        ERR_BEYOND_FILE_START = 0x0514,
        ERR_BEYOND_FILE_END = 0x0515,
        ERR_FILE_ERROR = 0x0516,
        ERR_NO_FILE_END = 0x0517,
        /// <summary>
        /// ERR_TRUE and ERR_FALSE are codes in this block like the others. They are not bool
        /// values.
        /// </summary>
        ERR_TRUE = 0x0518,
        ERR_FALSE = 0x0519,
        ERR_NO_FILE = 0x051A,
        ERR_FILE_NOT_FOUND = 0x051B,
        ERR_PTZ_NOT_SUPPORTED = 0x051C,
        ERR_PTZ_ACCESS_CONFLICTED = 0x051D,
        ERR_PTZ_ACCESS_CONFLICTED2 = 0x051E,
        ERR_SYSTEM = 0x051F,
        ERR_LICENSE_ACTIVATION_SYSTEM = 0x0520,
        ERR_LICENSE_ACTIVATION_EXPIRED = 0x0521,
        ERR_LICENSE_ACTIVATION_INVALID = 0x0522,
        ERR_OBJECT_LIST_FAILED = 0x0523,
        ERR_INSERT_STORAGE_FAILED = 0x0524,
        ERR_INSERT_DEVICE_FAILED = 0x0525,
        ERR_MEDIA_OPEN_FAILED = 0x0526,
        ERR_MEDIA_CLOSE_FAILED = 0x0527,
        ERR_REMOVE_STORAGE_FAILED = 0x0528,
        ERR_REMOVE_DEVICE_FAILED = 0x0529,
        ERR_DISCONNECT_STORAGE_SERVER_FAILED = 0x052A,
        ERR_DISCONNECT_DEVICE_FAILED = 0x052B,
        ERR_CAMERA_ACTIVATE = 0x052C,
        ERR_DDNS_NO_CHANGE = 0x052D,
        ERR_DDNS_NO_AUTHORITY = 0x052E,
        ERR_DDNS_BANNED = 0x052F,
        ERR_BACKUP_FAIL = 0x0530,
        ERR_USER_CANCEL = 0x0531,
        ERR_CANCEL_DENIED = 0x0532,
        ERR_CONNECT_DENIED = 0x0533,
        ERR_BACKUP_NOT_ENOUGH_SPACE = 0x0534,
        ERR_SEARCH_TOKEN_ALREADY_EXIST = 0x0535,
        ERR_SEARCH_TOKEN_FAILED = 0x0536,
        ERR_WINDOWS_LOGON_FAIL = 0x0537,
        ERR_DEVICE_MODEL_MISMATCH = 0x0538,
        ERR_IV_NOT_SUPPORTED_FUNCTION = 0x0539,
        ERR_IV_NOT_ACTIVATED = 0x053A,
        ERR_IV_NOT_SUPPORTED_RESOLUTION = 0x053B,

        /* ErrorCode - Login */
        ERR_LOGIN_ID = 0x1101,
        ERR_LOGIN_PW = 0x1102,
        ERR_LOGIN_FULL = 0x1103,
        ERR_LOGIN_CONFLICT = 0x1104,
        ERR_LOGIN_NEW_SESSION = 0x1105,
        ERR_LOGIN_SERVER_MODE = 0x1106,
        ERR_LOGIN_IPFILTER = 0x1107,
        ERR_LOGIN_PERMISSION_FAIL = 0x1108,
        ERR_LOGIN_COM_VERSION_FAIL = 0x1109,

        /* ErrorCode - Logout */
        ERR_LOGOUT_INVAILID_ID = 0x1111,
        /// <summary>
        /// Logout codes use 0x1111 to 0x1113. The names are used exactly as spelled.
        /// </summary>
        ERR_LOGOUT_INVAILID_PASSWORD = 0x1112,
        ERR_LOGOUT_NOT_EXIST = 0x1113,

        /* ErrorCode - Add Fail */
        ERR_DEVICE_FULL = 0x1114,
        ERR_USER_GROUP_FULL = 0x1115,
        ERR_USER_FULL = 0x1116,
        ERR_CONFLICT_NAME = 0x1117,
        ERR_MINIMUM_REC_TIME = 0x1118,
        ERR_DUPLICATE_OBJECT = 0x1119,
        ERR_REC_START_NO_DISK = 0x111A,
        ERR_EMAIL_SEND_FAIL = 0x111B,
        ERR_SYSTEM_RESTART = 0x111C,
        ERR_MEDIA_SERVICE_UNAVAILABLE = 0x111D,
        ERR_UPLOAD_USER_FULL = 0x111E,
        ERR_MIN_DISK_SPACE_INSUFFICIENT = 0x111F,
        ERR_DISK_NO_MORE_FREE_SPACE = 0x1120,
        ERR_NTP_SERVICE_DISABLED = 0x1121,
        ERR_NTP_TIMEOUT = 0x1122,
        ERR_NTP_HOST_NOT_FOUND = 0x1123,
        /// <summary>
        /// DDNS and disk path codes continue in the same 0x11xx run.
        /// </summary>
        ERR_DALBEREX_DDNS_ID_NOT_FOUND = 0x1124,
        ERR_DRIVE_PATH = 0x1125,
        ERR_CAMERA_AUTHORITY = 0x1126,

        /// <summary>
        /// The path codes keep the 0x11xx numbering. The next free code is 0x1129.
        /// </summary>
        ERR_INVALID_USB_HDD_PATH = 0x1127,
        ERR_INVALID_NETWORK_DRIVE_PATH = 0x1128,
    }
}
