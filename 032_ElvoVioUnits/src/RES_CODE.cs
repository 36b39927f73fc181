
/*
 * Result codes. NOERR is 0, a few status codes sit at 16 to 19, and errors are grouped in blocks
 * at multiples of 256 (256, 512, 768, 1024, 1280, and 4352 onward). ERR_UNKNOWN at 65535 lies
 * above all of them. In each block only the first member, or a few members, get explicit values
 * and the rest count up by one, so a member's position fixes its number.
 */
namespace ElvoVio.Units
{
    /// <summary>
    /// These are plain codes, not flags. The block base is code / 256 * 256, e.g. ERR_INVALID_DATA
    /// = 773 gives 768.
    /// </summary>
    public enum RES_CODE : int
    {
        NOERR = 0,

        ERR_UNKNOWN = 0xFFFF,                            //     65535

        FILE_TRANSFERRING = 16,
        WAITING_RESPONSE = 17,
        RES_VIDEO_LOSS = 18,
        RES_VIDEO_COVERT = 19,

        ERR_NO_OBJECT = 256,                             //       256
        ERR_DISCONNECTED = 256 * 2,                      //       512
        /// <summary>
        /// Counts on from 512: ERR_NOTCONNECT is 513 and ERR_DO_START is 517.
        /// </summary>
        ERR_NOTCONNECT,
        ERR_REMOTE_NOTCONNECT,
        ERR_NETWORK,
        ERR_DO_STOP,
        ERR_DO_START,

        ERR_SEND_PACKET = 512 + 256,                     //       768
        /// <summary>
        /// Counts on from 768 up to ERR_INVALID_OBJECT = 781; ERR_NO_RESPONSE then jumps explicitly
        /// to 1024.
        /// </summary>
        ERR_RECV_PACKET,
        ERR_INVALID_SESSION,
        ERR_INVALID_PACKET_LENGTH,
        ERR_INVALID_HEADER,
        ERR_INVALID_DATA,
        ERR_INVALID_FORMAT,
        ERR_INVALID_PARAMETER,
        ERR_INVALID_RESPONSE,
        ERR_INVALID_REQUEST,
        ERR_INVALID_RANGE,
        ERR_INVALID_CRC_HEADER,
        ERR_INVALID_CRC_DATA,
        ERR_INVALID_OBJECT,
        ERR_NO_RESPONSE = 256 * 4,                       //      1024

        /// <summary>
        /// Counts on from 1024: ERR_PEND_REQUEST is 1025 and ERR_UPLOAD_ING is 1038.
        /// </summary>
        ERR_PEND_REQUEST, 
        ERR_PEND_RESPONSE,
        ERR_ADDRESS,
        ERR_MAC_ADDRESS,
        ERR_LOGOUT_BY_ADMIN,
        ERR_AUTHORITY,
        ERR_BANNED,
        ERR_ADDRESS_CONFLICTED,
        ERR_MAC_CONFLICTED,
        ERR_INVALID_MAC,
        ERR_NO_HEARTBEAT,
        ERR_UPLOAD_FILESIZE,
        ERR_UPLOAD_DEVICE_FAIL,
        ERR_UPLOAD_ING,

        ERR_MEDIA_USER_FULL = 256 * 5,                           //      1280
        /// <summary>
        /// The 1280 block has no further explicit value, so every member after it counts on:
        /// ERR_CONNECT_DENIED is 1331 and ERR_IV_NOT_SUPPORTED_RESOLUTION is 1339, still below
        /// 1536.
        /// </summary>
        ERR_MEDIA_AUTHORITY,
        ERR_MEDIA_LIMIT_FULL,
        ERR_MEDIA_SKIPPED_BY_BANDWIDTH_LIMIT,
        ERR_UNSUPPORTED_MEDIA_TYPE,
        ERR_DEVICE_NOT_SUPPORTED,
        ERR_VERSION_NOT_SUPPORTED,
        ERR_DB_ERROR,
        ERR_SEND_EVENT,
        ERR_FILEOPEN,
        ERR_INVALID_FILE,
        ERR_INVALID_VERSION,
        ERR_UPLOAD,
        ERR_IMPORT,
        ERR_EXPORT,
        ERR_NO_OLDEST_FILE,
        ERR_DISK_FULL,
        ERR_CREATE_DIRECTORY,   
        ERR_CREATE_FILE,
        ERR_REQUEST_VLOSS,
        ERR_BEYOND_FILE_START,
        ERR_BEYOND_FILE_END,
        ERR_FILE_ERROR,
        ERR_NO_FILE_END,
        /// <summary>
        /// ERR_TRUE is 1304 and ERR_FALSE is 1305; both are nonzero, so neither equals NOERR.
        /// </summary>
        ERR_TRUE,
        ERR_FALSE,
        ERR_NO_FILE,
        ERR_FILE_NOT_FOUND,
        ERR_PTZ_NOT_SUPPORTED,
        ERR_PTZ_ACCESS_CONFLICTED,
        ERR_PTZ_ACCESS_CONFLICTED2,
        ERR_SYSTEM,
        ERR_LICENSE_ACTIVATION_SYSTEM,
        ERR_LICENSE_ACTIVATION_EXPIRED,
        ERR_LICENSE_ACTIVATION_INVALID,
        ERR_OBJECT_LIST_FAILED,
        ERR_INSERT_STORAGE_FAILED,
        ERR_INSERT_DEVICE_FAILED,
        ERR_MEDIA_OPEN_FAILED,
        ERR_MEDIA_CLOSE_FAILED,
        ERR_REMOVE_STORAGE_FAILED,
        ERR_REMOVE_DEVICE_FAILED,
        ERR_DISCONNECT_STORAGE_SERVER_FAILED,
        ERR_DISCONNECT_DEVICE_FAILED,
        ERR_CAMERA_ACTIVATE,
        ERR_DDNS_NO_CHANGE,
        ERR_DDNS_NO_AUTHORITY,
        ERR_DDNS_BANNED,
        ERR_BACKUP_FAIL,
        ERR_USER_CANCEL,
        ERR_CANCEL_DENIED,
        ERR_CONNECT_DENIED,

