/*
 * Shows a recorder's connection details as labelled rows in a dialog and tells the owner when the
 * dialog closes. The constructor builds the controls, loads the localized captions into the label
 * fields, stores the Recorder and sets up centering on the parent screen for when the form loads.
 * It does not fill the list; rows appear only after the public FillInfoList or the bViewName2
 * setter runs, and both clear the list before the private FillInfoList rebuilds it. The close
 * button, CloseTitleByEnter and CloseTitle all run the same sequence: notify through one of two
 * delegates, set DialogResult to OK, then Close and Dispose.
 */
using System;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;

namespace CommonMessageForms {
    public partial class DeviceInfoForm : BaseForm {

        /// <summary>
        /// Signature for the close notification used when no Recorder is attached; it is only ever
        /// called with Guid.Empty.
        /// </summary>
        public delegate void DelegateCloseFormV2(Guid CamUID); //보이는 설정창 종료 델리게이트

        /// <summary>
        /// Checked for null before each call, so leaving it unsubscribed is allowed.
        /// </summary>
        public DelegateCloseFormV2 DeleCloseFormV2;

        /// <summary>
        /// Source of every row and of the Uuid sent on close. It may be null; the list then stays
        /// empty and closing reports through DeleCloseFormV2 instead of DeleCloseForm.
        /// </summary>
        Recorder DeviceInfo;

        bool m_bViewName2;
        /// <summary>
        /// Chooses whether the Name row shows Name2 or Name.
        /// </summary>
        public bool bViewName2 {
            get {
                return m_bViewName2;
            }
            set {
                m_bViewName2 = value;
                // Clearing first matters because the private FillInfoList only appends. Without
                // it, each toggle would add another nine rows.
                DeviceInfoList.Items.Clear();
                FillInfoList();
            }
        }

        //추가 for v9.0 디자인 및 다국어 반영
        string sbName;
        /// <summary>
        /// Row captions read by FillInfoList when it builds items. Changing them does not relabel
        /// rows that already exist.
        /// </summary>
        string sbDescription;
        string sbModel;
        string sbADDType;
        string sbsbIPAddress;
        string sbDevicePort;
        string sbHTTPPort;
        string sbUserID;
        string sbCapability;
        /// <summary>
        /// InitializeComponent must run before Init_Language, because Init_Language writes
        /// btn_Close.Text.
        /// </summary>
        public DeviceInfoForm(Recorder deviceinfo, Screen send_ParentScreeen) {
            InitializeComponent();

            Init_Language(); //추가 for v9.0 디자인 및 다국어 반영
            DeviceInfo = deviceinfo;
            // Centers the button horizontally and places it 32 pixels above the bottom edge. For
            // example, a form 460 wide gives an X of (460 - 125) / 2 = 167. The layout uses
            // this.Width and this.Height, which take in the whole form rather than ClientSize.
            btn_Close.Location = new System.Drawing.Point((this.Width - btn_Close.Width) / 2, this.Height - 25 - 7);

            ParentScreeen = send_ParentScreeen;
            // Centering waits for Load so that it runs after the form's size is final.
            // ParentScreeen is assigned just before so the handler can read it.
            Load += DeviceInfoForm_Load; //다중모니터 가운데 배치
        }

        void DeviceInfoForm_Load(System.Object sender, System.EventArgs e)
        {
            CommonLib.CommUtil.FormLocate_MonitorCenter(this, ParentScreeen);
        }

        /// <summary>
        /// Overwrites the localized captions with fixed English text. Only rows built after this
        /// call pick up the new labels.
        /// </summary>
        public void LoadText() {
            btn_Close.Text = "Close";
            TitleText = "Device Information";

            sbName = "Name";
            sbDescription = "Description";
            sbModel = "Model";
            sbADDType = "Address Type";
            sbsbIPAddress = "IP Address";
            sbDevicePort = "Device Port";
            sbHTTPPort = "HTTP Port";
        }

        //추가 for v9.0 디자인 및 다국어 반영
        //다국어 정의
        private void Init_Language()
        {
            // Captions come from the shared Language instance, looked up by resource key.
            Language mLang = CommonLib.Language.GetInstance();
            btn_Close.Text = (mLang.GetText("IDS_CMS_CLOSE"));
            TitleText = (mLang.GetText("IDS_CMS_DEVICE_INFO"));

            sbName = (mLang.GetText("IDS_CMS_NAME"));
            sbDescription = (mLang.GetText("IDS_CMS_DESCRIPTION"));
            sbModel = (mLang.GetText("IDS_CMS_MODEL"));
            sbADDType = (mLang.GetText("IDS_CMS_ADDRESS_TYPE"));
            sbsbIPAddress = (mLang.GetText("IDS_CMS_IP_ADDRESS"));
            sbDevicePort = (mLang.GetText("IDS_CMS_DEVICE_PORT"));
            sbHTTPPort = (mLang.GetText("IDS_CMS_HTTP_PORT"));
            sbUserID = (mLang.GetText("IDS_CMS_ID"));
            sbCapability = (mLang.GetText("IDS_CMS_CAPABILITY"));
        }

