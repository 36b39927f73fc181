using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using CommonLib;
using CommonLib.Channels;
using LogLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebServiceStubDll;

namespace DllDataMan
{
    /// <summary>Kind of client a device login (POST /V1/Session) announces.</summary>
    public enum CN_TYPE
    {
        CN_TYPE_CONSOLE = 1,
        CN_TYPE_DECODER_SERVER = 4098
    }

    /// <summary>
    /// The members the other WebServiceImplementation pieces call and none holds: the signed
    /// Authorization header of the SM's REST API, the result code of an SM answer, session
    /// recovery, the VMD's registration check, and schedules and LDAP servers as units.
    /// </summary>
    public partial class WebServiceImplementation
    {
        /// <summary>
        /// Signs a request for the SM: x-caldavio-date is the current UTC time as time_t, and
        /// Authorization is "TSM " + Base64(session:HMAC-SHA256(path:time)), keyed with the
        /// authorization password (empty when none is kept), as the requests that build it in
        /// place do (SelectMapImage, FileDownload).
        /// </summary>
        public void AddAuthorizationHeader(HttpWebRequest request, string strURL)
        {
            string strTime = String.Format("{0}", CommUtil.ConvertDateTimeToTimeT(DateTime.Now.ToUniversalTime()));
            int nPath = strURL.IndexOf('/', 8);
            string strPath = nPath < 0 ? "/" : strURL.Substring(nPath, strURL.Length - nPath);
            string strKey = m_strAuthorizationUserPassword ?? "";

            request.Headers.Add("x-caldavio-date", strTime);
            request.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal ?? "", strPath, strTime, strKey, m_strAuthorizationUserName ?? ""));
        }

        /// <summary>
        /// The result code of an SM answer: its "Result" (or "Code") member, 0 when the answer
        /// carries none; an empty or unreadable answer is a query failure.
        /// </summary>
        public int GetResult(string strResponse)
        {
            if (string.IsNullOrEmpty(strResponse))
            {
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            }
            try
            {
                JToken token = JToken.Parse(strResponse);
                if (token.Type != JTokenType.Object)
                {
                    return 0;
                }
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    if (string.Equals(property.Name, "Result", StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(property.Name, "Code", StringComparison.OrdinalIgnoreCase))
                    {
                        int nResult;
                        if (int.TryParse(property.Value.ToString(), out nResult))
                        {
                            return nResult;
                        }
                    }
                }
                return 0;
            }
            catch (JsonException)
            {
                return (int)CM_ERROR.DBA_QUERY_FAIRLURE;
            }
        }

        /// <summary>Logs in again with the same account after the SM dropped the session; 0 on success.</summary>
        public int RecoverSession(string strLogInID, string strLogInPwd, string strClientIP)
        {
            string strUserUID = "", strUserGroupUID = "", strSiteUID = "", strSessionID = "";
            uint nLockTime = 0, nPasswordChangePeriod = 0, nFailCnt = 0, nLicenseStatus = 0, nLicenseFeatureID = 0, nLicenseCap = 0;

            int nRet = LogInRequest(strLogInID, strLogInPwd, ref strUserUID, ref strUserGroupUID, ref strSiteUID, ref nLockTime,
                ref nPasswordChangePeriod, strClientIP, ref nFailCnt, ref strSessionID, ref nLicenseStatus, ref nLicenseFeatureID, ref nLicenseCap);
            if (nRet != 0)
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "[DllDataMan] RecoverSession failed : " + nRet, SUB_LOG_TYPE.SUB_DAEMON);
            }
            return nRet;
        }

        /// <summary>RecoverSession, and the broker session of this SM takes the new session id.</summary>
        public int RecoverSessionWithMq(string strLogInID, string strLogInPwd, string strClientIP)
        {
            int nRet = RecoverSession(strLogInID, strLogInPwd, strClientIP);
            if (nRet == 0 && m_MQManager != null)
            {
                m_MQManager.SetSessionID(m_nSMKey, strClientIP, m_strSessionVal, m_nLogInUID, m_nLogInUserGroupUID);
            }
            return nRet;
        }

        /// <summary>
        /// Asks the SM whether a component with this OID is registered (POST /V1/report/component):
        /// RES_OK with the component's Uuid when it is, RES_OK with Guid.Empty when it is not,
        /// RES_CONNFAIL when the SM does not answer.
        /// </summary>
        public int CheckRegistration(ref Guid nUuid, byte[] byteOID)
        {
            if (string.IsNullOrEmpty(m_WebServerURL))
            {
                return (int)RES_CODE.RES_CONNFAIL;
            }

            string strOID = "";
            CommUtil.ConvertbyteOIDTostrOID(ref strOID, byteOID);
            ComponentStubModel component = new ComponentStubModel();
            component.oid = strOID;
            byte[] content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(component, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));

            string strURL = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/report/component";
            string strResponse = "";
            int nRet = WebServerCheckRegisterationRequest(strURL, ref strResponse, content, false);
            if (nRet != 0)
            {
                return (int)RES_CODE.RES_CONNFAIL;
            }

            nUuid = Guid.Empty;
            if (!string.IsNullOrEmpty(strResponse))
            {
                RegisterResStubModel registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(strResponse);
                Guid uuid;
                if (registerRes != null && Guid.TryParse(registerRes.guid, out uuid))
                {
                    nUuid = uuid;
                }
            }
            return (int)RES_CODE.RES_OK;
        }

        /// <summary>
        /// What the VMD's managers take from the SM after its login: its VMG (GET
        /// /v2/components/{uid}) and the media gateways and transaction servers (GET /v2/servers) with
        /// the devices under each (GET /v2/servers/{uid}/components) and their channels (SelectDeviceListInfo).
        /// </summary>
        public List<BaseObj> SelectVmdUnits(Guid nVmgUID)
        {
            List<BaseObj> lstUnit = new List<BaseObj>();
            ComponentStubModel vmgModel = null;
            if (nVmgUID != Guid.Empty && m_WebServiceStub.GET_COMPONENT(nVmgUID, ref vmgModel) == HTTP_STATUS_CODE.HTTP_OK && vmgModel != null)
            {
                lstUnit.Add(ObjConverter.ConvertVmg(vmgModel));
            }

            List<ComponentStubModel> lstServer = new List<ComponentStubModel>();
            if (m_WebServiceStub.GET_SERVER_LIST(ref lstServer) != HTTP_STATUS_CODE.HTTP_OK || lstServer == null)
            {
                return lstUnit;
            }
            foreach (ComponentStubModel server in lstServer)
            {
                if (server.type != (long)CHANNEL_TYPE.MEDIA_GATEWAY && server.type != (long)CHANNEL_TYPE.TRANSACTION_SERVER)
                {
                    continue;
                }
                BaseUnit gateway = server.type == (long)CHANNEL_TYPE.TRANSACTION_SERVER ? (BaseUnit)ObjConverter.ConvertTransactionServer(server) : ObjConverter.convert(server);
                lstUnit.Add(gateway);

                List<ComponentStubModel> lstComponent = new List<ComponentStubModel>();
                if (m_WebServiceStub.GET_COMPONENTV2_LIST(gateway.Uuid.ToString(), ref lstComponent) == HTTP_STATUS_CODE.HTTP_OK && lstComponent != null)
                {
                    foreach (ComponentStubModel component in lstComponent)
                    {
                        lstUnit.AddRange(SelectDeviceListInfo(new Guid(component.guid)));
                    }
                }
            }
            return lstUnit;
        }

        #region Schedules, recording schedules, LDAP servers

        /// <summary>POST (bUpdate false) or PUT the body; the new unit's Uuid is read from the answer's UID list.</summary>
        private int SendUnit(string strPath, object body, bool bUpdate, ref Guid nUID)
        {
            string strURL = m_strHttp + m_WebServerURL + ":" + m_nV1Port + strPath;
            string strResponse = "";
            byte[] content = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            int nRet = WebServerRequest_JSON(strURL, ref strResponse, content, bUpdate);
            if (nRet != 0)
            {
                return nRet;
            }
            if (!bUpdate && !string.IsNullOrEmpty(strResponse))
            {
                RegisterResListStubModel registerRes = JsonConvert.DeserializeObject<RegisterResListStubModel>(strResponse);
                if (registerRes != null && registerRes.UID != null && registerRes.UID.Count > 0)
                {
                    nUID = new Guid(registerRes.UID[0]);
                }
            }
            return 0;
        }

        public int InsertSchedule(BaseObj Obj, ref Guid nUID)
        {
            return SendUnit("/V1/Domain/Schedule", ObjConverter.convert((ScheduleInfo)Obj), false, ref nUID);
        }

        public int UpdateSchedule(BaseObj Obj)
        {
            Guid nUID = Obj.Uuid;
            return SendUnit("/V1/Domain/Schedule/" + Obj.Uuid, ObjConverter.convert((ScheduleInfo)Obj), true, ref nUID);
        }

        public int InsertRecordSchedule(BaseObj Obj, ref Guid nUID)
        {
            return SendUnit("/V1/Domain/Schedule/Recording", ObjConverter.convert((RecordSchedule)Obj), false, ref nUID);
        }

        public int UpdateRecordSchedule(BaseObj Obj)
        {
            Guid nUID = Obj.Uuid;
            return SendUnit("/V1/Domain/Schedule/Recording/" + Obj.Uuid, ObjConverter.convert((RecordSchedule)Obj), true, ref nUID);
        }

        /// <summary>Adds the LDAP server; Obj takes the Uuid the SM gives it.</summary>
        public int AddLDAP(ref BaseObj Obj)
        {
            Guid nUID = Guid.Empty;
            int nRet = SendUnit("/V1/Domain/LDAP", Obj, false, ref nUID);
            if (nRet == 0 && nUID != Guid.Empty)
            {
                Obj.Uuid = nUID;
            }
            return nRet;
        }

        public int UpdateLDAP(BaseObj Obj)
        {
            Guid nUID = Obj.Uuid;
            return SendUnit("/V1/Domain/LDAP/" + Obj.Uuid, Obj, true, ref nUID);
        }

        public int DeleteLDAP(Guid nUID)
        {
            string strURL = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/LDAP/" + nUID;
            string strResponse = "";
            return WebServerRequest(strURL, ref strResponse, true);
        }

        #endregion
    }
}
