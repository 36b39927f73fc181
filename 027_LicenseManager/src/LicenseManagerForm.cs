/*
 * Hosts the license manager's main window, a fixed-size tab control with five tabs, each filled by
 * its own page control that the constructor creates. The constructor builds the layout, replaces
 * the tab captions with localized text from SystemControl, adds the page controls and selects the
 * tab named by the start argument. On load the form checks the Safenet driver version before
 * loading the SW license info through RSConfig. On closing it refuses to close while any of four
 * pages reports an activation in progress. LM_COMMON supplies the message-box caption from the
 * same localized text table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Resources;
using System.Reflection;

using LicenseManager.Page;
using LicenseManager.ZenleNor;
using LMLangLib;

namespace LicenseManager
{
    public class LicenseManagerForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl MainTabCtrl;
        private System.Windows.Forms.TabPage tabPage_OnlineCertification;
        private System.Windows.Forms.TabPage tabPage_OffLineCertification;
        private System.Windows.Forms.TabPage tabPage_RemoveLicense;
        private System.Windows.Forms.TabPage tabPage_MoveLicense;
        private System.Windows.Forms.TabPage tabPage_HWCertification;

        /// <summary>
        /// The form keeps references to the page controls placed inside the matching TabPage, so
        /// FormClosing can ask each one whether an activation is running.
        /// </summary>
        private TabPage_OnlineCertification page_OnlineCertification;
        private TabPage_OfflineCertification page_OfflineCertification;
        private TabPage_MoveLicense page_MoveLicense;
        private TabPage_RemoveLicense page_RemoveLicense;
        private TabPage_HWCertification page_HWCertification;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManagerForm));
            this.MainTabCtrl = new System.Windows.Forms.TabControl();
            this.tabPage_OnlineCertification = new System.Windows.Forms.TabPage();
            this.tabPage_OffLineCertification = new System.Windows.Forms.TabPage();
            this.tabPage_RemoveLicense = new System.Windows.Forms.TabPage();
            this.tabPage_MoveLicense = new System.Windows.Forms.TabPage();
            this.tabPage_HWCertification = new System.Windows.Forms.TabPage();
            this.MainTabCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTabCtrl
            // 
            this.MainTabCtrl.Controls.Add(this.tabPage_OnlineCertification);
            this.MainTabCtrl.Controls.Add(this.tabPage_OffLineCertification);
            this.MainTabCtrl.Controls.Add(this.tabPage_RemoveLicense);
            this.MainTabCtrl.Controls.Add(this.tabPage_MoveLicense);
            this.MainTabCtrl.Controls.Add(this.tabPage_HWCertification);
            this.MainTabCtrl.Location = new System.Drawing.Point(12, 12);
            this.MainTabCtrl.Name = "MainTabCtrl";
            this.MainTabCtrl.SelectedIndex = 0;
            this.MainTabCtrl.Size = new System.Drawing.Size(650, 550);
            this.MainTabCtrl.TabIndex = 0;
            // 
            // tabPage_OnlineCertification
            // 
            this.tabPage_OnlineCertification.Location = new System.Drawing.Point(4, 22);
            this.tabPage_OnlineCertification.Name = "tabPage_OnlineCertification";
            this.tabPage_OnlineCertification.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_OnlineCertification.Size = new System.Drawing.Size(642, 524);
            this.tabPage_OnlineCertification.TabIndex = 0;
            this.tabPage_OnlineCertification.Text = "Online SW Activation";
            this.tabPage_OnlineCertification.UseVisualStyleBackColor = true;
            // 
            // tabPage_OffLineCertification
            // 
            this.tabPage_OffLineCertification.Location = new System.Drawing.Point(4, 22);
            this.tabPage_OffLineCertification.Name = "tabPage_OffLineCertification";
            this.tabPage_OffLineCertification.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_OffLineCertification.Size = new System.Drawing.Size(642, 518);
            this.tabPage_OffLineCertification.TabIndex = 1;
            this.tabPage_OffLineCertification.Text = "Offline SW Activation";
            this.tabPage_OffLineCertification.UseVisualStyleBackColor = true;
            // 
            // tabPage_RemoveLicense
            // 
            this.tabPage_RemoveLicense.Location = new System.Drawing.Point(4, 22);
            this.tabPage_RemoveLicense.Name = "tabPage_RemoveLicense";
            this.tabPage_RemoveLicense.Size = new System.Drawing.Size(642, 524);
            this.tabPage_RemoveLicense.TabIndex = 2;
            this.tabPage_RemoveLicense.Text = "Remove SW License";
            this.tabPage_RemoveLicense.UseVisualStyleBackColor = true;
            // 
            // tabPage_MoveLicense
            // 
            this.tabPage_MoveLicense.Location = new System.Drawing.Point(4, 22);
            this.tabPage_MoveLicense.Name = "tabPage_MoveLicense";
            this.tabPage_MoveLicense.Size = new System.Drawing.Size(642, 524);
            this.tabPage_MoveLicense.TabIndex = 3;
            this.tabPage_MoveLicense.Text = "Transfer SW License";
            this.tabPage_MoveLicense.UseVisualStyleBackColor = true;
            // 
            // tabPage_HWCertification
            // 
            this.tabPage_HWCertification.Location = new System.Drawing.Point(4, 22);
            this.tabPage_HWCertification.Name = "tabPage_HWCertification";
            this.tabPage_HWCertification.Size = new System.Drawing.Size(642, 518);
            this.tabPage_HWCertification.TabIndex = 4;
            this.tabPage_HWCertification.Text = "HW Dongle Activation";
            this.tabPage_HWCertification.UseVisualStyleBackColor = true;
            // 
            // LicenseManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 572);
            this.Controls.Add(this.MainTabCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "LicenseManagerForm";
            this.Text = "CALDAVIO License Manager (v1.60)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LicenseManagerForm_FormClosing);
            this.Load += new System.EventHandler(this.LicenseManagerForm_Load);
            this.MainTabCtrl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// startPage picks the first tab shown. A value outside the five cases leaves SelectedIndex
        /// at 0 from InitializeComponent, which is the online tab. targetApp is accepted, but no
        /// branch of its switch does anything.
        /// </summary>
        public LicenseManagerForm(StartArgument_Page startPage, StartArgument_TargetApplication targetApp) 
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, because it writes Text on the tab pages and
            // the form that InitializeComponent creates. It overwrites the English captions set
            // there.
            this.LoadTextList();

            this.page_OnlineCertification = new TabPage_OnlineCertification();
            this.page_OfflineCertification = new TabPage_OfflineCertification();
            this.page_MoveLicense = new TabPage_MoveLicense();
            this.page_RemoveLicense = new TabPage_RemoveLicense();
            this.page_HWCertification = new TabPage_HWCertification();
            
            // Each tab page is looked up by the Name string assigned in InitializeComponent, not
            // by its index.
            this.MainTabCtrl.TabPages["tabPage_OnlineCertification"].Controls.Add(this.page_OnlineCertification);
            this.MainTabCtrl.TabPages["tabPage_OfflineCertification"].Controls.Add(this.page_OfflineCertification);
            this.MainTabCtrl.TabPages["tabPage_MoveLicense"].Controls.Add(this.page_MoveLicense);
            this.MainTabCtrl.TabPages["tabPage_RemoveLicense"].Controls.Add(this.page_RemoveLicense);
            this.MainTabCtrl.TabPages["tabPage_HWCertification"].Controls.Add(this.page_HWCertification);

            switch (startPage)
            {
                case StartArgument_Page.TabPage_OnlineCertification:
                    this.MainTabCtrl.SelectedTab = this.MainTabCtrl.TabPages["tabPage_OnlineCertification"];
                    break;
                case StartArgument_Page.TabPage_OfflineCertification:
                    this.MainTabCtrl.SelectedTab = this.MainTabCtrl.TabPages["tabPage_OfflineCertification"];
                    break;
                case StartArgument_Page.TabPage_MoveLicense:
                    this.MainTabCtrl.SelectedTab = this.MainTabCtrl.TabPages["tabPage_MoveLicense"];
                    break;
                case StartArgument_Page.TabPage_RemoveLicense:
                    this.MainTabCtrl.SelectedTab = this.MainTabCtrl.TabPages["tabPage_RemoveLicense"];
                    break;
                case StartArgument_Page.TabPage_HWCertification:
                    this.MainTabCtrl.SelectedTab = this.MainTabCtrl.TabPages["tabPage_HWCertification"];
                    break;
                default:
                    break;
            }

            switch (targetApp)
            {
                case StartArgument_TargetApplication.APP_NONE:
                    break;
                case StartArgument_TargetApplication.APP_RS:
                    break;
                case StartArgument_TargetApplication.APP_VM:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the online, transfer, offline and remove pages are asked. Setting e.Cancel keeps
        /// the window open after the warning, so the user can only close the form once none of them
        /// is activating.
        /// </summary>
        private void LicenseManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (page_OnlineCertification.IsActivating() || page_MoveLicense.IsActivating() || page_OfflineCertification.IsActivating() || page_RemoveLicense.IsActivating())
            {
                MessageBox.Show(SystemControl.GetText(StringID.WARNING_STOP_ACTIVATION), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// License data is loaded only when the driver check passes. Otherwise an error box is
        /// shown and the form still opens, without the license info loaded.
        /// </summary>
        private void LicenseManagerForm_Load(object sender, EventArgs e)
        {            
            //SW 라이선스(코드, 채널수 등) & 만료날짜등 파일 로딩
            if (RSConfig.CheckSafenetDriverVersion())
                RSConfig.LoadSWLicenseInfo();
            else
            {
                MessageBox.Show(SystemControl.GetText(StringID.WARNING_HASP_DRIVER_VERSION), LM_COMMON.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the given bytes to a file of that name in the Windows system directory, and only
        /// when no such file exists. FileMode.CreateNew throws an IOException rather than overwrite
        /// if the file appears between the check and the open.
        /// </summary>
        private void LoadAssemblyFile(byte[] byteResource, string FileName)
        {
            string strIfremovehasp = System.Environment.SystemDirectory;
            strIfremovehasp = strIfremovehasp + "\\" + FileName;
            FileInfo file = new FileInfo(strIfremovehasp);

            if (file.Exists == false)
            {
                Byte[] payload = byteResource;
                FileStream sFamilyNEW = new FileStream(file.FullName, FileMode.CreateNew);
                sFamilyNEW.Write(payload, 0, payload.Length);
                sFamilyNEW.Close();
            }
        }

        /// <summary>
        /// The text table is loaded first so every GetText call below returns localized strings.
        /// When called from another thread, the InvokeRequired branch runs the same assignments on
        /// the UI thread. From the constructor, before any handle exists, InvokeRequired is false
        /// and the direct branch runs.
        /// </summary>
        private void LoadTextList()
        {
            SystemControl.LoadTextList();;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    tabPage_OnlineCertification.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_ONLINE);
                    tabPage_OffLineCertification.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_OFFLINE);
                    tabPage_RemoveLicense.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_REMOVE);
                    tabPage_MoveLicense.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_TRANSFER);
                    tabPage_HWCertification.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_HW);
                    this.Text = SystemControl.GetText(StringID.WINDOW_TITLE) + " (v1.60)";
                }));
            }
            else
            {
                tabPage_OnlineCertification.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_ONLINE);
                tabPage_OffLineCertification.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_OFFLINE);
                tabPage_RemoveLicense.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_REMOVE);
                tabPage_MoveLicense.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_TRANSFER);
                tabPage_HWCertification.Text = SystemControl.GetText(StringID.MAINTAB_TITLE_HW);
                // The caption is the localized window title with the fixed version suffix
                // appended.
                this.Text = SystemControl.GetText(StringID.WINDOW_TITLE) + " (v1.60)";
            }
        }
    }

    /// <summary>
    /// Both MessageBox calls in the form take their caption from here.
    /// </summary>
    public class LM_COMMON
    {
        /// <summary>
        /// The static initializer is evaluated once, no later than the first access. The caption
        /// therefore reflects the text table SystemControl holds at that moment, and later reloads
        /// don't change it.
        /// </summary>
        public static string APP_TITLE = SystemControl.GetText(StringID.WINDOW_TITLE);

        public LM_COMMON() {}
    }
}
