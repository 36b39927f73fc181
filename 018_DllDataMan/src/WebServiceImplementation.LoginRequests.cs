/*
 * Sends HTTP requests through HttpWebRequest and turns each outcome into an integer result code,
 * writing the reply text to a ref string. Each method builds a JSON request with the default
 * credentials, a header from AddAuthorizationHeader and a fixed timeout, writes an optional body
 * and reads the reply. The federation, JSON and initialize calls first require a non-empty
 * m_strSessionVal, which the password-change call clears, so those three fail until the value is
 * set again. Replies from the port in m_nV1Port get special handling: for PUT or DELETE the buffer
 * holds the status name rather than a body. Failures are logged and mapped to codes that differ
 * per method.
 */
using System;
using System.Linq;
using System.Threading;
using CommonLib;
using LogLib;
using System.Net.Sockets;
using System.Net;
using System.IO;

using WebServiceStubDll;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace DllDataMan
{
	public partial class WebServiceImplementation
	{
		/// <summary>
		/// Sends a JSON body by POST or PUT to a federated site. Returns 0 on success, 1091 when
		/// there is no session, 4143 for an empty or unreadable reply or an auth failure, and otherwise the
		/// trailing number of the server's error code.
		/// </summary>
		public int WebServerRequestFederation(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			// A null session value and an empty one both stop the call before any request is
			// built.
			if (this.m_strSessionVal == null)
			{
				return 1091;
			}
			if (this.m_strSessionVal.Length == 0)
			{
				return 1091;
			}
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			// A null body becomes a zero-length request; ContentLength must be set before the
			// request stream is opened, and the bytes written must match it.
			if (strContent == null)
			{
				httpWebRequest.ContentLength = 0L;
			}
			else
			{
				httpWebRequest.ContentLength = (long)strContent.Length;
			}
			// Timeout is in milliseconds, so getting the request stream or the response gives up
			// after 10 seconds with a WebException.
			httpWebRequest.Timeout = 10000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bUpdate)
			{
				httpWebRequest.Method = "PUT";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			else
			{
				httpWebRequest.Method = "POST";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			// Only WebException is caught here, so other exceptions from sending or reading reach
			// the caller.
			try
			{
				// The request stream is opened only when there is a body; with ContentLength 0
				// nothing is written.
				if (strContent != null && httpWebRequest.ContentLength > 0L)
				{
					Stream requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(strContent, 0, strContent.Length);
					requestStream.Close();
				}
				// GetResponse throws WebException for an error status, so the lines after it run
				// only for a reply the server accepted.
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				// On the V1 port a PUT reply body is not read; the buffer gets the status name
				// instead, for example OK, which also gets past the empty-length check below.
				if (httpWebRequest.Address.Port == this.m_nV1Port)
				{
					if (httpWebRequest.Method == "PUT")
					{
						strResponseBuffer = string.Format("{0}", httpWebResponse.StatusCode);
					}
					else
					{
						stream = httpWebResponse.GetResponseStream();
						StreamReader streamReader = new StreamReader(stream);
						strResponseBuffer = streamReader.ReadToEnd();
						streamReader.Close();
					}
				}
				else
				{
					stream = httpWebResponse.GetResponseStream();
					StreamReader streamReader = new StreamReader(stream);
					strResponseBuffer = streamReader.ReadToEnd();
					streamReader.Close();
				}
				httpWebResponse.Close();
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (WebException ex)
			{
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				int nErrorCode = 0;
				// With no HTTP reply at all, such as a timeout or a refused connection,
				// ex.Response is null and the call ends with 4143.
				if (ex.Response != null)
				{
					// The error body is read into the caller's buffer, so it holds the server's
					// error text even when the call fails.
					Stream responseStream = ex.Response.GetResponseStream();
					StreamReader streamReader = new StreamReader(responseStream);
					strResponseBuffer = streamReader.ReadToEnd();
					if (responseStream != null)
					{
						responseStream.Close();
					}
					if (streamReader != null)
					{
						streamReader.Close();
					}
					TsmResponseStubModel tsmResponseStubModel = null;
					// A body that is not valid JSON is swallowed here and then caught by the null
					// check below, which returns 4143.
					try
					{
						tsmResponseStubModel = JsonConvert.DeserializeObject<TsmResponseStubModel>(strResponseBuffer);
					}
					catch (JsonException)
					{
					}
					if (tsmResponseStubModel == null || tsmResponseStubModel.code == null)
					{
						return 4143;
					}
					// The error code is split on '-' and its last piece is parsed. For example
					// "ERR-401" gives 401, and an unparsable piece gives 4143.
					string[] codeParts = tsmResponseStubModel.code.Split(new char[]
					{
						'-'
					});
					int nCode;
					// Split always returns at least one piece, so the last index is in range; a
					// code with no '-' is parsed whole.
					if (!int.TryParse(codeParts[codeParts.Length - 1], out nCode))
					{
						return 4143;
					}
					nErrorCode = nCode;
					// The parsed codes 401 and 601 are folded into 4143; any other parsed code is
					// returned as it is.
					if (nErrorCode == 401 || nErrorCode == 601)
					{
						return 4143;
					}
				}
				else
				{
					nErrorCode = 4143;
				}
				return nErrorCode;
			}
			if (strResponseBuffer.Length == 0)
			{
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.ERROR);
				return 4143;
			}
			return (int)result;
		}

		/// <summary>
		/// Sends a bodyless DELETE or GET under the same session check and reads the reply into
		/// strResponseBuffer. It returns the SUCCESS code, or 1091 for a missing session, any
		/// WebException or an empty reply; error bodies are not parsed.
		/// </summary>
		public int WebServerRequest_JSON(string strURL, ref string strResponseBuffer, bool bDelete)
		{
			if (this.m_strSessionVal == null)
			{
				return 1091;
			}
			if (this.m_strSessionVal.Length == 0)
			{
				return 1091;
			}
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			httpWebRequest.Timeout = 10000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bDelete)
			{
				httpWebRequest.Method = "DELETE";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]DELEETE URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			else
			{
				httpWebRequest.Method = "GET";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]SELECT URL: {0}[json]", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			try
			{
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				// On the V1 port a DELETE gives the status name, for example OK, instead of a
				// body; a GET reads the body on every port.
				if (httpWebRequest.Address.Port == this.m_nV1Port)
				{
					if (httpWebRequest.Method == "DELETE")
					{
						strResponseBuffer = string.Format("{0}", httpWebResponse.StatusCode);
					}
					else
					{
						stream = httpWebResponse.GetResponseStream();
						StreamReader streamReader = new StreamReader(stream);
						strResponseBuffer = streamReader.ReadToEnd();
						streamReader.Close();
					}
				}
				else
				{
					stream = httpWebResponse.GetResponseStream();
					StreamReader streamReader = new StreamReader(stream);
					strResponseBuffer = streamReader.ReadToEnd();
					streamReader.Close();
				}
				httpWebResponse.Close();
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (WebException ex)
			{
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				// The error response is closed without being read, so the server's error text is
				// dropped and every failure becomes 1091.
				if (ex.Response != null)
				{
					ex.Response.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			if (strResponseBuffer.Length == 0)
			{
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			return (int)result;
		}

		/// <summary>
		/// Sends a bodyless DELETE under the session check with a 40-second timeout instead of 10,
		/// returning 1091 for a missing session, any exception or an empty reply.
		/// </summary>
		public int WebServerInitializeRequest(string strURL, ref string strResponseBuffer)
		{
			if (this.m_strSessionVal == null)
			{
				return 1091;
			}
			if (this.m_strSessionVal.Length == 0)
			{
				return 1091;
			}
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			httpWebRequest.Timeout = 40000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			httpWebRequest.Method = "DELETE";
			try
			{
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				// Method was set to DELETE above, so on the V1 port the buffer always gets the
				// status name, while other ports return the body.
				if (httpWebRequest.Address.Port == this.m_nV1Port)
				{
					if (httpWebRequest.Method == "DELETE")
					{
						strResponseBuffer = string.Format("{0}", httpWebResponse.StatusCode);
					}
				}
				else
				{
					stream = httpWebResponse.GetResponseStream();
					StreamReader streamReader = new StreamReader(stream);
					strResponseBuffer = streamReader.ReadToEnd();
					streamReader.Close();
				}
				httpWebResponse.Close();
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (Exception ex)
			{
				// Any exception, not only WebException, lands here, and all of them map to 1091.
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			if (strResponseBuffer.Length == 0)
			{
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]{0}  : Result Length 0 ", strURL), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			return (int)result;
		}

		/// <summary>
		/// Sends an optional body by PUT or POST with no session check, so it works while
		/// m_strSessionVal is empty. A WebException gives 516 for status 805 and 1091 otherwise;
		/// other exceptions reach the caller.
		/// </summary>
		public int WebServerVMDLogInRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			// A fresh CookieContainer lets cookies set by the reply be collected on this request,
			// and KeepAlive false closes the connection after the exchange.
			httpWebRequest.CookieContainer = new CookieContainer();
			httpWebRequest.KeepAlive = false;
			if (strContent == null)
			{
				httpWebRequest.ContentLength = 0L;
			}
			else
			{
				httpWebRequest.ContentLength = (long)strContent.Length;
			}
			httpWebRequest.Timeout = 10000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bUpdate)
			{
				httpWebRequest.Method = "PUT";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			else
			{
				httpWebRequest.Method = "POST";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			try
			{
				if (strContent != null && httpWebRequest.ContentLength > 0L)
				{
					Stream requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(strContent, 0, strContent.Length);
					requestStream.Close();
				}
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				stream = httpWebResponse.GetResponseStream();
				StreamReader streamReader = new StreamReader(stream);
				strResponseBuffer = streamReader.ReadToEnd();
				httpWebResponse.Close();
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (WebException ex)
			{
				int nStatusCode = 1091;
				if (ex.Response != null)
				{
					// The numeric status comes from the error response and stays 1091 without one;
					// for example status 805 returns 516, while 404 returns 1091.
					nStatusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
					ex.Response.Close();
				}
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				if (nStatusCode == 805)
				{
					return 516;
				}
				return 1091;
			}
			// No empty-reply check follows, so a success with an empty body still returns the
			// SUCCESS code.
			return (int)result;
		}

		/// <summary>
		/// Works like the VMD login call with a 15-second timeout, but returns the raw HTTP status
		/// on a WebException and 1091 for an empty reply.
		/// </summary>
		public int WebServerVMDPreRegRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			// strContent must not be null: its Length is read here, outside the try, so a null
			// body throws NullReferenceException to the caller.
			httpWebRequest.ContentLength = (long)strContent.Length;
			httpWebRequest.CookieContainer = new CookieContainer();
			httpWebRequest.KeepAlive = false;
			httpWebRequest.Timeout = 15000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bUpdate)
			{
				httpWebRequest.Method = "PUT";
			}
			else
			{
				httpWebRequest.Method = "POST";
			}
			try
			{
				// A zero-length body opens no request stream, matching the ContentLength of 0 set
				// above.
				if (strContent.Length > 0)
				{
					Stream requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(strContent, 0, strContent.Length);
					requestStream.Close();
				}
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				stream = httpWebResponse.GetResponseStream();
				StreamReader streamReader = new StreamReader(stream);
				strResponseBuffer = streamReader.ReadToEnd();
				streamReader.Close();
				httpWebResponse.Close();
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (WebException ex)
			{
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				// The raw status is returned, for example 404; 1091 remains only when there was no
				// HTTP reply.
				int nStatusCode = 1091;
				if (ex.Response != null)
				{
					nStatusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
					ex.Response.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				return nStatusCode;
			}
			if (strResponseBuffer.Length == 0)
			{
				LogManager.OutputDebugString((byte)1, this, string.Format("[VMD]{0}   : Result Length = 0 ", strURL), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			return (int)result;
		}

		/// <summary>
		/// Sends a body by PUT or POST with a 15-second timeout. A 200 on a URL containing approval
		/// returns 0; failures on such URLs return 4097, 4096 or 4132 for statuses 701, 703 and 711
		/// and 65535 otherwise. Other URLs return the raw status or 1091, and statuses 704 and 705
		/// also fill nLogInFailCnt.
		/// </summary>
		public int WebServerLogInRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate, ref uint nLogInFailCnt)
		{
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			// strContent must not be null, since its Length is read before the try and the
			// exception would reach the caller.
			httpWebRequest.ContentLength = (long)strContent.Length;
			httpWebRequest.CookieContainer = new CookieContainer();
			httpWebRequest.KeepAlive = false;
			httpWebRequest.Timeout = 15000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bUpdate)
			{
				httpWebRequest.Method = "PUT";
			}
			else
			{
				httpWebRequest.Method = "POST";
			}
			try
			{
				if (strContent.Length > 0)
				{
					Stream requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(strContent, 0, strContent.Length);
					requestStream.Close();
				}
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				// If no stream comes back, strResponseBuffer keeps the value the caller passed in,
				// and the length check below reads that value.
				if (httpWebResponse != null)
				{
					stream = httpWebResponse.GetResponseStream();
					if (stream != null)
					{
						StreamReader streamReader = new StreamReader(stream);
						strResponseBuffer = streamReader.ReadToEnd();
						streamReader.Close();
						httpWebResponse.Close();
						stream.Close();
					}
				}
			}
			catch (WebException ex)
			{
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				// 1091 is kept only when there is no HTTP reply; otherwise it becomes the numeric
				// status, which can be a non-standard value such as 704.
				int nStatusCode = 1091;
				if (ex.Response != null)
				{
					nStatusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
				}
				// Contains is an ordinal, case-sensitive match, so only URLs with lowercase
				// approval take this mapping, and a missing reply here gives 65535.
				if (strURL.Contains("approval"))
				{
					if (ex.Response == null)
					{
						return 65535;
					}
					// Each status is compared in turn: 701 gives 4097, 703 gives 4096, 711 gives
					// 4132, and any other status, such as 500, gives 65535.
					HttpStatusCode? statusCode = ((HttpWebResponse)ex.Response).StatusCode;
					if ((HttpStatusCode)701 == statusCode)
					{
						return 4097;
					}
					statusCode = ((HttpWebResponse)ex.Response).StatusCode;
					if ((HttpStatusCode)703 == statusCode)
					{
						return 4096;
					}
					statusCode = ((HttpWebResponse)ex.Response).StatusCode;
					if ((HttpStatusCode)711 == statusCode)
					{
						return 4132;
					}
					return 65535;
				}
				else
				{
					// nStatusCode can be 704 or 705 only when ex.Response exists, so the header
					// reads use a live response. The buffer gets the LockTime header and
					// nLogInFailCnt the parsed MissCount, or 0 when that header is absent.
					if (nStatusCode == 704 || nStatusCode == 705)
					{
						strResponseBuffer = ((HttpWebResponse)ex.Response).Headers["LockTime"];
						string strMissCount = ((HttpWebResponse)ex.Response).Headers["MissCount"];
						if (strMissCount != null)
						{
							nLogInFailCnt = uint.Parse(strMissCount);
						}
						else
						{
							nLogInFailCnt = 0u;
						}
					}
					// Only failures on non-approval URLs are logged; the approval branch returns
					// without logging.
					LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
					return nStatusCode;
				}
			}
			// An approval request answered with 200 returns 0 at once, whatever its body, and
			// skips the empty-reply check.
			if (strURL.Contains("approval") && httpWebResponse.StatusCode == HttpStatusCode.OK)
			{
				return 0;
			}
			if (strResponseBuffer.Length == 0)
			{
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]{0}   : Result Length = 0 ", strURL), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			return (int)result;
		}

		/// <summary>
		/// Sends a body by PUT or POST and keeps only the status name of the reply, returning the
		/// SUCCESS code, or 1091 on any exception or an empty name.
		/// </summary>
		public int WebServerPwdChangeRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			// The session value is cleared before AddAuthorizationHeader runs and is not restored
			// anywhere in this method.
			this.m_strSessionVal = "";
			httpWebRequest.Timeout = 10000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bUpdate)
			{
				httpWebRequest.Method = "PUT";
			}
			else
			{
				httpWebRequest.Method = "POST";
			}
			try
			{
				// ContentLength is never set here, unlike the other methods that send a body; a
				// null strContent throws inside the try and is reported as 1091.
				if (strContent.Length > 0)
				{
					Stream requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(strContent, 0, strContent.Length);
					requestStream.Close();
				}
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				if (httpWebResponse != null)
				{
					// Only the status name, for example OK, is kept; the reply body is never read,
					// so stream stays null.
					strResponseBuffer = string.Format("{0}", httpWebResponse.StatusCode);
				}
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (Exception ex)
			{
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			if (strResponseBuffer.Length == 0)
			{
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]{0}   : Result Length = 0 ", strURL), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			return (int)result;
		}

		/// <summary>
		/// Builds the same request as WebServerVMDLogInRequest, but any exception returns 1091 with
		/// no status mapping, and a success with an empty reply still returns the SUCCESS code.
		/// </summary>
		public int WebServerDeviceLogInRequest(string strURL, ref string strResponseBuffer, byte[] strContent, bool bUpdate)
		{
			RES_CODE result = RES_CODE.SUCCESS;
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(strURL);
			HttpWebResponse httpWebResponse = null;
			Stream stream = null;
			httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
			httpWebRequest.ContentType = "application/json;charset=UTF-8";
			httpWebRequest.Accept = "application/json";
			httpWebRequest.CookieContainer = new CookieContainer();
			httpWebRequest.KeepAlive = false;
			if (strContent == null)
			{
				httpWebRequest.ContentLength = 0L;
			}
			else
			{
				httpWebRequest.ContentLength = (long)strContent.Length;
			}
			httpWebRequest.Timeout = 10000;
			this.AddAuthorizationHeader(httpWebRequest, strURL);
			if (bUpdate)
			{
				httpWebRequest.Method = "PUT";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]UPDATE URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			else
			{
				httpWebRequest.Method = "POST";
				LogManager.OutputDebugString((byte)1, this, string.Format("[CALDAVIO]INSERT URL: {0}", strURL), SUB_LOG_TYPE.CONSOLE);
			}
			try
			{
				if (strContent != null && httpWebRequest.ContentLength > 0L)
				{
					Stream requestStream = httpWebRequest.GetRequestStream();
					requestStream.Write(strContent, 0, strContent.Length);
					requestStream.Close();
				}
				httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				stream = httpWebResponse.GetResponseStream();
				StreamReader streamReader = new StreamReader(stream);
				strResponseBuffer = streamReader.ReadToEnd();
				streamReader.Close();
				httpWebResponse.Close();
				if (stream != null)
				{
					stream.Close();
				}
			}
			catch (Exception ex)
			{
				if (httpWebResponse != null)
				{
					httpWebResponse.Close();
				}
				if (stream != null)
				{
					stream.Close();
				}
				LogManager.OutputDebugString((byte)1, this, string.Format("####[{0}]{1} : {2} ", httpWebRequest.Method, strURL, ex.Message), SUB_LOG_TYPE.ERROR);
				return 1091;
			}
			return (int)result;
		}
	}
}
