namespace CommonMessageForms
{
    partial class OneBtnForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox MsgImage;
        private CommonCustomControlLib.CustomControls.CustomButtonEx btn_OK;
        private System.Windows.Forms.Label label_MessageText;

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
            this.MsgImage = new System.Windows.Forms.PictureBox();
            this.btn_OK = new CommonCustomControlLib.CustomControls.CustomButtonEx();
            this.label_MessageText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MsgImage
            // 
            this.MsgImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.MsgImage.Location = new System.Drawing.Point(22, 43);
            this.MsgImage.Name = "MsgImage";
            this.MsgImage.Size = new System.Drawing.Size(60, 60);
            this.MsgImage.TabIndex = 3;
            this.MsgImage.TabStop = false;
            // 
            // btn_OK
            // 
            this.btn_OK.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), (float)9);
            this.btn_OK.Location = new System.Drawing.Point(162, 122);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // label_MessageText
            // 
            this.label_MessageText.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), (float)9);
            this.label_MessageText.AutoSize = false;
            this.label_MessageText.Location = new System.Drawing.Point(26, 80);
            this.label_MessageText.Name = "label_MessageText";
            this.label_MessageText.Size = new System.Drawing.Size(38, 12);
            this.label_MessageText.TabIndex = 2;
            this.label_MessageText.Text = "";
            // 
            // OneBtnForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(400, 154);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.label_MessageText);
            this.Controls.Add(this.MsgImage);
            this.Name = "OneBtnForm";
            this.Text = "OneBtnForm";
            this.Controls.SetChildIndex(this.label_MessageText, 0);
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
