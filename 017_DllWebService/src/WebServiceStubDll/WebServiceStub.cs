/*
 * Wraps a JSON REST service reached at HTTP + ADDRESS + ":" + PORT. Each public wrapper builds a
 * resource URL with optional query parameters and serializes a model with Newtonsoft.Json. It then
 * hands the request to one of four verb methods (GET, POST, PUT, DELETE), which run a synchronous
 * HttpWebRequest and return the response status cast to HTTP_STATUS_CODE. The verb methods share
 * the session string m_strSession, sent both as the Session_ID cookie and inside an Authorization
 * header, which HMAC-SHA256 signs over the URL path and a Unix-seconds timestamp, keyed with the
 * login password. POST_SESSION normally runs first: it posts the AES-encrypted password and stores
 * the returned session id, and until a session exists GET, PUT and DELETE return NO_SESSION
 * without any network call.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WebServiceStubDll
{
    // Class For WebService calls
    public partial class WebServiceStub
    {
        /// <summary>
        /// Cookie name under which the session value is sent. The verb methods attach it to every
        /// request except POSTs whose URL contains /V1/Session.
        /// </summary>
        private const string SESSION_NAME = "Session_ID";

        /// <summary>
        /// Passed as bUser to every verb call by the wrappers. It picks the Authorization prefix
        /// ("TSM" when true, "TSMC" when false) and, in POST_SESSION, the service code of the login
        /// body.
        /// </summary>
        private bool m_bUser;                   // ADMIN 또는 USER 계정

        private string m_strHttp;                // "http://"
        private string m_strPort;                // "포트"
        private string m_strAddress;             // "IP주소"
        private string m_strLoginID;             // 로그인ID
        private string m_strLoginPW;             // 로그인PW
        /// <summary>
        /// Null or empty means no session: GET, PUT, DELETE and most POSTs then return NO_SESSION
        /// without sending. GenerateHttpAuthorization rewrites "" to "0". POST_SESSION on success
        /// and a 200 DELETE on a /V1/Session URL also change it.
        /// </summary>
        private string m_strSession;             // 세션값

        public string ADDRESS
        {
            set { this.m_strAddress = value; }
            get { return this.m_strAddress; }
        }

        public string PORT
        {
            set { this.m_strPort = value; }
            get { return this.m_strPort; }
        }

        public string HTTP
        {
            set { this.m_strHttp = value; }
            get { return this.m_strHttp; }
        }

        public string LOGIN_ID
        {
            set { this.m_strLoginID = value; }
            get { return this.m_strLoginID; }
        }

        public string LOGIN_PW
        {
            set { this.m_strLoginPW = value; }
            get { return this.m_strLoginPW; }
        }

        /// <summary>
        /// Setting this lets a caller use a session id obtained elsewhere instead of calling
        /// POST_SESSION. Reading it after a successful POST_SESSION gives the id taken from the
        /// login response.
        /// </summary>
        public string SESSION
        {
            set { this.m_strSession = value; }
            get { return this.m_strSession; }
        }

        // Constructor w/o User Info
        public WebServiceStub(string strAddress, string strPort, bool bUser) 
        {
            // Login ID and password stay null with this constructor. Once a session exists,
            // signing a request passes the null password to Encoding.GetBytes, which throws
            // ArgumentNullException, so LOGIN_PW has to be set before any request is sent.
            this.m_strSession = "";

            this.m_bUser = bUser;
            this.m_strPort = strPort;
            this.m_strAddress = strAddress;
            this.m_strHttp = "http://";
        }

        // Constructor w/ User Info 
        public WebServiceStub(string strAddress, string strPort, string strLoginID, string strLoginPW, bool bUser) 
        {
            this.m_strSession = "";

            this.m_bUser = bUser;
            this.m_strPort = strPort;
            this.m_strAddress = strAddress;
            this.m_strLoginID = strLoginID;
            this.m_strLoginPW = strLoginPW;
            this.m_strHttp = "http://";
        }

        // Constructor w/ User Info 
        public WebServiceStub(string strAddress, string strPort, string strLoginID, string strLoginPW, string strSession, bool bUser) 
        {
            // The session is first emptied and then replaced by strSession. Passing a non-empty id
            // lets GET, PUT and DELETE run without a prior POST_SESSION.
            this.m_strSession = "";

            this.m_bUser = bUser;
            this.m_strPort = strPort;
            this.m_strAddress = strAddress;
            this.m_strLoginID = strLoginID;
            this.m_strLoginPW = strLoginPW;
            this.m_strSession = strSession;
            this.m_strHttp = "http://";
        }

        /// <summary>
        ///  GET request
        /// </summary>
        /// <param name="strURL">HTTP Rest URL</param>
        /// <param name="strResBuffer">Respond Data</param>
        /// <param name="bJson">true : Json, false : XML</param>
        /// <returns>HTTP State Code</returns>
        public HTTP_STATUS_CODE GET(string strURL, ref string strResBuffer, bool bUser, bool bJson)
        {
            // Sends a GET with the session cookie and signed header and reads the whole body into
            // strResBuffer. The buffer is written only on success; after a WebException it keeps
            // the caller's value. The status integer is cast to HTTP_STATUS_CODE, so a 404 comes
            // back as (HTTP_STATUS_CODE)404 whether or not the enum names it. A WebException with
            // no response, such as a timeout or an unreachable host, leaves the result at 0.
            string strTSM = null;
            int iReturnCode = 0;
            Cookie cookiePM = null;
            Stream rsStream = null;
            HttpWebResponse webResponse = null;

            // This check runs before any header is built. That matters because header building
            // turns an empty session into "0", which would let the call through.
            if (m_strSession == null || m_strSession.Length == 0)
            {
                return HTTP_STATUS_CODE.NO_SESSION;
            }
            
            //Create Web Connection
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(strURL);

            //Create Auth
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            // A new container per request keeps no cookies from earlier responses. The session
            // travels only as the cookie added below.
            request.CookieContainer = new CookieContainer();

            //Set Connection
            request.Method = "GET";
            // The timeout is in milliseconds, so this is 10 seconds. When it elapses, GetResponse
            // throws a WebException without a Response, which ends as status 0.
            request.Timeout = 10000;
            // Accept is set only for JSON. The XML branch sets just the Content-Type, even though
            // a GET carries no body.
            if (bJson)
            {
                request.ContentType = "application/json;charset=UTF-8";
                request.Accept = "application/json";
            }
            else
            {
                request.ContentType = "application/xml;charset=UTF-8";
            }

            // 세션값 설정

            cookiePM = new Cookie(SESSION_NAME, m_strSession);
            // Scoping the cookie to the request URI makes the container include it in this
            // request's Cookie header.
            request.CookieContainer.Add(request.RequestUri, cookiePM);

            // 인증 Authorization 설정
            if (bUser) {
                strTSM = "TSM";
            }
            else {
                strTSM = "TSMC";
            }

            // This call sits outside the try block. If it throws, for example on a URL with no '/'
            // after the host, the exception reaches the caller instead of becoming a status code.
            AddAuthorizationHeader(request, strURL, strTSM);


            try
            {
                Console.WriteLine("[V2 REQUEST] GET URL(" + strURL + ")");
                webResponse = (HttpWebResponse)request.GetResponse();

                rsStream = webResponse.GetResponseStream();

                StreamReader sr = new StreamReader(rsStream);
                strResBuffer = sr.ReadToEnd();
                sr.Close();

                // Only statuses the framework does not treat as errors arrive here. 4xx and 5xx
                // responses come through the WebException below instead.
                iReturnCode = (int)webResponse.StatusCode;

            }
            catch (WebException ex)
            {
                // Without ex.Response there is no status to read, so iReturnCode stays 0.
                // Exceptions other than WebException are not caught and leave the method after the
                // finally block runs.
                if (ex != null && ex.Response != null)
                {
                    iReturnCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    Console.WriteLine("[V2 EXCEPTION] GET URL(" + strURL + ") " + ex.Message);
                    // Closing the error response releases its connection for reuse.
                    ex.Response.Close();
                }
            }
            finally
            {
                // Runs on every exit path, so the response and its stream are closed whether
                // GetResponse succeeded, failed or threw.
                if (webResponse != null)
                {
                    webResponse.Close();
                    webResponse = null;
                }
                if (rsStream != null)
                {
                    rsStream.Close();
                    rsStream = null;
                }
                if (cookiePM != null)
                {
                    cookiePM = null;
                }
            }

            return (HTTP_STATUS_CODE)iReturnCode;
        }

        /// <summary>
        /// POST Request
        /// </summary>
        /// <param name="strURL">HTTP Rest URL</param>
        /// <param name="strResBuffer">Respond Data</param>
        /// <param name="bReqBuffer">Request Data(XML or Json)</param>
        /// <param name="bJson">true : Json, false : XML</param>
        /// <returns></returns>
        public HTTP_STATUS_CODE POST(string strURL, ref string strResBuffer, byte[] bReqBuffer, bool bUser, bool bJson)
        {
            // Same flow as GET, plus an optional request body and a relaxed session check for
            // three URL families. On a WebException with a response, the error body replaces
            // strResBuffer, so wrappers that copy the buffer out (POST_SESSION,
            // POST_COMPONENT_STATUS) see the server's error text when the call fails.
            string strTSM = null;
            int iReturnCode = 0;
            Cookie cookiePM = null;
            Stream rsStream = null;
            HttpWebResponse webResponse = null;

            // Case-sensitive substring tests anywhere in the URL. URLs containing /V1/Session,
            // /v2/components or /V1/report may be posted with no session; any other POST returns
            // NO_SESSION. Example: ".../v2/components" is sent, ".../v2/devices" is refused, and
            // ".../v2/components/5/x" is also sent because Contains matches inside the path.
            if (!strURL.Contains("/V1/Session") && !strURL.Contains("/v2/components") && !strURL.Contains("/V1/report")){
                if (m_strSession == null || m_strSession.Length == 0)
                {
                    return HTTP_STATUS_CODE.NO_SESSION;
                }
            }

            //Create Web Connection
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(strURL);

            //Create Auth
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            request.CookieContainer = new CookieContainer();

            //Set Connection
            request.Method = "POST";
            request.Timeout = 10000;
            if (bJson)
            {
                request.ContentType = "application/json;charset=UTF-8";
                request.Accept = "application/json";
            }
            else
            {
                request.ContentType = "application/xml;charset=UTF-8";
            }

            // 세션값 설정
            if (!strURL.Contains("/V1/Session"))
            {
                cookiePM = new Cookie(SESSION_NAME, m_strSession);
                request.CookieContainer.Add(request.RequestUri, cookiePM);
            }
            else { request.KeepAlive = false; }

            // 인증 Authorization 설정
            if (bUser) {
                strTSM = "TSM";
            }
            else {
                strTSM = "TSMC";
            }

            AddAuthorizationHeader(request, strURL, strTSM);

            try
            {
                // With a null or empty body no request stream is opened, and the POST goes out
                // without content.
                if (bReqBuffer != null && bReqBuffer.Length > 0)
                {                              
                    // Writing and closing the request stream completes the body before GetResponse
                    // is called. A WebException thrown here is handled by the same catch as a
                    // failed response.
                    Stream rqStream = request.GetRequestStream();
                    rqStream.Write(bReqBuffer, 0, bReqBuffer.Length);
                    rqStream.Close();                    
                }

                // Logs only the URL, never the body, so the encrypted password posted by
                // POST_SESSION does not reach the console.
                Console.WriteLine("[V2 REQUEST] POST URL(" + strURL + ")");
                webResponse = (HttpWebResponse)request.GetResponse();

                rsStream = webResponse.GetResponseStream();

                StreamReader sr = new StreamReader(rsStream);
                strResBuffer = sr.ReadToEnd();
                sr.Close();


                iReturnCode = (int)webResponse.StatusCode;

            }
            catch (WebException ex)
            {
                if (ex != null && ex.Response != null)
                {
                    // Status comes from the error response before its body is read. Both are taken
                    // before ex.Response is closed, since the stream is no longer readable after
                    // that.
                    iReturnCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    // a refusal's body tells why (POST_SESSION reads the failed-login count from it)
                    using (StreamReader er = new StreamReader(ex.Response.GetResponseStream()))
                        strResBuffer = er.ReadToEnd();
                    Console.WriteLine("[V2 EXCEPTION] POST URL(" + strURL + ") " + ex.Message);
                    ex.Response.Close();
                }
            }
            finally
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                    webResponse = null;
                }
                if (rsStream != null)
                {
                    rsStream.Close();
                    rsStream = null;
                }
                if (cookiePM != null)
                {
                    cookiePM = null;
                }
            }

            return (HTTP_STATUS_CODE)iReturnCode;
        }

        /// <summary>
        /// PUT Request
        /// </summary>
        /// <param name="strURL">HTTP Rest URL</param>
        /// <param name="strResBuffer">Respond Data</param>
        /// <param name="bReqBuffer">Request Data(XML or Json)</param>
        /// <param name="bJson">true : Json, false : XML</param>
        /// <returns></returns>
        public HTTP_STATUS_CODE PUT(string strURL, ref string strResBuffer, byte[] bReqBuffer, bool bUser, bool bJson)
        {
            // Same flow as GET, with a body written as in POST. Unlike POST, every URL needs a
            // session. The error body is not read, so strResBuffer keeps its previous value on
            // failure. PUT_SESSION passes a null body, so no request stream is opened for it.
            string strTSM = null;
            int iReturnCode = 0;
            Cookie cookiePM = null;
            Stream rsStream = null;
            HttpWebResponse webResponse = null;

            if (m_strSession == null || m_strSession.Length == 0)
            {
                return HTTP_STATUS_CODE.NO_SESSION;
            }

            //Create Web Connection
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(strURL);

            //Create Auth
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            request.CookieContainer = new CookieContainer();

            //Set Connection
            request.Method = "PUT";
            request.Timeout = 10000;
            if (bJson)
            {
                request.ContentType = "application/json;charset=UTF-8";
                request.Accept = "application/json";
            }
            else
            {
                request.ContentType = "application/xml;charset=UTF-8";
            }

            // 세션값 설정

            cookiePM = new Cookie(SESSION_NAME, m_strSession);
            request.CookieContainer.Add(request.RequestUri, cookiePM);

            // 인증 Authorization 설정
            if (bUser) {
                strTSM = "TSM";
            }
            else {
                strTSM = "TSMC";
            }

            AddAuthorizationHeader(request, strURL, strTSM);

            try
            {
                // Skipped for a null or empty buffer, which sends the PUT without content.
                if (bReqBuffer != null && bReqBuffer.Length > 0)
                {                              
                    Stream rqStream = request.GetRequestStream();
                    rqStream.Write(bReqBuffer, 0, bReqBuffer.Length);
                    rqStream.Close();                    
                }

                Console.WriteLine("[V2 REQUEST] PUT URL(" + strURL + ")");
                webResponse = (HttpWebResponse)request.GetResponse();

                rsStream = webResponse.GetResponseStream();

                StreamReader sr = new StreamReader(rsStream);
                strResBuffer = sr.ReadToEnd();
                sr.Close();

                iReturnCode = (int)webResponse.StatusCode;

            }
            catch (WebException ex)
            {
                if (ex != null && ex.Response != null)
                {
                    iReturnCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    Console.WriteLine("[V2 EXCEPTION] PUT URL(" + strURL + ") " + ex.Message);
                    ex.Response.Close();
                }
            }
            finally
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                    webResponse = null;
                }
                if (rsStream != null)
                {
                    rsStream.Close();
                    rsStream = null;
                }
                if (cookiePM != null)
                {
                    cookiePM = null;
                }
            }

            return (HTTP_STATUS_CODE)iReturnCode;
        }

        /// <summary>
        /// DELETE Request
        /// </summary>
        /// <param name="strURL">HTTP Rest URL</param>
        /// <returns></returns>
        public HTTP_STATUS_CODE DELETE(string strURL, bool bUser, bool bJson)
        {
            // Same flow as GET except that the response body is never read. There is no buffer
            // parameter, so only the status reaches the caller.
            string strTSM = null;
            int iReturnCode = 0;
            Cookie cookiePM = null;
            Stream rsStream = null;
            HttpWebResponse webResponse = null;

            if (m_strSession == null || m_strSession.Length == 0)
            {
                return HTTP_STATUS_CODE.NO_SESSION; 
            }

            //Create Web Connection
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(strURL);

            //Create Auth
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            request.CookieContainer = new CookieContainer();

            //Set Connection
            request.Method = "DELETE";
            request.Timeout = 10000;
            if (bJson)
            {
                request.ContentType = "application/json;charset=UTF-8";
                request.Accept = "application/json";
            }
            else
            {
                request.ContentType = "application/xml;charset=UTF-8";
            }

            // 세션값 설정

            cookiePM = new Cookie(SESSION_NAME, m_strSession);
            request.CookieContainer.Add(request.RequestUri, cookiePM);

            // 인증 Authorization 설정
            if (bUser) {
                strTSM = "TSM";
            }
            else {
                strTSM = "TSMC";
            }

            AddAuthorizationHeader(request, strURL, strTSM);

            try
            {
                Console.WriteLine("[V2 REQUEST] DELETE URL(" + strURL + ")");
                webResponse = (HttpWebResponse)request.GetResponse();

                rsStream = webResponse.GetResponseStream();

                iReturnCode = (int)webResponse.StatusCode;
                // Only an exact 200 on a URL containing /V1/Session empties the session; another
                // success code such as 204 leaves it unchanged. After the session is emptied, GET,
                // PUT, DELETE and most POSTs return NO_SESSION until the next successful login.
                if(iReturnCode == (int)HTTP_STATUS_CODE.HTTP_OK){
                    if (strURL.Contains("/V1/Session"))
                        m_strSession = "";
                }
                    
            }
            catch (WebException ex)
            {
                if (ex != null && ex.Response != null)
                {
                    iReturnCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                    Console.WriteLine("[V2 EXCEPTION] DELETE URL(" + strURL + ") " + ex.Message);
                    ex.Response.Close();
                }
            }
            finally
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                    webResponse = null;
                }
                if (rsStream != null)
                {
                    rsStream.Close();
                    rsStream = null;
                }
                if (cookiePM != null)
                {
                    cookiePM = null;
                }
            }

            return (HTTP_STATUS_CODE)iReturnCode;
        }

        /// <summary>
        /// HMAC-SHA256 인증 처리
        /// </summary>
        private void AddAuthorizationHeader(HttpWebRequest request, string strURL, string strTSM )
        {
            // HTTP 인증(Authorization) 생성
            DateTime time = DateTime.Now;
            
            // The timestamp is built once and used for both headers, so the x-caldavio-date value
            // and the value inside the signature always match. ConvertDateTimeToTimeT gets a UTC
            // value here and so takes its direct branch.
            string strTime = String.Format("{0}", ConvertDateTimeToTimeT(time.ToUniversalTime()));

            request.Headers.Add("x-caldavio-date", strTime);
            request.Headers.Add("Authorization", GenerateHttpAuthorization(strTSM, strURL.Substring(strURL.IndexOf('/', 8), strURL.Length - strURL.IndexOf('/', 8)), strTime));
        }

        /// <summary>
        /// TIMESTRING 처리용
        /// </summary>
        long ConvertDateTimeToTimeT(DateTime dt)
        {
            // Whole seconds since the Unix epoch. A Utc value is divided directly. A Local or
            // Unspecified value first has the current zone's UTC offset subtracted. Example: a UTC
            // time 100 seconds after the epoch gives 100; the same wall time as Local in a UTC+9
            // zone gives 100 − 32400 = −32300. The quotient is cast to int before widening to
            // long, so results beyond Int32.MaxValue wrap to negative.
            TimeSpan t = dt.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0));

            if ( DateTimeKind.Utc == dt.Kind ) {
                return (int)(t.Ticks/TimeSpan.TicksPerSecond);
            }

            // TimeZone.CurrentTimeZone gives the offset for dt, including daylight saving if it
            // applies on that day.
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(dt);

            return (int)((t.Ticks - offset.Ticks) / TimeSpan.TicksPerSecond);
        }

        /// <summary>
        /// HMAC-SHA256 방식으로 인증(Authorization) 값을 생성
        /// </summary>
        private string GenerateHttpAuthorization(string strTSM, string strURL, string strTime)
        {
            // Builds "<prefix> " + Base64(UTF-8 of session + ":" + hex HMAC). An empty session is
            // replaced by "0" in the field itself, not only in the header. After the first signed
            // call made without a session, the field is no longer empty, so later NO_SESSION
            // checks pass. A null session is not replaced, and it concatenates as an empty string
            // below.
            if(m_strSession == ""){
                m_strSession = "0";
            }

            // The message is "<path>:<seconds>" encoded with Encoding.Default, the system code
            // page. For ASCII paths and digits this gives the same bytes as UTF-8.
            byte[] byteHTTPString = Encoding.Default.GetBytes(strURL + ":" + strTime);
            // The login password is the HMAC key. A null password makes GetBytes throw
            // ArgumentNullException, which leaves through the verb method uncaught.
            byte[] byteLoginPW = Encoding.Default.GetBytes(m_strLoginPW);

            HMACSHA256 hmacObj = new HMACSHA256(byteLoginPW);
            hmacObj.ComputeHash(byteHTTPString);

            // "x2" writes each byte as two lowercase hex digits. The 32-byte SHA-256 MAC therefore
            // becomes 64 characters.
            StringBuilder builder = new StringBuilder(hmacObj.Hash.Length * 2);
            foreach (byte b in hmacObj.Hash) {
                builder.AppendFormat("{0:x2}", b);
            }
            hmacObj.Dispose();        

            // Example: session "abc" with prefix "TSM" gives "TSM " followed by the Base64 of
            // "abc:" plus the 64 hex characters.
            string strHttpHeaderAuthorization = strTSM + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(m_strSession + ":" + builder.ToString()));

            return (strHttpHeaderAuthorization);
        }

        /// <summary>
        /// COMPONENT 상태 등록
        /// </summary>
        /// <param name="component">Target Componenet</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_COMPONENT_STATUS(ComponentStubModel component, ref RegisterResStubModel registerRes, ref string _reqBody, ref string _resBody)
        {
            // Posts a component status report. The URL contains /V1/report, so POST sends it even
            // without a session. The request JSON and the response text are copied to _reqBody and
            // _resBody whatever the status. On a failed call with a response, _resBody holds the
            // error body; with no response it stays "". registerRes is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/V1/report/component/status";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(component);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            // m_bUser picks the header prefix, and true selects JSON content headers. The wrappers
            // below pass these same two values to every verb call.
            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);

            _reqBody = reqContent;
            _resBody = responseData;

            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        ///     Call POST /V1/Session REST for Logging in
        /// </summary>
        /// <param name="loginRes">Login Result Model</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_SESSION(ref LoginResponseStubModel loginRes, ref string _req, ref string _res)
        {
            // Logs in. Builds the login body from the login ID, the encrypted password, a fixed ip
            // value, a service code chosen by m_bUser and a fixed client version string. Posts it
            // to /V1/Session, which needs no session and sends no cookie, and on HTTP_OK stores
            // the returned SessionId. With no session yet, the header is signed with "0" as the
            // session value because GenerateHttpAuthorization substitutes it.
            HTTP_STATUS_CODE returnCode = 0;
            string responseData = "";
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/V1/Session";

            // 비밀번호 암호화            
            LoginRequestStubModel loginRequest = new LoginRequestStubModel();
            loginRequest.id = m_strLoginID;
            // Each call produces different text for the same password because EncryptPassword
            // draws a fresh IV. If encryption throws, EncryptPassword returns null after
            // Console.Read, and the body then carries a null password.
            loginRequest.password = EncryptPassword(m_strLoginPW);
            loginRequest.ip = "127.0.0.1";
            if (m_bUser)
                loginRequest.service = 3; // USER
            else
                loginRequest.service = 4105; // Admin
            loginRequest.clientVersion = "v1.60.0";

            // 요청 Body 생성            
            string reqContent = JsonConvert.SerializeObject(loginRequest);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            // HTTP POST
            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);

            // The caller gets the serialized request and the raw response (or error body) even
            // when the login fails.
            _req = reqContent;
            _res = responseData;

            // 객체 역직렬화
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                loginRes = JsonConvert.DeserializeObject<LoginResponseStubModel>(responseData);
                // This assignment is what enables the session-checked calls. If the response has
                // no SessionId the field becomes null, and those calls return NO_SESSION.
                m_strSession = loginRes.SessionId;
            }

            return returnCode;
        }

        /// <summary>
        /// HTTP PUT REST /V1/Session 호출
        /// </summary>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_SESSION()
        {
            // Sends a bodiless PUT to /V1/Session. Like every PUT it needs an existing session.
            // The response body is read into a local and discarded, so only the status reaches the
            // caller.
            HTTP_STATUS_CODE returnCode = 0;        
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/V1/Session";
            string responseData = "";

            returnCode = PUT(requestURL, ref responseData, null, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// COMPONENT 한개 조회
        /// </summary>
        /// <param name="uid">대상 COMPONENT UID</param>
        /// <param name="component">COMPONENT 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_COMPONENT(long uid, ref ComponentStubModel component)
        {
            // The uid is appended as the last path segment, e.g. uid 12 gives
            // ".../v2/components/12". The component is filled only on HTTP_OK; any other status
            // leaves the caller's object unchanged. GET enforces the session check even though the
            // URL contains /v2/components.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components/";
            string responseData = "";

            //Add uri resource
            requestURL = requestURL + uid;

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                component = JsonConvert.DeserializeObject<ComponentStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// COMPONENT List 조회
        /// </summary>
        /// <param name="component_type">Target Component Type</param>
        /// <param name="parent">Target Component Parent</param>
        /// <param name="usergroup">User Group</param>
        /// <param name="page">Page Number</param>
        /// <param name="page_count">Page Size</param>
        /// <param name="componentList">Component List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_COMPONENT_LIST(string component_type, long parent, long usergroup, long page, long page_count, ref ComponentListStubModel componentList)
        {
            // component_type is always sent; a null value becomes an empty "component_type=".
            // parent takes precedence over usergroup, and 0 means the filter is omitted.
            // page_count is sent only when page is non-zero. Example: ("x", 0, 7, 2, 50) gives
            // "?component_type=x&usergroup=7&page=2&page_count=50".
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components?component_type=" + component_type;
            string responseData = "";

            //Add uri resource
            if (parent != 0)
            {
                requestURL = requestURL + "&parent=" + parent;
            }
            else if(usergroup != 0)
            {
                requestURL = requestURL + "&usergroup=" + usergroup;
            }
            
            if(page != 0)
            {
                requestURL = requestURL + "&page=" + page;
                requestURL = requestURL + "&page_count=" + page_count;
            }

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                componentList = JsonConvert.DeserializeObject<ComponentListStubModel>(responseData);
            }

            return returnCode;
        }
              
        /// <summary>
        /// COMPONENT 한개 등록
        /// </summary>
        /// <param name="component">Target Componenet</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_COMPONENT(ComponentStubModel component, ref RegisterResStubModel registerRes)
        {
            // Because the URL contains /v2/components, POST sends this registration even when no
            // session exists yet. registerRes is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(component);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// COMPONENT 한개 변경
        /// </summary>
        /// <param name="uid">Target Component UID</param>
        /// <param name="component">Target Componenet</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_COMPONENT(long uid, ComponentStubModel component)
        {
            // Serialized with default settings, so null and zero properties are sent too, unlike
            // PUT_DEVICE. Only the status is returned; the response body is discarded.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components/";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(component);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            //Add uri resource
            requestURL = requestURL + uid;

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// COMPONENT 한개 삭제
        /// </summary>
        /// <param name="uid">Target Component UID</param>
        /// <param name="depth">Delete Depth (normal : component only, deep : component + children)</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_COMPONENT(long uid, bool depth = false)
        {
            // The default sends ".../v2/components/<uid>". depth true appends "?depth=deep".
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components/";
            
            requestURL = requestURL + uid;

            if (depth)
            {
                requestURL += "?depth=deep";
            }

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// COMPONENT DDNS 변경
        /// </summary>
        /// <param name="uid">Target Component UID</param>
        /// <param name="ddns_type">request or approve</param>
        /// <param name="ddns">Target Componenet</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_COMPONENT_DDNS(long uid, string ddns_type, DDNSStubModel ddns, ref DDNSStubModel response)
        {
            // ddns_type is inserted into the query as given, with no escaping. The response is
            // deserialized only on HTTP_OK and only when ddns_type is exactly "request"
            // (case-sensitive). Other types leave response unchanged even on success.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components/" + uid + "?ddns_type=" + ddns_type;
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(ddns);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);

            if (returnCode == HTTP_STATUS_CODE.HTTP_OK && ddns_type == "request")
            {
                response = JsonConvert.DeserializeObject<DDNSStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// DEVICE 한개 조회
        /// </summary>
        /// <param name="uid">대상 DEVICE UID</param>
        /// <param name="depth">Device payload depth - Latest</param>
        /// <param name="device">DEVICE 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_DEVICE(long uid, string depth, ref DeviceStubModel device)
        {
            // A null depth sends the bare ".../v2/devices/<uid>"; any other value, including "",
            // appends "?depth=" plus the value. device is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/";
            string responseData = "";

            //Add uri resource
            requestURL = requestURL + uid;
            if(depth != null)
            {
                requestURL = requestURL + "?depth=" + depth;
            }            

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                device = JsonConvert.DeserializeObject<DeviceStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// DEVICE List 조회
        /// </summary>
        /// <param name="lstUID"></param>
        /// <param name="deviceList"></param>
        /// <returns></returns>
        public HTTP_STATUS_CODE GET_DEVICE_BY_UIDLIST(List<uint> lstUID, ref DeviceListStubModel deviceList)
        {
            // Repeats the uid parameter once per entry. Example: [3, 9] gives
            // "/v2/devices?uid=3&uid=9". An empty list sends plain "/v2/devices", and a null list
            // throws NullReferenceException in the foreach. Each uint is widened to long before it
            // is formatted.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices";
            string responseData = "";

            foreach (uint uid in lstUID)
            {
                long _uid = uid;

                if (!requestURL.Contains("?"))
                {
                    requestURL = requestURL + "?uid=" + _uid;
                }
                else
                {
                    requestURL = requestURL + "&uid=" + _uid;
                }
            }
            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                deviceList = JsonConvert.DeserializeObject<DeviceListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// DEVICE List 조회
        /// </summary>
        /// <param name="device_type">Device Type</param>
        /// <param name="component">Target Component</param>
        /// <param name="usergroup">User Group</param>
        /// <param name="page">Page Number</param>
        /// <param name="page_count">Page Size</param>
        /// <param name="deviceList">Device List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_DEVICE_LIST(string device_type, long component, long usergroup, long page, long page_count, string depth, ref DeviceListStubModel deviceList)
        {
            // Each filter picks "?" or "&" by checking whether the URL already has a query.
            // component takes precedence over usergroup, and 0 or null omits a filter. Example:
            // (null, 0, 4, 1, 20, null) gives "/v2/devices?usergroup=4&page=1&page_count=20".
            // page_count follows page with "&" because the page step has just added a query.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices";
            string responseData = "";

            //Add uri resource
            if (device_type != null)
            {
                requestURL = requestURL + "?device_type=" + device_type;
            }

            if (component != 0)
            {
                if (!requestURL.Contains("?"))
                {
                    requestURL = requestURL + "?component=" + component;
                }
                else
                {
                    requestURL = requestURL + "&component=" + component;
                }                       
            }
            else if(usergroup != 0)
            {
                if (!requestURL.Contains("?"))
                {
                    requestURL = requestURL + "?usergroup=" + usergroup;
                }
                else
                {
                    requestURL = requestURL + "&usergroup=" + usergroup;
                }                      
            }

            if(page != 0)
            {
                requestURL = requestURL + (requestURL.Contains("?") ? "&page=" : "?page=") + page;
                requestURL = requestURL + "&page_count=" + page_count;
            }

            if (depth != null)
            {
                requestURL = requestURL + (requestURL.Contains("?") ? "&depth=" : "?depth=") + depth;
            }


            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                deviceList = JsonConvert.DeserializeObject<DeviceListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// DEVICE 한개 등록
        /// </summary>
        /// <param name="device">Device 등록 정보</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_DEVICE(DeviceStubModel device, ref RegisterResStubModel registerRes)
        {
            // /v2/devices is not among POST's exempt URLs, so this registration needs a session.
            // registerRes is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(device);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// DEVICE 한개 변경
        /// </summary>
        /// <param name="uid">대상 DEVICE UID</param>
        /// <param name="device">변경할 DEVICE 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_DEVICE(long uid, DeviceStubModel device)
        {
            // Serialized with Indented formatting and DefaultValueHandling.Ignore. Properties
            // equal to their type's default (null, 0, false) are left out of the body, so this
            // call cannot send those values. POST_LAYOUT, PUT_LAYOUT, PUT_SEQUENCE, PUT_SPOT and
            // PUT_PROGRAM serialize the same way.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(device, Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            //Add uri resource
            requestURL = requestURL + uid;

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// DEVICE 한개 삭제
        /// </summary>
        /// <param name="uid">대상 DEVICE UID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_DEVICE(long uid)
        {
            // Sends DELETE to ".../v2/devices/<uid>" and returns only the status.
            HTTP_STATUS_CODE returnCode = 0;        
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/";
            
            //Add uri resource
            requestURL = requestURL + uid;

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// CHANNEL 한개 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="channel_id">대상 CHANNEL ID</param>
        /// <param name="channel">CHANNEL 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_CHANNEL(long device_id, long channel_id, ref ChannelStubModel channel)
        {
            // Both ids form the path, e.g. (5, 2) gives ".../v2/devices/5/channels/2". channel is
            // filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/channels/" + channel_id;
            string responseData = "";

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                channel = JsonConvert.DeserializeObject<ChannelStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// CHANNEL List 조회
        /// </summary>
        /// <param name="device_id">Target Device ID</param>
        /// <param name="page">Page Number</param>
        /// <param name="page_count">Page Size</param>
        /// <param name="deviceList">Channel List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_CHANNEL_LIST(long device_id, long page, long page_count, ref ChannelListStubModel deviceList)
        {
            // page 0 sends no paging parameters; otherwise page and page_count are both appended.
            // The out parameter is named deviceList but receives a ChannelListStubModel.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/channels";
            string responseData = "";

            if (page != 0)
            {
                requestURL = requestURL + "?page=" + page;
                requestURL = requestURL + "&page_count=" + page_count;
            }

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                deviceList = JsonConvert.DeserializeObject<ChannelListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// CHANNEL 한개 등록
        /// </summary>
        /// <param name="channel">Channel 등록 정보</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_CHANNEL(long device_id, ChannelStubModel channel, ref RegisterResStubModel registerRes)
        {
            // Default serialization, so null and zero properties of the channel are included.
            // Needs a session because /v2/devices is not exempt.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/channels";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(channel);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// CHANNEL 한개 변경
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="channel_id">대상 CHANNEL ID</param>
        /// <param name="channel">변경할 CHANNEL 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_CHANNEL(long device_id, long channel_id, ChannelStubModel channel)
        {
            // Default serialization, unlike PUT_DEVICE, so null and zero properties are sent. Only
            // the status is returned.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/channels/" + channel_id;
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(channel);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// CHANNEL 한개 삭제
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="channel_id">대상 CHANNEL ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_CHANNEL(long device_id, long channel_id)
        {
            // Sends DELETE to the channel path and returns only the status.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/channels/" + channel_id;

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// LAYOUT 한개 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="layout_id">LAYOUT ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_LAYOUT(long device_id, long layout_id, string depth, ref LayoutStubModel layout)
        {
            // A null depth sends the bare layout path; otherwise depth is appended as a query.
            // layout is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/layouts/" + layout_id;
            string responseData = "";

            if(depth != null)
            {
                // The URL has no query at this point, so this test always takes the "?depth="
                // branch.
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&depth=" + depth;                    
                }
                else
                {
                    requestURL = requestURL + "?depth=" + depth;
                }         
            }

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                layout = JsonConvert.DeserializeObject<LayoutStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// LAYOUT List 조회
        /// </summary>
        /// <param name="device_id">Target Device ID</param>
        /// <param name="usergroup_id">대상 UserGroup UID</param>
        /// <param name="layoutList">LAYOUT List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_LAYOUT_LIST(long device_id, long usergroup_id, string depth, ref LayoutListStubModel layoutList)
        {
            // device, usergroup and depth are independent filters; 0 or null omits each one.
            // Example: (5, 0, "x") gives "/v2/devices/layouts?device=5&depth=x", and (0, 0, null)
            // sends no query.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/layouts";
            string responseData = "";            

            if (device_id != 0)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&device=" + device_id;
                }
                else
                {
                    requestURL = requestURL + "?device=" + device_id;
                }
            }

            if (usergroup_id != 0)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&usergroup=" + usergroup_id;
                }
                else
                {
                    requestURL = requestURL + "?usergroup=" + usergroup_id;
                }
            }

            if (depth != null)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&depth=" + depth;
                }
                else
                {
                    requestURL = requestURL + "?depth=" + depth;
                }
            }


            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                layoutList = JsonConvert.DeserializeObject<LayoutListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// LAYOUT 한개 등록
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="layout">등록할 Layout 값</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_LAYOUT(long device_id, LayoutStubModel layout, ref RegisterResStubModel registerRes)
        {
            // Serialized with DefaultValueHandling.Ignore, so default-valued properties are
            // dropped from the new layout's body. registerRes is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/layouts";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(layout, Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// LAYOUT 한개 변경
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="layout_id">대상 LAYOUT ID</param>
        /// <param name="layout">변경할 LAYOUT 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_LAYOUT(long device_id, long layout_id, LayoutStubModel layout)
        {
            // Same default-dropping serialization as POST_LAYOUT. Only the status is returned.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/layouts/" + layout_id;
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(layout, Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// LAYOUT 한개 삭제
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="layout_id">대상 LAYOUT ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_LAYOUT(long device_id, long layout_id)
        {
            // Sends DELETE to the layout path and returns only the status.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/layouts/" + layout_id;

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// SEQUENCE 한개 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="sequence_id">SEQUENCE ID</param>
        /// <param name="sequence">SEQUENCE 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_SEQUENCE(long device_id, long sequence_id, string depth, ref SequenceStubModel sequence)
        {
            // A null depth sends the bare sequence path; otherwise "?depth=" plus the value is
            // appended. sequence is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/sequences/" + sequence_id;
            string responseData = "";

            if (depth != null)
            {
                requestURL = requestURL + "?depth=" + depth;
            }
            
            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                sequence = JsonConvert.DeserializeObject<SequenceStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// SEQUENCE List 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="sequence_type">Sequence Type</param>
        /// <param name="usergroup">사용자 그룹</param>
        /// <param name="sequenceList">SEQUENCE List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_SEQUENCE_LIST(long device_id, string sequence_type, long usergroup, string depth, ref SequenceListStubModel sequenceList)
        {
            // device, sequence_type, usergroup and depth are independent filters, each omitted on
            // 0 or null. Example: (0, "t", 3, null) gives
            // "/v2/devices/sequences?sequence_type=t&usergroup=3". sequence_type is inserted
            // without escaping.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/sequences";
            string responseData = "";
                     

            if (device_id != 0)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&device=" + device_id;
                }
                else
                {
                    requestURL = requestURL + "?device=" + device_id;
                }
            }
            if (sequence_type != null)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&sequence_type=" + sequence_type;
                }
                else
                {
                    requestURL = requestURL + "?sequence_type=" + sequence_type;
                }
            }
            if (usergroup != 0)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&usergroup=" + usergroup;
                }
                else
                {
                    requestURL = requestURL + "?usergroup=" + usergroup;
                }
            }
            if (depth != null)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&depth=" + depth;
                }
                else
                {
                    requestURL = requestURL + "?depth=" + depth;
                }
            }

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                sequenceList = JsonConvert.DeserializeObject<SequenceListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// SEQUENCE 한개 등록
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="sequence">등록할 SEQUENCE 값</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_SEQUENCE(long device_id, SequenceStubModel sequence, ref RegisterResStubModel registerRes)
        {
            // Default serialization here, unlike PUT_SEQUENCE, so null and zero properties are
            // included when registering.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/sequences";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(sequence);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// SEQUENCE 한개 변경
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="sequence_id">대상 SEQUENCE ID</param>
        /// <param name="sequence">변경할 SEQUENCE 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_SEQUENCE(long device_id, long sequence_id, SequenceStubModel sequence)
        {
            // Ignores default-valued properties, so a sequence property cannot be set to null, 0
            // or false through this call.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/sequences/" + sequence_id;
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(sequence, Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// SEQUENCE 한개 삭제
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="sequence_id">대상 SEQUENCE ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_SEQUENCE(long device_id, long sequence_id)
        {
            // Sends DELETE to the sequence path and returns only the status.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/sequences/" + sequence_id;

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// SPOT 한개 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="spot_id">SPOT ID</param>
        /// <param name="spot">SPOT 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_SPOT(long device_id, long spot_id, string depth, ref SpotStubModel spot)
        {
            // A null depth sends the bare spot path; otherwise depth is appended. spot is filled
            // only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/spots/" + spot_id;
            string responseData = "";

            if (depth != null)
            {
                requestURL = requestURL + "?depth=" + depth;
            }
            
            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                spot = JsonConvert.DeserializeObject<SpotStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// SPOT List 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="spot_type">Spot Type</param>
        /// <param name="usergroup">사용자 그룹</param>
        /// <param name="spotList">SPOT List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_SPOT_LIST(long device_id, string spot_type, long usergroup, string depth, ref SpotListStubModel spotList)
        {
            // Same independent-filter pattern as GET_SEQUENCE_LIST, with spot_type in place of
            // sequence_type. Example: (2, null, 0, "x") gives
            // "/v2/devices/spots?device=2&depth=x".
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/spots";
            string responseData = "";

            
            if(device_id != 0)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&device=" + device_id;
                }
                else
                {
                    requestURL = requestURL + "?device=" + device_id;
                }
            }
            if(spot_type != null)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&spot_type=" + spot_type;
                }
                else
                {
                    requestURL = requestURL + "?spot_type=" + spot_type;
                }
            }
            if(usergroup != 0)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&usergroup=" + usergroup;
                }
                else
                {
                    requestURL = requestURL + "?usergroup=" + usergroup;
                }
            }
            if (depth != null)
            {
                if (requestURL.Contains("?"))
                {
                    requestURL = requestURL + "&depth=" + depth;
                }
                else
                {
                    requestURL = requestURL + "?depth=" + depth;
                }
            }

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                spotList = JsonConvert.DeserializeObject<SpotListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// SPOT 한개 등록
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="spot">등록할 SPOT 값</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_SPOT(long device_id, SpotStubModel spot, ref RegisterResStubModel registerRes)
        {
            // Default serialization includes null and zero properties. registerRes is filled only
            // on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id +"/spots";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(spot);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// SPOT 한개 변경
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="spot_id">대상 SPOT ID</param>
        /// <param name="spot">변경할 SPOT 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_SPOT(long device_id, long spot_id, SpotStubModel spot)
        {
            // Ignores default-valued properties of the spot in the PUT body. Only the status is
            // returned.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id +"/spots/" + spot_id;
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(spot, Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);
            
            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// SPOT 한개 삭제
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="spot_id">대상 SPOT ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_SPOT(long device_id, long spot_id)
        {
            // Sends DELETE to the spot path and returns only the status.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id +"/spots/" + spot_id;

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// PROGRAM 한개 조회
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="program_id">PROGRAM ID</param>
        /// <param name="program">PROGRAM 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_PROGRAM(long device_id, long program_id, ref ProgramStubModel program)
        {
            // Has no depth option; program is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;            
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/programs/" + program_id;
            string responseData = "";

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {                
                program = JsonConvert.DeserializeObject<ProgramStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// PROGRAM List
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="programList">Program List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_PROGRAM_LIST(long device_id, string program_type, ref ProgramListStubModel programList)
        {
            // program_type is always appended, so a null value sends an empty "?program_type=".
            // programList is filled only on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/programs" + "?program_type=" + program_type;
            string responseData = "";


            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                programList = JsonConvert.DeserializeObject<ProgramListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// PROGRAM 한개 등록
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="program">등록할 PROGRAM 값</param>
        /// <param name="registerRes">Register Result</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_PROGRAM(long device_id, ProgramStubModel program, ref RegisterResStubModel registerRes)
        {
            // Default serialization includes null and zero properties. registerRes is filled only
            // on HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/programs";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(program);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                registerRes = JsonConvert.DeserializeObject<RegisterResStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// PROGRAM 한개 변경
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="program_id">대상 PROGRAM ID</param>
        /// <param name="program">변경할 PROGRAM 값</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE PUT_PROGRAM(long device_id, long program_id, ProgramStubModel program)
        {
            // Ignores default-valued properties of the program in the PUT body. Only the status is
            // returned.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id + "/programs/" + program_id;
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(program, Formatting.Indented, new JsonSerializerSettings { DefaultValueHandling = DefaultValueHandling.Ignore });
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = PUT(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// PROGRAM 한개 삭제
        /// </summary>
        /// <param name="device_id">대상 DEVICE UID</param>
        /// <param name="program_id">대상 PROGRAM ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_PROGRAM(long device_id, long program_id)
        {
            // Sends DELETE to the program path and returns only the status.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/devices/" + device_id +"/programs/" + program_id;

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// USERGROUP MAPPING 조회
        /// </summary>
        /// <param name="usergroup_id">대상 USERGROUP ID</param>
        /// <param name="mapping_type">Mapping Type</param>
        /// <param name="mappingList">SPOT MAPPING List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_USERGROUP_MAPPING(long usergroup_id, string mapping_type, ref UserGroupMappingListStubModel mappingList)
        {
            // mapping_type is appended only when it is not null. mappingList is filled only on
            // HTTP_OK.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/domains/usergroups/" + usergroup_id + "/mapping";
            string responseData = "";

            if(mapping_type != null)
            {
                requestURL = requestURL + "?mapping_type=" + mapping_type;
            }


            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                mappingList = JsonConvert.DeserializeObject<UserGroupMappingListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// USERGROUP MAPPING 등록
        /// </summary>
        /// <param name="usergroup_id">대상 USERGROUP ID</param>
        /// <param name="mappingList">SPOT MAPPING List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE POST_USERGROUP_MAPPING(long usergroup_id, UserGroupMappingListStubModel mappingList)
        {
            // Posts the whole mapping list as one JSON body to the usergroup's mapping path. It
            // needs a session, and only the status is returned.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/domains/usergroups/" + usergroup_id + "/mapping";
            string responseData = "";

            // 요청 Body 생성
            string reqContent = JsonConvert.SerializeObject(mappingList);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);
            return returnCode;
        }

        /// <summary>
        /// USERGROUP MAPPING 삭제
        /// </summary>
        /// <param name="usergroup_id">대상 USERGROUP UID</param>
        /// <param name="spot_id">대상 SPOT ID</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE DELETE_USERGROUP_MAPPING(long usergroup_id, long spot_id)
        {
            // spot_id becomes the last path segment after "/mapping/". Only the status is
            // returned.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/domains/usergroups/" + usergroup_id + "/mapping/" + spot_id; 

            returnCode = DELETE(requestURL, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// COMPONENT MAPPING 조회
        /// </summary>
        /// <param name="component_id">대상 COMPONENT UID</param>
        /// <param name="component_type">대상 COMPONENT 타입</param>
        /// <param name="mappingList">DEVICE CHANNEL MAPPING List</param>
        /// <returns>HTTP 상태코드</returns>
        public HTTP_STATUS_CODE GET_COMPONENT_MAPPING(long component_id, string component_type, ref DeviceChannelMappingListStubModel mappingList)
        {
            // component_type is always appended, so null sends an empty value. The /v2/components
            // exemption applies only to POST, so this GET still needs a session.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/v2/components/" + component_id + "/mapping?component_type=" + component_type;
            string responseData = "";

            returnCode = GET(requestURL, ref responseData, m_bUser, true);
            if (returnCode == HTTP_STATUS_CODE.HTTP_OK)
            {
                mappingList = JsonConvert.DeserializeObject<DeviceChannelMappingListStubModel>(responseData);
            }

            return returnCode;
        }

        /// <summary>
        /// POST EVENT REST
        /// </summary>
        /// <param name="eventMsg"></param>
        /// <returns></returns>
        public HTTP_STATUS_CODE POST_EVENT(EventMessageStubModel eventMsg)
        {
            // /V1/Workflow/Event is not exempt in POST, so an event needs a session. The response
            // body is discarded.
            HTTP_STATUS_CODE returnCode = 0;
            string requestURL = m_strHttp + m_strAddress + ":" + m_strPort + "/V1/Workflow/Event";
            string responseData = "";

            // 요청 Body 생성            
            string reqContent = JsonConvert.SerializeObject(eventMsg);
            byte[] sendData = Encoding.UTF8.GetBytes(reqContent);

            returnCode = POST(requestURL, ref responseData, sendData, m_bUser, true);

            return returnCode;
        }

        /// <summary>
        /// 로그인 비밀번호 암호화(AES)
        /// </summary>
        public string EncryptPassword(string password)
        {
            // Returns the 16-byte IV followed by the AES ciphertext, as uppercase hex with no
            // separators. RijndaelManaged defaults to CBC mode with PKCS7 padding, and the 16-byte
            // key gives 128-bit AES. Example: a 5-character ASCII password pads to one 16-byte
            // block, so 16 + 16 = 32 bytes become 64 hex characters. A 16-character one gains a
            // whole padding block, so 48 bytes become 96 characters.
            string EncryptPW = null;
            byte[] encryptPassword = null;
            byte[] plainTextIV = new byte[16];
            try
            {
                RijndaelManaged aes = new RijndaelManaged();
                aes.Key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; // placeholder key
                // A fresh random IV per call makes the same password encrypt differently each
                // time. The IV is sent in clear as the first 32 hex characters.
                aes.GenerateIV();
                plainTextIV = aes.IV;
                encryptPassword = EncryptStringToBytes_AES(password, aes.Key, aes.IV);

                byte[] FinalBuffer = new byte[plainTextIV.Length + encryptPassword.Length];
                Array.Copy(plainTextIV, 0, FinalBuffer, 0, plainTextIV.Length);
                Array.Copy(encryptPassword, 0, FinalBuffer, plainTextIV.Length, encryptPassword.Length);
                // BitConverter.ToString gives uppercase pairs joined by '-', e.g. "0A-FF".
                // Removing the dashes leaves "0AFF".
                EncryptPW = BitConverter.ToString(FinalBuffer);

                return EncryptPW.Replace("-", "");
            }
            catch
            {
                // Console.Read blocks until console input arrives, then null is returned. Any
                // exception during encryption ends here, including an ArgumentNullException from
                // the argument checks.
                Console.Read();
                return null;
            }
        }

        /// <summary>
        /// Encrypts the string as UTF-8 text through a CryptoStream into memory. A null plainText
        /// writes nothing, leaving a single 16-byte padding block as the ciphertext. An exception
        /// in the try block propagates after the finally block, so the return is never reached.
        /// </summary>
        private byte[] EncryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments. 
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("StrongPW : Key!!!");
            if (IV == null || IV.Length <= 0)
                throw new ArgumentNullException("StrongPW : IV!!!");
            MemoryStream memoryStream = null;
            CryptoStream cryptoStream = null;
            StreamWriter streamWriter = null;
            RijndaelManaged aesAlg = null;
            try
            {


                // Declare the RijndaelManaged object 
                // used to encrypt the data. 
                aesAlg = new RijndaelManaged();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption. 
                memoryStream = new MemoryStream();
                cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                // StreamWriter(Stream) writes UTF-8 without a byte-order mark, so the ciphertext
                // covers only the password's bytes.
                streamWriter = new StreamWriter(cryptoStream);

                //Write all data to the stream.
                streamWriter.Write(plainText);
            }
            finally
            {
                // Clean things up.

                // Close the streams.
                if (streamWriter != null)
                    streamWriter.Close();
                // Closing streamWriter has already closed cryptoStream, which writes the final
                // padded block, and memoryStream. These later Close calls on already-closed
                // streams do nothing further.
                if (cryptoStream != null)
                    cryptoStream.Close();
                // MemoryStream.ToArray still works after the stream is closed. That is why the
                // ciphertext can be read after the finally block, once the final block has been
                // flushed.
                if (memoryStream != null)
                    memoryStream.Close();

                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            // Return the encrypted bytes from the memory stream.
            return memoryStream.ToArray();
        }
    }
}
