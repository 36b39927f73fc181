/*
 * Declares the kinds of message exchanged over Redis, a generic callback that delivers one
 * received message, and the result codes of a publish attempt.
 */
using HAUtility.DataDefinition;
using ServiceStack.Redis;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// NULL is 0, so an unset value means no message type; the other members count up from 1 in
    /// declaration order.
    /// </summary>
    public enum REDIS_MESSAGE_TYPE
    {
        NULL = 0,
        //
        //  Client Status Message
        //
        CLIENT_LOGIN_ACTIVE,
        CLIENT_LOGIN_STANDBY,
        CLIENT_LOGOUT,

        CMD_CLIENT_CHANGE_ACTIVE,
        CMD_CLIENT_CHANGE_STANDBY,

        HEARTBEAT_ACTIVE,
        HEARTBEAT_FAKEACTIVE,
        HEARTBEAT_STANDBY,

        CHECK_CONNECTION,

        HA_RECOVERY_ENABLE,
        HA_RECOVERY_DISABLE,

        HA_RECOVERY_FAILOVER_SUCCESS,
        HA_RECOVERY_FAILBACK_SUCCESS
    }
}

namespace HAUtility.Redis
{
    public delegate void MessageCallback<T>(T message);

    public enum REDIS_PUBLISH_ERROR
    {
        /// <summary>
        /// ERROR_NO is 0, the value a default-initialised result holds.
        /// </summary>
        ERROR_NO = 0,
        ERROR_NOT_START,
        ERROR_PUBLISH_EXCEPTION
    }    
    
}
