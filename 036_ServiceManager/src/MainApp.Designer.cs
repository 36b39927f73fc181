using Microsoft.Win32;

namespace ServiceManager
{
    partial class MainApp
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainApp));
            this.m_NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.tabControlSetting = new System.Windows.Forms.TabControl();
            this.tabPageVmg = new System.Windows.Forms.TabPage();
            this.comboBoxVmgAddress = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox_VMGPath = new System.Windows.Forms.TextBox();
            this.radioButton_VMGCheckerDisable = new System.Windows.Forms.RadioButton();
            this.radioButton_VMGCheckerEnable = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_VMGAliveCheckDuration = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxVmgSMPort = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxVmgSMAddress = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tabPageVmd = new System.Windows.Forms.TabPage();
            this.comboBoxVmdAddress = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxVmdSMPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxVmdSMAddress = new System.Windows.Forms.TextBox();
            this.textBox_VMDPath = new System.Windows.Forms.TextBox();
            this.radioButton_VMDCheckerDisable = new System.Windows.Forms.RadioButton();
            this.radioButton_VMDCheckerEnable = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_VMDAliveCheckDuration = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageUpdate = new System.Windows.Forms.TabPage();
            this.grpManual = new System.Windows.Forms.GroupBox();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.grpCycle = new System.Windows.Forms.GroupBox();
            this.checkBoxUse = new System.Windows.Forms.CheckBox();
            this.groupBoxTime = new System.Windows.Forms.GroupBox();
            this.comboBoxValue = new System.Windows.Forms.ComboBox();
            this.labelDay = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.dateTimeValue = new System.Windows.Forms.DateTimePicker();
            this.groupBoxCycle = new System.Windows.Forms.GroupBox();
            this.radioButtonCycle4 = new System.Windows.Forms.RadioButton();
            this.radioButtonCycle3 = new System.Windows.Forms.RadioButton();
            this.radioButtonCycle2 = new System.Windows.Forms.RadioButton();
            this.radioButtonCycle1 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox_WhetherToAskUpdate = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox_UpdateServerPort = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.textBox_UpdateServerAddress = new System.Windows.Forms.TextBox();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.CopyRightString = new System.Windows.Forms.Label();
            this.VersionString = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.tabControlSetting.SuspendLayout();
            this.tabPageVmg.SuspendLayout();
            this.tabPageVmd.SuspendLayout();
            this.tabPageUpdate.SuspendLayout();
            this.grpManual.SuspendLayout();
            this.grpCycle.SuspendLayout();
            this.groupBoxTime.SuspendLayout();
            this.groupBoxCycle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_NotifyIcon
            // 
            this.m_NotifyIcon.Text = "Settings";
            this.m_NotifyIcon.Visible = true;
            // 
            // tabControlSetting
            // 
            this.tabControlSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlSetting.Controls.Add(this.tabPageVmg);
            this.tabControlSetting.Controls.Add(this.tabPageVmd);
            this.tabControlSetting.Controls.Add(this.tabPageUpdate);
            this.tabControlSetting.Controls.Add(this.tabPageAbout);
            this.tabControlSetting.HotTrack = true;
            this.tabControlSetting.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tabControlSetting.Location = new System.Drawing.Point(12, 12);
            this.tabControlSetting.Name = "tabControlSetting";
            this.tabControlSetting.SelectedIndex = 0;
            this.tabControlSetting.Size = new System.Drawing.Size(449, 274);
            this.tabControlSetting.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlSetting.TabIndex = 1;
            this.tabControlSetting.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlSetting_Selected);
            // 
            // tabPageVmg
            // 
            this.tabPageVmg.BackColor = System.Drawing.Color.White;
            this.tabPageVmg.Controls.Add(this.comboBoxVmgAddress);
            this.tabPageVmg.Controls.Add(this.label14);
            this.tabPageVmg.Controls.Add(this.textBox_VMGPath);
            this.tabPageVmg.Controls.Add(this.radioButton_VMGCheckerDisable);
            this.tabPageVmg.Controls.Add(this.radioButton_VMGCheckerEnable);
            this.tabPageVmg.Controls.Add(this.label4);
            this.tabPageVmg.Controls.Add(this.textBox_VMGAliveCheckDuration);
            this.tabPageVmg.Controls.Add(this.label8);
            this.tabPageVmg.Controls.Add(this.label9);
            this.tabPageVmg.Controls.Add(this.label10);
            this.tabPageVmg.Controls.Add(this.textBoxVmgSMPort);
            this.tabPageVmg.Controls.Add(this.label11);
            this.tabPageVmg.Controls.Add(this.textBoxVmgSMAddress);
            this.tabPageVmg.Controls.Add(this.label12);
            this.tabPageVmg.Location = new System.Drawing.Point(4, 22);
            this.tabPageVmg.Name = "tabPageVmg";
            this.tabPageVmg.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVmg.Size = new System.Drawing.Size(441, 248);
            this.tabPageVmg.TabIndex = 0;
            this.tabPageVmg.Text = "VMG";
            this.tabPageVmg.UseVisualStyleBackColor = true;
            // 
            // comboBoxVmgAddress
            // 
            this.comboBoxVmgAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVmgAddress.FormattingEnabled = true;
            this.comboBoxVmgAddress.Location = new System.Drawing.Point(142, 166);
            this.comboBoxVmgAddress.Name = "comboBoxVmgAddress";
            this.comboBoxVmgAddress.Size = new System.Drawing.Size(121, 20);
            this.comboBoxVmgAddress.TabIndex = 43;
            this.comboBoxVmgAddress.SelectedIndexChanged += new System.EventHandler(this.comboBoxVmgAddress_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 169);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(84, 12);
            this.label14.TabIndex = 42;
            this.label14.Text = "VMG Address";
            // 
            // textBox_VMGPath
            // 
            this.textBox_VMGPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_VMGPath.Location = new System.Drawing.Point(142, 77);
            this.textBox_VMGPath.Name = "textBox_VMGPath";
            this.textBox_VMGPath.ReadOnly = true;
            this.textBox_VMGPath.Size = new System.Drawing.Size(238, 21);
            this.textBox_VMGPath.TabIndex = 41;
            this.textBox_VMGPath.Text = "invalid";
            // 
            // radioButton_VMGCheckerDisable
            // 
            this.radioButton_VMGCheckerDisable.AutoSize = true;
            this.radioButton_VMGCheckerDisable.Location = new System.Drawing.Point(186, 138);
            this.radioButton_VMGCheckerDisable.Name = "radioButton_VMGCheckerDisable";
            this.radioButton_VMGCheckerDisable.Size = new System.Drawing.Size(36, 16);
            this.radioButton_VMGCheckerDisable.TabIndex = 40;
            this.radioButton_VMGCheckerDisable.TabStop = true;
            this.radioButton_VMGCheckerDisable.Text = "off";
            this.radioButton_VMGCheckerDisable.UseVisualStyleBackColor = true;
            this.radioButton_VMGCheckerDisable.CheckedChanged += new System.EventHandler(this.radioButton_VMGCheckerDisable_CheckedChanged);
            // 
            // radioButton_VMGCheckerEnable
            // 
            this.radioButton_VMGCheckerEnable.AutoSize = true;
            this.radioButton_VMGCheckerEnable.Location = new System.Drawing.Point(142, 138);
            this.radioButton_VMGCheckerEnable.Name = "radioButton_VMGCheckerEnable";
            this.radioButton_VMGCheckerEnable.Size = new System.Drawing.Size(37, 16);
            this.radioButton_VMGCheckerEnable.TabIndex = 39;
            this.radioButton_VMGCheckerEnable.TabStop = true;
            this.radioButton_VMGCheckerEnable.Text = "on";
            this.radioButton_VMGCheckerEnable.UseVisualStyleBackColor = true;
            this.radioButton_VMGCheckerEnable.CheckedChanged += new System.EventHandler(this.radioButton_VMGCheckerEnable_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(248, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 12);
            this.label4.TabIndex = 38;
            this.label4.Text = "sec";
            // 
            // textBox_VMGAliveCheckDuration
            // 
            this.textBox_VMGAliveCheckDuration.Location = new System.Drawing.Point(142, 107);
            this.textBox_VMGAliveCheckDuration.Name = "textBox_VMGAliveCheckDuration";
            this.textBox_VMGAliveCheckDuration.Size = new System.Drawing.Size(100, 21);
            this.textBox_VMGAliveCheckDuration.TabIndex = 37;
            this.textBox_VMGAliveCheckDuration.TextChanged += new System.EventHandler(this.textBox_VMGAliveCheckDuration_TextChanged);
            this.textBox_VMGAliveCheckDuration.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_VMGAliveCheckDuration_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 140);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 12);
            this.label8.TabIndex = 36;
            this.label8.Text = "Use VMG Checker";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 111);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(122, 12);
            this.label9.TabIndex = 35;
            this.label9.Text = "Alive Check Duration";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 81);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(62, 12);
            this.label10.TabIndex = 34;
            this.label10.Text = "VMG Path";
            // 
            // textBoxVmgSMPort
            // 
            this.textBoxVmgSMPort.Location = new System.Drawing.Point(142, 47);
            this.textBoxVmgSMPort.MaxLength = 5;
            this.textBoxVmgSMPort.Name = "textBoxVmgSMPort";
            this.textBoxVmgSMPort.Size = new System.Drawing.Size(100, 21);
            this.textBoxVmgSMPort.TabIndex = 33;
            this.textBoxVmgSMPort.Text = "9999";
            this.textBoxVmgSMPort.TextChanged += new System.EventHandler(this.textBoxVmgSMPort_TextChanged);
            this.textBoxVmgSMPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxVmgSMPort_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 51);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(50, 12);
            this.label11.TabIndex = 32;
            this.label11.Text = "SM Port";
            // 
            // textBoxVmgSMAddress
            // 
            this.textBoxVmgSMAddress.Location = new System.Drawing.Point(142, 17);
            this.textBoxVmgSMAddress.Name = "textBoxVmgSMAddress";
            this.textBoxVmgSMAddress.Size = new System.Drawing.Size(100, 21);
            this.textBoxVmgSMAddress.TabIndex = 31;
            this.textBoxVmgSMAddress.Text = "1.0.0.1";
            this.textBoxVmgSMAddress.TextChanged += new System.EventHandler(this.textBoxVmgSMAddress_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(75, 12);
            this.label12.TabIndex = 29;
            this.label12.Text = "SM Address";
            // 
            // tabPageVmd
            // 
            this.tabPageVmd.BackColor = System.Drawing.Color.White;
            this.tabPageVmd.Controls.Add(this.comboBoxVmdAddress);
            this.tabPageVmd.Controls.Add(this.label15);
            this.tabPageVmd.Controls.Add(this.textBoxVmdSMPort);
            this.tabPageVmd.Controls.Add(this.label2);
            this.tabPageVmd.Controls.Add(this.textBoxVmdSMAddress);
            this.tabPageVmd.Controls.Add(this.textBox_VMDPath);
            this.tabPageVmd.Controls.Add(this.radioButton_VMDCheckerDisable);
            this.tabPageVmd.Controls.Add(this.radioButton_VMDCheckerEnable);
            this.tabPageVmd.Controls.Add(this.label7);
            this.tabPageVmd.Controls.Add(this.textBox_VMDAliveCheckDuration);
            this.tabPageVmd.Controls.Add(this.label6);
            this.tabPageVmd.Controls.Add(this.label5);
            this.tabPageVmd.Controls.Add(this.label3);
            this.tabPageVmd.Controls.Add(this.label1);
            this.tabPageVmd.Location = new System.Drawing.Point(4, 22);
            this.tabPageVmd.Name = "tabPageVmd";
            this.tabPageVmd.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVmd.Size = new System.Drawing.Size(441, 248);
            this.tabPageVmd.TabIndex = 1;
            this.tabPageVmd.Text = "VMD";
            this.tabPageVmd.UseVisualStyleBackColor = true;
            // 
            // comboBoxVmdAddress
            // 
            this.comboBoxVmdAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVmdAddress.FormattingEnabled = true;
            this.comboBoxVmdAddress.Location = new System.Drawing.Point(142, 166);
            this.comboBoxVmdAddress.Name = "comboBoxVmdAddress";
            this.comboBoxVmdAddress.Size = new System.Drawing.Size(121, 20);
            this.comboBoxVmdAddress.TabIndex = 45;
            this.comboBoxVmdAddress.SelectedIndexChanged += new System.EventHandler(this.comboBoxVmdAddress_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 169);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(83, 12);
            this.label15.TabIndex = 44;
            this.label15.Text = "VMD Address";
            // 
            // textBoxVmdSMPort
            // 
            this.textBoxVmdSMPort.Location = new System.Drawing.Point(142, 47);
            this.textBoxVmdSMPort.MaxLength = 5;
            this.textBoxVmdSMPort.Name = "textBoxVmdSMPort";
            this.textBoxVmdSMPort.Size = new System.Drawing.Size(100, 21);
            this.textBoxVmdSMPort.TabIndex = 31;
            this.textBoxVmdSMPort.Text = "9999";
            this.textBoxVmdSMPort.TextChanged += new System.EventHandler(this.textBoxVmdSMPort_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "SM Port ";
            // 
            // textBoxVmdSMAddress
            // 
            this.textBoxVmdSMAddress.Location = new System.Drawing.Point(142, 17);
            this.textBoxVmdSMAddress.Name = "textBoxVmdSMAddress";
            this.textBoxVmdSMAddress.Size = new System.Drawing.Size(100, 21);
            this.textBoxVmdSMAddress.TabIndex = 29;
            this.textBoxVmdSMAddress.Text = "1.0.0.1";
            this.textBoxVmdSMAddress.TextChanged += new System.EventHandler(this.textBoxVmdSMAddress_TextChanged);
            // 
            // textBox_VMDPath
            // 
            this.textBox_VMDPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_VMDPath.Location = new System.Drawing.Point(142, 77);
            this.textBox_VMDPath.Name = "textBox_VMDPath";
            this.textBox_VMDPath.ReadOnly = true;
            this.textBox_VMDPath.Size = new System.Drawing.Size(238, 21);
            this.textBox_VMDPath.TabIndex = 28;
            this.textBox_VMDPath.Text = "invalid";
            // 
            // radioButton_VMDCheckerDisable
            // 
            this.radioButton_VMDCheckerDisable.AutoSize = true;
            this.radioButton_VMDCheckerDisable.Location = new System.Drawing.Point(186, 138);
            this.radioButton_VMDCheckerDisable.Name = "radioButton_VMDCheckerDisable";
            this.radioButton_VMDCheckerDisable.Size = new System.Drawing.Size(36, 16);
            this.radioButton_VMDCheckerDisable.TabIndex = 26;
            this.radioButton_VMDCheckerDisable.TabStop = true;
            this.radioButton_VMDCheckerDisable.Text = "off";
            this.radioButton_VMDCheckerDisable.UseVisualStyleBackColor = true;
            this.radioButton_VMDCheckerDisable.CheckedChanged += new System.EventHandler(this.radioButton_VMDCheckerDisable_CheckedChanged);
            // 
            // radioButton_VMDCheckerEnable
            // 
            this.radioButton_VMDCheckerEnable.AutoSize = true;
            this.radioButton_VMDCheckerEnable.Location = new System.Drawing.Point(142, 138);
            this.radioButton_VMDCheckerEnable.Name = "radioButton_VMDCheckerEnable";
            this.radioButton_VMDCheckerEnable.Size = new System.Drawing.Size(37, 16);
            this.radioButton_VMDCheckerEnable.TabIndex = 25;
            this.radioButton_VMDCheckerEnable.TabStop = true;
            this.radioButton_VMDCheckerEnable.Text = "on";
            this.radioButton_VMDCheckerEnable.UseVisualStyleBackColor = true;
            this.radioButton_VMDCheckerEnable.CheckedChanged += new System.EventHandler(this.radioButton_VMDCheckerEnable_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(248, 111);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 12);
            this.label7.TabIndex = 24;
            this.label7.Text = "sec";
            // 
            // textBox_VMDAliveCheckDuration
            // 
            this.textBox_VMDAliveCheckDuration.Location = new System.Drawing.Point(142, 107);
            this.textBox_VMDAliveCheckDuration.Name = "textBox_VMDAliveCheckDuration";
            this.textBox_VMDAliveCheckDuration.Size = new System.Drawing.Size(100, 21);
            this.textBox_VMDAliveCheckDuration.TabIndex = 23;
            this.textBox_VMDAliveCheckDuration.TextChanged += new System.EventHandler(this.textBox_VMDAliveCheckDuration_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "Use VMD Checker";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 111);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(122, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "Alive Check Duration";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 20;
            this.label3.Text = "VMD Path ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "SM Address ";
            // 
            // tabPageUpdate
            // 
            this.tabPageUpdate.BackColor = System.Drawing.Color.White;
            this.tabPageUpdate.Controls.Add(this.grpManual);
            this.tabPageUpdate.Controls.Add(this.grpCycle);
            this.tabPageUpdate.Controls.Add(this.groupBox1);
            this.tabPageUpdate.Controls.Add(this.groupBox2);
            this.tabPageUpdate.Location = new System.Drawing.Point(4, 22);
            this.tabPageUpdate.Name = "tabPageUpdate";
            this.tabPageUpdate.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUpdate.Size = new System.Drawing.Size(441, 248);
            this.tabPageUpdate.TabIndex = 3;
            this.tabPageUpdate.Text = "Update";
            // 
            // grpManual
            // 
            this.grpManual.Controls.Add(this.buttonUpdate);
            this.grpManual.Location = new System.Drawing.Point(20, 6);
            this.grpManual.Name = "grpManual";
            this.grpManual.Size = new System.Drawing.Size(402, 46);
            this.grpManual.TabIndex = 15;
            this.grpManual.TabStop = false;
            this.grpManual.Text = "Manual Check";
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(14, 17);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(140, 21);
            this.buttonUpdate.TabIndex = 0;
            this.buttonUpdate.Text = "Check New Version";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // grpCycle
            // 
            this.grpCycle.Controls.Add(this.checkBoxUse);
            this.grpCycle.Controls.Add(this.groupBoxTime);
            this.grpCycle.Controls.Add(this.groupBoxCycle);
            this.grpCycle.Location = new System.Drawing.Point(20, 60);
            this.grpCycle.Name = "grpCycle";
            this.grpCycle.Size = new System.Drawing.Size(402, 180);
            this.grpCycle.TabIndex = 14;
            this.grpCycle.TabStop = false;
            this.grpCycle.Text = "Auto Check Setting";
            // 
            // checkBoxUse
            // 
            this.checkBoxUse.AutoSize = true;
            this.checkBoxUse.Checked = true;
            this.checkBoxUse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUse.Location = new System.Drawing.Point(11, 20);
            this.checkBoxUse.Name = "checkBoxUse";
            this.checkBoxUse.Size = new System.Drawing.Size(115, 16);
            this.checkBoxUse.TabIndex = 3;
            this.checkBoxUse.Text = "Use Auto Check";
            this.checkBoxUse.UseVisualStyleBackColor = true;
            this.checkBoxUse.CheckStateChanged += new System.EventHandler(this.checkBoxUse_CheckStateChanged);
            // 
            // groupBoxTime
            // 
            this.groupBoxTime.Controls.Add(this.comboBoxValue);
            this.groupBoxTime.Controls.Add(this.labelDay);
            this.groupBoxTime.Controls.Add(this.labelTime);
            this.groupBoxTime.Controls.Add(this.dateTimeValue);
            this.groupBoxTime.Location = new System.Drawing.Point(15, 97);
            this.groupBoxTime.Name = "groupBoxTime";
            this.groupBoxTime.Size = new System.Drawing.Size(372, 73);
            this.groupBoxTime.TabIndex = 7;
            this.groupBoxTime.TabStop = false;
            this.groupBoxTime.Text = "Update Check Interval";
            // 
            // comboBoxValue
            // 
            this.comboBoxValue.FormattingEnabled = true;
            this.comboBoxValue.Items.AddRange(new object[] {
            "월요일",
            "화요일",
            "수요일",
            "목요일",
            "금요일",
            "토요일",
            "일요일"});
            this.comboBoxValue.Location = new System.Drawing.Point(75, 20);
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new System.Drawing.Size(232, 20);
            this.comboBoxValue.TabIndex = 8;
            this.comboBoxValue.SelectedIndexChanged += new System.EventHandler(this.comboBoxValue_SelectedIndexChanged);
            // 
            // labelDay
            // 
            this.labelDay.Font = new System.Drawing.Font("굴림", 9F);
            this.labelDay.Location = new System.Drawing.Point(17, 20);
            this.labelDay.Name = "labelDay";
            this.labelDay.Size = new System.Drawing.Size(52, 20);
            this.labelDay.TabIndex = 60;
            this.labelDay.Text = "* Day";
            this.labelDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTime
            // 
            this.labelTime.Font = new System.Drawing.Font("굴림", 9F);
            this.labelTime.Location = new System.Drawing.Point(16, 43);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(52, 20);
            this.labelTime.TabIndex = 59;
            this.labelTime.Text = "* Time";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimeValue
            // 
            this.dateTimeValue.CustomFormat = "HH:mm:ss";
            this.dateTimeValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeValue.Location = new System.Drawing.Point(75, 42);
            this.dateTimeValue.Name = "dateTimeValue";
            this.dateTimeValue.ShowUpDown = true;
            this.dateTimeValue.Size = new System.Drawing.Size(232, 21);
            this.dateTimeValue.TabIndex = 9;
            this.dateTimeValue.Value = new System.DateTime(2008, 4, 11, 23, 0, 0, 0);
            this.dateTimeValue.ValueChanged += new System.EventHandler(this.dateTimeValue_ValueChanged);
            // 
            // groupBoxCycle
            // 
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle4);
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle3);
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle2);
            this.groupBoxCycle.Controls.Add(this.radioButtonCycle1);
            this.groupBoxCycle.Location = new System.Drawing.Point(15, 42);
            this.groupBoxCycle.Name = "groupBoxCycle";
            this.groupBoxCycle.Size = new System.Drawing.Size(372, 49);
            this.groupBoxCycle.TabIndex = 3;
            this.groupBoxCycle.TabStop = false;
            this.groupBoxCycle.Text = "Define Check Interval ";
            // 
            // radioButtonCycle4
            // 
            this.radioButtonCycle4.AutoSize = true;
            this.radioButtonCycle4.Enabled = false;
            this.radioButtonCycle4.Location = new System.Drawing.Point(17, 20);
            this.radioButtonCycle4.Name = "radioButtonCycle4";
            this.radioButtonCycle4.Size = new System.Drawing.Size(83, 16);
            this.radioButtonCycle4.TabIndex = 7;
            this.radioButtonCycle4.Text = "Real-Time";
            this.radioButtonCycle4.UseVisualStyleBackColor = true;
            this.radioButtonCycle4.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // radioButtonCycle3
            // 
            this.radioButtonCycle3.AutoSize = true;
            this.radioButtonCycle3.Location = new System.Drawing.Point(298, 20);
            this.radioButtonCycle3.Name = "radioButtonCycle3";
            this.radioButtonCycle3.Size = new System.Drawing.Size(68, 16);
            this.radioButtonCycle3.TabIndex = 6;
            this.radioButtonCycle3.Text = "Monthly";
            this.radioButtonCycle3.UseVisualStyleBackColor = true;
            this.radioButtonCycle3.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // radioButtonCycle2
            // 
            this.radioButtonCycle2.AutoSize = true;
            this.radioButtonCycle2.Location = new System.Drawing.Point(204, 20);
            this.radioButtonCycle2.Name = "radioButtonCycle2";
            this.radioButtonCycle2.Size = new System.Drawing.Size(63, 16);
            this.radioButtonCycle2.TabIndex = 5;
            this.radioButtonCycle2.Text = "Weekly";
            this.radioButtonCycle2.UseVisualStyleBackColor = true;
            this.radioButtonCycle2.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // radioButtonCycle1
            // 
            this.radioButtonCycle1.AutoSize = true;
            this.radioButtonCycle1.Location = new System.Drawing.Point(122, 20);
            this.radioButtonCycle1.Name = "radioButtonCycle1";
            this.radioButtonCycle1.Size = new System.Drawing.Size(51, 16);
            this.radioButtonCycle1.TabIndex = 4;
            this.radioButtonCycle1.Text = "Daily";
            this.radioButtonCycle1.UseVisualStyleBackColor = true;
            this.radioButtonCycle1.CheckedChanged += new System.EventHandler(this.radioButtonCycle_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBox_WhetherToAskUpdate);
            this.groupBox1.Location = new System.Drawing.Point(414, 192);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(372, 50);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Update Option";
            this.groupBox1.Visible = false;
            // 
            // checkBox_WhetherToAskUpdate
            // 
            this.checkBox_WhetherToAskUpdate.AutoSize = true;
            this.checkBox_WhetherToAskUpdate.Enabled = false;
            this.checkBox_WhetherToAskUpdate.Location = new System.Drawing.Point(18, 21);
            this.checkBox_WhetherToAskUpdate.Name = "checkBox_WhetherToAskUpdate";
            this.checkBox_WhetherToAskUpdate.Size = new System.Drawing.Size(224, 16);
            this.checkBox_WhetherToAskUpdate.TabIndex = 0;
            this.checkBox_WhetherToAskUpdate.Text = "Ask whenever update is necessary";
            this.checkBox_WhetherToAskUpdate.UseVisualStyleBackColor = true;
            this.checkBox_WhetherToAskUpdate.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox_UpdateServerPort);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.textBox_UpdateServerAddress);
            this.groupBox2.Location = new System.Drawing.Point(414, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(402, 103);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Update Server Setting";
            this.groupBox2.Visible = false;
            // 
            // textBox_UpdateServerPort
            // 
            this.textBox_UpdateServerPort.Enabled = false;
            this.textBox_UpdateServerPort.Location = new System.Drawing.Point(67, 64);
            this.textBox_UpdateServerPort.Name = "textBox_UpdateServerPort";
            this.textBox_UpdateServerPort.Size = new System.Drawing.Size(100, 21);
            this.textBox_UpdateServerPort.TabIndex = 4;
            this.textBox_UpdateServerPort.Text = "80";
            this.textBox_UpdateServerPort.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(9, 70);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(27, 12);
            this.label16.TabIndex = 3;
            this.label16.Text = "Port";
            this.label16.Visible = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 28);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(52, 12);
            this.label17.TabIndex = 2;
            this.label17.Text = "Address";
            this.label17.Visible = false;
            // 
            // textBox_UpdateServerAddress
            // 
            this.textBox_UpdateServerAddress.Enabled = false;
            this.textBox_UpdateServerAddress.Location = new System.Drawing.Point(67, 25);
            this.textBox_UpdateServerAddress.Name = "textBox_UpdateServerAddress";
            this.textBox_UpdateServerAddress.Size = new System.Drawing.Size(312, 21);
            this.textBox_UpdateServerAddress.TabIndex = 1;
            this.textBox_UpdateServerAddress.Visible = false;
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.BackColor = System.Drawing.Color.White;
            this.tabPageAbout.Controls.Add(this.pictureBox1);
            this.tabPageAbout.Controls.Add(this.label13);
            this.tabPageAbout.Controls.Add(this.CopyRightString);
            this.tabPageAbout.Controls.Add(this.VersionString);
            this.tabPageAbout.Location = new System.Drawing.Point(4, 22);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAbout.Size = new System.Drawing.Size(441, 248);
            this.tabPageAbout.TabIndex = 2;
            this.tabPageAbout.Text = "About";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(158, 39);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(120, 66);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(116, 122);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "버전";
            // 
            // CopyRightString
            // 
            this.CopyRightString.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.CopyRightString.AutoSize = true;
            this.CopyRightString.Font = new System.Drawing.Font("굴림", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.CopyRightString.Location = new System.Drawing.Point(97, 188);
            this.CopyRightString.Name = "CopyRightString";
            this.CopyRightString.Size = new System.Drawing.Size(8, 11);
            this.CopyRightString.TabIndex = 1;
            this.CopyRightString.Text = ".";
            // 
            // VersionString
            // 
            this.VersionString.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.VersionString.AutoSize = true;
            this.VersionString.Location = new System.Drawing.Point(166, 122);
            this.VersionString.Name = "VersionString";
            this.VersionString.Size = new System.Drawing.Size(80, 12);
            this.VersionString.TabIndex = 0;
            this.VersionString.Text = "VersionString";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_OK.Location = new System.Drawing.Point(12, 292);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(97, 27);
            this.button_OK.TabIndex = 27;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.Location = new System.Drawing.Point(115, 292);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(97, 27);
            this.buttonCancel.TabIndex = 27;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Location = new System.Drawing.Point(364, 292);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(97, 27);
            this.buttonApply.TabIndex = 27;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // MainApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 333);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.tabControlSetting);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 360);
            this.Name = "MainApp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VM Service Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainApp_FormClosing);
            this.Load += new System.EventHandler(this.MainApp_Load);
            this.Resize += new System.EventHandler(this.MainApp_Resize);
            this.tabControlSetting.ResumeLayout(false);
            this.tabPageVmg.ResumeLayout(false);
            this.tabPageVmg.PerformLayout();
            this.tabPageVmd.ResumeLayout(false);
            this.tabPageVmd.PerformLayout();
            this.tabPageUpdate.ResumeLayout(false);
            this.grpManual.ResumeLayout(false);
            this.grpCycle.ResumeLayout(false);
            this.grpCycle.PerformLayout();
            this.groupBoxTime.ResumeLayout(false);
            this.groupBoxCycle.ResumeLayout(false);
            this.groupBoxCycle.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
