/*
 * Defines the modes and states of HA clients and servers, module and service statuses, the message
 * kinds carried over the client and server pipes, and response kinds. Also declares a delegate
 * that receives a pipe message as an untyped object.
 */
namespace HAUtility.DataDefinition
{
    public enum HAClientDisableMode
    {
        DISABLE = 0,
        FAILURE
    }

    public enum HAClientMode
    {
        STANDBY = 0,
        ACTIVE
    }

    /// <summary>
    /// Members after NULL take values 1 to 6 in this order. Reordering them changes any value that
    /// is stored or sent as a number.
    /// </summary>
    public enum HAClientState
    {
        NULL = 0,
        DISABLE,
        WAITING,
        ACTIVE,
        STANDBY,
        FAKEACTIVE,
        FAILURE
    }

    public enum HAServerState
    {
        NULL = 0,
        DISABLE,
        WAITING,
        ENABLE,
        UNAUTHORIZED
    }

    public enum ModuleStatus
    {
        /// <summary>
        /// Counting starts at 1, so a default-initialised ModuleStatus holds 0, which matches no
        /// member.
        /// </summary>
        Stopping = 1,
        Stopped,
        Starting,
        Started,
        Error
    }

    /// <summary>
    /// The message arrives as object, so a handler must cast it to the type it expects.
    /// </summary>
    public delegate void OnReceiveMessage(object message);

    public enum PIPE_CLIENT_MESSAGE_TYPE
    {
        UI_REQUEST_REGISTRATION = 0,
        UI_REQUEST_UNREGISTRATION,
        UI_REQUEST_SERVICE_STATUS,
        UI_REQUEST_HA_DISABLE,
        UI_REQUEST_HA_TARGET_SERVICE_LIST,
        UI_NOTIFY_CONFIG_UPDATED,
        SERVICE_NOTIFY_STATUS_UPDATED,
        SERVICE_NOTIFY_CONFIG_UPDATED,
        SERVICE_NOTIFY_FILEINFO_UPDATED,
        SERVICE_NOTIFY_PROGRESS_UPDATED
    }

    public enum PIPE_SERVER_MESSAGE_TYPE
    {
        /// <summary>
        /// Names shared with PIPE_CLIENT_MESSAGE_TYPE have different numbers here:
        /// UI_REQUEST_SERVICE_STATUS is 3 in this enum but 2 in the client enum.
        /// </summary>
        UI_NOTIFY_CONFIG_UPDATED = 0,
        UI_REQUEST_HA_SERVER_DISABLE,
        UI_REQUEST_HA_SERVER_ENABLE,
        UI_REQUEST_SERVICE_STATUS,
        SERVICE_NOTIFY_CONFIG_UPDATED,
        SERVICE_NOTIFY_STATUS_UPDATED,
        SERVICE_NOTIFY_CLIENT_UPDATED,
        SERVICE_NOTIFY_LICENSE_CHANGED
    }

    public enum RESPONSE_TYPE
    {
        NO = 0,
        WAIT,
        OK,
        APPROVAL,
        ERROR
    }

    public enum ServiceStartType
    {
        /// <summary>
        /// SYSTEM is 1 through DISABLED at 4; no member has the value 0.
        /// </summary>
        SYSTEM = 1,
        AUTO,
        DEMAND,
        DISABLED
    }
}