        /// <summary>
        /// Swaps in a new Recorder and rebuilds the rows from scratch. Passing null leaves the list
        /// empty.
        /// </summary>
        public void FillInfoList(Recorder deviceinfo) {
            DeviceInfo = deviceinfo;
            DeviceInfoList.Items.Clear();

            FillInfoList();
        }

        /// <summary>
        /// Appends one row per detail in a fixed order: name, description, model, address type,
        /// address, device port, HTTP port and user ID, followed by one more row. It does not clear
        /// the list, so callers must clear it first.
        /// </summary>
        private void FillInfoList() {
            if (DeviceInfo != null) {
                string sbAddrType = " - ";
                string sbConnectInfo = " - ";
                // A connect type that matches no case keeps the " - " placeholder in the Address
                // Type row.
                switch (DeviceInfo.NetInfo.m_nConnectType) {
                    case CONNECT_TYPE.IP: sbAddrType = "IP"; break;
                    case CONNECT_TYPE.DALBEREX_DDNS: sbAddrType = "DALBEREX DDNS"; break;
                    case CONNECT_TYPE.S1_DDNS: sbAddrType = "S1 DDNS"; break;
                    case CONNECT_TYPE.SAMSUNG_DDNS: sbAddrType = "SAMSUNG DDNS"; break;
                    case CONNECT_TYPE.URL: sbAddrType = "URL"; break;
                }

                if (m_bViewName2) {
                    sbConnectInfo = string.Format("{0}({1})", DeviceInfo.Name2, DeviceInfo.PeerAddress);
                } else {
                    sbConnectInfo = string.Format("{0}({1})", DeviceInfo.Name, DeviceInfo.PeerAddress);
                }

                //엔터값을 제거합니다.
                string _str_Descritption = DeviceInfo.Description;
                // Multi-line descriptions are flattened before display. Description must not be
                // null, because Replace is called on it directly.
                _str_Descritption = RemoveEnterString(_str_Descritption);
                string sbIPAddress = DeviceInfo.NetInfo.GetAddress(ADDRESS_TYPE.TCP);
                string sbEventIPAddress = DeviceInfo.NetInfo.GetAddress(ADDRESS_TYPE.EVENT);
                if (sbEventIPAddress.Length == 0 || sbEventIPAddress == "0.0.0.0") {
                    sbEventIPAddress = DeviceInfo.NetInfo.GetAddress(ADDRESS_TYPE.TCP);
                }
                CustomControls.CustomInfoListBoxItem name = new CustomControls.CustomInfoListBoxItem(sbName, sbConnectInfo, System.Drawing.Color.Black, false, 153, 23);
                // The description row is the only one built with true as the fourth argument and
                // 83 rather than 23 as the last.
                CustomControls.CustomInfoListBoxItem description = new CustomControls.CustomInfoListBoxItem(sbDescription, _str_Descritption, System.Drawing.Color.Black, true, 153, 83);
				CustomControls.CustomInfoListBoxItem model = new CustomControls.CustomInfoListBoxItem(sbModel, DeviceInfo.NetInfo.m_strModelName, System.Drawing.Color.Black, false, 153, 23);
				CustomControls.CustomInfoListBoxItem addrType = new CustomControls.CustomInfoListBoxItem(sbADDType, sbAddrType, System.Drawing.Color.Black, false, 153, 23);
                // IP and URL connections show the TCP address. Every other type, including an
                // unmatched one, shows the event address after the fallback above.
                CustomControls.CustomInfoListBoxItem ipAddress = new CustomControls.CustomInfoListBoxItem(sbsbIPAddress, (DeviceInfo.NetInfo.m_nConnectType == CONNECT_TYPE.IP  || 
                    DeviceInfo.NetInfo.m_nConnectType == CONNECT_TYPE.URL)?
                    sbIPAddress : sbEventIPAddress, System.Drawing.Color.Black, false, 153, 23);
                // Ports are shown with their ToString form.
                CustomControls.CustomInfoListBoxItem devicePort = new CustomControls.CustomInfoListBoxItem(sbDevicePort, DeviceInfo.NetInfo.GetPort(ADDRESS_TYPE.TCP).ToString(), System.Drawing.Color.Black, false, 153, 23);
				CustomControls.CustomInfoListBoxItem httpPort = new CustomControls.CustomInfoListBoxItem(sbHTTPPort, DeviceInfo.NetInfo.GetPort(ADDRESS_TYPE.HTTP).ToString(), System.Drawing.Color.Black, false, 153, 23);
				CustomControls.CustomInfoListBoxItem userId = new CustomControls.CustomInfoListBoxItem(sbUserID, DeviceInfo.NetInfo.m_strID, System.Drawing.Color.Black, false, 153, 23);
                CustomControls.CustomInfoListBoxItem tempItem = new CustomControls.CustomInfoListBoxItem("Temp", "Temp", System.Drawing.Color.Black, false, 153, 23);

                DeviceInfoList.Items.Add(name);
                DeviceInfoList.Items.Add(description);
				DeviceInfoList.Items.Add(model);
				DeviceInfoList.Items.Add(addrType);
				DeviceInfoList.Items.Add(ipAddress);
				DeviceInfoList.Items.Add(devicePort);
				DeviceInfoList.Items.Add(httpPort);
				DeviceInfoList.Items.Add(userId);
				DeviceInfoList.Items.Add(tempItem);
            } else if (DeviceInfo != null) {
                string sbAddrType = " - ";
                string sbConnectInfo = " - ";
                switch (DeviceInfo.NetInfo.m_nConnectType) {
                    case CONNECT_TYPE.IP: sbAddrType = "IP"; break;
                    case CONNECT_TYPE.DALBEREX_DDNS: sbAddrType = "DALBEREX DDNS"; break;
                    case CONNECT_TYPE.S1_DDNS: sbAddrType = "S1 DDNS"; break;
                    case CONNECT_TYPE.SAMSUNG_DDNS: sbAddrType = "SAMSUNG DDNS"; break;
                    case CONNECT_TYPE.URL: sbAddrType = "URL"; break;
                }
                if (m_bViewName2) {
                    sbConnectInfo = DeviceInfo.Name2 + " (" + DeviceInfo.PeerAddress + ")";
                } else {
                    sbConnectInfo = DeviceInfo.Name + " (" + DeviceInfo.PeerAddress + ")";
                }

                //엔터값을 제거합니다.
                string _str_Descritption = DeviceInfo.Description;
                _str_Descritption = RemoveEnterString(_str_Descritption);

                CustomControls.CustomInfoListBoxItem name;
                CustomControls.CustomInfoListBoxItem description;
                CustomControls.CustomInfoListBoxItem model;
                CustomControls.CustomInfoListBoxItem addrType;
                CustomControls.CustomInfoListBoxItem ipadress;
                CustomControls.CustomInfoListBoxItem deviceport;
                CustomControls.CustomInfoListBoxItem httpport;
                CustomControls.CustomInfoListBoxItem userid;
                CustomControls.CustomInfoListBoxItem tempItem;

				// DALBEREX DDNS의 경우 ip주소가 아닌 url주소가 맞음
				if (DeviceInfo.NetInfo.m_nConnectType == CONNECT_TYPE.IP || DeviceInfo.NetInfo.m_nConnectType == CONNECT_TYPE.URL)
				{
					name = new CustomControls.CustomInfoListBoxItem(sbName, sbConnectInfo, System.Drawing.Color.Black, false, 153, 23);
					description = new CustomControls.CustomInfoListBoxItem(sbDescription, _str_Descritption, System.Drawing.Color.Black, true, 153, 83);
					model = new CustomControls.CustomInfoListBoxItem(sbModel, DeviceInfo.NetInfo.m_strModelName, System.Drawing.Color.Black, false, 153, 23); 
					addrType = new CustomControls.CustomInfoListBoxItem(sbADDType, sbAddrType, System.Drawing.Color.Black, false, 153, 23);
					ipadress = new CustomControls.CustomInfoListBoxItem(sbsbIPAddress, DeviceInfo.NetInfo.GetAddress(ADDRESS_TYPE.TCP), System.Drawing.Color.Black, false, 153, 23);
					deviceport = new CustomControls.CustomInfoListBoxItem(sbDevicePort, DeviceInfo.NetInfo.GetPort(ADDRESS_TYPE.TCP).ToString(), System.Drawing.Color.Black, false, 153, 23);
					httpport = new CustomControls.CustomInfoListBoxItem(sbHTTPPort, DeviceInfo.NetInfo.GetPort(ADDRESS_TYPE.HTTP).ToString(), System.Drawing.Color.Black, false, 153, 23);
					userid = new CustomControls.CustomInfoListBoxItem(sbUserID, DeviceInfo.NetInfo.m_strID, System.Drawing.Color.Black, false, 153, 23);
					tempItem = new CustomControls.CustomInfoListBoxItem("Temp", "Temp", System.Drawing.Color.Black, false, 153, 23);
				}
				else
				{
					name = new CustomControls.CustomInfoListBoxItem(sbName, sbConnectInfo, System.Drawing.Color.Black, false, 153, 23);
					description = new CustomControls.CustomInfoListBoxItem(sbDescription, _str_Descritption, System.Drawing.Color.Black, true, 153, 83);
					model = new CustomControls.CustomInfoListBoxItem(sbModel, DeviceInfo.NetInfo.m_strModelName, System.Drawing.Color.Black, false, 153, 23);
					addrType = new CustomControls.CustomInfoListBoxItem(sbADDType, sbAddrType, System.Drawing.Color.Black, false, 153, 23);
					ipadress = new CustomControls.CustomInfoListBoxItem(sbsbIPAddress, DeviceInfo.PeerAddress, System.Drawing.Color.Black, false, 153, 23);
					deviceport = new CustomControls.CustomInfoListBoxItem(sbDevicePort, DeviceInfo.NetInfo.GetPort(ADDRESS_TYPE.TCP).ToString(), System.Drawing.Color.Black, false, 153, 23);
					httpport = new CustomControls.CustomInfoListBoxItem(sbHTTPPort, DeviceInfo.NetInfo.GetPort(ADDRESS_TYPE.HTTP).ToString(), System.Drawing.Color.Black, false, 153, 23);
					userid = new CustomControls.CustomInfoListBoxItem(sbUserID, DeviceInfo.NetInfo.m_strID, System.Drawing.Color.Black, false, 153, 23);
					tempItem = new CustomControls.CustomInfoListBoxItem("Temp", "Temp", System.Drawing.Color.Black, false, 153, 23);
				}

                DeviceInfoList.Items.Add(name);
                DeviceInfoList.Items.Add(description);
                DeviceInfoList.Items.Add(model);
                DeviceInfoList.Items.Add(addrType);
                DeviceInfoList.Items.Add(ipadress);
                DeviceInfoList.Items.Add(deviceport);
                DeviceInfoList.Items.Add(httpport);
                DeviceInfoList.Items.Add(userid);
                DeviceInfoList.Items.Add(tempItem);
            }
        }

