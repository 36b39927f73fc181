/*
 * Bridges the system manager and transaction servers. Requests arriving through an
 * ISystemInputSink are dispatched by Request to handlers that open, close or rebuild per-server
 * web sessions held by webServiceManager. Other handlers turn door-output and log-confirm requests
 * into TsCommand messages, posted to the session of the server that owns the target. Registration
 * uses a temporary session keyed by DEFAULT_MGMT_UID, which is re-keyed to the server's returned
 * UID on success. Responses and forwarded events travel back only through m_ISystemSink, which is
 * set once AcceptInput receives a system-manager input; until then OnEvent returns 0xFFFF.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;

using LogLib;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;


namespace DllTSMan
{
    public partial class TSMan : BaseMan
    {
        /// <summary>
        /// Status values that RegisterTStoSM can put in nResCode (409 conflict, 403 forbidden);
        /// Req_RegisterTransAction maps them to RES_CODE values.
        /// </summary>
        private static readonly int ERR_ANOTHER_SM_REGISTER = 409;
        private static readonly int ERR_FORBIDDEN           = 403;

        /// <summary>
        /// Route back to the system manager; null until AcceptInput sees a SYSTEM input, and every
        /// response or forwarded event depends on it.
        /// </summary>
        IManInputSink m_ISystemSink = null;
        private DataCenter      m_DataCenter = null;
        /// <summary>
        /// Created on the first TS auto-scan request, reused afterwards, and disposed in Release.
        /// </summary>
        private AutoScanClient  m_AutoScan = null;

        /// <summary>
        /// Holds one web session per transaction server, keyed by that server's Guid; every session
        /// add, remove or re-key in this class goes through it.
        /// </summary>
        private WebServiceManager webServiceManager = new WebServiceManager();

        public TSMan()
        {
            Init(DataCenter.GetInstance());
        }

        public TSMan(DataCenter center)
        {
            Init(center);
        }

        /// <summary>
        /// The finalizer runs Release so the scan client and sessions are torn down; m_AutoScan is
        /// nulled, so a repeated Release skips Dispose.
        /// </summary>
        ~TSMan()
        {
            Release();
        }

        /// <summary>
        /// Registers a default sink aimed at the system manager and stores the data center used for
        /// all channel lookups. This sink is not kept in m_ISystemSink, so OnEvent still returns
        /// 0xFFFF until AcceptInput runs.
        /// </summary>
        public void Init(DataCenter center)
        {
            m_nManType = CommonLib.MAN_TYPE.TSMAN;

            IManInputSink InputSink = new ISystemInputSink(this);
            AddInputSink(InputSink);

            m_DataCenter = center;
        }

        public void Release()
        {
            if (m_AutoScan != null)
            {
                m_AutoScan.Dispose();
            }
            m_AutoScan = null;

            RemoveAllTSSession();
        }

        /// <summary>
        /// There is no service loop; sessions open on demand through requests and events.
        /// </summary>
        public override int StartService()
        {
            return 0;
        }

        public override int StopService()
        {
            return 0;
        }

        /// <summary>
        /// Only system-manager inputs are accepted. Each one creates a fresh sink that replaces
        /// m_ISystemSink, is registered, and is handed the input. Any other manager type returns
        /// -1.
        /// </summary>
        public override int AcceptInput(IManInput Input)
        {
            MAN_TYPE nManType = Input.ManType;

            if (nManType == MAN_TYPE.SYSTEM)
            {
                m_ISystemSink = new ISystemInputSink(this);
                // the system manager keeps addressing this input by the type it made it for
                m_ISystemSink.ManType = Input.DestManType;
                AddInputSink(m_ISystemSink);
                m_ISystemSink.AcceptInput(Input);
            }
            else
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Only the TS sub-command starts a scan; scan events feed back into OnEvent. Other
        /// sub-commands return 0 and do nothing.
        /// </summary>
        private int Req_DeviceAutoScan(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.TS)
            {
                if (m_AutoScan == null)
                {
                    m_AutoScan = new AutoScanClient();
                    m_AutoScan.OnEvent = new DeleOnEvent(OnEvent);
                }
                m_AutoScan.Start(CHANNEL_TYPE.TS, 6000);
            }
            return 0;
        }

        /// <summary>
        /// Builds a TsCommand stamped with the current UTC time and posts it through the session of
        /// the TS that owns the target. The web call's result is stored in m_nResCode and returned.
        /// </summary>
        private int Req_TsCommand(RequestObj ReqObj)
        {
            int nRet = 0;
            
            if (ReqObj.m_nCommand == REQ_TYPE.DO)
            {
                if (ReqObj.m_lstData == null)
                {
                    return (int)(RES_CODE.NO_CHANNEL | RES_CODE.DO);
                }
                // Only the first list entry is used, and it must be an AlarmOutCtrl or the cast
                // throws.
                AlarmOutCtrl doCtrl = (AlarmOutCtrl)ReqObj.m_lstData[0];
                
                JSonSchema.TsCommand tsCommand = new JSonSchema.TsCommand();

                // The output channel must exist in the data center; otherwise NO_CHANNEL|DO is
                // returned before anything is built.
                BaseUnit BaseChannel = m_DataCenter.GetChannel(doCtrl.Uuid);
                if (BaseChannel == null)
                {
                    return (int)(RES_CODE.NO_CHANNEL | RES_CODE.DO);
                }
                tsCommand.id = doCtrl.Uuid.ToString();
                DateTime curTime = DateTime.Now;
                tsCommand.dateTime = CommUtil.ConvertDateTimeToTimeT(curTime.ToUniversalTime());

                // Status 0 locks and 1 unlocks. Any other value leaves commandType at 0, and the
                // command is still sent.
                if (doCtrl.m_nStatus == 0)
                {
                    tsCommand.commandType = (UInt16)JSonSchema.TS_COMMAND_TYPE.AC_LOCK_DO;
                }
                else if (doCtrl.m_nStatus == 1)
                {
                    tsCommand.commandType = (UInt16)JSonSchema.TS_COMMAND_TYPE.AC_UNLOCK_DOOR;
                }

                // The command goes to the session of the output's TS ancestor, because sessions
                // are keyed by TS Guid and not by channel.
                BaseUnit BaseParentChannel = m_DataCenter.FindParentChannel(doCtrl.Uuid, CHANNEL_TYPE.TS);
                if (BaseParentChannel == null)
                {
                    return (int)(RES_CODE.NO_CHANNEL | RES_CODE.DO);
                }
                nRet = webServiceManager.TsCommand(BaseParentChannel.Uuid, tsCommand);
                ReqObj.m_nResCode = (RES_CODE)nRet;
            }
            else if (ReqObj.m_nCommand == REQ_TYPE.LOG_CONFIRM)
            {
                if (ReqObj.m_lstData == null)
                {
                    return (int)(RES_CODE.NO_CHANNEL);
                }
                // The log's Uuid serves both as the command id and as the key used to find the
                // owning TS.
                CommonLib.Control.Log log = (CommonLib.Control.Log)ReqObj.m_lstData[0];
                JSonSchema.TsCommand tsCommand = new JSonSchema.TsCommand();
                Guid logUuid = log.Uuid;
                tsCommand.id = logUuid.ToString();
                DateTime curTime = DateTime.Now;
                tsCommand.dateTime = CommUtil.ConvertDateTimeToTimeT(curTime.ToUniversalTime());
                tsCommand.commandType = (Int64)JSonSchema.TS_COMMAND_TYPE.LOG_CONFIRM;
                // m_evtExtraInfo must be an MQ_Event or null. The pid is copied into extra only
                // when the event carries that parameter.
                MQ_Event evtExtraInfo = (MQ_Event)log.m_evtExtraInfo;
                if (evtExtraInfo != null)
                {
                    string pidValue = "";
                    bool isValue = evtExtraInfo.Parameter.TryGetValue("honeywell.event.pid", out pidValue);
                    if (isValue == true)
                    {
                        tsCommand.extra.Add("honeywell.event.pid", pidValue);
                    }
                }
                nRet = 0;
                BaseUnit BaseParentChannel = m_DataCenter.FindParentChannel(logUuid, CHANNEL_TYPE.TS);
                if (BaseParentChannel == null)
                {
                    return (int)(RES_CODE.NO_CHANNEL | RES_CODE.DO);
                }
                nRet = webServiceManager.TsCommand(BaseParentChannel.Uuid, tsCommand);
                ReqObj.m_nResCode = (RES_CODE)nRet;
            }


            // Commands other than DO and LOG_CONFIRM fall through and return 0.
            return nRet;
        }

        /// <summary>
        /// Opens a session only if none exists for this Guid, so repeated login, add or assign
        /// calls leave connected servers untouched. The session is created before the channel
        /// lookup and is removed again if the channel is missing, returning
        /// INVALID_PARAMETER|TS_REGISTER.
        /// </summary>
        private int AddTSSession(Guid nTSUID, string strTSip, int nTSport, Guid nSystemUID)
        {
            if (webServiceManager.IsExistWebSession(nTSUID) == false)
            {
                webServiceManager.AddWebSession(nTSUID);
                webServiceManager.SetWebServerInfo(nTSUID, strTSip, nTSport);
                TransactionServer pChannel = (TransactionServer)m_DataCenter.GetChannel(nTSUID);
                if (pChannel == null)
                {
                    webServiceManager.RemoveSession(nTSUID);
                    return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.TS_REGISTER);
                }

                // The system UID string is the TS MAC with colons stripped plus eight zeros; for
                // example, 00:11:22:33:44:55 gives 00112233445500000000.
                string strSystemUID = pChannel.NetInfo.m_strMacAddress.Replace(":", "") + "00000000";
                webServiceManager.SetTSInfo(nTSUID, strSystemUID, nSystemUID);
                // Session setup passes false to LoadTSStatus, while successful registration passes
                // true.
                LoadTSStatus(nTSUID, false);
            }
            return 0;
        }

        private int RemoveTSSession(Guid nTSUID)
        {
            webServiceManager.RemoveSession(nTSUID);
            return 0;
        }

        private int RemoveAllTSSession()
        {
            webServiceManager.RemoveAllSession();
            return 0;
        }

        /// <summary>
        /// m_lstData must hold the TransactionServer at index 0 and the SmAssignInfo at index 1.
        /// The TS is told to use the SM's address for both server and broker, and the call goes
        /// through a temporary session under DEFAULT_MGMT_UID.
        /// </summary>
        private int Req_RegisterTransAction(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MGMT)
            {
                if (ReqObj.m_lstData == null)
                {
                    return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.TS_REGISTER);
                }
                TransactionServer reqTs = (TransactionServer)ReqObj.m_lstData[0];
                SmAssignInfo smAssign = (SmAssignInfo)ReqObj.m_lstData[1];

                //connect to TS
                JSonSchema.RegisterTStoSM req_RegisterTStoSM = new JSonSchema.RegisterTStoSM();
                // For now, use current connection to SM
                req_RegisterTStoSM.ServerIP = smAssign.m_strAddress;
                // The port is sent as its decimal string; for example, 8080 becomes "8080".
                req_RegisterTStoSM.ServerPort = string.Format("{0}", smAssign.m_nPort);
                req_RegisterTStoSM.BrokerIP = smAssign.m_strAddress;
                // The broker port is fixed and does not come from the SM assignment.
                req_RegisterTStoSM.BrokerPort = string.Format("{0}", "61616");

                webServiceManager.AddWebSession(DEF_VALUE.DEFAULT_MGMT_UID);
                // The temporary session points at the outer IP and outer TCP port taken from the
                // request.
                webServiceManager.SetWebServerInfo(DEF_VALUE.DEFAULT_MGMT_UID, reqTs.NetInfo.m_lstAddress[ADDRESS_TYPE.OUTER_IP], reqTs.NetInfo.m_lstPort[ADDRESS_TYPE.OUTER_TCP]);

                int nResCode = 0;
                // nResCode receives the web call's status; rtnTS is read only when that status is
                // SUCCESS.
                JSonSchema.Res_RegisterTStoSM rtnTS = webServiceManager.RegisterTStoSM(DEF_VALUE.DEFAULT_MGMT_UID, ref nResCode, req_RegisterTStoSM);
                if (nResCode == (int)RES_CODE.SUCCESS)
                {
                    // The freshly constructed object is replaced at once by a copy of the request.
                    // Uuid, Name, status, MAC and SessionID then come from the TS reply.
                    TransactionServer resTs = new TransactionServer(Guid.Empty, Guid.Empty);
                    resTs = reqTs.Copy();
                    // new Guid throws if the returned UID is not a valid Guid string.
                    resTs.Uuid = new Guid(rtnTS.UID);
                    resTs.Name = rtnTS.Name;
                    resTs.Status = ENTITY_STATUS.Normal;
                    resTs.NetInfo.m_strMacAddress = rtnTS.OID;

                    string[] strMacAddress = rtnTS.OID.Split(':');
                    if ((strMacAddress != null) && (strMacAddress.Length > 5))
                    {
                        string.Format("{0}{1}{2}{3}{4}{5}00000000", strMacAddress[0], strMacAddress[1], strMacAddress[2]
                            , strMacAddress[3], strMacAddress[4], strMacAddress[5]);
                    }
                    
                    resTs.SessionID = rtnTS.SessionID;

                    // The request's data list is reused to carry the registered server back to the
                    // requester.
                    ReqObj.m_lstData.Clear();
                    ReqObj.m_lstData.Add(resTs);
                    ReqObj.m_nResCode = RES_CODE.SUCCESS;

                    //change TS UUID !!
                    webServiceManager.ChangeKey(DEF_VALUE.DEFAULT_MGMT_UID, resTs.Uuid);

                    // After re-keying, server info is set again under the new Guid, so later
                    // commands and session lookups find it by TS UUID.
                    webServiceManager.SetWebServerInfo(resTs.Uuid, reqTs.NetInfo.m_lstAddress[ADDRESS_TYPE.OUTER_IP], reqTs.NetInfo.m_lstPort[ADDRESS_TYPE.OUTER_TCP]);

                    // The success response is sent before the status load. The method's return
                    // value is whatever LoadTSStatus returns.
                    OnResponseEx(ReqObj);

                    return LoadTSStatus(resTs.Uuid, true);
                }
                else if (nResCode == ERR_ANOTHER_SM_REGISTER)
                {
                    // A 409 from the TS is reported as ALREADY_REGISTER and a 403 as
                    // REGISTER_TS_INVALID; any other non-success code becomes FAIL_REGISTER_TS.
                    nResCode = (int)RES_CODE.ALREADY_REGISTER;
                    ReqObj.m_nResCode = RES_CODE.ALREADY_REGISTER;
                    OnResponseEx(ReqObj);

                }
                else if (nResCode == ERR_FORBIDDEN)
                {
                    nResCode = (int)RES_CODE.REGISTER_TS_INVALID;
                    ReqObj.m_nResCode = RES_CODE.REGISTER_TS_INVALID;
                    OnResponseEx(ReqObj);
                }
                else
                {
                    ReqObj.m_nResCode = RES_CODE.FAIL_REGISTER_TS;
                    OnResponseEx(ReqObj);
                }

                
            }

            // Every failure branch and every non-MGMT sub-command returns
            // INVALID_PARAMETER|TS_REGISTER, even when a response was already sent through
            // OnResponseEx.
            return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.TS_REGISTER);

        }

        /// <summary>
        /// Opens a session for each TransactionServer in the list, using its outer IP and TCP port
        /// with DEFAULT_MGMT_UID as system UID. Per-server results from AddTSSession are ignored,
        /// and 0 is returned.
        /// </summary>
        private int Req_AddObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.ADD_OBJECT);
            }
            if (ReqObj.m_lstData.Count == 0)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.ADD_OBJECT);
            }

            for (int i = 0; i < ReqObj.m_lstData.Count; i++)
            {
                TransactionServer pTS = (TransactionServer)ReqObj.m_lstData[i];
                AddTSSession(pTS.Uuid, pTS.NetInfo.m_lstAddress[ADDRESS_TYPE.OUTER_IP], pTS.NetInfo.m_lstPort[ADDRESS_TYPE.OUTER_TCP], DEF_VALUE.DEFAULT_MGMT_UID);
            }

            return 0;
        }

        /// <summary>
        /// Only TS deletes are handled; each item's Uuid closes the matching session.
        /// </summary>
        private int Req_DeleteObject(RequestObj ReqObj)
        {
            if (ReqObj.m_nSubCommand != SUB_REQ_TYPE.TS)
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.DELETE_OBJECT);

            if (ReqObj.m_lstData == null)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.DELETE_OBJECT);
            }
            if (ReqObj.m_lstData.Count == 0)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.DELETE_OBJECT);
            }

            for (int i = 0; i < ReqObj.m_lstData.Count; i++)
            {
                RemoveTSSession(((BaseUnit)ReqObj.m_lstData[i]).Uuid);
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds the session set for a user's assignment. All sessions are dropped, then one is
        /// opened per distinct parent collected from the channels in the user's site table. Null or
        /// empty data returns 0 and leaves existing sessions untouched.
        /// </summary>
        private int Req_UpdateObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null)
            {
                return 0;
            }
            if (ReqObj.m_lstData.Count == 0)
            {
                return 0;
            }

            RemoveAllTSSession();
            UserGroup User = (UserGroup)ReqObj.m_lstData[0];
            List<Guid> lstTsUID = new List<Guid>();
            SiteTable site = m_DataCenter.GetSiteTable(User.Uuid);

            // get list assigned for each user
            if (site != null)
            {
                foreach (SiteTable.ChannelNode iter in site.List)
                {
                    // GetParentChannel is applied twice: first to each assigned channel, then
                    // again to each collected Guid. Only results whose type is exactly
                    // TransactionServer, not a subclass, get a session.
                    BaseUnit pParentCahnnel = m_DataCenter.GetParentChannel(iter.m_Uuid);
                    lstTsUID.Add(pParentCahnnel.Uuid);
                }

                // Distinct keeps one entry per parent, so two channels under the same parent lead
                // to a single session request.
                var distinctTsUids = lstTsUID.Distinct();
                foreach (var tsUid in distinctTsUids)
                {
                    BaseUnit pParentChannel = m_DataCenter.GetParentChannel(tsUid);
                    if (pParentChannel != null)
                    {
                        if (pParentChannel.GetType() == typeof(TransactionServer))
                        {
                            TransactionServer ts = (TransactionServer)pParentChannel;

                            AddTSSession(ts.Uuid, ts.NetInfo.m_lstAddress[ADDRESS_TYPE.OUTER_IP], ts.NetInfo.m_lstPort[ADDRESS_TYPE.OUTER_TCP], DEF_VALUE.DEFAULT_MGMT_UID);
                        }
                    }
                }
            }

            return 0;
        }

        /**
         * @brief 상위  모듀에서 호출되는 리퀘스트 함수
         */
        public override int Request(ref RequestObj ReqObj)
        {
            REQ_TYPE nCommand = ReqObj.m_nCommand;

            // ADD is split by sub-command into registration (MGMT) or session opening (TS), and
            // UPDATE is handled only for ASSIGN. Unmatched commands or sub-commands return 0.
            switch (nCommand)
            {
                //request device autoscan
                case REQ_TYPE.SYSTEM_COMMAND:
                    {
                        return Req_DeviceAutoScan(ReqObj);
                    }
                case REQ_TYPE.ADD:
                    {
                        if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.MGMT)
                        {
                            return Req_RegisterTransAction(ReqObj);
                        }
                        else if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.TS)
                        {
                            return Req_AddObject(ReqObj);
                        }
                    }
                    break;
                case REQ_TYPE.DO:
                    {
                        return Req_TsCommand(ReqObj);
                    }
                case REQ_TYPE.LOG_CONFIRM:
                    {
                        return Req_TsCommand(ReqObj);
                    }
                case REQ_TYPE.DELETE:
                    {
                        return Req_DeleteObject(ReqObj);
                    }
                case REQ_TYPE.LOGIN:
                {
                    return Req_LOGIN(ReqObj);
                }
                case REQ_TYPE.LOGOUT:
                {
                    return Req_LOGOUT(ReqObj);
                }
                case REQ_TYPE.UPDATE:
                {
                    if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.ASSIGN)
                    {
                        return Req_UpdateObject(ReqObj);
                    }
                }
                break;
                default:
                    return 0;
            }
            return 0;
        }

        private int RequestEx(ref RequestObj ReqObj, UInt32 nUID)
        {
            return 0;
        }

        /// <summary>
        /// Every response is relayed unchanged through OnResponseEx; the switch has only a default
        /// case.
        /// </summary>
        public override int OnResponse(RequestObj ResObj)
        {
            REQ_TYPE nCommand = ResObj.m_nCommand;
            switch (nCommand)
            {
                default:
                    break;
            }

            return OnResponseEx(ResObj);
        }

        /// <summary>
        /// Pops the latest requestor off the response and relays it only when that requestor is the
        /// system manager and a system sink exists; in every other case it returns 0xFFFF.
        /// </summary>
        public override int OnResponseEx(RequestObj ResObj)
        {

            MAN_TYPE nManType = 0;
            ResObj.PopRequestor(ref nManType);
            if (m_ISystemSink != null )
            {
                if( nManType == MAN_TYPE.SYSTEM)
                    return m_ISystemSink.OnResponse(ResObj);
            }
            return 0xFFFF;
        }

        /// <summary>
        /// Works like Req_AddObject for events, but also rejects any sub-command other than TS.
        /// </summary>
        private int Evt_AddObject(EventObj evtObj)
        {
            if (evtObj.m_nSubCommand != SUB_EVENT_TYPE.TS)
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.ADD_OBJECT);

            if (evtObj.m_lstData == null)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.ADD_OBJECT);
            }
            if (evtObj.m_lstData.Count == 0)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.ADD_OBJECT);
            }

            for (int i = 0; i < evtObj.m_lstData.Count; i++)
            {
                TransactionServer pTS = (TransactionServer)evtObj.m_lstData[i];
                AddTSSession(pTS.Uuid, pTS.NetInfo.m_lstAddress[ADDRESS_TYPE.OUTER_IP],pTS.NetInfo.m_lstPort[ADDRESS_TYPE.OUTER_TCP], DEF_VALUE.DEFAULT_MGMT_UID);
            }

            return 0;
        }

        /// <summary>
        /// Closes the session for each listed unit's Uuid; a null or empty list, or a non-TS
        /// sub-command, returns INVALID_PARAMETER|DELETE_OBJECT.
        /// </summary>
        private int Evt_DeleteObject(EventObj evtObj)
        {
            if (evtObj.m_nSubCommand != SUB_EVENT_TYPE.TS)
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.DELETE_OBJECT);

            if (evtObj.m_lstData == null || evtObj.m_lstData.Count == 0)
            {
                return (int)(RES_CODE.INVALID_PARAMETER | RES_CODE.DELETE_OBJECT);
            }

            for (int i = 0; i < evtObj.m_lstData.Count; i++)
            {
                RemoveTSSession(((BaseUnit)evtObj.m_lstData[i]).Uuid);
            }

            return 0;
        }

        /// <summary>
        /// Opens a session for every TS channel in the data center, using each server's ParentUuid
        /// as system UID, whereas the add and assign paths pass DEFAULT_MGMT_UID.
        /// </summary>
        private int Req_LOGIN(RequestObj reqObj)
        {
            List<BaseUnit> lstTs = m_DataCenter.GetChannelList(CHANNEL_TYPE.TS);
            for (int i = 0; i < lstTs.Count; i++)
            {
                TransactionServer pTS = (TransactionServer)lstTs[i];
                AddTSSession(pTS.Uuid, pTS.NetInfo.m_lstAddress[ADDRESS_TYPE.OUTER_IP], pTS.NetInfo.m_lstPort[ADDRESS_TYPE.OUTER_TCP], pTS.ParentUuid);
            }
            return 0;
        }

        private int Req_LOGOUT(RequestObj reqObj)
        {
            RemoveAllTSSession();
            return 0;
        }

        private int Evt_LOGOUT(EventObj evtObj)
        {
            RemoveAllTSSession();
            return 0;
        }
        
        /**
         * @brief 이벤트류의 핸들 함수
         */
        public override int OnEvent(EventObj EvtObj)
        {
            // 설정된 Input 이 없을 때 Invalid 응답
            if (m_ISystemSink == null)
                return 0xFFFF;

            // ADD, DELETE and LOGOUT events adjust sessions. DEV_STATUS is forwarded to the system
            // sink with m_nParam overwritten by TSMAN. DEVICE_STATUS and LOGIN return 0 and do
            // nothing else.
            EVENT_TYPE nEvent = EvtObj.m_nCommand;
            switch (nEvent)
            {
                case EVENT_TYPE.ADD:
                {

                    return Evt_AddObject(EvtObj);
                }
                case EVENT_TYPE.DELETE:
                    return Evt_DeleteObject(EvtObj);
                case EVENT_TYPE.LOGOUT:
                    return Evt_LOGOUT(EvtObj);
                case EVENT_TYPE.DEV_STATUS:
                {
                    EvtObj.m_nParam = (int)MAN_TYPE.TSMAN;
                    m_ISystemSink.OnEvent(EvtObj);
                    return 0x0000;
                }
                case EVENT_TYPE.DEVICE_STATUS:
                {
                    return 0x0000;
                }
                case EVENT_TYPE.LOGIN:
                {
                    
                    return 0x0000;
                }
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// OnResopnse 대신에 다른 Sink로 Event함수를 호출하는 방식
        /// </summary>
        private int OnEventEx(EventObj EvtObj)
        {
            IManInputSink TSSink = m_ISystemSink;

            if (TSSink == null)
            {
                return 0x104;
            }

            return TSSink.OnEvent(EvtObj);
        }

        
    }

    /// <summary>
    /// Sink tagged TSMAN with destination SYSTEM; its Request forwards straight to the manager it
    /// was built with, which reaches TSMan's dispatcher.
    /// </summary>
    class ISystemInputSink : IManInputSink
    {
        public ISystemInputSink(BaseMan baseMan)
        {
            m_nManType = MAN_TYPE.TSMAN;
            m_nDestManType = MAN_TYPE.SYSTEM;
            m_BaseMan = baseMan;
        }

        public override int Request(ref RequestObj ReqObj)
        {
            return m_BaseMan.Request(ref ReqObj);
        }

    }

}
