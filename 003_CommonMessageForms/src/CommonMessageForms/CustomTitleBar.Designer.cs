namespace CommonMessageForms
{
    partial class CustomTitleBar
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Title label.
        /// </summary>
        public System.Windows.Forms.Label label_Title;

        /// <summary>
        /// Close button.
        /// </summary>
        public CustomControls.CustomButtonEx btn_TitleClose;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Title = new System.Windows.Forms.Label();
            this.btn_TitleClose = new CustomControls.CustomButtonEx();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label_Title.ForeColor = System.Drawing.Color.White;
            this.label_Title.Location = new System.Drawing.Point(17, 10);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(20, 33);
            this.label_Title.TabIndex = 20;
            this.label_Title.Text = "la";
            // 
            // btn_TitleClose
            // 
            this.btn_TitleClose.ButtonState = 0;
            this.btn_TitleClose.ButtonToggled = false;
            this.btn_TitleClose.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_TitleClose.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_TitleClose.IconImageSet = null;
            this.btn_TitleClose.Location = new System.Drawing.Point(0, 0);
            this.btn_TitleClose.ManualStateChange = false;
            this.btn_TitleClose.Margin = new System.Windows.Forms.Padding(1);
            this.btn_TitleClose.MaximumSize = new System.Drawing.Size(17, 17);
            this.btn_TitleClose.MinimumSize = new System.Drawing.Size(17, 17);
            this.btn_TitleClose.Name = "btn_TitleClose";
            this.btn_TitleClose.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_TitleClose.Size = new System.Drawing.Size(17, 17);
            this.btn_TitleClose.Style = 1;
            this.btn_TitleClose.TabIndex = 21;
            this.btn_TitleClose.TextBounds = new System.Drawing.Rectangle(8, 9, 0, 0);
            this.btn_TitleClose.ToolTipText = "";
            this.btn_TitleClose.TransparentColor = System.Drawing.Color.Empty;
            this.btn_TitleClose.UseVisualStyleBackColor = false;
            this.btn_TitleClose.UsingTextShadow = false;
            // 
            // CustomTitleBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.btn_TitleClose);
            this.Name = "CustomTitleBar";
            this.Size = new System.Drawing.Size(440, 35);
            this.ResumeLayout(false);
            this.SizeChanged += new System.EventHandler(this.CustomTitleBar_SizeChanged);
        }

        #endregion
    }
}
