/*
 * Defines the numeric error codes the HA services and UIs report, a callback delegate that hands
 * an ErrorInfo to a listener, and an enum that tags the kind of an error message. Only the first
 * member of each block is given a value, so every other code depends on its position and on each
 * member declared before it.
 */
using System.Xml.Serialization;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// Codes run in two blocks: ERROR_0000 to ERROR_0047 are 1000 to 1047, and ERROR_1000 to
    /// ERROR_1005 are 2000 to 2005. Each member is one more than the one before it. The named
    /// codes the services and UIs report run from 3000.
    /// </summary>
    public enum ERROR_CODE
    {
        ERROR_0000 = 1000,
        ERROR_0001,
        ERROR_0002,
        ERROR_0003,
        ERROR_0004,
        ERROR_0005,
        ERROR_0006,
        ERROR_0007,
        ERROR_0008,
        ERROR_0009,
        ERROR_0010,
        ERROR_0011,
        ERROR_0012,
        ERROR_0013,
        ERROR_0014,
        ERROR_0015,
        ERROR_0016,
        ERROR_0017,
        ERROR_0018,
        ERROR_0019,
        ERROR_0020,
        ERROR_0021,
        ERROR_0022,
        ERROR_0023,
        ERROR_0024,
        ERROR_0025,
        ERROR_0026,
        ERROR_0027,
        ERROR_0028,
        ERROR_0029,
        ERROR_0030,
        ERROR_0031,
        ERROR_0032,
        ERROR_0033,
        ERROR_0034,
        ERROR_0035,
        ERROR_0036,
        ERROR_0037,
        ERROR_0038,
        ERROR_0039,
        ERROR_0040,
        ERROR_0041,
        ERROR_0042,
        ERROR_0043,
        ERROR_0044,
        ERROR_0045,
        ERROR_0046,
        ERROR_0047,

        /// <summary>
        /// The explicit 2000 restarts the count after ERROR_0047 (1047), so no member takes a value
        /// from 1048 to 1999.
        /// </summary>
        ERROR_1000 = 2000,
        ERROR_1001,
        ERROR_1002,
        ERROR_1003,
        ERROR_1004,
        ERROR_1005,

        // HA server service
        CLIENT_ADDR_IS_USED_AS_SERVER = 3000,
        /// <summary>
        /// The values run on from 3000 through all three commented groups without a break, so this
        /// member is 3001 and UNEXPECTLY_TERMINATION is 3011.
        /// </summary>
        CLIENT_ADDR_IS_USED_AS_OTHER,
        CLIENT_HASERVER_ISNOT_STARTED,
        CLIENT_FAILURE_HEARTBEAT_TIMEOUT,
        FILE_MESSAGE_INVALID_REQUEST,
        FILE_MESSAGE_INVALID_RESPONSE,
        FILE_MESSAGE_NG_SERVICE_ENABLE,
        SERVICE_DB_FAILURE,
        SERVICE_REDIS_FAILURE,
        SERVICE_REDIS_MESSAGE_FAIL,
        SERVICE_REDIS_PROCESS_FAILURE,
        UNEXPECTLY_TERMINATION,
        // HA server UI
        DRIVER_NOT_INSTALLED,
        FR_ERROR_CODE_TOPOPEN,
        HASERVER_APPLY_FAIL,
        HASERVER_CANCEL_CHANGEPASSWORD,
        HASERVER_CHANGEPASSWORD_NOT_CHANGED,
        HASERVER_CHANGE_PASSWORD_CURPASSWORD_NOT_COINCIDENCE,
        HASERVER_CHANGE_PASSWORD_INPUT_NEWPASSWORD_NEWPASSWORDCONFIRM_DIFFRENT,
        HASERVER_CHANGE_PASSWORD_INVAULD_PASSWORD,
        HASERVER_CHNAGE_PASSWORD_NEW_OLD_SAME,
        // HA client service and UI
        CLIENT_FILE_NOT_FOUND,
        CLIENT_SERVICE_FAIL_CONFIG_CHANGED_MONITORING_THREAD,
        CLIENT_SERVICE_NIC_CABLE_DISCONNECTED,
        CLIENT_SERVICE_NIC_DOWN_STATUS,
        CLIENT_SERVICE_NIC_UNKNOWN_STATUS,
        CLIENT_SERVICE_RESPONSECODE_DUPLICATE_REGISTERED,
        CLIENT_SERVICE_RESPONSECODE_INVALID_VALUE,
        CONFIRM_FAILED_FILE_NOT_COMPLETE,
        FAILURE_ADD_IP,
        FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS,
        HA_SERVER_CONNECT_FAIL,
        HA_SERVER_DISABLE,
        HA_SERVER_DOWN,
        REDIS_MESSAGE_HANDLER_NOT_STARTED,
        REDIS_MESSAGE_STANDBY_STARTING_TIMEOUT,
        REDIS_MESSAGE_STANDBY_STOPPING_TIMEOUT,
        TARGET_SERVICE_RUN_ERROR,
        TARGET_SERVICE_STOP_ERROR,
        /// <summary>
        /// Inserting or removing a member anywhere above this line shifts this value and every
        /// value after it.
        /// </summary>
        INVALID_SERVER_PORT,
        SERVICE_STATUS_FAILED,
        TARGET_SERVICE_NOT_SELECTED
    }

    /// <summary>
    /// Any method taking a single ErrorInfo and returning nothing can be passed where an
    /// ErrorCallback is expected.
    /// </summary>
    public delegate void ErrorCallback(ErrorInfo errorInfo);

    /// <summary>
    /// NULL is 0, so a field of this type that is never assigned reads as NULL; REDIS_MESSAGE is 1
    /// and STRING is 2.
    /// </summary>
    public enum ErrorMessageType
    {
        NULL = 0,
        REDIS_MESSAGE,
        STRING
    }

}
