/*
 * Sends this client's login, CRUD, device, monitoring and federation operations to a web server
 * and turns the replies into the program's domain objects. Typed calls go through
 * m_WebServiceStub. Raw calls build a URL from m_strHttp, m_WebServerURL and m_nV1Port and go
 * through WebServerRequest or WebServerRequestFederation, with JSON handled by Newtonsoft.
 * LogInRequest stores the credentials with SetAuthorizationKeyInfo and the returned session id
 * with SetSessionInfo, so both are held on the instance for later calls. Insert, select and update
 * are routed by the object's runtime type or by a Type token to per-type helpers. Failures come
 * back as DBA_QUERY_FAIRLURE codes or as null or empty lists, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonLib;
using WebServiceStubDll;
using CommonLib.Control;
using static CommonLib.Control.PtzCtrl;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using LogLib;
using Newtonsoft.Json;

namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        #region 멤버 함수 Operation / Login
        /// <summary>
        /// Checks the credential lengths, maps m_nServiceType to a numeric service code and posts a
        /// session carrying the client version. On HTTP_OK it parses the returned status string
        /// into the user, group, site, session and license outputs. It returns 0 on success and the
        /// integer of the HTTP status when the POST is not OK. It returns DBA_QUERY_FAIRLURE for a
        /// missing URL, an unknown service type, an empty user or group uid, a non-zero parse
        /// result or any exception. nLogInFailCnt and LockTime are passed straight to POST_SESSION,
        /// so their values come from the stub.
        /// </summary>
        public int LogInRequest(string strID, string strPwd, ref string LogInUserUID, ref string LogInUserGroupUID, ref string LogInSiteUID, ref uint LockTime, ref uint PasswordChangePeriod, string strIp, ref uint nLogInFailCnt, ref string strSessionID, ref uint nLicenseStatus, ref uint nLicenseFeatureID, ref uint nLicenseCap)
        {
            try
            {
                // No request is attempted without a server URL. LogInUserUID is cleared so a
                // caller testing it sees no logged-in user. A null URL throws on Length and ends
                // in the catch block, which returns the same code.
                if (m_WebServerURL.Length == 0)
                {
                    LogInUserUID = "";
                    return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
                }

                // The ID may have at most 64 characters and the password at most 32. A
                // 65-character ID returns ERROR_LOG_IN_INVAILD_ID before any credentials are
                // stored.
                if (strID.Length > 64)
                {
                    LogInUserUID = "";
                    return (int)CM_ERROR.ERROR_LOG_IN_INVAILD_ID;
                }
                if (strPwd.Length > 32)
                {
                    LogInUserUID = "";
                    return (int)CM_ERROR.ERROR_LOG_IN_INVAILD_PW;
                }

                // Credentials are stored before the server is contacted, so they stay set even
                // when the login then fails.
                SetAuthorizationKeyInfo(strID, strPwd);

                // The numeric code chosen below is the only service information sent with
                // POST_SESSION. For example, CONFIG_MAN sends 4. A service type outside the chain
                // returns DBA_QUERY_FAIRLURE without contacting the server.
                int nService_type = 0;

                if (m_nServiceType == SERVICE_TYPE.CONSOLE)
                {
                    nService_type = 1;
                }
                else if (m_nServiceType == SERVICE_TYPE.SCHEDULE)
                {
                    nService_type = 2;
                }
                else if (m_nServiceType == SERVICE_TYPE.CONFIG_MAN)
                {
                    nService_type = 4;
                }
                else if (m_nServiceType == SERVICE_TYPE.ONETIME_SCHEDULE_BACKUP)
                {
                    nService_type = 8;
                }
                else if (m_nServiceType == SERVICE_TYPE.CLIENT_SDK)
                {
                     nService_type = 12;
                }
                else
                {
                    LogInUserUID = "";
                    return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
                }

                string strStatus = null;

                Int32 nResult = 0;

                
                // The status string filled here is the input that GET_LOGIN_RESULT parses next.
                // The fail count and lock time are written through their ref parameters by this
                // call.
                HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.POST_SESSION(false, strID, strPwd, strIp, nService_type, CommUtil.GetVersion(), ref nLogInFailCnt, ref LockTime, ref strStatus);

                if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
                {
                    nResult = 0;
                }
                else
                {
                    // A non-OK status is kept as its enum's integer value. This value is both
                    // logged and returned at the end, so in this case callers get an HTTP status
                    // code and not a CM_ERROR.
                    nResult = (int)HttpStatus;
                }

                if (nResult == 0)
                {
                    uint ret = m_WebServiceStub.GET_LOGIN_RESULT(strStatus, ref LogInUserUID, ref LogInUserGroupUID, ref LogInSiteUID, ref PasswordChangePeriod, ref strSessionID, ref nLicenseStatus,ref nLicenseFeatureID, ref nLicenseCap);
                    // The session id is stored whatever GET_LOGIN_RESULT returned, so a failed
                    // parse still replaces the stored session id with the current value of
                    // strSessionID.
                    SetSessionInfo("", strSessionID);

                    if (ret == 0)
                    {
                        // A parse result of 0 still counts as a failure when the user uid or the
                        // group uid is empty. Each failure branch clears LogInUserUID, so an empty
                        // LogInUserUID always goes with a non-zero return.
                        if (LogInUserUID == "")
                        {
                            LogInUserUID = "";
                            LogManager.OutputDebugString((int)SYSTEM_TYPE.CONSOLE, this, string.Format("MESSAGE       : Console LogIn Fail...!!! LogInUserUID = 0 "), SUB_LOG_TYPE.COMMON);
                            nResult = (int)CM_ERROR.DBA_QUERY_FAIRLURE;
                        }
                        else if (LogInUserGroupUID == "")
                        {
                            LogInUserUID = "";
                            LogManager.OutputDebugString((int)SYSTEM_TYPE.CONSOLE, this, string.Format("MESSAGE       : Console LogIn Fail...!!! LogInUserGroupUID = 0 "), SUB_LOG_TYPE.COMMON);
                            nResult = (int)CM_ERROR.DBA_QUERY_FAIRLURE;
                        }
                        else
                        {
                            nResult = 0;
                            LogManager.OutputDebugString((int)SYSTEM_TYPE.CONSOLE, this, string.Format("MESSAGE       : Console LogIn OK...!!!"), SUB_LOG_TYPE.COMMON);
                        }
                    }
                    else 
                    {
                        LogInUserUID = "";
                        LogManager.OutputDebugString((int)SYSTEM_TYPE.CONSOLE, this, string.Format("MESSAGE       : Console LogIn Fail...!!! Status={0}", nResult), SUB_LOG_TYPE.COMMON);
                        nResult = (int)CM_ERROR.DBA_QUERY_FAIRLURE;
                    }
                }
                else
                {
                    // nResult already holds the HTTP status here, so it is logged and then
                    // returned unchanged.
                    LogInUserUID = "";
                    LogManager.OutputDebugString((int)SYSTEM_TYPE.CONSOLE, this, string.Format("MESSAGE       : Console LogIn Fail...!!! Status={0}", nResult), SUB_LOG_TYPE.COMMON);
                }
 
                return nResult;
            }
            catch (Exception e)
            {
                // Any exception in the method, including null arguments reaching a Length check,
                // is logged with its message and turned into DBA_QUERY_FAIRLURE.
                LogManager.OutputDebugString((int)SYSTEM_TYPE.CONSOLE, this, string.Format("[{0}]{1}  : {2} ", "CONSOLE", "LogInRequest function exception", e.Message), SUB_LOG_TYPE.ERR);
                return (int)(CM_ERROR.DBA_QUERY_FAIRLURE);
            }
        }

        /// <summary>
        /// Deletes the V1 Session resource on the configured server. It returns DEF_MSG_SUCCESS
        /// only for HTTP_OK and DBA_QUERY_FAIRLURE otherwise, including when the URL is null or
        /// empty. It does not change the session info stored on the instance.
        /// </summary>
        public int LogOutRequest()
        {
            
            if (m_WebServerURL == null || m_WebServerURL.Length == 0)
            {
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            }
            // For example, host "srv" and port 8080 give m_strHttp followed by
            // "srv:8080/V1/Session".
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Session";

            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.DELETE(strMKXP, true);

            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return (int)CM_ERROR.DEF_MSG_SUCCESS;
            }
            else
            {
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            }
        }
        #endregion
        #region 멤버 함수 Operation / Insert
        /// <summary>
        /// Dispatches an insert to the method for the object's runtime type. Order matters for
        /// subclasses, because the first matching `is` test wins. Unmatched types return
        /// DBA_QUERY_FAIRLURE. The layout and video-wall inserts pass their own result back.
        /// </summary>
        public int InsertUnit(BaseObj Obj, ref Guid nUID)
        {
            if (Obj is UserGroup)
            {
                InsertUserGroup(Obj, ref nUID);
            }
            else if (Obj is User)
            {
                InsertUser(Obj, ref nUID);
            }
            else if (Obj is Layout)
            {
                return InsertLayout(Obj, ref nUID);
            }
            else if (Obj is Email)
            {
                InsertEmail(Obj, ref nUID);
            }
            else if (Obj is Site)
            {
                InsertSite(Obj, ref nUID);
            }
            else if (Obj is MediaGateway)
            {
                // MediaGateway also returns its helper's result directly. Branches that don't
                // return here fall through to the DEF_MSG_SUCCESS at the end.
                return InsertMediaGateway(Obj, ref nUID);
            }
            else if (Obj is Vmg || Obj is VideoWall)
            {
                return InsertVideoWallComponent(Obj, ref nUID);
            }
            else if (Obj is WallLayout || Obj is WallSequence || Obj is MonitorSequence || Obj is WallSpot || Obj is MonitorSpot || Obj is TileSpot)
            {
                // All six video-wall configuration types go to one helper, which receives each of
                // them as a BaseObj.
                return InsertVideoWallConfig(Obj, ref nUID);
            }
            else if (Obj is EventActionTable)
            {
                InsertEventActionTable(Obj, ref nUID);
            }
            else if (Obj is ScheduleInfo)
            {
                InsertSchedule(Obj, ref nUID);
            }
            else if (Obj is Recorder)
            {
                InsertExternalDevice(Obj, ref nUID);
            }
            else if (Obj is Camera)
            {
                ((Camera)Obj).Extension = true;
                ((Camera)Obj).Status = ENTITY_STATUS.INSTALL;
                // Cameras, sensors and relays are marked as extension units in INSTALL status on
                // the caller's own object before the insert, so the caller sees these fields
                // changed after the call.
                InsertExternalCamera(Obj, ref nUID);
            }
            else if (Obj is Sensor)
            {
                ((Sensor)Obj).Extension = true;
                ((Sensor)Obj).Status = ENTITY_STATUS.INSTALL;
                InsertExternalAlarmIn(Obj, ref nUID);
            }
            else if (Obj is Relay)
            {
                ((Relay)Obj).Extension = true;
                ((Relay)Obj).Status = ENTITY_STATUS.INSTALL;
                InsertExternalAlarmOut(Obj, ref nUID);
            }
            else if (Obj is Favorite)
            {
                InsertFavorite(Obj, ref nUID);
            }
            else if (Obj is RecordSchedule)
            {
                InsertRecordSchedule(Obj, ref nUID);
            }
            else if (Obj is LDAPServerInfo)
            {
                // AddLDAP takes Obj by ref. nUID is then read from the Uuid of whatever object Obj
                // refers to afterwards, and is not passed to the helper.
                AddLDAP(ref Obj);
                nUID = Obj.Uuid;
            }
            else if (Obj is GISServerInfo)
            {
                InsertGoogleServerInfo(Obj, ref nUID);
            }
            else
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            return (int)CM_ERROR.DEF_MSG_SUCCESS;
        }
        #endregion

        /// <summary>
        /// Builds a V1 monitoring status URL with HealthCheckType as the last path segment and
        /// returns the string WebServerRequest leaves in strStatus. That variable starts as null
        /// and the request's status code is not examined.
        /// </summary>
        public string HealthCheckInfo(string HealthCheckType)
        {
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/monitoring/status/" + HealthCheckType;

            // The type "5" is sent as the "storage" segment, which gives the same URL that
            // GetRaidStorageInfo builds.
            if (HealthCheckType == "5")
            {
                strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/monitoring/status/storage";
            }

            string strStatus = null;
            WebServerRequest(strMKXP, ref strStatus, false);

            return strStatus;
        }

        /// <summary>
        /// Reads the storage monitoring status and returns the raw response string, without
        /// checking the request's status code, just as HealthCheckInfo does.
        /// </summary>
        public string GetRaidStorageInfo()
        {
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/monitoring/status/storage";

            string strStatus = null;
            WebServerRequest(strMKXP, ref strStatus, false);

            return strStatus;
        }

        #region Select
        /// <summary>
        /// Converts every SITE entry that GET_SITE_LIST leaves in siteList. HttpStatus is not
        /// tested, so the result is whatever the model holds after the call.
        /// </summary>
        public List<BaseObj> SelectSiteList()
        {
            List<BaseObj> lstreturn = new List<BaseObj>();
            SiteListStubModel siteList = new SiteListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_SITE_LIST(ref siteList);

            foreach (SiteStubModel site in siteList.SITE)
            {
                lstreturn.Add(ObjConverter.ConvertSite(site));
            }
           

            return lstreturn;
        }

        /// <summary>
        /// Conversion runs before the status test. On a non-OK status the converted items are
        /// dropped and null is returned, so a caller can tell a failed read (null) from an empty
        /// group list.
        /// </summary>
        public List<BaseObj> SelectUserGroupList()
        {
            List<BaseObj> lstReturn = new List<BaseObj>();
            UserGroupListStubModel usergrouplist = new UserGroupListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_USERGROUP_LIST(ref usergrouplist);
            
            foreach (UserGroupStubModel usergroup in usergrouplist.USERGROUP)
            {
                UserGroup usergroupData = ObjConverter.ConvertUserGroup(usergroup);
                lstReturn.Add(usergroupData);
            }
          
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return lstReturn;
            }
            else
            {
                return null;
            }
           
        }
        /// <summary>
        /// Uses the same pattern as SelectUserGroupList, limited to the users of nUserGroupID. It
        /// returns null on a non-OK status and an empty list when the group has no users.
        /// </summary>
        public List<BaseObj> SelectUserList(Guid nUserGroupID)
        {
            List<BaseObj> lstReturn = new List<BaseObj>();
            UserListStubModel userlist = new UserListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_USER_LIST(nUserGroupID, ref userlist);

            foreach (UserStubModel user in userlist.USER)
            {
                User userdata = ObjConverter.ConvertUser(user);
                lstReturn.Add(userdata);
            }

            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return lstReturn;
            }
            else
            {
                return null;
            }

        }
        
        /// <summary>
        /// Reads one object of type tID by its id and converts it to the domain type. Types not
        /// handled here return null. Most branches convert the model whatever status the stub
        /// returned. MediaGateway returns null on failure, and the Recorder and video-wall branches
        /// return null when their list read comes back empty.
        /// </summary>
        public BaseObj SelectUnit(Guid nUID, Type tID)
        {
            if (typeof(UserGroup) == tID)
            {
                UserGroupStubModel usergroup = new UserGroupStubModel();
                m_WebServiceStub.GET_USERGROUP(nUID, ref usergroup);

                return ObjConverter.ConvertUserGroup(usergroup);
            }
            else if (typeof(User) == tID)
            {
                UserStubModel user = new UserStubModel();
                m_WebServiceStub.GET_USER(nUID, ref user);

                return ObjConverter.ConvertUser(user);
            }
            else if (typeof(Site) == tID)
            {
                SiteListStubModel site = new SiteListStubModel();
                m_WebServiceStub.GET_SITE(nUID, ref site);

                // GET_SITE fills a list model, and only its first SITE entry is converted.
                return ObjConverter.ConvertSite(site.SITE[0]);
            }
            else if (typeof(Email) == tID)
            {
                EmailListStubModel emailListData = new EmailListStubModel();
                // GET_EMAIL takes no id, so nUID plays no part here, and the first EMAIL entry of
                // the list is returned.
                m_WebServiceStub.GET_EMAIL(ref emailListData);

                return ObjConverter.convertEmail(emailListData.EMAIL[0]);
            }
            else if (typeof(Camera) == tID)
            {
                ChannelStubModel channel = new ChannelStubModel();
                m_WebServiceStub.GET_CHANNEL(nUID, ref channel);

                return ObjConverter.convertCamera(channel);
            }
            else if (typeof(MediaGateway) == tID)
            {
                ComponentStubModel server = new ComponentStubModel();
                // The id is sent in its string form. Both a non-OK status and a null model give
                // null, before any conversion.
                if (m_WebServiceStub.GET_SERVER(nUID.ToString(), ref server) != HTTP_STATUS_CODE.HTTP_OK || server == null)
                    return null;

                return ObjConverter.convert(server);
            }
            else if (typeof(Recorder) == tID)
            {
                // the recorder as the VMD's login reads it (SelectDeviceListInfo), without its channels
                List<BaseObj> read = SelectDeviceListInfo(nUID);
                // SelectDeviceListInfo adds the recorder first, so index 0 is the recorder. A
                // failed component read gives an empty list and so null.
                return read.Count > 0 ? read[0] : null;
            }
            else if (typeof(Epos) == tID)
            {
                ChannelStubModel channel = new ChannelStubModel();
                m_WebServiceStub.GET_CHANNEL(nUID, ref channel);

                // Epos reads the same channel endpoint as Camera and differs only in the converter
                // that is applied.
                return ObjConverter.convertEpos(channel);
            }
            else if (typeof(WallSpot) == tID || typeof(MonitorSpot) == tID || typeof(TileSpot) == tID || typeof(MonitorSequence) == tID)
            {
                // The unit is read by its own id under any wall (the empty Guid names none).
                List<BaseObj> read = typeof(WallSpot) == tID ? GetWallSpotList("single", Guid.Empty, nUID)
                    : typeof(MonitorSpot) == tID ? GetMonitorSpotList("single", Guid.Empty, nUID)
                    : typeof(TileSpot) == tID ? GetTileSpotList("single", Guid.Empty, nUID)
                    : GetMonitorSeqList("single", Guid.Empty, nUID);
                // The test covers both a null list and an empty list from the spot or sequence
                // readers.
                return read != null && read.Count > 0 ? read[0] : null;
            }

            return null;
           
        }

        /// <summary>
        /// Converts the whole event-action table on HTTP_OK and returns null on any other status.
        /// It does not return an empty list on failure.
        /// </summary>
        public List<BaseObj> SelectAllEventActionTable()
        {
            List<BaseObj> lstReturn = new List<BaseObj>();
            EventActionListStubModel eventActList = new EventActionListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_EVENTACTION_TABLE(ref eventActList);

            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                List<EventActionTable> eventActTable = ObjConverter.ConvertEventActionTable(eventActList);
                lstReturn.AddRange(eventActTable);

                return lstReturn;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Works like SelectAllEventActionTable but reads only the entries for guid through
        /// GET_EVENTACTION.
        /// </summary>
        public List<BaseObj> SelectEventActionTable(Guid guid)
        {
            List<BaseObj> lstReturn = new List<BaseObj>();
            EventActionListStubModel eventActList = new EventActionListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_EVENTACTION(guid, ref eventActList);

            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                List<EventActionTable> eventActTable = ObjConverter.ConvertEventActionTable(eventActList);
                lstReturn.AddRange(eventActTable);

                return lstReturn;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fills the three ref objects from GET_MANAGEMENTSERVER through the converter, then
        /// overwrites the DDNS id and use flag in mgmtServer.NetInfo from SelectDDNS. The
        /// conversion and the DDNS overlay run even when the management read fails. The return
        /// value reflects only the management read: 0 for HTTP_OK, otherwise DBA_QUERY_FAIRLURE.
        /// </summary>
        public int SelectMgmt(ref ManagementServer mgmtServer, ref ClientConfig clientConfig, ref GISServerInfo gisServerInfo)
        {
            ManagementServerStubModel mgmt = new ManagementServerStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_MANAGEMENTSERVER(ref mgmt);
           
            ObjConverter.converterManagementServer(mgmt, ref mgmtServer, ref clientConfig, ref gisServerInfo);

            string DdnsID = "";
            bool UseDdnsMode = false;
            bool Active = false;

            // SelectDDNS's second parameter receives the "Status is 200" flag and its third the
            // Active flag. Here they land in Active and UseDdnsMode, so m_bUseDdns gets the Active
            // value. If SelectDDNS fails, the defaults "" and false are written into NetInfo.
            SelectDDNS(ref DdnsID, ref Active, ref UseDdnsMode);
            mgmtServer.NetInfo.m_strDdnsID = DdnsID ;
            mgmtServer.NetInfo.m_bUseDdns = UseDdnsMode;
            
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return 0;

            }
            else
            {
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            }
        }

        /// <summary>
        /// entityModel is filled by the stub through ref. The failure code comes from
        /// NVRINFO_ERROR, unlike the CM_ERROR codes of most methods here.
        /// </summary>
        public int SelectEntitiy(Guid EntityUID, ref EntityStubModel entityModel)
        {
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_ENTITIY(EntityUID, ref entityModel);

            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return 0;
            }
            else
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }
        }

        /// <summary>
        /// Reads the DDNS state from the lower-case "/v1/ddns" path and deserializes the JSON
        /// reply. On a non-zero request code it returns DBA_QUERY_FAIRLURE and leaves all three
        /// outputs unchanged. For example, a reply with Status 200 and Active 0 gives bDDNS true
        /// and bActive false.
        /// </summary>
        public int SelectDDNS(ref string strDDNS, ref bool bDDNS, ref bool bActive)
        {
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/ddns";
            string strStatus = null;
            int nStatusCode = WebServerRequest(strMKXP, ref strStatus, false);

            if (nStatusCode != 0)
            {
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            }

            ManagementServerDdnsStubModel managementServerDdnsStubModel = JsonConvert.DeserializeObject<ManagementServerDdnsStubModel>(strStatus);

            strDDNS = managementServerDdnsStubModel.DdnsId;
            bDDNS = managementServerDdnsStubModel.Status == 200 ? true : false;
            bActive = managementServerDdnsStubModel.Active == 0 ? false : true;
           
            return 0;
        }

        /// <summary>
        /// Returns the full list for a Type token, passing Guid.Empty for the id arguments and
        /// "list" as the mode for the sequence and spot readers. Vmg, VideoWall and DecoderServer
        /// share one selector that receives tID. Any other type, such as User or Site, returns
        /// null.
        /// </summary>
        public List<BaseObj> SelectUnitList(Type tID)
        {
            if (typeof(Email) == tID)
            {
                return SelectEmailList();
            }
            else if (typeof(Layout) == tID)
            {
                return SelectLayoutList(Guid.Empty);
            }
            else if (typeof(Vmg) == tID || typeof(VideoWall) == tID || typeof(DecoderServer) == tID)
            {
                return SelectVideoWallComponentList(tID);
            }
            else if (typeof(WallLayout) == tID)
            {
                return SelectWallLayoutList(Guid.Empty);
            }
            else if (typeof(WallSequence) == tID)
            {
                return SelectWallSequenceList(Guid.Empty);
            }
            else if (typeof(MonitorSequence) == tID)
            {
                return GetMonitorSeqList("list", Guid.Empty, Guid.Empty);
            }
            else if (typeof(WallSpot) == tID)
            {
                return GetWallSpotList("list", Guid.Empty, Guid.Empty);
            }
            else if (typeof(MonitorSpot) == tID)
            {
                return GetMonitorSpotList("list", Guid.Empty, Guid.Empty);
            }
            else if (typeof(TileSpot) == tID)
            {
                return GetTileSpotList("list", Guid.Empty, Guid.Empty);
            }
            return null;

        }
        #endregion
        #region Select Device
        /// <summary>
        /// Builds the list as the recorder first, then its camera, sensor, relay and EPOS channels
        /// in the order the server sent them, then, only for the BERLINE model, the entities of the
        /// camera channels. A failed or null component read returns an empty list. A failed channel
        /// read returns the recorder alone.
        /// </summary>
        public List<BaseObj> SelectDeviceListInfo(Guid nUID)
        {
            List<BaseObj> lstRetrun = new List<BaseObj>();
            

            ComponentStubModel recorderModel = new ComponentStubModel();
            
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_COMPONENT(nUID, ref recorderModel);

            
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK || recorderModel == null)
            {
                return lstRetrun;
            }
            Recorder recorder = ObjConverter.ConvertRecorder(recorderModel);
            // Extension recorders are reported as ServerBase in INSTALL status whatever the
            // converter set.
            if(recorder.Extension == true)
            {
                recorder.RecorderType = RECORDER_TYPE.ServerBase;
                recorder.Status = ENTITY_STATUS.INSTALL;
            }
            lstRetrun.Add(recorder);

            BaseChannel baseChannel = null;
            List<BaseObj> lstChannel = new List<BaseObj>();
            List<BaseObj> lstEntity = new List<BaseObj>();

            List<ChannelStubModel> channelListModel = new List<ChannelStubModel>();
            // Channels are requested by the converted recorder's Uuid, not by nUID directly.
            HTTP_STATUS_CODE HttpStatus2 = m_WebServiceStub.GET_CHANNELV2_LIST(recorder.Uuid.ToString(), ref channelListModel);

            if (HttpStatus2 == HTTP_STATUS_CODE.HTTP_OK)
            {
                foreach (ChannelStubModel channel in channelListModel)
                {
                    // Channel types other than these four are skipped. Each channel that is kept
                    // gets the recorder's Uuid as its parent.
                    if (channel.type == (int)UNIT_TYPE.CAMERA)
                    {
                        baseChannel = ObjConverter.convertCamera(channel);
                        baseChannel.ParentUuid = recorder.Uuid;
                        lstChannel.Add(baseChannel);

                        // Entities are collected only from camera channels and are added after all
                        // channels, and only when the model type is BERLINE.
                        lstEntity.AddRange(ObjConverter.ConvertEntityList(channel.EntityList));
                    }
                    else if (channel.type == (int)UNIT_TYPE.SENSOR)
                    {
                        baseChannel = ObjConverter.convertSensor(channel);
                        baseChannel.ParentUuid = recorder.Uuid;
                        lstChannel.Add(baseChannel);
                    }
                    else if (channel.type == (int)UNIT_TYPE.RELAY)
                    {
                        baseChannel = ObjConverter.convertRelay(channel);
                        baseChannel.ParentUuid = recorder.Uuid;
                        lstChannel.Add(baseChannel);
                    }
                    else if (channel.type == (int)UNIT_TYPE.EPOS)
                    {
                        baseChannel = ObjConverter.convertEpos(channel);
                        baseChannel.ParentUuid = recorder.Uuid;
                        lstChannel.Add(baseChannel);
                    }
                }

                lstRetrun.AddRange(lstChannel);

                if (CommUtil.GetModelType() == MODEL_TYPE.BERLINE)
                {
                    lstRetrun.AddRange(lstEntity);
                }
            }

            return lstRetrun;
        }

        /// <summary>
        /// Returns the converted presets of camera guid under parentGuid on HTTP_OK. On failure it
        /// returns an empty list, not null.
        /// </summary>
        public List<ListItem> SelectCameraPreset(Guid parentGuid, Guid guid)
        {
            List<ListItem> lstRetrun = new List<ListItem>();

            PresetListStubModel presetModel = new PresetListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_CAMERA_PRESET(parentGuid, guid, ref presetModel);
            
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                lstRetrun = ObjConverter.ConvertCameraPreset(presetModel);
            }

            return lstRetrun;
        }
        #endregion

        #region Update
        /// <summary>
        /// Routes an update by the object's runtime type and returns the helper's code. An object
        /// of any unmatched type returns the initial 0 without any request being made.
        /// DecoderServer updates pass the mode "update". For PasswordChangeInfo, m_strNewPassword
        /// is passed as both of the last two arguments.
        /// </summary>
        public int UpdateUnit(BaseObj Obj)
        {
            int nRet = 0;
            if (Obj is UserGroup)
            {
                nRet = UpdateUserGroup(Obj);
            }
            else if (Obj is User)
            {
                nRet = UpdateUser(Obj);
            }
            else if (Obj is Layout)
            {
                nRet = UpdateLayout(Obj);
            }
            else if (Obj is Email)
            {
                nRet = UpdateEmail(Obj);
            }
            else if (Obj is Site)
            {
                nRet = UpdateSite(Obj);
            }
            else if (Obj is EventActionTable)
            {
                nRet = UpdateEventActionTable(Obj);
            }
            else if (Obj is Favorite)
            {
                nRet = UpdateFavorite(Obj);
            }
            else if(Obj is RecordSchedule)
            {
                nRet = UpdateRecordSchedule(Obj);
            }
            else if(Obj is ScheduleInfo)
            {
                nRet = UpdateSchedule(Obj);
            }
            else if(Obj is DecoderServer)
            {
                nRet = UpdateSVMDecoder("update", Obj);
            }
            else if(Obj is LDAPServerInfo)
            {
                nRet = UpdateLDAP(Obj);
            }
            else if (Obj is VideoWall)
            {
                nRet = UpdateVideoWall(Obj);
            }
            else if (Obj is Vmg)
            {
                nRet = UpdateVmg(Obj);
            }
            else if (Obj is WallLayout || Obj is WallSequence || Obj is MonitorSequence || Obj is WallSpot || Obj is MonitorSpot || Obj is TileSpot)
            {
                nRet = UpdateVideoWallConfig(Obj);
            }
            else if (Obj is Epos)
            {
                nRet = UpdateEpos(Obj);
            }
            else if (Obj is PasswordChangeInfo)
            {
                PasswordChangeInfo info = (PasswordChangeInfo)Obj;
                nRet = PasswordChange(info.m_strUserID, info.m_strOldPassword, info.m_strNewPassword, info.m_strNewPassword);
            }
            return nRet;
        }

        /// <summary>
        /// Sends the converted management, client and GIS settings with PUT_MANAGEMENTSERVER
        /// without checking the result, then applies the DDNS id and use flag through UpdateDDNS.
        /// ddnsTest.m_bStatus becomes true only when UpdateDDNS returns 0 and reports status 200.
        /// The method returns UpdateDDNS's result.
        /// </summary>
        public int UpdateManagementServer(ManagementServer mgmt, ClientConfig clientConfig, GISServerInfo gisServer, ref DdnsTest ddnsTest)
        {
            int nRet = (int)CM_ERROR.DEF_MSG_SUCCESS;

            ManagementServerStubModel managementServer = ObjConverter.convert(mgmt, clientConfig, gisServer);

            m_WebServiceStub.PUT_MANAGEMENTSERVER(managementServer);

            int nStatus = 0;
            nRet = UpdateDDNS(mgmt.NetInfo.m_strDdnsID, mgmt.NetInfo.m_bUseDdns, ref nStatus);

            if (nRet == 0)
            {
                if (nStatus == 200)
                {
                    ddnsTest.m_bStatus = true;
                }
                else
                {
                    ddnsTest.m_bStatus = false;
                }
            }
            else
            {
                ddnsTest.m_bStatus = false;
            }

            EventObj eventObj = new EventObj(EVENT_TYPE.EVENT_DDNS_START_TEST_RESULT);
            eventObj.m_lstData.Add(ddnsTest);

            return nRet;
        }
        #endregion
        #region Delete
        /// <summary>
        /// Puts the type number in the "value" query parameter. For example, nType 3 gives
        /// ".../V1/event/types?value=3". A non-zero request code returns
        /// NVRINFO_ERROR.DBA_QUERY_FAIRLURE. Otherwise the response body is turned into the return
        /// value by GetResult.
        /// </summary>
        public int DeleteEventType(UInt32 nType)
        {
             string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/event/types?value=" + nType;
            string strStatus = null;
            int nStatusCode = WebServerRequest(strMKXP, ref strStatus, true);
            if (nStatusCode != 0)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            return GetResult(strStatus);
        }

        /// <summary>
        /// Targets "/v2/federation/sites/" followed by the object's Uuid through the federation
        /// request path. It returns 0 on success and DBA_QUERY_FAIRLURE for a null object or a
        /// non-zero request code.
        /// </summary>
        public int DeleteFederation(BaseObj Obj)
        {
            if (Obj == null)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/sites/" + Obj.Uuid.ToString();
            string strStatus = null;

            int nStatusCode = WebServerRequestFederation(strMKXP, ref strStatus, true);
            if (nStatusCode != 0)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }
            
            return 0;
        }

        /// <summary>
        /// Sends the request's status and note as a UTF-8 JSON body to "/v2/federation/requests/"
        /// followed by Obj.Uuid. It uses the plain WebServerRequest, not the federation variant.
        /// Obj must be a FederationSiteRequestInfo; any other non-null type throws
        /// InvalidCastException.
        /// </summary>
        public int DeleteFederatingSite(BaseObj Obj)
        {
            if (Obj == null)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/requests/" + Obj.Uuid.ToString();

            FederationSiteRequestInfo requestInfo = (FederationSiteRequestInfo)Obj;
            FederationRequestStubModel federationRequestData = new FederationRequestStubModel();

            federationRequestData.status = (int)requestInfo.m_fedStatus;
            federationRequestData.note = requestInfo.m_note;

            string strJson = JsonConvert.SerializeObject(federationRequestData);
            byte[] postData = Encoding.UTF8.GetBytes(strJson);


            string strStatus = null;

            
            int nStatusCode = WebServerRequest(strMKXP, ref strStatus, postData, true);
            if (nStatusCode != 0)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            return 0;
        }

        /// <summary>
        /// Posts the site's UID, ParentUID and ConfigType as JSON to the sites/sync path and
        /// returns the federation request's code unchanged. Obj must be a FederationSiteInfo,
        /// otherwise the cast throws.
        /// </summary>
        public int MannualSyncFederation(BaseObj Obj)
        {
            if (Obj == null)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/sites/sync";

            FederationSiteInfo siteInfo = (FederationSiteInfo)Obj;
            FederationSyncStubModel federationRequestData = new FederationSyncStubModel();
            
            federationRequestData.UID = siteInfo.Uuid.ToString();
            federationRequestData.ParentUID = siteInfo.ParentUuid.ToString();
            federationRequestData.Type = (int)siteInfo.ConfigType;
            

            string strJson = JsonConvert.SerializeObject(federationRequestData);
            byte[] postData = Encoding.UTF8.GetBytes(strJson);


            string strStatus = null;


            return WebServerRequestFederation(strMKXP, ref strStatus, postData);
        }


        #endregion
        #region Federation

        /// <summary>
        /// Converts the site with ObjConverter and sends it as UTF-8 JSON to
        /// "/v2/federation/sites/" followed by its Uuid. The federation request's code is returned
        /// as is.
        /// </summary>
        public int UpdateFederationSiteInfo(BaseObj Obj)
        {
            if (Obj == null)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/sites/" + Obj.Uuid.ToString();

            FederationsiteStubModel federationSiteData = ObjConverter.ConvertFederationSite((FederationSiteInfo)Obj);


            string strJson = JsonConvert.SerializeObject(federationSiteData);
            byte[] postData = Encoding.UTF8.GetBytes(strJson);

            string strStatus = null;

           
            return WebServerRequestFederation(strMKXP, ref strStatus, postData, true);
        }

      

        /// <summary>
        /// Deserializes a JSON array of sites and converts each one. A non-zero request code
        /// returns null. An empty array gives an empty list.
        /// </summary>
        public List<BaseObj> GetFederationSiteList()
        {
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/sites";
            string strStatus = null;
            int nstatusCode = 0;

            nstatusCode = WebServerRequestFederation(strMKXP, ref strStatus, false);

            if (nstatusCode != 0)
            {
                return null;
            }

            List<FederationsiteStubModel> federationList = JsonConvert.DeserializeObject<List<FederationsiteStubModel>>(strStatus);

            List<BaseObj> retList = new List<BaseObj>();
            foreach (FederationsiteStubModel federation in federationList)
            {
                FederationSiteInfo siteInfo = ObjConverter.ConvertFederationSite(federation);
                retList.Add(siteInfo);
            }

            return retList;
        }

        /// <summary>
        /// Unlike DeleteFederatingSite, the URL ends with the request's m_id, not its Uuid. Null
        /// members are left out of the JSON, so a null note is not sent at all.
        /// </summary>
        public int FederationRequestApprovalRejection(BaseObj Obj)
        {
            if (Obj == null)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/requests/" + ((FederationSiteRequestInfo)Obj).m_id;

            FederationSiteRequestInfo requestInfo = (FederationSiteRequestInfo)Obj;
            FederationRequestStubModel federationRequestData = new FederationRequestStubModel();
           


            federationRequestData.status = (int)requestInfo.m_fedStatus;
            federationRequestData.note = requestInfo.m_note;
           
            
            string strJson = JsonConvert.SerializeObject(federationRequestData, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            byte[] postData = Encoding.UTF8.GetBytes(strJson);


            string strStatus = null;

            
            return WebServerRequestFederation(strMKXP, ref strStatus, postData, true);
        }

        /// <summary>
        /// Converts the filter list and sends it as one JSON array to the event-config types path.
        /// A null list returns DBA_QUERY_FAIRLURE without a request, and an empty list is sent as
        /// "[]".
        /// </summary>
        public int FederationEventConfig(List<BaseObj> obj)
        {
            if (obj == null)
            {
                return (int)NVRINFO_ERROR.DBA_QUERY_FAIRLURE;
            }

            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/event-config/types";
            
            List<FederationEventFilterStubModel> federationRequestDatas = ObjConverter.ConvertFederationEventList(obj);

            string strJson = JsonConvert.SerializeObject(federationRequestDatas);

            byte[] postData = Encoding.UTF8.GetBytes(strJson);


            string strStatus = null;


            return WebServerRequestFederation(strMKXP, ref strStatus, postData);
        }

        /// <summary>
        /// Reads an object whose "request" array holds the federation requests, ignoring null JSON
        /// values, and converts each entry. A non-zero request code returns null.
        /// </summary>
        public List<BaseObj> GetFederationRequestList(BaseObj unit)
        {
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/requests";
            string strStatus = null;
            int nstatusCode = 0;

            

            nstatusCode = WebServerRequestFederation(strMKXP, ref strStatus, false);

            if (nstatusCode != 0)
            {
                return null;
            }

            FederationRequestListStubModel federationList = JsonConvert.DeserializeObject<FederationRequestListStubModel>(strStatus, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            List<BaseObj> retList = new List<BaseObj>();
            foreach (FederationRequestStubModel federation in federationList.request)
            {
                FederationSiteRequestInfo requestInfo = ObjConverter.ConvertFederationRequest(federation);
                retList.Add(requestInfo);
            }

            return retList;
        }

        /// <summary>
        /// Reads back the same event-config types path that FederationEventConfig writes and
        /// converts each filter. It returns null when the request code is non-zero.
        /// </summary>
        public List<BaseObj> GetFederationEventList(BaseObj unit)
        {
            string strMKXP = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v2/federation/event-config/types";
            string strStatus = null;
            int nstatusCode = 0;

            

            nstatusCode = WebServerRequestFederation(strMKXP, ref strStatus, false);

            if (nstatusCode != 0)
            {
                return null;
            }

            List<FederationEventFilterStubModel> federationList = JsonConvert.DeserializeObject<List<FederationEventFilterStubModel>>(strStatus);
            List<BaseObj> retList = new List<BaseObj>();
            foreach (FederationEventFilterStubModel federation in federationList)
            {
                FederationEventInfo eventInfo = ObjConverter.ConvertFederationEvent(federation);
                retList.Add(eventInfo);
            }

            return retList;
        }
        #endregion
    }

}
