namespace CommonMenuControlLib
{
    partial class SelectSiteForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 폼 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSiteForm));
            this.m_cbSelectSM = new CommonCustomControlLib.CustomComboBoxEx();
            this.m_btnOK = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_SelectLabel = new System.Windows.Forms.Label();
            this.m_btnCancel = new CommonCustomControlLib.CustomTextButtonEx();
            this.FormHeader.SuspendLayout();
            this.FormBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbSelectSM)).BeginInit();
            this.SuspendLayout();
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(150, 5);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.Location = new System.Drawing.Point(129, 5);
            // 
            // RestoreButton
            // 
            this.RestoreButton.Location = new System.Drawing.Point(129, 5);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(108, 5);
            // 
            // FormHeader
            // 
            this.FormHeader.BackColor = System.Drawing.Color.Transparent;
            this.FormHeader.BackgroundImage = global::CommonMenuControlLib.Properties.Resources.popup_header_bg;
            this.FormHeader.Location = new System.Drawing.Point(0, 0);
            this.FormHeader.Size = new System.Drawing.Size(177, 29);
            this.FormHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.FormHeader_Paint);
            // 
            // FormBody
            // 
            this.FormBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.FormBody.Controls.Add(this.m_btnOK);
            this.FormBody.Controls.Add(this.m_SelectLabel);
            this.FormBody.Controls.Add(this.m_btnCancel);
            this.FormBody.Controls.Add(this.m_cbSelectSM);
            this.FormBody.Location = new System.Drawing.Point(0, 29);
            this.FormBody.Size = new System.Drawing.Size(177, 76);
            // 
            // m_cbSelectSM
            // 
            this.m_cbSelectSM.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.BackgroundImageSet1")))};
            this.m_cbSelectSM.Direction = CommonCustomControlLib.CustomComboBox.DirectionType.Down;
            this.m_cbSelectSM.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.DropDownAreaImageSet")))};
            this.m_cbSelectSM.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.m_cbSelectSM.EditAbleIndex = 0;
            this.m_cbSelectSM.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.m_cbSelectSM.HorizontalMargin = 10;
            this.m_cbSelectSM.Location = new System.Drawing.Point(7, 23);
            this.m_cbSelectSM.Name = "m_cbSelectSM";
            this.m_cbSelectSM.nMaxDefaultViewer = 0;
            this.m_cbSelectSM.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.ScrollAreaImage")));
            this.m_cbSelectSM.SearchEnabled = true;
            this.m_cbSelectSM.SelectedIndex = 0;
            this.m_cbSelectSM.Size = new System.Drawing.Size(121, 21);
            this.m_cbSelectSM.Style = CommonCustomControlLib.CustomComboBox.ControlStyle.Default;
            this.m_cbSelectSM.TabIndex = 0;
            this.m_cbSelectSM.TabStop = false;
            this.m_cbSelectSM.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.ThumbBottomImage")));
            this.m_cbSelectSM.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.ThumbBottomSpanImage")));
            this.m_cbSelectSM.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.ThumbMiddleImage")));
            this.m_cbSelectSM.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.ThumbTopImage")));
            this.m_cbSelectSM.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("m_cbSelectSM.ThumbTopSpanImage")));
            // 
            // m_btnOK
            // 
            this.m_btnOK.ButtonState = CommonCustomControlLib.CustomTextButton.State.Enabled;
            this.m_btnOK.ButtonToggled = false;
            this.m_btnOK.Location = new System.Drawing.Point(7, 47);
            this.m_btnOK.ManualStateChange = false;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.Style = CommonCustomControlLib.CustomTextButton.ControlStyle.Default;
            this.m_btnOK.TabIndex = 1;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextBounds = new System.Drawing.Rectangle(0, 5, 21, 13);
            this.m_btnOK.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.BtnClick += new System.EventHandler(this.button1_Click);
            // 
            // m_SelectLabel
            // 
            this.m_SelectLabel.AutoSize = true;
            this.m_SelectLabel.Location = new System.Drawing.Point(6, 8);
            this.m_SelectLabel.Name = "m_SelectLabel";
            this.m_SelectLabel.Size = new System.Drawing.Size(106, 12);
            this.m_SelectLabel.TabIndex = 2;
            this.m_SelectLabel.Text = "Site를 선택하세요.";
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.ButtonState = CommonCustomControlLib.CustomTextButton.State.Enabled;
            this.m_btnCancel.ButtonToggled = false;
            this.m_btnCancel.Location = new System.Drawing.Point(90, 47);
            this.m_btnCancel.ManualStateChange = false;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.Style = CommonCustomControlLib.CustomTextButton.ControlStyle.Default;
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextBounds = new System.Drawing.Rectangle(0, 5, 43, 13);
            this.m_btnCancel.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.BtnClick += new System.EventHandler(this.button2_Click);
            // 
            // SelectSiteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(177, 105);
            this.Name = "SelectSiteForm";
            this.Resizable = false;
            this.Text = "SelectSiteForm";
            this.FormHeader.ResumeLayout(false);
            this.FormBody.ResumeLayout(false);
            this.FormBody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbSelectSM)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public CommonCustomControlLib.CustomComboBoxEx m_cbSelectSM;
        private CommonCustomControlLib.CustomTextButtonEx m_btnOK;
        private System.Windows.Forms.Label m_SelectLabel;
        private CommonCustomControlLib.CustomTextButtonEx m_btnCancel;
    }
}
