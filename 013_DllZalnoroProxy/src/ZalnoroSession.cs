/*
 * Runs one network session to a remote decoder device that speaks a framed binary protocol whose
 * headers begin with the bytes S, V, M and zero. Outgoing requests are turned into
 * header-plus-body byte buffers and sent, and incoming frames are reassembled and decoded into
 * response objects. Callers pass handlers to the constructor and may add connection handlers
 * through SetSessionEvent. They open the link with Connect or a connect request, then send
 * commands through Request, which refuses anything but a connect while the link is down. The base
 * session calls IsDoneRecvPacket to find frame ends, OnReceived to decode them, and OnConnected or
 * OnDisConnected on link changes, while m_bStart and the two events coordinate Connect, ReConnect
 * and DisConnect so that a drop while started leads to a delayed retry.
 */
namespace DllZalnoroProxy
{
    using CommonLib;
    using CommonLib.Channels;
    using CommonLib.IManager;
    using CommonLib.Network;
    using CommonLib.NetworkSVM;
    using CommonLib.SVM;
    using LogLib;
    using NetworkLib;
    using System;
    using System.Linq;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// Derives from the library session base and overrides its framing and callback hooks; socket
    /// handling, buffering and the m_strAddress, m_nPort, m_nSessID and Client members come from
    /// the base, while all knowledge of this device's protocol sits here.
    /// </summary>
    internal class ZalnoroSession : NetworkLib.BaseSession
    {
        /// <summary>
        /// Static, so every instance shares it; each Connect overwrites it with the address passed
        /// in, whichever session made the call.
        /// </summary>
        private static string innerAddress = string.Empty;
        /// <summary>
        /// Static like innerAddress and written at the same point in Connect, so it holds the port
        /// of the most recent Connect on any instance.
        /// </summary>
        private static ushort innerPort = 0;
        /// <summary>
        /// Minimum gap, in milliseconds of the tick counter, between heartbeats; SendHeartBeat
        /// sends nothing while fewer than this many milliseconds have passed since m_nLastSentTick.
        /// </summary>
        private readonly int ZALNORO_TIME_OUT = 14999;
        /// <summary>
        /// True between Connect and DisConnect; ReConnect and OnDisConnected check it so that a
        /// session closed on purpose is not reopened.
        /// </summary>
        private bool m_bStart = false;
        private STREAM_TYPE m_nSessType = STREAM_TYPE.None;
        private Guid m_Uuid = Guid.Empty;

        private string m_strID = "";
        private string m_strPassword = "";
        private REMOTE_STAT m_nRemoteStatus = REMOTE_STAT.STAT_INIT;
        /// <summary>
        /// Starts unsignaled; Connect resets it, and DisConnect and the finalizer set it, which
        /// ends the delay inside ReConnect early and makes it return RES_SESSION_TERMINATED.
        /// </summary>
        private ManualResetEvent m_hExitEvent = null;
        /// <summary>
        /// Lets one connect attempt run at a time: it starts signaled so the first Connect passes,
        /// each Connect or ReConnect waits on it and then resets it, and OnConnected sets it again
        /// when the attempt ends, whether it succeeded or failed.
        /// </summary>
        private ManualResetEvent m_hCnxDoneEvent = null;

        /// <summary>
        /// OnReceived calls D_OnResponse without a null check, so a session that can receive login
        /// or device-information replies needs a non-null response handler.
        /// </summary>
        private DeleOnResponse D_OnResponse = null;
        private DeleOnEvent D_OnEvent = null;
        private DeleOnMedia D_OnMedia = null;
        /// <summary>
        /// These stay null until SetSessionEvent is called, and OnConnected and OnDisConnected skip
        /// them while they are null.
        /// </summary>
        private DeleOnConnected D_OnConnected = null;
        private DeleOnDisConnected D_OnDisConnected = null;

        /// <summary>
        /// Cleared on every connect, reconnect and disconnect, so no request queued for an old link
        /// carries over to a new one.
        /// </summary>
        private RequestQueue m_ReqQueue = null;

        /// <summary>
        /// Tick count taken when the last heartbeat was built in Request; it is zero until then, so
        /// the first SendHeartBeat on a connected session sends once the tick counter reaches
        /// ZALNORO_TIME_OUT.
        /// </summary>
        private UInt32 m_nLastSentTick = 0;

        /// <summary>
        /// VMD UUID 를 가져 옵니다. 
        /// </summary>
        public Guid Uuid
        {
            get { return m_Uuid; }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_OnResponse">_OnResponse</param>
        /// <param name="_OnEvent">_OnEvent</param>
        /// <returns>none</returns>
        /// <remarks>none</remarks>
        /// <example>none</example>
        public ZalnoroSession(STREAM_TYPE nSessType, Guid Uuid, DeleOnResponse _OnResponse, DeleOnEvent _OnEvent, DeleOnMedia _OnMedia) : base()
        {
            // The constructor only stores state and creates the two events and the queue; nothing
            // touches the network until Connect or a connect request.
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.ZalnoroSession() - ++++++ENTER++++++")); }

            m_nSessType = nSessType;
            m_Uuid = Uuid;

            m_hExitEvent = new ManualResetEvent(false);
            m_hCnxDoneEvent = new ManualResetEvent(true);

            m_ReqQueue = new RequestQueue();

            D_OnResponse = _OnResponse;
            D_OnEvent = _OnEvent;
            D_OnMedia = _OnMedia;

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.ZalnoroSession() - ++++++EXIT++++++")); }
        }

        /// <summary>
        /// The default destructor.
        /// </summary>
        /// <param name="none">none</param>
        /// <returns>none</returns>
        /// <remarks>none</remarks>
        /// <example>~ZalnoroSession</example>
        ~ZalnoroSession()
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.~ZalnoroSession() - ++++++ENTER++++++")); }

            // Wakes any ReConnect still waiting out its retry delay, the same signal DisConnect
            // sends, but the socket is not closed and m_bStart is not cleared.
            m_hExitEvent.Set();

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.~ZalnoroSession() - ++++++EXIT++++++")); }
        }

        /// <summary>
        /// The base calls this with the bytes gathered so far. It returns true once one whole frame
        /// is present and records the frame size in PacketLength. It returns false to ask for more
        /// bytes, and it closes the session when the header is bad.
        /// </summary>
        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.IsDoneRecvPacket() - ++++++ENTER++++++")); }

