namespace CommonMessageForms
{
    partial class HelpForm
    {
        private System.ComponentModel.IContainer components = null;
        private CustomControls.CustomButtonEx btn_Help;
        private CustomControls.CustomButtonEx btn_Close;
        private System.Windows.Forms.Label label_SW_Name;
        private System.Windows.Forms.Label label_SW_Ver;
        private System.Windows.Forms.Label label_SW_Copyright;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpForm));
            this.btn_Help = new CustomControls.CustomButtonEx();
            this.btn_Close = new CustomControls.CustomButtonEx();
            this.label_SW_Name = new System.Windows.Forms.Label();
            this.label_SW_Ver = new System.Windows.Forms.Label();
            this.label_SW_Copyright = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Size = new System.Drawing.Size(420, 33);
            // 
            // btn_Help
            // 
            this.btn_Help.BackgroundImageSet = new System.Drawing.Image[] {
                ((System.Drawing.Image)(resources.GetObject("btn_Help.BackgroundImageSet"))),
                ((System.Drawing.Image)(resources.GetObject("btn_Help.BackgroundImageSet1"))),
                ((System.Drawing.Image)(resources.GetObject("btn_Help.BackgroundImageSet2")))};
            this.btn_Help.ButtonState = 0;
            this.btn_Help.ButtonToggled = false;
            this.btn_Help.Font = new System.Drawing.Font("굴림", 9F);
            this.btn_Help.ForeColorSet = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(0, 0, 0),
                System.Drawing.Color.FromArgb(0, 0, 0),
                System.Drawing.Color.FromArgb(0, 0, 0),
                System.Drawing.Color.FromArgb(123, 123, 123)};
            this.btn_Help.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_Help.IconImageSet = null;
            this.btn_Help.Location = new System.Drawing.Point(0, 0);
            this.btn_Help.ManualStateChange = false;
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.ShadowForeColorSet = new System.Drawing.Color[] {
                System.Drawing.Color.Empty,
                System.Drawing.Color.Empty,
                System.Drawing.Color.Empty,
                System.Drawing.Color.Empty};
            this.btn_Help.Size = new System.Drawing.Size(87, 25);
            this.btn_Help.Style = 0;
            this.btn_Help.TabIndex = 1;
            this.btn_Help.Text = "HELP";
            this.btn_Help.TextBounds = new System.Drawing.Rectangle(26, 6, 35, 13);
            this.btn_Help.ToolTipText = "";
            this.btn_Help.TransparentColor = System.Drawing.Color.Empty;
            this.btn_Help.UseVisualStyleBackColor = true;
            this.btn_Help.UsingTextShadow = false;
            this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.BackgroundImageSet = new System.Drawing.Image[] {
                ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet"))),
                ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet1"))),
                ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImageSet2")))};
            this.btn_Close.ButtonState = 0;
            this.btn_Close.ButtonToggled = false;
            this.btn_Close.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.btn_Close.ForeColorSet = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(0, 0, 0),
                System.Drawing.Color.FromArgb(0, 0, 0),
                System.Drawing.Color.FromArgb(0, 0, 0),
                System.Drawing.Color.FromArgb(123, 123, 123)};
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
            this.btn_Close.Size = new System.Drawing.Size(87, 25);
            this.btn_Close.Style = 0;
            this.btn_Close.TabIndex = 2;
            this.btn_Close.Text = "CLOSE";
            this.btn_Close.TextBounds = new System.Drawing.Rectangle(23, 5, 40, 15);
            this.btn_Close.ToolTipText = "";
            this.btn_Close.TransparentColor = System.Drawing.Color.Empty;
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.UsingTextShadow = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // label_SW_Name
            // 
            this.label_SW_Name.AutoSize = true;
            this.label_SW_Name.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.label_SW_Name.Location = new System.Drawing.Point(26, 80);
            this.label_SW_Name.Name = "label_SW_Name";
            this.label_SW_Name.Size = new System.Drawing.Size(38, 14);
            this.label_SW_Name.TabIndex = 3;
            this.label_SW_Name.Text = "label1";
            // 
            // label_SW_Ver
            // 
            this.label_SW_Ver.AutoSize = false;
            this.label_SW_Ver.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.label_SW_Ver.Location = new System.Drawing.Point(26, 80);
            this.label_SW_Ver.Name = "label_SW_Ver";
            this.label_SW_Ver.Size = new System.Drawing.Size(300, 14);
            this.label_SW_Ver.TabIndex = 3;
            this.label_SW_Ver.Text = "label1";
            // 
            // label_SW_Copyright
            // 
            this.label_SW_Copyright.AutoSize = true;
            this.label_SW_Copyright.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.label_SW_Copyright.Location = new System.Drawing.Point(26, 80);
            this.label_SW_Copyright.Name = "label_SW_Copyright";
            this.label_SW_Copyright.Size = new System.Drawing.Size(38, 14);
            this.label_SW_Copyright.TabIndex = 3;
            this.label_SW_Copyright.Text = "label1";
            // 
            // HelpForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 180);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.label_SW_Name);
            this.Controls.Add(this.label_SW_Ver);
            this.Controls.Add(this.label_SW_Copyright);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HelpForm";
            this.Text = "HelpForm";
            this.Controls.SetChildIndex(this.label_SW_Copyright, 0);
            this.Controls.SetChildIndex(this.label_SW_Ver, 0);
            this.Controls.SetChildIndex(this.label_SW_Name, 0);
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
