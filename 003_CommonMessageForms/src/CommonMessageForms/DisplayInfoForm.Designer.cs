namespace CommonMessageForms
{
    partial class DisplayInfoForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplayInfoForm));
            this.tb_descriptiontxt = new CustomTextBoxEx();
            this.DisplayInfotxt = new System.Windows.Forms.Label();
            this._picdisplayImg = new System.Windows.Forms.PictureBox();
            this.m_Pathlable = new System.Windows.Forms.Label();
            this.m_cbCamName = new CustomControls.CustomChekeBox();
            this.m_cbDatetime = new CustomControls.CustomChekeBox();
            this.m_cbDescription = new CustomControls.CustomChekeBox();
            this.btn_path = new CustomControls.CustomButtonEx();
            this.btn_OK = new CustomControls.CustomButtonEx();
            this.btn_Cancel = new CustomControls.CustomButtonEx();
            this.lb_CameraName = new System.Windows.Forms.Label();
            this.lb_DateTime = new System.Windows.Forms.Label();
            this.lb_Description = new System.Windows.Forms.Label();
            this.tb_SavePath = new CustomTextBoxEx();
            this.m_cbDobuleHeight = new CustomControls.CustomChekeBox();
            this.m_lbDoubleHeight = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._picdisplayImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbCamName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDatetime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDobuleHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Size = new System.Drawing.Size(394, 33);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.btn_Cancel.Location = new System.Drawing.Point(151, 198);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tb_descriptiontxt
            // 
            this.tb_descriptiontxt.BackAlpha = 255;
            this.tb_descriptiontxt.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("tb_descriptiontxt.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("tb_descriptiontxt.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("tb_descriptiontxt.BackgroundImageSet2"))),
        null};
            this.tb_descriptiontxt.CharacterSet = "";
            this.tb_descriptiontxt.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.tb_descriptiontxt.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.tb_descriptiontxt.HorizontalMargin = 3;
            this.tb_descriptiontxt.Location = new System.Drawing.Point(21, 371);
            this.tb_descriptiontxt.MaxLength = 32767;
            this.tb_descriptiontxt.MultiLine = true;
            this.tb_descriptiontxt.Name = "tb_descriptiontxt";
            this.tb_descriptiontxt.PasswordChar = '\0';
            this.tb_descriptiontxt.ReadOnly = false;
            this.tb_descriptiontxt.ShortcutsEnabled = true;
            this.tb_descriptiontxt.Size = new System.Drawing.Size(352, 43);
            this.tb_descriptiontxt.Style = 1;
            this.tb_descriptiontxt.TabIndex = 4;
            this.tb_descriptiontxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tb_descriptiontxt.UpperCaseOnly = false;
            this.tb_descriptiontxt.UseSystemPasswordChar = false;
            // 
            // DisplayInfotxt
            // 
            this.DisplayInfotxt.AutoSize = true;
            this.DisplayInfotxt.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DisplayInfotxt.Location = new System.Drawing.Point(21, 302);
            this.DisplayInfotxt.Name = "DisplayInfotxt";
            this.DisplayInfotxt.Size = new System.Drawing.Size(128, 14);
            this.DisplayInfotxt.TabIndex = 5;
            this.DisplayInfotxt.Text = "Display Information";
            // 
            // lb_CameraName
            // 
            this.lb_CameraName.AutoSize = true;
            this.lb_CameraName.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_CameraName.Location = new System.Drawing.Point(43, 324);
            this.lb_CameraName.Name = "lb_CameraName";
            this.lb_CameraName.Size = new System.Drawing.Size(115, 13);
            this.lb_CameraName.TabIndex = 5;
            this.lb_CameraName.Text = "Camera Name";
            // 
            // lb_DateTime
            // 
            this.lb_DateTime.AutoSize = true;
            this.lb_DateTime.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_DateTime.Location = new System.Drawing.Point(173, 324);
            this.lb_DateTime.Name = "lb_DateTime";
            this.lb_DateTime.Size = new System.Drawing.Size(115, 13);
            this.lb_DateTime.TabIndex = 5;
            this.lb_DateTime.Text = "Date/Time";
            // 
            // lb_Description
            // 
            this.lb_Description.AutoSize = true;
            this.lb_Description.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_Description.Location = new System.Drawing.Point(43, 344);
            this.lb_Description.Name = "Description";
            this.lb_Description.Size = new System.Drawing.Size(115, 13);
            this.lb_Description.TabIndex = 5;
            this.lb_Description.Text = "Description";
            // 
            // _picdisplayImg
            // 
            this._picdisplayImg.BackColor = System.Drawing.Color.Yellow;
            this._picdisplayImg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this._picdisplayImg.Location = new System.Drawing.Point(21, 41);
            this._picdisplayImg.Name = "_picdisplayImg";
            this._picdisplayImg.Size = new System.Drawing.Size(352, 240);
            this._picdisplayImg.TabIndex = 6;
            this._picdisplayImg.TabStop = false;
            // 
            // m_Pathlable
            // 
            this.m_Pathlable.AutoSize = true;
            this.m_Pathlable.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Pathlable.Location = new System.Drawing.Point(21, 420);
            this.m_Pathlable.Name = "m_Pathlable";
            this.m_Pathlable.Size = new System.Drawing.Size(33, 13);
            this.m_Pathlable.TabIndex = 11;
            this.m_Pathlable.Text = "Path";
            // 
            // m_cbCamName
            // 
            this.m_cbCamName.Checked = false;
            this.m_cbCamName.Location = new System.Drawing.Point(24, 323);
            this.m_cbCamName.Name = "m_cbCamName";
            this.m_cbCamName.Size = new System.Drawing.Size(16, 17);
            this.m_cbCamName.TabIndex = 12;
            this.m_cbCamName.TabStop = false;
            // 
            // m_cbDatetime
            // 
            this.m_cbDatetime.Checked = false;
            this.m_cbDatetime.Location = new System.Drawing.Point(154, 323);
            this.m_cbDatetime.Name = "m_cbDatetime";
            this.m_cbDatetime.Size = new System.Drawing.Size(16, 17);
            this.m_cbDatetime.TabIndex = 12;
            this.m_cbDatetime.TabStop = false;
            // 
            // m_cbDescription
            // 
            this.m_cbDescription.Checked = false;
            this.m_cbDescription.Location = new System.Drawing.Point(24, 343);
            this.m_cbDescription.Name = "m_cbDescription";
            this.m_cbDescription.Size = new System.Drawing.Size(16, 17);
            this.m_cbDescription.TabIndex = 12;
            this.m_cbDescription.TabStop = false;
            // 
            // btn_path
            // 
            this.btn_path.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("btn_path.BackgroundImageSet")))};
            this.btn_path.bMultiLine = false;
            this.btn_path.ButtonState = 0;
            this.btn_path.ButtonToggled = false;
            this.btn_path.Font = new System.Drawing.Font("굴림", 9F);
            this.btn_path.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(123, 123, 123)};
            this.btn_path.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_path.IconImageSet = null;
            this.btn_path.Location = new System.Drawing.Point(327, 415);
            this.btn_path.ManualStateChange = false;
            this.btn_path.Name = "btn_path";
            this.btn_path.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_path.Size = new System.Drawing.Size(46, 23);
            this.btn_path.Style = 5;
            this.btn_path.TabIndex = 2;
            this.btn_path.TextBounds = new System.Drawing.Rectangle(55, 12, 0, 0);
            this.btn_path.ToolTipText = "";
            this.btn_path.TransparentColor = System.Drawing.Color.Empty;
            this.btn_path.UsingTextShadow = false;
            this.btn_path.Click += new System.EventHandler(this.btn_path_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImageSet2")))};
            this.btn_OK.bMultiLine = false;
            this.btn_OK.ButtonState = 0;
            this.btn_OK.ButtonToggled = false;
            this.btn_OK.Font = new System.Drawing.Font("Tahoma", 9F);
            this.btn_OK.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(123, 123, 123)};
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
            this.btn_OK.Style = 0;
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextBounds = new System.Drawing.Rectangle(45, 5, 20, 15);
            this.btn_OK.ToolTipText = "";
            this.btn_OK.TransparentColor = System.Drawing.Color.Empty;
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_OK.UsingTextShadow = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImageSet2")))};
            this.btn_Cancel.bMultiLine = false;
            this.btn_Cancel.ButtonState = 0;
            this.btn_Cancel.ButtonToggled = false;
            this.btn_Cancel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.btn_Cancel.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(0, 0, 0),
        System.Drawing.Color.FromArgb(123, 123, 123)};
            this.btn_Cancel.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_Cancel.IconImageSet = null;
            this.btn_Cancel.Location = new System.Drawing.Point(0, 0);
            this.btn_Cancel.ManualStateChange = false;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_Cancel.Size = new System.Drawing.Size(110, 25);
            this.btn_Cancel.Style = 0;
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextBounds = new System.Drawing.Rectangle(35, 5, 39, 15);
            this.btn_Cancel.ToolTipText = "";
            this.btn_Cancel.TransparentColor = System.Drawing.Color.Empty;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.UsingTextShadow = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lb_CameraName
            // 
            this.lb_CameraName.AutoSize = true;
            this.lb_CameraName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_CameraName.Location = new System.Drawing.Point(43, 324);
            this.lb_CameraName.Name = "lb_CameraName";
            this.lb_CameraName.Size = new System.Drawing.Size(82, 14);
            this.lb_CameraName.TabIndex = 5;
            this.lb_CameraName.Text = "Camera Name";
            // 
            // lb_DateTime
            // 
            this.lb_DateTime.AutoSize = true;
            this.lb_DateTime.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_DateTime.Location = new System.Drawing.Point(173, 324);
            this.lb_DateTime.Name = "lb_DateTime";
            this.lb_DateTime.Size = new System.Drawing.Size(65, 14);
            this.lb_DateTime.TabIndex = 5;
            this.lb_DateTime.Text = "Date/Time";
            // 
            // lb_Description
            // 
            this.lb_Description.AutoSize = true;
            this.lb_Description.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_Description.Location = new System.Drawing.Point(43, 344);
            this.lb_Description.Name = "lb_Description";
            this.lb_Description.Size = new System.Drawing.Size(67, 14);
            this.lb_Description.TabIndex = 5;
            this.lb_Description.Text = "Description";
            // 
            // tb_SavePath
            // 
            this.tb_SavePath.BackAlpha = 255;
            this.tb_SavePath.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("tb_SavePath.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("tb_SavePath.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("tb_SavePath.BackgroundImageSet2"))),
        null};
            this.tb_SavePath.CharacterSet = "";
            this.tb_SavePath.Enabled = false;
            this.tb_SavePath.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.tb_SavePath.HorizontalMargin = 3;
            this.tb_SavePath.Location = new System.Drawing.Point(54, 415);
            this.tb_SavePath.MaxLength = 32767;
            this.tb_SavePath.MultiLine = false;
            this.tb_SavePath.Name = "tb_SavePath";
            this.tb_SavePath.PasswordChar = '\0';
            this.tb_SavePath.ReadOnly = true;
            this.tb_SavePath.ShortcutsEnabled = true;
            this.tb_SavePath.Size = new System.Drawing.Size(271, 23);
            this.tb_SavePath.Style = 0;
            this.tb_SavePath.TabIndex = 1;
            this.tb_SavePath.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tb_SavePath.UpperCaseOnly = false;
            this.tb_SavePath.UseSystemPasswordChar = false;
            // 
            // m_cbDobuleHeight
            // 
            this.m_cbDobuleHeight.Checked = false;
            this.m_cbDobuleHeight.Location = new System.Drawing.Point(154, 345);
            this.m_cbDobuleHeight.Name = "m_cbDobuleHeight";
            this.m_cbDobuleHeight.Size = new System.Drawing.Size(16, 17);
            this.m_cbDobuleHeight.TabIndex = 14;
            this.m_cbDobuleHeight.TabStop = false;
            // 
            // m_lbDoubleHeight
            // 
            this.m_lbDoubleHeight.AutoSize = true;
            this.m_lbDoubleHeight.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbDoubleHeight.Location = new System.Drawing.Point(173, 346);
            this.m_lbDoubleHeight.Name = "m_lbDoubleHeight";
            this.m_lbDoubleHeight.Size = new System.Drawing.Size(60, 14);
            this.m_lbDoubleHeight.TabIndex = 13;
            this.m_lbDoubleHeight.Text = "Height x2";
            // 
            // DisplayInfoForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(394, 483);
            this.Controls.Add(this.m_cbDobuleHeight);
            this.Controls.Add(this.m_lbDoubleHeight);
            this.Controls.Add(this.m_cbDatetime);
            this.Controls.Add(this.m_cbDescription);
            this.Controls.Add(this.m_cbCamName);
            this.Controls.Add(this.m_Pathlable);
            this.Controls.Add(this._picdisplayImg);
            this.Controls.Add(this.DisplayInfotxt);
            this.Controls.Add(this.tb_descriptiontxt);
            this.Controls.Add(this.btn_path);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lb_CameraName);
            this.Controls.Add(this.lb_DateTime);
            this.Controls.Add(this.lb_Description);
            this.Controls.Add(this.tb_SavePath);
            this.Name = "DisplayInfoForm";
            this.Text = "DisplayInfo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisplayInfoForm_FormClosing);
            this.Controls.SetChildIndex(this.tb_SavePath, 0);
            this.Controls.SetChildIndex(this.lb_Description, 0);
            this.Controls.SetChildIndex(this.lb_DateTime, 0);
            this.Controls.SetChildIndex(this.lb_CameraName, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.Controls.SetChildIndex(this.btn_path, 0);
            this.Controls.SetChildIndex(this.tb_descriptiontxt, 0);
            this.Controls.SetChildIndex(this.DisplayInfotxt, 0);
            this.Controls.SetChildIndex(this._picdisplayImg, 0);
            this.Controls.SetChildIndex(this.m_Pathlable, 0);
            this.Controls.SetChildIndex(this.m_cbCamName, 0);
            this.Controls.SetChildIndex(this.m_cbDescription, 0);
            this.Controls.SetChildIndex(this.m_cbDatetime, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            this.Controls.SetChildIndex(this.m_lbDoubleHeight, 0);
            this.Controls.SetChildIndex(this.m_cbDobuleHeight, 0);
            ((System.ComponentModel.ISupportInitialize)(this._picdisplayImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbCamName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDatetime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDobuleHeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private CustomTextBoxEx tb_SavePath;
        private System.Windows.Forms.PictureBox _picdisplayImg;
        private CustomTextBoxEx tb_descriptiontxt;
        private System.Windows.Forms.Label DisplayInfotxt;
        private System.Windows.Forms.Label m_Pathlable;
        private System.Windows.Forms.Label lb_CameraName;
        private System.Windows.Forms.Label lb_DateTime;
        private System.Windows.Forms.Label lb_Description;
        private CustomControls.CustomChekeBox m_cbCamName;
        private CustomControls.CustomChekeBox m_cbDatetime;
        private CustomControls.CustomChekeBox m_cbDescription;
        private CustomControls.CustomButtonEx btn_path;
        private CustomControls.CustomButtonEx btn_OK;
        private CustomControls.CustomButtonEx btn_Cancel;
        private CustomControls.CustomChekeBox m_cbDobuleHeight;
        private System.Windows.Forms.Label m_lbDoubleHeight;
    }
}
