using CommonLib;
namespace XScreenCtrl
{
    partial class BookmarkPopup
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
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookmarkPopup));
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_lblCamera = new System.Windows.Forms.Label();
            this.m_lblTime = new System.Windows.Forms.Label();
            this.m_lblInputCamera = new System.Windows.Forms.Label();
            this.m_lblInputTime = new System.Windows.Forms.Label();
            this.m_btnOK = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_btnCancel = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_txtName = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_chkUseLocking = new CommonCustomControlLib.CustomCheckBoxEx();
            this.m_lblEndTime = new System.Windows.Forms.Label();
            this.m_btnCalendar = new CommonCustomControlLib.CustomButtonEx();
            this.m_endDatePicker = new CommonCustomControlLib.CustomDateTimePicker.CustomCalendarPicker();
            this.m_endTimePicker = new CommonCustomControlLib.CustomDateTimePicker.CustomDateTimePicker();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Size = new System.Drawing.Size(296, 33);
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_lblName.Location = new System.Drawing.Point(13, 50);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(46, 14);
            this.m_lblName.TabIndex = 1;
            this.m_lblName.Text = "Name :";
            // 
            // m_lblCamera
            // 
            this.m_lblCamera.AutoSize = true;
            this.m_lblCamera.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_lblCamera.Location = new System.Drawing.Point(13, 92);
            this.m_lblCamera.Name = "m_lblCamera";
            this.m_lblCamera.Size = new System.Drawing.Size(55, 14);
            this.m_lblCamera.TabIndex = 2;
            this.m_lblCamera.Text = "Camera :";
            // 
            // m_lblTime
            // 
            this.m_lblTime.AutoSize = true;
            this.m_lblTime.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_lblTime.Location = new System.Drawing.Point(13, 139);
            this.m_lblTime.Name = "m_lblTime";
            this.m_lblTime.Size = new System.Drawing.Size(42, 14);
            this.m_lblTime.TabIndex = 4;
            this.m_lblTime.Text = "Time :";
            // 
            // m_lblInputCamera
            // 
            this.m_lblInputCamera.AutoSize = true;
            this.m_lblInputCamera.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_lblInputCamera.Location = new System.Drawing.Point(78, 91);
            this.m_lblInputCamera.Name = "m_lblInputCamera";
            this.m_lblInputCamera.Size = new System.Drawing.Size(171, 14);
            this.m_lblInputCamera.TabIndex = 5;
            this.m_lblInputCamera.Text = "Camera01 (127.255.255.255)";
            // 
            // m_lblInputTime
            // 
            this.m_lblInputTime.AutoSize = true;
            this.m_lblInputTime.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_lblInputTime.Location = new System.Drawing.Point(61, 139);
            this.m_lblInputTime.Name = "m_lblInputTime";
            this.m_lblInputTime.Size = new System.Drawing.Size(125, 14);
            this.m_lblInputTime.TabIndex = 7;
            this.m_lblInputTime.Text = "2014-01-01 00:00:00";
            // 
            // m_btnOK
            // 
            this.m_btnOK.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.m_btnOK.ButtonToggled = false;
            this.m_btnOK.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            if(LicenseHandler.GetLicenseFeatureID() == LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_btnOK.Location = new System.Drawing.Point(12, 277);
            }
            else
            {
                this.m_btnOK.Location = new System.Drawing.Point(12, 171);
            }
            
            this.m_btnOK.ManualStateChange = false;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(100, 31);
            this.m_btnOK.Style = CommonCustomControlLib.CustomTextButton.ButtonStyle.Flat;
            this.m_btnOK.TabIndex = 8;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextBounds = new System.Drawing.Rectangle(0,
            7,
            20,
            15);
            this.m_btnOK.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.ButtonState = CommonCustomControlLib.CustomTextButton.State.Normal;
            this.m_btnCancel.ButtonToggled = false;
            this.m_btnCancel.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            if (LicenseHandler.GetLicenseFeatureID() == LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_btnCancel.Location = new System.Drawing.Point(184, 277);
            }
            else
            {
                this.m_btnCancel.Location = new System.Drawing.Point(184, 171);
            }
            this.m_btnCancel.ManualStateChange = false;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(100, 31);
            this.m_btnCancel.Style = CommonCustomControlLib.CustomTextButton.ButtonStyle.Flat;
            this.m_btnCancel.TabIndex = 9;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextBounds = new System.Drawing.Rectangle(0,
            7,
            39,
            15);
            this.m_btnCancel.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_txtName
            // 
            this.m_txtName.BackAlpha = ((byte)(10));
            this.m_txtName.CharacterSet = "";
            this.m_txtName.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9F);
            this.m_txtName.HorizontalMargin = 3;
            this.m_txtName.Location = new System.Drawing.Point(64, 43);
            this.m_txtName.MaxLength = 128;
            this.m_txtName.MultiLine = false;
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.PasswordChar = '\0';
            this.m_txtName.ReadOnly = false;
            this.m_txtName.ShortcutsEnabled = true;
            this.m_txtName.Size = new System.Drawing.Size(200, 21);
            this.m_txtName.Style = CommonCustomControlLib.CustomTextBox.TextStyle.UserID;
            this.m_txtName.TabIndex = 10;
            this.m_txtName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtName.UpperCaseOnly = false;
            this.m_txtName.UseSystemPasswordChar = false;
            // 
            // m_chkUseLocking
            // 
            this.m_chkUseLocking.AutoSize = true;
            this.m_chkUseLocking.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 10F);
            this.m_chkUseLocking.Location = new System.Drawing.Point(16, 181);
            this.m_chkUseLocking.Name = "m_chkUseLocking";
            this.m_chkUseLocking.Size = new System.Drawing.Size(159, 21);
            this.m_chkUseLocking.Style = CommonCustomControlLib.CustomCheckBox.CheckBoxStyle.CheckBox;
            this.m_chkUseLocking.TabIndex = 11;
            this.m_chkUseLocking.Text = "Use Evidence Locking";
            this.m_chkUseLocking.UseVisualStyleBackColor = true;
            this.m_chkUseLocking.CheckedChanged += new System.EventHandler(this.m_chkUseLocking_CheckedChanged);
            if (LicenseHandler.GetLicenseFeatureID() != LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_chkUseLocking.Hide();
            }
            // 
            // m_lblEndTime
            // 
            this.m_lblEndTime.AutoSize = true;
            this.m_lblEndTime.Enabled = false;
            this.m_lblEndTime.Location = new System.Drawing.Point(14, 223);
            this.m_lblEndTime.Name = "m_lblEndTime";
            this.m_lblEndTime.Size = new System.Drawing.Size(68, 12);
            this.m_lblEndTime.TabIndex = 12;
            this.m_lblEndTime.Text = "End Time :";
            if (LicenseHandler.GetLicenseFeatureID() != LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_lblEndTime.Hide();
            }
            // 
            // m_btnCalendar
            // 
            System.Drawing.Image image1 = System.Drawing.Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("XScreenCtrl.image.bottomframe_search_calender_icon.png"));
            this.m_btnCalendar.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        image1};
            this.m_btnCalendar.BtnSelected = false;
            this.m_btnCalendar.ButtonState = CommonCustomControlLib.CustomButton.State.Normal;
            this.m_btnCalendar.ButtonToggled = false;
            this.m_btnCalendar.Enabled = false;
            this.m_btnCalendar.ISToggle = false;
            this.m_btnCalendar.Location = new System.Drawing.Point(91, 214);
            this.m_btnCalendar.ManualStateChange = false;
            this.m_btnCalendar.Name = "m_btnCalendar";
            this.m_btnCalendar.Size = new System.Drawing.Size(25, 23);
            this.m_btnCalendar.Style = CommonCustomControlLib.CustomButton.ButtonStyle.Normal;
            this.m_btnCalendar.TabIndex = 13;
            this.m_btnCalendar.Text = "m_btnCalendar";
            this.m_btnCalendar.ToggleON = false;
            this.m_btnCalendar.ToolTipText = "";
            this.m_btnCalendar.UseVisualStyleBackColor = true;
            this.m_btnCalendar.Click += new System.EventHandler(this.m_btnCalendar_Click);
            if (LicenseHandler.GetLicenseFeatureID() != LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_btnCalendar.Hide();
            }
            // 
            // m_endDatePicker
            // 
            this.m_endDatePicker.Enabled = false;
            this.m_endDatePicker.Location = new System.Drawing.Point(115, 213);
            this.m_endDatePicker.Name = "m_endDatePicker";
            this.m_endDatePicker.Size = new System.Drawing.Size(74, 23);
            this.m_endDatePicker.TabIndex = 14;
            if (LicenseHandler.GetLicenseFeatureID() != LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_endDatePicker.Hide();
            }
            // 
            // m_endTimePicker
            // 
            this.m_endTimePicker.Enabled = false;
            this.m_endTimePicker.Location = new System.Drawing.Point(199, 213);
            this.m_endTimePicker.Name = "m_endTimePicker";
            this.m_endTimePicker.Size = new System.Drawing.Size(84, 24);
            this.m_endTimePicker.SpinDownBackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_endTimePicker.SpinDownBackgroundImageSet")))};
            this.m_endTimePicker.SpinDownLocation = new System.Drawing.Point(59, 11);
            this.m_endTimePicker.SpinUpBackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        ((System.Drawing.Image)(resources.GetObject("m_endTimePicker.SpinUpBackgroundImageSet")))};
            this.m_endTimePicker.SpinUpBtSize = new System.Drawing.Size(23, 11);
            this.m_endTimePicker.Style = CommonCustomControlLib.CustomDateTimePicker.CustomDateTimePicker.PickerStyle.Time;
            this.m_endTimePicker.TabIndex = 15;
            if (LicenseHandler.GetLicenseFeatureID() != LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.m_endTimePicker.Hide();
            }
            // 
            // BookmarkPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            if(LicenseHandler.GetLicenseFeatureID() == LICENSE_FEATURE_ID.FEATURE_ID_FOR_VMS)
            {
                this.ClientSize = new System.Drawing.Size(296, 315);
            }
            else
            {
                this.ClientSize = new System.Drawing.Size(296, 214);
            }
            
            this.Controls.Add(this.m_endTimePicker);
            this.Controls.Add(this.m_endDatePicker);
            this.Controls.Add(this.m_btnCalendar);
            this.Controls.Add(this.m_lblEndTime);
            this.Controls.Add(this.m_chkUseLocking);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_lblInputTime);
            this.Controls.Add(this.m_lblInputCamera);
            this.Controls.Add(this.m_lblTime);
            this.Controls.Add(this.m_lblCamera);
            this.Controls.Add(this.m_lblName);
            this.Name = "BookmarkPopup";
            this.Text = "BookmarkPopup";
            this.Load += new System.EventHandler(this.BookmarkPopUp_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BookmarkPopUp_Paint);
            this.Controls.SetChildIndex(this.m_lblName, 0);
            this.Controls.SetChildIndex(this.m_lblCamera, 0);
            this.Controls.SetChildIndex(this.m_lblTime, 0);
            this.Controls.SetChildIndex(this.m_lblInputCamera, 0);
            this.Controls.SetChildIndex(this.m_lblInputTime, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_txtName, 0);
            this.Controls.SetChildIndex(this.m_chkUseLocking, 0);
            this.Controls.SetChildIndex(this.m_lblEndTime, 0);
            this.Controls.SetChildIndex(this.m_btnCalendar, 0);
            this.Controls.SetChildIndex(this.m_endDatePicker, 0);
            this.Controls.SetChildIndex(this.m_endTimePicker, 0);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label m_lblName;
        private System.Windows.Forms.Label m_lblCamera;
        private System.Windows.Forms.Label m_lblTime;
        private System.Windows.Forms.Label m_lblInputCamera;
        private System.Windows.Forms.Label m_lblInputTime;
        private CommonCustomControlLib.CustomTextButtonEx m_btnOK;
        private CommonCustomControlLib.CustomTextButtonEx m_btnCancel;
        private CommonCustomControlLib.CustomTextBoxEx m_txtName;
        private CommonCustomControlLib.CustomCheckBoxEx m_chkUseLocking;
        private System.Windows.Forms.Label m_lblEndTime;
        private CommonCustomControlLib.CustomButtonEx m_btnCalendar;
        private CommonCustomControlLib.CustomDateTimePicker.CustomCalendarPicker m_endDatePicker;
        private CommonCustomControlLib.CustomDateTimePicker.CustomDateTimePicker m_endTimePicker;
    }
}
