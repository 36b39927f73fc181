/*
 * A modal password prompt built on BaseForm: the caller builds it with a title and a screen, shows
 * it, and reads Password once DialogResult is OK. The OK button and Enter in the text box close it
 * with OK. The cancel button and the title bar's close action close it with Cancel. A two-tone
 * rule is drawn above the buttons on each paint.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using CustomControls;

#endregion

namespace CommonMessageForms
{
    public class PasswordInputForm : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Label m_lbInputPassword;
        private CustomButtonEx btn_OK;
        private CustomTextBoxEx txtPassword;
        private CustomButtonEx btn_Close;

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        public PasswordInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor hooks Paint and Load, sets the title and places the buttons; the
        /// parameterless one leaves them at their designer values.
        /// </summary>
        public PasswordInputForm(string strTitle, Screen send_ParentScreen)
        {
            InitializeComponent();

            ParentScreeen = send_ParentScreen;

            Paint += PasswordInputForm_Paint;

            Load += PasswordInputForm_Load;

            TitleText = strTitle;

            btn_OK.Text = Language.GetInstance().GetText("LOGIN_FORM_CONFIRM");
            btn_Close.Text = Language.GetInstance().GetText("OPTION_CANCEL");

            // The pair is 110 + 110 + 7 = 227 wide, so for a width of 292 the OK button starts at
            // (292 - 227) / 2 = 32, and both buttons sit 7 pixels above the bottom edge.
            btn_OK.Location = new Point((Width - (btn_OK.Width + btn_Close.Width + 7))/2, Height - 25 - 7);
            btn_Close.Location = new Point(btn_OK.Right + 7, Height - 25 - 7);
        }

        private void PasswordInputForm_Load(object sender, EventArgs e)
        {
            CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);

            // Focus goes to the inner TextBox, whose PreviewKeyDown is the handler that catches
            // Enter.
            ActiveControl = txtPassword.TextBox;
        }

        private void txtPassword_PreviewKeyDown(object sender, PreviewKeyDownEventArgs args)
        {
            if (args.KeyCode == Keys.Return)
            {
                // Null args are passed because btn_OK_MouseClick uses neither argument.
                btn_OK_MouseClick(sender, null);
            }
        }

        private void PasswordInputForm_Paint(object sender, PaintEventArgs e)
        {
            var darkBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
            var darkPen = new Pen(darkBrush);
            var lightBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
            var lightPen = new Pen(lightBrush);
            Graphics graphics = CreateGraphics();

            // A dark line with a light one just below it forms an etched rule above the buttons.
            graphics.DrawLine(darkPen, new Point(10, Height - 41), new Point(Width - 10, Height - 41));
            graphics.DrawLine(lightPen, new Point(10, Height - 40), new Point(Width - 10, Height - 40));


            graphics.Dispose();
            darkPen.Dispose();
            lightPen.Dispose();
            darkBrush.Dispose();
            lightBrush.Dispose();
        }

        public void btn_OK_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public override void CloseTitle()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (FavoriteForm));
            m_lbInputPassword = new System.Windows.Forms.Label();
            btn_OK = new CustomControls.CustomButtonEx();
            txtPassword = new CustomTextBoxEx();
            btn_Close = new CustomControls.CustomButtonEx();
            SuspendLayout();
            // 
            // m_lbInputPassword
            // 
            m_lbInputPassword.AutoSize = true;
            m_lbInputPassword.Location = new System.Drawing.Point(16, 45);
            m_lbInputPassword.Name = "m_lbInputPassword";
            m_lbInputPassword.Size = new System.Drawing.Size(65, 12);
            m_lbInputPassword.TabIndex = 1;
            m_lbInputPassword.Text = Language.GetInstance().GetText("LOGIN_FORM_PW");
            // 
            // btn_OK
            // 
            btn_OK.BackgroundImageSet = new System.Drawing.Image[]
                {
                    (((System.Drawing.Image) (resources.GetObject("btn_OK.BackgroundImageSet")))),
                    (((System.Drawing.Image) (resources.GetObject("btn_OK.BackgroundImageSet1")))),
                    (((System.Drawing.Image) (resources.GetObject("btn_OK.BackgroundImageSet2"))))
                };
            btn_OK.bMultiLine = false;
            btn_OK.ButtonState = CustomControls.ButtonState.normal;
            btn_OK.ButtonToggled = false;
            btn_OK.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            btn_OK.ForeColorSet = new System.Drawing.Color[]
                {
                    System.Drawing.Color.FromArgb(0, 0, 0), System.Drawing.Color.FromArgb(0, 0, 0), System.Drawing.Color.FromArgb(0, 0, 0), System.Drawing.Color.FromArgb(123, 123, 123)
                };
            btn_OK.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            btn_OK.IconImageSet = null;
            btn_OK.Location = new System.Drawing.Point(0, 0);
            btn_OK.ManualStateChange = false;
            btn_OK.Name = "btn_OK";
            btn_OK.ShadowForeColorSet = new System.Drawing.Color[]
                {System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.Empty};
            btn_OK.Size = new System.Drawing.Size(110, 25);
            btn_OK.Style = CustomControls.ButtonStyle.default1;
            btn_OK.TabIndex = 2;
            btn_OK.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
            btn_OK.ToolTipText = "";
            btn_OK.TransparentColor = System.Drawing.Color.Empty;
            btn_OK.UsingTextShadow = false;
            btn_OK.MouseClick += new System.Windows.Forms.MouseEventHandler(btn_OK_MouseClick);
            // 
            // txtPassword
            // 
            txtPassword.BackAlpha = 255;
            txtPassword.BackgroundImageSet = new System.Drawing.Image[]
                {
                    (((System.Drawing.Image) (resources.GetObject("FavoriteNameTextBox.BackgroundImageSet")))),
                    (((System.Drawing.Image) (resources.GetObject("FavoriteNameTextBox.BackgroundImageSet1")))),
                    (((System.Drawing.Image) (resources.GetObject("FavoriteNameTextBox.BackgroundImageSet2")))),
                    null
                };
            txtPassword.CharacterSet = "";
            txtPassword.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            txtPassword.ForeColorSet = new System.Drawing.Color[]
                {
                    System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black
                };
            txtPassword.HorizontalMargin = 3;
            txtPassword.Location = new System.Drawing.Point(18, 65);
            txtPassword.MaxLength = 12;
            txtPassword.MultiLine = false;
            txtPassword.PasswordChar = '*';
            txtPassword.ReadOnly = false;
            txtPassword.ShortcutsEnabled = true;
            txtPassword.Size = new System.Drawing.Size(249, 23);
            txtPassword.Style = TxtBoxStyle.default1;
            txtPassword.TabIndex = 3;
            txtPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            txtPassword.UpperCaseOnly = false;
            txtPassword.UseSystemPasswordChar = false;
            txtPassword.TextBox.PreviewKeyDown +=
                new System.Windows.Forms.PreviewKeyDownEventHandler(txtPassword_PreviewKeyDown);
            // 
            // btn_Close
            // 
            btn_Close.BackgroundImageSet = new System.Drawing.Image[]
                {
                    (((System.Drawing.Image) (resources.GetObject("btn_Close.BackgroundImageSet")))),
                    (((System.Drawing.Image) (resources.GetObject("btn_Close.BackgroundImageSet1")))),
                    (((System.Drawing.Image) (resources.GetObject("btn_Close.BackgroundImageSet2"))))
                };
            btn_Close.bMultiLine = false;
            btn_Close.ButtonState = CustomControls.ButtonState.normal;
            btn_Close.ButtonToggled = false;
            btn_Close.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F);
            btn_Close.ForeColorSet = new System.Drawing.Color[]
                {
                    System.Drawing.Color.FromArgb(0, 0, 0), System.Drawing.Color.FromArgb(0, 0, 0), System.Drawing.Color.FromArgb(0, 0, 0), System.Drawing.Color.FromArgb(123, 123, 123)
                };
            btn_Close.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            btn_Close.IconImageSet = null;
            btn_Close.Location = new System.Drawing.Point(0, 0);
            btn_Close.ManualStateChange = false;
            btn_Close.Name = "btn_Close";
            btn_Close.ShadowForeColorSet = new System.Drawing.Color[]
                {System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.Empty};
            btn_Close.Size = new System.Drawing.Size(110, 25);
            btn_Close.Style = CustomControls.ButtonStyle.default1;
            btn_Close.TabIndex = 1;
            btn_Close.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
            btn_Close.ToolTipText = "";
            btn_Close.TransparentColor = System.Drawing.Color.Empty;
            btn_Close.UsingTextShadow = false;
            btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(btn_Close_MouseClick);
            // 
            // PasswordInputForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(292, 143);
            Controls.Add(txtPassword);
            Controls.Add(btn_Close);
            Controls.Add(btn_OK);
            Controls.Add(m_lbInputPassword);
            Name = "PasswordInputForm";
            Text = "PasswordInputForm";
            Controls.SetChildIndex(m_lbInputPassword, 0);
            Controls.SetChildIndex(titleBar, 0);
            Controls.SetChildIndex(btn_OK, 0);
            Controls.SetChildIndex(btn_Close, 0);
            Controls.SetChildIndex(txtPassword, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
