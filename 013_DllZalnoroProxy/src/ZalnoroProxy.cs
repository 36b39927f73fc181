/*
 * Acts as the manager for decoder units. It caches each decoder by Uuid, keeps their sessions in a
 * SessionCenter, and turns calls such as layout, pattern, OSD, merge and registration into
 * RequestObj commands. Request is the single dispatch point: add, remove and update commands
 * change the cache and the sessions locally, and a fixed set of device commands goes through
 * RequestEx to the unit's ZalnoroSession. Replies and events from the sessions come back through
 * OnResponse and OnEvent, where cached decoder data is merged in before they are passed to the
 * delegates given to the constructor. A background thread sends heartbeats on connected sessions
 * until StopService or the finalizer clears m_bThreading.
 */
using System;
using System.Collections.Generic;
using LogLib;
using NetworkLib;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.NetworkSVM;
using IManager = CommonLib.IManager;

namespace DllZalnoroProxy
{
    public class ZalnoroProxy : BaseMan
    {
        /// <summary>
        /// Created in the constructor and returned by SVM_GetLastError.
        /// </summary>
        private SVM_ERROR m_LastError;
        private DeleRequest _RequestToSmm;
        private DeleOnEvent _OnEvent;
        /// <summary>
        /// _OnEvent and _OnResponse are the owner's delegates; every reply and event that leaves
        /// this class goes through them.
        /// </summary>
        private DeleOnResponse _OnResponse;
        private int m_nSSessionId;
        private object _itemData;
        ISystemInputSink m_ISystemSink;
        SessionCenter m_SessCenter;
        /// <summary>
        /// Cache of known decoders by Uuid. Add requests and replies fill it, delete requests and
        /// replies empty it, and OnResponse and OnEvent read it to attach the full decoder object.
        /// </summary>
        Dictionary<Guid, DecoderServer> m_dicDecoder;
        /// <summary>
        /// Loop flag of the heartbeat thread: set before the thread starts, and cleared by
        /// StopService and by the finalizer.
        /// </summary>
        private bool m_bThreading;
        private System.Threading.Thread m_hHBThread;

        public ZalnoroProxy(DeleRequest RequestToSmm, DeleOnEvent _DeleOnEvent, DeleOnResponse _DeleOnResponse)
        {
            m_nSSessionId = 0;
            m_ISystemSink = null;
            m_SessCenter = null;
            m_dicDecoder = null;
            m_bThreading = false;
            m_hHBThread = null;

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.SlaveProxy() - ++++++ENTER++++++");
            _RequestToSmm = RequestToSmm;
            _OnEvent = _DeleOnEvent;
            _OnResponse = _DeleOnResponse;

            m_LastError = new SVM_ERROR();
            m_nManType = MAN_TYPE.ZALNORO;
            IManInputSink pISink = new ISystemInputSink(this);
            AddInputSink(pISink);

            // The center gets this object's own OnResponse, OnEvent and OnMedia, so every session
            // callback passes through the overrides below before it reaches the owner.
            m_SessCenter = new SessionCenter(
                new DeleOnResponse(this.OnResponse),
                new DeleOnEvent(this.OnEvent),
                new DeleOnMedia(this.OnMedia));

            m_dicDecoder = new Dictionary<Guid, DecoderServer>();

            // The flag must be true before Start, or the thread's loop would exit on its first
            // check.
            m_bThreading = true;
            m_hHBThread = new System.Threading.Thread(new System.Threading.ThreadStart(() => { Thread_CheckHeartBeat(); }));
            m_hHBThread.Start();

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.SlaveProxy() - ++++++EXIT++++++");
        }

        ~ZalnoroProxy()
        {
            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.~SlaveProxy() - ++++++ENTER++++++");

            m_bThreading = false;

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.~SlaveProxy() - ++++++ENTER++++++");
        }

        /// <summary>
        /// Shared by ShowMonitorLayout and ShowCamera: a refresh sends sub-command
        /// REQ_CHANGEUIMODE, otherwise REQ_NONE. Returns false when the decoder has no session, and
        /// otherwise true only when Request returns 0.
        /// </summary>
        private bool SendMonitorLayoutCommand(Guid DecoderUuid, List<MonitorLayoutInfoEx> lstMonitorLayout, uint nSeqID, bool isMonitorRefresh, bool bIsSequence = false)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("ZalnoroProxy.SendMonitorLayoutCommand() - ++++++ENTER++++++");

