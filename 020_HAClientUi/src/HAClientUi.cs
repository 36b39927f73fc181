/*
 * Drives the Target Service and Data Recovery tabs of the HA client form. The Target Service side
 * keeps a plain text list at configTargetListPath: a service counts as targeted when its folder
 * path (strRSPath, strMGPath or strVMGPath) appears in that text. The checked list box is built
 * from that file, and confirmed check changes write the file back. OnUpdateTargetFileInfo takes
 * "name|state|description" records and adds or refreshes rows in listViewTargetService. The Data
 * Recovery side builds the log columns, resets the progress bar and recovery state, and passes
 * Retry and Cancel to pipeHandler. The log and progress helpers hand their work to the UI thread
 * when called from another thread.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;
using System.Net.Sockets;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Drawing.Printing;
using System.Threading;

using HAUtility;
using HAUtility.LangLib;
using log4net;

using System.Security.Principal;
using Microsoft.Win32;

using HAClientUi.Handler;

namespace HAClientUi
{
    public partial class HAClient : System.Windows.Forms.Form
    {
        #region --- ReplicationFile ---

        #region == Target Service ==
        /// <summary>
        /// Fills the tab's labels from LangManager and builds a caution text that names which of
        /// the three services are present on this machine. The first is detected by its folder, the
        /// other two by their executables.
        /// </summary>
        private void LoadLanguageTargetServicePage()
        {
            TargetServicePage.Text = string.Format("{0}", LangManager.TransLanguage(39));
            labelTargetSetting.Text = string.Format("{0}", LangManager.TransLanguage(39));
            labelTargetNetworkCard.Text = string.Format("{0} #1 :", LangManager.TransLanguage(11));
            labelTargetAddress.Text = string.Format("{0} #1 :", LangManager.TransLanguage(14));
            labelTargetNetworkCard2.Text = string.Format("{0} #2:", LangManager.TransLanguage(11));
            labelTargetAddress2.Text = string.Format("{0} #2 :", LangManager.TransLanguage(14));

            // The group box reuses the same translated entry as the caution text, with ASCII and
            // full-width opening parentheses and colons removed; the caution text keeps the entry
            // unstripped.
            groupBoxTargetService.Text = string.Format("{0}", LangManager.TransLanguage(50)).Replace("(", "").Replace(":", "").Replace("（", "").Replace("：", "");
            string caution = string.Format("{0}", LangManager.TransLanguage(49));

            DirectoryInfo dInfo = new DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);
            // Registry.GetValue returns the given default when the key exists but has no "Path"
            // value, and returns null when the key itself is missing. The null branches below
            // repeat the same fallback folders, so both cases end in the same path.
            object mgRValue = Registry.GetValue(mgRegPath, "Path", HAEnvironment.HA_HOME_PATH + @"\..\..\..\CALDAVIO\MediaGateway");
            object vmgRValue = Registry.GetValue(vmgRegPath, "Path", HAEnvironment.HA_HOME_PATH + @"\..\..\..\SVM\VMG");

            string mgExePath = "";
            string vmgExePath = "";
            if (mgRValue != null)
            {
                mgExePath = mgRValue.ToString() + "\\MediaGatewayService.exe";
            }
            else
            {
                mgExePath = HAEnvironment.HA_HOME_PATH + @"\..\..\..\CALDAVIO\MediaGateway\MediaGatewayService.exe";
            }

            if (vmgRValue != null)
            {
                vmgExePath = vmgRValue.ToString() + "\\VMG.exe";
            }
            else
            {
                vmgExePath = HAEnvironment.HA_HOME_PATH + @"\..\..\..\SVM\VMG\VMG.exe";
            }

            FileInfo mgInfo = new FileInfo(mgExePath);
            FileInfo vmgInfo = new FileInfo(vmgExePath);

            // Builds a comma-separated list, adding ", " only once something is already in it. For
            // example, if only the folder and the VMG executable exist, the result is "Recording
            // Server, VMG".
            string installedServices = string.Empty;
            if (dInfo.Exists)
            {
                if (!installedServices.Equals(string.Empty)) installedServices += ", ";
                installedServices += "Recording Server";
            }

            if (mgInfo.Exists)
            {
                if (!installedServices.Equals(string.Empty)) installedServices += ", ";
                installedServices += "MediaGateway";
            }

            if (vmgInfo.Exists)
            {
                if (!installedServices.Equals(string.Empty)) installedServices += ", ";
                installedServices += "VMG";
            }

            // The service names are joined straight onto the second translated entry with no
            // separator, on a new line after the caution text.
            labelCautionWriteTargetIP.Text = string.Format("{0}\n{1}{2})", caution, LangManager.TransLanguage(50), installedServices);
        }

        /// <summary>
        /// Rebuilds the three checkable entries from the target list file. Each entry is checked
        /// when the file text contains that service's path anywhere as a substring, so order and
        /// line layout in the file do not matter.
        /// </summary>
        private void UpdateCheckTargetService()
        {
            checkedListBoxTargetService.Items.Clear();
            // Creating an empty file when none exists keeps every later File.ReadAllText here and
            // in checkedListBoxTargetServiceChecked from throwing. Close releases the handle that
            // File.Create opens, so the file can be read and written straight away.
            if (!File.Exists(configTargetListPath))
                File.Create(configTargetListPath).Close();
            checkedListBoxTargetService.Items.Add("Recording Server", File.ReadAllText(configTargetListPath).Contains(strRSPath));

            // When strRSPath is not in the list, every running process named
            // HARecFileRecoveryService gets one second to end on its own and is then killed.
            if (!File.ReadAllText(configTargetListPath).Contains(strRSPath))
            {
                Process[] recFileRecoveryProcesses = Process.GetProcessesByName("HARecFileRecoveryService");
                if (recFileRecoveryProcesses.Length > 0)
                {
                    foreach (Process p in recFileRecoveryProcesses)
                    {
                        // Only processes that are still running are waited on, closed and
                        // disposed; processes that have already exited are left as they are.
                        if (!p.HasExited)
                        {
                            if (!p.WaitForExit(1000))
                            {
                                p.Kill();
                            }
                            p.Close();
                            p.Dispose();
                        }
                    }
                }
            }
            // The item order is fixed: index 0 is the strRSPath entry, 1 is strMGPath and 2 is
            // strVMGPath. SetSelected(0) below relies on this order.
            checkedListBoxTargetService.Items.Add("MediaGateway", File.ReadAllText(configTargetListPath).Contains(strMGPath));
            checkedListBoxTargetService.Items.Add("VMG (Virtual Matrix Gateway)", File.ReadAllText(configTargetListPath).Contains(strVMGPath));

            // Selects the first entry so that the handlers in this file, which act on SelectedItem
            // rather than on an event index, have an item to work with.
            checkedListBoxTargetService.SetSelected(0, true);
            // From this point on, each check change the user makes goes through
            // checkedListBoxTargetServiceChecked, which can veto the change or rewrite the target
            // list file.
            checkedListBoxTargetService.ItemCheck += checkedListBoxTargetServiceChecked;

            // The timer fires once after 100 ms, because a period of -1 means no repeat. It calls
            // KilltheWaitingStatus on a thread-pool thread, not on the UI thread.
            if (listViewTargetService.Items.Count == 0)
            {
                new System.Threading.Timer(obj => KilltheWaitingStatus(), null, 100, -1);
            }
        }

        private void listViewTargetService_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Each header click installs a new comparer for that column; assigning
            // ListViewItemSorter makes the ListView re-sort its items at once.
            this.listViewTargetService.ListViewItemSorter = new ListViewItemComparer(e.Column);

        }

        private void checkedListBoxTargetService_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The link labels show the path with every space removed, but the existence check
            // below uses the original path. If no label matches, selectFolderPath stays empty;
            // Directory.Exists("") is false, so the X markers are shown.
            string selectFolderPath = "";
            if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "Recording Server")
            {
                linkLabelFolderPath.Text = strRSPath.Replace(" ", "");                
                linkLabelTargetService.Text = "\\TargetService.ini";
                linkLabelReplication.Text = "\\ReplicationFile.ini";
                selectFolderPath = strRSPath;
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "VMG (Virtual Matrix Gateway)")
            {
                linkLabelFolderPath.Text = strVMGPath.Replace(" ", "");
                linkLabelTargetService.Text = "\\TargetService.ini";
                linkLabelReplication.Text = "\\ReplicationFile.ini";
                selectFolderPath = strVMGPath;
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "MediaGateway")
            {
                linkLabelFolderPath.Text = strMGPath.Replace(" ", "");
                linkLabelTargetService.Text = "\\TargetService.ini";
                linkLabelReplication.Text = "\\ReplicationFile.ini";
                selectFolderPath = strMGPath;
            }

            // The label_TS pair and the label_X pair are always shown the other way round from
            // each other, depending on whether the selected service's folder exists.
            if (Directory.Exists(selectFolderPath))
            {
                label_TS1.Visible = true;
                label_TS2.Visible = true;
                label_X1.Visible = false;
                label_X2.Visible = false;
            }
            else
            {
                label_TS1.Visible = false;
                label_TS2.Visible = false;
                label_X1.Visible = true;
                label_X2.Visible = true;
            }
        }

        private void checkedListBoxTargetService_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the selected service's folder in explorer.exe, or shows an error box when the
        /// folder is missing. When no entry matches, the Process object is created but never
        /// started.
        /// </summary>
        private void linkLabelFolderPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process p = new Process();

            if(checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "Recording Server")
            {
                if (Directory.Exists(strRSPath))
                {
                    p.StartInfo.FileName = "explorer.exe";
                    // The path is passed unquoted after a leading space, and is trimmed here but
                    // not in the Directory.Exists check above.
                    p.StartInfo.Arguments = " " + strRSPath.Trim();
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This folder is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "VMG (Virtual Matrix Gateway)")
            {
                if (Directory.Exists(strVMGPath))
                {
                    p.StartInfo.FileName = "explorer.exe";
                    p.StartInfo.Arguments = " " + strVMGPath.Trim();
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This folder is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "MediaGateway")
            {
                if (Directory.Exists(strMGPath))
                {
                    p.StartInfo.FileName = "explorer.exe";
                    p.StartInfo.Arguments = " " + strMGPath.Trim();
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This folder is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Opens TargetService.ini from the selected service's folder in notepad.exe. The existence
        /// check and the argument both use the trimmed path, so they name the same file.
        /// </summary>
        private void linkLabelTargetService_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process p = new Process();
            if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "Recording Server")
            {
                if (File.Exists(strRSPath.Trim() + "\\TargetService.ini"))
                {
                    p.StartInfo.FileName = "notepad.exe";
                    p.StartInfo.Arguments = " " + strRSPath.Trim() + "\\TargetService.ini";
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This file is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "VMG (Virtual Matrix Gateway)")
            {
                if (File.Exists(strVMGPath.Trim() + "\\TargetService.ini"))
                {
                    p.StartInfo.FileName = "notepad.exe";
                    p.StartInfo.Arguments = " " + strVMGPath.Trim() + "\\TargetService.ini";
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This file is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "MediaGateway")
            {
                if (File.Exists(strMGPath.Trim() + "\\TargetService.ini"))
                {
                    p.StartInfo.FileName = "notepad.exe";
                    p.StartInfo.Arguments = " " + strMGPath.Trim() + "\\TargetService.ini";
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This file is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Same pattern as linkLabelTargetService_LinkClicked, but for ReplicationFile.ini in the
        /// selected service's folder.
        /// </summary>
        private void linkLabelReplication_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process p = new Process();
            if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "Recording Server")
            {
                if (File.Exists(strRSPath.Trim() + "\\ReplicationFile.ini"))
                {
                    p.StartInfo.FileName = "notepad.exe";
                    p.StartInfo.Arguments = " " + strRSPath.Trim() + "\\ReplicationFile.ini";
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This file is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "VMG (Virtual Matrix Gateway)")
            {
                if (File.Exists(strVMGPath.Trim() + "\\ReplicationFile.ini"))
                {
                    p.StartInfo.FileName = "notepad.exe";
                    p.StartInfo.Arguments = " " + strVMGPath.Trim() + "\\ReplicationFile.ini";
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This file is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "MediaGateway")
            {
                if (File.Exists(strMGPath.Trim() + "\\ReplicationFile.ini"))
                {
                    p.StartInfo.FileName = @"notepad.exe";
                    p.StartInfo.Arguments = " " + strMGPath.Trim() + "\\ReplicationFile.ini";
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This file is not Exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Handles ItemCheck, where e.CurrentValue is the state before the click. It acts on
        /// SelectedItem, not on e.Index, so the service edited is whichever entry is selected.
        /// Adding appends "path\r\n" to the list file; removing deletes it. After a confirmed
        /// change the target rows are cleared and reloaded.
        /// </summary>
        private void checkedListBoxTargetServiceChecked(System.Object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            if (e.CurrentValue != CheckState.Checked)
            {
                // The && short-circuits, so no prompt appears while radioButtonActive is disabled.
                // That case falls into the else branch and the check change is vetoed.
                if (radioButtonActive.Enabled && MessageBox.Show("Do you want to add this service?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "Recording Server")
                    {
                        if (!File.ReadAllText(configTargetListPath).Contains(strRSPath))
                        {
                            // The new path goes at the end followed by CRLF. For example, a file
                            // holding "A\r\n" becomes "A\r\n" + strRSPath + "\r\n". The Contains
                            // test above keeps a second copy from being written.
                            string targetList = File.ReadAllText(configTargetListPath) + strRSPath + "\r\n";
                            File.WriteAllText(configTargetListPath, targetList);

                            // Only adding the strRSPath entry restarts data recovery setup; adding
                            // the other two services does not.
                            InitDataRecovery();
                        }
                    }
                    else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "VMG (Virtual Matrix Gateway)")
                    {
                        if (!File.ReadAllText(configTargetListPath).Contains(strVMGPath))
                        {
                            string targetList = File.ReadAllText(configTargetListPath) + strVMGPath + "\r\n";
                            File.WriteAllText(configTargetListPath, targetList);
                        }
                    }
                    else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "MediaGateway")
                    {
                        if (!File.ReadAllText(configTargetListPath).Contains(strMGPath))
                        {
                            string targetList = File.ReadAllText(configTargetListPath) + strMGPath + "\r\n";
                            File.WriteAllText(configTargetListPath, targetList);
                        }
                    }
                    // Clears the rows and schedules the same one-shot 100 ms KilltheWaitingStatus
                    // call as UpdateCheckTargetService.
                    listViewTargetService.Items.Clear();
                    new System.Threading.Timer(obj => KilltheWaitingStatus(), null, 100, -1);
                }
                else
                {
                    // Setting NewValue back to the old state cancels the check the user just
                    // clicked, so the box stays unchecked.
                    e.NewValue = CheckState.Unchecked;
                    return;
                }
            }
            else if (e.CurrentValue == CheckState.Checked)
            {
                if (radioButtonActive.Enabled && MessageBox.Show("Do you want to remove this service?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "Recording Server")
                    {
                        if (File.ReadAllText(configTargetListPath).Contains(strRSPath))
                        {
                            // Removal matches the path plus CRLF, the form the add branch writes,
                            // and String.Replace removes every occurrence of that sequence.
                            string targetList = File.ReadAllText(configTargetListPath).Replace(strRSPath + "\r\n", "");
                            File.WriteAllText(configTargetListPath, targetList);                            
                        }
                    }
                    else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "VMG (Virtual Matrix Gateway)")
                    {
                        if (File.ReadAllText(configTargetListPath).Contains(strVMGPath))
                        {
                            string targetList = File.ReadAllText(configTargetListPath).Replace(strVMGPath + "\r\n", "");
                            File.WriteAllText(configTargetListPath, targetList);                            
                        }
                    }
                    else if (checkedListBoxTargetService.GetItemText(checkedListBoxTargetService.SelectedItem) == "MediaGateway")
                    {
                        if (File.ReadAllText(configTargetListPath).Contains(strMGPath))
                        {
                            string targetList = File.ReadAllText(configTargetListPath).Replace(strMGPath + "\r\n", "");
                            File.WriteAllText(configTargetListPath, targetList);                         
                        }
                    }
                    listViewTargetService.Items.Clear();
                    new System.Threading.Timer(obj => KilltheWaitingStatus(), null, 100, -1);
                }
                else
                {
                    // Declining, or a disabled radioButtonActive, restores Checked so the box does
                    // not clear.
                    e.NewValue = CheckState.Checked;
                    return;
                }
            }
        }

        /// <summary>
        /// Parses a record of the form "name|state|description" and uses split fields 0, 1 and 2;
        /// fewer than three fields makes GetValue throw IndexOutOfRangeException. Only the first
        /// matching placeholder is expanded, because of the else-if. Expansion happens before the
        /// backslash test, so an expanded name is then treated as a path.
        /// </summary>
        public void OnUpdateTargetFileInfo(string fileLst)
        {
            if (fileLst.Contains("%HA_HOME_PATH%"))
            {
                fileLst = fileLst.Replace("%HA_HOME_PATH%", HAEnvironment.HA_HOME_PATH);
            }
            else if (fileLst.Contains("%SSM_HOME_PATH%"))
            {
                // If the CALDAVIO_HOME_PATH environment variable is not set, GetEnvironmentVariable
                // returns null and Replace removes the placeholder, leaving the rest of the path.
                fileLst = fileLst.Replace("%SSM_HOME_PATH%", Environment.GetEnvironmentVariable("CALDAVIO_HOME_PATH"));
            }
            #region  file exist true, false
            // Existence is decided in one of three ways. If the state contains "_SERVICE", the
            // name is compared with each ServiceName from the aliased
            // ServiceController.GetServices. If the record has no backslash, a .bat and then a
            // .exe under HA_HOME_PATH are tried. Otherwise the name is used as a full path. For
            // example, "Foo|START_X|d" checks HA_HOME_PATH\Foo.bat first, then Foo.exe.
            bool fileExist = false;
            if (fileLst.Split('|').GetValue(1).ToString().Contains("_SERVICE"))
            {
                ServiceController[] serviceListAll = ServiceController.GetServices();
                foreach (var sr in serviceListAll)
                {
                    if (sr.ServiceName == (string)fileLst.Split('|').GetValue(0))
                    {
                        fileExist = true;
                        break;
                    }
                }
            }
            else if (!fileLst.Contains(@"\"))
            {
                if (File.Exists(HAEnvironment.HA_HOME_PATH + @"\" + fileLst.Split('|').GetValue(0).ToString() + ".bat"))
                {
                    fileExist = true;
                }
                else if (File.Exists(HAEnvironment.HA_HOME_PATH + @"\" + fileLst.Split('|').GetValue(0).ToString() + ".exe"))
                {
                    fileExist = true;
                }
            }
            else
            {
                if (File.Exists(fileLst.Split('|').GetValue(0).ToString()))
                {
                    fileExist = true;
                }
            }
            #endregion

            log.Debug(string.Format("[HAClient] OnUpdateServiceStatus : {0}", fileLst));

            // Invoke, unlike the BeginInvoke used by AddLog, blocks the calling thread until the
            // UI thread has finished the update. Both branches apply the same add-or-refresh
            // logic.
            if (listViewTargetService.InvokeRequired)
            {
                listViewTargetService.Invoke(new MethodInvoker(delegate
                {
                    // A row is refreshed only when both its name and its state match the record. A
                    // new state for a known name adds another row and keeps the old one. For
                    // example, "X|INIT_A|d" followed by "X|START_A|d" leaves two rows for X.
                    bool tItemExist = false;
                    foreach (ListViewItem serviceitem in listViewTargetService.Items)
                    {
                        //같은 서비스 명이 있는가? 
                        if (serviceitem.Text == (string)fileLst.Split('|').GetValue(0)) //0 service name
                        {
                            //최신 서비스 상태인가?
                            if (serviceitem.SubItems[2].Text == (string)fileLst.Split('|').GetValue(1)) //2 state
                            {
                                serviceitem.SubItems[1].Text = fileExist ? "True" : "No"; //1 - file check
                                serviceitem.SubItems[3].Text = DateTime.Now.ToString("HH:mm:ss"); //3 update time
                                serviceitem.SubItems[4].Text = (string)fileLst.Split('|').GetValue(2); //4 description
                                tItemExist = true;
                                break;
                            }
                        }
                    }
                    if (!tItemExist)
                    {
                        ListViewItem lvi;
                        // Groups are chosen by the first substring found in the state, tested in
                        // the order INIT_, START_, STOP_, FINISH_; anything else goes to
                        // Groups[0]. For example, "STOP_SERVICE" lands in Groups[3]. At least five
                        // groups must exist on the control.
                        if (fileLst.Split('|').GetValue(1).ToString().Contains("INIT_"))
                            lvi = new ListViewItem(listViewTargetService.Groups[1]);
                        else if (fileLst.Split('|').GetValue(1).ToString().Contains("START_"))
                            lvi = new ListViewItem(listViewTargetService.Groups[2]);
                        else if (fileLst.Split('|').GetValue(1).ToString().Contains("STOP_"))
                            lvi = new ListViewItem(listViewTargetService.Groups[3]);
                        else if (fileLst.Split('|').GetValue(1).ToString().Contains("FINISH_"))
                            lvi = new ListViewItem(listViewTargetService.Groups[4]);
                        else
                            lvi = new ListViewItem(listViewTargetService.Groups[0]);

                        lvi.Text = (string)fileLst.Split('|').GetValue(0);
                        // Sub-items are added in the order that the refresh branch reads by index:
                        // 1 file check, 2 state, 3 time, 4 description.
                        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fileExist ? "True" : "No")); //1 - file check
                        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, (string)fileLst.Split('|').GetValue(1))); //2 state
                        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, DateTime.Now.ToString("HH:mm:ss"))); //3 update time
                        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, (string)fileLst.Split('|').GetValue(2))); //4 description
                        listViewTargetService.Items.Add(lvi);
                    }
                }));
            }
            else
            {
                #region no invokerequired
                // Same logic as the invoked delegate above, run directly when the caller is
                // already on the UI thread.
                bool tItemExist = false;
                foreach (ListViewItem serviceitem in listViewTargetService.Items)
                {
                    //같은 서비스 명이 있는가?
                    if (serviceitem.Text == (string)fileLst.Split('|').GetValue(0)) //0 service name
                    {
                        //최신 서비스 상태인가?
                        if (serviceitem.SubItems[2].Text == (string)fileLst.Split('|').GetValue(1)) //2 state
                        {
                            serviceitem.SubItems[1].Text = fileExist ? "True" : "No"; //1 - file check
                            serviceitem.SubItems[3].Text = DateTime.Now.ToString("HH:mm:ss"); //3 update time
                            serviceitem.SubItems[4].Text = (string)fileLst.Split('|').GetValue(2); //4 description
                            tItemExist = true;
                            break;
                        }
                    }
                }
                if (!tItemExist)
                {
                    ListViewItem lvi;
                    if (fileLst.Split('|').GetValue(1).ToString().Contains("INIT_"))
                        lvi = new ListViewItem(listViewTargetService.Groups[1]);
                    else if (fileLst.Split('|').GetValue(1).ToString().Contains("START_"))
                        lvi = new ListViewItem(listViewTargetService.Groups[2]);
                    else if (fileLst.Split('|').GetValue(1).ToString().Contains("STOP_"))
                        lvi = new ListViewItem(listViewTargetService.Groups[3]);
                    else if (fileLst.Split('|').GetValue(1).ToString().Contains("FINISH_"))
                        lvi = new ListViewItem(listViewTargetService.Groups[4]);
                    else
                        lvi = new ListViewItem(listViewTargetService.Groups[0]);

                    lvi.Text = (string)fileLst.Split('|').GetValue(0);
                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, fileExist ? "True" : "No")); //1 - file check
                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, (string)fileLst.Split('|').GetValue(1))); //2 state
                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, DateTime.Now.ToString("HH:mm:ss"))); //3 update time
                    lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, (string)fileLst.Split('|').GetValue(2))); //4 description
                    listViewTargetService.Items.Add(lvi);
                }
                #endregion
            }
        }

        /// <summary>
        /// Uses only the first selected row. A name containing a backslash is treated as a file
        /// path, and explorer.exe opens its containing directory; service or program names without
        /// one get an error box.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (listViewTargetService.SelectedItems.Count > 0)
            {
                if (listViewTargetService.SelectedItems[0].Text.Contains(@"\"))
                {
                    Process p = new Process();
                    p.StartInfo.FileName = "explorer.exe";
                    p.StartInfo.Arguments = " " + Path.GetDirectoryName(listViewTargetService.SelectedItems[0].Text.Trim());
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This is not file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Same backslash check as toolStripMenuItem1_Click, but passes the full path of the row
        /// itself to explorer.exe instead of its directory.
        /// </summary>
        private void openTheFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewTargetService.SelectedItems.Count > 0)
            {
                if (listViewTargetService.SelectedItems[0].Text.Contains(@"\"))
                {
                    Process p = new Process();
                    p.StartInfo.FileName = "explorer.exe";
                    p.StartInfo.Arguments = " " + listViewTargetService.SelectedItems[0].Text.Trim();
                    p.Start();
                }
                else
                {
                    MessageBox.Show("This is not file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        #endregion

        #region == DATA Recovery ==
        /// <summary>
        /// Prepares the recovery view in order: log columns, progress position 0 with maximum 100,
        /// the pipe message dictionary, and the RCS_NONE state. Clearing forceStop here undoes a
        /// cancel made before this call.
        /// </summary>
        public void InitDataRecovery()
        {
            InitListView();

            SetProgressPos(0);
            SetProgressMax(100);           

            createPipeMessageFunctionDictionary();
            SetRecoveryState(REOCVERY_CONTROL_STATE.RCS_NONE);

            forceStop = false;
        }

        private void InitListView()
        {
            // Each column gets a quarter of the control width, and the last one is 18 px narrower.
            // For example, width 800 gives 200, 200, 200 and 182. The columns are added without
            // clearing any that already exist.
            int length = LoglistView.Width / 4;
            ColumnHeader name = new ColumnHeader();
            name.Text = string.Format("{0}", LangManager.TransLanguage(42));
            name.TextAlign = HorizontalAlignment.Center;
            name.Width = length;
            LoglistView.Columns.Add(name);
            ColumnHeader start = new ColumnHeader();
            start.Text = string.Format("{0}", LangManager.TransLanguage(43));
            start.TextAlign = HorizontalAlignment.Center;
            start.Width = length;
            LoglistView.Columns.Add(start);
            ColumnHeader end = new ColumnHeader();
            end.Text = string.Format("{0}", LangManager.TransLanguage(44));
            end.TextAlign = HorizontalAlignment.Center;
            end.Width = length;
            LoglistView.Columns.Add(end);
            ColumnHeader descrip = new ColumnHeader();
            descrip.Text = string.Format("{0}", LangManager.TransLanguage(45));
            descrip.TextAlign = HorizontalAlignment.Center;
            descrip.Width = length - 18;
            LoglistView.Columns.Add(descrip);

            // beInit tells LoadLanguageTabPageDataRecovery that the four columns now exist and can
            // be indexed.
            beInit = true;
        }

        private void LoadLanguageTabPageDataRecovery()
        {
            DataRecoveryPage.Text = string.Format("{0}", LangManager.TransLanguage(36));
            buttonDataRecoveryRetry.Text = string.Format("{0}", LangManager.TransLanguage(40));
            buttonDataRecoveryCancel.Text = string.Format("{0}", LangManager.TransLanguage(41));
            buttonLogClear.Text = string.Format("{0}", LangManager.TransLanguage(52));

            // Before InitListView has run there are no columns, so Columns[0] would throw; until
            // then only the page and button texts are translated.
            if (!beInit) return;
            LoglistView.Columns[0].Text = string.Format("{0}", LangManager.TransLanguage(42));
            LoglistView.Columns[1].Text = string.Format("{0}", LangManager.TransLanguage(43));
            LoglistView.Columns[2].Text = string.Format("{0}", LangManager.TransLanguage(44));
            LoglistView.Columns[3].Text = string.Format("{0}", LangManager.TransLanguage(45));
        }

        /// <summary>
        /// Appends one log row with name, start time, end time and description. From other threads
        /// it queues the work with BeginInvoke and returns at once without waiting.
        /// </summary>
        private void AddLog(LogItem item)
        {
            if (LoglistView.InvokeRequired)
            {
                LoglistView.BeginInvoke(new MethodInvoker(() =>
                {
                    // The oldest row is removed only when more than 500 already exist, so the
                    // count settles at 501. At 500 the add makes 501; at 501 one is removed and
                    // one is added.
                    if (LoglistView.Items.Count > 500)
                        LoglistView.Items.RemoveAt(0);

                    ListViewItem lvi = new ListViewItem(item.name);
                    lvi.SubItems.Add(item.sTime);
                    lvi.SubItems.Add(item.eTime);
                    lvi.SubItems.Add(item.description);
                    LoglistView.Items.Add(lvi);
                }));
            }
            else
            {
                if (LoglistView.Items.Count > 500)
                    LoglistView.Items.RemoveAt(0);

                ListViewItem lvi = new ListViewItem(item.name);
                lvi.SubItems.Add(item.sTime);
                lvi.SubItems.Add(item.eTime);
                lvi.SubItems.Add(item.description);
                LoglistView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Sends the cancel request through pipeHandler before setting forceStop. Only
        /// InitDataRecovery sets forceStop back to false.
        /// </summary>
        private void buttonDataRecoveryCancel_Click(object sender, System.EventArgs e)
        {
            log.Debug(string.Format("[HARecovery][buttonDataRecoveryCancel_Click]"));

            pipeHandler.RequestRecFileRecoveryTranslationCancel();

            forceStop = true;
        }

        private void buttonDataRecoveryRetry_Click(object sender, System.EventArgs e)
        {
            // Retry only forwards the request and leaves forceStop as it is.
            log.Debug(string.Format("[HARecovery][buttonDataRecoveryRetry_Click]"));

            pipeHandler.RequestRecFileRecoveryTranslationRetry();
        }

        private void buttonLogClear_Click(object sender, System.EventArgs e)
        {
            // Clears only the on-screen rows; the pipe side is left unchanged.
            LoglistView.Items.Clear();
        }
        #endregion

        #region == Progress Bar ==
        /// <summary>
        /// Clamps a negative maximum to 0, then sets the range. The minimum is always reset to 0,
        /// whichever thread makes the call.
        /// </summary>
        private void SetProgressMax(int max)
        {
            if (progressBarDataRecovery.InvokeRequired)
            {
                progressBarDataRecovery.BeginInvoke(new MethodInvoker(() =>
                {
                    if (max < 0)
                        max = 0;
                    progressBarDataRecovery.Maximum = max;
                    progressBarDataRecovery.Minimum = 0;
                }));
            }
            else
            {
                if (max < 0)
                    max = 0;
                progressBarDataRecovery.Maximum = max;
                progressBarDataRecovery.Minimum = 0;
            }
        }

        /// <summary>
        /// Positions outside Minimum..Maximum are dropped without notice, and the label keeps its
        /// old text. In the BeginInvoke branch the range is read when the UI thread runs the
        /// delegate, not when the call is made.
        /// </summary>
        private void SetProgressPos(int pos)
        {
            if (progressBarDataRecovery.InvokeRequired)
            {
                progressBarDataRecovery.BeginInvoke(new MethodInvoker(() =>
                {
                    if ((pos >= progressBarDataRecovery.Minimum) &&
                        (pos <= progressBarDataRecovery.Maximum))
                    {

                        progressBarDataRecovery.Value = pos;
                        // The label shows pos with a percent sign. With the maximum of 100 set by
                        // InitDataRecovery, pos is the percentage itself.
                        labelDataRecoveryPercent.Text = pos.ToString() + "%";
                    }
                }));
            }
            else
            {
                if ((pos >= progressBarDataRecovery.Minimum) &&
                    (pos <= progressBarDataRecovery.Maximum))
                {
                    progressBarDataRecovery.Value = pos;
                    labelDataRecoveryPercent.Text = pos.ToString() + "%";
                }
            }
        }

        /// <summary>
        /// Reads Value without marshalling, unlike the setters above, so call it from the UI
        /// thread.
        /// </summary>
        private int GetProgressPos()
        {
            return progressBarDataRecovery.Value;
        }
        #endregion

        #endregion
    }
}