        /// <summary>
        /// The blank line does not restart numbering; ERR_BACKUP_NOT_ENOUGH_SPACE continues at
        /// 1332.
        /// </summary>
        ERR_BACKUP_NOT_ENOUGH_SPACE,
        ERR_SEARCH_TOKEN_ALREADY_EXIST,
        ERR_SEARCH_TOKEN_FAILED,
        ERR_WINDOWS_LOGON_FAIL,
        ERR_DEVICE_MODEL_MISMATCH,
        ERR_IV_NOT_SUPPORTED_FUNCTION,
        ERR_IV_NOT_ACTIVATED,
        ERR_IV_NOT_SUPPORTED_RESOLUTION,

        ERR_LOGIN_ID = 256 * 17 + 1,                     //      4353
        ERR_LOGIN_PW,                                    //      4354
        ERR_LOGIN_FULL,                                  //      4355
        ERR_LOGIN_CONFLICT,                              //      4356
        ERR_LOGIN_NEW_SESSION,                           //      4357
        ERR_LOGIN_SERVER_MODE,                           //      4358
        /// <summary>
        /// Continues the login run: ERR_LOGIN_IPFILTER is 4359 and ERR_LOGIN_COM_VERSION_FAIL is
        /// 4361, which leaves 4362 to 4368 unused before 4369.
        /// </summary>
        ERR_LOGIN_IPFILTER,
        ERR_LOGIN_PERMISSION_FAIL,
        ERR_LOGIN_COM_VERSION_FAIL,

        /// <summary>
        /// 4352 + 17 = 4369, and the implicit members that follow reach ERR_USER_FULL at 4374.
        /// </summary>
        ERR_LOGOUT_INVAILID_ID = 256 * 17 + 17,
        ERR_LOGOUT_INVAILID_PASSWORD,
        ERR_LOGOUT_NOT_EXIST,

        ERR_DEVICE_FULL,
        ERR_USER_GROUP_FULL,
        ERR_USER_FULL,

        /// <summary>
        /// 4352 + 23 = 4375 is the same number implicit counting would give after ERR_USER_FULL =
        /// 4374, so this initializer changes nothing. The run ends at
        /// ERR_INVALID_NETWORK_DRIVE_PATH = 4392.
        /// </summary>
        ERR_CONFLICT_NAME = 256 * 17 + 23,
        ERR_MINIMUM_REC_TIME,
        ERR_DUPLICATE_OBJECT,
        ERR_REC_START_NO_DISK,
        ERR_EMAIL_SEND_FAIL,
        ERR_SYSTEM_RESTART,
        ERR_MEDIA_SERVICE_UNAVAILABLE,
        ERR_UPLOAD_USER_FULL,
        ERR_MIN_DISK_SPACE_INSUFFICIENT,
        ERR_DISK_NO_MORE_FREE_SPACE,
        ERR_NTP_SERVICE_DISABLED,
        ERR_NTP_TIMEOUT,
        ERR_NTP_HOST_NOT_FOUND,
        ERR_DALBEREX_DDNS_ID_NOT_FOUND,
        ERR_DRIVE_PATH,
        ERR_CAMERA_AUTHORITY,
        ERR_INVALID_USB_HDD_PATH,
        ERR_INVALID_NETWORK_DRIVE_PATH,
    }
}