            // Every command in this class looks the session up with STREAM_ALARM; GetSession needs
            // only that this value carries the ZALNORO_SESSION bit.
            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(DecoderUuid, STREAM_TYPE.STREAM_ALARM);
            RequestObj pReq = null;

            if( isMonitorRefresh )
            {
                pReq = new RequestObj(REQ_TYPE.REQ_CHANGELAYOUT_EX, SUB_REQ_TYPE.REQ_CHANGEUIMODE);
            }
            else
            {
                pReq = new RequestObj(REQ_TYPE.REQ_CHANGELAYOUT_EX, SUB_REQ_TYPE.REQ_NONE);
            }
            
            if (pSession == null)
            {
                return false;
            }

            // The session id and Uuid come from the session that was found, not from the caller,
            // so RequestEx sends the request to that same session.
            pReq.m_nSessID = pSession.nSessID;
            pReq.m_nSeqID = nSeqID;
            pReq.Uuid = pSession.Uuid;

            // Every layout entry must actually be a ZalnoroMonitorLayoutInfo, or the cast throws.
            // The sequence flag is written onto the caller's objects themselves, not onto copies.
            foreach (var info in lstMonitorLayout)
            {
                var monitor = (ZalnoroMonitorLayoutInfo)info;
                monitor.m_bIsSequence = bIsSequence;
                pReq.m_lstData.Add(monitor);
            }

            // REQ_CHANGELAYOUT_EX is one of the commands that Request passes on to RequestEx.
            int nRes = Request(ref pReq);

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("ZalnoroProxy.SendMonitorLayoutCommand() - ++++++EXIT++++++");

            return (nRes == 0);
        }

        /// <summary>
        /// Always sends as a refresh, with sub-command REQ_CHANGEUIMODE and the caller's sequence
        /// id.
        /// </summary>
        public bool ShowMonitorLayout(Guid DecoderUuid, List<MonitorLayoutInfoEx> lstMonitorLayout, uint nSeqID, bool bIsSequence = false)
        {

            return SendMonitorLayoutCommand(DecoderUuid, lstMonitorLayout, nSeqID, true, bIsSequence);
        }

