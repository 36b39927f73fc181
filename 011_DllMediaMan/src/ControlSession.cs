/*
 * Runs the control connection to a remote media server on top of BaseSession and turns RequestObj
 * calls into framed packets (a header, a UTF-8 JSON body and optional extra bytes). Connect or
 * ConnectSSL starts an attempt, and OnConnected then sends an ASSIGN request when a registration
 * request is held, or a LOGIN otherwise. Request serializes and sends each call and records a
 * token in m_ReqQueue; OnReceived matches each JSON response to that token by sequence ID in
 * OnResponse, and raises JSON events through OnEvent. While m_bStart is set, a failed connect or a
 * dropped link leads to ReConnect, which waits, may switch between the LAN and WAN address, and
 * tries again. m_hConnectEvent lets one connect attempt run at a time, and m_nConnectRef counts
 * the attempts still waiting for a callback. SetConnectionInfo must run before the session can
 * reconnect, and SetSessionEvent must run before the connect and disconnect callbacks can fire.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Schema;

using CommonLib;
using CommonLib.Json;
using CommonLib.Network;
using IManager = CommonLib.IManager;
using NetworkLib;

using LogLib;

using Control = CommonLib.Control;

namespace DllMediaMan
{
    /// <summary>
    /// Session for the control channel: it holds the connection state, the credentials, the LAN and
    /// WAN addresses and the queue of requests that still wait for an answer.
    /// </summary>
    internal class ControlSession : BaseSession
    {        
        /// <summary>
        /// Set by Connect and ConnectSSL, and cleared by DisConnect and Dispose. ReConnect,
        /// OnConnected and OnDisConnected read it to decide whether to retry or to stop.
        /// </summary>
        private bool m_bStart = false;
        /// <summary>
        /// Set only by ConnectToRegister, and only for a REGISTER/ASSIGN request. While it is
        /// non-null, IsRegistering is true: OnConnected then sends ASSIGN instead of LOGIN, and a
        /// failed connect is not retried.
        /// </summary>
        public RequestObj           m_RegReq;
        /// <summary>
        /// Chooses the address that GetAddress returns. ReConnect flips it between attempts, and
        /// GetAddress clears it when no usable WAN address is stored.
        /// </summary>
        private bool                m_bUseWANAddress = false;
        /// <summary>
        /// Copied from SetConnectionInfo. After the two-minute window in ReConnect has passed, the
        /// WAN choice is reset to this value.
        /// </summary>
        private bool                m_bUseDDNS = false;
        /// <summary>
        /// STAT_INIT after DisConnect, STAT_CONNECTING while an attempt runs, and STAT_CONNECTED
        /// once OnConnected succeeds. ReConnect changes the address only while it still reads
        /// STAT_CONNECTING.
        /// </summary>
        private SESSION_STAT        m_nRemoteStatus = SESSION_STAT.STAT_INIT;
        private ManualResetEvent    m_hExitEvent;
        /// <summary>
        /// Gate that lets one connect attempt run at a time. It starts signaled, each Connect or
        /// ConnectSSL waits on it and resets it, and OnConnected, an early address rejection or
        /// DisConnect sets it again.
        /// </summary>
        private ManualResetEvent    m_hConnectEvent;
        /// <summary>
        /// Raised by each Connect or ConnectSSL that passes the address check. It drops when a
        /// failed or closed connection is not retried, or when ReConnect finds more than one
        /// attempt outstanding, and DisConnect forces it to zero. All changes happen under
        /// lock(this).
        /// </summary>
        private int                 m_nConnectRef = 0;       // 연결 참조횟수
        public Guid                 m_SmUuid = Guid.Empty;
        /// <summary>
        /// Credentials copied by SetLogInInfo and sent in the LogInMedia object of the LOGIN
        /// request built in OnConnected.
        /// </summary>
        private string              m_strID = "";
        private string              m_strPassword = "";
        /// <summary>
        /// Address stored by SetConnectionInfo and returned by GetAddress whenever the WAN address
        /// is not in use.
        /// </summary>
        private string              m_strLANAddress = "";
        /// <summary>
        /// GetAddress uses this only when it is longer than 8 characters, so an empty or very short
        /// value always falls back to the LAN address.
        /// </summary>
        private string              m_strWANAddress = "";
        // Event Handler
        private IManager.DeleOnResponse Fire_OnResponse;
        /// <summary>
        /// Raised from OnEvent for each event that yields an EventObj.
        /// </summary>
        private IManager.DeleOnEvent    Fire_OnEvent;
        private IManager.DeleOnMedia    Fire_OnMedia;
        /// <summary>
        /// Both start null and are filled by SetSessionEvent. Each call site checks for null first.
        /// </summary>
        private DeleOnConnected         Fire_OnConnected;
        private DeleOnDisConnected      Fire_OnDisConnected;
        // Request Q
        private RequestQueue m_ReqQueue;
        // Last Recv Tick, Last Reconnect Tick - Debug용
        private uint m_nLastRecvTick = 0;
        /// <summary>
        /// Set at every Connect, ConnectSSL, ReConnect and OnDisConnected. ReConnect measures its
        /// 120000 ms window from this value.
        /// </summary>
        private uint m_nLastReconnectTick = 0;
        //
        //  Constructor
        public ControlSession(STREAM_TYPE nSessType, Guid uuid, 
            IManager.DeleOnResponse _OnResponse,
            IManager.DeleOnEvent    _OnEvent,
            IManager.DeleOnMedia    _OnMedia)
        {
            //------------------------------
            m_bThreadPool = false;
            // Stored as uint. Key casts it back through ushort to STREAM_TYPE to build the session
            // key.
            m_nSessType = (uint) nSessType;
            m_Uuid = uuid;
            // The connect gate starts signaled, so the first Connect does not block.
            m_hExitEvent = new ManualResetEvent(false);
            m_hConnectEvent = new ManualResetEvent(true);
            // Holds a ReqToken for each sent request that expects an answer, until OnResponse pops
            // it by sequence ID.
            m_ReqQueue = new RequestQueue();
            //
            Fire_OnResponse = _OnResponse;
            Fire_OnEvent = _OnEvent;
            Fire_OnMedia = _OnMedia;
        }

        //  Destructor
        ~ControlSession()
        {
        }

        //  Releas Resource
        public override void Dispose()
        {
            // Cleared before the base teardown, so that OnConnected or OnDisConnected, if either
            // runs during teardown, sees the session as stopped and does not reconnect.
            m_bStart = false;
            base.Dispose();
            if (m_hConnectEvent != null)
            {
                // The connect gate is released here. OnConnected checks it only for null, so
                // m_bStart must already be false by this point.
                m_hConnectEvent.Dispose();
            }
        }

        /// <summary>
        /// Stores the login credentials used by the next LOGIN request. Call it before Connect,
        /// because OnConnected reads these fields.
        /// </summary>
        public void SetLogInInfo(string strID, string strPassword)
        {
            // string.Copy throws ArgumentNullException on null, so both arguments must be
            // non-null.
            m_strID = string.Copy(strID);
            m_strPassword = string.Copy(strPassword);
        }

        public void SetConnectionInfo(string strAddress, string strWANAddress, ushort nPort, bool bUseDDNS)
        {
            // Formatting through "{0}" turns a null argument into an empty string, so both address
            // fields are never null.
            m_strLANAddress = string.Format("{0}", strAddress);
            m_strWANAddress = string.Format("{0}", strWANAddress);
            m_nPort = nPort;
            m_bUseDDNS = bUseDDNS;
            // The first attempt uses the WAN address only when DDNS is enabled; otherwise it
            // starts on the LAN address.
            m_bUseWANAddress = bUseDDNS;
        }

        /// <summary>
        /// Connects for registration. An ASSIGN-style request kept here makes OnConnected send
        /// ASSIGN with its SmAssignInfo instead of logging in.
        /// </summary>
        public int ConnectToRegister(string strAddress, ushort nPort, RequestObj RegReq)
        {
            // Any other request leaves m_RegReq unchanged, so a request stored earlier still
            // applies.
            if (RegReq.m_nCommand == REQ_TYPE.REGISTER && RegReq.m_nSubCommand == SUB_REQ_TYPE.ASSIGN)
            {
                m_RegReq = RegReq;
            }

            // Returns the result of Connect; the outcome of the connection itself arrives later
            // through OnConnected.
            return this.Connect(strAddress, nPort);
        }

        // Open Control Session
        public int Connect(string strAddress, ushort nPort)
        {
            // The session is marked as started before the gate wait, so callbacks from a previous
            // attempt that finish meanwhile treat it as running.
            m_bStart = true;
            m_nRemoteStatus = SESSION_STAT.STAT_CONNECTING;
            m_nLastReconnectTick = Win32API.GetTickCount();

            // Blocks until the previous attempt has reported through OnConnected or been cancelled
            // by DisConnect. Reset then closes the gate for this attempt. The request queue is
            // cleared next, so tokens from an older connection cannot match new responses.
            m_hConnectEvent.WaitOne();
            m_hConnectEvent.Reset();

            //=========================================
            // 
            m_ReqQueue.Clear();
            //=========================================
            if (strAddress.Length == 0 || strAddress == "0.0.0.0")
            {
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[ERR] ControlSession.Connect() [IP:Port({0}:{1}), MgUUID({2})] : Invalid IP Address", strAddress, nPort, m_Uuid));
                m_hConnectEvent.Set();
                return (int)RES_CODE.ERR_CONNECT;
            }

            lock (this)
            {
                // Counts this attempt as waiting for a callback; OnConnected, OnDisConnected,
                // ReConnect or DisConnect will bring it down again.
                m_nConnectRef++;
            }

            LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                "[LOG] ConsoleSession.Connect() [IP:Port({0}:{1}), MgUUID({2})]", strAddress, nPort, m_Uuid));

            // Starts the base connect and returns its code; success or failure is reported through
            // OnConnected.
            return base.Connect(strAddress, nPort);
        }

        /// <summary>
        /// TLS version of Connect, with the same gate, queue and reference-count steps. strHostName
        /// is passed to the base ConnectSSL.
        /// </summary>
        public int ConnectSSL(string strAddress, ushort nPort, string strHostName)
        {
            // Works only when the protocol type is already TCP_TLS. Otherwise it returns -1 and
            // changes no state.
            if (m_nPtclType != PROTOCOL_TYPE.TCP_TLS)
            {
                return -1;
            }

            m_bStart = true;
            m_nRemoteStatus = SESSION_STAT.STAT_CONNECTING;
            m_nLastReconnectTick = Win32API.GetTickCount();

            m_hConnectEvent.WaitOne();
            m_hConnectEvent.Reset();

            //=========================================
            // 
            m_ReqQueue.Clear();
            //=========================================
            if (strAddress.Length == 0 || strAddress == "0.0.0.0")
            {
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[ERR] ControlSession.ConnectSSL() [IP:Port({0}:{1}), MgUUID({2})] : Invalid IP Address", strAddress, nPort, m_Uuid));
                m_hConnectEvent.Set();
                return (int)RES_CODE.ERR_CONNECT;
            }

            lock (this)
            {
                m_nConnectRef++;
            }

            LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                "[LOG] ConsoleSession.ConnectSSL() [IP:Port({0}:{1}), HostName({2}), MgUUID({3})]", strAddress, nPort, strHostName, m_Uuid));

            // ReConnect later forces the protocol type to plain TCP, so a retry after a TLS
            // connection does not use TLS.
            return base.ConnectSSL(strAddress, nPort, strHostName);
        }

        /// <summary>
        /// Stops the session. It clears the run flag and the status, closes the socket, can wait
        /// for pending callbacks, and then resets the queue, the gate and the reference count.
        /// </summary>
        public void DisConnect(bool bCheckDiconnected)
        {
            // Logs only when the session was running, so repeated calls write a single line.
            if(m_bStart)
            {
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[LOG] ConsoleSession.DisConnect() [IP:Port({0}:{1}), MgUUID({2})]", strAddress, nPort, m_Uuid));
            }
            // Cleared before Close, so that the OnDisConnected or OnConnected callbacks caused by
            // the close see the session as stopped and do not start ReConnect.
            m_bStart = false;
            m_nRemoteStatus = SESSION_STAT.STAT_INIT;
            
            base.Close();
            // When requested, waits at most 100 rounds of 10 ms, about one second, for callbacks
            // to bring m_nConnectRef down to zero.
            if (bCheckDiconnected)
            {
                int nTick = 0;
                while (nTick++ < 100)
                {
                    if (m_nConnectRef <= 0)
                    {
                        break;
                    }
                    Thread.Sleep(10);
                }
            }
            
            // Whatever the wait achieved, pending tokens are dropped, the gate is reopened and the
            // count is forced to zero, so the next Connect starts clean.
            m_ReqQueue.Clear();
            m_hConnectEvent.Set();
            lock (this)
            {
                m_nConnectRef = 0;
            }
        }

        //
        //  ReConnect
        public int ReConnect()
        {
            LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[LOG] ConsoleSession.ReConnect() [IP:Port({0}:{1}), MgUUID({2})]", strAddress, nPort, m_Uuid));

            // Waits 3000 ms in 5 ms steps before retrying, and stops waiting early when DisConnect
            // clears m_bStart. If the tick counter wraps, the current tick is smaller than the
            // start tick and the wait ends at once.
            uint nLastTick = Win32API.GetTickCount();
            uint nCurTick;
            while (m_bStart == true)
            {
                nCurTick = Win32API.GetTickCount();
                if (nCurTick < nLastTick || (nCurTick - nLastTick) >= 3000)
                {
                    break;
                }
                Thread.Sleep(5);
            }
            //=========================================
            if (!m_bStart)
            {
                // Returns 0 without a new attempt when the session was stopped during the wait.
                return 0;
            }
            // The address choice changes only when the previous attempt never reached
            // STAT_CONNECTED, that is, after a failed connect rather than after a dropped link.
            if (m_nRemoteStatus == SESSION_STAT.STAT_CONNECTING)
            {
                // 연결실패한후 2분이 경과하지 않고 로컬연결 상황에서는 automatic reconnect
                if ((long)Win32API.GetTickCount() - (long)m_nLastReconnectTick > (long)120000)
                {
                    // More than 120000 ms after m_nLastReconnectTick, the choice goes back to the
                    // DDNS setting. The long casts make the difference negative after a tick wrap,
                    // so that case falls to the toggle branch instead.
                    m_bUseWANAddress = m_bUseDDNS ? true : false;                    
                }
                else if (m_bUseWANAddress || m_strWANAddress.Length > 8)
                {
                    // Within the window, the choice alternates LAN, WAN, LAN and so on when a WAN
                    // address longer than 8 characters exists. Once the WAN address is in use, the
                    // next attempt goes back to LAN even without such an address.
                    m_bUseWANAddress = !m_bUseWANAddress;
                }
            }

            m_nRemoteStatus = SESSION_STAT.STAT_CONNECTING;
            //=========================================
            //
            m_ReqQueue.Clear();
            //=========================================

            lock (this)
            {
                // When another connect attempt is still counted, this call uses up one reference
                // and returns 25 without connecting, which leaves a single attempt in flight.
                if (m_nConnectRef > 1)
                {
                    m_nConnectRef--;
                    return 25;
                }
            }

            // The timestamp is taken just before the real attempt, so the next two-minute window
            // is measured from here.
            m_nLastReconnectTick = Win32API.GetTickCount();
            //----------------
            m_nPtclType = PROTOCOL_TYPE.TCP;

            // The protocol type was forced to plain TCP just above. The base Connect overload here
            // also receives nSSLPort.
            return base.Connect(GetAddress(), nPort, nSSLPort);
        }

        /// <summary>
        /// Returns the WAN address only while it is chosen and longer than 8 characters; otherwise
        /// it clears the WAN flag as a side effect and returns the LAN address.
        /// </summary>
        public string GetAddress()
        {
            if (m_bUseWANAddress)
            {
                if (m_strWANAddress.Length > 8)
                {
                    return m_strWANAddress;
                }
                m_bUseWANAddress = false;
            }

            return m_strLANAddress;
        }

        //
        //  IsDoneRecvPacket
        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            // The header length is the marshalled size of CS_HEADER_PACKET, and the rest of the
            // framing is measured from it.
            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            // Recv Thread 에서 호출됨
            //-------------------------------------
            if (packet.RecvLength < nHeadSize)
            {
                // Fewer bytes than a full header means the sizes cannot be read yet, so the
                // receiver keeps collecting.
                return false;
            }
            try
            {
                CS_HEADER_PACKET header = CS_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
                // The first four delimiter bytes must be 'T', 'S', 'M' and 0. Anything else closes
                // the connection, because the stream can no longer be framed.
                if (header.delimeter[0] != (byte) 'T' || header.delimeter[1] != (byte) 'S'
                    || header.delimeter[2] != (byte) 'M' || header.delimeter[3] != 0)
                {
                    LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                        "[LOG] ConsoleSession.IsDoneRecvPacket() [IP:Port({0}:{1}), MgUUID({2})] : Close by Error delimeter",
                        strAddress, nPort, m_Uuid));
                    Close();
                    return false;
                }

                // The sizes are widened to long so the sum cannot overflow. For example, a body of
                // 2,000,000,000 and an extension of 200,000,000 bytes exceed int.MaxValue, and the
                // connection is closed.
                long nBodySize = (long)header.nBodySize;
                long nExtBodySize = (long)header.nExtBodySize;
                long nTotalSize = (long)nHeadSize + nBodySize + nExtBodySize;
                if (nBodySize < 0 || nExtBodySize < 0 || nTotalSize > int.MaxValue)
                {
                    LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                        "[LOG] ConsoleSession.IsDoneRecvPacket() [IP:Port({0}:{1}), MgUUID({2})] : Close by Error packet size",
                        strAddress, nPort, m_Uuid));
                    Close();
                    return false;
                }

                // The packet size is the header plus the JSON body plus the extension bytes.
                int nPacketSize = (int)nTotalSize;
                if (packet.RecvLength < nPacketSize)
                {
                    //------------------------
                    if (packet.Length < nPacketSize)
                    {
                        // When the frame is incomplete, packet.Length is raised to the full frame
                        // size so the receiver can hold the whole packet, and false asks for more
                        // bytes.
                        packet.Length = nPacketSize;
                    }
                    return false;
                }
                // Return Done
                //------------------------
                packet.PacketLength = nPacketSize;
                return true;
            }
            catch (Exception ex)
            {
                // A header that cannot be parsed is logged and treated as incomplete; this path
                // does not close the connection.
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format("[EXCEPTION] DllMediaMan ConsoleSession.IsDoneRecvPacket() [MgUUID({0})] : {1}", m_Uuid, ex.Message));
                return false;
            }
        }

        
        //  OnConnected  : Call by Thread Pool 
        public override void OnConnected(int nErrCode, object state)
        {               
            LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                   "[LOG] ConsoleSession.OnConnected() [IP:Port({0}:{1}), MgUUID({2}), ErrorCode({3})]",
                   strAddress, nPort, m_Uuid, nErrCode));

            // Updated even when the attempt failed, so nLastRecvTick also shows the time of the
            // most recent connect result.
            m_nLastRecvTick = Win32API.GetTickCount();

            // A result that arrives after DisConnect or Dispose is ignored, and the gate stays as
            // DisConnect left it.
            if (!m_bStart || m_hConnectEvent == null) return;

            try
            {
                // Reopens the gate first, so a Connect blocked on it can go ahead whatever this
                // attempt's result is.
                m_hConnectEvent.Set();

                // On failure, the callback gets the error code before any retry.
                if (nErrCode != (int)RES_CODE.SUCCESS)
                {
                    if (Fire_OnConnected != null)
                    {
                        Fire_OnConnected(nErrCode, this);
                    }

                    // Rempte Server Connect 시도중일때
                    if (m_bStart == false || IsRegistering == true)
                    {
                        lock (this)
                        {
                            if (m_nConnectRef > 0)
                            {
                                m_nConnectRef--;
                            }
                        }
                        return;
                    }
                    // Otherwise the retry runs on this callback's thread, which is blocked for
                    // about 3 seconds by ReConnect's wait.
                    ReConnect();
                    return;
                }

                //================================================
                m_nRemoteStatus = SESSION_STAT.STAT_CONNECTED;

                // The first request on a new connection is ASSIGN when a registration request is
                // held, and LOGIN otherwise.
                RequestObj ReqObj = null;

                if (IsRegistering)
                {
                    // The ASSIGN request takes a fresh sequence ID and carries only the first
                    // SmAssignInfo found in the registration request's data; other items are not
                    // sent.
                    ReqObj = new RequestObj(REQ_TYPE.ASSIGN, SUB_REQ_TYPE.ASSIGN);
                    ReqObj.m_nSeqID = CommUtil.GetNextSeqID();

                    foreach (BaseObj baseObj in m_RegReq.m_lstData)
                    {
                        if (baseObj.GetType() == typeof(CommonLib.Control.SmAssignInfo))
                        {
                            ReqObj.m_lstData.Add(baseObj);
                            break;
                        }
                    }
                }
                else
                {
                    // The LOGIN request carries the UUID, the credentials, the session type and
                    // the model type from CommUtil.
                    ReqObj = new RequestObj(REQ_TYPE.LOGIN);

                    Control.LogInMedia loginInfo = new Control.LogInMedia();
                    loginInfo.Uuid = m_Uuid;
                    loginInfo.m_strID = m_strID;
                    loginInfo.m_strPassword = m_strPassword;
                    loginInfo.m_nSessType = (STREAM_TYPE)(ushort) SessType;
                    loginInfo.m_nClientType = CommUtil.GetModelType();
                    // The parent session ID is sent only for sessions whose type is not CONTROL.
                    if ((ushort)SessType != (ushort) STREAM_TYPE.CONTROL)
                    {
                        loginInfo.m_nParentSessID = m_nParentSessID;
                    } 

                    ReqObj.m_lstData.Add(loginInfo);
                }

                // The request then goes through Request, so its token is queued and OnResponse can
                // match the answer; for LOGIN, that answer sets m_nSessID.
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[REQ] DllMediaMan [CMD({0}, MgUUID({1})]",
                    ReqObj.m_nCommand, m_Uuid));
                //================================================
                this.Request(ReqObj);

                // Fire_OnConnected receives the success code after the first request has been
                // handed to the sender.
                if (Fire_OnConnected != null)
                {
                    Fire_OnConnected(nErrCode, this);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the thread pool never sees them.
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format("[EXCEPTION] DllMediaMan ConsoleSession.OnConnect() [IP({0}:{1}), MgUUID({2})] : {3}", m_strAddress, GetConnectPort(), m_Uuid, ex.Message));
            }
        }

        
        /// <summary>
        /// Handles a dropped link. It raises Fire_OnDisConnected and then reconnects unless the
        /// session was stopped.
        /// </summary>
        public override void OnDisConnected()
        {
            LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[LOG] ConsoleSession.OnDisConnected() [IP({0}:{1}), MgUUID({2}), SessID({3})]",
                    m_strAddress, GetConnectPort(), m_Uuid, m_nSessID));

            // Starts a new two-minute window for ReConnect's address choice.
            m_nLastReconnectTick = Win32API.GetTickCount();
            if (Fire_OnDisConnected != null)
            {
                Fire_OnDisConnected(this);
            }

            // When stopped, the drop only releases a reference, without going below zero.
            if (m_bStart == false)
            {
                lock (this)
                {
                    if (m_nConnectRef > 0)
                    {
                        m_nConnectRef--;
                    }
                }
                return;
            }

            // m_nRemoteStatus is still STAT_CONNECTED here, so ReConnect keeps the current address
            // for the first retry.
            ReConnect();
        }

        // Request Function 
        
        // 수신된 Packet 처리 (LAN Agent Thread 에서 호출됨)
        public override void OnReceived(RecvPacket packet)
        {
            // Only REQQUEST_JSON and EVENT_JSON bodies are handled. The JSON text is the UTF-8
            // decoding of nBodySize bytes that follow the header, and packets of other body types
            // are dropped.
            CS_HEADER_PACKET header = CS_HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));
            m_nLastRecvTick = Win32API.GetTickCount();
            // m_nLastRecvTick is updated for every received packet, handled or not.
            LogManager.OutputDebugString(LVL.DEBUG, this, string.Format(
                "[LOG] ControlSession.OnReceived() [{0},CMD({1}),SEQ({2}),SessID({3}),IP:Port({4}:{5}),MgUUID({6})] (CurTick({7}))",
                header.nBodyType, header.nCommand, header.nSeqID, header.nSessID, strAddress, nPort, m_Uuid, m_nLastRecvTick));
            //
            if (header.nBodyType == CS_PACKET_TYPE.REQQUEST_JSON)
            {
                // Decode Object Name:Value
                string strObject = Encoding.UTF8.GetString(packet.Buffer, nHeadSize, header.nBodySize);
                // Response
                OnResponse(header, packet, strObject);
            }
            else if (header.nBodyType == CS_PACKET_TYPE.EVENT_JSON)
            {
                // Decode Object Name:Value
                string strObject = Encoding.UTF8.GetString(packet.Buffer, nHeadSize, header.nBodySize);
                // Event
                OnEvent(header, packet, strObject);
            }
        }

        /// <summary>
        /// After a send completes: an SW_UPGRADE send refreshes m_nLastRecvTick as if data had
        /// arrived, and every sent packet is disposed.
        /// </summary>
        public override void OnSent(SendPacket packet)
        {
            if (packet.nParam == (int) REQ_TYPE.SW_UPGRADE)
            {
                m_nLastRecvTick = Win32API.GetTickCount();
            }
            packet.Dispose();
        }

        public override void OnBlockSendBuffer()
        {
        }

        /// <summary>
        /// Sets the connect and disconnect callbacks; until this is called, neither is raised.
        /// </summary>
        public void SetSessionEvent(DeleOnConnected _OnConnected, DeleOnDisConnected _OnDisConnected)
        {
            Fire_OnConnected = _OnConnected;
            Fire_OnDisConnected = _OnDisConnected;
        }

        // Request
        public int Request(RequestObj ReqObj)
        {
            byte[] btPacket = null;

            // While not connected, nothing is sent. Only MEDIA_CLOSE gets an immediate
            // ERR_COMMUNICATION response through Fire_OnResponse; other commands are just logged,
            // and every case returns ERR_COMMUNICATION.
            if (!IsConnected)
            {
                // 전문 처리 불능
                if (ReqObj.m_nCommand == REQ_TYPE.MEDIA_CLOSE)
                {
                    ReqObj.m_nResCode = RES_CODE.ERR_COMMUNICATION;
                    if (Fire_OnResponse != null)
                    {
                        Fire_OnResponse(ReqObj);
                    }
                }
                else
                {
                    LogManager.OutputDebugString(LVL.INFO, this, string.Format(
                        "(RES) [CMD({0}/{1}),SEQ({2})]", ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID) +
                        string.Format(" : IsConnected({0}),Status({1}),ConnectRef({2})", m_bConnected, m_nRemoteStatus, m_nConnectRef),
                        SUB_LOG_TYPE.CONT_NETWORK);
                }

                return (int) RES_CODE.ERR_COMMUNICATION;
            }

            try
            {
                // Each outgoing request carries the current session ID, which is set by the LOGIN
                // response.
                ReqObj.m_nSessID = m_nSessID;
                //
                switch (ReqObj.m_nCommand)
                {
                    case REQ_TYPE.LOGIN:
                        // MessageType.NONE serializes the data list through JsonContractResolver
                        // with the NONE type, with no extension bytes.
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;

                    case REQ_TYPE.GET_LIST:
                    case REQ_TYPE.GET_FILE_LIST:
                        // The thumbnail capture subcommands are serialized with the GET_FILE_LIST
                        // contract, which includes array data; other list requests use NONE.
                        if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.THUMB_CAPTURE || 
                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.THUMB_CAPTURE_FROM_FILE || 
                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.THUMB_CAPTURE_FROM_URL ||
                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.THUMB_CAPTURE_FROM_FILE_ASPECT)
                        {
                            // include array data
                            btPacket = MakeRequestPacket(ReqObj, MessageType.GET_FILE_LIST);
                        }
                        else
                        {
                            // body only
                            btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        }
                        break;

                    case REQ_TYPE.GET_CFG:
                    case REQ_TYPE.SET_CFG:
                    case REQ_TYPE.DEL_CFG:
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;

                    case REQ_TYPE.REGISTER:
                    case REQ_TYPE.ASSIGN_TEST:
                    case REQ_TYPE.ASSIGN:
                        // Registration and assignment requests are always serialized with the
                        // GET_FILE_LIST contract.
                        btPacket = MakeRequestPacket(ReqObj, MessageType.GET_FILE_LIST);
                        break;
                        
                    case REQ_TYPE.MEDIA_OPEN:
                    case REQ_TYPE.MEDIA_CLOSE:
                    case REQ_TYPE.MEDIA_PAUSE:
                    case REQ_TYPE.MEDIA_RECONNECT:
                        {
                            // A copy of the first MediaReq is sent, not the caller's object, and
                            // the original request stays queued so Res_MediaRequest can restore
                            // the local IDs.
                            Control.MediaReq mediaReq = (Control.MediaReq)ReqObj.m_lstData[0];
                            RequestObj reqObj = new RequestObj(ReqObj.m_nCommand, ReqObj.m_nSubCommand);

                            reqObj.m_nSeqID = ReqObj.m_nSeqID;
                            reqObj.m_nSessID = ReqObj.m_nSessID;
                            Control.MediaReq reqMedia = mediaReq.Copy();
                            // MEDIA_OPEN sends media ID 0; other commands send the agent's media
                            // ID in that field. For example, a close with agent ID 15 is sent with
                            // media ID 15.
                            reqMedia.m_nMediaID = (ReqObj.m_nCommand == REQ_TYPE.MEDIA_OPEN) ? 0 : mediaReq.m_nAgentMID;
                            // The agent media ID is kept only for STREAM_TYPE.MEDIA and is zeroed
                            // for other stream types.
                            reqMedia.m_nAgentMID = (mediaReq.m_nStreamType == STREAM_TYPE.MEDIA) ? mediaReq.m_nAgentMID : 0;

                            reqObj.m_lstData.Add(reqMedia);

                            if (reqObj.m_nCommand == REQ_TYPE.MEDIA_OPEN)
                            {
                                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                                    "TRACE (REQ) [CMD({0})  MediaReq.Uuid{1}),SEQ({2})]", reqObj.m_nCommand, mediaReq.Uuid, reqObj.m_nSeqID));
                            }

                            btPacket = MakeRequestPacket(reqObj, MessageType.NONE);
                        }
                        break;

                    case REQ_TYPE.MEDIA_PTZ:
                    case REQ_TYPE.MEDIA_SCREEN_SPLIT:
                    case REQ_TYPE.MEDIA_LAYOUT_CTRL:
                    case REQ_TYPE.MEDIA_DOWNLOAD_FILE:
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;

                    case REQ_TYPE.MEDIA_TALK_CONTROL:
                    case REQ_TYPE.MEDIA_TALK_DATA:
                        {
                            Control.MediaTalkCtrl mediaTalkCtrl = (Control.MediaTalkCtrl)ReqObj.m_lstData[0];
                            // Talk frames are appended as extension bytes; without frame data,
                            // only the JSON body is sent.
                            if (mediaTalkCtrl.m_btFrameData == null || mediaTalkCtrl.m_btFrameData.Length == 0)
                            {
                                // body only
                                btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                            }
                            else
                            {
                                // include array data
                                btPacket = MakeRequestPacket(ReqObj, mediaTalkCtrl.m_btFrameData, MessageType.NONE);
                            }
                        }
                        break;
                        
                    case REQ_TYPE.SYS_LOAD_EVENT:
                    case REQ_TYPE.SYS_LOAD_CONDITION:
                    case REQ_TYPE.SYS_SET_CONDITION:
                    case REQ_TYPE.SYS_LIVE_CCTV_CONTROL:
                    case REQ_TYPE.SYS_MEDIA_LOAD:
                    case REQ_TYPE.SYS_DEVICE_CMD:
                    case REQ_TYPE.STORAGE_QUOTA:
                    case REQ_TYPE.EXEC_APP:
                    case REQ_TYPE.SET_UI_CONTROL:
                    case REQ_TYPE.DEVICE_SCAN:
                    case REQ_TYPE.DEVICE_CONTROL:
                    case REQ_TYPE.CHANGE_GUIDE_RESOLUTION:
                    case REQ_TYPE.DBSERVER_RECONNECT:
                    case REQ_TYPE.GET_WATCHDOG_FILE:
                    case REQ_TYPE.SET_WATCHDOG_FILE:
                    case REQ_TYPE.GET_WATCH_DATA:
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;
                        
                    case REQ_TYPE.GET_MEDIASERVER_STATUS:
                    case REQ_TYPE.EXIT_MEDIASERVER:
                    case REQ_TYPE.LOADCONFIG_MEDIASERVER:
                    case REQ_TYPE.GET_HARDWARE_CAP:
                    case REQ_TYPE.GET_LICENSE_CAP:
                    case REQ_TYPE.GET_PROCESS_LIST:
                    case REQ_TYPE.SET_PROCESS_CTRL:
                    case REQ_TYPE.GET_SYSTEM_INFO:
                    case REQ_TYPE.SET_SYSTEM_INFO:
                    case REQ_TYPE.DBSERVER_STATUS:
                    case REQ_TYPE.GET_OPERATION_MODE_CAP:
                    case REQ_TYPE.SET_OPERATION_MODE:
                    case REQ_TYPE.DEVICE_REBOOT:
                    case REQ_TYPE.DEVICE_RESET:
                    case REQ_TYPE.REBOOT_ALL_MODULES:
                    case REQ_TYPE.REBOOT_MODULES:
                    case REQ_TYPE.RESET_MODULES:
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;

                    case REQ_TYPE.SW_UPGRADE:
                        {
                            CommonLib.Control.SwUpgrade reqObj = (CommonLib.Control.SwUpgrade)ReqObj.m_lstData[0];
                            // A file is attached only when m_bIsSendFile is set; with null,
                            // MakeRequestFilePacket sends just the JSON body.
                            btPacket = MakeRequestFilePacket(ReqObj, reqObj.m_bIsSendFile ? reqObj.m_strFileName : null, MessageType.NONE);
                        }
                        break;
                    case REQ_TYPE.ADMIN_IMPORT:
                        {
                           CommonLib.Control.CfgImport reqObj = (CommonLib.Control.CfgImport)ReqObj.m_lstData[0];
                            // The file size is measured before serialization, so the JSON carries
                            // m_nFileSize matching the bytes appended after it.
                            if (reqObj.m_strFileName != null && System.IO.File.Exists(reqObj.m_strFileName))
                            {
                                System.IO.FileStream file = new System.IO.FileStream(reqObj.m_strFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                                reqObj.m_nFileSize = (uint)file.Length;
                                file.Close();
                            }

                            btPacket = MakeRequestFilePacket(ReqObj, reqObj.m_strFileName, MessageType.NONE);
                        }
                        break;
                    case REQ_TYPE.ADMIN_EXPORT:
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;

                    case REQ_TYPE.LOAD_SERVER_CONFIG:
                        {
                            Control.MediaServerConfig msConfig = (Control.MediaServerConfig)ReqObj.m_lstData[0];
                            // A null binary blob becomes an empty array, which makes
                            // MakeRequestPacket build a body-only packet.
                            byte[] binaryData = (msConfig.m_btMsBinaryData != null) ? msConfig.m_btMsBinaryData : new byte[0];
                            btPacket = MakeRequestPacket(ReqObj, binaryData, MessageType.NONE);
                        }
                        break;

                    case REQ_TYPE.HEART_BEAT:
                        // Req_HeartBeat fills btPacket itself through the ref parameter.
                        Req_HeartBeat(ReqObj, ref btPacket);
                        break;

                    default:
                        btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
                        break;
                }

                // A null packet here returns ERR_COMMUNICATION_DATA, and no token is queued.
                if (btPacket == null)
                {
                    return (int)RES_CODE.ERR_COMMUNICATION_DATA;
                }

                //============================================
                switch (ReqObj.m_nCommand)
                {
                    case REQ_TYPE.MEDIA_PTZ:
                        {
                            // A PTZ MOVE_PTZ command is sent without a queued token, so any answer
                            // to it finds nothing to match in OnResponse; other PTZ commands are
                            // queued.
                            Control.PtzCtrl reqMedia = (Control.PtzCtrl)ReqObj.m_lstData[0];

                            if (reqMedia.m_nCommand == Control.PTZ_COMMAND.MOVE_PTZ)
                            {
                            }
                            else
                            {
                                ReqToken ReqToken = new ReqToken();
                                ReqToken.m_nSeqID = ReqObj.m_nSeqID;
                                ReqToken.m_nCommand = ReqObj.m_nCommand;
                                ReqToken.m_nSubCommand = ReqObj.m_nSubCommand;
                                ReqToken.m_ReqObj = ReqObj;

                                m_ReqQueue.PushRequest(ReqToken);
                            }
                        }
                        break;
                        
                    case REQ_TYPE.HEART_BEAT:
                        // Heartbeats are never queued, so their answers are not passed to
                        // Fire_OnResponse.
                        break;

                    default:
                        {
                            // The token keeps the caller's RequestObj, and OnResponse fills that
                            // same object with the answer.
                            ReqToken ReqToken = new ReqToken();
                            ReqToken.m_nSeqID = ReqObj.m_nSeqID;
                            ReqToken.m_nCommand = ReqObj.m_nCommand;
                            ReqToken.m_nSubCommand = ReqObj.m_nSubCommand;
                            ReqToken.m_ReqObj = ReqObj;

                            m_ReqQueue.PushRequest(ReqToken);
                        }
                        break;
                } // end of switch

                //============================================
                SendPacket sendPacket = new SendPacket(Client, btPacket);
                // nParam carries the command so OnSent can tell SW_UPGRADE sends apart.
                sendPacket.nParam = (int)ReqObj.m_nCommand;
                // The token is queued before the send starts, so a fast answer can already find
                // it.
                BeginSend(sendPacket, true);
            }
            catch (Exception ex)
            {
                // Exceptions, such as a missing or wrongly typed item in m_lstData, are logged and
                // reported as ERR_EXCEPTION. A token queued before the exception stays in the
                // queue.
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[EXCEPTION] ControlSession.Request [CMD({0}/{1}),SEQ({2})] : {3}", ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ex.Message));
                return (int)RES_CODE.ERR_EXCEPTION;
            }
            
            return 0;
        } // end of Request()

        // Request Packet
        private byte[] MakeRequestPacket(RequestObj ReqObj, MessageType msgtype)
        {
            // Body-only form of the packet builder.
            return MakeRequestPacket(ReqObj, null, msgtype);
        }
        /// <summary>
        /// Serializes the request data to JSON, writes the header with the body length and optional
        /// extension length, and appends btExtData after the body.
        /// </summary>
        private byte[] MakeRequestPacket(RequestObj ReqObj, byte[] btExtData, MessageType msgtype)
        {
            CS_HEADER_PACKET header = new CS_HEADER_PACKET();
            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            byte[] btPacket = null;
            // MessageType.ALL uses default serialization. Any other type uses indented JSON with a
            // contract resolver built for that type.
            string strJsonData = (msgtype == MessageType.ALL) ? 
                JsonConvert.SerializeObject(ReqObj.m_lstData) : 
                JsonConvert.SerializeObject(ReqObj.m_lstData, Formatting.Indented, new JsonSerializerSettings {
                        ContractResolver = new JsonContractResolver(msgtype)
                    });

            byte[] btJsonData = Encoding.UTF8.GetBytes(strJsonData);

            //===============================================
            if (btExtData == null || btExtData.Length == 0)
            {
                // body only
                header.SetHeader(ReqObj.m_nSessID, CS_PACKET_TYPE.REQQUEST_JSON, ReqObj, btJsonData.Length);
                // With no extension data, the header records only the body length.
                btPacket = CS_HEADER_PACKET.Binary_StructuresToBytes(header, btJsonData);
            }
            else
            {
                // with param
                header.SetHeader(ReqObj.m_nSessID, CS_PACKET_TYPE.REQQUEST_JSON, ReqObj, btJsonData.Length, btExtData.Length);
                // The packet is grown and the extension bytes are copied right after the body. For
                // example, with a body of 120 bytes and 4096 extra bytes, the copy starts at
                // header size + 120 and the packet ends at header size + 4216.
                btPacket = CS_HEADER_PACKET.Binary_StructuresToBytes(header, btJsonData);
                //
                Array.Resize<byte>(ref btPacket, btPacket.Length + btExtData.Length);
                Buffer.BlockCopy(btExtData, 0, btPacket, nHeadSize + header.nBodySize, btExtData.Length);
            }

            return btPacket;
        }
        
        /// <summary>
        /// Like MakeRequestPacket, but the extension bytes are the contents of a file read from
        /// disk.
        /// </summary>
        private byte[] MakeRequestFilePacket(RequestObj ReqObj, string strFileName, MessageType msgtype)
        {
            System.IO.FileStream file = null;

            // A null or empty file name gives a body-only packet; otherwise the file is opened for
            // reading, and opening throws if it does not exist.
            if (strFileName != null && strFileName != "")
            {
                file = new System.IO.FileStream(strFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }

            // The file length is cast to int, and the header declares it as the extension size.
            int nDataSize = (file != null) ? (int) file.Length : 0;

            CS_HEADER_PACKET header = new CS_HEADER_PACKET();
            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            string strJsonData = (msgtype == MessageType.ALL) ?
                JsonConvert.SerializeObject(ReqObj.m_lstData) :
                JsonConvert.SerializeObject(ReqObj.m_lstData, Formatting.Indented, new JsonSerializerSettings {
                        ContractResolver = new JsonContractResolver(msgtype)
                });
            
            byte[] btJsonData = Encoding.UTF8.GetBytes(strJsonData);

            //===============================================
            header.SetHeader(ReqObj.m_nSessID, CS_PACKET_TYPE.REQQUEST_JSON, ReqObj, btJsonData.Length, nDataSize);
            byte[] btPacket = CS_HEADER_PACKET.Binary_StructuresToBytes(header, btJsonData);

            if (nDataSize > 0)
            {
                Array.Resize<byte>(ref btPacket, btPacket.Length + nDataSize);
                // The file contents are read straight into the packet after the JSON body, at
                // header size + body size.
                file.Read(btPacket, nHeadSize + header.nBodySize, nDataSize);
            }
            if (file != null)
            {
                // The file stream is closed in every case that opened one.
                file.Close();
            }

            return btPacket;
        }

        // OnResponse : LAN Agent Thread 에서 호출됨
        public int OnResponse(CS_HEADER_PACKET header, RecvPacket packet, string strJson)
        {
            // The subcommand takes part in the match only for SYS_DEVICE_CMD; for every other
            // command it is passed as 0.
            SUB_REQ_TYPE ReqSubCmd = (header.nCommand != (ushort) REQ_TYPE.SYS_DEVICE_CMD) ? 
                (SUB_REQ_TYPE) 0 : (SUB_REQ_TYPE) header.nSubCommand;
            ReqToken ReqToken = m_ReqQueue.PopRequest(header.nSeqID, (REQ_TYPE)header.nCommand, ReqSubCmd);
            
            // A response with no matching token is dropped with ERR_SEQ_ID, and no callback is
            // raised.
            if (ReqToken == null)
            {
                return (int)RES_CODE.ERR_SEQ_ID;
            }

            // The answer is written into the object the caller passed to Request, so the callback
            // receives that same instance.
            RequestObj ResObj = ReqToken.m_ReqObj;

            switch (header.nCommand)
            {
                case (ushort)REQ_TYPE.LOGIN:
                    // The LOGIN response supplies the session ID that Request stamps on every
                    // later request.
                    m_nSessID = header.nSessID;
                    MakeReponseObject(header, strJson, ref ResObj);
                    break;
                    
                case (ushort) REQ_TYPE.GET_LIST:
                case (ushort) REQ_TYPE.GET_CFG:
                case (ushort) REQ_TYPE.GET_FILE_LIST:
                case (ushort)REQ_TYPE.DEVICE_SCAN:

                    MakeReponseObject(header, strJson, ref ResObj);
                    break;
                    
                case (ushort)REQ_TYPE.SET_CFG:
                    // A SERVER_DISCONNECTED result for SET_CFG is partial. The token is queued
                    // again with a new tick, the callback is skipped and the method returns early,
                    // so a later answer with the same sequence ID completes the request.
                    if (header.nResCode == unchecked((ushort)RES_CODE.SERVER_DISCONNECTED))
                    {
                        // A single MediaGateway item in the request is removed, so only the parsed
                        // answer is appended.
                        if (ResObj.m_lstData.Count == 1 && ResObj.m_lstData[0].GetType() == typeof(CommonLib.Channels.MediaGateway))
                        {
                            ResObj.m_lstData.Clear();
                        }
                        MakeReponseObject(header, strJson, ref ResObj, true);
                        ReqToken.m_tRegTick = CommonLib.Win32API.GetTickCount();
                        m_ReqQueue.PushRequest(ReqToken);
                        return (int)RES_CODE.SERVER_DISCONNECTED;
                    }
                    else
                    {
                        // In append mode, the request's own items stay and the parsed items are
                        // added after them.
                        MakeReponseObject(header, strJson, ref ResObj, true);
                    }
                    break;

                case (ushort)REQ_TYPE.REGISTER:
                case (ushort)REQ_TYPE.DEL_CFG:
                case (ushort)REQ_TYPE.ASSIGN_TEST:
                case (ushort)REQ_TYPE.ASSIGN:
                    MakeReponseObject(header, strJson, ref ResObj);
                    break;

                case (ushort) REQ_TYPE.MEDIA_OPEN:
                case (ushort) REQ_TYPE.MEDIA_CLOSE:
                case (ushort) REQ_TYPE.MEDIA_PAUSE:
                case (ushort) REQ_TYPE.MEDIA_RECONNECT:
                    Res_MediaRequest(header, strJson, ref ResObj);
                    break;

                case (ushort) REQ_TYPE.MEDIA_TALK_CONTROL:
                case (ushort) REQ_TYPE.SYS_LOAD_EVENT: 
                case (ushort) REQ_TYPE.GET_SYSTEM_INFO: 
                case (ushort) REQ_TYPE.GET_MEDIASERVER_STATUS:
                case (ushort) REQ_TYPE.EXIT_MEDIASERVER:
                case (ushort) REQ_TYPE.GET_HARDWARE_CAP:
                case (ushort) REQ_TYPE.GET_LICENSE_CAP:
                case (ushort) REQ_TYPE.MEDIA_PTZ: 
                case (ushort) REQ_TYPE.MEDIA_SCREEN_SPLIT: 
                case (ushort) REQ_TYPE.MEDIA_LAYOUT_CTRL: 
                case (ushort) REQ_TYPE.SYS_LOAD_CONDITION: 
                case (ushort) REQ_TYPE.SYS_SET_CONDITION: 
                case (ushort) REQ_TYPE.SYS_LIVE_CCTV_CONTROL: 
                case (ushort)REQ_TYPE.GET_WATCHDOG_FILE:
                case (ushort)REQ_TYPE.SET_WATCHDOG_FILE:
                case (ushort)REQ_TYPE.STORAGE_QUOTA:
                case (ushort) REQ_TYPE.EXEC_APP: 
                case (ushort) REQ_TYPE.LOADCONFIG_MEDIASERVER: 
                case (ushort) REQ_TYPE.STREAM_INFO_NOTIFY:
                case (ushort) REQ_TYPE.STREAM_LIST_NOTIFY: 
                    MakeReponseObject(header, strJson, ref ResObj);
                    break;

                case (ushort) REQ_TYPE.SET_PROCESS_CTRL:
                case (ushort) REQ_TYPE.SET_SYSTEM_INFO: 
                    // On SERVER_BUSY, the token goes back into the queue for a later answer, and
                    // the callback gets a copy, so the queued object stays unchanged.
                    if (header.nResCode == unchecked((ushort)RES_CODE.SERVER_BUSY))
                    {
                        ReqToken.m_tRegTick = CommonLib.Win32API.GetTickCount();
                        m_ReqQueue.PushRequest(ReqToken);
                        ResObj = ResObj.Copy();
                    }
                    MakeReponseObject(header, strJson, ref ResObj);
                    break;
                    
                case (ushort) REQ_TYPE.GET_PROCESS_LIST: 
                case (ushort) REQ_TYPE.GET_OPERATION_MODE_CAP: 
                case (ushort) REQ_TYPE.DBSERVER_STATUS: 
                case (ushort) REQ_TYPE.SYS_DEVICE_CMD: 
                case (ushort) REQ_TYPE.SET_UI_CONTROL: 
                case (ushort) REQ_TYPE.DEVICE_CONTROL:    
                case (ushort) REQ_TYPE.CHANGE_GUIDE_RESOLUTION:    
                case (ushort) REQ_TYPE.DBSERVER_RECONNECT: 
                case (ushort)REQ_TYPE.GET_WATCH_DATA:
                case (ushort)REQ_TYPE.GET_LOG_LEVEL:
                case (ushort)REQ_TYPE.SET_LOG_LEVEL:
                    MakeReponseObject(header, strJson, ref ResObj);
                    break;

                case (ushort) REQ_TYPE.THUMB_CAPTURE:
                {
                    byte[] btThumb = new byte[0];
                    // The thumbnail image is carried in the extension bytes after the JSON body
                    // and is attached to the first parsed Thumbnail item.
                    MakeReponseObject(header, packet.Buffer, strJson, ref ResObj, ref btThumb);
                    CommonLib.Control.Thumbnail thumbObj = (CommonLib.Control.Thumbnail)ResObj.m_lstData[0];

                    thumbObj.m_btImage = btThumb;
                    }
                    break;

                case (ushort) REQ_TYPE.ADMIN_IMPORT:
                case (ushort) REQ_TYPE.SW_UPGRADE:
                {
                    // Same busy handling as for the process and system info commands: requeue the
                    // token and answer with a copy.
                    if (header.nResCode == unchecked((ushort)RES_CODE.SERVER_BUSY))
                    {
                        ReqToken.m_tRegTick = CommonLib.Win32API.GetTickCount();
                        m_ReqQueue.PushRequest(ReqToken);
                        ResObj = ResObj.Copy();
                    }

                    MakeReponseObject(header, strJson, ref ResObj);
                }
                    break;

                case (ushort) REQ_TYPE.ADMIN_EXPORT:
                    // A busy export only requeues the token and reports the busy result from a
                    // copy.
                    if (header.nResCode == unchecked((ushort)RES_CODE.SERVER_BUSY))
                    {
                        ReqToken.m_tRegTick = CommonLib.Win32API.GetTickCount();
                        m_ReqQueue.PushRequest(ReqToken);
                        ResObj = ResObj.Copy();

                        MakeReponseObject(header, strJson, ref ResObj);
                    }
                    else
                    {
                        // The target file name is read from the request before
                        // MakeReponseFileObject clears the list, and the extension bytes are then
                        // saved to that file.
                        Control.CfgExport reqObj = (Control.CfgExport)ResObj.m_lstData[0];
                        MakeReponseFileObject(header, packet.Buffer, strJson, ref ResObj, reqObj.m_strFileName);
                    }
                    break;

                case (ushort) REQ_TYPE.LOAD_SERVER_CONFIG:
                    {
                        Control.MediaServerConfig msgConfig;
                        if (header.nResCode == unchecked((ushort)RES_CODE.SERVER_BUSY))
                        {
                            ReqToken.m_tRegTick = CommonLib.Win32API.GetTickCount();
                            m_ReqQueue.PushRequest(ReqToken);
                            ResObj = ResObj.Copy();
                        }

                        // The binary configuration in the extension bytes is copied into the first
                        // parsed MediaServerConfig.
                        byte[] binaryData = new byte[0];
                        MakeReponseObject(header, packet.Buffer, strJson, ref ResObj, ref binaryData);
                        msgConfig = (Control.MediaServerConfig)ResObj.m_lstData[0];
                        msgConfig.m_btMsBinaryData = binaryData;
                    }
                    break;
                
                default:
                    MakeReponseObject(header, strJson, ref ResObj);
                    break;

            }

            // 명령 Response Recv CallBack
            if (Fire_OnResponse != null)
            {
                // Raised once for each matched answer, after the command-specific handling.
                Fire_OnResponse(ResObj);
            }

            // LOGIN
            if (header.nCommand == (ushort) REQ_TYPE.LOGIN && header.nResCode == (ushort) RES_CODE.ERR_AUTHORITY)
            {
                // A LOGIN refused with ERR_AUTHORITY closes the connection after the callback has
                // reported the refusal.
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[LOG] ConsoleSession.OnResponse() [IP:Port({0}:{1}), MgUUID({2})] : close by RES_CODE.ERR_AUTHORITY",
                    strAddress, nPort, m_Uuid));
                Close();
            }

            // Each path that reaches here returns SUCCESS, whatever result code the server sent.
            return (int)RES_CODE.SUCCESS;
        }

        // MakeReponseObject
        private void MakeReponseObject(CS_HEADER_PACKET header, string strJson, ref RequestObj ResObj)
        {
            // Replaces the request's data with the parsed answer.
            MakeReponseObject(header, strJson, ref ResObj, false);
        }

        /// <summary>
        /// Sets the session ID and the server's result code, then parses the JSON into BaseObj
        /// items with JsonObjectConverter. It clears the existing data first unless bAppend is set.
        /// </summary>
        private void MakeReponseObject(CS_HEADER_PACKET header, string strJson, ref RequestObj ResObj, bool bAppend)
        {
            ResObj.m_nSessID = m_nSessID;
            ResObj.m_nResCode = (RES_CODE) header.nResCode;

            try
            {
                List<BaseObj> lstObj;
                lstObj = JsonConvert.DeserializeObject<List<BaseObj>>(strJson, new JsonObjectConverter());
                // A null parse result leaves the data list untouched, but the result code has
                // already been set.
                if (lstObj == null)
                {
                    return;
                }

                if (!bAppend)
                {
                    ResObj.m_lstData.Clear();
                }
                ResObj.m_lstData.AddRange(lstObj);
            }
            catch (Exception exp)
            {
                // A parse failure is logged and reported as ERR_COMMUNICATION_DATA, and the data
                // list keeps whatever it held before.
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[EXCEPTION] ConsoleSession.MakeReponseObject() [[CMD({0}/{1}), IP:Port({2}:{3}), MgUUID({4})] : Error JsonConvert.DeserializeObject\n{5}",
                    ResObj.m_nCommand, ResObj.m_nSubCommand, strAddress, nPort, m_Uuid, exp.Message));

                ResObj.m_nSessID = m_nSessID;
                ResObj.m_nResCode = RES_CODE.ERR_COMMUNICATION_DATA;
            }
        }

        // MakeReponseObject
        private void MakeReponseObject(CS_HEADER_PACKET header, byte[] btPacket , string strJson , ref RequestObj ResObj, ref byte[] btData)
        {
            MakeReponseObject(header, strJson, ref ResObj);
            
            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            if (header.nExtBodySize > 0)
            {
                // with external param
                if (btData == null)
                {
                    // btData is sized to exactly nExtBodySize, allocated when null or resized
                    // otherwise. The callers pass an empty array, which the resize grows.
                    btData = new byte[header.nExtBodySize];
                }
                else if (btData.Length != header.nExtBodySize)
                {
                    Array.Resize<byte>(ref btData, header.nExtBodySize);
                }
                // The copy starts at header size + body size, the same place where the sender
                // appended the extension bytes.
                Buffer.BlockCopy(btPacket, nHeadSize + header.nBodySize, btData, 0, header.nExtBodySize);
            }
        }

        /// <summary>
        /// Parses the JSON, then writes the extension bytes to strFileName through
        /// CommUtil.SaveFile.
        /// </summary>
        private void MakeReponseFileObject(CS_HEADER_PACKET header, byte[] btPacket, string strJson, ref RequestObj ResObj, string strFileName)
        {
            MakeReponseObject(header, strJson, ref ResObj);

            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            if (header.nExtBodySize > 0)
            {
                // with external param
                int nRes = CommUtil.SaveFile(strFileName, btPacket, nHeadSize + header.nBodySize, header.nExtBodySize);
                // The save result replaces the result code only when the server reported SUCCESS,
                // so a server error is never hidden by a successful save.
                if (ResObj.m_nResCode == RES_CODE.SUCCESS)
                {
                    ResObj.m_nResCode = (RES_CODE)nRes;
                }
            }
        }

        // OnEvent
        public int OnEvent(CS_HEADER_PACKET header, RecvPacket packet, string strJson)
        {
            EventObj EvtObj = null;

            switch ((EVENT_TYPE) header.nCommand)
            {
                // Discovered devices are stamped with this session's UUID as the media server and
                // with the MEDIA_SERVER unit type.
                case EVENT_TYPE.EVT_SYS_DEVICE_DISCOVERED :
                    EvtObj = MakeEventObject(header, strJson);
                    if (EvtObj != null)
                    {
                        ((Control.DeviceIpScan)EvtObj.m_lstData[0]).m_MediaServerUuid = m_Uuid;
                        ((Control.DeviceIpScan)EvtObj.m_lstData[0]).m_nUnitType = CHANNEL_TYPE.MEDIA_SERVER;
                    }
                    break;

                case EVENT_TYPE.REPORT_TALK_STREAM:
                    EvtObj = MakeEventObject(header, strJson);
                    break;

                case EVENT_TYPE.EVT_MEDIA_VIDEO_LOSS_BEG :
                case EVENT_TYPE.EVT_MEDIA_VIDEO_LOSS_END :
                case EVENT_TYPE.EVT_MEDIA_CONNECTION_FAILED :
                case EVENT_TYPE.EVT_MEDIA_CONNECTION_TIMEOUT :
                case EVENT_TYPE.EVT_MEDIA_CONNECTION_BEG :
                case EVENT_TYPE.EVT_MEDIA_CONNECTION_END :
                case EVENT_TYPE.EVT_MEDIA_NO_MEDIA_FILE :
                case EVENT_TYPE.MEDIA_TALK_CTRL_NOTIFY:
                case EVENT_TYPE.MEDIA_TALK_CTRL_REQUEST:
                case EVENT_TYPE.STORAGE_NOTIFY:
                case EVENT_TYPE.SYSTEM_APPSTATUS:
                    EvtObj = MakeEventObject(header, strJson);
                    break;
                    
                case EVENT_TYPE.UPGRADE_SW:
                    EvtObj = MakeEventObject(header, strJson);
                    if (EvtObj != null)
                    {
                        // For software upgrade events, m_nParam is set to the media ID of the
                        // first item, read as a MediaReq.
                        EvtObj.m_nParam = (int) ((Control.MediaReq)EvtObj.m_lstData[0]).m_nMediaID;
                    }
                    break;

                case EVENT_TYPE.EVT_SYS_REPORT_STATUS:
                    EvtObj = MakeEventObject(header, strJson);
                    if (EvtObj != null)
                    {
                        // For status reports, m_nParam is set to the media ID of the first item,
                        // read as a MediaCtrl.
                        EvtObj.m_nParam = (int) ((Control.MediaCtrl)EvtObj.m_lstData[0]).m_nMediaID;
                    }
                    break;

                case EVENT_TYPE.MEDIA_STREAM_DISCONNECT :
                case EVENT_TYPE.EVT_SYS_EXIT_MEDIASERVER :
                case EVENT_TYPE.REPORT_MEDIA_STORAGE_ERROR :
                case EVENT_TYPE.REPORT_RECORD_STARTING :
                case EVENT_TYPE.REPORT_REC_SUCCESS :
                case EVENT_TYPE.REPORT_REC_FAIL :
                    EvtObj = MakeEventObject(header, strJson);
                    break;

                case EVENT_TYPE.REPORT_SERVER_CONFIG:
                {
                    byte[] binaryData = new byte[0];
                    // The binary server configuration in the extension bytes is attached to the
                    // first parsed MediaServerConfig.
                    EvtObj = MakeEventObject(header, packet.Buffer, strJson, ref binaryData);
                    CommonLib.Control.MediaServerConfig msConfig = (CommonLib.Control.MediaServerConfig)EvtObj.m_lstData[0];
                    msConfig.m_btMsBinaryData = binaryData;
                }
                    break;

                // Analytics events produce no EventObj, so no callback is raised for them.
                case EVENT_TYPE.REPORT_MEDIA_ANALYTICS_EVENT:
                    break;

                // REPORT_DBSERVER_STATUS falls through to the default handling.
                case EVENT_TYPE.REPORT_DBSERVER_STATUS: 

                default:
                    EvtObj = MakeEventObject(header, strJson);
                    break;
            } //

            // Event Recv CallBack
            if (EvtObj != null && Fire_OnEvent != null)
            {
                // Raised only when an event object was built and a handler is set.
                Fire_OnEvent(EvtObj);
            }

            return (int)RES_CODE.SUCCESS;
        }

        // MakeEventObject
        private EventObj MakeEventObject(CS_HEADER_PACKET header, string strJson)
        {
            EventObj EvtObj = new EventObj((EVENT_TYPE) header.nCommand, (CommonLib.SUB_EVENT_TYPE)header.nSubCommand);
            EvtObj.m_nSessID = m_nSessID;
            EvtObj.m_nResCode = (RES_CODE)header.nResCode;

            try
            {
                List<BaseObj> lstObj;
                lstObj = JsonConvert.DeserializeObject<List<BaseObj>>(strJson, new JsonObjectConverter());

                // The event's UUID and parent UUID are taken from the first parsed item; an empty
                // list leaves them at their defaults.
                if (lstObj != null && lstObj.Count > 0)
                {
                    // Object's Uuid in List
                    BaseObj tmpOj = lstObj[0];
                    EvtObj.m_Uuid = tmpOj.Uuid;
                    EvtObj.m_ParentUuid = tmpOj.ParentUuid;
                    //
                    EvtObj.m_lstData.AddRange(lstObj);
                }
            }
            catch (Exception exp)
            {
                LogManager.OutputDebugString(LVL.ERROR, this, string.Format(
                    "[EXCEPTION] ConsoleSession.MakeReponseObject() [[EVT({0}/{1}), IP:Port({2}:{3}), MgUUID({4})] : Error JsonConvert.DeserializeObject\n{5}",
                    EvtObj.m_nCommand, EvtObj.m_nSubCommand, strAddress, nPort, m_Uuid, exp.Message));

                // A parse failure still returns the event, with an empty data list, so
                // Fire_OnEvent is still raised for it.
                return EvtObj;
            }

            return EvtObj;
        }

        // MakeEventObject
        private EventObj MakeEventObject(CS_HEADER_PACKET header, byte[] btPacket, string strJson, ref byte[] btData)
        {
            // String Json
            EventObj EvtObj = MakeEventObject(header, strJson);

            int nHeadSize = Marshal.SizeOf(typeof(CS_HEADER_PACKET));

            if (header.nExtBodySize > 0)
            {
                // with external param
                if (btData == null)
                {
                    btData = new byte[header.nExtBodySize];
                }
                else if (btData.Length != header.nExtBodySize)
                {
                    Array.Resize<byte>(ref btData, header.nExtBodySize);
                }
                Buffer.BlockCopy(btPacket, nHeadSize + header.nBodySize, btData, 0, header.nExtBodySize);
            }

            return EvtObj;
        }

        /// <summary>
        /// Returns the queued requests of one type, as chosen by RequestQueue.PeekRequest.
        /// </summary>
        public List<RequestObj> PeekRequestQueue(REQ_TYPE nReqType)
        {
            return m_ReqQueue.PeekRequest(nReqType);
        }

        /// <summary>
        /// Sends one heartbeat with a fresh sequence ID when connected; Request queues no token for
        /// it, so its answer is not reported.
        /// </summary>
        public void SendHeartBeat()
        {
            if (!IsConnected) return;

            uint nCurTick = Win32API.GetTickCount();
            //////////////////////////////////////////////////////////////////////////
            // Request Heart-Beat Message
            //
            CommonLib.RequestObj ReqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.HEART_BEAT);
            ReqObj.m_nSeqID = CommUtil.GetNextSeqID();
            ReqObj.m_nSessID = this.m_nSessID;

            // Null Heart Beat Packet Send
            LogManager.OutputDebugString(LVL.HEAT, this, string.Format(
                "[LOG] ControlSession.SendHeartBeat() [SEQ({0}), SessID({1}), IP:Port({2}:{3}), MgUUID({4})] Send Heartbeat (CurTick({5}/{6}), LastRecvTick({7}), ReqQueue({8}))", 
                ReqObj.m_nSeqID, this.nSessID, strAddress, nPort, m_Uuid, nCurTick, Win32API.GetTickCount(), m_nLastRecvTick, m_ReqQueue.Count));
            // The returned code is not used, and a heartbeat before connection has already
            // returned above.
            Request(ReqObj);
            //////////////////////////////////////////////////////////////////////////
        }

        public override string Key
        {
            // The key joins the session type name and the UUID with an underscore, for example
            // "CONTROL_" followed by the GUID.
            get { return ((STREAM_TYPE)(ushort)m_nSessType).ToString() + "_" + m_Uuid.ToString(); }
        }

        public bool bStart
        {
            get { return m_bStart; }
        }

        public SESSION_STAT nRemoteStatus
        {
            get { return m_nRemoteStatus; }
        }

        public uint nLastRecvTick
        {
            get { return m_nLastRecvTick; }
        }

        public uint nLastReconnectTick
        {
            get { return m_nLastReconnectTick; }
        }

        public string strWANAddress
        {
            get { return m_strWANAddress; }
        }

        public int nConnectRef
        {
            get { return m_nConnectRef; }
        }

        public bool IsRegistering
        {
            // True exactly while m_RegReq is set, which only ConnectToRegister does.
            get 
            {
                if (m_RegReq != null) return true;
                return false; 
            }
        }

        //---------------------------------------------------------------------------
        // Assign & Management

        // OnResponse for Request Function
        private void Res_MediaRequest(CS_HEADER_PACKET header, string json, ref RequestObj ResObj)
        {
            // The caller's MediaReq is saved before the list is cleared and the answer is parsed
            // into it.
            CommonLib.Control.MediaReq reqObj = (CommonLib.Control.MediaReq)ResObj.m_lstData[0];
            ResObj.m_lstData.Clear();
            MakeReponseObject(header, json, ref ResObj);
            // When the answer contains no items, the original request object is put back, so the
            // callback always receives a MediaReq.
            if (ResObj.m_lstData.Count == 0)
            {
                ResObj.m_lstData.Add(reqObj);
                return;
            }

            CommonLib.Control.MediaReq resObj = (CommonLib.Control.MediaReq)ResObj.m_lstData[0];
            // The server's media ID becomes the agent media ID, and the local media, screen and
            // tile IDs are restored. For example, a request with media ID 7 answered with media ID
            // 42 ends with agent ID 42 and media ID 7.
            resObj.m_nAgentMID = resObj.m_nMediaID;
            resObj.m_nMediaID = reqObj.m_nMediaID;
            resObj.m_nScreenID = reqObj.m_nScreenID;
            resObj.m_nTileID = reqObj.m_nTileID;
        }

        // MakeRequestPacket Function
        private void Req_HeartBeat(RequestObj ReqObj, ref byte[] btPacket)
        {
            // Reuses a HeartBeat object already in the request if it comes first in the list;
            // otherwise a new one is created.
            CommonLib.Control.HeartBeat heartBeat = (ReqObj.m_lstData.Count > 0 && ReqObj.m_lstData[0].GetType() == typeof(CommonLib.Control.HeartBeat)) ? 
                (CommonLib.Control.HeartBeat)ReqObj.m_lstData[0] : new CommonLib.Control.HeartBeat();

            heartBeat.Uuid = m_Uuid;
            // The heartbeat is stamped with this session's UUID, the current tick and the NORMAL
            // type, and it replaces the request's whole data list.
            heartBeat.m_nTime = Win32API.GetTickCount();
            heartBeat.m_nHeartbeatType = (uint) HEARTBEAT_TYPE.NORMAL;

            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData.Add(heartBeat);

            btPacket = MakeRequestPacket(ReqObj, MessageType.NONE);
        }


        // MakeEventObject Function
        private void Event_VideoLossEnd(string json, ref EventObj EvtObj)
        {
        }
    }
}
