/*
 * Shows a fixed-size dialog that lists the target services and waits until each reaches a chosen
 * status. The services come from a sectioned list file whose path depends on which install folders
 * exist. On Load a 100 ms timer fires once; its handler stops the timer, builds one label per
 * service inside the group box, then polls every service about once a second on the UI thread,
 * keeping the form responsive with Update and Application.DoEvents. The OK button stays disabled
 * until polling ends. The field aimingServiceStatus, set by the constructor, picks the status
 * waited for.
 */
#region USING

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HAUtility;
using log4net;
using System.Reflection;
using HAUtility.LangLib;
using HAUtility.DataDefinition;

#endregion

namespace HAClientUi
{
    public partial class InfoBoxServiceStatus : Form
    {
        private readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Only used to defer monitoring until the form has loaded; the first Tick stops it, so
        /// monitoring runs once per form.
        /// </summary>
        private System.Windows.Forms.Timer timerServiceStatusUpdate = new System.Windows.Forms.Timer();
        /// <summary>
        /// Left at 0 by the parameterless constructor. No ServiceControllerStatus member has the
        /// value 0, and the monitor treats 0 as "any status matches".
        /// </summary>
        private ServiceControllerStatus aimingServiceStatus;

        #region PUBLIC FUNCTION

        // 상태변화 없이 Target 서비스리스트를 보여줌.
        public InfoBoxServiceStatus()
        {
            // aimingServiceStatus stays 0, so monitoring shows each service's status once and ends
            // after the first pass.
            InitializeComponent();
        }


        // 목표 서비스 상태를 입력할때...
        public InfoBoxServiceStatus(ServiceControllerStatus serviceStatus)
        {
            this.InitializeComponent();

            this.aimingServiceStatus = serviceStatus;
        }

        // Service 리스트를 입력 할때..
        public InfoBoxServiceStatus(List<String> serviceList)
        {
            this.InitializeComponent();
            // Runs the whole wait inside the constructor, so the caller is blocked until every
            // listed service is Running or an error occurs.
            DisplayServiceStatus(serviceList, ServiceControllerStatus.Running);
        }

