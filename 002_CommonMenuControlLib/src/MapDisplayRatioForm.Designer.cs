namespace CommonMenuControlLib
{
    partial class MapDisplayRatioForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapDisplayRatioForm));
            this.btn_MapLayout_Free = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_3 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_12 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_5 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_7 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_4 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_16 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_20 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_9 = new CommonCustomControlLib.CustomButtonEx();
            this.btn_MapLayout_1_11 = new CommonCustomControlLib.CustomButtonEx();
            this.pb_sel10 = new System.Windows.Forms.PictureBox();
            this.pb_sel9 = new System.Windows.Forms.PictureBox();
            this.pb_sel8 = new System.Windows.Forms.PictureBox();
            this.pb_sel7 = new System.Windows.Forms.PictureBox();
            this.pb_sel6 = new System.Windows.Forms.PictureBox();
            this.pb_sel5 = new System.Windows.Forms.PictureBox();
            this.pb_sel4 = new System.Windows.Forms.PictureBox();
            this.pb_sel3 = new System.Windows.Forms.PictureBox();
            this.pb_sel2 = new System.Windows.Forms.PictureBox();
            this.pb_sel1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel1)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_MapLayout_Free
            // 
            this.btn_MapLayout_Free.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_free};
            this.btn_MapLayout_Free.ButtonState = 0;
            this.btn_MapLayout_Free.ButtonToggled = false;
            this.btn_MapLayout_Free.ISToggle = false;
            this.btn_MapLayout_Free.Location = new System.Drawing.Point(10, 12);
            this.btn_MapLayout_Free.ManualStateChange = false;
            this.btn_MapLayout_Free.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_Free.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_Free.Name = "btn_MapLayout_Free";
            this.btn_MapLayout_Free.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_Free.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_Free.TabIndex = 8;
            this.btn_MapLayout_Free.ToggleON = false;
            this.btn_MapLayout_Free.ToolTipText = "FREE";
            this.btn_MapLayout_Free.UseVisualStyleBackColor = true;
            this.btn_MapLayout_Free.Click += new System.EventHandler(this.btn_MapLayout_Free_Click);
            // 
            // btn_MapLayout_1_3
            // 
            this.btn_MapLayout_1_3.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_3};
            this.btn_MapLayout_1_3.ButtonState = 0;
            this.btn_MapLayout_1_3.ButtonToggled = false;
            this.btn_MapLayout_1_3.ISToggle = false;
            this.btn_MapLayout_1_3.Location = new System.Drawing.Point(92, 49);
            this.btn_MapLayout_1_3.ManualStateChange = false;
            this.btn_MapLayout_1_3.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_3.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_3.Name = "btn_MapLayout_1_3";
            this.btn_MapLayout_1_3.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_3.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_3.TabIndex = 18;
            this.btn_MapLayout_1_3.ToggleON = false;
            this.btn_MapLayout_1_3.ToolTipText = "1:3";
            this.btn_MapLayout_1_3.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_3.Click += new System.EventHandler(this.btn_MapLayout_1_3_Click);
            // 
            // btn_MapLayout_1_12
            // 
            this.btn_MapLayout_1_12.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_12};
            this.btn_MapLayout_1_12.ButtonState = 0;
            this.btn_MapLayout_1_12.ButtonToggled = false;
            this.btn_MapLayout_1_12.ISToggle = false;
            this.btn_MapLayout_1_12.Location = new System.Drawing.Point(51, 49);
            this.btn_MapLayout_1_12.ManualStateChange = false;
            this.btn_MapLayout_1_12.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_12.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_12.Name = "btn_MapLayout_1_12";
            this.btn_MapLayout_1_12.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_12.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_12.TabIndex = 17;
            this.btn_MapLayout_1_12.ToggleON = false;
            this.btn_MapLayout_1_12.ToolTipText = "1:12";
            this.btn_MapLayout_1_12.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_12.Click += new System.EventHandler(this.btn_MapLayout_1_12_Click);
            // 
            // btn_MapLayout_1_5
            // 
            this.btn_MapLayout_1_5.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_5};
            this.btn_MapLayout_1_5.ButtonState = 0;
            this.btn_MapLayout_1_5.ButtonToggled = false;
            this.btn_MapLayout_1_5.ISToggle = false;
            this.btn_MapLayout_1_5.Location = new System.Drawing.Point(10, 49);
            this.btn_MapLayout_1_5.ManualStateChange = false;
            this.btn_MapLayout_1_5.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_5.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_5.Name = "btn_MapLayout_1_5";
            this.btn_MapLayout_1_5.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_5.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_5.TabIndex = 16;
            this.btn_MapLayout_1_5.ToggleON = false;
            this.btn_MapLayout_1_5.ToolTipText = "1:5";
            this.btn_MapLayout_1_5.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_5.Click += new System.EventHandler(this.btn_MapLayout_1_5_Click);
            // 
            // btn_MapLayout_1_7
            // 
            this.btn_MapLayout_1_7.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_7};
            this.btn_MapLayout_1_7.ButtonState = 0;
            this.btn_MapLayout_1_7.ButtonToggled = false;
            this.btn_MapLayout_1_7.ISToggle = false;
            this.btn_MapLayout_1_7.Location = new System.Drawing.Point(92, 12);
            this.btn_MapLayout_1_7.ManualStateChange = false;
            this.btn_MapLayout_1_7.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_7.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_7.Name = "btn_MapLayout_1_7";
            this.btn_MapLayout_1_7.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_7.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_7.TabIndex = 15;
            this.btn_MapLayout_1_7.ToggleON = false;
            this.btn_MapLayout_1_7.ToolTipText = "1:7";
            this.btn_MapLayout_1_7.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_7.Click += new System.EventHandler(this.btn_MapLayout_1_7_Click);
            // 
            // btn_MapLayout_1_4
            // 
            this.btn_MapLayout_1_4.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_4};
            this.btn_MapLayout_1_4.ButtonState = 0;
            this.btn_MapLayout_1_4.ButtonToggled = false;
            this.btn_MapLayout_1_4.ISToggle = false;
            this.btn_MapLayout_1_4.Location = new System.Drawing.Point(51, 12);
            this.btn_MapLayout_1_4.ManualStateChange = false;
            this.btn_MapLayout_1_4.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_4.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_4.Name = "btn_MapLayout_1_4";
            this.btn_MapLayout_1_4.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_4.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_4.TabIndex = 14;
            this.btn_MapLayout_1_4.ToggleON = false;
            this.btn_MapLayout_1_4.ToolTipText = "1:4";
            this.btn_MapLayout_1_4.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_4.Click += new System.EventHandler(this.btn_MapLayout_1_4_Click);
            // 
            // btn_MapLayout_1_16
            // 
            this.btn_MapLayout_1_16.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_16};
            this.btn_MapLayout_1_16.ButtonState = 0;
            this.btn_MapLayout_1_16.ButtonToggled = false;
            this.btn_MapLayout_1_16.ISToggle = false;
            this.btn_MapLayout_1_16.Location = new System.Drawing.Point(10, 88);
            this.btn_MapLayout_1_16.ManualStateChange = false;
            this.btn_MapLayout_1_16.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_16.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_16.Name = "btn_MapLayout_1_16";
            this.btn_MapLayout_1_16.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_16.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_16.TabIndex = 20;
            this.btn_MapLayout_1_16.ToggleON = false;
            this.btn_MapLayout_1_16.ToolTipText = "FREE";
            this.btn_MapLayout_1_16.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_16.Click += new System.EventHandler(this.btn_MapLayout_1_16_Click);
            // 
            // btn_MapLayout_1_20
            // 
            this.btn_MapLayout_1_20.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_20};
            this.btn_MapLayout_1_20.ButtonState = 0;
            this.btn_MapLayout_1_20.ButtonToggled = false;
            this.btn_MapLayout_1_20.ISToggle = false;
            this.btn_MapLayout_1_20.Location = new System.Drawing.Point(51, 88);
            this.btn_MapLayout_1_20.ManualStateChange = false;
            this.btn_MapLayout_1_20.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_20.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_20.Name = "btn_MapLayout_1_20";
            this.btn_MapLayout_1_20.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_20.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_20.TabIndex = 22;
            this.btn_MapLayout_1_20.ToggleON = false;
            this.btn_MapLayout_1_20.ToolTipText = "FREE";
            this.btn_MapLayout_1_20.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_20.Click += new System.EventHandler(this.btn_MapLayout_1_20_Click);
            // 
            // btn_MapLayout_1_9
            // 
            this.btn_MapLayout_1_9.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_9};
            this.btn_MapLayout_1_9.ButtonState = 0;
            this.btn_MapLayout_1_9.ButtonToggled = false;
            this.btn_MapLayout_1_9.ISToggle = false;
            this.btn_MapLayout_1_9.Location = new System.Drawing.Point(92, 88);
            this.btn_MapLayout_1_9.ManualStateChange = false;
            this.btn_MapLayout_1_9.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_9.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_9.Name = "btn_MapLayout_1_19";
            this.btn_MapLayout_1_9.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_9.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_9.TabIndex = 24;
            this.btn_MapLayout_1_9.ToggleON = false;
            this.btn_MapLayout_1_9.ToolTipText = "FREE";
            this.btn_MapLayout_1_9.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_9.Click += new System.EventHandler(this.btn_MapLayout_1_19_Click);
            // 
            // btn_MapLayout_1_11
            // 
            this.btn_MapLayout_1_11.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::CommonMenuControlLib.Properties.Resources.minipoopup_screendivision_map_1_11};
            this.btn_MapLayout_1_11.ButtonState = 0;
            this.btn_MapLayout_1_11.ButtonToggled = false;
            this.btn_MapLayout_1_11.ISToggle = false;
            this.btn_MapLayout_1_11.Location = new System.Drawing.Point(10, 127);
            this.btn_MapLayout_1_11.ManualStateChange = false;
            this.btn_MapLayout_1_11.MaximumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_11.MinimumSize = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_11.Name = "btn_MapLayout_1_11";
            this.btn_MapLayout_1_11.Size = new System.Drawing.Size(25, 21);
            this.btn_MapLayout_1_11.Style = CommonCustomControlLib.CustomButton.ButtonStyle.X_NORMAL;
            this.btn_MapLayout_1_11.TabIndex = 26;
            this.btn_MapLayout_1_11.ToggleON = false;
            this.btn_MapLayout_1_11.ToolTipText = "FREE";
            this.btn_MapLayout_1_11.UseVisualStyleBackColor = true;
            this.btn_MapLayout_1_11.Click += new System.EventHandler(this.btn_MapLayout_1_11_Click);
            // 
            // pb_sel10
            // 
            this.pb_sel10.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel10.Image")));
            this.pb_sel10.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel10.InitialImage")));
            this.pb_sel10.Location = new System.Drawing.Point(5, 122);
            this.pb_sel10.Name = "pb_sel10";
            this.pb_sel10.Size = new System.Drawing.Size(35, 31);
            this.pb_sel10.TabIndex = 25;
            this.pb_sel10.TabStop = false;
            this.pb_sel10.Visible = false;
            // 
            // pb_sel9
            // 
            this.pb_sel9.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel9.Image")));
            this.pb_sel9.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel9.InitialImage")));
            this.pb_sel9.Location = new System.Drawing.Point(87, 83);
            this.pb_sel9.Name = "pb_sel9";
            this.pb_sel9.Size = new System.Drawing.Size(35, 31);
            this.pb_sel9.TabIndex = 23;
            this.pb_sel9.TabStop = false;
            this.pb_sel9.Visible = false;
            // 
            // pb_sel8
            // 
            this.pb_sel8.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel8.Image")));
            this.pb_sel8.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel8.InitialImage")));
            this.pb_sel8.Location = new System.Drawing.Point(46, 83);
            this.pb_sel8.Name = "pb_sel8";
            this.pb_sel8.Size = new System.Drawing.Size(35, 31);
            this.pb_sel8.TabIndex = 21;
            this.pb_sel8.TabStop = false;
            this.pb_sel8.Visible = false;
            // 
            // pb_sel7
            // 
            this.pb_sel7.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel7.Image")));
            this.pb_sel7.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel7.InitialImage")));
            this.pb_sel7.Location = new System.Drawing.Point(5, 83);
            this.pb_sel7.Name = "pb_sel7";
            this.pb_sel7.Size = new System.Drawing.Size(35, 31);
            this.pb_sel7.TabIndex = 19;
            this.pb_sel7.TabStop = false;
            this.pb_sel7.Visible = false;
            // 
            // pb_sel6
            // 
            this.pb_sel6.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel6.Image")));
            this.pb_sel6.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel6.InitialImage")));
            this.pb_sel6.Location = new System.Drawing.Point(87, 44);
            this.pb_sel6.Name = "pb_sel6";
            this.pb_sel6.Size = new System.Drawing.Size(35, 31);
            this.pb_sel6.TabIndex = 13;
            this.pb_sel6.TabStop = false;
            this.pb_sel6.Visible = false;
            // 
            // pb_sel5
            // 
            this.pb_sel5.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel5.Image")));
            this.pb_sel5.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel5.InitialImage")));
            this.pb_sel5.Location = new System.Drawing.Point(46, 44);
            this.pb_sel5.Name = "pb_sel5";
            this.pb_sel5.Size = new System.Drawing.Size(35, 31);
            this.pb_sel5.TabIndex = 12;
            this.pb_sel5.TabStop = false;
            this.pb_sel5.Visible = false;
            // 
            // pb_sel4
            // 
            this.pb_sel4.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel4.Image")));
            this.pb_sel4.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel4.InitialImage")));
            this.pb_sel4.Location = new System.Drawing.Point(5, 44);
            this.pb_sel4.Name = "pb_sel4";
            this.pb_sel4.Size = new System.Drawing.Size(35, 31);
            this.pb_sel4.TabIndex = 11;
            this.pb_sel4.TabStop = false;
            this.pb_sel4.Visible = false;
            // 
            // pb_sel3
            // 
            this.pb_sel3.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel3.Image")));
            this.pb_sel3.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel3.InitialImage")));
            this.pb_sel3.Location = new System.Drawing.Point(87, 7);
            this.pb_sel3.Name = "pb_sel3";
            this.pb_sel3.Size = new System.Drawing.Size(35, 31);
            this.pb_sel3.TabIndex = 10;
            this.pb_sel3.TabStop = false;
            this.pb_sel3.Visible = false;
            // 
            // pb_sel2
            // 
            this.pb_sel2.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel2.Image")));
            this.pb_sel2.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel2.InitialImage")));
            this.pb_sel2.Location = new System.Drawing.Point(46, 7);
            this.pb_sel2.Name = "pb_sel2";
            this.pb_sel2.Size = new System.Drawing.Size(35, 31);
            this.pb_sel2.TabIndex = 9;
            this.pb_sel2.TabStop = false;
            this.pb_sel2.Visible = false;
            // 
            // pb_sel1
            // 
            this.pb_sel1.Image = ((System.Drawing.Image)(resources.GetObject("pb_sel1.Image")));
            this.pb_sel1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pb_sel1.InitialImage")));
            this.pb_sel1.Location = new System.Drawing.Point(5, 7);
            this.pb_sel1.Name = "pb_sel1";
            this.pb_sel1.Size = new System.Drawing.Size(35, 31);
            this.pb_sel1.TabIndex = 7;
            this.pb_sel1.TabStop = false;
            this.pb_sel1.Visible = false;
            // 
            // MapDisplayRatioForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.ClientSize = new System.Drawing.Size(127, 159);
            this.Controls.Add(this.btn_MapLayout_1_11);
            this.Controls.Add(this.pb_sel10);
            this.Controls.Add(this.btn_MapLayout_1_9);
            this.Controls.Add(this.pb_sel9);
            this.Controls.Add(this.btn_MapLayout_1_20);
            this.Controls.Add(this.pb_sel8);
            this.Controls.Add(this.btn_MapLayout_1_16);
            this.Controls.Add(this.pb_sel7);
            this.Controls.Add(this.btn_MapLayout_1_3);
            this.Controls.Add(this.btn_MapLayout_1_12);
            this.Controls.Add(this.btn_MapLayout_1_5);
            this.Controls.Add(this.btn_MapLayout_1_7);
            this.Controls.Add(this.btn_MapLayout_1_4);
            this.Controls.Add(this.pb_sel6);
            this.Controls.Add(this.pb_sel5);
            this.Controls.Add(this.pb_sel4);
            this.Controls.Add(this.pb_sel3);
            this.Controls.Add(this.pb_sel2);
            this.Controls.Add(this.btn_MapLayout_Free);
            this.Controls.Add(this.pb_sel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MapDisplayRatioForm";
            this.Text = "MapDisplayRatioForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MapDisplayRatioForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_sel1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.PictureBox pb_sel1;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_Free;
        private System.Windows.Forms.PictureBox pb_sel2;
        private System.Windows.Forms.PictureBox pb_sel3;
        private System.Windows.Forms.PictureBox pb_sel4;
        private System.Windows.Forms.PictureBox pb_sel5;
        private System.Windows.Forms.PictureBox pb_sel6;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_3;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_12;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_5;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_7;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_4;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_16;
        private System.Windows.Forms.PictureBox pb_sel7;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_20;
        private System.Windows.Forms.PictureBox pb_sel8;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_9;
        private System.Windows.Forms.PictureBox pb_sel9;
        private CommonCustomControlLib.CustomButtonEx btn_MapLayout_1_11;
        private System.Windows.Forms.PictureBox pb_sel10;
    }
}
