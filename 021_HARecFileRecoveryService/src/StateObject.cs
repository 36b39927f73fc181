/*
 * Per-receive state: the socket, a buffer of twice SOCKETBUFFER_SIZE (204,800 bytes) and a long
 * sumLength.
 */
using System.Net.Sockets;

namespace HARecFileRecoveryService
{
    public class StateObject
    {
        public Socket workSocket;
        public byte[] buffer = new byte[SocketDef.SOCKETBUFFER_SIZE * 2];
        public long sumLength;
    }
}
