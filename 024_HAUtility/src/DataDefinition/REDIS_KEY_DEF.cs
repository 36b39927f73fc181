/*
 * Names nine Redis key identifiers, numbered 0 to 8 in declaration order.
 */
namespace HAUtility.DataDefinition
{
    public enum REDIS_KEY_DEF
    {
        STATE = 0,
        RECOVERY_STATE,
        MODE,
        REPLACE,
        TARGETIP1,
        TARGETIP2,
        FAILURE_TIME,
        RECOVERY_TIME,
        ISHA_ENABLE
    }
}
