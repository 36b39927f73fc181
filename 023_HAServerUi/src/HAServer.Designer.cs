namespace HAServerUi
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    partial class HAServer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HAServer));
            this.ServerTab = new System.Windows.Forms.TabControl();
            this.SetupPage = new System.Windows.Forms.TabPage();
            this.buttonDisable = new System.Windows.Forms.Button();
            this.buttonEnable = new System.Windows.Forms.Button();
            this.comboBoxServerAddress = new System.Windows.Forms.ComboBox();
            this.buttonChangePassword = new System.Windows.Forms.Button();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.comboBoxNetworkCard = new System.Windows.Forms.ComboBox();
            this.labelNetworkCard = new System.Windows.Forms.Label();
            this.textBoxFailoverPeriod = new System.Windows.Forms.TextBox();
            this.textBoxSMPort = new System.Windows.Forms.TextBox();
            this.textBoxSMAddress = new System.Windows.Forms.TextBox();
            this.labelFailoverPeriod = new System.Windows.Forms.Label();
            this.labelSMPort = new System.Windows.Forms.Label();
            this.labelSMAddress = new System.Windows.Forms.Label();
            this.textBoxServerPort = new System.Windows.Forms.TextBox();
            this.labelServerPort = new System.Windows.Forms.Label();
            this.labelServerAddress = new System.Windows.Forms.Label();
            this.ClientListPage = new System.Windows.Forms.TabPage();
            this.button_ClientList_Detail = new System.Windows.Forms.Button();
            this.ClientlistView = new System.Windows.Forms.ListView();
            this.PropertyPage = new System.Windows.Forms.TabPage();
            this.button_Property_Default = new System.Windows.Forms.Button();
            this.button_Property_Save = new System.Windows.Forms.Button();
            this.button_Property_Modify = new System.Windows.Forms.Button();
            this.numericUpDown_Property_FailbackTimeout = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Property_FailoverTimeout = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_Property_FailoverDection = new System.Windows.Forms.NumericUpDown();
            this.label_Property_FailbackTimeout = new System.Windows.Forms.Label();
            this.label_Property_FailoverTimeout = new System.Windows.Forms.Label();
            this.label_Property_FailOverDectionTime = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox_Property_Language = new System.Windows.Forms.ComboBox();
            this.label_Property_Language = new System.Windows.Forms.Label();
            this.VersionPage = new System.Windows.Forms.TabPage();
            this.labelHATitle2 = new System.Windows.Forms.Label();
            this.labelHATitle = new System.Windows.Forms.Label();
            this.LabelVersionViewCopyright = new System.Windows.Forms.Label();
            this.Label_Version_VersionValue = new System.Windows.Forms.Label();
            this.LabelVersionViewVersion = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.ServerTab.SuspendLayout();
            this.SetupPage.SuspendLayout();
            this.ClientListPage.SuspendLayout();
            this.PropertyPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_FailbackTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_FailoverTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_FailoverDection)).BeginInit();
            this.VersionPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ServerTab
            // 
            this.ServerTab.Controls.Add(this.SetupPage);
            this.ServerTab.Controls.Add(this.ClientListPage);
            this.ServerTab.Controls.Add(this.PropertyPage);
            this.ServerTab.Controls.Add(this.VersionPage);
            this.ServerTab.Font = new System.Drawing.Font("Tahoma", 9F);
            this.ServerTab.Location = new System.Drawing.Point(3, 2);
            this.ServerTab.Name = "ServerTab";
            this.ServerTab.SelectedIndex = 0;
            this.ServerTab.Size = new System.Drawing.Size(481, 349);
            this.ServerTab.TabIndex = 0;
            this.ServerTab.SelectedIndexChanged += new System.EventHandler(this.ServerTab_SelectedIndexChanged);
            // 
            // SetupPage
            // 
            this.SetupPage.BackColor = System.Drawing.Color.White;
            this.SetupPage.Controls.Add(this.buttonDisable);
            this.SetupPage.Controls.Add(this.buttonEnable);
            this.SetupPage.Controls.Add(this.comboBoxServerAddress);
            this.SetupPage.Controls.Add(this.buttonChangePassword);
            this.SetupPage.Controls.Add(this.textBoxPassword);
            this.SetupPage.Controls.Add(this.labelPassword);
            this.SetupPage.Controls.Add(this.comboBoxNetworkCard);
            this.SetupPage.Controls.Add(this.labelNetworkCard);
            this.SetupPage.Controls.Add(this.textBoxFailoverPeriod);
            this.SetupPage.Controls.Add(this.textBoxSMPort);
            this.SetupPage.Controls.Add(this.textBoxSMAddress);
            this.SetupPage.Controls.Add(this.labelFailoverPeriod);
            this.SetupPage.Controls.Add(this.labelSMPort);
            this.SetupPage.Controls.Add(this.labelSMAddress);
            this.SetupPage.Controls.Add(this.textBoxServerPort);
            this.SetupPage.Controls.Add(this.labelServerPort);
            this.SetupPage.Controls.Add(this.labelServerAddress);
            this.SetupPage.Font = new System.Drawing.Font("Tahoma", 9F);
            this.SetupPage.Location = new System.Drawing.Point(4, 23);
            this.SetupPage.Name = "SetupPage";
            this.SetupPage.Padding = new System.Windows.Forms.Padding(3);
            this.SetupPage.Size = new System.Drawing.Size(473, 322);
            this.SetupPage.TabIndex = 0;
            this.SetupPage.Text = "Setup";
            // 
            // buttonDisable
            // 
            this.buttonDisable.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonDisable.Location = new System.Drawing.Point(245, 245);
            this.buttonDisable.Name = "buttonDisable";
            this.buttonDisable.Size = new System.Drawing.Size(208, 59);
            this.buttonDisable.TabIndex = 29;
            this.buttonDisable.Text = "Disable";
            this.buttonDisable.UseVisualStyleBackColor = true;
            this.buttonDisable.Click += new System.EventHandler(this.buttonDisable_Click);
            // 
            // buttonEnable
            // 
            this.buttonEnable.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonEnable.Location = new System.Drawing.Point(15, 245);
            this.buttonEnable.Name = "buttonEnable";
            this.buttonEnable.Size = new System.Drawing.Size(208, 59);
            this.buttonEnable.TabIndex = 15;
            this.buttonEnable.Text = "Enable";
            this.buttonEnable.UseVisualStyleBackColor = true;
            this.buttonEnable.Click += new System.EventHandler(this.buttonEnable_Click);
            // 
            // comboBoxServerAddress
            // 
            this.comboBoxServerAddress.AllowDrop = true;
            this.comboBoxServerAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxServerAddress.FormattingEnabled = true;
            this.comboBoxServerAddress.Location = new System.Drawing.Point(229, 45);
            this.comboBoxServerAddress.Name = "comboBoxServerAddress";
            this.comboBoxServerAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comboBoxServerAddress.Size = new System.Drawing.Size(224, 22);
            this.comboBoxServerAddress.TabIndex = 28;
            this.comboBoxServerAddress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxServerAddress_MouseDown);
            // 
            // buttonChangePassword
            // 
            this.buttonChangePassword.Location = new System.Drawing.Point(358, 213);
            this.buttonChangePassword.Name = "buttonChangePassword";
            this.buttonChangePassword.Size = new System.Drawing.Size(95, 23);
            this.buttonChangePassword.TabIndex = 26;
            this.buttonChangePassword.Text = "Change P/W";
            this.buttonChangePassword.UseVisualStyleBackColor = true;
            this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxPassword.Location = new System.Drawing.Point(229, 185);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.ReadOnly = true;
            this.textBoxPassword.Size = new System.Drawing.Size(224, 22);
            this.textBoxPassword.TabIndex = 25;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelPassword.Location = new System.Drawing.Point(15, 188);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(66, 14);
            this.labelPassword.TabIndex = 24;
            this.labelPassword.Text = "Password :";
            // 
            // comboBoxNetworkCard
            // 
            this.comboBoxNetworkCard.AllowDrop = true;
            this.comboBoxNetworkCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNetworkCard.FormattingEnabled = true;
            this.comboBoxNetworkCard.Location = new System.Drawing.Point(229, 17);
            this.comboBoxNetworkCard.Name = "comboBoxNetworkCard";
            this.comboBoxNetworkCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comboBoxNetworkCard.Size = new System.Drawing.Size(224, 22);
            this.comboBoxNetworkCard.TabIndex = 23;
            this.comboBoxNetworkCard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxNetworkCard_MouseDown);
            // 
            // labelNetworkCard
            // 
            this.labelNetworkCard.AutoSize = true;
            this.labelNetworkCard.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelNetworkCard.Location = new System.Drawing.Point(15, 20);
            this.labelNetworkCard.Name = "labelNetworkCard";
            this.labelNetworkCard.Size = new System.Drawing.Size(94, 14);
            this.labelNetworkCard.TabIndex = 22;
            this.labelNetworkCard.Text = "Network Card : ";
            // 
            // textBoxFailoverPeriod
            // 
            this.textBoxFailoverPeriod.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxFailoverPeriod.Location = new System.Drawing.Point(229, 157);
            this.textBoxFailoverPeriod.Name = "textBoxFailoverPeriod";
            this.textBoxFailoverPeriod.Size = new System.Drawing.Size(224, 22);
            this.textBoxFailoverPeriod.TabIndex = 7;
            this.textBoxFailoverPeriod.Visible = false;
            // 
            // textBoxSMPort
            // 
            this.textBoxSMPort.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxSMPort.Location = new System.Drawing.Point(229, 129);
            this.textBoxSMPort.Name = "textBoxSMPort";
            this.textBoxSMPort.Size = new System.Drawing.Size(224, 22);
            this.textBoxSMPort.TabIndex = 7;
            // 
            // textBoxSMAddress
            // 
            this.textBoxSMAddress.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxSMAddress.Location = new System.Drawing.Point(229, 101);
            this.textBoxSMAddress.Name = "textBoxSMAddress";
            this.textBoxSMAddress.Size = new System.Drawing.Size(224, 22);
            this.textBoxSMAddress.TabIndex = 6;
            // 
            // labelFailoverPeriod
            // 
            this.labelFailoverPeriod.AutoSize = true;
            this.labelFailoverPeriod.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelFailoverPeriod.Location = new System.Drawing.Point(15, 160);
            this.labelFailoverPeriod.Name = "labelFailoverPeriod";
            this.labelFailoverPeriod.Size = new System.Drawing.Size(49, 14);
            this.labelFailoverPeriod.TabIndex = 5;
            this.labelFailoverPeriod.Text = "Period :";
            this.labelFailoverPeriod.Visible = false;
            // 
            // labelSMPort
            // 
            this.labelSMPort.AutoSize = true;
            this.labelSMPort.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelSMPort.Location = new System.Drawing.Point(15, 132);
            this.labelSMPort.Name = "labelSMPort";
            this.labelSMPort.Size = new System.Drawing.Size(58, 14);
            this.labelSMPort.TabIndex = 5;
            this.labelSMPort.Text = "SM Port :";
            // 
            // labelSMAddress
            // 
            this.labelSMAddress.AutoSize = true;
            this.labelSMAddress.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelSMAddress.Location = new System.Drawing.Point(15, 104);
            this.labelSMAddress.Name = "labelSMAddress";
            this.labelSMAddress.Size = new System.Drawing.Size(78, 14);
            this.labelSMAddress.TabIndex = 4;
            this.labelSMAddress.Text = "SM Address :";
            // 
            // textBoxServerPort
            // 
            this.textBoxServerPort.Font = new System.Drawing.Font("Tahoma", 9F);
            this.textBoxServerPort.Location = new System.Drawing.Point(229, 73);
            this.textBoxServerPort.Name = "textBoxServerPort";
            this.textBoxServerPort.Size = new System.Drawing.Size(224, 22);
            this.textBoxServerPort.TabIndex = 3;
            // 
            // labelServerPort
            // 
            this.labelServerPort.AutoSize = true;
            this.labelServerPort.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelServerPort.Location = new System.Drawing.Point(15, 76);
            this.labelServerPort.Name = "labelServerPort";
            this.labelServerPort.Size = new System.Drawing.Size(81, 14);
            this.labelServerPort.TabIndex = 2;
            this.labelServerPort.Text = "Server Port : ";
            // 
            // labelServerAddress
            // 
            this.labelServerAddress.AutoSize = true;
            this.labelServerAddress.Font = new System.Drawing.Font("Tahoma", 9F);
            this.labelServerAddress.Location = new System.Drawing.Point(15, 48);
            this.labelServerAddress.Name = "labelServerAddress";
            this.labelServerAddress.Size = new System.Drawing.Size(117, 14);
            this.labelServerAddress.TabIndex = 0;
            this.labelServerAddress.Text = "HA Server Address :";
            // 
            // ClientListPage
            // 
            this.ClientListPage.BackColor = System.Drawing.Color.White;
            this.ClientListPage.Controls.Add(this.button_ClientList_Detail);
            this.ClientListPage.Controls.Add(this.ClientlistView);
            this.ClientListPage.Location = new System.Drawing.Point(4, 23);
            this.ClientListPage.Name = "ClientListPage";
            this.ClientListPage.Padding = new System.Windows.Forms.Padding(3);
            this.ClientListPage.Size = new System.Drawing.Size(473, 322);
            this.ClientListPage.TabIndex = 1;
            this.ClientListPage.Text = "Client List";
            // 
            // button_ClientList_Detail
            // 
            this.button_ClientList_Detail.Location = new System.Drawing.Point(356, 293);
            this.button_ClientList_Detail.Name = "button_ClientList_Detail";
            this.button_ClientList_Detail.Size = new System.Drawing.Size(100, 23);
            this.button_ClientList_Detail.TabIndex = 1;
            this.button_ClientList_Detail.Text = "Detail View";
            this.button_ClientList_Detail.UseVisualStyleBackColor = true;
            this.button_ClientList_Detail.Click += new System.EventHandler(this.button_ClientList_Detail_Click);
            // 
            // ClientlistView
            // 
            this.ClientlistView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClientlistView.ForeColor = System.Drawing.Color.Blue;
            this.ClientlistView.FullRowSelect = true;
            this.ClientlistView.GridLines = true;
            this.ClientlistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ClientlistView.HideSelection = false;
            this.ClientlistView.Location = new System.Drawing.Point(17, 23);
            this.ClientlistView.MultiSelect = false;
            this.ClientlistView.Name = "ClientlistView";
            this.ClientlistView.Size = new System.Drawing.Size(439, 266);
            this.ClientlistView.TabIndex = 0;
            this.ClientlistView.UseCompatibleStateImageBehavior = false;
            this.ClientlistView.View = System.Windows.Forms.View.Details;
            this.ClientlistView.SelectedIndexChanged += new System.EventHandler(this.ClientlistView_SelectedIndexChanged);
            this.ClientlistView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ClientlistView_MouseDoubleClick);
            // 
            // PropertyPage
            // 
            this.PropertyPage.BackColor = System.Drawing.Color.White;
            this.PropertyPage.Controls.Add(this.button_Property_Default);
            this.PropertyPage.Controls.Add(this.button_Property_Save);
            this.PropertyPage.Controls.Add(this.button_Property_Modify);
            this.PropertyPage.Controls.Add(this.numericUpDown_Property_FailbackTimeout);
            this.PropertyPage.Controls.Add(this.numericUpDown_Property_FailoverTimeout);
            this.PropertyPage.Controls.Add(this.numericUpDown_Property_FailoverDection);
            this.PropertyPage.Controls.Add(this.label_Property_FailbackTimeout);
            this.PropertyPage.Controls.Add(this.label_Property_FailoverTimeout);
            this.PropertyPage.Controls.Add(this.label_Property_FailOverDectionTime);
            this.PropertyPage.Controls.Add(this.groupBox1);
            this.PropertyPage.Controls.Add(this.comboBox_Property_Language);
            this.PropertyPage.Controls.Add(this.label_Property_Language);
            this.PropertyPage.Location = new System.Drawing.Point(4, 23);
            this.PropertyPage.Name = "PropertyPage";
            this.PropertyPage.Padding = new System.Windows.Forms.Padding(3);
            this.PropertyPage.Size = new System.Drawing.Size(473, 322);
            this.PropertyPage.TabIndex = 2;
            this.PropertyPage.Text = "Property";
            // 
            // button_Property_Default
            // 
            this.button_Property_Default.Location = new System.Drawing.Point(13, 293);
            this.button_Property_Default.Name = "button_Property_Default";
            this.button_Property_Default.Size = new System.Drawing.Size(100, 23);
            this.button_Property_Default.TabIndex = 6;
            this.button_Property_Default.Text = "Default";
            this.button_Property_Default.UseVisualStyleBackColor = true;
            this.button_Property_Default.Click += new System.EventHandler(this.button_Property_Default_Click);
            // 
            // button_Property_Save
            // 
            this.button_Property_Save.Location = new System.Drawing.Point(356, 293);
            this.button_Property_Save.Name = "button_Property_Save";
            this.button_Property_Save.Size = new System.Drawing.Size(100, 23);
            this.button_Property_Save.TabIndex = 5;
            this.button_Property_Save.Text = "저장";
            this.button_Property_Save.UseVisualStyleBackColor = true;
            this.button_Property_Save.Click += new System.EventHandler(this.button_Property_Save_Click);
            // 
            // button_Property_Modify
            // 
            this.button_Property_Modify.Location = new System.Drawing.Point(356, 293);
            this.button_Property_Modify.Name = "button_Property_Modify";
            this.button_Property_Modify.Size = new System.Drawing.Size(100, 23);
            this.button_Property_Modify.TabIndex = 4;
            this.button_Property_Modify.Text = "변경";
            this.button_Property_Modify.UseVisualStyleBackColor = true;
            this.button_Property_Modify.Click += new System.EventHandler(this.button_Property_Modify_Click);
            // 
            // numericUpDown_Property_FailbackTimeout
            // 
            this.numericUpDown_Property_FailbackTimeout.Location = new System.Drawing.Point(336, 146);
            this.numericUpDown_Property_FailbackTimeout.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numericUpDown_Property_FailbackTimeout.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDown_Property_FailbackTimeout.Name = "numericUpDown_Property_FailbackTimeout";
            this.numericUpDown_Property_FailbackTimeout.Size = new System.Drawing.Size(120, 22);
            this.numericUpDown_Property_FailbackTimeout.TabIndex = 3;
            this.numericUpDown_Property_FailbackTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDown_Property_FailoverTimeout
            // 
            this.numericUpDown_Property_FailoverTimeout.Location = new System.Drawing.Point(336, 111);
            this.numericUpDown_Property_FailoverTimeout.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numericUpDown_Property_FailoverTimeout.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDown_Property_FailoverTimeout.Name = "numericUpDown_Property_FailoverTimeout";
            this.numericUpDown_Property_FailoverTimeout.Size = new System.Drawing.Size(120, 22);
            this.numericUpDown_Property_FailoverTimeout.TabIndex = 2;
            this.numericUpDown_Property_FailoverTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDown_Property_FailoverDection
            // 
            this.numericUpDown_Property_FailoverDection.Location = new System.Drawing.Point(336, 77);
            this.numericUpDown_Property_FailoverDection.Name = "numericUpDown_Property_FailoverDection";
            this.numericUpDown_Property_FailoverDection.Size = new System.Drawing.Size(120, 22);
            this.numericUpDown_Property_FailoverDection.TabIndex = 1;
            this.numericUpDown_Property_FailoverDection.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label_Property_FailbackTimeout
            // 
            this.label_Property_FailbackTimeout.AutoSize = true;
            this.label_Property_FailbackTimeout.Location = new System.Drawing.Point(13, 148);
            this.label_Property_FailbackTimeout.Name = "label_Property_FailbackTimeout";
            this.label_Property_FailbackTimeout.Size = new System.Drawing.Size(154, 14);
            this.label_Property_FailbackTimeout.TabIndex = 23;
            this.label_Property_FailbackTimeout.Text = "Failback Timeout(단위: 초) :";
            // 
            // label_Property_FailoverTimeout
            // 
            this.label_Property_FailoverTimeout.AutoSize = true;
            this.label_Property_FailoverTimeout.Location = new System.Drawing.Point(13, 113);
            this.label_Property_FailoverTimeout.Name = "label_Property_FailoverTimeout";
            this.label_Property_FailoverTimeout.Size = new System.Drawing.Size(153, 14);
            this.label_Property_FailoverTimeout.TabIndex = 22;
            this.label_Property_FailoverTimeout.Text = "Failover Timeout(단위: 초) :";
            // 
            // label_Property_FailOverDectionTime
            // 
            this.label_Property_FailOverDectionTime.AutoSize = true;
            this.label_Property_FailOverDectionTime.Location = new System.Drawing.Point(13, 79);
            this.label_Property_FailOverDectionTime.Name = "label_Property_FailOverDectionTime";
            this.label_Property_FailOverDectionTime.Size = new System.Drawing.Size(151, 14);
            this.label_Property_FailOverDectionTime.TabIndex = 21;
            this.label_Property_FailOverDectionTime.Text = "Failover 판정 시간(단위: 초) :";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(10, 56);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 1);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            // 
            // comboBox_Property_Language
            // 
            this.comboBox_Property_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Property_Language.FormattingEnabled = true;
            this.comboBox_Property_Language.Location = new System.Drawing.Point(295, 18);
            this.comboBox_Property_Language.Name = "comboBox_Property_Language";
            this.comboBox_Property_Language.Size = new System.Drawing.Size(161, 22);
            this.comboBox_Property_Language.TabIndex = 0;
            // 
            // label_Property_Language
            // 
            this.label_Property_Language.AutoSize = true;
            this.label_Property_Language.Location = new System.Drawing.Point(13, 21);
            this.label_Property_Language.Name = "label_Property_Language";
            this.label_Property_Language.Size = new System.Drawing.Size(35, 14);
            this.label_Property_Language.TabIndex = 20;
            this.label_Property_Language.Text = "언어 :";
            // 
            // VersionPage
            // 
            this.VersionPage.BackColor = System.Drawing.Color.White;
            this.VersionPage.Controls.Add(this.labelHATitle2);
            this.VersionPage.Controls.Add(this.labelHATitle);
            this.VersionPage.Controls.Add(this.LabelVersionViewCopyright);
            this.VersionPage.Controls.Add(this.Label_Version_VersionValue);
            this.VersionPage.Controls.Add(this.LabelVersionViewVersion);
            this.VersionPage.Controls.Add(this.pictureBox1);
            this.VersionPage.Location = new System.Drawing.Point(4, 23);
            this.VersionPage.Name = "VersionPage";
            this.VersionPage.Padding = new System.Windows.Forms.Padding(3);
            this.VersionPage.Size = new System.Drawing.Size(473, 322);
            this.VersionPage.TabIndex = 3;
            this.VersionPage.Text = "Version";
            // 
            // labelHATitle2
            // 
            this.labelHATitle2.AutoSize = true;
            this.labelHATitle2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHATitle2.Location = new System.Drawing.Point(183, 105);
            this.labelHATitle2.Name = "labelHATitle2";
            this.labelHATitle2.Size = new System.Drawing.Size(0, 12);
            this.labelHATitle2.TabIndex = 17;
            // 
            // labelHATitle
            // 
            this.labelHATitle.AutoSize = true;
            this.labelHATitle.Font = new System.Drawing.Font("Tahoma", 25F);
            this.labelHATitle.Location = new System.Drawing.Point(172, 69);
            this.labelHATitle.Name = "labelHATitle";
            this.labelHATitle.Size = new System.Drawing.Size(137, 41);
            this.labelHATitle.TabIndex = 16;
            this.labelHATitle.Text = "CALDAVIO-HA";
            // 
            // LabelVersionViewCopyright
            // 
            this.LabelVersionViewCopyright.AutoSize = true;
            this.LabelVersionViewCopyright.Location = new System.Drawing.Point(76, 292);
            this.LabelVersionViewCopyright.Name = "LabelVersionViewCopyright";
            this.LabelVersionViewCopyright.Size = new System.Drawing.Size(305, 14);
            this.LabelVersionViewCopyright.TabIndex = 14;
            this.LabelVersionViewCopyright.Text = "Copyright 2015 ELMEBEX VELNELOR. All right reserved";
            // 
            // Label_Version_VersionValue
            // 
            this.Label_Version_VersionValue.AutoSize = true;
            this.Label_Version_VersionValue.Location = new System.Drawing.Point(178, 143);
            this.Label_Version_VersionValue.Name = "Label_Version_VersionValue";
            this.Label_Version_VersionValue.Size = new System.Drawing.Size(47, 14);
            this.Label_Version_VersionValue.TabIndex = 13;
            this.Label_Version_VersionValue.Text = "0.0.0.0";
            // 
            // LabelVersionViewVersion
            // 
            this.LabelVersionViewVersion.AutoSize = true;
            this.LabelVersionViewVersion.Location = new System.Drawing.Point(89, 143);
            this.LabelVersionViewVersion.Name = "LabelVersionViewVersion";
            this.LabelVersionViewVersion.Size = new System.Drawing.Size(47, 14);
            this.LabelVersionViewVersion.TabIndex = 12;
            this.LabelVersionViewVersion.Text = "Version";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = new System.Drawing.Bitmap(1, 1); // the art (HAServer.resx) is missing: a blank placeholder
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(222, 77);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 31);
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.buttonCancel.Location = new System.Drawing.Point(405, 357);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 27);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Close";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(11, 365);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(40, 12);
            this.labelStatus.TabIndex = 14;
            this.labelStatus.Text = "Status";
            // 
            // HAServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 387);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.ServerTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HAServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HA Server Configration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HAServer_FormClosing);
            this.ServerTab.ResumeLayout(false);
            this.SetupPage.ResumeLayout(false);
            this.SetupPage.PerformLayout();
            this.ClientListPage.ResumeLayout(false);
            this.PropertyPage.ResumeLayout(false);
            this.PropertyPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_FailbackTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_FailoverTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_FailoverDection)).EndInit();
            this.VersionPage.ResumeLayout(false);
            this.VersionPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        //[ Solution 오브젝트들 ]
        private System.Windows.Forms.TabControl ServerTab;
        private System.Windows.Forms.TabPage SetupPage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonChangePassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.ComboBox comboBoxNetworkCard;
        private System.Windows.Forms.Label labelNetworkCard;
        private System.Windows.Forms.TextBox textBoxFailoverPeriod;
        private System.Windows.Forms.Label labelFailoverPeriod;
        private System.Windows.Forms.Label labelSMPort;
        private System.Windows.Forms.Label labelSMAddress;
        private System.Windows.Forms.TextBox textBoxSMPort;
        private System.Windows.Forms.TextBox textBoxSMAddress;
        private System.Windows.Forms.TextBox textBoxServerPort;
        private System.Windows.Forms.Label labelServerPort;
        private System.Windows.Forms.Label labelServerAddress;
        private System.Windows.Forms.Label labelStatus;

        private System.Windows.Forms.TabPage ClientListPage;
        private System.Windows.Forms.ListView ClientlistView;

        private System.Windows.Forms.TabPage PropertyPage;
        private System.Windows.Forms.Button button_ClientList_Detail;

        private System.Windows.Forms.ComboBox comboBoxServerAddress;
        private System.Windows.Forms.Button buttonDisable;
        private System.Windows.Forms.Button buttonEnable;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabPage VersionPage;
        private System.Windows.Forms.Label LabelVersionViewCopyright;
        private System.Windows.Forms.Label Label_Version_VersionValue;
        private System.Windows.Forms.Label LabelVersionViewVersion;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelHATitle2;
        private System.Windows.Forms.Label labelHATitle;

        //[ Property View]
        private System.Windows.Forms.ComboBox comboBox_Property_Language;
        private System.Windows.Forms.Label label_Property_Language;
        private System.Windows.Forms.NumericUpDown numericUpDown_Property_FailbackTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDown_Property_FailoverTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDown_Property_FailoverDection;
        private System.Windows.Forms.Label label_Property_FailbackTimeout;
        private System.Windows.Forms.Label label_Property_FailoverTimeout;
        private System.Windows.Forms.Label label_Property_FailOverDectionTime;
        private System.Windows.Forms.Button button_Property_Save;
        private System.Windows.Forms.Button button_Property_Modify;
        private System.Windows.Forms.Button button_Property_Default;
    }
}
