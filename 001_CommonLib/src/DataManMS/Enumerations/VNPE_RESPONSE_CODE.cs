/*
 * Result codes, each an int with its own explicit hexadecimal value, grouped by upper byte: 0x0000
 * to 0x0002, then blocks at 0x02xx, 0x03xx, 0x04xx, 0x05xx, 0x10xx, 0x11xx and 0x12xx. Because
 * every member sets its own number, reordering or inserting members leaves existing values
 * unchanged. A new member needs an unused value, since C# accepts two names for one number without
 * complaint. A raw int that matches no member still casts to this type and prints as its number.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_RESPONSE_CODE
    {
        /// <summary>
        /// RES_NOERR is the only member equal to 0, so default(VNPE_RESPONSE_CODE) and an
        /// unassigned field of this type both read as this code.
        /// </summary>
        RES_NOERR = 0x0000,
        RES_WAITING_RESPONSE = 0x0001,
        RES_NO_OBJECT = 0x0002,
        /// <summary>
        /// The 0x02xx block starts here. 0x0203 below is written with four digits but belongs to
        /// the same block as 0x200.
        /// </summary>
        RES_DISCONNECTED = 0x200,
        RES_NOTCONNECT = 0x201,
        RES_NVR_NOTCONNECT = 0x202,
        RES_NETWORK = 0x0203,
        /// <summary>
        /// The 0x03xx codes run without gaps from 0x0300 to 0x0307.
        /// </summary>
        RES_SEND_PACKET = 0x0300,
        RES_RECV_PACKET = 0x0301,
        RES_INVALID_HEADER = 0x0302,
        RES_INVALID_DATA = 0x0303,
        RES_INVALID_PARAMETER = 0x0304,
        RES_INVALID_RESPONSE = 0x0305,
        RES_INVALID_REQUEST = 0x0306,
        RES_INVALID_OBJECT = 0x0307,
        /// <summary>
        /// The 0x04xx codes run without gaps from 0x0400 to 0x040C.
        /// </summary>
        RES_NO_RESPONSE = 0x0400,
        RES_PEND_REQUEST = 0x0401,
        RES_ADDRESS = 0x0402,
        RES_MAC_ADDRESS = 0x0403,
        RES_LOGOUT_BY_ADMIN = 0x0404,
        RES_AUTHORITY = 0x0405,
        RES_ADDRESS_CONFLICTED = 0x0406,
        RES_MAC_CONFLICTED = 0x0407,
        RES_INVALID_MAC = 0x0408,
        RES_NO_HEARTBEAT = 0x0409,
        RES_UPLOAD_FILESIZE = 0x040A,
        RES_UPLOAD_DEVICE_FAIL = 0x040B,
        RES_UPLOAD_ING = 0x040C,
        /// <summary>
        /// The 0x05xx block is the longest unbroken run in this type, from 0x0500 through 0x052C.
        /// </summary>
        RES_MEDIA_USER_FULL = 0x0500,
        RES_MEDIA_AUTHORITY = 0x0501,
        RES_MEDIA_LIMIT_FULL = 0x0502,
        RES_DEVICE_NOT_SUPPORTED = 0x0503,
        RES_DB_ERROR = 0x0504,
        RES_SEND_EVENT = 0x0505,
        RES_FILEOPEN = 0x0506,
        RES_INVALID_FILE = 0x0507,
        RES_INVALID_VERSION = 0x0508,
        RES_UPLOAD = 0x0509,
        RES_IMPORT = 0x050A,
        RES_EXPORT = 0x050B,
        RES_NO_OLDEST_FILE = 0x050C,
        RES_DISK_FULL = 0x050D,
        RES_DISK_SPACE_INSUFFICIENT = 0x050E,
        RES_CREATE_DIRECTORY = 0x050F,
        RES_CREATE_FILE = 0x0510,
        RES_BEYOND_FILE_START  = 0x0511,
        RES_BEYOND_FILE_END = 0x0512,
        RES_FILE_ERROR = 0x0513,
        RES_NO_FILE_END = 0x0514,
        /// <summary>
        /// RES_TRUE and RES_FALSE are ordinary result codes, 0x0515 and 0x0516. Neither is 0, so a
        /// check against RES_NOERR treats both as not equal.
        /// </summary>
        RES_TRUE = 0x0515,
        RES_FALSE = 0x0516,
        RES_NO_FILE = 0x0517,
        RES_FILE_NOT_FOUND = 0x0518,
        RES_PTZ_NOT_SUPPORTED = 0x0519,
        RES_PTZ_ACCESS_CONFLICTED = 0x051A,
        RES_PTZ_ACCESS_CONFLICTED2 = 0x051B,
        RES_SYSTEM = 0x051C,
        RES_LICENSE_ACTIVATION_SYSTEM = 0x051D,
        RES_LICENSE_ACTIVATION_EXPIRED = 0x051E,
        RES_LICENSE_ACTIVATION_INVALID = 0x051F,
        RES_OBJECT_LIST_FAILED = 0x0520,
        RES_INSERT_STORAGE_FAILED = 0x0521,
        RES_INSERT_DEVICE_FAILED = 0x0522,
        RES_MEDIA_OPEN_FAILED = 0x0523,
        RES_MEDIA_CLOSE_FAILED = 0x0524,
        RES_REMOVE_STORAGE_FAILED = 0x0525,
        RES_REMOVE_DEVICE_FAILED = 0x0526,
        RES_DISCONNECT_STORAGE_SERVER_FAILED = 0x0527,
        RES_DISCONNECT_DEVICE_FAILED = 0x0528,
        RES_DEVICE_MODEL_MISMATCH = 0x0529,
        RES_IV_NOT_ACTIVATED = 0x052A,
        RES_IV_NOT_SUPPORTED_FUNCTION = 0x052B,
        RES_IV_NOT_SUPPORTED_RESOLUTION = 0x052C,

        /// <summary>
        /// A second group begins at 0x1001 after a gap: no member takes any value from 0x052D to
        /// 0x1000.
        /// </summary>
        RES_INVALID_PACKET_LENGTH = 0x1001,
        RES_INVALID_CRC_HEADER = 0x1002,
        RES_INVALID_CRC_DATA = 0x1003,
        RES_INVALID_FORMAT = 0x1004,
        RES_INVALID_COMMAND = 0x1005,
        RES_VERSION_NOT_SUPPORTED = 0x1006,
        RES_CONTINUE = 0x1007,
        RES_BAD_REQUEST = 0x1008,
        RES_UNAUTHORIZED = 0x1009,
        RES_NOT_ALLOWED = 0x100A,
        RES_RESPONSE_TIMEOUT = 0x100B,
        RES_INVALID_RANGE = 0x100C,
        RES_INTERNAL_SERVER_ERROR = 0x100D,
        RES_SERVICE_UNAVAILABLE = 0x100E,
        RES_SEARCH_TOKEN_ALREADY_EXIST = 0x100F,
        RES_SEARCH_TOKEN_FAILED = 0x1010,
        /// <summary>
        /// The 0x11xx values are not contiguous. They form three runs: 0x1101 to 0x1106, 0x1111 to
        /// 0x1113 and 0x1151 to 0x1152.
        /// </summary>
        RES_LOGIN_INVAILID_ID = 0x1101,
        RES_LOGIN_INVAILID_PASSWORD = 0x1102,
        RES_LOGIN_FULL = 0x1103,
        RES_LOGIN_CONFLICT = 0x1104,    
        RES_LOGIN_NEW_SESSION = 0x1105,
        RES_LOGIN_IPFILTER = 0x1106,
        RES_LOGOUT_INVAILID_ID = 0x1111,
        RES_LOGOUT_INVAILID_PASSWORD = 0x1112,
        RES_LOGOUT_NOT_EXIST = 0x1113,
        RES_UNSUPPORTED_MEDIA_TYPE = 0x1151,
        RES_NOT_ENOUGH_BANDWIDTH = 0x1152,
        /// <summary>
        /// The 0x12xx block runs without gaps from 0x1201 to 0x1230.
        /// </summary>
        RES_UNKNOWN = 0x1201,
        RES_REQUEST_VLOSS = 0x1202,
        RES_FILE_TRANSFERRING = 0x1203,
        RES_DISK_FORMATTING = 0x1204,
        RES_BANNED = 0x1205,
        RES_DEVICE_FULL = 0x1206,
        RES_CONNECT_DENIED = 0x1207,
        RES_BACKUP_FAIL = 0x1208,
        RES_USER_CANCEL = 0x1209,
        RES_CANCEL_DENIED = 0x120A,
        RES_BACKUP_NOT_ENOUGH_SPACE = 0x120B,
        RES_USER_GROUP_FULL = 0x120C,
        RES_USER_FULL = 0x120D,
        RES_CONFLICT_NAME = 0x120E,
        RES_MINIMUM_REC_TIME = 0x120F,
        RES_DUPLICATE_OBJECT = 0x1210,
        RES_LOGIN_PERMISSION_FAIL = 0x1211,
        RES_LOGIN_COM_VERSION_FAIL = 0x1212,
        RES_REC_START_NO_DISK = 0x1213,
        RES_WINDOWS_LOGON_FAIL = 0x1214,
        RES_EMAIL_SEND_FAIL = 0x1215,
        RES_SYSTEM_RESTART = 0x1216,
        RES_MEDIA_SERVICE_UNAVAILABLE = 0x1217,
        RES_UPLOAD_USER_FULL = 0x1218,
        RES_MIN_DISK_SPACE_INSUFFICIENT = 0x1219,
        RES_DISK_NO_MORE_FREE_SPACE = 0x121A,
        RES_NTP_SERVICE_DISABLED = 0x121B,
        RES_DALBEREX_DDNS_ID_NOT_FOUND = 0x121C,
        RES_INVALID_DRIVE_PATH = 0x121D,
        RES_CAMERA_AUTHORITY = 0x121E,
        RES_INVALID_USB_HDD_PATH = 0x121F,
        RES_INVALID_NETWORK_DRIVE_PATH = 0x1220,
        RES_NOT_SUPPORT_MODEL = 0x1221,
        RES_BACKUP_USER_FULL = 0x1222,
        RES_BANDWIDTH_LIMIT_FULL = 0x1223,
        RES_REC_DISK_INVALID = 0x1224,
        RES_VERSION_INCOMPATIBLE = 0x1225,
        RES_VIDEO_LOSS = 0x1226,
        RES_LOGIN_TIME_MISMATCH = 0x1227,
        RES_NOT_SUPPORT_ONVIF_MODEL = 0x1228,
        RES_RECORD_DISK_TOTAL_SIZE_EXCESS = 0x1229,
        RES_LOGIN_OID_MISMATCH			= 0x122A,
        RES_ERR_LOGIN_NOT_ALLOWED	= 0x122B,
        RES_ERR_DDNS				= 0x122C,
        RES_ERR_LOGIN_NOTSUPPORT_PROTOCOL = 0x122D,
        RES_ERR_DEVICE_SYSTEM		= 0x122E,
        RES_ERR_LOGIN				= 0x122F,
        RES_ERR_RECORD_DISK_TOTAL_CHANNEL_EXCESS = 0x1230,
        /// <summary>
        /// This member skips 0x1231 and 0x1232, so those two numbers have no name in this type.
        /// </summary>
        RES_ERR_ADDRESS_CONFLICTED_IN_NETWORK = 0x1233,
    }
}
