/*
 * Dialog for choosing the server address and port, which it reads and writes in the registry under
 * the SVM(VMM) key and can fill from servers found by an auto scan. Each time the control becomes
 * visible it rebuilds the Auto/Manual choice, restores the saved mode, clears the scan results and
 * starts the scan. Scan events are moved onto the UI thread, deduplicated by address and added to
 * the static ServerList that the grid shows. Auto mode picks a server from that list and locks the
 * inputs, Manual mode unlocks them, and OK validates the IPv4 address and port before saving them
 * and hiding the control.
 */
using CommonCustomControlLib;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace VMM
{
    /// <summary>
    /// Interaction logic for ucLoginServerSetting.xaml
    /// </summary>
    public partial class ucLogInServerSetting : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Scan client whose events arrive in AutoScanEvent; it is started again on each show.
        /// </summary>
        AutoScanClient m_AutoScanClient;
        /// <summary>
        /// Addresses already added to ServerList during the current scan, used to drop repeated
        /// scan events; it is cleared together with ServerList when the control becomes visible.
        /// </summary>
        List<string> m_ltSystemManager;
        /// <summary>
        /// Static, so shared by every instance; the code here locks the collection object itself
        /// while changing it.
        /// </summary>
        public static ObservableCollection<AutoScanInfoModel> ServerList = new ObservableCollection<AutoScanInfoModel>();
        /// <summary>
        /// Local MAC addresses, read once in the constructor; Auto mode prefers a scanned server
        /// whose OID equals the first entry.
        /// </summary>
        private List<string> macAddresses;

        private bool isServerInfoReadOnly;
        public bool IsServerInfoReadOnly
        {
            get { return isServerInfoReadOnly; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged, as
            // IsServerListEnabled does too.
            set
            {
                isServerInfoReadOnly = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsServerInfoReadOnly"));
            }
        }

        private bool isServerListEnabled;
        public bool IsServerListEnabled
        {
            get { return isServerListEnabled; }
            set
            {
                isServerListEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsServerListEnabled"));
            }
        }

        public ucLogInServerSetting()
        {
            InitializeComponent();

            CommonLib.Language lang = CommonLib.Language.GetInstance();
            TextBlockTitle.Text = lang.GetText("IDS_SVM_SERVER_INFO");

            m_AutoScanClient = new CommonLib.AutoScanClient();
            m_AutoScanClient.OnEvent += new CommonLib.IManager.DeleOnEvent(AutoScanEvent);
            m_ltSystemManager = new List<string>();

            macAddresses = CommonLib.CommUtil.GetMacAddressList();

            // Auto must be index 0 and Manual index 1, because the saved SMSelectedType is the
            // combo index and is mapped back through these positions.
            ServerOptionCombobBox.Items.Add(lang.GetText("IDS_SVM_AUTO"));
            ServerOptionCombobBox.Items.Add(lang.GetText("IDS_SVM_MANUAL"));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }
        #region Event

        private int AutoScanEvent(CommonLib.EventObj EvtObj)
        {
            // Scan events can arrive off the UI thread; in that case the else branch queues this
            // same method on the dispatcher with the same event object and returns 0 at once, so
            // the list and text boxes are only touched on the UI thread.
            if (this.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                // Only the first data entry of the event is read, as a DeviceIpScan.
                DeviceIpScan evtInfo = ((DeviceIpScan)EvtObj.m_lstData[0]);
                lock (m_ltSystemManager)
                {
                    if (m_ltSystemManager.Exists(m => m == (evtInfo.m_strIPAddress == "127.0.0.1" ? Dns.GetHostName() : evtInfo.m_strIPAddress)))
                    {
                        return 0;
                    }
                }
                lock (ServerList)
                {
                    // Replaces loopback with the host name in the event object itself before the
                    // row is built, so the grid row, the seen-address list and the registry
                    // comparison below all use the host name.
                    if (evtInfo.m_strIPAddress == "127.0.0.1")
                    {
                        evtInfo.m_strIPAddress = Dns.GetHostName();
                    }
                    ServerList.Add(new AutoScanInfoModel((evtInfo.m_strIPAddress), String.Format("{0}", evtInfo.m_nPort), evtInfo.m_strMACAddress));
                    // ServerList is still held here, so the two locks are taken in the order
                    // ServerList, then m_ltSystemManager.
                    lock (m_ltSystemManager)
                    {
                        m_ltSystemManager.Add(evtInfo.m_strIPAddress);
                    }
                    string serverIPStoredInReg = String.Empty;
                    string serverPortStoredInReg = String.Empty;
                    CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMAddress", ref serverIPStoredInReg);
                    CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref serverPortStoredInReg);
                    UInt16 storedPort;

                    // The text boxes are filled only when the scanned address and port both equal
                    // the saved ones. An empty or non-numeric saved port fails UInt16.TryParse and
                    // skips this branch; a saved port "5001" matches a scanned server on port 5001
                    // at the saved address.
                    if (evtInfo.m_strIPAddress.Equals(serverIPStoredInReg) && UInt16.TryParse(serverPortStoredInReg, out storedPort) && evtInfo.m_nPort.Equals(storedPort))
                    {
                        // update server ip and port.
                        textboxSMAddress.Text = evtInfo.m_strIPAddress;
                        textboxSMPort.Text = evtInfo.m_nPort.ToString();
                    }
                    else if (macAddresses.Exists(m => m.Equals(evtInfo.m_btOID)))
                    {
                        if (textboxSMAddress.Text != serverIPStoredInReg || textboxSMPort.Text != serverPortStoredInReg)
                        {
                        }
                    }
                    else if (ServerList.Count == 1)
                    {
                    }
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new DeleOnEvent(AutoScanEvent), EvtObj);
            }
            return 0;
        }
        #endregion

        #region ButtonClicked
        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Hides without saving, so the registry keeps its previous values.
            Visibility = Visibility.Collapsed;
        }

        #endregion

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs only when the control becomes visible, not when it hides.
            if ((bool)e.NewValue)
            {
                // Items are rebuilt on each show so the Auto and Manual texts follow the current
                // language, which the selection handler compares against.
                ServerOptionCombobBox.Items.Clear();
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                ServerOptionCombobBox.Items.Add(lang.GetText("IDS_SVM_AUTO"));
                ServerOptionCombobBox.Items.Add(lang.GetText("IDS_SVM_MANUAL"));

                int serverMode = 0;
                CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMSelectedType", ref serverMode);

                // Saved mode 0 selects Auto and 1 selects Manual; any other value leaves nothing
                // selected. Setting SelectedIndex raises ServerOptionCombobBox_SelectionChanged,
                // which fills or unlocks the inputs before the lists below are cleared.
                if (serverMode == 0)
                {
                    ServerOptionCombobBox.SelectedIndex = 0;
                }
                else if (serverMode == 1)
                {
                    ServerOptionCombobBox.SelectedIndex = 1;
                }

                string serverAddress = String.Empty;
                string serverPort = String.Empty;
                string serverMacAddress = String.Empty;
                CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMAddress", ref serverAddress);
                CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref serverPort);
                // SMSelectedType is read again, this time as text; when it is "1" (Manual), the
                // saved address and port overwrite whatever the selection handler put in the
                // boxes.
                CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMSelectedType", ref serverMacAddress);

                if (serverMacAddress == "1")
                {
                    textboxSMAddress.Text = serverAddress;
                    textboxSMPort.Text = serverPort;
                }

                // Old results are cleared before the scan starts, so the grid lists only servers
                // found by this scan.
                lock (ServerList)
                {
                    ServerList.Clear();
                }
                lock (m_ltSystemManager)
                {
                    m_ltSystemManager.Clear();
                }

                m_AutoScanClient.Start(CHANNEL_TYPE.VMMPORT, 5000);
            }
        }

        private void ServerOptionCombobBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();

                // The mode is recognised by comparing the item text with the current language's
                // Auto and Manual strings.
                if (e.AddedItems[0].ToString() == lang.GetText("IDS_SVM_AUTO"))
                {
                    string selectedIPAddress = "";
                    int selectedPort = 0;
                    
                    // With scan results and at least one local MAC, a server is chosen in this
                    // order: the one matching the saved address and port, else the one whose OID
                    // equals the first local MAC, else the first scanned entry.
                    if (ServerList.Count > 0 && macAddresses.Count > 0)
                    {
                        string serverIPStoredInReg = string.Empty;
                        int serverPortStoredInReg = 0;
                        CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMAddress", ref serverIPStoredInReg);
                        CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref serverPortStoredInReg);

                        // Port is held as text, so the saved integer port is compared in its
                        // string form; 5001 matches "5001".
                        AutoScanInfoModel server = ServerList.FirstOrDefault(x => 
                            x.Address == serverIPStoredInReg && 
                            x.Port == serverPortStoredInReg.ToString());
                        
                        if (server == null)
                        {
                            server = ServerList.FirstOrDefault(x => 
                                x.OID == macAddresses[0]);
                        }

                        if (server == null)
                        {
                            selectedIPAddress = ServerList[0].Address;
                            // A non-numeric Port leaves selectedPort at 0, and 0 is then shown.
                            int.TryParse(ServerList[0].Port, out selectedPort);
                        }
                        else
                        {
                            selectedIPAddress = server.Address;
                            int.TryParse(server.Port, out selectedPort);
                        }
                        
                        textboxSMAddress.Text = selectedIPAddress.ToString();
                        textboxSMPort.Text = selectedPort.ToString();
                    }
                    else
                    {
                        // Without scan results or local MACs, the local host name is resolved and
                        // its first IPv4 address is both saved to SMAddress and shown, together
                        // with the saved port; if no address is IPv4, the boxes keep their text.
                        selectedIPAddress = Dns.GetHostName();
                        IPHostEntry IPHost = Dns.GetHostEntry(selectedIPAddress);
                        if (IPHost != null && IPHost.AddressList.Length > 0)
                        {
                            foreach (IPAddress index in IPHost.AddressList)
                            {
                                if (index.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    CommonLib.CommUtil.SetRegValue("SVM(VMM)\\SMAddress", index.ToString());
                                    textboxSMAddress.Text = index.ToString();
                                    CommonLib.CommUtil.GetRegValue("SVM(VMM)\\SMPort", ref selectedPort);
                                    textboxSMPort.Text = selectedPort.ToString();
                                    break;
                                }
                            }
                        }
                    }
                    // Auto mode disables the address box, port box and server grid, so the user
                    // cannot change the chosen server.
                    textboxSMAddress.IsEnabled = false;
                    textboxSMPort.IsEnabled = false;
                    GridServerList.IsEnabled = false;
                    GridServerList.IsHitTestVisible = false;
                }
                else if (e.AddedItems[0].ToString() == lang.GetText("IDS_SVM_MANUAL"))
                {
                    textboxSMAddress.IsEnabled = true;
                    textboxSMPort.IsEnabled = true;
                    GridServerList.IsEnabled = true;
                    GridServerList.IsHitTestVisible = true;
                }
            }
        }

        private void GridServerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Copies the selected scanned server into the text boxes; nothing is saved until OK.
            if (e.AddedItems.Count > 0)
            {
                if (e.AddedItems[0].GetType() == typeof(AutoScanInfoModel))
                {
                    AutoScanInfoModel server = (AutoScanInfoModel)e.AddedItems[0];

                    textboxSMAddress.Text = server.Address;
                    textboxSMPort.Text = server.Port.ToString();
                }
            }
        }

        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            // Validation order: exactly four dot-separated parts, each non-empty, made of IsNUM
            // characters and within 0 to 255, then a non-empty numeric port that fits UInt16. Each
            // failure shows a message and returns without saving or hiding.
            string[] ipSection = textboxSMAddress.Text.Split('.');

            if (ipSection.Count() != 4)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                return;
            }
            else
            {
                for (int i = 0; i < ipSection.Count(); ++i)
                {
                    if (ipSection[i].Length <= 0)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                        return;
                    }

                    //if number
                    if (IsNUM(ipSection[i]) == false)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                        return;
                    }

                    // A part such as "-1" passes IsNUM, parses to -1 and is then rejected here, as
                    // is "300", which exceeds 255.
                    int sectionInt = -1;
                    int.TryParse(ipSection[i], out sectionInt);

                    if (sectionInt < 0 || sectionInt > 255)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_ERROR_IPFORMAT"), this);
                        return;
                    }
                }

                if (textboxSMPort.Text.Length <= 0)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_PORT"), this);
                    return;
                }

                // input only number
                if (IsNUM(textboxSMPort.Text) == false)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                    return;
                }

                // input value between 0 ~ 65535
                UInt16 port = 0;
                // UInt16.TryParse rejects values above 65535, such as "70000", and also negative
                // text such as "-1", which IsNUM lets through.
                if (!UInt16.TryParse(textboxSMPort.Text, out port))
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, lang.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                    return;
                }
            }

            CommonLib.CommUtil.SetRegValue("SVM(VMM)\\SMAddress", textboxSMAddress.Text);
            // Saved as an integer, while this file reads SMPort back both as text and as an int.
            CommonLib.CommUtil.SetRegValue("SVM(VMM)\\SMPort", int.Parse(textboxSMPort.Text));

            // SelectedIndex is -1 when nothing is selected, for example after an unknown saved
            // mode, and the saved mode is then left unchanged.
            if (this.ServerOptionCombobBox.SelectedIndex > -1)
            {
                CommonLib.CommUtil.SetRegValue("SVM(VMM)\\SMSelectedType", this.ServerOptionCombobBox.SelectedIndex);
            }

            Visibility = Visibility.Collapsed;
        }

        private static bool IsNUM(string text)
        {
            // The pattern finds any run of characters other than digits, '.' and '-'; the result
            // is true only when there is none. "12a" gives false and the empty string gives true,
            // which is why empty input is rejected before this call.
            Regex regex = new Regex("[^0-9.-]+");
            return !regex.IsMatch(text);
        }

    }

    /// <summary>
    /// One row of the scanned-server grid; every setter raises PropertyChanged so bound cells
    /// update, except IsSelected, which is a plain property.
    /// </summary>
    public class AutoScanInfoModel : INotifyPropertyChanged
    {
        private string address;
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Address"));
            }
        }

        private string port;
        public string Port
        {
            get { return port; }
            set
            {
                port = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Port"));
            }
        }

        private string oid;
        public string OID
        {
            get { return oid; }
            set
            {
                oid = value;
                OnPropertyChanged(new PropertyChangedEventArgs("OID"));
            }
        }

        private string strStatus;
        public string StrStatus
        {
            get { return strStatus; }
            set
            {
                strStatus = value;
                OnPropertyChanged(new PropertyChangedEventArgs("StrStatus"));
            }
        }

        private bool rowEnabled;
        public bool RowEnabled
        {
            get { return rowEnabled; }
            set
            {
                rowEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs("RowEnabled"));
            }
        }

        public bool IsSelected { get; set; }

        public AutoScanInfoModel(string address, string port, string oid)
        {
            Address = address;
            Port = port;
            OID = oid;
            // New rows start enabled; StrStatus stays null until it is set.
            RowEnabled = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }
    }
}
