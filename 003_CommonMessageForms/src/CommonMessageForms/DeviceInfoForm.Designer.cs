namespace CommonMessageForms
{
    partial class DeviceInfoForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
//추가 for v9.0 디자인 및 다국어 반영
			this.btn_Close = new CustomControls.CustomButtonEx();
            this.DeviceInfoList = new CustomControls.CustomInfoListBox();
            this.SuspendLayout();
            // btn_Close
            this.btn_Close.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
		    this.btn_Close.Location = new System.Drawing.Point(220, 399);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(125, 25);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // DeviceInfoList
            this.DeviceInfoList.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
			this.DeviceInfoList.Location = new System.Drawing.Point(14, 40);
            this.DeviceInfoList.Name = "DeviceInfoList";
            this.DeviceInfoList.Size = new System.Drawing.Size(403, 300);
            this.DeviceInfoList.BackColor = System.Drawing.Color.White;
            // DeviceInfoForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(460, 331);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.DeviceInfoList);
            this.Name = "DeviceInfoForm";
            this.Text = "DeviceInfoForm";
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.ResumeLayout(false);

        }

        #endregion
        private CustomControls.CustomButtonEx btn_Close;
        private CustomControls.CustomInfoListBox DeviceInfoList;
    }
}
