using System;
using System.Collections.Generic;
using LogLib;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;

namespace DllDataMan
{
    /// <summary>
    /// The data manager: the link of the VMD and the VMM to the management server (SM). It takes
    /// the requests SystemMan hands its input (login, logout, units to read, add, change, delete)
    /// and answers them through LoginFunc (session), WebServiceImplementation (the SM's REST API)
    /// and MQManager (the SM's broker), and hands the SM's notifications on to SystemMan as events.
    /// Built like the other managers on BaseMan: requests arrive through the input sink made in
    /// AcceptInput, answers leave through OnResponseEx, events through OnEventEx.
    /// </summary>
    public class DataMan : BaseMan
    {
        private IManInputSink m_ISystemSink = null;
        private MQManager m_MQManager = null;
        private WebServiceManager m_WebServiceManager = null;
        private LoginFunc m_LoginFunc = null;

        public DataMan()
            : this(MAN_TYPE.MAN_DATA)
        {
        }

        public DataMan(MAN_TYPE nManType)
        {
            m_nManType = nManType;
            m_nStatus = SERVICE_STATUS.SERVICE_DOWN;

            m_MQManager = new MQManager(this);
            m_WebServiceManager = new WebServiceManager();
            m_WebServiceManager.AddWebSession(LoginFunc.DefaultGuid);
            m_WebServiceManager.GetWebService(LoginFunc.DefaultGuid).SetActiveMQMan(m_MQManager);

            m_LoginFunc = new LoginFunc(m_MQManager, new DeleRequestEx(RequestEx));
            m_LoginFunc.SetParentMan(this);
        }

        ~DataMan()
        {
            Release();
        }

        public void Release()
        {
            if (m_MQManager != null)
            {
                m_MQManager.Release();
            }
            if (m_WebServiceManager != null)
            {
                m_WebServiceManager.ClearAllSession();
            }
        }

        /// <summary>The SM session of the logged-in user (LoginFunc).</summary>
        public LoginFunc LogInFunc
        {
            get { return m_LoginFunc; }
        }

        /// <summary>The REST session of the SM the data requests go to.</summary>
        public WebServiceImplementation WebService
        {
            get { return m_WebServiceManager.GetWebService(CurrentSMKey); }
        }

        private Guid CurrentSMKey
        {
            get
            {
                if (m_LoginFunc != null && m_LoginFunc.m_LogInUser != null)
                    return m_LoginFunc.m_LogInUser.m_nLogInSMKey;
                return LoginFunc.DefaultGuid;
            }
        }

        #region BaseMan

        public override int StartService()
        {
            m_nStatus = SERVICE_STATUS.SS_RUNNING;
            return 0;
        }

        public override int StopService()
        {
            m_nStatus = SERVICE_STATUS.SERVICE_DOWN;
            return 0;
        }

        public override int AcceptInput(IManInput Input)
        {
            // The sink answers for this manager: the input's destination becomes this manager's type.
            m_ISystemSink = new ISystemInputSink(this);
            m_ISystemSink.ManType = m_nManType;
            AddInputSink(m_ISystemSink);
            return m_ISystemSink.AcceptInput(Input);
        }

        /// <summary>
        /// A request handed to the input: answered at once (the result code is returned and set on
        /// the request), and the answer, with the units read, goes back through OnResponseEx.
        /// </summary>
        public override int Request(ref RequestObj ReqObj)
        {
            int nRet;
            try
            {
                switch (ReqObj.m_nCommand)
                {
                    case REQ_TYPE.LOGIN:
                        nRet = Req_LogIn(ReqObj);
                        break;
                    case REQ_TYPE.LOGOUT:
                        nRet = Req_LogOut(ReqObj);
                        break;
                    case REQ_TYPE.REQ_LOGIN:
                        nRet = Req_DeviceLogIn(ReqObj);
                        break;
                    case REQ_TYPE.DEVICE_REG:
                        nRet = Req_RegisterDevice(ReqObj);
                        break;
                    case REQ_TYPE.GET_OBJECT:
                        nRet = Req_GetObject(ReqObj);
                        break;
                    case REQ_TYPE.GET_LIST:
                        nRet = Req_GetList(ReqObj);
                        break;
                    case REQ_TYPE.ADD:
                        nRet = Req_AddObject(ReqObj);
                        break;
                    case REQ_TYPE.UPDATE:
                        nRet = Req_UpdateObject(ReqObj);
                        break;
                    case REQ_TYPE.DELETE:
                        nRet = Req_DeleteObject(ReqObj);
                        break;
                    default:
                        return (int)CommonLib.IManager.RESULT.NOT_SUPPORT;
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "[EXCEPTION] DataMan.Request : " + ex.Message, SUB_LOG_TYPE.SUB_EXCEP);
                nRet = (int)RES_CODE.RES_FAIL;
            }

            ReqObj.m_nResCode = (nRet == 0) ? RES_CODE.SUCCESS : (RES_CODE)nRet;
            OnResponseEx(ReqObj);
            return nRet;
        }

