/*
 * Implements an abstract network session that carries data over a TCP socket, an SslStream, a UDP
 * socket or a UDP multicast group, and leaves packet framing and event handling to subclasses
 * through abstract callbacks. A session starts through Connect, ConnectSSL, OnAccepted or
 * AddMulticastMembership, each of which marks it connected and starts a receive loop:
 * AC_BeginReceive appends bytes, DispatchPacket extracts complete packets, and BeginReceive
 * re-arms the read on the same buffer. Outgoing data goes through the blocking Send or through
 * BeginSend, which queues packets and runs a chain of asynchronous sends. Both send paths take
 * m_SendEvent as a gate before writing and set it again when done. Send and receive failures are
 * routed into the private OnDisConnected, which closes the socket, clears the queues and notifies
 * listeners.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Runtime.InteropServices; //Import Declaration 사용하기 위해 선언
using System.Threading;

using CommonLib;

namespace NetworkLib
{
    /// <summary>
    /// Sessions compare by m_nSessID alone, so sorted collections order them by generated or
    /// assigned ID. Dispose and the finalizer run the same Close and ClearQueue steps, and Dispose
    /// suppresses finalization afterwards.
    /// </summary>
    public abstract class BaseSession : IDisposable, IComparable<BaseSession>
    {
        // const Value define
        const int MAX_BUFFER_LENGTH = 0x40000;  //256k
        /// <summary>
        /// MIN_BUFFER_SIZE is the starting receive buffer for accepted and multicast sessions, and
        /// every multicast read is limited to it. MAX_BUFFER_LENGTH above caps each single send or
        /// receive call, so larger packets move in several chunks.
        /// </summary>
        const int MIN_BUFFER_SIZE = 1600;
        protected MODEL_TYPE m_nClientType = 0;             // Indicates the type of client session.

        /// <summary>
        /// Read only by DispatchPacket: when true, each extracted TCP, SSL or UDP packet is handed
        /// to OnReceived on a thread-pool thread instead of on the receive callback's thread.
        /// Multicast packets ignore this flag.
        /// </summary>
        protected bool m_bThreadPool = true;
        //variables
        public Dele_DeleteSession OnDeleteSession;
        /// <summary>
        /// Static, so every session in the process draws from one counter through GetNextSessionID.
        /// </summary>
        static uint m_nNextSessID;
        protected bool m_bConnected = false;		    //Indicates whether the session is connected.
        /// <summary>
        /// Set the first time the private OnDisConnected reports a disconnect, so the abstract
        /// OnDisConnected runs once per connection; Connect and ConnectSSL reset it to false.
        /// </summary>
        protected bool m_bNotifiedDisConnect = false;   //Indicates whether the session is disconnected.

        protected uint m_nSessID = 0;					//Session key
        protected uint m_nParentSessID=0;              //Session key for parent session
        protected uint m_nSessType = 0;					//Session type
        protected Guid m_Uuid = Guid.Empty;				//Key for tracking
        protected string m_strKey = "";					//Key for tracking
        protected Socket m_Sock = null;                 //Client socket
        protected SslStream m_SslStream = null;         //Client SSLStream
        protected PROTOCOL_TYPE m_nPtclType = PROTOCOL_TYPE.TCP;	//Protocol Type of Connection
        protected string m_strAddress = "";             //Address of the remote end point of this socket
        protected ushort m_nPort;                       //Port of the Tcp connection
        protected ushort m_nSSLPort;                    //Port of the SSL connection
        protected string m_strHostName = "";            //Host Name of the remote end point of this socket
        protected EndPoint m_RemoteEP = null;		    //Address of the remote end point of this socket

        /// <summary>
        /// Filled only through PushRecvQueue, drained through PopRecvQueue and emptied by
        /// ClearQueue; the receive loop itself dispatches packets directly and does not pass
        /// through this queue.
        /// </summary>
        protected Queue<RecvPacket> m_RecvQueue = new Queue<RecvPacket>();  // Recv Queue
        protected Queue<SendPacket> m_SendQueue = new Queue<SendPacket>();  // Send Queue
        /// <summary>
        /// Limit checked by BeginSend before enqueuing; when reached, OnBlockSendBuffer runs and,
        /// if the queue did not shrink meanwhile, the oldest queued packet is dropped. Constructors
        /// that take a protocol type set it to 512 for TCP and 65536 otherwise.
        /// </summary>
        protected int m_nMaxQueueCount = 512;                               // Max count of Send Queue
        /// <summary>
        /// Send gate. It starts signaled; a sender takes the signal with WaitOne and must Set it
        /// again when its write or asynchronous chain ends, otherwise every later Send waits its
        /// timeout and BeginSend only queues.
        /// </summary>
        protected AutoResetEvent m_SendEvent = new AutoResetEvent(true);    // Send event
        /// <summary>
        /// Ring of five one-second buckets of sent byte counts, indexed by the current second
        /// modulo 5, written by SumSentByteCount and averaged by GetSentByteRate.
        /// </summary>
        protected int[] m_arSentByteRate = new int[5];                      // Sent-Byte Rate
        /// <summary>
        /// Index of the bucket for the second in which the last send was counted; GetSentByteRate
        /// leaves it out because that second is still filling.
        /// </summary>
        protected int m_nSentBytePos = 0;
        /// <summary>
        /// Holds the nParam of the last packet handed to an asynchronous TCP or SSL send; UDP sends
        /// leave it unchanged. Exposed as nLastSendCommand.
        /// </summary>
        protected int m_nSendParam = 0;

        /// <summary>
        /// The callbacks are created once in each constructor so every BeginSend, BeginWrite,
        /// BeginReceive and BeginRead call reuses the same delegate instance.
        /// </summary>
        protected AsyncCallback _AC_BeginSend;                          // For Async Operation
        protected AsyncCallback _AC_BeginReceive;                       // For Async Operation
        
        /// <summary>
        /// Win32 tick count in milliseconds since system start; only SumSentByteCount uses it, to
        /// pick the current one-second bucket.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint GetTickCount();

        // Abstarct Methods
        protected abstract bool IsDoneRecvPacket(RecvPacket packet);	//Packet성공여부 검사 
        /// <summary>
        /// Receives 0 on success, -1 for a general failure and the SocketException error code when
        /// the socket connect fails; state is the object passed to Connect or ConnectSSL. On
        /// success it runs before the first receive is started.
        /// </summary>
        public abstract void OnConnected(int nErrCode, object state);
        public abstract void OnDisConnected();
        /// <summary>
        /// Gets one extracted packet. From DispatchPacket it may run on a thread-pool thread, so
        /// consecutive packets can be handled in parallel; the subclass's IsDoneRecvPacket decides
        /// what counts as a complete packet.
        /// </summary>
        public abstract void OnReceived(RecvPacket packet);
        /// <summary>
        /// Called after an asynchronous send finishes a whole packet, before the next queued packet
        /// is started, and also when an SslStream write reports a write already in progress.
        /// </summary>
        public abstract void OnSent(SendPacket packet);
        /// <summary>
        /// Called when the send queue is full or the socket or stream cannot accept data. Callers
        /// check afterwards: Send stops if the session is no longer connected, and BeginSend drops
        /// the oldest queued packet only if the queue count did not change during the call.
        /// </summary>
        public abstract void OnBlockSendBuffer();

        //--------------------------------------------------------------------------------
        public static uint GetNextSessionID()
        {
            // Wraps with ushort.MaxValue as modulus: after 65534 the next ID is 65535 % 65535 = 0,
            // then 1, so IDs stay below 65535 and repeat after 65535 sessions.
            m_nNextSessID = (m_nNextSessID + 1) % ushort.MaxValue;
            return m_nNextSessID;
        }

        //Public Methods
        //--------------------------------------------------------------------------------
        public BaseSession()
        {
            // Default session with no socket yet; Connect, ConnectSSL, SetSessionInfo or
            // AddMulticastMembership supplies one later.
            m_nSessID = GetNextSessionID();
            _AC_BeginSend = new AsyncCallback(AC_BeginSend);
            _AC_BeginReceive = new AsyncCallback(AC_BeginReceive);
        }
        //--------------------------------------------------------------------------------
        public BaseSession(Socket sock)
        {
            m_nSessID = GetNextSessionID();
            // Address and port are copied only when the socket already has a remote end point,
            // such as an accepted socket; otherwise the session keeps no socket at all. The remote
            // end point is cast to IPEndPoint, so other end point types would throw.
            if (sock != null && sock.RemoteEndPoint != null) {
                m_Sock = sock;
                m_RemoteEP = m_Sock.RemoteEndPoint;

                m_strAddress = string.Format("{0}", ((IPEndPoint)sock.RemoteEndPoint).Address.ToString());
                m_nPort = (ushort)((IPEndPoint)sock.RemoteEndPoint).Port;
            }
            _AC_BeginSend = new AsyncCallback(AC_BeginSend);
            _AC_BeginReceive = new AsyncCallback(AC_BeginReceive);
        }
        //--------------------------------------------------------------------------------
        public BaseSession(Socket sock, PROTOCOL_TYPE nPtclType, System.Net.EndPoint RemoteEP)
        {
            m_nSessID = GetNextSessionID();
            m_Sock = sock;
            m_nPtclType = nPtclType;
            if (RemoteEP != null)
            {
                m_RemoteEP = RemoteEP;
                m_strAddress = string.Format("{0}", ((IPEndPoint)RemoteEP).Address.ToString());
                m_nPort = (ushort)((IPEndPoint)RemoteEP).Port;
            }
            // TCP sessions allow 512 queued asynchronous sends; SSL and UDP sessions allow 65536.
            m_nMaxQueueCount = (nPtclType == PROTOCOL_TYPE.TCP) ? 512 : 65536;
            _AC_BeginSend = new AsyncCallback(AC_BeginSend);
            _AC_BeginReceive = new AsyncCallback(AC_BeginReceive); 
        }
        //--------------------------------------------------------------------------------
        public BaseSession(Socket sock, SslStream sslStream, PROTOCOL_TYPE nPtclType)
        {
            m_nSessID = GetNextSessionID();
            if (nPtclType == PROTOCOL_TYPE.TCP_SSL)
            {
                if (sslStream == null) {
                    // With no stream supplied, the SslStream is built over a NetworkStream that
                    // owns the socket, so closing the stream also closes the socket.
                    m_SslStream = new SslStream(new NetworkStream(sock, true), false);
                }
                else {
                    m_SslStream = sslStream;
                }
            }
            //-------------------------
            m_nPtclType = nPtclType;
            // The remote end point is read from the socket and cast to IPEndPoint, so the socket
            // is expected to be connected already.
            if (sock != null)
            {
                m_Sock = sock;
                m_RemoteEP = sock.RemoteEndPoint;

                m_strAddress = string.Format("{0}", ((IPEndPoint)m_RemoteEP).Address.ToString());
                m_nPort = (ushort)((IPEndPoint)m_RemoteEP).Port;
            }
            m_nMaxQueueCount = (nPtclType == PROTOCOL_TYPE.TCP) ? 512 : 65536;
            _AC_BeginSend = new AsyncCallback(AC_BeginSend);
            _AC_BeginReceive = new AsyncCallback(AC_BeginReceive);
        }
        //--------------------------------------------------------------------------------
        /// <value>Indicates the type of client session.</value>
        public MODEL_TYPE nClientType
        {
            get { return m_nClientType; }
            set { m_nClientType = value; }
        }

        //--------------------------------------------------------------------------------
        /// Class destructor
        ~BaseSession()
        {
            // Finalizer path: releases the socket, stream, queues and send gate for sessions that
            // were never disposed.
            Close();
            ClearQueue();
            if (m_SendEvent != null) {
                m_SendEvent.Dispose();
                m_SendEvent = null;
            }
        }
        //--------------------------------------------------------------------------------
        /// Disposes this object explicitly.
        /// empty finilized step
        public virtual void Dispose()
        {
            // Close first stops I/O, then the queues are emptied and the send gate released; the
            // event is nulled so the catch blocks that check m_SendEvent for null skip it
            // afterwards.
            Close();
            ClearQueue();
            if (m_SendEvent != null) {
                m_SendEvent.Dispose();
                m_SendEvent = null;
            }
            GC.SuppressFinalize(this);
        }
        //--------------------------------------------------------------------------------
        /// Method for comparing BaseSession object.
        public int CompareTo(BaseSession session)
        {
            // Ascending order by session ID: a session with a smaller ID sorts first, equal IDs
            // compare as 0.
            if (session.m_nSessID < m_nSessID) {
                return 1;
            }
            else if (session.m_nSessID > m_nSessID) {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        //--------------------------------------------------------------------------------
        protected virtual RecvPacket ExtractRecvPacket(RecvPacket packet)
        {
            // Cuts PacketLength bytes off the receive buffer into a new packet; the subclass's
            // IsDoneRecvPacket is what sets PacketLength before this is called.
            int nPacketLength = packet.PacketLength;
            //----------------------------------
            if ( nPacketLength > 0 )
            {
                RecvPacket extractedPacket = packet.ExtractPacketBuffer(nPacketLength);
                if (extractedPacket == null) {
                    return null;
                }
                extractedPacket.PacketLength = nPacketLength;
                // Clearing PacketLength means a second call returns null until PacketLength is set
                // again; a null from ExtractPacketBuffer leaves it unchanged.
                packet.PacketLength = 0;
                //---------------------
                return extractedPacket;
            }
            return null;
        }
        //--------------------------------------------------------------------------------
        //Sets socket session information.
        //PARAM: sock  : Accepted client socket
        public void SetSessionInfo(Socket Sock, PROTOCOL_TYPE nPtclType, EndPoint RemoteEP)
        {
            // Only replaces the socket, protocol and end point; address and port fields keep their
            // previous values.
            m_Sock = Sock;
            m_nPtclType = nPtclType;
            m_RemoteEP = RemoteEP;
        }

        //--------------------------------------------------------------------------------
        //Sets SSL Stream session information.
        //PARAM: sock  : Accepted client socket
        public void SetSessionInfo(SslStream stream, PROTOCOL_TYPE nPtclType, EndPoint RemoteEP)
        {
            m_SslStream = stream;
            m_nPtclType = nPtclType;
            m_RemoteEP = RemoteEP;
        }
        //--------------------------------------------------------------------------------
        public void SumSentByteCount(int nBitCount)
        {
            // Moves to the bucket for the current second and zeroes each bucket stepped over,
            // including the new one, before adding. Example: last position 1, tick count 13,400 ms
            // gives 13 % 5 = 3, so buckets 2 and 3 are zeroed and the count goes into 3. Within
            // the same second the while loop does nothing and the count accumulates.
            int nPreBytePos = m_nSentBytePos;
            m_nSentBytePos = (int)((GetTickCount() / 1000) % (uint)m_arSentByteRate.Length);
            while (nPreBytePos != m_nSentBytePos)
            {// 중간에 비어있는 대역폭을 초기화 시키기 위함
                nPreBytePos = (nPreBytePos + 1) % m_arSentByteRate.Length;
                m_arSentByteRate[nPreBytePos] = 0;
            }
            m_arSentByteRate[m_nSentBytePos] += nBitCount;
        }
        //--------------------------------------------------------------------------------
        public int GetSentByteRate()
        {
            // Averages the four buckets other than the current one. Example: buckets 100, 200,
            // 300, 400 and a current bucket 999 give (100+200+300+400)/4 = 250 bytes per second.
            // The ring is only advanced by SumSentByteCount, so after a pause in sending the
            // figure still reflects the seconds before the pause.
            long nTotalRate = 0L;
            for (int i = 0; i < m_arSentByteRate.Length; i++)
            {
                if (m_nSentBytePos != i) {  // 초기화 대상이 아닌 대역에서만 구함
                    nTotalRate += m_arSentByteRate[i];
                }
            }
            return (int)(nTotalRate / (m_arSentByteRate.Length - 1));
        }
        
        //--------------------------------------------------------------------------------
        public ushort GetConnectPort()
        {
            // SSL sessions report the SSL port and all other protocols the plain port; the
            // connect, multicast and log code all go through this choice.
            if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
            {
                return m_nSSLPort;
            }
            else
            {
                return m_nPort;
            }
        }
        //--------------------------------------------------------------------------------
        public System.Net.IPEndPoint GetRemoteIPEndPoint()
        {
            // Returns null when no end point is set; a non-IP end point would throw on the cast.
            return (IPEndPoint)m_RemoteEP;
        }
        //--------------------------------------------------------------------------------
        //Method for MODEL_LISTEN model. Notifys the connection notify to the client socket and starts recv
        public void OnAccepted()
        {
            // 초기화
            RecvPacket packet = null;
            // Server-side start for an accepted socket or stream: marks the session connected and
            // clears the sent-byte ring so the rate starts from zero.
            m_bConnected = true;

            for ( int i = 0; i < m_arSentByteRate.Length; i++ )
            {
                m_arSentByteRate[i] = 0;
            }

            OnConnected(0, null);

            // OnConnected has already run, so subclass setup is done before the first receive can
            // dispatch a packet; SSL sessions read from the stream, others from the socket.
            if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
            {
                packet = new RecvPacket(m_SslStream, MIN_BUFFER_SIZE, m_RemoteEP);
            }
            else
            {
                packet = new RecvPacket(m_Sock, MIN_BUFFER_SIZE, m_RemoteEP);
            }
            
            BeginReceive(packet);
        }
        //--------------------------------------------------------------------------------
        //Method for making connection
        //PARAM: strAddress : IP address
        //       nPort      : Port
        //RETURN: int -1: exception
        //            0: success
        public int Connect(string strAddress, int nPort, int nSSLPort, object state)
        {
            // Any current connection is closed first; clearing the notified flag lets the abstract
            // OnDisConnected run again for this new connection. A return of 0 only means the
            // attempt was started; the outcome reaches OnConnected from AC_Connect.
            Close();
            m_bNotifiedDisConnect = false;
            try
            {
                m_nPort = (ushort)nPort;
                m_nSSLPort = (ushort)nSSLPort;
                m_strAddress = string.Format("{0}", strAddress);
                // Multicast only records a wildcard end point on the connect port; its socket is
                // created by AddMulticastMembership, not here.
                if (m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST)
                {
                    m_RemoteEP = new IPEndPoint(IPAddress.Any, GetConnectPort());
                }
                else
                {
                    m_RemoteEP = new IPEndPoint(IPAddress.Parse(strAddress), GetConnectPort());
                    // Every protocol other than multicast, UDP included, gets an IPv4 TCP stream
                    // socket with a 2 MB receive buffer.
                    m_Sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    m_Sock.ReceiveBufferSize = 2 * 1024 * 1024; // 2Mbyte

                    Util.OutputDebugString(string.Format("[LOG] BaseSession::Connect[IP({0}:{1})] : Try to connect..", m_strAddress, GetConnectPort()));
                    // AC_Connect completes the connection on a callback thread and continues with
                    // the SSL handshake or the first receive.
                    m_Sock.BeginConnect(m_RemoteEP, AC_Connect, state);
                }
            }
            catch (Exception e)
            {
                // Reached for example when IPAddress.Parse rejects the address; the failure is
                // reported synchronously through OnConnected(-1, state) as well as by the -1
                // return.
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::Connect[IP({0}:{1}),ErrCode(-1)] : {2}", m_strAddress, GetConnectPort(), e.Message));
                Close();
                OnConnected(-1, state);
                return -1;
            }

            return 0;
        }
        //--------------------------------------------------------------------------------
        //Method for making connection
        //PARAM: strAddress : IP address
        //       nPort      : Port
        //RETURN: int -1: exception
        //            0: success
        public int Connect(string strAddress, int nPort, object state)
        {
            // Keeps the SSL port stored from an earlier call or the nSSLPort property.
            return Connect(strAddress, nPort, m_nSSLPort, state);
        }
        public int Connect(string strAddress, int nPort)
        {
            return Connect(strAddress, nPort, null);
        }
        /// <summary>
        /// Passes a null state object to OnConnected.
        /// </summary>
        public int ConnectSSL(string strAddress, int nSSLPort, string strHostName)
        {
            return ConnectSSL(strAddress, nSSLPort, strHostName, null);
        }
        //--------------------------------------------------------------------------------
        //Method for making connection
        public int ConnectSSL(string strAddress, int nSSLPort, string strHostName, object state)
        {
            // Close runs before the protocol check, so an open connection is closed even when -1
            // is returned.
            Close();
            m_bNotifiedDisConnect = false;
            //----------------------------------------
            if (m_nPtclType != PROTOCOL_TYPE.TCP_SSL) {
                // Returns -1 without calling OnConnected; the session's protocol type has to be
                // set to TCP_SSL before calling this.
                return -1;
            }
            //----------------------------------------
            try
            {
                m_nPtclType = PROTOCOL_TYPE.TCP_SSL;
                m_strAddress = string.Format("{0}", strAddress);
                m_nSSLPort = (ushort)nSSLPort;
                m_strHostName = string.Format("{0}", strHostName);
                m_RemoteEP = new IPEndPoint(IPAddress.Parse(strAddress), nSSLPort);

                m_Sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_Sock.ReceiveBufferSize = 2 * 1024 * 1024; // 2Mbyte
                Util.OutputDebugString(string.Format("[LOG] BaseSession::ConnectSSL[IP({0}:{1})] : Try to connect..", m_strAddress, GetConnectPort()));
                m_Sock.BeginConnect(m_RemoteEP, AC_Connect, state);
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::ConnectSSL[IP({0}:{1}),ErrCode(-1)] : {2}", m_strAddress, GetConnectPort(), e.Message));
                Close();
                OnConnected(-1, state);
                return -1;
            }

            return 0;
        }
        //--------------------------------------------------------------------------------
        //Method for make multicast
        public bool AddMulticastMembership(string strAddress, int nPort)
        {
            // Address and port are stored before the try block, so they stay set even if joining
            // the group fails.
            m_strAddress = string.Format("{0}", strAddress);
            m_nPort = (ushort)nPort;
            //----------------------------------
            try
            {
                EndPoint EP = new IPEndPoint(IPAddress.Any, GetConnectPort());
                // An existing socket means the group was already joined, and the call only logs
                // and returns true.
                if (m_Sock == null)
                {
                    m_Sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                    Util.OutputDebugString(string.Format("[LOG] BaseSession::AddMulticastMembership[IP(Multicast:{0}:{1})] : Try to Set Socket Option..", m_strAddress, GetConnectPort()));
                    m_Sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 0x100000);
                    // ReuseAddress is set before Bind because the option only affects a bind that
                    // follows it; it lets several sockets bind the same multicast port.
                    m_Sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    m_Sock.Bind(EP);
                    m_Sock.SetSocketOption(System.Net.Sockets.SocketOptionLevel.IP, System.Net.Sockets.SocketOptionName.AddMembership, new MulticastOption(IPAddress.Parse(m_strAddress)));

                    // The session is marked connected before the first receive, since BeginReceive
                    // disconnects at once when m_bConnected is false.
                    m_bConnected = true;
                    RecvPacket packet = new RecvPacket(m_Sock, MIN_BUFFER_SIZE, EP);
                    BeginReceive(packet);
                }
                else{
                    // The log text prints only the port; the address argument is not used by the
                    // format string.
                    Util.OutputDebugString(string.Format("[LOG] BaseSession::AddMulticastMembership[IP(Multicast:AnyAddress:{1})] : Socket is already binded..", m_strAddress, GetConnectPort()));
                }
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AddMulticastMembership[ErrCode : {0}]", e.Message));
                Close();
                return false;
            }

            return true;
        }
        //--------------------------------------------------------------------------------
        //Method for make multicast
        public bool DropMulticastMembership()
        {
            //----------------------------------
            try
            {
                // Only acts on a live connected socket; with either condition false it still falls
                // through to Close in finally.
                if ( m_Sock != null && m_bConnected )
                {
                    Util.OutputDebugString(string.Format("[LOG] BaseSession::SetMulticastDropMembership[IP(Multicast:{0}:{1})] : Drop Membership, Socket Option..", m_strAddress, GetConnectPort()));
                    // m_bConnected is cleared before dropping so that Close, which calls this
                    // method for a connected multicast session, does not call it again from the
                    // finally block below.
                    m_bConnected = false;
                    m_Sock.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, new MulticastOption(IPAddress.Parse(m_strAddress)));
                }
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::SetMulticastDisable[ErrCode : {0}]", e.Message));
                return false;
            }
            finally
            {
                // Close runs on success and on failure, so the socket is released even when
                // dropping the membership throws.
                Close();
            }

            return true;
        }
        //--------------------------------------------------------------------------------
        //AsyncCallback function for making connection. When the connection is made, it calls the virtual function OnConnected().
        public void AC_Connect(IAsyncResult ar)
        {
            // Completes the socket connect started by Connect or ConnectSSL; state is the object
            // those methods passed along.
            object state = ar.AsyncState;
            try
            {
                Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_Connect[IP({0}:{1}), ProtocolType({2})]", m_strAddress, GetConnectPort(), m_nPtclType));
                m_Sock.EndConnect(ar);
                Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_Connect[IP({0}:{1}), ProtocolType({2})] : Connected!", m_strAddress, GetConnectPort(), m_nPtclType));

                if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                {
                    Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_Connect[IP({0}:{1}), SSL HostName({2})] : Begin Authenticate SSL as Client", m_strAddress, GetConnectPort(), m_strHostName));
                    // For SSL the session is not yet connected: the NetworkStream owns the socket,
                    // certificates are checked by ValidateServerCertificate, and AC_SslConnect
                    // finishes the handshake.
                    m_SslStream = new SslStream(new NetworkStream(m_Sock, true), false,
                        new RemoteCertificateValidationCallback(ValidateServerCertificate),
                        null);
                    m_SslStream.BeginAuthenticateAsClient(m_strHostName, AC_SslConnect, state);
                }
                else
                {
                    // Waits up to 500 ms for the send gate and then sets it regardless, so a new
                    // connection starts with the gate open even if an earlier send never released
                    // it.
                    m_SendEvent.WaitOne(500, false);
                    m_SendEvent.Set();
                
                    // m_bConnected must be true before BeginReceive, which disconnects when it is
                    // false; OnConnected runs between the two so subclass setup precedes any
                    // received data.
                    m_bConnected = true;
                    OnConnected(0, state);
                    BeginReceive(new RecvPacket(m_Sock, 8162, m_RemoteEP));
                }
            }
            catch (SocketException e)
            {
                // A socket-level connect failure reports its error code to OnConnected; other
                // exceptions report -1.
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_Connect[IP({0}:{1}),ErrCode({2})] : {3}", m_strAddress, GetConnectPort(), e.ErrorCode, e.Message));
                Close();
                OnConnected(e.ErrorCode, state);
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_Connect[IP({0}:{1}),ErrCode(-1)] : {2}", m_strAddress, GetConnectPort(), e.Message));
                Close();
                OnConnected(-1, state);
            }
        }
        //--------------------------------------------------------------------------------
        //AsyncCallback function for making ssl connection. When the connection is made, it calls the virtual function OnConnected().
        public void AC_SslConnect(IAsyncResult ar)
        {
            object state = ar.AsyncState;

            try
            {
                Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_SslConnect[IP({0}:{1})]", m_strAddress, GetConnectPort()));
                // Throws if the handshake or the certificate check fails, which lands in the catch
                // and reports OnConnected(-1).
                m_SslStream.EndAuthenticateAsClient(ar);
                Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_SslConnect[IP({0}:{1})] : Authenticated SSL as Client", m_strAddress, GetConnectPort()));

                // Same gate reset as the plain TCP path, done only after authentication succeeds.
                m_SendEvent.WaitOne(500, false);
                m_SendEvent.Set();

                m_bConnected = true;
                OnConnected(0, state);
                BeginReceive(new RecvPacket(m_SslStream, 8162, m_RemoteEP));
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_SslConnect[IP({0}:{1}), ErrCode(-1)] : Fail SSL Authentication\n {2}", m_strAddress, GetConnectPort(), e.Message));
                Close();
                OnConnected(-1, state);
            }
        }
        //--------------------------------------------------------------------------------
        //This method closes the client socket.
        public void Close()
        {
            try
            {
                // A connected multicast session leaves the group first; DropMulticastMembership
                // clears m_bConnected before calling back into Close, so the two do not loop.
                if (m_bConnected && m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST) {
                    DropMulticastMembership();
                }
                if (m_SslStream != null) { m_SslStream.Close(); }
                if (m_Sock != null) { m_Sock.Close(); }
            }
            catch (Exception) { }
            finally
            {
                // These run even when closing threw, so the session always ends with no socket, no
                // stream and m_bConnected false.
                m_SslStream = null;
                m_Sock = null;
                m_bConnected = false;
            }
        }
        //--------------------------------------------------------------------------------
        //Calls virtual functionOnDisConnected() and closes the socket.
        private void OnDisConnected(int nErrCode)
        {
            // Plain and SSL sessions are torn down fully; multicast sessions only leave the group
            // and close, without calling OnDeleteSession or the abstract OnDisConnected.
            if (m_nPtclType != PROTOCOL_TYPE.UDP_MULTICAST) {
                Close();
                ClearQueue();

                // OnDeleteSession fires on every call, including repeated failures after the first
                // disconnect, while the abstract OnDisConnected below fires once per connection.
                if (this.OnDeleteSession != null) {
                    OnDeleteSession(m_nSessID);
                }
                if (m_bNotifiedDisConnect == false)
                {
                    m_bNotifiedDisConnect = true;
                    Util.OutputDebugString(string.Format("[LOG] BaseSession::OnDisConnectedEx[IP({0}:{1}),ErrCode({2})]", m_strAddress, GetConnectPort(), nErrCode));
                    OnDisConnected();
                }
            }
            else {
                // DropMulticastMembership also closes the socket in its finally block.
                DropMulticastMembership();
            }
        }
        //--------------------------------------------------------------------------------
        private void ClearQueue()
        {
            // Each queue is locked separately, matching the locks used by the push and pop
            // helpers.
            lock (m_SendQueue) { m_SendQueue.Clear(); }
            lock (m_RecvQueue) { m_RecvQueue.Clear(); }
        }
        //--------------------------------------------------------------------------------
        //Calls Send() and calls OnDisConnected when the connection was disconnected.
        public int Send(SendPacket packet)
        {
            // Blocking send: called without a connection it disconnects and returns -1. It returns
            // SentLength on success, on a gate timeout and after a write-in-progress exception.
            if (m_bConnected == false || m_Sock == null)
            {
                OnDisConnected(-1);
                return -1;
            }

            int nStatus = 0;
            bool bResult = true;

            try
            {
                // Waits up to 5 s for the send gate; if it is not obtained the packet is skipped
                // and its current SentLength, often 0, is returned.
                if (m_SendEvent.WaitOne(5000, false))
                {
                    while (packet.IsDone() == false)
                    {
                        // Each pass writes at most MAX_BUFFER_LENGTH bytes. Example: a
                        // 600,000-byte packet goes out as 262,144, 262,144 and 75,712 bytes.
                        int nCanSentLength = (packet.RestLength < MAX_BUFFER_LENGTH) ? packet.RestLength : MAX_BUFFER_LENGTH;
                        if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL) // For SSLStream 
                        {
                            if (m_SslStream.CanWrite)
                            {
                                m_SslStream.Write(packet.Buffer, packet.SentLength, nCanSentLength);
                                m_SslStream.Flush();
                                nStatus = nCanSentLength;
                            }
                            else // Block SendBufferSize
                            {
                                // A stream that cannot write is retried every 10 ms until it can,
                                // unless OnBlockSendBuffer disconnected the session.
                                OnBlockSendBuffer();
                                if (!m_bConnected) {
                                    break;
                                }
                                Thread.Sleep(10);
                                continue;
                            }
                        }
                        else // For TCP, UDP
                        {
                            // Waits at most 10 microseconds for the socket to become writable; if
                            // it is not, the block path below retries after 10 ms.
                            bResult = m_Sock.Poll(10, SelectMode.SelectWrite);
                            if (bResult)
                            {
                                nStatus = m_Sock.Send(packet.Buffer, packet.SentLength, nCanSentLength, SocketFlags.None);
                            }
                            else // Block SendBufferSize
                            {
                                OnBlockSendBuffer();
                                if (!m_bConnected) {
                                    break;
                                }
                                Thread.Sleep(10);
                                continue;
                            }
                        }
                        //-------------------------
                        if (nStatus > 0)
                        {
                            // A partial socket send only advances SentLength; the loop sends the
                            // rest from the new offset.
                            packet.SentLength += nStatus;
                            SumSentByteCount(nStatus);
                        }
                        else
                        {
                            // The gate is released before OnDisConnected so that a later sender is
                            // not left waiting on it.
                            m_SendEvent.Set();
                            OnDisConnected(-1);
                            return -1;
                        }
                    }
                    // Also reached after the loop breaks because the session disconnected during
                    // OnBlockSendBuffer.
                    m_SendEvent.Set();
                }
            }
            catch (NotSupportedException e)
            {// SslStream 사용시, "There is already a write operation in progress."발생시 이것으로 캐치가 안되서 아래 코드로 명시해 줌.
                // Treated as a conflicting write rather than a lost connection: the gate is
                // released and the bytes sent so far are returned without disconnecting.
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::Send[IP({0}:{1}),ExpType({2})] : There is already a write operation in progress.", m_strAddress, GetConnectPort(), e.GetType()));
                try
                {
                    if (m_bConnected && m_SendEvent != null) { m_SendEvent.Set(); }
                }
                catch (Exception) { }
                Thread.Sleep(5);

                return packet.SentLength;
            }
            catch (Exception e)
            {
                // Any other exception releases the gate when still connected, disconnects the
                // session and returns -1.
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::Send[IP({0}:{1}),ExpType({2})] : Call OnDisConnected(-1)", m_strAddress, GetConnectPort(), e.GetType()));
                try
                {
                    if (m_bConnected && m_SendEvent != null) { m_SendEvent.Set(); }
                }
                catch (Exception) { }
                OnDisConnected(-1);
                return -1;
            }

            return packet.SentLength;
        }
        //--------------------------------------------------------------------------------
        public bool BeginSend(SendPacket packet)
        {
            return BeginSend(packet, true);
        }
        //--------------------------------------------------------------------------------
        public bool BeginSend(SendPacket packet, bool bRetry)
        {
            // Queues the packet and, if this call obtains the send gate without waiting, starts
            // the asynchronous send chain itself; otherwise another chain owns the gate and
            // ResumeSendQueue only tries to start one.
            int nResult = 0;
            if (m_bConnected == false || m_Sock == null)
            {
                OnDisConnected(-1);
                return false;
            }

            try
            {
                // A true result means no chain is running and this call now owns the gate; the
                // gate is handed on to the chain and released in AC_BeginSend or below on failure.
                if (m_SendEvent.WaitOne(0, false))
                {
                    int nCount = m_SendQueue.Count;
                    // On a full queue the subclass gets a chance to drain it; if the count is
                    // unchanged the oldest packet is discarded so the new one always fits.
                    if (nCount >= m_nMaxQueueCount)
                    {
                        OnBlockSendBuffer();
                        if (nCount == m_SendQueue.Count) {
                            PopSendQueue();
                        }
                    }
                    PushSendQueue(packet);
                    // Retries with 1 ms sleeps while the private overload reports
                    // SocketError.TimedOut, unless bRetry is false. With a timeout of 0 that
                    // overload skips its poll, so it returns 0, NotConnected or NoData.
                    while ((nResult = BeginSend(0)) == 10060)
                    {// 10060, 송신 작업 시간 초과
                        if (bRetry == false) {
                            break;
                        }
                        Thread.Sleep(1);
                    }

                    // A non-zero result means no send was started, so the gate is released and
                    // false is returned; NoData can occur when another thread took the queued
                    // packet first.
                    if (nResult != 0)
                    {// Fail
                        m_SendEvent.Set();
                        return false;
                    }
                }
                else 
                {// WaitOne(0)에서 시그널을 받으면 Send작업이 이미 진행 중임..
                    // Same queue-limit handling as above, for the case where a chain already holds
                    // the gate.
                    int nCount = m_SendQueue.Count;
                    if (nCount >= m_nMaxQueueCount)
                    {
                        OnBlockSendBuffer();
                        if (nCount == m_SendQueue.Count) {
                            PopSendQueue();
                        }
                    }
                    PushSendQueue(packet);
                    ResumeSendQueue();
                }
            }
            catch (SocketException e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::BeginSend[SID({0}),IP({1}:{2}),ErrCode({3})] : {4}", m_nSessID, m_strAddress, GetConnectPort(), e.ErrorCode, e.Message));
                OnDisConnected(e.ErrorCode);
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::BeginSend[SID({0}),IP({1}:{2}),ErrCode(-1)] : {3}", m_nSessID, m_strAddress, GetConnectPort(), e.Message));
                OnDisConnected(-1);
            }

            // Exceptions are routed to OnDisConnected and the method still returns true, so
            // callers learn of those failures through the disconnect callbacks rather than the
            // return value.
            return true;
        }
        //--------------------------------------------------------------------------------
        //After sending, it checks whether the client is disconnected. Sends the packet using BeginSend() method.
        private int BeginSend(int nTimeOut)
        {
            IAsyncResult ar = null;		//for Async TCP
            SocketError ErrCode = SocketError.Success;
            bool bPollResult=true;

            // Starts one asynchronous send for the next queued packet and returns 0 when started;
            // nTimeOut in microseconds enables a writability poll first.
            if (m_bConnected == false || m_Sock == null)
            {
                OnDisConnected(-1);
                return (int)SocketError.NotConnected;
            }

            try
            {
                // Only a positive timeout polls; a timeout of 0 goes straight to the queue.
                if (nTimeOut > 0 )
                {
                    bPollResult = m_Sock.Poll(nTimeOut, SelectMode.SelectWrite);
                    if (bPollResult==false)
                    {
                        OnBlockSendBuffer();
                        return (int)SocketError.TimedOut;
                    }
                }

                // The packet is removed from the queue before sending starts; the callback keeps
                // it as AsyncState and continues it chunk by chunk.
                SendPacket packet = PopSendQueue();
                if (packet == null || packet.RestLength == 0)
                {
                    return (int)SocketError.NoData;
                }
            
                if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                {
                    int nCanSentLength;
                    // TCP and SSL send at most MAX_BUFFER_LENGTH per call; UDP below sends the
                    // whole remainder as one datagram.
                    nCanSentLength = packet.RestLength < MAX_BUFFER_LENGTH ? packet.RestLength : MAX_BUFFER_LENGTH;
                    if ( m_nPtclType == PROTOCOL_TYPE.TCP )
                    {
                        ar = m_Sock.BeginSend(packet.Buffer, packet.SentLength, nCanSentLength, SocketFlags.None, out ErrCode, _AC_BeginSend, packet);
                        // Recorded after BeginSend returns; a throw below still leaves it set.
                        m_nSendParam = packet.nParam;
                        if (ar == null || ErrCode != SocketError.Success)
                        {
                            Util.OutputDebugString(string.Format("[LOG] BaseSession::BeginSend[SID({0}),IP({1}:{2})] : BeginSend's Return is null", m_nSessID, m_strAddress, GetConnectPort()));
                            throw new Exception();
                        }
                    }
                    // SSL Stream은 ErrCode가 없음
                    else if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                    {
                        // SslStream.EndWrite returns no byte count, so the attempted length is
                        // stored on the packet for AC_BeginSend to add to SentLength.
                        packet.nTryToSendLength = nCanSentLength;
                        ar = m_SslStream.BeginWrite(packet.Buffer, packet.SentLength, nCanSentLength, _AC_BeginSend, packet);
                        m_nSendParam = packet.nParam;
                        if (ar == null || ErrCode != SocketError.Success)
                        {
                            Util.OutputDebugString(string.Format("[LOG] BaseSession::BeginSend[SID({0}),IP({1}:{2})] : BeginWrite's Return is null", m_nSessID, m_strAddress, GetConnectPort()));
                            throw new Exception();
                        }
                    }
                }
                else if (m_nPtclType == PROTOCOL_TYPE.UDP || m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST)
                {
                    // The datagram goes to the packet's own RemoteEndPoint, not the session's
                    // m_RemoteEP.
                    m_Sock.BeginSendTo(packet.Buffer, packet.SentLength, packet.RestLength, SocketFlags.None, packet.RemoteEndPoint, _AC_BeginSend, packet);
                }
            }
            catch (SocketException e)
            {
                Util.OutputDebugString(string.Format("[LOG] BaseSession::BeginSend[SID({0}),IP({1}:{2}),SocketException({3})] : {4}", m_nSessID, m_strAddress, GetConnectPort(), e.ErrorCode, e.Message));
                OnDisConnected(e.ErrorCode);
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::BeginSend[SID({0}),IP({1}:{2}), {3}] : {4}", m_nSessID, m_strAddress, GetConnectPort(), e.GetType(), e.Message));
                OnDisConnected(-1);
            }
            
            // Also returned after an exception was handled, since OnDisConnected has already run
            // in that case.
            return 0;
        }
        //--------------------------------------------------------------------------------
        //AsyncCallback function for Sending. Actual send procedure. After sending, it calls OnSent.
        // This part is triggered by the completion of the main implementation of the BaseSession::OnSent in which the first call BeginSend inside BeginSend (0).
        private void AC_BeginSend(IAsyncResult ar)		//for Async TCP/UDP
        {
            SendPacket	packet=null;
            int nSended=0;
            int nStatus = 0;
            // A completion after the session closed only reopens the gate, so no new send is
            // started on a closed socket.
            if (m_bConnected == false || m_Sock == null)
            {
                try
                {
                    if (m_SendEvent != null) { m_SendEvent.Set(); }
                }
                catch (Exception) { }
                return;
            }

            try
            {
                // AsyncState is the SendPacket given to BeginSend or BeginWrite.
                packet = (SendPacket)ar.AsyncState;
                if (packet == null) {
                    m_SendEvent.Set();
                    OnDisConnected(-1);
                    return;
                }

                if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                {
                    // SSL Stream은 ErrCode가 없음
                    if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                    {
                        ((SslStream)packet.Client).EndWrite(ar);
                        // Uses the length stored before BeginWrite, since an SSL write completes
                        // in full or throws.
                        nSended = packet.nTryToSendLength;
                    }
                    else
                    {
                        nSended = ((Socket)packet.Client).EndSend(ar);
                    }
                    //-------------------------
                    if ( nSended > 0 )
                    {
                        // Bytes confirmed sent are counted into the current second's rate bucket.
                        packet.SentLength += nSended;
                        SumSentByteCount(nSended);
                    }
                    else
                    {
                        m_SendEvent.Set();
                        OnDisConnected(-1);
                        return;
                    }
                    // packet Send Complete
                    if (packet.IsDone())
                    {
                        // The gate stays held across the whole chain; finishing one packet starts
                        // the next queued one from this callback.
                        OnSent(packet);
                        // With a timeout of 0 the poll is skipped, so the loop ends on the first
                        // result; 0 means the next packet is in flight.
                        while ((nStatus = BeginSend(0)) == (int)SocketError.TimedOut)
                        {
                            Thread.Sleep(5);
                        }
                        if (nStatus != 0)
                        {
                            // No send was started, typically NoData on an empty queue, so the
                            // chain ends: the gate is opened and ResumeSendQueue picks up any
                            // packet queued after the pop.
                            m_SendEvent.Set();
                            ResumeSendQueue();
                        }
                    }
                    // packet Send is not done
                    else
                    {// 10004, 작업이 취소 됨(소켓이 네트워크 작업을 선점하는 과정에서 스레드에서 이전에 차단한 블로킹 호출을 취소?한 경우에 발생)
                        IAsyncResult arS = null;		//for Async TCP
                        SocketError ErrCode = SocketError.Success;
                        int nTryToSendLength;

                        // The unfinished remainder is sent in another chunk of at most
                        // MAX_BUFFER_LENGTH, which completes back into this same callback.
                        nTryToSendLength = packet.RestLength < MAX_BUFFER_LENGTH ? packet.RestLength : MAX_BUFFER_LENGTH;

                        // TCP network streaming
                        if (m_nPtclType == PROTOCOL_TYPE.TCP)
                        {
                            arS = m_Sock.BeginSend(packet.Buffer, packet.SentLength, nTryToSendLength, SocketFlags.None, out ErrCode, _AC_BeginSend, packet);
                            if (arS == null || ErrCode != SocketError.Success)
                            {
                                Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_BeginSend[SID({0}),IP({1}:{2}),ErrCode({3})] : BeginSend's Return is null", m_nSessID, m_strAddress, GetConnectPort(), ErrCode));
                                throw new Exception();
                            }
                        }
                        // TCP ssl streaming
                        else if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                        {
                            packet.nTryToSendLength = nTryToSendLength;
                            arS = m_SslStream.BeginWrite(packet.Buffer, packet.SentLength, nTryToSendLength, _AC_BeginSend, packet);
                            if (arS == null)
                            {
                                Util.OutputDebugString(string.Format("[LOG] BaseSession::AC_BeginSend[SID({0}),IP({1}:{2})] : BeginWrite's Return is null", m_nSessID, m_strAddress, GetConnectPort()));
                                throw new Exception();
                            }
                        }
                    }
                }
                else if (m_nPtclType == PROTOCOL_TYPE.UDP || m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST)
                {
                    nSended = ((Socket)packet.Client).EndSendTo(ar);
                    // A datagram counts as sent only when EndSendTo reports the packet's full
                    // Length; any other count disconnects.
                    if (nSended != packet.Length)
                    {
                        m_SendEvent.Set();
                        OnDisConnected(-1);
                        return;
                    }
                    packet.SentLength += nSended;	//Left Length
                    SumSentByteCount(nSended);
                    OnSent(packet);

                    // Same hand-off to the next queued packet as the TCP path.
                    while ((nStatus = BeginSend(0)) == (int)SocketError.TimedOut)
                    {
                        Thread.Sleep(5);
                    }
                    if (nStatus != 0)
                    {
                        m_SendEvent.Set();
                        ResumeSendQueue();
                    }
                }
            }
            catch(SocketException e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_BeginSend[SID({0}),IP({1}:{2}),ErrCode({3}] : {4}", m_nSessID, m_strAddress, GetConnectPort(), e.ErrorCode, e.Message));
                try
                {
                    if (m_bConnected && m_SendEvent != null) { m_SendEvent.Set(); }
                }
                catch (Exception) { }
                OnDisConnected(e.ErrorCode);	// SocketException.ErrorCode
            }
            catch(NotSupportedException e)
            {// SslStream 사용시, "There is already a write operation in progress."발생시 이것으로 캐치가 안되서 아래 코드로 명시해 줌.
                // The gate is reopened and the packet is reported to OnSent with whatever
                // SentLength it reached, instead of disconnecting.
                Util.OutputDebugString(string.Format("[LOG] BaseSession::Send[SID({0}),IP({1}:{2}),ErrCode(-1)] : There is already a write operation in progress.\n{3}", m_nSessID, m_strAddress, GetConnectPort(), e.Message));
                Thread.Sleep(5);
                try
                {
                    if (m_bConnected && m_SendEvent != null) { m_SendEvent.Set(); }
                }
                catch (Exception) { }

                OnSent(packet);
            }
            catch(Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_BeginSend[SID({0}),IP({1}:{2}),ErrCode(-1)] : {3}", m_nSessID, m_strAddress, GetConnectPort(), e.Message));
                try
                {
                    if (m_bConnected && m_SendEvent != null) { m_SendEvent.Set(); }
                }
                catch (Exception) { }
                OnDisConnected(-1);
            }
        }
        //--------------------------------------------------------------------------------
        //Async function for recving. Actual receive function
        public void BeginReceive(RecvPacket packet)
        {
            // Starts one asynchronous read into packet at offset RecvLength; AC_BeginReceive calls
            // this again after each completed read, forming the receive loop.
            if (m_bConnected == false || m_Sock == null)
            {
                OnDisConnected(-1);
                return;
            }

            try
            {
                IAsyncResult ar = null;		//for Async TCP/UDP
                SocketError ErrCode = SocketError.Success;

                if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                {
                    int nCanRecvLength = packet.RestLength;

                    // A buffer with no room left gets its Length raised by 2048 and RestLength
                    // read again, so the next read has space.
                    if (nCanRecvLength == 0)
                    {
                        packet.Length += 2048;
                        nCanRecvLength = packet.RestLength;
                    }

                    if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                    {
                        // Reads at most MAX_BUFFER_LENGTH bytes even when the buffer has more
                        // room.
                        ar = m_SslStream.BeginRead(packet.Buffer, packet.RecvLength, (nCanRecvLength < MAX_BUFFER_LENGTH ? nCanRecvLength : MAX_BUFFER_LENGTH), _AC_BeginReceive, packet);
                        if (ar == null)
                        {
                            Util.OutputDebugString(string.Format("[LOG] BaseSession::BeginReceive[SID({0}),IP({1}:{2})] : BeginRead's Return is null", m_nSessID, m_strAddress, GetConnectPort()));
                            throw new Exception();
                        }
                    }
                    else
                    {
                        ar = m_Sock.BeginReceive(packet.Buffer, packet.RecvLength, (nCanRecvLength < MAX_BUFFER_LENGTH ? nCanRecvLength : MAX_BUFFER_LENGTH), SocketFlags.None, out ErrCode, _AC_BeginReceive, packet);
                        if (ar == null || ErrCode != SocketError.Success)
                        {
                            Util.OutputDebugString(string.Format("[LOG] BaseSession::BeginReceive[SID({0}),IP({1}:{2}),ErrCode({3})] : BeginReceive's Return is null", m_nSessID, m_strAddress, GetConnectPort(), ErrCode));
                            throw new Exception();
                        }
                    }
                }
                else if (m_nPtclType == PROTOCOL_TYPE.UDP)
                {
                    // UDP reads into the remaining space and records the sender in
                    // packet.m_RemoteEP for the check in AC_BeginReceive.
                    ar = m_Sock.BeginReceiveFrom(packet.Buffer, packet.RecvLength, packet.RestLength, SocketFlags.None, ref packet.m_RemoteEP, _AC_BeginReceive, packet);
                }
                else if (m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST )
                {
                    // Multicast always reads a whole datagram into the start of the buffer, up to
                    // MIN_BUFFER_SIZE bytes.
                    ar = m_Sock.BeginReceiveFrom(packet.Buffer, 0, MIN_BUFFER_SIZE, SocketFlags.None, ref packet.m_RemoteEP, _AC_BeginReceive, packet);
                }
            }
            catch (SocketException e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::BeginReceive[SID({0}),IP({1}:{2}),ErrCode({3})] : {4}", m_nSessID, m_strAddress, GetConnectPort(), e.ErrorCode, e.Message));
                OnDisConnected(e.ErrorCode);
            }
            catch (Exception e)
            {
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::BeginReceive[SID({0}),IP({1}:{2}),{3}] : {4}", m_nSessID, m_strAddress, GetConnectPort(), e.GetType(), e.Message));
                OnDisConnected(-1);
            }
        }
        //--------------------------------------------------------------------------------
        //AsyncCallback function for receving.
        private void AC_BeginReceive(IAsyncResult ar)
        {
            int nReceivedLength = 0;
            RecvPacket packet; 
            // A completion after close ends the loop here and still runs the disconnect path.
            if ( m_bConnected == false || m_Sock == null)
            {
                OnDisConnected(-1);
                return;
            }

            try
            {
                packet = (RecvPacket)ar.AsyncState;
                // A packet without a client ends the loop: TCP and SSL treat it as an error and
                // disconnect, UDP returns quietly.
                if (packet == null || packet.ClientSock == null)
                { 
                    if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                    {
                        Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_BeginReceive[SID({0}),IP({1}:{2}),PtclType({3})] : IAsyncResult.AsyncState is invalid", m_nSessID, m_strAddress, GetConnectPort(), m_nPtclType));
                        throw new Exception();
                    }
                    return;
                }

                if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                {
                    if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL) {
                        nReceivedLength = ((SslStream)packet.ClientSock).EndRead(ar);
                    }
                    else {
                        nReceivedLength = ((Socket)packet.ClientSock).EndReceive(ar);
                    }
                    if (nReceivedLength > 0)
                    {
                        // Bytes accumulate in the same packet; DispatchPacket extracts any
                        // complete packets before the next read is armed.
                        packet.RecvLength += nReceivedLength;
                        DispatchPacket(packet);
                        BeginReceive(packet);
                    }
                    else
                    {
                        // A zero-byte read means the peer closed the connection.
                        OnDisConnected(-1);
                    }
                }
                else if (m_nPtclType == PROTOCOL_TYPE.UDP)
                {
                    nReceivedLength = ((Socket)packet.ClientSock).EndReceiveFrom(ar, ref packet.m_RemoteEP);
                    if (nReceivedLength > 0)
                    {
                        // Only datagrams from the session's own address and port are appended and
                        // dispatched; one from the same address but another port is dropped,
                        // though the read is still re-armed.
                        if (((IPEndPoint)m_RemoteEP).Address.ToString() == ((IPEndPoint)packet.m_RemoteEP).Address.ToString() &&
                             ((IPEndPoint)m_RemoteEP).Port == ((IPEndPoint)packet.m_RemoteEP).Port)
                        {
                            packet.RecvLength += nReceivedLength;
                            DispatchPacket(packet);
                        }

                        BeginReceive(packet);
                    }
                    else
                    {
                        OnDisConnected(-1);
                    }
                }
                else if (m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST)
                {
                    // The sender of a multicast datagram is not checked; EP only receives it.
                    EndPoint EP = new IPEndPoint(IPAddress.Any, GetConnectPort());
                    nReceivedLength = ((Socket)packet.ClientSock).EndReceiveFrom(ar, ref EP);
                    if (nReceivedLength > 0)
                    {
                        // Assigned, not added, because each multicast read writes to offset 0.
                        packet.RecvLength = nReceivedLength;
                        DispatchPacket(packet);
                        BeginReceive(packet);
                    }
                    else
                    {
                        OnDisConnected(-1);
                    }
                }
            }
            catch (SocketException e)
            {
                // For multicast the oversized datagram is abandoned and a fresh MIN_BUFFER_SIZE
                // packet keeps the loop alive; this error on other protocols, and every other
                // socket error, disconnects.
                if (m_bConnected && e.ErrorCode == 10040 && m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST)
                { // WSAEMSGSIZE (10040) : 데이터그램이 너무 커서 내부 버퍼에 맞지 않아 잘라 보냈습니다..
                    Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_BeginReceive[SID({0}),IP({1}:{2}),PtclType({3}),ErrCode({4})] : MessageSize Over on Multicast", m_nSessID, m_strAddress, GetConnectPort(), m_nPtclType, e.ErrorCode));
                    EndPoint EP = new IPEndPoint(IPAddress.Any, GetConnectPort());
                    RecvPacket newPacket = new RecvPacket(m_Sock, MIN_BUFFER_SIZE, EP);
                    BeginReceive(newPacket);
                }
                else
                {
                    Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_BeginReceive[SID({0}),IP({1}:{2}),PtclType({3}),ErrCode({4})] : {5}", m_nSessID, m_strAddress, GetConnectPort(), m_nPtclType, e.ErrorCode, e.Message));
                    OnDisConnected(e.ErrorCode);
                }
            }
            catch (Exception e)
            {
                // Only an exception whose Message equals this exact text returns quietly; every
                // other non-socket exception is logged and disconnects.
                if(e.Message == "SocketError.OperationAborted")
                {
                    return;
                }
                Util.OutputDebugString(string.Format("[EXCEPTION] BaseSession::AC_BeginReceive[SID({0}),IP({1}:{2}),PtclType({3}),ErrCode(-1)] : {4}\n{5}", m_nSessID, m_strAddress, GetConnectPort(), m_nPtclType, e.Message, e.StackTrace));
                OnDisConnected(-1);
            }
        }
        //--------------------------------------------------------------------------------
        private void WC_OnRecevied(Object state)
        {
            // Runs on a thread-pool thread; a packet arriving after the session disconnected is
            // dropped.
            if (m_bConnected)
            {
                OnReceived((RecvPacket)state);
            }
        }
        //--------------------------------------------------------------------------------
        //Virtual functions OnReceived () , and if size of packet is larger than the maximum value, instantiates the new packet.
        public void DispatchPacket(RecvPacket packet)
        {
            RecvPacket packetSuccess;

            // 수신받은 패킷이 1개인 경우
            if ( m_nPtclType == PROTOCOL_TYPE.UDP_MULTICAST )
            {
                // Each multicast datagram is treated as one complete packet and passed to
                // OnReceived on the receive thread, whatever m_bThreadPool holds.
                packet.PacketLength = packet.RecvLength;
                packetSuccess = ExtractRecvPacket( packet );
                if ( packetSuccess != null)
                {
                    this.OnReceived(packetSuccess);
                }
            }
            else 
            {
                // Extracts packets for as long as the subclass reports one complete in the buffer,
                // so one read can yield several OnReceived calls.
                while (this.IsDoneRecvPacket(packet))
                {
                    if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL || m_nPtclType == PROTOCOL_TYPE.UDP)
                    {
                        packetSuccess = this.ExtractRecvPacket(packet);
                        if (packetSuccess != null)
                        {
                            // Thread-pool dispatch lets the receive loop re-arm its read without
                            // waiting for OnReceived to finish.
                            if (m_bThreadPool)
                            {// Thread Pool에서 쓰레드를 이용
                                ThreadPool.QueueUserWorkItem(WC_OnRecevied, packetSuccess);
                            }
                            else
                            {
                                OnReceived(packetSuccess);
                            }
                        }
                        // packet.Length가 MAX_BUFFER_LENGTH이상이고 packet.RestLength가 65536이상일 경우(수신해야할패킷이었기때문)

                        if (packet.Length > MAX_BUFFER_LENGTH && packet.RestLength > 65536)
                        {
                            // A buffer grown past MAX_BUFFER_LENGTH is cut back to that size once
                            // RestLength exceeds 65536 bytes.
                            packet.Length = MAX_BUFFER_LENGTH;
                        }
                    }
                }
            }
            
        }
        //--------------------------------------------------------------------------------
        private void PushSendQueue(SendPacket packet)
        {
            // Locked because BeginSend, ResumeSendQueue and the send callbacks use the queue from
            // different threads.
            lock (m_SendQueue)
            {
                m_SendQueue.Enqueue(packet);
            }
        }
        //--------------------------------------------------------------------------------
        private SendPacket PopSendQueue()
        {
            SendPacket packet = null;
            lock (m_SendQueue)
            {
                // Returns null on an empty queue, which the private BeginSend reports as NoData.
                if (m_SendQueue.Count > 0) {
                    packet=m_SendQueue.Dequeue();
                }
            }
            return packet;
        }
        //--------------------------------------------------------------------------------
        // Starts a send chain for queued packets when no chain holds the send gate.
        private void ResumeSendQueue()
        {
            // Takes the gate only when it is free and packets are waiting; a 0 from BeginSend(0)
            // means a chain now owns the gate, so the method returns without releasing it.
            while (m_bConnected && m_SendQueue.Count > 0 && m_SendEvent.WaitOne(0, false))
            {
                // Any non-zero result means nothing was sent, so the gate is opened again and the
                // loop re-checks the queue.
                if (BeginSend(0) == 0) {
                    return;
                }
                m_SendEvent.Set();
            }
        }
        //--------------------------------------------------------------------------------
        private void PushRecvQueue(RecvPacket packet)
        {
            // Same lock as PopRecvQueue and ClearQueue.
            lock (m_RecvQueue)
            {
                m_RecvQueue.Enqueue(packet);
            }
        }
        //--------------------------------------------------------------------------------
        public RecvPacket PopRecvQueue()
        {
            RecvPacket packet = null;
            lock (m_RecvQueue)
            {
                // Returns null when the queue is empty.
                if(m_RecvQueue.Count>0) {
                    packet=m_RecvQueue.Dequeue();
                }
            }
            return packet;
        }
        //--------------------------------------------------------------------------------
        public static bool ValidateServerCertificate(
              object sender,
              System.Security.Cryptography.X509Certificates.X509Certificate certificate,
              System.Security.Cryptography.X509Certificates.X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the server certificate only when the SslStream reports no policy errors; any
            // error is logged and fails the handshake in AC_SslConnect.
            SslPolicyErrors errors = sslPolicyErrors;
            if (errors != SslPolicyErrors.None)
            {
                Util.OutputDebugString(string.Format("ValidateServerCertificate error: {0} ", errors));
            }

            //-------------------
            if (errors == SslPolicyErrors.None)
            {
                return true;
            }
            return false;
        }
        //--------------------------------------------------------------------------------
        /// <value>Session key</value>
        public uint nSessID
        {
            get { return m_nSessID; }
            // Lets the caller replace the generated ID; CompareTo and OnDeleteSession use whatever
            // value is set.
            set { m_nSessID = value; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Session key for parent</value>
        public uint nParentSessID
        {
            get { return m_nParentSessID; }
            set { m_nParentSessID = value; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Session type</value>
        public uint SessType
        {
            get { return m_nSessType; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Guid uuid</value>
        public Guid Uuid
        {
            get { return m_Uuid; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Key for tracking</value>
        public virtual string Key
        {
            get { return m_strKey; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Indicates whether the session is connected.</value>
        public bool IsConnected
        {
            get { return m_bConnected; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Connection protocol type</value>
        public PROTOCOL_TYPE nProtocolType
        {
            get { return m_nPtclType; }
            set { m_nPtclType = value; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Remote address</value>
        public string strAddress
        {
            get { return m_strAddress; }
            set { m_strAddress = value; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Port of the connection</value>
        public int nPort
        {
            get { return (int)m_nPort; }
            set { m_nPort = (ushort)value; }
        }
        //--------------------------------------------------------------------------------
        /// <value>SSL Port of the connection</value>
        public int nSSLPort
        {
            get { return (int)m_nSSLPort; }
            set { m_nSSLPort = (ushort)value; }
        }
        //--------------------------------------------------------------------------------
        /// <value>Host Name</value>
        public string strHostName
        {
            get { return m_strHostName; }
            // Formatting turns a null host name into an empty string.
            set { m_strHostName = string.Format("{0}", value); }
        }
        //--------------------------------------------------------------------------------
        public object Client
        {
            get {
                // SSL sessions expose their SslStream and all others their Socket, matching the
                // object RecvPacket reads from.
                if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL) { return m_SslStream; }
                return m_Sock;
            }
        }
        //--------------------------------------------------------------------------------
        public bool IsAuthenticated
        {
            // True only while connected over an SslStream that has finished authentication.
            get { if (m_bConnected && m_SslStream != null && m_SslStream.IsAuthenticated) { return true; } return false; }
        }
        //--------------------------------------------------------------------------------
        public Int32 nSendSockTimeOut
        {
            // Reads and writes the socket directly, so a socket is needed when this is used.
            get { return m_Sock.SendTimeout; }
            set { m_Sock.SendTimeout = value; }
        }
        //--------------------------------------------------------------------------------
        public Int32 nSendSockBufferSize
        {
            get
            {
                int nResult = 0;
                try {
                    if (m_Sock != null) {
                        // Returns 0 when there is no socket or reading the option fails.
                        nResult = (int)m_Sock.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer);
                    }
                }
                catch (Exception e) {
                    System.Diagnostics.Trace.WriteLine("[EXCEPTION] BaseSession.nSendSockBufferSize (GetSocketOption): " + e.Message);
                }
                return nResult;
            }
            set
            {
                try
                {
                    // Values below 8192 are raised to 8192; for example 4096 sets an 8192-byte
                    // buffer. With no socket nothing is set.
                    int nSockBufferSize = (value > 8192) ? value : 8192;
                    if (m_Sock != null) {
                        m_Sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, nSockBufferSize);
                    }
                }
                catch (Exception e) {
                    System.Diagnostics.Trace.WriteLine("[EXCEPTION] BaseSession.nSendSockBufferSize (SetSocketOption): " + e.Message);
                }
            }
        }
        //--------------------------------------------------------------------------------
        public Int32 nRecvSockBufferSize
        {
            get
            {
                int nResult = 0;
                try {
                    if (m_Sock != null) {
                        nResult = (int)m_Sock.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);
                    }
                }
                catch (Exception e) {
                    System.Diagnostics.Trace.WriteLine("[EXCEPTION] BaseSession.nRecvSocBufferSize (GetSocketOption): " + e.Message);
                }
                return nResult;
            }
            set
            {
                try
                {
                    // Same 8192-byte minimum as the send buffer setter.
                    int nSockBufferSize = (value > 8192) ? value : 8192;
                    if (m_Sock != null) {
                        m_Sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, nSockBufferSize);
                    }
                }
                catch (Exception e) {
                    System.Diagnostics.Trace.WriteLine("[EXCEPTION] BaseSession.nRecvSocBufferSize (SetSocketOption): " + e.Message);
                }
            }
        }
        //--------------------------------------------------------------------------------
        /// <value>Max count of SendQueue</value>
        public Int32 nMaxQueueCount
        {
            get { return m_nMaxQueueCount; }
            // Not validated; BeginSend compares the queue count against this value on each call.
            set { m_nMaxQueueCount = value; }
        }
        //--------------------------------------------------------------------------------
        public Int32 nRecvQueueCount
        {
            get { return m_RecvQueue.Count; }
        }
        //--------------------------------------------------------------------------------
        public Int32 nSendQueueCount
        {
            get { return m_SendQueue.Count; }
        }
        //--------------------------------------------------------------------------------
        public Int32 nLastSendCommand
        {
            // Reflects the nParam of the last packet started by the asynchronous TCP or SSL send
            // path.
            get { return m_nSendParam; }
            set { m_nSendParam = value; }
        }
    };
};
