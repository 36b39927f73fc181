/*
 * Listens on one port for TCP, TLS over TCP, or UDP, and turns each incoming connection or
 * datagram into an AcceptInfo passed to the subclass's OnAccepted. Init, run by a constructor or
 * called directly, must come before StartListen because it sets the protocol, port and callback
 * delegate; the SSL overload also loads the server certificate. StartListen creates the listener
 * and calls BeginAccept, and the completion callback AC_OnAccepted ends the accept, filters by
 * local address, and posts the next BeginAccept while m_bStarted is true. TLS connections go
 * through an extra asynchronous handshake, AuthenticateAsServer then AC_OnSslAccepted, before
 * OnAccepted. StopListen clears m_bStarted and closes the listener, which ends the loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace NetworkLib
{
    public abstract class BaseAcceptor
    {
        //#region Method

        private Type		m_SessType;

        private PROTOCOL_TYPE m_nPtclType = PROTOCOL_TYPE.TCP;	// Protocol type (TCP, UDP)
        private Socket		m_Listener;			// socket for TCP Acceptor
        private int			m_nPort;			// port number for binding m_Listener
        private String      m_strListenAddress;

	    /// <summary>
	    /// Set by StartListen and cleared by StopListen; AC_OnAccepted reads it to decide whether
	    /// to post another accept.
	    /// </summary>
	    private bool		m_bStarted;			// if listener exist : true, else : false

        /// <summary>
        /// Created once in Init and reused by every BeginAccept call, so Init must run before
        /// StartListen.
        /// </summary>
        private AsyncCallback AsyncCallback_OnAccepted;

        /// <summary>
        /// Called by AddSession; when null, AddSession does nothing.
        /// </summary>
        public Dele_AddSession OnAddSessionEx;

        // SSL 지원
        private TcpListener m_SslListener;				// For SSL Acceptor
        private string      m_strSslCerti;
        private string      m_strSslCertiPassword;
        /// <summary>
        /// Loaded in the SSL overload of Init and presented as the server certificate in every TLS
        /// handshake.
        /// </summary>
        private X509Certificate2 m_Certificate;

        /// <summary>
        /// Called from the asynchronous callbacks with the accepted TCP socket, the authenticated
        /// SslStream, or for UDP the first datagram plus a newly bound socket.
        /// </summary>
        protected abstract void OnAccepted(AcceptInfo Info);

        //#endregion

        //#region Constructor / Destructor

        public BaseAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, String strListenAddress, int nPort)
        {
            Init(SessionType, nPtclType, strListenAddress, nPort);
        }

        public BaseAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, int nPort)
        {
            Init(SessionType, nPtclType, null, nPort);
        }

        public BaseAcceptor(Type SessionType, PROTOCOL_TYPE nPtclType, String strListenAddress, int nPort, string strSslCerti, string strSslCertiPassword)
        {
            Init(SessionType, nPtclType, strListenAddress, nPort, strSslCerti, strSslCertiPassword);
        }

        /// <summary>
        /// Leaves every field unset, so one of the Init overloads must be called before
        /// StartListen.
        /// </summary>
        public BaseAcceptor()
        {

        }

        ~BaseAcceptor()
        {
            // Stops listening if the object is collected while still started.
            Release();
        }

        public void Init(Type SessionType, PROTOCOL_TYPE nPtclType, String strListenAddress, int nPort)
        {
            m_SessType = SessionType;
            m_nPtclType = nPtclType;
            m_nPort = nPort;
            // A null address leaves m_strListenAddress null, which AC_OnAccepted treats as
            // accepting on any local address.
            if (strListenAddress != null)
            {
                m_strListenAddress = String.Copy(strListenAddress);
            }
            AsyncCallback_OnAccepted = new AsyncCallback(AC_OnAccepted);
        }

        public void Init(Type SessionType, PROTOCOL_TYPE nPtclType, String strListenAddress, int nPort, string strSslCerti, string strSslCertiPassword)
        {
            m_SessType = SessionType;
            m_nPtclType = nPtclType;
            m_nPort = nPort;
            if (strListenAddress != null)
            {
                m_strListenAddress = String.Copy(strListenAddress);
            }

            m_strSslCerti = strSslCerti;
            m_strSslCertiPassword = strSslCertiPassword;

            // The X509Certificate2 constructor reads the file here, so a missing file or a wrong
            // password throws from Init.
            m_Certificate = new X509Certificate2(strSslCerti, strSslCertiPassword);
            AsyncCallback_OnAccepted = new AsyncCallback(AC_OnAccepted);
        }

        public void Release()
        {
            StopListen();
        }

        //#endregion

        //#region Operations

        public void StartListen()
        {
            IPEndPoint localEP = null;
            // Stops any existing listener first so a restart, for example from the nPort setter,
            // does not try to bind the same port twice.
            StopListen();
            m_bStarted = true;
 
            // The bind is always on all IPv4 interfaces; m_strListenAddress does not limit it and
            // only filters accepted connections later in AC_OnAccepted.
            localEP = new IPEndPoint(IPAddress.Any, m_nPort);

            if (m_nPtclType == PROTOCOL_TYPE.TCP)
            {
                m_Listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                m_Listener.NoDelay = true; // 큰 데이터 전송시 Nagle 알고리즘 사용 X (TCP 약점)
                // 2097152 bytes is 2 MiB.
                m_Listener.SendBufferSize = 2097152;
                // ReuseAddress lets the port be bound again while earlier sockets on it are still
                // lingering in TIME_WAIT.
                m_Listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                m_Listener.Bind(localEP);
                // Backlog of 10 connections waiting for accept.
                m_Listener.Listen(10);
                BeginAccept();
            }

            // SSL
            else if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
            {
                m_SslListener = new TcpListener(IPAddress.Any, m_nPort);
                m_SslListener.Server.NoDelay = true;	   // 큰 데이터 전송시 Nagle 알고리즘 사용 X (TCP 약점)
                m_SslListener.Server.SendBufferSize = 2097152;
                m_SslListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                m_SslListener.Start(10);
                BeginAccept();
            }

            else if (m_nPtclType == PROTOCOL_TYPE.UDP)
            {
                // UDP has no accept step, so each datagram received on this socket is treated as a
                // new arrival.
                m_Listener = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                m_Listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                m_Listener.Bind(localEP);
                BeginAccept();
            }
        }

        public void StopListen()
        {
            // Cleared before closing so the callbacks that closing triggers do not post another
            // accept.
            m_bStarted = false;
            if (m_Listener != null)
                m_Listener.Close();
            m_Listener = null;
            if (m_SslListener != null)
                m_SslListener.Stop();
            m_SslListener = null;
        }

        public void BeginAccept()
        {
            if (m_nPtclType == PROTOCOL_TYPE.TCP)
            {
                if (m_Listener == null)
                    return;
                // A new AcceptInfo per accept keeps the state of separate completions apart.
                AcceptInfo info = new AcceptInfo(PROTOCOL_TYPE.TCP, m_Listener, null);
                try
                {
                    m_Listener.BeginAccept(AsyncCallback_OnAccepted, info);
                }
                catch (Exception e)
                {
                    // A failure here is only logged, and since no operation is posted, the listen
                    // loop stops until StartListen runs again.
                    Util.OutputDebugString(e.Message + string.Format("\n->BaseAcceptor::BeginAccept(TCP)에서 예외발생!"));
                }
            }

            else if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
            {
                if (m_SslListener == null)
                    return;
                AcceptInfo info = new AcceptInfo(PROTOCOL_TYPE.TCP_SSL, m_SslListener, null);
                try
                {
                    m_SslListener.BeginAcceptTcpClient(AsyncCallback_OnAccepted, info);
                }
                catch (Exception e)
                {
                    Util.OutputDebugString(e.Message + string.Format("\n->BaseAcceptor::BeginAccept(TCP_SSL)에서 예외발생!"));
                }
            }

            else if (m_nPtclType == PROTOCOL_TYPE.UDP)
            {
                if (m_Listener == null)
                    return;
                // The datagram is read from offset RecvLength, which is 0, for RestLength bytes,
                // which is all 1600.
                RecvPacket packet = new RecvPacket(m_Listener, 1600);
                AcceptInfo info = new AcceptInfo(PROTOCOL_TYPE.UDP, m_Listener, packet);
                info.m_Listener = m_Listener;
                try
                {
                    // EndReceiveFrom later writes the sender into info.m_RemoteEP through this
                    // same ref.
                    m_Listener.BeginReceiveFrom(packet.Buffer, packet.RecvLength, packet.RestLength, SocketFlags.None, ref info.m_RemoteEP, AsyncCallback_OnAccepted, info);
                }
                catch (Exception e)
                {
                    Util.OutputDebugString(e.Message + string.Format("\n->BaseAcceptor::BeginAccept(UDP)에서 예외발생!"));
                }
            }
        }

        //AsyncCallback
        private void AC_OnAccepted(IAsyncResult ar)
        {
            TcpClient TcpClient = null;
            AcceptInfo info = (AcceptInfo)ar.AsyncState;
            // No BeginAccept here passes a null state; this guard just reposts the accept and
            // returns.
            if (info == null)
            {
                if (m_bStarted)
                    this.BeginAccept();

                return;
            }
            if (m_nPtclType == PROTOCOL_TYPE.TCP || m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
            {
                // Any exception from the End calls, the filter or OnAccepted is swallowed
                // silently, and the accept is still reposted at the end of the method.
                try
                {
                    if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                    {					// SslListener
                        // For SSL the TcpClient's underlying Socket is stored in m_Client, so the
                        // filtering below is shared with plain TCP.
                        TcpClient = info.m_SslListener.EndAcceptTcpClient(ar);
                        if (TcpClient != null)
                            info.m_Client = TcpClient.Client;
                    }
                    else
                    {											// ReqListener
                        info.m_Client = info.m_Listener.EndAccept(ar);
                    }
                    EndPoint epLocal = info.LocalEndPoint;
                    EndPoint epRemote = info.RemoteEndPoint;
                    string strAddress = null;
                    if (epLocal != null)
                        strAddress = ((IPEndPoint)epLocal).Address.ToString();

                    // Admits the connection when no listen address is set, or when the local
                    // address it arrived on equals the configured address or the loopback address;
                    // a connection that came in on any other interface is closed in the else
                    // branch.
                    if (m_strListenAddress == null || m_strListenAddress == "" ||
                       strAddress != null && (strAddress == m_strListenAddress || strAddress == "127.0.0.1"))
                    {
                        if (info.RemoteEndPoint != null)
                        {
                            // Copies the peer into m_RemoteEP so it also holds the TCP peer, not
                            // only the UDP sender.
                            info.m_RemoteEP = info.RemoteEndPoint;
                            Util.OutputDebugString(string.Format("[ACCEPTED] LISTEN({0}:{1}), REMOTE({2}:{3})",
                                (m_strListenAddress == null) ? "" : m_strListenAddress, this.nPort,
                                ((IPEndPoint)epRemote).Address.ToString(),
                                ((IPEndPoint)epRemote).Port));
                        }

                        if (m_nPtclType == PROTOCOL_TYPE.TCP_SSL)
                        {				// SslListener
                            // For TLS, OnAccepted is deferred until the handshake finishes in
                            // AC_OnSslAccepted.
                            AuthenticateAsServer(info);
                        }
                        else
                        {											// ReqListener
                            OnAccepted(info);
                        }
                    }
                    else
                    {
                        info.m_Client.Close();
                        if (info.RemoteEndPoint != null)
                        {
                            Util.OutputDebugString(string.Format("[ACCEPT DENIED] LISTEN({0}:{1}), REMOTE({2}:{3})",
                                (m_strListenAddress == null) ? "" : m_strListenAddress, this.nPort,
                                ((IPEndPoint)epRemote).Address.ToString(),
                                ((IPEndPoint)epRemote).Port));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (m_nPtclType == PROTOCOL_TYPE.UDP)
            {
                try
                {
                    // EndReceiveFrom needs a non-null endpoint to pass by ref.
                    if (info.m_RemoteEP == null)
                        info.m_RemoteEP = new IPEndPoint(IPAddress.Any, 0);
                    int nRecvLength = info.m_Listener.EndReceiveFrom(ar, ref info.m_RemoteEP);
                    IPEndPoint bindEP = null;
                    
                    // Uses any address when no listen address is set or the sender is loopback,
                    // otherwise the configured address; port 0 lets the system pick a free port,
                    // and a listen address that is not a valid IP makes Parse throw, which drops
                    // the datagram.
                    if (m_strListenAddress == null || m_strListenAddress == "" || "127.0.0.1" == ((IPEndPoint)info.m_RemoteEP).Address.ToString())
                        bindEP = new IPEndPoint(IPAddress.Any, 0);
                    else
                        bindEP = new IPEndPoint(IPAddress.Parse(m_strListenAddress), 0);

                    // Records the datagram size, so RecvLength equals the bytes received and
                    // RestLength is 1600 minus that.
                    info.m_RecvPacket.RecvLength = nRecvLength;
                    // Each datagram gets its own new UDP socket, bound below and handed to
                    // OnAccepted in m_Client.
                    info.m_Client = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    info.m_Client.Bind(bindEP);

                    OnAccepted(info);
                }
                catch (Exception)
                {
                }
            }
            // Reposted after every completion, whether it succeeded or failed, as long as
            // listening is still on.
            if (m_bStarted)
                this.BeginAccept();
        }

        //SSL용 AsyncCallback
        private void AC_OnSslAccepted(IAsyncResult ar)
        {
            AcceptInfo info = (AcceptInfo)ar.AsyncState;
            try
            {
                // Throws when the handshake fails; the exception is logged below.
                info.m_SslClient.EndAuthenticateAsServer(ar);
                if (info.m_SslClient.IsAuthenticated)
                    OnAccepted(info);
            }
            catch (Exception e)
            {
                Util.OutputDebugString(e.Message + string.Format("\n->BaseAcceptor::AC_OnSslAccepted에서 예외발생!"));
            }
            finally
            {
                // An unauthenticated stream is closed, and because of the ownership flags set in
                // AuthenticateAsServer this also closes the socket.
                if (!info.m_SslClient.IsAuthenticated)
                    info.m_SslClient.Close();
            }
        }

        private void AuthenticateAsServer(AcceptInfo acptInfo)
        {
            // The NetworkStream owns the socket and the SslStream does not leave its inner stream
            // open, so closing the SslStream closes the socket too.
            acptInfo.m_SslClient = new SslStream(new NetworkStream(acptInfo.m_Client, true), false);

            // No client certificate is required, TLS 1.0 through 1.2 are allowed, and certificate
            // revocation is checked.
            acptInfo.m_SslClient.BeginAuthenticateAsServer(m_Certificate, false,
                SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, true, AC_OnSslAccepted, acptInfo);
        }
        //#endregion

        //#region Operations

        public void AddSession(BaseSession session)
        {
            if (OnAddSessionEx != null)
                OnAddSessionEx(session);
        }

        //#endregion

        //#region Property

        public Type SessionType
        {
            get { return m_SessType; }
        }

        public int nPort
        {
            set
            {
                // Setting the same value does nothing; a new value restarts listening on the new
                // port if already started, and is otherwise only stored for the next StartListen.
                if (m_nPort != value)
                {
                    m_nPort = value;
                    if (m_bStarted)
                        this.StartListen();
                }
            }
            get { return m_nPort; }
        }

        public PROTOCOL_TYPE nProtocolType
        {
            get { return m_nPtclType; }
        }

        //#endregion
    }
}
