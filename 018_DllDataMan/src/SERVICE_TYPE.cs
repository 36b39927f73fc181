/*
 * Service kinds, with NONE as zero and the rest numbered one through six.
 */
namespace DllDataMan
{
    public enum SERVICE_TYPE
    {
        NONE = 0,
        CONSOLE,
        SCHEDULE,
        SETUP,
        CONFIG_MAN,
        ONETIME_SCHEDULE_BACKUP,
        CLIENT_SDK
    }
}