            // The header size is the marshalled size of SC_HEADER_PACKET, so any change to that
            // struct moves the point where every body starts.
            int nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));

            // Until a full header has arrived, neither the delimiter nor the body size can be
            // read, so the method waits for more bytes.
            if (packet.RecvLength < nHeaderSize)
            {
                if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.IsDoneRecvPacket() - packet.RecvLength < nHeaderSize - ++++++EXIT++++++")); }
                return false;
            }

            try
            {
                SC_HEADER_PACKET RmtHeader = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);

                // Every frame must start with the four bytes S, V, M and zero; any other start
                // means the stream is out of step, and the connection is closed rather than
                // resynchronised.
                if (RmtHeader.delimeter[0] != 'S' || RmtHeader.delimeter[1] != 'V' || RmtHeader.delimeter[2] != 'M' || RmtHeader.delimeter[3] != (byte)0)
                {
                    Close();
                    if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.IsDoneRecvPacket() - SVM - ++++++EXIT++++++")); }
                    return false;
                }

                // Rejects negative body sizes and sizes whose sum with the header would pass
                // int.MaxValue, so the additions below cannot overflow.
                if (RmtHeader.nBodySize < 0 || RmtHeader.nBodySize > int.MaxValue - nHeaderSize)
                {
                    Close();
                    if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.IsDoneRecvPacket() - nBodySize - ++++++EXIT++++++")); }
                    return false;
                }

                // Example: if nHeaderSize is 32 and nBodySize is 100, the frame needs 132 bytes;
                // with 50 bytes received, the buffer length is raised to 132 so the rest can fit,
                // and false asks the base for more.
                if (packet.RecvLength < nHeaderSize + RmtHeader.nBodySize)
                {
                    // Only ever grows the buffer, so a buffer that is already large enough keeps
                    // its size.
                    if (packet.Length < nHeaderSize + RmtHeader.nBodySize)
                        packet.Length = nHeaderSize + RmtHeader.nBodySize;

                    if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.IsDoneRecvPacket() - packet.RecvLength < (Int32)(nHeaderSize + RmtHeader.nBodySize) - ++++++EXIT++++++")); }
                    return false;
                }

                // Tells the base how many of the received bytes make up this frame: header plus
                // declared body.
                packet.PacketLength = nHeaderSize + RmtHeader.nBodySize;
                if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.IsDoneRecvPacket() - ++++++EXIT++++++")); }
                return true;
            }
            catch (Exception ex)
            {
                // An exception while reading the header is logged with its stack trace and treated
                // as an incomplete frame, not rethrown.
                LogManager.OutputDebugString("[RECV]DllZalnoroProxy.ZalnoroSession::IsDoneRecvPacket -" + ex.Message, SUB_LOG_TYPE.LOG_ERR);
                LogManager.OutputDebugString("[RECV]DllZalnoroProxy.ZalnoroSession::IsDoneRecvPacket -" + ex.StackTrace, SUB_LOG_TYPE.LOG_ERR);
                return false;
            }
        }

        /// <summary>
        /// Called by the base when a connect attempt ends; an nErrCode of zero means it succeeded,
        /// and any other value means it failed.
        /// </summary>
        public override void OnConnected(int nErrCode, Object state)
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnConnected() - ++++++ENTER++++++")); }

            LogManager.OutputDebugString("[RECV]DllZalnoroProxy.ZalnoroSession::OnConnected - VMDUID-(" + m_Uuid.ToString() + ") OnConnected (ErrCode : " + nErrCode + ")m_RemoteEP = " + m_RemoteEP.ToString(), SUB_LOG_TYPE.LOG_RECV);

            // This must come before ReConnect below, because ReConnect waits on this event;
            // leaving it unsignaled would block that call for good.
            m_hCnxDoneEvent.Set();

            // A failed attempt is retried right here on the same thread after the retry delay, so
            // D_OnConnected runs only after ReConnect returns, and it still receives the original
            // error code.
            if (nErrCode != 0)
                ReConnect();

            if (D_OnConnected != null)
                D_OnConnected(nErrCode, this);

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnConnected() - ++++++EXIT++++++")); }
        }

        public override void OnDisConnected()
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnDisConnected() - ++++++ENTER++++++")); }

            // Logs the drop together with the device UUID and the remote endpoint.
            LogManager.OutputDebugString("[RECV]DllZalnoroProxy.ZalnoroSession::OnDisConnected - [ZalnoroSession]VMDUID-(" + m_Uuid.ToString() + ") OnDisconnectedm_RemoteEP = " + m_RemoteEP.ToString(), SUB_LOG_TYPE.LOG_RECV);
            // Reports the drop first. Then, only while the session is started, it tries to reopen
            // the link; after DisConnect m_bStart is false and no retry happens.
            if (D_OnDisConnected != null)
                D_OnDisConnected(this);

            if (m_bStart)
                ReConnect();

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnDisConnected() - ++++++EXIT++++++")); }
        }

        public int ReConnect()
        {
            // Reopens the link to the address and port the base already holds. It returns
            // RES_CLOSING if the session is not started, and RES_SESSION_TERMINATED if the exit
            // event fires or the session stops during the delay. It returns RES_SUCCESS if the
            // link is already up, and otherwise the base Connect result.
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.ReConnect() - ++++++ENTER++++++")); }

            if (!m_bStart)
                return (int)RES_CODE.RES_CLOSING;

            // Waits VMD_RECONNECT_TIME seconds before retrying; a setting of 5, for example, gives
            // a 5000 ms wait, cut short by DisConnect or the finalizer. m_bStart is checked again
            // because it may have been cleared during the wait.
            if (m_hExitEvent.WaitOne(INI_VALUE.VMD_RECONNECT_TIME * 1000, false) || !m_bStart)
                return (int)RES_CODE.RES_SESSION_TERMINATED;

            m_nRemoteStatus = REMOTE_STAT.STAT_CONNECTING;
            // Waits for any earlier attempt to report through OnConnected, then closes the gate
            // for this attempt.
            m_hCnxDoneEvent.WaitOne();
            m_hCnxDoneEvent.Reset();

            // Drops requests queued for the old link before the link is reopened.
            m_ReqQueue.Clear();

            // Another path may have connected the session during the waits above, and in that case
            // no new attempt is made.
            if (IsConnected)
            {
                return (int)RES_CODE.RES_SUCCESS;
            }
            Thread.Sleep(1);

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.ReConnect() - ++++++EXIT++++++")); }

            // m_strAddress and m_nPort belong to the base session; the connect request in Request
            // stores m_nPort before calling Connect, so retries reuse that port.
            return Connect(m_strAddress, (int)m_nPort, null);
        }

        public override void OnReceived(RecvPacket packet)
        {
            // Decodes one complete frame. Only command frames carrying a login or
            // device-information reply produce a response through D_OnResponse, and every other
            // frame is ignored.
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnReceived() - ++++++ENTER++++++")); }

            // The header is parsed again from the start of the buffer; IsDoneRecvPacket has
            // already checked its delimiter and body size.
            SC_HEADER_PACKET RmtHeader = SC_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
            int nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));

            // The byte at offset 18 of the raw frame picks out command frames; frames of any other
            // kind go straight to the exit log.
            if (packet.Buffer[18] == (int)ZALNORO_IPC_REQ_TYPE.ZALNORO_COMMAND)
            {
                switch ((ZALNORO_REQ_TYPE)(RmtHeader.nCommand))
                {
                    case ZALNORO_REQ_TYPE.ZALNORO_LOGIN:
                        {
                            // Login reply: a header result code of zero becomes RES_SUCCESS and
                            // any other value becomes RES_ZALNORO_INVALID_LOGIN_INFO.
                            RequestObj ReqObj = new RequestObj((REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_LOGIN, SUB_REQ_TYPE.SUB_REQ_GENERAL);
                            if (RmtHeader.nResCode == 0)
                                ReqObj.m_nResCode = RES_CODE.RES_SUCCESS;
                            else
                                ReqObj.m_nResCode = RES_CODE.RES_ZALNORO_INVALID_LOGIN_INFO;

                            //session connect info
                            var info = new DecoderServer();
                            // The reply carries this session's UUID, port and address, so the
                            // handler can tell which decoder answered.
                            info.Uuid = m_Uuid;
                            info.NetInfo.SetPort(ADDRESS_TYPE.DEVICE_LAN, m_nPort);
                            info.NetInfo.SetAddress(ADDRESS_TYPE.DEVICE_LAN, m_strAddress);

                            ReqObj.m_lstData.Add(info);
                            D_OnResponse(ReqObj);
                        }
                        break;
                    case ZALNORO_REQ_TYPE.ZALNORO_GET_DEVICEINFO: // DECODER_INFO
                        {
                            // The DecoderServer is added to the response before the result code is
                            // checked, so a failed reply still carries the UUID, with its device
                            // fields left unset.
                            RequestObj ReqObj = new RequestObj((REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_GET_DEVICEINFO, SUB_REQ_TYPE.SUB_REQ_GENERAL);
                            var devInfo = new DecoderServer();
                            devInfo.Uuid = m_Uuid;
                            ReqObj.m_lstData.Add(devInfo);


                            if (RmtHeader.nResCode == 0)
                            {

                                ReqObj.m_nResCode = RES_CODE.RES_SUCCESS;
                                var pkt = new CS_ZALNORO_GETDEVICEINFO_PACKET();
                                // Copies exactly the body bytes that follow the header, using the
                                // body size that IsDoneRecvPacket validated.
                                var data = packet.Buffer.Skip(nHeaderSize).Take(RmtHeader.nBodySize).ToArray();
                                pkt.DeMarshal(data);

                                // Only the monitor count and the MAC address are taken from the
                                // reply body.
                                devInfo.m_nMaxMonitorCnt = (int)pkt.MonitorCount;
                                devInfo.NetInfo.m_strMacAddress = pkt.MACAddress;
                            }
                            else
                            {
                                ReqObj.m_nResCode = RES_CODE.RES_ZALNORO_INVALID_DEQUEST;
                            }

                            D_OnResponse(ReqObj);
                        }
                        break;
                    default:
                        break;
                }
            }
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnReceived() - ++++++EXIT++++++")); }
        }

        public override void OnSent(SendPacket packet)
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnSent() - ++++++ENTER++++++")); }
            // The base hands each sent packet back here and it is disposed, so a SendPacket object
            // is not used again after BeginSend.
            packet.Dispose();

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnSent() - ++++++EXIT++++++")); }
        }

        public override void OnBlockSendBuffer()
        {
            // Nothing is done when the base reports a blocked send buffer, apart from the trace
            // logs.
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnBlockSendBuffer() - ++++++ENTER++++++")); }

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.OnBlockSendBuffer() - ++++++EXIT++++++")); }
        }

        #region External interface

        #region Fixed
        /// <summary>
        /// 스트리밍 타입을 가져 옵니다. 
        /// </summary>
        /// <returns>Streaming stream type.</returns>
        /// <remarks>none</remarks>
        /// <example>none</example>
        public STREAM_TYPE nSessType
        {
            get
            {
                return m_nSessType;
            }
        }

        /// <summary>
        /// Event함수들을 설정 합니다. 
        /// </summary>
        /// <param name="_OnConnected">_OnConnected</param>
        /// <param name="_OnDisConnected">_OnDisConnected</param>
        /// <returns>none</returns>
        /// <remarks>none</remarks>
        /// <example>none</example>
        public void SetSessionEvent(DeleOnConnected _OnConnected, DeleOnDisConnected _OnDisConnected)
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.SetSessionEvent() - ++++++ENTER++++++")); }

            // Both handlers are replaced together; passing null turns a callback off, since
            // OnConnected and OnDisConnected check for null.
            D_OnConnected = _OnConnected;
            D_OnDisConnected = _OnDisConnected;

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.SetSessionEvent() - ++++++EXIT++++++")); }
        }

        /// <summary>
        /// CMD Session을 Open 합니다. 
        /// </summary>
        /// <param name="strAddress">IP Address, nPort = Port number</param>
        /// <returns>none</returns>
        /// <remarks>none</remarks>
        /// <example>none</example>
        internal int Connect(string strAddress, ushort nPort)
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.Connect() - ++++++ENTER++++++")); }
            // Marks the session as started so later drops lead to ReConnect. It also resets the
            // exit event left signaled by an earlier DisConnect; without that, the first ReConnect
            // delay would end at once.
            m_bStart = true;
            m_hExitEvent.Reset();
            m_nRemoteStatus = REMOTE_STAT.STAT_CONNECTING;
            // Blocks until the previous attempt has reported through OnConnected; the first call
            // passes because the event starts signaled.
            m_hCnxDoneEvent.WaitOne();
            m_hCnxDoneEvent.Reset();

            // Requests queued before this connect are dropped.
            m_ReqQueue.Clear();
            innerAddress = strAddress;
            innerPort = nPort;
            Thread.Sleep(1);

            // Returns the base Connect result unchanged; the error code of the attempt itself is
            // reported to OnConnected.
            int value = base.Connect(strAddress, nPort, null);

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.Connect() - ++++++EXIT++++++")); }

            return value;
        }

        /// <summary>
        /// Session을 Close 합니다. 
        /// </summary>
        /// <param name="none">none</param>
        /// <returns>none</returns>
        /// <remarks>none</remarks>
        /// <example>none</example>
        public void DisConnect()
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.DisConnect() - ++++++ENTER++++++")); }
            // Cleared before Close so that OnDisConnected no longer reconnects; setting the exit
            // event also ends any ReConnect still waiting out its delay.
            m_bStart = false;
            m_hExitEvent.Set();
            m_nRemoteStatus = REMOTE_STAT.STAT_DISCONNECTED;

            this.Close();
            // Requests still queued at the time of the close are dropped.
            m_ReqQueue.Clear();
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.DisConnect() - ++++++EXIT++++++")); }
        }

        /// <summary>
        /// Request Cmd Session을 이용하여 요청한 명령어를 전달합니다. 
        /// </summary>
        /// <param name="ReqObj">request objects</param>
        /// <returns>error code</returns>
        /// <remarks>none</remarks>
        /// <example>none</example>
        public int Request(RequestObj ReqObj)
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.Request() - ++++++ENTER++++++")); }

            byte[] SendPacket = null;
            NetworkLib.SendPacket packet = null;

            // Only the connect command may be issued on a closed link; every other command returns
            // RES_CLOSING without building anything.
            if (IsConnected == false && (ZALNORO_REQ_TYPE)ReqObj.m_nCommand != ZALNORO_REQ_TYPE.ZALNORO_CONNECT)
                return (int)RES_CODE.RES_CLOSING;

            SC_HEADER_PACKET sPacket;
            int nHeaderSize;

            // Each case either returns early or leaves the bytes to send in SendPacket. A case
            // that leaves it null ends in RES_INVALID_REQUEST after the switch, and so do the
            // commands whose cases are empty and the default case.
            switch ((ZALNORO_REQ_TYPE)ReqObj.m_nCommand)
            {
                case ZALNORO_REQ_TYPE.ZALNORO_CONNECT:
                    {
                        // The first data item must be a DecoderServer whose LAN address and port
                        // give the endpoint; the port goes into the base m_nPort so that ReConnect
                        // later uses it.
                        DecoderServer dec = (DecoderServer)ReqObj.m_lstData[0];
                        string ip = "";
                        UInt16 port = 0;
                        dec.NetInfo.GetAddress(ADDRESS_TYPE.DEVICE_LAN, out ip, out port);
                        this.m_nPort = port;

                        // Because port is a UInt16, this calls the internal Connect overload,
                        // which sets the start flag and the gates.
                        return this.Connect(ip, port);
                    }
                case ZALNORO_REQ_TYPE.ZALNORO_LOGIN:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        // Each fixed-size command builds its header the same way: sequence zero,
                        // the request message type, the request object, and a body size equal to
                        // the marshalled size of the body struct.
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(CS_ZALNORO_LOGIN_PACKET)));
                        CS_ZALNORO_LOGIN_PACKET pkt = new CS_ZALNORO_LOGIN_PACKET();


                        // With a null first item nothing is built, so the call ends in
                        // RES_INVALID_REQUEST; a null ID or password instead returns -1 before
                        // anything is sent.
                        if (ReqObj.m_lstData[0] != null)
                        {
                            var sessionInfo = ReqObj.m_lstData[0] as DecoderServer;
                            pkt.ID = sessionInfo.NetInfo.m_strID;
                            if (pkt.ID == null)
                            {// 널 체크
                                return -1;
                            }
                            pkt.Password = sessionInfo.NetInfo.m_strPassword;
                            if (pkt.Password == null)
                            {// 널 체크
                                return -1;
                            }
                            SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);

                            if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - LOG_INm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                        }
                        else
                        {
                        }
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_GET_DEVICEINFO:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        // The device-information body is an empty default struct; only the header
                        // identifies the command.
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(CS_ZALNORO_GETDEVICEINFO_PACKET)));

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, new CS_ZALNORO_GETDEVICEINFO_PACKET());

                        if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - ZALNORO_GET_DEVICEINFOm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_GET_LAYOUT:
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_MONITOR_WND_INIT:
                case ZALNORO_REQ_TYPE.ZALNORO_SET_LAYOUT:
                    // Monitor init and set layout share one path. SUB_ENHANCED and SUB_REQ_GENERAL
                    // build the variable-length layout frame, with and without the refresh flag.
                    // SUB_CHANGE_PATTERN builds the fixed pattern packet, and any other
                    // sub-command sends nothing.
                    if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.SUB_ENHANCED)
                    {
                        SendPacket = GetMonitorLayoutCommandBytes(ReqObj, true);
                    }
                    else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.SUB_REQ_GENERAL)
                    {
                        SendPacket = GetMonitorLayoutCommandBytes(ReqObj, false);
                    }
                    else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.SUB_CHANGE_PATTERN)
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_CHANGE_PATTERN_PACKET)));
                        SC_CHANGE_PATTERN_PACKET pkt = new SC_CHANGE_PATTERN_PACKET();
                        // The pattern packet has four slots, and data items fill them in list
                        // order; nListCount records how many were filled. For example, two
                        // patterns leave slots 2 and 3 at their defaults and give a count of 2.
                        pkt.lstPattern = new SvmPattern[4];


                        UInt32 n = 0;
                        foreach (CSvmPattern i in ReqObj.m_lstData)
                        {
                            SvmPattern pattern = new SvmPattern();
                            pattern.nPattern = i.nPattern;
                            pattern.nSMIdx = i.nSMIdx;
                            pkt.lstPattern[n++] = pattern;
                            if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - VMD Monitor(" + pattern.nSMIdx.ToString() + ") Pattern(" + pattern.nPattern + ")m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                        }
                        pkt.nListCount = n;

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_SHOW_CAMERA:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_SHOW_CAMERA_VMD_PACKET)));

                        SC_SHOW_CAMERA_VMD_PACKET pkt = new SC_SHOW_CAMERA_VMD_PACKET();

                        // Only the first data item is read, and it must be a CameraItem.
                        CameraItem camItem = (CameraItem)ReqObj.m_lstData[0];

                        pkt.m_CameraUuid = camItem.m_CameraUuid;
                        pkt.m_DeviceUuid = camItem.m_DeviceUuid;
                        pkt.m_nMonitorIndex = camItem.m_nMonitorIndex;
                        pkt.m_nTileIndex = camItem.m_nTileIndex;
                        pkt.m_nEventType = camItem.m_nEventType;

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                        if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - VMD Monitor(" + pkt.m_nMonitorIndex.ToString() + ") TILE(" + pkt.m_nTileIndex + ")m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_CONFIG_OSD:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_CONFIG_OSD_VMD_PACKET)));

                        SC_CONFIG_OSD_VMD_PACKET pkt = new SC_CONFIG_OSD_VMD_PACKET();
                        // Uses the same four-slot layout as the pattern packet; m_lstCount records
                        // how many monitor OSD entries were copied.
                        pkt.m_lstMonitorOsdInfo = new structMonitorOsdInfo[4];

                        int n = 0;
                        foreach (MonitorOsdInfo i in ReqObj.m_lstData)
                        {
                            structMonitorOsdInfo osdInfo = new structMonitorOsdInfo();
                            osdInfo.strWallOsdFlag = i.strWallOsdFlag;
                            osdInfo.m_nVmdMonitorIndex = i.m_nVmdMonitorIndex;
                            osdInfo.m_nOsdTextSize = i.m_nOsdTextSize;
                            osdInfo.m_nOsdIconSize = i.m_nOsdIconSize;
                            osdInfo.m_nMapTileSize = i.m_nMapTileSize;
                            pkt.m_lstMonitorOsdInfo[n++] = osdInfo;
                            if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - VMD Monitor(" + osdInfo.m_nVmdMonitorIndex.ToString() + ") OSD FLAG(" + osdInfo.strWallOsdFlag + ")m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                        }

                        pkt.m_lstCount = n;

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_FORCE_RETRANS_I_FRAME:
                    {
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_HEART_BEAT:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        CS_HEART_BEAT_PACKET pkt = new CS_HEART_BEAT_PACKET();

                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(CS_HEART_BEAT_PACKET)));
                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);

                        // The heartbeat body carries the current tick count and heartbeat type 1;
                        // SendPacket holds the bytes built after these fields are set.
                        pkt.nTime = Win32API.GetTickCount();
                        pkt.nHeartbeatType = 1;
                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);

                        // Stored when the heartbeat is built, and SendHeartBeat measures its
                        // interval from this value.
                        m_nLastSentTick = Win32API.GetTickCount();
                    }
                    break;

                case ZALNORO_REQ_TYPE.ZALNORO_CONNECT_DECODER:
                    // Sends only for a general sub-command whose first item is exactly a
                    // RegisterDevice; a derived type fails the GetType comparison, and then
                    // nothing is sent.
                    if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.SUB_REQ_GENERAL && ReqObj.m_lstData[0].GetType() == typeof(RegisterDevice))
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        SC_REGISTER_DEVICE_PACKET pkt = new SC_REGISTER_DEVICE_PACKET();
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_REGISTER_DEVICE_PACKET)));
                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                        // Fields are read from a copy made by RegisterDevice.Copy, and the packet
                        // type is always set to DEVICE_DECODER, whatever the item holds.
                        RegisterDevice item = ((RegisterDevice)ReqObj.m_lstData[0]).Copy();


                        pkt.m_strAddress = item.m_strAddress;
                        pkt.m_nPort = item.m_nPort;
                        pkt.m_strSMIPaddr = item.m_strSMIPaddr;
                        pkt.m_nSMPort = item.m_nSMPort;
                        pkt.m_nType = CHANNEL_TYPE.DEVICE_DECODER;
                        pkt.m_Uuid = item.m_Uuid;
                        pkt.m_UserGroupUuid = item.m_UserGroupUuid;
                        pkt.m_ParentUuid = item.m_ParentUuid;
                        pkt.m_strDescription = item.m_strDescription;
                        pkt.m_strID = item.m_strID;
                        pkt.m_strName = item.m_strName;
                        pkt.m_strPW = item.m_strPW;
                        pkt.m_strSession = item.m_strSession;

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                        // The password is written as asterisks in this log line, while the other
                        // fields are logged as sent.
                        if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("ZalnoroSession.Request() -IP ADDRESS(" + pkt.m_strAddress + ") PORT(" + pkt.m_nPort + ") SM IP ADDRESS(" + pkt.m_strSMIPaddr + ") SM PORT(" + pkt.m_nSMPort + ") TYPE(" + pkt.m_nType + ") UID(" + pkt.m_Uuid + ") USERGROUP UID(" + pkt.m_UserGroupUuid + ") PARENT UID(" + pkt.m_ParentUuid + ") DESCRIPTION(" + pkt.m_strDescription + ") ID(" + pkt.m_strID + ") NAME(" + pkt.m_strName + ") PASSWORD(****) SM SESSION(" + pkt.m_strSession + ") ) SENDm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_SET_DECODER_OPTION:
                    sPacket = new SC_HEADER_PACKET();
                    nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                    sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_DECODER_OPTION_PACKET)));

                    SC_DECODER_OPTION_PACKET pktSetDecOption = new SC_DECODER_OPTION_PACKET();
                    // If the first item is not exactly a VmdOption, a default option packet is
                    // still sent.
                    if (typeof(VmdOption) == ReqObj.m_lstData[0].GetType())
                    {
                        VmdOption option = (VmdOption)ReqObj.m_lstData[0];
                        pktSetDecOption.m_nLowResolutionCount = option.m_nLowResolutionCount;
                        pktSetDecOption.m_nBufferingDuration = option.m_nBufferingDuration;
                        if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - Low Resolution Cnt(" + pktSetDecOption.m_nLowResolutionCount.ToString() + ") Buffering Time(" + pktSetDecOption.m_nBufferingDuration.ToString() + ")m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                    }
                    SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pktSetDecOption);
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_UPDATE_ONERROR_OSD_MONITOR:
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_UPDATE_FRAME_COLOR:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_VMD_FRAME_COLOR_PACKET)));

                        SC_VMD_FRAME_COLOR_PACKET pkt = new SC_VMD_FRAME_COLOR_PACKET();
                        pkt.lstFrameColorInfo = new structFrameColorInfo[4];
                        UInt32 n = 0;
                        // With an empty list nothing is serialized, and the request ends in
                        // RES_INVALID_REQUEST.
                        if (ReqObj.m_lstData.Count > 0)
                        {
                            // Each FrameColorInfo fills the next of the four slots, and the
                            // monitor and tile colours are copied field by field; nListCount then
                            // holds the number filled.
                            foreach (FrameColorInfo i in ReqObj.m_lstData)
                            {
                                pkt.lstFrameColorInfo[n].m_nVmdMonitorIndex = i.m_nVmdMonitorIndex;
                                pkt.lstFrameColorInfo[n].m_nMonitorFrameDrawType = i.m_nMonitorFrameDrawType;
                                pkt.lstFrameColorInfo[n].m_nMonitorColorRed = i.m_nMonitorColorRed;
                                pkt.lstFrameColorInfo[n].m_nMonitorColorGreen = i.m_nMonitorColorGreen;
                                pkt.lstFrameColorInfo[n].m_nMonitorColorBlue = i.m_nMonitorColorBlue;
                                pkt.lstFrameColorInfo[n].m_arrTileFrameDrawType = i.m_arrTileFrameDrawType;
                                pkt.lstFrameColorInfo[n].m_nTileColorRed = i.m_nTileColorRed;
                                pkt.lstFrameColorInfo[n].m_nTileColorGreen = i.m_nTileColorGreen;
                                pkt.lstFrameColorInfo[n].m_nTileColorBlue = i.m_nTileColorBlue;
                                pkt.lstFrameColorInfo[n].m_arrTileFrameDrawType = i.m_arrTileFrameDrawType;

                                n++;
                            }

                            pkt.nListCount = n;


                            SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);

                            if (INI_VALUE.LOG_LEVEL > 1)
                            {
                                // Logs all four slots, including those with no data item, whose
                                // fields hold their default values.
                                foreach (var i in pkt.lstFrameColorInfo)
                                {
                                    LogManager.OutputDebugString("ZalnoroSession.Request() -MONITOR INDEX(" + i.m_nVmdMonitorIndex
                                                                 + ") MONITOR DRAW TYPE(" + i.m_nMonitorFrameDrawType
                                                                 + ") MONITOR R(" + i.m_nMonitorColorRed
                                                                 + ") MONITOR G(" + i.m_nMonitorColorGreen
                                                                 + ") MONITOR B(" + i.m_nMonitorColorBlue
                                                                 + ") TILE R(" + i.m_nTileColorRed
                                                                 + ") TILE G(" + i.m_nTileColorGreen
                                                                 + ") TILE B(" + i.m_nTileColorBlue
                                                                 + ") SENDm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);

                                    if (i.m_arrTileFrameDrawType != null)
                                    {
                                        string drawTypes = "";
                                        foreach (FRAME_DRAW_TYPE type in i.m_arrTileFrameDrawType)
                                        {
                                            UInt32 dw = (UInt32)type;
                                            drawTypes += (" " + dw);
                                        }
                                        LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - TILE DRAW TYPE(" + drawTypes + ")m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                                    }
                                    else
                                    {
                                        LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - m_arrTileFrameDrawType is nullm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case ZALNORO_REQ_TYPE.ZALNORO_UPDATE_FULLSCREEN:
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_VMD_FULLSCREEN_PACKET)));

                        SC_VMD_FULLSCREEN_PACKET pkt = new SC_VMD_FULLSCREEN_PACKET();

                        // If the first item is not exactly a VmdFullScreenInfo, a default
                        // full-screen packet is still sent.
                        if (typeof(VmdFullScreenInfo) == ReqObj.m_lstData[0].GetType())
                        {
                            VmdFullScreenInfo item = (VmdFullScreenInfo)ReqObj.m_lstData[0];
                            pkt.m_nMonitorIndex = item.m_nMonitorIndex;
                            pkt.m_nTileIndex = item.m_nTileIndex;
                            pkt.m_CameraUuid = item.m_CameraUuid;
                            pkt.m_bFullScreen = item.m_bFullScreen;
                            pkt.m_bFullScreenMediaClose = item.m_bFullScreenMediaClose;
                            if (INI_VALUE.LOG_LEVEL > 1) { LogManager.OutputDebugString("ZalnoroSession.Request() -MONITOR_INDEX(" + item.m_nMonitorIndex + ") TILE_INDEX(" + item.m_nTileIndex + ") CAMERA_UID(" + item.m_CameraUuid + ") B_FULLSCREEN(" + item.m_bFullScreen + ") B_FULLSCREEN_MDEIACLOSE(" + item.m_bFullScreenMediaClose + ") SENDm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND); }
                        }
                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                    }
                    break;
                // 타이디안 화면 분할 중 머지 요청
                case ZALNORO_REQ_TYPE.ZALNORO_UPDATE_MERGE:
                    {
                        var pkt = new SC_ZALNORO_MERGE_PACKET();

                        // An empty list breaks out with SendPacket still null, so the request
                        // returns RES_INVALID_REQUEST.
                        if (ReqObj.m_lstData.Count <= 0)
                            break;

                        // Example: three VmdMergeInfo items give MergeMonitorCount 3 and a
                        // three-entry array filled in list order; an item of any other type makes
                        // the cast throw.
                        pkt.MergeMonitorCount = (uint)ReqObj.m_lstData.Count;
                        pkt.m_lstMergeInfo = new structVmdMergeInfo[pkt.MergeMonitorCount];

                        int idx = 0;
                        foreach (var i in ReqObj.m_lstData)
                        {
                            VmdMergeInfo item = (VmdMergeInfo)i;
                            pkt.m_lstMergeInfo[idx].nMonitorIndex = item.nMonitorIndex;
                            pkt.m_lstMergeInfo[idx].nWidthResizeRatio = item.nWidthResizeRatio;
                            pkt.m_lstMergeInfo[idx].nHeightResizeRatio = item.nHeightResizeRatio;
                            pkt.m_lstMergeInfo[idx].nRow = item.nRow;
                            pkt.m_lstMergeInfo[idx].nColumn = item.nColumn;
                            idx++;
                        }

                        var dataBuffer = pkt.Serialize(); // byte[]

                        var header = new SC_HEADER_PACKET();
                        int headerSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        // The merge body's length depends on how many entries it has, so it is
                        // serialized first, and the serialized length, not a struct size, goes
                        // into the header.
                        header.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, dataBuffer.Length);

                        // 데이터가 바이트 작업을 요구해서. 헤더도 마샬링을 통해서 바이트화 시킴.
                        byte[] headerBytes = new byte[headerSize];
                        // The header struct is copied into unmanaged memory and back into a byte
                        // array to get its exact marshalled layout, and the memory is freed right
                        // after. Passing false is fine because the block is freshly allocated and
                        // holds no earlier structure.
                        IntPtr headerPtr = Marshal.AllocHGlobal(headerSize);
                        Marshal.StructureToPtr(header, headerPtr, false);
                        Marshal.Copy(headerPtr, headerBytes, 0, headerSize);
                        Marshal.FreeHGlobal(headerPtr);

                        // 헤더와 데이터 합체.
                        byte[] WholeBuffer = new byte[headerSize + dataBuffer.Length];
                        // The frame is the header bytes followed at once by the serialized body,
                        // so the body size in the header matches the bytes that follow it.
                        Buffer.BlockCopy(headerBytes, 0, WholeBuffer, 0, headerSize);
                        Buffer.BlockCopy(dataBuffer, 0, WholeBuffer, headerSize, dataBuffer.Length);
                        SendPacket = WholeBuffer;

                        if (INI_VALUE.LOG_LEVEL > 1)
                        {
                            foreach (var i in pkt.m_lstMergeInfo)
                            {
                                LogManager.OutputDebugString("ZalnoroSession.Request() -MonitorIndex(" + i.nMonitorIndex
                                                               + ") WidthResizeRatio(" + i.nWidthResizeRatio
                                                               + ") HeightResizeRatio(" + i.nHeightResizeRatio
                                                               + ") Row(" + i.nRow
                                                               + ") Column(" + i.nColumn
                                                               + ") SENDm_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                            }
                        }
                    }
                    break;

                case ZALNORO_REQ_TYPE.ZALNORO_PLAYBACK_CONTROL:

                    // The sub-command chooses between the display packet and the control packet,
                    // and both read only the first data item; any other sub-command sends nothing.
                    if ((int)ReqObj.m_nSubCommand == (int)ZALNORO_PLAYBACK_COMMAND.ZALNORO_PLAYBACK_DISPLAY) // 일반 재생
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_VMD_PLAYBACK_DISPLAY_PACKET)));

                        SC_VMD_PLAYBACK_DISPLAY_PACKET pkt = new SC_VMD_PLAYBACK_DISPLAY_PACKET();

                        CameraPlaybackItem item = (CameraPlaybackItem)ReqObj.m_lstData[0];
                        pkt.m_nMonitorIndex = (int)item.m_nMonitorIndex;
                        pkt.m_nTileIndex = (int)item.m_nTileIndex;
                        pkt.m_nDeviceUID = (int)item.m_nDeviceUID;
                        pkt.m_nCameraUID = (int)item.m_nCameraUID;
                        pkt.m_nTrackID = item.m_nTrackID;
                        pkt.m_TimeList = item.m_TimeList;

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                    }
                    else if ((int)ReqObj.m_nSubCommand == (int)ZALNORO_PLAYBACK_COMMAND.ZALNORO_PLAYBACK_CONTROL) // 재생 포즈도 지원
                    {
                        sPacket = new SC_HEADER_PACKET();
                        nHeaderSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
                        sPacket.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, Marshal.SizeOf(typeof(SC_VMD_PLAYBACK_CONTROL_PACKET)));

                        SC_VMD_PLAYBACK_CONTROL_PACKET pkt = new SC_VMD_PLAYBACK_CONTROL_PACKET();

                        CameraPlaybackControlItem item = (CameraPlaybackControlItem)ReqObj.m_lstData[0];
                        pkt.m_nMonitorIndex = (int)item.m_nMonitorIndex;
                        pkt.m_nTileIndex = (int)item.m_nTileIndex;
                        pkt.m_nDeviceUID = (int)item.m_nDeviceUID;
                        pkt.m_nCameraUID = (int)item.m_nCameraUID;
                        pkt.m_nTrackID = item.m_nTrackID;
                        // The control value goes through Convert.ToInt32 before the cast to
                        // MEDIA_CONTROL, so any value that Convert accepts is taken.
                        pkt.m_nControl = (MEDIA_CONTROL)Convert.ToInt32(item.m_nControl);
                        pkt.m_nSpeed = item.m_nSpeed;
                        pkt.m_TimeList = item.m_TimeList;

                        SendPacket = SC_HEADER_PACKET.Binary_StructuresToBytes(sPacket, pkt);
                    }
                    else
                    {
                    }
                    break;

                case ZALNORO_REQ_TYPE.ZALNORO_FAST_FORWARD_REALTIME:
                    // None of these branches builds a packet, so every fast-forward request ends
                    // in RES_INVALID_REQUEST.
                    if ((int)ReqObj.m_nSubCommand == (int)ZALNORO_PLAYBACK_COMMAND.ZALNORO_FAST_FORWARD_PLAYBACK) // 재생, 일시 정지, 배속 재생
                    {

                    }
                    else if ((int)ReqObj.m_nSubCommand == (int)ZALNORO_PLAYBACK_COMMAND.ZALNORO_FAST_FORWARD_TOLIVE) // 라이브 전환
                    {

                    }
                    else if ((int)ReqObj.m_nSubCommand == (int)ZALNORO_PLAYBACK_COMMAND.ZALNORO_DISPLAY_MONITOR_RECORDED_DATA) // 녹화된 데이터 모니터 출력
                    {
                    }
                    else if ((int)ReqObj.m_nSubCommand == (int)ZALNORO_PLAYBACK_COMMAND.ZALNORO_DISPLAY_MONITOR_RECORDED_REQUEST_NAS)
                    {
                    }
                    break;
                default:
                    break;
            }

            if (SendPacket == null)
                return (int)RES_CODE.RES_INVALID_REQUEST;

            // Hands the bytes to the base for sending on the current client; OnSent disposes the
            // packet afterwards.
            packet = new NetworkLib.SendPacket(Client, SendPacket);
            this.BeginSend(packet, true);
            string format = String.Format("{0}{1}){2}", "REQ_TYPE." + ReqObj.m_nCommand.ToString(), ", SUB_REQ_TYPE." + ReqObj.m_nSubCommand, "");
            LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() -" + format + "m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.Request() - ++++++EXIT++++++")); }

            // Zero only means the frame was passed to BeginSend; any reply arrives later through
            // OnReceived and D_OnResponse.
            return 0;
        }

        /// <summary>
        /// Builds the complete frame for the layout commands. Each ZalnoroMonitorLayoutInfo becomes
        /// one layout entry with its monitor index, tile pattern and tile list, and the result is
        /// serialized behind a header whose body size is the serialized length.
        /// </summary>
        private byte[] GetMonitorLayoutCommandBytes(RequestObj ReqObj, bool isMonitorRefresh)
        {
            var data = new CS_ZALNORO_MONITOR_LAYOUT_TILE_DISPLAY_PACKET();
            data.DataCount = (uint)ReqObj.m_lstData.Count;
            // PacketType 0 goes with SUB_ENHANCED, where Request passes true, and 1 with
            // SUB_REQ_GENERAL.
            data.PacketType = isMonitorRefresh ? (ushort)0 : (ushort)1;
            // Example: two layout items give DataCount 2 and a two-entry array; an item with five
            // tiles gets VideosCount 5 and a five-element VideoList.
            data.Layouts = new CS_ZALNORO_MONITOR_LAYOUT_PACKET[data.DataCount];

            int idx = 0;
            foreach (ZalnoroMonitorLayoutInfo p in ReqObj.m_lstData)
            {
                var cams = new CS_ZALNORO_MONITOR_LAYOUT_PACKET();
                cams.MonitorIndex = p.m_nMonitorIndex;
                cams.TilePattern = p.m_nPattern;
                cams.VideosCount = (uint)p.Tiles.Count;
                cams.VideoList = p.Tiles.ToArray();

                data.Layouts[idx] = cams;

                idx++;
            }

            var dataBuffer = data.Serialize(); // byte[]

            var header = new SC_HEADER_PACKET();
            int headerSize = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
            header.SetHeader((UInt32)0, CS_PACKET_TYPE.PT_REQUEST_MSG, ReqObj, dataBuffer.Length);

            // 데이터가 바이트 작업을 요구해서. 헤더도 마샬링을 통해서 바이트화 시킴.
            byte[] headerBytes = new byte[headerSize];
            // Header marshalling and joining work the same way as in the merge command in Request.
            IntPtr headerPtr = Marshal.AllocHGlobal(headerSize);
            Marshal.StructureToPtr(header, headerPtr, false);
            Marshal.Copy(headerPtr, headerBytes, 0, headerSize);
            Marshal.FreeHGlobal(headerPtr);

            // 헤더와 데이터 합체.
            byte[] WholeBuffer = new byte[headerSize + dataBuffer.Length];
            Buffer.BlockCopy(headerBytes, 0, WholeBuffer, 0, headerSize);
            Buffer.BlockCopy(dataBuffer, 0, WholeBuffer, headerSize, dataBuffer.Length);

            

            // Only logging follows, because the frame is already complete.
            if (INI_VALUE.LOG_LEVEL > 1)
            {
                foreach (var p in data.Layouts)
                {
                    if (p.VideoList != null)
                    {


                        string camUids = "";
                        foreach (var video in p.VideoList)
                        {
                            camUids += " " + video.CameraUuid;
                        }
                        LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - CamUID:" + camUids + " m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                        LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - MonitorIndex: " + p.MonitorIndex + " m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                        LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - Pattern: " + p.TilePattern + " m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                    }
                    else
                    {
                        LogManager.OutputDebugString("[SEND]ZalnoroSession.Request() - m_arrCamUID is null m_strAddress(" + m_strAddress + ")", SUB_LOG_TYPE.LOG_SEND);
                    }
                }
            }
            return WholeBuffer;
        }
        #endregion
        #endregion

        /// <summary>
        /// Sends a heartbeat request only when the link is up and at least ZALNORO_TIME_OUT
        /// milliseconds have passed since the last heartbeat was built; in every other case it
        /// returns without sending.
        /// </summary>
        public void SendHeartBeat()
        {
            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.SendHeartBeat() - ++++++ENTER++++++")); }

            // Example: with m_nLastSentTick at 100000, a tick of 110000 gives 10000, which is
            // under 14999, so nothing is sent; a tick of 115000 gives 15000, and a heartbeat goes
            // out.
            if (IsConnected == false || (Win32API.GetTickCount() - m_nLastSentTick) < ZALNORO_TIME_OUT)
                return;

            // A fresh sequence ID and this session's ID are attached. Request then builds the
            // heartbeat body and updates m_nLastSentTick.
            RequestObj ReqObj = new RequestObj((REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_HEART_BEAT);
            ReqObj.m_nSeqID = CommUtil.GetNextSeqID();
            ReqObj.m_nSessID = m_nSessID;

            Request(ReqObj);

            if (INI_VALUE.LOG_LEVEL > 2) { LogManager.OutputDebugString(String.Format("ZalnoroSession.SendHeartBeat() - ++++++EXIT++++++")); }
        }
    }
}
