/*
 * Builds and sends JSON HTTP requests for one TS to a web server, and turns the outcomes into
 * integer result codes. SetWebServerInfo supplies the host and port. SetTSInfo or a successful
 * RegisterTStoSM supplies the OID and UID that AddAuthorizationHeader signs each request with, so
 * one of them must run first if requests are to carry authorization. Each public method builds a
 * URL under /transaction/caldavio and calls one of four private senders, which differ in HTTP
 * method, timeout and how they read the response. Failures then become ERR_SOCKET_ERROR; only
 * registration keeps 409 and 403 apart.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using LogLib;
using static DllTSMan.JSonSchema;
using CommonLib;
using System.Collections.Generic;

namespace DllTSMan
{
    /// <summary>
    /// Holds the connection and signing state for one TS; WebServiceManager creates one instance
    /// per key.
    /// </summary>
    class WebServiceImplementation
    {
        /// <summary>
        /// Port used in every URL this class builds. Each sender also compares it with the
        /// responding address's port to decide whether to read the response body.
        /// </summary>
        private int m_nV1Port;
        private String m_WebServerURL = "";
        /// <summary>
        /// Colon-separated OID. While it is empty, AddAuthorizationHeader adds no headers.
        /// </summary>
        private String m_strTS_OID = "";
        /// <summary>
        /// Its string form is encrypted into the signing password and is also passed to the
        /// authorization generator. Registration replaces it with the UID from the response.
        /// </summary>
        private Guid m_nTSUid = Guid.Empty;
        private Guid m_nSystemUID = Guid.Empty;

        /// <summary>
        /// Set only by a successful RegisterTStoSM.
        /// </summary>
        private String m_strSessionID = "";

        /// <summary>
        /// Raw HTTP status codes that are returned as result codes without mapping, so callers see
        /// 409 or 403 rather than a RES_CODE value.
        /// </summary>
        private const int ERR_ANOTHER_SM_REGISTER = 409;
        private const int ERR_FORBIDDEN = 403;

        private WebServiceImplementation()
        {
            
        }

        public WebServiceImplementation(Guid nSMkey)
        {
        }

        ~WebServiceImplementation()
        {
            Release();
        }

        public void Release()
        {
        }

        public void SetWebServerInfo(String URL, int nPort)
        {
            m_WebServerURL = URL;
            m_nV1Port = nPort;
        }

        /// <summary>
        /// Replaces the UID and OID that AddAuthorizationHeader signs with; nSystemUID is only
        /// stored.
        /// </summary>
        public void SetTSInfo(Guid nTSUid, String strTSOid, Guid nSystemUID)
        {
            m_nTSUid = nTSUid;
            m_nSystemUID = nSystemUID;

            // Joins the first 12 characters in pairs with colons, e.g. "0123456789AB" becomes
            // "01:23:45:67:89:AB". Characters past the 12th are dropped, and a string shorter than
            // 12 throws IndexOutOfRangeException.
            char[] arrayStr = strTSOid.ToCharArray();

            String strOID = String.Format("{0}{1}:{2}{3}:{4}{5}:{6}{7}:{8}{9}:{10}{11}",
                arrayStr[0],
                arrayStr[1],
                arrayStr[2],
                arrayStr[3],
                arrayStr[4],
                arrayStr[5],
                arrayStr[6],
                arrayStr[7],
                arrayStr[8],
                arrayStr[9],
                arrayStr[10],
                arrayStr[11]);
            m_strTS_OID = strOID;
        }

    /// <summary>
    /// Registers by POST with the serialized content. On success it adopts the OID, UID and session
    /// ID from the response, so later requests are signed with the identity the server returned,
    /// not the one from SetTSInfo.
    /// </summary>
    public Res_RegisterTStoSM RegisterTStoSM(ref int resCode, RegisterTStoSM content)
    {
        String strResBuffer = "";
        String strContentBuffer = "";

        // Cleared before the request so that a failed registration leaves no old session ID
        // behind.
        m_strSessionID = "";

        strContentBuffer = JsonConvert.SerializeObject(content);

        resCode = WebServerRequestForRegister(
            @"http://" + m_WebServerURL + ":" + m_nV1Port + "/transaction/caldavio/registration", ref strResBuffer, strContentBuffer, false);
        // WebServerRequestForRegister returns OK, 409, 403 or ERR_CALDAVIO_HTTP_ERROR. Here 409
        // and 403 pass through unchanged, and every other failure, an empty body included, becomes
        // ERR_SOCKET_ERROR. Each failure returns an empty result object.
        if (resCode != (int)CommonLib.RES_CODE.RES_CODE_OK)
        {
            if (resCode == ERR_ANOTHER_SM_REGISTER)
            {
                resCode = ERR_ANOTHER_SM_REGISTER;
                return new Res_RegisterTStoSM();
            }
            else if (resCode == ERR_FORBIDDEN)
            {
                resCode = ERR_FORBIDDEN;
                return new Res_RegisterTStoSM();
            }

            // Native SDK가 다루는 오류 코드
            resCode = (int)CommonLib.RES_CODE.ERR_SOCKET_ERROR;
            return new Res_RegisterTStoSM();
        }

        // Only reached with a non-empty body, because an empty one already failed in the sender.
        Res_RegisterTStoSM res = JsonConvert.DeserializeObject<Res_RegisterTStoSM>(strResBuffer);

        // Stored exactly as returned, without the pair-and-colon formatting that SetTSInfo
        // applies.
        m_strTS_OID = res.OID;
        m_nTSUid = new Guid(res.UID);
        m_strSessionID = res.SessionID;

        return res;
    }

    /// <summary>
    /// Sends a GET with a 5 second timeout and does nothing with the body; only resCode reports the
    /// outcome. WebServerRequest_TSStatus has no empty-body check, so an empty successful response
    /// still counts as OK.
    /// </summary>
    public void GetTSStatus(ref int resCode)
    {
        String strResBuffer = "";

        resCode = WebServerRequest_TSStatus(@"http://" + m_WebServerURL + ":" + m_nV1Port + "/transaction/caldavio/query/status", ref strResBuffer, false);
        if (resCode != (int) CommonLib.RES_CODE.RES_CODE_OK)
        {
            // Native SDK가 다루는 오류 코드
            resCode = (int) CommonLib.RES_CODE.ERR_SOCKET_ERROR;
        }

    }

    /// <summary>
    /// Sends a GET for one device's status through the three-argument sender, with bDelete false
    /// and a 10 second timeout, and expects a JSON array of TSStatusItem in the body.
    /// </summary>
    public Res_TSStatus GetTSChildDeviceStatus(ref int resCode, Guid nDeviceUID)
    {
        String strResBuffer = "";

        resCode = WebServerRequest(@"http://" + m_WebServerURL + ":" + m_nV1Port + "/transaction/caldavio/query/status/" + nDeviceUID.ToString(), ref strResBuffer, false);
        if (resCode != (int) CommonLib.RES_CODE.RES_CODE_OK)
        {
            // Native SDK가 다루는 오류 코드
            resCode = (int)CommonLib.RES_CODE.ERR_SOCKET_ERROR;
            return new Res_TSStatus();
        }

        TSStatusItem[] tsStatusItem = JsonConvert.DeserializeObject<TSStatusItem[]>(strResBuffer);

        // Copies the deserialized items into a new array of the same length held by res.
        Res_TSStatus res = new Res_TSStatus();
        res.TSStatusItemInfo = new TSStatusItem[tsStatusItem.Length];
        tsStatusItem.CopyTo(res.TSStatusItemInfo, 0);
        return res;
    }



    /// <summary>
    /// Posts the serialized command through the four-argument sender. On the V1 port that sender
    /// keeps the status name instead of the body, so only success or failure reaches here. Any
    /// failure, 409 and 403 included, becomes ERR_SOCKET_ERROR.
    /// </summary>
    public int TsCommand(TsCommand content)
    {
        String strResBuffer = "";
        String strContentBuffer = "";

        strContentBuffer = JsonConvert.SerializeObject(content);

        int resCode = WebServerRequest(
            @"http://" + m_WebServerURL + ":" + m_nV1Port + "/transaction/caldavio/command", ref strResBuffer, strContentBuffer, false);
        if (resCode != (int)CommonLib.RES_CODE.RES_CODE_OK)
        {
            // Native SDK가 다루는 오류 코드
            resCode = (int)CommonLib.RES_CODE.ERR_SOCKET_ERROR;
        }

        return resCode;
    }

    /// <summary>
    /// Sends a registration body as POST, or as PUT when bUpdate is true, with a 10 second timeout.
    /// It returns RES_CODE_OK, the raw HTTP 409 or 403, or ERR_CALDAVIO_HTTP_ERROR.
    /// </summary>
    private int WebServerRequestForRegister(String strURL, ref String strResponseBuffer, String strContentBuffer, bool bUpdate)
    {
        int nResCode = (int)CommonLib.RES_CODE.RES_CODE_OK;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
        HttpWebResponse response = null;
        Stream resStream = null;

        request.Credentials = CredentialCache.DefaultCredentials;

        request.ContentType = "application/json;charset=UTF-8";   // application/x-www-form-urlencoded
        request.Accept = "application/json";

        // ContentLength must equal the number of bytes written later. An empty string gives 0, and
        // then no body is written.
        byte[] content = Encoding.UTF8.GetBytes(strContentBuffer);
        if (content == null)
        {
            request.ContentLength = 0;
        }
        else
        {
            request.ContentLength = content.Length;
        }

        // 10 second limit. The four-argument sender allows 20 seconds and the status sender 5.
        request.Timeout = 10000;

        // Headers are added before GetRequestStream or GetResponse, because HttpWebRequest rejects
        // header changes once the request has started.
        AddAuthorizationHeader(request, strURL);

        if (bUpdate == true)
        {
            request.Method = "PUT";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }
        else
        {
            request.Method = "POST";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }

        try
        {
            if (content != null)
            {
                if (request.ContentLength > 0)
                {
                    Stream streamOut = request.GetRequestStream();
                    streamOut.Write(content, 0, content.Length);
                    streamOut.Close();
                }
            }
            
            // GetResponse throws WebException for non-success HTTP statuses and for timeouts; the
            // catch below turns these into result codes.
            response = (HttpWebResponse)request.GetResponse();

            // URLs from this class always carry m_nV1Port, so this branch runs unless the response
            // came from another address. A PUT keeps only the status name, such as "OK"; a POST
            // reads the whole body for RegisterTStoSM to deserialize.
            if (request.Address.Port == m_nV1Port)
            {
                // V1이면
                if (request.Method == "PUT")
                {
                    // 수정은 응답된 값을 확인하지 말고 에러 처리하지 않는다.
                    strResponseBuffer = string.Format("{0}", response.StatusCode);
                }
                else
                {
                    resStream = response.GetResponseStream();

                    var sr = new StreamReader(resStream);

                    strResponseBuffer = sr.ReadToEnd();
                    sr.Close();
                }
            }
            else
            {
                resStream = response.GetResponseStream();

                var sr = new StreamReader(resStream);
                
                strResponseBuffer = sr.ReadToEnd();
                sr.Close();
            }

            response.Close();

            if (resStream != null)
                resStream.Close();
        }
        catch (WebException e)
        {
            if (response != null) response.Close();
            if (resStream != null) resStream.Close();

     		// 로그 남긴다.
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("####[{0}]{1} : {2} ", request.Method, strURL, e.Message), SUB_LOG_TYPE.SUB_ERROR);

            int error_code = 0;
            // e.Response is null on timeouts and connection failures, which fall through to the
            // generic HTTP error code.
            if (e.Response != null)
            {
                error_code = (int)(((HttpWebResponse)e.Response).StatusCode);

                if (error_code == ERR_ANOTHER_SM_REGISTER)
                {
                    return ERR_ANOTHER_SM_REGISTER;
                }
                else if (error_code == ERR_FORBIDDEN)
                {
                    return ERR_FORBIDDEN;
                }
            }

            return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
        }

        // A successful status with an empty body still fails here, because the caller deserializes
        // this buffer.
        if (strResponseBuffer.Length == 0)
        {
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SUB_ERROR);
            return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
        }

        return nResCode;
    }

    /// <summary>
    /// Works like the registration sender except for a 20 second timeout. On the V1 port it stores
    /// the status name (for example "OK") instead of the body for both PUT and POST. That name is
    /// never empty, so the length check below passes for any successful response on that port.
    /// </summary>
    private int WebServerRequest(String strURL, ref String strResponseBuffer, String strContentBuffer, bool bUpdate)
    {
        int nResCode = (int)CommonLib.RES_CODE.RES_CODE_OK;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
        HttpWebResponse response = null;
        Stream resStream = null;

        request.Credentials = CredentialCache.DefaultCredentials;

        request.ContentType = "application/json;charset=UTF-8";   // application/x-www-form-urlencoded
        request.Accept = "application/json";

        byte[] content = Encoding.UTF8.GetBytes(strContentBuffer);
        if(content == null)
        {
            request.ContentLength = 0;
        }
        else
        {
            request.ContentLength = content.Length;
        }
        
        request.Timeout = 20000;

        AddAuthorizationHeader(request, strURL);

        if (bUpdate == true)
        {
            request.Method = "PUT";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
                string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }
        else
        {
            request.Method = "POST";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
                string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }

        try
        {
            if (content != null)
            {
                if (request.ContentLength > 0)
                {
                    Stream streamOut = request.GetRequestStream();
                    streamOut.Write(content, 0, content.Length);
                    streamOut.Close();
                }
            }
            
            response = (HttpWebResponse)request.GetResponse();

            if (request.Address.Port == m_nV1Port)
            {
                // V1이면
                if (request.Method == "PUT")
                {
                    // 수정은 응답된 값을 확인하지 말고 에러 처리하지 않는다.
                    strResponseBuffer = string.Format("{0}", response.StatusCode);
                }
                else
                {
                    strResponseBuffer = string.Format("{0}", response.StatusCode);
                }
            }
            else
            {
                resStream = response.GetResponseStream();

                var sr = new StreamReader(resStream);

                strResponseBuffer = sr.ReadToEnd();
                sr.Close();
            }

            response.Close();

            if (resStream != null)
                resStream.Close();
        }
        catch (WebException e)
        {
            if (response != null) response.Close();
            if (resStream != null) resStream.Close();


            // 로그 남긴다.
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("####[{0}]{1} : {2} ", request.Method, strURL, e.Message), SUB_LOG_TYPE.SUB_ERROR);

            int error_code = 0;
            // 409 and 403 come back as raw codes, but TsCommand, the caller in this class, still
            // turns them into ERR_SOCKET_ERROR.
            if (e.Response != null)
            {
                error_code = (int)(((HttpWebResponse)e.Response).StatusCode);

                if (error_code == ERR_ANOTHER_SM_REGISTER)
                {
                    return ERR_ANOTHER_SM_REGISTER;
                }
                else if(error_code == ERR_FORBIDDEN)
                {
                    return ERR_FORBIDDEN;
                }
            }

            return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
        }

        if (strResponseBuffer.Length == 0)
        {
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
				string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SUB_ERROR);
			return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
		}

        return nResCode;
    }

    /// <summary>
    /// Sends a GET with no body, or a DELETE when bDelete is true, with a 10 second timeout. Unlike
    /// the senders that write a body, it turns every WebException, 409 and 403 included, into
    /// ERR_CALDAVIO_HTTP_ERROR.
    /// </summary>
    private int WebServerRequest(String strURL, ref String strResponseBuffer, bool bDelete)
    {
        int nResCode = (int)CommonLib.RES_CODE.RES_CODE_OK;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
        HttpWebResponse response = null;
        Stream resStream = null;

        request.Credentials = CredentialCache.DefaultCredentials;

        request.ContentType = "application/json;charset=UTF-8";   // application/x-www-form-urlencoded
        request.Accept = "application/json";

        request.Timeout = 10000;

        AddAuthorizationHeader(request, strURL);

        if (bDelete == true)
        {
            request.Method = "DELETE";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
                string.Format("[CALDAVIO]DELEETE URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }
        else
        {
            request.Method = "GET";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
                string.Format("[CALDAVIO]SELECT URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }

        try
        {
            response = (HttpWebResponse)request.GetResponse();

            // On the V1 port a DELETE keeps only the status name, while a GET reads the body.
            if (request.Address.Port == m_nV1Port)
            {
                // V1이면
                if (request.Method == "DELETE")
                {
                    // 삭제는 응답된 값을 확인하지 말고 에러 처리하지 않는다.
                    strResponseBuffer = string.Format("{0}", response.StatusCode);
                }
                else
                {
                    resStream = response.GetResponseStream();

                    var sr = new StreamReader(resStream);

                    strResponseBuffer = sr.ReadToEnd();
                    sr.Close();
                }
            }
            else
            {
                resStream = response.GetResponseStream();

                var sr = new StreamReader(resStream);

                strResponseBuffer = sr.ReadToEnd();
                sr.Close();
            }

            response.Close();

            if (resStream != null)
                resStream.Close();
        }
        catch (WebException e)
        {
            if (response != null) response.Close();
            if (resStream != null) resStream.Close();


            // 로그 남긴다.
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("####[{0}]{1} : {2} ", request.Method, strURL, e.Message), SUB_LOG_TYPE.SUB_ERROR);
           
            return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
        }

        // An empty GET body counts as a failure, so GetTSChildDeviceStatus never deserializes an
        // empty string.
        if (strResponseBuffer.Length == 0)
        {
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
				string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.SUB_ERROR);
			return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
		}

        return nResCode;
    }

    /// <summary>
    /// Same as the three-argument sender but with a 5 second timeout and no empty-body check, so
    /// any successful status returns OK whatever the body holds.
    /// </summary>
    private int WebServerRequest_TSStatus(String strURL, ref String strResponseBuffer, bool bDelete)
    {
        int nResCode = (int)CommonLib.RES_CODE.RES_CODE_OK;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
        HttpWebResponse response = null;
        Stream resStream = null;

        request.Credentials = CredentialCache.DefaultCredentials;

        request.ContentType = "application/json;charset=UTF-8";   // application/x-www-form-urlencoded
        request.Accept = "application/json";

        request.Timeout = 5000;

        AddAuthorizationHeader(request, strURL);

        if (bDelete == true)
        {
            request.Method = "DELETE";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
                string.Format("[CALDAVIO]DELEETE URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }
        else
        {
            request.Method = "GET";

            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this, 
                string.Format("[CALDAVIO]SELECT URL: {0}", strURL), SUB_LOG_TYPE.SUB_INFO);
        }

        try
        {
            response = (HttpWebResponse)request.GetResponse();

            if (request.Address.Port == m_nV1Port)
            {
                // V1이면
                if (request.Method == "DELETE")
                {
                    // 삭제는 응답된 값을 확인하지 말고 에러 처리하지 않는다.
                    strResponseBuffer = string.Format("{0}", response.StatusCode);
                }
                else
                {
                    resStream = response.GetResponseStream();

                    var sr = new StreamReader(resStream);

                    strResponseBuffer = sr.ReadToEnd();
                    sr.Close();
                }
            }
            else
            {
                resStream = response.GetResponseStream();

                var sr = new StreamReader(resStream);

                strResponseBuffer = sr.ReadToEnd();
                sr.Close();
            }

            response.Close();

            if (resStream != null)
                resStream.Close();
        }
        catch (WebException e)
        {
            if (response != null) response.Close();
            if (resStream != null) resStream.Close();

            // 로그 남긴다.
            LogManager.OutputDebugString((int)LOG_CLASS.LOG_EXAM_MAN, this,
                string.Format("####[{0}]{1} : {2} ", request.Method, strURL, e.Message), SUB_LOG_TYPE.SUB_ERROR);

           
            return (int)CommonLib.RES_CODE.ERR_CALDAVIO_HTTP_ERROR;
        }

        return nResCode;
    }

        /// <summary>
        /// Adds the x-caldavio-date and Authorization headers. Until an OID has been set by SetTSInfo or
        /// registration, requests go out without them.
        /// </summary>
        private void AddAuthorizationHeader(HttpWebRequest request, String strURL)
        {
            if (m_strTS_OID.Length == 0)
            {
                return;
            }

            // Local time is converted to UTC below, so the value is the same whatever the
            // machine's time zone.
            DateTime TimeRequest = DateTime.Now;
            // The timestamp is UTC time_t seconds. The same string goes into both the x-caldavio-date
            // header and the signature, so the two always match.
            String strTimeT = string.Format("{0}", CommUtil.ConvertDateTimeToTimeT(TimeRequest.ToUniversalTime()));

            String strPWEnc = "";
            
            // The signing password is the encrypted TS UID string written as uppercase hex with no
            // separators. For example, the bytes 0x0A 0xFF give "0A-FF" from BitConverter and then
            // "0AFF".
            StrongPW cpw = new StrongPW();
            byte[] bytePWEnc = cpw.EncryptPW(m_nTSUid.ToString());
            String strPWTriple = BitConverter.ToString(bytePWEnc);
            strPWEnc = strPWTriple.Replace("-", "");
            StrongPW cpw2 = new StrongPW();

            request.Headers.Add("x-caldavio-date", strTimeT);

            request.Headers.Add("Authorization",
                CommUtil.GenerateHttpAuthorization_V2("TS", strPWEnc,
                    strURL.Substring(strURL.IndexOf('/', 8), strURL.Length - (strURL.IndexOf('/', 8))),
                    strTimeT, m_strTS_OID, m_nTSUid.ToString()));

        }
    }
}
