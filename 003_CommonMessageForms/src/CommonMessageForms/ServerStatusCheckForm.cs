/*
 * Shows a borderless, topmost splash dialog that polls a server's status endpoint. It closes
 * itself with OK once a poll gets a successful HTTP response, or with Cancel after the user clicks
 * the link. A one-shot thread-pool timer ticks about every 500 ms; each tick starts at most one
 * asynchronous status request, advances the loading animation and re-arms itself. The request runs
 * through a delegate's BeginInvoke, and its callback either sets the OK result or re-enables
 * requesting so that a later tick retries. The flags m_bCancel, m_bDoRequest and m_bServerOK are
 * the state shared between the UI thread, the timer and the request callback.
 */
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.Threading;
using LogLib;

namespace CommonMessageForms
{
    public class ServerStatusCheckForm : Form
    {
        /// <summary>
        /// Set by the link click and read on the next timer tick, so a cancel closes the dialog up
        /// to about 500 ms later.
        /// </summary>
        private bool m_bCancel;
        /// <summary>
        /// One-shot timer (period 0); OnTimer re-arms it only while the server check is unfinished,
        /// so once m_bServerOK is set no further ticks run.
        /// </summary>
        System.Threading.Timer LogInTimer = null;

        uint m_nSSLOption = 0;
        uint m_nSSLPort = 0;
        string m_strHttp;
        string m_strServerIP;
        uint m_nServerPort;
        /// <summary>
        /// Last value returned by IsAliveServer2: 0, 1, or 1091 for a failed request.
        /// </summary>
        int m_nServerStatus;
        Language CommonLanguage;

        bool m_bServerOK = false;
        /// <summary>
        /// True when no status request is in flight; it is cleared before a request starts and set
        /// again when one fails, which keeps at most one request running at a time.
        /// </summary>
        bool m_bDoRequest;

        Image[] loadingImages;
        /// <summary>
        /// Index of the next animation frame, cycling 0 to 11.
        /// </summary>
        int loadingImageNum;

        private IContainer components = null;
        private LinkLabel linkLabel;
        private PictureBox LoadingImgPicBox;

        public ServerStatusCheckForm(string strServerIP, uint nServerPort)
        {
            this.m_strServerIP = strServerIP;
            this.m_nServerPort = nServerPort;

            this.m_bServerOK = false;
            this.m_bDoRequest = true;

            InitializeComponent();
            CommonLanguage = Language.GetInstance();
            // The two localized texts, joined by a space, replace the designer's "Cancel" text.
            linkLabel.Text = CommonLanguage.GetText("IDS_CMS_LOGIN") + " " + CommonLanguage.GetText("IDS_CMS_CANCEL");
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            m_bCancel = false;
            // Applied after InitializeComponent, so it overrides the designer's client size.
            this.Size = new Size(500, 216);
            // The first tick fires 500 ms after construction, on a thread-pool thread.
            LogInTimer = new System.Threading.Timer(new TimerCallback(OnTimer), this, 500, 0);
        }

        /// <summary>
        /// Runs on the delegate's worker thread: it picks the URL, runs the request synchronously
        /// and records the SSL settings from the answer.
        /// </summary>
        private int IsAliveServer2()
        {
            List<string> lIPAddr = CommUtil.GetIPAddressList();
            bool bIsLocalIP = false;

            if (lIPAddr != null)
            {
                for (int i = 0; i < lIPAddr.Count; i++)
                {
                    if (m_strServerIP == lIPAddr[i])
                    {
                        bIsLocalIP = true;
                        break;
                    }
                }
            }

            string strURL = "http://" + m_strServerIP + ":" + m_nServerPort+ "/V1/report/status";
            if (bIsLocalIP == true)
            {
                strURL = "http://127.0.0.1:" + m_nServerPort + "/V1/report/status";
            }

            string strBuffer = "";
            int nRet = WebServerStatusRequest2(strURL, ref strBuffer);
            // 1091 means the request threw a WebException, or an IOException while reading the
            // body; the SSL fields keep their previous values.
            if (nRet == 1091)
            {
                return 1091;
            }

            // A missing sslport header gives null and the previous port is kept; a value that
            // isn't an unsigned integer makes uint.Parse throw.
            if (strBuffer != null)
            {
                m_nSSLPort = uint.Parse(strBuffer);
            }

            m_nSSLOption = 0;
            if (nRet != 0)
            {
                m_nSSLOption = 1;
            }

            if (m_nSSLOption == 0)
            {
                m_strHttp = "http://";
            }
            else
            {
                m_strHttp = "https://";
            }

            return nRet;
        }

