/*
 * Sends JSON HTTP requests with HttpWebRequest and turns each outcome into an integer result code.
 * Most methods follow one path. They refuse to run when the m_strSessionVal field is null or
 * empty, then build the request with JSON headers, a timeout and the header from
 * AddAuthorizationHeader, write any byte body and call GetResponse. The reply goes back through
 * the ref strResponseBuffer, either as the body text or as the name of the HTTP status; the
 * method, and sometimes whether the target port equals m_nV1Port, decides which. A WebException,
 * which GetResponse also raises for error statuses, is logged and mapped to a WEB_SERVER_ERROR
 * value, and some methods read the HTTP status inside it to choose a more specific code.
 */
using System;

using CommonLib;

using System.Net;
using System.IO;

using LogLib;


namespace DllDataMan
{
    public partial class WebServiceImplementation
    {
        //2013.11.03 - Json파일 웹서비스 함수 추가
        public int WebServerRequest_JSON(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
        {
            // Returns before any network work when the session value is missing. Null and empty
            // both give E_CODE_CALDAVIO_UNAUTHORIZED from RESULT_CODE, while later failures come
            // from WEB_SERVER_ERROR, so callers receive codes from two enums. The request goes out
            // as PUT when bUpdate is true and as POST otherwise.
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;

            // nRet is never changed below, so every successful path returns
            // (int)RES_CODE.RESULT_SUCCESS and every failure returns a value from another enum.
            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            // WebRequest.Create picks the handler from the URL scheme, so the cast holds for http
            // and https. A URL with another scheme, or one that cannot be parsed, throws here,
            // outside the try block, and the exception reaches the caller.
            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            // DefaultCredentials supplies the process's Windows identity if the server answers
            // with an integrated-authentication challenge. The explicit header is added separately
            // by AddAuthorizationHeader.
            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            // The body is declared as UTF-8 JSON, but the bytes in strContent are sent unchanged,
            // so the caller must already have encoded them as UTF-8.
            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            // Accept asks for a JSON reply; nothing below checks the content type the server
            // actually returns.
            oHttpWebRequest.Accept = "application/json";

            // ContentLength must be fixed before GetRequestStream is called. A null array and an
            // empty array both give 0, and then no body is written, so the PUT or POST goes out
            // empty. Example: a 250-byte array sets ContentLength to 250, and exactly those 250
            // bytes are written inside the try block.
            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            // Timeout is in milliseconds: 10 * 1000 is ten seconds. It bounds GetRequestStream and
            // GetResponse; reading the reply body afterwards is governed by ReadWriteTimeout
            // instead.
            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            // Headers can no longer change once the request stream or the response has been
            // requested, so this call has to stay before the try block.
            AddAuthorizationHeader(oHttpWebRequest, strURL);

            // Only the HTTP method and the log text depend on bUpdate; the body and headers are
            // the same for insert and update.
            if (bUpdate == true)
            {
                oHttpWebRequest.Method = "PUT";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]UPDATE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "POST";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]INSERT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                // Writing happens only when there is a body. Closing the request stream completes
                // the body before GetResponse waits for the reply.
                if (strContent != null && oHttpWebRequest.ContentLength > 0)
                {
                    // GetRequestStream opens the connection and can itself throw WebException, for
                    // example on timeout or refused connection; the catch below handles that case
                    // too.
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }

                // GetResponse throws WebException for 4xx and 5xx statuses as well as for network
                // failures. Reaching the next line therefore means the server returned a non-error
                // status.
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();

                //2013.12.02 - PUT메소드는 ResponseStream이 없다.(이유는 ?)
                if(oHttpWebRequest.Address.Port == m_nV1Port)
                {
                    // Address is the final URI after any automatic redirect, so the port test
                    // looks at the server that actually answered. On the m_nV1Port port a PUT
                    // keeps only the status name: Created formats as "Created" and OK as "OK".
                    // Every other case, including a POST on that port, reads the whole body as
                    // text.
                    if(oHttpWebRequest.Method == "PUT")
                    {
                        strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);
                    }
                    else
                    {
                        // StreamReader decodes as UTF-8 with byte-order-mark detection, whatever
                        // charset the server declares. Closing the reader also closes oDataStream.
                        oDataStream = oHttpWebResponse.GetResponseStream();

                        StreamReader oStreamReader = new StreamReader(oDataStream);
                        strResponseBuffer = oStreamReader.ReadToEnd();
                        oStreamReader.Close();
                    }
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                // Closing the response releases its connection for reuse. oDataStream is still
                // null when only the status name was taken, hence the null check.
                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                // oHttpWebResponse is still null here if GetResponse itself threw.
                // webExcep.Response holds the error reply, such as a 404 page, and is closed
                // separately so its connection is released. strResponseBuffer keeps whatever value
                // the caller passed in, because no assignment ran.
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (webExcep.Response != null)
                {
                    webExcep.Response.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                // Every WebException, whether a timeout, a refused connection or an error status,
                // collapses into E_SERVER_UNAVAILABLE, so a 404 and an unreachable host look the
                // same to the caller. Exceptions of other types are not caught and propagate.
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            // An empty body also counts as failure: a POST whose reply has no content returns
            // E_SERVER_UNAVAILABLE even though the server answered. A status name is never empty,
            // so the PUT path on the m_nV1Port port always passes this test.
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        //2014.07.23 - PUT후에 Response가 없을 때 StatusCode를 구하는 메소드 추가.
        public int WebServerRequest_JSON_STATUSCODE(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
        {
            // Setup matches WebServerRequest_JSON. The difference is that the reply body is never
            // read: strResponseBuffer always receives the status name, on every port and for both
            // PUT and POST.
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            oHttpWebRequest.Timeout = 10 * 1000; 

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            if (bUpdate == true)
            {
                oHttpWebRequest.Method = "PUT";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]UPDATE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "POST";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]INSERT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                if (strContent != null && oHttpWebRequest.ContentLength > 0)
                {
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }               

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
        
                // The value is the HttpStatusCode enum name, not the number. A 201 reply stores
                // "Created" and a 204 reply stores "NoContent", so the empty-result check below
                // does not fail on this path.
                strResponseBuffer = string.Format("{0}",oHttpWebResponse.StatusCode);              

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                // Error statuses are not inspected. The attached response is only closed, so 4xx,
                // 5xx and timeouts all return E_SERVER_UNAVAILABLE.
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (webExcep.Response != null)
                {
                    webExcep.Response.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;

            }
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        //2013.12.13 - json File Delete에 이용하기 위하여 새로 생성
        public int WebServerRequest_JSON2(string strURL, ref string strResponseBuffer, byte[] strContent, bool bDelete)
        {
            // Works like WebServerRequest_JSON, except that bDelete chooses DELETE instead of PUT,
            // with POST as the alternative.
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            // A DELETE can carry a body here: when strContent is non-empty, its bytes are written
            // exactly as for POST.
            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            if (bDelete == true)
            {
                oHttpWebRequest.Method = "DELETE";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]UPDATE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "POST";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]INSERT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                if (strContent != null && oHttpWebRequest.ContentLength > 0)
                {
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }               

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                // Method can only be DELETE or POST in this method, so the PUT test does not
                // match, and the body text is read on every port.
                if (oHttpWebRequest.Address.Port == m_nV1Port)
                {
                    if (oHttpWebRequest.Method == "PUT")
                    {
                        strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);
                    }
                    else
                    {
                        oDataStream = oHttpWebResponse.GetResponseStream();

                        StreamReader oStreamReader = new StreamReader(oDataStream);
                        strResponseBuffer = oStreamReader.ReadToEnd();
                        oStreamReader.Close();
                    }
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (webExcep.Response != null)
                {
                    webExcep.Response.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                // Any WebException gives E_SERVER_UNAVAILABLE once its response is closed; the
                // HTTP status is not examined.
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            // A DELETE that succeeds with no body, such as a 204 reply, lands here and is reported
            // as E_SERVER_UNAVAILABLE.
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }
        //2013-12-26 Profile 에서 Register Check 처리.
        public int WebServerCheckRegisterationRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
        {
            // There is no session check in this method, so it runs even while m_strSessionVal is
            // null or empty; AddAuthorizationHeader is still called.
            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            if (bUpdate == true)
            {
                oHttpWebRequest.Method = "PUT";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]UPDATE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "POST";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]INSERT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                if (strContent != null && oHttpWebRequest.ContentLength > 0)
                {
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();

                //2013.12.02 - PUT메소드는 ResponseStream이 없다.(이유는 ?)
                if (oHttpWebRequest.Address.Port == m_nV1Port)
                {
                    // Same rule as WebServerRequest_JSON: a PUT to the m_nV1Port port yields the
                    // status name, and everything else reads the body.
                    if (oHttpWebRequest.Method == "PUT")
                    {
                        strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);
                    }
                    else
                    {
                        oDataStream = oHttpWebResponse.GetResponseStream();

                        StreamReader oStreamReader = new StreamReader(oDataStream);
                        strResponseBuffer = oStreamReader.ReadToEnd();
                        oStreamReader.Close();
                    }
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                // The error response is not closed here, because its status is read first in the
                // block below, which closes it afterwards.
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);

                // HTTP 412 Precondition Failed is mapped to
                // E_CODE_ERROR_REQUESTED_ID_IS_REGISTERED, which separates that case from other
                // failures. Example: a 412 reply returns that code, while a 500 reply, or a
                // timeout with no response, falls through to E_SERVER_UNAVAILABLE.
                if (webExcep.Response != null)
                {
                    int nStatusCode = (int)((HttpWebResponse)webExcep.Response).StatusCode;
                    webExcep.Response.Close();
                    if (nStatusCode == 412)
                    {
                        return (int)WEB_SERVER_ERROR.E_CODE_ERROR_REQUESTED_ID_IS_REGISTERED;
                    }
                }

                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        /// <summary>
        /// Sends a PUT with an empty body to strURL and keeps only the status name. Error statuses
        /// in the reply are mapped to distinct codes in the catch block.
        /// </summary>
        public int WebServerHeartBeatRequest(string strURL, ref string strResponseBuffer)
        {
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";
            
            // ContentLength is fixed at 0 and no request stream is opened, so the PUT goes out
            // with no body.
            oHttpWebRequest.ContentLength = 0;

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            oHttpWebRequest.Method = "PUT";             

            try
            {
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                       
               // Stores the status enum name, for example "OK" for 200. That text is never empty,
               // so the final length check passes whenever this line runs.
               strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);
                             
                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                // nStatusCode stays 0 only when the exception carried no response, as with a
                // timeout or a refused connection, and the method then returns
                // E_SERVER_UNAVAILABLE.
                int nStatusCode = 0;

                if (webExcep.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)webExcep.Response).StatusCode;
                    webExcep.Response.Close();

                    // The HTTP status is compared with the numeric values of two WEB_SERVER_ERROR
                    // members, so those members must equal the codes the server sends. A match
                    // with E_CODE_JSON_RESTART returns E_CODE_ERROR_MODEL_RESTART_REQUIRED. A
                    // match with E_CODE_CALDAVIO_UNAUTHORIZED, the WEB_SERVER_ERROR member rather
                    // than the RESULT_CODE one used in the guard, returns
                    // E_CODE_ERROR_MODEL_RELOADING. Any other status returns E_SERVER_UNAVAILABLE.
                    if (nStatusCode == (int)WEB_SERVER_ERROR.E_CODE_JSON_RESTART)
                        return (int)WEB_SERVER_ERROR.E_CODE_ERROR_MODEL_RESTART_REQUIRED;

                    if (nStatusCode == (int)WEB_SERVER_ERROR.E_CODE_CALDAVIO_UNAUTHORIZED)
                        return (int)WEB_SERVER_ERROR.E_CODE_ERROR_MODEL_RELOADING;
                }

                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        /// <summary>
        /// Always POSTs strContent and keeps only the status name of the reply; the body is never
        /// read.
        /// </summary>
        public int WebServerSendLogRequest(string strURL, ref string strResponseBuffer, byte[] strContent)
        {
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            oHttpWebRequest.Method = "POST";

            try
            {
                if (strContent != null && oHttpWebRequest.ContentLength > 0)
                {
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();

                 // For a 200 reply this stores "OK", so a successful post always passes the
                 // empty-result check.
                 strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (Exception webExcep)
            {
                // This handler catches every exception type, not only WebException. A failure
                // while writing the body, for example an IOException, therefore also returns
                // E_SERVER_UNAVAILABLE instead of propagating.
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
               
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
             
            }
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        /// <summary>
        /// Sends strContent with PUT and, unlike the other log sender, returns the reply body text
        /// in strResponseBuffer.
        /// </summary>
        public int WebServerConfirmLogRequest(string strURL, ref string strResponseBuffer, byte[] strContent)
        {
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            oHttpWebRequest.Method = "PUT";

            try
            {
                if (strContent != null && oHttpWebRequest.ContentLength > 0)
                {
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();


                // Both branches read the full body in the same way, so the port value does not
                // change what is stored.
                if (oHttpWebRequest.Address.Port == 9999)
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (Exception webExcep)
            {
                // As in WebServerSendLogRequest, every exception type ends here and returns
                // E_SERVER_UNAVAILABLE.
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);

                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            // A successful PUT whose reply has no body, such as a 204, is reported as
            // E_SERVER_UNAVAILABLE.
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        //2013.11.03 - Json파일 웹서비스 함수 추가
        public int WebServerStatusRequest(string strURL, ref string strResponseBuffer, bool bDelete)
        {
            // There is no session check and no authorization header, so this request works before
            // the session value exists. Only the status name is stored, and no empty-result check
            // follows.
            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            // Thirty seconds, three times the timeout used for the data requests.
            oHttpWebRequest.Timeout = 30 * 1000;

            if (bDelete == true)
            {
                oHttpWebRequest.Method = "DELETE";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]DELEETE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "GET";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]SELECT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                // Any non-error reply returns RESULT_SUCCESS; a GET answered with 200 stores "OK".
                // No body stream is opened, so the response is the only thing to close.
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);

                oHttpWebResponse.Close();

            }
            catch (WebException webExcep)
            {
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                // Every WebException returns E_SERVER_UNAVAILABLE, whatever status the server
                // sent, once the attached response is closed.
                if (webExcep.Response != null)
                {
                    int nStatusCode = (int)((HttpWebResponse)webExcep.Response).StatusCode;
                    webExcep.Response.Close();
                }

                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            return (int)nRet;
        }

        //2013.11.24 - SSL status check by real ssl port
        public int WebServerStatusRequest_SSLInfo(string strURL, ref string strResponseBuffer)
        {
            // Three results are possible. EE_OK means the body was exactly "true",
            // E_SERVER_NOT_AVAILABLE_SSL means any other body, and E_SERVER_UNAVAILABLE means the
            // request failed. Like WebServerStatusRequest, it needs no session value and adds no
            // authorization header.
            int nResult = (int)WEB_SERVER_ERROR.E_SERVER_NOT_AVAILABLE_SSL;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;
            String strResult = "FALSE";

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            oHttpWebRequest.Timeout = 30 * 1000;

            oHttpWebRequest.Method = "GET";
            LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]SELECT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);

            try
            {
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();

                // The port value comes from the sslport response header, not from the body. The
                // header indexer yields null when that header is absent, and strResponseBuffer is
                // then null with no error returned.
                strResponseBuffer = oHttpWebResponse.Headers["sslport"];

                oDataStream = oHttpWebResponse.GetResponseStream();
                StreamReader oStreamReader = new StreamReader(oDataStream);
                strResult = oStreamReader.ReadToEnd();
                oStreamReader.Close();
                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }


            }
            catch (Exception excep) when (excep is WebException || excep is IOException)
            {
                // The filter lets in WebException and IOException. An IOException can come from
                // ReadToEnd while the body is read; webExcep is null for it, which the
                // null-conditional test below allows for.
                WebException webExcep = excep as WebException;
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + excep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                if (webExcep?.Response != null)
                {
                    int nStatusCode = (int)((HttpWebResponse)webExcep.Response).StatusCode;
                    webExcep.Response.Close();
                }

                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            // The comparison is exact and case-sensitive. "true" gives EE_OK, while "True", "TRUE"
            // or "true" followed by a newline give E_SERVER_NOT_AVAILABLE_SSL.
            if (strResult != null && strResult == "true")
                nResult = (int)WEB_SERVER_ERROR.EE_OK;
             else
                nResult = (int)WEB_SERVER_ERROR.E_SERVER_NOT_AVAILABLE_SSL;

            return nResult;
        }

        /// <summary>
        /// Reads (GET) or removes (DELETE) the resource at strURL, as bDelete chooses, with no
        /// request body.
        /// </summary>
        public int WebServerRequest(string strURL, ref string strResponseBuffer, bool bDelete)
        {
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;        

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            // Sixty seconds, the longest timeout in this code. It bounds GetResponse, not the time
            // ReadToEnd spends on a large body.
            oHttpWebRequest.Timeout = 60 * 1000;

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            if (bDelete == true)
            {
                oHttpWebRequest.Method = "DELETE";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]DELEETE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "GET";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]SELECT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                // On the m_nV1Port port a DELETE stores only the status name, such as "NoContent"
                // for 204, so it passes the empty check below. A GET on any port, and a DELETE on
                // other ports, reads the body text.
                if (oHttpWebRequest.Address.Port == m_nV1Port)
                {
                    if (oHttpWebRequest.Method == "DELETE")
                    {
                        strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);
                    }
                    else
                    {
                        oDataStream = oHttpWebResponse.GetResponseStream();

                        StreamReader oStreamReader = new StreamReader(oDataStream);
                        strResponseBuffer = oStreamReader.ReadToEnd();
                        oStreamReader.Close();
                    }
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (webExcep.Response != null)
                {
                    webExcep.Response.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                } 

                // Error statuses are not distinguished: a 404 and a timeout both return
                // E_SERVER_UNAVAILABLE.
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);

                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }
            // A GET that returns an empty document, or a DELETE on another port that returns no
            // body, is reported as E_SERVER_UNAVAILABLE.
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_UNAVAILABLE;
            }

            else
            {
                return (int)nRet;
            }
        }

