/*
 * Lets the user choose how the client reaches its server: Auto picks a device found by a multicast
 * scan, Manual takes a typed or picked IP and port, and DDNS stores a name that is resolved later.
 * The constructor and the Shown handler load the address, port, DDNS name and mode from the
 * "COMMON" registry values, and Shown then starts the scan. Scan results come in through OnEvent
 * and AutoScanCallBack, which moves them onto the UI thread and adds each new device as a row of
 * the list view. The combo index is saved as SMSelectedType on every change, and closing the form
 * writes SMAddress, SMPort and SMDDNS. Callers then read the result back through GetServerIP and
 * GetServerPort, which resolve the DDNS name in DDNS mode and otherwise fall back to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.ServiceProcess;

using CommonLib;
using CustomControls;
using CommonCustomControlLib;

namespace CommonMessageForms
{
	/// <summary>
	/// RemoteServerSetForm에 대한 요약 설명입니다.
	/// </summary>
	public class RemoteServerSetForm : BaseForm
	{
		/// <summary>
		/// Last accepted server address; also overwritten by GetIPFromReg and by scan results whose
		/// MAC belongs to this machine.
		/// </summary>
		private string m_strIP;
		/// <summary>
		/// Last accepted server port; SetIPPort persists this value, not the text box.
		/// </summary>
		private uint m_nPort;
		private CustomControls.CustomButtonEx OkBtn;
		private System.Windows.Forms.Label PortLabel;
		private System.Windows.Forms.Label IPLabel;
		/// <summary>
		/// Assigned only in the constructor; GetServerMode returns it.
		/// </summary>
		private bool m_bLocalMode;
		/// <summary>
		/// Created lazily by InitZeroConf; StartAutoScan, Refresh_Click and the FormClosed handler
		/// expect it to be non-null.
		/// </summary>
		public CommonLib.AutoScanClient m_AutoScan;
		/// <summary>
		/// Cleared on OK and by ClearApplyPwdChange; IsApplyPwdChange reports it.
		/// </summary>
		private bool m_bExcutePwdChange;
		private bool m_bMulticast;
		private CommonCustomControlLib.DataListViewEx m_dataListViewIPPorts;
		private CommonCustomControlLib.CustomTextBoxEx PortTextBox;
        private CommonCustomControlLib.CustomIPInputBoxEx IpTextBox;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// MAC addresses of this machine, captured once at construction for AutoScanCallBack.
		/// </summary>
		protected List<string> macAddresses;
		/// <summary>
		/// Guards list view access. Monitor locks are re-entrant, so nested calls such as
		/// ControlCbBoxSelectZeroConf into ControlZeroConfAuto into SelectDataListIndex re-take it
		/// on the same thread without blocking.
		/// </summary>
		private object thisLock = new object();
		/// <summary>
		/// Used to re-enter AutoScanCallBack on the UI thread.
		/// </summary>
		private delegate void DeleAutoScanCallBack(CommonLib.Control.DeviceIpScan ipScan);
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox StandaloneChk;
		private Language m_language;
		/// <summary>
		/// Devices already shown in the list, used to drop duplicates by MAC plus IP; StartAutoScan
		/// clears it together with the list so the two stay in step.
		/// </summary>
		private List<CommonLib.Control.DeviceIpScan> m_lstDeviceIpScan = new List<CommonLib.Control.DeviceIpScan>();
        private CustomControls.CustomButtonEx m_btnRefreshList;
		/// <summary>
		/// False while ControlZeroConfAuto fills the IP box, so IpTextBox_OnClickIPTextBox does not
		/// clear the row it just selected.
		/// </summary>
		private bool m_bApplyClick = true;
        private CommonCustomControlLib.CustomTextBoxEx m_txtBoxDDNS;
        private System.Windows.Forms.Label m_lblDDNS;
		/// <summary>
		/// Set only by OK in DDNS mode; while empty, GetDDNS reads the registry instead.
		/// </summary>
		private string m_strDDNS = "";
		private int m_nSelectedType = -1;
		/// <summary>
		/// Items 0 Auto, 1 Manual, 2 DDNS; the selected index is what is stored as SMSelectedType
		/// and compared everywhere as 0, 1 or 2.
		/// </summary>
		private System.Windows.Forms.ComboBox m_cbBoxSelectZeroConf;

        public RemoteServerSetForm(string strIP, uint nPort, bool bLocal, bool bMulticast)
		{
            macAddresses = CommonLib.CommUtil.GetMacAddressList();
			if( strIP.Length == 0 ) //default
			{
				strIP = "127.0.0.1";
			}
			if( nPort == 0 ) //default
			{
                nPort = 9999;
			}

			m_strIP = strIP;
			m_nPort = nPort;
			m_bMulticast = bMulticast;
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

            /* Setting Font */
            OkBtn.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            // InitializeComponent must run first, because it creates the controls whose fonts are
            // set here.
            PortLabel.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            IPLabel.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            PortTextBox.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            IpTextBox.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            groupBox1.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            m_lblDDNS.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
            m_txtBoxDDNS.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);
			m_dataListViewIPPorts.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(129)));
            m_btnRefreshList.Font = new System.Drawing.Font(CommonLib.CommUtil.GetDefaultFont(), 9);

            PortTextBox.Text = string.Format("{0}", nPort);
            IpTextBox.Text = m_strIP;

            // 레지스트리에서 주소 가져오기
            string strDDNS = "";
            // When the stored DDNS name is empty, an empty SMDDNS value is written back and the
            // DDNS box is left blank.
            strDDNS = CommUtil.GetRegValueEx("COMMON", "SMDDNS");
            if (strDDNS == "")
            {
                CommUtil.SetRegValueEx("COMMON", "SMDDNS", "");
                m_txtBoxDDNS.Text = "";
            }
            else
            {
                m_txtBoxDDNS.Text = strDDNS;
            }
            // m_strIP is taken from what the IP box now holds rather than from the argument.
            m_strIP = IpTextBox.Text;

			m_bLocalMode = false;

			string strDefaultFont = CommonLib.CommUtil.GetDefaultFont();
			this.Font = new System.Drawing.Font(strDefaultFont, 9, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(129)) );
			
			m_language = Language.GetInstance();
			this.OkBtn.Text = m_language.GetText("IDS_CMS_OK");
			this.PortLabel.Text = m_language.GetText("IDS_CMS_PORT_NUMBER");
			this.IPLabel.Text = m_language.GetText("IDS_CMS_IP_ADDRESS");
            this.Text = m_language.GetText("IDS_CMS_TAB_SETTINGS");
            
			this.groupBox1.Text = m_language.GetText("IDS_CMS_SERVER_INFO");
            
            this.m_btnRefreshList.Text = m_language.GetText("IDS_CMS_REFRESH");
			this.StandaloneChk.Text   = m_language.GetText("IDS_CMS_STANDALONE");

            InitLocation();
            // Wired only after the port box has been filled, so the constructor's own assignment
            // does not run the range check.
            PortTextBox.TextChanged += new System.EventHandler(PortTextBox_TextChanged);
            // Passing true builds the list columns and click handler once. Shown later calls
            // InitZeroConf(false) only if m_AutoScan is still null.
            InitZeroConf(true);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 사용된 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteServerSetForm));
            this.OkBtn = new CustomControls.CustomButtonEx();
            this.PortLabel = new System.Windows.Forms.Label();
            this.IPLabel = new System.Windows.Forms.Label();
            this.PortTextBox = new CommonCustomControlLib.CustomTextBoxEx();
            this.IpTextBox = new CommonCustomControlLib.CustomIPInputBoxEx();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lblDDNS = new System.Windows.Forms.Label();
            this.m_txtBoxDDNS = new CommonCustomControlLib.CustomTextBoxEx();
            this.StandaloneChk = new System.Windows.Forms.CheckBox();
            this.m_dataListViewIPPorts = new CommonCustomControlLib.DataListViewEx();
            this.m_btnRefreshList = new CustomControls.CustomButtonEx();
            this.m_cbBoxSelectZeroConf = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleBar
            // 
            this.titleBar.Location = new System.Drawing.Point(0, 1);
            this.titleBar.Size = new System.Drawing.Size(364, 33);
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.OkBtn.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("OkBtn.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("OkBtn.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("OkBtn.BackgroundImageSet2")))};
            this.OkBtn.bMultiLine = false;
            this.OkBtn.ButtonState = CustomControls.CustomButtonExState.Normal;
            this.OkBtn.ButtonToggled = false;
            this.OkBtn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.OkBtn.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
            this.OkBtn.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.OkBtn.IconImageSet = null;
            this.OkBtn.Location = new System.Drawing.Point(0, 0);
            this.OkBtn.ManualStateChange = false;
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.OkBtn.Size = new System.Drawing.Size(110, 25);
            this.OkBtn.Style = CustomControls.CustomButtonExStyle.Type03;
            this.OkBtn.TabIndex = 14;
            this.OkBtn.Text = "Ok";
            this.OkBtn.TextBounds = new System.Drawing.Rectangle(33, 6, 20, 12);
            this.OkBtn.ToolTipText = "";
            this.OkBtn.TransparentColor = System.Drawing.Color.Empty;
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.UsingTextShadow = false;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // PortLabel
            // 
            this.PortLabel.AutoSize = true;
            this.PortLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.PortLabel.Location = new System.Drawing.Point(10, 73);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new System.Drawing.Size(30, 14);
            this.PortLabel.TabIndex = 18;
            this.PortLabel.Text = "Port";
            // 
            // IPLabel
            // 
            this.IPLabel.AutoSize = true;
            this.IPLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.IPLabel.Location = new System.Drawing.Point(10, 38);
            this.IPLabel.Name = "IPLabel";
            this.IPLabel.Size = new System.Drawing.Size(65, 14);
            this.IPLabel.TabIndex = 17;
            this.IPLabel.Text = "IP Address";
            // 
            // PortTextBox
            // 
            this.PortTextBox.BackAlpha = 255;
            this.PortTextBox.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("PortTextBox.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("PortTextBox.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("PortTextBox.BackgroundImageSet2"))),
        null};
            this.PortTextBox.CharacterSet = "0123456789";
            this.PortTextBox.Font = new System.Drawing.Font("Tahoma", 9F);
            this.PortTextBox.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.PortTextBox.HorizontalMargin = 3;
            this.PortTextBox.Location = new System.Drawing.Point(115, 68);
            this.PortTextBox.MaxLength = 5;
            this.PortTextBox.MultiLine = false;
            this.PortTextBox.Name = "PortTextBox";
            this.PortTextBox.PasswordChar = '\0';
            this.PortTextBox.ReadOnly = false;
            this.PortTextBox.ShortcutsEnabled = true;
            this.PortTextBox.Size = new System.Drawing.Size(192, 27);
            this.PortTextBox.Style = CustomControls.CustomTextBoxExStyle.Type03;
            this.PortTextBox.TabIndex = 16;
            this.PortTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.PortTextBox.UpperCaseOnly = false;
            this.PortTextBox.UseSystemPasswordChar = false;
            // 
            // IpTextBox
            // 
            this.IpTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.IpTextBox.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("IpTextBox.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("IpTextBox.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("IpTextBox.BackgroundImageSet2"))),
        null};
            this.IpTextBox.Font = new System.Drawing.Font("Tahoma", 9F);
            this.IpTextBox.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.IpTextBox.Location = new System.Drawing.Point(116, 30);
            this.IpTextBox.Name = "IpTextBox";
            this.IpTextBox.Size = new System.Drawing.Size(192, 27);
            this.IpTextBox.Style = CustomControls.CustomTextBoxExStyle.Type03;
            this.IpTextBox.TabIndex = 15;
            this.IpTextBox.Text = "...";
            this.IpTextBox.OnClickIPTextBox += new System.EventHandler(this.IpTextBox_OnClickIPTextBox);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.groupBox1.Controls.Add(this.m_lblDDNS);
            this.groupBox1.Controls.Add(this.m_txtBoxDDNS);
            this.groupBox1.Controls.Add(this.StandaloneChk);
            this.groupBox1.Controls.Add(this.PortLabel);
            this.groupBox1.Controls.Add(this.IPLabel);
            this.groupBox1.Controls.Add(this.PortTextBox);
            this.groupBox1.Controls.Add(this.IpTextBox);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.groupBox1.Location = new System.Drawing.Point(11, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(339, 103);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // m_lblDDNS
            // 
            this.m_lblDDNS.AutoSize = true;
            this.m_lblDDNS.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_lblDDNS.Location = new System.Drawing.Point(10, 30);
            this.m_lblDDNS.Name = "m_lblDDNS";
            this.m_lblDDNS.Size = new System.Drawing.Size(38, 14);
            this.m_lblDDNS.TabIndex = 20;
            this.m_lblDDNS.Text = "DDNS";
            // 
            // m_txtBoxDDNS
            // 
            this.m_txtBoxDDNS.BackAlpha = 255;
            this.m_txtBoxDDNS.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("m_txtBoxDDNS.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("m_txtBoxDDNS.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("m_txtBoxDDNS.BackgroundImageSet2"))),
        null};
            this.m_txtBoxDDNS.CharacterSet = "";
            this.m_txtBoxDDNS.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_txtBoxDDNS.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black,
        System.Drawing.Color.Black};
            this.m_txtBoxDDNS.HorizontalMargin = 3;
            this.m_txtBoxDDNS.Location = new System.Drawing.Point(116, 25);
            this.m_txtBoxDDNS.MaxLength = 50000;
            this.m_txtBoxDDNS.MultiLine = false;
            this.m_txtBoxDDNS.Name = "m_txtBoxDDNS";
            this.m_txtBoxDDNS.PasswordChar = '\0';
            this.m_txtBoxDDNS.ReadOnly = false;
            this.m_txtBoxDDNS.ShortcutsEnabled = true;
            this.m_txtBoxDDNS.Size = new System.Drawing.Size(192, 27);
            this.m_txtBoxDDNS.Style = CustomControls.CustomTextBoxExStyle.Type03;
            this.m_txtBoxDDNS.TabIndex = 17;
            this.m_txtBoxDDNS.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDDNS.UpperCaseOnly = false;
            this.m_txtBoxDDNS.UseSystemPasswordChar = false;
            // 
            // StandaloneChk
            // 
            this.StandaloneChk.AutoSize = true;
            this.StandaloneChk.Location = new System.Drawing.Point(11, 16);
            this.StandaloneChk.Name = "StandaloneChk";
            this.StandaloneChk.Size = new System.Drawing.Size(87, 18);
            this.StandaloneChk.TabIndex = 19;
            this.StandaloneChk.Text = "Standalone";
            this.StandaloneChk.UseVisualStyleBackColor = true;
            this.StandaloneChk.Visible = false;
            this.StandaloneChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.StandaloneChk_MouseClick);
            // 
            // m_dataListViewIPPorts
            // 
            this.m_dataListViewIPPorts.AbleSelectEmptyCell = false;
            this.m_dataListViewIPPorts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(49)))), ((int)(((byte)(49)))));
            this.m_dataListViewIPPorts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_dataListViewIPPorts.DateFormatType = CommonLib.DATE_FORMAT_TYPE.DATE_FORMAT_TYPE_YYYYMMDD;
            this.m_dataListViewIPPorts.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.m_dataListViewIPPorts.FontSize = 8F;
            this.m_dataListViewIPPorts.IsAbleChoiceSelect = false;
            this.m_dataListViewIPPorts.IsAbleSelect = true;
            this.m_dataListViewIPPorts.Location = new System.Drawing.Point(12, 177);
            this.m_dataListViewIPPorts.Name = "m_dataListViewIPPorts";
            this.m_dataListViewIPPorts.Size = new System.Drawing.Size(338, 153);
            this.m_dataListViewIPPorts.TabIndex = 25;
            this.m_dataListViewIPPorts.TimeFormatType = CommonLib.TIME_FORMAT_TYPE.TIME_FORMAT_TYPE_24HR;
            // 
            // m_btnRefreshList
            // 
            this.m_btnRefreshList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnRefreshList.BackgroundImageSet = new System.Drawing.Image[] {
        ((System.Drawing.Image)(resources.GetObject("m_btnRefreshList.BackgroundImageSet"))),
        ((System.Drawing.Image)(resources.GetObject("m_btnRefreshList.BackgroundImageSet1"))),
        ((System.Drawing.Image)(resources.GetObject("m_btnRefreshList.BackgroundImageSet2")))};
            this.m_btnRefreshList.bMultiLine = false;
            this.m_btnRefreshList.ButtonState = CustomControls.CustomButtonExState.Normal;
            this.m_btnRefreshList.ButtonToggled = false;
            this.m_btnRefreshList.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_btnRefreshList.ForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))))};
            this.m_btnRefreshList.IconBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.m_btnRefreshList.IconImageSet = null;
            this.m_btnRefreshList.Location = new System.Drawing.Point(0, 0);
            this.m_btnRefreshList.ManualStateChange = false;
            this.m_btnRefreshList.Name = "m_btnRefreshList";
            this.m_btnRefreshList.ShadowForeColorSet = new System.Drawing.Color[] {
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty,
        System.Drawing.Color.Empty};
            this.m_btnRefreshList.Size = new System.Drawing.Size(110, 25);
            this.m_btnRefreshList.Style = CustomControls.CustomButtonExStyle.Type03;
            this.m_btnRefreshList.TabIndex = 27;
            this.m_btnRefreshList.Text = "다국어 적용";
            this.m_btnRefreshList.TextBounds = new System.Drawing.Rectangle(17, 5, 75, 15);
            this.m_btnRefreshList.ToolTipText = "";
            this.m_btnRefreshList.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnRefreshList.UseVisualStyleBackColor = true;
            this.m_btnRefreshList.UsingTextShadow = false;
            this.m_btnRefreshList.Click += new System.EventHandler(this.Refresh_Click);
            // 
            // m_cbBoxSelectZeroConf
            // 
            this.m_cbBoxSelectZeroConf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.m_cbBoxSelectZeroConf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbBoxSelectZeroConf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbBoxSelectZeroConf.FormattingEnabled = true;
            this.m_cbBoxSelectZeroConf.Items.AddRange(new object[] {
            "Auto",
            "Manual",
            "DDNS"});
            this.m_cbBoxSelectZeroConf.Location = new System.Drawing.Point(227, 40);
            this.m_cbBoxSelectZeroConf.Name = "m_cbBoxSelectZeroConf";
            this.m_cbBoxSelectZeroConf.Size = new System.Drawing.Size(121, 20);
            this.m_cbBoxSelectZeroConf.TabIndex = 28;
            this.m_cbBoxSelectZeroConf.SelectedIndexChanged += new System.EventHandler(this.CbBoxZeroConf_SelectionChanged);
            // 
            // RemoteServerSetForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(364, 407);
            this.Controls.Add(this.m_cbBoxSelectZeroConf);
            this.Controls.Add(this.m_btnRefreshList);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_dataListViewIPPorts);
            this.Name = "RemoteServerSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RemoteServerSetForm";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RemoteServerForm_FormClosed);
            this.Shown += new System.EventHandler(this.RemoteServerSetForm_Shown);
            this.Controls.SetChildIndex(this.m_dataListViewIPPorts, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.OkBtn, 0);
            this.Controls.SetChildIndex(this.titleBar, 0);
            this.Controls.SetChildIndex(this.m_btnRefreshList, 0);
            this.Controls.SetChildIndex(this.m_cbBoxSelectZeroConf, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		#endregion

		void RemoteServerSetForm_Load(object sender, EventArgs e)
		{
			CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
		}
		#region AutoScan
		/// <summary>
		/// Clears the rows and the duplicate list before starting, so a refresh rebuilds the list
		/// from scratch.
		/// </summary>
		public void StartAutoScan()
		{
			m_dataListViewIPPorts.Clear();
			m_lstDeviceIpScan.Clear();
			this.m_AutoScan.Start(CHANNEL_TYPE.TYPE_MULTICAST, 5000);
		}

		/// <summary>
		/// May be called off the UI thread. In that case it calls itself synchronously through
		/// Invoke and returns, so the rest always runs on the UI thread. A null scan result changes
		/// nothing.
		/// </summary>
		private void AutoScanCallBack(CommonLib.Control.DeviceIpScan ipScan)
		{
			if(InvokeRequired == true)
			{
				DeleAutoScanCallBack cb = new DeleAutoScanCallBack(AutoScanCallBack);
				Invoke(cb, new object[]{ipScan});
				return;
			}
			string ip = "";
			string port = "";
			string mac = "";
			if (ipScan != null)
			{
				ip = ipScan.m_strIPAddress;
				port = ipScan.m_nPort.ToString();
				mac = ipScan.m_strMACAddress;
				bool bMatchItem = false;

				// A device already listed with the same MAC and IP is not added again, even if its
				// port differs.
				for (int i = 0; i < m_lstDeviceIpScan.Count; i++)
				{
					if (m_lstDeviceIpScan[i].m_strMACAddress == mac &&
						m_lstDeviceIpScan[i].m_strIPAddress == ip)
					{
						bMatchItem = true;
						break;
					}
				}
                // Any stored entry whose MAC is one of this machine's fills the IP box, and the
                // last such entry wins. The new entry is added only afterwards, so its own match
                // is applied on the next callback.
                for (int i = 0; i < m_lstDeviceIpScan.Count; i++)
                {
                    if (macAddresses.Exists(delegate(string m){ return m.Equals(m_lstDeviceIpScan[i].m_strMACAddress); }))
                    {
                        m_strIP = m_lstDeviceIpScan[i].m_strIPAddress;
                        this.IpTextBox.Text = m_strIP;
                    }
                }
				if (!bMatchItem)
				{
					m_lstDeviceIpScan.Add(ipScan);
					// Cell order IP, port, MAC matches the columns from InitZeroConf and the
					// indexes read by the Select helpers.
					object[] rowdata = new object[] { ip, port, mac };
					lock (thisLock)
					{
						m_dataListViewIPPorts.Insert(rowdata, null, true);
					}
				}

			}

		}

		#endregion

		/// <summary>
		/// The box accepts only digits up to five characters, so this clears values from 65536 to
		/// 99999; for example "70000" becomes "".
		/// </summary>
		private void PortTextBox_TextChanged(object sender, EventArgs e)
		{
			if (PortTextBox.Text != null && PortTextBox.Text.Length>0)
			{
				uint nPortNumber = uint.Parse(PortTextBox.Text);
				if (nPortNumber < 0 || nPortNumber > 65535)
				{
					PortTextBox.Text = "";
				}
			}
		}

		#region member
		/// <summary>
		/// Copies IP and port from the Tags of cells 0 and 1. A row missing either Tag, such as an
		/// empty row, clears both boxes.
		/// </summary>
		private void DataListView_CellMouseClick(Object sender, DataGridViewCellMouseEventArgs e)
		{
			lock (thisLock)
			{
				DataGridViewRow dataGridViewRow = m_dataListViewIPPorts.GetCurrentRow;
				m_dataListViewIPPorts.AbleSelectEmptyCell = true;
				if (dataGridViewRow.Cells[0].Tag != null &&
					dataGridViewRow.Cells[1].Tag != null)
				{
					this.IpTextBox.Text = dataGridViewRow.Cells[0].Tag.ToString();
					this.PortTextBox.Text = dataGridViewRow.Cells[1].Tag.ToString();
				}
				else
				{
					this.IpTextBox.Text = "";
					this.PortTextBox.Text = "";
				}
			}
		}
		/// <summary>
		/// Registered as the scan client's event handler. Only the first data item is used, and 0
		/// is returned in every case.
		/// </summary>
		int OnEvent(EventObj EvtObj)
		{
			if (EvtObj.m_lstData.Count == 0)
			{
				return 0;
			}
			CommonLib.Control.DeviceIpScan ipScan = (CommonLib.Control.DeviceIpScan)EvtObj.m_lstData[0];
			AutoScanCallBack(ipScan);

			return 0;
		}
		/// <summary>
		/// isInit is true only from the constructor. Assigning SelectedIndex raises
		/// SelectedIndexChanged when the index changes, which runs ControlCbBoxSelectZeroConf(true)
		/// before the explicit call with false below. A stored value above 2 makes that assignment
		/// throw.
		/// </summary>
		public void InitZeroConf(bool isInit)
		{
			if (isInit)
			{
				lock (thisLock)
				{
					this.m_dataListViewIPPorts.m_bUseColumnHeaderMouseClick = true;
					m_dataListViewIPPorts.AddCellMouseClickEventHandler(new DataGridViewCellMouseEventHandler(DataListView_CellMouseClick));//add handler
					m_dataListViewIPPorts.DataListViewStyle = CommonCustomControlLib.DataListViewEx.DATALISTVIEW_STYLE.STYLE_1;
					m_dataListViewIPPorts.InsertTextBoxColumn("Address", 130, true);
					m_dataListViewIPPorts.InsertTextBoxColumn("Port", 40, true);
					m_dataListViewIPPorts.InsertTextBoxColumn("MAC", 120, true);
					m_dataListViewIPPorts.EndInsertColumn();
				}
			}
			if (m_AutoScan == null)
			{
				m_AutoScan = new CommonLib.AutoScanClient();
				m_AutoScan.OnEvent = new CommonLib.IManager.DeleOnEvent(this.OnEvent);
			}
			
			int nSelectedType = CommUtil.GetRegIntValueEx("COMMON", "SMSelectedType");
			if (nSelectedType == 0)
			{
				CommUtil.SetRegValueEx("COMMON", "SMSelectedType", "0");
			}
			this.m_cbBoxSelectZeroConf.SelectedIndex = nSelectedType;
			m_nSelectedType = nSelectedType;
			ControlCbBoxSelectZeroConf(false);
			if (isInit)
			{
				// At start-up in DDNS mode the IP and port are blanked, so no stale address is
				// shown or saved.
				if (nSelectedType == 2)
				{
					m_strIP = "";
					m_nPort = 0;
					this.IpTextBox.Text = "";
					this.PortTextBox.Text = "";
				}
			}
			
			// Auto disables the list; Manual and DDNS enable it, the same rule
			// ControlCbBoxSelectZeroConf applies.
			lock (thisLock)
			{
				if (m_cbBoxSelectZeroConf.SelectedIndex == 0)
				{
					m_dataListViewIPPorts.Enabled = false;
				}
				else if (m_cbBoxSelectZeroConf.SelectedIndex == 1)
				{
					this.m_dataListViewIPPorts.Enabled = true;
				}
				else 
				{
					this.m_dataListViewIPPorts.Enabled = true;
				}
			}
			
		}

		/// <summary>
		/// Places the refresh button under the list's right edge with a 7-pixel gap, then centres
		/// OK 10 pixels below it. The second pair of assignments decides the final positions. With
		/// the designer sizes, refresh lands at X 12+338-110=240, Y 177+153+7=337, and OK at Y
		/// 337+25+10=372.
		/// </summary>
		private void InitLocation()
		{
			this.TitleText = m_language.GetText("IDS_CMS_SETUP");
			int okbtnPositionX = this.Width / 2 - OkBtn.Width / 2;
			m_btnRefreshList.Location = new Point(m_dataListViewIPPorts.Location.X + m_dataListViewIPPorts.Width - m_btnRefreshList.Width, m_dataListViewIPPorts.Location.Y + m_dataListViewIPPorts.Height + 7);
			OkBtn.Location = new System.Drawing.Point(okbtnPositionX,
											groupBox1.Location.Y + groupBox1.Height + 10);
			m_btnRefreshList.Location = new Point(m_dataListViewIPPorts.Location.X + m_dataListViewIPPorts.Width - m_btnRefreshList.Width, m_dataListViewIPPorts.Location.Y + m_dataListViewIPPorts.Height + 7);
			OkBtn.Location = new System.Drawing.Point(okbtnPositionX,
											m_btnRefreshList.Location.Y + m_btnRefreshList.Height + 10);
		}
		/// <summary>
		/// In DDNS mode only a non-empty DDNS name is needed, and the IP and port are left as they
		/// are. In the other modes the IP, then the port, are checked before anything is saved.
		/// </summary>
		private void OkBtn_Click(object sender, EventArgs e)
		{
			if (m_cbBoxSelectZeroConf.SelectedIndex == 2)
			{
				if (m_txtBoxDDNS.Text == "")
				{
					OneBtnForm form = new OneBtnForm(m_language.GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.WARNING_ERROR, Screen.FromControl(this));
					form.MessageText = m_language.GetText("IDS_CMS_PLZ_INSERT_DDNS");
					form.ShowDialog();
					return;
				}
				m_strDDNS = m_txtBoxDDNS.Text;
			}
			else
			{
				if ((this.IpTextBox.Text.Contains("...") || this.IpTextBox.Text.Contains("..")) ||
				(this.IpTextBox.Text[this.IpTextBox.Text.Length - 1].Equals('.') || this.IpTextBox.Text[0].Equals('.')))
				{
					OneBtnForm form = new OneBtnForm(m_language.GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.WARNING_ERROR, Screen.FromControl(this));
					form.MessageText = m_language.GetText("IDS_CMS_MSG_EMPTY_IP");
					form.ShowDialog();
					return;
				}
				else
				{
					if (this.IpTextBox.Text.Length > 0)
					{
						m_strIP = this.IpTextBox.Text;
					}
					else
					{
						m_strIP = "";
					}
				}

				if (this.PortTextBox.Text.Length > 0)
				{
					string strnPort = this.PortTextBox.Text.ToString();
					int portNum = 0;

					if (Int32.TryParse(strnPort, out portNum))
					{
						// An out-of-range or unparsable port silently restores the last accepted
						// port and keeps the form open.
						if (portNum > 65535)
						{
                            PortTextBox.Text = m_nPort.ToString();
							return;
						}
						m_nPort = Convert.ToUInt32(portNum);
					}
					else
					{
                        PortTextBox.Text = m_nPort.ToString();
						return;
					}
				}
				else
				{
                    PortTextBox.Text = m_nPort.ToString();
					string messageText = m_language.GetText("IDS_CMS_MSG_EMPTY_PORT_NUMBER");
					OneBtnForm form = new OneBtnForm(m_language.GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.WARNING_ERROR, Screen.FromControl(this));
					form.MessageText = messageText;
					form.ShowDialog();
					return;
				}
				lock (thisLock)
				{
					m_dataListViewIPPorts.Clear();
				}
			}
            // DialogResult is set before Close so the ShowDialog caller sees OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
			m_bExcutePwdChange = false;
			SetIPPort();
			this.Close();
		}
		/// <summary>
		/// The DDNS value comes from GetDDNS, so when no new name was accepted the current registry
		/// value is written back unchanged.
		/// </summary>
		private void SetIPPort()
		{
			CommUtil.SetRegValueEx("COMMON", "SMAddress", m_strIP);
			CommUtil.SetRegValueEx("COMMON", "SMPort", m_nPort.ToString());
			CommUtil.SetRegValueEx("COMMON", "SMDDNS", GetDDNS());
		}
		/// <summary>
		/// Runs the same IP check as OK, with no DDNS branch. An empty port is stored as 0, and the
		/// values are saved whatever mode is selected.
		/// </summary>
		public override void CloseTitleByEnter()
		{
			if ((this.IpTextBox.Text.Contains("...") || this.IpTextBox.Text.Contains("..")) ||
				(this.IpTextBox.Text[this.IpTextBox.Text.Length - 1].Equals('.') || this.IpTextBox.Text[0].Equals('.')))
			{
				OneBtnForm form = new OneBtnForm(m_language.GetText("IDS_CMS_WARNING"), MSG_IMAGE_TYPE.WARNING_ERROR, Screen.FromControl(this));
				form.MessageText = m_language.GetText("IDS_CMS_MSG_EMPTY_IP");
				form.ShowDialog();
				return;
			}
			else
			{
				if (this.IpTextBox.Text.Length > 0)
				{
					m_strIP = this.IpTextBox.Text;
				}
				else
				{
					m_strIP = "";
				}
			}

			if (this.PortTextBox.Text.Length > 0)
			{
				string strnPort = this.PortTextBox.Text.ToString();
				Convert.ToUInt32(strnPort);
				m_nPort = Convert.ToUInt32(strnPort);
			}
			else
			{
				m_nPort = 0;
			}
			lock (thisLock)
			{
				m_dataListViewIPPorts.Clear();
			}
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
			SetIPPort();
			this.Close();
		}

		public string GetDDNS() 
		{
			if(m_strDDNS == "")
			{
				string ddns = "";
				ddns = CommUtil.GetRegValueEx("COMMON", "SMDDNS");
				return ddns;
			}
			else
			{
				return m_strDDNS;
			}
		}

		/// <summary>
		/// Reads the registry, not the combo; ControlCbBoxSelectZeroConf writes it on every change,
		/// which keeps the two in step.
		/// </summary>
		public int GetSelectedType() 
		{
			return CommUtil.GetRegIntValueEx("COMMON", "SMSelectedType");
		}

		public string GetServerIP()
		{
			if (GetSelectedType() == 2)
			{
				try
				{
					string strRetIP = "";
					if (m_txtBoxDDNS.Text == null)
					{
						return GetIPFromReg();
					}
					if (m_txtBoxDDNS.Text.Length == 0)
					{
						return GetIPFromReg();
					}
					
					string strDDNS = CommonLib.DalbeRexDDNS.GetDDNSServerName();
					string strAddress = "";
					if( m_txtBoxDDNS.Text.Contains(strDDNS) )
					{
						strDDNS = "http://" + strDDNS + "/";
						strAddress = m_txtBoxDDNS.Text.Replace(strDDNS, "");
					}
					else
					{
						strAddress = m_txtBoxDDNS.Text;
					}
					
					CommonLib.DalbeRexInfo cDalbeRexInfo = CommonLib.DalbeRexDDNS.GetAddress(7016, strAddress.Trim());
					if (cDalbeRexInfo == null)
					{
						return GetIPFromReg();
					}
					if (cDalbeRexInfo.Address == null)
					{
						return GetIPFromReg();
					}

					strRetIP = cDalbeRexInfo.Address;
					return strRetIP;
				}
				catch (System.Exception)
				{
					return GetIPFromReg();
				}
			}
			else
			{
				return GetIPFromReg();
			}
		}

		/// <summary>
		/// Empty becomes 127.0.0.1. Both branches return the same value and leave m_strIP equal to
		/// it.
		/// </summary>
		private string GetIPFromReg()
		{
			string strRetIP = "";
			strRetIP = CommUtil.GetRegValueEx("COMMON", "SMAddress");
			if (strRetIP == "")
			{
				strRetIP = "127.0.0.1";
			}
			if(strRetIP.Equals(this.m_strIP))
			{
				return strRetIP;
			}
			else
			{
				this.m_strIP = strRetIP;
				return this.m_strIP;
			}
		}

		/// <summary>
		/// Same lookup as GetServerIP but takes the result's web port. A zero port, a missing
		/// result or an exception falls back to the registry.
		/// </summary>
		public uint GetServerPort()
		{
			if (GetSelectedType() == 2)
			{
				WebClient webClient = new WebClient();
				try
				{
					UInt32 nPort = 0;
					if (m_txtBoxDDNS.Text == null)
					{
						return GetPortFromReg();
					}
					if (m_txtBoxDDNS.Text.Length == 0)
					{
						return GetPortFromReg();
					}
					string strDDNS = CommonLib.DalbeRexDDNS.GetDDNSServerName();
					string strAddress = "";
					if (m_txtBoxDDNS.Text.Contains(strDDNS))
					{
						strDDNS = "http://" + strDDNS + "/";
						strAddress = m_txtBoxDDNS.Text.Replace(strDDNS, "");
					}
					else
					{
						strAddress = m_txtBoxDDNS.Text;
					}
					
					CommonLib.DalbeRexInfo cDalbeRexInfo = CommonLib.DalbeRexDDNS.GetAddress(7016, strAddress);
					if (cDalbeRexInfo == null)
					{
						return GetPortFromReg();
					}
					if (cDalbeRexInfo.nWebPort == 0)
					{
						return GetPortFromReg();
					}
					nPort = (UInt32)cDalbeRexInfo.nWebPort;
					return nPort;
				}
				catch (System.Exception)
				{
					return GetPortFromReg();
				}
				finally
				{
					webClient.Dispose();
				}
			}
			else
			{
				return GetPortFromReg();
			}
		}
		/// <summary>
		/// A stored 0 becomes 9999, and m_nPort is synced to the returned value.
		/// </summary>
		private UInt32 GetPortFromReg()
		{
			int nRetPort = CommUtil.GetRegIntValueEx("COMMON", "SMPort");
			if (nRetPort == 0)
			{ 
				nRetPort = 9999;
			}
			if (nRetPort == this.m_nPort)
			{ 
				return (uint)nRetPort;
			}
			else
			{
				this.m_nPort = (uint)nRetPort;
				return this.m_nPort;
			}
		}

		public bool GetServerMode()
		{
			return m_bLocalMode;
		}

        public bool IsMulticast()
        {
            return m_bMulticast;
        }

		/// <summary>
		/// Title-bar close: a malformed IP box is reset to m_strIP. The result is Cancel, yet
		/// SetIPPort still saves the last accepted m_strIP and m_nPort.
		/// </summary>
		public override void CloseTitle()
		{
			if ((this.IpTextBox.Text.Contains("...") || this.IpTextBox.Text.Contains("..")) ||
				(this.IpTextBox.Text[this.IpTextBox.Text.Length - 1].Equals('.') || this.IpTextBox.Text[0].Equals('.')))
			{
                this.IpTextBox.Text = m_strIP;
			}
			lock (thisLock)
			{
				m_dataListViewIPPorts.Clear();
			}
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			SetIPPort();
			this.Close();
		}

		public bool IsApplyPwdChange()
		{
			return m_bExcutePwdChange;
		}

		public void ClearApplyPwdChange()
		{
			m_bExcutePwdChange = false;
		}


        /// <summary>
        /// Returns true only when both named services appear in the list from
        /// ServiceController.GetServices.
        /// </summary>
        private bool IsAllComponentInstalled()
        {
            string strTAServiceName = "tsm_mgmt_srv";
            string strTMGServiceName = "MediaGatewayService";

            ServiceController[] controllers = ServiceController.GetServices();
            bool bFindTAService = false;
            foreach (ServiceController controller in controllers)
            {
                if( controller.ServiceName == strTAServiceName )
                {
                    bFindTAService = true;
                    break;
                }
            }
            bool bFindTMGService = false;
            foreach (ServiceController controller in controllers)
            {
                if (controller.ServiceName == strTMGServiceName)
                {
                    bFindTMGService = true;
                    break;
                }
            }
            if( bFindTAService && bFindTMGService )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The check box is hidden by the designer; clicking it re-enables both boxes.
        /// </summary>
        private void StandaloneChk_MouseClick(object sender, MouseEventArgs e)
        {
            this.PortTextBox.Enabled = true;
            this.IpTextBox.Enabled = true;
        }
		#endregion

		/// <summary>
		/// Sets the native window title, then reloads the address and port from the registry with
		/// the same defaults as the constructor.
		/// </summary>
		private void RemoteServerSetForm_Shown(object sender, EventArgs e)
		{
			CommonLib.Win32API.SetWindowText(this.Handle, "Settings");
			
			string strIP = "";
			int nPort = 0;
			strIP = CommUtil.GetRegValueEx("COMMON", "SMAddress");
			if (strIP == "")
			{
				strIP = "127.0.0.1";
			}
			if (strIP.Length == 0 )
			{ 
				strIP = "127.0.0.1";
			}
			nPort = CommonLib.CommUtil.GetRegIntValueEx("COMMON", "SMPort");
			if (nPort == 0)
			{
                nPort = 9999;
			}
			// In DDNS mode the IP and port are blanked; otherwise the stored values are shown and
			// the DDNS box is cleared.
			if (this.GetSelectedType() == 2)
			{
				m_strIP = "";
				m_nPort = 0;
				this.PortTextBox.Text = "";
				this.IpTextBox.Text = "";
			}
			else
			{
				m_strIP = strIP;
				m_nPort = (uint)nPort;

				this.PortTextBox.Text = string.Format("{0}", nPort);
				this.IpTextBox.Text = m_strIP;
				this.m_txtBoxDDNS.Text = "";
			}
			

			if (m_AutoScan == null)
			{
				InitZeroConf(false);
			}

			// Results arrive asynchronously, so the list may still be empty when Auto first picks
			// a row.
			StartAutoScan();
		}

		private void CbBoxZeroConf_SelectionChanged(object sender, EventArgs e)
		{
			ControlCbBoxSelectZeroConf(true);
		}

		/// <summary>
		/// bZeroConfAuto is true only when the user changes the combo, so Auto re-picks a row only
		/// then. The index is saved on every call, and an index of -1 changes no controls but is
		/// still written.
		/// </summary>
		private void ControlCbBoxSelectZeroConf(bool bZeroConfAuto)
		{
			lock (thisLock)
			{
				if (m_cbBoxSelectZeroConf.SelectedIndex == 0)
				{
					m_dataListViewIPPorts.Enabled = false;
					VisibleZeroConfig(true);
					VisibleDDNS(false);
					if (bZeroConfAuto)
					{
						ControlZeroConfAuto();
					}
					m_dataListViewIPPorts.IsAbleSelect = false;

					this.IpTextBox.Enabled = false;
					this.PortTextBox.Enabled = false;
				}
				else if (m_cbBoxSelectZeroConf.SelectedIndex == 1)
				{
					m_dataListViewIPPorts.Enabled = true;
					VisibleZeroConfig(true);
					VisibleDDNS(false);
					m_dataListViewIPPorts.IsAbleSelect = true;

					this.IpTextBox.Enabled = true;
					this.PortTextBox.Enabled = true;

					// Manual highlights the row matching the boxes, or clears the selection.
					int matchRow = SelectDataListIndex(this.IpTextBox.Text, this.PortTextBox.Text);
					if (matchRow != -1)
					{
						m_dataListViewIPPorts.SelectRow(matchRow);
					}
					else
					{
						m_dataListViewIPPorts.SelectRow(-1);
					}
				}
				else if (m_cbBoxSelectZeroConf.SelectedIndex == 2)
				{
					m_dataListViewIPPorts.Enabled = true;
					VisibleZeroConfig(false);
					VisibleDDNS(true);
				}
				CommUtil.SetRegValueEx("COMMON", "SMSelectedType", m_cbBoxSelectZeroConf.SelectedIndex.ToString());
			}
		}

		/// <summary>
		/// Shows or hides the IP and port inputs, the list and the refresh button together.
		/// </summary>
		private void VisibleZeroConfig(bool value)
		{
			IPLabel.Visible = value;
			this.IpTextBox.Visible = value;
			PortLabel.Visible = value;
			this.PortTextBox.Visible = value;
			lock (thisLock)
			{
				m_dataListViewIPPorts.Visible = value;
			}
			m_btnRefreshList.Visible = value;
		}
		private void VisibleDDNS(bool value)
		{
			m_lblDDNS.Visible = value;
			this.m_txtBoxDDNS.Visible = value;
		}
		/// <summary>
		/// Selects the row that matches both the IP box and the port box, or clears the selection.
		/// </summary>
		private void ControlManual()
		{
			lock (thisLock)
			{
				int matchRow = SelectDataListIndex(this.IpTextBox.Text, this.PortTextBox.Text);
				if (matchRow != -1)
				{
					m_dataListViewIPPorts.SelectRow(matchRow);
				}
				else
				{
					m_dataListViewIPPorts.SelectRow(-1);
				}
			}
		}
		/// <summary>
		/// Picks a row in this order: one matching the current IP and port, then one whose MAC
		/// belongs to this machine, then the first row. With no rows nothing changes. Afterwards
		/// the list and boxes are locked.
		/// </summary>
		private void ControlZeroConfAuto()
		{
			lock (thisLock)
			{
				m_bApplyClick = false;
				int matchRow = SelectDataListIndex(this.IpTextBox.Text, this.PortTextBox.Text);
				if (matchRow != -1)
				{
					m_dataListViewIPPorts.SelectRow(matchRow);
					DataGridViewRow dvr = m_dataListViewIPPorts.GetRowByIndex(matchRow);
					this.IpTextBox.Text = dvr.Cells[0].Tag.ToString();
					this.PortTextBox.Text = dvr.Cells[1].Tag.ToString();
				}
				else
				{
					matchRow = SelectMyIPPortInDataListIndex();
					DataGridViewRow dvr = null;
					if (matchRow == -1)
					{
						if (m_dataListViewIPPorts.RowCount > 0)
						{
							m_dataListViewIPPorts.SelectRow(0);
							dvr = m_dataListViewIPPorts.GetRowByIndex(0);
						}
					}
					else
					{
						m_dataListViewIPPorts.SelectRow(matchRow);
						dvr = m_dataListViewIPPorts.GetRowByIndex(matchRow);
					}
					if (dvr != null && dvr.Cells[0].Tag != null && dvr.Cells[1].Tag != null)
					{
						this.IpTextBox.Text = dvr.Cells[0].Tag.ToString();
						this.PortTextBox.Text = dvr.Cells[1].Tag.ToString();
					}
				}
				m_dataListViewIPPorts.IsAbleSelect = false;
				IpTextBox.Enabled = false;
				PortTextBox.Enabled = false;
				m_bApplyClick = true;
			}
		}
		/// <summary>
		/// Fetches a fresh MAC list on each call and returns the first row whose MAC cell equals
		/// one of them, or -1.
		/// </summary>
		private int SelectMyIPPortInDataListIndex()
		{
			lock (thisLock)
			{
				List<string> macAddresses = CommUtil.GetMacAddressList();
				for (int i = 0; i < m_dataListViewIPPorts.RowCount;  i++)
				{
					DataGridViewRow row = m_dataListViewIPPorts.GetRowByIndex(i);
					for(int j = 0; j<macAddresses.Count;j++)
					{
						if (macAddresses[j].Equals(row.Cells[2].Value))
						{
							return i;
						}
					}
				}
				return -1;
			}
		}
		/// <summary>
		/// Compares cell values as strings, so port "9999" matches a row whose port was inserted as
		/// 9999 through ToString.
		/// </summary>
		private int SelectDataListIndex(string strAddress, string nPort)
		{
			lock (thisLock)
			{
				for (int i = 0; i < m_dataListViewIPPorts.RowCount; i++)
				{
					DataGridViewRow row = m_dataListViewIPPorts.GetRowByIndex(i);
					if (row.Cells[0].Value.Equals(strAddress))
					{
						if (row.Cells[1].Value.Equals(nPort))
						{
							return i;
						}
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// Clicking the IP box clears the list selection, except while ControlZeroConfAuto is
		/// filling it.
		/// </summary>
		private void IpTextBox_OnClickIPTextBox(object sender, EventArgs e)
		{
			lock (thisLock)
			{
				if (m_bApplyClick)
				{
					m_dataListViewIPPorts.SelectRow(-1);
				}
			}
		}

        /// <summary>
        /// Stops the running scan before StartAutoScan clears the list and starts again.
        /// </summary>
        private void Refresh_Click(object sender, EventArgs e)
        {
            m_AutoScan.Stop();
            StartAutoScan();
        }

		private void RemoteServerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// m_AutoScan is always created by the constructor's InitZeroConf call, so it exists
			// here.
			m_AutoScan.Stop();
		}
	}
}