        /// <summary>
        /// Returns 1 when the body is exactly "true" (case-sensitive), 0 for any other body, and
        /// 1091 on failure. An error HTTP status also ends in 1091, because GetResponse throws
        /// WebException for it. The sslport header is written to the ref argument before the body
        /// is read.
        /// </summary>
        private int WebServerStatusRequest2(string strURL, ref string strResponseBuffer)
        {
            int nRes = 0;
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse webResponse = null;
            Stream stream = null;
            string strResult = "FALSE";

            webRequest.Credentials = CredentialCache.DefaultCredentials;
            webRequest.ContentType = "application/xml;charset=UTF-8";
            // 10 seconds, so one failed poll can delay the retry that long while the animation
            // keeps running.
            webRequest.Timeout = 10000;
            webRequest.Method = "GET";
            LogManager.OutputDebugString((int)LOG_LEVEL.LOG_LEVEL_INFO, this, string.Format("[CALDAVIO]SELECT URL: {0}", strURL), SUB_LOG_TYPE.SUB_LOG_TYPE_END_POINT);

            try
            {
                webResponse = (HttpWebResponse)webRequest.GetResponse();

                strResponseBuffer = webResponse.Headers["sslport"];
                stream = webResponse.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                strResult = sr.ReadToEnd();
                sr.Close();

                webResponse.Close();
                if (stream != null)
                {
                    stream.Close();
                }

            }
            catch (Exception e) when (e is WebException || e is IOException)
            {
                if (webResponse != null)
                {
                    webResponse.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }

                LogManager.OutputDebugString((int)LOG_LEVEL.LOG_LEVEL_INFO, this, string.Format("####[{0}]{1} : {2} ", webRequest.Method, strURL, e.Message), (SUB_LOG_TYPE)3);

                return 1091;
            }

            if (strResult != null && strResult == "true")
            {
                nRes = 1;
            }
            else
            {
                nRes = 0;
            }

            return nRes;
        }

        private delegate int Dele_AsyncIsAilveServer();

        /// <summary>
        /// Runs on the worker thread; EndInvoke returns IsAliveServer2's result or rethrows its
        /// exception.
        /// </summary>
        private void OnAsyncIsAliveServer2Response(IAsyncResult ar)
        {
            AsyncResult asyncObj = (AsyncResult)ar;
            Dele_AsyncIsAilveServer dlgtAction = (Dele_AsyncIsAilveServer)asyncObj.AsyncDelegate;

            m_nServerStatus = dlgtAction.EndInvoke(ar);
            // Any result other than 1091 counts as reached, whether the body said true or not.
            if (m_nServerStatus != 1091)
            {
                m_bServerOK = true;
                SetDialogResult(System.Windows.Forms.DialogResult.OK);
            }
            else
            {
                // Lets the next timer tick start a new request, so failures are retried until the
                // user cancels.
                m_bDoRequest = true;
            }
        }

        private void OnTimer(object state)
        {
            // Returning without re-arming stops the timer.
            if (m_bCancel == true)
            {
                SetDialogResult(System.Windows.Forms.DialogResult.Cancel);
                return;
            }

            if (m_bServerOK == false)
            {
                if (m_bDoRequest == true)
                {
                    // Clearing the flag before BeginInvoke keeps a later tick from starting a
                    // second request while this one runs.
                    m_bDoRequest = false;

                    Dele_AsyncIsAilveServer update = this.IsAliveServer2;
                    update.BeginInvoke(new AsyncCallback(OnAsyncIsAliveServer2Response), null);
                }
                
                try
                {
                    DrawStatus();

                    if (LogInTimer != null)
                    {
                        LogInTimer.Change(500, 0);
                    }
                }
                catch (InvalidOperationException)
                {
                    // A status response closed the form during this tick: the drawing found the
                    // form gone, or the rearm found the timer that the closing disposed
                    // (ObjectDisposedException is an InvalidOperationException).
                }
            }
        }

