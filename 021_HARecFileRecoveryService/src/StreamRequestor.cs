/*
 * Reads bytes from a TCP server. The constructor connects at once to the given IP and port, Read
 * fills a caller's buffer with retries, and Dispose closes the connection. Connection and read
 * failures are logged and, for Read, turned into -1 rather than thrown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

using log4net;

namespace HARecFileRecoveryService
{
    public class StreamRequestor
    {
        readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        TcpClient tcpClient = new TcpClient();

        public StreamRequestor(string ip, int port)
        {
            // A malformed IP or a refused connection is caught and logged, which leaves an
            // unconnected client that later makes Read return -1.
            try { tcpClient.Connect(new IPEndPoint(IPAddress.Parse(ip), port)); }
            catch (Exception ex)
            {
                LOG.Error("[HARecFileRecovery][StreamListener][Connect] Fail : " + ip + ":" + port + ":" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns -1 when the client is missing or not connected, or when all
        /// SocketDef.REPEAT_COUNT attempts throw. Otherwise it returns the byte count from the
        /// first attempt that succeeds, which NetworkStream reports as 0 once the peer has closed
        /// the connection.
        /// </summary>
        public int Read(byte[] data, int length)
        {
            if (tcpClient == null)
            {
                LOG.Error("[HARecFileRecovery][StreamListener][Read] tcpClient is Null");
                return -1;
            }
            if (!tcpClient.Connected)
            {
                LOG.Error("[HARecFileRecovery][StreamListener][Read] tcpClient is not Connected");
                return -1;
            }

            NetworkStream ns = tcpClient.GetStream();

            int readLength = 0;
            for (int i = 0; i < SocketDef.REPEAT_COUNT; i++)
            {
                try { readLength = ns.Read(data, 0, length); }
                catch (Exception ex)
                {
                    {
                        LOG.Error("[HARecFileRecovery][StreamListener][Read] Fail : " + i + ex.ToString());
                    }
                    readLength = -1;
                    continue;
                }
                break;
            }

            return readLength;
        }

        public void Dispose()
        {
            if (tcpClient != null)
                tcpClient.Close();
        }
    }
}
