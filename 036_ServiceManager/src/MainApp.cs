/*
 * Runs a tray-resident settings window for two optional components, VMG and VMD, plus an update
 * checker, and starts their background services when the form loads. The constructor uses registry
 * paths to decide which of the VMG and VMD tabs exist. VMG settings round-trip through INI_VALUE,
 * VMD settings through the SVMRegistryUtil registry wrapper, and update options through
 * SolralixInfoManager's INI section. The Initialize* methods fill the controls and then disable
 * Apply; the change handlers re-enable it whenever a control differs from the stored value. Apply
 * and OK save update, VMD and VMG settings in that order. Restoring the window reloads every
 * value, and closing or cancelling only minimises it to the tray.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

namespace ServiceManager
{
    public partial class MainApp : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaced in MainApp_Load by a new NotifyIcon owned by m_Container; Resize and
        /// ExitApplication toggle whichever instance this field holds at that time.
        /// </summary>
        private NotifyIcon m_NotifyIcon;
        /// <summary>
        /// Its BeginInteraction result decides whether UIThread runs the form at all.
        /// </summary>
        Desktop m_Desktop = new Desktop();
        private System.ComponentModel.IContainer m_Container = null;
        private System.Windows.Forms.ContextMenu m_ContextMenu = null;
        /// <summary>
        /// Each service field stays null until MainApp_Load creates it, which lets ExitApplication
        /// stop only the ones that were started.
        /// </summary>
        private VMDService vmdServer = null;
        private VMGService vmgServer = null;
        private IPVMDService ipVmdServer = null;
        /// <summary>
        /// Always created in MainApp_Load, so buttonUpdate_Click can call it once the form is
        /// showing.
        /// </summary>
        private VMUpdateService updateServer = null;
        /// <summary>
        /// Shared registry helper; several handlers instead take SVMRegistryUtil.Instance into a
        /// local of their own.
        /// </summary>
        private SVMRegistryUtil vru = SVMRegistryUtil.Instance;
        private System.Windows.Forms.TabControl tabControlSetting;
        private System.Windows.Forms.TabPage tabPageVmg;
        private System.Windows.Forms.TabPage tabPageVmd;
        private System.Windows.Forms.TabPage tabPageAbout;
        private System.Windows.Forms.Label VersionString;
        private System.Windows.Forms.TextBox textBoxVmdSMPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxVmdSMAddress;
        private System.Windows.Forms.TextBox textBox_VMDPath;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.RadioButton radioButton_VMDCheckerDisable;
        private System.Windows.Forms.RadioButton radioButton_VMDCheckerEnable;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_VMDAliveCheckDuration;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_VMGPath;
        private System.Windows.Forms.RadioButton radioButton_VMGCheckerDisable;
        private System.Windows.Forms.RadioButton radioButton_VMGCheckerEnable;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_VMGAliveCheckDuration;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxVmgSMPort;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxVmgSMAddress;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Label CopyRightString;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox comboBoxVmgAddress;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboBoxVmdAddress;
        private System.Windows.Forms.Label label15;
        /// <summary>
        /// Set once in the constructor from the presence of a registry Path; gates tab removal, the
        /// reloads in Resize and which parts Apply and OK save.
        /// </summary>
        private bool m_bIsVMGInstalled = false;
        private bool m_bIsVMDInstalled = false;
        private System.Windows.Forms.TabPage tabPageUpdate;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBox_WhetherToAskUpdate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox_UpdateServerPort;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox_UpdateServerAddress;

        public System.Windows.Forms.GroupBox grpCycle;
        /// <summary>
        /// Raw INI strings for the auto-check flag and the cycle; they are tested with Contains,
        /// not compared whole.
        /// </summary>
        private string AutoCheck = null;
        private string CheckCycle = null;
        public System.Windows.Forms.CheckBox checkBoxUse;
        public System.Windows.Forms.GroupBox groupBoxTime;
        public System.Windows.Forms.ComboBox comboBoxValue;
        public System.Windows.Forms.Label labelDay;
        public System.Windows.Forms.Label labelTime;
        public System.Windows.Forms.DateTimePicker dateTimeValue;
        public System.Windows.Forms.GroupBox groupBoxCycle;
        public System.Windows.Forms.RadioButton radioButtonCycle4;
        public System.Windows.Forms.RadioButton radioButtonCycle3;
        public System.Windows.Forms.RadioButton radioButtonCycle2;
        public System.Windows.Forms.RadioButton radioButtonCycle1;
        /// <summary>
        /// Cycle kind 1 to 4, taken from the last character of the checked radio button's name and
        /// written as CheckCycle; the default 1 matches the Daily button.
        /// </summary>
        private int m_nCycleIndex = 1;
        /// <summary>
        /// One-based day index for CheckValue1; for example, 3 selects combo index 2.
        /// </summary>
        private int nDay = 1;
        /// <summary>
        /// Time of day packed as the integer HHmmss, so 23:30:00 is 233000.
        /// </summary>
        private int nTime = 0;
        private System.Windows.Forms.GroupBox grpManual;
        private System.Windows.Forms.Button buttonUpdate;

        /// <summary>
        /// Created only when VMG is installed; it keeps INI_VALUE in step with edits made to the
        /// VMG INI file outside this form.
        /// </summary>
        private System.IO.FileSystemWatcher IniFileWatcher = null;

        /// <summary>
        /// Builds the controls, detects the installed components, removes the tabs of missing ones
        /// and loads the stored values, in that order, because tab removal shifts the indices that
        /// the later RemoveAt calls rely on.
        /// </summary>
        public MainApp()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


            // check VM is Installed
            string vmgpath = vru.ReadVMGReg("Path");
            // A null Path value from the registry is the only sign used here that the component is
            // absent.
            if (vmgpath != null)
            {
                m_bIsVMGInstalled = true;
            }
            string vmdpath = vru.ReadVMDReg("Path");
            if (vmdpath != null)
            {
                m_bIsVMDInstalled = true;
            }
            if (m_bIsVMGInstalled == true)
            {
                // Watches the VMG install directory named by the registry, so the Path value must
                // name an existing folder or the watcher constructor throws.
                IniFileWatcher = new System.IO.FileSystemWatcher(vru.ReadVMGReg("Path"));
                // Only this one file name raises events; other files in the directory are ignored.
                IniFileWatcher.Filter = "Vmgconfig.ini";
                
                // Watch for changes in size and LastWrite times (not LastAccess: the reload reads the file, which would fire it again without end).
                IniFileWatcher.NotifyFilter = System.IO.NotifyFilters.Size
                                    | System.IO.NotifyFilters.LastWrite;

                // Begin watching.
                IniFileWatcher.EnableRaisingEvents = true;

                // add handler.
                IniFileWatcher.Changed += new System.IO.FileSystemEventHandler(IniFileWatcher_Changed);

                // Loads the VMG tab after the watcher is running, so edits made from then on are
                // reread.
                InitializeVMGInformation();
            }
            else
            {
                // The VMG tab is first, so removing index 0 drops it and moves the VMD tab to
                // index 0.
                tabControlSetting.TabPages.RemoveAt(0); // VMG
            }
            if (m_bIsVMDInstalled == true)
            {
                InitializeVMDInformation();
            }
            else
            {
                // Chooses the VMD tab's index after any VMG removal: with both components missing
                // it now sits at 0, leaving only Update and About; with VMG present it is still at
                // 1.
                if (m_bIsVMGInstalled == false)
                {
                    tabControlSetting.TabPages.RemoveAt(0); // VMD
                }
                else
                {
                    tabControlSetting.TabPages.RemoveAt(1); // VMD
                }
            }
            // Runs last so that its final disabling of Apply follows every programmatic control
            // change made above.
            InitializeUpdateOption();
        }
        /// <summary>
        /// Loads update options into the controls and returns 0, or -1 if any read or parse in the
        /// second block throws; on -1 the rest of the controls keep their previous values and Apply
        /// is left as it was.
        /// </summary>
        public int InitializeUpdateOption()
        {
            try
            {
                // Kept in its own try so that a failed port read does not skip the remaining
                // options.
                textBox_UpdateServerPort.Text = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerPort");
            }
            catch
            {
                textBox_UpdateServerAddress.Text = "80";
            }
            try
            {
                AutoCheck = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "AutoCheck");
                // Any value containing an uppercase Y turns auto-check on; anything else turns it
                // off.
                if (AutoCheck.Contains("Y"))
                {
                    checkBoxUse.Checked = true;
                }
                else
                {
                    checkBoxUse.Checked = false;
                }

                CheckCycle = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckCycle");
                
                // Tests 3, then 2, then 4, and falls back to Daily. Checking a radio button runs
                // radioButtonCycle_CheckedChanged, which rebuilds comboBoxValue's items and resets
                // the time, so this must come before the day and time reads below.
                if (CheckCycle.Contains("3"))
                {
                    radioButtonCycle3.Checked = true;
                }
                else if (CheckCycle.Contains("2"))
                {
                    radioButtonCycle2.Checked = true;
                }
                else if (CheckCycle.Contains("4"))
                {
                    radioButtonCycle4.Checked = true;
                }
                else
                {
                    radioButtonCycle1.Checked = true;
                }

                // Real-time (cycle 4) stores no time or day, so only the other cycles read
                // CheckValue2.
                if (!CheckCycle.Contains("4"))
                {
                    nTime = int.Parse(HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckValue2"));
                    // Unpacks HHmmss: 233000 gives hours 233000/10000 = 23, minutes
                    // (233000/100)%100 = 30 and seconds 233000%100 = 0; only the time part shows
                    // because of the picker's HH:mm:ss format.
                    dateTimeValue.Value = new System.DateTime(2008, 4, 11, nTime / 10000, (nTime / 100) % 100, nTime % 100);

                    // Daily has no day; Weekly and Monthly read a one-based CheckValue1 into the
                    // items the cycle handler has just filled.
                    if (!CheckCycle.Contains("1"))
                    {
                        nDay = int.Parse(HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckValue1"));
                        comboBoxValue.SelectedIndex = nDay - 1;
                    }
                }

                // The stored server type picks which key holds the address; any other type leaves
                // the address box unchanged.
                string ServerType = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerType");
                if (ServerType == "IP")
                {
                    textBox_UpdateServerAddress.Text = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerIP"); ;
                }	
                else if (ServerType == "URL")
                {
                    textBox_UpdateServerAddress.Text = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerURL");
                }
                
                // Reuses the variable for the UpdateAsk flag; only "Y" sets the box, and a box
                // that is already checked is not cleared here.
                ServerType = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "UpdateAsk");
                if (ServerType == "Y")
                {
                    checkBox_WhetherToAskUpdate.Checked = true;
                }
            }
            catch (Exception)
            {
                return -1;
            }

            // The assignments above fire change handlers that enable Apply, so it is turned off
            // again to show that nothing is pending.
            buttonApply.Enabled = false;
            return 0;
        }
        /// <summary>
        /// Called off the UI thread whenever the watched INI changes; it pauses 50 ms before
        /// rereading so the read follows the write that raised the event, and it updates only
        /// INI_VALUE, not the controls.
        /// </summary>
        private void IniFileWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            Thread.Sleep(50);
            INI_VALUE.ReadIniConfig();
        }

        /// <summary>
        /// Constructs the form on the calling thread, runs its message loop on a new thread and
        /// returns at once, so callers get the instance while the UI is still starting.
        /// </summary>
        public static MainApp StartUIThread()
        {
            MainApp instance = new MainApp();
            Thread t = new Thread(new ThreadStart(instance.UIThread));
            t.Start();
            return instance;
        }

        public void UIThread()
        {
            // Request the UI interaction permission
            if (!m_Desktop.BeginInteraction())
            {
                // Without interaction permission Application.Run is never reached, so MainApp_Load
                // never runs and no service is started.
                return;
            }

            Application.Run(this);
        }
        /// <summary>
        /// Builds the tray menu and icon, starts the VMD services, waits, starts VMG and the
        /// updater, then minimises the window to the tray.
        /// </summary>
        private void MainApp_Load(object sender, System.EventArgs e)
        {
            m_ContextMenu = new ContextMenu();

            // Each menu entry restores the window and selects a tab by its fixed index.
            m_ContextMenu.MenuItems.Add(
                new System.Windows.Forms.MenuItem("About", new System.EventHandler(OpenAboutBox)));
            m_ContextMenu.MenuItems.Add(
                new System.Windows.Forms.MenuItem("Setting(VMG)", new System.EventHandler(ShowVMGSetupDialog)));
            m_ContextMenu.MenuItems.Add(
                new System.Windows.Forms.MenuItem("Setting(VMD)", new System.EventHandler(ShowSetupDialog)));
            m_ContextMenu.MenuItems.Add(
                new System.Windows.Forms.MenuItem("Update", new System.EventHandler(ShowUpdateDialog)));
            m_ContextMenu.MenuItems.Add(
                new System.Windows.Forms.MenuItem("Exit", new System.EventHandler(ExitApplication)));

            // The icon is loaded from VMD.ico beside the executable; the Icon constructor throws
            // if that file is missing, which aborts the rest of Load.
            System.Drawing.Icon i = new System.Drawing.Icon(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "VMD.ico"));

            m_Container = new System.ComponentModel.Container();
            // This icon belongs to m_Container rather than to the form's components container.
            m_NotifyIcon = new NotifyIcon(m_Container);
            m_NotifyIcon.ContextMenu = m_ContextMenu;
            m_NotifyIcon.Icon = i;

            m_NotifyIcon.MouseDoubleClick += new MouseEventHandler(m_NotifyIcon_MouseDoubleClick);

            Icon = i;

            // start Vmd Service
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            string path = regUtil.ReadVMDReg("Path");
            // The VMD and IP VMD services are started together, and only when a VMD path is
            // registered.
            if (path != null)
            {
                vmdServer = new VMDService();
                vmdServer.eventOccured += new VMDService.VMDServiceEvtArgHandler(vmdServer_eventOccured);
                vmdServer.Start();
                ipVmdServer = new IPVMDService();
                ipVmdServer.Start();
            }

            // Blocks this UI thread for five seconds so the VMD services run before VMG starts;
            // the window does not respond during that time.
            Thread.Sleep(5000);

            // start Vmg Servcie
            path = regUtil.ReadVMGReg("Path");
            // Reads the VMG path again instead of using m_bIsVMGInstalled, so the registry at load
            // time decides whether VMG starts.
            if (path != null)
            {
                vmgServer = new VMGService();
                vmgServer.eventOccured += new VMGService.VMGServiceEvtArgHandler(vmgServer_eventOccured);
                vmgServer.Start();
            }

            // start Update Service
            updateServer = new VMUpdateService();
            // Started whether or not either component is installed.
            updateServer.Start();

            // 시작을 최소화로
            // Posted, so it runs once the form is shown: Mono asks the window manager to iconify a
            // form minimised earlier before its window is mapped, and the request is lost.
            this.BeginInvoke(new MethodInvoker(delegate { this.WindowState = FormWindowState.Minimized; }));
        }

        /// <summary>
        /// Logs every VMD event under the same "Error occured" text; the only event acted on is
        /// titled "Event" with the detail "Turn on VMD".
        /// </summary>
        private void vmdServer_eventOccured(object sender, VMDServiceEvtArg e)
        {
            Console.WriteLine("Error occured({0}): {1}", e.Title, e.Detail);
            if (e.Title == "Event")
            {
                if (e.Detail == "Turn on VMD")
                {
                    MoveMousePointerToRightUpperSide();
                }
            }
        }

        private void MoveMousePointerToRightUpperSide()
        {
            // An X value far beyond ordinary screen widths, so the pointer ends up at the right
            // edge of the top row of the screen.
            Cursor.Position = new System.Drawing.Point(20000, 0);
        }

        /// <summary>
        /// Only logs; VMG events cause no action.
        /// </summary>
        private void vmgServer_eventOccured(object sender, VMGServiceEvtArg e)
        {
            Console.WriteLine("Error occured({0}): {1}", e.Title, e.Detail);
        }

        private void updateServer_eventOccured(object sender, VMGServiceEvtArg e)
        {
            Console.WriteLine("Error occured({0}): {1}", e.Title, e.Detail);
        }

        /// <summary>
        /// Restores the window and selects the fourth tab, the About page when all four tabs exist.
        /// </summary>
        private void OpenAboutBox(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.tabControlSetting.SelectedIndex = 3;
        }
        /// <summary>
        /// Selects the tab at index 1; if setting the index throws, the catch reports that the VMD
        /// component is not installed.
        /// </summary>
        private void ShowSetupDialog(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Normal;
                this.tabControlSetting.SelectedIndex = 1;
            }
            catch
            {
                MessageBox.Show("VM Decoder is not installed..");
            }
        }

        private void ShowVMGSetupDialog(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Normal;
                this.tabControlSetting.SelectedIndex = 0;
            }
            catch
            {
                MessageBox.Show("VM Gateway is not installed..");
            }

        }
        /// <summary>
        /// Any exception from selecting the Update tab is ignored.
        /// </summary>
        private void ShowUpdateDialog(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Normal;
                this.tabControlSetting.SelectedIndex = 2;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Launches Vmd.exe from the registered VMD directory; nothing happens when no path is
        /// registered.
        /// </summary>
        private void TurnOnVMD(object sender, System.EventArgs e)
        {
            SVMRegistryUtil vru = SVMRegistryUtil.Instance;
            string path = vru.ReadVMDReg("Path");
            if (path != null)
            {
                System.Diagnostics.Process.Start(path + "\\Vmd.exe");
            }
        }

        private void TurnOffVMD(object sender, System.EventArgs e)
        {
            // Finds processes named "Vmd" and kills the first; with none running, indexing the
            // empty array throws and the catch ignores it.
            System.Diagnostics.Process[] processs = System.Diagnostics.Process.GetProcessesByName("Vmd");
            try
            {
                processs[0].Kill();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Hides the tray icon first so it does not stay in the tray after exit, stops every
        /// service that was created, then ends the message loop.
        /// </summary>
        private void ExitApplication(object sender, System.EventArgs e)
        {
            m_NotifyIcon.Visible = false;
            if (vmgServer != null)
            {
                this.vmgServer.Stop();
            }
            if (this.vmdServer != null)
            {
                this.vmdServer.Stop();
            }
            if (this.ipVmdServer != null)
            {
                this.ipVmdServer.Stop();
            }
            if (this.updateServer != null)
            {
                this.updateServer.Stop();
            }

            Application.Exit();
        }

        /// <summary>
        /// Reloads the selected tab from its stored source, which drops any unsaved edits on that
        /// tab; tabs are matched by the captions set in InitializeComponent.
        /// </summary>
        private void tabControlSetting_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            string section = e.TabPage.Text;
            if (section == "VMG") // VMG
            {
                InitializeVMGInformation();
            }
            else if (section == "VMD") // VMD
            {
                InitializeVMDInformation();
            }
            else if (section == "Update")
            {
                InitializeUpdateOption();
            }
            else if (section == "About")
            {
                // The assembly build number is read as a count of days since 1 January 2000 and
                // turned into a calendar date.
                System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                DateTime dtBuild = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);
                dtBuild = dtBuild.AddTicks((long)ver.Build * TimeSpan.TicksPerDay);

                // The yyyyMMdd-style suffix comes from padding month and day to two digits; for
                // example, month 3 prints as 03.
                string appVer = string.Format("v1.60.7_{0:D02}{1:D02}{2:D02}",
                                            dtBuild.Year, dtBuild.Month, dtBuild.Day);

                VersionString.Text = "VM Service Manager" + "\r\n" + appVer;
                CopyRightString.Text = "copyright ⓒ 2013 ELMEBEX VELNELOR Corporation. \r\n" + "All Right Reserved.";
            }
        }

        /// <summary>
        /// Only minimises; pending edits are dropped later because restoring the window reloads
        /// every value in MainApp_Resize.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Saves the update options, then VMD, then VMG, and stops at the first failure; parts
        /// saved before the failure stay saved and Apply stays enabled.
        /// </summary>
        private void buttonApply_Click(object sender, System.EventArgs e)
        {
            if (!SaveUpdateOption())
            {
                MessageBox.Show("Fail.");
                return;
            }


            if (m_bIsVMDInstalled == true && !SaveVMDInformation())
            {
                MessageBox.Show("Fail.");
                return;
            }

            if (m_bIsVMGInstalled == true && !SaveVMGInformation())
            {
                MessageBox.Show("Fail.");
                return;
            }

            buttonApply.Enabled = false;
        }
        /// <summary>
        /// Same save sequence as Apply, but on success it hides the window to the tray instead of
        /// disabling Apply.
        /// </summary>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            if (!SaveUpdateOption())
            {
                MessageBox.Show("Fail.");
                return;
            }

            if (m_bIsVMDInstalled == true && !SaveVMDInformation())
            {
                MessageBox.Show("Fail.");
                return;
            }

            if (m_bIsVMGInstalled == true && !SaveVMGInformation())
            {
                MessageBox.Show("Fail.");
                return;
            }

            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Rejects the save before writing anything when the update server address is neither an IP
        /// nor a recognised host name; otherwise it writes the address under the key for its type
        /// and then the remaining update settings.
        /// </summary>
        private bool SaveUpdateOption()
        {
            string ServerType = CheckAddressType(textBox_UpdateServerAddress.Text);
            if (ServerType != null)
            {
                HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerType", ServerType);
                switch (ServerType)
                {
                    case "IP":
                        HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerIP", textBox_UpdateServerAddress.Text);
                        break;
                    case "URL":
                        HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "ServerURL", textBox_UpdateServerAddress.Text);
                        break;
                }
            }
            else
            {
                MessageBox.Show("invalid address!!");
                return false;
            }

            // Flags are written as Y or N, the same form InitializeUpdateOption tests with
            // Contains("Y").
            HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "UpdateAsk", checkBox_WhetherToAskUpdate.Checked == true ? "Y" : "N");

            HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "AutoCheck", checkBoxUse.Checked == true ? "Y" : "N");
            HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckCycle", m_nCycleIndex.ToString());
            // Daily and real-time leave the combo text blank, so CheckValue1 is stored empty;
            // Weekly and Monthly store the one-based index, for example index 0 as "1".
            if (comboBoxValue.Text.Trim() != "")
            {
                HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckValue1", (comboBoxValue.SelectedIndex + 1).ToString());
            }
            else
            {
                HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckValue1", "");
            }
            // Stored as HHmmss, for example 23:30:00 as "233000", which InitializeUpdateOption
            // unpacks with division and modulo.
            HAUtility.SolralixInfo.SolralixInfoManager.IniWriteValue(HAUtility.SolralixInfo.SolralixInfoManager.UpdateSession, "CheckValue2", dateTimeValue.Value.ToString("HHmmss"));

            return true;
        }

        /// <summary>
        /// Returns "IP" for anything IPAddress.TryParse accepts, "URL" for a name containing .net,
        /// .com or .co., and null otherwise; for example, a bare host name with none of those parts
        /// gives null.
        /// </summary>
        private string CheckAddressType(string addr)
        {
            System.Net.IPAddress ipaddr = null;
            if (System.Net.IPAddress.TryParse(addr, out ipaddr))
            {
                return "IP";
            }
            else
            {
                if (addr.Contains(".net") || addr.Contains(".com") || addr.Contains(".co."))
                {
                    return "URL";
                }
            }

            return null;
        }
        /// <summary>
        /// Validates the VMG fields and writes them to the INI through INI_VALUE. The duration is
        /// written before the address and port are checked, so a later rejection leaves the new
        /// duration stored.
        /// </summary>
        private bool SaveVMGInformation()
        {
            int smPort = 0;
            try
            {
                // Convert.ToInt32 throws on empty, non-numeric or out-of-range text, which the
                // catch below reports as an invalid format.
                int durationSec = Convert.ToInt32(this.textBox_VMGAliveCheckDuration.Text);
                if (durationSec < 10 || durationSec > 300)
                {
                    MessageBox.Show("Input check duration correctly (10 ~ 300sec)");
                    return false;
                }

                INI_VALUE.SetIniValue("DURATION_VMG_ALIVECHECK", durationSec.ToString());

                // IsIPAddress accepts only dotted-quad IPv4 with no leading zeros.
                bool isIP = this.IsIPAddress(this.textBoxVmgSMAddress.Text);

                // Loopback is refused before the general format check, so this message takes
                // precedence.
                if (textBoxVmgSMAddress.Text == "127.0.0.1")
                {
                    MessageBox.Show("Local IP(127.0.0.1) cannot be assigned");
                    return false;
                }
                if (isIP == false)
                {
                    MessageBox.Show("Invalid IP format!!");
                    return false;
                }
                int.TryParse(this.textBoxVmgSMPort.Text, out smPort);

                // TryParse leaves smPort at 0 on bad text, which fails the range check below 1. The
                // port box's five-character limit keeps the text within int range.
                if (smPort < 1 || smPort > 65535)
                {
                    MessageBox.Show("Invalid port!!");
                    return false;
                }
            }
            catch
            {
                MessageBox.Show("Invalid format!!");
                return false;
            }

            // Only the address is compared with the stored value; a port change alone is written
            // without ending any process, and an address change ends every process named "VMG".
            if(INI_VALUE.SM_ADDRESS != textBoxVmgSMAddress.Text)
            {
                MessageBox.Show("VMG will be restarted because SM Address or Port changed.");
                Process[] proc = System.Diagnostics.Process.GetProcessesByName("VMG");

                if (proc.Length > 0)
                {
                    for (int i = 0; i < proc.Length; i++)
                    {
                        Process process = proc[i];
                        process.Kill();
                    }
                }
            }

            INI_VALUE.SetIniValue("SM_ADDRESS", textBoxVmgSMAddress.Text);
            INI_VALUE.SetIniValue("SM_PORT", smPort.ToString());
            if (this.radioButton_VMGCheckerEnable.Checked)
            {
                INI_VALUE.SetIniValue("USE_VMG_ALIVE_CHECK", "on");
            }
            else
            {
                INI_VALUE.SetIniValue("USE_VMG_ALIVE_CHECK", "off");
            }

            // Requires an item to be selected in the NIC combo, which InitializeVMGAddressCombobox
            // always leaves at index 0 or above.
            INI_VALUE.SetIniValue("VMGNIC", comboBoxVmgAddress.SelectedItem.ToString());

            return true;
        }
        /// <summary>
        /// Points INI_VALUE at the registered VMG directory, rereads the INI and copies its values
        /// into the controls. The text assignments fire change handlers that compare against the
        /// same values, and the combo setup at the end disables Apply.
        /// </summary>
        private void InitializeVMGInformation()
        {
            this.textBox_VMGPath.Text = vru.ReadVMGReg("Path");

            INI_VALUE.Path = textBox_VMGPath.Text;
            INI_VALUE.ReadIniConfig();

            this.textBoxVmgSMAddress.Text = INI_VALUE.SM_ADDRESS;

            this.textBoxVmgSMPort.Text = INI_VALUE.SM_PORT.ToString();
            this.textBox_VMGAliveCheckDuration.Text = INI_VALUE.DURATION_VMG_ALIVECHECK.ToString();
            this.SetVMGAliveCheckerRadioBox(INI_VALUE.USE_VMG_ALIVE_CHECK);
            this.InitializeVMGAddressCombobox();
        }
        /// <summary>
        /// Lists "Any Address" followed by each local IPv4 address, then selects the entry equal to
        /// the stored NIC, falling back to "Any Address".
        /// </summary>
        private void InitializeVMGAddressCombobox()
        {
            System.Net.IPHostEntry host;
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            this.comboBoxVmgAddress.Items.Clear();
            this.comboBoxVmgAddress.Items.Add("Any Address");
            // i counts list positions with "Any Address" at 0, so a stored NIC matching the second
            // local address gives i = 2.
            int i = 0;
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    this.comboBoxVmgAddress.Items.Add(ip.ToString());
                }
            }

            string regNic = INI_VALUE.VMGNIC;
            bool bExist = false;
            foreach (string item in this.comboBoxVmgAddress.Items)
            {
                if (regNic == item)
                {
                    bExist = true;
                    break;
                }
                ++i;
            }
            if (bExist == true)
            {
                this.comboBoxVmgAddress.SelectedIndex = i;
            }
            else
            {
                // The stored NIC is not among the current addresses, so "Any Address" is selected
                // and written back to the INI at once, without waiting for Apply.
                this.comboBoxVmgAddress.SelectedIndex = 0;
                INI_VALUE.SetIniValue("VMGNIC", comboBoxVmgAddress.SelectedItem.ToString());
            }

            // Selecting an item fires SelectedIndexChanged, which may enable Apply, so it is
            // disabled again here.
            buttonApply.Enabled = false;
        }
        private void SetVMGAliveCheckerRadioBox(bool status)
        {
            if (status.Equals(true))
            {
                this.radioButton_VMGCheckerEnable.Checked = true;
            }
            else
            {
                this.radioButton_VMGCheckerDisable.Checked = true;
            }
        }
        /// <summary>
        /// Fills the VMD tab from registry values; the port comes from the integer read, the
        /// duration and checker flag from string reads.
        /// </summary>
        private void InitializeVMDInformation()
        {
            this.textBoxVmdSMAddress.Text = vru.ReadVMDReg("SMAddress");
            this.textBox_VMDPath.Text = vru.ReadVMDReg("Path");
            this.textBoxVmdSMPort.Text = vru.ReadVMDRegInt("SMPort").ToString();

            this.textBox_VMDAliveCheckDuration.Text = vru.ReadVMDReg("durationVMDAliveCheck");
            this.SetVMDAliveCheckerRadioBox(vru.ReadVMDReg("useVMDAliveCheck"));
            this.InitializeVMDAddressCombobox();
        }
        /// <summary>
        /// Same listing and matching as the VMG combo, but the NIC is read from and written back to
        /// the registry.
        /// </summary>
        private void InitializeVMDAddressCombobox()
        {
            System.Net.IPHostEntry host;
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            this.comboBoxVmdAddress.Items.Clear();
            this.comboBoxVmdAddress.Items.Add("Any Address");

            int i = 0;
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    this.comboBoxVmdAddress.Items.Add(ip.ToString());
                }
            }

            SVMRegistryUtil vru = SVMRegistryUtil.Instance;
            string regNic = vru.ReadVMDReg("VMDNIC");

            bool bExist = false;
            foreach (string item in this.comboBoxVmdAddress.Items)
            {
                if (regNic == item)
                {
                    bExist = true;
                    break;
                }
                ++i;
            }
            if (bExist == true)
            {
                this.comboBoxVmdAddress.SelectedIndex = i;
            }
            else
            {
                this.comboBoxVmdAddress.SelectedIndex = 0;
                vru.WriteVMDReg("VMDNIC", this.comboBoxVmdAddress.SelectedItem.ToString());
            }

            buttonApply.Enabled = false;
        }
        /// <summary>
        /// Any value containing "on" in any letter case, such as "On", checks Enable; "off" or any
        /// other text checks Disable.
        /// </summary>
        private void SetVMDAliveCheckerRadioBox(string status)
        {
            if (status.ToLower().Contains("on"))
            {
                this.radioButton_VMDCheckerEnable.Checked = true;
            }
            else
            {
                this.radioButton_VMDCheckerDisable.Checked = true;
            }
        }
        /// <summary>
        /// VMD counterpart of SaveVMGInformation with the registry as the store; again the duration
        /// is written before the address and port are validated.
        /// </summary>
        private bool SaveVMDInformation()
        {
            int smPort = 0;
            try
            {
                int durationSec = Convert.ToInt32(this.textBox_VMDAliveCheckDuration.Text);
                if (durationSec < 10 || durationSec > 300)
                {
                    MessageBox.Show("Input check duration correctly (10 ~ 300sec)");
                    return false;
                }

                vru.WriteVMDReg("durationVMDAliveCheck", durationSec.ToString());

                bool isIP = this.IsIPAddress(this.textBoxVmdSMAddress.Text);

                if (this.textBoxVmdSMAddress.Text == "127.0.0.1")
                {
                    MessageBox.Show("Local IP(127.0.0.1) cannot be assigned");
                    return false;
                }
                if (isIP == false)
                {
                    MessageBox.Show("Invalid IP format!!");
                    return false;
                }
                int.TryParse(this.textBoxVmdSMPort.Text, out smPort);

                if (smPort < 1 || smPort > 65535)
                {
                    MessageBox.Show("Invalid port!!");
                    return false;
                }

            }
            catch
            {
                MessageBox.Show("Invalid format!!");
                return false;
            }

            // The address is compared with the current registry value; when it differs, every
            // process named "VMD" is ended before the new values are written.
            string oldSMAddress = vru.ReadVMDReg("SMAddress");

            if (oldSMAddress != this.textBoxVmdSMAddress.Text)
            {
                MessageBox.Show("VMD will be restarted because SM Address or Port changed.");
                Process[] proc = System.Diagnostics.Process.GetProcessesByName("VMD");

                if (proc.Length > 0)
                {
                    for (int i = 0; i < proc.Length; i++)
                    {
                        Process process = proc[i];
                        process.Kill();
                    }
                }
            }

            vru.WriteVMDReg("SMAddress", this.textBoxVmdSMAddress.Text);
            // The port is written as an integer, matching the ReadVMDRegInt read in
            // InitializeVMDInformation.
            vru.WriteVMDReg("SMPort", smPort);
            if (this.radioButton_VMDCheckerEnable.Checked)
            {
                vru.WriteVMDReg("useVMDAliveCheck", "on");
            }
            else
            {
                vru.WriteVMDReg("useVMDAliveCheck", "off");
            }

            vru.WriteVMDReg("VMDNIC", this.comboBoxVmdAddress.SelectedItem.ToString());

            return true;
        }
        /// <summary>
        /// Requires exactly four dot-separated parts, each a plain decimal from 0 to 255 with no
        /// sign or leading zero: "1.2.3" fails the count, "256" fails the range, and "01" parses to
        /// 1, whose two-character length does not match, so it fails.
        /// </summary>
        private bool IsIPAddress(string AddressFormatString)
        {
            string[] parts = AddressFormatString.Split(new char[] { '.' });

            if (parts.Length != 4)  // should be only 4-part
                return false;

            foreach (string part in parts)
            {
                int i;
                if (!(int.TryParse(part, out i) && i.ToString().Length.Equals(part.Length) && i >= 0 && i <= 255))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// True when the text has only digits, dots and minus signs; empty text has no disallowed
        /// character and so counts as numeric.
        /// </summary>
        private bool IsNUM(string text)
        {
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex("[^0-9.-]+"); //regex that matches disallowed text


            return !regex.IsMatch(text);
        }

        /// <summary>
        /// Restoring the window raises Resize, which reloads all settings and shows the form in the
        /// taskbar.
        /// </summary>
        private void m_NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Action for Double Click
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Minimising shows the tray icon and hides the form from the taskbar; restoring does the
        /// reverse and reloads every tab from storage, which is how Cancel discards edits.
        /// </summary>
        private void MainApp_Resize(object sender, System.EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                m_NotifyIcon.Visible = true;
                // The Created check skips the taskbar change until the window exists, because
                // changing ShowInTaskbar recreates the window handle.
                if (this.Created) this.ShowInTaskbar = false;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                m_NotifyIcon.Visible = false;
                if (this.Created) this.ShowInTaskbar = true;

                if (m_bIsVMGInstalled == true)
                {
                    this.InitializeVMGInformation();
                }

                if (m_bIsVMDInstalled == true)
                {
                    this.InitializeVMDInformation();
                }

                // Apply is disabled afterwards even if InitializeUpdateOption returned -1 before
                // reaching its own disable.
                this.InitializeUpdateOption();
                buttonApply.Enabled = false;
            }
        }

        /// <summary>
        /// A user close becomes a minimise to the tray; other close reasons, such as the
        /// Application.Exit call in ExitApplication, are not cancelled.
        /// </summary>
        private void MainApp_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }
        }

        #region textbox event handler
        /// <summary>
        /// Lets through only digit characters and backspace (0x08).
        /// </summary>
        private void textBoxVmgSMPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = !(Char.IsDigit(e.KeyChar) || e.KeyChar == (char)0x08);
        }

        private void textBox_VMGAliveCheckDuration_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = !(Char.IsDigit(e.KeyChar) || e.KeyChar == (char)0x08);
        }
        /// <summary>
        /// Enables Apply when the text differs from the address last read from the INI.
        /// </summary>
        private void textBoxVmgSMAddress_TextChanged(object sender, EventArgs e)
        {
            if (!(INI_VALUE.SM_ADDRESS.Equals(this.textBoxVmgSMAddress.Text)))
            {
                this.ButtonApplyActivate();
            }
        }
        /// <summary>
        /// Empty text is ignored so that clearing the box does not enable Apply; non-numeric text
        /// or a different number enables it.
        /// </summary>
        private void textBoxVmgSMPort_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxVmgSMPort.Text == "")
            {
                return;
            }
            int port;
            if (!Int32.TryParse(this.textBoxVmgSMPort.Text, out port) || !(INI_VALUE.SM_PORT.Equals(port)))
            {
                this.ButtonApplyActivate();
            }
        }
        /// <summary>
        /// Same rule as the port box: empty is ignored, and unparsable or different values enable
        /// Apply.
        /// </summary>
        private void textBox_VMGAliveCheckDuration_TextChanged(object sender, EventArgs e)
        {
            if (this.textBox_VMGAliveCheckDuration.Text == "")
            {
                return;
            }
            int duration;
            if (!Int32.TryParse(this.textBox_VMGAliveCheckDuration.Text, out duration) || !(INI_VALUE.DURATION_VMG_ALIVECHECK.Equals(duration)))
            {
                this.ButtonApplyActivate();
            }
        }
        /// <summary>
        /// CheckedChanged fires for both the button that gains and the one that loses the check, so
        /// only the newly checked one compares with the stored flag.
        /// </summary>
        private void radioButton_VMGCheckerEnable_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;

            if (rb.Checked)
            {
                if (INI_VALUE.USE_VMG_ALIVE_CHECK == false)
                {
                    this.ButtonApplyActivate();
                }
            }
        }
        private void radioButton_VMGCheckerDisable_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;

            if (rb.Checked)
            {
                if (INI_VALUE.USE_VMG_ALIVE_CHECK == true)
                {
                    this.ButtonApplyActivate();
                }
            }
        }
        /// <summary>
        /// Rereads the registry on every keystroke and compares the text exactly; the Debug lines
        /// appear only when a debug listener is attached.
        /// </summary>
        private void textBoxVmdSMAddress_TextChanged(object sender, EventArgs e)
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            if (regUtil == null)
            {
                System.Diagnostics.Debug.WriteLine("RegUtil is null? Why?");
            }
            else
            {
                System.Diagnostics.Debug.WriteLine(regUtil.ToString() + "[" + this.textBoxVmdSMAddress.Text + "]");
                if (!(regUtil.ReadVMDReg("SMAddress").Equals(this.textBoxVmdSMAddress.Text)))
                {
                    System.Diagnostics.Debug.WriteLine("SMAddress -> different..");
                    ButtonApplyActivate();
                }

                System.Diagnostics.Debug.WriteLine("Corrective Action.");
            }
        }
        /// <summary>
        /// Compares numerically with the stored integer port, so "0080" and "80" count as equal.
        /// </summary>
        private void textBoxVmdSMPort_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxVmdSMPort.Text == "")
            {
                return;
            }

            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            int port;
            if (!Int32.TryParse(this.textBoxVmdSMPort.Text, out port) || !(regUtil.ReadVMDRegInt("SMPort").Equals(port)))
            {
                this.ButtonApplyActivate();
            }
        }
        /// <summary>
        /// Compares the raw text with the registry string, so "030" and "30" count as different and
        /// enable Apply.
        /// </summary>
        private void textBox_VMDAliveCheckDuration_TextChanged(object sender, EventArgs e)
        {
            if (this.textBox_VMDAliveCheckDuration.Text == "")
            {
                return;
            }

            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            if (!(regUtil.ReadVMDReg("durationVMDAliveCheck").Equals(this.textBox_VMDAliveCheckDuration.Text)))
            {
                this.ButtonApplyActivate();
            }

        }
        /// <summary>
        /// Handles both directions, since checking one radio unchecks the other; the checked state
        /// is compared with the stored text "true" or "false", ignoring case.
        /// </summary>
        private void radioButton_VMDCheckerEnable_CheckedChanged(object sender, EventArgs e)
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            if (this.radioButton_VMDCheckerEnable.Checked)
            {
                if (!(regUtil.ReadVMDReg("useVMDAliveCheck").ToLower() == "true"))
                {
                    this.ButtonApplyActivate();
                }
            }
            if (!(this.radioButton_VMDCheckerEnable.Checked))
            {
                if (!(regUtil.ReadVMDReg("useVMDAliveCheck").ToLower() == "false"))
                {
                    this.ButtonApplyActivate();
                }
            }
        }
        /// <summary>
        /// Left empty because the Enable handler already reacts to both transitions of the pair.
        /// </summary>
        private void radioButton_VMDCheckerDisable_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Compares the selected item's text with the NIC stored in INI_VALUE.
        /// </summary>
        private void comboBoxVmgAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(INI_VALUE.VMGNIC.Equals(comboBoxVmgAddress.SelectedItem.ToString())))
            {
                this.ButtonApplyActivate();
            }
        }

        /// <summary>
        /// Compares the selected item's text with the VMDNIC registry value, reread on each change.
        /// </summary>
        private void comboBoxVmdAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            if (!(regUtil.ReadVMDReg("VMDNIC").Equals(this.comboBoxVmdAddress.SelectedItem.ToString())))
            {
                this.ButtonApplyActivate();
            }
        }
        #endregion textbox event handler

        #region Checkbox event handler
        /// <summary>
        /// Any toggle enables Apply, including the programmatic one in InitializeUpdateOption,
        /// which disables Apply again afterwards.
        /// </summary>
        private void checkBoxUse_CheckStateChanged(object sender, System.EventArgs e)
        {
            this.ButtonApplyActivate();
        }
        #endregion Checkbox event handler

        #region combobox event handler
        /// <summary>
        /// Reacts only for the newly checked button and takes the cycle from the final digit of its
        /// name, so "radioButtonCycle3" gives 3; renaming a button changes the stored cycle.
        /// </summary>
        private void radioButtonCycle_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Checked == false)
                return;
            m_nCycleIndex = Convert.ToInt32(rb.Name.Substring(rb.Name.Length - 1, 1));
            // Cleared before each case so that Daily and Real-time save an empty CheckValue1.
            comboBoxValue.Text = "";
            switch (m_nCycleIndex)
            {
                // Daily: no day list, the time stays editable and is reset to now.
                case 1:
                    comboBoxValue.Items.Clear();
                    comboBoxValue.Text = "";
                    comboBoxValue.Enabled = false;
                    dateTimeValue.Enabled = true;
                    dateTimeValue.Value = DateTime.Now;
                    break;
                case 2:
                    // Weekly: seven entries taken from message ids 23 to 29; the first is selected
                    // after the combo is enabled, so its change handler enables Apply.
                    comboBoxValue.Items.Clear();
                    for (int i = 23; i <= 29; i++)
                        comboBoxValue.Items.Add(UpdateCommon.ClassDefine.GetMessage(i));
                    comboBoxValue.Enabled = true;
                    comboBoxValue.SelectedIndex = 0;
                    dateTimeValue.Enabled = true;
                    dateTimeValue.Value = DateTime.Now;
                    break;
                case 3:
                    // Monthly: 31 entries, each a day number followed by the text of message id
                    // 92.
                    comboBoxValue.Items.Clear();
                    for (int i = 1; i <= 31; i++)
                    {
                        comboBoxValue.Items.Add(i.ToString() + " " + UpdateCommon.ClassDefine.GetMessage(92));
                    }
                    comboBoxValue.Enabled = true;
                    comboBoxValue.SelectedIndex = 0;
                    dateTimeValue.Enabled = true;
                    dateTimeValue.Value = DateTime.Now;
                    break;
                case 4:
                    // Real-time: neither day nor time applies, so both controls are disabled.
                    comboBoxValue.Enabled = false;
                    comboBoxValue.Items.Clear();
                    dateTimeValue.Enabled = false;
                    dateTimeValue.Value = DateTime.Now;
                    break;
            }

            // Any cycle change counts as pending, even when it reproduces the stored setting.
            this.ButtonApplyActivate();
        }
        /// <summary>
        /// Ignores selection changes while the combo is disabled, such as those caused by clearing
        /// its items.
        /// </summary>
        private void comboBoxValue_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (comboBoxValue.Enabled)
            {
                this.ButtonApplyActivate();
            }
        }
        /// <summary>
        /// Enables Apply on every time change, including the reset to now done by the cycle
        /// handler.
        /// </summary>
        private void dateTimeValue_ValueChanged(object sender, System.EventArgs e)
        {
            this.ButtonApplyActivate();
        }
        #endregion combobox event handler
        private void ButtonApplyActivate()
        {
            this.buttonApply.Enabled = true;
        }

        /// <summary>
        /// Runs a manual update check through the service started in MainApp_Load.
        /// </summary>
        private void buttonUpdate_Click(object sender, System.EventArgs e)
        {
            updateServer.CheckUpdate();
        }

        /// <summary>
        /// Asks the update service for its release notes.
        /// </summary>
        private void buttonReleaseNote_Click(object sender, System.EventArgs e)
        {
            updateServer.CheckReleaseNote();
        }
    }
}
