namespace HAClientUi
{
    partial class InfoBoxServiceStatus
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            this.groupBoxTargetServiceStatus = new System.Windows.Forms.GroupBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // groupBoxTargetServiceStatus
            // 
            this.groupBoxTargetServiceStatus.Cursor = System.Windows.Forms.Cursors.Default;
            this.groupBoxTargetServiceStatus.Location = new System.Drawing.Point(13, 13);
            this.groupBoxTargetServiceStatus.Name = "groupBoxTargetServiceStatus";
            this.groupBoxTargetServiceStatus.Padding = new System.Windows.Forms.Padding(10);
            this.groupBoxTargetServiceStatus.Size = new System.Drawing.Size(460, 200);
            this.groupBoxTargetServiceStatus.TabIndex = 0;
            this.groupBoxTargetServiceStatus.TabStop = false;
            this.groupBoxTargetServiceStatus.Text = "Target Service Status";
            // 
            // buttonOk
            // 
            this.buttonOk.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonOk.Location = new System.Drawing.Point(339, 219);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(133, 30);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "확인";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // InfoBoxServiceStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 262);
            this.ControlBox = false;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBoxTargetServiceStatus);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 300);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "InfoBoxServiceStatus";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Target Service Status Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InfoBoxServiceStatus_FormClosed);
            this.Load += new System.EventHandler(this.InfoBoxServiceStatus_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxTargetServiceStatus;
        private System.Windows.Forms.Button buttonOk;
    }
}
