/*
 * Provides two license-activation pages for a WinForms license tool. The online page takes a
 * 36-character product key and drives a fixed sequence of web calls against a configured EMS
 * server: a login, an entitlement lookup, a second login, and then, on a worker thread, a post of
 * the machine's C2V from the HASP API, whose returned V2C is applied locally. Those calls share
 * one cookie container, which each login resets. They also share an _errCode string that any
 * failing step overwrites for the next message box. The hardware page reads a USB dongle's channel
 * count, shows a product label for it, and on activation writes either an install file or registry
 * values.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LMLangLib;

namespace LicenseManager.Page
{
    /// <summary>
    /// Keeps per-attempt state in cookie, _errCode and _activationThread; Init clears all three
    /// each time the page becomes visible.
    /// </summary>
    public class TabPage_OnlineCertification : UserControl
    {
        const string httpMethodPost = "POST";
        const string httpMethodGet = "GET";
        /// <summary>
        /// Null means the next request starts a new session: sendWebRequest then creates a
        /// container and sends form-encoded content; once set, later requests reuse its cookies and
        /// are sent as UTF-8 XML.
        /// </summary>
        System.Net.CookieContainer cookie;
        /// <summary>
        /// Base address built once by SetEMSServerInfo; it stays empty if the configured server
        /// type is none of URL, IP or FULL, and every request path is appended to it.
        /// </summary>
        string _emsURL = string.Empty;
        /// <summary>
        /// Last error text, written by sendWebRequest (HTTP status name or WebException status) and
        /// by the entitlement, C2V and V2C steps; message boxes show whatever value the latest
        /// failing step left.
        /// </summary>
        string _errCode = string.Empty;
        /// <summary>
        /// Worker running DoActivation; IsActivating reports whether it is still alive.
        /// </summary>
        private Thread _activationThread;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSWKey;
        private System.Windows.Forms.Button Btn_Activation;

        public TabPage_OnlineCertification()
        {
            // Controls must exist before LoadTextList assigns their localized captions.
            InitializeComponent();
            LoadTextList();
            // Server settings are read only here, so a later settings change is not seen by this
            // instance.
            SetEMSServerInfo();
        }

        private void LoadTextList()
        {
            // Marshals onto the UI thread when called from elsewhere, then returns so the captions
            // are not set twice.
            if (this.InvokeRequired)
            {
                MethodInvoker inv = delegate {
                    label1.Text = SystemControl.GetText(StringID.STR_SW_ACTIVATION_10);
                    label2.Text = SystemControl.GetText(StringID.STR_SW_ACTIVATION_20) + " : ";
                    
                    Btn_Activation.Text = SystemControl.GetText(StringID.STR_REGISTER_CAMERA_171);
                };
                this.Invoke(inv);
                return;
            }
            label1.Text = SystemControl.GetText(StringID.STR_SW_ACTIVATION_10);
            label2.Text = SystemControl.GetText(StringID.STR_SW_ACTIVATION_20) + " : ";
            
            Btn_Activation.Text = SystemControl.GetText(StringID.STR_REGISTER_CAMERA_171);
        }

        private void SetEMSServerInfo()
        {
            ZenleNor.RSConfig.GetServerInfoEx();
            // ToUpper makes the type check case-insensitive, so 'url' and 'URL' take the same
            // branch.
            if (ZenleNor.RSConfig.GetEMSServerType().ToUpper() == "URL")
            {
                // URL type always uses https, while IP type always uses plain http.
                _emsURL = "https://" + ZenleNor.RSConfig.GetEMSServerURL();
            }
            else if (ZenleNor.RSConfig.GetEMSServerType().ToUpper() == "IP")
            {
                _emsURL = "http://" + ZenleNor.RSConfig.GetEMSServerIP();
                if (ZenleNor.RSConfig.GetEMSServerPORT().Length > 0)
                {
                    _emsURL = _emsURL + ":" + ZenleNor.RSConfig.GetEMSServerPORT();
                }
            }
            else if (ZenleNor.RSConfig.GetEMSServerType().ToUpper() == "FULL")
            {
                // FULL is taken verbatim, so it must already include the scheme.
                _emsURL = ZenleNor.RSConfig.GetEMSServerFullAddress();
            }
        }

        public void Init()
        {
            // Dropping the container forces the next request to open a new session.
            cookie = null;
            tbSWKey.Text = string.Empty;
            _errCode = string.Empty;
            _activationThread = null;
        }

        public bool IsActivating()
        {
            // True only between Thread.Start in ActivateSWKey and the end of Proc_DoActivation.
            if (_activationThread != null && _activationThread.IsAlive == true)
                return true;
            return false;
        }

        /// <summary>
        /// Runs the first three web steps synchronously on the UI thread and stops at the first
        /// failure with a message and a re-enabled button; only after both login and entitlement
        /// pass does ActivateSWKey start the background part.
        /// </summary>
        private void Btn_Activation_Click(object sender, EventArgs e)
        {
            string swKey = string.Empty;
            swKey = tbSWKey.Text.Trim();
            // The button stays disabled for the whole attempt, including the background
            // activation, so a second click cannot start a parallel run.
            btnActivationEnableChanged(false);
            // Only keys of exactly 36 characters after trimming pass; 35 or 37 are both rejected
            // before any network call.
            if (swKey.Length > 36 || swKey.Length < 36)
            {
                MessageBox.Show(SystemControl.GetText(StringID.STR_ONLINE_CERTIFICATION_10), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnActivationEnableChanged(true);
                return;
            }

            if (LoginByProductKey(swKey) == true)
            {
                if (CheckEntitlement(swKey) == false)
                {
                    // _errCode here is either the no-license text from CheckEntitlement or, if
                    // that request failed, the HTTP error name left by sendWebRequest.
                    MessageBox.Show(_errCode, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnActivationEnableChanged(true);
                    return;
                }
            }
            else
            {
                // Login failure is reported as an HTTP error with the current _errCode value.
                string msg = string.Format("{0}\r\nError Code = HttpWebException code : {1}"
                                            , SystemControl.GetText(StringID.STR_COMMON_255)
                                            , _errCode);
                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnActivationEnableChanged(true);
                return;
            }
                
            // A second login and the threaded activation follow; the button is re-enabled by
            // whichever of those paths ends the attempt.
            ActivateSWKey(swKey);
        }

        /// <summary>
        /// Posts the key as form data to the v70 login endpoint and succeeds only when the reply
        /// has stat 'ok' and a non-empty sessionId; the session cookie it leaves behind is what
        /// CheckEntitlement's GET relies on.
        /// </summary>
        private bool LoginByProductKey(string swKey)
        {
            bool bRtn = false;
            string pageURI = string.Empty;
            string body = string.Empty;
            string resultXML = string.Empty;
            string values = string.Empty;

            // Reset so this POST goes out form-encoded in a fresh cookie container.
            cookie = null;

            pageURI = "/ems/v70/ws/loginByProductKey.ws";
            body = "productKey=" + swKey;
            System.Diagnostics.Debug.WriteLine("[LM] sendWebRequest - 1 - LoginByProductKey");
            resultXML = this.sendWebRequest(_emsURL, body, pageURI, httpMethodPost);
            if (resultXML != "")
            {
                GetXmlTagValue(resultXML, "stat", out values);
                if (values == "ok")
                {
                    values = string.Empty;
                    GetXmlTagValue(resultXML, "sessionId", out values);
                    // A reply can carry stat ok yet no session id; that case gets its own message
                    // here, while the other false results leave the message to the caller.
                    if (values == "")
                    {
                        string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = " + SystemControl.GetText(StringID.STR_LOGIN_SERVER_112);
                        MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bRtn = false;
                    }
                    else
                    {
                        bRtn = true;
                    }
                }
                else
                {
                    bRtn = false;
                }
            }
            else
            {
                bRtn = false;
            }

            return bRtn;
        }

        /// <summary>
        /// Looks up the key's entitlement with a GET that carries the session cookie from
        /// LoginByProductKey. It succeeds when the 'available' count is above zero: totalEntitled 5
        /// with available 2 passes, while available 0 fails with the no-license text in _errCode.
        /// </summary>
        private bool CheckEntitlement(string swKey)
        {
            bool bRtn = false;
            string pageURI = string.Empty;
            string body = string.Empty;
            string values = string.Empty;
            int entitleCnt = 0;
            int availableCnt = 0;

            // The key is placed in the path, so this step needs the 36-character key checked by
            // the caller.
            pageURI = "/ems/v70/ws/productKey/" + swKey + ".ws";
            System.Diagnostics.Debug.WriteLine("[LM] sendWebRequest - 2- CheckEntitlement");
            string resultXml = sendWebRequest(_emsURL, body, pageURI, httpMethodGet);
            if (resultXml != "")
            {
                GetXmlTagValue(resultXml, "totalEntitled", out values);
                // totalEntitled is only logged; the decision rests on available alone.
                entitleCnt = Convert.ToInt32(values);

                GetXmlTagValue(resultXml, "available", out values);
                availableCnt = Convert.ToInt32(values);

                if (availableCnt > 0)
                {
                    bRtn = true;
                    _errCode = string.Empty;
                    System.Diagnostics.Debug.WriteLine("[LM] Check Entitlement OK. result(entitleCnt={0}, availableCnt={1})", entitleCnt, availableCnt);
                }
                else
                {
                    _errCode = SystemControl.GetText(StringID.STR_LM_CERT_MSG_90);
                    System.Diagnostics.Debug.WriteLine("[LM] Fail to check Entitlement. result(entitleCnt={0}, availableCnt={1})", entitleCnt, availableCnt);
                }
            }
            else
            {
                // On a failed request _errCode still holds the value sendWebRequest wrote, which
                // the caller then shows.
                System.Diagnostics.Debug.WriteLine(string.Format("[LM] Fail to check Entitlement. rHttpWebException code : {0}", _errCode));
            }

            return bRtn;
        }

        /// <summary>
        /// Repeats the login against the v21 endpoint, whose session the v21 activation call in
        /// DoActivation uses; only on a positive result does the work move to a new thread.
        /// </summary>
        private void ActivateSWKey(string swKey)
        {
            if (CustomerLogin(swKey) > 0)
            {
                _activationThread = new Thread(Proc_DoActivation);
                _activationThread.Start();
            }
            else
            {
                // Login failed and already showed its message, so only the button needs restoring.
                btnActivationEnableChanged(true);
            }
        }

        /// <summary>
        /// Thread entry point. It ignores DoActivation's return value, then always restores the
        /// button and clears the thread field, so IsActivating turns false afterward.
        /// </summary>
        private void Proc_DoActivation()
        {
            DoActivation();
            btnActivationEnableChanged(true);
            _activationThread = null;
        }

        /// <summary>
        /// Always goes through Invoke so it works from both the UI thread and the activation
        /// worker; Invoke waits until the UI thread has applied the change.
        /// </summary>
        private void btnActivationEnableChanged(bool bValue)
        {
            this.Invoke(new MethodInvoker(delegate {
                                                    this.Btn_Activation.Enabled = bValue;
                                                  }
                                          )
                       );
        }

        /// <summary>
        /// Returns 1 after a successful v21 login and an informational message, and 0 after showing
        /// an error.
        /// </summary>
        private int CustomerLogin(string swKey)
        {
            string body = string.Empty;
            string resultXML = string.Empty;
            string values = string.Empty;

            body = "productKey=" + swKey;
            // Reset again so this login starts a new session instead of reusing the v70 cookies.
            cookie = null;
            System.Diagnostics.Debug.WriteLine("[LM] sendWebRequest - 3- CustomerLogin");
            resultXML = sendWebRequest(_emsURL, body, "/ems/v21/ws/loginByProductKey.ws", httpMethodPost);
            if (resultXML.Length > 0)
            {
                GetXmlTagValue(resultXML, "stat", out values);
                if (values == "ok")
                {
                    values = string.Empty;
                    GetXmlTagValue(resultXML, "sessionId", out values);
                    if (values == "")
                    {
                        string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = " + SystemControl.GetText(StringID.STR_LOGIN_SERVER_112);
                        MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return 0;
                    }

                    values = string.Empty;
                    // regRequired is optional; an empty value skips the conversion.
                    GetXmlTagValue(resultXML, "regRequired", out values);
                    if (values != "")
                    {
                        int regCnt = Convert.ToInt32(values);
                    }
                    MessageBox.Show(SystemControl.GetText(StringID.STR_ONLINE_ACTIVATION_10), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // values still holds the stat text read above, so the server's status word
                    // follows the localized prefix.
                    string msg = SystemControl.GetText(StringID.STR_LM_ACTIVATION_MSG_140) + values;
                    MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }
            }
            else
            {
                string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = HttpWebException code : " + _errCode;
                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Background step: reads the C2V from the local HASP runtime, wraps it in the activation
        /// XML, posts it with the v21 session cookie to the key's activation endpoint, and applies
        /// the returned V2C; returns 0 after an error message, otherwise 1.
        /// </summary>
        private int DoActivation()
        {
            string c2v = string.Empty;
            string request = string.Empty;
            string pageURI = string.Empty;
            string resultXML = string.Empty;
            string v2c = string.Empty;

            c2v = GenerateC2VData();
            // GenerateC2VData returns an empty string on failure and has already set _errCode.
            if (c2v == "" || c2v.Length <= 0)
            {
                string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = " + _errCode;
                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            // Because cookie is non-null by now, sendWebRequest sends this body as UTF-8 XML.
            GenerateC2VData(c2v, out request);
            if (request != string.Empty && request.Length > 0)
            {
                pageURI = "/ems/v21/ws/productKey/" + tbSWKey.Text.Trim() + "/activation.ws";
                System.Diagnostics.Debug.WriteLine("[LM] sendWebRequest - 4 - RequestV2CData");
                resultXML = sendWebRequest(_emsURL, request, pageURI, httpMethodPost);
                if (resultXML.Length > 0)
                {
                    // A reply without an <activation> element falls through to return 1 with no
                    // message.
                    if (resultXML.IndexOf("<activation>", 0) > -1)
                    {
                        // activationString comes back entity-escaped inside the XML reply.
                        GetXmlTagValue(resultXML, "activationString", out v2c);

                        try
                        {
                            // Only &gt;, &lt; and &quot; are turned back into characters; other
                            // entities stay as written.
                            v2c = v2c.Replace("&gt;", ">");
                            v2c = v2c.Replace("&lt;", "<");
                            v2c = v2c.Replace("&quot;", "\"");
                        }
                        catch (Exception ex)
                        {
                            _errCode = ex.Message;
                            string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = " + _errCode;
                            MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return 0;
                        }

                        if (v2c.Length > 0)
                        {
                            // On success the license state is reloaded into RSConfig after the
                            // reboot notice.
                            if (UpdateV2CData(v2c))
                            {
                                string msg = SystemControl.GetText(StringID.STR_LM_CERT_SUCCESS) + "\r\n" + SystemControl.GetText(StringID.STR_LM_CERT_PLEASE_REBOOT);
                                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                ZenleNor.RSConfig.LoadSWLicenseInfo();
                            }
                            else
                            {
                                string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = " + _errCode;
                                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
                else
                {
                    string msg = SystemControl.GetText(StringID.STR_COMMON_255) + "\r\nError Code = HttpWebException : " + _errCode;
                    MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }
            }

            return 1;
        }

        /// <summary>
        /// Single HTTP helper for every step. It joins serverUrl and pageUri, sends body only for
        /// POST, and returns the response text when the status is 200. Any other outcome returns an
        /// empty string, and a WebException also stores in _errCode the HTTP status name, or the
        /// transport status when no response came.
        /// </summary>
        private string sendWebRequest(string serverUrl, string body, string pageUri, string httpMethod)
        {
            string targetUri = string.Empty;
            string resultXml = string.Empty;

            try
            {
                targetUri = serverUrl + pageUri;
                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)(System.Net.WebRequest.Create(targetUri));
                req.Method = httpMethod;
                // Every request asks for the same vendor media type regardless of endpoint.
                req.Accept = "application/vnd.ems.v12";
                req.KeepAlive = true;
                // The content type follows the session state, not the method: the first request
                // after a reset is form data, and all later ones are XML.
                if (cookie == null)
                {
                    cookie = new System.Net.CookieContainer();
                    req.ContentType = "application/x-www-form-urlencoded";
                }
                else
                {
                    req.ContentType = "application/xml;charset=utf-8";
                }
                // Assigned on every request so cookies set by a login response are kept for the
                // following calls.
                req.CookieContainer = this.cookie;

                if(httpMethod == httpMethodPost)
                {
                    // The body is encoded as UTF-8, and ContentLength is set to its byte count
                    // before the request stream is opened.
                    byte[] postData = System.Text.Encoding.UTF8.GetBytes(body.ToString());
                    req.ContentLength = postData.Length;
                    System.IO.Stream newStream = req.GetRequestStream();
                    newStream.Write(postData, 0, postData.Length);
                    newStream.Close();
                }

                using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)(req.GetResponse()))
                {
                    // A success status other than 200 still leaves the result empty.
                    if (resp.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        System.IO.Stream recvStream = resp.GetResponseStream();
                        // The reply is decoded with the system default code page, not with a
                        // charset from the response headers.
                        System.IO.StreamReader sr = new System.IO.StreamReader(recvStream, System.Text.Encoding.Default);
                        resultXml = sr.ReadToEnd();
                        recvStream.Close();
                        sr.Close();
                    }
                }
                req.Abort();
            }
            catch (System.Net.WebException ex)
            {
                resultXml = string.Empty;
                // ProtocolError with a response means the server answered with an error status, so
                // 404 is stored as 'NotFound'; timeouts or connection failures store the
                // WebExceptionStatus name instead.
                if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response != null)
                {
                    var resp = (HttpWebResponse)ex.Response;
                    _errCode = resp.StatusCode.ToString();
                }
                else
                {
                    _errCode = ex.Status.ToString();
                }
            }
            return resultXml;
        }

        /// <summary>
        /// Plain text search, not an XML parse: takes the text between the first '&lt;key&gt;' and
        /// the first '&lt;/key&gt;'. Example: in '&lt;stat&gt;ok&lt;/stat&gt;', startPos is 0,
        /// endPos is 8 and the open tag is 6 long, so strLen is 2 and the result is 'ok'. Tags with
        /// attributes do not match, and strLen stays 0 when a tag is missing or the close tag comes
        /// first.
        /// </summary>
        private void GetXmlTagValue(string xmlData, string key, out string result)
        {
            int strLen = 0;
            string startStr = string.Empty;
            string endStr = string.Empty;

            startStr = "<" + key + ">";
            endStr = "</" + key + ">";
            int startPos = xmlData.IndexOf(startStr);
            int endPos = xmlData.IndexOf(endStr);
            if (startPos > -1 && endPos > -1 && startPos < endPos)
            {
                strLen = endPos - startPos - startStr.Length;
            }

            result = xmlData.Substring(startPos + startStr.Length, strLen);
        }

        /// <summary>
        /// Asks the HASP runtime for this machine's C2V using the scope, fingerprint format and
        /// vendor code from shared settings; on any status other than StatusOk it writes the status
        /// name into _errCode and returns an empty string.
        /// </summary>
        private string GenerateC2VData()
        {
            string c2v = null;

            Aladdin.HASP.HaspStatus status = Aladdin.HASP.Hasp.GetInfo(Global_Variable.scope, Global_Variable.fingerPrintFormat, ZenleNor.SW_VendorCode.CodeToString, ref c2v);
            if (status != Aladdin.HASP.HaspStatus.StatusOk)
            {
                _errCode = SystemControl.GetText(StringID.STR_LM_MISC_MSG_60) + " " + SystemControl.GetText(StringID.STR_C2V_77) + ": " + status.ToString();
                return "";
            }
            // Shown from the activation worker before the web request goes out.
            MessageBox.Show(SystemControl.GetText(StringID.STR_C2V_81), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);

            System.Diagnostics.Debug.WriteLine("[LM] C2V file read successfully.");

            return c2v;
        }

        /// <summary>
        /// Builds the activation request by placing the C2V inside a CDATA section as the value of
        /// attribute C2V, so its own markup needs no escaping.
        /// </summary>
        private void GenerateC2VData(string c2v, out string request)
        {
            string strHeader = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<activation xsi:noNamespaceSchemaLocation=\"License.xsd\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\n<activationInput>\n<activationAttribute>\n<attributeValue>\n<![CDATA[";
            string strTail = "]]> \n</attributeValue>\n<attributeName>C2V</attributeName> \n</activationAttribute>\n<comments></comments> \n</activationInput>\n</activation>\n";
            request = strHeader + c2v + strTail;
        }

        /// <summary>
        /// Applies the V2C through the HASP runtime; on failure _errCode gets the localized prefix
        /// plus the status name, and the feature text from Update is not read further.
        /// </summary>
        private bool UpdateV2CData(string v2cData) 
        {
            bool bRtn = false;
            string feature = string.Empty;
            Aladdin.HASP.HaspStatus status;

            status = Aladdin.HASP.Hasp.Update(v2cData, ref feature);
            if (status != Aladdin.HASP.HaspStatus.StatusOk)
            {
                bRtn = false;
                _errCode = SystemControl.GetText(StringID.STR_LM_MISC_MSG_30) + " : " + status.ToString();
            }
            else
            {
                bRtn = true;
            }
            
            return bRtn;
        }

        /// <summary>
        /// Each time the page is shown it starts from an empty key and a new session.
        /// </summary>
        private void TabPage_OnlineCertification_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                Init();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; it also wires the click and VisibleChanged handlers that start the
        /// flow.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSWKey = new System.Windows.Forms.TextBox();
            this.Btn_Activation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(16, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "Insert product key";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "Product key:";
            // 
            // tbSWKey
            // 
            this.tbSWKey.Location = new System.Drawing.Point(109, 61);
            this.tbSWKey.Name = "tbSWKey";
            this.tbSWKey.Size = new System.Drawing.Size(392, 21);
            this.tbSWKey.TabIndex = 5;
            // 
            // Btn_Activation
            // 
            this.Btn_Activation.Location = new System.Drawing.Point(507, 61);
            this.Btn_Activation.Name = "Btn_Activation";
            this.Btn_Activation.Size = new System.Drawing.Size(120, 24);
            this.Btn_Activation.TabIndex = 13;
            this.Btn_Activation.Text = "Activation";
            this.Btn_Activation.UseVisualStyleBackColor = true;
            this.Btn_Activation.Click += new System.EventHandler(this.Btn_Activation_Click);
            // 
            // TabPage_OnlineCertification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Btn_Activation);
            this.Controls.Add(this.tbSWKey);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "TabPage_OnlineCertification";
            this.Size = new System.Drawing.Size(642, 530);
            this.VisibleChanged += new System.EventHandler(this.TabPage_OnlineCertification_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Hardware dongle activation page. The check button must run first: it stores the dongle's
    /// channel count in RSChannelInfo and, when a label results, enables activation.
    /// </summary>
    public class TabPage_HWCertification : UserControl
    {
        /// <summary>
        /// Channel count from the last check; 0 until btCheck_Click runs.
        /// </summary>
        int RSChannelInfo = 0;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button Btn_Activation;
        private System.Windows.Forms.Button btCheck;
        private System.Windows.Forms.TextBox tbProductInfo;

        public TabPage_HWCertification()
        {
            InitializeComponent();
            LoadTextList();
        }

        private void LoadTextList()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker inv = delegate {
                    Btn_Activation.Text = SystemControl.GetText(StringID.STR_REGISTER_CAMERA_171);
                    btCheck.Text = SystemControl.GetText(StringID.STR_HW_ACTIVATION_10);
                };
                this.Invoke(inv);
                return;
            }
            Btn_Activation.Text = SystemControl.GetText(StringID.STR_REGISTER_CAMERA_171);
            btCheck.Text = SystemControl.GetText(StringID.STR_HW_ACTIVATION_10);
        }
        /// <summary>
        /// Activation proceeds only with text in the product box, which only btCheck_Click fills.
        /// Dongles reported by IsNum write an install file for the stored count, while VM keys
        /// update registry values instead. Either way a result message follows and the page is
        /// reset, except when the user declines the lower-count warning.
        /// </summary>
        private void Btn_Activation_Click(object sender, EventArgs e)
        {
            bool bResult = false;
            
            if (tbProductInfo.Text != "" && tbProductInfo.Text.Length > 0)
            {
                // IsNum is tested before IsVMKey, the same order btCheck_Click uses.
                if (RS_USBLicense.IsNum() == true)
                {
                    if (ZenleNor.RSConfig.WriteInstallFile(RSChannelInfo) == true)
                    {
                        bResult = true;
                    }
                }
                else if (RS_USBLicense.IsVMKey() == true)
                {
                    string vmKeyRegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMG)";
                    string strKey = "LicenseChannel";

                    try
                    {
                        int curCnt = 0;
                        // A missing value yields the default 0, so any positive new count passes
                        // the comparison below without a warning.
                        object objData = Microsoft.Win32.Registry.GetValue(vmKeyRegPath, strKey, 0);
                        if (objData != null)
                        {
                            curCnt = Convert.ToInt32(objData);
                        }

                        // The count is read from the dongle again here instead of using
                        // RSChannelInfo.
                        int newChannel = RS_USBLicense.GetChannels();
                        // A count of 0 leaves bResult false, so the generic failure message is
                        // shown.
                        if (newChannel != 0)
                        {
                            string msg = SystemControl.GetText(StringID.STR_HW_ACTIVATION_50);
                            // Example: 36 channels registered and a 16-channel key inserted gives
                            // curCnt 36 > 16, so the user must confirm.
                            if (curCnt > newChannel)
                            {
                                // 기존 등록된 라이선스 카운트보다 적을경우 경고
                                DialogResult result = MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (result == DialogResult.No)
                                {
                                    // Returning here skips InitControl, so the product text and
                                    // the enabled activation button stay as they were.
                                    return;
                                }
                            }

                            // 레지스트리에 라이선스 채널 설정
                            Microsoft.Win32.Registry.SetValue(vmKeyRegPath, strKey, newChannel, Microsoft.Win32.RegistryValueKind.DWord);

                            // 정식 라이선스이기때문에 프로모션모드 해제
                            strKey = "IsPromotion";
                            Microsoft.Win32.Registry.SetValue(vmKeyRegPath, strKey, 0, Microsoft.Win32.RegistryValueKind.DWord);

                            bResult = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any registry or conversion error leaves bResult false and ends in the
                        // failure message.
                        System.Diagnostics.Debug.WriteLine("[LM] VM - GetRegValue Fail!(" + strKey + ")" + ex.Message);
                    }
                }
            }

            if (bResult == true)
            {
                string msg = SystemControl.GetText(StringID.STR_LM_CERT_SUCCESS) + "\r\n" + SystemControl.GetText(StringID.STR_LM_CERT_PLEASE_REBOOT);
                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(SystemControl.GetText(StringID.STR_COMMON_255), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Reset after every completed attempt, so a new activation needs a new check.
            InitControl();
        }
        /// <summary>
        /// Reads the dongle type and channel count and shows a product label; a non-empty label
        /// disables the check button and enables activation.
        /// </summary>
        private void btCheck_Click(object sender, EventArgs e)
        {
            // Cleared first so a failed check keeps no count from an earlier one.
            RSChannelInfo = 0;

            if (RS_USBLicense.IsNum() == true)
            {
                RSChannelInfo = RS_USBLicense.GetChannels();
                if (GetRSProductName(RSChannelInfo) != "")
                {
                    tbProductInfo.Text = GetRSProductName(RSChannelInfo);
                }
                else
                {
                    string msg = SystemControl.GetText(StringID.STR_COMMON_603) + "\r\n" +
                                 SystemControl.GetText(StringID.STR_USBUPGRADESERVER_10) + "\r\nchannel = " +
                                 RSChannelInfo.ToString();

                    MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    System.Diagnostics.Debug.WriteLine("[LM] HW Activation Error = Invalid HW dongle Key: " + RSChannelInfo.ToString());
                }
            }
            else if (RS_USBLicense.IsVMKey() == true)
            {
                RSChannelInfo = RS_USBLicense.GetChannels();
                tbProductInfo.Text = GetVMProductName(RSChannelInfo);
            }
            else
            {
                MessageBox.Show(SystemControl.GetText(StringID.STR_COMMON_603) + "\r\n" + SystemControl.GetText(StringID.STR_USBUPGRADESERVER_10),
                                LM_COMMON.APP_TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                System.Diagnostics.Debug.WriteLine("[LM] HW Activation Error = please check HW dongle key: SOLRALIX dongle key or memory file read failed");
            }

            // Activation is enabled only when a label was produced.
            if(tbProductInfo.Text.Trim() != "")
            {
                btCheck.Enabled = false;
                Btn_Activation.Enabled = true;
            }
        }

        /// <summary>
        /// Maps a dongle channel count to a fixed label for the four supported counts 36, 72, 128
        /// and 320. Any other count returns a 'Not supported channel(n)' text, so 64 gives 'Not
        /// supported channel(64)' and the result is never empty.
        /// </summary>
        private string GetRSProductName(int channel)
        {
            string productName = string.Empty;

            switch (channel)
            {
                case 36: productName = "CALDAVIO-RS10 (36CH)"; break;
                case 72: productName = "CALDAVIO-RS20 (72CH)"; break;
                case 128: productName = "CALDAVIO-RS30 (128CH)"; break;
                case 320: productName = "CALDAVIO-RS40 (320CH)"; break;
                default: productName = "Not supported channel(" + channel + ")"; break;
            }

            return productName;
        }

        /// <summary>
        /// Supports only 16 and 36 channels; any other count returns an empty string, which keeps
        /// the activation button disabled.
        /// </summary>
        private string GetVMProductName(int channel)
        {
            string productName = string.Empty;

            switch (channel)
            {
                case 16: productName = "CALDAVIO-VM10 (16CH)"; break;
                case 36: productName = "CALDAVIO-VM20 (36CH)"; break;
            }

            return productName;
        }

        /// <summary>
        /// Each time the page is shown it needs a fresh check.
        /// </summary>
        private void TabPage_HWCertification_VisibleChanged(object sender, EventArgs e)
         {
             if (Visible == true)
             {
                 InitControl();
             }
         }

        /// <summary>
        /// Base state: empty product text, check enabled, activation disabled.
        /// </summary>
        private void InitControl()
        {
            tbProductInfo.Text = string.Empty;
            btCheck.Enabled = true;
            Btn_Activation.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tbProductInfo is disabled and read-only, so only btCheck_Click sets its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.Btn_Activation = new System.Windows.Forms.Button();
            this.btCheck = new System.Windows.Forms.Button();
            this.tbProductInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Btn_Activation
            // 
            this.Btn_Activation.Location = new System.Drawing.Point(504, 70);
            this.Btn_Activation.Name = "Btn_Activation";
            this.Btn_Activation.Size = new System.Drawing.Size(120, 21);
            this.Btn_Activation.TabIndex = 12;
            this.Btn_Activation.Text = "Activation";
            this.Btn_Activation.UseVisualStyleBackColor = true;
            this.Btn_Activation.Click += new System.EventHandler(this.Btn_Activation_Click);
            // 
            // btCheck
            // 
            this.btCheck.Location = new System.Drawing.Point(19, 36);
            this.btCheck.Name = "btCheck";
            this.btCheck.Size = new System.Drawing.Size(605, 25);
            this.btCheck.TabIndex = 13;
            this.btCheck.Text = "Check HW dongle key license information";
            this.btCheck.UseVisualStyleBackColor = true;
            this.btCheck.Click += new System.EventHandler(this.btCheck_Click);
            // 
            // tbProductInfo
            // 
            this.tbProductInfo.Enabled = false;
            this.tbProductInfo.Location = new System.Drawing.Point(19, 70);
            this.tbProductInfo.Name = "tbProductInfo";
            this.tbProductInfo.ReadOnly = true;
            this.tbProductInfo.Size = new System.Drawing.Size(479, 21);
            this.tbProductInfo.TabIndex = 14;
            this.tbProductInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TabPage_HWCertification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbProductInfo);
            this.Controls.Add(this.btCheck);
            this.Controls.Add(this.Btn_Activation);
            this.Name = "TabPage_HWCertification";
            this.Size = new System.Drawing.Size(642, 530);
            this.VisibleChanged += new System.EventHandler(this.TabPage_HWCertification_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
