/*
 * Shared socket constants: the receive buffer size, four port numbers for the active-to-standby
 * and standby-to-active directions, a repeat count of 3 and a timeout of 30000.
 */
namespace HARecFileRecoveryService
{
    public class SocketDef
    {
        public static readonly int SOCKETBUFFER_SIZE = 1024 * 100;

        public static readonly int PORT_SOCKET_ACTIVETOSTANDBY = 57001;
        public static readonly int PORT_SOCKET_STANDBYTOACTIVE = 57002;
        public static readonly int PORT_STREM_ACTIVETOSTANDBY = 57003;
        public static readonly int PORT_STREM_STANDBYTOACTIVE = 57004;

        public static readonly int REPEAT_COUNT = 3;
        public static readonly int TIMEOUT = 30000;
    }
}