        /// <summary>
        /// Posts strContent like the other senders, but maps failures to federation results instead
        /// of E_SERVER_UNAVAILABLE: either E_SERVER_FEDE_INVALID_COOKIE or the raw HTTP status.
        /// </summary>
        public int WebServerRequestFederation(string strURL, ref string strResponseBuffer, byte[] strContent)
        {
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;        

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            // ContentLength and the authorization header are set before Credentials and the
            // content headers here. All of them only have to precede GetRequestStream, so this
            // order produces the same request.
            if (strContent == null)
                oHttpWebRequest.ContentLength = 0;
            else
                oHttpWebRequest.ContentLength = strContent.Length;

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000          

            AddAuthorizationHeader(oHttpWebRequest, strURL);

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";              
            oHttpWebRequest.Method = "POST";
            LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]SELECT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            
            try
            {
                if (strContent != null  && oHttpWebRequest.ContentLength > 0)
                {
                    Stream oRequestStream = oHttpWebRequest.GetRequestStream();
                    oRequestStream.Write(strContent, 0, strContent.Length);
                    oRequestStream.Close();
                }

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                // On the m_nV1Port port only the status name is kept; on other ports the body text
                // is returned.
                if (oHttpWebRequest.Address.Port == m_nV1Port)
                {                       
                    strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);                    
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                // The return value depends on what the exception carries. A 401 or 601 reply gives
                // E_SERVER_FEDE_INVALID_COOKIE. A 500 reply returns 500 itself, a plain HTTP
                // number rather than an enum member. A timeout with no response also gives
                // E_SERVER_FEDE_INVALID_COOKIE.
                int nStatusCode = 0;

                if (webExcep.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)webExcep.Response).StatusCode;
                    webExcep.Response.Close();

