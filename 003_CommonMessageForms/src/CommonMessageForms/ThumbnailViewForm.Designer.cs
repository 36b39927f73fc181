namespace CommonMessageForms
{
    partial class ThumbnailViewForm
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
            this.ThumbnailBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ThumbnailBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ThumbnailBox
            // 
            this.ThumbnailBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ThumbnailBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ThumbnailBox.Location = new System.Drawing.Point(0, 0);
            this.ThumbnailBox.Name = "ThumbnailBox";
            this.ThumbnailBox.Size = new System.Drawing.Size(400, 300);
            this.ThumbnailBox.TabIndex = 1;
            this.ThumbnailBox.TabStop = false;
            this.ThumbnailBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ThumbnailBox_MouseMove);
            // 
            // ThumbnailViewForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.ThumbnailBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ThumbnailViewForm";
            this.ShowInTaskbar = false;
            this.VisibleChanged += new System.EventHandler(this.ThumbnailViewForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ThumbnailBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox ThumbnailBox;

    }
}