        // Service 리스트가 watingStatus 될때까지...
        public void DisplayServiceStatus(List<String> serviceList, ServiceControllerStatus watingStatus)
        {
            // A null list skips the wait and goes straight to Close.
            if (null != serviceList)
            {
                // Ends the loop in two cases: every service is in watingStatus in a single pass, or an
                // exception occurs. An empty list skips the loop.
                bool bIsThrowException = false;
                int serviceRunningCount = 0;
                while (!bIsThrowException && serviceList.Count > 0)
                {
                    serviceRunningCount = 0;
                    try
                    {
                        Label statusLabel;
                        foreach (string svrName in serviceList)
                        {
                            statusLabel = new Label();
                            using (var sc = new ServiceController(svrName))
                            {
                                if (null != sc)
                                {
                                    statusLabel.Text = svrName + " : " + sc.Status.ToString();
                                    if (sc.Status == watingStatus)
                                    {
                                        serviceRunningCount++;
                                    }
                                }
                            }

                            // Checked after each service, but it can only be true once the whole
                            // list is in watingStatus in the same pass.
                            if (serviceRunningCount == serviceList.Count)
                            {
                                bIsThrowException = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error - " + ex.Message);
                        bIsThrowException = true;
                        this.Close();
                    }
                }
            }

            this.Close();
        }

        #endregion

        /// <summary>
        /// Target 서비스 상태 Label 생성
        /// </summary>
        private void CreateServiceStatusLabel(List<string> serviceList, out Dictionary<string, Label> statusLabels)
        {
            statusLabels = new Dictionary<string, Label>();

            // The group box's designer size is 460 x 200, and labels are sized from it.
            int groupHeight = this.groupBoxTargetServiceStatus.Height;
            int groupWidth = this.groupBoxTargetServiceStatus.Width;
            int count = serviceList.Count();

            // An empty list divides by one, because the integer division throws on zero. The
            // division runs before the scaling: 200 / 3 = 66, and 66 * 0.8 gives 52.
            int labelHeight = (int)(groupHeight / Math.Max(count, 1) * 0.8);
            // The first label starts 10 pixels below the group box's top edge.
            int upperLocation = 10;

            Label statusLabel;
            foreach (string svrName in serviceList)
            {
                statusLabel = new Label();
                statusLabel.AutoSize = false;
                statusLabel.Font = new Font("Tahoma", 9);
                statusLabel.Location = new Point(0, upperLocation);
                statusLabel.Name = "label" + svrName.Trim();
                // Width is 80% of the group box: 460 * 0.8 = 368 pixels.
                statusLabel.Size = new Size((int)(groupWidth * 0.8), labelHeight);
                statusLabel.Text = svrName + " : ";

                this.groupBoxTargetServiceStatus.Controls.Add(statusLabel);
                // Labels stack without gaps: with 3 services (height 52) their tops are 10, 62 and
                // 114.
                upperLocation = upperLocation + labelHeight;

                // Add throws on a repeated key; GetTargetServiceList removes duplicates before
                // this runs.
                statusLabels.Add(svrName, statusLabel);
            }


        }

        /// <summary>
        /// Timer Tick handler that does the whole monitoring run and ends only when the loop at the
        /// bottom finishes. It reads the service list, creates the labels, then repeats passes over
        /// the services until checkCount reaches checkMaxCount within one pass. With the target
        /// Running and services A, B, C where C is Stopped, a pass gives 2, which is less than 3,
        /// so another pass follows one second later. An empty list makes checkMaxCount 0, so the
        /// loop is skipped and OK is enabled at once.
        /// </summary>
        private void MonitorTargetServiceStatusFromRunning(Object obj, EventArgs e) // Running 상태에서 Service 상태요청
        {
            ServiceControllerStatus statusValue = this.aimingServiceStatus;

            // This switch only logs the target status; it does not change control flow.
            switch (statusValue)
            {
                case ServiceControllerStatus.Running:
                    this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - [Running]");
                    break;
                case ServiceControllerStatus.Stopped:
                    this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - [Stopped]");
                    break;
                case ServiceControllerStatus.StopPending:
                    this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - [StopPending]");
                    break;
                case ServiceControllerStatus.StartPending:
                    this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - [StartPending]");
                    break;
                default:
                    this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - [etc]");
                    break;
            }

            // Stopped first so the 100 ms timer cannot raise this handler again while the loop
            // pumps messages with DoEvents.
            this.timerServiceStatusUpdate.Stop();

            Cursor.Current = Cursors.WaitCursor;

            List<string> targetServiceList = null;
            this.GetTargetServiceList(out targetServiceList);

            Dictionary<string, Label> statusLabels = null;
            this.CreateServiceStatusLabel(targetServiceList, out statusLabels);

            int checkCount = 0;
            int checkMaxCount = targetServiceList.Count();

            this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - Start");

            while (checkMaxCount > checkCount)
            {
                // Reset each pass, so a service that matched earlier and then changed stops
                // counting.
                checkCount = 0;
                foreach (string svrName in targetServiceList)
                {
                    try
                    {
                        using (var sc = new ServiceController(svrName))
                        {
                            if (null != sc)
                            {
                                // Finds the label by a linear search. After a service's label has
                                // been removed in the catch below, nothing matches and that
                                // service is never counted.
                                foreach (var item in statusLabels)
                                {
                                    if (item.Key == svrName)
                                    {
                                        item.Value.Text = svrName + " : " + sc.Status.ToString();
                                        // A value of 0 comes from the parameterless constructor
                                        // and counts every service that was read, whatever its
                                        // status.
                                        if (statusValue == 0 || sc.Status == statusValue)
                                        {
                                            checkCount++;
                                        }
                                        // Repaints the form at once so the new text shows during
                                        // the blocking loop.
                                        Update();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.log.Error(string.Format("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : exception - {0}", ex.Message));
                        MessageBox.Show("Error - " + ex.Message);
                        // Each failing service lowers the target once: its key is removed on the
                        // first failure, so later failures in following passes do not decrement
                        // again.
                        if (statusLabels.ContainsKey(svrName))
                        {
                            statusLabels.Remove(svrName);
                            checkMaxCount--;
                        }
                    }
                }

                // Throttles polling to about one pass per second; the UI thread is blocked during
                // the sleep.
                System.Threading.Thread.Sleep(1000);
                this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : Update - OK");
                // Lets queued window messages, including the OK click and repaints, run between
                // passes.
                Application.DoEvents();
                // Set again after DoEvents so the wait cursor shows for the next pass.
                Cursor.Current = Cursors.WaitCursor;

            }

            Cursor.Current = Cursors.Default;
            // Enabled only here, after the loop ends, so the dialog cannot be dismissed with OK
            // while waiting.
            this.buttonOk.Enabled = true;
            this.log.Debug("[InfoBoxServiceStatus] MonitorTargetServiceStatusFromRunning : END");
            
        }


        /// <summary>
        /// Service List
        /// </summary>
        private void GetTargetServiceList(out List<string> targetServiceList)
        {
            targetServiceList = new List<string>();

            string line;
            string servicePath;
            // Both folder checks only test existence; neither folder is read.
            var recordingServerPath = new DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);
            var galdaNorPath = new DirectoryInfo(HAEnvironment.NETI_WARE_FOLDER);
            // The default list is used when the recording server folder exists or the GALDANOR
            // folder is missing. The SOLRALIX list is used only when only the GALDANOR folder exists.
            if (recordingServerPath.Exists || !galdaNorPath.Exists)
            {
                servicePath = HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH;
            }
            else
            {
                servicePath = HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH_SOLRALIX;
            }

            this.log.Info(string.Format("[TargetServiceHandler] LoadServiceList : servicePath - {0}", servicePath));

            // FileMode.Open requires the file to exist, so a missing list file throws here, inside
            // the Tick handler.
            Stream fs = new FileStream(servicePath, FileMode.Open);
            // Encoding.Default is the system's default code page on .NET Framework.
            var sr = new StreamReader(fs, Encoding.Default);

            List<string> startBeforeTargetServiceList = new List<string>();
            List<string> stopBeforeTargetServiceList = new List<string>();
            List<string> startBeforeCommandLineList = new List<string>();
            List<string> stopBeforeCommandLineList = new List<string>();
            List<string> initCommandLineList = new List<string>();
            List<string> terminationCommandLineList = new List<string>();
            // 0 means no header has been seen yet, so lines before the first header match no case
            // and are dropped.
            int lineType = 0;
            while ((line = sr.ReadLine()) != null)
            {
                // Headers must match exactly, including case and spacing, or they are read as
                // items of the current section.
                if (line == "[Service Start]")
                {
                    lineType = 1;
                    continue;
                }
                else if (line == "[Service Stop]")
                {
                    lineType = 2;
                    continue;
                }
                else if (line == "[Command Line Service Start]")
                {
                    lineType = 3;
                    continue;
                }
                else if (line == "[Command Line Service Stop]")
                {
                    lineType = 4;
                    continue;
                }
                else if (line == "[Command Line Initialization]")
                {
                    lineType = 5;
                    continue;
                }
                else if (line == "[Command Line Termination]")
                {
                    lineType = 6;
                    continue;
                }

                // Blank lines are skipped in every section.
                if (line != "")
                {
                    switch (lineType)
                    {
                        case 1:
                            startBeforeTargetServiceList.Add(line);
                            break;
                        case 2:
                            stopBeforeTargetServiceList.Add(line);
                            break;
                        case 3:
                            startBeforeCommandLineList.Add(line);
                            break;
                        case 4:
                            stopBeforeCommandLineList.Add(line);
                            break;
                        case 5:
                            initCommandLineList.Add(line);
                            break;
                        case 6:
                            terminationCommandLineList.Add(line);
                            break;
                    }
                }
            }

            // 모니터링 대상 목록 조회 (중복 처리)
            // 서비스 실행전 설정목록
            foreach (var item in startBeforeTargetServiceList)
            {
                if (!targetServiceList.Contains(item))
                {
                    targetServiceList.Add(item);
                }
            }

            // 명령어 실행전 설정목록
            foreach (var item in startBeforeCommandLineList)
            {
                if (!targetServiceList.Contains(item))
                {
                    targetServiceList.Add(item);
                }
            }

            // 서비스 종료전 설정목록
            foreach (var item in stopBeforeTargetServiceList)
            {
                if (!targetServiceList.Contains(item))
                {
                    targetServiceList.Add(item);
                }
            }

            fs.Dispose();
            sr.Dispose();
        }

        private void InfoBoxServiceStatus_Load(object sender, EventArgs e)
        {
            // Disabled until MonitorTargetServiceStatusFromRunning finishes its loop.
            this.buttonOk.Enabled = false;

            this.timerServiceStatusUpdate.Stop();
            this.timerServiceStatusUpdate.Tick +=new EventHandler(this.MonitorTargetServiceStatusFromRunning);
            // The delay lets Load return and the form appear before the blocking monitor starts.
            this.timerServiceStatusUpdate.Interval = 100;
            this.timerServiceStatusUpdate.Start();
        }

        private void InfoBoxServiceStatus_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