        public override int OnResponse(RequestObj ResObj)
        {
            return OnResponseEx(ResObj);
        }

        public override int OnEvent(EventObj EvtObj)
        {
            return OnEventEx(EvtObj, null);
        }

        #endregion

        #region Requests

        /// <summary>
        /// m_lstData[0]: the LogInInfo (address, port, id, password); m_lstData[1], when present,
        /// the SystemInfo. On success the data session takes the login's session and the broker
        /// consumers of the user start; m_lstData then holds the user and its group.
        /// </summary>
        private int Req_LogIn(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null || ReqObj.m_lstData.Count == 0 || !(ReqObj.m_lstData[0] is LogInInfo))
                return (int)(RES_CODE.INVALID_PARAMETER);

            LogInInfo logInInfo = (LogInInfo)ReqObj.m_lstData[0];
            SystemInfo sysInfo = (ReqObj.m_lstData.Count > 1 && ReqObj.m_lstData[1] is SystemInfo) ? (SystemInfo)ReqObj.m_lstData[1] : new SystemInfo();

            m_LoginFunc.SetServerInfo(logInInfo.m_IsLocalAccess != 0, logInInfo.m_strAddress, (int)logInInfo.m_nPort);
            int nRet = m_LoginFunc.LogInWithLogInInfo(sysInfo, logInInfo);
            if (nRet != 0)
                return nRet;

            Guid nSMKey = CurrentSMKey;
            m_WebServiceManager.ChangeSMKey(LoginFunc.DefaultGuid, nSMKey);
            WebServiceImplementation webService = m_WebServiceManager.GetWebService(nSMKey);
            webService.SetWebServerInfo(m_LoginFunc.GetServerIp(), m_LoginFunc.GetServerPort());
            webService.SetSessionInfo(m_LoginFunc.GetSessionName(), m_LoginFunc.GetSeesionID());
            webService.SetLogInInfo(m_LoginFunc.m_LogInUser.ParentUuid, m_LoginFunc.m_LogInUser.Uuid, logInInfo.m_strID, logInInfo.m_strPassword);

            m_MQManager.PostLogin(nSMKey, m_LoginFunc.m_LogInUser.Uuid, m_LoginFunc.m_LogInUser.ParentUuid, "");
            m_nStatus = SERVICE_STATUS.SS_CONNECTED;

            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData.Add(m_LoginFunc.m_LogInUser);
            if (m_LoginFunc.m_LogInUserGroup != null)
                ReqObj.m_lstData.Add(m_LoginFunc.m_LogInUserGroup);
            return 0;
        }

        /// <summary>
        /// Registers the VMD's decoder at the SM at strAddress:nPort (POST /v2/components?server=none);
        /// before any session the VMD signs its requests as itself: its Uuid and its OID. On success
        /// the decoder takes the Uuid the SM gives it.
        /// </summary>
        public int RegisterDecoder(string strAddress, int nPort, DecoderServer decoder)
        {
            WebService.SetWebServerInfo(strAddress, nPort);
            string strOID = "";
            CommUtil.ConvertbyteOIDTostrOID(ref strOID, CommUtil.GetOIDFromBaseUnit(decoder));
            WebService.SetVMDWebServiceStubInfo(null, null, decoder.Uuid.ToString(), strOID, null);
            return WebService.PreRegisterDecoder(decoder);
        }

        /// <summary>DEVICE_REG of a standalone VMD: m_lstData holds the LogInInfo (the SM's address and port) and the decoder.</summary>
        private int Req_RegisterDevice(RequestObj ReqObj)
        {
            LogInInfo logInInfo = ReqObj.m_lstData.Find(obj => obj is LogInInfo) as LogInInfo;
            DecoderServer decoder = ReqObj.m_lstData.Find(obj => obj is DecoderServer) as DecoderServer;
            if (logInInfo == null || decoder == null)
                return (int)(RES_CODE.INVALID_PARAMETER);
            return RegisterDecoder(logInInfo.m_strAddress, (int)logInInfo.m_nPort, decoder);
        }

