namespace CommonMessageForms
{
    partial class SplashForm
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

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.LogInStatusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LogInStatusLabel
            // 
            this.LogInStatusLabel.AutoSize = true;
            this.LogInStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.LogInStatusLabel.ForeColor = System.Drawing.Color.White;
            this.LogInStatusLabel.Location = new System.Drawing.Point(98, 161);
            this.LogInStatusLabel.Name = "LogInStatusLabel";
            this.LogInStatusLabel.Size = new System.Drawing.Size(0, 12);
            this.LogInStatusLabel.TabIndex = 0;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BackgroundImage = global::CommonMessageForms.Properties.Resources.CALDAVIO_Console_splash1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(583, 199);
            this.ControlBox = false;
            this.Controls.Add(this.LogInStatusLabel);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "SplashForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer LogInTimer;
        private System.Windows.Forms.Label LogInStatusLabel;


    }
}
