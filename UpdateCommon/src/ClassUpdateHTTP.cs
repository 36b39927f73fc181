using System;
using System.IO;
using System.Net;

namespace UpdateCommon
{
    /// <summary>
    /// Downloads update files over HTTP from http://server:port/&lt;model folder&gt;/&lt;file&gt;.
    /// Every call returns false on failure and leaves the reason in LastMessage.
    /// </summary>
    public class ClassUpdateHTTP
    {
        /// <summary>
        /// Progress of a download: shown (fOnOff true) with nCur of nMax, then hidden (false).
        /// </summary>
        public delegate void DisplayProgress(string szFileName, bool fOnOff, int nMax, int nCur, Int64 nFileSize, DateTime dtStartTime);

        // A file of this name in the model folder means the server is being updated.
        public const string LOCK_FILE_NAME = "Update.lock";

        private const int TIMEOUT = 10000;
        private const int BLOCK_SIZE = 8192;

        private string m_szServer;
        private int m_nPort;
        private string m_szModelFolder = "";

        public DisplayProgress ProgressView { get; set; }
        public string LastMessage { get; private set; }

        public ClassUpdateHTTP(string szServer, int nPort)
        {
            m_szServer = szServer;
            m_nPort = nPort;
            LastMessage = "";
        }

        /// <summary>
        /// Sets the server and the model folder the files are taken from.
        /// </summary>
        public void SetHTTPModel(string szServer, string szModelFolder)
        {
            m_szServer = szServer;
            m_szModelFolder = szModelFolder.Trim('/');
        }

        /// <summary>
        /// True when the server answers HTTP at all (an error status is still an answer).
        /// </summary>
        public bool CheckHTTPServer()
        {
            try
            {
                using (WebResponse response = CreateRequest("").GetResponse())
                {
                }
                return true;
            }
            catch (WebException e)
            {
                LastMessage = e.Message;
                if (e.Response != null)
                {
                    e.Response.Close();
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when the model folder holds the lock file.
        /// </summary>
        public bool IsLocking()
        {
            try
            {
                using (WebResponse response = CreateRequest(LOCK_FILE_NAME).GetResponse())
                {
                }
                return true;
            }
            catch (WebException e)
            {
                LastMessage = e.Message;
                if (e.Response != null) e.Response.Close();
                return false;
            }
        }

        /// <summary>
        /// Downloads a whole file of the model folder to szLocalFile, with no progress shown.
        /// </summary>
        public bool BlockDownload(string szRemoteFile, string szLocalFile)
        {
            return Transfer(szRemoteFile, szLocalFile, false, false);
        }

        /// <summary>
        /// Downloads the program file of version szNewVersion (the running one is szCurVersion),
        /// showing progress through ProgressView. With fResume a partly downloaded file is
        /// continued from its length when the server serves ranges. fReleaseNote tells whether the
        /// release note szReleaseNote has arrived; it is kept beside the program file as it is.
        /// </summary>
        public bool Download(string szRemoteFile, string szLocalFile, string szCurVersion, string szNewVersion,
                             bool fResume, bool fReleaseNote, string szReleaseNote)
        {
            bool fResult = Transfer(szRemoteFile, szLocalFile, fResume, true);
            if (!fResult)
                LastMessage = "[" + szCurVersion + " -> " + szNewVersion + "] " + LastMessage;
            return fResult;
        }

        private HttpWebRequest CreateRequest(string szRemoteFile)
        {
            string szPath = m_szModelFolder == "" ? szRemoteFile : m_szModelFolder + "/" + szRemoteFile;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + m_szServer + ":" + m_nPort + "/" + szPath);
            request.Timeout = TIMEOUT;
            request.ReadWriteTimeout = TIMEOUT;
            request.Proxy = null;
            return request;
        }

        private bool Transfer(string szRemoteFile, string szLocalFile, bool fResume, bool fProgress)
        {
            DateTime dtStart = DateTime.Now;
            bool fShown = false;
            try
            {
                long nExisting = (fResume && File.Exists(szLocalFile)) ? new FileInfo(szLocalFile).Length : 0;
                HttpWebRequest request = CreateRequest(szRemoteFile);
                if (nExisting > 0)
                    request.AddRange(nExisting);

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                {
                    // A server that ignores the range sends the whole file again.
                    bool fAppend = nExisting > 0 && response.StatusCode == HttpStatusCode.PartialContent;
                    long nDone = fAppend ? nExisting : 0;
                    long nTotal = response.ContentLength < 0 ? -1 : response.ContentLength + nDone;

                    using (FileStream output = new FileStream(szLocalFile, fAppend ? FileMode.Append : FileMode.Create, FileAccess.Write))
                    {
                        byte[] buffer = new byte[BLOCK_SIZE];
                        int nRead;
                        while ((nRead = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, nRead);
                            nDone += nRead;
                            if (fProgress && ProgressView != null && nTotal > 0)
                            {
                                ProgressView(szRemoteFile, true, 100, (int)(nDone * 100 / nTotal), nTotal, dtStart);
                                fShown = true;
                            }
                        }
                    }
                }
                LastMessage = "";
                return true;
            }
            catch (Exception e)
            {
                LastMessage = szRemoteFile + " : " + e.Message;
                return false;
            }
            finally
            {
                if (fShown)
                    ProgressView(szRemoteFile, false, 100, 100, 0, dtStart);
            }
        }
    }
}
