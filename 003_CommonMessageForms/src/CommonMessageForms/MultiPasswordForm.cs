using System;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// Asks for the three additional passwords a recorder wants before it lets the user search
    /// its recordings. Shown modeless: OK or Cancel closes it and raises OKEvent, whose handler
    /// reads DialogResult (OK sends PASSWORD2..4 with the request again).
    /// </summary>
    public class MultiPasswordForm : BaseForm
    {
        public event EventHandler OKEvent;

        private readonly Label m_lbDevice;
        private readonly Label m_lbID;
        private readonly CustomTextBoxEx[] m_txtPasswords = new CustomTextBoxEx[3];
        private readonly string[] m_strPasswords = { "", "", "" };
        private string m_strID = "";
        private string m_strDeviceName = "";

        public MultiPasswordForm(Screen send_ParentScreeen)
        {
            Language lang = Language.GetInstance();
            TitleText = lang.GetText("IDS_CMS_PASSWORD");
            ParentScreeen = send_ParentScreeen;

            m_lbDevice = InputDialogLayout.AddLabel(this, "", 0);
            m_lbID = new Label { AutoSize = true, Location = new System.Drawing.Point(16, 65), Font = m_lbDevice.Font };
            Controls.Add(m_lbID);
            m_lbID.BringToFront();
            for (int i = 0; i < m_txtPasswords.Length; i++)
            {
                InputDialogLayout.AddLabel(this, lang.GetText("IDS_CMS_PASSWORD") + " " + (i + 2), i + 1);
                m_txtPasswords[i] = InputDialogLayout.AddTextBox(this, i + 1, true, 32);
            }
            CustomControls.CustomButtonEx btn_OK = InputDialogLayout.AddButton(this, lang.GetText("IDS_CMS_OK"), 4, (s, e) => CloseWith(DialogResult.OK));
            CustomControls.CustomButtonEx btn_Cancel = InputDialogLayout.AddButton(this, lang.GetText("IDS_CMS_CANCEL"), 5, (s, e) => CloseWith(DialogResult.Cancel));
            InputDialogLayout.Finish(this, 4, btn_OK, btn_Cancel);
            Load += (s, e) => CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }

        /// <summary>The recorder's user ID, shown under its name.</summary>
        public string ID
        {
            get { return m_strID; }
            set { m_strID = value ?? ""; m_lbID.Text = "ID : " + m_strID; }
        }

        public string DeviceName
        {
            get { return m_strDeviceName; }
            set { m_strDeviceName = value ?? ""; m_lbDevice.Text = m_strDeviceName; }
        }

        public string PASSWORD2 { get { return m_strPasswords[0]; } }
        public string PASSWORD3 { get { return m_strPasswords[1]; } }
        public string PASSWORD4 { get { return m_strPasswords[2]; } }

        private void CloseWith(DialogResult result)
        {
            for (int i = 0; i < m_txtPasswords.Length; i++)
                m_strPasswords[i] = result == DialogResult.OK ? m_txtPasswords[i].Text : "";
            DialogResult = result;
            Close();
            if (OKEvent != null)
                OKEvent(this, EventArgs.Empty);
        }

        public override void CloseTitleByEnter()
        {
            CloseWith(DialogResult.OK);
        }

        public override void CloseTitle()
        {
            CloseWith(DialogResult.Cancel);
        }
    }
}
