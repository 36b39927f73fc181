/*
 * Runs a three-step license move between computers from one Windows Forms page. Step 1 asks
 * Hasp.GetInfo for this computer's recipient information and writes it to a chosen .id file. Step
 * 2 reads a .id file, has Hasp.Transfer produce transfer data for the key selected in the list,
 * and saves it to a chosen .h2h file. Step 3 reads a chosen file and passes its text to
 * Hasp.Update. Each Hasp operation runs on its own thread held in a field so IsActivating can
 * report work in progress, and enable-state helpers marshal button changes back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Aladdin.HASP;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using System.Globalization;
using LMLangLib;

namespace LicenseManager.Page
{
    public partial class TabPage_MoveLicense : UserControl
    {
        /// <summary>
        /// Builds the designer controls, replaces their texts with translated ones, and subscribes
        /// to RSConfig's key-info event so the key list is rebuilt after license info reloads.
        /// </summary>
        public TabPage_MoveLicense()
        {
            InitializeComponent();

            LoadTextList();

            // Both action buttons start disabled; they turn on only once the matching path box
            // gets a value, through the browse and TextChanged handlers.
            btnGenerateIDFileEnableChanged(false);
            btnApplyUpdateEnableChanged(false);

            LicenseManager.ZenleNor.RSConfig.LoadedHaspKeyInfo +=
                new LoadLicenseInfoSuccess(
                    RSConfig_LoadKeyInfoSuccess);
        }

        #region Private Variable
        /// <summary>
        /// Set by the browse dialogs and mirrored into tbIDFilePath2 and tbH2HFilePath1; the worker
        /// methods read the text boxes, not these fields.
        /// </summary>
        private string strIDFileName = string.Empty;
        private string strH2HFileName = string.Empty;
        /// <summary>
        /// Key ID text from the third column of the selected row; empty when the list is empty or a
        /// click leaves nothing selected, and step 2 refuses to start while it is empty.
        /// </summary>
        private string selectedKeyID = string.Empty;

        /// <summary>
        /// Each thread field is non-null from the moment its operation starts until the worker sets
        /// it back to null at the end; IsActivating reads all three.
        /// </summary>
        private Thread _generateIDThread;
        private Thread _generateH2HThread;
        private Thread _applyH2HThread;
        #endregion

        #region Util

        /// <summary>
        /// load translated string by classes
        /// </summary>
        private void LoadTextList()
        {
            // Controls may only be touched on the thread that created them, so off that thread the
            // same assignments are sent through Invoke; the two branches must be kept in sync when
            // a text is added or changed.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    lbDes1.Text =
                        LMLangLib.SystemControl.GetText((StringID)501) +
                        " " +
                        LMLangLib.SystemControl.GetText((StringID)502);

                    // Step headings get their number prefix in code, so the translated text itself
                    // carries no numbering.
                    label1.Text = "1. " +
                        LMLangLib.SystemControl.GetText((StringID)503);

                    lbDes3.Text =
                        LMLangLib.SystemControl.GetText((StringID)504);

                    button_GenerateIDFile.Text =
                        LMLangLib.SystemControl.GetText((StringID)403);

                    label4.Text = "2. " +
                        LMLangLib.SystemControl.GetText((StringID)505);

                    lbDes4.Text =
                        LMLangLib.SystemControl.GetText((StringID)506);

                    columnHeader_No.Text =
                        LMLangLib.SystemControl.GetText((StringID)507);
                    
                    columnHeader_KeyType.Text =
                        LMLangLib.SystemControl.GetText((StringID)508);

                    columnHeader_KeyID.Text =
                        LMLangLib.SystemControl.GetText((StringID)509);

                    columnHeader_Products.Text =
                        LMLangLib.SystemControl.GetText((StringID)510);

                    label7.Text =
                        LMLangLib.SystemControl.GetText((StringID)511);

                    label8.Text =
                        LMLangLib.SystemControl.GetText((StringID)513);

                    label9.Text = "3. " +
                        LMLangLib.SystemControl.GetText((StringID)404);

                    // The trailing " :" is appended here rather than taken from the translated
                    // text.
                    label10.Text =
                        LMLangLib.SystemControl.GetText((StringID)405) + " :";

                    btUpdateSWLicese.Text =
                        LMLangLib.SystemControl.GetText((StringID)406);

                    // Uses the same text ID as label8, so the button and the label beside it read
                    // the same.
                    btGenerateTransferSL.Text =
                        LMLangLib.SystemControl.GetText((StringID)513);
                }));
            }
            else
            {
                // Direct branch for calls already on the UI thread, such as the constructor; it
                // sets the same texts as the Invoke branch above.
                lbDes1.Text =
                    LMLangLib.SystemControl.GetText((StringID)501) +
                    " " +
                    LMLangLib.SystemControl.GetText((StringID)502);


                label1.Text = "1. " +
                    LMLangLib.SystemControl.GetText((StringID)503);
                lbDes3.Text =
                    LMLangLib.SystemControl.GetText((StringID)504);


                button_GenerateIDFile.Text =
                    LMLangLib.SystemControl.GetText((StringID)403);


                label4.Text = "2. " +
                    LMLangLib.SystemControl.GetText((StringID)505);
                lbDes4.Text =
                    LMLangLib.SystemControl.GetText((StringID)506);


                columnHeader_No.Text =
                    LMLangLib.SystemControl.GetText((StringID)507);
                columnHeader_KeyType.Text =
                    LMLangLib.SystemControl.GetText((StringID)508);
                columnHeader_KeyID.Text =
                    LMLangLib.SystemControl.GetText((StringID)509);
                columnHeader_Products.Text =
                    LMLangLib.SystemControl.GetText((StringID)510);


                label7.Text =
                    LMLangLib.SystemControl.GetText((StringID)511);
                label8.Text =
                    LMLangLib.SystemControl.GetText((StringID)513);
                label9.Text = "3. " + LMLangLib.SystemControl.GetText((StringID)404);
                label10.Text = LMLangLib.SystemControl.GetText((StringID)405) + " :";


                btUpdateSWLicese.Text =
                    LMLangLib.SystemControl.GetText((StringID)406);
                btGenerateTransferSL.Text =
                    LMLangLib.SystemControl.GetText((StringID)513);

            }
        }
        #endregion

        #region Form Event

        /// <summary>
        /// Fills the key list once the control is loaded, covering any key-info events that were
        /// skipped before a handle existed.
        /// </summary>
        private void TabPage_MoveLicense_Load(object sender, EventArgs e)
        {
            SetListData();
        }

        private void RSConfig_LoadKeyInfoSuccess(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(
                "[LM] Response Event of LoadSWLicenseInfo() : TabPage_MoveLicense");
            // Invoke needs a window handle and throws without one, so events arriving before the
            // control is created are dropped and the Load handler fills the list instead.
            if (IsHandleCreated)
            {
                Invoke(new ListDelegate(SetListData));
            }
           
        }
        #endregion

        #region External access to the value or method
        /// <summary>
        /// Returns true while any of the three worker threads is alive; a worker clears its field
        /// on finishing, so a null field and a finished thread both count as idle.
        /// </summary>
        public bool IsActivating()
        {           
            if (_generateIDThread != null && _generateIDThread.IsAlive)
            {
                return true;
            }
            if (_generateH2HThread != null && _generateH2HThread.IsAlive)
            {
                return true;
            }
            if (_applyH2HThread != null && _applyH2HThread.IsAlive)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Private Method
        private delegate void ListDelegate();
        /// <summary>
        /// Rebuilds the key list from RSConfig's dictionary inside BeginUpdate/EndUpdate so the
        /// list repaints once. Rows are numbered from 1 because index is pre-incremented; for two
        /// keys the rows read "1" and "2". The first row is then selected and its Key ID becomes
        /// selectedKeyID, so step 2 has a default key after every refresh.
        /// </summary>
        private void SetListData()
        {
            KeylistView.BeginUpdate();
            int index = 0;
            // 기존 아이템정보 삭제    

            if (KeylistView.Items.Count > 0)
            {
                // Also removes the blank placeholder row that the designer adds.
                KeylistView.Items.Clear();
            }
            // Rows follow the dictionary's enumeration order, so the No column is a display
            // position, not a stable key number.
            Dictionary<string, KeyInfo> dicKeyInfo = LicenseManager.ZenleNor.RSConfig.GetKeyInfoDictionary();

            KeyInfo keyInfo;
            ListViewItem item;
            foreach (KeyValuePair<string, KeyInfo> kvp in dicKeyInfo)
            {
                keyInfo = kvp.Value;

                item = new ListViewItem((++index).ToString());
                item.SubItems.Add(keyInfo.KeyType);
                item.SubItems.Add(keyInfo.KeyID);
                item.SubItems.Add(keyInfo.ProductName);
                // The row's Tag carries the feature ID next to the displayed columns.
                item.Tag = keyInfo.FeatureID;

                KeylistView.Items.Add(item);
            }

            KeylistView.EndUpdate();
               
            if (KeylistView.Items.Count > 0)
            {
                KeylistView.Items[0].Selected = true;
                KeylistView.Items[0].Focused = true;
                KeylistView.Select();
                // Sub-item 0 is the No text, so index 2 is the Key ID column.
                selectedKeyID = KeylistView.Items[0].SubItems[2].Text;
            }
            else
            {
                selectedKeyID = string.Empty;
            }
        }

        /// <summary>
        /// Picks where the .id file will be written. A confirmed choice fills tbIDFilePath1 and
        /// enables the collect button; cancelling leaves both as they were.
        /// </summary>
        private void btBrowse1_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Save recipient information as";
            dialog.InitialDirectory = Environment.GetFolderPath(
                                      Environment.SpecialFolder.Desktop);
            dialog.Filter = "Recipient information file (*.id)|*.id|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbIDFilePath1.Text = dialog.FileName;
                if (button_GenerateIDFile.Enabled == false)
                    btnGenerateIDFileEnableChanged(true);                
            }
        }

        /// <summary>
        /// The computer-name check only writes a debug line when it finds such characters;
        /// collection goes ahead either way on a new worker thread.
        /// </summary>
        private void button_GenerateIDFile_Click(object sender, EventArgs e)
        {

            string strComputerName = Environment.MachineName;
            if(IsContainDoubleByte(strComputerName)==true)
                System.Diagnostics.Debug.WriteLine("[LM] IsContainDoubleByte strComputerName = " + strComputerName);
            _generateIDThread = new Thread(new ThreadStart(Proc_GenerateIDFile));
            _generateIDThread.Start();

        }

        /// <summary>
        /// check Double byte or not
        /// </summary>
        /// <param name="sString"></param>
        /// <returns></returns>
        private bool IsContainDoubleByte(string sString)
        {
            // Returns true at the first character whose Unicode category is OtherLetter (Lo). For
            // example, a name containing a Hangul syllable or a CJK ideograph returns true, while
            // "PC-01" has only uppercase letters, a dash and digits and returns false; an empty
            // string returns false.
            char[] temp = sString.ToCharArray(); // converted String to Char Array

            foreach (char cTemp in temp)
            {
                // The UnicodeCategory OtherLetter means that the character is category lo (other letter)
                if (Char.GetUnicodeCategory(cTemp) == UnicodeCategory.OtherLetter)
                {
                    System.Diagnostics.Debug.WriteLine("[LM] GetUnicodeCategory - OtherLetter " + cTemp);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on _generateIDThread. It disables the collect button, asks Hasp.GetInfo for
        /// recipient information using the scope and format from Global_Variable and the vendor
        /// code, and on success writes the returned text to the path in tbIDFilePath1. A failing
        /// status shows the status name after the translated message and skips the write. Each exit
        /// re-enables the button and clears _generateIDThread.
        /// </summary>
        private void Proc_GenerateIDFile()
        {            
            btnGenerateIDFileEnableChanged(false);

            string strRecipientInfo = string.Empty;

            HaspStatus retHaspStatus = Hasp.GetInfo(
                                        Global_Variable.scope,
                                        Global_Variable.idFormat,
                                        LicenseManager.ZenleNor.SW_VendorCode.CodeToString, ref strRecipientInfo);
            // Check the HASP status after each HASP call
            if (retHaspStatus != HaspStatus.StatusOk)
            {
                string err = LMLangLib.SystemControl.GetText((StringID)514) +
                    retHaspStatus.ToString();
                MessageBox.Show(err, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                StreamWriter sw;
                try
                {
                    // StreamWriter with only a path creates the file or overwrites an existing
                    // one.
                    sw = new StreamWriter(tbIDFilePath1.Text);
                    sw.Write(strRecipientInfo);
                    sw.Close();
                }
                catch (FileNotFoundException fe)
                {                    
                    // This branch shows the translated message without the path or the exception
                    // text; the details go to debug output only.
                    MessageBox.Show(LMLangLib.SystemControl.GetText((StringID)514), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    System.Diagnostics.Debug.WriteLine("[LM] Move License : Fail to create the recipient information file. err = " + fe.Message);

                    // UI has enabled
                    btnGenerateIDFileEnableChanged(true);
                    // Clearing the field on each early return keeps IsActivating from reporting
                    // this operation as running.
                    _generateIDThread = null;
                    return;
                }
                catch (Exception ex)
                {
                    string err = LMLangLib.SystemControl.GetText((StringID)515);
                    err += "\r\n" + LMLangLib.SystemControl.GetText((StringID)251) + " = {1}";

                    // Fills {1} with the exception message and {0}, where the translated text
                    // contains it, with the target path.
                    err = string.Format(err, tbIDFilePath1.Text, ex.Message);
                    MessageBox.Show(err, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    System.Diagnostics.Debug.WriteLine("[LM] Move License : " + err);

                    // UI has enabled
                    btnGenerateIDFileEnableChanged(true);
                    _generateIDThread = null;
                    return;
                }
                // The success text receives the written path as argument {0}.
                string msg = string.Format(LMLangLib.SystemControl.GetText((StringID)516) + "\r\n", tbIDFilePath1.Text);
                msg += LMLangLib.SystemControl.GetText((StringID)517);

                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            btnGenerateIDFileEnableChanged(true);
            _generateIDThread = null;
        }

        /// <summary>
        /// Picks an existing .id file for step 2. tbIDFilePath2 has no TextChanged handler, so this
        /// choice does not change any button state.
        /// </summary>
        private void btBrowse2_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Select the recipient information file";
            dialog.InitialDirectory = Environment.GetFolderPath(
                                      Environment.SpecialFolder.Desktop);
            dialog.Filter = "Recipient information file (*.id)|*.id|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                strIDFileName = dialog.FileName;
                tbIDFilePath2.Text = strIDFileName;
            }
        }

        /// <summary>
        /// Only chooses the .h2h target path; nothing is written until Proc_GenerateH2HFile
        /// succeeds.
        /// </summary>
        private void btBrowse3_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Save the license transfer file as";
            dialog.InitialDirectory = Environment.GetFolderPath(
                                      Environment.SpecialFolder.Desktop);
            dialog.Filter = "License transfer file (*.h2h)|*.h2h|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                strH2HFileName = dialog.FileName;
                tbH2HFilePath1.Text = strH2HFileName;
            }
        }

        /// <summary>
        /// Recomputes selectedKeyID from the current selection on every mouse click; a click that
        /// leaves no selected row sets it to empty.
        /// </summary>
        private void KeylistView_MouseClick(object sender, MouseEventArgs e)
        {
            selectedKeyID = string.Empty;
            if (KeylistView.SelectedItems.Count > 0)
            {
                selectedKeyID = KeylistView.SelectedItems[0].SubItems[2].Text;
            }
        }

        /// <summary>
        /// Runs on the UI thread and checks, in this order, the recipient file path, the transfer
        /// file path and the selected key, warning and re-enabling the button at the first one
        /// missing. It then reads the recipient file to show its host name in a Yes/No
        /// confirmation. Yes starts the worker, which re-enables the button when it finishes; No
        /// re-enables it at once.
        /// </summary>
        private void btGenerateTransferSL_Click(object sender, EventArgs e)
        {
            btnAGenerateTransferFileEnableChanged(false);

            string strRecipientInfoFilePath = tbIDFilePath2.Text.Trim();
            if ((strRecipientInfoFilePath == "") || (strRecipientInfoFilePath.Length <= 0))
            {
                MessageBox.Show(
                   LMLangLib.SystemControl.GetText((StringID)518),
                   LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnAGenerateTransferFileEnableChanged(true);
                return;
            }

            string strTransferFilePath = tbH2HFilePath1.Text.Trim();
            if ((strTransferFilePath == "") || (strTransferFilePath.Length <= 0))
            {
                MessageBox.Show(
                   LMLangLib.SystemControl.GetText((StringID)531),
                   LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnAGenerateTransferFileEnableChanged(true);
                return;
            }

            if (string.IsNullOrEmpty(selectedKeyID))
            {
               MessageBox.Show(
                   LMLangLib.SystemControl.GetText((StringID)519),
                   LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnAGenerateTransferFileEnableChanged(true);
                return;
            }

            string strHostName = string.Empty;

            string r_xmlData = string.Empty;
            // The recipient file is read here only for the host name; the worker reads the whole
            // file again for the transfer.
            r_xmlData = File.ReadAllText(strRecipientInfoFilePath);
            if ((r_xmlData != "") && (r_xmlData.Length > 0))
            {
                // If the file has no hostname element, GetXmlTagValue leaves strHostName empty and
                // the prompt shows a blank host.
                GetXmlTagValue(r_xmlData, "hostname", ref strHostName);
            }
            else
            {
                MessageBox.Show(
                LMLangLib.SystemControl.GetText((StringID)520),
                LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                btnAGenerateTransferFileEnableChanged(true);
                return;
            }

            // The selected key ID is format argument {0} and the host name argument {1} of the
            // translated question.
            string msg = string.Format(
                        LMLangLib.SystemControl.GetText((StringID)521),
                                selectedKeyID, strHostName);

            DialogResult result = MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                _generateH2HThread = new Thread(new ThreadStart(Proc_GenerateH2HFile));
                _generateH2HThread.Start();
            }
            else
            {
                btnAGenerateTransferFileEnableChanged(true);
            }
        }

        /// <summary>
        /// Runs on _generateH2HThread. It formats Global_Variable.rehostAction with the selected
        /// key ID, passes that action string and the full recipient file text to Hasp.Transfer with
        /// the scope and vendor code, and on success writes the returned transfer text to the
        /// chosen .h2h path. After a success it asks RSConfig to reload license info. Both outcomes
        /// re-enable the generate button and clear _generateH2HThread.
        /// </summary>
        private void Proc_GenerateH2HFile()
        {
            #region Variable, String and File Path

            string strH2H_ActionString = string.Empty;
            string strH2H_Data = string.Empty;
            string r_TransferedLicense = string.Empty;            

            // Paths are taken again from the text boxes and trimmed the same way as in the click
            // handler's checks.
            string strRecipientInfoFilePath = tbIDFilePath2.Text.Trim();
            string strTransferFilePath = tbH2HFilePath1.Text.Trim();

            #endregion

            strH2H_ActionString = string.Format(Global_Variable.rehostAction,
                                              selectedKeyID);
            strH2H_Data = System.IO.File.ReadAllText(strRecipientInfoFilePath);

            HaspStatus haspStatus = Hasp.Transfer(strH2H_ActionString,
                                Global_Variable.scope, LicenseManager.ZenleNor.SW_VendorCode.CodeToString, 
                                strH2H_Data, 
                                ref r_TransferedLicense);
            // Check the HASP status after each HASP call
            if (haspStatus != HaspStatus.StatusOk)
            {
                string msg = LMLangLib.SystemControl.GetText((StringID)522) + "\r\n" + LMLangLib.SystemControl.GetText((StringID)310) + ": {0}";
                msg = string.Format(msg, haspStatus.ToString());
                
                // One particular status value, cast from 502, gets an extra translated hint line
                // after the status name.
                if (haspStatus == (HaspStatus)502)
                {
                    msg += "\r\n" + LMLangLib.SystemControl.GetText((StringID)523);
                }
                
                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                string msg = LMLangLib.SystemControl.GetText((StringID)524) + strTransferFilePath + "\r\n" +
                    LMLangLib.SystemControl.GetText((StringID)525) + "\r\n" + LMLangLib.SystemControl.GetText((StringID)526);
                // MessageBox.Show blocks until dismissed, so the transfer file is written only
                // after the user closes the success message.
                MessageBox.Show(msg, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // 생성된 License Transfer파일을 저장한다.
                StreamWriter sw = new StreamWriter(strTransferFilePath);
                sw.Write(r_TransferedLicense);
                sw.Close();

                // Reloads license info so the key list can reflect the state after the transfer.
                LicenseManager.ZenleNor.RSConfig.LoadSWLicenseInfo();
            }

            btnAGenerateTransferFileEnableChanged(true);
            _generateH2HThread = null;
        }

        /// <summary>
        /// Plain text search, not XML parsing: it takes the first "&lt;key&gt;" and the first
        /// "&lt;/key&gt;" and returns the text between them. For
        /// "&lt;hostname&gt;PC1&lt;/hostname&gt;", pos = 0, pos2 = 13 and the begin tag is 10
        /// characters, so nIdx = 3 and result = "PC1". If either tag is missing or they are out of
        /// order, nIdx stays 0 and the result is an empty substring, provided the start index lies
        /// within xmlData. A tag written with attributes does not match.
        /// </summary>
        private void GetXmlTagValue(string xmlData, string key, ref string result)
        {
            int nIdx = 0;
            string strBeginKey = string.Empty;
            string strEndKey = string.Empty;
            strBeginKey = "<" + key + ">";
            strEndKey = "</" + key + ">";

            int pos = xmlData.IndexOf(strBeginKey);
            int pos2 = xmlData.IndexOf(strEndKey);

            if (pos > -1 && pos2 > -1 && pos < pos2)
            {
                nIdx = pos2 - pos - strBeginKey.Length;

            }

            result = xmlData.Substring(pos + strBeginKey.Length, nIdx);
        }

        /// <summary>
        /// Disables the apply button while the dialog is open and enables it when a file is picked.
        /// The filter offers five entries, and the combined one accepts .h2h, .v2c and .h2r.
        /// </summary>
        private void btBrowse4_Click(object sender, EventArgs e)
        {
            btnApplyUpdateEnableChanged(false);

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Select the file to apply";
            dialog.InitialDirectory = Environment.GetFolderPath(
                                      Environment.SpecialFolder.Desktop);
            dialog.Filter = "License transger file (*.h2h)|*.h2h|All "
                + "supported files (*.h2h *.v2c *.h2r)|*.h2h *.v2c *.h2r"
                + "|Detached license file (*.h2r)|*.h2r|Update file (*.v2c)|*.v2c|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                tbH2HFilePath2.Text = dialog.FileName;
                btnApplyUpdateEnableChanged(true);
            }
        }

        /// <summary>
        /// Starts the apply worker; any exception while creating or starting the thread is only
        /// written to debug output.
        /// </summary>
        private void btUpdateSWLicese_Click(object sender, EventArgs e)
        {
            try
            {
                _applyH2HThread = new Thread(new ThreadStart(Proc_ApplyH2HFile));
                _applyH2HThread.Start();

            }
            catch (ThreadStateException t)
            {
                System.Diagnostics.Debug.WriteLine("[LM] Move License Err = " + t.ToString());
            }
            catch (Exception e1)
            {
                System.Diagnostics.Debug.WriteLine("[LM] Move License Err = " + e1.ToString());
            }

        }

        /// <summary>
        /// Runs on _applyH2HThread. It disables the apply button, requires a non-empty path, reads
        /// the whole file as text and passes it to Hasp.Update. A failing status shows the status
        /// name, with an extra hint for one specific value; success shows a message and asks
        /// RSConfig to reload license info. Each exit re-enables the apply button.
        /// </summary>
        private void Proc_ApplyH2HFile()
        {
            string status = string.Empty;
            string r_xmlData = null;

            btnApplyUpdateEnableChanged(false);            

            if ((tbH2HFilePath2.Text == "") || (tbH2HFilePath2.Text.Length <= 0))
            {
                MessageBox.Show(LMLangLib.SystemControl.GetText((StringID)527),
                   LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnApplyUpdateEnableChanged(true);
                return;
            }
            
            try
            {
                // The variable named status holds the file's full text, which goes to Hasp.Update
                // unchanged.
                StreamReader sr = new StreamReader(tbH2HFilePath2.Text);
                status = sr.ReadToEnd();
                sr.Close();
            }
            catch (FileNotFoundException fe)
            {
                // A missing file is reported with the translated "no file" text as detail instead
                // of the exception message.
                string err = LMLangLib.SystemControl.GetText((StringID)528) + "\r\n" + LMLangLib.SystemControl.GetText((StringID)251) + " = " 
                    + LMLangLib.SystemControl.GetText((StringID)527);
                MessageBox.Show(err, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Diagnostics.Debug.WriteLine("[LM] Move License : H2H file not found. exception = " + fe.Message);

                // UI has enabled
                btnApplyUpdateEnableChanged(true);
                _applyH2HThread = null;
                return;
            }
            catch (Exception ex)
            {
                string err = LMLangLib.SystemControl.GetText((StringID)528) + "\r\n" +
                    LMLangLib.SystemControl.GetText((StringID)251) + " = " + ex.Message;

                MessageBox.Show(err, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Diagnostics.Debug.WriteLine("[LM] Move License : License transfer is failed. Error code = " + ex.Message);
 
                // UI has enabled
                btnApplyUpdateEnableChanged(true);
                _applyH2HThread = null;
                return;
            }

            HaspStatus retHaspStatus = Hasp.Update(status, ref r_xmlData);
            // Check the HASP status after each HASP call
            if (retHaspStatus != HaspStatus.StatusOk)
            {
                string err = LMLangLib.SystemControl.GetText((StringID)528) + "\r\n" +
                    LMLangLib.SystemControl.GetText((StringID)251) + " = " + retHaspStatus.ToString();
                // Only the status value cast from 7 adds this extra translated line.
                if (retHaspStatus == (HaspStatus)7)
                {
                    err += "\r\n" + LMLangLib.SystemControl.GetText((StringID)529);
                }

                MessageBox.Show(err, LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Diagnostics.Debug.WriteLine("[LM] Update License file : License transfer is failed. Error code = " + retHaspStatus.ToString());
            }
            else
            {
                MessageBox.Show(LMLangLib.SystemControl.GetText((StringID)530) + "\r\n" +
                    LMLangLib.SystemControl.GetText((StringID)203),
               LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Reloading lets the key list show the license that was just applied.
                LicenseManager.ZenleNor.RSConfig.LoadSWLicenseInfo();
            }

            btnApplyUpdateEnableChanged(true);
            _applyH2HThread = null;
        }
        #endregion

        #region Delegate Method
        /// <summary>
        /// Invoke blocks until the UI thread has applied the change, so a worker continues only
        /// after the button state is set; the direct branch serves calls already on the UI thread.
        /// </summary>
        private void btnGenerateIDFileEnableChanged(bool bValue)
        {
            if (button_GenerateIDFile.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => button_GenerateIDFile.Enabled = bValue));
            }
            else
            {
                button_GenerateIDFile.Enabled = bValue;
            }
        }
        /// <summary>
        /// Used only by the VisibleChanged handler; clearing tbIDFilePath1 and tbH2HFilePath2 also
        /// fires their TextChanged handlers, which disable the matching buttons.
        /// </summary>
        private void tbIDFilePath1_Init()
        {
            if (tbIDFilePath1.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => tbIDFilePath1.Text =""));
            }
            else
            {
                tbIDFilePath1.Text = string.Empty;
            }
        }
        private void tbIDFilePath2_Init()
        {
            if (tbIDFilePath2.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => tbIDFilePath2.Text = ""));
            }
            else
            {
                tbIDFilePath2.Text = string.Empty;
            }
        }
        private void tbH2HFilePath1_Init()
        {
            if (tbH2HFilePath1.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => tbH2HFilePath1.Text = ""));
            }
            else
            {
                tbH2HFilePath1.Text = string.Empty;
            }
        }
        private void tbH2HFilePath2_Init()
        {
            if (tbH2HFilePath2.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => tbH2HFilePath2.Text = ""));
            }
            else
            {
                tbH2HFilePath2.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same marshalling pattern as btnGenerateIDFileEnableChanged, for the transfer button used
        /// in step 2.
        /// </summary>
        private void btnAGenerateTransferFileEnableChanged(bool bValue)
        {
            if (btGenerateTransferSL.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => btGenerateTransferSL.Enabled = bValue));
            }
            else
            {
                btGenerateTransferSL.Enabled = bValue;
            }
        }

        private void btnApplyUpdateEnableChanged(bool bValue)
        {
            if (btUpdateSWLicese.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => btUpdateSWLicese.Enabled = bValue));
            }
            else
            {
                btUpdateSWLicese.Enabled = bValue;
            }
        }

        #endregion

        #region UI Enabled Method

        /// <summary>
        /// A path that is empty or only whitespace disables the collect button; any other text
        /// enables it, skipping the call when it is already enabled.
        /// </summary>
        private void tbIDFilePath1_TextChanged(object sender, EventArgs e)
        {
            if (tbIDFilePath1.Text.Trim() != string.Empty)
            {
                if (button_GenerateIDFile.Enabled == false)
                {
                    btnGenerateIDFileEnableChanged(true);
                }
            }
            else
            {
                btnGenerateIDFileEnableChanged(false);
            }
        }

        /// <summary>
        /// Enables the apply button only when the path is non-blank, the file exists and
        /// RSConfig.ValidateXmlDoc accepts it; the &amp;&amp; chain stops early, so ValidateXmlDoc
        /// only sees existing files and receives the untrimmed text.
        /// </summary>
        private void tbH2HFilePath2_TextChanged(object sender, EventArgs e)
        {
            if ((tbH2HFilePath2.Text.Trim() != string.Empty)
                && File.Exists(tbH2HFilePath2.Text.Trim())
                && LicenseManager.ZenleNor.RSConfig.ValidateXmlDoc(tbH2HFilePath2.Text))
            {
                btnApplyUpdateEnableChanged(true);
            }
            else
            {
                btnApplyUpdateEnableChanged(false);
            }
        }

        /// <summary>
        /// VisibleChanged also fires when the page is hidden, so only a change to visible resets
        /// it. Each showing clears all four path boxes and disables the collect and apply buttons;
        /// the transfer button, selectedKeyID and the two file-name fields keep their values.
        /// </summary>
        private void TabPage_MoveLicense_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true)
            {
                tbIDFilePath1_Init();
                tbIDFilePath2_Init();
                tbH2HFilePath1_Init();
                tbH2HFilePath2_Init();
                btnGenerateIDFileEnableChanged(false);
                btnApplyUpdateEnableChanged(false);
            }
        }
        #endregion

    }
}
