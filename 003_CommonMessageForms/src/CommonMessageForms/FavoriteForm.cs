/*
 * Shows a small name-entry dialog on top of BaseForm, with a text box and OK and Cancel buttons.
 * The full constructor builds the controls, keeps the parent screen, hooks Paint and Load, and
 * sets the title. It then loads the localized texts and lays out the buttons. When the form loads,
 * it centers itself on the kept screen. OK returns DialogResult.OK, while Cancel and the title-bar
 * close return Cancel, and the caller reads FavoriteName afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;

namespace CommonMessageForms
{
    public class FavoriteForm : BaseForm
    {
        # region Variable now
        private IContainer components;
        private CustomButtonEx btn_OK;
        private CommonCustomControlLib.CustomTextBoxEx FavoriteNameTextBox;
        private CustomButtonEx btn_Close;
        private Label m_lbInputName;
        # endregion

        // Method for setting and returning values
        #region Return Value Method
        public String FavoriteName
        {
            // Reads and writes the text box directly, so setting it before showing the dialog
            // pre-fills the name.
            get { return FavoriteNameTextBox.Text; }
            set { FavoriteNameTextBox.Text = value; }
        }
        #endregion

        #region Initialization method
        public FavoriteForm()
        {
            InitializeComponent();
        }
        public FavoriteForm(String strTitle, MSG_IMAGE_TYPE sendImageType, System.Windows.Forms.Screen send_ParentScreen)
        {
            InitializeComponent();
            this.ParentScreeen = send_ParentScreen;

            Paint += new PaintEventHandler(FavoriteForm_Paint);
            Load += new EventHandler(FavoriteForm_Load);

            TitleText = strTitle;

            // Runs after InitializeComponent because it needs the buttons to exist with their
            // designer sizes.
            LoadText();
        }
        public void LoadText()
        {
            btn_OK.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_OK");
            btn_Close.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_CANCEL");
            m_lbInputName.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_FAVORITE_ENTERTHENAME");

            // Centers both buttons as one row with a 7-pixel gap: with a Width of 292, (292 - 227)
            // / 2 gives 32, and Y sits 32 above the bottom so the 25-pixel button ends 7 pixels
            // from the edge.
            btn_OK.Location = new Point((this.Width - (btn_OK.Width + btn_Close.Width + 7)) / 2, this.Height - 25 - 7);
            btn_Close.Location = new Point(btn_OK.Right + 7, this.Height - 25 - 7);
        }
        #endregion
        #region Form Load Event
        private void FavoriteForm_Load(object sender, EventArgs e)
        {
            // Only the full constructor hooks this handler, so the parameterless constructor never
            // centers the form.
            CommonLib.CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }
        #endregion

        #region Form Drawing Related Event
        private void FavoriteForm_Paint(object sender, PaintEventArgs e)
        {
            // Drawing using SolidBrush
            SolidBrush darkBrush = new SolidBrush(Color.FromArgb(179, 178, 178));
            SolidBrush lightBrush = new SolidBrush(Color.FromArgb(220, 220, 220));

            // Create pens using the brushes
            Pen darkPen = new Pen(darkBrush);
            Pen lightPen = new Pen(lightBrush);

            Graphics g = CreateGraphics();

            // A dark line with a light line one pixel below draws a divider a few pixels above the
            // button row.
            g.DrawLine(darkPen, new Point(10, this.Height - 41), new Point(this.Width - 10, this.Height - 41));
            g.DrawLine(lightPen, new Point(10, this.Height - 40), new Point(this.Width - 10, this.Height - 40));

            g.Dispose();

            darkPen.Dispose();
            lightPen.Dispose();

            darkBrush.Dispose();
            lightBrush.Dispose();
        }
        #endregion

        #region Confirm Event, Cancel Event
        public void btn_OK_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
        #region Title Bar Close
        public override void CloseTitle()
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
        #region "Dispose" Event
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this null check guards the
            // call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Designer.cs
        /// <summary>
        /// MaxLength is assigned twice on the text box, and the later value of 64 is the one that
        /// stays.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FavoriteForm));
            this.m_lbInputName = new System.Windows.Forms.Label();
            this.btn_OK = new CustomControls.CustomButtonEx();
            this.FavoriteNameTextBox = new CommonCustomControlLib.CustomTextBoxEx();
            this.btn_Close = new CustomControls.CustomButtonEx();
            this.SuspendLayout();
            // 
            // m_lbInputName
            // 
            this.m_lbInputName.AutoSize = true;
            this.m_lbInputName.Location = new System.Drawing.Point(16, 45);
            this.m_lbInputName.Name = "m_lbInputName";
            this.m_lbInputName.Size = new System.Drawing.Size(65, 12);
            this.m_lbInputName.TabIndex = 1;
            this.m_lbInputName.Text = "이름 입력 :";
            // 
            // btn_OK
            // 
            this.btn_OK.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet2")))};
            this.btn_OK.bMultiLine = false;
            this.btn_OK.ButtonState = CustomControls.CustomButtonEx.enumButtonState.Normal;
            this.btn_OK.ButtonToggled = false;
            this.btn_OK.Font = new System.Drawing.Font("굴림", 9F);
            this.btn_OK.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
            this.btn_OK.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_OK.IconImageSet = null;
            this.btn_OK.Location = new System.Drawing.Point(0, 0);
            this.btn_OK.ManualStateChange = false;
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_OK.Size = new System.Drawing.Size(110, 25);
            this.btn_OK.Style = CustomControls.CustomButtonEx.enumButtonStyle.Default;
            this.btn_OK.TabIndex = 2;
            this.btn_OK.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
            this.btn_OK.ToolTipText = "";
            this.btn_OK.TransparentColor = System.Drawing.Color.Empty;
            this.btn_OK.UsingTextShadow = false;
            this.btn_OK.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_OK_MouseClick);
            // 
            // FavoriteNameTextBox
            // 
            this.FavoriteNameTextBox.BackAlpha = 255;
            this.FavoriteNameTextBox.CharacterSet = "";
            this.FavoriteNameTextBox.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.FavoriteNameTextBox.HorizontalMargin = 3;
            this.FavoriteNameTextBox.Location = new System.Drawing.Point(18, 65);
            this.FavoriteNameTextBox.MaxLength = 32767;
            this.FavoriteNameTextBox.MultiLine = false;
            this.FavoriteNameTextBox.Name = "FavoriteNameTextBox";
            this.FavoriteNameTextBox.PasswordChar = '\0';
            this.FavoriteNameTextBox.ReadOnly = false;
            this.FavoriteNameTextBox.ShortcutsEnabled = true;
            this.FavoriteNameTextBox.Size = new System.Drawing.Size(249, 23);
            this.FavoriteNameTextBox.Style = CommonCustomControlLib.CustomTextBox.enumStyle.Default;
            this.FavoriteNameTextBox.TabIndex = 3;
            this.FavoriteNameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.FavoriteNameTextBox.UpperCaseOnly = false;
            this.FavoriteNameTextBox.UseSystemPasswordChar = false;
            this.FavoriteNameTextBox.MaxLength = 64;
            // 
            // btn_Close
            // 
            this.btn_Close.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet2")))};
            this.btn_Close.bMultiLine = false;
            this.btn_Close.ButtonState = CustomControls.CustomButtonEx.enumButtonState.Normal;
            this.btn_Close.ButtonToggled = false;
            this.btn_Close.Font = new System.Drawing.Font("굴림", 9F);
            this.btn_Close.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
            this.btn_Close.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_Close.IconImageSet = null;
            this.btn_Close.Location = new System.Drawing.Point(0, 0);
            this.btn_Close.ManualStateChange = false;
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_Close.Size = new System.Drawing.Size(110, 25);
            this.btn_Close.Style = CustomControls.CustomButtonEx.enumButtonStyle.Default;
            this.btn_Close.TabIndex = 1;
            this.btn_Close.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
            this.btn_Close.ToolTipText = "";
            this.btn_Close.TransparentColor = System.Drawing.Color.Empty;
            this.btn_Close.UsingTextShadow = false;
            this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
            // 
            // FavoriteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 143);
            this.Controls.Add(this.FavoriteNameTextBox);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.m_lbInputName);
            this.Name = "FavoriteForm";
            this.Text = "FavoriteForm";
            this.Controls.SetChildIndex(this.m_lbInputName, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.Controls.SetChildIndex(this.FavoriteNameTextBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
