/*
 * Runs the client window's status side. The constructor loads the client and recovery
 * configuration, fills the form from it, asks the pipe for the service status, builds the other
 * pages, applies language text and starts a background license loop. State changes go through
 * UpdateUIFromClientStatus into the Display methods, which lock or unlock controls and call
 * DisplayMessage; the message text picks the status button's colors and is written to the status
 * list by LogPrint. Apply copies the setup fields into the configuration handler and saves it,
 * while HAEnable and HADisable flip the enable flag, save and drop CheckServerTimer. Callers may
 * be on other threads, such as the license loop, so most UI updates are marshalled with
 * InvokeRequired/Invoke.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using log4net;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using HAUtility.Util;
using HAClientUi.Handler;
using HAUtility.LangLib;

namespace HAClientUi
{
    public partial class HAClient : Form
    {
        private readonly ILog log =
            LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shared singleton; the Display methods read its State, OldState, WaitingState and
        /// ErrInfo, so every instance shows the same status.
        /// </summary>
        public HAClientStatus clientStatus = HAClientStatus.GetInstance();

        private object lockObj = new object();

        /// <summary>
        /// Maps a combo box SelectedIndex to a NIC name; Apply looks the index up, so a combo entry
        /// with no key here is never written to the configuration.
        /// </summary>
        private Dictionary<int, string> targetNICList = new Dictionary<int, string>();
        private Dictionary<int, string> target2NICList = new Dictionary<int, string>();
        private Dictionary<int, string> clientNICList = new Dictionary<int, string>();
        /// <summary>
        /// Used by Apply as TargetSubnet1 only when the target address comes from the text box
        /// rather than targetNic1IPSubnetList.
        /// </summary>
        private string targetNic1Subnet = string.Empty;
        private string targetNic2Subnet = string.Empty;

        private string selectedNIC = "";
        private string serverPassword = "";
        /// <summary>
        /// LogPrint drops a message equal to this one, so the same status repeated back to back
        /// appears only once in the list.
        /// </summary>
        private string lastLogString = "";
        private object[] dataGridRows = new object[255];

        private DataGridViewCellStyle cellStyle_Normal = new DataGridViewCellStyle();
        /// <summary>
        /// Differs from cellStyle_Normal only by its 200-pixel top padding, set in the constructor.
        /// </summary>
        private DataGridViewCellStyle cellStyle_Faraway = new DataGridViewCellStyle();
        private DateTime lastRequestTime = DateTime.Now;
        private bool expandIPList = true;
        private object lockServerStatus = new object();
        private object isServerAliveLocker = new object();
        /// <summary>
        /// Reads and writes the isServerAlive field under isServerAliveLocker, so threads see a
        /// consistent value.
        /// </summary>
        private bool IsServerAliveStatus
        {
            get
            {
                bool isServerAliveStatus = false;
                lock (isServerAliveLocker)
                {
                    isServerAliveStatus = isServerAlive;
                }
                return isServerAliveStatus;
            }
            set
            {
                lock (isServerAliveLocker)
                {
                    isServerAlive = value;
                }
            }
        }
        private string testClientAddress = "";
        private string testRedisAddress = "";
        private string testClientNetworkCardMAC = "";
        private long testTimeout = HAEnvironment.HA_START_TIMEOUT;
        private string configTargetListPath = HAEnvironment.HA_HOME_PATH + "\\HATargetServiceList.ini";
        private string strMGPath = "";
        /// <summary>
        /// FullName resolves the three ".." steps, giving an absolute folder three levels above the
        /// HA home path.
        /// </summary>
        private string strRSPath = new DirectoryInfo(HAEnvironment.HA_HOME_PATH + "\\..\\..\\..\\Recording Server\\Config\\FailoverRS").FullName;
        private string strVMGPath = "";
        private string mgRegPath = "";
        private string vmgRegPath = "";
        LogItem logItem = new LogItem();

        public HAClient(ClientConfigurations configurationHandler, PipeHandler pipeHandler)
        {
            InitializeComponent();

            this.Icon = HAClientUi.Properties.Resources.HAClient;
            this.Visible = false;

            _clientConfigHandler = configurationHandler;
            this.pipeHandler = pipeHandler;

            // A failed load does not stop construction; the form carries on with whatever the
            // handler holds and shows the state plus the error code.
            ERROR_CODE loadingResult = configurationHandler.LoadConfiguration();
            if (loadingResult != ERROR_CODE.ERROR_0000)
            {
                log.Debug("[HAClient] HAClient : LoadConfiguration Not OK..  - " + loadingResult);
                //loadConfiguration failed
                DisplayMessage(clientStatus.State + " : " + loadingResult);
            }

            _recoveryConfigHandler = RecoveryConfigurationHandler.GetInstance();
            _recoveryConfigHandler.Load(false);

            // The form is filled from the saved configuration before the status request, so the
            // fields hold the stored values until the service answers.
            UpdateUIFromConfigFile();

            LogPrint("[PIPE] RequestServiceStatus..");
            pipeHandler.RequestServiceStatus();

            InitDataRecovery();

            this.cellStyle_Normal.Padding = new Padding(0, 0, 0, 0);
            this.cellStyle_Faraway.Padding = new Padding(0, 200, 0, 0);

            //다국어 제어
            InitTargetServicePage();
            InitPropertyPage();
            InitVersionView();
            LoadLanguage();

            // IsBackground lets the process exit while this endless loop is still sleeping.
            licenseCheckThread = new Thread(LicenseCheckFunc);
            licenseCheckThread.IsBackground = true;
            licenseCheckThread.Start();
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, then simulates a Register click with
        /// null event args, but only if a registration is not already running.
        /// </summary>
        private void LicenseChangedRequestRegistration()
        {
            if (this.buttonRegister.InvokeRequired)
            {
                LicenseChangedRequestRegistrationCallBack d = new LicenseChangedRequestRegistrationCallBack(LicenseChangedRequestRegistration);
                this.Invoke(d);
            }
            else
            {
                if (isExecutingRegistration == false)
                {
                    this.buttonRegister_Click(this, null);
                }
            }
        }

        /// <summary>
        /// Polls every 10 seconds; it does work only while isLicenseCheckRetry is set and the
        /// client is WAITING or DISABLE, and it never exits.
        /// </summary>
        private void LicenseCheckFunc()
        {
            string serverip;
            int serverport;
            while (true)
            {
                if (isLicenseCheckRetry == true)
                {
                    if (clientStatus.State == HAClientState.WAITING ||
                        clientStatus.State == HAClientState.DISABLE)
                    {
                        // The null check on haLoginForm keeps logins from overlapping; each pass
                        // creates, logs in, disposes and clears it, using the configured port plus
                        // one. An empty address or a port of 0 skips the login.
                        if (haLoginForm == null && _clientConfigHandler.ServerAddress != "" &&_clientConfigHandler.ServerPort !=  0)
                        {
                            serverip = _clientConfigHandler.ServerAddress;
                            serverport = _clientConfigHandler.ServerPort;
                            haLoginForm = new HALogin(serverip, serverport+1, serverPassword);
                            ((HALogin)haLoginForm).Login();

                            haLoginForm.Dispose();
                            haLoginForm = null;
                        }

                        // Once the license is authorized while the client is still DISABLE,
                        // registration starts automatically through the UI thread.
                        if (HALogin.IsLicenseAuthorized() == true 
                            && clientStatus.State == HAClientState.DISABLE)
                        {
                            LicenseChangedRequestRegistration();
                        }
                    }
                }
                //Restart과정시  main thread에서 HALogin을 dispose하는 시점에서 dispose되지 않아 에러발생하는 케이스가 발생하여 10초로 늘림.
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Expects a '|'-separated string with at least four fields, since indexes 0 to 3 are read.
        /// If field 0 contains TARGET_IP, fields 1 to 3 go into column 5 of every row whose column
        /// 4 is checked. Otherwise fields 0 to 3 go into column 5 of the first row whose column 3
        /// is checked. Example: "Repair Timer|Working..||" takes the second branch and writes
        /// "Repair Timer Working.." followed by two spaces.
        /// </summary>
        public void OnUpdateServiceProgress(string svrProgress)
        {
            if (dataGridViewIPTable.InvokeRequired)
            {
                dataGridViewIPTable.Invoke((MethodInvoker)(() => OnUpdateServiceProgress(svrProgress)));
                return;
            }
            log.Debug(String.Format("[HAClient] HAClient : PROGRESS UPDATED!!!!!!!!!!!!!  - {0}",
                                     svrProgress.ToString()));
            // Each repair-timer message swaps the button between light yellow and Yellow, so a
            // stream of these messages makes it blink.
            if (svrProgress == "Repair Timer|Working..||")
            {
                if (buttonStatus.InvokeRequired)
                {
                    buttonStatus.Invoke((MethodInvoker)(() => {
                        buttonStatus.ForeColor = Color.Black;
                        if (buttonStatus.BackColor == Color.FromArgb(255, 255, 128))
                            buttonStatus.BackColor = Color.Yellow;
                        else
                            buttonStatus.BackColor = Color.FromArgb(255, 255, 128);
                        buttonStatus.Cursor = Cursors.Hand;
                    }));
                }
                else
                {
                    buttonStatus.ForeColor = Color.Black;
                    if (buttonStatus.BackColor == Color.FromArgb(255, 255, 128))
                        buttonStatus.BackColor = Color.Yellow;
                    else
                        buttonStatus.BackColor = Color.FromArgb(255, 255, 128);
                    buttonStatus.Cursor = Cursors.Hand;
                }
                buttonStatus.Invalidate();
            }
            // Split is evaluated again for every field read; the branch only checks whether the
            // first field contains TARGET_IP.
            if (((string)(svrProgress.Split('|')).GetValue(0)).Contains("TARGET_IP"))
            {
                foreach (DataGridViewRow dr in dataGridViewIPTable.Rows)
                {
                    if ((bool)dr.Cells[4].Value == true)
                        dr.Cells[5].Value = ((string)(svrProgress.Split('|')).GetValue(1)) + " " + ((string)(svrProgress.Split('|')).GetValue(2)) + " " + ((string)(svrProgress.Split('|')).GetValue(3));
                }

            }
            else
            {
                foreach (DataGridViewRow dr in dataGridViewIPTable.Rows)
                {
                    if ((bool)dr.Cells[3].Value == true)
                    {
                        dr.Cells[5].Value = ((string)(svrProgress.Split('|')).GetValue(0)) + " " + ((string)(svrProgress.Split('|')).GetValue(1)) + " " + ((string)(svrProgress.Split('|')).GetValue(2)) + " " + ((string)(svrProgress.Split('|')).GetValue(3));
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Closing is cancelled and the form is only hidden, so the instance and its license thread
        /// stay alive.
        /// </summary>
        private void HAClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// The numbers are keys into LangManager's tables. UpdateUIFromClientStatus runs again so
        /// the status text is re-translated into the new language.
        /// </summary>
        public void LoadLanguage()
        {
            LangManager.SetLanguage(_clientConfigHandler.Language);

            this.Text = LangManager.TransLanguage(35);
            SetupPage.Text = LangManager.TransLanguage(31);
            labelClientMode.Text = LangManager.TransLanguage(8);
            groupBoxClientMode.Text = LangManager.TransLanguage(8);
            labelClientSetting.Text = LangManager.TransLanguage(37);
            labelClientNetworkCard.Text = string.Format("{0} :", LangManager.TransLanguage(9));
            labelClientAddress.Text = string.Format("{0} :", LangManager.TransLanguage(10));
            labelServerSetting.Text = LangManager.TransLanguage(34);
            labelServerAddress.Text = LangManager.TransLanguage(19);
            labelServerPort.Text = LangManager.TransLanguage(20);
            labelServerPassword.Text = LangManager.TransLanguage(21);
            labelColorIndex.Text = LangManager.TransLanguage(46);
            buttonRegister.Text = LangManager.TransLanguage(29);
            buttonUnregister.Text = LangManager.TransLanguage(30);
            buttonApply.Text = LangManager.TransLanguage(6);
            buttonOk.Text = LangManager.TransLanguage(7);

            UpdateUIFromClientStatus();
            LoadLanguageTargetServicePage();
            LoadLanguageTabPageDataRecovery();
            LoadLanguagePropertyPage();
            LoadLanguageVersionView();
        }

        /// <summary>
        /// Validates the setup tab, copies its values into the configuration handler and saves it,
        /// returning ERROR_0000 on success. Only a missing target service stops it before any field
        /// is copied. A bad port returns after the client and server fields have been assigned to
        /// the handler but before UpdateConfiguration. enableMessagebox only controls the port and
        /// save-result popups. bSaveCall keeps the stored IsHAEnable value unchanged.
        /// </summary>
        private ERROR_CODE Apply(bool enableMessagebox, bool bSaveCall = false)
        {
            log.Debug("Apply Start ");

            bool ipSelected = false;
            bool virtualIpSelected = false;
            foreach (DataGridViewRow row in dataGridViewIPTable.Rows)
            {
                if ((bool)row.Cells[3].Value)
                    ipSelected = true;
                if ((bool)row.Cells[4].Value)
                    virtualIpSelected = true;
            }

            // When no row is selected in a column, every row of that column gets the error text,
            // so the grid marks the whole column.
            foreach (DataGridViewRow row in dataGridViewIPTable.Rows)
            {
                if (!ipSelected)
                    row.Cells[3].ErrorText = "SELECT THE IP ADDRESS!";
                if (!virtualIpSelected)
                {
                    row.Cells[4].ErrorText = radioButtonActive.Checked
                        ? "SELECT THE VIRTUAL IP ADDRESS!"
                        : "SELECT THE NIC FOR THE FAILOVER";
                }
            }

            if (checkedListBoxTargetService.CheckedIndices.Count == 0)
            {
                ClientTab.SelectTab(1);
                checkedListBoxTargetService.Focus();
                // One-shot timer: after 100 ms it turns the list red for 5 seconds on a pool
                // thread, then resets the color.
                new System.Threading.Timer(state =>
                {
                    checkedListBoxTargetService.ForeColor = Color.Red;
                    Thread.Sleep(5000);
                    checkedListBoxTargetService.ResetForeColor();
                }, null, 100, Timeout.Infinite);
                TopMostMessageBox.Show(string.Format("{0}", LangManager.TransLanguage(1025)));
                return ERROR_CODE.TARGET_SERVICE_NOT_SELECTED;
            }

            // A missing IP or virtual IP selection only moves the focus to the grid; the method
            // goes on and still saves.
            if (!virtualIpSelected || !ipSelected)
            {
                ClientTab.SelectTab(0);
                dataGridViewIPTable.Focus();
            }

            // Blank combo text keeps the previously stored ClientAddress and logs both values.
            if (!string.IsNullOrWhiteSpace(comboBoxClientAddress.Text))
            {
                _clientConfigHandler.ClientAddress = comboBoxClientAddress.Text;
            }
            else
            {
                log.Debug(string.Format("[Apply] ComboBox Client Address is NullOrWhiteSpace!! [ClientAddress : {0}] [ComboBoxClientAddress : {1}]",
                                        _clientConfigHandler.ClientAddress, comboBoxClientAddress.Text));
            }
            _clientConfigHandler.ServerAddress = textBoxServerAddress.Text;

            // A failed client NIC lookup leaves the old value, whereas the target NIC lookups
            // below reset to "" when they fail.
            if (clientNICList.Count > 0)
            {
                string clientNic;
                if (clientNICList.TryGetValue(comboBoxClientNetworkCard.SelectedIndex, out clientNic))
                    _clientConfigHandler.ClientNetworkCard = clientNic;
            }

            string targetNic1;
            if (targetNICList.Count > 0 && targetNICList.TryGetValue(comboBoxTargetNetworkCard.SelectedIndex, out targetNic1))
                _clientConfigHandler.TargetNetworkCard1 = targetNic1;
            else
                _clientConfigHandler.TargetNetworkCard1 = "";

            string targetNic2;
            if (target2NICList.Count > 0 && target2NICList.TryGetValue(comboBoxTargetNetworkCard2.SelectedIndex, out targetNic2))
                _clientConfigHandler.TargetNetworkCard2 = targetNic2;
            else
                _clientConfigHandler.TargetNetworkCard2 = "";

            _clientConfigHandler.IsActive = radioButtonActive.Checked;
            // A normal Apply stores the enabled state of the Register button as IsHAEnable.
            if (!bSaveCall)
                _clientConfigHandler.IsHAEnable = buttonRegister.Enabled;

            log.Debug(_clientConfigHandler.IsHAEnable ? "Apply Start = TRUE" : "Apply Start = FALSE");

            try
            {
                // Non-numeric or empty text, for example "abc", makes int.Parse throw, and the
                // method returns INVALID_SERVER_PORT.
                _clientConfigHandler.ServerPort = int.Parse(textBoxServerPort.Text);
            }
            catch (Exception)
            {
                if (enableMessagebox)
                    TopMostMessageBox.Show("Check the fields!- ServerPort ");
                return ERROR_CODE.INVALID_SERVER_PORT;
            }

            // The parsed IP/subnet list wins over the text box; if both are empty, address and
            // subnet are cleared. The second target is always cleared.
            if (targetNic1IPSubnetList != null && targetNic1IPSubnetList.Count > 0)
            {
                _clientConfigHandler.TargetAddress1 = targetNic1IPSubnetList.ToIPString();
                _clientConfigHandler.TargetSubnet1 = targetNic1IPSubnetList.ToSubnetString();
            }
            else if (!string.IsNullOrEmpty(textBoxTargetAddress.Text))
            {
                _clientConfigHandler.TargetAddress1 = textBoxTargetAddress.Text;
                _clientConfigHandler.TargetSubnet1 = targetNic1Subnet;
            }
            else
            {
                _clientConfigHandler.TargetAddress1 = string.Empty;
                _clientConfigHandler.TargetSubnet1 = string.Empty;
            }

            _clientConfigHandler.TargetAddress2 = string.Empty;
            _clientConfigHandler.TargetSubnet2 = string.Empty;

            ERROR_CODE updateResult = _clientConfigHandler.UpdateConfiguration(true);
            // The ERROR_CODE value is cast to int and used as the translation key, so every result
            // code needs a matching language entry.
            string updateResultText = string.Format("{0}", LangManager.TransLanguage((int)updateResult));
            log.Debug(string.Format("[HAClient] Apply : updateResult - {0}", updateResultText));

            if (updateResult == ERROR_CODE.ERROR_0000)
            {
                log.Debug("Apply End ");
                return ERROR_CODE.ERROR_0000;
            }

            if (enableMessagebox)
                TopMostMessageBox.Show(updateResultText);
            return updateResult;
        }

        /// <summary>
        /// Creates the shortcut, saves with IsHAEnable true and disposes CheckServerTimer, setting
        /// it to null so later null checks skip it.
        /// </summary>
        private void HAEnable()
        {
            MakeShortCut();
            _clientConfigHandler.IsHAEnable = true;
            _clientConfigHandler.UpdateConfiguration(true);
            if (CheckServerTimer != null)
            {
                CheckServerTimer.Dispose();
                CheckServerTimer = null;
            }
        }

        /// <summary>
        /// Mirrors HAEnable, but saves with false and creates no shortcut.
        /// </summary>
        private void HADisable()
        {
            _clientConfigHandler.IsHAEnable = false;
            _clientConfigHandler.UpdateConfiguration(false);
            if (CheckServerTimer != null)
            {
                CheckServerTimer.Dispose();
                CheckServerTimer = null;
            }
        }

        /// <summary>
        /// Any state without a case here leaves the UI as it is.
        /// </summary>
        public void UpdateUIFromClientStatus()
        {
            switch (clientStatus.State)
            {
                case HAClientState.DISABLE:
                    DisplayDisable(clientStatus.ErrInfo);
                    break;
                case HAClientState.ACTIVE:
                    DisplayActive();
                    break;
                case HAClientState.STANDBY:
                    DisplayStandby();
                    break;
                case HAClientState.FAKEACTIVE:
                    DisplayFakeActive();
                    break;
                case HAClientState.WAITING:
                    DisplayWaiting(clientStatus.OldState, clientStatus.WaitingState);
                    break;
            }
        }

        /// <summary>
        /// Newest entries go at the top. When the list holds more than 999 items the bottom
        /// (oldest) one is removed first, so it stays at 1000: with 1000 items, one is removed and
        /// one inserted. The date and time come from two separate clock reads.
        /// </summary>
        public void LogPrint(string message)
        {
            if (lastLogString.Equals(message))
                return;

            if (listBoxStatus.Items.Count > 999)
                listBoxStatus.Items.RemoveAt(listBoxStatus.Items.Count - 1);

            listBoxStatus.Items.Insert(0, DateTime.Today.ToString("MM-dd,") + " " + DateTime.Now.ToString("HH:mm:ss") + " : " + message);
            lastLogString = message;
        }

        /// <summary>
        /// Picks the status button style from substrings of the text. FAKEACTIVE must be tested
        /// before ACTIVE, because "FAKEACTIVE" also contains "ACTIVE" and would otherwise turn
        /// green. Text matching none of them updates the label and log but keeps the previous
        /// button style.
        /// </summary>
        private void DisplayMessage(string message)
        {
            Action<Color, Color, Cursor, bool> styleStatusButton = (foreColor, backColor, cursor, showExpand) =>
            {
                buttonStatus.Text = message;
                buttonStatus.ForeColor = foreColor;
                buttonStatus.BackColor = backColor;
                buttonStatus.Cursor = cursor;
                buttonExpand.Visible = showExpand;
            };

            MethodInvoker showMessage = () =>
            {
                labelStatus.Text = message;
                if (message.Contains("Requesting") || message.Contains("Waiting"))
                    styleStatusButton(Color.White, Color.Purple, Cursors.WaitCursor, false);
                else if (message.Contains("FAKEACTIVE"))
                    styleStatusButton(Color.White, Color.Red, Cursors.Hand, true);
                else if (message.Contains("ACTIVE"))
                    styleStatusButton(Color.White, Color.Green, Cursors.Hand, true);
                else if (message.Contains("STANDBY"))
                    styleStatusButton(Color.Black, Color.Orange, Cursors.Hand, true);
                else if (message.Contains("DISABLE") || message.Contains("Disable"))
                    styleStatusButton(Color.Black, Color.DarkGray, Cursors.Hand, false);
                LogPrint(message);
            };

            if (labelStatus.InvokeRequired)
                labelStatus.Invoke(showMessage);
            else
                showMessage();

            labelStatus.Invalidate();
        }

        /// <summary>
        /// The first box is briefly enabled to clear it, then restored to the enabled state read
        /// before the change; the second box always ends up disabled.
        /// </summary>
        private void RemoveTargetAddress()
        {
            bool enable = textBoxTargetAddress.Enabled;
            MethodInvoker clearFirst = () =>
            {
                textBoxTargetAddress.Enabled = true;
                textBoxTargetAddress.Text = null;
                textBoxTargetAddress.Enabled = enable;
            };
            if (textBoxTargetAddress.InvokeRequired)
                textBoxTargetAddress.Invoke(clearFirst);
            else
                clearFirst();

            MethodInvoker clearSecond = () =>
            {
                textBoxTargetAddress2.Enabled = false;
                textBoxTargetAddress2.Text = null;
                textBoxTargetAddress2.Enabled = false;
            };
            if (textBoxTargetAddress2.InvokeRequired)
                textBoxTargetAddress2.Invoke(clearSecond);
            else
                clearSecond();
        }

        /// <summary>
        /// Marshals itself to the UI thread first, so the inner InvokeRequired checks are false.
        /// The first box is enabled before `enable` is captured, so it stays enabled afterward.
        /// </summary>
        private void SetTargetAddress(string targetAddress1, string targetAddress2)
        {
            if (textBoxTargetAddress.InvokeRequired)
            {
                textBoxTargetAddress.Invoke((MethodInvoker)(() => SetTargetAddress(targetAddress1, targetAddress2)));
                return;
            }
            textBoxTargetAddress.Enabled = true;
            MethodInvoker setFirst = () =>
            {
                bool enable = textBoxTargetAddress.Enabled;
                textBoxTargetAddress.Text = targetAddress1;
                textBoxTargetAddress.Enabled = enable;
            };
            if (textBoxTargetAddress.InvokeRequired)
                textBoxTargetAddress.Invoke(setFirst);
            else
                setFirst();

            textBoxTargetAddress2.Enabled = false;
            MethodInvoker setSecond = () =>
            {
                textBoxTargetAddress2.Text = targetAddress2;
                textBoxTargetAddress2.Enabled = false;
            };
            if (textBoxTargetAddress2.InvokeRequired)
                textBoxTargetAddress2.Invoke(setSecond);
            else
                setSecond();

            // targetAddress1 is split on the IP delimiter: a row whose column 1 equals the first
            // part is marked as virtual IP, a row matching the second part as #2. Any row with
            // column 4 checked is then overwritten with the full address, because that check runs
            // last. targetAddress1 must not be null.
            char[] delimiters = HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray();
            foreach (DataGridViewRow row in dataGridViewIPTable.Rows)
            {
                string[] virtualAddresses = targetAddress1.Split(delimiters);
                if ((string)row.Cells[1].Value == virtualAddresses[0])
                    row.Cells[5].Value = "Added Virtual IP";
                if (virtualAddresses.Length > 1 && (string)row.Cells[1].Value == virtualAddresses[1])
                    row.Cells[5].Value = "Added Virtual IP #2";
                if ((bool)row.Cells[4].Value)
                    row.Cells[5].Value = "Added " + targetAddress1;
            }
        }

        /// <summary>
        /// With no error info it shows the plain disable text; otherwise "Disable : " plus the
        /// translated error type.
        /// </summary>
        private void DisplayDisable(ErrorInfo errinfo)
        {
            UIControlLogout();
            if (errinfo == null)
                DisplayMessage(LangManager.TransLanguage(30));
            else
                DisplayMessage("Disable : " + LangManager.TransLanguage((int)errinfo.errorType));
        }

        /// <summary>
        /// Locks the settings but leaves Unregister enabled, because it passes false.
        /// </summary>
        private void DisplayActive()
        {
            UIControlLogin(false);
            DisplayMessage(LangManager.TransLanguage(28));
        }

        /// <summary>
        /// Same lock as Active, and it also clears both target address boxes.
        /// </summary>
        private void DisplayStandby()
        {
            UIControlLogin(false);
            RemoveTargetAddress();
            DisplayMessage(LangManager.TransLanguage(26));
        }

        /// <summary>
        /// Restores the configured target addresses into the boxes and grid, then disables every
        /// button, Unregister included.
        /// </summary>
        private void DisplayFakeActive()
        {
            SetTargetAddress(_clientConfigHandler.TargetAddress1, _clientConfigHandler.TargetAddress2);
            UIControlLogin(true);
            DisplayMessage(LangManager.TransLanguage(27));
        }

        /// <summary>
        /// While a license retry is pending and the state is WAITING or DISABLE, nothing is shown.
        /// When called from UpdateUIFromClientStatus the state is already WAITING, so the check
        /// then depends only on isLicenseCheckRetry.
        /// </summary>
        private void DisplayWaiting(HAClientState oldState, HAClientState waitingState)
        {
            if (isLicenseCheckRetry &&
                (clientStatus.State == HAClientState.WAITING || clientStatus.State == HAClientState.DISABLE))
            {
                return;
            }

            UIControlWaiting();
            DisplayMessage("Waiting " + oldState + " -> " + waitingState + "...");
        }

        /// <summary>
        /// "Requesting.." matches the purple wait-cursor style in DisplayMessage.
        /// </summary>
        private void DisplayRequesting()
        {
            UIControlWaiting();
            DisplayMessage("Requesting..");
        }

        /// <summary>
        /// Disables every settings field and the Register and Apply buttons. allButtonDisable only
        /// decides whether Unregister also ends up disabled.
        /// </summary>
        private void UIControlLogin(bool allButtonDisable)
        {
            MethodInvoker lockControls = () =>
            {
                radioButtonActive.Enabled = false;
                radioButtonStandby.Enabled = false;
                comboBoxClientNetworkCard.Enabled = false;
                comboBoxClientAddress.Enabled = false;
                dataGridViewIPTable.ReadOnly = true;
                dataGridViewIPTable.ClearSelection();
                textBoxServerAddress.Enabled = false;
                textBoxServerPort.Enabled = false;
                textBoxServerPassword.Enabled = false;
                comboBoxTargetNetworkCard.Enabled = false;
                textBoxTargetAddress.Enabled = false;
                comboBoxTargetNetworkCard2.Enabled = false;
                textBoxTargetAddress2.Enabled = false;
                buttonRegister.Enabled = false;
                buttonUnregister.Enabled = !allButtonDisable;
                buttonApply.Enabled = false;
            };

            if (radioButtonActive.InvokeRequired)
                radioButtonActive.Invoke(lockControls);
            else
                lockControls();
        }
    }
}
