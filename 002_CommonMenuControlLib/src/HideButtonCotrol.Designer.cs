namespace CommonMenuControlLib
{
    partial class HideButtonCotrol
    {
        #region 组件设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.HideWindow = new CommonCustomControlLib.CustomButtonEx();
            this.SuspendLayout();
            // 
            // HideWindow
            // 
            this.HideWindow.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(CommonMenuControlLib.Properties.Resources.frame_layout_arrow_right))};
            this.HideWindow.ButtonState = 0;
            this.HideWindow.ButtonToggled = false;
            this.HideWindow.ISToggle = false;
            this.HideWindow.Location = new System.Drawing.Point(0, 0);
            this.HideWindow.ManualStateChange = false;
            this.HideWindow.MaximumSize = new System.Drawing.Size(17, 9);
            this.HideWindow.MinimumSize = new System.Drawing.Size(17, 9);
            this.HideWindow.Name = "HideWindow";
            this.HideWindow.Size = new System.Drawing.Size(17, 9);
            this.HideWindow.Style = CommonCustomControlLib.CustomButtonStyle.CUSTOM_STYLE_IN_INTERFACE;
            this.HideWindow.TabIndex = 0;
            this.HideWindow.Text = "customButtonEx1";
            this.HideWindow.ToggleON = false;
            this.HideWindow.ToolTipText = "";
            this.HideWindow.UseVisualStyleBackColor = true;
            this.HideWindow.Click += new System.EventHandler(this.HideWindow_Click);
            // 
            // HideButtonCotrol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.HideWindow);
            this.Name = "HideButtonCotrol";
            this.Size = new System.Drawing.Size(17, 9);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HideButtonCotrol_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
        public CommonCustomControlLib.CustomButtonEx HideWindow;


    }
}