        /// <summary>
        /// The VMD's own login (REQ_LOGIN of its view manager through the system manager):
        /// m_lstData holds the LogInInfo (the SM's address and port) and the DecoderServer the VMD
        /// registered. The SM knows the decoder by its OID (WebServiceImplementation.DeviceLogin);
        /// then the broker consumers of the decoder start, as after an operator's login, and
        /// m_lstData becomes the decoder (with the Uuid the SM holds), the user group it serves, the
        /// SM's server record, the VMD's VMG, the media gateways with their recorders and cameras, the transaction servers
        /// with their devices, the SM's monitor layouts, and the SM's address (SmAssignInfo) its transaction servers register to.
        /// </summary>
        private int Req_DeviceLogIn(RequestObj ReqObj)
        {
            LogInInfo logInInfo = ReqObj.m_lstData.Find(obj => obj is LogInInfo) as LogInInfo;
            DecoderServer decoder = ReqObj.m_lstData.Find(obj => obj is DecoderServer) as DecoderServer;
            if (logInInfo == null || decoder == null)
                return (int)(RES_CODE.INVALID_PARAMETER);

            WebServiceImplementation webService = WebService;
            webService.SetWebServerInfo(logInInfo.m_strAddress, (int)logInInfo.m_nPort);
            Guid userGroupUuid = decoder.m_UserGroupUuid;
            int nRet = webService.DeviceLogin(decoder, ref userGroupUuid);
            if (nRet != 0)
                return nRet;

            string strClientIp = "";
            uint nErrStatus = 0;
            if (m_MQManager.InitMOMStub(LoginFunc.DefaultGuid, logInInfo.m_strAddress, 61616, ref strClientIp, ref nErrStatus))
            {
                m_MQManager.SetSessionID(LoginFunc.DefaultGuid, strClientIp, webService.GetSeesionID(), decoder.Uuid, userGroupUuid);
                m_MQManager.PostLogin(LoginFunc.DefaultGuid, decoder.Uuid, userGroupUuid, "");
            }
            m_nStatus = SERVICE_STATUS.SS_CONNECTED;

            ManagementServer mgmtServer = null;
            ClientConfig clientConfig = null;
            GISServerInfo gisServerInfo = null;
            webService.SelectMgmt(ref mgmtServer, ref clientConfig, ref gisServerInfo);

            // the user group the SM says the VMD serves (its rights), as an operator's login hands on the user's group
            UserGroup userGroup = userGroupUuid != Guid.Empty ? webService.SelectUnit(userGroupUuid, typeof(UserGroup)) as UserGroup : null;

            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData.Add(decoder);
            if (userGroup != null)
                ReqObj.m_lstData.Add(userGroup);
            ReqObj.m_lstData.Add(mgmtServer);
            ReqObj.m_lstData.AddRange(webService.SelectVmdUnits(decoder.ParentUuid));
            ReqObj.m_lstData.AddRange(webService.SelectVmdAssignment(userGroupUuid, ReqObj.m_lstData));
            // the SM's monitor layouts (as the VMM reads them), which the controller's layout commands name
            List<BaseObj> lstLayout = webService.SelectLayoutList(Guid.Empty);
            if (lstLayout != null)
                ReqObj.m_lstData.AddRange(lstLayout);
            ReqObj.m_lstData.Add(new SmAssignInfo { m_strAddress = logInInfo.m_strAddress, m_nPort = (UInt16)logInInfo.m_nPort });
            return 0;
        }

        private int Req_LogOut(RequestObj ReqObj)
        {
            Guid nSMKey = CurrentSMKey;
            m_MQManager.StubDisconnect(nSMKey);
            m_WebServiceManager.LogOutRequest(nSMKey);
            m_nStatus = SERVICE_STATUS.SS_RUNNING;
            return m_LoginFunc.LogOut();
        }

