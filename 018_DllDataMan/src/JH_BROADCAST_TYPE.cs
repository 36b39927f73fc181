/*
 * Two broadcast kinds, numbered from one: restart is 1 and shutdown 2.
 */
namespace DllDataMan
{
    public enum JH_BROADCAST_TYPE
    {
        JH_MGMT_SERVER_RESTART = 1,
        JH_MGMT_SERVER_SHUTDOWN,
    }
}
