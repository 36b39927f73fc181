/*
 * Shows a modal dialog that asks for a path. A label shows a message, a text box holds the path,
 * and an optional browse button fills the box from a folder picker. Callers prefill and read the
 * result through MessageText and FilePath, and check DialogResult: the OK button and Enter give
 * OK, while the Close button and title-bar close give Cancel. Every Paint redraws a two-tone
 * separator above the buttons and reapplies the control positions. Load centres the form on the
 * caller's screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using CommonLib;

namespace CommonMessageForms
{
    public class FilePathForm : BaseForm
    {
        #region Field

        private IContainer components;
        private Label label_MessageText;
        private CustomTextBoxEx tb_Path;
        private CustomButtonEx btn_Path;
        private CustomButtonEx btn_OK;
        private CustomButtonEx btn_Close;

        #endregion

        public string MessageText
        {
            set { this.label_MessageText.Text = value; }
            get { return this.label_MessageText.Text; }
        }

        /// <summary>
        /// Set this before showing the form to prefill the box, and read it after an OK result.
        /// </summary>
        public string FilePath
        {
            set { this.tb_Path.Text = value; }
            get { return this.tb_Path.Text; }
        }

        #region Create & Destroy
        /// <summary>
        /// nType 0 hides the browse button and makes the box editable, because InitializeComponent
        /// creates it read-only. Any other value keeps browse-only entry.
        /// </summary>
        public FilePathForm(string strTitle, MSG_IMAGE_TYPE sendImageType, int nType, Screen send_ParentScreeen)
        {
            this.InitializeComponent();
            this.Init_Language();
            
            this.TitleText = strTitle;
            this.ParentScreeen = send_ParentScreeen;

            this.Paint += new PaintEventHandler(FilePathForm_Paint);
            this.Load += new EventHandler(FilePathForm_Load);

            if (nType == 0)
            {
                this.btn_Path.Visible = false;
                this.tb_Path.ReadOnly = false;
            }
        }
        /// <summary>
        /// Without nType the browse button stays visible and the box stays read-only, so the path
        /// can only come from the folder picker.
        /// </summary>
        public FilePathForm(string strTitle, MSG_IMAGE_TYPE sendImageType, Screen send_ParentScreeen)
        {
            this.InitializeComponent();
            this.Init_Language();

            this.TitleText = strTitle;
            this.ParentScreeen = send_ParentScreeen;

            this.Paint += new PaintEventHandler(FilePathForm_Paint);
            this.Load += new EventHandler(FilePathForm_Load);
        }
        #endregion
        #region Page & Event - 전체적인 폼 구성 설정

        /// <summary>
        /// Draws a dark line at Height-41 with a light line one pixel below it to form a groove
        /// above the buttons. It then disposes every GDI object it created. It finishes by calling
        /// Init_Location, so the positions set in InitializeComponent are replaced on every
        /// repaint.
        /// </summary>
        private void FilePathForm_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush darkBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
            Pen darkPen = new Pen(darkBrush);

            SolidBrush lightBrush = new SolidBrush(Color.FromArgb(220, 220, 220));
            Pen lightPen = new Pen(lightBrush);

            Graphics g = this.CreateGraphics();
            g.DrawLine(darkPen, new Point(10, this.Height - 41), new Point(this.Width - 10, this.Height - 41));
            g.DrawLine(lightPen, new Point(10, this.Height - 40), new Point(this.Width - 10, this.Height - 40));
            g.Dispose();
            darkPen.Dispose();
            lightPen.Dispose();
            darkBrush.Dispose();
            lightBrush.Dispose();

            this.Init_Location();
        }

        private void FilePathForm_Load(object sender, EventArgs e)
        {
            CommonLib.CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }
        #endregion
        #region Common - Init, Page 등 전체 구성

        public void Init_Language()
        {
            Language lang = Language.GetInstance();

            this.btn_OK.Text = lang.GetText("IDS_CMS_OK");
            this.btn_Close.Text = lang.GetText("IDS_CMS_CLOSE");


        }


        /// <summary>
        /// Centres OK and Close as a pair with a 7px gap. Example: with Width 423 and two 75px
        /// buttons, OK's x is (423 - 157) / 2 = 133 and Close's x is 133 + 75 + 7 = 215. Both sit
        /// 32px above the bottom edge.
        /// </summary>
        private void Init_Location()
        {
            this.label_MessageText.Location = new System.Drawing.Point(24, 55);
            this.tb_Path.Location = new System.Drawing.Point(24, 73);
            
            this.btn_OK.Location = new System.Drawing.Point((this.Width - (this.btn_OK.Width + this.btn_Close.Width + 7)) / 2, this.Height - 25 - 7);
            this.btn_Close.Location = new System.Drawing.Point(this.btn_OK.Right + 7, this.Height - 25 - 7);

            this.btn_Path.Location = new System.Drawing.Point(353, 73);

        }
        #endregion
        #region Event - Button & Title

        private void btn_OK_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Only an OK result from the picker replaces the text, so cancelling keeps the previous
        /// path.
        /// </summary>
        private void btn_Path_MouseClick(object sender, MouseEventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();

            if (folder.ShowDialog() == DialogResult.OK)
            {
                this.tb_Path.Text = folder.SelectedPath;
            }
        }

        /// <summary>
        /// Enter accepts the current path, just like the OK button.
        /// </summary>
        public override void CloseTitleByEnter()
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closing from the title bar cancels, just like the Close button.
        /// </summary>
        public override void CloseTitle()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. Most of these positions are overwritten by Init_Location on
        /// the first Paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_MessageText = new System.Windows.Forms.Label();
            this.tb_Path = new CustomTextBoxEx();
            this.btn_Path = new CustomControls.CustomButtonEx();
            this.btn_OK = new CustomControls.CustomButtonEx();
            this.btn_Close = new CustomControls.CustomButtonEx();
            this.SuspendLayout();

            this.btn_Path.Location = new System.Drawing.Point(58, 198);
            this.btn_Path.Name = "btn_OK";
            this.btn_Path.Size = new System.Drawing.Size(75, 23);
            this.btn_Path.TabIndex = 1;
            this.btn_Path.UseVisualStyleBackColor = true;
            this.btn_Path.Style = CustomControls.ButtonStyle.BUTTON_PATH;
            this.btn_Path.MouseClick += new MouseEventHandler(btn_Path_MouseClick);

            this.btn_OK.Location = new System.Drawing.Point(58, 198);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.MouseClick += new MouseEventHandler(btn_OK_MouseClick);

            this.btn_Close.Location = new System.Drawing.Point(151, 198);
            this.btn_Close.Name = "btn_Cancel";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 2;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.MouseClick += new MouseEventHandler(btn_Close_MouseClick);

            this.label_MessageText.AutoSize = true;
            this.label_MessageText.Location = new System.Drawing.Point(140, 88);
            this.label_MessageText.Name = "label_MessageText";
            this.label_MessageText.Size = new System.Drawing.Size(38, 12);
            this.label_MessageText.TabIndex = 3;
            this.label_MessageText.Text = "label1";

            this.tb_Path.BackAlpha = ((byte)(255));
            this.tb_Path.CharacterSet = "";
            this.tb_Path.ForeColorSet = new System.Drawing.Color[] { System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black };
            this.tb_Path.HorizontalMargin = 3;
            this.tb_Path.Location = new System.Drawing.Point(134, 49);
            this.tb_Path.MaxLength = 32767;
            this.tb_Path.Name = "FindTextBox";
            this.tb_Path.PasswordChar = '\0';
            this.tb_Path.ReadOnly = true;
            this.tb_Path.ShortcutsEnabled = true;
            this.tb_Path.Size = new System.Drawing.Size(327, 23);
            this.tb_Path.Style = CustomControls.TextBoxStyle.TEXTBOX_T_01;
            this.tb_Path.TabIndex = 1;
            this.tb_Path.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tb_Path.UpperCaseOnly = false;
            this.tb_Path.UseSystemPasswordChar = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(423, 154);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Path);
            this.Controls.Add(this.tb_Path);

            this.Controls.Add(this.label_MessageText);
            this.Name = "FilePathForm";
            this.Text = "OKCancelForm";

            this.Controls.SetChildIndex(this.label_MessageText, 0);
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.Controls.SetChildIndex(this.tb_Path, 0);
            this.Controls.SetChildIndex(this.btn_Path, 0);
            this.ResumeLayout(false);
            this.PerformLayout();


        }
    }
}