        private delegate void DrawStatusDele();

        /// <summary>
        /// Uses the synchronous Invoke, so the caller's timer re-arm waits until the frame has been
        /// drawn on the UI thread.
        /// </summary>
        private void DrawStatus()
        {
            if (LoadingImgPicBox.InvokeRequired)
            {
                DrawStatusDele dDrawStatus = new DrawStatusDele(DrawStatus);
                this.Invoke(dDrawStatus, new object[] { });
            }
            else
            {
                LoadingImgPicBox.BackgroundImage = loadingImages[loadingImageNum];
                // E.g. after frame 11 the index becomes 12 % 12 = 0.
                loadingImageNum = (++loadingImageNum) % 12;
                LoadingImgPicBox.Refresh();
            }
        }

        private delegate void SetDialogResultDele(DialogResult result);

        private void SetDialogResult(DialogResult result)
        {
            // The status response and the timer run on thread-pool threads, so the result that
            // closes the dialog is set on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SetDialogResultDele(SetDialogResult), new object[] { result });
            }
            else
            {
                DialogResult = result;
            }
        }

        private void ServerStatusForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the polling whenever the dialog closes, whatever the result.
            if (LogInTimer != null)
            {
                LogInTimer.Dispose();
            }
        }

        private void Cancel_btn_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_bCancel = true;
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
        /// Builds the controls and the twelve-frame loading animation that DrawStatus cycles
        /// through; the frame count must stay equal to the modulus used there.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.LoadingImgPicBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingImgPicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.linkLabel.ForeColor = System.Drawing.Color.White;
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(138)))), ((int)(((byte)(254)))));
            this.linkLabel.Location = new System.Drawing.Point(231, 163);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(42, 14);
            this.linkLabel.TabIndex = 1;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "Cancel";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Cancel_btn_Click);
            // 
            // LoadingImgPicBox
            // 
            this.LoadingImgPicBox.BackColor = System.Drawing.Color.Transparent;
            this.LoadingImgPicBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.LoadingImgPicBox.Location = new System.Drawing.Point(196, 151);
            this.LoadingImgPicBox.Name = "LoadingImgPicBox";
            this.LoadingImgPicBox.Size = new System.Drawing.Size(35, 35);
            this.LoadingImgPicBox.TabIndex = 0;
            this.LoadingImgPicBox.TabStop = false;

            this.loadingImages = new System.Drawing.Image[]{
                CommonMessageForms.Properties.Resources.loading_01,
                CommonMessageForms.Properties.Resources.loading_02,
                CommonMessageForms.Properties.Resources.loading_03,
                CommonMessageForms.Properties.Resources.loading_04,
                CommonMessageForms.Properties.Resources.loading_05,
                CommonMessageForms.Properties.Resources.loading_06,
                CommonMessageForms.Properties.Resources.loading_07,
                CommonMessageForms.Properties.Resources.loading_08,
                CommonMessageForms.Properties.Resources.loading_09,
                CommonMessageForms.Properties.Resources.loading_10,
                CommonMessageForms.Properties.Resources.loading_11,
                CommonMessageForms.Properties.Resources.loading_12
            };

            this.LoadingImgPicBox.BackgroundImage = loadingImages[loadingImageNum];

            // 
            // ServerStatusCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImage = global::CommonMessageForms.Properties.Resources.CALDAVIO_Console_splash1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(583, 199);
            this.ControlBox = false;
            this.Controls.Add(this.LoadingImgPicBox);
            this.Controls.Add(this.linkLabel);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ServerStatusCheckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "SplashForm";
            this.FormClosing += new FormClosingEventHandler(ServerStatusForm_FormClosing);

            ((System.ComponentModel.ISupportInitialize)(this.LoadingImgPicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
