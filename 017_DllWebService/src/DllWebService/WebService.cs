/*
 * Wraps signed HTTP calls to a server at a configured address and port, and runs recurring
 * background jobs through a Quartz scheduler. Every helper builds a URL, serializes any body as
 * XML or JSON, and calls one of GET, POST, PUT or DELETE. Those methods add the session cookie
 * (except on exempt POSTs) and an Authorization header from AddAuthorizationHeader, which signs
 * the URL path and the current time with the stored password. POST_SESSION has to succeed first,
 * because it stores the login and the session id that later calls need; a 200 DELETE on the
 * session path clears that id again. The scheduler starts in the constructor, and STOP_SERVICE
 * deletes the resource and heartbeat jobs and then shuts it down.
 */
using Quartz;
using Quartz.Impl;
using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Net;

namespace DllWebService
{
    /// <summary>
    /// Holds the connection settings, the password that keys every signature, and the session id.
    /// Scheduled jobs are given this same instance through their JobDataMap, so they work with the
    /// caller's settings and session.
    /// </summary>
    public class WebService : IWebService
    {
        /// <summary>
        /// This is the only status the helpers treat as success. A 201 or 204 reply leaves their
        /// ref arguments unchanged.
        /// </summary>
        private const int HTTP_OK = 200;
        /// <summary>
        /// Returned without sending anything when GET, PUT, DELETE or a non-exempt POST finds no
        /// session id.
        /// </summary>
        private const int HTTP_NO_PERMISSION = 401;

        /// <summary>
        /// Name of the cookie that carries the session id on each request that sends one.
        /// </summary>
        private const String SESSION_NAME = "Session_ID";

        /// <summary>
        /// Starts empty, so every verb method except the exempt POSTs returns 401 until
        /// POST_SESSION, INIT or SESSION stores an id.
        /// </summary>
        private String m_strSession = "";

        private string m_strAddress;
        public string ADDRESS
        {
            get { return m_strAddress; }
            set { this.m_strAddress = value; }
        }

        private string m_strPort;
        public string PORT
        {
            get { return m_strPort; }
            set { this.m_strPort = value; }
        }

        private string m_strLoginID;
        public string LOGIN_ID
        {
            get { return m_strLoginID; }
            set { this.m_strLoginID = value; }
        }

        /// <summary>
        /// The password itself is never sent. Its bytes key the HMAC in GenerateHttpAuthorization,
        /// so changing it changes every later signature.
        /// </summary>
        private string m_strLoginPW;
        public string LOGIN_PW
        {
            get { return m_strLoginPW; }
            set { this.m_strLoginPW = value; }
        }

        /// <summary>
        /// Setting this directly skips POST_SESSION. Any non-empty value passes the session checks
        /// in the verb methods.
        /// </summary>
        public string SESSION
        {
            get { return m_strSession; }
            set { this.m_strSession = value; }
        }

        ISchedulerFactory sf;
        IScheduler sched;

        /// <summary>
        /// Saved when each job is built so STOP_SERVICE can delete it. A key stays null until
        /// START_SERVICE or a successful user POST_SESSION has run.
        /// </summary>
        JobKey m_ResourceJobKey;
        JobKey m_HeartBeatJobKey;

        public WebService()
        {
            sf = new StdSchedulerFactory();
            // GetScheduler is asynchronous, so .Result blocks the constructor until the scheduler
            // exists. Start is not awaited; jobs scheduled later fire without any further start
            // call.
            sched = sf.GetScheduler().Result;
            sched.Start();
        }
        /// <summary>
        /// Each setting is overwritten only when its argument is non-null and non-empty. For
        /// example, INIT(null, "8080", null, null, null) changes only the port and keeps the
        /// earlier address, login and session. INIT therefore can't clear a value.
        /// </summary>
        public void INIT(String strAddress, String strPort, String strUserID, String strUserPW, String strSession)
        {
            if (strAddress != null && strAddress.Length > 0)
                m_strAddress = strAddress;
            if (strPort != null && strPort.Length > 0)
                m_strPort = strPort;
            if (strUserID != null && strUserID.Length > 0)
                m_strLoginID = strUserID;
            if (strUserPW != null && strUserPW.Length > 0)
                m_strLoginPW = strUserPW;
            if (strSession != null && strSession.Length > 0)
                m_strSession = strSession;
        }

