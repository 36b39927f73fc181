using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using log4net;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// The receiving end of SocketSender: accepts a connection on the port, collects the bytes
    /// until they form one SocketData and hands them to the listener. A reply goes back on that
    /// socket through Send, which then ends the sending side; the sender reads the reply up to that end.
    /// </summary>
    public class SocketListener
    {
        readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private TcpListener tcpListener;
        private ISocketListener iListener;

        public void Start(ISocketListener listener, int port)
        {
            this.iListener = listener;
            try
            {
                tcpListener = new TcpListener(IPAddress.Any, port);
                tcpListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                tcpListener.Start();
                tcpListener.BeginAcceptSocket(AcceptCallback, tcpListener);
            }
            catch (Exception ex)
            {
                LOG.Error("[HARecFileRecovery][SocketListener][Start] Fail : " + port + ":" + ex.Message);
            }
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            TcpListener listener = (TcpListener)ar.AsyncState;
            Socket handler;
            try
            {
                handler = listener.EndAcceptSocket(ar);
                listener.BeginAcceptSocket(AcceptCallback, listener);
            }
            catch (Exception)
            {
                return;     // stopped
            }

            StateObject state = new StateObject();
            state.workSocket = handler;
            try
            {
                handler.BeginReceive(state.buffer, 0, state.buffer.Length, 0, ReadCallback, state);
            }
            catch (Exception ex)
            {
                LOG.Error("[HARecFileRecovery][SocketListener][BeginReceive] Fail : " + ex.Message);
            }
        }

        private void ReadCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            int read;
            try
            {
                read = state.workSocket.EndReceive(ar);
            }
            catch (Exception)
            {
                return;
            }
            if (read <= 0)
                return;

            state.sumLength += read;
            // The sender keeps its side open for the reply, so the message ends where it first
            // deserializes whole.
            if (SocketData.Deserialize(state.buffer) != null || state.sumLength >= state.buffer.Length)
            {
                if (iListener != null)
                    iListener.OnReceiveSocketListener(state);
                return;
            }
            try
            {
                state.workSocket.BeginReceive(state.buffer, (int)state.sumLength, state.buffer.Length - (int)state.sumLength, 0, ReadCallback, state);
            }
            catch (Exception ex)
            {
                LOG.Error("[HARecFileRecovery][SocketListener][ReadCallback] Fail : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns null once sent, or the error text.
        /// </summary>
        public string Send(Socket socket, SocketData data)
        {
            if (socket == null)
                return "Socket is Null";
            try
            {
                socket.Send(data.Serialize());
                socket.Shutdown(SocketShutdown.Send);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void Dispose()
        {
            if (tcpListener != null)
            {
                tcpListener.Stop();
                tcpListener = null;
            }
        }
    }
}
