/*
 * Shows the client's saved HA configuration in this form and switches the form between an editable
 * state and a locked waiting state. UpdateUIFromConfigFile reloads the configuration, selects the
 * active or standby radio button, and fills the network card and address combo boxes. It then
 * calls UpdateComboBoxClientAddress and UpdateDataGridClientAddress, which read the selections it
 * has just made, so it must run after the combo boxes are filled. UIControlLogout and
 * UIControlWaiting enable or disable the same set of controls in opposite ways.
 * KilltheWaitingStatus kills any running HAClientService process and then tries to start the "HA
 * Client Service" a bounded number of times.
 */
using System;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;


using log4net.Config;
using log4net;

using HAUtility;
using HAUtility.Configuration;
using HAUtility.Network;
using System.Threading;

namespace HAClientUi
{
    public partial class HAClient : System.Windows.Forms.Form
    {
        #region Methods (99)

        /// <summary>
        /// Unlocks the configuration inputs and the Register and Apply buttons, and disables
        /// Unregister. Both branches below set the same controls, so a change to one branch must be
        /// repeated in the other.
        /// </summary>
        private void UIControlLogout()
        {
            // From a worker thread, control properties are set through Invoke so they run on the
            // thread that owns the form. A call already on that thread sets them directly.
            if (radioButtonActive.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.radioButtonActive.Enabled = true;
                    this.radioButtonStandby.Enabled = true;
                    this.comboBoxClientNetworkCard.Enabled = true;
                    this.comboBoxClientAddress.Enabled = true;
                    this.dataGridViewIPTable.ReadOnly = false;
                    // The grid as a whole becomes editable, but its first three columns stay
                    // read-only, so only the later columns accept edits.
                    this.dataGridViewIPTable.Columns[0].ReadOnly = true;
                    this.dataGridViewIPTable.Columns[1].ReadOnly = true;
                    this.dataGridViewIPTable.Columns[2].ReadOnly = true;
                    this.textBoxServerAddress.Enabled = true;
                    this.textBoxServerPort.Enabled = true;
                    this.textBoxServerPassword.Enabled = true;
                    this.comboBoxTargetNetworkCard.Enabled = true;
                    // The second target network card and its address box are disabled in every
                    // mode here; only the first target address depends on the mode.
                    this.comboBoxTargetNetworkCard2.Enabled = false;
                    // The first target address can be edited only when the loaded configuration is
                    // in active mode.
                    if (this._clientConfigHandler.IsActive)
                    {
                        this.textBoxTargetAddress2.Enabled = false;
                        this.textBoxTargetAddress.Enabled = true;
                    }
                    else
                    {
                        this.textBoxTargetAddress2.Enabled = false;
                        this.textBoxTargetAddress.Enabled = false;
                    }
                    this.buttonRegister.Enabled = true;
                    this.buttonUnregister.Enabled = false;
                    this.buttonApply.Enabled = true;
                        
                }));
            }
            else
            {
                this.radioButtonActive.Enabled = true;
                this.radioButtonStandby.Enabled = true;
                this.comboBoxClientNetworkCard.Enabled = true;
                this.comboBoxClientAddress.Enabled = true;
                this.dataGridViewIPTable.ReadOnly = false;
                this.dataGridViewIPTable.Columns[0].ReadOnly = true;
                this.dataGridViewIPTable.Columns[1].ReadOnly = true;
                this.dataGridViewIPTable.Columns[2].ReadOnly = true;
                this.textBoxServerAddress.Enabled = true;
                this.textBoxServerPort.Enabled = true;
                this.textBoxServerPassword.Enabled = true;
                this.comboBoxTargetNetworkCard.Enabled = true;
                this.comboBoxTargetNetworkCard2.Enabled = false;
                if (this._clientConfigHandler.IsActive)
                {
                    this.textBoxTargetAddress2.Enabled = false;
                    this.textBoxTargetAddress.Enabled = true;
                }
                else
                {
                    this.textBoxTargetAddress2.Enabled = false;
                    this.textBoxTargetAddress.Enabled = false;
                }
                this.buttonRegister.Enabled = true;
                this.buttonUnregister.Enabled = false;
                this.buttonApply.Enabled = true;
            }
        }
        /// <summary>
        /// Runs in two phases. It first kills every HAClientService process that is still alive,
        /// then loops until the service reports Running or StartPending, an
        /// InvalidOperationException is caught, or the retry limit is reached.
        /// </summary>
        private void KilltheWaitingStatus()
        {
            //[HAClientService 프로세스가 종료됐는지 체크]
            Process[] processlist = Process.GetProcessesByName("HAClientService");
            // The service controller is looked up by service name, while the processes above are
            // found by process name. The status checks go through the controller.
            string ServiceName = "HA Client Service";
            ServiceController ServiceStatusController = new ServiceController(ServiceName);
            // The same 10-second limit bounds the wait for Stopped after each kill and each
            // WaitForStatus call in the start phase.
            TimeSpan timeout = TimeSpan.FromMilliseconds(10000);//10초 타임아웃
            // Attempt counter. It starts at 1, and every pass through the start loop either breaks
            // or increments it.
            int wAppRepeatCnt = 1;

            //1. [Service Kill]
            // 1.아직 종료되지 않은 서비스일 경우
            if ( processlist.Length > 0 ) 
            {
                
                foreach ( Process process in processlist )
                {
                    // A process that exited between GetProcessesByName and this check is skipped,
                    // and it is not closed here.
                    if ( !process.HasExited ) 
                    {
                        process.Kill();
                        DateTime killStart = DateTime.Now;

                        // This waits up to the same timeout for the service to report Stopped after
                        // its process is killed, then continues to the start step either way.
                        while (ServiceStatusController.Status != ServiceControllerStatus.Stopped
                            && DateTime.Now - killStart < timeout)
                        {
                            ServiceStatusController.Refresh();
                            log.Debug("[TargetServiceHandler] ServiceStatusController : " +
                                          "Waiting For HAClientService Killing...");
                            log.Debug("[TargetServiceHandler] ServiceStatusController : " + ServiceStatusController.ServiceName);
                            log.Debug("[TargetServiceHandler] ServiceStatusController : " + ServiceStatusController.ServiceType);
                            log.Debug("[TargetServiceHandler] ServiceStatusController : " + ServiceStatusController.Status);
                            Thread.Sleep(1000);
                        }
                    
                        log.Debug("[TargetServiceHandler] ServiceStatusController : " +
					                      "The HAClientService Processes was Killed");

                        // The Process handle is released only for processes this loop killed.
                        process.Close();
                        process.Dispose();
                    }
                }
            }


            //2. [Service Start]
            while (true)
            {
                // Status is refreshed at the top of every pass so each decision uses the current
                // state, not the state cached by the previous pass.
                try
                {
                    ServiceStatusController.Refresh();
                    // Retry cap. The counter goes 1, 2, 3, 4, 5 over the passes that do not break,
                    // so at most five such passes run before the sixth check sees 6 and stops.
                    if (wAppRepeatCnt > 5)
                    {
                        log.Info(String.Format("startService serviceName {0} over retry count {1}", ServiceName, wAppRepeatCnt));
                        break;
                    }

                    // Running or StartPending counts as success; StartPending is accepted without
                    // waiting for it to reach Running.
                    if (ServiceStatusController.Status == ServiceControllerStatus.Running
                        || ServiceStatusController.Status == ServiceControllerStatus.StartPending)
                    {
                        log.Info(String.Format("startService serviceName {0} start end //" + ServiceStatusController.Status, ServiceName));
                        break;
                    }
                    else if (ServiceStatusController.Status == ServiceControllerStatus.Stopped
                        || ServiceStatusController.Status == ServiceControllerStatus.StopPending ) // -> start
                    {
                        // Covers Stopped and StopPending. A start is requested and the loop waits
                        // up to the timeout for Running before the next status check.
                        log.Info(String.Format("startService serviceName {0} Start try {1}", ServiceName, wAppRepeatCnt));
                        ServiceStatusController.Start();
                        ServiceStatusController.WaitForStatus(ServiceControllerStatus.Running, timeout);
                        log.Info(String.Format("startService waitForStatus After"));

                        // The 3-second pause happens after WaitForStatus returns. If WaitForStatus
                        // throws, the pause and this increment are skipped, and the general catch
                        // does the increment instead.
                        Thread.Sleep(3000);
                        wAppRepeatCnt++;
                    }
                    else
                    {
                        // Any other status, such as a pending pause or continue, only waits 3
                        // seconds and uses up one attempt without issuing a start.
                        Thread.Sleep(3000);
                        wAppRepeatCnt++;
                    }

                }
                catch (InvalidOperationException)
                {
                    // An InvalidOperationException ends the start loop at once, without further
                    // retries.
                    log.Error(String.Format("startService : info: alerady starting by StartUp Type automatic"));
                    break;
                }
                catch (Exception sve)
                {
                    // Any other failure is logged with its full text and uses up one attempt, so
                    // the loop still ends by the retry cap.
                    log.Error(String.Format("startService : error: {0}", sve.ToString()));
                    wAppRepeatCnt++;
                }


            }
        }
        
        /// <summary>
        /// Locks every configuration input while a request is outstanding, leaving only Unregister
        /// enabled. This is the reverse of UIControlLogout.
        /// </summary>
        private void UIControlWaiting()
        {
            // The request time is stamped before the controls are locked, so it is set even if the
            // UI update is marshalled to another thread.
            this.lastRequestTime = DateTime.Now;
            if (radioButtonActive.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                
                    this.radioButtonActive.Enabled = false;
                    this.radioButtonStandby.Enabled = false;
                    this.comboBoxClientNetworkCard.Enabled = false;
                    this.comboBoxClientAddress.Enabled = false;
                    // The whole IP grid is made read-only and its selection cleared, so no
                    // highlighted row suggests a pending edit.
                    this.dataGridViewIPTable.ReadOnly = true;
                    this.dataGridViewIPTable.ClearSelection();
                    this.textBoxServerAddress.Enabled = false;
                    this.textBoxServerPort.Enabled = false;
                    this.textBoxServerPassword.Enabled = false;
                    this.comboBoxTargetNetworkCard.Enabled = false;
                    this.textBoxTargetAddress.Enabled = false;
                    this.comboBoxTargetNetworkCard2.Enabled = false;
                    this.textBoxTargetAddress2.Enabled = false;
                    this.buttonRegister.Enabled = false;
                    this.buttonUnregister.Enabled = true;
                    this.buttonApply.Enabled = false;
                
                }));
            }
            else
            {
                this.radioButtonActive.Enabled = false;
                this.radioButtonStandby.Enabled = false;
                this.comboBoxClientNetworkCard.Enabled = false;
                this.comboBoxClientAddress.Enabled = false;
                this.dataGridViewIPTable.ReadOnly = true;
                this.dataGridViewIPTable.ClearSelection();
                this.textBoxServerAddress.Enabled = false;
                this.textBoxServerPort.Enabled = false;
                this.textBoxServerPassword.Enabled = false;
                this.comboBoxTargetNetworkCard.Enabled = false;
                this.textBoxTargetAddress.Enabled = false;
                this.comboBoxTargetNetworkCard2.Enabled = false;
                this.textBoxTargetAddress2.Enabled = false;
                this.buttonRegister.Enabled = false;
                this.buttonUnregister.Enabled = true;
                this.buttonApply.Enabled = false;
            }
            
        }
        /// <summary>
        /// HAClient.exe.config 파일 참조 후 UI 갱신
        /// </summary>
        public void UpdateUIFromConfigFile()
        {
            // Widest drop-down width found so far. It is reset to 0 before each of the three
            // network card lists is filled.
            int NicWidth = 0;
            // The configuration is reloaded first, so every value shown below comes from this
            // fresh load.
            this._clientConfigHandler.LoadConfiguration(false);

            // Logs all loaded values in one entry before the UI changes, which lets a bad display
            // be matched against the loaded configuration.
            log.Debug(String.Format(@"[HAClient] UpdateUIFromConfigFile : Load Config Result
                    ClientAddress = {0}
                    TargetAddress1 = {1} 
                    TargetAddress2 = {2} 
                    ServerAddress =  {3}
                    ServerPort =  {4}
                    IsActive =  {5}
                    IsHAEnable = {6}
                    ClientNetworkCard = {7} 
                    TargetNetworkCard1 =  {8}
                    TargetNetworkCard2 =  {9}
                    ClientNetworkCardMAC = {10} 
                    TargetNetworkCardMAC1 =  {11}
                    TargetNetworkCardMAC2 =  {12}
                    HAStartTimeout = {13}",
            this._clientConfigHandler.ClientAddress,
            this._clientConfigHandler.TargetAddress1,
            this._clientConfigHandler.TargetAddress2,
            this._clientConfigHandler.ServerAddress,
            this._clientConfigHandler.ServerPort,
            this._clientConfigHandler.IsActive,
            this._clientConfigHandler.IsHAEnable,
            this._clientConfigHandler.ClientNetworkCard,
            this._clientConfigHandler.TargetNetworkCard1,
            this._clientConfigHandler.TargetNetworkCard2,
            this._clientConfigHandler.ClientNetworkCardMAC,
            this._clientConfigHandler.TargetNetworkCardMAC1,
            this._clientConfigHandler.TargetNetworkCardMAC2,
            this._clientConfigHandler.HAStartTimeout));


            // The two branches below repeat the same filling sequence; one runs through Invoke
            // when called off the UI thread, the other runs directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate()
                {
            
                        // The Checked flags are set first, then the click handler is called
                        // directly with null arguments so its mode-specific setup runs without a
                        // user click.
                        if (this._clientConfigHandler.IsActive) // active mode
                        {
                            this.radioButtonActive.Checked = true;
                            this.radioButtonStandby.Checked = false;
                            radioButtonActive_Click(null, null);
                        }
                        else // standby mode
                        {
                            this.radioButtonActive.Checked = false;
                            this.radioButtonStandby.Checked = true;
                            radioButtonStandby_Click(null, null);
                        }

                        // The card text is cleared first, so a configured card name that no longer
                        // exists leaves the combo box empty.
                        this.comboBoxClientNetworkCard.Text = null;
                        string currentName = this._clientConfigHandler.ClientNetworkCard;
                        List<string> nicList;
                        // The card list is rebuilt only when enumeration succeeds. On failure, the
                        // previous items and clientNICList are left as they were.
                        if (NetworkConfigurator.GetNICList(out nicList))
                        {
                            int index;
                            this.comboBoxClientNetworkCard.Items.Clear();
                            this.clientNICList.Clear();
                            foreach (string nic in nicList)
                            {
                                // Items.Add returns the new item's index, so clientNICList maps
                                // combo index to card name. Indices run 0, 1, 2 and so on, which
                                // the grid loop relies on.
                                index = this.comboBoxClientNetworkCard.Items.Add(nic);
                                this.clientNICList.Add(index, nic);
                                if (String.Compare(currentName, nic, true) == 0)
                                {
                                    this.comboBoxClientNetworkCard.Text = nic;
                                }
                                // The drop-down width is 7 pixels per character of the longest
                                // name seen. For example, names of 20 and 32 characters give 140,
                                // then 224.
                                if (NicWidth == 0 || NicWidth < nic.Length*7)
                                {
                                    NicWidth = nic.Length * 7;
                                }
                                if (NicWidth != 0)
                                {
                                    this.comboBoxClientNetworkCard.DropDownWidth = NicWidth;
                                }
                            }
                        }

                        // ComboBox에 IP 추가
                        UpdateComboBoxClientAddress();

                        // comboBoxClientAddress 변경
                        this.comboBoxClientAddress.Text = this._clientConfigHandler.ClientAddress;
                        // comboBoxClientAddress.Text must be set before this call, because the
                        // grid marks as the client address the row whose IP equals that text.
                        UpdateDataGridClientAddress();


                        this.textBoxServerAddress.Text = this._clientConfigHandler.ServerAddress;

                        // The port text falls back to 6379 when the configured port converts to an
                        // empty string.
                        this.textBoxServerPort.Text = this._clientConfigHandler.ServerPort.ToString() == "" ? "6379" : this._clientConfigHandler.ServerPort.ToString();
                        // The password box is filled from the form's serverPassword field, not
                        // from the configuration just loaded.
                        this.textBoxServerPassword.Text = this.serverPassword;

                        this.comboBoxTargetNetworkCard.Text = null;
                        NicWidth = 0;
                        // The same card enumeration is repeated for the first target card. Its
                        // selection is matched case-insensitively against TargetNetworkCard1.
                        currentName = this._clientConfigHandler.TargetNetworkCard1;
                        nicList.Clear();
                        nicList = null;
                        if (NetworkConfigurator.GetNICList(out nicList))
                        {
                            int index;
                            this.comboBoxTargetNetworkCard.Items.Clear();
                            this.targetNICList.Clear();
                            foreach (string nic in nicList)
                            {
                                index = this.comboBoxTargetNetworkCard.Items.Add(nic);
                                this.targetNICList.Add(index, nic);
                                if (String.Compare(currentName, nic, true) == 0)
                                {
                                    this.comboBoxTargetNetworkCard.Text = nic;
                                }
                                if (NicWidth == 0 || NicWidth < nic.Length * 7)
                                {
                                    NicWidth = nic.Length * 7;
                                }
                                if (NicWidth != 0)
                                {
                                    this.comboBoxTargetNetworkCard.DropDownWidth = NicWidth;
                                    this.comboBoxTargetNetworkCard2.DropDownWidth = NicWidth;
                                }
                            }
                        }


                        this.textBoxTargetAddress.Text = this._clientConfigHandler.TargetAddress1;

                        // The first target subnet falls back to HAEnvironment.DEFAULT_SUBNET_MASK
                        // when the configuration has none.
                        if (!String.IsNullOrEmpty(this._clientConfigHandler.TargetSubnet1))
                        {
                             this.targetNic1Subnet = this._clientConfigHandler.TargetSubnet1;
                        }
                        else
                        {
                             this.targetNic1Subnet = HAEnvironment.DEFAULT_SUBNET_MASK;
                        }


                        this.comboBoxTargetNetworkCard2.Text = null;
                        NicWidth = 0;
                        currentName = this._clientConfigHandler.TargetNetworkCard2;
                        nicList.Clear();
                        nicList = null;
                        if (NetworkConfigurator.GetNICList(out nicList))
                        {
                            this.target2NICList.Clear();
                            int index;
                            this.comboBoxTargetNetworkCard2.Items.Clear();
                            // DEF_NONE sits at index 0 and is preselected, so target2NICList
                            // indices start at 1, and DEF_NONE stays selected if the configured
                            // second card is not found.
                            this.comboBoxTargetNetworkCard2.Items.Add(DEF_NONE);

                            this.comboBoxTargetNetworkCard2.Text = DEF_NONE;
                            foreach (string nic in nicList)
                            {
                                // The card chosen for the first target is left out of the second
                                // list, so both targets cannot name the same card.
                                if (String.Compare(nic, this.comboBoxTargetNetworkCard.Text) != 0)
                                {
                                    index = this.comboBoxTargetNetworkCard2.Items.Add(nic);
                                    this.target2NICList.Add(index, nic);
                                    if (String.Compare(currentName, nic, true) == 0)
                                    {
                                        this.comboBoxTargetNetworkCard2.Text = nic;
                                    }
                                    if (NicWidth == 0 || NicWidth < nic.Length * 7)
                                    {
                                        NicWidth = nic.Length * 7;
                                    }
                                    if (NicWidth != 0)
                                    {
                                        this.comboBoxTargetNetworkCard2.DropDownWidth = NicWidth;
                                    }
                                }

                            }
                        }

                        // The second target address box and its subnet field end up empty here
                        // whatever the configuration holds.
                        this.textBoxTargetAddress2.Text = "";

                        if (!String.IsNullOrEmpty(this._clientConfigHandler.TargetSubnet2))
                        {
                            this.targetNic2Subnet = "";
                        }
                        else
                        {
                            this.targetNic2Subnet = "";
                        }
                }));
            }
            else
            {
                // Same sequence as the Invoke branch, run directly because the caller is already
                // on the UI thread.
                if (this._clientConfigHandler.IsActive) // active mode
                {
                    this.radioButtonActive.Checked = true;
                    this.radioButtonStandby.Checked = false;
                    radioButtonActive_Click(null, null);
                }
                else // standby mode
                {
                    this.radioButtonActive.Checked = false;
                    this.radioButtonStandby.Checked = true;
                    radioButtonStandby_Click(null, null);
                }

                this.comboBoxClientNetworkCard.Text = null;
                string currentName = this._clientConfigHandler.ClientNetworkCard;
                List<string> nicList;
                if (NetworkConfigurator.GetNICList(out nicList))
                {
                    int index;
                    this.comboBoxClientNetworkCard.Items.Clear();
                    this.clientNICList.Clear();
                    foreach (string nic in nicList)
                    {
                        index = this.comboBoxClientNetworkCard.Items.Add(nic);
                        this.clientNICList.Add(index, nic);
                        if (String.Compare(currentName, nic, true) == 0)
                        {
                            this.comboBoxClientNetworkCard.Text = nic;
                        }
                        if (NicWidth == 0 || NicWidth < nic.Length * 7)
                        {
                            NicWidth = nic.Length * 7;
                        }
                        if (NicWidth != 0)
                        {
                            this.comboBoxClientNetworkCard.DropDownWidth = NicWidth;
                        }
                    }
                }

                // ComboBox에 IP 추가
                UpdateComboBoxClientAddress();

                // comboBoxClientAddress 변경
                this.comboBoxClientAddress.Text = this._clientConfigHandler.ClientAddress;
                UpdateDataGridClientAddress();


                this.textBoxServerAddress.Text = this._clientConfigHandler.ServerAddress;

                this.textBoxServerPort.Text = this._clientConfigHandler.ServerPort.ToString() == "" ? "6379" : this._clientConfigHandler.ServerPort.ToString();
                this.textBoxServerPassword.Text = this.serverPassword;

                this.comboBoxTargetNetworkCard.Text = null;
                NicWidth = 0;
                currentName = this._clientConfigHandler.TargetNetworkCard1;
                nicList.Clear();
                nicList = null;
                if (NetworkConfigurator.GetNICList(out nicList))
                {
                    int index;
                    this.comboBoxTargetNetworkCard.Items.Clear();
                    this.targetNICList.Clear();
                    foreach (string nic in nicList)
                    {
                        index = this.comboBoxTargetNetworkCard.Items.Add(nic);
                        this.targetNICList.Add(index, nic);
                        if (String.Compare(currentName, nic, true) == 0)
                        {
                            this.comboBoxTargetNetworkCard.Text = nic;
                        }
                        if (NicWidth == 0 || NicWidth < nic.Length * 7)
                        {
                            NicWidth = nic.Length * 7;
                        }
                        if (NicWidth != 0)
                        {
                            this.comboBoxTargetNetworkCard.DropDownWidth = NicWidth;
                            this.comboBoxTargetNetworkCard2.DropDownWidth = NicWidth;
                        }
                    }
                }


                this.textBoxTargetAddress.Text = this._clientConfigHandler.TargetAddress1;

                if (!String.IsNullOrEmpty(this._clientConfigHandler.TargetSubnet1))
                {
                    this.targetNic1Subnet = this._clientConfigHandler.TargetSubnet1;
                }
                else
                {
                    this.targetNic1Subnet = HAEnvironment.DEFAULT_SUBNET_MASK;
                }


                this.comboBoxTargetNetworkCard2.Text = null;
                NicWidth = 0;
                currentName = this._clientConfigHandler.TargetNetworkCard2;
                nicList.Clear();
                nicList = null;
                if (NetworkConfigurator.GetNICList(out nicList))
                {
                    this.target2NICList.Clear();
                    int index;
                    this.comboBoxTargetNetworkCard2.Items.Clear();
                    this.comboBoxTargetNetworkCard2.Items.Add(DEF_NONE);

                    this.comboBoxTargetNetworkCard2.Text = DEF_NONE;
                    foreach (string nic in nicList)
                    {
                        if (String.Compare(nic, this.comboBoxTargetNetworkCard.Text, true) != 0)
                        {
                            index = this.comboBoxTargetNetworkCard2.Items.Add(nic);
                            this.target2NICList.Add(index, nic);
                            if (String.Compare(currentName, nic, true) == 0)
                            {
                                this.comboBoxTargetNetworkCard2.Text = nic;
                            }
                            if (NicWidth == 0 || NicWidth < nic.Length * 7)
                            {
                                NicWidth = nic.Length * 7;
                            }
                            if (NicWidth != 0)
                            {
                                this.comboBoxTargetNetworkCard2.DropDownWidth = NicWidth;
                            }
                        }

                    }
                }

                this.textBoxTargetAddress2.Text = "";

                if (!String.IsNullOrEmpty(this._clientConfigHandler.TargetSubnet2))
                {
                    this.targetNic2Subnet = "";
                }
                else
                {
                    this.targetNic2Subnet = "";
                }
            }

        }
        /// <summary>
        /// Refills the client address combo box with the IPs of the selected client card. If no
        /// card is selected, it uses the card named in the configuration.
        /// </summary>
        private void UpdateComboBoxClientAddress()
        {
            if (this.comboBoxClientAddress.Items.Count > 0)
            {
                this.comboBoxClientAddress.Items.Clear();
            }

            // SelectedIndex is -1 when nothing is selected. That key is never in clientNICList, so
            // the lookup fails and the configured card is used instead.
            int selected_index = this.comboBoxClientNetworkCard.SelectedIndex;
            string selected_value;
            String selected_nic_name = null;
            if(clientNICList.TryGetValue(selected_index, out selected_value))
            {
                selected_nic_name = selected_value;
            }
            if (selected_nic_name == null)
            {
                selected_nic_name = this._clientConfigHandler.ClientNetworkCard;
            }
            Dictionary<string, List<String>> ipList;
            // GetIPAddressList returns addresses keyed by card name. Only the list under the
            // requested name is used, and a failed call or a missing key leaves the combo box
            // empty.
            if (this.comboBoxClientNetworkCard.Text != null && selected_nic_name != null &&
                NetworkConfigurator.GetIPAddressList(selected_nic_name, out ipList))
            {
                List<string> addr = null;
                if (ipList.TryGetValue(selected_nic_name, out addr) && addr != null)
                {
                    foreach (string ip in addr)
                    {
                        this.comboBoxClientAddress.Items.Add(ip);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the IP grid from scratch. For every client card, each address that is the
        /// client address, a target address, or any address when expandIPList is set gets a row.
        /// Each card's first shown address is preceded by a header row for that card.
        /// </summary>
        private void UpdateDataGridClientAddress()
        {
            this.dataGridViewIPTable.ScrollBars = ScrollBars.Both;

            // The grid rows are cleared so that grid row numbers and rowIndex stay in step with
            // the dataGridRows slots written below.
            dataGridViewIPTable.Rows.Clear();
            dataGridRows.Initialize();

            // The selected client card index, compared with the loop index j to find which card's
            // addresses can be the client address.
            int selected_index = this.comboBoxClientNetworkCard.SelectedIndex;
            string selected_nic_name;
            int rowIndex = 0;
            bool isTargetAddress = false;
            bool isClientAddress= false;
            // Walks card indices 0, 1, 2 and so on until clientNICList has no entry. Because the
            // indices come from consecutive Items.Add calls, this covers every listed card.
            for (int j = 0; clientNICList.TryGetValue(j, out selected_nic_name); j++)
            {
                // 선택된 NIC IP List GET
                Dictionary<string, List<string>> ipList;
                if (selected_nic_name != null &&
                    NetworkConfigurator.GetIPAddressList(selected_nic_name, out ipList))
                {
                    List<string> addr = null;
                    // 선택된 ip 배열
                    if (ipList.TryGetValue(selected_nic_name, out addr) && addr != null)
                    {
                        foreach (string a in addr)
                        {
                            if (dataGridRows != null)
                            {
                                // Only one address can be the client address: it must be on the
                                // selected card and equal the client address combo box text.
                                if (selected_index == j && a == comboBoxClientAddress.Text)
                                    isClientAddress = true;
                                else
                                    isClientAddress = false;
                                                                
                                // In standby mode isTargetAddress is not recomputed here, so it
                                // keeps its earlier value, starting from false.
                                if ( radioButtonActive.Checked )
                                {
                                    string[] targetAddr;
                                    // When the target address box is empty, the first target card
                                    // and address are first restored from the configuration, and
                                    // the match uses the configured address.
                                    if (textBoxTargetAddress.Text == "")
                                    {
                                        this.comboBoxTargetNetworkCard.SelectedIndex = this.comboBoxTargetNetworkCard.FindStringExact(this._clientConfigHandler.TargetNetworkCard1);
                                        this.textBoxTargetAddress.Text = this._clientConfigHandler.TargetAddress1;
                                        targetAddr = _clientConfigHandler.TargetAddress1.Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());
                                    }
                                    else
                                    {
                                        targetAddr = textBoxTargetAddress.Text.Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());
                                    }
                                    // The loop breaks on the first match, so isTargetAddress stays
                                    // true. With no match it ends false, and an empty list leaves
                                    // the previous value.
                                    foreach (string ip in targetAddr)
                                    {
                                        if (ip == a)
                                        {
                                            isTargetAddress = true;
                                            break;
                                        }
                                        else
                                        {
                                            isTargetAddress = false;
                                        }
                                    }
                                }
                                
                                // Addresses that match neither role are shown only when
                                // expandIPList is set; otherwise they get no row and rowIndex does
                                // not advance.
                                if (isTargetAddress || isClientAddress || this.expandIPList)
                                {
                                    object row = null;
                                    for (int i = rowIndex; i > 0; i--)
                                    {
                                        row = dataGridRows.GetValue(i - 1);
                                        if (row != null && ((object[])row)[0] != null)
                                            break;
                                    }
                                        
                                   // A previous row whose Tag refers to this same card name string
                                   // means a header already exists for this card, so only an
                                   // address row is added.
                                   if (rowIndex > 0 && dataGridViewIPTable.Rows[rowIndex - 1].Cells[0].Tag == (object)selected_nic_name)
                                    {
                                        if (isClientAddress)
                                        {
                                                // Row layout: card name, address, action text
                                                // ("Check" for the client address, "-" otherwise),
                                                // client flag, target flag, then an empty last cell.
                                                dataGridRows.SetValue(new object[] { selected_nic_name, a, "Check", isClientAddress, isTargetAddress, null }, rowIndex);
                                        }
                                        else
                                        {
                                                dataGridRows.SetValue(new object[] { selected_nic_name, a, "-", isClientAddress, isTargetAddress, null }, rowIndex);
                                        }

                                        dataGridViewIPTable.Rows.Add((object[])dataGridRows.GetValue(rowIndex));
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Tag = selected_nic_name;
                                        // Rows with "-" in the action cell get the faraway style
                                        // and a read-only action cell.
                                        if ((string)dataGridViewIPTable.Rows[rowIndex].Cells[2].Value == "-")
                                        {
                                            dataGridViewIPTable.Rows[rowIndex].Cells[2].Style = cellStyle_Faraway;
                                            dataGridViewIPTable.Rows[rowIndex].Cells[2].ReadOnly = true;
                                        }
                                        // The target checkbox is locked in standby mode and on the
                                        // client address row.
                                        if (radioButtonStandby.Checked || isClientAddress)
                                        {
                                            dataGridViewIPTable.Rows[rowIndex].Cells[4].Style = cellStyle_Faraway;
                                            dataGridViewIPTable.Rows[rowIndex].Cells[4].ReadOnly = true;
                                        }
                                        // Later address rows of the same card get a white card
                                        // name, while the header and first address rows use black.
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.Font = new Font("Tahoma",8,FontStyle.Regular,  System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.ForeColor = Color.FromArgb(255, 255, 255);
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.SelectionForeColor = Color.FromArgb(255, 255, 255);
                                       dataGridViewIPTable.Rows[rowIndex].Cells[1].Style.Font = new Font("Tahoma",8,FontStyle.Regular,  System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
                                       dataGridViewIPTable.Rows[rowIndex].Cells[5].Style.Font = new Font("Tahoma",8,FontStyle.Regular,  System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
                                    }
                                    else
                                    {
                                        // Header row. In standby mode it offers "Refresh" and
                                        // ticks the target column when this card is the configured
                                        // first target card.
                                        if (radioButtonStandby.Checked)
                                        {
                                            if (selected_nic_name == _clientConfigHandler.TargetNetworkCard1)
                                            {
                                                // The header shows the card name without its last 19
                                                // characters, so the name must be at least 19
                                                // characters long.
                                                dataGridRows.SetValue(new object[] { selected_nic_name.Remove(selected_nic_name.Length - 19), "", "Refresh", isClientAddress, true, null }, rowIndex);
                                            }
                                            else
                                            {
                                                dataGridRows.SetValue(new object[] { selected_nic_name.Remove(selected_nic_name.Length - 19), "", "Refresh", isClientAddress, false, null }, rowIndex);
                                            }
                                        }
                                        else
                                        {
                                            // In active mode the header offers "Add IP" with an
                                            // "Add" action and an unticked target column.
                                            dataGridRows.SetValue(new object[] { selected_nic_name.Remove(selected_nic_name.Length - 19), "Add IP", "Add", isClientAddress, false, null }, rowIndex);
                                        }
                                        dataGridViewIPTable.Rows.Add((object[])dataGridRows.GetValue(rowIndex));

                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Tag = selected_nic_name;
                                        // The client column of a header row is always locked; the
                                        // target column is locked only in active mode.
                                        dataGridViewIPTable.Rows[rowIndex].Cells[3].Style = cellStyle_Faraway;
                                        dataGridViewIPTable.Rows[rowIndex].Cells[3].ReadOnly = true;
                                        if (radioButtonStandby.Checked == false)
                                        {
                                            dataGridViewIPTable.Rows[rowIndex].Cells[4].Style = cellStyle_Faraway;
                                            dataGridViewIPTable.Rows[rowIndex].Cells[4].ReadOnly = true;
                                        }
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.Font = new Font("Tahoma", 8, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.ForeColor = Color.FromArgb(0, 0, 0);
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.SelectionForeColor = Color.FromArgb(0, 0, 0);
                                        dataGridViewIPTable.Rows[rowIndex].Cells[1].Style.Font = new Font("Tahoma", 8, FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                                        dataGridViewIPTable.Rows[rowIndex].Cells[1].Style.ForeColor = Color.Blue;
                                        dataGridViewIPTable.Rows[rowIndex].Cells[1].Style.SelectionForeColor = Color.Blue;
                                        dataGridViewIPTable.Rows[rowIndex].Cells[5].Style.Font = new Font("Tahoma", 8, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                                        
                                        // Moves to the next slot, so the first address row sits
                                        // right after its header. For a card with two shown
                                        // addresses the rows are header, address, address, and
                                        // rowIndex advances by 3.
                                        rowIndex++;
                                        if (isClientAddress)
                                        {
                                            // The first address row's name cell shows only the
                                            // last 19 characters of the card name, the part the
                                            // header dropped.
                                            dataGridRows.SetValue(new Object[] { selected_nic_name.Substring(selected_nic_name.Length-19), a, "Check", isClientAddress, isTargetAddress, null }, rowIndex);
                                        }
                                        else
                                        {
                                            dataGridRows.SetValue(new object[] { selected_nic_name.Substring(selected_nic_name.Length - 19), a, "-", isClientAddress, isTargetAddress, null }, rowIndex);
                                        }

                                        dataGridViewIPTable.Rows.Add((object[])dataGridRows.GetValue(rowIndex));

                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Tag = selected_nic_name;
                                        if ((string)dataGridViewIPTable.Rows[rowIndex].Cells[2].Value == "-")
                                        {
                                            dataGridViewIPTable.Rows[rowIndex].Cells[2].Style = cellStyle_Faraway;
                                            dataGridViewIPTable.Rows[rowIndex].Cells[2].ReadOnly = true;
                                        }
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.Font = new Font("Tahoma", 8, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.ForeColor = Color.FromArgb(0, 0, 0);
                                        dataGridViewIPTable.Rows[rowIndex].Cells[0].Style.SelectionForeColor = Color.FromArgb(0, 0, 0);
                                        dataGridViewIPTable.Rows[rowIndex].Cells[1].Style.Font = new Font("Tahoma", 8, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                                        dataGridViewIPTable.Rows[rowIndex].Cells[5].Style.Font = new Font("Tahoma", 8, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                                        if (radioButtonStandby.Checked || isClientAddress)
                                        {
                                            dataGridViewIPTable.Rows[rowIndex].Cells[4].Style = cellStyle_Faraway;
                                            dataGridViewIPTable.Rows[rowIndex].Cells[4].ReadOnly = true;
                                        }
                                        
                                    }
                                    // Advances past the address row just written, in both the
                                    // header and no-header paths.
                                    rowIndex++;
                                }
                            }
                        }
                    }
                }   
            }
            SameRowFirst = 0;
        }
        /// <summary>
        /// Applies active-mode rules to the existing grid rows and the status icons. It is called
        /// directly with null arguments and reads only control state, not its parameters.
        /// </summary>
        private void radioButtonActive_Click(object sender, EventArgs e)
        {
            if (this.radioButtonActive.Checked)
            {
                // The target boxes are refilled from the configuration, so unsaved edits to either
                // target address are replaced.
                radioButtonStandby.Checked = false;
                this.textBoxTargetAddress.Text = this._clientConfigHandler.TargetAddress1;
                this.textBoxTargetAddress2.Text = this._clientConfigHandler.TargetAddress2;
                // Every row is assumed to hold strings in cells 1 and 2 and a bool in cell 3, as
                // UpdateDataGridClientAddress writes them.
                foreach (DataGridViewRow dgvRow in dataGridViewIPTable.Rows)
                {
                    if ((string)dgvRow.Cells[2].Value == "-")
                    {
                        dgvRow.Cells[2].Style = cellStyle_Faraway;
                        dgvRow.Cells[2].ReadOnly = true;
                    }
                    if ((string)dgvRow.Cells[2].Value != "-")
                    {
                        dgvRow.Cells[2].Style = cellStyle_Normal;
                        dgvRow.Cells[2].ReadOnly = false;
                    }
                    // The target column is restyled as normal only on rows that are not the client
                    // address; the client row keeps its faraway style.
                    if (!(bool)dgvRow.Cells[3].Value)
                    {
                        dgvRow.Cells[4].Style = cellStyle_Normal;
                    }
                    // The target cell is unlocked on every row here, including the client address
                    // row.
                    dgvRow.Cells[4].ReadOnly = false;
                    // Rows whose address cell has no dot are header rows. They are reset to "Add
                    // IP" and "Add" with the target unticked and locked, which undoes the standby
                    // "Refresh" header.
                    if (!((string)dgvRow.Cells[1].Value).Contains("."))
                    {
                        dgvRow.Cells[1].Value = "Add IP";
                        dgvRow.Cells[2].Value = "Add";
                        dgvRow.Cells[4].Value = false;
                        dgvRow.Cells[4].ReadOnly = true;
                        dgvRow.Cells[4].Style = cellStyle_Faraway;
                    }
                }
                // The active and repair indicators are enabled and the standby and fake-active
                // ones disabled, matching the selected mode.
                labelActive.Enabled = true;
                labelRepair.Enabled = true;
                labelStandby.Enabled = false;
                labelFakeActive.Enabled = false;
                pictureBoxActive.Enabled = true;
                pictureBoxRepair.Enabled = true;
                pictureBoxStandby.Enabled = false;
                pictureBoxFakeActive.Enabled = false;
            }
        }
        #endregion
    }
}
