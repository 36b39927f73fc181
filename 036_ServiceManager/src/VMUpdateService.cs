/*
 * Runs a background auto-update check: a ten-second timer reads the update schedule from the INI
 * update section and, when a check is due, starts the update flow. That flow checks the HTTP
 * server, makes sure the server is not locked and downloads a history file. It then compares each
 * listed version with the installed one and may download a release note and an installer, stop two
 * named processes, launch the installer and exit the whole process. The m_bUpgrading flag stays
 * set for the length of UpdateProcess, and the timer tick, HTTPServerCheck and
 * CheckUpdateInformation skip their work while it is set. Progress and log text go to a file log
 * and, during downloads, to a small progress window.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Diagnostics;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

using HAUtility.SolralixInfo;
using UpdateCommon;

namespace ServiceManager
{
    /// <summary>
    /// Keeps the HTTP helper, the download folder and the dialog forms in fields, so the button
    /// handlers and the download progress callback can reach them.
    /// </summary>
    class VMUpdateService
    {
        /// <summary>
        /// Returns the handle of a top-level window matching the class or title, or zero when there
        /// is none; the tick uses it to wait while an installer wizard is open.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// StartTimer replaces this with a new Timer each time and StopTimer sets it back to null,
        /// so null means no tick is pending.
        /// </summary>
        System.Timers.Timer UpdateCheckTimer = null;
        /// <summary>
        /// Makes Start and Stop idempotent: a second Start creates no extra timer, and Stop on a
        /// stopped service does nothing.
        /// </summary>
        bool isStarted = false;

        /// <summary>
        /// Becomes true once the chosen version's release note has been downloaded, or when that
        /// version lists no note; it is passed on to ClassUpdateHTTP.Download.
        /// </summary>
        private bool m_bReleaseNote { get; set; }
        /// <summary>
        /// The installed version, read once from the INI Version key; each history line is compared
        /// against it.
        /// </summary>
        string m_strVersion = "";
        /// <summary>
        /// Created empty here so DownloadProgram can read its Tag before any dialog exists;
        /// UserUpdateConfirm replaces it and stores the release note file name in Tag.
        /// </summary>
        private Form frmMessage = new Form();
        /// <summary>
        /// DisplayProcess creates this on first use and again after it has been closed and
        /// disposed.
        /// </summary>
        private Form frmProgress;
        private Label labelProgress = new Label();
        private ProgressBar progressHTTP = new ProgressBar();
        /// <summary>
        /// Field initializers cannot call instance methods, which is why GetServerIP and
        /// GetServerPort are static; the address is resolved once at construction, and
        /// UpdateProcess later passes a fresh address to SetHTTPModel.
        /// </summary>
        private ClassUpdateHTTP updateHTTP = new ClassUpdateHTTP(GetServerIP(), GetServerPort());
        /// <summary>
        /// Uses the raw INI DownloadFolder value, not the StartupPath-based folder the constructor
        /// builds, as the log file prefix.
        /// </summary>
        private ClassFileLog m_FileLog = new ClassFileLog(SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "DownloadFolder") + "\\Log\\update_log_");
        /// <summary>
        /// Set when a file with the installer's name is already in the download folder, so the
        /// download is asked to resume.
        /// </summary>
        private bool m_bResumeFile { get; set; }
        /// <summary>
        /// Remote folder path, built in the constructor from the group name and the Layer2 to
        /// Layer5 INI values.
        /// </summary>
        string m_szUpdateFolder = "";
        /// <summary>
        /// The constructor rewrites this into an absolute path that ends with a directory
        /// separator; every local file name is appended straight onto it.
        /// </summary>
        string m_szDownloadPath = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "DownloadFolder");
        /// <summary>
        /// True while UpdateProcess runs; the timer tick, HTTPServerCheck and
        /// CheckUpdateInformation return early while it is set.
        /// </summary>
        bool m_bUpgrading = false;
        /// <summary>
        /// When true, UpdateProcess leaves m_bUpgrading set and writes no closing log line.
        /// </summary>
        bool m_fCloseUpdater = false;

        public VMUpdateService()
        {
            m_bReleaseNote = false;
            m_strVersion = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "Version");

            // E.g. Layer2 "A", Layer3 "B", Layer4 "C" and Layer5 "D" give the group name followed
            // by "/A/B/C/D"; an empty layer leaves a doubled slash.
            m_szUpdateFolder = ClassDefine.NETI_GROUP_NAME + "/" +
                                SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "Layer2") + "/" +
                                SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "Layer3") + "/" +
                                SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "Layer4") + "/" +
                                SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "Layer5");

            // Removes one trailing backslash. An empty DownloadFolder value makes Length - 1
            // negative, so Substring throws and the constructor fails.
            if (m_szDownloadPath.Substring(m_szDownloadPath.Length - 1, 1) == "\\")
                m_szDownloadPath = m_szDownloadPath.Substring(0, m_szDownloadPath.Length - 1);
            // Drops the first character of the configured folder and appends the rest to the
            // executable's folder, e.g. ".\Download\" becomes ".\Download" and then StartupPath +
            // "\Download".
            string DltempPath = Application.StartupPath + m_szDownloadPath.Substring(1);

            // Failures to create the folder are swallowed so that the constructor still completes.
            try
            {
                if (!Directory.Exists(DltempPath))
                    Directory.CreateDirectory(DltempPath);
            }
            catch (Exception)
            {
            }

            // Creates the Log subfolder under the same folder; a failure here is swallowed too.
            try
            {
                if (!Directory.Exists(DltempPath + "\\Log"))
                    Directory.CreateDirectory(DltempPath + "\\Log");
            }
            catch (Exception)
            {
            }

            // The trailing separator lets later code write m_szDownloadPath + fileName directly.
            m_szDownloadPath = DltempPath + Path.DirectorySeparatorChar;
        }

        ~VMUpdateService()
        {

        }

        /// <summary>
        /// Returns true even when already started; only the first call starts the timer.
        /// </summary>
        public bool Start()
        {
            if (isStarted)
                return true;

            this.StartTimer();

            isStarted = true;

            return true;
        }

        /// <summary>
        /// Returns true even when already stopped; only a started service stops its timer.
        /// </summary>
        public bool Stop()
        {
            if (!isStarted)
                return true;

            this.StopTimer();

            isStarted = false;

            return true;
        }

        void StartTimer()
        {
            // Drops any existing timer first, so repeated calls never leave two timers firing.
            this.StopTimer();

            // 10000 ms interval. The tick handler stops this timer on entry and calls StartTimer
            // on every exit path, so a long update run gets no further ticks and the next interval
            // counts from the end of the tick.
            UpdateCheckTimer = new System.Timers.Timer(10000);
            UpdateCheckTimer.Elapsed += new ElapsedEventHandler(UpdateCheckTimer_Elapsed);
            UpdateCheckTimer.Start();
        }

        void StopTimer()
        {
            if (UpdateCheckTimer != null)
            {
                UpdateCheckTimer.Stop();
                // Removing a new delegate still detaches the earlier one, because delegates
                // compare by target and method.
                UpdateCheckTimer.Elapsed -= new ElapsedEventHandler(UpdateCheckTimer_Elapsed);
                UpdateCheckTimer.Dispose();
                UpdateCheckTimer = null;
            }
        }

        public void CheckUpdate()
        {
            // Attaches the progress window callback before the check, so that downloads started
            // from here show progress.
            updateHTTP.ProgressView = new ClassUpdateHTTP.DisplayProgress(DisplayProcess);
            CheckUpdateInformation(true);
        }

        /// <summary>
        /// UpdateNetIProcess writes LastReleaseNote just before the process exits after launching
        /// an installer; it holds the note's full local path, or is empty.
        /// </summary>
        public void CheckReleaseNote()
        {
            if (SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "LastReleaseNote") == "")
            {
                MessageBox.Show(ClassDefine.GetMessage(33), ClassDefine.GetMessage(90), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ViewReleaseNote(SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "LastReleaseNote"));
            }
        }

        /// <summary>
        /// When ServerType equals the URL type, resolves ServerURL through
        /// ClassDefine.GetURLIPaddress; otherwise uses ServerIP as written. An empty result makes
        /// CheckUpdateInformation log message 78 and stop.
        /// </summary>
        private static string GetServerIP()
        {
            #region 분석기
            List<object> lst = new List<object>();
            lst.Add(100);

            int iTest = lst.IndexOf(null);
            #endregion

            string szIP = "";
            if (SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerType") == ClassDefine.SERVER_ADDRESS_TYPE_URL)
                szIP = ClassDefine.GetURLIPaddress(SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerURL")).Trim();
            else
                szIP = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerIP").Trim();

            return szIP;

        }

        /// <summary>
        /// Falls back to port 80 whenever ServerPort cannot be converted, e.g. an empty value or
        /// "8o"; a value such as "8080" is used as it is.
        /// </summary>
        private static int GetServerPort()
        {
            int nPort = 80;
            string szPort = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerPort");
            try { nPort = Convert.ToInt32(szPort); }
            catch { }
            return nPort;
        }

        /// <summary>
        /// Makes the same choice as GetServerIP but returns the configured name unresolved, for log
        /// text only.
        /// </summary>
        private static string GetServerName()
        {
            string szIP = "";
            if (SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerType") == ClassDefine.SERVER_ADDRESS_TYPE_URL)
                szIP = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerURL").Trim();
            else
                szIP = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "ServerIP").Trim();
            return szIP;
        }

        /// <summary>
        /// Progress callback handed to ClassUpdateHTTP through ProgressView. With fOnOff true it
        /// builds the window on first use and then updates the bar. With false it closes the
        /// window, after which IsDisposed makes the next true call build a new one. szFileName is
        /// shown only when the window is created.
        /// </summary>
        private void DisplayProcess(string szFileName, bool fOnOff, int nMax, int nCur, Int64 nFileSize, DateTime dtStartTime)
        {
            if (fOnOff)
            {
                if (frmProgress == null || frmProgress.IsDisposed)
                {
                    frmProgress = new Form();
                    frmProgress.Controls.Clear();
                    frmProgress.WindowState = FormWindowState.Normal;
                    frmProgress.StartPosition = FormStartPosition.CenterScreen;
                    frmProgress.TopMost = true;
                    frmProgress.Text = ClassDefine.GetMessage(105);
                    frmProgress.ControlBox = false;
                    frmProgress.Width = 350;
                    frmProgress.Height = 100;
                    frmProgress.SizeGripStyle = SizeGripStyle.Hide;
                    frmProgress.FormBorderStyle = FormBorderStyle.Fixed3D;

                    labelProgress = new Label();
                    labelProgress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    labelProgress.Left = 10;
                    labelProgress.Top = 10;
                    labelProgress.Width = frmProgress.Width - 20;
                    labelProgress.Height = 20;
                    labelProgress.TextAlign = ContentAlignment.MiddleRight;
                    labelProgress.AutoSize = false;
                    labelProgress.AutoEllipsis = true;
                    labelProgress.Text = szFileName;
                    frmProgress.Controls.Add(labelProgress);

                    progressHTTP = new ProgressBar();
                    progressHTTP.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    progressHTTP.Left = 10;
                    progressHTTP.Top = 40;
                    progressHTTP.Width = frmProgress.Width - 30;
                    progressHTTP.Height = 10;
                    frmProgress.Controls.Add(progressHTTP);
                    frmProgress.Show();

                    // Handles pending window messages so the new window paints before the download
                    // continues.
                    Application.DoEvents();
                }
                // Maximum is set before Value so that any value up to nMax is accepted; e.g. nMax
                // 200 and nCur 150 on a fresh bar, whose default Maximum is 100, would otherwise
                // throw.
                progressHTTP.Maximum = nMax;
                progressHTTP.Minimum = 0;
                progressHTTP.Value = nCur;
            }
            else
            {
                frmProgress.Close();
            }
        }

        /// <summary>
        /// Indents six dots per level, so level 2 gives twelve dots and the log shows how steps
        /// nest. Level 0 with an empty message writes a blank separator line.
        /// </summary>
        private void DisplayMessage(int nLevel, string szMessage)
        {
            string szTemp = "";
            for (int i = 0; i < nLevel; i++) szTemp += "......";
            m_FileLog.WriteLog(szTemp + szMessage);
        }

        private void DisplayErrorMessage(string szMessage)
        {
            m_FileLog.WriteLog("[Error] " + szMessage);
        }

        /// <summary>
        /// Runs UpdateProcess only when the server answers the check. Exceptions are swallowed and
        /// go only to debug output.
        /// </summary>
        private void HTTPServerCheck()
        {
            if (m_bUpgrading)
                return;

            try
            {
                DisplayMessage(0, "Server [" + GetServerName() + "] Connect Checking...");
                Application.DoEvents();
                if (updateHTTP.CheckHTTPServer())
                {
                    UpdateProcess();
                }
                else
                {
                    DisplayMessage(1, ClassDefine.GetMessage(21));
                    DisplayMessage(0, "");
                }
            }
            catch (Exception e)
            {
                // Debug.WriteLine is compiled in only when DEBUG is defined, which the #define at
                // the top of the file ensures.
                Debug.WriteLine("Server Check Error : " + e.Message);
            }
        }

        /// <summary>
        /// Every exit path below restarts the timer, so polling goes on after any outcome, errors
        /// included.
        /// </summary>
        private void UpdateCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.StopTimer();

            // 설치 Message 처리
            if (FindWindow(null, "Quavilor Security Manager Virtual Matrix - InstallShield Wizard") > 0)
            {
                // While a window with the installer wizard's title is open, checking waits for the
                // next tick.
                this.StartTimer();
                return;
            }

            // An update that is already running defers the check to a later tick.
            if (m_bUpgrading)
            {
                this.StartTimer();
                return;
            }

            // Only the exact value "Y" turns scheduled checks on.
            if (SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "AutoCheck") != "Y")
            {
                this.StartTimer();
                return;
            }

            bool fCheckDue = false;
            DateTime dtToday = DateTime.Now;
            // Seconds are forced to 00; at 14:05, Substring(8, 4) yields "1405", the HHmm part
            // compared with CheckValue2 below.
            string szToday = dtToday.ToString("yyyyMMddHHmm00");

            string szLast = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "LastCheckCycle");
            string szCheckPeriod = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "CheckValue1");
            string szCheckTime = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "CheckValue2");
            try
            {
                // An empty value and the marker "szUpdate", which is written after each due check,
                // are both read as a very old timestamp, so the next guard does not block them.
                if (szLast == "" || szLast == "szUpdate")
                    szLast = "20000101000000";

                // Compares the yyyyMMddHHmm prefixes as strings; both are fixed width, so string
                // order is time order. A stored minute equal to or later than now skips this tick.
                // A szLast shorter than 12 characters throws into the catch below.
                if (szToday.Substring(0, 12).CompareTo(szLast.Substring(0, 12)) <= 0)
                {
                    this.StartTimer();
                    return;
                }

                // CheckCycle 1 checks daily at CheckValue2, 2 weekly on day CheckValue1, 3 monthly
                // on day-of-month CheckValue1, and 4 on every tick; any other number never checks.
                // A non-numeric value throws into the catch.
                switch (Convert.ToInt32(SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "CheckCycle")))
                {
                    case 1:
                        // Matches during the single minute given by the first four characters of
                        // CheckValue2 as HHmm, e.g. "0930". With a ten-second timer, several ticks
                        // can fall in that minute.
                        if (szToday.Substring(8, 4).CompareTo(szCheckTime.Substring(0, 4)) == 0)
                            fCheckDue = true;
                        break;
                    case 2:
                        // DayOfWeek counts Sunday as 0, so CheckValue1 runs from 1 for Sunday to 7
                        // for Saturday; e.g. "3" matches Tuesday.
                        if ((int)dtToday.DayOfWeek == Convert.ToInt32(szCheckPeriod) - 1)
                        {
                            if (szToday.Substring(8, 4).CompareTo(szCheckTime.Substring(0, 4)) == 0)
                                fCheckDue = true;
                        }
                        break;
                    case 3:
                        // E.g. CheckValue1 "31" matches only in months that have a 31st day.
                        if (dtToday.Day == Convert.ToInt32(szCheckPeriod))
                        {
                            if (szToday.Substring(8, 4).CompareTo(szCheckTime.Substring(0, 4)) == 0)
                                fCheckDue = true;
                        }
                        break;
                    case 4:
                        // UpdateNetIProcess and ExecuteUpdateFile also read CheckCycle: any value
                        // containing "4" makes them never ask the user.
                        fCheckDue = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Check Cycle Error : " + ex.Message);
                this.StartTimer();
                return;
            }

            if (fCheckDue)
            {
                // If an installer is launched, the process exits inside this call and the marker
                // below is not written.
                CheckUpdateInformation(true);
                SolralixInfoManager.IniWriteValue(SolralixInfoManager.UpdateSession, "LastCheckCycle", "szUpdate");
            }

            this.StartTimer();
        }

        /// <summary>
        /// Skips while an update is running; an empty server address logs message 78 instead of
        /// contacting the server.
        /// </summary>
        private void CheckUpdateInformation(bool fView)
        {
            if (m_bUpgrading)
                return;

            if (GetServerIP() != "")
            {
                HTTPServerCheck();
            }
            else
            {
                DisplayMessage(1, ClassDefine.GetMessage(78));
                return;
            }
        }

        /// <summary>
        /// Runs the steps in order, each one only if the previous one returned true: server lock
        /// check, history file download, history analysis. fSkip ends true only when the user
        /// refused a prompt, which selects message 87 instead of 88. m_bUpgrading is cleared after
        /// the try block, so an exception does not leave later checks blocked, unless
        /// m_fCloseUpdater is set.
        /// </summary>
        public void UpdateProcess()
        {
            m_bUpgrading = true;

            bool fResult = true;
            bool fSkip = true;

            try
            {
                // Points the HTTP helper at the current server address and the remote folder
                // before any request.
                updateHTTP.SetHTTPModel(GetServerIP(), m_szUpdateFolder);
                DisplayMessage(0, "Start SVM Update... [" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]");
                if (fResult) fResult = LockingCheck();
                if (fResult) fResult = HistoryFileDownload();
                if (fResult) fResult = AnalysisUpdateHistory(ref fSkip);
                if (fResult)
                {
                    if (!m_fCloseUpdater)
                        if (fSkip)
                            DisplayMessage(1, ClassDefine.GetMessage(87));
                        else
                            DisplayMessage(1, ClassDefine.GetMessage(88));
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("Update Error : " + e.Message);
            }
            if (!m_fCloseUpdater)
            {
                DisplayMessage(0, "");
                m_bUpgrading = false;
            }
        }

        /// <summary>
        /// Returns false, which stops the update, when the server reports that it is locked.
        /// </summary>
        private bool LockingCheck()
        {
            DisplayMessage(1, ClassDefine.GetMessage(35));
            if (updateHTTP.IsLocking())
            {
                DisplayMessage(2, ClassDefine.GetMessage(36));
                return false;
            }
            else return true;
        }

        /// <summary>
        /// AnalysisUpdateHistory reads this local copy next. A failed download logs the helper's
        /// LastMessage and stops the update.
        /// </summary>
        private bool HistoryFileDownload()
        {
            DisplayMessage(1, ClassDefine.GetMessage(37));
            if (!updateHTTP.BlockDownload(ClassDefine.INFO_FILE_NAME, m_szDownloadPath + ClassDefine.INFO_FILE_NAME))
            {
                DisplayMessage(2, ClassDefine.GetMessage(38).Replace("%s", ClassDefine.INFO_FILE_NAME));
                DisplayMessage(1, ClassDefine.GetMessage(39));
                DisplayErrorMessage("Information File Load Error : " + updateHTTP.LastMessage);

                return false;
            }
            else return true;
        }

        /// <summary>
        /// Reads every line of the downloaded history file and walks them in order, looking for
        /// versions newer than m_strVersion. Each line splits into version, two date parts, force
        /// flag, confirm flag, installer name and release note name (indexes 0 to 6). A forced
        /// newer line is handled at once. Otherwise the last line, when it is newer, triggers the
        /// update, and the latest newer line with the confirm flag is installed in its place. fSkip
        /// is reset here and set by UpdateNetIProcess on a cancel.
        /// </summary>
        private bool AnalysisUpdateHistory(ref bool fSkip)
        {
            bool fExist = false;
            bool fResult = true;
            fSkip = false;

            Collection<string> HistoryQueue = new Collection<string>();

            DisplayMessage(1, ClassDefine.GetMessage(41));
            // Encoding.Default reads the file in the system's default code page.
            StreamReader sr = new StreamReader(m_szDownloadPath + ClassDefine.INFO_FILE_NAME, Encoding.Default);
            string szHistoryData;
            while ((szHistoryData = sr.ReadLine()) != null)
            {
                HistoryQueue.Add(szHistoryData);
            }
            sr.Close();

            bool fForce = false;
            bool fConfirm = false;
            int nPivotQueue = 0;
            for (int i = 0; i < HistoryQueue.Count; i++)
            {
                // When the first '_'-segment has exactly one dot, ".0" is added to it, e.g.
                // "1.2_5" becomes "1.2.0_5" and "1.2" becomes "1.2.0". Two-part and three-part
                // forms then compare equal; other forms are left as read.
                string szCurVersion = m_strVersion.ToLower().Trim();
                string[] sTestToken;
                string[] sVerToken;

                sVerToken = szCurVersion.Split(new char[] { '_' });
                if (sVerToken.Length > 0)
                {
                    sTestToken = sVerToken[0].Split(new char[] { '.' });
                    if (sTestToken.Length == 2)
                    {
                        szCurVersion = "";

                        sVerToken[0] += ".0";

                        for (int j = 0; j < sVerToken.Length; j++)
                        {
                            szCurVersion += sVerToken[j];
                            if (j != sVerToken.Length - 1) szCurVersion += "_";
                        }
                    }
                }

                // A newer line with fewer than seven fields throws when its fields are read below;
                // UpdateProcess catches that exception.
                string[] sToken = HistoryQueue[i].Split(ClassDefine.UPDATE_DELIMETER);

                // Normalised the same way as the installed version, so "1.2" in the file matches
                // an installed "1.2.0".
                string szHistoryVersion = sToken[0].ToLower().Trim();
                sVerToken = szHistoryVersion.Split(new char[] { '_' });
                if (sVerToken.Length > 0)
                {
                    sTestToken = sVerToken[0].Split(new char[] { '.' });
                    if (sTestToken.Length == 2)
                    {
                        szHistoryVersion = "";

                        sVerToken[0] += ".0";

                        for (int j = 0; j < sVerToken.Length; j++)
                        {
                            szHistoryVersion += sVerToken[j];
                            if (j != sVerToken.Length - 1) szHistoryVersion += "_";
                        }
                    }
                }

                // A negative result means the line is newer than the installed version; lines that
                // are equal or older are passed over.
                int nResult = CompareVersionString(szCurVersion, szHistoryVersion);
                if (nResult < 0)
                {
                    // fForce is set again for each newer line, while fConfirm and nPivotQueue keep
                    // the latest newer line that had the confirm flag.
                    fForce = (sToken[3].ToUpper() == "Y") ? true : false;

                    if (sToken[4].ToUpper() == "Y")
                    {
                        fConfirm = true;
                        nPivotQueue = i;
                    }
                    

                    // A prompt is allowed only if no newer line so far, this one included, carried
                    // the confirm flag; the loop stops after this entry either way.
                    if (fForce)
                    {
                        fExist = true;
                        fResult = UpdateNetIProcess(!fConfirm, sToken, ref fSkip);

                        break;
                    }
                    else
                    {
                        if (i == HistoryQueue.Count - 1)
                        {
                            fExist = true;

                            if (fConfirm)
                            {
                                string[] sPivotToken = HistoryQueue[nPivotQueue].Split(ClassDefine.UPDATE_DELIMETER);
                                fResult = UpdateNetIProcess(false, sPivotToken, ref fSkip);
                            }
                            else
                            {
                                fResult = UpdateNetIProcess(true, sToken, ref fSkip);
                            }
                            break;
                        }
                    }
                }
            }

            // Message 99 is logged when no newer line led to an update attempt.
            if (!fExist)
            {
                DisplayMessage(2, ClassDefine.GetMessage(99));
            }
            return fResult;
        }

        /// <summary>
        /// Splits on '.' and '_' and compares part by part: numerically when both parts parse as
        /// longs, which keeps "10" after "2", and by string otherwise. If all shared parts match,
        /// the version with more parts is greater. E.g. "1.2.0_3" against "1.10.0" is negative
        /// because 2 &lt; 10, and "1.2.0" against "1.2.0_1" is negative by the length test.
        /// </summary>
        private static int CompareVersionString(string szA, string szB)
        {
            string[] aParts = szA.Split(new char[] { '.', '_' });
            string[] bParts = szB.Split(new char[] { '.', '_' });
            for (int k = 0; k < aParts.Length && k < bParts.Length; k++)
            {
                long nA, nB;
                int nCmp;
                if (long.TryParse(aParts[k], out nA) && long.TryParse(bParts[k], out nB))
                    nCmp = nA.CompareTo(nB);
                else
                    nCmp = aParts[k].CompareTo(bParts[k]);
                if (nCmp != 0) return nCmp;
            }
            return aParts.Length.CompareTo(bParts.Length);
        }

        /// <summary>
        /// Handles one chosen history line: release note download, optional user prompt, installer
        /// download, optional confirmation before stopping processes, stopping them, then launching
        /// the installer and exiting. fConfirm allows the first prompt; szUpdateAsk governs both
        /// prompts. A refusal sets fCancel and returns true. It returns false when the download or
        /// the process stop fails; a failed launch is only logged.
        /// </summary>
        private bool UpdateNetIProcess(bool fConfirm, string[] szToken, ref bool fCancel)
        {
            bool fResult = true;
            string szUpdateAsk = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "UpdateAsk");
            string szCheckCycle = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "CheckCycle");
            // Any CheckCycle containing "4", e.g. "4" or "14", turns both prompts off.
            if (szCheckCycle.Contains("4"))
            {
                szUpdateAsk = "N";
            }
            string szUpdateDate = ClassDefine.DTFormat(szToken[1] + szToken[2]).ToString("yyyy-MM-dd HH:mm:ss");
            DisplayMessage(2, ClassDefine.GetMessage(42).Replace("%s", szToken[0]));
            // The note is fetched before any prompt so the dialog's Release button can open it; a
            // failed note download is logged but does not stop the update.
            ReleaseNoteDownload(szToken[0], szToken[6]);
            if (fConfirm)
            {
                if (szUpdateAsk.Contains("Y"))
                {
                    if (!UserUpdateConfirm(szToken[0], szToken[6]))
                    {
                        fCancel = true;
                        return true;
                    }
                }
            }
            // Token 5 is the installer file name and token 6 the release note file name.
            if (!DownloadProgram(szToken[0], szToken[5], szToken[6])) return false;

            if (szUpdateAsk.Contains("Y"))
            {
                if (!ModelKillConfirm())
                {
                    fCancel = true;
                    return true;
                }
            }

            // The processes must be stopped before the installer starts; a failure returns false
            // after ModelProcessKill has shown its warning.
            if (!ModelProcessKill()) return false;
            if (ExecuteUpdateFile(m_szDownloadPath + szToken[5]))
            {
                DisplayMessage(2, "[" + szToken[0] + "] " + szToken[5] + ClassDefine.GetMessage(43));
                // Stores the note's full local path so CheckReleaseNote can show it on a later
                // run, or clears it when the line names no note.
                if (szToken[6].Trim() != "")
                    SolralixInfoManager.IniWriteValue(SolralixInfoManager.UpdateSession, "LastReleaseNote", m_szDownloadPath + szToken[6]);
                else
                    SolralixInfoManager.IniWriteValue(SolralixInfoManager.UpdateSession, "LastReleaseNote", "");
                m_bUpgrading = false;
                // Ends this process at once after the installer has started.
                Environment.Exit(0);
                return true;
            }
            else
            {
                DisplayMessage(2, "[" + szToken[0] + "] " + szToken[5] + ClassDefine.GetMessage(44));
                DisplayMessage(2, "[" + szToken[0] + ClassDefine.GetMessage(45));
            }

            return fResult;
        }

        /// <summary>
        /// Builds a modal dialog with Yes and No buttons, plus a Release button when szRelease is
        /// not empty. The Yes and No handlers set DialogResult and close the form, and ControlBox
        /// is off, so the buttons decide the outcome. Returns true only for Yes. The release file
        /// name goes into frmMessage.Tag, where ButtonRelease_Click and DownloadProgram read it.
        /// </summary>
        private bool UserUpdateConfirm(string szVersion, string szRelease)
        {
            frmMessage = new Form();
            frmMessage.Controls.Clear();
            frmMessage.WindowState = FormWindowState.Normal;
            frmMessage.StartPosition = FormStartPosition.CenterParent;
            frmMessage.TopMost = true;
            frmMessage.Text = ClassDefine.GetMessage(53);
            frmMessage.ControlBox = false;
            frmMessage.MinimizeBox = false;
            frmMessage.Width = 440;
            // 175 pixels without a release note and 205 with one, leaving room for the Release
            // button at top 135.
            frmMessage.Height = 175 + (szRelease.Trim() == "" ? 0 : 30);
            frmMessage.SizeGripStyle = SizeGripStyle.Hide;

            Label labelMessage = new Label();
            labelMessage.Top = 20;
            labelMessage.Left = 20;
            labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelMessage.Width = frmMessage.Width - 20;
            labelMessage.Height = 20;
            labelMessage.TextAlign = ContentAlignment.MiddleLeft;
            labelMessage.Text = ClassDefine.GetMessage(46);
            frmMessage.Controls.Add(labelMessage);

            Label labelQuestion = new Label();
            labelQuestion.Top = 35;
            labelQuestion.Left = 20;
            labelQuestion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelQuestion.Width = frmMessage.Width - 40;
            labelQuestion.Height = 40;
            labelQuestion.TextAlign = ContentAlignment.MiddleLeft;
            labelQuestion.Text = ClassDefine.GetMessage(51).Replace("%s", szVersion);
            frmMessage.Controls.Add(labelQuestion);

            Button buttonYes = new Button();
            buttonYes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            buttonYes.Top = 75;
            buttonYes.Left = 4;
            buttonYes.Width = frmMessage.Width - 25;
            buttonYes.Height = 25;
            buttonYes.Text = ClassDefine.GetMessage(89);
            buttonYes.TabIndex = 0;
            buttonYes.Click += new EventHandler(ButtonYes_Click);
            frmMessage.Controls.Add(buttonYes);

            Button buttonNo = new Button();
            buttonNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            buttonNo.Top = 105;
            buttonNo.Left = 4;
            buttonNo.Width = frmMessage.Width - 25;
            buttonNo.Height = 25;
            buttonNo.Text = ClassDefine.GetMessage(91);
            buttonNo.TabIndex = 1;
            buttonNo.Click += new EventHandler(ButtonNo_Click);
            frmMessage.Controls.Add(buttonNo);

            if (szRelease.Trim() != "")
            {
                Button buttonRelease = new Button();
                buttonRelease.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                buttonRelease.Top = 135;
                // Centres the 200-pixel button: 440 / 2 - 100 = 120.
                buttonRelease.Left = frmMessage.Width / 2 - 100;
                buttonRelease.Width = 200;
                buttonRelease.Height = 25;
                buttonRelease.Text = ClassDefine.GetMessage(90);
                buttonRelease.TabIndex = 2;
                frmMessage.Tag = szRelease;
                buttonRelease.Click += new EventHandler(ButtonRelease_Click);
                frmMessage.Controls.Add(buttonRelease);
            }
            else
            {
                // An empty string rather than null, so DownloadProgram keeps it and passes just
                // the download folder as the note path.
                frmMessage.Tag = "";
            }

            buttonYes.Focus();

            // ShowDialog blocks until a button handler closes the form.
            if (frmMessage.ShowDialog() == DialogResult.Yes)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true when the stored DownloadVersion sorts at or after szVersion. A missing
        /// szFilename turns the stored version into "", which sorts before any non-empty version.
        /// Ordering is by string comparison, not by number, so "1.2" sorts after "1.10".
        /// </summary>
        private bool CheckDownloadVersion(string szFilename, string szVersion, bool fOnOff)
        {
            string szDLVersion = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "DownloadVersion");

            if (!File.Exists(szFilename))
            {
                szDLVersion = "";
            }
            if (szDLVersion.ToLower().Trim().CompareTo(szVersion.ToLower().Trim()) >= 0)
            {
                if (fOnOff) DisplayMessage(2, ClassDefine.GetMessage(98));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Makes the same string comparison without checking whether the file exists.
        /// </summary>
        private bool CheckDownloadVersion(string szVersion, bool fOnOff)
        {
            string szDLVersion = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "DownloadVersion");

            if (szDLVersion.ToLower().Trim().CompareTo(szVersion.ToLower().Trim()) >= 0)
            {
                if (fOnOff) DisplayMessage(2, ClassDefine.GetMessage(98));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the user chooses Yes.
        /// </summary>
        private bool ModelKillConfirm()
        {
            DialogResult dr = MessageBox.Show(ClassDefine.GetMessage(94) + Environment.NewLine + ClassDefine.GetMessage(95) + Environment.NewLine + ClassDefine.GetMessage(96),
                                                  ClassDefine.GetMessage(97),
                                                  MessageBoxButtons.YesNo,
                                                  MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Stops every running process with one of the two names and logs each one. Any exception
        /// ends the loop, logs the error, shows a warning and returns false; processes that were
        /// already stopped stay stopped.
        /// </summary>
        private bool ModelProcessKill()
        {
            DisplayMessage(2, ClassDefine.GetMessage(55));
            try
            {
                // Only the two programs are listed: reading the name of any other process that ends meanwhile would throw.
                Process[] process = Process.GetProcessesByName("setupapp").Concat(Process.GetProcessesByName("niwservicemanagerapp")).ToArray();
                for (int i = 0; i < process.Length; i++)
                {
                    Process p = process[i];
                    if (p.ProcessName.ToLower() == "setupapp" ||
                        p.ProcessName.ToLower() == "niwservicemanagerapp")
                    {
                        DisplayMessage(3, "[" + p.ProcessName + "] Process Stop...");
                        p.Kill();
                    }
                }
            }
            catch (Exception e)
            {
                DisplayErrorMessage("Process Kill Error : " + e.Message);
                MessageBox.Show(ClassDefine.GetMessage(56) + Environment.NewLine + ClassDefine.GetMessage(57),
                                  ClassDefine.GetMessage(58),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Downloads the installer into the download folder. The release-note path passed along is
        /// the download folder plus frmMessage.Tag: the dialog's release name when
        /// UserUpdateConfirm ran, or szRelease when Tag was still null. On failure it logs the
        /// helper's LastMessage and returns false.
        /// </summary>
        private bool DownloadProgram(string szVersion, string szFileName, string szRelease)
        {
            DisplayMessage(2, "[" + szVersion + "] " + szFileName + " Download...");

            if (File.Exists(m_szDownloadPath + szFileName))
            {
                m_bResumeFile = true;
            }

            if (frmMessage.Tag == null)
            {
                frmMessage.Tag = szRelease;
            }

            if (!updateHTTP.Download(szFileName,
                                     m_szDownloadPath + szFileName,
                                     m_strVersion,
                                     szVersion,
                                     m_bResumeFile,
                                     m_bReleaseNote,
                                     m_szDownloadPath + frmMessage.Tag.ToString()))
            {
                DisplayMessage(2, ClassDefine.GetMessage(59).Replace("%s", szFileName));
                DisplayMessage(2, ClassDefine.GetMessage(60));
                DisplayErrorMessage("Program File Load Error : " + updateHTTP.LastMessage);

                return false;
            }
            else return true;
        }

        /// <summary>
        /// With prompting off, the installer is started with the arguments " /z AutoUpdate"; when
        /// UpdateAsk contains "Y", it starts with no arguments. Any exception from Process.Start,
        /// e.g. a missing file, returns false.
        /// </summary>
        private bool ExecuteUpdateFile(string szExeFile)
        {
            try
            {
                string szUpdateAsk = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "UpdateAsk");
                string szCheckCycle = SolralixInfoManager.IniReadValue(SolralixInfoManager.UpdateSession, "CheckCycle");
                if (szCheckCycle.Contains("4"))
                {
                    szUpdateAsk = "N";
                }

                if (!szUpdateAsk.Contains("Y"))
                {
                    Process.Start(szExeFile, " /z AutoUpdate");
                }
                else
                {
                    Process.Start(szExeFile);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// With a note name, downloads the note into the download folder and sets m_bReleaseNote on
        /// success; a failure is logged only and leaves the flag as it was. With no note name, the
        /// flag is set because no note is needed.
        /// </summary>
        private void ReleaseNoteDownload(string szVersion, string szRelease)
        {
            if (szRelease.Trim() != "")
            {
                DisplayMessage(2, "[" + szVersion + "] " + szRelease + " Download...");
                if (!updateHTTP.BlockDownload(szRelease, m_szDownloadPath + szRelease))
                {
                    DisplayMessage(2, ClassDefine.GetMessage(65).Replace("%s", szRelease));
                    DisplayMessage(2, ClassDefine.GetMessage(66));
                    DisplayErrorMessage("Release Note Load Error : " + updateHTTP.LastMessage);
                }
                else
                {
                    m_bReleaseNote = true;
                }
            }
            else
            {
                m_bReleaseNote = true;
            }
        }

        /// <summary>
        /// Chooses the preview mode from the extension, ignoring case: ".txt" passes "txt", ".xls"
        /// passes "xls", and ".htm" or ".html" pass "html". Any other extension shows nothing.
        /// </summary>
        private void ViewReleaseNote(string szRelease)
        {
            FileInfo fi = new FileInfo(szRelease);
            if (fi.Extension.ToLower() == ".txt" || fi.Extension.ToLower() == ".xls")
            {
                ClassDefine.PreviewReleaseNote(fi.FullName,
                                                fi.Extension.ToLower().Replace(".", ""),
                                                ClassDefine.GetMessage(70),
                                                ClassDefine.GetMessage(71),
                                                ClassDefine.GetMessage(72));
            }
            else if (fi.Extension.ToLower() == ".html" || fi.Extension.ToLower() == ".htm")
            {
                ClassDefine.PreviewReleaseNote(fi.FullName,
                                                "html",
                                                ClassDefine.GetMessage(70),
                                                ClassDefine.GetMessage(71),
                                                ClassDefine.GetMessage(72));
            }
        }


        /// <summary>
        /// Closing with DialogResult.Yes makes ShowDialog in UserUpdateConfirm return Yes.
        /// </summary>
        private void ButtonYes_Click(object sender, EventArgs e)
        {
            frmMessage.DialogResult = DialogResult.Yes;
            frmMessage.Close();
        }

        /// <summary>
        /// Tag holds the release note file name set by UserUpdateConfirm; the dialog stays open
        /// while the note is shown.
        /// </summary>
        private void ButtonRelease_Click(object sender, EventArgs e)
        {
            ViewReleaseNote(m_szDownloadPath + frmMessage.Tag.ToString());
        }

        /// <summary>
        /// Logs the cancellation; ShowDialog then returns No, so UserUpdateConfirm returns false.
        /// </summary>
        private void ButtonNo_Click(object sender, EventArgs e)
        {
            DisplayMessage(2, "Cancel CALDAVIO-VM update");
            frmMessage.DialogResult = DialogResult.No;
            frmMessage.Close();
        }
    }
}
