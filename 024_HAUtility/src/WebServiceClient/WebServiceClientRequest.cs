/*
 * Reports HA events to a remote server along two routes that share this object's state. The stub
 * route builds a WebServiceStub, registers the component to get CALDAVIO_UID and CALDAVIO_PID,
 * opens a session, and then posts events. The constructor runs that start sequence, and
 * CheckCALDAVIOLogin repeats it whenever the UID or PID is still empty. The direct route uses
 * HttpWebRequest: LoginRequest stores a session cookie and LoginUID, and AddAuthorizationHeader
 * signs each direct request with that UID. EventRequest and LogoutRequest send nothing until
 * LoginRequest has stored a cookie, while LicenseRequest only fetches a status text.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Serialization;
using DllWebService;
using WebServiceStubDll;
using System.Net.NetworkInformation;
using log4net;

namespace HAUtility.WebServiceClient
{
    /// <summary>
    /// HA Event를 App Server로 전달하는 Class  
    /// </summary>
    public class WebServiceClientRequest
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Zero until LoginRequest deserializes a LOGINRESULT. After that it goes into the
        /// signature of every direct request through AddAuthorizationHeader, fills the uid query in
        /// LogoutRequest, and becomes SourceID in EventRequest.
        /// </summary>
        public long LoginUID;   // Login 성공시 WCF에서 Return된 SessionUID를 저장한다.

        // Server to Server로 HA Event전송
        private int REQ_TIMEOUT = 100;
        /// <summary>
        /// HttpWebRequest.Timeout is in milliseconds, so EventRequest waits at most 100 ms
        /// (REQ_TIMEOUT above), while login, logout and license requests wait 3 seconds. A timeout
        /// surfaces as an exception that each method catches.
        /// </summary>
        private int LOGIN_LOGOUT_TIMEOUT = 3000;
        /// <summary>
        /// SessionName and SessionVal come from the response cookies of a successful LoginRequest
        /// and are set to null by a successful LogoutRequest. A null or empty value in either one
        /// means there is no session.
        /// </summary>
        public string SessionName = "";
        public string SessionVal = "";
        

        // Web Service
        private IWebService webService = new DllWebService.WebService();
        private DllWebService.Event funcEvent;

        // Web Service
        private int HA_Port = 0;
        private int CALDAVIO_Port = 0;

        // DLL for Web Service
        public WebServiceStubDll.WebServiceStub m_WebServiceStub;
        /// <summary>
        /// CALDAVIO_UID and CALDAVIO_PID are filled only by a successful ReqCALDAVIORegister; CheckCALDAVIOLogin treats
        /// either being empty as "not registered".
        /// </summary>
        private string CALDAVIO_UID = string.Empty;
        private string CALDAVIO_PID = string.Empty;
        /// <summary>
        /// Replaced on each successful ReqCALDAVIOLogin, even when the server returns an empty
        /// session ID.
        /// </summary>
        private string CALDAVIO_SessionID = string.Empty;

        /// <summary>
        /// These addresses and the two ports above are copied once by the constructor.
        /// CheckCALDAVIOLogin and ReqCALDAVIOLogin pass them back when they rerun ReqCALDAVIOStart.
        /// </summary>
        private string HA_IP = string.Empty;
        private string CALDAVIO_IP = string.Empty;

        // MonitoringController Class에서 입력받을 정보는 WCF.Config에서 Parsing해서 넘겨준다.
        // HA Class에서 입력받을 정보는 HA.xml에서 Paring해서 넘겨준다.
        public WebServiceClientRequest(string HAIP,int HAPort ,string SSMIP, int CALDAVIOPort)
        {
            HA_IP = HAIP;
            HA_Port = HAPort;
            CALDAVIO_IP = SSMIP;
            CALDAVIO_Port = CALDAVIOPort;

            // The start result is discarded, so a false result does not fail construction;
            // CheckCALDAVIOLogin retries the sequence before the next stub event.
            ReqCALDAVIOStart(HA_IP,HA_Port,CALDAVIO_IP,CALDAVIO_Port);
            
        }

        public bool ExistSessionData()
        {
            // Both parts must be present; after a successful LogoutRequest both are null and this
            // returns false.
            if (string.IsNullOrEmpty(SessionName) || string.IsNullOrEmpty(SessionVal))
            {
                return false;
            }
            return true;
        }

        #region Service to Service Connection Request
        public void OnEvent(int nEventType)
        {
            // Clearing the stub's SESSION ignores nEventType; it throws if CALDAVIOInit never created
            // m_WebServiceStub.
            m_WebServiceStub.SESSION = "";
        }



        public bool CheckCALDAVIOLogin()
        {
            // When registration data is missing, the full init, register and login sequence runs,
            // which also builds a new stub.
            if (string.IsNullOrEmpty(CALDAVIO_UID) || string.IsNullOrEmpty(CALDAVIO_PID))
            {
                if (!ReqCALDAVIOStart(HA_IP, HA_Port, CALDAVIO_IP, CALDAVIO_Port))
                {
                    log.Error(string.Format("[WebServiceClientRequest] CheckCALDAVIOLogin : CALDAVIO is not Started"));
                    return false;
                }
            }

            // This logs in again even when ReqCALDAVIOStart has just done so, so each ReqCALDAVIOEvent costs
            // at least one POST_SESSION round trip.
            if (!ReqCALDAVIOLogin (HA_IP,HA_Port))
            {
                log.Error(string.Format("[WebServiceClientRequest] CheckCALDAVIOLogin :ReqCALDAVIOLogin Failed"));
                return false;
            }



            return true;
        }

        //1. HA 시작시
        public bool ReqCALDAVIOStart(string HAIP, int HAPort, string SSMIP, int CALDAVIOPort)
        {
            // Order matters: registering needs the stub built by CALDAVIOInit, and the register
            // step stores LOGIN_ID on that stub before the session is requested. The first step
            // that fails ends the sequence with false, and the results of earlier steps stay in
            // place.
            if (!CALDAVIOInit(SSMIP, CALDAVIOPort))
            {
                return false;
            }


            if (!ReqCALDAVIORegister(HAIP, HAPort))
            {
                return false;
            }

            if (!ReqCALDAVIOLogin(HAIP,HAPort))
            {
                return false;
            }

            return true;
        }


        public bool CALDAVIOInit(string SMAddress, int SMPort)
        {
            try
            {
                // The CALDAVIOAddress and SMPort parameters are ignored; the stub is always built from
                // the CALDAVIO_IP and CALDAVIO_Port fields set in the constructor.
                m_WebServiceStub = new WebServiceStubDll.WebServiceStub(CALDAVIO_IP, CALDAVIO_Port.ToString(), null, "YOUR_CALDAVIO_COMPONENT_OID",false);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[WebServiceClientRequest] CALDAVIOInit : Exception - {0}",ex.Message));
                // When the stub constructor throws, m_WebServiceStub keeps its previous value,
                // which is null on the first call.
                return false;
            }
            return true;
        }
        //3. SSM과 연결 구성
        public bool ReqCALDAVIORegister(string HAAddress, int HAPort)
        {


            WebServiceStubDll.RegisterResStubModel Model = new WebServiceStubDll.RegisterResStubModel();
            WebServiceStubDll.ComponentStubModel Component = new WebServiceStubDll.ComponentStubModel();

            string m_request = "";
            string m_response = "";

            // HA_Test 
            Component.oid = "YOUR_CALDAVIO_COMPONENT_OID";	//SSM에서 할당한 OID
            // Register POST 전
            // Regiser를 POST 하기 이전에 지정해 준다.


            // 3.2 ComponentStatus Regist

            WebServiceStubDll.HTTP_STATUS_CODE status = m_WebServiceStub.POST_COMPONENT_STATUS(Component, ref Model, ref m_request, ref m_response);

            // These three lines log the status and the raw request and response at Error level on
            // every call, whether it succeeds or not.
            log.Error(string.Format("[WebServiceClientRequest] CALDAVIORegister Code: {0}", status));
            log.Error(string.Format("[WebServiceClientRequest] REQ : {0}", m_request));
            log.Error(string.Format("[WebServiceClientRequest] RES: {0}", m_response));
                 

            // Model is passed by ref, so the stub can hand back null. Either that or any status
            // other than HTTP_OK fails without touching CALDAVIO_UID or CALDAVIO_PID, which keep
            // their earlier values.
            if ((Model == null) || (status != HTTP_STATUS_CODE.HTTP_OK))
            {
                // HAAddress and HAPort appear only in this message; the request itself does not
                // use them.
                string strErr = string.Format("{0}:{1} ErrCode({2})", HAAddress, HAPort, status);
                log.Error(string.Format("[WebServiceClientRequest] CALDAVIORegister Err : {0}", strErr));
                return false;
            }

            // The UID goes onto the stub as LOGIN_ID. With the PID, it also goes into the fields
            // that CheckCALDAVIOLogin tests and that ReqCALDAVIOEvent sends as SourceID and
            // SourceParentID.
            m_WebServiceStub.LOGIN_ID = Model.UID;
            CALDAVIO_UID = Model.UID;
            CALDAVIO_PID = Model.PID;

            log.Error(string.Format("[WebServiceClientRequest] CALDAVIORegister : OK - CALDAVIO_UID={0}",CALDAVIO_UID));


            return true;
        }
        //4. CALDAVIO 로그인
        public bool ReqCALDAVIOLogin(string SMAddress, int SMPort)
        {
            // ReqCALDAVIOStart calls this method again. If registration keeps failing, CALDAVIO_UID stays
            // empty and the inner call does not recurse, because it only runs when the UID is
            // empty. The outer call then goes on to POST_SESSION anyway.
            if (string.IsNullOrEmpty(CALDAVIO_UID))
            {
                ReqCALDAVIOStart(HA_IP, HA_Port, CALDAVIO_IP, CALDAVIO_Port);
            }


            // App이 SM으로 Session을 요청하는 단계  
            WebServiceStubDll.LoginResponseStubModel loginResponse = new WebServiceStubDll.LoginResponseStubModel();
            string req = "";
            string res = "";

            // This stub call has no try, so an exception from it propagates out through
            // ReqCALDAVIOStart, CheckCALDAVIOLogin or the constructor. A non-OK status instead
            // returns false and keeps the previous CALDAVIO_SessionID.
            HTTP_STATUS_CODE status = m_WebServiceStub.POST_SESSION(ref loginResponse, ref req, ref res);

            if (status != HTTP_STATUS_CODE.HTTP_OK)
            {
                log.Error(string.Format("[WebServiceClientRequest] ReqCALDAVIOLogin : Exception - {0}", status));
                log.Error(string.Format("[WebServiceClientRequest] ReqCALDAVIOLogin : REQ - {0}", req));
                log.Error(string.Format("[WebServiceClientRequest] ReqCALDAVIOLogin : RES - {0}", res));
                return false;
            }
            log.Error(string.Format("[WebServiceClientRequest] ReqCALDAVIOLogin : OK - SessionID received={0}", !string.IsNullOrEmpty(loginResponse.SessionId)));
            // The log above records only whether an ID came back; the ID is stored whatever its
            // value.
            CALDAVIO_SessionID = loginResponse.SessionId;


            return true;
        }

        // SSM으로 메시지 전송하기 
        public bool ReqCALDAVIOEvent(string eventType, string eventName, string eventMessage)
        {
            // If the CALDAVIO is unreachable, this can mean a register and a login round trip before
            // each event.
            if (!CheckCALDAVIOLogin())
            {
                return false;
            }

            // 1. EventMessage 모듈을 만든다.
            WebServiceStubDll.EventMessageStubModel eventMessageModel = new WebServiceStubDll.EventMessageStubModel();

            // 2. Operation Code는 이벤트 레포팅(0xA1)으로 한다. 
            eventMessageModel.Operation = 0xA1;

            // 3. Event Type을 정한다.
            long EventCode = Convert.ToInt32(eventType);
            // EventCode comes from Convert.ToInt32 outside any try: "12" gives 12 and null gives
            // 0, while a non-numeric or out-of-range string throws out of this method.
            eventMessageModel.Type = EventCode;

            // 4. Event Classification name을 정한다.
            eventMessageModel.Classification = eventName;

            // 5. Event Name을 정한다.
            WebServiceStubDll.EvtMsgParam evtParam = new WebServiceStubDll.EvtMsgParam();
            evtParam.Key = "message";
            evtParam.Value = eventMessage;
            eventMessageModel.Parameter.Add(evtParam);

            // 6. Event MetaInfo를 만든다.
            EventMetaInfo metaInfo = new EventMetaInfo();
            // metaInfo is filled in but never attached to eventMessageModel; only the "message"
            // parameter carries the text.
            metaInfo.Message = eventMessage;

            // 7. Event Status을 정한다.
            eventMessageModel.Status = 2;

            // 8. Event SourceType을 정한다.
            eventMessageModel.SourceType = 7000;

            // CheckCALDAVIOLogin returned true, so these were either already set or a fresh
            // register has just set them.
            eventMessageModel.SourceID = CALDAVIO_UID;

            // 9. Event SourceParentUID을 정한다.
            eventMessageModel.SourceParentID = CALDAVIO_PID;

            // 10. Evnet OccurrenceTime을 정한다.
            DateTime dt = DateTime.UtcNow;
            // DateTime.UtcNow and the epoch are both UTC, so the difference is the Unix time in
            // seconds.
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Convert.ToInt64 rounds the double to the nearest second instead of truncating it;
            // for example, a span of 1000.6 s becomes 1001.
            eventMessageModel.OccurrenceTime = Convert.ToInt64((dt - time).TotalSeconds);



            HTTP_STATUS_CODE status;
            try
            {
                // Only the post is guarded: an exception here is logged with the event details and
                // reported as false.
                status = m_WebServiceStub.POST_EVENT(eventMessageModel);
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format("{0} - {1} - {2} - {3}", ex.Message, eventType, eventName, eventMessage);
                log.Error(string.Format("[WebServiceClientRequest] ReqCALDAVIOEvent : Exception - {0}", errorDetail));
                return false;
            }

            // Any status other than HTTP_OK makes the call return false, and there is no retry.
            if (status != HTTP_STATUS_CODE.HTTP_OK)
            {
                log.Error(string.Format("[WebServiceClientRequest] CALDAVIOLogin Err : {0}", status.ToString()));
                return false;
            }

            return true;
        }

        public void ReqCALDAVIOClose()
        {
        }

        #endregion

        #region Client to Service Connection Request(WCF)

        public void LoginRequest (string SMAddress, int SMPort )
        {
            WebClient wc = new WebClient();

            // Request Http 패킷의 메시지부분을 설정한다.
            HA hamodel = new HA()
            {
                Type = 0x304,      // HA Type =  0x304
                ParentUID = 0x02,   // Router=T-SPM  
                Name = "HAServer",
                OID = DataDefinition.DefaultServerConfig.OID_CALDAVIO_EVENT,
                Address = "127.0.0.1",
                Port = 0
            };
            // Request Http 패킷의 메시지부분을 Serialize한다.
            byte[] requestContents = XMLSerializeManager.SerializeObject<HA>(hamodel);


            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader responseStream = null;
            // The path after the host, "/v1/components/ha", is what AddAuthorizationHeader signs.
            string URL = "http://" + SMAddress + ":" + SMPort + "/v1/components/ha";
            log.Debug(String.Format("[WebServiceClientRequest] LoginRequest : SM URL - {0}", URL));
            try
            {

                // Request Http 패킷을 문자열로 변환해본다. 
                string requestText = Encoding.UTF8.GetString(requestContents, 0, requestContents.Length);


                request = (HttpWebRequest)WebRequest.Create(URL);
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "POST";
                request.ContentType = "application/xml;charset=UTF-8";
                // ContentLength must equal the number of bytes written to the request stream
                // below.
                request.ContentLength = requestContents.Length;
                // A non-null CookieContainer is what lets HttpWebResponse.Cookies be filled, and
                // the session capture below reads those cookies.
                request.CookieContainer = new CookieContainer();
                request.KeepAlive = false;
                request.Timeout = LOGIN_LOGOUT_TIMEOUT;

                // The signature uses the current LoginUID, which is 0 on a first login and the old
                // UID on a repeat login.
                AddAuthorizationHeader(request, URL);

                // The body has to be written and its stream closed before GetResponse sends the
                // request.
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(requestContents, 0, requestContents.Length);
                requestStream.Dispose();
                requestStream = null;

                // Response 객체에 응답 결과를 받아옵니다. 
                response = (HttpWebResponse)request.GetResponse();
                log.Debug(String.Format("[WebServiceClientRequest] LoginRequest :HTTP Status Code - {0}, Server - {1}", response.StatusCode, response.Server));

                // GetResponse throws WebException for error statuses, so those end in the catch.
                // This test only separates OK from other success codes, which leave the session
                // and LoginUID unchanged.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    log.Debug(String.Format("[WebServiceClientRequest] LoginRequest : LOGIN SUCCESS"));

                    if ( response.Cookies != null )
                    {
                        // With several cookies, each one overwrites the pair, so the last cookie
                        // in the collection becomes the session.
                        foreach (System.Net.Cookie cookie in response.Cookies)
                        {
                            SessionVal = cookie.Value.ToString();
                            SessionName = cookie.Name.ToString();
                            log.Debug(string.Format("[WebServiceClientRequest] LoginRequest : SESSION NAME FROM COOKIES - {0}", SessionName));
                            log.Debug(string.Format("[WebServiceClientRequest] LoginRequest : SESSION VALUE FROM COOKIES - {0} chars", SessionVal.Length));
                        }
                    }
                    else
                    {
                        log.Debug(string.Format("[WebServiceClientRequest] LoginRequest : COOKIES Null"));
                    }



                    Stream responseReceivedData = response.GetResponseStream();
                    responseStream = new StreamReader(responseReceivedData);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(LOGINRESULT));
                    // If the body is not a LOGINRESULT, Deserialize throws and the catch logs it.
                    // The session cookie is already stored by then, but LoginUID keeps its old
                    // value.
                    LOGINRESULT loginResult = (LOGINRESULT)xmlSerializer.Deserialize(responseStream);
                    
                    // HA Reporter에서 사용하는 Login UID를 저장
                    LoginUID = loginResult.UID;

                    log.Debug(string.Format("[WebServiceClientRequest] LoginRequest : LOGINRESULT - {0}",loginResult.UID));
                }


            }
            catch (Exception ex)
            {
                // Failures are only logged; callers learn the outcome through ExistSessionData or
                // LoginUID.
                log.Error(string.Format("[WebServiceClientRequest] LoginRequest : EXCEPTION - {0}", ex.Message));
            }
            finally
            {
                // 사용했던 각종 객체(리소스)를 반환합니다. 
                if (responseStream != null)
                {
                    responseStream.Dispose();
                    responseStream = null;
                }
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }

        }
        public void LogoutRequest (string SMAddress, int SMPort )
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            // The URL carries the uid as a query parameter. This same string is also the URL that
            // gets signed.
            string URL = "http://" + SMAddress + ":" + SMPort + "/v1/components/ha" + "?uid=" + LoginUID.ToString();

            log.Debug(string.Format("[WebServiceClientRequest] LogoutRequest : SM URL - {0}", URL));

            try
            {
                
                // The request object is built before the session check, but the early return below
                // sends nothing.
                request = (HttpWebRequest)WebRequest.Create(URL);
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "Delete";
                request.ContentType = "application/xml;charset=UTF-8";
                request.KeepAlive = false;
                request.Timeout = LOGIN_LOGOUT_TIMEOUT;

                if (string.IsNullOrEmpty(SessionName) || string.IsNullOrEmpty(SessionVal))
                {
                    log.Debug(string.Format("[WebServiceClientRequest] LogoutRequest : Session is null - SessionName({0}), SessionVal({1})", SessionName, string.IsNullOrEmpty(SessionVal) ? "empty" : "set"));
                    return ;
                }

                Cookie myCookie = new Cookie(SessionName, SessionVal);
                request.CookieContainer = new CookieContainer();
                // The session cookie is scoped to this request's URI so that the container
                // attaches it.
                request.CookieContainer.Add(request.RequestUri, myCookie);

                AddAuthorizationHeader(request, URL);


                // Response 객체에 응답 결과를 받아옵니다.
                response = (HttpWebResponse)request.GetResponse();

                log.Debug(string.Format("HTTP Status Code : " + response.StatusCode));
                log.Debug(string.Format("Server : " + response.Server));

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    log.Debug(string.Format("[WebServiceClientRequest] LogoutRequest : Remove Session"));
                    // Clearing the session makes ExistSessionData false and stops EventRequest
                    // from sending; LoginUID is kept.
                    SessionName = null;
                    SessionVal = null;
                }
                else
                {
                    log.Error(string.Format("[WebServiceClientRequest] LogoutRequest : LOGOUT ERROR - Error Code({0})", response.StatusCode));
                }


            }
            catch (Exception ex)
            {
                // An error status from the server arrives here as a WebException, so the session
                // is kept in that case too.
                log.Error(string.Format("[WebServiceClientRequest] LogoutRequest : LOGOUT EXCEPTION - {0}", ex.Message));
            }
            finally
            {
                // 사용했던 각종 객체(리소스)를 반환합니다. 
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }

        }
        public void EventRequest(string SMAddress, int SMPort, string eventType, string eventName, string eventMessage)
        {
            // Event Message Data 담을 전용 Class Model
            EventMessage eventMessageModel = new EventMessage();
            // As in ReqCALDAVIOEvent, a non-numeric eventType throws here, before the try block.
            long EventCode = Convert.ToInt32(eventType);
            eventMessageModel.Type = EventCode;
            eventMessageModel.Classification = eventName;
            MetaInfo metaInfo = new MetaInfo();
            metaInfo.Message = eventMessage;
            eventMessageModel.MetaInfo = metaInfo;
            eventMessageModel.Status = 2;
            eventMessageModel.SourceType = 7000;
            // SourceID is the numeric LoginUID from LoginRequest, unlike ReqCALDAVIOEvent, which uses
            // the string CALDAVIO_UID.
            eventMessageModel.SourceID = LoginUID;
            eventMessageModel.SourceParentID = 0x02;   // Router=T-SPM

            DateTime dt = DateTime.UtcNow;
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // Same rounding as ReqCALDAVIOEvent: seconds since the Unix epoch, rounded to the
            // nearest second.
            eventMessageModel.OccurrenceTime = Convert.ToInt64((dt - time).TotalSeconds);

            // 서버에 전송할 Content(Event Message)를 Serialize한다.
            byte[] requestContents = Encoding.UTF8.GetBytes(eventMessageModel.Serialize());

            // Request Http 패킷을 문자열로 변환해본다. 
            string requestText = Encoding.UTF8.GetString(requestContents, 0, requestContents.Length);


            HttpWebRequest request = null;
            HttpWebResponse response = null;


            string URL = "http://" + SMAddress + ":" + SMPort + "/V1/Workflow/Event";
            log.Debug(String.Format("[WebServiceClientRequest] EventRequest : SM URL - {0}", URL));
            try
            {
                request = (HttpWebRequest)WebRequest.Create(URL);
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "POST";
                request.ContentType = "application/xml;charset=UTF-8";
                request.ContentLength = requestContents.Length;
                // At 100 ms, a slow server makes GetRequestStream or GetResponse throw, and the
                // event is then only logged in the catch.
                request.Timeout = REQ_TIMEOUT;

               
                // Without a cookie from LoginRequest the event is dropped and only a Debug line is
                // written; the caller gets no result because the method returns void.
                if (string.IsNullOrEmpty(SessionName) || string.IsNullOrEmpty(SessionVal))
                {
                    log.Debug(string.Format("[WebServiceClientRequest] LogoutRequest : Session is null - SessionName({0}), SessionVal({1})", SessionName, string.IsNullOrEmpty(SessionVal) ? "empty" : "set"));
                    return ;
                }

                Cookie myCookie = new Cookie(SessionName, SessionVal);
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(request.RequestUri, myCookie);

                AddAuthorizationHeader(request, URL);

                Stream requestStream = request.GetRequestStream();
                requestStream.Write(requestContents, 0, requestContents.Length);
                requestStream.Dispose();
                requestStream = null;

                // Response 객체에 응답 결과를 받아옵니다.
                response = (HttpWebResponse)request.GetResponse();
                log.Debug(String.Format("[WebServiceClientRequest] EventRequest :HTTP Status Code - {0}, Server - {1}", response.StatusCode, response.Server));

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    log.Debug(String.Format("[WebServiceClientRequest] EventRequest : Event Send SUCCESS- event name [{0}] event message[{1}]",eventName,eventMessage));
                }
                else
                {
                    // Non-OK success codes are logged at Debug level with the numeric code, for
                    // example NoContent[204].
                    log.Debug(String.Format("[WebServiceClientRequest] EventRequest : Event Send ERROR - event name [{0}] event message[{1}] / Error Code({2}[{3}])", eventName, eventMessage, response.StatusCode,(int)response.StatusCode));
                }


            }
            catch (Exception ex)
            {
                log.Error(string.Format("[WebServiceClientRequest] EventRequest : Event Send EXCEPTION - event name [{0}] event message[{1}] / Excption[{2}]", eventName, eventMessage, ex.Message));
            }
            finally
            {
                // 사용했던 각종 객체(리소스)를 반환합니다.
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }
        }


        public string LicenseRequest(string SMAddress, int SMPort)
        {
            
            // Request Http 패킷의 메시지부분을 설정한다.
            HA hamodel = new HA()
            {
                Type = 0x304,      // HA Type =  0x304
                ParentUID = 0x02,   // Router=T-SPM  
                Name = "HAServer",
                OID = DataDefinition.DefaultServerConfig.OID_CALDAVIO_EVENT,
                Address = "127.0.0.1",
                Port = 0
            };
            // Request Http 패킷의 메시지부분을 Serialize한다.
            byte[] requestContents = XMLSerializeManager.SerializeObject<HA>(hamodel);


            HttpWebRequest request = null;
            HttpWebResponse response = null;
            StreamReader responseStream = null;
            // The signed path includes the query, "/V1/report/license/status?type=", with an empty
            // type value.
            string URL = "http://" + SMAddress + ":" + SMPort + "/V1/report/license/status?type=";

            try
            {

                // Request Http 패킷을 문자열로 변환해본다. 
                string requestText = Encoding.UTF8.GetString(requestContents, 0, requestContents.Length);

                request = (HttpWebRequest)WebRequest.Create(URL);
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "GET";
                request.CookieContainer = new CookieContainer();
                request.KeepAlive = false;
                request.Timeout = LOGIN_LOGOUT_TIMEOUT;

                AddAuthorizationHeader(request, URL);

                // Response 객체에 응답 결과를 받아옵니다. 
                response = (HttpWebResponse)request.GetResponse();


                // On OK the whole body is returned as text. ReadToEnd finishes before the finally
                // block disposes the reader and closes the response.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Stream responseReceivedData = response.GetResponseStream();
                    responseStream = new StreamReader(responseReceivedData);
                    return responseStream.ReadToEnd();

                }
                else
                {
                    // Callers must handle null, which covers both a non-OK success status and any
                    // exception.
                    return null;
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[WebServiceClientRequest] LicenseRequest : EXCEPTION - {0}", ex.Message));
                return null;
            }
            finally
            {
                // 사용했던 각종 객체(리소스)를 반환합니다. 
                if (responseStream != null)
                {
                    responseStream.Dispose();
                    responseStream = null;
                }
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }

        }

        public long ConvertDateTimeToTimeT(DateTime dt)
        {
            // 1970년1월1일 00:00:00:000 UTC시간 기준 경과된 시간
            TimeSpan span = dt.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0));

            // The epoch here has Kind Unspecified, and subtraction ignores Kind, so span counts
            // ticks as if dt were UTC. Only non-UTC input needs the offset removed.
            if (dt.Kind == DateTimeKind.Utc)
            {
                // Integer division truncates, so a span of 1.9 s gives 1, unlike the rounding used
                // in ReqCALDAVIOEvent.
                return (int)(span.Ticks / TimeSpan.TicksPerSecond);
            }
            else
            {
                // DateTimeKind가 UTC이 아닌경우 Local타임을 표준시간으로 변환한다.
                TimeSpan utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
                // Removes the local zone offset at dt. In a zone at UTC+9, a local time nine hours
                // past the epoch gives 32400 s minus 32400 s, which is 0.
                return (int)((span.Ticks - utcOffset.Ticks) / TimeSpan.TicksPerSecond);
            }
        }

        // c# 에서 Authorization header 생성 코드는 다음과 같습니다. 

        public void AddAuthorizationHeader(HttpWebRequest request, string strURL)
        {
            DateTime currentTime = DateTime.Now;

            // The time is converted to UTC first, so ConvertDateTimeToTimeT takes its UTC branch.
            string strTime = string.Format("{0}", ConvertDateTimeToTimeT(currentTime.ToUniversalTime()));
            string strUID = string.Format("{0}", LoginUID);

            

            string authorization = GenerateHttpAuthorization("TSMC", strUID, strURL.Substring(strURL.IndexOf('/', 8), strURL.Length - strURL.IndexOf('/', 8)), strTime, DataDefinition.DefaultServerConfig.OID_CALDAVIO_EVENT);

            // x-caldavio-date must carry the same seconds value that was signed, so the server can
            // recompute the HMAC.
            request.Headers.Add("x-caldavio-date", strTime);
            request.Headers.Add("Authorization", authorization);
            request.Headers.Add("ComponentType", "HA");
        }


        public string GenerateHttpAuthorization(string tsm, string userID, string url, string time, string key)
        {
            // The signed message is "path:seconds". Encoding.Default is the system code page, so
            // any non-ASCII characters in the message or key map to bytes that depend on the
            // machine's settings.
            byte[] msg = Encoding.Default.GetBytes(url + ":" + time);
            byte[] keybytes = Encoding.Default.GetBytes(key);

            string result = "";


            HMACSHA256 hmac = new HMACSHA256(keybytes);
            // After ComputeHash, hmac.Hash holds the 32-byte HMAC-SHA256 result, which is written
            // below as 64 lowercase hex digits.
            hmac.ComputeHash(msg);

            StringBuilder hashString = new StringBuilder(hmac.Hash.Length * 2);

            foreach (byte b in hmac.Hash)
                hashString.AppendFormat("{0:x2}", b);

            hmac.Dispose();
            Encoding enc = Encoding.UTF8;
            // The header value is the tsm word, a space, and Base64 of "userID:hex". With userID
            // "0" that is 66 bytes, which gives 88 Base64 characters with no padding.
            result = tsm + " " + Convert.ToBase64String(enc.GetBytes(userID + ":" + hashString.ToString()));

            return result;
        }


        public PhysicalAddress GetMacAddress()
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            // Adapters are checked in the order the system returns them, and the first Ethernet
            // adapter that is up wins. Wireless and loopback adapters are skipped, and null means
            // no adapter matched.
            foreach (NetworkInterface adapter in nics)
            {
                if (adapter.NetworkInterfaceType.Equals(NetworkInterfaceType.Ethernet) && adapter.OperationalStatus.Equals(OperationalStatus.Up))
                {
                    return adapter.GetPhysicalAddress();
                }
            }
            return null;
        }


        #endregion




    }
}
