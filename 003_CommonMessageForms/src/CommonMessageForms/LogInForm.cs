using System;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;

namespace CommonMessageForms
{
    /// <summary>
    /// The sign-in dialog: user ID and password, "save ID" and "auto login", a button that opens
    /// the server settings (RemoteServerSetForm, whose answers GetServerIP/GetServerPort/
    /// GetServerMode/IsMulticast/GetSelectedType pass on) and one that opens the password change
    /// (PasswordChangeForm). OK answers DialogResult.OK for a sign-in; a confirmed password change
    /// also closes with OK and IsApplyPwdChange true, so the caller sends the change instead.
    /// </summary>
    public class LogInForm : BaseForm
    {
        private readonly CommonLib.Channels.SystemInfo m_SysInfo;
        private readonly CustomTextBoxEx m_txtID;
        private readonly CustomTextBoxEx m_txtPassword;
        private readonly CheckBox m_chkSaveID;
        private readonly CheckBox m_chkAutoLogin;
        private RemoteServerSetForm m_ServerSetForm;
        private string m_strServerIP = "127.0.0.1";
        private uint m_nServerPort = 9999;
        private bool m_bLocalMode;
        private bool m_bMulticast;
        private bool m_bApplyPwdChange;
        private string m_strPwdChangeID = "";
        private string m_strPwdNewPwd = "";
        private string m_strPwdOldPwd = "";

        public LogInForm(string strTitle, CommonLib.Channels.SystemInfo sysInfo)
        {
            m_SysInfo = sysInfo;
            Language lang = Language.GetInstance();
            TitleText = strTitle;

            InputDialogLayout.AddLabel(this, lang.GetText("IDS_CMS_LOGIN_ID"), 0);
            m_txtID = InputDialogLayout.AddTextBox(this, 0, false, 64);
            InputDialogLayout.AddLabel(this, lang.GetText("IDS_CMS_PASSWORD"), 1);
            m_txtPassword = InputDialogLayout.AddTextBox(this, 1, true, 32);
            m_chkSaveID = new CheckBox { Text = lang.GetText("IDS_CMS_SAVE_ID"), Location = new Point(18, 65 + 2 * InputDialogLayout.RowHeight - 10), AutoSize = true, TabIndex = 2 };
            m_chkAutoLogin = new CheckBox { Text = lang.GetText("IDS_CMS_AUTO_LOGIN"), Location = new Point(150, m_chkSaveID.Top), AutoSize = true, TabIndex = 3 };
            Controls.Add(m_chkSaveID);
            Controls.Add(m_chkAutoLogin);
            m_chkSaveID.BringToFront();
            m_chkAutoLogin.BringToFront();
            LinkLabel lnkServer = new LinkLabel { Text = lang.GetText("IDS_CMS_SETUP"), Location = new Point(18, m_chkSaveID.Bottom + 6), AutoSize = true, TabIndex = 4 };
            LinkLabel lnkPassword = new LinkLabel { Text = lang.GetText("IDS_CMS_CHANGE_PASSWORD"), Location = new Point(150, lnkServer.Top), AutoSize = true, TabIndex = 5 };
            lnkServer.LinkClicked += (s, e) => ShowServerSettings();
            lnkPassword.LinkClicked += (s, e) => ShowPasswordChange();
            Controls.Add(lnkServer);
            Controls.Add(lnkPassword);
            lnkServer.BringToFront();
            lnkPassword.BringToFront();

            CustomControls.CustomButtonEx btn_OK = InputDialogLayout.AddButton(this, lang.GetText("IDS_CMS_LOGIN"), 6, (s, e) => CloseTitleByEnter());
            CustomControls.CustomButtonEx btn_Cancel = InputDialogLayout.AddButton(this, lang.GetText("IDS_CMS_CANCEL"), 7, (s, e) => CloseTitle());
            InputDialogLayout.Finish(this, 3, btn_OK, btn_Cancel);
            m_txtPassword.TextBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) CloseTitleByEnter(); };