        /// <summary>Each unit of m_lstData (its Uuid and type) is read from the SM and replaced by what the SM holds.</summary>
        private int Req_GetObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null || ReqObj.m_lstData.Count == 0)
                return (int)(RES_CODE.INVALID_PARAMETER);

            List<BaseObj> lstRead = new List<BaseObj>();
            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                BaseObj read = WebService.SelectUnit(obj.Uuid, obj.GetType());
                if (read == null)
                    return (int)(RES_CODE.RES_FAIL);
                lstRead.Add(read);
            }
            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData.AddRange(lstRead);
            return 0;
        }

        /// <summary>
        /// m_lstData[0]'s type names the kind of unit: m_lstData becomes every unit of that kind the SM
        /// holds; wall layouts those of the wall that is its ParentUuid (?device=wall; Guid.Empty: every wall's).
        /// </summary>
        private int Req_GetList(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null || ReqObj.m_lstData.Count == 0)
                return (int)(RES_CODE.INVALID_PARAMETER);

            Type tID = ReqObj.m_lstData[0].GetType();
            List<BaseObj> lstRead = typeof(WallLayout) == tID ? WebService.SelectWallLayoutList(ReqObj.m_lstData[0].ParentUuid) : WebService.SelectUnitList(tID);
            if (lstRead == null)
                return (int)(RES_CODE.RES_FAIL);
            ReqObj.m_lstData.Clear();
            ReqObj.m_lstData.AddRange(lstRead);
            return 0;
        }

        /// <summary>Each unit is added to the SM; it takes the Uuid the SM gives it.</summary>
        private int Req_AddObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null || ReqObj.m_lstData.Count == 0)
                return (int)(RES_CODE.INVALID_PARAMETER);

            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                Guid nUID = Guid.Empty;
                int nRet = WebService.InsertUnit(obj, ref nUID);
                if (nRet != 0)
                    return nRet;
                if (nUID != Guid.Empty)
                    obj.Uuid = nUID;
            }
            return 0;
        }

        private int Req_UpdateObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null || ReqObj.m_lstData.Count == 0)
                return (int)(RES_CODE.INVALID_PARAMETER);

            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                int nRet = WebService.UpdateUnit(obj);
                if (nRet != 0)
                    return nRet;
            }
            return 0;
        }

        private int Req_DeleteObject(RequestObj ReqObj)
        {
            if (ReqObj.m_lstData == null || ReqObj.m_lstData.Count == 0)
                return (int)(RES_CODE.INVALID_PARAMETER);

            foreach (BaseObj obj in ReqObj.m_lstData)
            {
                int nRet = WebService.DeleteUnit(obj);
                if (nRet != 0)
                    return nRet;
            }
            return 0;
        }

        #endregion

        #region Notify (MQServiceImplementation: the SM's broker messages)

        /// <summary>Carries a notification body that is not a unit in an event's data list.</summary>
        public class NotifyData : BaseObj
        {
            public object m_objData;

            public NotifyData(object objData)
                : base(DATA_TYPE.NONE)
            {
                m_objData = objData;
            }
        }

        private int Notify(EVENT_TYPE nEvent, SUB_EVENT_TYPE nSubEvent, params object[] data)
        {
            EventObj evt = new EventObj(nEvent, nSubEvent);
            foreach (object item in data)
            {
                if (item is BaseObj)
                    evt.m_lstData.Add((BaseObj)item);
                else if (item != null)
                    evt.m_lstData.Add(new NotifyData(item));
            }
            return OnEventEx(evt, null);
        }

        /// <summary>A unit of the SM's database changed (DBUpdateMsg).</summary>
        public void NotifySMDBUpdate(Guid nSMKey, ALREDOR_CMS_DB_UPDATE data)
        {
            // A camera, media gateway or recorder changed at the SM is read again: the event carries it as the SM holds it now.
            BaseObj unit = null;
            Type tUnit = data.uid_type == (int)UNIT_TYPE.CAMERA ? typeof(Camera)
                : data.uid_type == (int)UNIT_TYPE.MEDIA_GATEWAY ? typeof(MediaGateway)
                : data.uid_type == (int)UNIT_TYPE.DEVICE ? typeof(Recorder) : null;
            if (tUnit != null && data.operation == (int)JH_CMS_DB_UPDATE_OPERATION_TYPE.JH_CMS_DB_UPDATE)
            {
                unit = WebService.SelectUnit(new Guid(data.uid), tUnit);
                if (unit != null && !string.IsNullOrEmpty(data.parent_uid))
                    unit.ParentUuid = new Guid(data.parent_uid);
            }
            Notify(EVENT_TYPE.UPDATE_OBJECT, SUB_EVENT_TYPE.NONE, data, unit);
        }

        /// <summary>Channels changed (DBUpdateMsgList).</summary>
        public void NotifyUpdateChannels(List<ALREDOR_CMS_DB_UPDATE> updateList)
        {
            Notify(EVENT_TYPE.ENT_CHANNEL_UPDATED, SUB_EVENT_TYPE.NONE, updateList);
        }

        /// <summary>Entities changed (DBUpdateMsgEntityList).</summary>
        public void NotifyUpdateEntities(List<ALREDOR_CMS_DB_UPDATE> updateList)
        {
            Notify(EVENT_TYPE.OBJECT_UPDATE, SUB_EVENT_TYPE.NONE, updateList);
        }

        /// <summary>Assignments of channels to parents changed (DBUpdateMsgNew, DBUpdateMsgMapping).</summary>
        public void NotifyAssginUpdate(Guid nSMKey, MQServiceImplementation.AlredorDBUpdateMsg evt)
        {
            Notify(EVENT_TYPE.UPDATE_OBJECT, SUB_EVENT_TYPE.CHANGE, evt);
        }

        /// <summary>Assignments of a child federation's devices changed.</summary>
        public void NotifyChildFederationAssginUpdate(Guid nSMKey, MQServiceImplementation.AlredorChildFederationAssignUpdateMsg evt)
        {
            Notify(EVENT_TYPE.UPDATE_OBJECT, SUB_EVENT_TYPE.FEDERATION_SYSTEM, evt);
        }

        /// <summary>An event log, a confirmation or a forced logout reached the SM's workflow.</summary>
        public void NotifyEventLog(Guid nSMKey, Log log)
        {
            Notify(EVENT_TYPE.EVT_LOG, SUB_EVENT_TYPE.NONE, log);
        }

        /// <summary>Another client took a camera's PTZ control.</summary>
        public void NotifyPTZAuthority(Guid nSMKey, PtzAuthority ptzAuthority)
        {
            Notify(EVENT_TYPE.PTZ_AUTHORITY, SUB_EVENT_TYPE.NONE, ptzAuthority);
        }

        /// <summary>Devices moved to another media gateway.</summary>
        public void NotifyChangeMediagateway(Guid nSMKey, ChangeMediagatewayInfo info)
        {
            Notify(EVENT_TYPE.CHANGE_MEDIAGATEWAY, SUB_EVENT_TYPE.NONE, info);
        }

        public void NotifyAnnouncement(Guid nSMKey, string strAnnouncementID, string strAnnouncementDate)
        {
            Notify(EVENT_TYPE.ANNOUNCEMENT, SUB_EVENT_TYPE.NONE, (object)new string[] { strAnnouncementID, strAnnouncementDate });
        }

        /// <summary>An action of an event-action rule (show a camera, go to a preset, ...).</summary>
        public void NotifyActionMessage(Guid nSMKey, EventActionInfo evt)
        {
            Notify(EVENT_TYPE.ACTION, SUB_EVENT_TYPE.NONE, evt);
        }

        public void NotifyMappingUpdate(Guid nSMKey, MappingListUpdateList data, bool bDelete)
        {
            Notify(EVENT_TYPE.UPDATE_OBJECT, bDelete ? SUB_EVENT_TYPE.EVENT_UNIT_DELETE : SUB_EVENT_TYPE.INSERT, data);
        }

        /// <summary>The broker connection came back after a loss.</summary>
        public void NotifyMOMReconnect(Guid nSMKey)
        {
            Notify(EVENT_TYPE.EVT_NOTIFY_CONNECT, SUB_EVENT_TYPE.NONE);
        }

        /// <summary>The broker connection is lost for good (reconnects failed).</summary>
        public void NotifyMOMDisconnect(Guid nSMKey)
        {
            m_nStatus = SERVICE_STATUS.SS_UNSTABLE;
            Notify(EVENT_TYPE.EVT_NOTIFY_DISCONNECT, SUB_EVENT_TYPE.NONE);
        }

        /// <summary>The order of units in the site tree changed.</summary>
        public void NotifyOrdering(List<ordering> lstOrdering)
        {
            Notify(EVENT_TYPE.EVT_NOTIFY_UPDATE, SUB_EVENT_TYPE.NONE, lstOrdering);
        }

        #endregion
    }
}
