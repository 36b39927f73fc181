using System;
using System.Windows.Forms;
using LMLangLib;

namespace LicenseManager.Page
{
    /// <summary>
    /// Offline activation page of the main form: it shows the offline steps. The form asks it, on
    /// closing, whether an activation is still running.
    /// </summary>
    public class TabPage_OfflineCertification : UserControl
    {
        private System.Windows.Forms.Label lbDes1;

        public TabPage_OfflineCertification()
        {
            InitializeComponent();
            LoadTextList();
        }

        private void LoadTextList()
        {
            lbDes1.Text = SystemControl.GetText(StringID.IDS_LM_OFFLINE_COLLECT_01) + "\r\n" +
                          SystemControl.GetText(StringID.IDS_LM_OFFLINE_COLLECT_O2);
        }

        /// <summary>The page starts no background work, so nothing is ever left running.</summary>
        public bool IsActivating()
        {
            return false;
        }

        private void InitializeComponent()
        {
            this.lbDes1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.lbDes1.Location = new System.Drawing.Point(16, 38);
            this.lbDes1.Name = "lbDes1";
            this.lbDes1.Size = new System.Drawing.Size(610, 60);
            this.Controls.Add(this.lbDes1);
            this.Name = "TabPage_OfflineCertification";
            this.Size = new System.Drawing.Size(642, 530);
            this.ResumeLayout(false);
        }
    }
}
