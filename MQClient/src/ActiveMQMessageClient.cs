using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MQClient
{
    /// <summary>
    /// The client of the SM's ActiveMQ message broker: one connection, and consumers on broker
    /// topics whose text messages go to a StubEventListener. It speaks STOMP 1.2 to the broker
    /// (the broker's connector on the port given to Connect must accept STOMP, e.g. ActiveMQ's
    /// auto:// transport). Connect and AddConsumer return 0 on success.
    /// </summary>
    public class ActiveMQMessageClient
    {
        /// <summary>Error code handed to the exception listener when the connection breaks.</summary>
        public const int COMMUNICATION_ERROR = 9001;
        public const int ERR_CONNECT = 1;
        public const int ERR_NOT_CONNECTED = 2;
        public const int ERR_SEND = 3;

        /// <summary>Topic of the SM's notifications (DB updates, event logs, actions) when AddConsumer names none.</summary>
        public const string DEFAULT_TOPIC = "CMS_TOPIC";

        const int CONNECT_TIMEOUT_MS = 5000;

        private readonly object m_lock = new object();
        private TcpClient m_client;
        private Stream m_stream;
        private Thread m_readThread;
        private volatile bool m_bConnected;
        private volatile bool m_bClosing;
        private StubExceptionListener m_exceptionListener;
        private int m_nNextSubscription;
        private readonly Dictionary<string, StubEventListener> m_subscriptions = new Dictionary<string, StubEventListener>();

        public ActiveMQMessageClient()
        {
        }

        public bool IsConnected
        {
            get { return m_bConnected; }
        }

        /// <summary>
        /// Connects to the broker at strIp:nPort and logs in (STOMP CONNECT). The listener hears of
        /// a connection that breaks later; Disconnect does not call it.
        /// </summary>
        public int Connect(string strIp, int nPort, StubExceptionListener exceptionListener)
        {
            Disconnect();
            m_exceptionListener = exceptionListener;
            TcpClient client = new TcpClient();
            try
            {
                IAsyncResult ar = client.BeginConnect(strIp, nPort, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT_MS) || !client.Connected)
                {
                    client.Close();
                    return ERR_CONNECT;
                }
                client.EndConnect(ar);
                client.NoDelay = true;
                Stream stream = client.GetStream();
                stream.ReadTimeout = CONNECT_TIMEOUT_MS;

                WriteFrame(stream, "CONNECT", new Dictionary<string, string>
                {
                    { "accept-version", "1.0,1.1,1.2" },
                    { "host", strIp },
                    { "heart-beat", "0,0" }
                }, null);

                StompFrame reply = ReadFrame(stream);
                if (reply == null || reply.Command != "CONNECTED")
                {
                    client.Close();
                    return ERR_CONNECT;
                }
                stream.ReadTimeout = Timeout.Infinite;

                lock (m_lock)
                {
                    m_client = client;
                    m_stream = stream;
                    m_bClosing = false;
                    m_bConnected = true;
                }
                m_readThread = new Thread(ReadLoop);
                m_readThread.IsBackground = true;
                m_readThread.Name = "ActiveMQMessageClient";
                m_readThread.Start(stream);
                return 0;
            }
            catch (Exception)
            {
                client.Close();
                return ERR_CONNECT;
            }
        }

        /// <summary>The local address of the connection to the broker (the address the SM sees).</summary>
        public IPAddress GetClientIp()
        {
            TcpClient client = m_client;
            if (client == null || client.Client == null || !client.Connected)
                return IPAddress.None;
            return ((IPEndPoint)client.Client.LocalEndPoint).Address;
        }

        /// <summary>Consumer on the SM's notification topic (DEFAULT_TOPIC).</summary>
        public int AddConsumer(int nType, string strUserID, string strGroupID, string strSelector, StubEventListener listener)
        {
            return AddConsumer(DEFAULT_TOPIC, nType, strUserID, strGroupID, strSelector, listener);
        }

        /// <summary>
        /// Consumer on the topic strTopic: each text message published there goes to listener.
        /// The subscription is named after the user and group; a non-empty strSelector is the
        /// broker-side message selector.
        /// </summary>
        public int AddConsumer(string strTopic, int nType, string strUserID, string strGroupID, string strSelector, StubEventListener listener)
        {
            if (!m_bConnected)
                return ERR_NOT_CONNECTED;

            string id;
            lock (m_lock)
            {
                id = string.Format("{0}-{1}-{2}-{3}", strTopic, strUserID, strGroupID, ++m_nNextSubscription);
                m_subscriptions[id] = listener;
            }
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                { "id", id },
                { "destination", "/topic/" + strTopic },
                { "ack", "auto" }
            };
            if (!string.IsNullOrEmpty(strSelector))
                headers.Add("selector", strSelector);

            // A RECEIPT confirms the broker holds the subscription before the call returns.
            headers.Add("receipt", "sub-" + id);
            if (!Send("SUBSCRIBE", headers, null, "sub-" + id))
            {
                lock (m_lock) { m_subscriptions.Remove(id); }
                return ERR_SEND;
            }
            return 0;
        }

        /// <summary>Ends every consumer; the connection stays open.</summary>
        public void RemoveConsumer()
        {
            List<string> ids;
            lock (m_lock)
            {
                ids = new List<string>(m_subscriptions.Keys);
                m_subscriptions.Clear();
            }
            if (!m_bConnected)
                return;
            foreach (string id in ids)
                Send("UNSUBSCRIBE", new Dictionary<string, string> { { "id", id } }, null, null);
        }

        /// <summary>Logs out and closes the connection; consumers end with it.</summary>
        public void Disconnect()
        {
            TcpClient client;
            Stream stream;
            Thread readThread;
            lock (m_lock)
            {
                client = m_client;
                stream = m_stream;
                readThread = m_readThread;
                m_bClosing = true;
                m_bConnected = false;
                m_client = null;
                m_stream = null;
                m_readThread = null;
                m_subscriptions.Clear();
            }
            if (client == null)
                return;
            try
            {
                WriteFrame(stream, "DISCONNECT", new Dictionary<string, string>(), null);
            }
            catch (Exception)
            {
            }
            client.Close();
            if (readThread != null && readThread != Thread.CurrentThread)
                readThread.Join(2000);
        }

        #region STOMP

        private class StompFrame
        {
            public string Command;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
            public string Body;
        }

        private readonly Dictionary<string, ManualResetEvent> m_receipts = new Dictionary<string, ManualResetEvent>();

        private bool Send(string command, Dictionary<string, string> headers, string body, string receipt)
        {
            ManualResetEvent received = null;
            if (receipt != null)
            {
                received = new ManualResetEvent(false);
                lock (m_receipts) { m_receipts[receipt] = received; }
            }
            try
            {
                Stream stream = m_stream;
                if (stream == null)
                    return false;
                WriteFrame(stream, command, headers, body);
                if (received != null)
                    return received.WaitOne(CONNECT_TIMEOUT_MS);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (receipt != null)
                    lock (m_receipts) { m_receipts.Remove(receipt); }
            }
        }

        private void WriteFrame(Stream stream, string command, Dictionary<string, string> headers, string body)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(command).Append('\n');
            byte[] bodyBytes = body == null ? new byte[0] : Encoding.UTF8.GetBytes(body);
            foreach (KeyValuePair<string, string> h in headers)
                sb.Append(h.Key).Append(':').Append(command == "CONNECT" ? h.Value : Escape(h.Value)).Append('\n');
            if (body != null)
                sb.Append("content-length:").Append(bodyBytes.Length).Append('\n');
            sb.Append('\n');
            byte[] head = Encoding.UTF8.GetBytes(sb.ToString());
            byte[] frame = new byte[head.Length + bodyBytes.Length + 1];
            Buffer.BlockCopy(head, 0, frame, 0, head.Length);
            Buffer.BlockCopy(bodyBytes, 0, frame, head.Length, bodyBytes.Length);
            lock (stream)
            {
                stream.Write(frame, 0, frame.Length);
                stream.Flush();
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace(":", "\\c").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'c' ? ':' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>Reads one frame; null when the stream ends.</summary>
        private static StompFrame ReadFrame(Stream stream)
        {
            string line;
            // Heart-beats and the line feeds after a frame's NUL are empty lines.
            do
            {
                line = ReadLine(stream);
                if (line == null)
                    return null;
            } while (line.Length == 0);

            StompFrame frame = new StompFrame();
            frame.Command = line;
            while ((line = ReadLine(stream)) != null && line.Length > 0)
            {
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    continue;
                string key = Unescape(line.Substring(0, colon));
                // The first of repeated headers counts.
                if (!frame.Headers.ContainsKey(key))
                    frame.Headers[key] = Unescape(line.Substring(colon + 1));
            }
            if (line == null)
                return null;

            MemoryStream body = new MemoryStream();
            string strLength;
            int length;
            if (frame.Headers.TryGetValue("content-length", out strLength) && int.TryParse(strLength, out length))
            {
                byte[] buf = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int n = stream.Read(buf, read, length - read);
                    if (n <= 0)
                        return null;
                    read += n;
                }
                body.Write(buf, 0, length);
                if (stream.ReadByte() < 0)   // the NUL after the body
                    return null;
            }
            else
            {
                int b;
                while ((b = stream.ReadByte()) > 0)
                    body.WriteByte((byte)b);
                if (b < 0)
                    return null;
            }
            frame.Body = Encoding.UTF8.GetString(body.ToArray());
            return frame;
        }

        private static string ReadLine(Stream stream)
        {
            MemoryStream line = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n')
                {
                    byte[] bytes = line.ToArray();
                    int len = bytes.Length;
                    if (len > 0 && bytes[len - 1] == '\r')
                        len--;
                    return Encoding.UTF8.GetString(bytes, 0, len);
                }
                line.WriteByte((byte)b);
            }
            return null;
        }

        private void ReadLoop(object state)
        {
            Stream stream = (Stream)state;
            string reason = "connection closed by the broker";
            try
            {
                StompFrame frame;
                while ((frame = ReadFrame(stream)) != null)
                {
                    if (frame.Command == "MESSAGE")
                    {
                        string id;
                        StubEventListener listener = null;
                        if (frame.Headers.TryGetValue("subscription", out id))
                            lock (m_lock) { m_subscriptions.TryGetValue(id, out listener); }
                        if (listener != null)
                        {
                            try { listener(frame.Body); }
                            catch (Exception) { }
                        }
                    }
                    else if (frame.Command == "RECEIPT")
                    {
                        string receipt;
                        ManualResetEvent received;
                        if (frame.Headers.TryGetValue("receipt-id", out receipt))
                            lock (m_receipts)
                            {
                                if (m_receipts.TryGetValue(receipt, out received))
                                    received.Set();
                            }
                    }
                    else if (frame.Command == "ERROR")
                    {
                        string message;
                        reason = frame.Headers.TryGetValue("message", out message) ? message : frame.Body;
                    }
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
            }

            bool bLost;
            lock (m_lock)
            {
                bLost = !m_bClosing && m_stream == stream;
                if (bLost)
                    m_bConnected = false;
            }
            if (bLost && m_exceptionListener != null)
                m_exceptionListener(COMMUNICATION_ERROR.ToString(), reason);
        }

        #endregion
    }
}
