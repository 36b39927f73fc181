namespace HAClientUi
{
	public partial class HAClient : System.Windows.Forms.Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HAClientUi.HAClient));
			System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Replication", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Command Init", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Command/Service Start", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("Command/Service Stop", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup5 = new System.Windows.Forms.ListViewGroup("Command Terminate", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("Etc", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.buttonUnregister = new System.Windows.Forms.Button();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.VersionPage = new System.Windows.Forms.TabPage();
			this.labelHATitle2 = new System.Windows.Forms.Label();
			this.LabelVersionViewCopyright = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelHATitle = new System.Windows.Forms.Label();
			this.LabelVersionViewVersion = new System.Windows.Forms.Label();
			this.Label_Version_VersionValue = new System.Windows.Forms.Label();
			this.listBoxStatus = new System.Windows.Forms.ListBox();
			this.PropertyPage = new System.Windows.Forms.TabPage();
			this.groupBox_Experiment = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxLoadSec = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxCPULoad = new System.Windows.Forms.TextBox();
			this.checkBoxCPUCheck = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label_Property_RecoveryCycle = new System.Windows.Forms.Label();
			this.numericUpDown_Property_RecoveryCycle = new System.Windows.Forms.NumericUpDown();
			this.label_Property_MinHardSize = new System.Windows.Forms.Label();
			this.numericUpDown_Property_MinHardSize = new System.Windows.Forms.NumericUpDown();
			this.label_Property_RecoveryFileType = new System.Windows.Forms.Label();
			this.textBox_Property_RecoveryFileType = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label_Property_Language = new System.Windows.Forms.Label();
			this.comboBox_Property_Language = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.button_Property_Save = new System.Windows.Forms.Button();
			this.button_Property_Modify = new System.Windows.Forms.Button();
			this.button_Property_Default = new System.Windows.Forms.Button();
			this.DataRecoveryPage = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labelDataRecoveryFileName = new System.Windows.Forms.Label();
			this.labelDataRecoveryPercent = new System.Windows.Forms.Label();
			this.progressBarDataRecovery = new System.Windows.Forms.ProgressBar();
			this.buttonLogClear = new System.Windows.Forms.Button();
			this.buttonDataRecoveryCancel = new System.Windows.Forms.Button();
			this.LoglistView = new System.Windows.Forms.ListView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonDataRecoveryRetry = new System.Windows.Forms.Button();
			this.listBoxDataRecoveryLog = new System.Windows.Forms.ListBox();
			this.TargetServicePage = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.listViewTargetService = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip_TargetList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.openTheFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBoxTargetService = new System.Windows.Forms.GroupBox();
			this.label_TS2 = new System.Windows.Forms.Label();
			this.label_TS1 = new System.Windows.Forms.Label();
			this.label_X2 = new System.Windows.Forms.Label();
			this.label_X1 = new System.Windows.Forms.Label();
			this.linkLabelReplication = new System.Windows.Forms.LinkLabel();
			this.linkLabelTargetService = new System.Windows.Forms.LinkLabel();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.linkLabelFolderPath = new System.Windows.Forms.LinkLabel();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.labelTargetDetail = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.checkedListBoxTargetService = new System.Windows.Forms.CheckedListBox();
			this.buttonAddTargetService = new System.Windows.Forms.Button();
			this.buttonRemoveTargetService = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.textBoxTargetAddress2 = new System.Windows.Forms.TextBox();
			this.textBoxTargetAddress = new System.Windows.Forms.TextBox();
			this.buttonTarget2IPSelect = new System.Windows.Forms.Button();
			this.buttonTarget1IPSelect = new System.Windows.Forms.Button();
			this.comboBoxTargetNetworkCard2 = new System.Windows.Forms.ComboBox();
			this.labelTargetAddress2 = new System.Windows.Forms.Label();
			this.labelTargetNetworkCard2 = new System.Windows.Forms.Label();
			this.labelTargetSetting = new System.Windows.Forms.Label();
			this.labelCautionWriteTargetIP = new System.Windows.Forms.Label();
			this.comboBoxTargetNetworkCard = new System.Windows.Forms.ComboBox();
			this.labelTargetAddress = new System.Windows.Forms.Label();
			this.labelTargetNetworkCard = new System.Windows.Forms.Label();
			this.SetupPage = new System.Windows.Forms.TabPage();
			this.buttonExpand = new System.Windows.Forms.Button();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.buttonConnectServer = new System.Windows.Forms.Button();
			this.textBoxServerPassword = new System.Windows.Forms.TextBox();
			this.labelRequestInputPW = new System.Windows.Forms.Label();
			this.labelServerPort = new System.Windows.Forms.Label();
			this.textBoxServerPort = new System.Windows.Forms.TextBox();
			this.textBoxServerAddress = new System.Windows.Forms.TextBox();
			this.labelServerPassword = new System.Windows.Forms.Label();
			this.labelServerSetting = new System.Windows.Forms.Label();
			this.labelServerAddress = new System.Windows.Forms.Label();
			this.groupBoxClientMode = new System.Windows.Forms.GroupBox();
			this.radioButtonStandby = new System.Windows.Forms.RadioButton();
			this.radioButtonActive = new System.Windows.Forms.RadioButton();
			this.labelClientMode = new System.Windows.Forms.Label();
			this.labelStatusText = new System.Windows.Forms.Label();
			this.dataGridViewIPTable = new System.Windows.Forms.DataGridView();
			this.NIC1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AddIP = new System.Windows.Forms.DataGridViewButtonColumn();
			this.Heartbeat = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.VirtualIP = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.buttonApply = new System.Windows.Forms.Button();
			this.comboBoxClientNetworkCard = new System.Windows.Forms.ComboBox();
			this.comboBoxClientAddress = new System.Windows.Forms.ComboBox();
			this.labelClientAddress = new System.Windows.Forms.Label();
			this.labelClientNetworkCard = new System.Windows.Forms.Label();
			this.labelClientSetting = new System.Windows.Forms.Label();
			this.pictureBoxDisable = new System.Windows.Forms.PictureBox();
			this.pictureBoxFakeActive = new System.Windows.Forms.PictureBox();
			this.pictureBoxStandby = new System.Windows.Forms.PictureBox();
			this.pictureBoxActive = new System.Windows.Forms.PictureBox();
			this.labelDisable = new System.Windows.Forms.Label();
			this.labelFakeActive = new System.Windows.Forms.Label();
			this.labelStandby = new System.Windows.Forms.Label();
			this.labelActive = new System.Windows.Forms.Label();
			this.labelColorIndex = new System.Windows.Forms.Label();
			this.labelStatusTitle = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.ClientTab = new System.Windows.Forms.TabControl();
			this.buttonStatus = new System.Windows.Forms.Button();
			this.labelSRService = new System.Windows.Forms.Label();
			this.labelForStart = new System.Windows.Forms.Label();
			this.groupBoxAgent = new System.Windows.Forms.GroupBox();
			this.pictureBoxWaiting = new System.Windows.Forms.PictureBox();
			this.labelWaiting = new System.Windows.Forms.Label();
			this.pictureBoxRepair = new System.Windows.Forms.PictureBox();
			this.labelRepair = new System.Windows.Forms.Label();
			this.pictureBoxBackground = new System.Windows.Forms.PictureBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.VersionPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.PropertyPage.SuspendLayout();
			this.groupBox_Experiment.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_RecoveryCycle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_MinHardSize)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.DataRecoveryPage.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.TargetServicePage.SuspendLayout();
			this.contextMenuStrip_TargetList.SuspendLayout();
			this.groupBoxTargetService.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SetupPage.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBoxClientMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewIPTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDisable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFakeActive)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxStandby)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxActive)).BeginInit();
			this.ClientTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaiting)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxRepair)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBackground)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonUnregister
			// 
			this.buttonUnregister.Enabled = false;
			this.buttonUnregister.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonUnregister.Location = new System.Drawing.Point(238, 433);
			this.buttonUnregister.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonUnregister.Name = "buttonUnregister";
			this.buttonUnregister.Size = new System.Drawing.Size(110, 31);
			this.buttonUnregister.TabIndex = 16;
			this.buttonUnregister.Text = "Disable";
			this.buttonUnregister.UseVisualStyleBackColor = true;
			this.buttonUnregister.Visible = false;
			this.buttonUnregister.Click += new System.EventHandler(this.buttonUnregister_Click);
			// 
			// buttonRegister
			// 
			this.buttonRegister.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonRegister.Location = new System.Drawing.Point(190, 433);
			this.buttonRegister.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(110, 31);
			this.buttonRegister.TabIndex = 15;
			this.buttonRegister.Text = "Enable";
			this.buttonRegister.UseVisualStyleBackColor = true;
			this.buttonRegister.Visible = false;
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonOk.Font = new System.Drawing.Font("Tahoma", 9F);
			this.buttonOk.Location = new System.Drawing.Point(514, 455);
			this.buttonOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 26);
			this.buttonOk.TabIndex = 17;
			this.buttonOk.Text = "Cancel";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Visible = false;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// VersionPage
			// 
			this.VersionPage.BackColor = System.Drawing.Color.White;
			this.VersionPage.Controls.Add(this.labelHATitle2);
			this.VersionPage.Controls.Add(this.LabelVersionViewCopyright);
			this.VersionPage.Controls.Add(this.pictureBox1);
			this.VersionPage.Controls.Add(this.labelHATitle);
			this.VersionPage.Controls.Add(this.LabelVersionViewVersion);
			this.VersionPage.Controls.Add(this.Label_Version_VersionValue);
			this.VersionPage.Location = new System.Drawing.Point(4, 23);
			this.VersionPage.Name = "VersionPage";
			this.VersionPage.Padding = new System.Windows.Forms.Padding(3);
			this.VersionPage.Size = new System.Drawing.Size(600, 518);
			this.VersionPage.TabIndex = 3;
			this.VersionPage.Text = "Version";
			this.VersionPage.UseVisualStyleBackColor = true;
			// 
			// labelHATitle2
			// 
			this.labelHATitle2.AutoSize = true;
			this.labelHATitle2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelHATitle2.Location = new System.Drawing.Point(255, 146);
			this.labelHATitle2.Name = "labelHATitle2";
			this.labelHATitle2.Size = new System.Drawing.Size(0, 12);
			this.labelHATitle2.TabIndex = 15;
			this.labelHATitle2.DoubleClick += new System.EventHandler(this.labelHATitle2_Click);
			// 
			// LabelVersionViewCopyright
			// 
			this.LabelVersionViewCopyright.AutoSize = true;
			this.LabelVersionViewCopyright.Location = new System.Drawing.Point(155, 417);
			this.LabelVersionViewCopyright.Name = "LabelVersionViewCopyright";
			this.LabelVersionViewCopyright.Size = new System.Drawing.Size(305, 14);
			this.LabelVersionViewCopyright.TabIndex = 13;
			this.LabelVersionViewCopyright.Text = "Copyright 2015 ELMEBEX VELNELOR. All right reserved";
			this.LabelVersionViewCopyright.Click += new System.EventHandler(this.LabelVersionViewCopyright_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox1.Location = new System.Drawing.Point(-637, 84);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(85, 31);
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// labelHATitle
			// 
			this.labelHATitle.AutoSize = true;
			this.labelHATitle.Font = new System.Drawing.Font("Tahoma", 25F);
			this.labelHATitle.Location = new System.Drawing.Point(248, 110);
			this.labelHATitle.Name = "labelHATitle";
			this.labelHATitle.Size = new System.Drawing.Size(137, 41);
			this.labelHATitle.TabIndex = 14;
			this.labelHATitle.Text = "CALDAVIO-HA";
			// 
			// LabelVersionViewVersion
			// 
			this.LabelVersionViewVersion.AutoSize = true;
			this.LabelVersionViewVersion.Location = new System.Drawing.Point(204, 184);
			this.LabelVersionViewVersion.Name = "LabelVersionViewVersion";
			this.LabelVersionViewVersion.Size = new System.Drawing.Size(47, 14);
			this.LabelVersionViewVersion.TabIndex = 11;
			this.LabelVersionViewVersion.Text = "Version";
			// 
			// Label_Version_VersionValue
			// 
			this.Label_Version_VersionValue.AutoSize = true;
			this.Label_Version_VersionValue.Location = new System.Drawing.Point(291, 184);
			this.Label_Version_VersionValue.Name = "Label_Version_VersionValue";
			this.Label_Version_VersionValue.Size = new System.Drawing.Size(47, 14);
			this.Label_Version_VersionValue.TabIndex = 12;
			this.Label_Version_VersionValue.Text = "0.0.0.0";
			// 
			// listBoxStatus
			// 
			this.listBoxStatus.BackColor = System.Drawing.Color.Gray;
			this.listBoxStatus.Font = new System.Drawing.Font("Calibri Light", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listBoxStatus.ForeColor = System.Drawing.Color.LightGoldenrodYellow;
			this.listBoxStatus.HorizontalScrollbar = true;
			this.listBoxStatus.Location = new System.Drawing.Point(11, 204);
			this.listBoxStatus.Name = "listBoxStatus";
			this.listBoxStatus.Size = new System.Drawing.Size(221, 342);
			this.listBoxStatus.TabIndex = 16;
			// 
			// PropertyPage
			// 
			this.PropertyPage.BackColor = System.Drawing.Color.White;
			this.PropertyPage.Controls.Add(this.groupBox_Experiment);
			this.PropertyPage.Controls.Add(this.groupBox5);
			this.PropertyPage.Controls.Add(this.groupBox4);
			this.PropertyPage.Controls.Add(this.button_Property_Save);
			this.PropertyPage.Controls.Add(this.button_Property_Modify);
			this.PropertyPage.Controls.Add(this.button_Property_Default);
			this.PropertyPage.Location = new System.Drawing.Point(4, 23);
			this.PropertyPage.Name = "PropertyPage";
			this.PropertyPage.Padding = new System.Windows.Forms.Padding(3);
			this.PropertyPage.Size = new System.Drawing.Size(600, 518);
			this.PropertyPage.TabIndex = 2;
			this.PropertyPage.Text = "Property";
			// 
			// groupBox_Experiment
			// 
			this.groupBox_Experiment.Controls.Add(this.label8);
			this.groupBox_Experiment.Controls.Add(this.textBoxLoadSec);
			this.groupBox_Experiment.Controls.Add(this.label7);
			this.groupBox_Experiment.Controls.Add(this.textBoxCPULoad);
			this.groupBox_Experiment.Controls.Add(this.checkBoxCPUCheck);
			this.groupBox_Experiment.Controls.Add(this.label6);
			this.groupBox_Experiment.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox_Experiment.Location = new System.Drawing.Point(9, 268);
			this.groupBox_Experiment.Name = "groupBox_Experiment";
			this.groupBox_Experiment.Size = new System.Drawing.Size(570, 126);
			this.groupBox_Experiment.TabIndex = 27;
			this.groupBox_Experiment.TabStop = false;
			this.groupBox_Experiment.Text = "Experiment";
			this.groupBox_Experiment.Visible = false;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Tahoma", 9F);
			this.label8.ForeColor = System.Drawing.Color.LightGray;
			this.label8.Location = new System.Drawing.Point(136, 109);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(268, 14);
			this.label8.TabIndex = 30;
			this.label8.Text = "This functions doesn\'t guarantee work reliability";
			// 
			// textBoxLoadSec
			// 
			this.textBoxLoadSec.Font = new System.Drawing.Font("Tahoma", 9F);
			this.textBoxLoadSec.Location = new System.Drawing.Point(429, 60);
			this.textBoxLoadSec.Name = "textBoxLoadSec";
			this.textBoxLoadSec.Size = new System.Drawing.Size(125, 22);
			this.textBoxLoadSec.TabIndex = 29;
			this.textBoxLoadSec.Text = "18";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new System.Drawing.Point(325, 63);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(98, 14);
			this.label7.TabIndex = 28;
			this.label7.Text = "Load Time (Sec)";
			// 
			// textBoxCPULoad
			// 
			this.textBoxCPULoad.Font = new System.Drawing.Font("Tahoma", 9F);
			this.textBoxCPULoad.Location = new System.Drawing.Point(429, 32);
			this.textBoxCPULoad.Name = "textBoxCPULoad";
			this.textBoxCPULoad.Size = new System.Drawing.Size(125, 22);
			this.textBoxCPULoad.TabIndex = 27;
			this.textBoxCPULoad.Text = "95";
			// 
			// checkBoxCPUCheck
			// 
			this.checkBoxCPUCheck.AutoSize = true;
			this.checkBoxCPUCheck.Font = new System.Drawing.Font("Tahoma", 9F);
			this.checkBoxCPUCheck.Location = new System.Drawing.Point(24, 36);
			this.checkBoxCPUCheck.Name = "checkBoxCPUCheck";
			this.checkBoxCPUCheck.Size = new System.Drawing.Size(144, 18);
			this.checkBoxCPUCheck.TabIndex = 26;
			this.checkBoxCPUCheck.Text = "CPU check to Failover";
			this.checkBoxCPUCheck.UseVisualStyleBackColor = true;
			this.checkBoxCPUCheck.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged_1);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new System.Drawing.Point(338, 37);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(85, 14);
			this.label6.TabIndex = 25;
			this.label6.Text = "Load CPU (%)";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label_Property_RecoveryCycle);
			this.groupBox5.Controls.Add(this.numericUpDown_Property_RecoveryCycle);
			this.groupBox5.Controls.Add(this.label_Property_MinHardSize);
			this.groupBox5.Controls.Add(this.numericUpDown_Property_MinHardSize);
			this.groupBox5.Controls.Add(this.label_Property_RecoveryFileType);
			this.groupBox5.Controls.Add(this.textBox_Property_RecoveryFileType);
			this.groupBox5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox5.Location = new System.Drawing.Point(9, 103);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(570, 155);
			this.groupBox5.TabIndex = 26;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Recovery Setting";
			// 
			// label_Property_RecoveryCycle
			// 
			this.label_Property_RecoveryCycle.AutoSize = true;
			this.label_Property_RecoveryCycle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_Property_RecoveryCycle.Location = new System.Drawing.Point(21, 42);
			this.label_Property_RecoveryCycle.Name = "label_Property_RecoveryCycle";
			this.label_Property_RecoveryCycle.Size = new System.Drawing.Size(141, 14);
			this.label_Property_RecoveryCycle.TabIndex = 22;
			this.label_Property_RecoveryCycle.Text = "Recovery 주기(단위: 초) : ";
			// 
			// numericUpDown_Property_RecoveryCycle
			// 
			this.numericUpDown_Property_RecoveryCycle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDown_Property_RecoveryCycle.Location = new System.Drawing.Point(434, 40);
			this.numericUpDown_Property_RecoveryCycle.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
			this.numericUpDown_Property_RecoveryCycle.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDown_Property_RecoveryCycle.Name = "numericUpDown_Property_RecoveryCycle";
			this.numericUpDown_Property_RecoveryCycle.Size = new System.Drawing.Size(120, 22);
			this.numericUpDown_Property_RecoveryCycle.TabIndex = 1;
			this.numericUpDown_Property_RecoveryCycle.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// label_Property_MinHardSize
			// 
			this.label_Property_MinHardSize.AutoSize = true;
			this.label_Property_MinHardSize.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_Property_MinHardSize.Location = new System.Drawing.Point(21, 76);
			this.label_Property_MinHardSize.Name = "label_Property_MinHardSize";
			this.label_Property_MinHardSize.Size = new System.Drawing.Size(133, 14);
			this.label_Property_MinHardSize.TabIndex = 23;
			this.label_Property_MinHardSize.Text = "최소 하드 용량(단위:MB) :";
			// 
			// numericUpDown_Property_MinHardSize
			// 
			this.numericUpDown_Property_MinHardSize.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDown_Property_MinHardSize.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDown_Property_MinHardSize.Location = new System.Drawing.Point(434, 74);
			this.numericUpDown_Property_MinHardSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.numericUpDown_Property_MinHardSize.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericUpDown_Property_MinHardSize.Name = "numericUpDown_Property_MinHardSize";
			this.numericUpDown_Property_MinHardSize.Size = new System.Drawing.Size(120, 22);
			this.numericUpDown_Property_MinHardSize.TabIndex = 2;
			this.numericUpDown_Property_MinHardSize.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// label_Property_RecoveryFileType
			// 
			this.label_Property_RecoveryFileType.AutoSize = true;
			this.label_Property_RecoveryFileType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_Property_RecoveryFileType.Location = new System.Drawing.Point(21, 110);
			this.label_Property_RecoveryFileType.Name = "label_Property_RecoveryFileType";
			this.label_Property_RecoveryFileType.Size = new System.Drawing.Size(83, 14);
			this.label_Property_RecoveryFileType.TabIndex = 24;
			this.label_Property_RecoveryFileType.Text = "복구 파일 종류 :";
			// 
			// textBox_Property_RecoveryFileType
			// 
			this.textBox_Property_RecoveryFileType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox_Property_RecoveryFileType.Location = new System.Drawing.Point(302, 108);
			this.textBox_Property_RecoveryFileType.Name = "textBox_Property_RecoveryFileType";
			this.textBox_Property_RecoveryFileType.Size = new System.Drawing.Size(252, 22);
			this.textBox_Property_RecoveryFileType.TabIndex = 3;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label_Property_Language);
			this.groupBox4.Controls.Add(this.comboBox_Property_Language);
			this.groupBox4.Controls.Add(this.groupBox3);
			this.groupBox4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(9, 6);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(570, 87);
			this.groupBox4.TabIndex = 25;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Agent Setting";
			// 
			// label_Property_Language
			// 
			this.label_Property_Language.AutoSize = true;
			this.label_Property_Language.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_Property_Language.Location = new System.Drawing.Point(21, 41);
			this.label_Property_Language.Name = "label_Property_Language";
			this.label_Property_Language.Size = new System.Drawing.Size(35, 14);
			this.label_Property_Language.TabIndex = 20;
			this.label_Property_Language.Text = "언어 :";
			// 
			// comboBox_Property_Language
			// 
			this.comboBox_Property_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Property_Language.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBox_Property_Language.FormattingEnabled = true;
			this.comboBox_Property_Language.Location = new System.Drawing.Point(393, 36);
			this.comboBox_Property_Language.Name = "comboBox_Property_Language";
			this.comboBox_Property_Language.Size = new System.Drawing.Size(161, 22);
			this.comboBox_Property_Language.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Black;
			this.groupBox3.Location = new System.Drawing.Point(8, 157);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(556, 1);
			this.groupBox3.TabIndex = 21;
			this.groupBox3.TabStop = false;
			// 
			// button_Property_Save
			// 
			this.button_Property_Save.Location = new System.Drawing.Point(426, 476);
			this.button_Property_Save.Name = "button_Property_Save";
			this.button_Property_Save.Size = new System.Drawing.Size(150, 23);
			this.button_Property_Save.TabIndex = 6;
			this.button_Property_Save.Text = "저장";
			this.button_Property_Save.UseVisualStyleBackColor = true;
			this.button_Property_Save.Click += new System.EventHandler(this.button_Property_Save_Click);
			// 
			// button_Property_Modify
			// 
			this.button_Property_Modify.Location = new System.Drawing.Point(426, 476);
			this.button_Property_Modify.Name = "button_Property_Modify";
			this.button_Property_Modify.Size = new System.Drawing.Size(151, 23);
			this.button_Property_Modify.TabIndex = 5;
			this.button_Property_Modify.Text = "변경";
			this.button_Property_Modify.UseVisualStyleBackColor = true;
			this.button_Property_Modify.Click += new System.EventHandler(this.button_Property_Modify_Click);
			// 
			// button_Property_Default
			// 
			this.button_Property_Default.Location = new System.Drawing.Point(9, 476);
			this.button_Property_Default.Name = "button_Property_Default";
			this.button_Property_Default.Size = new System.Drawing.Size(150, 23);
			this.button_Property_Default.TabIndex = 4;
			this.button_Property_Default.Text = "Default";
			this.button_Property_Default.UseVisualStyleBackColor = true;
			this.button_Property_Default.Click += new System.EventHandler(this.button_Property_Default_Click);
			// 
			// DataRecoveryPage
			// 
			this.DataRecoveryPage.BackColor = System.Drawing.Color.White;
			this.DataRecoveryPage.Controls.Add(this.groupBox2);
			this.DataRecoveryPage.Location = new System.Drawing.Point(4, 23);
			this.DataRecoveryPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.DataRecoveryPage.Name = "DataRecoveryPage";
			this.DataRecoveryPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.DataRecoveryPage.Size = new System.Drawing.Size(600, 518);
			this.DataRecoveryPage.TabIndex = 1;
			this.DataRecoveryPage.Text = "DataRecovery";
			this.DataRecoveryPage.UseVisualStyleBackColor = true;
			this.DataRecoveryPage.Click += new System.EventHandler(this.DataRecoveryPage_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labelDataRecoveryFileName);
			this.groupBox2.Controls.Add(this.labelDataRecoveryPercent);
			this.groupBox2.Controls.Add(this.buttonRegister);
			this.groupBox2.Controls.Add(this.progressBarDataRecovery);
			this.groupBox2.Controls.Add(this.buttonUnregister);
			this.groupBox2.Controls.Add(this.buttonLogClear);
			this.groupBox2.Controls.Add(this.buttonDataRecoveryCancel);
			this.groupBox2.Controls.Add(this.LoglistView);
			this.groupBox2.Controls.Add(this.groupBox1);
			this.groupBox2.Controls.Add(this.buttonDataRecoveryRetry);
			this.groupBox2.Controls.Add(this.listBoxDataRecoveryLog);
			this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(9, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(581, 503);
			this.groupBox2.TabIndex = 43;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Recovery Record File";
			// 
			// labelDataRecoveryFileName
			// 
			this.labelDataRecoveryFileName.AutoSize = true;
			this.labelDataRecoveryFileName.Location = new System.Drawing.Point(10, 33);
			this.labelDataRecoveryFileName.Name = "labelDataRecoveryFileName";
			this.labelDataRecoveryFileName.Size = new System.Drawing.Size(0, 14);
			this.labelDataRecoveryFileName.TabIndex = 5;
			// 
			// labelDataRecoveryPercent
			// 
			this.labelDataRecoveryPercent.AutoSize = true;
			this.labelDataRecoveryPercent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDataRecoveryPercent.Location = new System.Drawing.Point(266, 57);
			this.labelDataRecoveryPercent.Name = "labelDataRecoveryPercent";
			this.labelDataRecoveryPercent.Size = new System.Drawing.Size(67, 14);
			this.labelDataRecoveryPercent.TabIndex = 3;
			this.labelDataRecoveryPercent.Text = "60 / 100%";
			this.labelDataRecoveryPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBarDataRecovery
			// 
			this.progressBarDataRecovery.Location = new System.Drawing.Point(10, 30);
			this.progressBarDataRecovery.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.progressBarDataRecovery.Name = "progressBarDataRecovery";
			this.progressBarDataRecovery.Size = new System.Drawing.Size(558, 20);
			this.progressBarDataRecovery.TabIndex = 1;
			// 
			// buttonLogClear
			// 
			this.buttonLogClear.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonLogClear.Location = new System.Drawing.Point(417, 470);
			this.buttonLogClear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonLogClear.Name = "buttonLogClear";
			this.buttonLogClear.Size = new System.Drawing.Size(151, 23);
			this.buttonLogClear.TabIndex = 42;
			this.buttonLogClear.Text = "Clear";
			this.buttonLogClear.UseVisualStyleBackColor = true;
			this.buttonLogClear.Click += new System.EventHandler(this.buttonLogClear_Click);
			// 
			// buttonDataRecoveryCancel
			// 
			this.buttonDataRecoveryCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonDataRecoveryCancel.Location = new System.Drawing.Point(482, 53);
			this.buttonDataRecoveryCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonDataRecoveryCancel.Name = "buttonDataRecoveryCancel";
			this.buttonDataRecoveryCancel.Size = new System.Drawing.Size(86, 23);
			this.buttonDataRecoveryCancel.TabIndex = 40;
			this.buttonDataRecoveryCancel.Text = "Cancel";
			this.buttonDataRecoveryCancel.UseVisualStyleBackColor = true;
			this.buttonDataRecoveryCancel.Click += new System.EventHandler(this.buttonDataRecoveryCancel_Click);
			// 
			// LoglistView
			// 
			this.LoglistView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LoglistView.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LoglistView.FullRowSelect = true;
			this.LoglistView.GridLines = true;
			this.LoglistView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.LoglistView.Location = new System.Drawing.Point(10, 86);
			this.LoglistView.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.LoglistView.MultiSelect = false;
			this.LoglistView.Name = "LoglistView";
			this.LoglistView.Size = new System.Drawing.Size(558, 378);
			this.LoglistView.TabIndex = 41;
			this.LoglistView.UseCompatibleStateImageBehavior = false;
			this.LoglistView.View = System.Windows.Forms.View.Details;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Black;
			this.groupBox1.Location = new System.Drawing.Point(10, 81);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
			this.groupBox1.Size = new System.Drawing.Size(558, 1);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// buttonDataRecoveryRetry
			// 
			this.buttonDataRecoveryRetry.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonDataRecoveryRetry.Location = new System.Drawing.Point(391, 53);
			this.buttonDataRecoveryRetry.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonDataRecoveryRetry.Name = "buttonDataRecoveryRetry";
			this.buttonDataRecoveryRetry.Size = new System.Drawing.Size(86, 23);
			this.buttonDataRecoveryRetry.TabIndex = 39;
			this.buttonDataRecoveryRetry.Text = "Retry";
			this.buttonDataRecoveryRetry.UseVisualStyleBackColor = true;
			this.buttonDataRecoveryRetry.Click += new System.EventHandler(this.buttonDataRecoveryRetry_Click);
			// 
			// listBoxDataRecoveryLog
			// 
			this.listBoxDataRecoveryLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxDataRecoveryLog.FormattingEnabled = true;
			this.listBoxDataRecoveryLog.ItemHeight = 14;
			this.listBoxDataRecoveryLog.Location = new System.Drawing.Point(10, 364);
			this.listBoxDataRecoveryLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.listBoxDataRecoveryLog.Name = "listBoxDataRecoveryLog";
			this.listBoxDataRecoveryLog.Size = new System.Drawing.Size(543, 100);
			this.listBoxDataRecoveryLog.TabIndex = 0;
			this.listBoxDataRecoveryLog.Visible = false;
			// 
			// TargetServicePage
			// 
			this.TargetServicePage.Controls.Add(this.label1);
			this.TargetServicePage.Controls.Add(this.listViewTargetService);
			this.TargetServicePage.Controls.Add(this.groupBoxTargetService);
			this.TargetServicePage.Controls.Add(this.textBoxTargetAddress2);
			this.TargetServicePage.Controls.Add(this.textBoxTargetAddress);
			this.TargetServicePage.Controls.Add(this.buttonTarget2IPSelect);
			this.TargetServicePage.Controls.Add(this.buttonTarget1IPSelect);
			this.TargetServicePage.Controls.Add(this.comboBoxTargetNetworkCard2);
			this.TargetServicePage.Controls.Add(this.labelTargetAddress2);
			this.TargetServicePage.Controls.Add(this.labelTargetNetworkCard2);
			this.TargetServicePage.Controls.Add(this.labelTargetSetting);
			this.TargetServicePage.Controls.Add(this.labelCautionWriteTargetIP);
			this.TargetServicePage.Controls.Add(this.comboBoxTargetNetworkCard);
			this.TargetServicePage.Controls.Add(this.labelTargetAddress);
			this.TargetServicePage.Controls.Add(this.labelTargetNetworkCard);
			this.TargetServicePage.Location = new System.Drawing.Point(4, 23);
			this.TargetServicePage.Name = "TargetServicePage";
			this.TargetServicePage.Padding = new System.Windows.Forms.Padding(3);
			this.TargetServicePage.Size = new System.Drawing.Size(600, 518);
			this.TargetServicePage.TabIndex = 4;
			this.TargetServicePage.Text = "Target Service";
			this.TargetServicePage.UseVisualStyleBackColor = true;
			this.TargetServicePage.Click += new System.EventHandler(this.TargetServicePage_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(6, 186);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(135, 14);
			this.label1.TabIndex = 110;
			this.label1.Text = "TargetService Status";
			// 
			// listViewTargetService
			// 
			this.listViewTargetService.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.listViewTargetService.ContextMenuStrip = this.contextMenuStrip_TargetList;
			this.listViewTargetService.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewTargetService.FullRowSelect = true;
			listViewGroup1.Header = "Replication";
			listViewGroup1.Name = "listViewGroup1";
			listViewGroup2.Header = "Command Init";
			listViewGroup2.Name = "listViewGroup2";
			listViewGroup3.Header = "Command/Service Start";
			listViewGroup3.Name = "listViewGroup3";
			listViewGroup4.Header = "Command/Service Stop";
			listViewGroup4.Name = "listViewGroup4";
			listViewGroup5.Header = "Command Terminate";
			listViewGroup5.Name = "listViewGroup5";
			listViewGroup6.Header = "Etc";
			listViewGroup6.Name = "listViewGroup6";
			this.listViewTargetService.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3,
            listViewGroup4,
            listViewGroup5,
            listViewGroup6});
			this.listViewTargetService.Location = new System.Drawing.Point(9, 210);
			this.listViewTargetService.Name = "listViewTargetService";
			this.listViewTargetService.ShowItemToolTips = true;
			this.listViewTargetService.Size = new System.Drawing.Size(580, 298);
			this.listViewTargetService.TabIndex = 103;
			this.listViewTargetService.UseCompatibleStateImageBehavior = false;
			this.listViewTargetService.View = System.Windows.Forms.View.Details;
			this.listViewTargetService.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTargetService_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "File Name";
			this.columnHeader1.Width = 268;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Exist";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader2.Width = 36;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Type";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "ActionTime";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 64;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Status";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader5.Width = 90;
			// 
			// contextMenuStrip_TargetList
			// 
			this.contextMenuStrip_TargetList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.openTheFileToolStripMenuItem});
			this.contextMenuStrip_TargetList.Name = "contextMenuStrip_TargetList";
			this.contextMenuStrip_TargetList.Size = new System.Drawing.Size(204, 48);
			this.contextMenuStrip_TargetList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(203, 22);
			this.toolStripMenuItem1.Text = "Open the contain folder";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// openTheFileToolStripMenuItem
			// 
			this.openTheFileToolStripMenuItem.Name = "openTheFileToolStripMenuItem";
			this.openTheFileToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this.openTheFileToolStripMenuItem.Text = "Open the file";
			this.openTheFileToolStripMenuItem.Click += new System.EventHandler(this.openTheFileToolStripMenuItem_Click);
			// 
			// groupBoxTargetService
			// 
			this.groupBoxTargetService.Controls.Add(this.label_TS2);
			this.groupBoxTargetService.Controls.Add(this.label_TS1);
			this.groupBoxTargetService.Controls.Add(this.label_X2);
			this.groupBoxTargetService.Controls.Add(this.label_X1);
			this.groupBoxTargetService.Controls.Add(this.linkLabelReplication);
			this.groupBoxTargetService.Controls.Add(this.linkLabelTargetService);
			this.groupBoxTargetService.Controls.Add(this.pictureBox5);
			this.groupBoxTargetService.Controls.Add(this.pictureBox4);
			this.groupBoxTargetService.Controls.Add(this.linkLabelFolderPath);
			this.groupBoxTargetService.Controls.Add(this.pictureBox3);
			this.groupBoxTargetService.Controls.Add(this.labelTargetDetail);
			this.groupBoxTargetService.Controls.Add(this.label5);
			this.groupBoxTargetService.Controls.Add(this.checkedListBoxTargetService);
			this.groupBoxTargetService.Controls.Add(this.buttonAddTargetService);
			this.groupBoxTargetService.Controls.Add(this.buttonRemoveTargetService);
			this.groupBoxTargetService.Controls.Add(this.pictureBox2);
			this.groupBoxTargetService.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxTargetService.Location = new System.Drawing.Point(9, 6);
			this.groupBoxTargetService.Name = "groupBoxTargetService";
			this.groupBoxTargetService.Size = new System.Drawing.Size(580, 171);
			this.groupBoxTargetService.TabIndex = 102;
			this.groupBoxTargetService.TabStop = false;
			this.groupBoxTargetService.Text = "Target Service";
			// 
			// label_TS2
			// 
			this.label_TS2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label_TS2.Font = new System.Drawing.Font("Calibri Light", 8.25F);
			this.label_TS2.Location = new System.Drawing.Point(364, 99);
			this.label_TS2.Margin = new System.Windows.Forms.Padding(0);
			this.label_TS2.Name = "label_TS2";
			this.label_TS2.Size = new System.Drawing.Size(181, 16);
			this.label_TS2.TabIndex = 118;
			this.label_TS2.Text = "Config files for the replication ";
			this.label_TS2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_TS1
			// 
			this.label_TS1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label_TS1.Font = new System.Drawing.Font("Calibri Light", 8.25F);
			this.label_TS1.Location = new System.Drawing.Point(362, 80);
			this.label_TS1.Margin = new System.Windows.Forms.Padding(0);
			this.label_TS1.Name = "label_TS1";
			this.label_TS1.Size = new System.Drawing.Size(181, 16);
			this.label_TS1.TabIndex = 117;
			this.label_TS1.Text = "Start/Stop the service or the command";
			this.label_TS1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_X2
			// 
			this.label_X2.AutoSize = true;
			this.label_X2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label_X2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_X2.ForeColor = System.Drawing.Color.Red;
			this.label_X2.Location = new System.Drawing.Point(360, 100);
			this.label_X2.Name = "label_X2";
			this.label_X2.Size = new System.Drawing.Size(15, 14);
			this.label_X2.TabIndex = 120;
			this.label_X2.Text = "X";
			this.label_X2.Visible = false;
			// 
			// label_X1
			// 
			this.label_X1.AutoSize = true;
			this.label_X1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label_X1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label_X1.ForeColor = System.Drawing.Color.Red;
			this.label_X1.Location = new System.Drawing.Point(358, 80);
			this.label_X1.Name = "label_X1";
			this.label_X1.Size = new System.Drawing.Size(15, 14);
			this.label_X1.TabIndex = 119;
			this.label_X1.Text = "X";
			this.label_X1.Visible = false;
			// 
			// linkLabelReplication
			// 
			this.linkLabelReplication.BackColor = System.Drawing.Color.WhiteSmoke;
			this.linkLabelReplication.Cursor = System.Windows.Forms.Cursors.Hand;
			this.linkLabelReplication.Font = new System.Drawing.Font("Calibri Light", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelReplication.LinkColor = System.Drawing.Color.MediumBlue;
			this.linkLabelReplication.Location = new System.Drawing.Point(273, 101);
			this.linkLabelReplication.Name = "linkLabelReplication";
			this.linkLabelReplication.Size = new System.Drawing.Size(92, 16);
			this.linkLabelReplication.TabIndex = 58;
			this.linkLabelReplication.TabStop = true;
			this.linkLabelReplication.Text = "\\ReplicationFile.ini";
			this.linkLabelReplication.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelReplication_LinkClicked);
			// 
			// linkLabelTargetService
			// 
			this.linkLabelTargetService.BackColor = System.Drawing.Color.WhiteSmoke;
			this.linkLabelTargetService.Cursor = System.Windows.Forms.Cursors.Hand;
			this.linkLabelTargetService.Font = new System.Drawing.Font("Calibri Light", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelTargetService.LinkColor = System.Drawing.Color.MediumBlue;
			this.linkLabelTargetService.Location = new System.Drawing.Point(273, 80);
			this.linkLabelTargetService.Name = "linkLabelTargetService";
			this.linkLabelTargetService.Size = new System.Drawing.Size(92, 16);
			this.linkLabelTargetService.TabIndex = 57;
			this.linkLabelTargetService.TabStop = true;
			this.linkLabelTargetService.Text = "\\TargetService.ini";
			this.linkLabelTargetService.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTargetService_LinkClicked);
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox5.Location = new System.Drawing.Point(259, 110);
			this.pictureBox5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(32, 1);
			this.pictureBox5.TabIndex = 116;
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox4.Location = new System.Drawing.Point(259, 87);
			this.pictureBox4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(32, 1);
			this.pictureBox4.TabIndex = 115;
			this.pictureBox4.TabStop = false;
			// 
			// linkLabelFolderPath
			// 
			this.linkLabelFolderPath.BackColor = System.Drawing.Color.WhiteSmoke;
			this.linkLabelFolderPath.Cursor = System.Windows.Forms.Cursors.Hand;
			this.linkLabelFolderPath.Font = new System.Drawing.Font("Calibri Light", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.linkLabelFolderPath.LinkColor = System.Drawing.Color.MediumBlue;
			this.linkLabelFolderPath.Location = new System.Drawing.Point(244, 58);
			this.linkLabelFolderPath.Name = "linkLabelFolderPath";
			this.linkLabelFolderPath.Size = new System.Drawing.Size(308, 16);
			this.linkLabelFolderPath.TabIndex = 50;
			this.linkLabelFolderPath.TabStop = true;
			this.linkLabelFolderPath.Text = "Failover script path";
			this.linkLabelFolderPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFolderPath_LinkClicked);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox3.Location = new System.Drawing.Point(258, 71);
			this.pictureBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(1, 40);
			this.pictureBox3.TabIndex = 114;
			this.pictureBox3.TabStop = false;
			// 
			// labelTargetDetail
			// 
			this.labelTargetDetail.BackColor = System.Drawing.Color.Transparent;
			this.labelTargetDetail.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelTargetDetail.Location = new System.Drawing.Point(238, 27);
			this.labelTargetDetail.Name = "labelTargetDetail";
			this.labelTargetDetail.Size = new System.Drawing.Size(156, 18);
			this.labelTargetDetail.TabIndex = 45;
			this.labelTargetDetail.Text = "Service\'s Scripts";
			this.labelTargetDetail.Visible = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(23, 27);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(143, 14);
			this.label5.TabIndex = 111;
			this.label5.Text = "Check Service to Failover";
			// 
			// checkedListBoxTargetService
			// 
			this.checkedListBoxTargetService.BackColor = System.Drawing.Color.WhiteSmoke;
			this.checkedListBoxTargetService.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkedListBoxTargetService.FormattingEnabled = true;
			this.checkedListBoxTargetService.Items.AddRange(new object[] {
            "NET-i ware",
            "CALDAVIO-RS",
            "MediaGateway",
            "VMG",
            "Custom1",
            "Custom2"});
			this.checkedListBoxTargetService.Location = new System.Drawing.Point(26, 52);
			this.checkedListBoxTargetService.Name = "checkedListBoxTargetService";
			this.checkedListBoxTargetService.Size = new System.Drawing.Size(214, 72);
			this.checkedListBoxTargetService.TabIndex = 46;
			this.checkedListBoxTargetService.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxTargetService_SelectedIndexChanged);
			this.checkedListBoxTargetService.SelectedValueChanged += new System.EventHandler(this.checkedListBoxTargetService_SelectedValueChanged);
			this.checkedListBoxTargetService.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxTargetService_MouseUp);
			// 
			// buttonAddTargetService
			// 
			this.buttonAddTargetService.Enabled = false;
			this.buttonAddTargetService.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonAddTargetService.Location = new System.Drawing.Point(26, 131);
			this.buttonAddTargetService.Name = "buttonAddTargetService";
			this.buttonAddTargetService.Size = new System.Drawing.Size(75, 23);
			this.buttonAddTargetService.TabIndex = 47;
			this.buttonAddTargetService.Text = "Add";
			this.buttonAddTargetService.UseVisualStyleBackColor = true;
			// 
			// buttonRemoveTargetService
			// 
			this.buttonRemoveTargetService.Enabled = false;
			this.buttonRemoveTargetService.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonRemoveTargetService.Location = new System.Drawing.Point(165, 131);
			this.buttonRemoveTargetService.Name = "buttonRemoveTargetService";
			this.buttonRemoveTargetService.Size = new System.Drawing.Size(75, 23);
			this.buttonRemoveTargetService.TabIndex = 48;
			this.buttonRemoveTargetService.Text = "Remove";
			this.buttonRemoveTargetService.UseVisualStyleBackColor = true;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox2.Location = new System.Drawing.Point(239, 52);
			this.pictureBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(318, 72);
			this.pictureBox2.TabIndex = 113;
			this.pictureBox2.TabStop = false;
			// 
			// textBoxTargetAddress2
			// 
			this.textBoxTargetAddress2.BackColor = System.Drawing.Color.White;
			this.textBoxTargetAddress2.Enabled = false;
			this.textBoxTargetAddress2.Location = new System.Drawing.Point(249, 370);
			this.textBoxTargetAddress2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBoxTargetAddress2.Name = "textBoxTargetAddress2";
			this.textBoxTargetAddress2.ReadOnly = true;
			this.textBoxTargetAddress2.Size = new System.Drawing.Size(270, 22);
			this.textBoxTargetAddress2.TabIndex = 36;
			// 
			// textBoxTargetAddress
			// 
			this.textBoxTargetAddress.BackColor = System.Drawing.Color.White;
			this.textBoxTargetAddress.Enabled = false;
			this.textBoxTargetAddress.Location = new System.Drawing.Point(249, 308);
			this.textBoxTargetAddress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBoxTargetAddress.Name = "textBoxTargetAddress";
			this.textBoxTargetAddress.ReadOnly = true;
			this.textBoxTargetAddress.Size = new System.Drawing.Size(270, 22);
			this.textBoxTargetAddress.TabIndex = 33;
			// 
			// buttonTarget2IPSelect
			// 
			this.buttonTarget2IPSelect.Enabled = false;
			this.buttonTarget2IPSelect.Location = new System.Drawing.Point(526, 369);
			this.buttonTarget2IPSelect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonTarget2IPSelect.Name = "buttonTarget2IPSelect";
			this.buttonTarget2IPSelect.Size = new System.Drawing.Size(24, 22);
			this.buttonTarget2IPSelect.TabIndex = 37;
			this.buttonTarget2IPSelect.Text = "+";
			this.buttonTarget2IPSelect.UseVisualStyleBackColor = true;
			this.buttonTarget2IPSelect.Click += new System.EventHandler(this.buttonTarget2IPSelect_Click);
			// 
			// buttonTarget1IPSelect
			// 
			this.buttonTarget1IPSelect.Location = new System.Drawing.Point(526, 308);
			this.buttonTarget1IPSelect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonTarget1IPSelect.Name = "buttonTarget1IPSelect";
			this.buttonTarget1IPSelect.Size = new System.Drawing.Size(24, 22);
			this.buttonTarget1IPSelect.TabIndex = 34;
			this.buttonTarget1IPSelect.Text = "+";
			this.buttonTarget1IPSelect.UseVisualStyleBackColor = true;
			this.buttonTarget1IPSelect.Click += new System.EventHandler(this.buttonTarget1IPSelect_Click);
			// 
			// comboBoxTargetNetworkCard2
			// 
			this.comboBoxTargetNetworkCard2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTargetNetworkCard2.Enabled = false;
			this.comboBoxTargetNetworkCard2.FormattingEnabled = true;
			this.comboBoxTargetNetworkCard2.Location = new System.Drawing.Point(249, 341);
			this.comboBoxTargetNetworkCard2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.comboBoxTargetNetworkCard2.Name = "comboBoxTargetNetworkCard2";
			this.comboBoxTargetNetworkCard2.Size = new System.Drawing.Size(270, 22);
			this.comboBoxTargetNetworkCard2.TabIndex = 35;
			// 
			// labelTargetAddress2
			// 
			this.labelTargetAddress2.AutoSize = true;
			this.labelTargetAddress2.Location = new System.Drawing.Point(43, 372);
			this.labelTargetAddress2.Name = "labelTargetAddress2";
			this.labelTargetAddress2.Size = new System.Drawing.Size(106, 14);
			this.labelTargetAddress2.TabIndex = 42;
			this.labelTargetAddress2.Text = "Target Address2 :";
			// 
			// labelTargetNetworkCard2
			// 
			this.labelTargetNetworkCard2.AutoSize = true;
			this.labelTargetNetworkCard2.Location = new System.Drawing.Point(43, 344);
			this.labelTargetNetworkCard2.Name = "labelTargetNetworkCard2";
			this.labelTargetNetworkCard2.Size = new System.Drawing.Size(138, 14);
			this.labelTargetNetworkCard2.TabIndex = 41;
			this.labelTargetNetworkCard2.Text = "Target Network Card2 :";
			// 
			// labelTargetSetting
			// 
			this.labelTargetSetting.AutoSize = true;
			this.labelTargetSetting.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTargetSetting.Location = new System.Drawing.Point(472, 283);
			this.labelTargetSetting.Name = "labelTargetSetting";
			this.labelTargetSetting.Size = new System.Drawing.Size(114, 14);
			this.labelTargetSetting.TabIndex = 38;
			this.labelTargetSetting.Text = "Target IP Setting";
			// 
			// labelCautionWriteTargetIP
			// 
			this.labelCautionWriteTargetIP.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelCautionWriteTargetIP.Location = new System.Drawing.Point(35, 406);
			this.labelCautionWriteTargetIP.Name = "labelCautionWriteTargetIP";
			this.labelCautionWriteTargetIP.Size = new System.Drawing.Size(515, 54);
			this.labelCautionWriteTargetIP.TabIndex = 43;
			this.labelCautionWriteTargetIP.Text = "*주의 : 타겟 IP 값이 타겟 서비스의 IP 설정 값과 다르면 HA가 정상동작을 할 수 없습니다.\r\n(타겟 " +
    "서비스 : Mediagateway, Recording Server)";
			// 
			// comboBoxTargetNetworkCard
			// 
			this.comboBoxTargetNetworkCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTargetNetworkCard.FormattingEnabled = true;
			this.comboBoxTargetNetworkCard.Location = new System.Drawing.Point(249, 280);
			this.comboBoxTargetNetworkCard.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.comboBoxTargetNetworkCard.Name = "comboBoxTargetNetworkCard";
			this.comboBoxTargetNetworkCard.Size = new System.Drawing.Size(270, 22);
			this.comboBoxTargetNetworkCard.TabIndex = 32;
			// 
			// labelTargetAddress
			// 
			this.labelTargetAddress.AutoSize = true;
			this.labelTargetAddress.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelTargetAddress.Location = new System.Drawing.Point(43, 308);
			this.labelTargetAddress.Name = "labelTargetAddress";
			this.labelTargetAddress.Size = new System.Drawing.Size(106, 14);
			this.labelTargetAddress.TabIndex = 40;
			this.labelTargetAddress.Text = "Target Address1 :";
			// 
			// labelTargetNetworkCard
			// 
			this.labelTargetNetworkCard.AutoSize = true;
			this.labelTargetNetworkCard.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelTargetNetworkCard.Location = new System.Drawing.Point(42, 282);
			this.labelTargetNetworkCard.Name = "labelTargetNetworkCard";
			this.labelTargetNetworkCard.Size = new System.Drawing.Size(138, 14);
			this.labelTargetNetworkCard.TabIndex = 39;
			this.labelTargetNetworkCard.Text = "Target Network Card1 :";
			// 
			// SetupPage
			// 
			this.SetupPage.BackColor = System.Drawing.Color.White;
			this.SetupPage.Controls.Add(this.buttonExpand);
			this.SetupPage.Controls.Add(this.groupBox8);
			this.SetupPage.Controls.Add(this.groupBoxClientMode);
			this.SetupPage.Controls.Add(this.labelStatusText);
			this.SetupPage.Controls.Add(this.dataGridViewIPTable);
			this.SetupPage.Controls.Add(this.buttonApply);
			this.SetupPage.Controls.Add(this.comboBoxClientNetworkCard);
			this.SetupPage.Controls.Add(this.buttonOk);
			this.SetupPage.Controls.Add(this.comboBoxClientAddress);
			this.SetupPage.Controls.Add(this.labelClientAddress);
			this.SetupPage.Controls.Add(this.labelClientNetworkCard);
			this.SetupPage.Controls.Add(this.labelClientSetting);
			this.SetupPage.Font = new System.Drawing.Font("Tahoma", 9F);
			this.SetupPage.Location = new System.Drawing.Point(4, 23);
			this.SetupPage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.SetupPage.Name = "SetupPage";
			this.SetupPage.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.SetupPage.Size = new System.Drawing.Size(600, 518);
			this.SetupPage.TabIndex = 0;
			this.SetupPage.Text = "HA Setup";
			this.SetupPage.UseVisualStyleBackColor = true;
			this.SetupPage.Click += new System.EventHandler(this.SetupPage_Click);
			// 
			// buttonExpand
			// 
			this.buttonExpand.Font = new System.Drawing.Font("Calibri Light", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonExpand.Location = new System.Drawing.Point(527, 218);
			this.buttonExpand.Margin = new System.Windows.Forms.Padding(0);
			this.buttonExpand.Name = "buttonExpand";
			this.buttonExpand.Size = new System.Drawing.Size(62, 19);
			this.buttonExpand.TabIndex = 38;
			this.buttonExpand.Text = "Summary";
			this.buttonExpand.UseVisualStyleBackColor = true;
			this.buttonExpand.Click += new System.EventHandler(this.buttonExpand_Click);
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.Add(this.buttonConnectServer);
			this.groupBox8.Controls.Add(this.textBoxServerPassword);
			this.groupBox8.Controls.Add(this.labelRequestInputPW);
			this.groupBox8.Controls.Add(this.labelServerPort);
			this.groupBox8.Controls.Add(this.textBoxServerPort);
			this.groupBox8.Controls.Add(this.textBoxServerAddress);
			this.groupBox8.Controls.Add(this.labelServerPassword);
			this.groupBox8.Controls.Add(this.labelServerSetting);
			this.groupBox8.Controls.Add(this.labelServerAddress);
			this.groupBox8.Location = new System.Drawing.Point(9, 86);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(580, 125);
			this.groupBox8.TabIndex = 101;
			this.groupBox8.TabStop = false;
			// 
			// buttonConnectServer
			// 
			this.buttonConnectServer.Font = new System.Drawing.Font("Calibri Light", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonConnectServer.Location = new System.Drawing.Point(487, 34);
			this.buttonConnectServer.Margin = new System.Windows.Forms.Padding(0);
			this.buttonConnectServer.Name = "buttonConnectServer";
			this.buttonConnectServer.Size = new System.Drawing.Size(38, 19);
			this.buttonConnectServer.TabIndex = 37;
			this.buttonConnectServer.Text = "Web";
			this.buttonConnectServer.UseVisualStyleBackColor = true;
			this.buttonConnectServer.Visible = false;
			this.buttonConnectServer.Click += new System.EventHandler(this.buttonConnectServer_Click);
			// 
			// textBoxServerPassword
			// 
			this.textBoxServerPassword.Location = new System.Drawing.Point(224, 84);
			this.textBoxServerPassword.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBoxServerPassword.Name = "textBoxServerPassword";
			this.textBoxServerPassword.PasswordChar = '*';
			this.textBoxServerPassword.Size = new System.Drawing.Size(303, 22);
			this.textBoxServerPassword.TabIndex = 30;
			this.textBoxServerPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBoxServerPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxServerPassword_KeyDown);
			// 
			// labelRequestInputPW
			// 
			this.labelRequestInputPW.AutoSize = true;
			this.labelRequestInputPW.BackColor = System.Drawing.Color.Transparent;
			this.labelRequestInputPW.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelRequestInputPW.ForeColor = System.Drawing.Color.Red;
			this.labelRequestInputPW.Location = new System.Drawing.Point(525, 88);
			this.labelRequestInputPW.Name = "labelRequestInputPW";
			this.labelRequestInputPW.Size = new System.Drawing.Size(19, 19);
			this.labelRequestInputPW.TabIndex = 36;
			this.labelRequestInputPW.Text = "*";
			this.labelRequestInputPW.Visible = false;
			// 
			// labelServerPort
			// 
			this.labelServerPort.AutoSize = true;
			this.labelServerPort.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelServerPort.Location = new System.Drawing.Point(23, 61);
			this.labelServerPort.Name = "labelServerPort";
			this.labelServerPort.Size = new System.Drawing.Size(81, 14);
			this.labelServerPort.TabIndex = 35;
			this.labelServerPort.Text = "Server Port : ";
			// 
			// textBoxServerPort
			// 
			this.textBoxServerPort.Font = new System.Drawing.Font("Tahoma", 9F);
			this.textBoxServerPort.Location = new System.Drawing.Point(224, 58);
			this.textBoxServerPort.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBoxServerPort.Name = "textBoxServerPort";
			this.textBoxServerPort.Size = new System.Drawing.Size(303, 22);
			this.textBoxServerPort.TabIndex = 29;
			this.textBoxServerPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxServerAddress
			// 
			this.textBoxServerAddress.Font = new System.Drawing.Font("Tahoma", 9F);
			this.textBoxServerAddress.Location = new System.Drawing.Point(224, 32);
			this.textBoxServerAddress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textBoxServerAddress.Name = "textBoxServerAddress";
			this.textBoxServerAddress.Size = new System.Drawing.Size(303, 22);
			this.textBoxServerAddress.TabIndex = 28;
			this.textBoxServerAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBoxServerAddress.EnabledChanged += new System.EventHandler(this.textBoxServerAddress_EnabledChanged);
			// 
			// labelServerPassword
			// 
			this.labelServerPassword.AutoSize = true;
			this.labelServerPassword.Location = new System.Drawing.Point(23, 87);
			this.labelServerPassword.Name = "labelServerPassword";
			this.labelServerPassword.Size = new System.Drawing.Size(105, 14);
			this.labelServerPassword.TabIndex = 34;
			this.labelServerPassword.Text = "Server Password :";
			// 
			// labelServerSetting
			// 
			this.labelServerSetting.AutoSize = true;
			this.labelServerSetting.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelServerSetting.Location = new System.Drawing.Point(5, 0);
			this.labelServerSetting.Name = "labelServerSetting";
			this.labelServerSetting.Size = new System.Drawing.Size(118, 14);
			this.labelServerSetting.TabIndex = 31;
			this.labelServerSetting.Text = "HA Server Setting";
			// 
			// labelServerAddress
			// 
			this.labelServerAddress.AutoSize = true;
			this.labelServerAddress.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelServerAddress.Location = new System.Drawing.Point(23, 35);
			this.labelServerAddress.Name = "labelServerAddress";
			this.labelServerAddress.Size = new System.Drawing.Size(101, 14);
			this.labelServerAddress.TabIndex = 32;
			this.labelServerAddress.Text = "Server Address : ";
			// 
			// groupBoxClientMode
			// 
			this.groupBoxClientMode.BackColor = System.Drawing.Color.White;
			this.groupBoxClientMode.Controls.Add(this.radioButtonStandby);
			this.groupBoxClientMode.Controls.Add(this.radioButtonActive);
			this.groupBoxClientMode.Controls.Add(this.labelClientMode);
			this.groupBoxClientMode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxClientMode.Location = new System.Drawing.Point(9, 6);
			this.groupBoxClientMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBoxClientMode.Name = "groupBoxClientMode";
			this.groupBoxClientMode.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBoxClientMode.Size = new System.Drawing.Size(580, 71);
			this.groupBoxClientMode.TabIndex = 100;
			this.groupBoxClientMode.TabStop = false;
			this.groupBoxClientMode.Text = "Client Mode";
			// 
			// radioButtonStandby
			// 
			this.radioButtonStandby.AutoSize = true;
			this.radioButtonStandby.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonStandby.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonStandby.Location = new System.Drawing.Point(308, 27);
			this.radioButtonStandby.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.radioButtonStandby.Name = "radioButtonStandby";
			this.radioButtonStandby.Size = new System.Drawing.Size(176, 22);
			this.radioButtonStandby.TabIndex = 2;
			this.radioButtonStandby.Text = "Secondary (Backup)";
			this.radioButtonStandby.UseVisualStyleBackColor = true;
			this.radioButtonStandby.Click += new System.EventHandler(this.radioButtonStandby_Click);
			// 
			// radioButtonActive
			// 
			this.radioButtonActive.AutoSize = true;
			this.radioButtonActive.Checked = true;
			this.radioButtonActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonActive.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonActive.Location = new System.Drawing.Point(135, 27);
			this.radioButtonActive.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.radioButtonActive.Name = "radioButtonActive";
			this.radioButtonActive.Size = new System.Drawing.Size(85, 22);
			this.radioButtonActive.TabIndex = 1;
			this.radioButtonActive.TabStop = true;
			this.radioButtonActive.Text = "Primary";
			this.radioButtonActive.UseVisualStyleBackColor = true;
			this.radioButtonActive.Click += new System.EventHandler(this.radioButtonActive_Click);
			// 
			// labelClientMode
			// 
			this.labelClientMode.AutoSize = true;
			this.labelClientMode.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelClientMode.Location = new System.Drawing.Point(5, -20);
			this.labelClientMode.Name = "labelClientMode";
			this.labelClientMode.Size = new System.Drawing.Size(80, 14);
			this.labelClientMode.TabIndex = 18;
			this.labelClientMode.Text = "Client Mode";
			this.labelClientMode.Visible = false;
			// 
			// labelStatusText
			// 
			this.labelStatusText.AutoSize = true;
			this.labelStatusText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelStatusText.Location = new System.Drawing.Point(6, 219);
			this.labelStatusText.Name = "labelStatusText";
			this.labelStatusText.Size = new System.Drawing.Size(73, 14);
			this.labelStatusText.TabIndex = 109;
			this.labelStatusText.Text = "NIC Status";
			// 
			// dataGridViewIPTable
			// 
			this.dataGridViewIPTable.AllowUserToAddRows = false;
			this.dataGridViewIPTable.AllowUserToDeleteRows = false;
			this.dataGridViewIPTable.AllowUserToResizeRows = false;
			this.dataGridViewIPTable.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.dataGridViewIPTable.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGridViewIPTable.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewIPTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewIPTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewIPTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NIC1,
            this.IP,
            this.AddIP,
            this.Heartbeat,
            this.VirtualIP,
            this.Status});
			this.dataGridViewIPTable.Location = new System.Drawing.Point(9, 241);
			this.dataGridViewIPTable.MultiSelect = false;
			this.dataGridViewIPTable.Name = "dataGridViewIPTable";
			this.dataGridViewIPTable.RowHeadersWidth = 24;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridViewIPTable.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewIPTable.RowTemplate.Height = 23;
			this.dataGridViewIPTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewIPTable.Size = new System.Drawing.Size(580, 240);
			this.dataGridViewIPTable.TabIndex = 105;
			this.dataGridViewIPTable.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewIPTable_CellContentClick);
			this.dataGridViewIPTable.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewIPTable_CellMouseClick);
			this.dataGridViewIPTable.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewIPTable_CellMouseDown);
			this.dataGridViewIPTable.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewIPTable_CellMouseUp);
			this.dataGridViewIPTable.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridViewIPTable_CellPainting);
			this.dataGridViewIPTable.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewIPTable_CellValidated);
			this.dataGridViewIPTable.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewIPTable_CellValueChanged);
			this.dataGridViewIPTable.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewIPTable_CellValueNeeded);
			this.dataGridViewIPTable.Click += new System.EventHandler(this.dataGridViewIPTable_Click);
			// 
			// NIC1
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
			this.NIC1.DefaultCellStyle = dataGridViewCellStyle3;
			this.NIC1.HeaderText = "NIC Information";
			this.NIC1.Name = "NIC1";
			this.NIC1.ReadOnly = true;
			this.NIC1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.NIC1.Width = 182;
			// 
			// IP
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.IP.DefaultCellStyle = dataGridViewCellStyle4;
			this.IP.HeaderText = "IP Address";
			this.IP.Name = "IP";
			this.IP.ReadOnly = true;
			this.IP.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.IP.Width = 96;
			// 
			// AddIP
			// 
			this.AddIP.HeaderText = "Command";
			this.AddIP.Name = "AddIP";
			this.AddIP.ReadOnly = true;
			this.AddIP.Text = "Func";
			this.AddIP.ToolTipText = "Function for NIC";
			this.AddIP.Visible = false;
			this.AddIP.Width = 66;
			// 
			// Heartbeat
			// 
			this.Heartbeat.HeaderText = "HeartBeat";
			this.Heartbeat.Name = "Heartbeat";
			this.Heartbeat.Width = 70;
			// 
			// VirtualIP
			// 
			this.VirtualIP.HeaderText = "Virtual IP";
			this.VirtualIP.Name = "VirtualIP";
			this.VirtualIP.ToolTipText = "Select for Virtual IP Address ";
			this.VirtualIP.Width = 70;
			// 
			// Status
			// 
			this.Status.HeaderText = "Status";
			this.Status.Name = "Status";
			this.Status.ReadOnly = true;
			this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Status.Width = 118;
			// 
			// buttonApply
			// 
			this.buttonApply.Location = new System.Drawing.Point(225, 488);
			this.buttonApply.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(150, 23);
			this.buttonApply.TabIndex = 14;
			this.buttonApply.Text = "Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// comboBoxClientNetworkCard
			// 
			this.comboBoxClientNetworkCard.AllowDrop = true;
			this.comboBoxClientNetworkCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClientNetworkCard.FormattingEnabled = true;
			this.comboBoxClientNetworkCard.Location = new System.Drawing.Point(233, 248);
			this.comboBoxClientNetworkCard.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.comboBoxClientNetworkCard.Name = "comboBoxClientNetworkCard";
			this.comboBoxClientNetworkCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboBoxClientNetworkCard.Size = new System.Drawing.Size(344, 22);
			this.comboBoxClientNetworkCard.TabIndex = 22;
			this.comboBoxClientNetworkCard.SelectedIndexChanged += new System.EventHandler(this.comboBoxClientNetworkCard_SelectionChangeCommitted);
			this.comboBoxClientNetworkCard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxClientNetworkCard_MouseDown);
			// 
			// comboBoxClientAddress
			// 
			this.comboBoxClientAddress.AllowDrop = true;
			this.comboBoxClientAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClientAddress.FormattingEnabled = true;
			this.comboBoxClientAddress.Location = new System.Drawing.Point(233, 273);
			this.comboBoxClientAddress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.comboBoxClientAddress.Name = "comboBoxClientAddress";
			this.comboBoxClientAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.comboBoxClientAddress.Size = new System.Drawing.Size(344, 22);
			this.comboBoxClientAddress.Sorted = true;
			this.comboBoxClientAddress.TabIndex = 23;
			this.comboBoxClientAddress.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxClientAddress_MouseDown);
			// 
			// labelClientAddress
			// 
			this.labelClientAddress.AutoSize = true;
			this.labelClientAddress.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelClientAddress.Location = new System.Drawing.Point(32, 276);
			this.labelClientAddress.Name = "labelClientAddress";
			this.labelClientAddress.Size = new System.Drawing.Size(96, 14);
			this.labelClientAddress.TabIndex = 26;
			this.labelClientAddress.Text = "Client Address : ";
			// 
			// labelClientNetworkCard
			// 
			this.labelClientNetworkCard.AutoSize = true;
			this.labelClientNetworkCard.Font = new System.Drawing.Font("Tahoma", 9F);
			this.labelClientNetworkCard.Location = new System.Drawing.Point(32, 251);
			this.labelClientNetworkCard.Name = "labelClientNetworkCard";
			this.labelClientNetworkCard.Size = new System.Drawing.Size(128, 14);
			this.labelClientNetworkCard.TabIndex = 25;
			this.labelClientNetworkCard.Text = "Client Network Card : ";
			// 
			// labelClientSetting
			// 
			this.labelClientSetting.AutoSize = true;
			this.labelClientSetting.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelClientSetting.Location = new System.Drawing.Point(17, 276);
			this.labelClientSetting.Name = "labelClientSetting";
			this.labelClientSetting.Size = new System.Drawing.Size(114, 14);
			this.labelClientSetting.TabIndex = 24;
			this.labelClientSetting.Text = "HA Client Setting";
			this.labelClientSetting.Visible = false;
			// 
			// pictureBoxDisable
			// 
			this.pictureBoxDisable.BackColor = System.Drawing.Color.Gray;
			this.pictureBoxDisable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxDisable.Location = new System.Drawing.Point(14, 132);
			this.pictureBoxDisable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxDisable.Name = "pictureBoxDisable";
			this.pictureBoxDisable.Size = new System.Drawing.Size(12, 13);
			this.pictureBoxDisable.TabIndex = 47;
			this.pictureBoxDisable.TabStop = false;
			// 
			// pictureBoxFakeActive
			// 
			this.pictureBoxFakeActive.BackColor = System.Drawing.Color.Red;
			this.pictureBoxFakeActive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxFakeActive.Location = new System.Drawing.Point(154, 152);
			this.pictureBoxFakeActive.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxFakeActive.Name = "pictureBoxFakeActive";
			this.pictureBoxFakeActive.Size = new System.Drawing.Size(12, 13);
			this.pictureBoxFakeActive.TabIndex = 46;
			this.pictureBoxFakeActive.TabStop = false;
			// 
			// pictureBoxStandby
			// 
			this.pictureBoxStandby.BackColor = System.Drawing.Color.Orange;
			this.pictureBoxStandby.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxStandby.Location = new System.Drawing.Point(86, 152);
			this.pictureBoxStandby.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxStandby.Name = "pictureBoxStandby";
			this.pictureBoxStandby.Size = new System.Drawing.Size(12, 13);
			this.pictureBoxStandby.TabIndex = 45;
			this.pictureBoxStandby.TabStop = false;
			// 
			// pictureBoxActive
			// 
			this.pictureBoxActive.BackColor = System.Drawing.Color.Green;
			this.pictureBoxActive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxActive.Location = new System.Drawing.Point(86, 132);
			this.pictureBoxActive.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxActive.Name = "pictureBoxActive";
			this.pictureBoxActive.Size = new System.Drawing.Size(12, 13);
			this.pictureBoxActive.TabIndex = 44;
			this.pictureBoxActive.TabStop = false;
			// 
			// labelDisable
			// 
			this.labelDisable.AutoSize = true;
			this.labelDisable.BackColor = System.Drawing.Color.LightGray;
			this.labelDisable.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelDisable.Location = new System.Drawing.Point(29, 132);
			this.labelDisable.Name = "labelDisable";
			this.labelDisable.Size = new System.Drawing.Size(41, 13);
			this.labelDisable.TabIndex = 38;
			this.labelDisable.Text = "Disable";
			// 
			// labelFakeActive
			// 
			this.labelFakeActive.AutoSize = true;
			this.labelFakeActive.BackColor = System.Drawing.Color.LightGray;
			this.labelFakeActive.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelFakeActive.Location = new System.Drawing.Point(169, 152);
			this.labelFakeActive.Name = "labelFakeActive";
			this.labelFakeActive.Size = new System.Drawing.Size(60, 13);
			this.labelFakeActive.TabIndex = 37;
			this.labelFakeActive.Text = "FakeActive";
			// 
			// labelStandby
			// 
			this.labelStandby.AutoSize = true;
			this.labelStandby.BackColor = System.Drawing.Color.LightGray;
			this.labelStandby.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelStandby.Location = new System.Drawing.Point(101, 152);
			this.labelStandby.Name = "labelStandby";
			this.labelStandby.Size = new System.Drawing.Size(47, 13);
			this.labelStandby.TabIndex = 36;
			this.labelStandby.Text = "Standby";
			// 
			// labelActive
			// 
			this.labelActive.AutoSize = true;
			this.labelActive.BackColor = System.Drawing.Color.LightGray;
			this.labelActive.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelActive.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelActive.Location = new System.Drawing.Point(101, 132);
			this.labelActive.Name = "labelActive";
			this.labelActive.Size = new System.Drawing.Size(37, 13);
			this.labelActive.TabIndex = 35;
			this.labelActive.Text = "Active";
			// 
			// labelColorIndex
			// 
			this.labelColorIndex.AutoSize = true;
			this.labelColorIndex.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelColorIndex.ForeColor = System.Drawing.SystemColors.ControlText;
			this.labelColorIndex.Location = new System.Drawing.Point(15, 249);
			this.labelColorIndex.Name = "labelColorIndex";
			this.labelColorIndex.Size = new System.Drawing.Size(69, 14);
			this.labelColorIndex.TabIndex = 34;
			this.labelColorIndex.Text = "Color Index";
			this.labelColorIndex.Visible = false;
			// 
			// labelStatusTitle
			// 
			this.labelStatusTitle.AutoSize = true;
			this.labelStatusTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelStatusTitle.Location = new System.Drawing.Point(12, 246);
			this.labelStatusTitle.Name = "labelStatusTitle";
			this.labelStatusTitle.Size = new System.Drawing.Size(48, 14);
			this.labelStatusTitle.TabIndex = 32;
			this.labelStatusTitle.Text = "Status";
			this.labelStatusTitle.Visible = false;
			// 
			// labelStatus
			// 
			this.labelStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelStatus.Location = new System.Drawing.Point(13, 255);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(219, 17);
			this.labelStatus.TabIndex = 33;
			this.labelStatus.Text = "State";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelStatus.Visible = false;
			// 
			// ClientTab
			// 
			this.ClientTab.Controls.Add(this.SetupPage);
			this.ClientTab.Controls.Add(this.TargetServicePage);
			this.ClientTab.Controls.Add(this.DataRecoveryPage);
			this.ClientTab.Controls.Add(this.PropertyPage);
			this.ClientTab.Controls.Add(this.VersionPage);
			this.ClientTab.Font = new System.Drawing.Font("Tahoma", 9F);
			this.ClientTab.Location = new System.Drawing.Point(250, 6);
			this.ClientTab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.ClientTab.Name = "ClientTab";
			this.ClientTab.SelectedIndex = 0;
			this.ClientTab.Size = new System.Drawing.Size(608, 545);
			this.ClientTab.TabIndex = 0;
			this.ClientTab.SelectedIndexChanged += new System.EventHandler(this.Tab_SelectedIndexChanged);
			// 
			// buttonStatus
			// 
			this.buttonStatus.AutoEllipsis = true;
			this.buttonStatus.BackColor = System.Drawing.Color.DarkGray;
			this.buttonStatus.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonStatus.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
			this.buttonStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonStatus.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonStatus.Location = new System.Drawing.Point(13, 32);
			this.buttonStatus.Margin = new System.Windows.Forms.Padding(2);
			this.buttonStatus.Name = "buttonStatus";
			this.buttonStatus.Size = new System.Drawing.Size(219, 83);
			this.buttonStatus.TabIndex = 102;
			this.buttonStatus.Text = "Disable";
			this.buttonStatus.UseVisualStyleBackColor = false;
			this.buttonStatus.Click += new System.EventHandler(this.buttonStatus_Click);
			this.buttonStatus.MouseEnter += new System.EventHandler(this.buttonStatus_MouseEnter);
			this.buttonStatus.MouseLeave += new System.EventHandler(this.buttonStatus_MouseLeave);
			// 
			// labelSRService
			// 
			this.labelSRService.AutoSize = true;
			this.labelSRService.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSRService.Location = new System.Drawing.Point(127, 55);
			this.labelSRService.Name = "labelSRService";
			this.labelSRService.Size = new System.Drawing.Size(102, 14);
			this.labelSRService.TabIndex = 103;
			this.labelSRService.Text = "Start SR Agent";
			this.labelSRService.Visible = false;
			// 
			// labelForStart
			// 
			this.labelForStart.BackColor = System.Drawing.Color.Transparent;
			this.labelForStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelForStart.ForeColor = System.Drawing.Color.DarkGray;
			this.labelForStart.Location = new System.Drawing.Point(16, 69);
			this.labelForStart.Name = "labelForStart";
			this.labelForStart.Size = new System.Drawing.Size(201, 18);
			this.labelForStart.TabIndex = 104;
			this.labelForStart.Text = "Control button for the SR agent";
			this.labelForStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelForStart.Visible = false;
			// 
			// groupBoxAgent
			// 
			this.groupBoxAgent.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxAgent.Location = new System.Drawing.Point(29, 29);
			this.groupBoxAgent.Name = "groupBoxAgent";
			this.groupBoxAgent.Size = new System.Drawing.Size(181, 10);
			this.groupBoxAgent.TabIndex = 102;
			this.groupBoxAgent.TabStop = false;
			// 
			// pictureBoxWaiting
			// 
			this.pictureBoxWaiting.BackColor = System.Drawing.Color.DarkViolet;
			this.pictureBoxWaiting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxWaiting.Location = new System.Drawing.Point(14, 152);
			this.pictureBoxWaiting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxWaiting.Name = "pictureBoxWaiting";
			this.pictureBoxWaiting.Size = new System.Drawing.Size(12, 13);
			this.pictureBoxWaiting.TabIndex = 108;
			this.pictureBoxWaiting.TabStop = false;
			// 
			// labelWaiting
			// 
			this.labelWaiting.AutoSize = true;
			this.labelWaiting.BackColor = System.Drawing.Color.LightGray;
			this.labelWaiting.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelWaiting.Location = new System.Drawing.Point(29, 152);
			this.labelWaiting.Name = "labelWaiting";
			this.labelWaiting.Size = new System.Drawing.Size(43, 13);
			this.labelWaiting.TabIndex = 107;
			this.labelWaiting.Text = "Waiting";
			// 
			// pictureBoxRepair
			// 
			this.pictureBoxRepair.BackColor = System.Drawing.Color.Yellow;
			this.pictureBoxRepair.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxRepair.Location = new System.Drawing.Point(154, 132);
			this.pictureBoxRepair.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxRepair.Name = "pictureBoxRepair";
			this.pictureBoxRepair.Size = new System.Drawing.Size(12, 13);
			this.pictureBoxRepair.TabIndex = 106;
			this.pictureBoxRepair.TabStop = false;
			// 
			// labelRepair
			// 
			this.labelRepair.AutoSize = true;
			this.labelRepair.BackColor = System.Drawing.Color.LightGray;
			this.labelRepair.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelRepair.Location = new System.Drawing.Point(169, 132);
			this.labelRepair.Name = "labelRepair";
			this.labelRepair.Size = new System.Drawing.Size(64, 13);
			this.labelRepair.TabIndex = 105;
			this.labelRepair.Text = "RepairMode";
			// 
			// pictureBoxBackground
			// 
			this.pictureBoxBackground.BackColor = System.Drawing.Color.LightGray;
			this.pictureBoxBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxBackground.Location = new System.Drawing.Point(-7, -11);
			this.pictureBoxBackground.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.pictureBoxBackground.Name = "pictureBoxBackground";
			this.pictureBoxBackground.Size = new System.Drawing.Size(251, 614);
			this.pictureBoxBackground.TabIndex = 109;
			this.pictureBoxBackground.TabStop = false;
			this.pictureBoxBackground.Click += new System.EventHandler(this.pictureBoxBackground_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.LightGray;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(25, 71);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 14);
			this.label4.TabIndex = 110;
			this.label4.Text = "Status Color";
			this.label4.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.LightGray;
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(5, 181);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(36, 14);
			this.label2.TabIndex = 111;
			this.label2.Text = "Logs";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.LightGray;
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(5, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(95, 14);
			this.label3.TabIndex = 112;
			this.label3.Text = "Toggle Service";
			// 
			// HAClient
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(861, 555);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pictureBoxWaiting);
			this.Controls.Add(this.buttonStatus);
			this.Controls.Add(this.listBoxStatus);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.ClientTab);
			this.Controls.Add(this.labelWaiting);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.pictureBoxRepair);
			this.Controls.Add(this.labelForStart);
			this.Controls.Add(this.labelSRService);
			this.Controls.Add(this.labelRepair);
			this.Controls.Add(this.labelColorIndex);
			this.Controls.Add(this.labelDisable);
			this.Controls.Add(this.pictureBoxDisable);
			this.Controls.Add(this.labelStatusTitle);
			this.Controls.Add(this.labelFakeActive);
			this.Controls.Add(this.pictureBoxFakeActive);
			this.Controls.Add(this.labelStandby);
			this.Controls.Add(this.labelActive);
			this.Controls.Add(this.pictureBoxStandby);
			this.Controls.Add(this.pictureBoxActive);
			this.Controls.Add(this.pictureBoxBackground);
			this.Controls.Add(this.groupBoxAgent);
			this.Font = new System.Drawing.Font("굴림", 9F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HAClient";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " ";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HAClient_FormClosing);
			this.VersionPage.ResumeLayout(false);
			this.VersionPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.PropertyPage.ResumeLayout(false);
			this.groupBox_Experiment.ResumeLayout(false);
			this.groupBox_Experiment.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_RecoveryCycle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Property_MinHardSize)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.DataRecoveryPage.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.TargetServicePage.ResumeLayout(false);
			this.TargetServicePage.PerformLayout();
			this.contextMenuStrip_TargetList.ResumeLayout(false);
			this.groupBoxTargetService.ResumeLayout(false);
			this.groupBoxTargetService.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.SetupPage.ResumeLayout(false);
			this.SetupPage.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBoxClientMode.ResumeLayout(false);
			this.groupBoxClientMode.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewIPTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDisable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFakeActive)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxStandby)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxActive)).EndInit();
			this.ClientTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWaiting)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxRepair)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBackground)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
