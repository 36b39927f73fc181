namespace HAClientUi
{
    partial class HAClient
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
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button buttonUnregister;
        private System.Windows.Forms.Button buttonRegister;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TabPage VersionPage;
        private System.Windows.Forms.ListBox listBoxStatus;
        private System.Windows.Forms.Label labelHATitle2;
        private System.Windows.Forms.Label labelHATitle;
        private System.Windows.Forms.Label LabelVersionViewCopyright;
        private System.Windows.Forms.Label Label_Version_VersionValue;
        private System.Windows.Forms.Label LabelVersionViewVersion;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabPage PropertyPage;

        private System.Windows.Forms.Button button_Property_Save;
        private System.Windows.Forms.Button button_Property_Modify;
        private System.Windows.Forms.Button button_Property_Default;
        private System.Windows.Forms.TextBox textBox_Property_RecoveryFileType;
        private System.Windows.Forms.Label label_Property_RecoveryFileType;
        private System.Windows.Forms.NumericUpDown numericUpDown_Property_MinHardSize;
        private System.Windows.Forms.Label label_Property_MinHardSize;
        private System.Windows.Forms.NumericUpDown numericUpDown_Property_RecoveryCycle;
        private System.Windows.Forms.Label label_Property_RecoveryCycle;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox comboBox_Property_Language;
        private System.Windows.Forms.Label label_Property_Language;
        private System.Windows.Forms.TabPage DataRecoveryPage;
        private System.Windows.Forms.Button buttonLogClear;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView LoglistView;
        private System.Windows.Forms.Label labelDataRecoveryFileName;

        //DataRecoveryLogTabPage        
        private System.Windows.Forms.Button buttonDataRecoveryRetry;
        private System.Windows.Forms.Label labelDataRecoveryPercent;
        private System.Windows.Forms.Button buttonDataRecoveryCancel;
        private System.Windows.Forms.ProgressBar progressBarDataRecovery;
        private System.Windows.Forms.ListBox listBoxDataRecoveryLog;

        //TargetServicePage
        private System.Windows.Forms.TabPage TargetServicePage;
        
        private System.Windows.Forms.TextBox textBoxTargetAddress2;
        private System.Windows.Forms.TextBox textBoxTargetAddress;
        private System.Windows.Forms.Button buttonRemoveTargetService;
        private System.Windows.Forms.Button buttonAddTargetService;
        private System.Windows.Forms.CheckedListBox checkedListBoxTargetService;
        private System.Windows.Forms.Label labelTargetDetail;
        private System.Windows.Forms.Button buttonTarget2IPSelect;
        private System.Windows.Forms.Button buttonTarget1IPSelect;
        private System.Windows.Forms.ComboBox comboBoxTargetNetworkCard2;
        private System.Windows.Forms.Label labelTargetAddress2;
        private System.Windows.Forms.Label labelTargetNetworkCard2;
        private System.Windows.Forms.Label labelTargetSetting;
        private System.Windows.Forms.Label labelCautionWriteTargetIP;
        private System.Windows.Forms.ComboBox comboBoxTargetNetworkCard;
        private System.Windows.Forms.Label labelTargetAddress;
        private System.Windows.Forms.Label labelTargetNetworkCard;

        private System.Windows.Forms.TabPage SetupPage;

        private System.Windows.Forms.Label labelClientSetting;
        private System.Windows.Forms.ComboBox comboBoxClientAddress;
        private System.Windows.Forms.ComboBox comboBoxClientNetworkCard;
        private System.Windows.Forms.Label labelClientNetworkCard;
        private System.Windows.Forms.Label labelClientAddress;
        private System.Windows.Forms.PictureBox pictureBoxDisable;
        private System.Windows.Forms.PictureBox pictureBoxFakeActive;
        private System.Windows.Forms.PictureBox pictureBoxStandby;
        private System.Windows.Forms.PictureBox pictureBoxActive;
        private System.Windows.Forms.Label labelDisable;
        private System.Windows.Forms.Label labelFakeActive;
        private System.Windows.Forms.Label labelStandby;
        private System.Windows.Forms.Label labelActive;
        private System.Windows.Forms.Label labelColorIndex;
        private System.Windows.Forms.Label labelStatusTitle;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.TabControl ClientTab;

        private System.Windows.Forms.Button buttonStatus;
        private System.Windows.Forms.Label labelSRService;
        private System.Windows.Forms.Label labelForStart;
        private System.Windows.Forms.GroupBox groupBoxAgent;

        private System.Windows.Forms.GroupBox groupBoxTargetService;
        private System.Windows.Forms.LinkLabel linkLabelFolderPath;
        private System.Windows.Forms.LinkLabel linkLabelReplication;
        private System.Windows.Forms.LinkLabel linkLabelTargetService;
        private System.Windows.Forms.ListView listViewTargetService;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_TargetList;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openTheFileToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxRepair;
        private System.Windows.Forms.Label labelRepair;
        private System.Windows.Forms.PictureBox pictureBoxWaiting;
        private System.Windows.Forms.Label labelWaiting;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.PictureBox pictureBoxBackground;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button buttonConnectServer;
        private System.Windows.Forms.TextBox textBoxServerPassword;
        private System.Windows.Forms.Label labelRequestInputPW;
        private System.Windows.Forms.Label labelServerPort;
        private System.Windows.Forms.TextBox textBoxServerPort;
        private System.Windows.Forms.TextBox textBoxServerAddress;
        private System.Windows.Forms.Label labelServerPassword;
        private System.Windows.Forms.Label labelServerSetting;
        private System.Windows.Forms.Label labelServerAddress;

        private System.Windows.Forms.GroupBox groupBoxClientMode;
        private System.Windows.Forms.RadioButton radioButtonStandby;
        private System.Windows.Forms.RadioButton radioButtonActive;
        private System.Windows.Forms.Label labelClientMode;

        private System.Windows.Forms.DataGridView dataGridViewIPTable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonExpand;
        private System.Windows.Forms.DataGridViewTextBoxColumn NIC1;
        private System.Windows.Forms.DataGridViewTextBoxColumn IP;
        private System.Windows.Forms.DataGridViewButtonColumn AddIP;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Heartbeat;
        private System.Windows.Forms.DataGridViewCheckBoxColumn VirtualIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label_TS2;
        private System.Windows.Forms.Label label_TS1;
        private System.Windows.Forms.Label label_X2;
        private System.Windows.Forms.Label label_X1;
        private System.Windows.Forms.GroupBox groupBox_Experiment;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkBoxCPUCheck;
        private System.Windows.Forms.TextBox textBoxCPULoad;
        private System.Windows.Forms.TextBox textBoxLoadSec;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8; 
    }
}