        /// <summary>
        /// Sends the entries unchanged under REQ_UPDATEMONITOREVENT; unlike the layout commands, no
        /// cast is made and no flag is set on them.
        /// </summary>
        public bool MonitorLayoutEventClear(Guid DecoderUuid, List<MonitorLayoutInfo> lstMonitorLayout, uint nSeqID)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.MonitorLayoutEventClear() - ++++++ENTER++++++");

            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(DecoderUuid, STREAM_TYPE.STREAM_ALARM);
            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_UPDATEMONITOREVENT, SUB_REQ_TYPE.REQ_NONE);
            if (pSession == null)
            {
                return false;
            }

            pReq.m_nSessID = pSession.nSessID;
            pReq.m_nSeqID = nSeqID;
            pReq.Uuid = pSession.Uuid;
            
            foreach (var info in lstMonitorLayout)
            {
                pReq.m_lstData.Add(info);
            }

            int nRes = Request(ref pReq);

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.MonitorLayoutEventClear() - ++++++EXIT++++++");

            return (nRes == 0);
        }
        /// <summary>
        /// Carries the patterns under REQ_CHANGEMULTILAYOUT with sub-command REQ_CHANGELAYOUT; the
        /// caller's objects are added, not copies.
        /// </summary>
        public bool ChangePattern(Guid DecoderUuid, List<CSvmPattern> lstPattern, uint nSeqID)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.ChangePattern() - ++++++ENTER++++++");

            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(DecoderUuid, STREAM_TYPE.STREAM_ALARM);
            if (pSession == null) return false;

            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_CHANGEMULTILAYOUT, SUB_REQ_TYPE.REQ_CHANGELAYOUT);
            pReq.m_nSessID = pSession.nSessID;
            pReq.Uuid = pSession.Uuid;
            pReq.m_nSeqID = nSeqID;

            foreach (var info in lstPattern)
            {
                pReq.m_lstData.Add(info);
            }

            int nRes = Request(ref pReq);

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.ChangePattern() - ++++++EXIT++++++");

            return (nRes == 0);
        }

        /// <summary>
        /// Returns -1 when the decoder has no session, unlike the other int-returning commands,
        /// which return NOT_FOUND_GROUP; otherwise it returns the result of Request. No sequence id
        /// is set on this request.
        /// </summary>
        public int ShowOSD(Guid DecoderUuid, List<MonitorOsdInfo> lstMonitorOsdInfo)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.ShowOSD() - ++++++ENTER++++++");

            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(DecoderUuid, STREAM_TYPE.STREAM_ALARM);
            if (pSession == null) return -1;

            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_SHOWOSD, SUB_REQ_TYPE.REQ_NONE);
            pReq.m_nSessID = pSession.nSessID;
            pReq.Uuid = pSession.Uuid;

            foreach (var info in lstMonitorOsdInfo)
            {
                // A flag string that begins with '0' is replaced by a fixed flag value on the
                // caller's own object before sending. An empty string is left as it is, and the
                // length check keeps it from being indexed.
                if (info.strWallOsdFlag.Length > 0 && info.strWallOsdFlag[0] == '0')
                {
                    info.strWallOsdFlag = "0000001100";
                }
                pReq.m_lstData.Add(info);
            }

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.ShowOSD() - ++++++EXIT++++++");

            return Request(ref pReq);
        }

        /// <summary>
        /// The session is found through the option's own m_VmdUuid, so that field must name the
        /// decoder.
        /// </summary>
        public int SetDecoderOption(VmdOption decoderOption)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.SetVmdOption() - ++++++ENTER++++++");

            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(decoderOption.m_VmdUuid, STREAM_TYPE.STREAM_ALARM);
            if (pSession == null)
            {
                return (int)CommonLib.RES_CODE.NOT_FOUND_GROUP;
            }
            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_SETEVENTOPTION, SUB_REQ_TYPE.REQ_NONE);
            pReq.m_nSessID = pSession.nSessID;
            pReq.Uuid = pSession.Uuid;
            pReq.m_lstData.Add(decoderOption);

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.SetVmdOption() - ++++++EXIT++++++");

            return Request(ref pReq);
        }

        public int SetMonitorMerge(Guid DecoderUuid, List<VmdMergeInfo> lstVmdMergeInfo)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.SetVMDMerge() - ++++++ENTER++++++");

            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(DecoderUuid, STREAM_TYPE.STREAM_ALARM);
            if (pSession == null)
            {
                return (int)CommonLib.RES_CODE.NOT_FOUND_GROUP;
            }

            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_SETMONITORMERGE, SUB_REQ_TYPE.REQ_NONE);
            pReq.m_nSessID = pSession.nSessID;
            pReq.Uuid = pSession.Uuid;

            foreach (var info in lstVmdMergeInfo)
            {
                // Copies are sent, so the request shares no objects with the caller's list.
                pReq.m_lstData.Add(info.Copy());
            }

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.SetVMDMerge() - ++++++EXIT++++++");

            return Request(ref pReq);
        }
        /// <summary>
        /// Returns 0 without sending anything.
        /// </summary>
        public int ImportCurrentMonitor(uint nVmdUID, uint nVmdMIndex)
        {
            return 0;
        }

        /// <summary>
        /// Sends a copy of the registration under REQ_REGISTERVMD with sub-command REQ_VMDSTATUS,
        /// and finds the session by the device's m_Uuid.
        /// </summary>
        public int RegisterVmdRequest(RegisterDevice registerDevice, uint nSeqID)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.RegisterVmdRequest(RegisterDevice registerDevice, uint nSeqID) - ++++++ENTER++++++");

            ZalnoroSession pSession = (ZalnoroSession)m_SessCenter.GetSession(registerDevice.m_Uuid, STREAM_TYPE.STREAM_ALARM);
            if (pSession == null)
            {
                return (int)CommonLib.RES_CODE.NOT_FOUND_GROUP;
            }

            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_REGISTERVMD, SUB_REQ_TYPE.REQ_VMDSTATUS);
            pReq.m_nSeqID = nSeqID;
            pReq.m_nSessID = pSession.nSessID;
            pReq.Uuid = pSession.Uuid;
            pReq.m_lstData.Add(registerDevice.Copy());

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.RegisterVmdRequest(RegisterDevice registerDevice, uint nSeqID) - ++++++EXIT++++++");

            return Request(ref pReq);
        }

        /// <summary>
        /// Removes a decoder locally, not over the wire. Request routes REQ_REMOVEDCHILD with
        /// REQ_VMDSTATUS to Req_DeleteObject, which deletes the unit's sessions and cache entry and
        /// returns the owner's reply code. Returns true only when that code is 0.
        /// </summary>
        private bool Disconnect(Guid DecoderUuid)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.Disconnect() - ++++++ENTER++++++");

            RequestObj pReq = new RequestObj(REQ_TYPE.REQ_REMOVEDCHILD, SUB_REQ_TYPE.REQ_VMDSTATUS);
            // Only the Uuid is set, and that is all Req_DeleteObject reads.
            DecoderServer pDevice = new DecoderServer();
            pDevice.Uuid = DecoderUuid;

            pReq.m_lstData.Add(pDevice);

            if (0 == Request(ref pReq))
            {
                if (DecoderUuid == DEF_VALUE.TEMPORARY_SESSION_ZALNORO_GUID)
                    LogManager.OutputDebugString("SlaveProxy.Disconnect() - :::VMD의 임시세션 제거 완료:::");


                if (INI_VALUE.LOG_LEVEL > 2)
                    LogManager.OutputDebugString("SlaveProxy.Disconnect() - ++++++EXIT++++++");

                return true;
            }

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.Disconnect() - ++++++EXIT++++++");

            return false;
        }

        public int GetSessionId() { return m_nSSessionId; }
        private void SetSessionId(int nSession) { m_nSSessionId = nSession; }

        public void SetItemData(object value) { _itemData = value; }
        public object GetItemData() { return _itemData; }

        public SVM_ERROR SVM_GetLastError() { return m_LastError; }

        public override int AcceptInput(IManInput Input)
        {
            return 0;
        }

        /// <summary>
        /// No work is done on start; the heartbeat thread is already running from the constructor.
        /// </summary>
        public override int StartService()
        {
            return 0;
        }

        /// <summary>
        /// Only clears the heartbeat flag; the sessions and the decoder cache stay as they are.
        /// </summary>
        public override int StopService()
        {
            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.StopService() - ++++++ENTER++++++");

            m_bThreading = false;

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.StopService() - ++++++EXIT++++++");

            return 0;
        }

        /// <summary>
        /// Reports the connected state of the first session that GetSessionList returns for the
        /// unit, or false when there is none.
        /// </summary>
        public bool GetConnectStat(Guid DecoderUuid)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.GetConnectStat() - ++++++ENTER++++++");

            List<BaseSession> lstSession = new List<BaseSession>();
            lstSession = m_SessCenter.GetSessionList(DecoderUuid, STREAM_TYPE.STREAM_ALARM);

            if (lstSession.Count < 1)
            {
                if (INI_VALUE.LOG_LEVEL > 2)
                    LogManager.OutputDebugString("SlaveProxy.GetConnectStat() return false - ++++++EXIT++++++");

                return false;
            }

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.GetConnectStat() - ++++++EXIT++++++");

            return lstSession[0].IsConnected;
        }

        /// <summary>
        /// Unlike GetConnectStat, returns true as soon as a session exists, whether it is connected
        /// or not.
        /// </summary>
        public bool GetConnectSession(Guid DecoderUuid)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.GetConnectSession() - ++++++ENTER++++++");

            List<BaseSession> lstSession = new List<BaseSession>();
            lstSession = m_SessCenter.GetSessionList(DecoderUuid, STREAM_TYPE.STREAM_ALARM);

            if (lstSession.Count < 1)
            {
                if (INI_VALUE.LOG_LEVEL > 2)
                    LogManager.OutputDebugString("SlaveProxy.GetConnectSession() return false - ++++++EXIT++++++");

                return false;
            }

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.GetConnectSession() - ++++++EXIT++++++");

            return true;
        }

        /// <summary>
        /// Dispatches by command: add, remove and update are handled locally, the listed device
        /// commands go to the unit's session through RequestEx, and any other command is dropped
        /// with a result of 0.
        /// </summary>
        public override int Request(ref RequestObj ReqObj)
        {

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.Request() - ++++++ENTER++++++");

            try
            {
                int nLogLevel = 0;
                // The log level is read from the registry on every call; at 1 or more, the request
                // is logged together with each data item and its type. Any failure while logging
                // is caught, so the request is still dispatched.
                CommUtil.GetRegValue(@"SVM(VMG)\LogLevel", ref nLogLevel, 0);

                if (1 <= nLogLevel)
                {
                    if (ReqObj != null)
                    {
                        string strLog = "[RequestObj]" + ReqObj.ToString();
                        if (ReqObj.m_lstData != null)
                        {
                            for (int i = 0; i < ReqObj.m_lstData.Count; ++i)
                            {
                                strLog += " [DATA:" + i + "]<" + ReqObj.m_lstData[i].GetType() + "> " + ReqObj.m_lstData[i];
                            }
                        }

                        LogManager.OutputDebugString("[SEND]SlaveProxy.Request() -" + strLog, (int)SUB_LOG_TYPE.IMPORTANT);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManager.OutputDebugString("[SEND]SlaveProxy.Request() - Log Write Error : " + ex, (int)SUB_LOG_TYPE.ERROR);
            }

            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.REQ_ADDEDCHILD:
                    return Req_AddObject(ReqObj);
                case REQ_TYPE.REQ_REMOVEDCHILD:
                    return Req_DeleteObject(ReqObj);
                case REQ_TYPE.REQ_UPDATECHILD:
                    return Req_UpdateObject(ReqObj);
                case REQ_TYPE.REQ_DEVICECONNECT:
                case REQ_TYPE.REQ_CHANGELAYOUT:
                case REQ_TYPE.REQ_DEVICEDISCONNECT:
                case REQ_TYPE.REQ_CHANGELAYOUT_EX:
                case REQ_TYPE.REQ_SHOWOSD:
                case REQ_TYPE.REQ_REGISTERVMD:
                case REQ_TYPE.REQ_GETCONNECTSTATUS:
                case REQ_TYPE.REQ_COMMONGETCONNECTSTATUS:
                case REQ_TYPE.REQ_UPDATEMONITOREVENT:
                case REQ_TYPE.REQ_CHECKPTGPOINT:
                case REQ_TYPE.REQ_GETCAMERASTATUS:
                case REQ_TYPE.REQ_ASKEDCURRENT:
                case REQ_TYPE.REQ_GETUIMODE:
                case REQ_TYPE.REQ_SETMONITORMERGE:
                case REQ_TYPE.REQ_GETMONITORMERGE:
                case REQ_TYPE.REQ_SETEVENTOPTION:
                case REQ_TYPE.REQ_CHANGEMULTILAYOUT:
                    // RequestEx gets the request's Uuid, which the command builders above set from
                    // the session they found.
                    return RequestEx(ref ReqObj, ReqObj.Uuid);
            }


            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("ZalnoroProxy.Request() - ++++++EXIT++++++");

            return 0;
        }

        private int Req_ChangeLayout(RequestObj ReqObj)
        {
            return 0;
        }

        /// <summary>
        /// Only items whose exact type is DecoderServer are used. A Uuid already in the cache is
        /// skipped, so a repeated add opens no second session. Otherwise the decoder is cached
        /// first and then connected, and the cache entry stays whatever AddZalnoroDecoder returns.
        /// Always returns 0.
        /// </summary>
        private int Req_AddObject(RequestObj ReqObj)
        {
            foreach (var data in ReqObj.m_lstData)
            {
                if (data.GetType() == typeof(DecoderServer))
                {
                    if (m_dicDecoder.ContainsKey((data as DecoderServer).Uuid))
                        continue;
                    m_dicDecoder.Add((data as DecoderServer).Uuid, (DecoderServer)data);
                    var res = m_SessCenter.AddZalnoroDecoder((DecoderServer)data);
                }
            }
            return 0;
        }

        /// <summary>
        /// After a successful REQ_ADDVMD reply, each DecoderServer in it replaces any cached entry
        /// with the same Uuid; removing first keeps Add from throwing on a duplicate key. The reply
        /// then goes to the owner in every case.
        /// </summary>
        private int Res_AddObject(RequestObj ResObj)
        {
            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_ADDVMD && ResObj.m_nResCode == RES_CODE.SUCCESS)
            {
                foreach (var data in ResObj.m_lstData)
                {
                    var decoder = data as DecoderServer;
                    if (decoder == null)
                        continue;
                    if (m_dicDecoder.ContainsKey(decoder.Uuid))
                        m_dicDecoder.Remove(decoder.Uuid);
                    m_dicDecoder.Add(decoder.Uuid, decoder);
                }
            }
            return _OnResponse(ResObj);
        }


        /// <summary>
        /// When the sub-command is REQ_VMDSTATUS, the request needs at least one data item, and the
        /// first must be a DecoderServer. The unit's sessions are closed before its cache entry is
        /// dropped. The request then goes to the owner as a reply, and the owner's return value
        /// becomes the result.
        /// </summary>
        private int Req_DeleteObject(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.REQ_VMDSTATUS)
            {
                var decoder = (DecoderServer)ReqObj.m_lstData[0];
                m_SessCenter.DeleteZalnoroDecoder(decoder.Uuid);
                if (m_dicDecoder.ContainsKey(decoder.Uuid))
                    m_dicDecoder.Remove(decoder.Uuid);
            }
            return _OnResponse(ReqObj);
        }

        /// <summary>
        /// Drops the cache entry named by the first data item of a REQ_DELVMD reply; the list must
        /// not be empty, but a first item of another type is ignored.
        /// </summary>
        private int Res_DeleteObject(RequestObj ResObj)
        {
            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DELVMD)
            {
                var decoder = ResObj.m_lstData[0] as DecoderServer;
                if (decoder != null && m_dicDecoder.ContainsKey(decoder.Uuid))
                    m_dicDecoder.Remove(decoder.Uuid);
            }
            return _OnResponse(ResObj);
        }

        /// <summary>
        /// Update requests change nothing here and go straight to the owner.
        /// </summary>
        private int Req_UpdateObject(RequestObj ReqObj)
        {
            return _OnResponse(ReqObj);
        }

        /// <summary>
        /// Makes the same cache replacement as Res_AddObject under REQ_ADDVMD, but for any result
        /// code.
        /// </summary>
        private int Res_UpdateObject(RequestObj ResObj)
        {
            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_ADDVMD)
            {
                foreach (var data in ResObj.m_lstData)
                {
                    var decoder = data as DecoderServer;
                    if (decoder == null)
                        continue;
                    if (m_dicDecoder.ContainsKey(decoder.Uuid))
                        m_dicDecoder.Remove(decoder.Uuid);
                    m_dicDecoder.Add(decoder.Uuid, decoder);
                }
            }
            return _OnResponse(ResObj);
        }

        /// <summary>
        /// Sends the layout with sequence id 0, without refresh, and with the sequence flag cleared
        /// on every entry.
        /// </summary>
        public bool ShowCamera(Guid DecoderUuid, List<MonitorLayoutInfoEx> lstMonitorLayout, bool AllowDuplicated = false)
        {
            return SendMonitorLayoutCommand(DecoderUuid, lstMonitorLayout, 0, false);
        }

        /// <summary>
        /// Only two kinds of reply are acted on; every other reply stops here with 0. Replies reach
        /// the owner only through the RES_GETCONNECTSTATUS branch, or as the DEVICESTATUS event
        /// raised for RES_DEVICECONNECT.
        /// </summary>
        public override int OnResponse(RequestObj ResObj)
        {
            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.OnResponse() - ++++++ENTER++++++");

            try
            {
                int nLogLevel = 0;
                CommUtil.GetRegValue(@"SVM(VMG)\LogLevel", ref nLogLevel, 0);

                if (1 <= nLogLevel)
                {
                    if (ResObj != null)
                    {
                        string strLog = "[RequestObj]" + ResObj.ToString();
                        if (ResObj.m_lstData != null)
                        {
                            for (int i = 0; i < ResObj.m_lstData.Count; ++i)
                            {
                                strLog += " [DATA:" + i + "]<" + ResObj.m_lstData[i].GetType() + "> " + ResObj.m_lstData[i];
                            }
                        }

                        LogManager.OutputDebugString("[SEND]SlaveProxy.OnResponse(RequestObj ReqObj) -" + strLog, (int)SUB_LOG_TYPE.IMPORTANT);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManager.OutputDebugString("[SEND]SlaveProxy.OnResponse(RequestObj ReqObj) - Log Write Error : " + ex, (int)SUB_LOG_TYPE.ERROR);
            }


            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.RES_DEVICECONNECT:
                    EventObj pEvt = new EventObj(EVENT_TYPE.DEVICESTATUS, SUB_EVENT_TYPE.DEVICECONNECT);
                    if (ResObj.m_lstData.Count > 0 && ResObj.m_lstData[0].GetType() == typeof(DecoderServer))
                    {
                        pEvt.Uuid = ((DecoderServer)ResObj.m_lstData[0]).Uuid;
                        // The cached decoder is attached in place of the reply's copy; the indexer
                        // throws if the Uuid was never cached.
                        pEvt.m_lstData.Add(m_dicDecoder[pEvt.Uuid]);
                    }
                    pEvt.m_nResCode = ResObj.m_nResCode;
                    _OnEvent(pEvt);
                    break;
                case REQ_TYPE.RES_GETCONNECTSTATUS:
                    // The reply's maximum monitor count and MAC address are written into the
                    // cached decoder, and the reply's data is replaced by that object before it
                    // goes to the owner. An uncached Uuid ends the call with -1, and nothing is
                    // forwarded.
                    if (ResObj.m_lstData.Count > 0 && ResObj.m_lstData[0].GetType() == typeof(DecoderServer))
                    {
                        DecoderServer decoderInfo = ResObj.m_lstData[0] as DecoderServer;
                        DecoderServer cachedDecoder = null;
                        if (decoderInfo != null)
                        {
                            if (!m_dicDecoder.ContainsKey(decoderInfo.Uuid))
                                return -1;
                            cachedDecoder = m_dicDecoder[decoderInfo.Uuid];
                            cachedDecoder.m_nMaxMonitorCnt = decoderInfo.m_nMaxMonitorCnt;
                            cachedDecoder.NetInfo.m_strMacAddress = decoderInfo.NetInfo.m_strMacAddress;
                            ResObj.m_lstData.Clear();
                            ResObj.m_lstData.Add(cachedDecoder);

                            _OnResponse(ResObj);
                        }
                    }
                    break;
            }

            if (INI_VALUE.LOG_LEVEL > 2)
                LogManager.OutputDebugString("SlaveProxy.OnResponse() - ++++++EXIT++++++");

            return 0;
        }

        /// <summary>
        /// A null event returns -1. Events other than DEVICESTATUS go to the owner unchanged.
        /// DEVICESTATUS events are completed with the cached decoder, which is null when the Uuid
        /// is unknown.
        /// </summary>
        public override int OnEvent(EventObj EvtObj)
        {
            try
            {
                if (EvtObj == null)
                {
                    return -1;
                }

                int nLogLevel = 0;
                CommUtil.GetRegValue(@"SVM(VMG)\LogLevel", ref nLogLevel, 0);

                if (1 <= nLogLevel)
                {
                    string strLog = "[EventObj]" + EvtObj.ToString();
                    if (EvtObj.m_lstData != null)
                    {
                        for (int i = 0; i < EvtObj.m_lstData.Count; ++i)
                        {
                            strLog += " [DATA:" + i + "]<" + EvtObj.m_lstData[i].GetType() + "> " + EvtObj.m_lstData[i];
                        }
                    }
                    LogManager.OutputDebugString("[SEND]SlaveProxy.OnEvent(EventObj EvtObj) - " + strLog, (int)SUB_LOG_TYPE.IMPORTANT);
                }
            }
            catch (System.Exception ex)
            {
                LogManager.OutputDebugString("[SEND]SlaveProxy.OnEvent(EventObj EvtObj) - Log Write Error : " + ex, (int)SUB_LOG_TYPE.ERROR);
            }

            if (EvtObj.m_nCommand == EVENT_TYPE.DEVICESTATUS)
            {
                DecoderServer data = null;
                if (m_dicDecoder.ContainsKey(EvtObj.Uuid))
                {
                    data = m_dicDecoder[EvtObj.Uuid];
                }

                // A successful status for a cached decoder is not forwarded. Instead, a
                // RES_DEVICECONNECT with m_nParam 1 and a new sequence id goes to the unit's
                // session, and 0 is returned. A success for an unknown unit is forwarded as
                // NOT_FOUND_GROUP.
                if (EvtObj.m_nResCode == RES_CODE.SUCCESS)
                {
                    if (data != null)
                    {
                        RequestObj pRegister = new RequestObj(REQ_TYPE.RES_DEVICECONNECT);
                        pRegister.m_nParam = 1;
                        pRegister.m_nSeqID = GetNextSeqID();
                        pRegister.m_lstData.Add(data);
                        RequestEx(ref pRegister, data.Uuid);
                        return 0;
                    }

                    EvtObj.m_nResCode = RES_CODE.NOT_FOUND_GROUP;
                }
                else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.DEVICECONNECT
                    && EvtObj.Uuid == DEF_VALUE.TEMPORARY_SESSION_ZALNORO_GUID
                    && EvtObj.m_nResCode != RES_CODE.SUCCESS
                    && (int)EvtObj.m_nResCode != -1)
                {
                    // A failed connect of the temporary session, with any code other than -1,
                    // removes that unit locally before the event goes on.
                    Disconnect(EvtObj.Uuid);
                    EvtObj.m_lstData.Add(data);
                }
                else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.DEVICECONNECT
                    && EvtObj.Uuid == DEF_VALUE.TEMPORARY_SESSION_ZALNORO_GUID
                    && (int)EvtObj.m_nResCode == -1)
                {
                    // Code -1 on the temporary session is swallowed, so nothing reaches the owner.
                    return 0;
                }
                else 
                {
                    if (EvtObj.m_lstData != null)
                        EvtObj.m_lstData.Add(data);
                }
            }


            return _OnEvent(EvtObj);
        }


        /// <summary>
        /// Takes the decoder from the first data item: an empty list gives INVALID_PACKET_DATA, and
        /// a first item of another type gives NOT_FOUND_GROUP.
        /// </summary>
        private int Req_DeviceConnect(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData.Count == 0)
                return (int)RES_CODE.INVALID_PACKET_DATA;


            DecoderServer pDeviceServer = ReqObj.m_lstData[0] as DecoderServer;
            if (pDeviceServer != null)
                return RequestEx(ref ReqObj, pDeviceServer.Uuid);

            return (int)RES_CODE.NOT_FOUND_GROUP;
        }

        /// <summary>
        /// Finds the target session by unit first and falls back to the request's session id; the
        /// result of the session's own Request is returned.
        /// </summary>
        private int RequestEx(ref RequestObj ReqObj, Guid Uuid)
        {
            BaseSession pSession = null;
            if (pSession == null && null != (pSession = m_SessCenter.GetSession(Uuid, STREAM_TYPE.STREAM_ALARM)))
            {
            }
            if (pSession == null)
            {
                pSession = m_SessCenter.GetSessionBySessID(ReqObj.m_nSessID);
            }
            // Only a ZalnoroSession can take the request. Any other session type gets the same code
            // as no session at all.
            if (pSession == null || pSession.GetType() != typeof(ZalnoroSession))
            {
                return (int)RES_CODE.NOT_FOUND_GROUP;
            }

            return ((ZalnoroSession)pSession).Request(ReqObj);
        }

        private void Thread_CheckHeartBeat()
        {
            try
            {
                // Heartbeat loop: every 5000 ms of tick time, send a heartbeat on each connected
                // ZalnoroSession. It sleeps 10 ms per pass, so the loop exits within about 10 ms of
                // m_bThreading turning false.
                uint T0 = CommonLib.Win32API.GetTickCount();
                while (m_bThreading)
                {
                    System.Threading.Thread.Sleep(10);
                    uint T1 = CommonLib.Win32API.GetTickCount();

                    // Unsigned subtraction survives a tick-count wrap: with T0 at 4294967000 and
                    // T1 at 4704, the difference is 5000 and the heartbeat is due.
                    if (T1 - T0 < (uint)5000)
                        continue;

                    List<BaseSession> lstSession = m_SessCenter.GetSessionList(typeof(ZalnoroSession));

                    foreach (BaseSession pSession in lstSession)
                    {
                        if (!pSession.IsConnected) continue;
                        ((ZalnoroSession)pSession).SendHeartBeat();
                    }
                    // T0 moves to the tick read before the sends, so the time spent sending counts
                    // toward the next 5000 ms.
                    T0 = T1;
                }
            }
            catch (System.Threading.ThreadAbortException e)
            {
                // An abort ends the heartbeat for good, after one trace line.
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] VMDProxyMan.Thread_CheckHeartBeat : " + e.Message);
            }
            catch (System.Exception e)
            {
                // Any other exception starts a fresh heartbeat thread while m_bThreading is still
                // true and replaces m_hHBThread, so heartbeats resume; T0 restarts from the new
                // thread's first tick.
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] VMDProxyMan.Thread_CheckHeartBeat(remake) : " + e.Message);

                if (m_bThreading)
                {
                    m_hHBThread = new System.Threading.Thread(new System.Threading.ThreadStart(() => { Thread_CheckHeartBeat(); }));
                    m_hHBThread.Start();
                }
            }
        }
    }
}