                    if (nStatusCode == 401 || nStatusCode == 601)
                    {
                        return (int)WEB_SERVER_ERROR.E_SERVER_FEDE_INVALID_COOKIE;
                    }
                }
                else
                {
                    nStatusCode = (int)WEB_SERVER_ERROR.E_SERVER_FEDE_INVALID_COOKIE;
                }

                return nStatusCode;
            }
            // An empty reply body is classed as an invalid cookie here, not as an unavailable
            // server.
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_FEDE_INVALID_COOKIE;
            }

            else
            {
                return (int)nRet;
            }
        }

        /// <summary>
        /// The bool overload sends a GET or a DELETE with no body and follows the same failure
        /// mapping as the byte[] overload.
        /// </summary>
        public int WebServerRequestFederation(string strURL, ref string strResponseBuffer, bool bDelete)
        {
            if (m_strSessionVal == null) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;
            if (m_strSessionVal.Length == 0) return (int)RESULT_CODE.E_CODE_CALDAVIO_UNAUTHORIZED;      

            RES_CODE nRet = RES_CODE.RESULT_SUCCESS;

            HttpWebRequest oHttpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse oHttpWebResponse = null;
            Stream oDataStream = null;

            oHttpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            oHttpWebRequest.ContentType = "application/json;charset=UTF-8";
            oHttpWebRequest.Accept = "application/json";

            oHttpWebRequest.Timeout = 10 * 1000; //2013.12.20, 10000

            AddAuthorizationHeader(oHttpWebRequest, strURL);
            
            if (bDelete == true)
            {
                oHttpWebRequest.Method = "DELETE";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]DELEETE URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }
            else
            {
                oHttpWebRequest.Method = "GET";
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]SELECT URL: " + strURL, SUB_LOG_TYPE.E_LOG_DEBUG);
            }

            try
            {
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();

                // Same split as WebServerRequest: a DELETE on the m_nV1Port port stores the status
                // name, and everything else reads the body.
                if (oHttpWebRequest.Address.Port == m_nV1Port)
                {
                    if (oHttpWebRequest.Method == "DELETE")
                    {
                        strResponseBuffer = string.Format("{0}", oHttpWebResponse.StatusCode);
                    }
                    else
                    {
                        oDataStream = oHttpWebResponse.GetResponseStream();

                        StreamReader oStreamReader = new StreamReader(oDataStream);
                        strResponseBuffer = oStreamReader.ReadToEnd();
                        oStreamReader.Close();
                    }
                }
                else
                {
                    oDataStream = oHttpWebResponse.GetResponseStream();

                    StreamReader oStreamReader = new StreamReader(oDataStream);
                    strResponseBuffer = oStreamReader.ReadToEnd();
                    oStreamReader.Close();
                }

                oHttpWebResponse.Close();
                if (oDataStream != null)
                {
                    oDataStream.Close();
                }
            }
            catch (WebException webExcep)
            {
                if (oHttpWebResponse != null)
                {
                    oHttpWebResponse.Close();
                }

                if (oDataStream != null)
                {
                    oDataStream.Close();
                }

                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "####[" + oHttpWebRequest.Method + "]" + strURL + " : " + webExcep.Message + " ", SUB_LOG_TYPE.E_LOG_ERROR);
                int nStatusCode = 0;

                // Any error status other than 401 or 601 is returned as its raw number, so a 404
                // reply returns 404. A caller can therefore receive either an enum code or a plain
                // HTTP number.
                if (webExcep.Response != null)
                {
                    nStatusCode = (int)((HttpWebResponse)webExcep.Response).StatusCode;
                    webExcep.Response.Close();

                    if (nStatusCode == 401 || nStatusCode == 601)
                    {
                        return (int)WEB_SERVER_ERROR.E_SERVER_FEDE_INVALID_COOKIE;
                    }

                    return nStatusCode;
                }

                // Reached only when the exception carried no response, as with a timeout or a
                // failed name lookup; that case is also reported as an invalid cookie.
                nStatusCode = (int)WEB_SERVER_ERROR.E_SERVER_FEDE_INVALID_COOKIE;
                return nStatusCode;
            }
            if (strResponseBuffer.Length == 0)
            {
                LogManager.OutputDebugString(CommonData.E_LOG_FILE_INDEX.E_LOG_DATAMAN, this, "[CALDAVIO]" + strURL + "  : Result Length 0 ", SUB_LOG_TYPE.E_LOG_ERROR);
                return (int)WEB_SERVER_ERROR.E_SERVER_FEDE_INVALID_COOKIE;
            }

            else
            {
                return (int)nRet;
            }
        }

    }

}
