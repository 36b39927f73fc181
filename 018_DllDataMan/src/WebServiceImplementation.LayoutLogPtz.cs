/*
 * Client-side calls to a web server for event actions, log search and logging, PTZ control,
 * session heartbeat and recovery, password change, layouts, maps, favorites, preset groups and
 * decoder registration. Most calls go through m_WebServiceStub, which returns an HTTP_STATUS_CODE,
 * and ObjConverter translates between domain objects and stub models in both directions. The
 * remaining calls build a raw URL from m_strHttp + m_WebServerURL + ":" + m_nV1Port plus a path,
 * send it through a WebServer*Request helper, and read the reply with GetResult. These methods
 * share the connection fields, the session value and the authorization user name and password
 * stored by SetAuthorizationKeyInfo, which later signs the map downloads. Most int-returning
 * methods give 0 or ERR_SUCCESS on success and 1091 on failure, and most list queries return null
 * when the HTTP call fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonLib;
using LogLib;
using System.Net;
using System.Xml;
using Newtonsoft.Json;
using CommonLib.Channels;
using CommonLib.Control;
using WebServiceStubDll;
using MQClient;

namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        /// <summary>
        /// Saves an event action table to the server. When a broadcast media path is set, the file
        /// is uploaded first, and the table is PUT only if that upload produces a nonzero file
        /// index.
        /// </summary>
        public int UpdateEventActionTable(BaseObj Obj)
        {
            string strFileIndex;
            EventActionTable eventAction = (EventActionTable)Obj;
            if ((eventAction).m_strBroadcastPath.Length > 0)
            {

                // A stored index of 0 is passed as an empty string and any other value as its
                // decimal text, so index 7 is sent as "7".
                strFileIndex = (eventAction.m_nBroadcastFileIndex == 0)? "" :eventAction.m_nBroadcastFileIndex.ToString();
                FileUpload((eventAction).m_strBroadcastPath, (eventAction).m_strBroadcastFileName, FILE_TYPE.FILETYPE_MEDIA, ref strFileIndex,"");
                // FileUpload writes the index back through strFileIndex. If strFileIndex comes back empty or
                // non-numeric, the index is set to 0.
                UInt32 nParsedIndex;
                eventAction.m_nBroadcastFileIndex = UInt32.TryParse(strFileIndex, out nParsedIndex) ? nParsedIndex : 0;
                if (eventAction.m_nBroadcastFileIndex == 0 )
                {
                    // Returns before the PUT, so the server never receives a table that points at
                    // a media file with no index.
                    return 1091;
                }
            }

            // By this point m_nBroadcastFileIndex holds the index from the upload, so the
            // converted model carries it.
            EventActionListStubModel eventActionListStubModel = ObjConverter.ConvertEventActionTable(eventAction);
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.PUT_EVENTACTION_TABLE(eventActionListStubModel);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return ERROR_CODE.ERR_SUCCESS;
            }
            return 1091;
        }
        /// <summary>
        /// Fills logQuery with matching event messages. In history mode it fetches the stored
        /// search by m_nLogUID; otherwise it POSTs the converted query as a new search.
        /// </summary>
        public int LogQueryExcute(ref LogQuery logQuery)
        {
           // Starts at 0 so that the success check below depends only on whichever branch assigned
           // it.
           HTTP_STATUS_CODE HttpStatus = 0;
            WorkFlowMessageStubModel workFlowMessageStubModel = new WorkFlowMessageStubModel();
            if (logQuery.m_bHistory)
            {
                HttpStatus = m_WebServiceStub.GET_EVENT_SEARCH_HISTORY(logQuery.m_nLogUID, ref workFlowMessageStubModel);
            }
            else
            {
                string xmlString = "";
                LogQueryStubModel logQueryStubModel = ObjConverter.convert(logQuery);
                HttpStatus = m_WebServiceStub.POST_EVENT_SEARCH(logQueryStubModel, ref workFlowMessageStubModel, ref xmlString);
                // The XML text is copied only for report queries. The copy happens before the
                // status check, so a failed search still overwrites m_xmlBuffer with whatever
                // xmlString holds.
                if (logQuery.m_bReport)
                {
                    logQuery.m_xmlBuffer = "";
                    logQuery.m_xmlBuffer = xmlString;
                }
            }
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                // The messages are converted into logQuery only on HTTP_OK, so on failure its
                // message contents are left as they were.
                ObjConverter.ConvertEventMessageList(workFlowMessageStubModel,ref logQuery);
                return  ERROR_CODE.ERR_SUCCESS;
            }
            return 1091;
        }

        /// <summary>
        /// Fetches the event actions for a log's type and source UUID. Returns null when the HTTP
        /// call fails, and a list, which may be empty, when it succeeds.
        /// </summary>
        public List<BaseObj> GetEventAction(Log logInfo)
        {
            List<BaseObj> lstEventAction = new List<BaseObj>();
            EventActionQueryStubModel eventActionQueryStubModel = new EventActionQueryStubModel();
            eventActionQueryStubModel.Type = (int)logInfo.m_nType;
            // Guid.ToString() uses the default hyphenated 8-4-4-4-12 hex form.
            eventActionQueryStubModel.SourceID = logInfo.Uuid.ToString();
            EventActionListStubModel eventActionInfo = new EventActionListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_EVENTACTION_TABLE(eventActionQueryStubModel, ref eventActionInfo);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                List<EventActionTable> objList = ObjConverter.ConvertEventActionTable(eventActionInfo);
                lstEventAction.AddRange(objList);
                return lstEventAction;
            }
            return null;
        }

        /// <summary>
        /// Requests camera-control authority for the camera nUID at the CamControl/{uid}/Middle
        /// endpoint.
        /// </summary>
        public int GetPTZAuthority(Guid nUID)
        {
            int uResult = 0;
            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Action/CamControl/" + nUID + "/Middle";
            string strOut = null;

            // The third argument is false here and true in ReleasePTZAuthority. Both go to the
            // same CamControl path, differing only by the /Middle suffix.
            uResult = WebServerRequest(strUrl, ref strOut, false);
            if (uResult != 0)
            {
                // A failed transport request gives 1091 regardless of the cause.
                return 1091;
            }

            UInt32 uGetResult = 0;
            if (uGetResult == 0)
            {
                uResult = 0;
            }
            else
            {
                uResult = 516;
            }

            return uResult;
        }

        /// <summary>
        /// Releases camera-control authority for nUID. Returns 1091 when no server URL is set or
        /// the request fails, 0 when GetResult reads 0 from the reply, and 516 for any other reply
        /// code.
        /// </summary>
        public int ReleasePTZAuthority(Guid nUID)
        {
            int uResult = 0;

            if (m_WebServerURL == null)
            {
                return 1091;
            }
            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Action/CamControl/" + nUID;
            string strOut = null;

            uResult = WebServerRequest(strUrl, ref strOut, true);
            if (uResult != 0)
            {
                return 1091;
            }

            int uGetResult = GetResult(strOut);

            if (uGetResult == 0)
            {
                uResult = 0;
            }
            else
            {
                uResult = 516;
            }

            return uResult;
        }

        /// <summary>
        /// Keeps the session alive by contacting /V1/Session and rebuilds the session when the
        /// heartbeat fails. Returns 0 when the heartbeat succeeds or recovery succeeds, 516 when
        /// the heartbeat reports 516 and recovery is not allowed, and 1091 otherwise.
        /// </summary>
        public int HeartBeat(string strLogInID, string strLogInPwd, string strClientIP, bool bRecover)
        {
            // Without a server address or port no URL can be built, so the method gives 1091
            // without sending anything.
            if (m_WebServerURL == null)
            {
                return 1091;
            }
            if (m_nV1Port == 0)
            {
                return 1091;
            }

            int uResult = 0;
            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Session";
            string strOut = null;

            uResult = WebServerHeartBeatRequest(strUrl, ref strOut);
            if (uResult != 0)
            {
                // VMC models try RecoverSession on any heartbeat failure, whatever the code. Other
                // models choose a path from the code itself.
                if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_TYPE_VMC)
                {
                    uResult = RecoverSession(strLogInID, strLogInPwd, strClientIP);
                    if (uResult != 0)
                    {
                        uResult = 1091;
                    }
                    return uResult;
                }
                else
                {
                    // Code 516 triggers the MQ-based recovery, but only when the caller passes
                    // bRecover. With bRecover false, the 516 is handed back unchanged further
                    // down.
                    if (bRecover && uResult == 516)
                    {
                        uResult = RecoverSessionWithMq(strLogInID, strLogInPwd, strClientIP);
                        if (uResult != 0)
                        {
                            return 1091;
                        }

                        if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_TYPE_CONSOLE)
                        {
                            // On console models the current m_strSessionVal is written to the
                            // registry under the key "SessionID:" + m_nSMKey, so each m_nSMKey has
                            // its own entry. For example, key 3 writes "SessionID:3".
                            CommUtil.SetRegValueEx("CONSOLE", "SessionID:" + m_nSMKey, m_strSessionVal);
                        }

                        return uResult;

                    }                    
                    else if (uResult == 4131)
                    {                        
                        // Code 4131 always tries plain RecoverSession, regardless of bRecover.
                        uResult = RecoverSession(strLogInID, strLogInPwd, strClientIP);
                        if (uResult != 0)
                        {
                            return 1091;
                        }

                        if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_TYPE_CONSOLE)
                        {
                            CommUtil.SetRegValueEx("CONSOLE", "SessionID:" + m_nSMKey, m_strSessionVal);
                        }

                        return uResult;
                    }
                    else if (uResult == 516)
                    {
                        return 516;
                    }

                    // Any other heartbeat failure code collapses to 1091 without a recovery
                    // attempt.
                    return 1091;
                }

            }
            return 0;
        }

        /// <summary>
        /// Turns the siren light for nUID on or off. On sends light=on&amp;sound=sound1 and off
        /// sends light=off&amp;sound=off, so the sound always follows the light.
        /// </summary>
        public int LightControl(bool bOn, Guid nUID)
        {   //SIREN/SIRENLIGHT
            string strUrl = "";
            if (bOn == true)
                strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Action/sirenlight?" + "id=" + nUID.ToString() + "&light=on&sound=sound1";
            else
                strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Action/sirenlight?" + "id=" + nUID.ToString() + "&light=off&sound=off";

            string strOut = null;

            int uResult = WebServerRequest(strUrl, ref strOut, null, true);
            if (uResult != 0)
            {
                return 1091;
            }

            // After a successful request, the result is the code GetResult reads from the reply
            // body, not a fixed 0.
            return GetResult(strOut);

        }

        /// <summary>
        /// Sends a password change request. The old and new passwords are hashed with
        /// StrongPW.EncryptPW, and each hash is sent as a hex string.
        /// </summary>
        public int PasswordChange(string strID, string strOldPwd, string strNewPwd, string strConfirmPassword)
        {
            int uResult = 0;
            StrongPW cPW = new StrongPW();
            PasswordChangeStubModel passwordChangeStubModel = new PasswordChangeStubModel();
            passwordChangeStubModel.UserID = strID;
            string strHashPW = "";
            Byte[] hashPW = cPW.EncryptPW(strOldPwd);
            
            // BitConverter.ToString gives pairs such as "1A-2B-3C", and removing the dashes turns
            // this into "1A2B3C", the form sent to the server.
            strHashPW = BitConverter.ToString(hashPW);
            strHashPW = strHashPW.Replace("-", "");
            passwordChangeStubModel.OldPassword = strHashPW;
            strHashPW = "";
            hashPW = cPW.EncryptPW(strNewPwd);
            strHashPW = BitConverter.ToString(hashPW);
            strHashPW = strHashPW.Replace("-", "");
            passwordChangeStubModel.NewPassword = strHashPW;
            // The confirmation field receives the same hash as the new password.
            passwordChangeStubModel.ConfirmPassword = strHashPW;

            // DefaultValueHandling.Ignore leaves out properties that still hold their default
            // values, so unset fields never appear in the JSON.
            string strRequestBody = JsonConvert.SerializeObject(passwordChangeStubModel,Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] byteRequestBody = System.Text.Encoding.UTF8.GetBytes(strRequestBody);
            // The new password is stored as the authorization credential before the request is
            // sent. Any request that signs with the stored password after this point, such as the
            // map downloads, uses the new password.
            SetAuthorizationKeyInfo(strID, strNewPwd);
            string strResult = null;
            uResult = WebServerPwdChangeRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/User/PasswordChange", ref strResult, byteRequestBody, true);
            if (uResult != 0)
            {
                uResult = 1091;
            }
            return uResult;
        }

        /// <summary>
        /// Fills cameraTypeInfo from type configuration 1. On a non-OK status the object is left
        /// unchanged and the caller is not told about the failure.
        /// </summary>
        public void GetCameraTypeList(ref CameraType cameraTypeInfo)
        {
            TypeConfigStubModel model = new TypeConfigStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_TYPE_CONFIG(1, ref model);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                ObjConverter.ConvertCameraType(model,ref cameraTypeInfo);
            }
        }

        /// <summary>
        /// Same as GetCameraTypeList but reads type configuration 2. It also leaves the target
        /// unchanged on failure.
        /// </summary>
        public void GetConfirmTypeList(ref ConfirmType confirmTypeInfo)
        {
            TypeConfigStubModel model = new TypeConfigStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_TYPE_CONFIG(2, ref model);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                ObjConverter.ConvertConfirmType(model, ref confirmTypeInfo);
            }
        }

        /// <summary>
        /// Sends one email setting, wrapped as a single-item EMAIL list, to the server's email test
        /// endpoint. Returns ERR_SUCCESS when the request helper returns 0, and 1091 otherwise.
        /// </summary>
        public int EmailTest(BaseObj Obj)
        {
            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/EmailTest";
            string strOut = null;
            EmailListStubModel emailListStubModel = new EmailListStubModel();
            EmailStubModel emailInfo = ObjConverter.convert((Email)Obj);
            emailListStubModel.EMAIL = new List<EmailStubModel>();
            emailListStubModel.EMAIL.Add(emailInfo);
            string strRequestBody = JsonConvert.SerializeObject(emailListStubModel,Newtonsoft.Json.Formatting.Indented);
            byte[] byteRegister = System.Text.Encoding.UTF8.GetBytes(strRequestBody);
            RegisterResListStubModel registerResInfo = new RegisterResListStubModel();
            int uResult = WebServerRequest_EmailTest(strUrl, ref strOut,byteRegister);
            if (uResult == 0)
            {
                return ERROR_CODE.ERR_SUCCESS;
            }
            uResult = 1091;
            return uResult;
        }

        /// <summary>
        /// Updates DDNS for the given unit. SS units call UpdateDDNS and succeed only on HTTP_OK,
        /// media gateways return UpdateMediaGatewayDDNS's code directly, and any other channel type
        /// returns 0 without doing anything.
        /// </summary>
        public int DdnsTest(CHANNEL_TYPE nUnitType,Guid nUID, string strAddress, uint nPort,string strDdnsID)
        {
            int nResult = 0;
            if (nUnitType == CHANNEL_TYPE.TYPE_SS)
            {
              
                int nHttpStatusCode = 0;
                UpdateDDNS(strDdnsID, true, ref nHttpStatusCode);
                if (nHttpStatusCode != (int)HTTP_STATUS_CODE.HTTP_OK)
                {
                    return 1091;
                }
            }
            else if (nUnitType == CHANNEL_TYPE.TYPE_MEDIA_GATEWAY)
            {                
                nResult = UpdateMediaGatewayDDNS(nUID, strDdnsID, strAddress, nPort, true);             
            }
            return nResult;
        }

     
        /// <summary>
        /// Returns the favorites of nUID converted to domain objects. Returns null when the status
        /// is not OK or the server model is null.
        /// </summary>
        public List<BaseObj> SelectFavoriteList(Guid nUID)
        {
            List<BaseObj> FavoriteInfoList = new List<BaseObj>();
            FavoriteListStubModel favoriteInfo = new FavoriteListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_FAVORITE(nUID, ref favoriteInfo);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK && favoriteInfo != null)
            {
                FavoriteInfoList.AddRange(ObjConverter.ConvertFavorite(favoriteInfo));
                return FavoriteInfoList;
            }
            return null;
        }

        /// <summary>
        /// Lists the layouts under nUID. Returns null on HTTP failure and an empty list when the
        /// reply has no LAYOUTINFO.
        /// </summary>
        public List<BaseObj> SelectLayoutList(System.Guid nUID)
        {
            List<BaseObj> layoutInfoList = new List<BaseObj>();
            LayoutListStubModel layoutInfo = new LayoutListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_LAYOUT_LIST(nUID, ref layoutInfo);
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            if (layoutInfo.LAYOUTINFO != null)
            {
              
                foreach (var item in layoutInfo.LAYOUTINFO)
                {
                    // Layouts with ScreenMode 5 need a second call to get their panorama data. All
                    // other layouts are converted as they were received.
                    if (item.LAYOUT.ScreenMode == 5)
                    {
                        LayoutListStubModel panoramaLayoutInfo = new LayoutListStubModel();
                        HTTP_STATUS_CODE ptResult = m_WebServiceStub.GET_LAYOUT_PANORAMA(new Guid(item.LAYOUT.UID), ref panoramaLayoutInfo);
                        if (ptResult == HTTP_STATUS_CODE.HTTP_OK)
                        {
                            // Only the first panorama entry is copied. If the panorama call fails,
                            // the layout is still converted and added without that data.
                            item.Panorama = panoramaLayoutInfo.LAYOUTINFO[0].Panorama;
                        }
                    }
                    
                    Layout layout = ObjConverter.ConvertLayout(item);
                    layoutInfoList.Add(layout);
                }
            }
            return layoutInfoList;
        }

      
        /// <summary>
        /// Lists every layout by passing Guid.Empty as the owner, and converts the result with the
        /// VMC-specific converter.
        /// </summary>
        public List<BaseObj> SelectLayoutListForVMC()
        {
            List<BaseObj> layoutInfoList = new List<BaseObj>();
            LayoutListStubModel model = new LayoutListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_LAYOUT_LIST(Guid.Empty, ref model);
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            layoutInfoList.AddRange(ObjConverter.ConvertLayoutListForVMC(model));
            return layoutInfoList;
        }

        /// <summary>
        /// Returns true only when the layout nUID is fetched, converts to at least one entry, and
        /// the first entry has a nonzero m_nLayoutType. Every failure path returns false.
        /// </summary>
        public bool IsLayoutForVMC(Guid nUID)
        {
            List<BaseObj> layoutInfoList = new List<BaseObj>();
            LayoutListStubModel model = new LayoutListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_LAYOUT(nUID, ref model);
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK)
            {
                return false;
            }
            List<Layout> list = ObjConverter.ConvertLayoutListForVMC(model);
            if (list == null || list.Count == 0)
            {
                return false;
            }
            if (list[0].m_nLayoutType != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a one-item list holding layout nLayOutUID with its panorama data merged in. Both
        /// the layout call and the panorama call must succeed, or the result is null. nParentUID is
        /// not used in the lookup.
        /// </summary>
        public List<BaseObj> SelectLayout(System.Guid nParentUID, System.Guid nLayOutUID)
        {
            List<BaseObj> layoutInfoList = new List<BaseObj>();
            LayoutListStubModel layoutInfo = new LayoutListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_LAYOUT(nLayOutUID, ref layoutInfo);
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            
            LayoutListStubModel panoramaLayoutInfo = new LayoutListStubModel();
            HttpStatus = m_WebServiceStub.GET_LAYOUT_PANORAMA(nLayOutUID, ref panoramaLayoutInfo);
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK)
            {
                return null;
            }
            // Only index 0 of each reply is used, which ties the panorama to the single requested
            // layout.
            layoutInfo.LAYOUTINFO[0].Panorama = panoramaLayoutInfo.LAYOUTINFO[0].Panorama;

            Layout layout = ObjConverter.ConvertLayout(layoutInfo.LAYOUTINFO[0]);            
            layoutInfoList.Add(layout);

            return layoutInfoList;
        }

        /// <summary>
        /// Downloads the map image of a layout to the local file strMapPath, using the session and
        /// stored credentials to sign the request. Returns 0 on success and 1091 for an empty URL,
        /// an empty path or a WebException.
        /// </summary>
        public int SelectMapImage(Guid nLayoutUID, string strMapPath)
        {
            if (m_WebServerURL.Length <= 0)
            {
                return 1091;
            }

            if (strMapPath.Length <= 0)
            {
                return 1091;
            }

            CookieAwareWebClient client = new CookieAwareWebClient();
            Uri uri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/" + "Image");
            // A plain string copy of the URL is kept so that its path can be cut out for the
            // signature.
            string string_uri = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/" + "Image";

            DateTime dtNow = DateTime.Now;
            // The x-caldavio-date header is the current UTC time as a time_t value, and the same value
            // goes into the Authorization signature.
            String x_caldavio_date_tims_t = String.Format("{0}", CommUtil.ConvertDateTimeToTimeT(dtNow.ToUniversalTime()));
            // Both branches add the same date header. The signature is built from "TSM", the
            // session value, the request path, the timestamp, the password (empty when none is
            // stored) and the user name.
            if (m_strAuthorizationUserPassword.Length == 0)
            {
                StrongPW cPW = new StrongPW();
                client.Headers.Add("x-caldavio-date", x_caldavio_date_tims_t);
                client.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, string_uri.Substring(string_uri.IndexOf('/', 8), string_uri.Length - string_uri.IndexOf('/', 8)), x_caldavio_date_tims_t, "", m_strAuthorizationUserName));
            }
            else
            {
                client.Headers.Add("x-caldavio-date", x_caldavio_date_tims_t);
                client.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, string_uri.Substring(string_uri.IndexOf('/', 8), string_uri.Length - string_uri.IndexOf('/', 8)), x_caldavio_date_tims_t, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }
            try
            {
                // DownloadFile writes the response straight to strMapPath. Only WebException is
                // caught, so other exceptions reach the caller.
                client.DownloadFile(uri, strMapPath);
            }
            catch (WebException)
            {
                LogLib.LogManager.OutputDebugString(LogType.LOG_TYPE_INFO, this, String.Format("----------SelectMapImage fail!!!---------------"));
                return 1091;
            }

            return 0;
        }

        /// <summary>
        /// Same signed download as SelectMapImage, but it fetches the layout's Map/Configuration
        /// resource into strMapEntryPath.
        /// </summary>
        public int SelectMapEntryImage(Guid nLayoutUID, string strMapEntryPath)
        {
            if (m_WebServerURL.Length <= 0)
            {
                return 1091;
            }

            if (strMapEntryPath.Length <= 0)
            {
                return 1091;
            }

            CookieAwareWebClient client = new CookieAwareWebClient();
            Uri uri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/Configuration");
            string string_uri = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Preference/Layout/" + nLayoutUID.ToString() + "/Map/" + "Configuration";

            DateTime dtNow = DateTime.Now;
            String x_caldavio_date_tims_t = String.Format("{0}", CommUtil.ConvertDateTimeToTimeT(dtNow.ToUniversalTime()));
            if (m_strAuthorizationUserPassword.Length == 0)
            {
                StrongPW cPW = new StrongPW();
                client.Headers.Add("x-caldavio-date", x_caldavio_date_tims_t);
                client.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, string_uri.Substring(string_uri.IndexOf('/', 8), string_uri.Length - string_uri.IndexOf('/', 8)), x_caldavio_date_tims_t, "", m_strAuthorizationUserName));
            }
            else
            {

                client.Headers.Add("x-caldavio-date", x_caldavio_date_tims_t);
                client.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, string_uri.Substring(string_uri.IndexOf('/', 8), string_uri.Length - string_uri.IndexOf('/', 8)), x_caldavio_date_tims_t, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }
            try
            {
                client.DownloadFile(uri, strMapEntryPath);
            }
            catch (WebException)
            {
                LogLib.LogManager.OutputDebugString(LogType.LOG_TYPE_INFO, this, String.Format("----------SelectMapEntryImage fail!!!---------------"));
                return 1091;
            }
           
            return 0;
        }

        /// <summary>
        /// Loads map data for a layout. It downloads the map image and configuration files, unless
        /// this is the initial load, and then copies the first map's settings into the layout
        /// object.
        /// </summary>
        public void SelectMapInfo(BaseObj layoutInfo, bool bInitLoading)
        {
            LayoutListStubModel maplayoutInfo = new LayoutListStubModel();
            Layout layoutInfoStub = (Layout)layoutInfo;
            // layoutInfoStub and layoutInfo are the same object, so the conversion below updates
            // the caller's layout.
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_LAYOUT_MAP(layoutInfo.Uuid, ref maplayoutInfo);
            if (maplayoutInfo.LAYOUTINFO!= null && maplayoutInfo.LAYOUTINFO.Count > 0 && maplayoutInfo.LAYOUTINFO[0].MAP != null && maplayoutInfo.LAYOUTINFO[0].MAP.Count > 0 && !bInitLoading)
            {
                //map image를 따로 저장해서 처리한다.
                SelectMapImage(((Layout)layoutInfo).Uuid, ((Layout)layoutInfo).m_lstMap[0].m_strMapImagePath);
                // The download targets come from the layout's existing first map entry,
                // m_lstMap[0]. Their return codes are ignored, and the downloads run before the
                // HTTP status is checked.
                SelectMapEntryImage(((Layout)layoutInfo).Uuid, ((Layout)layoutInfo).m_lstMap[0].m_strIconCabPath);
            }
            // A failed map query is only logged and then the method returns. The caller gets no
            // error code.
            if (HttpStatus != HTTP_STATUS_CODE.HTTP_OK)
            {
                LogLib.LogManager.OutputDebugString(LogType.LOG_TYPE_INFO, this, String.Format("----------SelectMapInfo fail!!!---------------"));
                return ;
            }

            if (maplayoutInfo.LAYOUTINFO != null && maplayoutInfo.LAYOUTINFO.Count > 0 && maplayoutInfo.LAYOUTINFO[0].MAP != null && maplayoutInfo.LAYOUTINFO[0].MAP.Count > 0)
            {
                // Only the first map of the first layout entry is applied, and only when both
                // lists are non-empty.
                ObjConverter.ConvertMapInfo(maplayoutInfo.LAYOUTINFO[0].MAP[0], ref layoutInfoStub);
            }
          
        }

        /// <summary>
        /// Posts a log message built from the event fields through the stub. Returns 0 on HTTP_OK
        /// and -1 otherwise, unlike the 1091 used elsewhere in this class.
        /// </summary>
        public int SendCMSLog(UInt64 log_type, UInt64 sourceType, Guid uid, Guid device_uid, string class_name, string user_id, string keyword, string description, string local_time, UInt64 log_status, UInt64 res_code)
        {
            LogMessageStubModel messageInfo = ObjConverter.ConvertLogMessage(log_type, sourceType, uid, device_uid, class_name, keyword, description, local_time, log_status);


            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.POST_LOG_MESSAGE(messageInfo);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Posts a user log as a permission record for channel uid, with the description as
        /// "message" and log_type as the permission text.
        /// </summary>
        public int SendUserLog(UInt64 log_type, UInt64 sourceType, Guid uid, Guid device_uid, string class_name, string user_id, string keyword, string description, string local_time, UInt64 log_status, UInt64 res_code)
        {
            UserLogStubModel userLogInfo = new UserLogStubModel();
            userLogInfo.parameter = new Dictionary<string, string>();
            userLogInfo.parameter["message"] = description;
            userLogInfo.permission = log_type.ToString();

            string strRequestBody = "";
            string str = JsonConvert.SerializeObject(userLogInfo, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] byteRequestBody = System.Text.Encoding.UTF8.GetBytes(str);
            string strUrl = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v3/channels/" + uid.ToString() + "/permissions";
            // strRequestBody starts empty and is used to receive the server reply, which GetResult
            // then turns into the result code.
            int uResult = WebServerSendLogRequest(strUrl, ref strRequestBody, byteRequestBody);
            if (uResult == 0)
            {
                uResult = GetResult(strRequestBody);
            }
            else
            {
                uResult = 1091;
            }
            return uResult;
        }

        /// <summary>
        /// Posts a confirmation event to /V1/Workflow/Event. On success it reads back the confirm
        /// time into nConfirmTime and the confirming user into logInfo.m_strUser.
        /// </summary>
        public int SendConfirmLog(Log logInfo, ref UInt64 nConfirmTime)
        {
            byte[] byteData = null;
            LogMessageStubModel message = ObjConverter.ConvertConfirmLogMessage(logInfo);


            string strRequestBody = JsonConvert.SerializeObject(message, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byteData = System.Text.Encoding.UTF8.GetBytes(strRequestBody);
            string strResult = "";
            int uResult = WebServerConfirmLogRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Event", ref strResult, byteData);
            string userName = "";
            if (uResult == 0)
            {
                // If the reply deserializes to null, nConfirmTime keeps its incoming value, and
                // m_strUser is still overwritten with the empty userName.
                GetConfirmResult(strResult, ref nConfirmTime, ref userName);
                logInfo.m_strUser = userName;
            }
            else
            {
                uResult = 1091;
            }
            return uResult;
        }

        /// <summary>
        /// Reads ConfirmTime and UserID from a LogMessageStubModel JSON reply. Both ref values are
        /// left unchanged when deserialization yields null.
        /// </summary>
        private void GetConfirmResult(string json, ref UInt64 confirmTime, ref string userName)
        {              
            LogMessageStubModel message = JsonConvert.DeserializeObject<LogMessageStubModel>(json);
           
            if (message != null)
            {
                // ConfirmTime is cast to ulong, so a negative value would wrap around to a very
                // large number.
                confirmTime = (ulong)message.ConfirmTime;
                userName = message.UserID;
            }
        }

        /// <summary>
        /// Posts a transfer event to the same /V1/Workflow/Event endpoint as SendConfirmLog. It
        /// sets logInfo.m_strUser from the reply and discards the confirm time.
        /// </summary>
        public int SendTransferLog(Log logInfo)
        {
            byte[] byteData = null;
            LogMessageStubModel message = ObjConverter.ConvertTransferLogMessage(logInfo);

        
            string strRequestBody = JsonConvert.SerializeObject(message, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byteData = System.Text.Encoding.UTF8.GetBytes(strRequestBody);
           
            string strResult = "";
            int uResult = WebServerConfirmLogRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Event", ref strResult, byteData);
            string userName = "";
            UInt64 confirmTime = 0L;
            if (uResult == 0)
            {
                GetConfirmResult(strResult, ref confirmTime, ref userName);
                logInfo.m_strUser = userName;
            }
            else
            {
                uResult = 1091;
            }
            return uResult;
        }

      

        /// <summary>
        /// Posts the given monitoring text as UTF-8 to /V1/monitoring/status/component. Returns the
        /// code GetResult reads from the reply, or 1091 when the request itself fails.
        /// </summary>
        public int SendResourceMonitoringInfo(string strResourceMonitoringInfo)
        {
            int uResult = 0;
            byte[] byteData = null;
            byteData = new byte[strResourceMonitoringInfo.Length];
            byteData = System.Text.Encoding.UTF8.GetBytes(strResourceMonitoringInfo);

            string strOut = null;

            uResult = WebServerSendResourceMonitoringRequest(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/monitoring/status/component", ref strOut, byteData);
            if (uResult == 0)
            {
                uResult = GetResult(strOut);
            }
            else
            {
                uResult = 1091;
            }

            return uResult;
        }

        /// <summary>
        /// Fetches the preset group for Uuid. Returns null when the status is not OK.
        /// </summary>
        public PresetGroupCtrl SelectPresetGroup(Guid Uuid)
        {
            PresetGroupCtrl lstPreset = null;
            PresetGroupListStubModel presetGroupInfo = new PresetGroupListStubModel();
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.GET_PRESET_GROUP(Uuid, ref presetGroupInfo);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                lstPreset = ObjConverter.ConvertPresetGroup(presetGroupInfo);
            }
            return lstPreset;
        }

        /// <summary>
        /// Converts the preset group to the stub model and PUTs it. Returns ERR_SUCCESS on HTTP_OK
        /// and 1091 otherwise.
        /// </summary>
        public int UpdatePresetGroup(PresetGroupCtrl obj)
        {
            PresetGroupListStubModel presetGroupinfo = ObjConverter.ConvertPresetGroup(obj);
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.PUT_PRESET_GROUP(presetGroupinfo);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK)
            {
                return ERROR_CODE.ERR_SUCCESS;
            }
            return 1091;
        }

        public int InsertGoogleServerInfo(BaseObj Obj, ref Guid nUID)
        {
            GisServerStubModel gisServerInfo = new GisServerStubModel();
            gisServerInfo = ObjConverter.convert((GISServerInfo)Obj);
            return 1091;
        }

        /// <summary>
        /// Registers a decoder server component and, on success, writes the server-assigned guid
        /// into Obj.Uuid. Returns 1091 when the status is not OK or the server gives no response
        /// model.
        /// </summary>
        public int PreRegisterDecoder(BaseObj Obj)
        {
            ComponentStubModel model = ObjConverter.convert((DecoderServer)Obj);
            RegisterResStubModel registerResStubModel = null;
            HTTP_STATUS_CODE HttpStatus = m_WebServiceStub.POST_COMPONENT_WITHOUT_SERVER(model, ref registerResStubModel);
            if (HttpStatus == HTTP_STATUS_CODE.HTTP_OK && registerResStubModel != null)
            {
                Obj.Uuid = new Guid(registerResStubModel.guid);
                return ERROR_CODE.ERR_SUCCESS;
            }
            return 1091;
        }

        /// <summary>
        /// Registers all decoder monitors of a decoder server as channels, then replaces the local
        /// monitor list with the channel list the server reports back. It relies on the server's
        /// Uuid, which PreRegisterDecoder fills in.
        /// </summary>
        public int PreRegisterDecoderMonitor(BaseObj Obj)
        {
            DecoderServer mediaServerInfo = (DecoderServer)Obj;
            List<ChannelStubModel> lstChannelStubModel = new List<ChannelStubModel>();
           
            foreach (DecoderMonitor item in mediaServerInfo.m_lstDecoderMonitor)
            {
                // Each monitor's parent is set to the server's Uuid before conversion, so the
                // channel models point at the registered server.
                item.ParentUuid = mediaServerInfo.Uuid;
                ChannelStubModel channelInfoStubModel = ObjConverter.convert(item);
                lstChannelStubModel.Add(channelInfoStubModel);
            }
            RegisterChannelResStubModel registerChannelResStub = null;
            int httpStatusCode;
            httpStatusCode = (int)m_WebServiceStub.POST_CHANNELV2_LIST(mediaServerInfo.Uuid.ToString(), lstChannelStubModel, ref registerChannelResStub);
            
            if (httpStatusCode == (int)HTTP_STATUS_CODE.HTTP_OK)
            {
                lstChannelStubModel.Clear();
                // Obj and mediaServerInfo are the same object, so this reads back the channels
                // under the same Uuid they were posted to.
                httpStatusCode = (int)m_WebServiceStub.GET_CHANNELV2_LIST(Obj.Uuid.ToString(), ref lstChannelStubModel);
                if (httpStatusCode == (int)HTTP_STATUS_CODE.HTTP_OK)
                {
                    mediaServerInfo.m_lstDecoderMonitor.Clear();
                    foreach (ChannelStubModel item in lstChannelStubModel)
                    {
                        DecoderMonitor decoderMonitor = ObjConverter.ConvertDecoderMonitor(item);
                        // Each rebuilt monitor takes the server's ParentUuid, not the server's own
                        // Uuid, as both its m_DecoderServerUuid and its ParentUuid.
                        decoderMonitor.m_DecoderServerUuid = decoderMonitor.ParentUuid = mediaServerInfo.ParentUuid;
                        mediaServerInfo.m_lstDecoderMonitor.Add(decoderMonitor);
                    }
                }
                else
                {
                    // If reading the channels back fails, the server component is deleted, so the
                    // partial registration is not left on the server.
                    m_WebServiceStub.DELETE_COMPONENT(Obj.Uuid, true);
                    return 1091;
                }
            }
            else
            {
                // If posting the channels fails, the server component is deleted in the same way
                // before 1091 is returned.
                m_WebServiceStub.DELETE_COMPONENT(Obj.Uuid, true);
                return 1091;
            }

            return ERROR_CODE.ERR_SUCCESS;
        }

        /// <summary>
        /// Maps a decoder server under its parent by PUTting ParentUuid and Uuid. Returns 258 for
        /// any object that is not a DecoderServer.
        /// </summary>
        public int ServerComponentMapping(BaseObj Obj)
        {
            if (!(Obj is DecoderServer))
            {
                return 258;
            }
            int httpStatusCode;
            DecoderServer decoderInfo = (DecoderServer)Obj;
            httpStatusCode = (int)m_WebServiceStub.PUT_COMPONENT_MAPPING(decoderInfo.ParentUuid, decoderInfo.Uuid);
            

            if (httpStatusCode == (int)HTTP_STATUS_CODE.HTTP_OK)
            {
                return ERROR_CODE.ERR_SUCCESS;
            }
            return 1091;
        }
       

        /// <summary>
        /// Stores the credentials that the map downloads use to sign requests. PasswordChange calls
        /// this with the new password.
        /// </summary>
        public void SetAuthorizationKeyInfo(string strUserName, string strPassword)
        {
            m_strAuthorizationUserName = strUserName;
            m_strAuthorizationUserPassword = strPassword;
        }
    }
}