        public void CLEAR_SESSION()
        {
            // This sets null rather than "". The verb methods treat both as no session, but
            // GenerateHttpAuthorization only turns "" into "0". A later exempt POST therefore
            // signs ":" plus the hash with no id in front.
            m_strSession = null;
        }

        /// <summary>
        /// Builds a job that carries the caller's values and this instance, then fires it every 5
        /// seconds, starting now, until STOP_SERVICE deletes it. The identity "ResourceJob" is
        /// fixed, so every call uses the same job key.
        /// </summary>
        public void START_SERVICE(int nType, int nUID, String strName, String strAddress)
        {
            DateTimeOffset startTime = DateTimeOffset.UtcNow;

            // 1. 리소스 상태 갱신 job 생성
            IJobDetail resourceJob = JobBuilder.Create<ResourceJob>().WithIdentity("ResourceJob").Build();
            // 리소스 상태 갱신 job에 정보 세팅
            resourceJob.JobDataMap.Put("Type", nType);
            resourceJob.JobDataMap.Put("UID", nUID);
            resourceJob.JobDataMap.Put("Name", strName);
            resourceJob.JobDataMap.Put("Address", strAddress);
            // Passing this lets the job send requests with the same address, session and signing
            // key as the caller.
            resourceJob.JobDataMap.Put("WebService", this);
            // job 식별자 저장(나중에 스케줄러에서 job을 제거하기 위해 필요)
            m_ResourceJobKey = resourceJob.Key;
            // StartAt(now) with a 5-second RepeatForever schedule means the first run happens as
            // soon as ScheduleJob registers the trigger.
            ITrigger resourceTrigger = TriggerBuilder.Create()
                                .WithIdentity("ResourceTrigger")
                                .StartAt(startTime)
                                .WithSimpleSchedule(x => x
                                    .WithIntervalInSeconds(5)
                                    .RepeatForever())
                                .Build();

            // 리소스 상태 갱신 job을 스케줄러에 등록
            sched.ScheduleJob(resourceJob, resourceTrigger);

            // job, trigger 등록 완료            
        }

        /// <summary>
        /// Deletes the two jobs by their saved keys, then shuts the scheduler down. A Quartz
        /// scheduler that has been shut down can't be started again, so this instance can't run
        /// jobs afterwards.
        /// </summary>
        public void STOP_SERVICE()
        {
            // heartbeat job 삭제
            if (m_HeartBeatJobKey != null)
                sched.DeleteJob(m_HeartBeatJobKey);

            // resource 상태 갱신 job 삭제
            if (m_ResourceJobKey != null)
                sched.DeleteJob(m_ResourceJobKey);

            if (sched != null)
                sched.Shutdown();
        }

