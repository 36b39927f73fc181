/*
 * Connects a system-side input sink to the control and media sessions of media gateways. Calls to
 * Request are either handled here or routed by RequestEx to the control session of the gateway
 * that is the parent of the request's first data object. Responses, events and media come back
 * through the OnResponse, OnEvent and OnMedia delegates given to SessionCenter in Init, and are
 * passed up through m_ISystemSink. Live media goes through a queue drained by a pump thread, and a
 * heartbeat thread checks control sessions every 10 seconds. Init starts both threads and Release
 * stops them, while AcceptInput must supply a SYSTEM input before anything can reach the system
 * side.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;

using NetworkLib;

#pragma warning disable 0660, 0661

namespace DllMediaMan
{
    public partial class MediaMan : BaseMan
    {
        #region Members ...

        /// <summary>
        /// Control sessions opened only to register a gateway (MG_DIRECT). Each waits here until
        /// Res_RegisterSM matches it by local address and port. The list also serves as its own
        /// lock, and Release disconnects and clears whatever is left.
        /// </summary>
        private List<ControlSession> m_lstRegSession = new List<ControlSession>();

        /// <summary>
        /// Media objects for stream types that OnMedia does not forward directly. OnMedia fills it
        /// and Thread_PumpMedia drains it, and the queue object is the lock both sides take.
        /// </summary>
        Queue<MediaObj> m_qMediaObj = new Queue<MediaObj>();

        /// <summary>
        /// Set only by AcceptInput for a SYSTEM input, and null until then. Most upward paths
        /// return MISSING_SYSTEM_SINK_ERROR while it is null, and the media queue only fills after
        /// OnMedia has passed that check.
        /// </summary>
        private IManInputSink m_ISystemSink = null;

        /// <summary>
        /// Channel tree used to find a unit's parent gateway or management server, and the current
        /// status of each channel.
        /// </summary>
        private DataCenter m_DataCenter;

        /// <summary>
        /// Holds the control, media and multicast sessions for each gateway. It is built in Init
        /// with this manager's callbacks.
        /// </summary>
        private SessionCenter m_SessCenter;

        /// <summary>
        /// Created on the first DEVICE_AUTOSCAN START and reused after that. Release disposes it
        /// and sets it to null.
        /// </summary>
        private AutoScanClient m_AutoScan;

        /// <summary>
        /// Worker started by RequestExByThread. Release waits for it first, before it clears
        /// m_bThreading.
        /// </summary>
        private Thread m_hRequestThread;

        private Thread m_hMediaThread;

        private Thread m_hHBThread;

        /// <summary>
        /// Loop flag for the pump and heartbeat threads. It is also checked in their catch blocks,
        /// so no replacement thread starts once Release has cleared it.
        /// </summary>
        private bool m_bThreading;

        #endregion


        /// <summary>
        /// Uses the shared DataCenter instance.
        /// </summary>
        public MediaMan()
        { 
            Init(DataCenter.GetInstance());
        }


        public MediaMan(DataCenter center)
        {
            Init(center);
        }



        /// <summary>
        /// Does no cleanup. Threads started by Init keep running until Release is called.
        /// </summary>
        ~MediaMan()
        {
        }



        /// <summary>
        /// Must run before any call that touches m_SessCenter, which is why both constructors call
        /// it. It registers a sink, builds the session center and starts the pump and heartbeat
        /// threads.
        /// </summary>
        public void Init(DataCenter center)
        {
            m_nManType = MAN_TYPE.MEDIA;

            // This sink is registered at once but not kept in m_ISystemSink. AcceptInput creates
            // that one later.
            IManInputSink sinput = new ISystemInputSink(this);
            AddInputSink(sinput);

            m_DataCenter = center;

            // Every session that SessionCenter creates reports back into OnResponse, OnEvent and
            // OnMedia of this instance.
            m_SessCenter = new SessionCenter(m_DataCenter, new DeleOnResponse(this.OnResponse), new DeleOnEvent(this.OnEvent), new DeleOnMedia(this.OnMedia));
            
            // Must be true before the threads start, or both loops would exit on their first
            // check.
            m_bThreading = true;
            
            m_hMediaThread = new Thread((ThreadStart)delegate { Thread_PumpMedia(); });
            m_hMediaThread.Start();

            m_hHBThread = new Thread((ThreadStart)delegate { Thread_CheckHeartBeat(); });
            m_hHBThread.Start();
        }



        //##################################################################################################
        //	Class Method ...	
        //##################################################################################################
        #region ...


        #region Base Class Method...

        public void Release()
        {            
            // Disposing the scanner and dropping it means a later START builds a new one.
            if( m_AutoScan != null ) m_AutoScan.Dispose();
            m_AutoScan = null;

            // The request worker does not watch m_bThreading. It gets 5 seconds to finish, and
            // after that it is aborted and joined.
            if (m_hRequestThread != null && m_hRequestThread.Join(5000) == false)
            {
                if (m_hRequestThread.IsAlive)
                {
                    m_hRequestThread.Abort();
                    m_hRequestThread.Join();
                }
            }
            m_hRequestThread = null;


            // Cleared only after the request worker is gone. The pump and heartbeat loops see the
            // flag on their next pass, and each gets the same 5-second wait before it is aborted.
            m_bThreading = false;

            if (m_hMediaThread != null && m_hMediaThread.Join(5000) == false)
            {
                if (m_hMediaThread.IsAlive)
                {
                    m_hMediaThread.Abort();
                    m_hMediaThread.Join();
                }
            }
            m_hMediaThread = null;

            if (m_hHBThread != null && m_hHBThread.Join(5000) == false)
            {
                if (m_hHBThread.IsAlive)
                {
                    m_hHBThread.Abort();
                    m_hHBThread.Join();
                }
            }
            m_hHBThread = null;

            // Registrations still waiting for REGISTERSM are dropped under the same lock that
            // Res_RegisterSM uses, so none can be answered halfway through.
            lock( m_lstRegSession )
            {
                foreach (ControlSession session in m_lstRegSession)
                {
                    session.DisConnect(false);
                }

                m_lstRegSession.Clear();
            }
        }


        #region Request/Response/Event Method ...


        /// <summary>
        /// Runs RequestEx off the caller's thread. The gateway lookup uses the Uuid of the first
        /// data item read as SwUpgrade. Every exception, including the abort from Release, is only
        /// traced, so the result never reaches the caller.
        /// </summary>
        void Thread_RequestEx(RequestObj ReqObj, Guid uuid)
        {
            try
            {
                RequestEx(ref ReqObj, ((SwUpgrade)ReqObj.m_lstData[0]).Uuid);
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaMan.Thread_RequestEx : " + ex.Message);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaMan.Thread_RequestEx : " + ex.Message);
            }
        }
        /// <summary>
        /// Waits with no timeout for the previous worker, so requests run one at a time. It returns
        /// 0 at once, before the new worker has done anything.
        /// </summary>
        int RequestExByThread(RequestObj ReqObj, Guid uuid)
        {
            if (m_hRequestThread != null)
            {
                m_hRequestThread.Join();
            }
            m_hRequestThread = new Thread((ThreadStart)delegate { Thread_RequestEx(ReqObj, uuid); });
            m_hRequestThread.Start();

            return 0;
        }

        /// <summary>
        /// Routes a request to a gateway's control session. It first tries the MEDIA_GATEWAY parent
        /// of uuid, and for MEDIA_TALK_SEND it falls back to the parent of the first talk entry. If
        /// no gateway is found, an ERR_NO_OBJECT response also goes upward. If a gateway is found
        /// but has no ControlSession, only the error code is returned and no response is sent.
        /// </summary>
        int RequestEx(ref RequestObj ReqObj, Guid uuid)
        {
            BaseUnit channel = null;
            BaseSession session = null;

            Guid parentUuid = Guid.Empty;
            if ((channel = m_DataCenter.FindParentChannel(uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY)) != null)
            {
                parentUuid = channel.Uuid;
            }
            else
            {
                // Talk requests can be routed with a uuid that has no gateway parent, so the first
                // talk entry's own gateway is tried instead.
                if (ReqObj.m_nCommand == REQ_TYPE.MEDIA_TALK_SEND)
                {
                    MediaTalkCtrl mediaTalkControl = (MediaTalkCtrl)ReqObj.m_lstData[0];
                    MediaTalkCtrl.TalkEntry talkEntry = mediaTalkControl.m_lstEntry[0];

                    BaseUnit mgChannel = m_DataCenter.FindParentChannel(talkEntry.m_Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY); 
                    if (mgChannel != null)
                    {
                        parentUuid = mgChannel.Uuid;
                    }
                }


                // Example: a camera deleted from the DataCenter under a non-talk command leaves
                // parentUuid empty, so the caller gets ERR_NO_OBJECT both as the return value and
                // as a response.
                if (parentUuid == Guid.Empty)
                {
                    Trace.WriteLine("[LOG] MediaMan.RequestEx() : ERR_NO_OBJECT (maybe deleted)");

                    ReqObj.m_nResCode = RES_CODE.ERR_NO_OBJECT;
                    OnResponseEx(ReqObj);

                    return (int)RES_CODE.ERR_NO_OBJECT;
                }
            }

            // Unlike the missing-gateway case above, this path and the type check below send no
            // response upward, only the return value.
            if ((session = m_SessCenter.GetSession(parentUuid, SESSION_TYPE.CONTROL)) == null)
            {
                Trace.WriteLine("[EXCEPTION] ERR_NO_OBJECT 2");

                return (int)RES_CODE.ERR_NO_OBJECT;
            }
            else
            {
                // Exact type comparison, so a subclass of ControlSession is rejected here as well.
                if (session.GetType() != typeof(ControlSession))
                {
                    Trace.WriteLine("[EXCEPTION] ERR_NO_OBJECT 3");

                    return (int)RES_CODE.ERR_NO_OBJECT;
                }

                return ((ControlSession)session).Request(ReqObj);
            }
        }
        /// <summary>
        /// Requests from the system manager: local commands are handled here, the rest go to the
        /// control session of the gateway that owns the first data object.
        /// </summary>
        public override int Request(ref RequestObj ReqObj)
        {
            // Local handlers are chosen by m_nCommand here. Several of them branch again on
            // m_nSubCommand and end in RequestEx.
            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.SERVICE_START:
                    return Req_ServiceStart(ReqObj);
                case REQ_TYPE.SERVICE_STOP:
                    return Req_ServiceStop(ReqObj);
                case REQ_TYPE.LOGIN:
                    return Req_LogIn(ReqObj);
                case REQ_TYPE.LOGOUT:
                    return Req_LogOut(ReqObj);
                case REQ_TYPE.ADD_OBJECT:
                    return Req_AddObject(ReqObj);
                case REQ_TYPE.DELETE_OBJECT:
                    return Req_DeleteObject(ReqObj);
                case REQ_TYPE.UPDATE_OBJECT:
                    return Req_UpdateObject(ReqObj);
                case REQ_TYPE.GET_OBJECT:
                    return Req_GetObject(ReqObj);
                case REQ_TYPE.REQ_CHANGE_MEDIA_GATEWAY:
                    return Req_ChangeMediagateway(ReqObj);
                case REQ_TYPE.DEVICE_CONNECT:
                    return Req_DeviceConnect(ReqObj);
                case REQ_TYPE.MEDIA_OPEN:
                case REQ_TYPE.MEDIA_TALK:
                    return Req_MediaOpen(ref ReqObj);
                case REQ_TYPE.MEDIA_CLOSE:
                case REQ_TYPE.MEDIA_CLOSE_INIT:
                    return Req_MediaClose(ref ReqObj);
                case REQ_TYPE.MEDIA_TALK_SEND:
                    return Req_MediaTalkSend(ref ReqObj);
                case REQ_TYPE.AUTHORITY:
                    return Req_SearchAuthority(ref ReqObj);
                case REQ_TYPE.REC_CAMERA_MODE_DAY_NIGHT_REQ:
                    return Req_DayNightControl(ref ReqObj);
                case REQ_TYPE.DEVICE_AUTOSCAN:
                    return Req_DeviceAutoScan(ReqObj);
                case REQ_TYPE.SW_UPGRADE:
                    // true makes Req_SwUpload check the gateway's queued uploads for the same file
                    // name before it sends.
                    return Req_SwUpload(ref ReqObj, true);
                default:
                    // With no data there is no uuid to route by. The caller gets DATA_OFFSET_ERROR
                    // and no response is sent.
                    if (ReqObj.m_lstData.Count == 0)
                        return (int)ERRORCODE.DATA_OFFSET_ERROR;
                    return RequestEx(ref ReqObj, ReqObj.m_lstData[0].Uuid);
            }
        }
        /// <summary>
        /// Entry point for responses from SessionCenter sessions and from registration sessions.
        /// Commands with a handler get post-processing first, and every other response goes upward
        /// unchanged through OnResponseEx.
        /// </summary>
        public override int OnResponse(RequestObj ResObj)
        {
            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.LOGIN:
                    return Res_LogIn(ResObj);

                case REQ_TYPE.ADD_OBJECT:
                    return Res_AddObject(ResObj);

                case REQ_TYPE.GET_OBJECT:
                    return Res_GetObject(ResObj);

                case REQ_TYPE.UPDATE_OBJECT:
                    return Res_UpdateObject(ResObj);

                case REQ_TYPE.DELETE_OBJECT:
                    return Res_DeleteObject(ResObj);

                case REQ_TYPE.MEDIA_OPEN:
                case REQ_TYPE.MEDIA_TALK:
                    return Res_MediaOpen(ResObj);

                case REQ_TYPE.SW_UPGRADE:
                    return Res_SwUpload(ResObj);

                // REGISTERSM answers the registration connection opened by an ADD_OBJECT MG_DIRECT
                // request.
                case REQ_TYPE.REGISTERSM:
                    return Res_RegisterSM(ResObj);

                default:
                    return OnResponseEx(ResObj);
            }
        }



        /// <summary>
        /// Final step toward the system side. nRequestor is filled from the response, and only
        /// responses whose requestor is SYSTEM are delivered. Any other requestor gets
        /// MISSING_SYSTEM_SINK_ERROR even when a sink exists.
        /// </summary>
        public override int OnResponseEx(RequestObj ResObj)
        {
            MAN_TYPE nRequestor = 0;

            ResObj.PopRequestor(ref nRequestor);
            if ((m_ISystemSink == null) || (nRequestor != MAN_TYPE.SYSTEM))
            {
                return (int)ERRORCODE.MISSING_SYSTEM_SINK_ERROR;
            }

            return m_ISystemSink.OnResponse(ResObj);
        }

        /// <summary>
        /// Handles events from sessions and from the auto-scan client, which is wired to this
        /// method. CONNECT and AUTHORITY are handled here with 0 and never reach the system side.
        /// </summary>
        public override int OnEvent(EventObj EvtObj)
        {
            if (m_ISystemSink == null)
            {
                return (int)ERRORCODE.MISSING_SYSTEM_SINK_ERROR;
            }

            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.CONNECT:
                case EVENT_TYPE.AUTHORITY:
                    return 0;

                case EVENT_TYPE.ADD_OBJECT:
                    return Evt_AddObject(EvtObj);

                case EVENT_TYPE.DEVICE_CONNECT:
                    // DEVICE_CONNECT from a session is retagged as a gateway child event before it
                    // is forwarded. It gets the same m_nParam value as the default branch.
                    EvtObj.m_nSubCommand = SUB_EVENT_TYPE.MEDIA_GATEWAY_CHILD_SUB;
                    EvtObj.m_nParam = 18;
                    return m_ISystemSink.OnEvent(EvtObj);

                case EVENT_TYPE.DEVICE_DISCONNECT:
                    return Evt_DeviceDisconnect(EvtObj);

                case EVENT_TYPE.MULTICAST_INFO:
                    return Evt_MulticastInfo(EvtObj);


                default:
                    EvtObj.m_nParam = 18;
                    return m_ISystemSink.OnEvent(EvtObj);
            }
        }


        /// <summary>
        /// Playback RTSP, RTSP over UDP and backup streams are passed to the sink on the caller's
        /// thread. Every other stream type is queued and 0 is returned at once, so session threads
        /// never wait on the sink for those streams.
        /// </summary>
        public override int OnMedia(MediaObj MedObj)
        {
            if (m_ISystemSink == null)
            {
                return (int)ERRORCODE.MISSING_SYSTEM_SINK_ERROR;
            }

            switch (MedObj.m_nStreamType)
            {
                case STREAM_TYPE.PLAYBACK_RTSP:
                case STREAM_TYPE.BACKUP:
                case STREAM_TYPE.PLAYBACK_RTSP_UDP:
                    return m_ISystemSink.OnMedia(MedObj);
            }


            lock (m_qMediaObj)
            {
                m_qMediaObj.Enqueue(MedObj);
            }

            return 0;
        }


        /// <summary>
        /// Drains m_qMediaObj. After each 1 ms sleep the inner loop delivers objects until the
        /// queue is empty. It dequeues under the lock but calls the sink outside it, so OnMedia can
        /// keep enqueuing while delivery runs. Objects still queued when m_bThreading goes false
        /// are left in the queue.
        /// </summary>
        void Thread_PumpMedia()
        {
            MediaObj MedObj;

            try
            {
                while (m_bThreading)
                {
                    Thread.Sleep(1);

                    while (m_bThreading)
                    {
                        lock (m_qMediaObj)
                        {
                            MedObj = (m_qMediaObj.Count > 0) ? m_qMediaObj.Dequeue() : null;
                        }

                        if (MedObj == null)
                        {
                            break;
                        }

                        m_ISystemSink.OnMedia(MedObj);
                    }
                }
            }
            catch (ThreadAbortException ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaMan.Thread_OnMedia : " + ex.Message);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaMan.Thread_OnMedia(remake) : " + ex.Message);

                if (m_bThreading)
                {
                    m_hMediaThread = new Thread((ThreadStart)delegate { Thread_PumpMedia(); });
                    m_hMediaThread.Start();
                }
            }
        }





#region heartbeat 
        //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Heartbeat Thread (10 sec)
        /// </summary>
        void Thread_CheckHeartBeat()
        {
            // GetTickCount gives milliseconds as a uint, so subtraction stays correct across wrap.
            // For example, nTick 4294967000 and a current tick of 9704 give 10000, which is enough
            // to trigger a pass.
            uint nTick = 0;
            uint nPrevRequestTick = 0;

            try
            {
                nTick = Win32API.GetTickCount();
                nPrevRequestTick = nTick;
                while (m_bThreading)
                {
                    Thread.Sleep(10);

                    // The loop polls every 10 ms, but real work runs only when at least 10000 ms
                    // have passed since the last pass.
                    if ((Win32API.GetTickCount() - nTick) >= 10000)    // 10 seconds ...
                    {
                        nTick = Win32API.GetTickCount();

                        // One snapshot of control sessions serves both the debug dump and the
                        // checks below on this pass.
                        List<BaseSession> ls = m_SessCenter.GetSessionList(STREAM_TYPE.CONTROL);

                        // Debug dump of gateways and sessions about every third pass. Gateways are
                        // listed once more than 29000 ms have passed, but session lines need more
                        // than 30000. A gap of exactly 30000 therefore lists gateways only, while
                        // 30005 lists both.
                        if ((nTick - nPrevRequestTick) > 29000)
                        {
                            List<BaseUnit> lstMGC = m_DataCenter.GetChannelList(CHANNEL_TYPE.CH_MEDIA_GATEWAY);

                            LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG_LOG, this, string.Format("[DllMediaMan : Session List]"), LogLib.DEBUG_LOG_TYPE.CALLTRACKING);

                            foreach (BaseUnit channel in lstMGC)
                            {
                                LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG_LOG_4, this, string.Format("# MediaGateway : UID[{0}],IP[{1}]", channel.Uuid, ((MediaGateway)channel).NetInfo.GetAddress(ADDRESS_TYPE.LOCAL)),
                                    LogLib.DEBUG_LOG_TYPE.CALLTRACKING);
                            }

                            foreach (BaseSession session in ls)
                            {
                                if ((nTick - nPrevRequestTick) > 30000)
                                {
                                    LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG_LOG, this, string.Format("# ControlSession : MG_UID[{0}],IP[{1}:{2}],SessID[{3}],Start[{4}],Connect[{5}/{6}]],ConnRef[{7}]",
                                            session.Uuid, session.strAddress, session.nPort, session.nSessID, ((ControlSession)session).bStart, session.IsConnected, ((ControlSession)session).nRemoteStatus, ((ControlSession)session).nConnectRef
                                            ), LogLib.DEBUG_LOG_TYPE.CALLTRACKING);

                                    BaseSession liveSession = m_SessCenter.GetSession(session.Uuid, SESSION_TYPE.LIVE);
                                    if (liveSession != null)
                                    {
                                        LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG_LOG, this, string.Format("## MediaSession(Live) : MG_UID[{0}],IP[{1}:{2}],Connect[{3}]",
                                                liveSession.Uuid, liveSession.strAddress, liveSession.nPort, liveSession.IsConnected), LogLib.DEBUG_LOG_TYPE.CALLTRACKING);
                                    }

                                    BaseSession playbackSession = m_SessCenter.GetSession(session.Uuid, SESSION_TYPE.PLAYBACK);
                                    if (playbackSession != null)
                                    {
                                        LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG_LOG, this, string.Format("## MediaSession(Playback) : MG_UID[{0}],IP[{1}:{2}],Connect[{3}]",
                                                playbackSession.Uuid, playbackSession.strAddress, playbackSession.nPort, playbackSession.IsConnected), LogLib.DEBUG_LOG_TYPE.CALLTRACKING);
                                    }

                                    BaseSession backupSession = m_SessCenter.GetSession(session.Uuid, SESSION_TYPE.BACKUP);
                                    if (backupSession != null)
                                    {
                                        LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG_LOG, this, string.Format("## MediaSession(backup) : MG_UID[{0}],IP[{1}:{2}],Connect[{3}]",
                                                backupSession.Uuid, backupSession.strAddress, backupSession.nPort, backupSession.IsConnected), LogLib.DEBUG_LOG_TYPE.CALLTRACKING);
                                    }
                                }
                            }

                            // Reset only after a dump, so the 29000 ms window is counted from the
                            // last dump and not from the last pass.
                            nPrevRequestTick = nTick;
                        }


                        // Checks the sessions of gateway channels whose login has started.
                        // Sessions whose channel is missing, or is not a MediaGateway, are
                        // skipped.
                        foreach (BaseSession session in ls)
                        {
                            BaseUnit mgCh = m_DataCenter.GetChannel(session.Uuid);
                            if (mgCh == null) continue;
                            if (mgCh.GetType() != typeof(MediaGateway)) continue;
                            if (((ControlSession)session).bStart == false) continue;    // 이미 로그인을 시도하고 있는 세션만!!


                            // The last receive tick is read once and used both for the timeout
                            // check and in the log line.
                            uint tick = ((ControlSession)session).nLastRecvTick;
                            if (session.IsConnected == true)
                            {
                                // Session connected but channel not yet marked: it is marked
                                // CONNECTED and asked for its linked cameras. m_nParam 4 makes
                                // Res_GetObject raise one DEVICE_CONNECT INSERT event. Assigning
                                // CONNECTED replaces any other status flags the channel had.
                                if ((mgCh.Status & ENTITY_STATUS.CONNECTED) != ENTITY_STATUS.CONNECTED)
                                {
                                    mgCh.Status = ENTITY_STATUS.CONNECTED;

                                    RequestObj objReq = new RequestObj(REQ_TYPE.GET_OBJECT, SUB_REQ_TYPE.MG_LNK_CAM); objReq.m_nParam = 4;
                                    objReq.m_nSeqID = GetNextSeqID();
                                    objReq.m_lstData.Add(mgCh);

                                    Req_GetObject(objReq);
                                }
                                else if ((nTick - tick) > 39000)
                                {
                                    // Sessions whose last command was SW_UPGRADE are never
                                    // reconnected here, however long they have been silent.
                                    if (((ControlSession)session).nLastSendCommand != (int)REQ_TYPE.SW_UPGRADE)
                                    {
                                        string msg = string.Format("[LOG] MediaMan.Thread_CheckHeartBeat() ");
                                        msg += string.Format("[SessID({0}), IP:Port({1}:{2}), MgUID({3})] Reconnect", session.nSessID, session.strAddress, session.nPort, ((ControlSession)session).Uuid);
                                        msg += string.Format("(Heartbeat Timeout : CurTick({0}/{1}), Packet(RecvTick({2}/{3}),SendQueue({4}))", nTick, Win32API.GetTickCount(), tick, ((ControlSession)session).nLastRecvTick, ((ControlSession)session).nSendQueueCount);

                                        // After logging, the session is disconnected and
                                        // reconnected to its stored address and port. Otherwise a
                                        // connected session that is within the timeout just gets a
                                        // heartbeat.
                                        LogLib.LogManager.OutputDebugString(1, this, msg);

                                        ((ControlSession)session).DisConnect(true);
                                        ((ControlSession)session).Connect(((ControlSession)session).strAddress, (ushort)((ControlSession)session).nPort);
                                    }
                                }
                                else
                                {
                                    ((ControlSession)session).SendHeartBeat();
                                }
                            }
                            else
                            {
                                // A disconnected session is retried only once more than 119000 ms
                                // have passed since its last reconnect tick, which keeps retries
                                // from happening on every 10-second pass.
                                if ((nTick - ((ControlSession)session).nLastReconnectTick) > 119000)
                                {
                                    LogLib.LogManager.OutputDebugString(1, this, String.Format("[LOG] MediaMan.Thread_CheckHeartBeat() [IP:Port({0}:{1}), MgUUID({2})] Reconnect(Retry Timeout)",
                                        session.strAddress, session.nPort, ((ControlSession)session).Uuid));

                                    ((ControlSession)session).DisConnect(true);
                                    ((ControlSession)session).Connect(((ControlSession)session).strAddress, (ushort)((ControlSession)session).nPort);
                                }
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaMan.Thread_CheckHeartBeat : " + ex.Message);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] MediaMan.Thread_CheckHeartBeat(remake) : " + ex.Message);

                if (m_bThreading)
                {
                    m_hHBThread = new Thread((ThreadStart)delegate { Thread_CheckHeartBeat(); });
                    m_hHBThread.Start();
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////
#endregion
#endregion


        public override int StartService()
        {
            // Nothing to start or stop at this level. Both return NONE.
            return (int)ERRORCODE.NONE;
        }



        public override int StopService()
        {
            return (int)ERRORCODE.NONE;
        }






        /// <summary>
        /// Only SYSTEM inputs are accepted, and any other type returns -1. Each call builds a new
        /// sink and replaces m_ISystemSink, so upward traffic goes to the most recent system input.
        /// </summary>
        public override int AcceptInput(IManInput Input)
        {
            MAN_TYPE nManType = Input.ManType;
            switch (nManType)
            {
                case MAN_TYPE.SYSTEM:
                    m_ISystemSink = new ISystemInputSink(this);
                    // the system manager keeps addressing this input by the type it made it for
                    m_ISystemSink.ManType = Input.DestManType;
                    AddInputSink(m_ISystemSink);
                    m_ISystemSink.AcceptInput(Input);
                    break;

                default:
                    return -1;
            }

            return (int)ERRORCODE.NONE;
        }

        #endregion

        #endregion


        //##################################################################################################
        //	Private Method ...	
        //##################################################################################################
        #region ...

        private int Req_ServiceStart(RequestObj ReqObj)
        {
            return (int)ERRORCODE.NONE;
        }

        private int Req_ServiceStop(RequestObj ReqObj)
        {
            return (int)ERRORCODE.NONE;
        }


        /// <summary>
        /// Answers a finished MG_DIRECT registration. If no MediaGateway is present,
        /// ERR_INVALID_PARAM goes upward. Otherwise the matching registration session is closed and
        /// its stored request is answered. Whatever the response code and whether or not a session
        /// matched, an ADD_OBJECT MG_ALL is then issued so the gateway gets a regular control
        /// session.
        /// </summary>
        private int Res_RegisterSM(RequestObj ResObj)
        {
            int nRetVal = (int)ERRORCODE.NONE;
            MediaGateway mgChannel = ResObj.m_lstData.Find(obj => (obj.GetType() == typeof(MediaGateway))) as MediaGateway;
            if (mgChannel == null)
            {
                ResObj.m_nResCode = RES_CODE.ERR_INVALID_PARAM;
                return OnResponseEx(ResObj);
            }

            RequestObj request = null;

            lock (m_lstRegSession)
            {
                for (int i = 0; i < m_lstRegSession.Count; i++)
                {
                    ControlSession session = m_lstRegSession[i];

                    // The match is by the gateway's local address and port, the same values
                    // Req_AddObject used in ConnectToRegister.
                    if (session.strAddress == mgChannel.NetInfo.GetAddress(ADDRESS_TYPE.LOCAL) &&
                        session.nPort == mgChannel.NetInfo.GetPort(ADDRESS_TYPE.LOCAL))
                    {
                        // Removing inside the loop is safe because the loop breaks straight after.
                        m_lstRegSession.RemoveAt(i);
                        session.DisConnect(false);

                        // The original MG_DIRECT request is reused as the reply, carrying this
                        // response's code and the gateway in place of its old data.
                        session.m_RegReq.m_nResCode = ResObj.m_nResCode;
                        session.m_RegReq.m_lstData.Clear();
                        session.m_RegReq.m_lstData.Add(mgChannel);

                        nRetVal = OnResponseEx(session.m_RegReq);
                        break;
                    }
                }
            }


            request = new RequestObj(REQ_TYPE.ADD_OBJECT, SUB_REQ_TYPE.MG_ALL);
            request.m_nSeqID = CommUtil.GetNextSeqID();
            request.m_lstData.Add(mgChannel);

            // Going through Request means this ADD_OBJECT takes the same path as one from the
            // system side.
            Request(ref request);

            return nRetVal;
        }

        private int Req_LogIn(RequestObj ReqObj)
        {
            return (int)ERRORCODE.NONE;
        }

        /// <summary>
        /// Drops every gateway that has a ControlSession from the session center, then marks the
        /// manager STOP.
        /// </summary>
        private int Req_LogOut(RequestObj ReqObj)
        {
            List<BaseSession> ls = m_SessCenter.GetSessionList(STREAM_TYPE.CONTROL);
            foreach (BaseSession session in ls)
            {
                if (session.GetType() == typeof(ControlSession))
                {
                    m_SessCenter.DeleteMediaGateway(((ControlSession)session).Uuid);
                }
            }

            m_nStatus = SERVICE_STATUS.STOP;
            return (int)ERRORCODE.NONE;
        }

        /// <summary>
        /// Branches on m_nSubCommand. File requests are routed through RequestEx, while gateway
        /// sub-commands manage sessions here. MG_DIRECT, MG_ALL, MG_LNK_CAM and unknown
        /// sub-commands all return NONE without sending a response.
        /// </summary>
        private int Req_AddObject(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MEDIADATA_FILE)
            {
                // Media data files are routed by the recorder's own uuid, while outline files
                // below are routed by the camera's parent.
                return RequestEx(ref ReqObj, ((Recorder)ReqObj.m_lstData[0]).Uuid);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.OUTLINE_FILE)
            {
                return RequestEx(ref ReqObj, ((Camera)ReqObj.m_lstData[0]).ParentUuid);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MG_DIRECT)
            {
                MediaGateway mgChannel = ReqObj.m_lstData.Find(obj => (obj.GetType() == typeof(MediaGateway))) as MediaGateway;
                if (mgChannel == null)
                {
                    return -1;
                }

                // A standalone session used only to register. It reports responses only, with no
                // event or media delegates, and it is not held by m_SessCenter.
                ControlSession session = new ControlSession(STREAM_TYPE.CONTROL, mgChannel.Uuid, new DeleOnResponse(OnResponse), null, null);

                lock (m_lstRegSession)
                {
                    // It is listed before ConnectToRegister, so Res_RegisterSM can find it
                    // whenever the REGISTERSM response arrives.
                    m_lstRegSession.Add(session);
                }

                session.ConnectToRegister(mgChannel.NetInfo.GetAddress(ADDRESS_TYPE.LOCAL), mgChannel.NetInfo.GetPort(ADDRESS_TYPE.LOCAL), ReqObj);

                return (int)ERRORCODE.NONE;
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MG_ALL)
            {
                // For each unit that the DataCenter knows as a MediaGateway, a control session is
                // added using the DDNS setting. ApplyMediaGatewayAssignment then decides whether
                // it connects or stays disconnected.
                bool bUseDDNS = m_DataCenter.SysInfo.m_bUseDDNS;
                foreach (BaseUnit unit in ReqObj.m_lstData)
                {
                    MediaGateway mgChannel = m_DataCenter.GetChannel(unit.Uuid) as MediaGateway;
                    if (mgChannel != null)
                    {
                        m_SessCenter.AddMediaGateway(mgChannel, bUseDDNS);
                        ApplyMediaGatewayAssignment(mgChannel.Uuid);
                    }
                }
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MG_LNK_CAM)
            {
                // Recorders are handled as a work list. For example, with R1 and R2 under offline
                // G1 and R3 under online G2, R1 applies G1's assignment and removes R2, and R3
                // gets its own GET_OBJECT.
                List<BaseObj> lstRecorders = new List<BaseObj>();
                // Exact type test, so only Recorder items are handled here.
                lstRecorders.AddRange(ReqObj.m_lstData.FindAll((unit) => (typeof(Recorder) == unit.GetType())));

                while (lstRecorders.Count > 0)
                {
                    BaseObj recorder = lstRecorders[0];
                    lstRecorders.RemoveAt(0);

                    MediaGateway mgChannel = m_DataCenter.GetChannel(recorder.ParentUuid) as MediaGateway;
                    if (mgChannel == null)
                    {
                        continue;
                    }

                    if (IsConnectedMediaGateway(mgChannel.Uuid))
                    {
                        RequestObj request = new RequestObj(REQ_TYPE.GET_OBJECT, SUB_REQ_TYPE.MG_LNK_CAM);
                        // m_nParam 1 means Res_GetObject raises one event per recorder rather than
                        // the single gateway event used with 4.
                        request.m_nParam = 1;
                        request.m_nSeqID = GetNextSeqID();
                        request.m_lstData.Add(recorder);

                        RequestEx(ref request, ((Recorder)recorder).Uuid);
                    }
                    else
                    {
                        ApplyMediaGatewayAssignment(mgChannel.Uuid);

                        // Applying the assignment once covers the whole gateway, so its other
                        // recorders are removed from the list. The loop runs backwards so that
                        // removing items does not shift the ones still to check.
                        for (int i = lstRecorders.Count - 1; i >= 0; i--)
                        {
                            if (lstRecorders[i].ParentUuid == mgChannel.Uuid)
                            {
                                lstRecorders.RemoveAt(i);
                            }
                        }
                    }
                }
            }

            return (int)ERRORCODE.NONE;
        }

        private int Res_AddObject(RequestObj ResObj)
        {
            return OnResponseEx(ResObj);
        }


        /// <summary>
        /// File deletes are routed through RequestEx. Gateway sub-commands are handled locally and
        /// then answered upward with the request's own result code.
        /// </summary>
        private int Req_DeleteObject(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MEDIADATA_FILE)
            {
                return RequestEx(ref ReqObj, ((BaseUnit)ReqObj.m_lstData[0]).Uuid);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.OUTLINE_FILE)
            {
                return RequestEx(ref ReqObj, ((BaseUnit)ReqObj.m_lstData[0]).ParentUuid);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MG_LNK_CAM)
            {
                List<BaseObj> lst = ReqObj.m_lstData.FindAll(obj => (obj.GetType() == typeof(Recorder)));
                foreach (BaseObj obj in lst)
                {
                    // The gateway is looked up again for each recorder, so a gateway with several
                    // recorders has its assignment applied several times.
                    BaseUnit mgCh = m_DataCenter.FindParentChannel(((Recorder)obj).Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY);
                    if (mgCh != null)
                    {
                        ApplyMediaGatewayAssignment(mgCh.Uuid);
                    }
                }
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MG_ALL)
            {
                // Removes the gateway's sessions before the response is sent.
                m_SessCenter.DeleteMediaGateway(((BaseUnit)ReqObj.m_lstData[0]).Uuid);
                return OnResponseEx(ReqObj);
            }

            return OnResponseEx(ReqObj);
        }
        private int Res_DeleteObject(RequestObj ResObj)
        {
            return OnResponseEx(ResObj);
        }


        /// <summary>
        /// MG_ALL refreshes an existing control session's address, DDNS address and port and then
        /// answers upward. File and camera-info updates go to the gateway through RequestEx.
        /// </summary>
        private int Req_UpdateObject(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MG_ALL)
            {
                BaseUnit unit = (BaseUnit)ReqObj.m_lstData[0];
                bool bUseDDNS = false;
                // Both a null item and a non-gateway item are answered with ERR_NO_OBJECT.
                if( unit == null || unit.GetType() != typeof(MediaGateway))
                {
                    ReqObj.m_nResCode = RES_CODE.ERR_NO_OBJECT;
                    return OnResponseEx(ReqObj);
                }

                SystemInfo sysInfo = m_DataCenter.SysInfo;
                // With no SystemInfo, DDNS stays off.
                if (sysInfo != null)
                {
                    bUseDDNS = sysInfo.m_bUseDDNS;
                }


                ControlSession session = (ControlSession)m_SessCenter.GetSession(((MediaGateway)unit).Uuid, SESSION_TYPE.CONTROL);
                if (session != null)
                {
                    session.SetConnectionInfo(((MediaGateway)unit).NetInfo.GetAddress(ADDRESS_TYPE.LOCAL),
                        ((MediaGateway)unit).NetInfo.GetAddress(ADDRESS_TYPE.DDNS),
                        ((MediaGateway)unit).NetInfo.GetPort(ADDRESS_TYPE.LOCAL), bUseDDNS);
                }
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MEDIADATA_FILE ||
                    ReqObj.m_nSubCommand == SUB_REQ_TYPE.MEDIADATA_FILE_PROTECT ||
                    ReqObj.m_nSubCommand == SUB_REQ_TYPE.OUTLINE_FILE ||
                    ReqObj.m_nSubCommand == SUB_REQ_TYPE.OUTLINE_FILE_PROTECT)
            {
                return RequestEx(ref ReqObj, ((BaseUnit)ReqObj.m_lstData[0]).Uuid);
            }
            else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.CAM_ATTATCH_INFO)
            {
                VideoSetInfo videoInfo = (VideoSetInfo)ReqObj.m_lstData[0];
                return RequestEx(ref ReqObj, videoInfo.Uuid);
            }

            return OnResponseEx(ReqObj);
        }
        private int Res_UpdateObject(RequestObj ResObj)
        {
            return OnResponseEx(ResObj);
        }



        /// <summary>
        /// Needs the first item to be exactly a MediaGateway, and routes to that gateway itself.
        /// The heartbeat and Res_LogIn call it with m_nParam 4.
        /// </summary>
        private int Req_GetObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
            {
                return (int)ERRORCODE.DATA_OFFSET_ERROR;
            }

            if (ReqObj.m_lstData[0].GetType() != typeof(MediaGateway))
            {
                return (int)ERRORCODE.DATA_OFFSET_ERROR;
            }

            return RequestEx(ref ReqObj, ((MediaGateway)ReqObj.m_lstData[0]).Uuid);
        }

        /// <summary>
        /// Only MG_LNK_CAM responses produce events. Other GET_OBJECT responses return NONE and are
        /// not passed upward.
        /// </summary>
        private int Res_GetObject(RequestObj ResObj)
        {
            if (m_ISystemSink == null)
            {
                return (int)ERRORCODE.MISSING_SYSTEM_SINK_ERROR;
            }

            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.MG_LNK_CAM)
            {
                // A temporary DataCenter built from the response items gives tree queries over the
                // gateway's reported channels. It is disposed on each exit from this branch.
                DataCenter channels = new DataCenter();
                for (int i = 0; i < ResObj.m_lstData.Count; i++)
                {
                    BaseUnit channel = (BaseUnit)ResObj.m_lstData[i];
                    channels.AddChannel(ref channel);
                }

                List<BaseUnit> lst = channels.GetChannelList(CHANNEL_TYPE.CH_RECORDER);

                // A response carrying m_nParam 4, the value set by the heartbeat and login
                // requests, becomes one DEVICE_CONNECT INSERT event. That event holds the gateway
                // followed by each recorder's channels.
                if (ResObj.m_nParam == 4)
                {
                    if (ResObj.m_lstData.Count == 0 ||
                        ResObj.m_lstData[0].GetType() != typeof(MediaGateway))
                    {
                        channels.Dispose();
                        return (int)ERRORCODE.DATA_TYPE_UNKOWN_ERROR;
                    }

                    EventObj evtObj = new EventObj(EVENT_TYPE.DEVICE_CONNECT, SUB_EVENT_TYPE.INSERT);
                    evtObj.m_Uuid = ((MediaGateway)ResObj.m_lstData[0]).Uuid;
                    evtObj.m_lstData.Add(((MediaGateway)ResObj.m_lstData[0]));

                    foreach (BaseUnit unit in lst)
                    {
                        BaseUnit parentCh = null;

                        BaseUnit mgCh = m_DataCenter.GetChannel(unit.Uuid);
                        parentCh = mgCh;
                        // Recorders missing from the main DataCenter, or known there as another
                        // type, are left out of the event.
                        if (mgCh != null)
                        {
                            if (mgCh.GetType() != typeof(Recorder))
                            {
                                continue;
                            }

                            if (unit.Uuid != parentCh.Uuid)
                            {
                                continue;
                            }
                            List<BaseUnit> lstChild = channels.GetChannelWithSubChannels(unit.Uuid);
                            evtObj.m_lstData.AddRange(lstChild);
                        }
                    }

                    m_ISystemSink.OnEvent(evtObj);
                }
                else
                {
                    // Any other m_nParam gives one event per recorder. It is CONNECT or DISCONNECT
                    // by the CONNECTED flag in the response, and carries the recorder first and
                    // then its sub-channels.
                    foreach (BaseUnit parentCh in lst)
                    {
                        List<BaseUnit> lstChild = new List<BaseUnit>();
                        lstChild.Add(parentCh);
                        channels.GetSubChannels(parentCh.Uuid, ref lstChild);

                        EventObj evtObj = new EventObj(((parentCh.Status & ENTITY_STATUS.CONNECTED) == ENTITY_STATUS.CONNECTED) ? EVENT_TYPE.DEVICE_CONNECT : EVENT_TYPE.DEVICE_DISCONNECT, SUB_EVENT_TYPE.MEDIA_GATEWAY_CHILD_SUB);
                        evtObj.m_Uuid = parentCh.Uuid;
                        evtObj.m_lstData.AddRange(lstChild);

                        m_ISystemSink.OnEvent(evtObj);
                    }
                }
                channels.Dispose();
            }

            return (int)ERRORCODE.NONE;
        }

        /// <summary>
        /// Reapplies the assignment of the new gateway and then of each old one. Only consecutive
        /// repeats are skipped, so old gateways G1, G1, G2, G1 apply G1, G2 and G1. No response is
        /// sent.
        /// </summary>
        private int Req_ChangeMediagateway(RequestObj ReqObj)
        {
            ChangeMediagatewayInfo mgChangeInfo = (ChangeMediagatewayInfo)ReqObj.m_lstData[0];

            Guid tempGuid = System.Guid.Empty;

            ApplyMediaGatewayAssignment(mgChangeInfo.m_NewMediagatewayUuid);
            foreach (ChangeMediagatewayInfo.DeviceInfo devInfo in mgChangeInfo.ltDevice)
            {
                if (tempGuid != devInfo.m_OldMediagatewayUuid)
                {
                    tempGuid = devInfo.m_OldMediagatewayUuid;
                    ApplyMediaGatewayAssignment(tempGuid);
                }
            }

            return (int)ERRORCODE.NONE;
        }


        #region Unit Control ...

        private int Req_DeviceConnect(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
            {
                return (int)ERRORCODE.DATA_OFFSET_ERROR;
            }

            // The first item must be a Recorder. Its uuid is used to find the gateway.
            Recorder recorder = (Recorder)ReqObj.m_lstData[0];

            return RequestEx(ref ReqObj, recorder.Uuid);
        }

        #endregion


        /// <summary>
        /// Failed logins return NONE and are not passed upward. A successful login either restarts
        /// the connection over SSL or marks the gateway connected and asks for its linked cameras.
        /// </summary>
        private int Res_LogIn(RequestObj ResObj)
        {
            if (ResObj.m_nResCode != RES_CODE.NONE)
                return (int)ERRORCODE.NONE;

            LogInMedia logInInfo = (LogInMedia)ResObj.m_lstData[0];

            // SSL
            if (logInInfo.m_bUseSSL == true)
            {
                // Throwing here ends handling of this response early. The exception goes to
                // whoever called OnResponse.
                BaseSession session = m_SessCenter.GetSession(logInInfo.Uuid, SESSION_TYPE.CONTROL);
                if (session == null)
                {
                    throw new Exception("SocketError.OperationAborted");
                }
                else
                {
                    // The first login on an unauthenticated session switches it to SSL on the port
                    // the gateway reported and reconnects. The next login response, once
                    // authenticated, falls through to the code below.
                    if (session.GetType() == typeof(ControlSession) && session.IsAuthenticated == false)
                    {
                        ((ControlSession)session).DisConnect(false);

                        session.nProtocolType = PROTOCOL_TYPE.CIG_SSL;
                        session.nSSLPort = logInInfo.m_nSSLPort;

                        ((ControlSession)session).ConnectSSL(session.strAddress, logInInfo.m_nSSLPort, logInInfo.m_strHostName);

                        throw new Exception("SocketError.OperationAborted");
                    }
                }
            }


            // Media sessions from before this login are dropped. Later media opens rebuild them
            // through CheckMediaSession.
            m_SessCenter.DeleteSession(logInInfo.Uuid, Guid.Empty, 0, SESSION_TYPE.LIVE);
            m_SessCenter.DeleteSession(logInInfo.Uuid, Guid.Empty, 0, SESSION_TYPE.PLAYBACK);
            m_SessCenter.DeleteSession(logInInfo.Uuid, Guid.Empty, 0, SESSION_TYPE.BACKUP);
            m_SessCenter.DeleteSession(logInInfo.Uuid, Guid.Empty, 0, SESSION_TYPE.LIVE_MULTICAST);

            BaseUnit channel = m_DataCenter.GetChannel(logInInfo.Uuid);
            if (channel == null)
            {
                // A gateway missing from the DataCenter returns this code, and no camera request
                // is sent.
                return (int)ERRORCODE.MISSING_SYSTEM_SINK_ERROR;
            }

            channel.Status = ENTITY_STATUS.CONNECTED;

            // m_nParam 4 makes Res_GetObject raise a single DEVICE_CONNECT INSERT event for this
            // gateway.
            RequestObj request = new RequestObj(REQ_TYPE.GET_OBJECT, SUB_REQ_TYPE.MG_LNK_CAM); request.m_nParam = 4;
            request.m_nSeqID = GetNextSeqID();
            request.m_lstData.Add(channel);

            Req_GetObject(request);

            return (int)ERRORCODE.NONE;
        }


        #region Session

        /// <summary>
        /// Gets or creates the gateway's media session of the given kind and returns its login
        /// status. LIVE_MULTICAST reuses the LIVE session, and control and unknown kinds return
        /// false.
        /// </summary>
        bool CheckMediaSession(Guid mg_uuid, SESSION_TYPE nSessType)
        {
            BaseSession session = null;

            switch (nSessType)
            {
                case SESSION_TYPE.LIVE:
                case SESSION_TYPE.PLAYBACK:
                case SESSION_TYPE.BACKUP:
                    if ((session = m_SessCenter.GetSession(mg_uuid, nSessType)) == null)
                    {
                        session = m_SessCenter.ConnectMediaSession(mg_uuid, nSessType);
                    }
                    break;

                case SESSION_TYPE.LIVE_MULTICAST:
                    if ((session = m_SessCenter.GetSession(mg_uuid, SESSION_TYPE.LIVE)) == null)
                    {
                        session = m_SessCenter.ConnectMediaSession(mg_uuid, SESSION_TYPE.LIVE);
                    }
                    break;

                default:
                    return false;
            }

            if (session == null)
            {
                return false;
            }

            return ((MediaSession)session).CheckLogInStatus();
        }


        #endregion



        #region Media Stream

        /// <summary>
        /// Needs a gateway and a logged-in media session before routing. Every failure here is also
        /// answered upward.
        /// </summary>
        private int Req_MediaOpen(ref RequestObj reqobj)
        {
            MediaReq mediaReq = (MediaReq)reqobj.m_lstData[0];

            BaseUnit channel = m_DataCenter.FindParentChannel(mediaReq.Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY);
            if (channel == null)
            {
                reqobj.m_nResCode = RES_CODE.ERR_NO_OBJECT;
                OnResponseEx(reqobj);

                return (int)RES_CODE.ERR_NO_OBJECT;
            }

            // Example mappings: PLAYBACK_RTP uses the PLAYBACK session, RTSP playback of either
            // kind uses BACKUP, and any unlisted stream type falls back to LIVE.
            SESSION_TYPE nSessType =
                mediaReq.m_nStreamType == STREAM_TYPE.LIVE ? SESSION_TYPE.LIVE :
                mediaReq.m_nStreamType == STREAM_TYPE.PLAYBACK ? SESSION_TYPE.PLAYBACK :
                mediaReq.m_nStreamType == STREAM_TYPE.PLAYBACK_RTP ? SESSION_TYPE.PLAYBACK :
                mediaReq.m_nStreamType == STREAM_TYPE.PLAYBACK_RTSP ? SESSION_TYPE.BACKUP :
                mediaReq.m_nStreamType == STREAM_TYPE.PLAYBACK_RTSP_UDP ? SESSION_TYPE.BACKUP :
                mediaReq.m_nStreamType == STREAM_TYPE.BACKUP ? SESSION_TYPE.BACKUP : SESSION_TYPE.LIVE;

            if (CheckMediaSession(channel.Uuid, nSessType) == false)
            {
                reqobj.m_nResCode = RES_CODE.ERR_MEDIA_CONN_FAIL;
                OnResponseEx(reqobj);

                return (int)RES_CODE.ERR_MEDIA_CONN_FAIL;
            }

            // For multicast live streams the camera's protocol bits decide the protocol, with UDP
            // chosen over TCP when both are set. If neither bit is set, the request's protocol is
            // left as it was.
            if (mediaReq.m_nStreamType == STREAM_TYPE.LIVE && m_DataCenter.SysInfo.m_bMulticast)
            {
                BaseUnit cam = m_DataCenter.GetChannel(mediaReq.Uuid);
                if (cam == null)
                {
                    Trace.WriteLine("[LOG] MediaMan.Req_MediaOpen() : ERR_NO_OBJECT (maybe deleted)");

                    reqobj.m_nResCode = RES_CODE.ERR_NO_OBJECT;
                    OnResponseEx(reqobj);

                    return (int)RES_CODE.ERR_NO_OBJECT;

                }
                if ((((Camera)cam).m_nPtclType & MEDIA_PROTOCOL_TYPE.RTSP_UDP) != 0)
                {
                    mediaReq.m_nPtclType = MEDIA_PROTOCOL_TYPE.RTSP_UDP;
                }
                else if ((((Camera)cam).m_nPtclType & MEDIA_PROTOCOL_TYPE.RTSP_TCP) != 0)
                {
                    mediaReq.m_nPtclType = MEDIA_PROTOCOL_TYPE.RTSP_TCP;
                }
            }

            return RequestEx(ref reqobj, mediaReq.Uuid);
        }

        /// <summary>
        /// RTSP opens that report a multicast port register a multicast session under the camera's
        /// gateway. The response is then passed upward. A missing gateway returns ERR_NO_OBJECT
        /// without forwarding.
        /// </summary>
        private int Res_MediaOpen(RequestObj resobj)
        {
            MediaReq mediaReq = (MediaReq)resobj.m_lstData[0];
            if (mediaReq.m_nPtclType == MEDIA_PROTOCOL_TYPE.RTSP_UDP ||
                mediaReq.m_nPtclType == MEDIA_PROTOCOL_TYPE.RTSP_TCP)
            {
                if (mediaReq.m_nMulticastPort != 0)
                {
                    BaseUnit channel = null;
                    if ((channel = m_DataCenter.FindParentChannel(mediaReq.Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY)) == null)
                    {
                        return (int)RES_CODE.ERR_NO_OBJECT;
                    }

                    // A missing second port defaults to the first plus 2: 5000 gives 5002, and the
                    // ushort cast turns 65534 into 0.
                    if (mediaReq.m_nMulticastPort2 == 0)
                    {
                        mediaReq.m_nMulticastPort2 = (ushort)(mediaReq.m_nMulticastPort + 2);
                    }

                    m_SessCenter.AddMulticastSession(channel.Uuid, mediaReq.Uuid, (ushort)mediaReq.m_nProfile, mediaReq.m_nAgentMID,
                        mediaReq.m_strMulticastIP, mediaReq.m_nMulticastPort, mediaReq.m_nMulticastPort2);
                }
            }

            return OnResponseEx(resobj);
        }

        /// <summary>
        /// For live multicast closes other than MEDIA_CLOSE_INIT, the local multicast session for
        /// this camera and profile is removed before the close goes to the gateway. The request is
        /// then marked as RTSP over UDP.
        /// </summary>
        private int Req_MediaClose(ref RequestObj reqobj)
        {
            MediaReq mediaReq = (MediaReq)reqobj.m_lstData[0];

            if ((mediaReq.m_nStreamType == STREAM_TYPE.LIVE && m_DataCenter.SysInfo.m_bMulticast && reqobj.m_nCommand != REQ_TYPE.MEDIA_CLOSE_INIT))
            {
                BaseUnit cam = m_DataCenter.GetChannel(mediaReq.Uuid);
                if (cam == null)
                {
                    Trace.WriteLine("[LOG] MediaMan.Req_MediaClose() : ERR_NO_OBJECT (maybe deleted)");

                    reqobj.m_nResCode = RES_CODE.ERR_NO_OBJECT;
                    OnResponseEx(reqobj);

                    return (int)RES_CODE.ERR_NO_OBJECT;
                }
                if ((((Camera)cam).m_nPtclType & (MEDIA_PROTOCOL_TYPE.RTSP_UDP | MEDIA_PROTOCOL_TYPE.RTSP_TCP)) != 0)
                {
                    BaseSession mcSession = m_SessCenter.GetMulticastSession(mediaReq.Uuid, (ushort)mediaReq.m_nProfile);
                    if (mcSession != null)
                    {
                        mediaReq.m_nPtclType = MEDIA_PROTOCOL_TYPE.RTSP_UDP;

                        m_SessCenter.DeleteSession(Guid.Empty, mediaReq.Uuid, (ushort)mediaReq.m_nProfile, SESSION_TYPE.LIVE_MULTICAST);
                    }
                }
            }

            return RequestEx(ref reqobj, ((MediaReq)reqobj.m_lstData[0]).Uuid);
        }


        /// <summary>
        /// With more than one entry, entries are grouped into runs that share a gateway, and each
        /// run goes out as its own request with a new sequence id. Runs are by order, so gateways
        /// G1, G2, G1 give three requests. Only the last request's result is returned, and entries
        /// without a gateway are dropped.
        /// </summary>
        int Req_MediaTalkSend(ref RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0 ||
                ReqObj.m_lstData[0].GetType() != typeof(MediaTalkCtrl))
            {
                return (int)ERRORCODE.DATA_OFFSET_ERROR;
            }

            MediaTalkCtrl talkCtrl = (MediaTalkCtrl)ReqObj.m_lstData[0];

            if (talkCtrl.m_lstEntry.Count > 1)
            {
                RequestObj reqArbitrary = null;
                MediaTalkCtrl talkCtrlArbitrary = null;

                Guid mg_uuid = System.Guid.Empty;


                foreach (MediaTalkCtrl.TalkEntry entry in talkCtrl.m_lstEntry)
                {
                    BaseUnit channel = m_DataCenter.FindParentChannel(entry.m_Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY);
                    if (channel != null)
                    {
                        if (mg_uuid != channel.Uuid)
                        {
                            // When the gateway changes, the previous group is sent before the next
                            // one starts. Its result is not kept.
                            if (reqArbitrary != null)
                            {
                                RequestEx(ref reqArbitrary, mg_uuid);
                            }

                            mg_uuid = channel.Uuid;

                            reqArbitrary = new RequestObj(ReqObj.m_nCommand, ReqObj.m_nSubCommand);
                            reqArbitrary.m_nSeqID = CommUtil.GetNextSeqID();

                            talkCtrlArbitrary = new MediaTalkCtrl();
                            talkCtrlArbitrary.m_nControl = talkCtrl.m_nControl;
                            talkCtrlArbitrary.m_nCodec = talkCtrl.m_nCodec;
                            talkCtrlArbitrary.m_btFrameData = talkCtrl.m_btFrameData;

                            reqArbitrary.m_lstData.Add(talkCtrlArbitrary);
                        }

                        if (talkCtrlArbitrary != null)
                        {
                            talkCtrlArbitrary.m_lstEntry.Add(entry);
                        }
                    }
                }

                // No entry had a gateway, so ERR_NO_OBJECT is sent upward.
                if (reqArbitrary == null)
                {
                    ReqObj.m_nResCode = RES_CODE.ERR_NO_OBJECT;
                    OnResponseEx(ReqObj);

                    return (int)RES_CODE.ERR_NO_OBJECT;
                }
                return RequestEx(ref reqArbitrary, mg_uuid);
            }

            return RequestEx(ref ReqObj, talkCtrl.m_lstEntry[0].m_Uuid);
        }


        #endregion



        #region Authority

        /// <summary>
        /// A STREAM_REQ with m_nParam 0 drops the gateway's playback and backup sessions before
        /// forwarding, so later opens reconnect them. A missing gateway returns ERR_NO_OBJECT with
        /// no response.
        /// </summary>
        private int Req_SearchAuthority(ref RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0 ||
                ReqObj.m_lstData[0].GetType() != typeof(SearchAuthority))
            {
                return (int)ERRORCODE.DATA_OFFSET_ERROR;
            }

            SearchAuthority authInfo = (SearchAuthority)ReqObj.m_lstData[0];
            BaseUnit channel = null;
            if ((channel = m_DataCenter.FindParentChannel(authInfo.Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY)) == null)
            {
                return (int)RES_CODE.ERR_NO_OBJECT;
            }

            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.STREAM_REQ)
            {
                if (ReqObj.m_nParam == 0)
                {
                    m_SessCenter.DeleteSession(channel.Uuid, Guid.Empty, 0, SESSION_TYPE.PLAYBACK);
                    m_SessCenter.DeleteSession(channel.Uuid, Guid.Empty, 0, SESSION_TYPE.BACKUP);
                }
            }

            return RequestEx(ref ReqObj, authInfo.Uuid);
        }




        #endregion




        private int Req_DayNightControl(ref RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0 ||
                ReqObj.m_lstData[0].GetType() != typeof(DayNightCtrl))
            {
                return (int)ERRORCODE.MISSING_SYSTEM_SINK_ERROR;
            }

            DayNightCtrl ctrlData = (DayNightCtrl)ReqObj.m_lstData[0];
            // An empty uuid sends the same request to every control session. Their results are
            // ignored and NONE is returned.
            if (ctrlData.Uuid == Guid.Empty)
            {
                List<BaseSession> ls = m_SessCenter.GetSessionList(STREAM_TYPE.CONTROL);
                foreach (BaseSession session in ls)
                {
                    if (session.GetType() != typeof(ControlSession))
                    {
                        continue;
                    }

                    RequestEx(ref ReqObj, ((ControlSession)session).Uuid);
                }
            }
            else
            {
                return RequestEx(ref ReqObj, ctrlData.Uuid);
            }

            return (int)RES_CODE.NONE;
        }


        #region Auto Search
        
        /// <summary>
        /// START creates the scanner once and restarts it on each call, and its events reach
        /// OnEvent. Every other sub-command goes to the media server named in DeviceIpScan.
        /// </summary>
        private int Req_DeviceAutoScan(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.START)
            {
                if (m_AutoScan == null)
                {
                    m_AutoScan = new AutoScanClient();
                    m_AutoScan.OnEvent = OnEvent;
                }

                m_AutoScan.Start(CHANNEL_TYPE.CH_MEDIA_GATEWAY, 6000);
                return (int)RES_CODE.NONE;
            }

            return RequestEx(ref ReqObj, ((DeviceIpScan)ReqObj.m_lstData[0]).m_MediaServerUuid);
        }

        #endregion


        #region Backup Upgrade


        /// <summary>
        /// With bCheckSendFile true, the gateway's queued SW_UPGRADE requests are searched for the
        /// same file name. A match clears m_bIsSendFile on this request before it is routed.
        /// </summary>
        int Req_SwUpload(ref RequestObj ReqObj, bool bCheckSendFile)
        {
            SwUpgrade swFile = (SwUpgrade)ReqObj.m_lstData[0];

            if (bCheckSendFile == true)
            {
                BaseUnit channel = null;
                BaseSession session = null;

                if ((channel = m_DataCenter.FindParentChannel(swFile.Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY)) == null)
                {
                    return (int)RES_CODE.ERR_NO_OBJECT;
                }
                if ((session = m_SessCenter.GetSession(channel.Uuid, SESSION_TYPE.CONTROL)) == null)
                {
                    return (int)RES_CODE.ERR_NO_OBJECT;
                }

                List<RequestObj> rqs = ((ControlSession)session).PeekRequestQueue(REQ_TYPE.SW_UPGRADE);

                foreach (RequestObj obj in rqs)
                {
                    if (swFile.m_strFileName == ((SwUpgrade)obj.m_lstData[0]).m_strFileName)
                    {
                        swFile.m_bIsSendFile = false;
                        break;
                    }
                }
            }

            return RequestEx(ref ReqObj, ((SwUpgrade)ReqObj.m_lstData[0]).Uuid);
        }

        /// <summary>
        /// When the gateway reports that the software or config file already exists, the response
        /// is turned back into a request. Its error code is cleared, m_bIsSendFile is set, and it
        /// is resent without the queue check. Every other result is passed upward.
        /// </summary>
        int Res_SwUpload(RequestObj ResObj)
        {
            if (ResObj.m_nResCode == RES_CODE.ERR_SW_FILE_ALREADY_EXIST ||
                ResObj.m_nResCode == RES_CODE.ERR_CONFIG_FILE_ALREADY_EXIST)
            {
                ((SwUpgrade)ResObj.m_lstData[0]).m_bIsSendFile = true;
                ResObj.m_nResCode = RES_CODE.NONE;

                return Req_SwUpload(ref ResObj, false);
            }

            return OnResponseEx(ResObj);
        }


        #endregion


        #region Event

        /// <summary>
        /// Only gateway child events are passed upward, and others return NONE.
        /// </summary>
        private int Evt_AddObject(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.MEDIA_GATEWAY_CHILD_SUB:
                    return m_ISystemSink.OnEvent(EvtObj);
            }

            return (int)RES_CODE.NONE;
        }


        /// <summary>
        /// An INSERT marks the channel DISCONNECTED and forwards the event with the channel
        /// attached. A channel that is already DISCONNECTED, or is unknown, returns NONE without
        /// forwarding, so repeated disconnects are reported once.
        /// </summary>
        private int Evt_DeviceDisconnect(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.INSERT:
                    {
                        BaseUnit unit = m_DataCenter.GetChannel(EvtObj.m_Uuid);
                        if (unit == null)
                        {
                            return (int)RES_CODE.NONE;
                        }

                        if (unit.Status == ENTITY_STATUS.DISCONNECTED)
                        {
                            return (int)RES_CODE.NONE;
                        }

                        unit.Status = ENTITY_STATUS.DISCONNECTED;

                        EvtObj.m_lstData.Add(unit);

                        return m_ISystemSink.OnEvent(EvtObj);
                    }
                case SUB_EVENT_TYPE.MEDIA_GATEWAY_CHILD_SUB:
                    return m_ISystemSink.OnEvent(EvtObj);
            }

            return (int)RES_CODE.NONE;
        }


        /// <summary>
        /// Registers a multicast session announced by a gateway, under the camera's gateway. Data
        /// that is not MulticastInfo is ignored.
        /// </summary>
        public int Evt_MulticastInfo(EventObj EvtObj)
        {
            MulticastInfo mCast = EvtObj.m_lstData[0] as MulticastInfo;
            if (mCast == null)
            {
                return (int)RES_CODE.NONE;
            }


            BaseUnit channel = null;
            if ((channel = m_DataCenter.FindParentChannel(mCast.Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY)) == null)
            {
                return (int)RES_CODE.ERR_NO_OBJECT;
            }


            m_SessCenter.AddMulticastSession(channel.Uuid, mCast.Uuid, (ushort)mCast.m_nProfile, mCast.m_nMediaID, mCast.m_strMulticastIP, mCast.m_nMulticastPort, mCast.m_nMulticastPort2);
            return (int)RES_CODE.NONE;
        }


        #endregion




        /// <summary>
        /// False when the gateway has no control session. Otherwise the session's connection state
        /// is returned.
        /// </summary>
        bool IsConnectedMediaGateway(Guid mg_uuid)
        {
            ControlSession session = (ControlSession)m_SessCenter.GetSession(mg_uuid, SESSION_TYPE.CONTROL);
            if (session == null)
            {
                return false;
            }

            return session.IsConnected;
        }


        /// <summary>
        /// An assigned gateway whose session is neither connected nor connecting is reconnected
        /// over TCP, with login info from its federation site's management uuid. It returns true
        /// even when nothing had to be done. An unassigned gateway is disconnected and returns
        /// false.
        /// </summary>
        bool ApplyMediaGatewayAssignment(Guid mg_uuid)
        {
            MediaGateway mgChannel = m_DataCenter.GetChannel(mg_uuid) as MediaGateway;
            if (mgChannel == null)
            {
                return false;
            }

            ControlSession session = (ControlSession)m_SessCenter.GetSession(mgChannel.Uuid, SESSION_TYPE.CONTROL);
            if (session == null)                
            {
                return false;
            }

            if (IsAssignedMediaGateway(mgChannel.Uuid))
            {
                if (session.IsConnected == false && session.nRemoteStatus != SESSION_STAT.STAT_CONNECTING)
                {
                    session.DisConnect(true);

                    FederationSiteInfo fedInfo = m_DataCenter.GetFederationUnit(mgChannel.SystemUuid) as FederationSiteInfo;
                    // Without federation info this returns false, after the session has already
                    // been disconnected.
                    if (fedInfo == null) return false;

                    string strMgmtUuid = fedInfo.m_MgmtUuid.ToString();

                    session.nProtocolType = PROTOCOL_TYPE.CIG_TCP;
                    session.SetLogInInfo(strMgmtUuid, "");

                    session.Connect(session.GetAddress(), (ushort)session.nPort);
                    
                }

                return true;
            }

            session.DisConnect(false);
            return false;
        }

        /// <summary>
        /// LITE and STANDALONE models treat every gateway as assigned. Otherwise the gateway needs
        /// a ManagementServer ancestor and must be the gateway parent of some channel in the
        /// current user group's site table. For example, a table listing only cameras under G2
        /// makes G1 unassigned.
        /// </summary>
        bool IsAssignedMediaGateway(Guid mg_uuid)
        {
            if (CommUtil.GetModelType() == MODEL_TYPE.LITE || CommUtil.GetModelType() == MODEL_TYPE.STANDALONE)
            {
                return true;
            }

            BaseUnit mgmtChannel = m_DataCenter.FindParentChannel(mg_uuid, CHANNEL_TYPE.CH_MANAGEMENT_SERVER);
            if (mgmtChannel == null || mgmtChannel.GetType() != typeof(ManagementServer))
            {
                return false;
            }

            SiteTable siteTable = m_DataCenter.GetSiteTable(m_DataCenter.UserGroupUuid);
            if (siteTable == null)
            {
                return false;
            }

            foreach (SiteTable.ChannelNode node in siteTable.List)
            {
                BaseUnit mgChannel = m_DataCenter.FindParentChannel(node.m_Uuid, CHANNEL_TYPE.CH_MEDIA_GATEWAY);
                if (mgChannel != null && mgChannel.Uuid == mg_uuid)
                {
                    return true;
                }
            }

            return false;
        }




        #endregion
    }
}
