/*
 * Drives the HA client setup page: choosing client and target network cards, assigning target IP
 * addresses, and registering or unregistering the client with the HA server. Each card combo lists
 * the adapters again when it is opened, filling the shared currentNicList and an index-to-key map;
 * the selection handlers then check the pick against currentNicList and fall back to the card
 * remembered in selectedNIC. Registration runs in a fixed order: server reachability, password,
 * Apply, login, license, starting the HA Client Service, HAEnable and a pipe request, with
 * isExecutingRegistration and isLicenseCheckRetry tracking progress. Server reachability is probed
 * through Redis publishers, and IsServerAlive shares lockServerStatus with its polling timer
 * callback.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;
using System.Threading;
using System.Windows.Forms;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using HAUtility.LangLib;
using HAUtility.Network;
using HAUtility.Redis;
using log4net;

#endregion

using System.Data;
using log4net.Repository.Hierarchy;
using log4net.Appender;
using HAClientUi.Handler;

namespace HAClientUi
{
    public partial class HAClient : Form
    {
        #region private MethodInvoker

        /// <summary>
        /// Choosing Standby unchecks Active, empties both target address boxes and lists, and
        /// reworks the IP grid so address rows are locked and placeholder rows become editable
        /// again.
        /// </summary>
        private void radioButtonStandby_Click(object sender, EventArgs e)
        {
            if (radioButtonStandby.Checked)
            {
                radioButtonActive.Checked = false;
                textBoxTargetAddress.Text = "";
                textBoxTargetAddress2.Text = "";

                // In this file these lists are assigned only by the address dialog handlers, so
                // they may still be null here. They are cleared in place, not replaced.
                if (targetNic1IPSubnetList != null)
                    targetNic1IPSubnetList.Clear();

                if (targetNic2IPSubnetList != null)
                    targetNic2IPSubnetList.Clear();

                foreach (DataGridViewRow row in dataGridViewIPTable.Rows)
                {
                    // A "-" in column 2 marks a row with no action button. Such cells are greyed
                    // and made read-only, which matches the Temporary rows that the first target
                    // IP handler inserts.
                    if ((string)row.Cells[2].Value == "-")
                    {
                        row.Cells[2].Style = cellStyle_Faraway;
                        row.Cells[2].ReadOnly = true;
                    }
                    // A dot in column 1 is the test for a row that holds an address; its checkbox
                    // column 4 is locked and column 5 blanked. Any other row is reset to an empty
                    // address with an editable "Refresh" cell and an editable checkbox.
                    if (((string)row.Cells[1].Value).Contains("."))
                    {
                        row.Cells[4].Style = cellStyle_Faraway;
                        row.Cells[4].ReadOnly = true;
                        row.Cells[5].Value = "";
                    }
                    else
                    {
                        row.Cells[1].Value = "";
                        row.Cells[2].Value = "Refresh";
                        row.Cells[2].Style = cellStyle_Normal;
                        row.Cells[2].ReadOnly = false;
                        row.Cells[4].Style = cellStyle_Normal;
                        row.Cells[4].ReadOnly = false;

                        // The checkbox is ticked only where the column 0 tag equals the selected
                        // target card key. With no target card selected, no row is ticked.
                        if (comboBoxTargetNetworkCard.SelectedItem != null && ((string)row.Cells[0].Tag == comboBoxTargetNetworkCard.SelectedItem.ToString()))
                            row.Cells[4].Value = true;
                    }

                }

                // While Standby is chosen, only the Standby and FakeActive labels and pictures
                // stay enabled.
                labelActive.Enabled = false;
                labelRepair.Enabled = false;
                labelStandby.Enabled = true;
                labelFakeActive.Enabled = true;
                pictureBoxActive.Enabled = false;
                pictureBoxRepair.Enabled = false;
                pictureBoxStandby.Enabled = true;
                pictureBoxFakeActive.Enabled = true;
            }
        }

        /// <summary>
        /// isExecutingRegistration is set for the whole run and cleared on each early return and at
        /// the end of each branch.
        /// </summary>
        private void buttonRegister_Click(object sender, EventArgs e)
        {
            isExecutingRegistration = true;

            // int.Parse throws on empty or non-numeric text, so a blank or bad port shows message
            // 1021 and stops before any network call.
            int port = 0;
            try
            {
                port = int.Parse(textBoxServerPort.Text);
            }
            catch
            {
                MessageBox.Show(LangManager.TransLanguage(1021));
                isExecutingRegistration = false;
                return;
            }

            // IsServerAlive may answer from its cached status. After a failed first probe it
            // starts a 5-second poll, so a later click can pass this check without a new probe
            // here.
            string targetNic = NetworkConfigurator.GetMACFromNICKey(comboBoxClientNetworkCard.Text);
            if (IsServerAlive(comboBoxClientAddress.Text, textBoxServerAddress.Text, port, targetNic, -1) == false)
            {
                // While isLicenseCheckRetry is set by an earlier attempt that got past the
                // password check, an unreachable server aborts silently instead of showing 1021.
                // Unregister clears the flag.
                if (isLicenseCheckRetry == false)
                    MessageBox.Show(LangManager.TransLanguage(1021));

                isExecutingRegistration = false;
                return;
            }

            log.Debug("buttonRegister_Click Start ");

            // An empty password shows the warning label and message 1046, switches to the first
            // tab and focuses the box. The label is hidden again by the next key press in that
            // box.
            if (string.IsNullOrEmpty(textBoxServerPassword.Text))
            {
                labelRequestInputPW.Visible = true;
                MessageBox.Show(LangManager.TransLanguage(1046), "Password", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ClientTab.SelectTab(0);
                textBoxServerPassword.Focus();
                isExecutingRegistration = false;
                return;
            }

            isLicenseCheckRetry = true;
            serverPassword = textBoxServerPassword.Text;

            //입력값 Enable
            var errorCode = this.Apply(true, false);

            // Apply returns ERROR_0000 on success. Any other code is passed to LangManager as an
            // integer and shown after the current client state.
            if (errorCode == ERROR_CODE.ERROR_0000)
            {
                // A login form is built only when none is held. It connects to the configured port
                // plus one (e.g. 5000 gives 5001), logs in and is disposed at once. The logon
                // result is then read through the static HALogin calls.
                if (haLoginForm == null)
                {
                    // An empty configured address or a zero port after Apply aborts with message
                    // 1021.
                    if (_clientConfigHandler.ServerAddress != "" && _clientConfigHandler.ServerPort != 0)
                    {
                        this.haLoginForm = new HALogin(_clientConfigHandler.ServerAddress, _clientConfigHandler.ServerPort + 1, textBoxServerPassword.Text);
                        ((HALogin)this.haLoginForm).Login();
                        haLoginForm.Dispose();
                        this.haLoginForm = null;
                    }
                    else
                    {
                        MessageBox.Show(LangManager.TransLanguage(1021));
                        isExecutingRegistration = false;
                        return;
                    }
                }

                if (HALogin.CheckLogon())
                {
                    // Without a license the method shows the requesting state and returns but
                    // keeps isLicenseCheckRetry set. That is what lets the status button offer to
                    // stop the license check.
                    if (HALogin.IsLicenseAuthorized() == false)
                    {
                        LogPrint("HA License UnAuthorized! -> Waiting License Activation...");
                        DisplayRequesting();
                        isExecutingRegistration = false;
                        return;
                    }
                    else
                    {
                        LogPrint("HA License Authorized! -> Ha Enable Start!");
                    }

                    log.Debug("buttonRegister_Click RequestRegistration ");

                    string serviceName = "HA Client Service";

                    // The start loop runs inside the click handler, so the form blocks during its
                    // waits and sleeps. A stopped or stopping service is started, waited on with a
                    // 10-second timeout, then paused 3 seconds. A running or start-pending service
                    // ends the loop, and any other status only pauses 3 seconds.
                    ServiceController service = new ServiceController(serviceName);

                    TimeSpan timeout = TimeSpan.FromMilliseconds(10000);
                    int iCount = 1;
                    while (true)
                    {
                        try
                        {
                            // iCount starts at 1 and rises once per failed or pending pass, so at
                            // most five passes run before the loop gives up.
                            if (iCount > 5)
                            {
                                log.Info(string.Format("startService serviceName {0} over retry count {1}", serviceName, iCount));
                                break;
                            }

                            if (service.Status == ServiceControllerStatus.Running || service.Status == ServiceControllerStatus.StartPending)
                            {
                                log.Info(string.Format("startService serviceName {0} start end //{1}", serviceName, service.Status));
                                break;
                            }
                            else if (service.Status == ServiceControllerStatus.Stopped || service.Status == ServiceControllerStatus.StopPending)
                            {
                                log.Info(string.Format("startService serviceName {0} Start try {1}", serviceName, iCount));
                                service.Start();

                                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                                log.Info(string.Format("startService waitForStatus After"));
                                Thread.Sleep(3000);
                                iCount++;
                            }
                            else
                            {
                                Thread.Sleep(3000);
                                iCount++;
                            }
                        }
                        catch (System.InvalidOperationException)
                        {
                            log.Error(string.Format("startService : info: alerady starting by StartUp Type automatic"));
                            break;
                        }

                        catch (Exception exception)
                        {
                            log.Error(string.Format("startService : error: {0}", exception.ToString()));
                            iCount++;
                        }
                    }

                    // This runs whether or not the service reached Running: it shows message 25,
                    // enables HA and sends the registration request over the pipe.
                    DisplayMessage(LangManager.TransLanguage(25));
                    this.HAEnable();
                    LogPrint("[PIPE] RequestRegistration..");
                    pipeHandler.RequestRegistration();
                    isExecutingRegistration = false;
                    log.Debug("buttonRegister_Click end ");
                }
                else
                {
                    isExecutingRegistration = false;
                    return;
                }

                // Reached only after a successful logon, after isExecutingRegistration has already
                // been cleared.
                DisplayRequesting();
            }
            else
            {
                string message = string.Format("{0}", LangManager.TransLanguage((int)errorCode));
                DisplayMessage(clientStatus.State + " : " + message);
                isExecutingRegistration = false;
            }
        }

        /// <summary>
        /// Reverses registration: it stops license retries, applies with both flags false, logs
        /// out, disables HA and sends the unregistration request over the pipe. Afterwards only
        /// Register is enabled.
        /// </summary>
        private void buttonUnregister_Click(object sender, EventArgs e)
        {
            log.Debug("buttonUnregister_Click Start ");
            //요청 정보 해제
            isLicenseCheckRetry = false;
            this.Apply(false, false);
            HALogin.Logout();
            this.HADisable();
            LogPrint("[PIPE] RequestUnregistration..");
            pipeHandler.RequestUnregistration();

            // The InvokeRequired check lets this handler run from a non-UI thread; the button
            // changes are then marshalled onto the control's thread.
            if (buttonRegister.InvokeRequired)
            {
                this.buttonRegister.Invoke((MethodInvoker)delegate
                    {
                        buttonRegister.Enabled = true;
                        buttonUnregister.Enabled = false;
                    });
            }
            else
            {
                buttonRegister.Enabled = true;
                buttonUnregister.Enabled = false;
            }

            log.Debug("buttonUnregister_Click End ");
        }

        /// <summary>
        /// The resulting code, success included, is translated and shown after the current client
        /// state.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            log.Debug("buttonApply_Click Start ");
            //입력값 Enable
            var errorCode = this.Apply(true, true);
            var message = string.Format("{0}", LangManager.TransLanguage((int)errorCode));

            DisplayMessage(clientStatus.State + " : " + message);

            log.Debug("buttonApply_Click End ");
        }

        /// <summary>
        /// Opening the client card list clears the client address choices, then rebuilds the card
        /// list from a fresh adapter enumeration. Cards added or removed since the last open
        /// therefore appear.
        /// </summary>
        private void comboBoxClientNetworkCard_MouseDown(object sender, MouseEventArgs e)
        {
            comboBoxClientAddress.Items.Clear();
            comboBoxClientAddress.Text = null;
            log.Debug("comboBoxClientNetworkCard_MouseDown [ClientAddress / Combo ] : NULL");

            // selectedNIC holds the text from before the rebuild, and SelectionChangeCommitted
            // restores it when a pick is refused. All three card combos share this field, so it
            // holds whichever combo was opened last.
            selectedNIC = comboBoxClientNetworkCard.Text;

            if (currentNicList != null)
                currentNicList.Clear();

            currentNicList = null;

            // currentNicList and the combo items are filled in the same order, so item i refers to
            // currentNicList[i], which SelectionChangeCommitted relies on. clientNICList maps each
            // item index to its card key.
            if (NetworkConfigurator.GetNICList(out currentNicList))
            {
                comboBoxClientNetworkCard.Items.Clear();
                clientNICList.Clear();
                
                foreach (var sourceNIC in currentNicList)
                {
                    byte[] macAddress = sourceNIC.GetPhysicalAddress().GetAddressBytes();
                    string macaddress = NetworkConfigurator.ConvertBytesToMACString(macAddress);

                    // The key combines the adapter description and its MAC string. Later lookups
                    // and re-selection compare these keys, not indexes alone.
                    string nicKey = NetworkConfigurator.MakeNICKey(sourceNIC.Description, macaddress);
                    int index = comboBoxClientNetworkCard.Items.Add(nicKey);
                    clientNICList.Add(index, nicKey);

                    // If the previously shown card is still present, its key is selected again.
                    if (selectedNIC == nicKey)
                        comboBoxClientNetworkCard.Text = nicKey;

                    // The drop-down is only ever widened, to 7 pixels per key character. For
                    // example, a 40-character key asks for 280 pixels, and the width grows only if
                    // it is currently smaller.
                    int widthOfText = 0;
                    if (widthOfText == 0 || widthOfText < (nicKey.Length * 7))
                        widthOfText = nicKey.Length * 7;
                    if (widthOfText != 0)
                    {
                        if (comboBoxClientNetworkCard.DropDownWidth < widthOfText)
                            comboBoxClientNetworkCard.DropDownWidth = widthOfText;
                    }
                }
            }
            else
            {
                // On enumeration failure the item list is left as it was.
                log.Debug("[HAClientUI][comboBoxClientNetworkCard_SelectionChangeCommitted] Failed - GetNICList");
            }
        }

        private void comboBoxClientNetworkCard_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The bounds check guards the index into currentNicList. SelectedIndex is -1 when
            // nothing is picked.
            if ((currentNicList != null) && (currentNicList.Count > comboBoxClientNetworkCard.SelectedIndex) && (comboBoxClientNetworkCard.SelectedIndex >= 0))
            {
                // A card that is not Up, or reports a speed of zero or less, is refused: the text
                // reverts to the card shown before opening and message 1024 appears.
                if (currentNicList[comboBoxClientNetworkCard.SelectedIndex].OperationalStatus != OperationalStatus.Up ||
                    currentNicList[comboBoxClientNetworkCard.SelectedIndex].Speed <= 0)
                {
                    comboBoxClientNetworkCard.Text = selectedNIC;
                    string message = LangManager.TransLanguage(1024);
                    MessageBox.Show(message);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list the same way as the client card combo, into targetNICList, but leaves
        /// the address lists alone.
        /// </summary>
        private void comboBoxTargetNetworkCard_MouseDown(object sender, MouseEventArgs e)
        {
            selectedNIC = comboBoxTargetNetworkCard.Text;

            if (currentNicList != null)
                currentNicList.Clear();

            currentNicList = null;

            if (NetworkConfigurator.GetNICList(out currentNicList))
            {
                comboBoxTargetNetworkCard.Items.Clear();
                targetNICList.Clear();
                
                foreach (var sourceNIC in currentNicList)
                {
                    byte[] macAddress = sourceNIC.GetPhysicalAddress().GetAddressBytes();
                    string macaddress = NetworkConfigurator.ConvertBytesToMACString(macAddress);

                    string nicKey = NetworkConfigurator.MakeNICKey(sourceNIC.Description, macaddress);
                    int index = comboBoxTargetNetworkCard.Items.Add(nicKey);
                    targetNICList.Add(index, nicKey);

                    if (selectedNIC == nicKey)
                        comboBoxTargetNetworkCard.Text = nicKey;

                    int widthOfText = 0;
                    if (widthOfText == 0 || widthOfText < (nicKey.Length * 7))
                        widthOfText = nicKey.Length * 7;
                    if (widthOfText != 0)
                    {
                        if (comboBoxTargetNetworkCard.DropDownWidth < widthOfText)
                            comboBoxTargetNetworkCard.DropDownWidth = widthOfText;
                    }

                }                
            }
            else
            {
                log.Debug("[HAClientUI][comboBoxTargetNetworkCard_MouseDown] Failed - GetNICList");
            }
        }

        private void comboBoxTargetNetworkCard_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Same refusal rule as the client combo; a refused pick returns before anything else
            // changes.
            if ((currentNicList != null) && (currentNicList.Count > comboBoxTargetNetworkCard.SelectedIndex) && (comboBoxTargetNetworkCard.SelectedIndex >= 0))
            {
                if (currentNicList[comboBoxTargetNetworkCard.SelectedIndex].OperationalStatus != OperationalStatus.Up ||
                    currentNicList[comboBoxTargetNetworkCard.SelectedIndex].Speed <= 0)
                {
                    comboBoxTargetNetworkCard.Text = selectedNIC;
                    string message = LangManager.TransLanguage(1024);
                    MessageBox.Show(message);

                    return;
                }
            }

            // The second card list leaves out the first target card, so a new first card resets
            // the second card to DEF_NONE and empties its address. The first address is kept in
            // Standby, where it was already emptied when Standby was chosen.
            this.comboBoxTargetNetworkCard2.Text = DEF_NONE;
            this.textBoxTargetAddress2.Text = "";

            if (this.radioButtonStandby.Checked == false)
                this.textBoxTargetAddress.Text = "";
        }

        /// <summary>
        /// The second list starts with DEF_NONE at index 0 and leaves out the card shown in the
        /// first target combo, so its indexes do not line up with currentNicList. For example,
        /// cards A, B, C with B as first target give DEF_NONE, A, C at 0, 1, 2.
        /// </summary>
        private void comboBoxTargetNetworkCard2_MouseDown(object sender, MouseEventArgs e)
        {
            selectedNIC = comboBoxTargetNetworkCard2.Text;

            if (currentNicList != null)
                currentNicList.Clear();

            currentNicList = null;

            if (NetworkConfigurator.GetNICList(out currentNicList))
            {
                comboBoxTargetNetworkCard2.Items.Clear();
                comboBoxTargetNetworkCard2.Items.Add(DEF_NONE);
                // The text starts as DEF_NONE and is replaced below if the previously chosen card
                // is still listed.
                comboBoxTargetNetworkCard2.Text = DEF_NONE;
                target2NICList.Clear();
                
                foreach (var sourceNIC in currentNicList)
                {
                    byte[] macAddress = sourceNIC.GetPhysicalAddress().GetAddressBytes();
                    string macaddress = NetworkConfigurator.ConvertBytesToMACString(macAddress);

                    string nicKey = NetworkConfigurator.MakeNICKey(sourceNIC.Description, macaddress);

                    if (string.Compare(nicKey, comboBoxTargetNetworkCard.Text) != 0)
                    {
                        int index = comboBoxTargetNetworkCard2.Items.Add(nicKey);
                        // target2NICList records only the real cards, at item indexes 1 and up.
                        target2NICList.Add(index, nicKey);

                        if (selectedNIC == nicKey)
                            comboBoxTargetNetworkCard2.Text = nicKey;

                        int widthOfText = 0;
                        if (widthOfText == 0 || widthOfText < (nicKey.Length * 7))
                            widthOfText = nicKey.Length * 7;
                        if (widthOfText != 0)
                        {
                            if (comboBoxTargetNetworkCard2.DropDownWidth < widthOfText)
                                comboBoxTargetNetworkCard2.DropDownWidth = widthOfText;
                        }                        
                    }
                }
            }
            else
            {
                log.Debug("[HAClientUI][comboBoxTargetNetworkCard2_MouseDown] Failed - GetNICList");
            }
        }

        private void comboBoxTargetNetworkCard2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks up the card status by matching the selected card key. The >= 1
            // check means choosing DEF_NONE skips the status check.
            if (currentNicList != null && currentNicList.Count >= comboBoxTargetNetworkCard2.SelectedIndex && comboBoxTargetNetworkCard2.SelectedIndex >= 1)
            {
                // cardIndex stays -1 when no key matches, which skips the status check. If two
                // adapters share a key, the last match wins.
                int cardIndex = -1;
                for (int i = 0; i < currentNicList.Count; i++)
                {
                    string key = NetworkConfigurator.MakeNICKey(currentNicList[i].Description, NetworkConfigurator.ConvertBytesToMACString(currentNicList[i].GetPhysicalAddress().GetAddressBytes()));
                    if (key == comboBoxTargetNetworkCard2.SelectedItem.ToString())
                        cardIndex = i;
                }

                if (cardIndex >= 0 && (currentNicList[cardIndex].OperationalStatus != OperationalStatus.Up ||
                    currentNicList[cardIndex].Speed <= 0))
                {
                    comboBoxTargetNetworkCard2.Text = selectedNIC;
                    string message = LangManager.TransLanguage(1024);
                    MessageBox.Show(message);

                    return;
                }
            }

            // With DEF_NONE chosen or Standby on, the second address box is emptied.
            if (string.Compare(DEF_NONE, comboBoxTargetNetworkCard2.Text) == 0 || this.radioButtonStandby.Checked)
                this.textBoxTargetAddress2.Text = "";
        }

        private void comboBoxClientAddress_MouseDown(object sender, MouseEventArgs e)
        {
            // Rebuilds the address list every time the list is opened.
            UpdateComboBoxClientAddress();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the address dialog for the first target card with its key and current addresses.
        /// Cancel only refreshes the grid through UpdateDataGridClientAddress. OK replaces the
        /// address list, text box and subnet, then updates the grid rows for that card.
        /// </summary>
        private void buttonTarget1IPSelect_Click(object sender, EventArgs e)
        {
            var rsDir = new System.IO.DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);

            var addIPForm = new AddIPForm();
            addIPForm.StartPosition = this.StartPosition;
            addIPForm.SetMacAddress(GetSelectedTargetMac());
            addIPForm.SetSelectIP(this.textBoxTargetAddress.Text, targetNic1Subnet);
            if (addIPForm.ShowDialog() == DialogResult.Cancel)
            {
                this.UpdateDataGridClientAddress();
                return;
            }

            // The list returned by the dialog fully replaces targetNic1IPSubnetList.
            targetNic1IPSubnetList = addIPForm.GetIPSubnetList();

            this.textBoxTargetAddress.Text = targetNic1IPSubnetList.ToIPString();
            targetNic1Subnet = targetNic1IPSubnetList.ToSubnetString();

            // newAddIps is a working copy. Addresses already shown as rows for this card are blanked
            // in it, so only addresses that are new get inserted below.
            var addIps = targetNic1IPSubnetList.ToIPString().Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());
            var newAddIps = targetNic1IPSubnetList.ToIPString().Split(HAEnvironment.DELIMITER_IP_ADDRESS.ToCharArray());

            // Every visited row has its column 4 checkbox cleared, and rows of the selected card
            // whose address is in the new list are ticked again. The break below stops the walk,
            // so later rows keep their checkbox values.
            foreach (DataGridViewRow row in dataGridViewIPTable.Rows)
            {
                row.Cells[4].Value = false;

                if ((string)row.Cells[0].Tag == GetSelectedTargetMac())
                {
                    foreach (string addIp in addIps)
                    {
                        if (string.IsNullOrEmpty(addIp) == false && string.Compare((string)row.Cells[1].Value, addIp) == 0)
                        {
                            row.Cells[4].Value = true;
                            int count = 0;
                            // Every copy of a matched address is blanked in newAddIps. For
                            // example, a list A, B where the card already has a row for A leaves
                            // "", B, so only B is inserted.
                            foreach (string setAddIP in newAddIps)
                            {
                                if ((string)newAddIps.GetValue(count) == addIp)
                                {
                                    newAddIps.SetValue("", count);
                                }
                                count++;
                            }
                        }
                    }

                    // IsTheSameDownCellValue(0, index) returning false is taken as this row being
                    // the last of the card's block, and new addresses go right after it. Each
                    // insert uses the same position, so new addresses A then B end up as B above
                    // A.
                    if (IsTheSameDownCellValue(0, row.Cells[0].RowIndex) == false)
                    {
                        foreach (string addIp in newAddIps)
                        {
                            if (addIp != "")
                            {
                                // Inserted rows carry the card key, the address, "-", false, true
                                // and "Temporary". Column 2 is greyed like other "-" cells, and
                                // the card key is drawn in white.
                                dataGridViewIPTable.Rows.Insert(row.Cells[0].RowIndex + 1, GetSelectedTargetMac(), addIp, "-", false, true, "Temporary");
                                dataGridViewIPTable.Rows[row.Cells[0].RowIndex + 1].Cells[2].Style = cellStyle_Faraway;
                                dataGridViewIPTable.Rows[row.Cells[0].RowIndex + 1].Cells[0].Style.ForeColor = Color.FromArgb(0xFF, 0xFF, 0xFF);
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For the second card only the text box and targetNic2Subnet change; the grid is not
        /// touched, and Cancel just returns.
        /// </summary>
        private void buttonTarget2IPSelect_Click(object sender, EventArgs e)
        {
            var rsDir = new System.IO.DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);

            var addIPForm = new AddIPForm();
            addIPForm.StartPosition = this.StartPosition;
            addIPForm.SetMacAddress(GetSelectedTargetMac());
            addIPForm.SetSelectIP(this.textBoxTargetAddress2.Text, targetNic2Subnet);
            if (addIPForm.ShowDialog() == DialogResult.Cancel)

                return;

            targetNic2IPSubnetList = addIPForm.GetIPSubnetList();

            this.textBoxTargetAddress2.Text = targetNic2IPSubnetList.ToIPString();
            targetNic2Subnet = targetNic2IPSubnetList.ToSubnetString();
        }

        /// <summary>
        /// Returns the card key stored for the selected first-target item. When targetNICList has
        /// no entry for the index, for example -1 with nothing selected, the configured
        /// TargetNetworkCard1 is returned.
        /// </summary>
        private string GetSelectedTargetMac()
        {
            string macArray = "";
            int index = this.comboBoxTargetNetworkCard.SelectedIndex;
            string value;

            if (this.targetNICList.TryGetValue(index, out value))
            {
                macArray = value;
            }
            else
            {
                macArray = _clientConfigHandler.TargetNetworkCard1;
            }

            return macArray;
        }

        /// <summary>
        /// Same lookup for the second combo. Index 0 is DEF_NONE and has no entry in
        /// target2NICList, so choosing it falls back to TargetNetworkCard2.
        /// </summary>
        private string GetSelectedTarget2Mac()
        {
            string macArray = "";
            int index = this.comboBoxTargetNetworkCard2.SelectedIndex;
            string value;

            if (this.target2NICList.TryGetValue(index, out value))
            {
                macArray = value;
            }
            else
            {
                macArray = _clientConfigHandler.TargetNetworkCard2;
            }

            return macArray;
        }

        /// <summary>
        /// 바탕화면에 웹브라우저 단축아이콘 만들기
        /// </summary>
        /// <returns></returns>
        private bool MakeShortCut()
        {
            // The configuration is reloaded first so the server address is current. An empty
            // address returns false and writes nothing.
            _clientConfigHandler.LoadConfiguration(false);

            if (string.IsNullOrEmpty(_clientConfigHandler.ServerAddress)) return false;

            // Writes a desktop Internet shortcut in [InternetShortcut] key=value form, pointing at
            // port 8888 of the configured server. StreamWriter on a path overwrites an existing
            // file of the same name.
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + @"\HA Web Viewer.url";
            string imageName = "http://www.url.com/icon.ico";
            string targetURL = "http://" + _clientConfigHandler.ServerAddress + ":8888/ha/loginPage";

            using (StreamWriter writer = new StreamWriter(filePath))
            {
                writer.WriteLine("[InternetShortcut]");
                writer.WriteLine("URL=" + targetURL);
                writer.WriteLine("IconFile=" + imageName);
                writer.WriteLine("IconIndex=0");
                writer.Flush();
            }

            return true;
        }

        /// <summary>
        /// Any key hides the missing-password label. Return runs the full registration handler,
        /// passing the key event as its argument.
        /// </summary>
        private void textBoxServerPassword_KeyDown(object sender, KeyEventArgs e)
        {
            labelRequestInputPW.Visible = false;

            if (e.KeyCode == Keys.Return)
                buttonRegister_Click(sender, e);
        }

        /// <summary>
        /// Checks the Redis server under lockServerStatus. While no poll timer exists, it stores
        /// the arguments, replaces the test publisher and asks IsServerOnline. A failed answer
        /// starts the timer, and while the timer exists later calls skip the probe and return the
        /// status it last stored.
        /// </summary>
        public bool IsServerAlive(string clientAddress, string redisAddress, int redisPort, string clientNetworkCardMAC, long timeout)
        {
            bool IsLock = false;
            try
            {
                // Monitor.Enter with the ref flag sets IsLock only once the lock is held, so
                // finally releases only a lock that was taken.
                Monitor.Enter(lockServerStatus, ref IsLock);

                try
                {
                    if (CheckServerTimer == null)
                    {
                        testClientAddress = clientAddress;
                        testRedisAddress = redisAddress;
                        testRedisPort = redisPort;
                        testClientNetworkCardMAC = clientNetworkCardMAC;
                        testTimeout = timeout;

                        try
                        {
                            // Any earlier test publisher is stopped before a new one is made for
                            // the given address and port.
                            if (publisherForTesting != null)
                            {
                                publisherForTesting.Stop();
                                publisherForTesting = null;
                            }

                            publisherForTesting = new RedisPublisher(testRedisAddress, testRedisPort, null);
                            publisherForTesting.Start();

                            IsServerAliveStatus = publisherForTesting.IsServerOnline();

                            if (IsServerAliveStatus == false)
                            {
                                // Due time 0 fires the first poll at once, then every 5000 ms on a
                                // thread-pool thread.
                                CheckServerTimer = new System.Threading.Timer(new TimerCallback(OnCheckServerAliveTimer), null, 0, 5000);
                                log.Debug(String.Format("[HAClient] Server Connection Check Timer Start!"));
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error(String.Format("[HAClient] CanStart : Exception - {0} \n {1}", ex.Message, ex.StackTrace));
                        }
                    }
                }
                catch (Exception)
                {
                    log.Debug(String.Format("[HAClient] Server Connection Check Timer Start Error!!!!"));
                }

                log.Debug(String.Format("[HAClient] CanStart : Check Server Connection...{0}", IsServerAliveStatus.ToString()));
                return IsServerAliveStatus;
            }
            finally
            {
                if (IsLock)
                {
                    Monitor.Exit(lockServerStatus);
                }
            }
        }

        /// <summary>
        /// Timer callback: re-asks the stored publisher under the same lock, so IsServerAlive waits
        /// while a poll is running. On an exception the previous status is kept and the error
        /// logged.
        /// </summary>
        private void OnCheckServerAliveTimer(object obj)
        {
            bool IsLock = false;
            try
            {
                Monitor.Enter(lockServerStatus, ref IsLock);

                try
                {
                    IsServerAliveStatus = publisherForTesting.IsServerOnline();
                }
                catch (Exception ex)
                {
                    log.Error(String.Format("[HAClient] CanStart : Exception - {0} \n {1}", ex.Message, ex.StackTrace));
                }
            }
            finally
            {
                if (IsLock)
                {
                    Monitor.Exit(lockServerStatus);
                }
            }
        }
        #endregion

        /// <summary>
        /// Sends a CHECK_CONNECTION message on the client-to-server channel through a temporary
        /// publisher. With a timeout of zero or less, one try decides the result; otherwise it
        /// retries once a second until success or timeout. The publisher is stopped on every path.
        /// </summary>
        public bool CheckServerConnection(string clientAddress,
                                          string redisAddress,
                                          int redisPort,
                                          string clientNetworkCardMAC,
                                          long timeout)
        {
            RedisPublisher publisher = null;
            var waitTimeout = HAEnvironment.HA_START_TIMEOUT;
            var isCheckAlive = true;
            try
            {
                // A positive timeout is raised to HA_START_TIMEOUT when smaller and capped at
                // int.MaxValue. waitTimeout counts one-second retries, so it acts as seconds: with
                // 30, the method gives up after the 31st failed check, about 31 s of sleeping.
                if (timeout <= 0)
                    isCheckAlive = false;
                else
                {
                    isCheckAlive = true;

                    if (timeout > 0)
                    {
                        if (timeout > int.MaxValue)
                            waitTimeout = int.MaxValue;
                        else if (timeout < HAEnvironment.HA_START_TIMEOUT)
                            waitTimeout = HAEnvironment.HA_START_TIMEOUT;
                        else
                            waitTimeout = (int)timeout;
                    }
                    else
                    {
                        waitTimeout = HAEnvironment.HA_START_TIMEOUT;
                    }
                }

                publisher = new RedisPublisher(redisAddress, redisPort, null);
                publisher.Start();

                if (isCheckAlive)
                {
                    int retryCount = 0;
                    while (publisher.IsServerAlive(REDIS_CHANNEL.CLIENT_TO_SERVER
                                                , new REDIS_MESSAGE(clientAddress
                                                                    , null, null
                                                                    , REDIS_MESSAGE_TYPE.CHECK_CONNECTION
                                                                    , clientAddress
                                                                    , redisAddress
                                                                    , clientNetworkCardMAC)) == false)
                    {
                        retryCount++;
                        log.Debug(string.Format("[HAClient] CanStart : Check Server Connection...Retry Count({0})", retryCount));
                        Thread.Sleep(1000);

                        if (retryCount > waitTimeout)
                        {
                            log.Error("[HAClient] CanStart : Server Connection timeout");
                            // The publisher is stopped and nulled here so finally does not stop it
                            // a second time.
                            publisher.Stop();
                            publisher = null;

                            return false;
                        }
                    }
                }
                else
                {
                    return publisher.IsServerAlive(REDIS_CHANNEL.CLIENT_TO_SERVER
                                                , new REDIS_MESSAGE(clientAddress, null, null
                                                                  , REDIS_MESSAGE_TYPE.CHECK_CONNECTION
                                                                  , clientAddress
                                                                  , redisAddress
                                                                  , clientNetworkCardMAC));
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, from publisher start or the checks, is logged and reported as
                // false.
                log.Error(String.Format("[RedisMessageHandler] CanStart : Exception - {0} \n {1}", ex.Message, ex.StackTrace));
                return false;
            }
            finally
            {
                if (publisher != null)
                {
                    publisher.Stop();
                    publisher = null;
                }
            }
        }

        #region private MethodInvoker

        /// <summary>
        /// Clicking this title shows or hides the experiment group box.
        /// </summary>
        private void labelHATitle2_Click(object sender, EventArgs e)
        {
            if (groupBox_Experiment.Visible == false)
            {
                groupBox_Experiment.Visible = true;
            }
            else
            {
                groupBox_Experiment.Visible = false;
            }
        }

        /// <summary>
        /// In WAITING, ACTIVE, STANDBY, FAKEACTIVE or FAILURE a click unregisters. In DISABLE it
        /// unregisters when a license check is pending and registers otherwise. A wait cursor or
        /// the NULL state sends the click to the retry branch.
        /// </summary>
        private void buttonStatus_Click(object sender, EventArgs e)
        {
            if (!(buttonStatus.Cursor == Cursors.WaitCursor || this.clientStatus.State == HAClientState.NULL))
            {
                if (this.clientStatus.State == HAClientState.WAITING ||
                    this.clientStatus.State == HAClientState.ACTIVE || this.clientStatus.State == HAClientState.STANDBY || this.clientStatus.State == HAClientState.FAKEACTIVE ||
                    this.clientStatus.State == HAClientState.FAILURE)
                {
                    buttonUnregister_Click(sender, e);
                }
                else if (this.clientStatus.State == HAClientState.DISABLE && isLicenseCheckRetry)
                {
                    buttonUnregister_Click(sender, e);
                }
                else if (this.clientStatus.State == HAClientState.DISABLE)
                {
                    buttonRegister_Click(sender, e);
                }
            }
            else
            {
                // Retry is offered only when more than 10 seconds have passed since
                // lastRequestTime. Yes schedules KilltheWaitingStatus once, after 1 s, on a
                // thread-pool timer thread; an infinite period means no repeat.
                if ((DateTime.Now.Subtract(lastRequestTime).TotalSeconds > 10))
                {
                    if (MessageBox.Show("Try to Retry?", "Retry", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        System.Threading.TimerCallback callback = new System.Threading.TimerCallback(
                            (obj) => { KilltheWaitingStatus(); }
                            );

                        var timer = new System.Threading.Timer(callback, null, 1000, Timeout.Infinite);
                    }
                }
            }
        }

        /// <summary>
        /// The hover text mirrors the branches of buttonStatus_Click, telling what a click would do
        /// in the current state. A busy or NULL state leaves the text unchanged.
        /// </summary>
        private void buttonStatus_MouseEnter(object sender, EventArgs e)
        {
            if (!(buttonStatus.Cursor == Cursors.WaitCursor || this.clientStatus.State == HAClientState.NULL))
            {
                if (this.clientStatus.State == HAClientState.WAITING ||
                    this.clientStatus.State == HAClientState.ACTIVE || this.clientStatus.State == HAClientState.STANDBY || this.clientStatus.State == HAClientState.FAKEACTIVE ||
                    this.clientStatus.State == HAClientState.FAILURE)
                {
                    /* click disable */
                    buttonStatus.Text = "Click to DISABLE";
                    buttonStatus.FlatAppearance.BorderColor = Color.OrangeRed;
                    labelForStart.Text = "Click to disable to stop SR Agent";
                    labelForStart.ForeColor = Color.Red;
                }
                else if (this.clientStatus.State == HAClientState.DISABLE && isLicenseCheckRetry)
                {
                    /* click disable */
                    buttonStatus.Text = "Click to Liscense Check Stop";
                    buttonStatus.FlatAppearance.BorderColor = Color.OrangeRed;
                    labelForStart.Text = "Click to Stop License Check and Disable";
                    labelForStart.ForeColor = Color.Red;
                }
                else if (this.clientStatus.State == HAClientState.DISABLE)
                {
                    /* click on enable */
                    buttonStatus.Text = "Click to ENABLE";
                    buttonStatus.FlatAppearance.BorderColor = Color.OrangeRed;
                    labelForStart.Text = "Click to enable for starting SR Agent";
                    labelForStart.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Leaving restores the button text from labelStatus, with the grey border and the neutral
        /// hint.
        /// </summary>
        private void buttonStatus_MouseLeave(object sender, EventArgs e)
        {
            buttonStatus.Text = labelStatus.Text;
            buttonStatus.FlatAppearance.BorderColor = Color.Gray;
            labelForStart.Text = "Control button for the SR agent";
            labelForStart.ForeColor = Color.DarkGray;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void dataGridViewIPTable_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            
        }

        private void dataGridViewIPTable_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
           
        }
        #endregion
    }
}
