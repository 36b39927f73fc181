/*
 * Talks to a management web server over HTTP. A WebServiceStub instance holds the address, port,
 * scheme, login and session, and most data calls simply pass through to it and cast its status
 * code to int. The order of calls matters: SetWebServerInfo, and optionally SetWebServerSSLInfo or
 * IsAliveServer_withSSL, set the base URL, then ForceLogInRequest opens a session and stores its
 * ID, and both must come before any transfer. File, certificate and database transfers skip the
 * stub and use CookieAwareWebClient, signing each request with a UTC timestamp header and an
 * Authorization value built from the session, request path and timestamp. Database import and
 * export run asynchronously and report progress and completion through the registered
 * Dele_WebServCallBack.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using LogLib;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using CommonLib;
using System.Net.Sockets;

namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        /// <summary>
        /// Stored by SetActiveMQMan; nothing in this class reads it.
        /// </summary>
        private MQManager m_MQManager;

        /// <summary>
        /// Host part of every hand-built URL, placed between m_strHttp and ":" + m_nV1Port. It
        /// starts as null, so any transfer method called before SetWebServerInfo throws on
        /// m_WebServerURL.Length.
        /// </summary>
        private string m_WebServerURL;
        /// <summary>
        /// Port used in every hand-built URL and pushed to the stub as a string.
        /// IsAliveServer_withSSL overwrites it with the SSL port when it switches to https.
        /// </summary>
        private int m_nV1Port;
        private string m_strSessionName;
        /// <summary>
        /// Session ID from the last login. It is the second input to every Authorization value, so
        /// transfers made before ForceLogInRequest are signed with an empty session.
        /// </summary>
        private string m_strSessionVal;
        private Guid m_nLogInUserGroupUID;
        private Guid m_nLogInUID;
        private string m_strAuthorizationUserName; // Authorization Key Info.
        private string m_strAuthorizationUserPassword; // Authorization Key Info.
        /// <summary>
        /// Picks the activity class sent on login. It is set from the model type in the constructor
        /// and can be overridden by SetServiceType before ForceLogInRequest.
        /// </summary>
        private SERVICE_TYPE m_nServiceType;
        private Guid m_nSMKey;
        private string m_strLoginID;
        private string m_strLoginPwd;
        private string m_strHttp; // For SSL communication.

        /// <summary>
        /// Handles all pass-through calls. Release sets it to null, after which every wrapper and
        /// setter that touches it throws NullReferenceException.
        /// </summary>
        private WebServiceStubDll.WebServiceStub m_WebServiceStub;

        /// <summary>
        /// Receives progress and result notifications for database import and export. When it is
        /// null, those transfers still run but report nothing.
        /// </summary>
        protected Dele_WebServCallBack CallBack;
        /// <summary>
        /// Keeps the callback delegate reachable through a GCHandle so the garbage collector does
        /// not reclaim it while outside code holds it.
        /// </summary>
        protected GCHandle gch;
        /// <summary>
        /// Zero selects plain http; any other value selects https.
        /// </summary>
        public uint m_nSSLOption;

        public string m_strSSLCertificationName;
        public string m_strSSLExpireDate;

        /// <summary>
        /// Maps the model type from CommUtil.GetModelType to a service type, defaulting to CONSOLE
        /// for any unmatched model. The stub starts on plain http with no address, and its
        /// constructor's third argument is false only for DEMO_SDK.
        /// </summary>
        public WebServiceImplementation(Guid nSMKey)
        {
            m_nServiceType = SERVICE_TYPE.CONSOLE;
            if (CommUtil.GetModelType() == MODEL_TYPE.CONFIG_MAN)
            {
                m_nServiceType = SERVICE_TYPE.CONFIG_MAN;
            }
            else if (CommUtil.GetModelType() == MODEL_TYPE.SCHECDULE)
            {
                m_nServiceType = SERVICE_TYPE.SCHEDULE;
            }
            else if (CommUtil.GetModelType() == MODEL_TYPE.CLIENT_SDK)
            {
                m_nServiceType = SERVICE_TYPE.CLIENT_SDK;
            }

            m_strSessionVal = "";
            m_strSessionName = "";
            CallBack = null;
            m_WebServerURL = null;
            m_nSMKey = nSMKey;
            m_nV1Port = 0;

            m_strHttp = "http://";

            if (CommUtil.GetModelType() == MODEL_TYPE.DEMO_SDK)
            {
                m_WebServiceStub = new WebServiceStubDll.WebServiceStub(null, null, false);
            }
            else
            {
                m_WebServiceStub = new WebServiceStubDll.WebServiceStub(null, null, true);
            }

            // The stub keeps its own copy of the scheme, so each change to m_strHttp has to be
            // pushed to it as well.
            m_WebServiceStub.HTTP = m_strHttp;
        }

        /// <summary>
        /// The finalizer only drops the stub reference through Release; it frees nothing else.
        /// </summary>
        ~WebServiceImplementation()
        {
            Release();
        }

        /// <summary>
        /// Only clears the stub reference, so calling it more than once is harmless. Any later call
        /// that uses the stub fails.
        /// </summary>
        public void Release()
        {
            if (m_WebServiceStub != null)
            {
                m_WebServiceStub = null;
            }
        }

        public void SetServiceType(SERVICE_TYPE nServiceType)
        {
            m_nServiceType = nServiceType;
        }

        public void SetActiveMQMan(MQManager alredorMan)
        {
            m_MQManager = alredorMan;
        }

        /// <summary>
        /// Despite its name, this registers the callback: it stores the delegate and allocates a
        /// GCHandle to it in gch, which keeps the delegate alive for the life of the handle.
        /// </summary>
        public void GetCallBackFunc(Dele_WebServCallBack d)
        {
            CallBack = d;
            // Get function pointer from external source.
            gch = GCHandle.Alloc(CallBack);
        }

        /// <summary>
        /// Fires only when nProgress is above zero, so a 0% report is dropped silently. For
        /// example, nProgress 0 with error code ERROR_DB_EXPORT would never reach the caller; the
        /// completion handlers avoid this by always passing 100.
        /// </summary>
        public void TriggerCallback(Dele_WebServCallBack callbackfn, int CallFuncType, uint nProgress, int nErrorCode)
        {
            if (nProgress > 0)
                // Marshal into C# style - Call Console or other place.
                callbackfn(CallFuncType, nProgress, nErrorCode);
        }

        /// <summary>
        /// Sets both the local URL parts and the stub's address and port. The port is converted to
        /// text, so 8080 is sent to the stub as "8080".
        /// </summary>
        public void SetWebServerInfo(string URL, int nPort)
        {
            m_WebServerURL = URL;
            m_nV1Port = nPort;

            m_WebServiceStub.ADDRESS = m_WebServerURL;
            m_WebServiceStub.PORT = string.Format("{0}", m_nV1Port);
        }

        public void SetWebServerSSLInfo(uint nSSLOption)
        {
            m_nSSLOption = nSSLOption;

            if (m_nSSLOption == 0)
                m_strHttp = "http://";
            else
                m_strHttp = "https://";

            m_WebServiceStub.HTTP = m_strHttp;
        }

        /// <summary>
        /// Keeps the IDs and credentials locally and copies the login ID and password into the stub
        /// for its own requests.
        /// </summary>
        public void SetLogInInfo(Guid nUserGroupUID, Guid nUserUID, string strLoginID, string strLoginPwd)
        {
            m_nLogInUserGroupUID = nUserGroupUID;
            m_nLogInUID = nUserUID;
            m_strLoginID = strLoginID;
            m_strLoginPwd = strLoginPwd;

            m_WebServiceStub.LOGIN_ID = m_strLoginID;
            m_WebServiceStub.LOGIN_PW = m_strLoginPwd;
        }

        /// <summary>
        /// The strName argument is not used: the stored name is always "Session_ID". Only the
        /// session value reaches the stub.
        /// </summary>
        public void SetSessionInfo(string strName, string strSessionID)
        {
            m_strSessionVal = strSessionID;
            m_strSessionName = "Session_ID";
            m_WebServiceStub.SESSION = m_strSessionVal;
        }

        public string GetSeesionID()
        {
            return m_strSessionVal;
        }

        public string GetSessionName()
        {
            return m_strSessionName;
        }

        public int IsAliveServer(string strIp, int nPort)
        {
            // Check LocalPC IP Address.
            List<string> IPAddressList = CommUtil.GetIPAddressList();
            bool bLocalIpResult = false;
            if (IPAddressList != null)
            {
                for (int i = 0; i < IPAddressList.Count; i++)
                {
                    if (strIp == IPAddressList[i])
                    {
                        bLocalIpResult = true;
                        break;
                    }
                }
            }

            string URL = m_strHttp + strIp + ":" + nPort + "/V1/report/status";

            if (bLocalIpResult == true)
            {
                URL = m_strHttp + "127.0.0.1:" + nPort + "/V1/report/status";
            }

            string response = null;

            int nResult = WebServerStatusRequest(URL, ref response, false);

            if (nResult != 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            return GetResult(response);
        }

        /// <summary>
        /// Exact string comparison against CommUtil.GetIPAddressList. It returns false when the
        /// list is null or empty, and differently formatted forms of the same address do not match.
        /// </summary>
        public bool CheckLocalAddress(string ipAddress)
        {
            bool bLocalIpResult = false;
            // Check LocalPC IP Address.
            List<string> IPAddressList = CommUtil.GetIPAddressList();
            if (IPAddressList != null)
            {
                for (int i = 0; i < IPAddressList.Count; i++)
                {
                    if (ipAddress == IPAddressList[i])
                    {
                        bLocalIpResult = true;
                        break;
                    }
                }
            }
            return bLocalIpResult;
        }

        /// <summary>
        /// Always probes over plain http on nPort, whatever the current scheme is, and reads the
        /// SSL port from the response body. ERROR_CONNECTION_LINE_FAIL is returned without changing
        /// any state. Any other nonzero result switches this object to https on the SSL port, while
        /// a zero result leaves plain http.
        /// </summary>
        public int IsAliveServer_withSSL(string strIp, int nPort, ref int nSSLPort)
        {
            // Check LocalPC IP Address.
            bool bLocalIpResult = CheckLocalAddress(strIp);

            string URL = "http://" + strIp + ":" + nPort + "/V1/report/status";

            if (bLocalIpResult == true)
            {
                URL = "http://127.0.0.1:" + nPort + "/V1/report/status";
            }

            string response = null;

            int nResult = WebServerStatusRequest_SSLInfo(URL, ref response);

            if (nResult == (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL)
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            // The body is parsed with int.Parse, so a body other than null, the literal "null" or
            // a number throws FormatException. When the body is absent, nSSLPort keeps the value
            // the caller passed in.
            if (response != null && response != "null")
                nSSLPort = int.Parse(response);

            m_nSSLOption = 0;

            if (nResult != 0)
            {
                m_nSSLOption = 1;
            }

            // Only the https branch pushes the scheme and port into the stub; the http branch
            // changes just the local m_strHttp.
            if (m_nSSLOption == 0)
            {
                m_strHttp = "http://";
            }
            else
            {
                m_strHttp = "https://";
                m_nV1Port = nSSLPort;
                m_WebServiceStub.HTTP = m_strHttp;
                m_WebServiceStub.PORT = m_nV1Port.ToString();
            }
            return nResult;
        }

        /// <summary>
        /// Runs the database reset request first and fails with ERROR_DB_RESET if it returns
        /// nonzero. It then sends a restart request without checking it, and interprets only the
        /// reset response through GetResult.
        /// </summary>
        public int DBReset()
        {
            string http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database";

            string response = null;

            int result = WebServerInitializeRequest(http, ref response);

            if (result != 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_DB_RESET;
            }

            http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database/restart";

            string restartResponse = null;

            WebServerRequest_JSON(http, ref restartResponse, null, true);

            return GetResult(response);
        }

        /// <summary>
        /// This wrapper alone passes the UID to the stub as a string; the other component calls
        /// pass the Guid itself.
        /// </summary>
        public int GET_SERVER(Guid uid, ref WebServiceStubDll.ComponentStubModel component)
        {
            return (int)m_WebServiceStub.GET_SERVER(uid.ToString(), ref component);
        }
        public int GET_COMPONENT(Guid uid, ref WebServiceStubDll.ComponentStubModel component)
        {
            return (int)m_WebServiceStub.GET_COMPONENT(uid, ref component);
        }
        public int GET_COMPONENT_LIST(string component_type, Guid site, Guid usergroup, long page, long page_count, ref WebServiceStubDll.ComponentListStubModel componentList)
        {
            return (int)m_WebServiceStub.GET_COMPONENT_LIST(component_type, site, usergroup, page, page_count, ref componentList);
        }

        /// <summary>
        /// The list is a by-value parameter handed to the stub by ref. If the stub assigns a new
        /// list, the caller never sees it and gets only changes made to the instance it passed in.
        /// The other list wrappers below work the same way.
        /// </summary>
        public int GET_SERVER_LIST(long serverType, List<WebServiceStubDll.ComponentStubModel> serverList)
        {
            return (int)m_WebServiceStub.GET_SERVER_LIST(serverType, ref serverList);
        }

        public int GET_SERVER_LIST(List<WebServiceStubDll.ComponentStubModel> serverList)
        {
            return (int)m_WebServiceStub.GET_SERVER_LIST(ref serverList);
        }

        public int GET_COMPONENTV2_LIST(string strServerUuid, List<WebServiceStubDll.ComponentStubModel> componentList)
        {
            return (int)m_WebServiceStub.GET_COMPONENTV2_LIST(strServerUuid, ref componentList);
        }

        public int GET_COMPONENT_GUID_LIST(List<Guid> compunentGuidList, List<WebServiceStubDll.ComponentStubModel> componentList)
        {
            return (int)m_WebServiceStub.GET_COMPONENT_GUID_LIST(compunentGuidList, ref componentList);
        }

        public int GET_CHANNELV2_LIST(string strComponentUuid, List<WebServiceStubDll.ChannelStubModel> channelList)
        {
            return (int)m_WebServiceStub.GET_CHANNELV2_LIST(strComponentUuid, ref channelList);
        }

        public int GET_CHANNEL_MAPPING(List<WebServiceStubDll.ChannelMappingStubModel> lstChannelMappingModel)
        {
            return (int)m_WebServiceStub.GET_CHANNEL_MAPPING(ref lstChannelMappingModel);
        }

        public int GET_ALL_CHANNELS(List<WebServiceStubDll.ChannelStubModel> lstChannelListModel)
        {
            return (int)m_WebServiceStub.GET_ALL_CHANNELS(ref lstChannelListModel);
        }

        public int GET_CHANNEL_GUID_LIST(List<Guid> channelGuidList, List<WebServiceStubDll.ChannelStubModel> channelList)
        {
            return (int)m_WebServiceStub.GET_CHANNEL_GUID_LIST(channelGuidList, ref channelList);
        }

        public int GET_ENTITY_GUID_LIST(List<Guid> entityGuidList, List<WebServiceStubDll.EntityStubModel> entityList)
        {
            return (int)m_WebServiceStub.GET_ENTITY_GUID_LIST(entityGuidList, ref entityList);
        }

        public int GET_CHANNEL(Guid channel_id, ref WebServiceStubDll.ChannelStubModel channel)
        {
            return (int)m_WebServiceStub.GET_CHANNEL(channel_id, ref channel);
        }

        public int PUT_CHANNEL(Guid device_id, Guid channel_id, WebServiceStubDll.ChannelStubModel channel)
        {
            return (int)m_WebServiceStub.PUT_CHANNEL(device_id, channel_id, channel);
        }

        public int PATCH_CHANNEL(Guid device_id, Guid channel_id, WebServiceStubDll.ChannelStubModel channel)
        {
            return (int)m_WebServiceStub.PATCH_CHANNEL(device_id, channel_id, channel);
        }

        public int PUT_COMPONENT(Guid uid, WebServiceStubDll.ComponentStubModel component)
        {
            return (int)m_WebServiceStub.PUT_COMPONENT(uid, component);
        }

        public int PATCH_COMPONENT(Guid uid, WebServiceStubDll.ComponentStubModel component)
        {
            return (int)m_WebServiceStub.PATCH_COMPONENT(uid, component);
        }

        public int PUT_SERVER(Guid uid, WebServiceStubDll.ComponentStubModel component)
        {
            return (int)m_WebServiceStub.PUT_SERVER(uid, component);
        }

        public int PATCH_SERVER(Guid uid, WebServiceStubDll.ComponentStubModel component)
        {
            return (int)m_WebServiceStub.PATCH_SERVER(uid, component);
        }

        /// <summary>
        /// The request model is taken by ref but passed to the stub by value; only response is
        /// written back to the caller.
        /// </summary>
        public int PUT_COMPONENT_DDNS(Guid uid, string ddns_type, ref WebServiceStubDll.DDNSStubModel ddns, ref WebServiceStubDll.DDNSStubModel response)
        {
            return (int)m_WebServiceStub.PUT_COMPONENT_DDNS(uid, ddns_type, ddns, ref response);
        }

        /// <summary>
        /// Ignores the stub's status. If the lookup fills nothing, the result is whatever Index a
        /// freshly constructed FileInfoStubModel holds.
        /// </summary>
        public int GetFileIndex(string strFileName)
        {
            WebServiceStubDll.FileInfoStubModel info = new WebServiceStubDll.FileInfoStubModel();
            m_WebServiceStub.GET_FILE_NAME(strFileName, ref info);
            return info.Index;
        }

        /// <summary>
        /// Downloads one file to strFilePath from an endpoint chosen by nFileType and returns a
        /// WEBSERVER_RESULT code. An empty host, an empty path or an unhandled type gives
        /// ERROR_CONNECTION_LINE_FAIL without any request. COMMON and COMMON_DATA share one URL
        /// that ends in the file index. COMMON_DATA, CERTIFICATE and CHANNEL_OSD_SOUND delete an
        /// existing target before downloading; COMMON and EVENT_SOUND leave it for DownloadFile to
        /// overwrite.
        /// </summary>
        public int FileDownload(string strFilePath, string strFileName, FILE_TYPE nFileType, string nFileIndex)
        {
            string http = "";

            if (m_WebServerURL.Length == 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }
            if (strFilePath.Length == 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            CookieAwareWebClient wc = new CookieAwareWebClient();

            Uri downloadUri;

            if (nFileType == FILE_TYPE.COMMON)
            {
                // downloadUri and http are built from the same pieces because http is later cut
                // into the path that gets signed. If the two differ, the Authorization value no
                // longer matches the request.
                downloadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/filedownload/" + nFileIndex);
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/filedownload/" + nFileIndex;
            }

            else if (nFileType == FILE_TYPE.EVENT_SOUND)
            {
                // The event sound path is "/V1/Workflow/Event/download" after the port.
                downloadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Event/download?file=" + strFileName);
                // strFileName is appended without escaping, so it must already be valid in a query
                // string.
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Workflow/Event/download?file=" + strFileName;
            }

            else if (nFileType == FILE_TYPE.COMMON_DATA)
            {
                downloadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/filedownload/" + nFileIndex);
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/filedownload/" + nFileIndex;

                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }
            }
            else if (nFileType == FILE_TYPE.CERTIFICATE)
            {
                downloadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/certificate");
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/certificate";

                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }
            }
            else if (nFileType == FILE_TYPE.CHANNEL_OSD_SOUND)
            {
                // Here nFileIndex is a mapping ID sent as a query parameter, not a path segment.
                downloadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/filedownload?mapping_id=" + nFileIndex);
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/filedownload?mapping_id=" + nFileIndex;
                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }
            }
            else
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            // The timestamp is Unix time in UTC; it is sent as x-caldavio-date and also fed into the
            // Authorization value, so both must come from the same string.
            DateTime start = DateTime.Now;
            string timestampe = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(start.ToUniversalTime()));

            // m_strAuthorizationUserPassword must be non-null here, or .Length throws. An empty
            // password signs with an empty secret; otherwise the stored password is used. The
            // StrongPW instance in this branch is not used.
            if (m_strAuthorizationUserPassword.Length == 0)
            {
                // Not Existed Password ( Login : No Authorization, ServiceTool : Authorization ).
                StrongPW KeyGetObj = new StrongPW(); // Get Setting Key.

                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, "", m_strAuthorizationUserName));
            }
            else
            {
                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }

            try
            {
                // Only WebException is caught, so file system errors, such as a bad target
                // directory, propagate to the caller.
                wc.DownloadFile(downloadUri, strFilePath);
            }
            catch (WebException ex)
            {
                if (nFileType == FILE_TYPE.CHANNEL_OSD_SOUND && ex.Response != null)
                {
                    int statusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    // An HTTP 412 on an OSD sound download gets its own code,
                    // ERROR_CHANNEL_MAPPING_FILE_DOWNLOAD_FAIL. Every other web failure becomes
                    // ERROR_CONNECTION_LINE_FAIL.
                    if (statusCode == 412)
                    {
                        return (int)WEBSERVER_RESULT.ERROR_CHANNEL_MAPPING_FILE_DOWNLOAD_FAIL;
                    }
                }
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            return (int)WEBSERVER_RESULT.OK;
        }

        /// <summary>
        /// Uploads strFilePath to an endpoint chosen by nFileType. For COMMON and COMMON_DATA, an
        /// empty nFileIndex creates a new server file and any other value targets that index. After
        /// a successful upload of any type except CHANNEL_OSD_SOUND, a non-empty JSON response
        /// overwrites nFileIndex with the index the server assigned. queryString is used only for
        /// CERTIFICATE.
        /// </summary>
        public int FileUpload(string strFilePath, string strFileName, FILE_TYPE nFileType, ref string nFileIndex, string queryString)
        {
            string http = "";

            if (m_WebServerURL.Length == 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            if (!File.Exists(strFilePath))
            {
                Console.WriteLine("{0} does not exist.", strFilePath);
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            CookieAwareWebClient wc = new CookieAwareWebClient();

            Uri uploadUri = null;
            if (nFileType == FILE_TYPE.COMMON)
            {
                if (nFileIndex != "")
                {
                    uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload/" + nFileIndex);
                    http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload/" + nFileIndex;
                }
                else
                {
                    uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload");
                    http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload";
                }
            }
            else if (nFileType == FILE_TYPE.COMMON_DATA)
            {
                if (nFileIndex != "")
                {
                    uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload/" + nFileIndex);
                    http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload/" + nFileIndex;
                }
                else
                {
                    uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload");
                    http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload";
                }
            }
            else if (nFileType == FILE_TYPE.CERTIFICATE)
            {
                // queryString is encrypted by StrongPW.EncryptPW and turned into hex without
                // separators: BitConverter gives "0A-1B", and removing the dashes gives "0A1B". It
                // goes out as the keypassword query parameter.
                StrongPW KeyGetObj = new StrongPW(); // Get Setting Key.
                byte[] displayPasswordByte = KeyGetObj.EncryptPW(queryString);
                string displayPasswordByteString = BitConverter.ToString(displayPasswordByte);
                displayPasswordByteString = displayPasswordByteString.Replace("-", "");

                wc.QueryString.Add("keypassword", displayPasswordByteString);
                uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/certificate");
                // http carries the same query parameter that WebClient appends to uploadUri, so
                // the signed path matches the URL actually requested.
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Domain/certificate?keypassword=" + displayPasswordByteString;
            }
            else if (nFileType == FILE_TYPE.CHANNEL_OSD_SOUND)
            {
                uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload?mapping_id=" + nFileIndex);
                http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/v1/system/fileupload?mapping_id=" + nFileIndex;
            }
            else
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            DateTime start = DateTime.Now;
            string timestampe = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(start.ToUniversalTime()));

            // Same signing as in FileDownload: the path after host and port, including any query,
            // is combined with the session, the timestamp and the stored credentials.
            if (m_strAuthorizationUserPassword.Length == 0)
            {
                // Not Existed Password ( Login : No Authorization, ServiceTool : Authorization ).
                StrongPW KeyGetObj = new StrongPW(); // Get Setting Key.

                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, "", m_strAuthorizationUserName));
            }
            else
            {
                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }

            byte[] uploadResult = null;
            try
            {
                uploadResult = wc.UploadFile(uploadUri, strFilePath);
            }
            catch (WebException ex)
            {
                if (nFileType == FILE_TYPE.CERTIFICATE && ex.Response != null)
                {
                    var res = (HttpWebResponse)ex.Response;
                    string errorCode = string.Format("{0}", res.StatusCode);
                    // The status code is formatted and compared as text with "422". On a
                    // certificate upload, a match gives ERROR_CERTIFICATE_MISSING; every other web
                    // failure gives ERROR_CONNECTION_LINE_FAIL.
                    if (errorCode == "422")
                    {
                        return (int)WEBSERVER_RESULT.ERROR_CERTIFICATE_MISSING;
                    }
                }
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            // OSD sound uploads return no index, so their response is never parsed and nFileIndex
            // keeps the mapping ID the caller passed.
            if (uploadResult != null && nFileType != FILE_TYPE.CHANNEL_OSD_SOUND)
            {
                string result = System.Text.Encoding.UTF8.GetString(uploadResult);

                // An empty response carries no json result data.
                if (result == "")
                    return (int)WEBSERVER_RESULT.OK;

                GetFileUploadResult(result, ref nFileIndex);
            }

            return (int)WEBSERVER_RESULT.OK;
        }

        /// <summary>
        /// Reads Index from the JSON and returns it as text through fileIndex. Its return value is
        /// always OK, and FileUpload ignores it. Malformed JSON makes JsonConvert throw, and that
        /// exception passes out of FileUpload.
        /// </summary>
        private int GetFileUploadResult(string json, ref string fileIndex)
        {
            WebServiceStubDll.FileUploadResultStubModel result = JsonConvert.DeserializeObject<WebServiceStubDll.FileUploadResultStubModel>(json);
            fileIndex = result.Index.ToString();
            return (int)WEBSERVER_RESULT.OK;
        }

        /// <summary>
        /// First checks the session with a request to /V1/Session, failing with ERROR_DB_IMPORT if
        /// it returns nonzero. It then starts an asynchronous upload and returns
        /// PROCESS_IMG_DOWNLOAD right away, which means the upload is still running. The real
        /// outcome arrives later through ImportFileUploadCompleted and the registered callback.
        /// </summary>
        public int DBImportExcute(string strImportPath)
        {
            if (m_WebServerURL.Length == 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            string http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Session";
            string response = null;

            int result = WebServerRequest(http, ref response, null, true);

            if (result != 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_DB_IMPORT;
            }

            if (!File.Exists(strImportPath))
            {
                Console.WriteLine("{0} does not exist.", strImportPath);
                return (int)WEBSERVER_RESULT.ERROR_DB_IMPORT;
            }

            result = (int)WEBSERVER_RESULT.OK;

            CookieAwareWebClient wc = new CookieAwareWebClient();
            // The handlers are attached before the upload starts so that early progress events are
            // not missed. Both report through CallBack, which GetCallBackFunc must have set.
            wc.UploadFileCompleted += new UploadFileCompletedEventHandler(ImportFileUploadCompleted);
            wc.UploadProgressChanged += new UploadProgressChangedEventHandler(ImportFileUploadProgressChanged);

            Uri uploadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database");
            // The signed path here is "/V1/Management/Database" with no trailing slash; the export
            // uses the same path with a trailing slash, and each request is signed with the exact
            // path it requests.
            http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database";

            DateTime start = DateTime.Now;
            string timestampe = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(start.ToUniversalTime()));

            if (m_strAuthorizationUserPassword.Length == 0)
            {
                // Not Existed Password ( Login : No Authorization, ServiceTool : Authorization ).
                StrongPW KeyGetObj = new StrongPW(); // Get Setting Key.

                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, "", m_strAuthorizationUserName));
            }
            else
            {
                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }

            // UploadFileAsync returns at once; the client object lives on while the transfer runs
            // and raises its events later.
            wc.UploadFileAsync(uploadUri, strImportPath);

            return (int)WEBSERVER_RESULT.PROCESS_IMG_DOWNLOAD;
        }

        /// <summary>
        /// Sends the database restart request and ignores both its status and its response, so the
        /// result is always OK.
        /// </summary>
        public int DBImportRestart()
        {

            string http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database/restart";

            string response = null;

            WebServerRequest_JSON(http, ref response, null, true);

            return (int)WEBSERVER_RESULT.OK;
        }

        /// <summary>
        /// Works like DBImportExcute but downloads the database to strExportPath. Every early
        /// failure returns ERROR_DB_EXPORT, and the final outcome arrives through
        /// ExportFileDownloadCompleted.
        /// </summary>
        public int DBExportExcute(string strExportPath)
        {
            if (m_WebServerURL.Length == 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_DB_EXPORT;
            }

            string http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Session";
            string response = null;

            int result = WebServerRequest(http, ref response, null, true);

            if (result != 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_DB_EXPORT;
            }

            if (strExportPath.Length == 0)
            {
                return (int)WEBSERVER_RESULT.ERROR_DB_EXPORT;
            }

            CookieAwareWebClient wc = new CookieAwareWebClient();
            wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(ExportFileDownloadCompleted);
            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ExportFileDownloadProgressChanged);

            Uri downloadUri = new Uri(m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database/");
            http = m_strHttp + m_WebServerURL + ":" + m_nV1Port + "/V1/Management/Database/";

            DateTime start = DateTime.Now;
            string timestampe = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(start.ToUniversalTime()));

            if (m_strAuthorizationUserPassword.Length == 0)
            {
                // Not Existed Password ( Login : No Authorization, ServiceTool : Authorization ).
                StrongPW KeyGetObj = new StrongPW(); // Get Setting Key.

                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, "", m_strAuthorizationUserName));
            }
            else
            {
                wc.Headers.Add("x-caldavio-date", timestampe);
                wc.Headers.Add("Authorization", CommUtil.GenerateHttpAuthorization_V2("TSM", m_strSessionVal, http.Substring(http.IndexOf('/', 8), http.Length - http.IndexOf('/', 8)), timestampe, m_strAuthorizationUserPassword, m_strAuthorizationUserName));
            }

            wc.DownloadFileAsync(downloadUri, strExportPath);

            return (int)WEBSERVER_RESULT.PROCESS_IMG_DOWNLOAD;
        }

        /// <summary>
        /// Reports only whole tens below 100. Because TriggerCallback drops zero, the caller sees
        /// 10, 20 and so on up to 90, with 100 reserved for completion. Example: 37% is skipped and
        /// 40% is reported.
        /// </summary>
        public void ExportFileDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            uint nRatio = (uint)e.ProgressPercentage;
            if (CallBack != null)
            {
                // Progress events often repeat the same percentage, so a given multiple of ten can
                // be reported more than once.
                if (nRatio < 100 && (nRatio % 10) == 0)
                {
                    TriggerCallback(CallBack, (int)INFO_CALLBACK_TYPE.EXPORT_FILE_DOWNLOAD, nRatio, (int)WEBSERVER_RESULT.OK);
                }
            }
        }
        /// <summary>
        /// Always reports 100. An error or a cancellation gives ERROR_DB_EXPORT, and anything else
        /// gives OK.
        /// </summary>
        public void ExportFileDownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (CallBack != null)
            {
                TriggerCallback(CallBack, (int)INFO_CALLBACK_TYPE.EXPORT_FILE_DOWNLOAD, 100, (e.Error != null || e.Cancelled) ? (int)WEBSERVER_RESULT.ERROR_DB_EXPORT : (int)WEBSERVER_RESULT.OK);
            }
        }

        /// <summary>
        /// Same throttling as the export progress handler, tagged IMPORT_FILE_UPLOAD.
        /// </summary>
        public void ImportFileUploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            uint nRatio = (uint)e.ProgressPercentage;
            if (CallBack != null)
            {
                if (nRatio < 100 && (nRatio % 10) == 0)
                {
                    TriggerCallback(CallBack, (int)INFO_CALLBACK_TYPE.IMPORT_FILE_UPLOAD, nRatio, (int)WEBSERVER_RESULT.OK);
                }
            }
        }
        /// <summary>
        /// A failed upload makes e.Result throw; the catch reports 100 with the import error, so the
        /// caller sees the failure.
        /// </summary>
        public void ImportFileUploadCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            // nResult stays 0 when the server returned no body.
            int nResult = 0;
            if (CallBack != null)
            {
                try
                {
                    if (e.Result != null)
                    {
                        string result = System.Text.Encoding.UTF8.GetString(e.Result);
                        // GetImportResult can throw on a body that is not JSON; that also lands in
                        // the catch and is reported as ERROR_DB_IMPORT.
                        nResult = GetImportResult(result);
                    }
                    TriggerCallback(CallBack, (int)INFO_CALLBACK_TYPE.IMPORT_FILE_UPLOAD, 100, nResult);
                }
                catch (Exception)
                {
                    TriggerCallback(CallBack, (int)INFO_CALLBACK_TYPE.IMPORT_FILE_UPLOAD, 100, (int)WEBSERVER_RESULT.ERROR_DB_IMPORT);
                    return;
                }
            }
        }

        /// <summary>
        /// The literal body "OK" means success. Any other body must be JSON whose Code is returned
        /// unchanged as the import result.
        /// </summary>
        private int GetImportResult(string json)
        {
            if (json == "OK")
            {
                return (int)WEBSERVER_RESULT.OK;
            }

            WebServiceStubDll.DataBaseImportResultStubModel value = JsonConvert.DeserializeObject<WebServiceStubDll.DataBaseImportResultStubModel>(json);

            return value.Code;
        }

        /// <summary>
        /// Logs in by posting a session through the stub, then checks the parsed result. On success
        /// the ref parameters hold the user, group and site UIDs, the session ID and the license
        /// values, and the session ID is stored for signing later requests. It also stores the
        /// credentials through SetAuthorizationKeyInfo before the post.
        /// </summary>
        public int ForceLogInRequest(string strID, string strPwd, ref string LogInUserUID, ref string LogInUserGroupUID, ref string LogInSiteUID, ref uint LockTime, ref uint PasswordChangePeriod, string strIp, ref uint nLogInFailCnt, ref string strSessionID
                                        , ref uint nLicenseStatus, ref uint nLicenseFeatureID, ref uint nLicenseCap)
        {
            if (m_WebServerURL.Length == 0)
            {
                LogInUserUID = "";
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            // An ID longer than 64 characters and a password longer than 32 each return their own
            // code before any network call. Either argument being null throws.
            if (strID.Length > 64)
            {
                LogInUserUID = "";
                return (int)WEBSERVER_RESULT.ERROR_GET_SERVER_BASIC_INFO;
            }

            if (strPwd.Length > 32)
            {
                LogInUserUID = "";
                return (int)WEBSERVER_RESULT.ERROR_GET_VQ_LICENSE;
            }

            // This runs before the service type is checked, so the credentials are stored even if
            // the type check below rejects the login.
            SetAuthorizationKeyInfo(strID, strPwd);

            int nPType = 0;
            // Each service type maps to its activity class for the session request. Any type
            // without a mapping fails as ERROR_CONNECTION_LINE_FAIL.
            if (m_nServiceType == SERVICE_TYPE.CONSOLE)
                nPType = (int)ACTIVITY_CLASS.CONSOLE;

            else if (m_nServiceType == SERVICE_TYPE.SCHEDULE)
                nPType = (int)ACTIVITY_CLASS.SCHEDULE;

            else if (m_nServiceType == SERVICE_TYPE.CONFIG_MAN)
                nPType = (int)ACTIVITY_CLASS.CONFIG_MAN;

            else if (m_nServiceType == SERVICE_TYPE.ONETIME_SCHEDULE_BACKUP)
                nPType = (int)ACTIVITY_CLASS.ONETIME_SCHEDULE_BACKUP;

            else if (m_nServiceType == SERVICE_TYPE.CLIENT_SDK)
                nPType = (int)ACTIVITY_CLASS.CLIENT_SDK;

            else
            {
                LogInUserUID = "";
                return (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
            }

            string response = null;
            int result = (int)WEBSERVER_RESULT.OK;

            WebServiceStubDll.HTTP_STATUS_CODE http_result = m_WebServiceStub.POST_SESSION(true, strID, strPwd, strIp, nPType, CommUtil.GetVersion(), ref nLogInFailCnt, ref LockTime, ref response);
            if (http_result == WebServiceStubDll.HTTP_STATUS_CODE.HTTP_OK)
            {
                result = (int)WEBSERVER_RESULT.OK;
            }
            else
            {
                // Anything other than HTTP_OK becomes the result as the raw HTTP status number
                // cast to int, not a WEBSERVER_RESULT value.
                result = (int)http_result;
            }

            if (result == (int)WEBSERVER_RESULT.OK)
            {
                uint nRet = m_WebServiceStub.GET_LOGIN_RESULT(response, ref LogInUserUID, ref LogInUserGroupUID, ref LogInSiteUID, ref PasswordChangePeriod, ref strSessionID, ref nLicenseStatus, ref nLicenseFeatureID, ref nLicenseCap);

                // The session ID is stored, and pushed to the stub, before it is checked, so an
                // empty ID from the server replaces the previous session.
                SetSessionInfo("", strSessionID);


                // nRet 0 means parsing succeeded. The three checks run in order and the first
                // empty value fails the login. The empty session branch leaves LogInUserUID as
                // parsed, while the other failures clear it.
                if (nRet == 0)
                {
                    if (LogInUserUID == "")
                    {
                        LogInUserUID = "";

                        LogManager.OutputDebugString((int)MODEL_TYPE.CONTROLLER, this, "MESSAGE       : Console LogIn Fail...!!! LogInUserUID = 0 ", SUB_LOG_TYPE.CONTROLLER_MANAGER);
                        result = (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
                    }
                    else if (strSessionID == "")
                    {
                        LogManager.OutputDebugString((int)MODEL_TYPE.CONTROLLER, this, "MESSAGE       : Console LogIn Fail...!!!strSessionID is wrong ", SUB_LOG_TYPE.CONTROLLER_MANAGER);
                        result = (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
                    }
                    else if (LogInUserGroupUID == "")
                    {
                        LogInUserUID = "";

                        LogManager.OutputDebugString((int)MODEL_TYPE.CONTROLLER, this, "MESSAGE       : Console LogIn Fail...!!! LogInUserGroupUID = 0 ", SUB_LOG_TYPE.CONTROLLER_MANAGER);
                        result = (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
                    }
                    else
                    {
                        result = (int)WEBSERVER_RESULT.OK;

                        LogManager.OutputDebugString((int)MODEL_TYPE.CONTROLLER, this, "MESSAGE       : Console LogIn OK...!!! ", SUB_LOG_TYPE.CONTROLLER_MANAGER);
                    }
                }
                else
                {
                    LogInUserUID = "";
                    result = (int)WEBSERVER_RESULT.ERROR_CONNECTION_LINE_FAIL;
                    // The status in this log line is the ERROR_CONNECTION_LINE_FAIL code just set,
                    // not nRet.
                    LogManager.OutputDebugString((int)MODEL_TYPE.CONTROLLER, this, string.Format("MESSAGE       : Console LogIn Fail...!!! Status={0}", result), SUB_LOG_TYPE.CONTROLLER_MANAGER);
                }
            }
            else
            {
                // Here result already holds the HTTP status from the session post, and that status
                // is what gets logged and returned.
                LogInUserUID = "";

                LogManager.OutputDebugString((int)MODEL_TYPE.CONTROLLER, this, string.Format("MESSAGE       : Console LogIn Fail...!!! Status={0}", result), SUB_LOG_TYPE.CONTROLLER_MANAGER);
            }
            return result;
        }
    }
}
