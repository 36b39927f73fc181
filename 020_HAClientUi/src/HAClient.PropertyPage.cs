using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

using HAUtility;
using HAUtility.LangLib;
using HAUtility.DataDefinition;
using HAUtility.Network;

namespace HAClientUi
{
    /// <summary>
    /// The form's page set-up (target services, properties, version) and the Designer's event
    /// handlers that no other part of the form holds.
    /// </summary>
    public partial class HAClient : Form
    {
        private const int RECOVERY_CYCLE_UNIT = 1000;       // ms per second shown
        private const long MIN_HARD_SIZE_UNIT = 1000000;    // bytes per MB shown

        #region page set-up
        /// <summary>
        /// Finds MediaGateway and VMG (their registry Path, else the folder beside the HA folder)
        /// and fills the target-service list from them.
        /// </summary>
        private void InitTargetServicePage()
        {
            mgRegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\MediaGateway";
            vmgRegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMG)";
            strMGPath = (Registry.GetValue(mgRegPath, "Path", null) as string)
                ?? new DirectoryInfo(HAEnvironment.HA_HOME_PATH + @"\..\..\..\CALDAVIO\MediaGateway").FullName;
            strVMGPath = (Registry.GetValue(vmgRegPath, "Path", null) as string)
                ?? new DirectoryInfo(HAEnvironment.HA_HOME_PATH + @"\..\..\..\SVM\VMG").FullName;
            UpdateCheckTargetService();
        }

        /// <summary>
        /// Fills the property page from the recovery settings and the client language; the fields
        /// stay locked until Modify is pressed.
        /// </summary>
        private void InitPropertyPage()
        {
            numericUpDown_Property_RecoveryCycle.Value = Clamp(numericUpDown_Property_RecoveryCycle, _recoveryConfigHandler.SCHEDULER_CYCLE / RECOVERY_CYCLE_UNIT);
            numericUpDown_Property_MinHardSize.Value = Clamp(numericUpDown_Property_MinHardSize, _recoveryConfigHandler.MIN_HARD_SPACE / MIN_HARD_SIZE_UNIT);
            textBox_Property_RecoveryFileType.Text = _recoveryConfigHandler.RECFILE_EXTENSION;

            comboBox_Property_Language.Items.Clear();
            string langFolder = Path.GetDirectoryName(HAEnvironment.PATH_HA_LANGFILE.Replace('\\', Path.DirectorySeparatorChar));
            string prefix = Path.GetFileName(HAEnvironment.PATH_HA_LANGFILE.Replace('\\', Path.DirectorySeparatorChar));
            if (Directory.Exists(langFolder))
            {
                foreach (string file in Directory.GetFiles(langFolder, prefix + "*.xml"))
                    comboBox_Property_Language.Items.Add(Path.GetFileNameWithoutExtension(file).Substring(prefix.Length));
            }
            if (!string.IsNullOrEmpty(_clientConfigHandler.Language) && !comboBox_Property_Language.Items.Contains(_clientConfigHandler.Language))
                comboBox_Property_Language.Items.Add(_clientConfigHandler.Language);
            comboBox_Property_Language.SelectedItem = _clientConfigHandler.Language;

            SetPropertyPageEditable(false);
        }

        private void InitVersionView()
        {
            Label_Version_VersionValue.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void LoadLanguagePropertyPage()
        {
            if (comboBox_Property_Language.Items.Contains(_clientConfigHandler.Language))
                comboBox_Property_Language.SelectedItem = _clientConfigHandler.Language;
        }

        private void LoadLanguageVersionView()
        {
            // The version page shows only product names and numbers: no texts to translate.
        }

        private static decimal Clamp(NumericUpDown box, long value)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        private void SetPropertyPageEditable(bool editable)
        {
            numericUpDown_Property_RecoveryCycle.Enabled = editable;
            numericUpDown_Property_MinHardSize.Enabled = editable;
            textBox_Property_RecoveryFileType.Enabled = editable;
            comboBox_Property_Language.Enabled = editable;
            button_Property_Save.Enabled = editable;
            button_Property_Default.Enabled = editable;
            button_Property_Modify.Enabled = !editable;
        }

        /// <summary>
        /// True when the cell below (same column) holds the same value, i.e. the row is not the
        /// last of its group.
        /// </summary>
        private bool IsTheSameDownCellValue(int column, int row)
        {
            if (row < 0 || row + 1 >= dataGridViewIPTable.Rows.Count)
                return false;
            object current = dataGridViewIPTable.Rows[row].Cells[column].Value;
            object below = dataGridViewIPTable.Rows[row + 1].Cells[column].Value;
            return current != null && current.Equals(below);
        }
        #endregion

        #region property page
        private void button_Property_Modify_Click(object sender, EventArgs e)
        {
            SetPropertyPageEditable(true);
        }

        private void button_Property_Default_Click(object sender, EventArgs e)
        {
            _recoveryConfigHandler.SetDefaultConfigData();
            InitPropertyPage();
            SetPropertyPageEditable(true);
        }

        /// <summary>
        /// Saves the recovery settings and the language, then shows the form in that language.
        /// </summary>
        private void button_Property_Save_Click(object sender, EventArgs e)
        {
            _recoveryConfigHandler.SCHEDULER_CYCLE = (int)numericUpDown_Property_RecoveryCycle.Value * RECOVERY_CYCLE_UNIT;
            _recoveryConfigHandler.MIN_HARD_SPACE = (long)numericUpDown_Property_MinHardSize.Value * MIN_HARD_SIZE_UNIT;
            _recoveryConfigHandler.RECFILE_EXTENSION = textBox_Property_RecoveryFileType.Text;
            ERROR_CODE recoveryResult = _recoveryConfigHandler.Update(true);

            if (comboBox_Property_Language.SelectedItem != null)
                _clientConfigHandler.Language = comboBox_Property_Language.SelectedItem.ToString();
            ERROR_CODE clientResult = _clientConfigHandler.UpdateConfiguration(false);

            LogPrint(string.Format("[Property] Save : Recovery({0}) Client({1})", recoveryResult, clientResult));
            SetPropertyPageEditable(false);
            LoadLanguage();
        }
        #endregion

        #region set-up page
        /// <summary>
        /// Asks the server once whether it answers, with the addresses on the form.
        /// </summary>
        private void buttonConnectServer_Click(object sender, EventArgs e)
        {
            int port;
            if (!int.TryParse(textBoxServerPort.Text, out port))
            {
                MessageBox.Show(LangManager.TransLanguage(1021));
                return;
            }

            string mac = NetworkConfigurator.GetMACFromNICKey(comboBoxClientNetworkCard.Text);
            bool alive = CheckServerConnection(comboBoxClientAddress.Text, textBoxServerAddress.Text, port, mac, -1);
            LogPrint(string.Format("[Server] {0}:{1} - {2}", textBoxServerAddress.Text, port, alive ? "Connected" : "Not Connected"));
            if (!alive)
                MessageBox.Show(LangManager.TransLanguage(1021));
        }

        /// <summary>
        /// Shows every address of each card, or only the chosen ones.
        /// </summary>
        private void buttonExpand_Click(object sender, EventArgs e)
        {
            expandIPList = !expandIPList;
            UpdateDataGridClientAddress();
        }

        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedTabIndex = ClientTab.SelectedIndex;
            if (ClientTab.SelectedTab == PropertyPage)
                InitPropertyPage();
        }