        // argument : 요청 url, json으로 반환된 resBuffer, 사용자/컴포넌트 서비스 결정 플래그, 헤더 JSON 타입 플래그
        public int GET(String strURL, ref String strResBuffer, bool bUser, bool bJson)
        {
            // 헤더 서명에 필요한 애플리케이션 ID 스트링
            String strTSM = null;

            // return values
            int nStatusCode = 0;

            Cookie mediaCookie = null;
            Stream resStream = null;
            HttpWebResponse resPonse = null;

            // With no session, nothing is sent, 401 is returned, and strResBuffer keeps the value
            // passed in.
            if (m_strSession == null || m_strSession.Length <= 0)
            {
                return HTTP_NO_PERMISSION;
            }

            // The cast works only for http or https URLs. Any other scheme makes it throw here,
            // before the try block.
            HttpWebRequest requestPtr = (HttpWebRequest)WebRequest.Create(strURL);

            // 미디어게이트웨이 요청에 질의 인증
            requestPtr.Credentials = CredentialCache.DefaultCredentials;

            // 세션 쿠키 추가
            requestPtr.CookieContainer = new CookieContainer();
            // The cookie carries the raw session id. It is attached to the container further down,
            // once the request URI is fixed.
            mediaCookie = new Cookie(SESSION_NAME, m_strSession);

            requestPtr.Method = "GET";
            // The timeout is in milliseconds, so 10 seconds. On a timeout the WebException has no
            // Response, and the method returns 0.
            requestPtr.Timeout = 10000;
            // When bJson is true, the request sends a JSON content type and asks for JSON back.
            // When false, it sets only an XML content type and no Accept header.
            if (bJson)
            {
                requestPtr.ContentType = "application/json;charset=UTF-8";
                requestPtr.Accept = "application/json";
            }
            else
            {
                requestPtr.ContentType = "application/xml;charset=UTF-8";
            }

            // Binding the cookie to RequestUri makes the container send it with this request.
            requestPtr.CookieContainer.Add(requestPtr.RequestUri, mediaCookie);

            // "TSM" for user calls and "TSMC" otherwise; this becomes the first word of the
            // Authorization header.
            if (bUser)
                strTSM = "TSM";
            else
                strTSM = "TSMC";
            // Headers must be in place before GetResponse, because HttpWebRequest rejects header
            // changes once the request has been sent.
            AddAuthorizationHeader(requestPtr, strURL, strTSM);

            try
            {
                // GetResponse throws WebException for error statuses such as 401 or 404. Those
                // codes reach nStatusCode only through the catch block.
                resPonse = (HttpWebResponse)requestPtr.GetResponse();
                resStream = resPonse.GetResponseStream();
                StreamReader streamReader = new StreamReader(resStream);

                strResBuffer = streamReader.ReadToEnd();
                streamReader.Close();

                nStatusCode = (int)resPonse.StatusCode;
            }
            catch (WebException e)
            {
                // An error status is read from e.Response. A failure with no response, such as a
                // timeout, a refused connection or a name lookup failure, leaves the result at 0.
                // Exception types other than WebException are not caught and reach the caller.
                if (e != null && e.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)e.Response).StatusCode;
                    e.Response.Close();
                }
            }
            finally
            {
                //스트림 종료
                if (resPonse != null)
                {
                    // The response is closed before its stream. The stream is then closed again in
                    // case no response object was assigned.
                    resPonse.Close();
                    resPonse = null;
                }

                if (resStream != null)
                {
                    resStream.Close();
                    resStream = null;
                }

                if (mediaCookie != null)
                {
                    mediaCookie = null;
                }
            }

