/*
 * Builds the title bar's children: a login picture box at (9, 9) that starts hidden, and a close
 * button pinned to 18x19 by equal minimum and maximum sizes. Dispose releases the components
 * container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CommonMessageForms
{
    partial class CustomLoginTitleBar
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private IContainer components;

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

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomLoginTitleBar));
            this.LogInTitlePictureBox = new System.Windows.Forms.PictureBox();
            this.btn_TitleClose = new CustomControls.CustomButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.LogInTitlePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // LogInTitlePictureBox
            // 
            this.LogInTitlePictureBox.BackColor = System.Drawing.Color.Transparent;
            this.LogInTitlePictureBox.Image = global::CommonMessageForms.Properties.Resources.login_title;
            this.LogInTitlePictureBox.Location = new System.Drawing.Point(9, 9);
            this.LogInTitlePictureBox.Name = "LogInTitlePictureBox";
            this.LogInTitlePictureBox.Size = new System.Drawing.Size(128, 19);
            this.LogInTitlePictureBox.TabIndex = 1;
            this.LogInTitlePictureBox.TabStop = false;
            this.LogInTitlePictureBox.Visible = false;
            // 
            // btn_TitleClose
            // 
            this.btn_TitleClose.BackColor = System.Drawing.Color.Transparent;
            this.btn_TitleClose.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("btn_TitleClose.BackgroundImageSet")))};
            this.btn_TitleClose.ButtonState = CustomControls.CustomButtonEx.EnumButtonState.Normal;
            this.btn_TitleClose.ButtonToggled = false;
            this.btn_TitleClose.Font = new System.Drawing.Font("Gulim", 9F);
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
            this.btn_TitleClose.MaximumSize = new System.Drawing.Size(18, 19);
            this.btn_TitleClose.MinimumSize = new System.Drawing.Size(18, 19);
            this.btn_TitleClose.Name = "btn_TitleClose";
            this.btn_TitleClose.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.btn_TitleClose.Size = new System.Drawing.Size(18, 19);
            this.btn_TitleClose.Style = CustomControls.CustomButtonEx.EnumStyle.UseBackgroundImage;
            this.btn_TitleClose.TabIndex = 0;
            this.btn_TitleClose.TextBounds = new System.Drawing.Rectangle(8, 9, 0, 0);
            this.btn_TitleClose.ToolTipText = "";
            this.btn_TitleClose.TransparentColor = System.Drawing.Color.Empty;
            this.btn_TitleClose.UseVisualStyleBackColor = false;
            this.btn_TitleClose.UsingTextShadow = false;
            // 
            // CustomLoginTitleBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.LogInTitlePictureBox);
            this.Controls.Add(this.btn_TitleClose);
            this.Name = "CustomLoginTitleBar";
            ((System.ComponentModel.ISupportInitialize)(this.LogInTitlePictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Public, so code outside the control can reach the close button.
        /// </summary>
        public CustomControls.CustomButtonEx btn_TitleClose;
        /// <summary>
        /// Starts hidden; OnPaint makes it visible once the model type is RUNIX_TWINS.
        /// </summary>
        private PictureBox LogInTitlePictureBox;


    }
}
