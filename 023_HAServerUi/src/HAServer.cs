/*
 * Hosts the settings window and its setup tab. It loads the server configuration into the fields,
 * writes edits back through Apply, and sends enable and disable requests through the pipe handler.
 * The setup controls move between three states: editable while disabled, locked with only Disable
 * active while enabled, and fully locked while a request is pending. Outside callers drive the
 * status display through UpdateUIFromServerStatus, which reads the shared status singleton, and
 * through ChangeLicense. Most entry points take lockObj and use Invoke when called off the UI
 * thread. A user close hides the window instead of ending it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

using SHDocVw;

using HAUtility;
using HAUtility.DataDefinition;
using HAUtility.Encryption;
using HAUtility.LangLib;
using HAUtility.Configuration;
using HAUtility.Network;
using HAUtility.Util;

using HAServerUi.Handler;
using HAServerUi.Properties;

using log4net;

namespace HAServerUi
{
    public partial class HAServer : Form
    {
        //[Clinet List 화면의 정보 표시용 구조체]
        private class ClientItem
        {
            /// <summary>
            /// One row of the client list: _ip becomes the item text, and the other two fields
            /// become its sub-items, in that order.
            /// </summary>
            public string _ip;
            public string _mode;
            public string _state;

            //[ COnstructor ]
            public ClientItem(string ip, string mode, string state)
            {
                _ip = ip;
                _mode = mode;
                _state = state;
            }

            //[ SetClientItem ]
            public void Set( string ip, string mode, string state )
            {
                _ip = ip;
                _mode = mode;
                _state = state;
            }

            //[ Release ClientItem ]
            public void Release()
            {
                // Release blanks the fields to empty strings rather than null.
                _ip = string.Empty;
                _mode = string.Empty;
                _state = string.Empty;
            }
        }

        #region [ Member variables ]

        /// <summary>
        /// Logger named after the declaring type, which is found by reflection on the running
        /// method.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared by the request, language, apply, password, message and status methods. C# locks
        /// are re-entrant on one thread, so ChangePassword can call Apply, and the password dialog
        /// can call back into ChangePassword, while the same thread already holds the lock.
        /// </summary>
        private object lockObj = new object();  //[ For exclusion ]
        private readonly ServerConfigurationHandler configurationHandler;
        private readonly PipeHandler pipeHandler;

        /// <summary>
        /// Singleton status object; its State, ErrInfo, OldState and WaitingState decide what
        /// UpdateUIFromServerStatus shows.
        /// </summary>
        private HAServerStatus serverStatus = HAServerStatus.GetInstance();

        /// <summary>
        /// Maps the index of each network card combo entry to the adapter name. It is filled only
        /// when the dropdown handler rebuilds the adapter list; while it is empty, Apply uses the
        /// combo text itself.
        /// </summary>
        private Dictionary<int, string> serverNICList = new Dictionary<int, string>();

        /// <summary>
        /// Replaced in UIControlEnable, created lazily by the client list refresh, and disposed in
        /// UIControlDisable.
        /// </summary>
        private RedisHandler redisHandler;

        /// <summary>
        /// Copies of the configured address and port, taken each time the configuration is loaded
        /// into the fields.
        /// </summary>
        private string currentServerAddress;
        private int currentServerPort;

        private NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

        /// <summary>
        /// Non-null only while the password dialog is open, which stops a second dialog from
        /// opening.
        /// </summary>
        private ChangePasswordUi changePasswordUi;

        /// <summary>
        /// Kept in a field so the one-shot timer stays referenced until its callback has run.
        /// </summary>
        private System.Threading.Timer forcedEnableTimer;

        /// <summary>
        /// Shown as AUTHORIZED or UNAUTHORIZED in the enabled status text.
        /// </summary>
        public bool isLicenseAuthorized = false;
        #endregion
        public HAServer(ServerConfigurationHandler configurationHandler, PipeHandler pipeHandler)
        {
            //[ InitializeComponent ]
            InitializeComponent();

            //[ Set icon ]
            Icon = Resources.HAServer;

            // Both handlers must be stored before UpdateUIFromConfigFile, which reads the
            // configuration handler.
            this.configurationHandler = configurationHandler;
            this.pipeHandler = pipeHandler;

            //[ Apply config data to UI ]
            UpdateUIFromConfigFile();

            //[ Version Info UI 적용 ]
            InitVersionView();

            // After these removals the tab control holds only the setup and version pages, at
            // indexes 0 and 1, so the client list and property pages cannot be reached from the
            // tabs.
            ServerTab.Controls.Remove(ClientListPage);
            ServerTab.Controls.Remove(PropertyPage);

            //[ 다국어 지원함수 호출 ]
            LoadLanguage();
        }

        private static string BytesToString(byte[] bytes)
        {
            // Decodes with Encoding.Default, so the result follows the platform's default
            // encoding, not a fixed one.
            return System.Text.Encoding.Default.GetString(bytes);
        }

        //[ HAServer Closing -> Hide ]
        private void HAServer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only application exit and Windows shutdown let the close go ahead. Any other close,
            // including the Close button, is cancelled and the window is hidden, so the form and
            // its state survive for the next show.
            if ((e.CloseReason == CloseReason.ApplicationExitCall) || (e.CloseReason == CloseReason.WindowsShutDown))
            {
                return;
            }

            this.Hide();
            e.Cancel = true;
        }

        //[ UI에 config 데이터 적용하는 함수 ]
        public void UpdateUIFromConfigFile()
        {
            // When loading fails nothing in the window changes; the error is only logged.
            if (ERROR_CODE.ERROR_0000 == configurationHandler.LoadConfiguration())
            {
                //[ UI Component의 Field에 Config Data를 Update ]
                if (this.InvokeRequired)  //[ UI Compoennt의 ThreadID != UI component를 change하려는 ThreadID ]
                {
                    // Invoke runs this block synchronously on the UI thread. The return after it
                    // skips the same-thread branch, which repeats these steps.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        //[ Network Word Wrap ]
                        int max_comboBoxWidth = 0;

                        //[ NetworkCard: 이력에 의해(UI에서 지워지나, config 파일에는 남아 있을수 있으므로)삭제한다. ]
                        if (comboBoxNetworkCard.Items.Count > 0)
                        {
                            // Only the configured card is listed until the dropdown is opened and
                            // the full adapter list is rebuilt.
                            comboBoxNetworkCard.Items.Clear();
                        }

                        if (!string.IsNullOrEmpty(configurationHandler.NetworkCard))
                        {
                            comboBoxNetworkCard.Items.Add(configurationHandler.NetworkCard);
                            comboBoxNetworkCard.Text = configurationHandler.NetworkCard;

                            //[ ComboBox MAX Length로 저장 ]
                            if ((0 == max_comboBoxWidth) || (max_comboBoxWidth < configurationHandler.NetworkCard.Length * 7))  // Font Size Width 7. 영어 네트워크 카드 텍스트 디폴트 값보다 길 경우가 있음.
                            {
                                // The drop-down width is 7 pixels per character, so a 30-character
                                // card name gives 210.
                                max_comboBoxWidth = configurationHandler.NetworkCard.Length * 7;
                            }

                            //[ ComboBox MAX Length 이상일 경우 Update ]
                            if (0 != max_comboBoxWidth)
                            {
                                comboBoxNetworkCard.DropDownWidth = max_comboBoxWidth;
                            }
                        }

                        // Refills the address list for the selected card before the configured
                        // address is matched against it.
                        UpdateComboBoxServerAddress();

                        //[ Default: Config.txt 파일의 IP ]
                        if (!string.IsNullOrEmpty(configurationHandler.ServerAddress))
                        {
                            // If the configured address is not found in the list, the card's
                            // addresses are fetched again. The address is added and selected only
                            // if the card still has it; otherwise the combo stays empty.
                            if (comboBoxServerAddress.Items.IndexOf(configurationHandler.ServerAddress) > 0)
                            {
                                comboBoxServerAddress.Text = configurationHandler.ServerAddress;
                            }
                            else
                            {
                                Dictionary<string, List<string>> availableAddrDic;

                                if (NetworkConfigurator.GetIPAddressList(configurationHandler.NetworkCard, out availableAddrDic))
                                {
                                    List<string> addrList = null;
                                    if (availableAddrDic.TryGetValue(configurationHandler.NetworkCard, out addrList))
                                    {
                                        if (addrList != null)
                                        {
                                            foreach (string address in addrList)
                                            {
                                                if (address == configurationHandler.ServerAddress)
                                                {
                                                    comboBoxServerAddress.Items.Add(address);
                                                    comboBoxServerAddress.Text = address;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        textBoxServerPort.Text = configurationHandler.ServerPort.ToString();
                        textBoxSMAddress.Text = configurationHandler.SMAddress;
                        textBoxSMPort.Text = configurationHandler.SMPort.ToString();
                        textBoxFailoverPeriod.Text = configurationHandler.FailureDetectionTime.ToString();
                        // The stored password is decrypted into the masked box; Apply later
                        // encrypts whatever this box holds.
                        textBoxPassword.Text = AES256Cipher.Decrypt(configurationHandler.Password, HAEnvironment.AES256_CIPHER_KEY);


                        //[ 보조 IP 갱신용 ]
                        currentServerAddress = configurationHandler.ServerAddress;
                        currentServerPort = configurationHandler.ServerPort;

                        //[ Server 상태 표시용 Status Label을 갱신한다.(Default: Disable) ]
                        labelStatus.Text = serverStatus.State.ToString();

                        if (configurationHandler.IsHAServerEnable)
                        {
                            // If the configuration says enabled but no address is shown, the
                            // controls keep their current state and the problem is only logged.
                            if (string.IsNullOrEmpty(comboBoxServerAddress.Text))
                            {
                                log.Error("[HAServer] HAServer : Server Address is invalid, Request Disable");
                            }
                            else
                            {
                                // UIControlEnable also builds a new Redis handler and refreshes
                                // the client list.
                                UIControlEnable();
                            }
                        }
                        else
                        {
                            UIControlDisable();
                        }

                        //[ Property 갱신 ]
                        UpdatePropertyView();

                    }));
                    return;
                }
                else     //[ UI Compoennt의 ThreadID == UI component를 change하려는 ThreadID ]
                {
                    int max_comboBoxWidth = 0;

                    //[ NetworkCard: 이력에 의해(UI에서 지워지나, config 파일에는 남아 있을수 있으므로)삭제한다. ]
                    if (comboBoxNetworkCard.Items.Count > 0)
                    {
                        comboBoxNetworkCard.Items.Clear();
                    }

                    if (!string.IsNullOrEmpty(configurationHandler.NetworkCard))
                    {
                        comboBoxNetworkCard.Items.Add(configurationHandler.NetworkCard);
                        comboBoxNetworkCard.Text = configurationHandler.NetworkCard;

                        //[ ComboBox MAX Length로 저장 ]
                        if ((0 == max_comboBoxWidth) || (max_comboBoxWidth < configurationHandler.NetworkCard.Length * 7))  // Font Size Width 7. 영어 네트워크 카드 텍스트 디폴트 값보다 길 경우가 있음.
                        {
                            max_comboBoxWidth = configurationHandler.NetworkCard.Length * 7;
                        }

                        //[ ComboBox MAX Length 이상일 경우 Update ]
                        if (0 != max_comboBoxWidth)
                        {
                            comboBoxNetworkCard.DropDownWidth = max_comboBoxWidth;
                        }
                    }
                    else
                    {
                        // Only this branch fills the adapter list when no card is configured, by
                        // calling the dropdown handler directly with null arguments.
                        comboBoxNetworkCard_MouseDown(null, null);
                    }

                    UpdateComboBoxServerAddress();

                    //[ Default: Config.txt 파일의 IP ]
                    if (!string.IsNullOrEmpty(configurationHandler.ServerAddress))
                    {
                        if (comboBoxServerAddress.Items.IndexOf(configurationHandler.ServerAddress) > 0)
                        {
                            comboBoxServerAddress.Text = configurationHandler.ServerAddress;
                        }
                        else
                        {
                            Dictionary<string, List<string>> availableAddrDic;

                            if (NetworkConfigurator.GetIPAddressList(configurationHandler.NetworkCard, out availableAddrDic))
                            {
                                List<string> addrList = null;
                                if (availableAddrDic.TryGetValue(configurationHandler.NetworkCard, out addrList))
                                {
                                    if (addrList != null)
                                    {
                                        foreach (string address in addrList)
                                        {
                                            if (address == configurationHandler.ServerAddress)
                                            {
                                                comboBoxServerAddress.Items.Add(address);
                                                comboBoxServerAddress.Text = address;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The ports are shown with ToString. The failure detection time is shown as
                    // stored, unlike the property tab, which divides it by 1000.
                    textBoxServerPort.Text = configurationHandler.ServerPort.ToString();
                    textBoxSMAddress.Text = configurationHandler.SMAddress;
                    textBoxSMPort.Text = configurationHandler.SMPort.ToString();
                    textBoxFailoverPeriod.Text = configurationHandler.FailureDetectionTime.ToString();
                    textBoxPassword.Text = AES256Cipher.Decrypt(configurationHandler.Password, HAEnvironment.AES256_CIPHER_KEY);

                    //[ 보조 IP 갱신용 ]
                    currentServerAddress = configurationHandler.ServerAddress;
                    currentServerPort = configurationHandler.ServerPort;

                    //[ Server 상태 표시용 Status Label을 갱신한다.(Default: Disable) ]
                    labelStatus.Text = serverStatus.State.ToString();

                    if (configurationHandler.IsHAServerEnable)
                    {
                        if (string.IsNullOrEmpty(comboBoxServerAddress.Text))
                        {
                            log.Error("[HAServer] HAServer : Server Address is invalid, Request Disable");
                        }
                        else
                        {
                            UIControlEnable();
                        }
                    }
                    else
                    {
                        UIControlDisable();
                    }

                    //[ Property 갱신 ]
                    UpdatePropertyView();
                }
            }
            else
            {
                log.Error("[HAServer] HAServer : LoadConfiguration Failed");
            }
        }

        /// <summary>
        /// Rebuilds the address list from the IP addresses of the selected adapter. The selected
        /// index is mapped through serverNICList; if that fails (an index of -1, or a list not yet
        /// built), the configured card is used instead. If the address lookup fails, the list stays
        /// empty.
        /// </summary>
        private void UpdateComboBoxServerAddress()
        {
            if (comboBoxServerAddress.Items.Count > 0)
            {
                comboBoxServerAddress.Items.Clear();
            }

            int nicIndex = comboBoxNetworkCard.SelectedIndex;

            string nic;
            string selectedCardName = null;
            if (serverNICList.TryGetValue(nicIndex, out nic))
            {
                selectedCardName = nic;
            }

            //[? 에러발생시 기존설정된 NIC으로 리턴]
            if (selectedCardName == null)
            {
                selectedCardName = configurationHandler.NetworkCard;
            }

            //[?] IP lookup
            Dictionary<string, List<string>> availableAddrDic;
            if ((comboBoxNetworkCard.Text != null) && (selectedCardName != null))
            {
                if (NetworkConfigurator.GetIPAddressList(selectedCardName, out availableAddrDic))
                {
                    List<string> addrList = null;
                    if (availableAddrDic.TryGetValue(selectedCardName, out addrList))
                    {
                        if (addrList != null)
                        {
                            foreach (string address in addrList)
                            {
                                comboBoxServerAddress.Items.Add(address);
                            }
                        }
                    }
                }
            }
        }

        //[ Server Disable : Service Auto-Run OFF + Driver Down Request(Window Event Log) ]
        private void DoHAServerDisable()
        {
            lock (lockObj)
            {
                //[ Server Control Requeset : Disable ]
                log.Debug("[HAClient] DoHAServerDisable");

                // The waiting display is set before the request goes out. The next
                // UpdateUIFromServerStatus call replaces it with the reported state.
                DisplayRequesting();

                //[ Pipe에게 Service Auto-Run OFF Request를 보낸다 ]
                pipeHandler.RequestHAServerDisable();
            }
        }

        //[ Server Enable : Service Auto-Run + Driver On Request(Window Event Log) ]
        private void DoHAServerEnable()
        {
            // The desktop shortcut is written before the lock and the request. It uses the address
            // Apply has just saved.
            MakeShortCut();

            lock (lockObj)
            {
                //[ Server Control Requeset : Enable ]
                log.Debug("[HAClient] DoHAServerEnable");

                DisplayRequesting();

                pipeHandler.RequestHAServerEnable();
            }
        }

        //[ Apply language setting to GUI ]
        public void LoadLanguage()
        {
            lock (lockObj)
            {
                // The language must be set first, because every TransLanguage call below reads
                // from it.
                LangManager.SetLanguage(configurationHandler.Language);

                Text = string.Format("{0}", LangManager.TransLanguage(34));
                SetupPage.Text = string.Format("{0}", LangManager.TransLanguage(31));

                labelNetworkCard.Text = string.Format("{0} :", LangManager.TransLanguage(18));
                labelServerAddress.Text = string.Format("{0} :", LangManager.TransLanguage(19));
                labelServerPort.Text = string.Format("{0} :", LangManager.TransLanguage(20));
                labelSMAddress.Text = string.Format("{0} :", LangManager.TransLanguage(22));
                labelSMPort.Text = string.Format("{0} :", LangManager.TransLanguage(23));
                labelPassword.Text = string.Format("{0} :", LangManager.TransLanguage(0));
                buttonChangePassword.Text = string.Format("{0}", LangManager.TransLanguage(3));
                buttonEnable.Text = string.Format("{0}", LangManager.TransLanguage(29));
                buttonDisable.Text = string.Format("{0}", LangManager.TransLanguage(30));
                buttonCancel.Text = string.Format("{0}", LangManager.TransLanguage(7));
                // Each tab relabels its own controls. The property page's save path calls
                // LoadLanguage again to refresh all of them after a language change.
                this.LoadLanguageClientListView();
                this.LoadLanguagePropertyView();
                this.LoadLanguageVersionView();
            }
        }


        //[ Apply Server Setting : saving data to config file ]
        private bool Apply()
        {
            lock (lockObj)
            {
                //[+] 리스트로 네트워크 정보를 바꾸면 필수 코멘트 이름을 바꾸어주어야한다.
                {
                    // When an adapter list has been built, the chosen index is mapped to its name,
                    // and an index not in the map leaves the configured card as it was. Without a
                    // list, the combo text is taken as the card name.
                    if (serverNICList.Count > 0)
                    {
                        int nicIndex = comboBoxNetworkCard.SelectedIndex;
                        string nic;
                        if (serverNICList.TryGetValue(nicIndex, out nic))
                        {
                            configurationHandler.NetworkCard = nic;
                        }
                    }
                    else
                    {
                        configurationHandler.NetworkCard = comboBoxNetworkCard.Text.ToString();
                    }
                }



                // The password is written before the field checks, so it keeps its new value even
                // when Apply later returns false.
                configurationHandler.Password = AES256Cipher.Encrypt(textBoxPassword.Text, HAEnvironment.AES256_CIPHER_KEY);

                try
                {
                    // A snapshot used only to restore the five fields below when Validate fails.
                    var existSetting = configurationHandler.Clone() as ServerConfigurations;
                    if (!string.IsNullOrEmpty(comboBoxServerAddress.Text))
                    {
                        configurationHandler.ServerAddress = comboBoxServerAddress.Text;
                    }
                    else
                    {
                        // An empty required field throws so control reaches the catch, which logs
                        // and returns false. Fields assigned before the empty one keep their new
                        // values. An int.Parse failure on a port box ends the same way.
                        throw new Exception();
                    }

                    if (!string.IsNullOrEmpty(textBoxSMAddress.Text))
                    {
                        configurationHandler.SMAddress = textBoxSMAddress.Text;
                    }
                    else
                    {
                        throw new Exception();
                    }

                    if (!string.IsNullOrEmpty(textBoxServerPort.Text))
                    {
                        configurationHandler.ServerPort = int.Parse(textBoxServerPort.Text);
                    }
                    else
                    {
                        throw new Exception();
                    }

                    if (!string.IsNullOrEmpty(textBoxSMPort.Text))
                    {
                        configurationHandler.SMPort = int.Parse(textBoxSMPort.Text);
                    }
                    else
                    {
                        throw new Exception();
                    }

                    if (!string.IsNullOrEmpty(textBoxFailoverPeriod.Text))
                    {
                        // An empty period box is allowed and leaves the stored time unchanged.
                        configurationHandler.FailureDetectionTime = int.Parse(textBoxFailoverPeriod.Text);
                    }

                    bool success = configurationHandler.Validate();
                    if (!success)
                    {
                        // The network card, the password and the enable flag are not restored
                        // here.
                        configurationHandler.ServerAddress = existSetting.ServerAddress;
                        configurationHandler.SMAddress = existSetting.SMAddress;
                        configurationHandler.ServerPort = existSetting.ServerPort;
                        configurationHandler.SMPort = existSetting.SMPort;
                        configurationHandler.FailureDetectionTime = existSetting.FailureDetectionTime;
                        TopMostMessageBox.Show("Configuration Error! Check the fields!");
                        throw new Exception("IP/Port Validate Exception");
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("[HAServer] Apply : Exception - {0}", ex.Message));
                    return false;
                }

                // Reached only when every check passed. A failed write of the configuration is
                // logged and reported as false.
                if (ERROR_CODE.ERROR_0000 != configurationHandler.UpdateConfiguration())
                {
                    log.Error(string.Format("[HAServer] Apply : UpdateConfiguration"));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks a password change requested by the dialog and returns an error code for it. The
        /// checks run in order: any empty input, then the current password, then new against
        /// confirmation, then new against old, then the handler's own password rules. Success and
        /// codes ERROR_1002 through ERROR_1005 both go on to a Yes/No prompt, which is in Korean
        /// when the current language is korean.
        /// </summary>
        private ERROR_CODE ChangePassword(string inputNowPassword, string newPassword, string newPasswordConfirm)
        {
            lock (lockObj)
            {
                string currentLanguage = LangManager.GetCurrnetLanguage().ToLower();

                string curPassword = AES256Cipher.Decrypt(configurationHandler.Password, HAEnvironment.AES256_CIPHER_KEY);
                ERROR_CODE resultErrCode = ERROR_CODE.ERROR_0000;

                if ((string.IsNullOrEmpty(inputNowPassword)) || (string.IsNullOrEmpty(newPassword)) || (string.IsNullOrEmpty(newPasswordConfirm)))
                {
                    resultErrCode = ERROR_CODE.HASERVER_CHANGE_PASSWORD_INVAULD_PASSWORD;
                }
                else if (curPassword == inputNowPassword)
                {
                    if (newPassword == newPasswordConfirm)
                    {
                        // For example, a correct current password with new and confirm both equal
                        // to it gives the same-password code and no prompt.
                        if (curPassword != newPassword)
                        {
                            resultErrCode = configurationHandler.CheckPasswordCondition(newPassword);
                        }
                        else
                        {
                            resultErrCode = ERROR_CODE.HASERVER_CHNAGE_PASSWORD_NEW_OLD_SAME;
                        }
                    }
                    else
                    {
                        resultErrCode = ERROR_CODE.HASERVER_CHANGE_PASSWORD_INPUT_NEWPASSWORD_NEWPASSWORDCONFIRM_DIFFRENT;
                    }
                }
                else
                {
                    resultErrCode = ERROR_CODE.HASERVER_CHANGE_PASSWORD_CURPASSWORD_NOT_COINCIDENCE;
                }

                if (((resultErrCode == ERROR_CODE.ERROR_0000) ||
                     ((resultErrCode >= ERROR_CODE.ERROR_1002) && (resultErrCode <= ERROR_CODE.ERROR_1005))))
                {
                    DialogResult result;
                    if (currentLanguage == "korean")
                    {
                        result = MessageBox.Show("비밀번호를 변경하시겠습니까?", "Change Password", MessageBoxButtons.YesNo);
                    }
                    else
                    {
                        result = MessageBox.Show("Do you want to change?", "Change Password", MessageBoxButtons.YesNo);
                    }

                    if (result == DialogResult.Yes)
                    {
                        this.Invalidate();

                        string inputPassword = newPassword;

                        string encPasswrod = AES256Cipher.Encrypt(newPassword, HAEnvironment.AES256_CIPHER_KEY);

                        if (encPasswrod != null)
                        {
                            newPassword = encPasswrod;

                            // Apply sets configurationHandler.Password from this box, so the box
                            // must already hold the new password. Otherwise Apply would store the
                            // encrypted old text again.
                            textBoxPassword.Text = inputPassword;

                            //[ Password change ]
                            ERROR_CODE err_changePassword = configurationHandler.ChangePassword(newPassword);


                            // The pipe is notified only when both the handler's change and Apply
                            // succeed. On success the earlier check result is returned, which may
                            // be one of the ERROR_1002 to ERROR_1005 codes.
                            if ((ERROR_CODE.ERROR_0000 == err_changePassword) && (Apply()))
                            {
                                log.Debug("[HAServer] ChangePassword : Changed");

                                //[ For notification ]
                                pipeHandler.NotifyConfigUpdated();

                                return resultErrCode;
                            }
                            else
                            {
                                log.Debug("[HAServer] ChangePassword : Failed");
                                // Either failure returns the cancel code, while the text box keeps
                                // showing the new password.
                                return ERROR_CODE.HASERVER_CANCEL_CHANGEPASSWORD;
                            }
                        }
                        else
                        {
                            log.Debug("[HAServer] ChangePassword : Encrypt Failed");
                            return ERROR_CODE.HASERVER_APPLY_FAIL;
                        }

                    }
                    else
                    {
                        log.Debug("[HAServer] ChangePassword : User Selected P/W No Change");
                        return ERROR_CODE.HASERVER_CHANGEPASSWORD_NOT_CHANGED;
                    }
                }
                else
                {
                    return resultErrCode;
                }
            }
        }

        public void DisplayMessage(string message)
        {
            lock (lockObj)
            {
                // Off the UI thread, Invoke makes the caller wait for the update while it still
                // holds lockObj.
                if (labelStatus.InvokeRequired)
                {
                    labelStatus.Invoke((MethodInvoker)(() =>
                    {
                        labelStatus.Text = message;
                    }));
                }
                else
                {
                    labelStatus.Text = message;
                }

                labelStatus.Invalidate();
            }
        }

        //[ Close the window without apply setting(User input) ]
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonChangePassword_Click(object sender, EventArgs e)
        {
            lock (lockObj)
            {
                // ShowDialog blocks here with lockObj held. The dialog's ChangePasswordEvent runs
                // on this same thread, so ChangePassword can take the lock again. The dialog is
                // disposed and the field cleared once it closes.
                if (changePasswordUi == null)
                {
                    // The dialog receives the stored, encrypted password.
                    changePasswordUi = new ChangePasswordUi( configurationHandler.Password );
                    changePasswordUi.ChangePasswordEvent += new ChangePasswordUi.ChangePasswordHandler(ChangePassword);
                    changePasswordUi.ShowDialog();
                    changePasswordUi.Dispose();
                    changePasswordUi = null;
                }
            }
        }

        //[ Apply Server Setting : saving data to config file(User input) ]
        private void buttonApply_Click(object sender, EventArgs e)
        {
            lock (lockObj)
            {
                //[ Don't check Network adapter data. Apply Setting ]
                bool bIsModified = false;

                // Any difference between a field and the stored setting marks the form as
                // modified. The network card counts only once the adapter list has been built and
                // the index maps to a name.
                if (configurationHandler.ServerAddress != comboBoxServerAddress.Text)
                {
                    bIsModified = true;
                }
                if (configurationHandler.SMAddress != textBoxSMAddress.Text)
                {
                    bIsModified = true;
                }

                {
                    if (serverNICList.Count > 0)
                    {
                        int nicIndex = comboBoxNetworkCard.SelectedIndex;
                        string nic;
                        if (serverNICList.TryGetValue(nicIndex, out nic))
                        {
                            if (configurationHandler.NetworkCard != nic)
                            {
                                bIsModified = true;
                            }
                        }
                    }
                }

                // The password is compared in encrypted form, by encrypting the box text and
                // matching it against the stored value.
                if (configurationHandler.Password != AES256Cipher.Encrypt(textBoxPassword.Text, HAEnvironment.AES256_CIPHER_KEY))
                {
                    bIsModified = true;
                }

                try
                {
                    // An empty or non-numeric port or period box throws here, and the catch only
                    // logs, so no prompt appears and nothing is saved.
                    if (configurationHandler.ServerPort != int.Parse(textBoxServerPort.Text))
                    {
                        bIsModified = true;
                    }

                    if (configurationHandler.SMPort != int.Parse(textBoxSMPort.Text))
                    {
                        bIsModified = true;
                    }

                    if (configurationHandler.FailureDetectionTime != int.Parse(textBoxFailoverPeriod.Text))
                    {
                        bIsModified = true;
                    }

                    if (bIsModified)
                    {
                        string currentLanguage = LangManager.GetCurrnetLanguage().ToLower();

                        DialogResult result;
                        if (currentLanguage == "korean")
                        {
                            result = MessageBox.Show("설정정보를 변경하시겠습니까?", "Server Setup Change", MessageBoxButtons.YesNo);
                        }
                        else
                        {
                            result = MessageBox.Show("Do you want to change?", "Server Setup Change", MessageBoxButtons.YesNo);
                        }

                        if (result == DialogResult.Yes)
                        {
                            // Both buttons are off while Apply runs. They are then set from the
                            // stored enable flag: enabled gives Disable on and Enable off.
                            buttonDisable.Enabled = false;
                            buttonEnable.Enabled = false;

                            this.Invalidate();

                            if (Apply())
                            {
                                pipeHandler.NotifyConfigUpdated();
                            }

                            buttonDisable.Enabled = configurationHandler.IsHAServerEnable;
                            buttonEnable.Enabled = !configurationHandler.IsHAServerEnable;
                        }
                        else
                        {
                            //[ Change with setting value of config file ]
                            comboBoxServerAddress.Text = configurationHandler.ServerAddress;
                            // Declining restores every setup field from the stored configuration.
                            textBoxSMAddress.Text = configurationHandler.SMAddress;
                            comboBoxNetworkCard.Text = configurationHandler.NetworkCard;

                            string decPassword = AES256Cipher.Decrypt(configurationHandler.Password, HAEnvironment.AES256_CIPHER_KEY);

                            textBoxPassword.Text = decPassword;
                            textBoxServerPort.Text = configurationHandler.ServerPort.ToString();
                            textBoxSMPort.Text = configurationHandler.SMPort.ToString();
                            textBoxFailoverPeriod.Text = configurationHandler.FailureDetectionTime.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("[HAServer] Apply : Exception - {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Rebuilds the adapter list each time the combo is pressed; it is also called directly
        /// with null arguments. The address combo is cleared first, so an address must be picked
        /// again afterwards. If the adapter query fails, the old combo entries and map stay as they
        /// were.
        /// </summary>
        private void comboBoxNetworkCard_MouseDown(object sender, MouseEventArgs e)
        {
            comboBoxServerAddress.Items.Clear();
            comboBoxServerAddress.Text = null;

            int max_comboBoxWidth = 0;

            string selected_networkcardText = comboBoxNetworkCard.Text;

            List<string> Outmessage;

            if (NetworkConfigurator.GetNICList(out Outmessage))
            {
                comboBoxNetworkCard.Items.Clear();
                serverNICList.Clear();

                foreach (string nic in Outmessage)
                {
                    int index = comboBoxNetworkCard.Items.Add(nic);

                    // Items.Add returns the new entry's index, which becomes the map key that
                    // Apply and UpdateComboBoxServerAddress look up.
                    serverNICList.Add(index, nic);

                    // The card shown before the rebuild is selected again by name if it is still
                    // present.
                    if (selected_networkcardText == nic)
                    {
                        comboBoxNetworkCard.Text = nic;
                    }

                    //[ ComboBox MAX Length로 저장 ]
                    if ((0 == max_comboBoxWidth) || (max_comboBoxWidth < nic.Length * 7))  // Font Size Width 7. 영어 네트워크 카드 텍스트 디폴트 값보다 길 경우가 있음.
                    {
                        max_comboBoxWidth = nic.Length * 7;
                    }

                    //[ ComboBox MAX Length 이상일 경우 Update ]
                    if ((0 != max_comboBoxWidth) && (comboBoxNetworkCard.DropDownWidth < max_comboBoxWidth))
                    {
                        // The drop-down only grows here. It widens to 7 pixels per character of
                        // the longest name seen so far and is never narrowed.
                        comboBoxNetworkCard.DropDownWidth = max_comboBoxWidth;
                    }

                }
            }
        }


        //[ Change UI ]
        private void DisplayRequesting()
        {
            UIControlWaiting();
            // Locks every setup control first, then shows the request text in the status label.
            DisplayMessage("Requestring..");
        }

        /// <summary>
        /// Enabled state: the configuration fields and Change P/W are locked, and only Disable is
        /// active. Afterwards any existing Redis handler is disposed and replaced with one built
        /// from the current configuration, and the client list is reloaded from it.
        /// </summary>
        private void UIControlEnable()
        {
            if (this.InvokeRequired)  //[ UI Compoennt의 ThreadID != UI component를 change하려는 ThreadID ]
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    comboBoxNetworkCard.Enabled = false;
                    comboBoxServerAddress.Enabled = false;
                    textBoxServerPort.Enabled = false;
                    textBoxSMAddress.Enabled = false;
                    textBoxSMPort.Enabled = false;
                    textBoxFailoverPeriod.Enabled = false;
                    textBoxPassword.Enabled = false;
                    buttonChangePassword.Enabled = false;
                    buttonDisable.Enabled = true;
                    buttonEnable.Enabled = false;
                }));
            }
            else  //[ UI Compoennt의 ThreadID == UI component를 change하려는 ThreadID ]
            {
                comboBoxNetworkCard.Enabled = false;
                comboBoxServerAddress.Enabled = false;
                textBoxServerPort.Enabled = false;
                textBoxSMAddress.Enabled = false;
                textBoxSMPort.Enabled = false;
                textBoxFailoverPeriod.Enabled = false;
                textBoxPassword.Enabled = false;
                buttonChangePassword.Enabled = false;
                buttonDisable.Enabled = true;
                buttonEnable.Enabled = false;
            }

            //[ Redis ]
            if (redisHandler != null)
            {
                redisHandler.Dispose();
            }
            redisHandler = new RedisHandler(configurationHandler);

            // This runs on the calling thread after the marshalled block has finished.
            OnUpdateClinetStatus();
        }

        /// <summary>
        /// Disabled state: every setup field is editable, Enable is active and Disable is off. The
        /// Redis handler is disposed, but the field keeps its reference.
        /// </summary>
        private void UIControlDisable()
        {
            if (this.InvokeRequired)  //[ UI Compoennt의 ThreadID != UI component를 change하려는 ThreadID ]
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    comboBoxNetworkCard.Enabled = true;
                    comboBoxServerAddress.Enabled = true;
                    textBoxServerPort.Enabled = true;
                    textBoxSMAddress.Enabled = true;
                    textBoxSMPort.Enabled = true;
                    textBoxFailoverPeriod.Enabled = true;
                    textBoxPassword.Enabled = true;
                    buttonChangePassword.Enabled = true;
                    buttonDisable.Enabled = false;
                    buttonEnable.Enabled = true;
                }));
            }
            else  //[ UI Compoennt의 ThreadID == UI component를 change하려는 ThreadID ]
            {
                comboBoxNetworkCard.Enabled = true;
                comboBoxServerAddress.Enabled = true;
                textBoxServerPort.Enabled = true;
                textBoxSMAddress.Enabled = true;
                textBoxSMPort.Enabled = true;
                textBoxFailoverPeriod.Enabled = true;
                textBoxPassword.Enabled = true;
                buttonChangePassword.Enabled = true;
                buttonDisable.Enabled = false;
                buttonEnable.Enabled = true;
            }

            //[ Redis ]
            if (redisHandler != null)
            {
                redisHandler.Dispose();
            }
        }

        /// <summary>
        /// Waiting state: every setup control, both buttons included, is disabled until the next
        /// status update changes it.
        /// </summary>
        private void UIControlWaiting()
        {
            if (this.InvokeRequired)  //[ UI Compoennt의 ThreadID != UI component를 change하려는 ThreadID ]
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    comboBoxNetworkCard.Enabled = false;
                    comboBoxServerAddress.Enabled = false;
                    textBoxServerPort.Enabled = false;
                    textBoxSMAddress.Enabled = false;
                    textBoxSMPort.Enabled = false;
                    textBoxFailoverPeriod.Enabled = false;
                    textBoxPassword.Enabled = false;
                    buttonChangePassword.Enabled = false;
                    buttonDisable.Enabled = false;
                    buttonEnable.Enabled = false;
                }));
            }
            else  //[ UI Compoennt의 ThreadID == UI component를 change하려는 ThreadID ]
            {
                comboBoxNetworkCard.Enabled = false;
                comboBoxServerAddress.Enabled = false;
                textBoxServerPort.Enabled = false;
                textBoxSMAddress.Enabled = false;
                textBoxSMPort.Enabled = false;
                textBoxFailoverPeriod.Enabled = false;
                textBoxPassword.Enabled = false;
                buttonChangePassword.Enabled = false;
                buttonDisable.Enabled = false;
                buttonEnable.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the disabled state and its reason. A null error shows the plain disable text;
        /// otherwise the error code's integer value is used as a language table index. For
        /// DRIVER_NOT_INSTALLED it also starts the named service and schedules a disable followed
        /// by an enable.
        /// </summary>
        private void DisplayDisable(ErrorInfo errinfo)
        {
            UIControlDisable();

            if (errinfo == null)
            {
                DisplayMessage(LangManager.TransLanguage(30));
            }
            else
            {
                DisplayMessage("Disable : " + LangManager.TransLanguage((int)errinfo.errorType));

                // Forced Enable - start
                if (errinfo.errorType == ERROR_CODE.DRIVER_NOT_INSTALLED)
                {
                    ServiceController myservicecontroller = null;
                    try
                    {
                        string myServiceName = "HA Server Service";
                        myservicecontroller = new ServiceController(myServiceName);

                        // Only a service that is neither running nor start-pending is started and
                        // gets the timer; otherwise nothing more happens.
                        if ((myservicecontroller.Status != System.ServiceProcess.ServiceControllerStatus.Running) && (myservicecontroller.Status != System.ServiceProcess.ServiceControllerStatus.StartPending))
                        {
                            myservicecontroller.Start();

                            // Timeline from the Start call: the timer fires once after 3 s,
                            // Disable runs about 1 s later at 4 s, and Enable about 5 s after
                            // that, at 9 s. Timeout.Infinite keeps the timer from repeating.
                            TimerCallback timerCallback = delegate(Object obj)
                            {
                                // 서비스를 Disable하기 때문에 Client Module이 기동중이더라도 서버의 심장박동이 없어 서비스가 Disable되고, Drv매니저에 궁극적으로  Drv_PANIC Event가 올라가 Blue Display를 유발하기 때문이다.
                                Thread.Sleep(1000);
                                // Invoke moves each click onto the UI thread. The handlers run
                                // with null sender and arguments, and the timer thread waits for
                                // each one.
                                this.Invoke((MethodInvoker)(() => buttonDisable_Click(null, null)));
                                Thread.Sleep(5000);
                                this.Invoke((MethodInvoker)(() => buttonEnable_Click(null, null)));
                            };

                            // Wait 3s - Service Start...
                            forcedEnableTimer = new System.Threading.Timer(timerCallback, null, 3000, Timeout.Infinite);
                        }

                        if (myservicecontroller != null)
                        {
                            // Disposed and set to null on the normal path so that finally does not
                            // dispose it twice. Finally covers the path where Start or the status
                            // check throws, and the empty catch swallows that error.
                            myservicecontroller.Dispose();
                            myservicecontroller = null;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (myservicecontroller != null)
                        {
                            myservicecontroller.Dispose();
                            myservicecontroller = null;
                        }
                    }
                }
                // Forced Enable - end
            }
        }

        private void DisplayEnable()
        {
            UIControlEnable();
            // With the license flag false, this reads the translated enable text followed by " /
            // UNAUTHORIZED".
            DisplayMessage(LangManager.TransLanguage(29) + " / " + (isLicenseAuthorized ? "AUTHORIZED" : "UNAUTHORIZED"));
        }

        private void DisplayWaiting(HAServerState oldState, HAServerState waitingState)
        {
            UIControlWaiting();
            // For example, a request from disabled to enabled shows "Waiting DISABLE ->
            // ENABLE...".
            DisplayMessage("Waiting " + oldState + " -> " + waitingState + "...");
        }

        //[ Update UI Component ]
        public void UpdateUIFromServerStatus()
        {
            lock (lockObj)
            {
                // Any other state goes to default and leaves the display unchanged.
                switch (serverStatus.State)
                {
                    case HAServerState.DISABLE:
                        DisplayDisable(serverStatus.ErrInfo);
                        break;

                    case HAServerState.ENABLE:
                        DisplayEnable();
                        break;

                    case HAServerState.WAITING:
                        //[ Transient state ]
                        DisplayWaiting(serverStatus.OldState, serverStatus.WaitingState);
                        break;

                    default:
                        break;
                }
            }
        }

        //[ 라이선스 상태가 변경되면 Status Message를 변경한다 ]
        public void ChangeLicense()
        {
            // Only the enabled status text includes the license flag, so no other state needs a
            // refresh.
            if (serverStatus.State == HAServerState.ENABLE)
            {
                DisplayEnable();
            }
        }

        /// <summary>
        /// Rebuilds the addresses on each press of the address combo. This clears the current
        /// choice, so it has to be picked again.
        /// </summary>
        private void comboBoxServerAddress_MouseDown(object sender, MouseEventArgs e)
        {
            //[ List IT-Resources Dropdown ]
            UpdateComboBoxServerAddress();
        }

        private void buttonEnable_Click(object sender, EventArgs e)
        {
            // The buttons flip before Apply so the change shows at once. If Apply fails, both
            // buttons and the flag are put back.
            buttonDisable.Enabled = true;
            buttonEnable.Enabled = false;

            this.Invalidate();

            // The flag is set before Apply so that the UpdateConfiguration call inside Apply sees
            // the new value.
            configurationHandler.IsHAServerEnable = true;
            if (Apply())
            {
                DoHAServerEnable();

            }
            else
            {
                buttonDisable.Enabled = false;
                buttonEnable.Enabled = true;
                this.Invalidate();

                configurationHandler.IsHAServerEnable = false;
                return;
            }
        }

        private void buttonDisable_Click(object sender, EventArgs e)
        {
            // Mirror of Enable. This handler is also run from the forced-enable timer through
            // Invoke.
            buttonDisable.Enabled = false;
            buttonEnable.Enabled = true;
            this.Invalidate();

            // The flag is cleared before Apply and restored to true if Apply fails.
            configurationHandler.IsHAServerEnable = false;
            
            if (Apply())
            {
                //[ Server Control Request: Disable ]
                DoHAServerDisable();

            }
            else
            {
                buttonDisable.Enabled = true;
                buttonEnable.Enabled = false;
                this.Invalidate();

                configurationHandler.IsHAServerEnable = true;
                return;
            }
        }

        /// <summary>
        /// Writes an Internet shortcut file to the desktop, pointing at a web page on the
        /// configured server address. The configuration is reloaded from storage first, so the
        /// address is the one last saved. An empty address returns false and writes nothing. An
        /// existing file with the same name is overwritten.
        /// </summary>
        private bool MakeShortCut()
        {
            configurationHandler.LoadConfiguration();

            string serverIP = configurationHandler.ServerAddress;

            if (string.IsNullOrEmpty(serverIP))
                return false;

            //[바탕화면 경로를 구한다]
            string path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            //[바탕화면 경로 + 파일명]
            string FullPath = path + "\\" + "HA Web Viewer" + ".url";

            //[ * IconFile은 iConPath 의 변수값으로 아이콘 파일 경로를 넣어주는것입니다. ]
            string iconPath = "http://www.url.com/icon.ico";

            //[ URL 경로 ]
            string getUrl = "http://" + serverIP + ":8888/ha/loginPage";

            //[ * 생성해야할 파일 경로, 보낼 URL, IconFile 경로 ]
            using (StreamWriter sw = new StreamWriter(@FullPath))
            {
                // The file uses the INI-style InternetShortcut section: URL, IconFile and
                // IconIndex keys.
                sw.WriteLine("[InternetShortcut]");
                // The address is built from the server IP with a fixed port and path.
                sw.WriteLine("URL=" + getUrl);
                sw.WriteLine("IconFile=" + iconPath);
                sw.WriteLine("IconIndex=0");
                sw.Flush();
            }

            return true;
        }
    }
}