            // The result is a success code, the server's error code, 401 when no session was set,
            // or 0 when no reply arrived.
            return nStatusCode;
        }

        public int POST(String strURL, ref String strResBuffer, byte[] bReqBuffer, bool bUser, bool bJson)
        {
            // 헤더 서명에 필요한 애플리케이션 ID 스트링
            String strTSM = null;

            // return values
            int nStatusCode = 0;

            Cookie mediaCookie = null;
            Stream resStream = null;
            HttpWebResponse resPonse = null;

            // The session check is skipped when the URL contains "/v1/components" or
            // "/V1/Session". The match is case-sensitive and exact, so login and component
            // registration work before a session exists.
            if (!strURL.Contains("/v1/components") && !strURL.Contains("/V1/Session"))
            {
                if (m_strSession == null || m_strSession.Length <= 0)
                {
                    return HTTP_NO_PERMISSION;
                }
            }

            HttpWebRequest requestPtr = (HttpWebRequest)WebRequest.Create(strURL);

            // 미디어게이트웨이 요청에 질의 인증
            requestPtr.Credentials = CredentialCache.DefaultCredentials;

            requestPtr.CookieContainer = new CookieContainer();

            requestPtr.Method = "POST";
            requestPtr.Timeout = 10000;
            if (bJson)
            {
                requestPtr.ContentType = "application/json;charset=UTF-8";
                requestPtr.Accept = "application/json";
            }
            else
            {
                requestPtr.ContentType = "application/xml;charset=UTF-8";
            }

            // The same test as above. Exempt URLs get no session cookie, and KeepAlive false
            // closes the connection after the reply instead of reusing it.
            if (!strURL.Contains("/v1/components") && !strURL.Contains("/V1/Session"))
            {
                // 세션 쿠키 추가
                mediaCookie = new Cookie(SESSION_NAME, m_strSession);
                requestPtr.CookieContainer.Add(requestPtr.RequestUri, mediaCookie);
            }
            else
            {
                requestPtr.KeepAlive = false;
            }

            if (bUser)
                strTSM = "TSM";
            else
                strTSM = "TSMC";
            // Exempt requests are still signed. If the session is "", GenerateHttpAuthorization
            // first replaces it with "0".
            AddAuthorizationHeader(requestPtr, strURL, strTSM);

            try
            {
                // A null or empty body opens no request stream, so the POST goes out with no
                // content. INSERT_REDIS passes null and takes this path.
                if (bReqBuffer != null && bReqBuffer.Length > 0)
                {
                    // The whole body is written and the stream closed before GetResponse, which
                    // then sends the completed request.
                    var streamWriter = requestPtr.GetRequestStream();
                    streamWriter.Write(bReqBuffer, 0, bReqBuffer.Length);
                    streamWriter.Close();
                }

                resPonse = (HttpWebResponse)requestPtr.GetResponse();
                resStream = resPonse.GetResponseStream();
                StreamReader streamReader = new StreamReader(resStream);

                strResBuffer = streamReader.ReadToEnd();
                streamReader.Close();

                nStatusCode = (int)resPonse.StatusCode;
            }
            catch (WebException e)
            {
                // Error handling matches GET: an error status is read from the response, and a
                // failure with no reply leaves 0.
                if (e != null && e.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)e.Response).StatusCode;
                    e.Response.Close();
                }
            }
            finally
            {
                //스트림 종료
                if (resPonse != null)
                {
                    resPonse.Close();
                    resPonse = null;
                }

                if (resStream != null)
                {
                    resStream.Close();
                    resStream = null;
                }

                if (mediaCookie != null)
                {
                    mediaCookie = null;
                }
            }

            return nStatusCode;
        }

        public int PUT(String strURL, ref String strResBuffer, byte[] bReqBuffer, bool bUser, bool bJson)
        {
            // 헤더 서명에 필요한 애플리케이션 ID 스트링
            String strTSM = null;

            // return values
            int nStatusCode = 0;

            Cookie mediaCookie = null;
            Stream resStream = null;
            HttpWebResponse resPonse = null;

            // Unlike POST, PUT has no exempt paths, so PUT_SESSION also needs an existing session.
            if (m_strSession == null || m_strSession.Length <= 0)
            {
                return HTTP_NO_PERMISSION;
            }

            HttpWebRequest requestPtr = (HttpWebRequest)WebRequest.Create(strURL);

            // 미디어게이트웨이 요청에 질의 인증
            requestPtr.Credentials = CredentialCache.DefaultCredentials;

            requestPtr.CookieContainer = new CookieContainer();
            mediaCookie = new Cookie(SESSION_NAME, m_strSession);

            requestPtr.Method = "PUT";
            requestPtr.Timeout = 10000;
            if (bJson)
            {
                requestPtr.ContentType = "application/json;charset=UTF-8";
                requestPtr.Accept = "application/json";
            }
            else
            {
                requestPtr.ContentType = "application/xml;charset=UTF-8";
            }

            requestPtr.CookieContainer.Add(requestPtr.RequestUri, mediaCookie);

            if (bUser)
                strTSM = "TSM";
            else
                strTSM = "TSMC";
            AddAuthorizationHeader(requestPtr, strURL, strTSM);

            try
            {
                // PUT_SESSION passes null, so that request goes out with no body.
                if (bReqBuffer != null && bReqBuffer.Length > 0)
                {
                    var streamWriter = requestPtr.GetRequestStream();
                    streamWriter.Write(bReqBuffer, 0, bReqBuffer.Length);
                    streamWriter.Close();
                }

                resPonse = (HttpWebResponse)requestPtr.GetResponse();
                resStream = resPonse.GetResponseStream();
                StreamReader streamReader = new StreamReader(resStream);

                strResBuffer = streamReader.ReadToEnd();
                streamReader.Close();

                nStatusCode = (int)resPonse.StatusCode;
            }
            catch (WebException e)
            {
                if (e != null && e.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)e.Response).StatusCode;
                    e.Response.Close();
                }
            }
            finally
            {
                //스트림 종료
                if (resPonse != null)
                {
                    resPonse.Close();
                    resPonse = null;
                }

                if (resStream != null)
                {
                    resStream.Close();
                    resStream = null;
                }

                if (mediaCookie != null)
                {
                    mediaCookie = null;
                }
            }

            return nStatusCode;
        }

        public int DELETE(String strURL, bool bUser, bool bJson)
        {
            // 헤더 서명에 필요한 애플리케이션 ID 스트링
            String strTSM = null;

            // return values
            int nStatusCode = 0;

            Cookie mediaCookie = null;
            Stream resStream = null;
            HttpWebResponse resPonse = null;

            if (m_strSession == null || m_strSession.Length <= 0)
            {
                return HTTP_NO_PERMISSION;
            }

            HttpWebRequest requestPtr = (HttpWebRequest)WebRequest.Create(strURL);

            // 미디어게이트웨이 요청에 질의 인증
            requestPtr.Credentials = CredentialCache.DefaultCredentials;

            // 세션 쿠키 추가
            requestPtr.CookieContainer = new CookieContainer();
            mediaCookie = new Cookie(SESSION_NAME, m_strSession);

            requestPtr.Method = "DELETE";
            requestPtr.Timeout = 10000;
            if (bJson)
            {
                requestPtr.ContentType = "application/json;charset=UTF-8";
                requestPtr.Accept = "application/json";
            }
            else
            {
                requestPtr.ContentType = "application/xml;charset=UTF-8";
            }

            requestPtr.CookieContainer.Add(requestPtr.RequestUri, mediaCookie);

            if (bUser)
                strTSM = "TSM";
            else
                strTSM = "TSMC";
            AddAuthorizationHeader(requestPtr, strURL, strTSM);

            try
            {
                // DELETE reads no reply body; the stream is only closed in the finally block.
                resPonse = (HttpWebResponse)requestPtr.GetResponse();
                resStream = resPonse.GetResponseStream();

                nStatusCode = (int)resPonse.StatusCode;

                // A 200 reply to any URL containing "/V1/Session" resets the session to "". Later
                // GET, PUT and DELETE calls then return 401 until the next login, while other
                // success codes keep the session.
                if (nStatusCode == HTTP_OK)
                {
                    if (strURL.Contains("/V1/Session"))
                    {
                        m_strSession = "";
                    }
                }
            }
            catch (WebException e)
            {
                if (e != null && e.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)e.Response).StatusCode;
                    e.Response.Close();
                }
            }
            finally
            {
                //스트림 종료
                if (resPonse != null)
                {
                    resPonse.Close();
                    resPonse = null;
                }

                if (resStream != null)
                {
                    resStream.Close();
                    resStream = null;
                }

                if (mediaCookie != null)
                {
                    mediaCookie = null;
                }
            }

            return nStatusCode;
        }

        private void AddAuthorizationHeader(HttpWebRequest request, String strURL, String strTSM)
        {
            // The local time is converted to UTC before being passed in, so ConvertDateTimeToTimeT
            // always takes its UTC branch from here.
            DateTime timeNow = DateTime.Now;
            // The timestamp is whole seconds since 1970-01-01 UTC, sent both as the x-caldavio-date
            // header and inside the signed string, so both must be built from the same value.
            string time = string.Format("{0}", ConvertDateTimeToTimeT(timeNow.ToUniversalTime()));

            request.Headers.Add("x-caldavio-date", time);
            request.Headers.Add("Authorization", GenerateHttpAuthorization(strTSM, strURL.Substring(strURL.IndexOf('/', 8), strURL.Length - strURL.IndexOf('/', 8)), time));
        }

        // To convert DateTime into epoch time, unixTime
        private long ConvertDateTimeToTimeT(DateTime dt)
        {
            // The epoch is built with Unspecified kind, and subtracting it from a UTC value gives
            // elapsed time since 1970 UTC. For example, 00:01:40 UTC on 1970-01-01 is
            // 1,000,000,000 ticks, divided by 10,000,000 gives 100 seconds, with any fraction
            // truncated.
            TimeSpan totalTS = dt.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0));
            if (dt.Kind == DateTimeKind.Utc)
            {
                return (int)(totalTS.Ticks / TimeSpan.TicksPerSecond);
            }
            else
            {
                // For a local or unspecified time, the zone offset for that date is removed. An
                // offset of +09:00 subtracts 324,000,000,000 ticks, which is 32,400 seconds.
                TimeSpan offsetTS = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
                return (int)((totalTS.Ticks - offsetTS.Ticks) / TimeSpan.TicksPerSecond);
            }
        }

        private String GenerateHttpAuthorization(String strTSM, String strURL, String strTime)
        {
            // This changes the stored session, not a copy. After any signed call with an empty
            // session, m_strSession is "0", and the non-empty checks in the verb methods then
            // pass. A null session doesn't match and stays null.
            if (m_strSession == "")
            {
                m_strSession = "0";
            }

            // StringToSign = URL + ":" + Time
            byte[] strToSign = System.Text.Encoding.Default.GetBytes(strURL + ":" + strTime);
            // The key is the password encoded with Encoding.Default, which depends on the
            // platform, so non-ASCII passwords can give different keys on different machines. If
            // LOGIN_PW was never set, GetBytes(null) throws before the request is sent.
            byte[] key = System.Text.Encoding.Default.GetBytes(m_strLoginPW);
            var hmac = new System.Security.Cryptography.HMACSHA256(key);
            var signature = hmac.ComputeHash(strToSign);                         // SHA256 Hash

            // The HMAC-SHA256 digest is 32 bytes, which becomes 64 lowercase hex characters.
            StringBuilder builder = new StringBuilder(signature.Length * 2);
            foreach (var b in signature)
            {
                builder.AppendFormat("{0:x2}", b);                                     // hmac(KEY, URL+":"+TIME) -> determine variables Hexa
            }

            hmac.Dispose();

            // The header value is the prefix, a space, and Base64 of the UTF-8 text session + ":"
            // + hex. With session "0" and a user call, that is "TSM " followed by Base64 of "0:"
            // and the 64 hex characters.
            return strTSM + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(m_strSession + ":" + builder.ToString()));
        }

        public int POST_SESSION(String strUserID, String strUserPW, Event OnEvent, ref LoginResponse loginRes, bool bUser)
        {
            int nStatus = 0;
            String result = "";
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/Session";

            // The ID and password are stored before the POST because the request's own signature
            // is keyed by this password.
            m_strLoginID = strUserID;
            m_strLoginPW = strUserPW;

            LOGINREQUEST loginReq = new LOGINREQUEST();
            loginReq.ID = strUserID;
            loginReq.IP = 929380422;
            // Service is 3 for user logins and 5 otherwise, and is sent in the XML body built just
            // below.
            if (bUser)
                loginReq.Service = 3;
            else
                loginReq.Service = 5;

            String str = loginReq.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 세션 요청
            nStatus = POST(strURL, ref result, byteArray, bUser, false);

            // Any status other than 200 leaves loginRes and the stored session as they were. By
            // then a session that was "" has already become "0" during signing.
            if (nStatus == HTTP_OK)
            {
                loginRes = LoginResponse.Deserialize(result);
                // The new id replaces any earlier one. Every later request sends it in the cookie
                // and in the signed header.
                m_strSession = loginRes.SessionId;

                // Only user logins get a heartbeat job. Other logins schedule nothing and leave
                // m_HeartBeatJobKey as it was.
                if (bUser)
                {
                    // Heartbeat job 생성
                    DateTimeOffset startTime = DateTimeOffset.UtcNow;
                    // The job and trigger names are fixed, so a second successful user login
                    // replaces the heartbeat job that is still scheduled.
                    IJobDetail heartBeatJob = JobBuilder.Create<HeartBeatJob>().WithIdentity("HeartBeatJob").Build();
                    // heartbeat job 에 정보 세팅
                    heartBeatJob.JobDataMap.Put("OnEvent", OnEvent);
                    heartBeatJob.JobDataMap.Put("WebService", this);
                    // This value is always true, because the code runs only inside the bUser
                    // branch.
                    heartBeatJob.JobDataMap.Put("Type", bUser);

                    // job 식별자 저장
                    m_HeartBeatJobKey = heartBeatJob.Key;

                    // The trigger fires now and then every 5 seconds with no end, until
                    // STOP_SERVICE or the next user login removes the job.
                    ITrigger heartBeatTrigger = TriggerBuilder.Create()
                        .WithIdentity("HeartBeatTrigger")
                        .StartAt(startTime)
                        .WithSimpleSchedule(x => x
                            .WithIntervalInSeconds(5)
                            .RepeatForever())
                        .Build();

                    // heartbeat job을 스케줄러에 등록
                    sched.DeleteJob(heartBeatJob.Key);
                    sched.ScheduleJob(heartBeatJob, heartBeatTrigger);

                    // job, trigger 등록 완료            
                }

            }

            return nStatus;
        }

        public int DELETE_SESSION(Boolean bUser)
        {
            int nStatus = 0;

            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/Session";

            // This uses JSON headers and sends no body. A 200 reply makes DELETE reset the stored
            // session to "".
            nStatus = DELETE(strURL, bUser, true);

            return nStatus;
        }

        public int PUT_SESSION(Boolean bUser)
        {
            int nStatus = 0;
            String result = "";

            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/Session";

            // Sends a bodiless PUT with the current session cookie and signature. The reply body
            // is discarded, and without a session the call returns 401 without sending anything.
            nStatus = PUT(strURL, ref result, null, bUser, true);

            return nStatus;
        }

        public int POST_MEDIAGATEWAY(MEDIAGATEWAY mediagateway, ref RESULT result, bool bUser)
        {
            int nStatus = 0;
            String strResult = "";

            // The body is XML. result is replaced only on a 200 reply; otherwise it keeps what the
            // caller passed in.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway?Type=certify";

            var str = mediagateway.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 미디어게이트웨이 생성
            nStatus = POST(strURL, ref strResult, byteArray, bUser, false);

            if (nStatus == HTTP_OK)
            {
                result = RESULT.Deserialize(strResult);
            }

            return nStatus;
        }

        public int PUT_MEDIAGATEWAY(long nUID, MEDIAGATEWAY mediagateway, bool bUser)
        {
            int nStatus = 0;
            // The caller's object is changed before serializing, so the body and the query carry
            // the same id, and the caller sees the new UID afterwards.
            mediagateway.UID = nUID;
            String result = "";

            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway?Type=update&MediaGatewayID=" + nUID;

            var str = mediagateway.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 미디어게이트웨이 정보 갱신
            nStatus = PUT(strURL, ref result, byteArray, bUser, false);

            return nStatus;
        }

        public int GET_MEDIAGATEWAY(long nUID, ref MEDIAGATEWAY mediagateway, bool bUser)
        {
            int nStatus = 0;

            // If the status is not 200, mediagateway stays as the caller passed it, so callers
            // must check the returned status before using it.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway?Type=0&UnitID=" + nUID;

            String result = "";

            // 미디어게이트웨이 정보 조회
            nStatus = GET(strURL, ref result, bUser, false);

            if (nStatus == HTTP_OK)
            {
                mediagateway = MEDIAGATEWAY.Deserialize(result);
            }

            return nStatus;
        }

        public int DELETE_MEDIAGATEWAY(long nUID, bool bUser)
        {
            int nStatus = 0;

            // This is the same URL as GET_MEDIAGATEWAY, sent with DELETE and XML headers.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway?Type=0&UnitID=" + nUID;

            // 미디어게이트웨이 정보 삭제
            nStatus = DELETE(strURL, bUser, false);

            return nStatus;
        }

        public int POST_DEVICE(long nMGUID, DEVICEINFO deviceInfo, ref RESULT result, bool bUser)
        {
            int nStatus = 0;
            String strResult = "";

            // The gateway id goes in the query, which is also part of the signed path. result is
            // set only on 200.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway/Device?MediaGatewayID=" + nMGUID;

            var str = deviceInfo.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 디바이스 생성
            nStatus = POST(strURL, ref strResult, byteArray, bUser, false);

            if (nStatus == HTTP_OK)
            {
                result = RESULT.Deserialize(strResult);
            }

            return nStatus;
        }

        public int PUT_DEVICE(long nMGUID, long nDeviceUID, DEVICEINFO deviceInfo, bool bUser)
        {
            int nStatus = 0;
            String result = "";

            // Both ids go in the query string. The body is the serialized device, and the reply
            // body is discarded.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway/Device?MediaGatewayID=" + nMGUID + "&DeviceID=" + nDeviceUID;

            var str = deviceInfo.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 디바이스 정보 갱신
            nStatus = PUT(strURL, ref result, byteArray, bUser, false);

            return nStatus;
        }

        public int GET_DEVICE(long nUID, ref DEVICEINFO deviceInfo, bool bUser)
        {
            int nStatus = 0;

            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway/Device?Type=0&UnitID=" + nUID;

            String result = "";

            // 디바이스 정보 조회
            nStatus = GET(strURL, ref result, bUser, false);

            if (nStatus == HTTP_OK)
            {
                deviceInfo = DEVICEINFO.Deserialize(result);
            }

            return nStatus;
        }

        public int DELETE_DEVICE(long nUID, bool bUser)
        {
            int nStatus = 0;

            // Passing true only switches the content-type and Accept headers, because DELETE sends
            // no body and reads none.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/MediaGateway/Device?Type=0&UnitID=" + nUID;

            // 디바이스 정보 삭제
            nStatus = DELETE(strURL, bUser, true);

            return nStatus;
        }

        public int INSERT_RESOURCE(ResourceInfoList resource, Boolean bUser)
        {
            int nStatus = 0;
            String strResult = "";

            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/v2/monitoring";

            // This body is JSON from Newtonsoft, unlike the XML bodies elsewhere, and bJson true
            // sets matching headers. The reply body is discarded.
            var str = JsonConvert.SerializeObject(resource);
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // post monitoring
            nStatus = POST(strURL, ref strResult, byteArray, bUser, true);

            return nStatus;
        }

        public int GET_RESOURCE(String strType, ref ResourceInfoList resourceInfoList, Boolean bUser)
        {
            int nStatus = 0;

            // strType is appended as a path segment without escaping, and the signed path includes
            // it exactly as given.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/v2/monitoring/" + strType;

            String result = "";

            // 리소스 정보 조회
            nStatus = GET(strURL, ref result, bUser, true);

            if (nStatus == HTTP_OK)
            {
                resourceInfoList = JsonConvert.DeserializeObject<ResourceInfoList>(result);
            }

            return nStatus;
        }

        public int INSERT_REDIS(Boolean bUser)
        {
            int nStatus = 0;
            String strResult = "";

            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/v2/timeseries/guage";

            // post monitoring
            nStatus = POST(strURL, ref strResult, null, bUser, true);

            return nStatus;
        }

        public int GET_REDIS(ref String buffer, Boolean bUser)
        {
            int nStatus = 0;

            // The uid query value is fixed in this overload; the overload below takes it from
            // nUID.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/v2/timeseries/guage?uid=10:CPU_USAGE";

            String result = "";

            // 리소스 정보 조회
            nStatus = GET(strURL, ref result, bUser, true);

            if (nStatus == HTTP_OK)
            {
                buffer = result;
            }

            return nStatus;
        }

        public int GET_REDIS(long nUID, ref String buffer, Boolean bUser)
        {
            int nStatus = 0;

            // buffer receives the raw JSON text only on 200; otherwise it keeps its earlier value.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/v2/monitoring/mediagateway/timeseries?uid=" + nUID + "&interval=minute&count=5";

            String result = "";

            // 리소스 정보 조회
            nStatus = GET(strURL, ref result, bUser, true);

            if (nStatus == HTTP_OK)
            {
                buffer = result;
            }

            return nStatus;
        }

        public int POST_COMPONENT(Component component, ref RESULT result, Boolean bUser)
        {
            int nStatus = 0;
            String strResult = "";

            // This URL contains "/v1/components", so POST skips the session check and the cookie
            // but still signs the request, possibly with session "0".
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/v1/components";

            var str = component.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 컴포넌트 등록 or 상태 변경 요청
            nStatus = POST(strURL, ref strResult, byteArray, bUser, false);

            if (nStatus == HTTP_OK)
            {
                result = RESULT.Deserialize(strResult);
            }

            return nStatus;
        }

        public int POST_EVENT(HAUtility.EventMessage eventmsg, bool bUser)
        {
            int nStatus = 0;
            String strResult = "";

            // Only the status is returned. The reply body read into strResult is discarded.
            String strURL = "http://" + m_strAddress + ":" + m_strPort + "/V1/Workflow/Event";

            var str = eventmsg.Serialize();
            byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(str);

            // 이벤트 메시지 전송
            nStatus = POST(strURL, ref strResult, byteArray, bUser, false);

            return nStatus;
        }
    }
}
