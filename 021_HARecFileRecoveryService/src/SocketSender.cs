/*
 * Sends one serialized SocketData message over TCP and then reads the reply asynchronously,
 * passing the state object to an ISocketListener once the peer stops sending. The public Send
 * connects, writes the bytes through the private Send, and then starts a receive whose callback
 * keeps re-arming itself on the same buffer. Failures come back as strings rather than exceptions,
 * and null or empty means success. The socket field is created only once, when the instance is
 * built.
 */
using log4net;
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace HARecFileRecoveryService
{
    public class SocketSender
    {
        readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        ISocketListener iListner;

        public SocketSender(ISocketListener listner)
        {
            this.iListner = listner;
        }

        ~SocketSender()
        {
        }

        /// <summary>
        /// Returns null on success or the exception message on failure; IPAddress.Parse sits
        /// outside the try, so a malformed IP string throws to the caller instead.
        /// </summary>
        string Connect(string IP, int Port)
        {
            //Establish the remote endpoint for the socket.
            IPAddress ipAddress = IPAddress.Parse(IP);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);

            try
            {
                // Connect the socket to the remote endpoint.
                sender.Connect(remoteEP);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Shuts down both directions before Close, then leaves the field null.
        /// </summary>
        void DisConnect()
        {
            sender.Shutdown(SocketShutdown.Both);
            sender.Close();
            sender = null;
        }

        /// <summary>
        /// Returns null on success, otherwise the full exception text from ToString, stack trace
        /// included.
        /// </summary>
        string Send(byte[] bMSG)
        {
            try
            {
                sender.Send(bMSG);
                return null;
            }
            catch (ArgumentNullException argument)
            {
                return argument.ToString();
            }
            catch (SocketException socket)
            {
                return socket.ToString();
            }
            catch (Exception exception)
            {
                return exception.ToString();
            }
        }

        /// <summary>
        /// On success this returns null, the value left in rsp by the private Send, so callers
        /// should test with IsNullOrEmpty; the reply itself reaches the listener later.
        /// </summary>
        public string Send(string IP, int Port, SocketData data)
        {
            string rsp = string.Empty;

            rsp = Connect(IP, Port);
            if (!string.IsNullOrEmpty(rsp))
            {
                return rsp;
            }

            byte[] bMSG = data.Serialize();
            rsp = Send(bMSG);
            if (!string.IsNullOrEmpty(rsp))
            {
                return rsp;
            }
            
            // SEND 시 오래 걸리는 문제 있으므로 일단 비동기화 추가
            try
            {
                StateObject so = new StateObject();
                so.workSocket = sender;
                so.workSocket.ReceiveTimeout = 3000;    // 3초

                // The first read starts at offset 0; ReadCallback continues filling the same
                // buffer.
                sender.BeginReceive(so.buffer, 0, so.buffer.Length, 0, new AsyncCallback(ReadCallback), so);
            }
            catch (Exception ex)
            {
                LOG.Error("[HARecFileRecovery][ActiveSocket][BeginReceive] Fail : " + ex.ToString());
                return ex.ToString();
            }

            return rsp;
        }

        private void ReadCallback(IAsyncResult ar)
        {
            // The state object carries the socket, the buffer and the running byte count from one
            // callback to the next.
            StateObject state = (StateObject)ar.AsyncState;
            Socket handler = state.workSocket;

            int read = 0;
            try
            {
                read = handler.EndReceive(ar);
            }
            catch (Exception ex)
            {
                Thread.Sleep(0);

                // After a failed EndReceive, the socket is no longer usable, so receiving stops.
                LOG.Error("[HARecFileRecovery][ActiveSocket][EndReceive] Fail : " + ex.ToString());
                return;
            }

            Thread.Sleep(0);

            // 데이터가 없다.
            if (0 >= read)
            {
                // 데이터 수신완료
                if (iListner != null)
                {
                    // 재사용을 위한 초기화
                    state.sumLength = 0;

                    // 데이터를 전달한다.
                    iListner.OnReceiveSocketSender(state);
                }
                return;
            }

            // sumLength is both the total received and the write offset for the next read: with a
            // 1024-byte buffer and a first read of 300, the next receive starts at 300 and asks
            // for 724 bytes.
            state.sumLength += read;

            // 버퍼가 꽉차지 않았다. 계속 받는다.
            if (state.buffer.Length >= state.sumLength)
            {
                handler.BeginReceive(state.buffer, (int)state.sumLength, state.buffer.Length - (int)state.sumLength, 0, new AsyncCallback(ReadCallback), state);
                return;
            }
        }
    }
}
