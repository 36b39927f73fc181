/*
 * Runs a client connection to an IPV proxy server that exchanges XML messages framed by an 8-byte
 * header: a 4-byte type code followed by a 4-byte payload length. Request turns a RequestObj into
 * XML, frames it, stores it in m_dicReqQueue under its sequence id, sends it and starts a
 * five-second timeout thread. OnReceived reads each frame's code and parses the XML. It either
 * pairs the message with a pending request, removing it and reporting through OnResponse and the
 * response delegate, or reports it as an unsolicited event through OnEvent and the event delegate.
 * Connect, ReConnect and OnConnected share m_hCnxDoneEvent so that a new connect attempt waits for
 * the previous one's result, and m_bStart decides whether a failed or dropped connection is
 * retried.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

using CommonLib;
using NetworkLib;
using CommonLib_Xsd;
using IManager = CommonLib.IManager;

namespace DllIPVProxy
{
    //클라이언트 세션
    class ControlSession:BaseSession
    {
        //서버 xml data 요청후 응답 보관용 큐
        Dictionary<UInt32, RequestObj> m_dicReqQueue;
        //Thread Lock
        Object m_lockReqQueue = null;

        //xml
        XMLMaker xmlMaker = new XMLMaker();
        XMLParser xmlParser = new XMLParser();

        /// <summary>
        /// True from Connect until DisConnect; while it is true, a failed connect or a disconnect
        /// leads to ReConnect, and while it is false ReConnect returns 513 at once.
        /// </summary>
        bool m_bStart = false;

        STREAM_TYPE m_nSessType = STREAM_TYPE.STREAM_VIDEO;		// 세션타입
        UInt32 m_nUID = 0;							// 기기 UID
        string m_strID = "";						// 로그인 ID
        string m_strPassword = "";					// 로그인 PW
        /// <summary>
        /// Set to connecting by Connect and ReConnect and to disconnected by DisConnect.
        /// </summary>
        REMOTE_STAT m_nRemoteStatus = REMOTE_STAT.STAT_INIT;	// 서버 연결 상태 관련

        /// <summary>
        /// Only the finalizer signals this event; ReConnect waits on it for the retry delay, so
        /// setting it ends the delay early with 65535 and abandons that retry.
        /// </summary>
        ManualResetEvent m_hExitEvent = null;		// Exit Event		
        /// <summary>
        /// Starts signalled so the first Connect does not block; Connect and ReConnect wait on it
        /// and then reset it before calling base.Connect, and OnConnected sets it again when that
        /// attempt's result arrives, so the next attempt waits for the previous one to finish.
        /// </summary>
        ManualResetEvent m_hCnxDoneEvent = null;	// 서버에 접속 끝났을 때

        /// <summary>
        /// OnResponse calls this without a null check, so the constructor must receive a non-null
        /// delegate.
        /// </summary>
        IManager.DeleOnResponse D_OnResponse = null;	// Response Callback function
        /// <summary>
        /// OnEvent calls this without a null check for every event type it forwards.
        /// </summary>
        IManager.DeleOnEvent D_OnEvent = null;			// Event Callback function
        /// <summary>
        /// Filled by SetSessionEvent after construction; OnConnected and OnDisConnected check both
        /// delegates for null before calling them.
        /// </summary>
        DeleOnConnected D_OnConnected = null;		// Connect 시 Callback function
        DeleOnDisConnected D_OnDisConnected = null;	// DisConnect 시 Callback function

        /// <summary>
        /// Static, so the address and port last passed to Connect by any instance are shared by
        /// every ControlSession.
        /// </summary>
        private static String innerAddress = String.Empty;
        private static UInt16 innerPort = 0;

        /// <summary>
        /// SendHeartBeat measures elapsed ticks from this value, which starts at 0.
        /// </summary>
        uint m_nLastSentTick = 0;

        // Constructors
        public ControlSession(STREAM_TYPE nSessType, UInt32 nUID, IManager.DeleOnResponse _OnResponse, IManager.DeleOnEvent _OnEvent)
        {
            // Stores the session type, device UID and the response and event delegates; the
            // connect and disconnect delegates come later through SetSessionEvent. The exit event
            // starts unsignalled and the connect-done event starts signalled.
            m_nSessType = nSessType;
            m_nUID = nUID;
            m_hExitEvent = new ManualResetEvent(false);
            m_hCnxDoneEvent = new ManualResetEvent(true);

            //서버 xml response queue
            m_dicReqQueue = new Dictionary<UInt32, RequestObj>();
            m_lockReqQueue = new object();

            D_OnResponse = _OnResponse;
            D_OnEvent = _OnEvent;
        }

        ~ControlSession()
        {
            // Signalling the exit event makes any ReConnect still waiting out its retry delay
            // return 65535 instead of connecting again.
            m_hExitEvent.Set();
        }

        //데이터 수신완료 검사
        protected override Boolean IsDoneRecvPacket(RecvPacket packet)
        {
            //Connect 패킷 검사
            int r_size = Marshal.SizeOf(typeof(HEADER_PACKET));
            // A frame is complete only when the whole header plus the payload length it declares
            // has arrived. For example, if r_size is 8 and the header says 100, the method returns
            // false until RecvLength reaches 108. While fewer than r_size bytes are buffered, the
            // size cannot be read yet.
            if (packet.RecvLength < r_size)
                return false;

            try
            {
                HEADER_PACKET Header = HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
                // Rejects negative sizes and sizes whose sum with the header would overflow int;
                // with r_size 8, a Header.Size of int.MaxValue - 7 would wrap negative in the
                // comparisons below and is refused here.
                if (Header.Size < 0 || Header.Size > int.MaxValue - r_size)
                    return false;
                if (packet.RecvLength < r_size + Header.Size)
                {
                    // Raises packet.Length to the full frame size when it is smaller, then reports
                    // the frame as incomplete so more bytes are awaited.
                    if (packet.Length < r_size + Header.Size)
                        packet.Length = r_size + Header.Size;
                    return false;
                }
                // Records header plus payload as this frame's length before reporting it complete.
                packet.PacketLength = r_size + Header.Size;
                return true;
            }
            catch (Exception e)
            {
                // A header that cannot be read is treated as an incomplete frame rather than an
                // error.
                return false;
            }
        }
        //Connect 요청직후 접속 결과 Callback
        //접속실패시 비동기적으로 Connet 재시도
        //Callback NULL 이 아니면 외부로 Response 발생
        public override void OnConnected(int nErrCode, Object state)
        {
            // Setting this first lets a Connect or ReConnect waiting on m_hCnxDoneEvent proceed,
            // whether this attempt succeeded or failed.
            m_hCnxDoneEvent.Set();

            // ReConnect runs on this same callback thread, so on failure the connected delegate
            // below is called only after the retry delay and the next connect call have returned,
            // and it still receives the original error code.
            if (nErrCode != 0)
                ReConnect();

            if (D_OnConnected != null)
                D_OnConnected(nErrCode, this);
        }

        //접속끊김 처리 함수
        //접속종료시 Callback 함수 유무에 따라 Callback 발생
        //접속종료시 Strat 상태이면 접속요청 비동기적 발생
        public override void OnDisConnected()
        {
            // The disconnected delegate is told first, then a session that is still started waits
            // out the retry delay and reconnects on this thread.
            if (D_OnDisConnected != null)
                D_OnDisConnected(this);


            if (m_bStart)
                ReConnect();
        }

        //재접속 대기 시간 후 서버 Connect 다시수행
        public int ReConnect()
        {
            // Retries are refused with 513 once DisConnect or no Connect has left m_bStart false.
            if (!m_bStart)
                return 513;

            // Waits INI_VALUE.VMD_RECONNECT_TIME seconds, for example 3 gives a 3000 ms wait; if
            // the exit event is signalled during the wait the retry is abandoned with 65535.
            if (m_hExitEvent.WaitOne(INI_VALUE.VMD_RECONNECT_TIME * 1000, false) == true)
                return 65535;

            m_nRemoteStatus = REMOTE_STAT.STAT_CONNECTING;
            // Blocks until the previous connect attempt has reported through OnConnected, then
            // resets the event so the next OnConnected releases the following attempt. Clearing
            // the queue drops pending requests, so their timeout threads later find nothing and
            // report nothing.
            m_hCnxDoneEvent.WaitOne();
            m_hCnxDoneEvent.Reset();
            m_dicReqQueue.Clear();

            // 서버에 접속되어 있으면 종료
            if (IsConnected) return CommDef.ERR_OK;

            // 잠시 대기 - 서버에 다시 붙을 시간을 벌어주자...
            Thread.Sleep(1);

            // Connect
            return base.Connect(m_strAddress, (int)m_nPort, null);
        }

        //서버에서 받은 데이터 처리
        public override void OnReceived(RecvPacket packet)
        {
            //Request response header 값 read
            HEADER_PACKET Header = HEADER_PACKET.Read_BytesToHeader(packet.Buffer);
            // Each frame is the 8-byte header followed by Header.Size bytes of XML; the payload is
            // copied into bData and dispatched on Header.Code. Replies to requests are paired with
            // the matching pending RequestObj, while server pushes become EventObj instances.
            int r_size = Marshal.SizeOf(typeof(HEADER_PACKET));

            byte[] bData = new byte[Header.Size];
            IntPtr dataPtr = Marshal.AllocHGlobal(Header.Size);
            // The payload is read from byte 8, directly after the type and size fields written by
            // Binary_StructuresToBytes.
            Marshal.Copy(packet.Buffer, 8, dataPtr, Header.Size);
            Marshal.Copy(dataPtr, bData, 0, Header.Size);
            Marshal.FreeHGlobal(dataPtr);

            //byte[] to string conversion
            string strMsg = Encoding.Default.GetString(bData);
            // Only the directory-info branch uses this UTF-8 text; every other branch hands the
            // raw bytes to XMLParser.
            string utf8string = Encoding.UTF8.GetString(bData);

            EventObj EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_PROXY, SUB_EVENT_TYPE.SUB_EVT_VIDEO);
            RequestObj ReqObj = null;
            EvtObj = null;

            // Writes the enum name of the received code to debug output.
            Debug.WriteLine((IPV_REQ_TYPE)Header.Code);

            //Request Response 검색후 처리
            switch (Header.Code)
            {
                // A login ack takes the first pending login request, changes its command to the
                // ack, replaces its data with the parsed reply, and sets the result code from
                // Confirm. An ack with no pending login request is dropped without any callback.
                case (int)IPV_REQ_TYPE.IPV_LOGIN_ACK:
                    ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_LOGIN);
                    if (null != ReqObj)
                    {
                        ReqObj.m_nCommand = REQ_TYPE.DATA_ACK_LOGIN;

                        ackLogin _ackLogin = xmlParser.ParserAckLoginData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperAckLogin(_ackLogin));

                        if (!_ackLogin.Confirm)
                            ReqObj.m_nResCode = RES_CODE.ERRCODE_LOGINFAIL;
                        else
                            ReqObj.m_nResCode = RES_CODE.ERRCODE_OK;

                        OnResponse(ReqObj);
                    }
                    break;
                // Server-info and unit-list acks follow the same pattern as login: with no pending
                // request of the matching type the reply is discarded.
                case (int)IPV_REQ_TYPE.IPV_SERVER_INFO_ACK:
                    ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_SERVER_INFO);
                    if (null != ReqObj)
                    {
                        ReqObj.m_nCommand = REQ_TYPE.DATA_ACK_SERVER_INFO;

                        ackServerInfo _ackServerInfo = xmlParser.ParserAckServerInfoData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperAckServerInfo(_ackServerInfo));

                        OnResponse(ReqObj);
                    }
                    break;
                case (int)IPV_REQ_TYPE.IPV_UNIT_LIST_ACK:
                    ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_UNIT_LIST);
                    if (null != ReqObj)
                    {
                        ReqObj.m_nCommand = REQ_TYPE.DATA_ACK_UNIT_LIST;

                        ackUnitList _ackUnitList = xmlParser.ParserAckUnitListData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperAckUnitList(_ackUnitList));

                        OnResponse(ReqObj);
                    }
                    break;
                // A unit-list push is never paired with a request; it always becomes an event.
                case (int)IPV_REQ_TYPE.IPV_SEND_UNIT_LIST:
                    EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_UNIT_LIST, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                    sendUnitList sendunitlist = xmlParser.ParserSendUnitListData(bData);
                    EvtObj.m_lstData.Add(new WrapperSendUnitList(sendunitlist));

                    OnEvent(EvtObj);
                    break;
                case (int)IPV_REQ_TYPE.IPV_SEND_WIN_UNIT:
                    EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_UNIT, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                    sendWinUnit sendwinunit = xmlParser.ParserSendWinUnitData(bData);
                    EvtObj.m_lstData.Add(new WrapperSendWinUnit(sendwinunit));

                    OnEvent(EvtObj);
                    break;
                // A window-top message answers a pending win-top request if there is one;
                // otherwise the same parsed data is raised as a win-top event.
                case (int)IPV_REQ_TYPE.IPV_SEND_WIN_TOP:
                    ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_WIN_TOP);
                    if (null != ReqObj)
                    {
                        sendWinTop sendwintop = xmlParser.ParserSendWinTopData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperSendWinTop(sendwintop));

                        OnResponse(ReqObj);
                    }
                    else
                    {
                        EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_TOP, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                        sendWinTop sendwintop = xmlParser.ParserSendWinTopData(bData);
                        EvtObj.m_lstData.Add(new WrapperSendWinTop(sendwintop));

                        OnEvent(EvtObj);
                    }
                    break;
                // A destroy notice is matched by window handle against pending win-close requests;
                // the matched request keeps its own data and command when reported, and an
                // unmatched notice becomes a destroy event.
                case (int)IPV_REQ_TYPE.IPV_SEND_WIN_DESTROY:
                    sendWinDestroy sendwindestroy = xmlParser.ParserSendWinDestroyData(bData);
                    ReqObj = GetRequestQueueData(sendwindestroy.hwnd, false);
                    if (null != ReqObj)
                    {
                        OnResponse(ReqObj);
                    }
                    else
                    {
                        EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_DESTROY, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                        EvtObj.m_lstData.Add(new WrapperSendWinDestroy(sendwindestroy));

                        OnEvent(EvtObj);
                    }
                    break;
                case (int)IPV_REQ_TYPE.IPV_SEND_WIN_CREATE:
                    sendWinCreate sendwincreate = xmlParser.ParserSendWinCreateData(bData);
                    // For unitType "1" the window is identified by its path, otherwise by its
                    // naming value; together with the rectangle this finds either the pending
                    // win-create or the pending netpc-create request.
                    if (sendwincreate.WinUnit.unitType == "1")
                        ReqObj = GetRequestQueueData(sendwincreate.WinUnit.path, (double)sendwincreate.WinUnit.rect.x, (double)sendwincreate.WinUnit.rect.y, (double)sendwincreate.WinUnit.rect.width, (double)sendwincreate.WinUnit.rect.height);
                    else
                        ReqObj = GetRequestQueueData(sendwincreate.WinUnit.naming, (double)sendwincreate.WinUnit.rect.x, (double)sendwincreate.WinUnit.rect.y, (double)sendwincreate.WinUnit.rect.width, (double)sendwincreate.WinUnit.rect.height);
                    if (null != ReqObj)
                    {
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperSendWinCreate(sendwincreate));

                        OnResponse(ReqObj);
                    }
                    else
                    {
                        EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_CREATE, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                        EvtObj.m_lstData.Add(new WrapperSendWinCreate(sendwincreate));

                        OnEvent(EvtObj);
                    }
                    break;
                case (int)IPV_REQ_TYPE.IPV_SEND_WIN_TEXT:
                    EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_TEXT, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                    sendWinText sendwintext = xmlParser.ParserSendWinTextData(bData);
                    EvtObj.m_lstData.Add(new WrapperSendWinText(sendwintext));

                    OnEvent(EvtObj);
                    break;
                // A netpc list reply is offered to a pending add, then modify, then delete
                // request, in that order. Only the first kind found is answered, and with none
                // pending the list is raised as an event.
                case (int)IPV_REQ_TYPE.IPV_SEND_NETPC_LIST:
                    if (null != (ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_NETPC_ADD)))
                    {
                        sendNetPcList netpclist = xmlParser.ParserSendNetPcListData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperSendNetPcList(netpclist));

                        OnResponse(ReqObj);
                    }
                    else if (null != (ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_NETPC_MODIFY)))
                    {
                        sendNetPcList netpclist = xmlParser.ParserSendNetPcListData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperSendNetPcList(netpclist));

                        OnResponse(ReqObj);
                    }
                    else if (null != (ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_NETPC_DELETE)))
                    {
                        sendNetPcList netpclist = xmlParser.ParserSendNetPcListData(bData);
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperSendNetPcList(netpclist));

                        OnResponse(ReqObj);
                    }
                    else
                    {
                        EvtObj = new EventObj(EVENT_TYPE.EVT_DATA_IPV_SEND_NETPC_LIST, SUB_EVENT_TYPE.SUB_EVT_IPV_PROXY);
                        sendNetPcList netpclist = xmlParser.ParserSendNetPcListData(bData);
                        EvtObj.m_lstData.Add(new WrapperSendNetPcList(netpclist));

                        OnEvent(EvtObj);
                    }
                    break;

                // Directory info is deserialized from the UTF-8 text before looking for a pending
                // request, and is dropped when none is found.
                case (int)IPV_REQ_TYPE.IPV_DIR_INFO_ACK:
                    ackDirInfo ack_dir_info = ackDirInfo.Deserialize(utf8string);
                    ReqObj = GetRequestQueueData(REQ_TYPE.DATA_REQ_DIR_INFO);
                    if (null != ReqObj)
                    {
                        ReqObj.m_lstData.Clear();
                        ReqObj.m_lstData.Add(new WrapperAckDirInfo(ack_dir_info));

                        OnResponse(ReqObj);
                    }
                    break;
            }
        }

        //서버 요청 xml queue 보관용 함수
        public Boolean SetRequestQueueData(RequestObj ReqObj)
        {
            // A second request with a sequence id already in the queue is refused with false and
            // the first entry stays; Request does not check this result and still sends the
            // packet.
            if (!m_dicReqQueue.ContainsKey(ReqObj.m_nSeqID))
            {
                m_dicReqQueue.Add(ReqObj.m_nSeqID, ReqObj);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first pending request whose command equals the given type and removes it
        /// from the queue, or null. When several share a type, whichever the dictionary enumeration
        /// reaches first is taken.
        /// </summary>
        private RequestObj GetRequestQueueData(REQ_TYPE rEQ_TYPE)
        {
            lock (m_lockReqQueue)
            {
                RequestObj ReqObj = null;
                foreach (var item in m_dicReqQueue)
                {
                    if (item.Value.m_nCommand == rEQ_TYPE)
                    {
                        ReqObj = item.Value;
                        break;
                    }
                }
                if (null != ReqObj) m_dicReqQueue.Remove(ReqObj.m_nSeqID);
                return ReqObj;
            }
        }

        /// <summary>
        /// With IsSeq true the value is compared with each sequence id, which is how TimeoutThread
        /// claims its own request. With IsSeq false it is compared with the hwnd of pending
        /// win-close requests. Either way a found request is removed, so a reply and a timeout
        /// cannot both report the same request.
        /// </summary>
        private RequestObj GetRequestQueueData(UInt64 hwnd, Boolean IsSeq = false)
        {
            if (IsSeq == true)
            {
                lock (m_lockReqQueue)
                {
                    RequestObj ReqObj = null;
                    foreach (var item in m_dicReqQueue)
                    {
                        if (item.Value.m_nSeqID == hwnd)
                        {
                            ReqObj = item.Value;
                            break;
                        }
                    }
                    if (null != ReqObj) m_dicReqQueue.Remove(ReqObj.m_nSeqID);
                    return ReqObj;
                }

            }
            else
            {
                lock (m_lockReqQueue)
                {
                    RequestObj ReqObj = null;
                    WrapperReqWinClose data;
                    foreach (var item in m_dicReqQueue)
                    {
                        if (item.Value.m_nCommand == REQ_TYPE.DATA_REQ_WIN_CLOSE)
                        {
                            // Relies on Request queuing win-close requests only when m_lstData has
                            // a first item.
                            data = item.Value.m_lstData[0] as WrapperReqWinClose;
                            if (null != data && data.reqwinclose.hwnd == hwnd)
                            {
                                ReqObj = item.Value;
                                break;
                            }
                        }
                    }
                    if (null != ReqObj) m_dicReqQueue.Remove(ReqObj.m_nSeqID);
                    return ReqObj;
                }
            }
        }

        /// <summary>
        /// Pairs a win-create reply with the pending win-create request that has the same path and
        /// rectangle, or with a pending netpc-create request that has the same name; netpc requests
        /// are matched by name alone.
        /// </summary>
        private RequestObj GetRequestQueueData(String name, double x, double y, double width, double height)
        {
            lock (m_lockReqQueue)
            {
                RequestObj ReqObj = null;
                WrapperReqWinCreate winCreate;
                WrapperReqNetPcCreate netPcCreate;
                foreach (var item in m_dicReqQueue)
                {
                    if (REQ_TYPE.DATA_REQ_WIN_CREATE == item.Value.m_nCommand)
                    {
                        winCreate = item.Value.m_lstData[0] as WrapperReqWinCreate;
                        // Backslashes in the reply's name become forward slashes before the path
                        // comparison, and the double coordinates are truncated to int, so a width
                        // of 640.9 compares equal to a requested 640.
                        if (null != winCreate && name.Replace("\\", "/") == winCreate.reqwincreate.path &&
                            (int)x == winCreate.reqwincreate.x &&
                            (int)y == winCreate.reqwincreate.y &&
                            (int)width == winCreate.reqwincreate.width &&
                            (int)height == winCreate.reqwincreate.height)
                        {
                            ReqObj = item.Value;
                            break;
                        }
                    }
                    else if (REQ_TYPE.DATA_REQ_NETPC_CREATE == item.Value.m_nCommand)
                    {
                        netPcCreate = item.Value.m_lstData[0] as WrapperReqNetPcCreate;
                        if (null != netPcCreate && name == netPcCreate.reqnetpccreate.name)
                        {
                            ReqObj = item.Value;
                            break;
                        }
                    }
                }
                if (null != ReqObj) m_dicReqQueue.Remove(ReqObj.m_nSeqID);
                return ReqObj;
            }
        }

        //응답 xml Data 처리
        int OnResponse(RequestObj ResObj)
        {
            // Applies per-command adjustments and then hands the request to D_OnResponse,
            // returning whatever that delegate returns; a login ack whose Confirm is false is
            // marked as a login failure here as well.
            RequestObj ReqObj = ResObj;

            //Request 타입 별로 분류 처리
            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.DATA_ACK_LOGIN:
                    {
                        WrapperAckLogin ackLogin = ReqObj.m_lstData[0] as WrapperAckLogin;
                        if (null != ackLogin && null != ackLogin.acklogin && !ackLogin.acklogin.Confirm)
                        {
                            ReqObj.m_nResCode = RES_CODE.ERRCODE_LOGINFAIL;
                        }
                    }
                    break;
                case REQ_TYPE.DATA_ACK_SERVER_INFO:

                    break;
                case REQ_TYPE.DATA_ACK_UNIT_LIST:
                    WrapperAckUnitList _ackUnitList = ReqObj.m_lstData[0] as WrapperAckUnitList;
                    ReqObj.m_lstData.Add(_ackUnitList);
                    break;
                case REQ_TYPE.DATA_REQ_SERVER_INFO:

                    break;
            }

            //Delegate response function 호출
            return D_OnResponse(ReqObj);
        }

        //응답 xml Data 처리
        int OnEvent(EventObj EvtObj)
        {
            //Event 타입 별로 분류 처리
            WrapperSendWinCreate winCreate;
            // Forwards most event types to D_OnEvent and always returns ERR_OK; create and destroy
            // events go out only when their first data item is the expected wrapper.
            WrapperSendWinDestroy winDestroy;
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.EVT_CONNECT:
                    // Before a connect event is forwarded, the first pending connect request is
                    // removed from the queue.
                    GetRequestQueueData(REQ_TYPE.REQ_CONNECT);
                    D_OnEvent(EvtObj);
                    break;
                case EVENT_TYPE.EVT_DISCONNECT:
                    D_OnEvent(EvtObj);
                    break;
                case EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_TOP:
                    D_OnEvent(EvtObj);
                    break;
                case EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_UNIT:
                    D_OnEvent(EvtObj);
                    break;
                case EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_CREATE:
                    winCreate = EvtObj.m_lstData[0] as WrapperSendWinCreate;
                    if (null != winCreate)
                    {
                        D_OnEvent(EvtObj);
                    }
                    break;
                case EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_DESTROY:
                    winDestroy = EvtObj.m_lstData[0] as WrapperSendWinDestroy;
                    if (null != winDestroy)
                    {
                        D_OnEvent(EvtObj);
                    }
                    break;
                case EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_TEXT:
                    D_OnEvent(EvtObj);
                    break;
                // Unit-list pushes stop here: OnReceived builds the event, but it is not passed to
                // D_OnEvent.
                case EVENT_TYPE.EVT_DATA_IPV_SEND_UNIT_LIST:

                    break;
                case EVENT_TYPE.EVT_DATA_IPV_SEND_NETPC_LIST:
                    D_OnEvent(EvtObj);
                    break;
            }

            return CommDef.ERR_OK;
        }

        /// <summary>
        /// Each SendPacket is disposed once its send has completed.
        /// </summary>
        public override void OnSent(SendPacket packet)
        {
            packet.Dispose();
        }

        public override void OnBlockSendBuffer()
        {
        }

        //기기 UID 반환
        public UInt32 nUID
        {
            get { return m_nUID; }
        }

        //세션 고유번호 반환
        public Guid Uuid
        {
            get { return m_Uuid; }
        }

        //세션 Type
        public STREAM_TYPE nSessType
        {
            get { return m_nSessType; }
        }

        //delegate 초기화
        public void SetSessionEvent(DeleOnConnected _OnConnected, DeleOnDisConnected _OnDisConnected)
        {
            D_OnConnected = _OnConnected;
            D_OnDisConnected = _OnDisConnected;
        }

        //서버 Connect IPV Proxy 생성시 수행
        internal int Connect(string strAddress, UInt16 nPort)
        {
            // Marks the session as started so later failures reconnect, waits for any earlier
            // attempt to report through OnConnected, resets that event for this attempt, and drops
            // pending requests before connecting.
            m_bStart = true;
            m_nRemoteStatus = REMOTE_STAT.STAT_CONNECTING;
            m_hCnxDoneEvent.WaitOne();
            m_hCnxDoneEvent.Reset();
            m_dicReqQueue.Clear();

            // inner ip & port  
            innerAddress = strAddress;
            innerPort = nPort;

            // 잠시 대기 - 서버에 다시 붙을 시간을 벌어주자...
            Thread.Sleep(1);

            // Connect
            return base.Connect(strAddress, nPort, null);
        }

        //접속 종료 함수
        public void DisConnect()
        {
            // m_bStart is cleared before closing, so a disconnect that follows does not trigger
            // ReConnect; pending requests are discarded without any response callback.
            m_bStart = false;
            m_nRemoteStatus = REMOTE_STAT.STAT_DISCONNECTED;

            base.Close();
            m_dicReqQueue.Clear();
        }
        
        //요청 함수
        //서버 발송용 byte[] Data(xml + Command)을 반환
        // @return error
        public int Request(RequestObj ReqObj)
        {
            // Returns ERR_NOTCONNECT when the socket is down. Otherwise the command's data is
            // converted to XML and framed, and in most cases the request is stored for reply
            // matching; then the frame is sent and a timeout thread is started. If the command is
            // not handled below or its first data item is missing or of the wrong wrapper type,
            // nothing is sent and 258 is returned.
            byte[] bPacketData = null;
            SendPacket packet = null;

            //연결 상태 체크
            if (!IsConnected) return (int)RES_CODE.ERR_NOTCONNECT;

            //Request type 별 처리
            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.DATA_REQ_LOGIN:
                    // Every typed command reads its payload only from m_lstData[0], checked by
                    // count and by wrapper type before use.
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqLogin)
                    {
                        reqLogin _reqLogin = (ReqObj.m_lstData[0] as WrapperReqLogin).reqlogin;
                        if (null != _reqLogin)
                        {
                            byte[] bData = xmlMaker.MakeLoginData(_reqLogin, false);
                            int type = (int)IPV_REQ_TYPE.IPV_LOGIN_REQ;
                            bPacketData = Binary_StructuresToBytes(type, bData);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_SERVER_INFO:
                    byte[] bServerInfoData = xmlMaker.MakeServerInfoData(new reqServerInfo(), false);
                    int serverInfoType = (int)IPV_REQ_TYPE.IPV_SERVER_INFO_REQ;
                    bPacketData = Binary_StructuresToBytes(serverInfoType, bServerInfoData);

                    SetRequestQueueData(ReqObj);
                    break;
                case REQ_TYPE.DATA_REQ_UNIT_LIST:
                    byte[] bUnitListData = xmlMaker.MakeUnitListData(new reqUnitList(), false);
                    int unitListType = (int)IPV_REQ_TYPE.IPV_UNIT_LIST_REQ;
                    bPacketData = Binary_StructuresToBytes(unitListType, bUnitListData);

                    SetRequestQueueData(ReqObj);
                    break;

                case REQ_TYPE.DATA_REQ_WIN_TOP:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinTop)
                    {
                        reqWinTop _reqWinTop = (ReqObj.m_lstData[0] as WrapperReqWinTop).reqwintop;
                        if (null != _reqWinTop)
                        {
                            // The Specified flags follow the XmlSerializer convention for optional
                            // values, so setting them true makes the serializer write those fields
                            // even when they hold default values.
                            _reqWinTop.hwndSpecified = true;
                            byte[] bData = xmlMaker.MakeWinTopData(_reqWinTop, false);
                            int type = (int)IPV_REQ_TYPE.IPV_WIN_TOP;
                            bPacketData = Binary_StructuresToBytes(type, bData);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_WIN_MINIMIZE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinMinimize)
                    {
                        reqWinMinimize _reqWinMinimize = (ReqObj.m_lstData[0] as WrapperReqWinMinimize).reqwinminimize;
                        if (null != _reqWinMinimize)
                        {
                            _reqWinMinimize.hwndSpecified = true;
                            byte[] bData = xmlMaker.MakeWinMinimizeData(_reqWinMinimize, false);
                            int type = (int)IPV_REQ_TYPE.IPV_WIN_MINIMIZE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, bData);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_WIN_MAXIMIZE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinMaximize)
                    {
                        reqWinMaximize _reqWinMaximize = (ReqObj.m_lstData[0] as WrapperReqWinMaximize).reqwinmaximize;
                        if (null != _reqWinMaximize)
                        {
                            _reqWinMaximize.hwndSpecified = true;
                            byte[] bData = xmlMaker.MakeWinMaximizeData(_reqWinMaximize, false);
                            int type = (int)IPV_REQ_TYPE.IPV_WIN_MAXIMIZE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, bData);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_WIN_RESTORE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinRestore)
                    {
                        reqWinRestore _reqWinRestore = (ReqObj.m_lstData[0] as WrapperReqWinRestore).reqwinrestore;
                        if (null != _reqWinRestore)
                        {
                            _reqWinRestore.hwndSpecified = true;
                            byte[] bData = xmlMaker.MakeWinRestoreData(_reqWinRestore, false);
                            int type = (int)IPV_REQ_TYPE.IPV_WIN_RESTORE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, bData);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_WIN_CLOSE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinClose)
                    {
                        reqWinClose _reqWinClose = (ReqObj.m_lstData[0] as WrapperReqWinClose).reqwinclose;
                        if (null != _reqWinClose)
                        {
                            _reqWinClose.hwndSpecified = true;
                            byte[] bData = xmlMaker.MakeWinCloseData(_reqWinClose, false);
                            int type = (int)IPV_REQ_TYPE.IPV_WIN_CLOSE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, bData);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_WIN_CLEAR:
                    byte[] bClearData = xmlMaker.MakeClearData(new reqClear(), false);
                    int clearType = (int)IPV_REQ_TYPE.IPV_WIN_CLEAR_REQ;
                    bPacketData = Binary_StructuresToBytes(clearType, bClearData);

                    SetRequestQueueData(ReqObj);
                    break;
                case REQ_TYPE.DATA_REQ_WIN_MOVE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinMove)
                    {
                        reqWinMove _reqWinMove = (ReqObj.m_lstData[0] as WrapperReqWinMove).reqwinmove;
                        if (null != _reqWinMove)
                        {
                            // Unlike the other window commands, a move request is not stored in
                            // the queue, so no reply is paired with it and its timeout thread
                            // finds nothing to report.
                            _reqWinMove.hwndSpecified = true;
                            _reqWinMove.xSpecified = true;
                            _reqWinMove.ySpecified = true;
                            _reqWinMove.widthSpecified = true;
                            _reqWinMove.heightSpecified = true;
                            byte[] bData = xmlMaker.MakeWinMoveData(_reqWinMove, false);
                            int type = (int)IPV_REQ_TYPE.IPV_WIN_MOVE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, bData);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_WIN_CREATE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqWinCreate)
                    {
                        if (ReqObj.m_lstData[0] is WrapperReqWinCreate && null != (ReqObj.m_lstData[0] as WrapperReqWinCreate).reqwincreate)
                        {
                            reqWinCreate _reqWinCreate = (ReqObj.m_lstData[0] as WrapperReqWinCreate).reqwincreate;
                            if (null != _reqWinCreate)
                            {
                                _reqWinCreate.heightSpecified = true;
                                _reqWinCreate.widthSpecified = true;
                                _reqWinCreate.xSpecified = true;
                                _reqWinCreate.ySpecified = true;
                                byte[] bData = xmlMaker.MakeWinCreateData(_reqWinCreate, false);
                                int type = (int)IPV_REQ_TYPE.IPV_WIN_CREATE_REQ;
                                bPacketData = Binary_StructuresToBytes(type, bData);

                                SetRequestQueueData(ReqObj);
                            }
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_NETPC_ADD:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperNetPc)
                    {
                        NetPc netpc = (ReqObj.m_lstData[0] as WrapperNetPc).netpc;
                        if (null != netpc)
                        {
                            // The caller's NetPc is copied field by field into a new add request;
                            // only the numeric and flag fields get Specified set, while IP, name,
                            // codec and renderer are plain references.
                            reqNetPcListAdd reqnetpcadd = new reqNetPcListAdd();
                            reqnetpcadd.IP = netpc.ip;
                            reqnetpcadd.monitorIndex = netpc.monitorIndex;
                            reqnetpcadd.name = netpc.name;
                            reqnetpcadd.osd = netpc.osd;
                            reqnetpcadd.preview = netpc.preview;
                            reqnetpcadd.scaleDenom = netpc.scaleDenom;
                            reqnetpcadd.sound = netpc.sound;
                            reqnetpcadd.videoCodec = netpc.videoCodec;
                            reqnetpcadd.videoRenderer = netpc.videoRenderer;
                            reqnetpcadd.monitorIndexSpecified = true;
                            reqnetpcadd.osdSpecified = true;
                            reqnetpcadd.previewSpecified = true;
                            reqnetpcadd.scaleDenomSpecified = true;
                            reqnetpcadd.soundSpecified = true;
                            if( null != reqnetpcadd )
                            {
                                byte[] netpclistadd = xmlMaker.MakeNetPCListAddData(reqnetpcadd, false);
                                int type = (int)IPV_REQ_TYPE.IPV_NETPC_LIST_ADD_REQ;
                                bPacketData = Binary_StructuresToBytes(type, netpclistadd);

                                SetRequestQueueData(ReqObj);
                            }
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_NETPC_DELETE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqNetPcListDelete)
                    {
                        reqNetPcListDelete reqnetpclistdelete = (ReqObj.m_lstData[0] as WrapperReqNetPcListDelete).reqnetpclistdelete;
                        if (null != reqnetpclistdelete)
                        {
                            byte[] netpclistdelete = xmlMaker.MakeNetPCListDeleteData(reqnetpclistdelete, false);
                            int type = (int)IPV_REQ_TYPE.IPV_NETPC_LIST_DELETE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, netpclistdelete);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_NETPC_MODIFY:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqNetPcListModify)
                    {
                        reqNetPcListModify reqnetpclistmodify = (ReqObj.m_lstData[0] as WrapperReqNetPcListModify).reqnetpclistmodify;
                        if (null != reqnetpclistmodify)
                        {
                            reqnetpclistmodify.monitorIndexSpecified = true;
                            reqnetpclistmodify.osdSpecified = true;
                            reqnetpclistmodify.previewSpecified = true;
                            reqnetpclistmodify.scaleDenomSpecified = true;
                            reqnetpclistmodify.soundSpecified = true;
                            byte[] netpclistmodifydata = xmlMaker.MakeNetPCListModifyData(reqnetpclistmodify, false);
                            int type = (int)IPV_REQ_TYPE.IPV_NETPC_LIST_MODIFY_REQ;
                            bPacketData = Binary_StructuresToBytes(type, netpclistmodifydata);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DATA_REQ_NETPC_CREATE:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqNetPcCreate)
                    {
                        reqNetPcCreate reqnetpccreate = (ReqObj.m_lstData[0] as WrapperReqNetPcCreate).reqnetpccreate;
                        if (null != reqnetpccreate)
                        {
                            reqnetpccreate.heightSpecified = true;
                            reqnetpccreate.widthSpecified = true;
                            reqnetpccreate.xSpecified = true;
                            reqnetpccreate.ySpecified = true;
                            byte[] netpccreatedata = xmlMaker.MakeNetPCCreateData(reqnetpccreate, false);
                            int type = (int)IPV_REQ_TYPE.IPV_NETPC_CREATE_REQ;
                            bPacketData = Binary_StructuresToBytes(type, netpccreatedata);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;

                case REQ_TYPE.DATA_REQ_DIR_INFO:
                    if (ReqObj.m_lstData.Count > 0 && null != ReqObj.m_lstData[0] as WrapperReqDirInfo)
                    {
                        reqDirInfo reqdirinfo = (ReqObj.m_lstData[0] as WrapperReqDirInfo).reqdirinfo;
                        if (null != reqdirinfo)
                        {
                            byte[] xml = xmlMaker.MakeReqDirInfoData(reqdirinfo, false);
                            int type = (int)IPV_REQ_TYPE.IPV_DIR_INFO_REQ;
                            bPacketData = Binary_StructuresToBytes(type, xml);

                            SetRequestQueueData(ReqObj);
                        }
                    }
                    break;
            }

            // No frame was built for this command, so nothing was sent.
            if (null == bPacketData) return 258;

            // The XML after the 8-byte header is decoded only for debug output.
            byte[] bSend = new byte[bPacketData.Length - 8];
            for (int i = 0; i < bPacketData.Length - 8; i++)
            {
                bSend[i] = bPacketData[i + 8];
            }
            String IPVSend = Encoding.UTF8.GetString(bSend);
            // The login request body, built from reqLogin, is not written to debug output.
            if (ReqObj.m_nCommand != REQ_TYPE.DATA_REQ_LOGIN)
                Debug.WriteLine("[SEND XML]\r\n" + IPVSend + "\r\n[SEND XML]");

            // The frame is handed to the base class for sending; OnSent disposes the packet
            // afterwards.
            packet = new SendPacket(Client, bPacketData);
            BeginSend(packet, true);

            //thread로 처리
            Thread timeout_thread = new Thread(new ParameterizedThreadStart(TimeoutThread));
            // Starts a separate thread per request, keyed by the request's sequence id, to report
            // it as timed out if no reply has removed it first.
            timeout_thread.Start(ReqObj.m_nSeqID);

            return CommDef.ERR_OK;
        }

        //5초 timeout
        private void TimeoutThread(Object SeqID)
        {
            // Sleeps five seconds, then tries to remove the request by sequence id. If a reply
            // already took it, or the queue was cleared by Connect, ReConnect or DisConnect,
            // nothing happens; otherwise the request is reported through OnResponse with
            // RES_ERR_TIMEOUT.
            Thread.Sleep(5000);
            uint nSeqID = (uint)SeqID;
            RequestObj ReqObj = GetRequestQueueData((UInt64)nSeqID, true);
            if (null == ReqObj) 
            {
                return;
            }
            ReqObj.m_nCommand = REQ_TYPE.DATA_ACK_LOGIN;
            ReqObj.m_nResCode = RES_CODE.RES_ERR_TIMEOUT;
            OnResponse(ReqObj);
        }

        // type + size 헤더와 Data를 이어 붙여서
        // Send Bytes로 변환
        private byte[] Binary_StructuresToBytes( int type, byte[] bData)
        {
            // Builds the wire frame: 4 bytes of type, 4 bytes of payload length, then the payload.
            // A 120-byte XML body gives a 128-byte array whose bytes 4 to 7 hold 120.
            int size = bData.Length;

            byte[] bPacket = new byte[8 + size];

            // type값 집어넣기
            IntPtr typePtr = Marshal.AllocHGlobal(8);
            // Each int is marshalled into an 8-byte native block and only its first 4 bytes are
            // copied, so the fields use the machine's byte order; on little-endian hardware a size
            // of 120 becomes 78 00 00 00.
            Marshal.StructureToPtr(type, typePtr, false);
            Marshal.Copy(typePtr, bPacket, 0, 4);
            Marshal.FreeHGlobal(typePtr);
            
            // size값 집어넣기
            IntPtr sizePtr = Marshal.AllocHGlobal(8);
            Marshal.StructureToPtr(size, sizePtr, false);
            Marshal.Copy(sizePtr, bPacket, 4, 4);
            Marshal.FreeHGlobal(sizePtr);


            // 문자열값 집어넣기            
            IntPtr dataPtr = Marshal.AllocHGlobal(size);
            Marshal.Copy(bData, 0, dataPtr, size);
            Marshal.Copy(dataPtr, bPacket, 8, size);
            Marshal.FreeHGlobal(dataPtr);


            // 리턴
            return bPacket;
        }

        /// <summary>
        /// Sends only while connected and once at least 14999 ms (5000 * 3 - 1) have passed since
        /// m_nLastSentTick; the uint subtraction keeps the elapsed time correct across a wrap of
        /// the tick counter. The heartbeat gets a fresh sequence id and this session's id before
        /// going through Request.
        /// </summary>
        public void SendHeartBeat()
        {
            //연결 상태 체크
            if( !( IsConnected && ( Win32API.GetTickCount() - m_nLastSentTick >= ( 5000 * 3 ) - 1 ) ) ) return ;

            RequestObj ReqObj = new RequestObj(REQ_TYPE.DATA_REQ_HEART_BEAT);
            ReqObj.m_nSeqID = CommUtil.GetNextSeqID();
            ReqObj.m_nSessID = m_nSessID;
            Request(ReqObj);

        }
    }
}