        // 엔터값을 제거합니다.
        private string RemoveEnterString(string m_strDescription) {
            // The Windows line ending "\r\n" is replaced first. If "\n" went first, "\r\n" would
            // become "\r/" and leave a stray carriage return. For example, "a\r\nb\nc" becomes
            // "a/b/c".
            string position = m_strDescription.Replace("\r\n", "/");
            return position.Replace("\n", "/");
        }

        /// <summary>
        /// With a Recorder attached, the owner is told its Uuid through DeleCloseForm. Without one,
        /// DeleCloseFormV2 receives Guid.Empty. Either way the form then returns OK, closes and
        /// disposes itself, so the instance cannot be shown again.
        /// </summary>
        private void btn_Close_Click(object sender, EventArgs e) {

            if (DeviceInfo != null) {
                if (DeleCloseForm != null) {
                    DeleCloseForm(DeviceInfo.Uuid);
                }
                DialogResult = DialogResult.OK;
                Close();
                this.Dispose();
            } else {
                if (DeleCloseFormV2 != null) {
                    DeleCloseFormV2(Guid.Empty);
                }
                DialogResult = DialogResult.OK;
                Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Runs the same notify, close and dispose sequence as the close button. Any change to one
        /// of these three methods has to be made in all of them.
        /// </summary>
        public override void CloseTitleByEnter() {
            if (DeviceInfo != null) {
                if (DeleCloseForm != null) {
                    DeleCloseForm(DeviceInfo.Uuid);
                }
                DialogResult = DialogResult.OK;
                Close();
                this.Dispose();
            } else {
                if (DeleCloseFormV2 != null) {
                    DeleCloseFormV2(Guid.Empty);
                }
                DialogResult = DialogResult.OK;
                Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Also identical to btn_Close_Click. The delegate is called before Close, so the owner is
        /// notified while the form is still alive.
        /// </summary>
        public override void CloseTitle() {
            if (DeviceInfo != null) {
                if (DeleCloseForm != null) {
                    DeleCloseForm(DeviceInfo.Uuid);
                }
                DialogResult = DialogResult.OK;
                Close();
                this.Dispose();
            } else {
                if (DeleCloseFormV2 != null) {
                    DeleCloseFormV2(Guid.Empty);
                }
                DialogResult = DialogResult.OK;
                Close();
                this.Dispose();
            }
        }
    }
}
