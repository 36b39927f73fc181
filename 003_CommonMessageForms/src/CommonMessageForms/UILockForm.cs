/*
 * Shows a dialog that asks for an ID and a password on a chosen monitor and reports how it was
 * closed through DialogResult. OK means the password was submitted, either by the OK button or by
 * Enter. Abort means logout was confirmed or the timer fired. Ignore means Exit was called.
 * Callers set UserID before showing the form and read UserID and Password after ShowDialog
 * returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonLib;

namespace CommonMessageForms
{
    public class UILockForm : BaseForm
    {
        private Timer m_Timer;

        private System.ComponentModel.IContainer components = null;

        private Label label_ID;
        private Label label_PW;

        private CustomComboBoxEx cb_IDBox;
        private CustomTextBoxEx tb_PWBox;

        private CustomControls.CustomButtonEx btn_OK;

        private TextBox MsgTextBox;

        private CustomControls.CustomButtonEx m_btnLogout;

        private String m_txtID = "";
        private String m_txtPassword = "";

        public UILockForm(String strTitle, CommonLib.Channels.SystemInfo sysInfo, Boolean bSMDisconnect, UInt32 nMonitorIndex)
        {
            InitializeComponent();

            TitleText = strTitle;

            InitLanguage();
            InitLocations();

            // Monitor indices are 1-based here. An index of 0 falls back to the first entry in
            // sysInfo.m_Monitor, so a stored m_nIndex of 2 selects Screen.AllScreens[1].
            if (nMonitorIndex == 0)
            {
                CommonLib.Channels.SystemInfo.Monitor monitor = sysInfo.m_Monitor[0];
                int nScreenIndex = monitor.m_nIndex;
                ParentScreeen = Screen.AllScreens[nScreenIndex - 1];
            }
            else
            {
                ParentScreeen = Screen.AllScreens[nMonitorIndex - 1];
            }

            // When started, the first tick stops and disposes the timer, then closes the form with
            // Abort.
            m_Timer = new Timer();
            m_Timer.Interval = 1;
            m_Timer.Tick += new EventHandler(ExitForm);

            this.Paint += new PaintEventHandler(UILockForm_Paint);
            this.Load += new EventHandler(UILockForm_Load);
            cb_IDBox.SelectionChanged += new EventHandler(cb_IDBox_SelectionChanged);
            this.KeyDown += new KeyEventHandler(UILockForm_KeyDown);
            tb_PWBox.KeyDown += new KeyEventHandler(tb_PWBox_KeyDown);

            StartPosition = FormStartPosition.CenterScreen;

            // This must stay after InitLanguage, because it replaces the lock message that
            // InitLanguage wrote.
            if (bSMDisconnect)
            {
                this.MsgTextBox.Text = Language.GetInstance().GetText("IDS_CMS_MSG_HEARTBEAT_FAIL1"); // 서버와의 Heartbeat Timeout 알림
                this.Text = "ServerCheckForm";
            }

            // This runs after InitializeComponent, so it overrides the designer's 32767 limit.
            tb_PWBox.MaxLength = 32;
        }

        private void tb_PWBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btn_OK_Click(sender, e);
        }

        /// <summary>
        /// Enter anywhere on the form behaves like the OK button. The password box has its own
        /// handler in case it consumes the key first.
        /// </summary>
        private void UILockForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btn_OK_Click(sender, e);
        }

        private void cb_IDBox_SelectionChanged(object sender, EventArgs e)
        {
            // The ID comes from the combo's object list at the selected index, not from its
            // displayed text.
            m_txtID = (String)cb_IDBox._ObjectList[cb_IDBox.SelectedIndex];
        }

        private void UILockForm_Load(Object sender, EventArgs e)
        {
            CommonLib.CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }

        /// <summary>
        /// Draws two adjacent rules, darker over lighter, 41 and 40 pixels above the bottom edge
        /// and inset 10 pixels on each side.
        /// </summary>
        private void UILockForm_Paint(Object sender, PaintEventArgs e)
        {
            // Login 구분선 그리기
            SolidBrush LineBrush1 = new SolidBrush(Color.FromArgb(179, 178, 178));
            Pen LinePen1 = new Pen(LineBrush1);

            SolidBrush LineBrush2 = new SolidBrush(Color.FromArgb(220, 220, 220));
            Pen LinePen2 = new Pen(LineBrush2);

            Graphics g = this.CreateGraphics();
            g.DrawLine(LinePen1, new Point(10, this.Height - 41), new Point(this.Width - 10, this.Height - 41));
            g.DrawLine(LinePen2, new Point(10, this.Height - 40), new Point(this.Width - 10, this.Height - 40));

            g.Dispose();
            LinePen1.Dispose();
            LinePen2.Dispose();
            LineBrush1.Dispose();
            LineBrush2.Dispose();
        }

        private void InitLanguage()
        {
            MsgTextBox.Text = Language.GetInstance().GetText("IDS_CMS_UILOCK_MESSAGE");
            label_ID.Text = Language.GetInstance().GetText("IDS_CMS_LOGIN_ID");
            label_PW.Text = Language.GetInstance().GetText("IDS_CMS_PASSWORD");
            btn_OK.Text = Language.GetInstance().GetText("IDS_CMS_OK");
            m_btnLogout.Text = Language.GetInstance().GetText("IDS_CMS_CMSLOGOUT");
        }

        /// <summary>
        /// Splits the leftover width into three equal gaps: left, between the buttons, and right.
        /// With Width 308 and two 110-pixel buttons, the gap is (308-220)/3 = 29, so OK sits at
        /// x=29 and Logout at x=168, both 32 pixels above the bottom.
        /// </summary>
        private void InitLocations()
        {
            int nOKBtn = btn_OK.Width;
            int nCLBtn = m_btnLogout.Width;

            int nFormWidth = this.Width;
            int nSpace = (nFormWidth - (nOKBtn + nCLBtn)) / 3;

            btn_OK.Location = new Point(nSpace, this.Height - 32);
            m_btnLogout.Location = new Point(nSpace + btn_OK.Width + nSpace, this.Height - 32);
        }

        /// <summary>
        /// The password is copied only here and in CloseTitleByEnter, so Password stays at its
        /// previous value unless the form closes with OK.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            m_txtPassword = tb_PWBox.Text;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public override void CloseTitleByEnter()
        {
            m_txtPassword = tb_PWBox.Text;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void ExitForm(Object sender, EventArgs e)
        {
            m_Timer.Stop();
            m_Timer.Dispose();

            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        private delegate void ExitDelegate();
        /// <summary>
        /// This is callable from any thread. Off the UI thread it re-invokes itself through Invoke,
        /// so the close always runs on the thread that owns the controls.
        /// </summary>
        public void Exit()
        {
            if (this.btn_OK.InvokeRequired == true)
            {
                ExitDelegate ExitCallback = new ExitDelegate(Exit);
                this.Invoke(ExitCallback);
            }
            else
            {
                this.DialogResult = DialogResult.Ignore;
                this.Close();
            }

        }

        public String UserID
        {
            get
            {
                return m_txtID;
            }
            // Each set appends another entry to the combo, but index 0 is selected whatever the
            // count.
            set
            {
                m_txtID = value;
                cb_IDBox.Add(value);
                cb_IDBox.SelectedIndex = 0;
            }
        }

        public String Password
        {
            get
            {
                return m_txtPassword;
            }
            // This only stores the value. It does not fill tb_PWBox.
            set
            {
                m_txtPassword = value;

            }
        }

        /// <summary>
        /// The confirmation box opens on the screen currently holding this form. Confirming closes
        /// with Abort, the same result the timer produces.
        /// </summary>
        private void BtnLogout_Click(object sender, EventArgs e)
        {
            Screen screen = Screen.FromControl(this);

            TwoBtnForm btnForm = new TwoBtnForm(CommonLib.Language.GetInstance().GetText("IDS_CMS_CMSLOGOUT"), MSG_IMAGE_TYPE.QUESTION, MSG_FORM_TYPE.YES_NO, screen);
            btnForm.MessageText = CommonLib.Language.GetInstance().GetText("IDS_CMS_CHECK_LOGOUT");
            if (btnForm.ShowDialog() == DialogResult.OK)
            {
                DialogResult = DialogResult.Abort;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// SetChildIndex(…, 0) moves each control to the front in turn, so m_btnLogout, set last,
        /// ends up topmost, with titleBar just beneath it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UILockForm));
            this.label_ID = new System.Windows.Forms.Label();
            this.label_PW = new System.Windows.Forms.Label();
            this.cb_IDBox = new CustomComboBoxEx();
            this.tb_PWBox = new CustomTextBoxEx();
            this.btn_OK = new CustomControls.CustomButtonEx();
            this.MsgTextBox = new System.Windows.Forms.TextBox();
            this.m_btnLogout = new CustomControls.CustomButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.cb_IDBox)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Size = new System.Drawing.Size(308, 33);
            // 
            // label_ID
            // 
            this.label_ID.AutoSize = false;
            this.label_ID.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.label_ID.Location = new System.Drawing.Point(25, 107);
            this.label_ID.Name = "label_ID";
            this.label_ID.Size = new System.Drawing.Size(80, 14);
            this.label_ID.TabIndex = 2;
            this.label_ID.Text = "label2";
            // 
            // label_PW
            // 
            this.label_PW.AutoSize = false;
            this.label_PW.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.label_PW.Location = new System.Drawing.Point(25, 133);
            this.label_PW.Name = "label_PW";
            this.label_PW.Size = new System.Drawing.Size(80, 14);
            this.label_PW.TabIndex = 3;
            this.label_PW.Text = "label3";
            // 
            // cb_IDBox
            // 
            this.cb_IDBox.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("cb_IDBox.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("cb_IDBox.BackgroundImageSet1")))};
            this.cb_IDBox.Direction = 0;
            this.cb_IDBox.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("cb_IDBox.DropDownAreaImageSet")))};
            this.cb_IDBox.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.cb_IDBox.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.cb_IDBox.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.cb_IDBox.HorizontalMargin = 10;
            this.cb_IDBox.Location = new System.Drawing.Point(127, 102);
            this.cb_IDBox.Name = "cb_IDBox";
            this.cb_IDBox.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("cb_IDBox.ScrollAreaImage")));
            this.cb_IDBox.SearchEnabled = true;
            this.cb_IDBox.SelectedIndex = -1;
            this.cb_IDBox.Size = new System.Drawing.Size(154, 23);
            this.cb_IDBox.Style = -1;
            this.cb_IDBox.TabIndex = 4;
            this.cb_IDBox.TabStop = false;
            this.cb_IDBox.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("cb_IDBox.ThumbBottomImage")));
            this.cb_IDBox.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("cb_IDBox.ThumbBottomSpanImage")));
            this.cb_IDBox.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("cb_IDBox.ThumbMiddleImage")));
            this.cb_IDBox.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("cb_IDBox.ThumbTopImage")));
            this.cb_IDBox.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("cb_IDBox.ThumbTopSpanImage")));
            // 
            // tb_PWBox
            // 
            this.tb_PWBox.BackAlpha = 255;
            this.tb_PWBox.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("tb_PWBox.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("tb_PWBox.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("tb_PWBox.BackgroundImageSet2"))),
        null};
            this.tb_PWBox.CharacterSet = "";
            this.tb_PWBox.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.tb_PWBox.HorizontalMargin = 3;
            this.tb_PWBox.Location = new System.Drawing.Point(127, 130);
            this.tb_PWBox.MaxLength = 32767;
            this.tb_PWBox.MultiLine = false;
            this.tb_PWBox.Name = "tb_PWBox";
            this.tb_PWBox.PasswordChar = '*';
            this.tb_PWBox.ReadOnly = false;
            this.tb_PWBox.ShortcutsEnabled = true;
            this.tb_PWBox.Size = new System.Drawing.Size(154, 23);
            this.tb_PWBox.Style = 0;
            this.tb_PWBox.TabIndex = 5;
            this.tb_PWBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tb_PWBox.UpperCaseOnly = false;
            this.tb_PWBox.UseSystemPasswordChar = false;
            // 
            // btn_OK
            // 
            this.btn_OK.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet2")))};
            this.btn_OK.ButtonState = 0;
            this.btn_OK.ButtonToggled = false;
            this.btn_OK.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.btn_OK.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
            this.btn_OK.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_OK.IconImageSet = null;
            this.btn_OK.Location = new System.Drawing.Point(16, 169);
            this.btn_OK.ManualStateChange = false;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_OK.Size = new System.Drawing.Size(110, 25);
            this.btn_OK.Style = 0;
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextBounds = new System.Drawing.Rectangle(33, 5, 20, 15);
            this.btn_OK.ToolTipText = "";
            this.btn_OK.TransparentColor = System.Drawing.Color.Empty;
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.UsingTextShadow = false;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // MsgTextBox
            // 
            this.MsgTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.MsgTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MsgTextBox.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.MsgTextBox.Location = new System.Drawing.Point(25, 50);
            this.MsgTextBox.Multiline = true;
            this.MsgTextBox.Name = "MsgTextBox";
            this.MsgTextBox.ReadOnly = true;
            this.MsgTextBox.Size = new System.Drawing.Size(255, 45);
            this.MsgTextBox.TabIndex = 6;
            // 
            // m_btnLogout
            // 
            this.m_btnLogout.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("m_btnLogout.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("m_btnLogout.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("m_btnLogout.BackgroundImageSet2")))};
            this.m_btnLogout.ButtonState = 0;
            this.m_btnLogout.ButtonToggled = false;
            this.m_btnLogout.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_btnLogout.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
            this.m_btnLogout.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.m_btnLogout.IconImageSet = null;
            this.m_btnLogout.Location = new System.Drawing.Point(143, 169);
            this.m_btnLogout.ManualStateChange = false;
            this.m_btnLogout.Name = "m_btnLogout";
            this.m_btnLogout.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.m_btnLogout.Size = new System.Drawing.Size(110, 25);
            this.m_btnLogout.Style = 0;
            this.m_btnLogout.TabIndex = 7;
            this.m_btnLogout.Text = "Logout";
            this.m_btnLogout.TextBounds = new System.Drawing.Rectangle(34, 5, 41, 15);
            this.m_btnLogout.ToolTipText = "";
            this.m_btnLogout.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnLogout.UseVisualStyleBackColor = true;
            this.m_btnLogout.UsingTextShadow = false;
            this.m_btnLogout.Click += new System.EventHandler(this.BtnLogout_Click);
            // 
            // UILockForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(308, 207);
            this.Controls.Add(this.m_btnLogout);
            this.Controls.Add(this.label_ID);
            this.Controls.Add(this.label_PW);
            this.Controls.Add(this.MsgTextBox);
            this.Controls.Add(this.cb_IDBox);
            this.Controls.Add(this.tb_PWBox);
            this.Controls.Add(this.btn_OK);
            this.Name = "UILockForm";
            this.Text = "UILockForm";
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.Controls.SetChildIndex(this.tb_PWBox, 0);
            this.Controls.SetChildIndex(this.cb_IDBox, 0);
            this.Controls.SetChildIndex(this.MsgTextBox, 0);
            this.Controls.SetChildIndex(this.label_PW, 0);
            this.Controls.SetChildIndex(this.label_ID, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            this.Controls.SetChildIndex(this.m_btnLogout, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cb_IDBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