        private void SetupPage_Click(object sender, EventArgs e) { }
        private void TargetServicePage_Click(object sender, EventArgs e) { }
        private void DataRecoveryPage_Click(object sender, EventArgs e) { }
        private void LabelVersionViewCopyright_Click(object sender, EventArgs e) { }
        private void pictureBoxBackground_Click(object sender, EventArgs e) { }
        private void textBoxServerAddress_EnabledChanged(object sender, EventArgs e) { }
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) { }
        private void checkedListBoxTargetService_MouseUp(object sender, MouseEventArgs e) { }

        /// <summary>
        /// The experimental CPU check: its two fields are editable only while it is ticked.
        /// </summary>
        private void checkBox1_CheckedChanged_1(object sender, EventArgs e)
        {
            cpuMonitoring = checkBoxCPUCheck.Checked;
            textBoxCPULoad.Enabled = !cpuMonitoring;
            textBoxLoadSec.Enabled = !cpuMonitoring;
        }
        #endregion

        #region IP table
        /// <summary>
        /// Commits a check-box click at once, so CellValueChanged sees it.
        /// </summary>
        private void dataGridViewIPTable_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == 3 || e.ColumnIndex == 4))
                dataGridViewIPTable.EndEdit();
        }

        /// <summary>
        /// "Add" in the command column of a target card opens the address choice for that card.
        /// </summary>
        private void dataGridViewIPTable_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 2)
                return;
            DataGridViewCell cell = dataGridViewIPTable.Rows[e.RowIndex].Cells[2];
            if (cell.ReadOnly || (string)cell.Value != "Add")
                return;
            buttonTarget1IPSelect_Click(sender, e);
        }

        /// <summary>
        /// Column 3 (heartbeat) picks the client address and card: one row only. Column 4
        /// (virtual IP) picks the target card.
        /// </summary>
        private void dataGridViewIPTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || (e.ColumnIndex != 3 && e.ColumnIndex != 4))
                return;
            DataGridViewRow changed = dataGridViewIPTable.Rows[e.RowIndex];
            if (!(changed.Cells[e.ColumnIndex].Value is bool) || !(bool)changed.Cells[e.ColumnIndex].Value)
                return;
            string nicKey = changed.Cells[0].Tag as string;

            if (e.ColumnIndex == 3)
            {
                foreach (DataGridViewRow row in dataGridViewIPTable.Rows)
                {
                    if (row.Index != e.RowIndex && row.Cells[3].Value is bool && (bool)row.Cells[3].Value)
                        row.Cells[3].Value = false;
                }
                foreach (var pair in clientNICList)
                {
                    if (pair.Value == nicKey && comboBoxClientNetworkCard.Items.Count > pair.Key)
                        comboBoxClientNetworkCard.SelectedIndex = pair.Key;
                }
                comboBoxClientAddress.Text = changed.Cells[1].Value as string;
            }
            else
            {
                foreach (var pair in targetNICList)
                {
                    if (pair.Value == nicKey && comboBoxTargetNetworkCard.Items.Count > pair.Key)
                        comboBoxTargetNetworkCard.SelectedIndex = pair.Key;
                }
            }
        }

        /// <summary>
        /// Rows of one card share its name cell: the border between them is left out.
        /// </summary>
        private void dataGridViewIPTable_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0 && IsTheSameDownCellValue(0, e.RowIndex))
                e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
        }

        private void dataGridViewIPTable_CellValidated(object sender, DataGridViewCellEventArgs e) { }
        private void dataGridViewIPTable_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) { }
        private void dataGridViewIPTable_Click(object sender, EventArgs e) { }
        #endregion
    }
}