            // The first monitor of the client's settings (1-based), else the primary screen.
            ParentScreeen = Screen.PrimaryScreen;
            if (sysInfo != null && sysInfo.m_Monitor != null && sysInfo.m_Monitor.Length > 0
                && sysInfo.m_Monitor[0].m_nIndex >= 1 && sysInfo.m_Monitor[0].m_nIndex <= Screen.AllScreens.Length)
                ParentScreeen = Screen.AllScreens[sysInfo.m_Monitor[0].m_nIndex - 1];
            Load += (s, e) => CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }

        public string UserID
        {
            get { return m_txtID.Text; }
            set { m_txtID.Text = value; }
        }

        public string Password
        {
            get { return m_txtPassword.Text; }
            set { m_txtPassword.Text = value; }
        }

        public bool SaveID
        {
            get { return m_chkSaveID.Checked; }
            set { m_chkSaveID.Checked = value; }
        }

        public bool AutoLogin
        {
            get { return m_chkAutoLogin.Checked; }
            set { m_chkAutoLogin.Checked = value; }
        }

        /// <summary>The signed-in group's permissions, which decide the viewer ViewerSelectLogin picks.</summary>
        public USER_CAP ViewerCap { get; set; }

        /// <summary>The viewer to start: 1, the console viewer, the one viewer of this client.</summary>
        public int ViewerNum { get; private set; } = 1;

        public void ViewerSelectLogin()
        {
            ViewerNum = 1;
        }

        /// <summary>Windows before 7 (NT 6.1) is not supported; other systems are.</summary>
        public bool CheckSupportOS()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform != PlatformID.Win32NT || os.Version >= new Version(6, 1);
        }

        public void SetServerInfo(string strIP, uint nPort, bool bLocal, bool bMulticast)
        {
            m_strServerIP = string.IsNullOrEmpty(strIP) ? "127.0.0.1" : strIP;
            m_nServerPort = nPort == 0 ? 9999 : nPort;
            m_bLocalMode = bLocal;
            m_bMulticast = bMulticast;
        }

        /// <summary>Opens the server settings; what they keep (address, port, DDNS, mode) is what the getters answer.</summary>
        private void ShowServerSettings()
        {
            m_ServerSetForm = new RemoteServerSetForm(m_strServerIP, m_nServerPort, m_bLocalMode, m_bMulticast);
            m_ServerSetForm.ShowDialog();
            m_strServerIP = m_ServerSetForm.GetServerIP();
            m_nServerPort = m_ServerSetForm.GetServerPort();
            m_bLocalMode = m_ServerSetForm.GetServerMode();
            m_bMulticast = m_ServerSetForm.IsMulticast();
        }

        private void ShowPasswordChange()
        {
            PasswordChangeForm form = new PasswordChangeForm(Screen.FromControl(this));
            form.SetLogInUserID(UserID);
            if (form.ShowDialog() == DialogResult.OK)
            {
                m_bApplyPwdChange = true;
                m_strPwdChangeID = UserID;
                m_strPwdOldPwd = form.GetOldPwd();
                m_strPwdNewPwd = form.GetNewPwd();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        public string GetServerIP()
        {
            return m_ServerSetForm != null ? m_ServerSetForm.GetServerIP() : m_strServerIP;
        }

        public uint GetServerPort()
        {
            return m_ServerSetForm != null ? m_ServerSetForm.GetServerPort() : m_nServerPort;
        }

        public bool GetServerMode()
        {
            return m_bLocalMode;
        }

        public bool IsMulticast()
        {
            return m_bMulticast;
        }

        /// <summary>How the server is found: 0 the address typed, 1 picked from the scan list, 2 by DDNS name.</summary>
        public int GetSelectedType()
        {
            return CommUtil.GetRegIntValueEx("COMMON", "SMSelectedType");
        }

        public bool IsApplyPwdChange()
        {
            return m_bApplyPwdChange;
        }

        public void ClearApplyPwdChange()
        {
            m_bApplyPwdChange = false;
        }

        public string GetPwdChangeID()
        {
            return m_strPwdChangeID;
        }

        public string GetPwdNewPwd()
        {
            return m_strPwdNewPwd;
        }

        public string GetPwdOldPwd()
        {
            return m_strPwdOldPwd;
        }

        public override void CloseTitleByEnter()
        {
            m_bApplyPwdChange = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        public override void CloseTitle()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
