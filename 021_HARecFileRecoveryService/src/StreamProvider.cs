/*
 * Serves one TCP client for outgoing data. The constructor binds a listener on every local address
 * at the given port, and Start blocks until a client connects. Write pushes bytes to that client
 * with retries, and Stop flushes and closes both the client and the listener. Failures come back
 * as false from Start or as a message string from Write, not as exceptions.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;

using log4net;

namespace HARecFileRecoveryService
{
    public class StreamProvider
    {
        #region LOG

        readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        TcpListener tcpListener;
        /// <summary>
        /// The initial empty client is replaced by the accepted one in Start.
        /// </summary>
        TcpClient tcpClient = new TcpClient();

        public StreamProvider(int port)
        {
            tcpListener = new TcpListener(IPAddress.Any, port);
        }

        /// <summary>
        /// Returns false if listening or accepting throws, for example when the port is already in
        /// use.
        /// </summary>
        public bool Start()
        {
            try
            {
                tcpListener.Start();
                tcpClient = tcpListener.AcceptTcpClient();
            }
            catch { return false; }

            return true;
        }
        public void Stop()
        {
            Flush();
            if (tcpClient != null)
            {
                tcpClient.Close();
                tcpClient = null;
            }
            tcpListener.Stop();
        }

        public string Write(byte[] data, int length)
        {
            if (tcpClient == null)
                return "TcpClient is Null";
            if (!tcpClient.Connected)
                return "TcpClient is Disconnected";


            NetworkStream ns = null;
            try { ns = tcpClient.GetStream(); }
            catch
            {
                return "NetworkStream is Null";
            }

            string result = string.Empty;
            // The write is tried up to SocketDef.REPEAT_COUNT times and stops at the first
            // success. The result is empty on success and the failure text otherwise. For example,
            // with a count of 3, a throw followed by a success returns an empty string.
            for (int i = 0; i < SocketDef.REPEAT_COUNT; i++)
            {
                try
                {
                    ns.Write(data, 0, length);
                    result = string.Empty;
                }
                catch
                {
                    result = "Fail Write To NetworkStream";
                    continue;
                }
                break;
            }

            return result;
        }

        /// <summary>
        /// Does nothing when there is no client or when its stream cannot be obtained.
        /// </summary>
        void Flush()
        {
            if (tcpClient != null)
            {
                NetworkStream ns = null;
                try { ns = tcpClient.GetStream(); }
                catch { return; }

                if (ns != null)
                    ns.Flush();
            }
        }
    }
}
