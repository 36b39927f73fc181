using CommonCustomControlLib.CustomDateTimePicker;
namespace DllInstantMan
{  
    partial class InstantViewer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstantViewer));
            this.m_lbLinkedCam = new System.Windows.Forms.Label();
            this.ZoomBackToBasicBt = new CommonCustomControlLib.CustomButtonEx();
            this.ZoomOutBt = new CommonCustomControlLib.CustomButtonEx();
            this.ZoomInBt = new CommonCustomControlLib.CustomButtonEx();
            this.m_EvtInfoBox = new System.Windows.Forms.Panel();
            this.m_lbDescription = new System.Windows.Forms.Label();
            this.m_lbDeviceTime = new System.Windows.Forms.Label();
            this.m_lbDeviceName = new System.Windows.Forms.Label();
            this.m_lbConfirmTime = new System.Windows.Forms.Label();
            this.m_lbUserName = new System.Windows.Forms.Label();
            this.m_lbStatus = new System.Windows.Forms.Label();
            this.m_lbEvtType = new System.Windows.Forms.Label();
            this.m_lbTime = new System.Windows.Forms.Label();
            this.m_MsgConfrimBox = new System.Windows.Forms.Panel();
            this.m_MessagePanel = new System.Windows.Forms.Panel();
            this.m_txtComfirmMsg = new CustomDatePicker.AlphaBlendTextBox();
            this.m_btConfirm = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_lbType = new System.Windows.Forms.Label();
            this.m_cbConfirmMsgKind = new CommonCustomControlLib.CustomComboBoxEx();
            this.m_lbConfirm = new System.Windows.Forms.Label();
            this.m_MenuPanel = new System.Windows.Forms.Panel();
            this.m_cbCamera = new CommonCustomControlLib.CustomComboBoxEx();
            this.m_ContentPanel = new System.Windows.Forms.Panel();
            this.m_picSeparteIndicator = new System.Windows.Forms.PictureBox();
            this.PlayerTimeLine = new CommonCustomControlLib.CustomControls.CustomTimeLine.CustomTimeLineEx();
            this.combo_Overlap = new CommonCustomControlLib.CustomComboBoxEx();
            this.m_btnRepeatPlay = new CommonCustomControlLib.CustomButtonEx();
            this.m_ScreenPanel = new System.Windows.Forms.Panel();
            this.GotoTimePicker = new CommonCustomControlLib.CustomDateTimePicker.CustomDateTimePicker();
            this.SearchBtn = new CommonCustomControlLib.CustomButtonEx();
            this.Gotolabel = new System.Windows.Forms.Label();
            this.FormHeader.SuspendLayout();
            this.FormBody.SuspendLayout();
            this.m_EvtInfoBox.SuspendLayout();
            this.m_MsgConfrimBox.SuspendLayout();
            this.m_MessagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbConfirmMsgKind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbCamera)).BeginInit();
            this.m_ContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormHeader
            // 
            this.FormHeader.BackColor = System.Drawing.Color.Transparent;
            this.FormHeader.BackgroundImage = global::DllInstantMan.Resource.popup_header_bg;
            this.FormHeader.Location = new System.Drawing.Point(0, 0);
            this.FormHeader.Size = new System.Drawing.Size(440, 29);
            this.FormHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.FormHeader_Paint);
            this.FormHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormHeader_MouseDown);
            this.FormHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormHeader_MouseUp);
            // 
            // FormBody
            // 
            this.FormBody.BackColor = System.Drawing.Color.Transparent;
            this.FormBody.Controls.Add(this.PlayerTimeLine);
            this.FormBody.Controls.Add(this.m_ScreenPanel);
            this.FormBody.Controls.Add(this.m_ContentPanel);
            this.FormBody.Controls.Add(this.ZoomBackToBasicBt);
            this.FormBody.Controls.Add(this.ZoomOutBt);
            this.FormBody.Controls.Add(this.m_lbLinkedCam);
            this.FormBody.Controls.Add(this.m_cbCamera);
            this.FormBody.Controls.Add(this.ZoomInBt);
            this.FormBody.Location = new System.Drawing.Point(0, 29);
            this.FormBody.Size = new System.Drawing.Size(440, 555);
            this.FormBody.SizeChanged += new System.EventHandler(this.FormBody_SizeChanged);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(413, 5);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.Location = new System.Drawing.Point(392, 5);
            // 
            // RestoreButton
            // 
            this.RestoreButton.Location = new System.Drawing.Point(392, 5);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(371, 5);
            // 
            // m_lbLinkedCam
            // 
            this.m_lbLinkedCam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbLinkedCam.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbLinkedCam.Location = new System.Drawing.Point(122, 10);
            this.m_lbLinkedCam.Name = "m_lbLinkedCam";
            this.m_lbLinkedCam.Size = new System.Drawing.Size(126, 19);
            this.m_lbLinkedCam.TabIndex = 28;
            this.m_lbLinkedCam.Text = "Linked Camera :";
            // 
            // ZoomBackToBasicBt
            // 
            this.ZoomBackToBasicBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ZoomBackToBasicBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllInstantMan.Resource.popup_instant_play_zoom_restore};
            this.ZoomBackToBasicBt.BtnSelected = false;
            this.ZoomBackToBasicBt.ButtonState = CommonCustomControlLib.CustomButton.BUTTON_STATE.STATE_NORMAL;
            this.ZoomBackToBasicBt.ButtonToggled = false;
            this.ZoomBackToBasicBt.ISToggle = false;
            this.ZoomBackToBasicBt.Location = new System.Drawing.Point(77, 5);
            this.ZoomBackToBasicBt.ManualStateChange = false;
            this.ZoomBackToBasicBt.MaximumSize = new System.Drawing.Size(33, 27);
            this.ZoomBackToBasicBt.MinimumSize = new System.Drawing.Size(33, 27);
            this.ZoomBackToBasicBt.Name = "ZoomBackToBasicBt";
            this.ZoomBackToBasicBt.Size = new System.Drawing.Size(33, 27);
            this.ZoomBackToBasicBt.Style = CommonCustomControlLib.CustomButton.BUTTON_STYLE.TYPE_EXBUTTON_IMAGE;
            this.ZoomBackToBasicBt.TabIndex = 31;
            this.ZoomBackToBasicBt.Text = "customButtonEx1";
            this.ZoomBackToBasicBt.ToggleON = false;
            this.ZoomBackToBasicBt.ToolTipText = "";
            this.ZoomBackToBasicBt.UseVisualStyleBackColor = true;
            this.ZoomBackToBasicBt.Click += new System.EventHandler(this.ZoomBackToBasicBt_Click);
            // 
            // ZoomOutBt
            // 
            this.ZoomOutBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ZoomOutBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllInstantMan.Resource.popup_instant_play_zoom_out};
            this.ZoomOutBt.BtnSelected = false;
            this.ZoomOutBt.ButtonState = CommonCustomControlLib.CustomButton.BUTTON_STATE.STATE_NORMAL;
            this.ZoomOutBt.ButtonToggled = false;
            this.ZoomOutBt.ISToggle = false;
            this.ZoomOutBt.Location = new System.Drawing.Point(45, 5);
            this.ZoomOutBt.ManualStateChange = false;
            this.ZoomOutBt.MaximumSize = new System.Drawing.Size(33, 27);
            this.ZoomOutBt.MinimumSize = new System.Drawing.Size(33, 27);
            this.ZoomOutBt.Name = "ZoomOutBt";
            this.ZoomOutBt.Size = new System.Drawing.Size(33, 27);
            this.ZoomOutBt.Style = CommonCustomControlLib.CustomButton.BUTTON_STYLE.TYPE_EXBUTTON_IMAGE;
            this.ZoomOutBt.TabIndex = 30;
            this.ZoomOutBt.Text = "customButtonEx1";
            this.ZoomOutBt.ToggleON = false;
            this.ZoomOutBt.ToolTipText = "";
            this.ZoomOutBt.UseVisualStyleBackColor = true;
            this.ZoomOutBt.Click += new System.EventHandler(this.ZoomOutBt_Click);
            // 
            // ZoomInBt
            // 
            this.ZoomInBt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ZoomInBt.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllInstantMan.Resource.popup_instant_play_zoom_in};
            this.ZoomInBt.BtnSelected = false;
            this.ZoomInBt.ButtonState = CommonCustomControlLib.CustomButton.BUTTON_STATE.STATE_NORMAL;
            this.ZoomInBt.ButtonToggled = false;
            this.ZoomInBt.ISToggle = false;
            this.ZoomInBt.Location = new System.Drawing.Point(12, 5);
            this.ZoomInBt.ManualStateChange = false;
            this.ZoomInBt.MaximumSize = new System.Drawing.Size(33, 27);
            this.ZoomInBt.MinimumSize = new System.Drawing.Size(33, 27);
            this.ZoomInBt.Name = "ZoomInBt";
            this.ZoomInBt.Size = new System.Drawing.Size(33, 27);
            this.ZoomInBt.Style = CommonCustomControlLib.CustomButton.BUTTON_STYLE.TYPE_EXBUTTON_IMAGE;
            this.ZoomInBt.TabIndex = 29;
            this.ZoomInBt.Text = "customButtonEx1";
            this.ZoomInBt.ToggleON = false;
            this.ZoomInBt.ToolTipText = "";
            this.ZoomInBt.UseVisualStyleBackColor = true;
            this.ZoomInBt.Click += new System.EventHandler(this.ZoomInBt_Click);
            // 
            // m_EvtInfoBox
            // 
            this.m_EvtInfoBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_EvtInfoBox.Controls.Add(this.m_lbDescription);
            this.m_EvtInfoBox.Controls.Add(this.m_lbDeviceTime);
            this.m_EvtInfoBox.Controls.Add(this.m_lbDeviceName);
            this.m_EvtInfoBox.Controls.Add(this.m_lbConfirmTime);
            this.m_EvtInfoBox.Controls.Add(this.m_lbUserName);
            this.m_EvtInfoBox.Controls.Add(this.m_lbStatus);
            this.m_EvtInfoBox.Controls.Add(this.m_lbEvtType);
            this.m_EvtInfoBox.Controls.Add(this.m_lbTime);
            this.m_EvtInfoBox.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_EvtInfoBox.Location = new System.Drawing.Point(2, 34);
            this.m_EvtInfoBox.Name = "m_EvtInfoBox";
            this.m_EvtInfoBox.Size = new System.Drawing.Size(427, 83);
            this.m_EvtInfoBox.TabIndex = 34;
            this.m_EvtInfoBox.Paint += new System.Windows.Forms.PaintEventHandler(this.m_EvtInfoBox_Paint);
            // 
            // m_lbDescription
            // 
            this.m_lbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbDescription.AutoEllipsis = true;
            this.m_lbDescription.BackColor = System.Drawing.Color.Transparent;
            this.m_lbDescription.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbDescription.Location = new System.Drawing.Point(4, 65);
            this.m_lbDescription.Name = "m_lbDescription";
            this.m_lbDescription.Size = new System.Drawing.Size(419, 17);
            this.m_lbDescription.TabIndex = 21;
            this.m_lbDescription.Text = "Description :";
            // 
            // m_lbDeviceTime
            // 
            this.m_lbDeviceTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbDeviceTime.AutoEllipsis = true;
            this.m_lbDeviceTime.BackColor = System.Drawing.Color.Transparent;
            this.m_lbDeviceTime.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbDeviceTime.Location = new System.Drawing.Point(173, 16);
            this.m_lbDeviceTime.Name = "m_lbDeviceTime";
            this.m_lbDeviceTime.Size = new System.Drawing.Size(252, 14);
            this.m_lbDeviceTime.TabIndex = 20;
            this.m_lbDeviceTime.Text = "Occurrence Time :";
            // 
            // m_lbDeviceName
            // 
            this.m_lbDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbDeviceName.AutoEllipsis = true;
            this.m_lbDeviceName.BackColor = System.Drawing.Color.Transparent;
            this.m_lbDeviceName.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbDeviceName.Location = new System.Drawing.Point(4, 50);
            this.m_lbDeviceName.Name = "m_lbDeviceName";
            this.m_lbDeviceName.Size = new System.Drawing.Size(422, 15);
            this.m_lbDeviceName.TabIndex = 19;
            this.m_lbDeviceName.Text = "디바이스 :";
            // 
            // m_lbConfirmTime
            // 
            this.m_lbConfirmTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbConfirmTime.AutoEllipsis = true;
            this.m_lbConfirmTime.BackColor = System.Drawing.Color.Transparent;
            this.m_lbConfirmTime.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbConfirmTime.Location = new System.Drawing.Point(173, 33);
            this.m_lbConfirmTime.Name = "m_lbConfirmTime";
            this.m_lbConfirmTime.Size = new System.Drawing.Size(252, 14);
            this.m_lbConfirmTime.TabIndex = 18;
            this.m_lbConfirmTime.Text = "Confirm Time :              -";
            // 
            // m_lbUserName
            // 
            this.m_lbUserName.AutoEllipsis = true;
            this.m_lbUserName.BackColor = System.Drawing.Color.Transparent;
            this.m_lbUserName.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbUserName.Location = new System.Drawing.Point(4, 17);
            this.m_lbUserName.Name = "m_lbUserName";
            this.m_lbUserName.Size = new System.Drawing.Size(167, 14);
            this.m_lbUserName.TabIndex = 14;
            this.m_lbUserName.Text = "User   :";
            // 
            // m_lbStatus
            // 
            this.m_lbStatus.AutoEllipsis = true;
            this.m_lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.m_lbStatus.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbStatus.Location = new System.Drawing.Point(4, 33);
            this.m_lbStatus.Name = "m_lbStatus";
            this.m_lbStatus.Size = new System.Drawing.Size(167, 14);
            this.m_lbStatus.TabIndex = 17;
            this.m_lbStatus.Text = "Status :";
            // 
            // m_lbEvtType
            // 
            this.m_lbEvtType.AutoEllipsis = true;
            this.m_lbEvtType.BackColor = System.Drawing.Color.Transparent;
            this.m_lbEvtType.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbEvtType.Location = new System.Drawing.Point(4, 1);
            this.m_lbEvtType.Name = "m_lbEvtType";
            this.m_lbEvtType.Size = new System.Drawing.Size(167, 14);
            this.m_lbEvtType.TabIndex = 15;
            this.m_lbEvtType.Text = "Event Type :";
            // 
            // m_lbTime
            // 
            this.m_lbTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbTime.AutoEllipsis = true;
            this.m_lbTime.BackColor = System.Drawing.Color.Transparent;
            this.m_lbTime.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lbTime.Location = new System.Drawing.Point(173, 1);
            this.m_lbTime.Name = "m_lbTime";
            this.m_lbTime.Size = new System.Drawing.Size(252, 14);
            this.m_lbTime.TabIndex = 16;
            this.m_lbTime.Text = "Occurrence Time :";
            // 
            // m_MsgConfrimBox
            // 
            this.m_MsgConfrimBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MsgConfrimBox.Controls.Add(this.m_MessagePanel);
            this.m_MsgConfrimBox.Controls.Add(this.m_btConfirm);
            this.m_MsgConfrimBox.Controls.Add(this.m_lbType);
            this.m_MsgConfrimBox.Controls.Add(this.m_cbConfirmMsgKind);
            this.m_MsgConfrimBox.Controls.Add(this.m_lbConfirm);
            this.m_MsgConfrimBox.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_MsgConfrimBox.Location = new System.Drawing.Point(0, 118);
            this.m_MsgConfrimBox.Name = "m_MsgConfrimBox";
            this.m_MsgConfrimBox.Size = new System.Drawing.Size(428, 76);
            this.m_MsgConfrimBox.TabIndex = 35;
            // 
            // m_MessagePanel
            // 
            this.m_MessagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MessagePanel.Controls.Add(this.m_txtComfirmMsg);
            this.m_MessagePanel.Location = new System.Drawing.Point(1, 28);
            this.m_MessagePanel.Name = "m_MessagePanel";
            this.m_MessagePanel.Size = new System.Drawing.Size(327, 44);
            this.m_MessagePanel.TabIndex = 33;
            this.m_MessagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_MessagePanel_Paint);
            // 
            // m_txtComfirmMsg
            // 
            this.m_txtComfirmMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtComfirmMsg.BackAlpha = 0;
            this.m_txtComfirmMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.m_txtComfirmMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtComfirmMsg.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_txtComfirmMsg.Location = new System.Drawing.Point(3, 3);
            this.m_txtComfirmMsg.MaxLength = 255;
            this.m_txtComfirmMsg.Multiline = true;
            this.m_txtComfirmMsg.Name = "m_txtComfirmMsg";
            this.m_txtComfirmMsg.Size = new System.Drawing.Size(320, 40);
            this.m_txtComfirmMsg.TabIndex = 33;
            // 
            // m_btConfirm
            // 
            this.m_btConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btConfirm.ButtonState = CommonCustomControlLib.CustomTextButton.BUTTON_STATE.STATE_NORMAL;
            this.m_btConfirm.ButtonToggled = false;
            this.m_btConfirm.Font = new System.Drawing.Font("Tahoma", 8F);
            this.m_btConfirm.Location = new System.Drawing.Point(336, 36);
            this.m_btConfirm.ManualStateChange = false;
            this.m_btConfirm.Name = "m_btConfirm";
            this.m_btConfirm.Size = new System.Drawing.Size(87, 22);
            this.m_btConfirm.Style = CommonCustomControlLib.CustomTextButton.BUTTON_STYLE.TYPE_SMALLBT;
            this.m_btConfirm.TabIndex = 32;
            this.m_btConfirm.Text = "상황 종료";
            this.m_btConfirm.TextBounds = new System.Drawing.Rectangle(8, 4, 58, 13);
            this.m_btConfirm.TransparentColor = System.Drawing.Color.Empty;
            this.m_btConfirm.UseVisualStyleBackColor = true;
            this.m_btConfirm.BtnClick += new System.EventHandler(this.m_btConfirm_BtnClick);
            // 
            // m_lbType
            // 
            this.m_lbType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lbType.Location = new System.Drawing.Point(239, 7);
            this.m_lbType.Name = "m_lbType";
            this.m_lbType.Size = new System.Drawing.Size(40, 15);
            this.m_lbType.TabIndex = 18;
            this.m_lbType.Text = "Type ";
            // 
            // m_cbConfirmMsgKind
            // 
            this.m_cbConfirmMsgKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cbConfirmMsgKind.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.BackgroundImageSet1")))};
            this.m_cbConfirmMsgKind.Direction = CommonCustomControlLib.CustomComboBox.ItemDirection.UP;
            this.m_cbConfirmMsgKind.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.DropDownAreaImageSet")))};
            this.m_cbConfirmMsgKind.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.m_cbConfirmMsgKind.EditAbleIndex = 0;
            this.m_cbConfirmMsgKind.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_cbConfirmMsgKind.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.m_cbConfirmMsgKind.HorizontalMargin = 10;
            this.m_cbConfirmMsgKind.Location = new System.Drawing.Point(285, 3);
            this.m_cbConfirmMsgKind.Name = "m_cbConfirmMsgKind";
            this.m_cbConfirmMsgKind.nMaxDefaultViewer = 0;
            this.m_cbConfirmMsgKind.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.ScrollAreaImage")));
            this.m_cbConfirmMsgKind.SearchEnabled = true;
            this.m_cbConfirmMsgKind.SelectedIndex = 0;
            this.m_cbConfirmMsgKind.Size = new System.Drawing.Size(140, 23);
            this.m_cbConfirmMsgKind.Style = CommonCustomControlLib.CustomComboBox.COMBO_STYLE.MANUAL;
            this.m_cbConfirmMsgKind.TabIndex = 19;
            this.m_cbConfirmMsgKind.TabStop = false;
            this.m_cbConfirmMsgKind.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.ThumbBottomImage")));
            this.m_cbConfirmMsgKind.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.ThumbBottomSpanImage")));
            this.m_cbConfirmMsgKind.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.ThumbMiddleImage")));
            this.m_cbConfirmMsgKind.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.ThumbTopImage")));
            this.m_cbConfirmMsgKind.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("m_cbConfirmMsgKind.ThumbTopSpanImage")));
            // 
            // m_lbConfirm
            // 
            this.m_lbConfirm.Location = new System.Drawing.Point(3, 9);
            this.m_lbConfirm.Name = "m_lbConfirm";
            this.m_lbConfirm.Size = new System.Drawing.Size(93, 14);
            this.m_lbConfirm.TabIndex = 18;
            this.m_lbConfirm.Text = "Message";
            // 
            // m_MenuPanel
            // 
            this.m_MenuPanel.Location = new System.Drawing.Point(396, 36);
            this.m_MenuPanel.Name = "m_MenuPanel";
            this.m_MenuPanel.Size = new System.Drawing.Size(231, 315);
            this.m_MenuPanel.TabIndex = 42;
            this.m_MenuPanel.Visible = false;
            // 
            // m_cbCamera
            // 
            this.m_cbCamera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cbCamera.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("m_cbCamera.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("m_cbCamera.BackgroundImageSet1")))};
            this.m_cbCamera.Direction = CommonCustomControlLib.CustomComboBox.ItemDirection.UP;
            this.m_cbCamera.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("m_cbCamera.DropDownAreaImageSet")))};
            this.m_cbCamera.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.m_cbCamera.EditAbleIndex = 0;
            this.m_cbCamera.Enabled = false;
            this.m_cbCamera.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_cbCamera.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.m_cbCamera.HorizontalMargin = 10;
            this.m_cbCamera.Location = new System.Drawing.Point(254, 6);
            this.m_cbCamera.Name = "m_cbCamera";
            this.m_cbCamera.nMaxDefaultViewer = 0;
            this.m_cbCamera.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("m_cbCamera.ScrollAreaImage")));
            this.m_cbCamera.SearchEnabled = true;
            this.m_cbCamera.SelectedIndex = 0;
            this.m_cbCamera.Size = new System.Drawing.Size(177, 23);
            this.m_cbCamera.Style = CommonCustomControlLib.CustomComboBox.COMBO_STYLE.MANUAL;
            this.m_cbCamera.TabIndex = 27;
            this.m_cbCamera.TabStop = false;
            this.m_cbCamera.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("m_cbCamera.ThumbBottomImage")));
            this.m_cbCamera.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("m_cbCamera.ThumbBottomSpanImage")));
            this.m_cbCamera.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("m_cbCamera.ThumbMiddleImage")));
            this.m_cbCamera.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("m_cbCamera.ThumbTopImage")));
            this.m_cbCamera.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("m_cbCamera.ThumbTopSpanImage")));
            this.m_cbCamera.SelectionChanged += new System.EventHandler(this.m_cbCamera_SelectionChanged);
            // 
            // m_ContentPanel
            // 
            this.m_ContentPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_ContentPanel.Controls.Add(this.m_picSeparteIndicator);
            this.m_ContentPanel.Controls.Add(this.combo_Overlap);
            this.m_ContentPanel.Controls.Add(this.m_btnRepeatPlay);
            this.m_ContentPanel.Controls.Add(this.m_MsgConfrimBox);
            this.m_ContentPanel.Controls.Add(this.m_EvtInfoBox);
            this.m_ContentPanel.Controls.Add(this.GotoTimePicker);
            this.m_ContentPanel.Controls.Add(this.SearchBtn);
            this.m_ContentPanel.Controls.Add(this.Gotolabel);
            this.m_ContentPanel.Location = new System.Drawing.Point(5, 353);
            this.m_ContentPanel.Name = "m_ContentPanel";
            this.m_ContentPanel.Size = new System.Drawing.Size(431, 196);
            this.m_ContentPanel.TabIndex = 38;
            // 
            // m_picSeparteIndicator
            // 
            this.m_picSeparteIndicator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_picSeparteIndicator.Image = global::DllInstantMan.Resource.line;
            this.m_picSeparteIndicator.Location = new System.Drawing.Point(376, 4);
            this.m_picSeparteIndicator.Name = "m_picSeparteIndicator";
            this.m_picSeparteIndicator.Size = new System.Drawing.Size(3, 23);
            this.m_picSeparteIndicator.TabIndex = 46;
            this.m_picSeparteIndicator.TabStop = false;
            // 
            // combo_Overlap
            // 
            this.combo_Overlap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.combo_Overlap.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("combo_Overlap.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("combo_Overlap.BackgroundImageSet1")))};
            this.combo_Overlap.Direction = CommonCustomControlLib.CustomComboBox.ItemDirection.UP;
            this.combo_Overlap.DropDownAreaImageSet = new System.Drawing.Image[] {
        null,
        ((System.Drawing.Image)(resources.GetObject("combo_Overlap.DropDownAreaImageSet")))};
            this.combo_Overlap.DropDownListColor = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.combo_Overlap.EditAbleIndex = 0;
            this.combo_Overlap.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.combo_Overlap.HorizontalMargin = 10;
            this.combo_Overlap.Location = new System.Drawing.Point(373, 4);
            this.combo_Overlap.Name = "combo_Overlap";
            this.combo_Overlap.nMaxDefaultViewer = 0;
            this.combo_Overlap.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("combo_Overlap.ScrollAreaImage")));
            this.combo_Overlap.SearchEnabled = true;
            this.combo_Overlap.SelectedIndex = 0;
            this.combo_Overlap.Size = new System.Drawing.Size(54, 23);
            this.combo_Overlap.Style = CommonCustomControlLib.CustomComboBox.COMBO_STYLE.MANUAL;
            this.combo_Overlap.TabIndex = 41;
            this.combo_Overlap.TabStop = false;
            this.combo_Overlap.ThumbBottomImage = null;
            this.combo_Overlap.ThumbBottomSpanImage = null;
            this.combo_Overlap.ThumbMiddleImage = null;
            this.combo_Overlap.ThumbTopImage = null;
            this.combo_Overlap.ThumbTopSpanImage = null;
            this.combo_Overlap.Visible = false;
            // 
            // m_btnRepeatPlay
            // 
            this.m_btnRepeatPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRepeatPlay.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllInstantMan.Resource.Repeat_play};
            this.m_btnRepeatPlay.BtnSelected = false;
            this.m_btnRepeatPlay.ButtonState = CommonCustomControlLib.CustomButton.BUTTON_STATE.STATE_NORMAL;
            this.m_btnRepeatPlay.ButtonToggled = false;
            this.m_btnRepeatPlay.ISToggle = false;
            this.m_btnRepeatPlay.Location = new System.Drawing.Point(381, 4);
            this.m_btnRepeatPlay.ManualStateChange = false;
            this.m_btnRepeatPlay.Name = "m_btnRepeatPlay";
            this.m_btnRepeatPlay.Size = new System.Drawing.Size(44, 23);
            this.m_btnRepeatPlay.Style = CommonCustomControlLib.CustomButton.BUTTON_STYLE.TYPE_EXBUTTON_IMAGE;
            this.m_btnRepeatPlay.TabIndex = 44;
            this.m_btnRepeatPlay.Text = "customButtonEx2";
            this.m_btnRepeatPlay.ToggleON = false;
            this.m_btnRepeatPlay.ToolTipText = "";
            this.m_btnRepeatPlay.UseVisualStyleBackColor = true;
            this.m_btnRepeatPlay.Enabled = false;
            this.m_btnRepeatPlay.Click += new System.EventHandler(this.m_btnRepeatPlay_Click);
            // 
            // PlayerTimeLine
            // 
            this.PlayerTimeLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(19)))), ((int)(((byte)(19)))));
            this.PlayerTimeLine.Location = new System.Drawing.Point(6, 307);
            this.PlayerTimeLine.Name = "PlayerTimeLine";
            this.PlayerTimeLine.Size = new System.Drawing.Size(426, 45);
            this.PlayerTimeLine.TabIndex = 45;
            // 
            // m_ScreenPanel
            // 
            this.m_ScreenPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_ScreenPanel.Location = new System.Drawing.Point(6, 36);
            this.m_ScreenPanel.Name = "m_ScreenPanel";
            this.m_ScreenPanel.Size = new System.Drawing.Size(427, 272);
            this.m_ScreenPanel.TabIndex = 39;
            // 
            // GotoTimePicker
            // 
            this.GotoTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GotoTimePicker.Font = new System.Drawing.Font("Tahoma", 9F);
            this.GotoTimePicker.Location = new System.Drawing.Point(245, 4);
            this.GotoTimePicker.Name = "GotoTimePicker";
            this.GotoTimePicker.Size = new System.Drawing.Size(82, 24);
            this.GotoTimePicker.SpinUpBtSize = new System.Drawing.Size(23, 11);
            this.GotoTimePicker.Style = CommonCustomControlLib.CustomDateTimePicker.STYLE.TYPE_TIME;
            this.GotoTimePicker.TabIndex = 38;
            // 
            // SearchBtn
            // 
            this.SearchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchBtn.BackgroundImageSet = new System.Drawing.Image[] {
        null,
        null,
        null,
        global::DllInstantMan.Resource.popup_bottomframe_search_btn};
            this.SearchBtn.BtnSelected = false;
            this.SearchBtn.ButtonState = CommonCustomControlLib.CustomButton.BUTTON_STATE.STATE_NORMAL;
            this.SearchBtn.ButtonToggled = false;
            this.SearchBtn.ISToggle = false;
            this.SearchBtn.Location = new System.Drawing.Point(330, 4);
            this.SearchBtn.ManualStateChange = false;
            this.SearchBtn.MaximumSize = new System.Drawing.Size(44, 23);
            this.SearchBtn.MinimumSize = new System.Drawing.Size(44, 23);
            this.SearchBtn.Name = "SearchBtn";
            this.SearchBtn.Size = new System.Drawing.Size(44, 23);
            this.SearchBtn.Style = CommonCustomControlLib.CustomButton.BUTTON_STYLE.TYPE_EXBUTTON_IMAGE;
            this.SearchBtn.TabIndex = 39;
            this.SearchBtn.Text = "customButtonEx1";
            this.SearchBtn.ToggleON = false;
            this.SearchBtn.ToolTipText = "";
            this.SearchBtn.UseVisualStyleBackColor = true;
            this.SearchBtn.Click += new System.EventHandler(this.SearchBtn_Click);
            // 
            // Gotolabel
            // 
            this.Gotolabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Gotolabel.AutoSize = true;
            this.Gotolabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Gotolabel.Location = new System.Drawing.Point(206, 8);
            this.Gotolabel.Name = "Gotolabel";
            this.Gotolabel.Size = new System.Drawing.Size(38, 14);
            this.Gotolabel.TabIndex = 40;
            this.Gotolabel.Text = "Go to";
            // 
            // InstantViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.ClientSize = new System.Drawing.Size(440, 584);
            this.CloseButtonImageSet = global::DllInstantMan.Resource.popup_close_btn;
            this.Icon = global::DllInstantMan.Resource.dalbeRex;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 584);
            this.Name = "InstantViewer";
            this.SizeChangeMode = true;
            this.Text = "InstantViewer";
            this.FormHeader.ResumeLayout(false);
            this.FormBody.ResumeLayout(false);
            this.m_EvtInfoBox.ResumeLayout(false);
            this.m_MsgConfrimBox.ResumeLayout(false);
            this.m_MessagePanel.ResumeLayout(false);
            this.m_MessagePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbConfirmMsgKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbCamera)).EndInit();
            this.m_ContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
