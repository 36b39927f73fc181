/*
 * Provides the panel that registers, edits and deletes decoders under VMG nodes and shows their
 * settings. RefreshTreeView builds a static VMG, decoder and monitor tree from the data center,
 * and selecting a node fills the detail panel according to the unit's type. Apply writes edits
 * into the selected model objects and passes them to CheckUpdate, which clears any active wall
 * mode before sending requests through the system manager. Replies come back through OnEvent and
 * OnResponse, which are registered when the control becomes visible and which keep the tree, its
 * status icons and the shared auto-scan list up to date. The constructor must resolve the data
 * center and system manager before any handler uses them, and this happens only outside design
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;

using System.ComponentModel; 
using System.Collections.ObjectModel; 
using System.Net.NetworkInformation;
using System.Windows.Threading;
using System.Threading;
using LogLib;
using System.Windows.Forms.Integration;
using Unity;
using DeleOnEvent = CommonLib.IManager.DeleOnEvent;
using DeleOnResponse = CommonLib.IManager.DeleOnResponse;

namespace VMM
{
    public partial class RegistrationDecorder : UserControl
    {
        /// <summary>
        /// Static, so every instance of the control shares one list. Auto-search replies append to
        /// it, numbering each entry Count + 1, and each scan clears it first, so the numbers run 1,
        /// 2, 3 within one scan.
        /// </summary>
        public static ObservableCollection<DecoderAutoScanData> VmdAutoScanCollection = new ObservableCollection<DecoderAutoScanData>();
        
        /// <summary>
        /// Static root node whose Children are the top-level VMG nodes. Each VMG node holds decoder
        /// nodes, and each decoder node holds monitor nodes; status updates and event handlers walk
        /// exactly these three levels.
        /// </summary>
        protected static VMM.Infrastructure.EnhancedTreeViewItem rootItem = new VMM.Infrastructure.EnhancedTreeViewItem();
        /// <summary>
        /// Reads and replaces the root's child collection. RefreshTreeView assigns a new collection
        /// here, so a reference kept from before a refresh no longer matches the tree.
        /// </summary>
        public static ObservableCollection<VMM.Infrastructure.EnhancedTreeViewItem> DecoderObjects
        {
            get { return RegistrationDecorder.rootItem.Children; }
            set { RegistrationDecorder.rootItem.Children = value; }
        }

        /// <summary>
        /// Variable Area
        /// </summary>
        private readonly VMM.Model.IDataCenter dataCenter;
        /// <summary>
        /// Sends the SVMC and SVMS requests. Results arrive later through OnEvent and OnResponse,
        /// not as return values, except for the bool results some calls give back.
        /// </summary>
        private readonly VMM.Model.ISystemManager systemManager;

        /// <summary>
        /// Rebuilt as a new list on every RefreshTreeView and filled by flattening the tree, keyed
        /// by Guid.
        /// </summary>
        public SortedList<Guid, List<VMM.Model.UnitModel>> linearDevices;
        /// <summary>
        /// Set to true just before a register request is sent and set back to false when an
        /// add-object event arrives.
        /// </summary>
        private bool isClickedAddbuttonHere = false;

        /// <summary>
        /// Folder-browser dialog. buttonFilePath_Click creates a new one each time, and directory
        /// replies in OnResponse are sent to it. It stays null until the first browse, and
        /// OnResponse stops early while it is null.
        /// </summary>
        private WPF_Explorer_Tree.Window1 window = null;
        /// <summary>
        /// strIFrame, strResolution and strVideoBuffer each hold a spinner's text, taken on key
        /// down. The matching key-up handler copies text only while its field is non-null, so a key
        /// up with no earlier key down on that spinner is marked handled instead.
        /// </summary>
        private string strIFrame = null; 
        private string strResolution = null;
        private string strVideoBuffer = null;
        
        /// <summary>
        /// Tree node that the browser dialog last asked to expand. setSubFolder fills this node
        /// when the reply arrives, so a second expansion before the first reply comes back replaces
        /// it.
        /// </summary>
        private object gSender;

        /// <summary>
        /// Builds the XAML, resolves services from the Unity container, fills the manual-type combo
        /// and adds key handlers. In the designer the two services stay null.
        /// </summary>
        public RegistrationDecorder()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                this.dataCenter = App.UnityContainer.Resolve<VMM.Model.IDataCenter>();
                this.systemManager = App.UnityContainer.Resolve<VMM.Model.ISystemManager>();
            }

            // Only MIP, SPD and MIP_ZALNORO are added, in that order, so index 0 selects MIP.
            comboManualDecoderType.Items.Add(new DecoderTypeComboItem(DECODER_TYPE.DECODER_TYPE_MIP));
            comboManualDecoderType.Items.Add(new DecoderTypeComboItem(DECODER_TYPE.DECODER_TYPE_SPD));
            comboManualDecoderType.Items.Add(new DecoderTypeComboItem(DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO));
            comboManualDecoderType.SelectedIndex = 0;

            // Both KeyDown handlers mark the event handled, so key presses on these two spinners
            // stop bubbling at them. Their PreviewKeyDown and PreviewKeyUp handlers still run
            // first.
            this.decimalupdownIFrame.KeyDown += new System.Windows.Input.KeyEventHandler(decimalupdownIFrame_KeyDown);
            this.decimalupdownLowResolution.KeyDown += new System.Windows.Input.KeyEventHandler(decimalupdownLowResolution_KeyDown);
        }

        private void refresh(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void decimalupdownLowResolution_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void decimalupdownIFrame_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
        }
        #region 이벤트 핸들링

        /// <summary>
        /// 현재 사이트의 장비정보를 조회해서 로컬에 저장 및 태그에 세팅
        /// </summary>
        public void RefreshTreeView()
        {
            // Builds the tree from all items, keeping only those under the logged-in user's
            // ParentUuid. It then flattens the new tree into linearDevices; the tree must be
            // assigned first because the flattening reads DecoderObjects.
            System.Collections.Generic.IEnumerable<BaseObj> elems = dataCenter.SelectAllItems();
            this.linearDevices = new System.Collections.Generic.SortedList<Guid, List<VMM.Model.UnitModel>>();
            DecoderObjects = VMM.Infrastructure.CMCommUtil.SortUnitListAsUnitModelsForDecoderTree(elems, rootItem, this.systemManager.m_UserInfo.ParentUuid);
            VMM.Infrastructure.CMCommUtil.GetLinearUnitModelsFromRootUnitModels(RegistrationDecorder.DecoderObjects, ref this.linearDevices);
        }

        /// <summary>
        /// Dispatches on the selected node's unit type. Selecting nothing, or a node that is not a
        /// UnitModel, disables Apply. A UnitModel whose unit is neither a decoder, a VMG nor a
        /// monitor leaves the panel as it was.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            VMM.Model.UnitModel item = e.NewValue as VMM.Model.UnitModel;
            if (item == null)
            {
                this.buttonApply.IsEnabled = false;
                return;
            }

            var decoderServer = item.Unit as DecoderServer;
            if (decoderServer != null)
            {
                UpdateDecoderInfo(item);
            }
            else
            {
                var vmg = item.Unit as Vmg;
                if (vmg != null)
                {
                    UpdateVmgInfo(item);
                }
                else
                {
                    var monitor = item.Unit as DecoderMonitor;
                    if (monitor != null)
                    {
                        UpdateDecoderMonitorInfo(item);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a decoder's editable settings. Every optional field is first hidden and then shown
        /// again according to the decoder type, so fields left over from the previous selection do
        /// not stay visible.
        /// </summary>
        private void UpdateDecoderInfo(VMM.Model.UnitModel TreeSelectedItem)
        {
            // Clears the text fields when no node is given. The selection handler only calls this
            // with a non-null item.
            if (TreeSelectedItem == null)
            {
                this.textboxName.Text = "";
                this.textboxDescription.Text = "";
                this.textboxDeviceType.Text = "";
                this.textboxModel.Text = "";
                this.maskedtextboxIP.Text = "";
                this.textboxPort.Text = "";
                this.textboxProperties.Text = "VMG Version: " + Environment.NewLine + "PC Spec: ";
                this.comboboxTotalMonitor.Items.Clear();
            }
            else
            {
                var decoderServer = TreeSelectedItem.Unit as DecoderServer;
                if (decoderServer != null)
                {
                    //TreeView clicking에 따른 UI control reset
                    this.textboxName.IsEnabled = true;
                    // Name and description can be edited for every decoder type. IP and port start
                    // read-only and only SPD unlocks them below.
                    this.textboxDescription.IsEnabled = true;
                    this.IPInputBoxHost.IsEnabled = false;
                    this.textboxPort.IsEnabled = false;
                    this.textboxDeviceType.Visibility = Visibility.Visible;
                    this.textboxModel.Visibility = Visibility.Visible;
                    this.maskedtextboxIP.Visible = true;
                    this.IPInputBoxHost.Visibility = Visibility.Visible;
                    this.textboxPort.Visibility = Visibility.Visible;
                    this.textboxProperties.Visibility = Visibility.Visible;
                    this.textboxLicense.Visibility = Visibility.Hidden;
                    this.decimalupdownVideoBuffer.Visibility = Visibility.Hidden;
                    this.decimalupdownIFrame.Visibility = Visibility.Hidden;
                    this.decimalupdownLowResolution.Visibility = Visibility.Hidden;
                    this.decimalupdownCudaOption.Visibility = Visibility.Hidden;
                    this.comboboxTotalMonitor.Visibility = Visibility.Hidden;
                    this.radiobtnVideoBufferOn.Visibility = Visibility.Hidden;
                    this.radiobtnVideoBufferOff.Visibility = Visibility.Hidden;
                    this.checkboxCudaOption.Visibility = Visibility.Hidden;
                    this.textblockInfoDeviceType.Visibility = Visibility.Visible;
                    this.textblockInfoModelName.Visibility = Visibility.Visible;
                    this.textblockInfoAddress.Visibility = Visibility.Visible;
                    this.textblockInfoPort.Visibility = Visibility.Visible;
                    this.textblockInfoPropterty.Visibility = Visibility.Visible;
                    this.textblockInfoLicense.Visibility = Visibility.Hidden;
                    this.textblockVideoBuffer.Visibility = Visibility.Hidden;
                    this.textblockIFrame.Visibility = Visibility.Hidden;
                    this.textblockLowResolution.Visibility = Visibility.Hidden;
                    this.textblockTotalMonitor.Visibility = Visibility.Hidden;
                    this.textblockTotalCamsOver1.Visibility = Visibility.Hidden;
                    this.textblockTotalCamsOver2.Visibility = Visibility.Hidden;
                    this.textblockCudaDecoder.Visibility = Visibility.Hidden;
                    this.textblockCudaOption.Visibility = Visibility.Hidden;

                    // SPD shows no option spinners. Only its address and port become editable.
                    if (decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_SPD)
                    {
                        this.IPInputBoxHost.IsEnabled = true;
                        this.textboxPort.IsEnabled = true;
                    }
                    else if (decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP | decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_PC_INTEL)
                    {
                        // MIP and PC_INTEL both show I-frame, resolution and buffer spinners. The
                        // single | evaluates both comparisons and gives the same result as ||.
                        this.decimalupdownVideoBuffer.Visibility = Visibility.Visible;
                        this.decimalupdownIFrame.Visibility = Visibility.Visible;
                        this.decimalupdownLowResolution.Visibility = Visibility.Visible;
                        this.textblockVideoBuffer.Visibility = Visibility.Visible;
                        this.textblockIFrame.Visibility = Visibility.Visible;
                        this.textblockLowResolution.Visibility = Visibility.Visible;
                        this.textblockTotalCamsOver1.Visibility = Visibility.Visible;
                        this.textblockTotalCamsOver2.Visibility = Visibility.Visible;

                        // Only MIP adds the monitor-count combo and the CUDA controls. PC_INTEL
                        // leaves them hidden.
                        if (decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP)
                        {
                            this.comboboxTotalMonitor.Visibility = Visibility.Visible;
                            this.textblockTotalMonitor.Visibility = Visibility.Visible;
                            this.checkboxCudaOption.Visibility = Visibility.Visible;
                            this.textblockCudaDecoder.Visibility = Visibility.Visible;
                            this.textblockCudaOption.Visibility = Visibility.Visible;
                            this.decimalupdownCudaOption.Visibility = Visibility.Visible;
                        }

                        //**해당 VMD Uuid와 연결된 MonitorCnt에 맞게 해상도 셋팅
                        comboboxTotalMonitor.Items.Clear();

                        // The combo gets the strings "1" to "max", and the selection is set to the
                        // active count minus 1. For example, max 4 and active 2 give items "1" to
                        // "4" with index 1 selected, which shows "2". An active count of 0 sets
                        // index -1, so nothing is selected.
                        int maxCnt = decoderServer.m_nMaxMonitorCnt;
                        int vmonitorCnt = decoderServer.m_nActiveMonitorCnt;
                        for (int i = 0; i < maxCnt; i++)
                        {
                            comboboxTotalMonitor.Items.Add((i + 1).ToString());
                        }
                        comboboxTotalMonitor.SelectedIndex = vmonitorCnt - 1;

                        // Each stored value is copied into its spinner only when it is in range.
                        // Out of range, the spinner keeps whatever value the previously selected
                        // decoder left in it.
                        var iframe = decoderServer.m_nUseIFrame;
                        var lowResolution = decoderServer.m_nUseLowResolution;
                        var videoBuffer = decoderServer.m_nVideoBuffer;
                        var isCudaDecoderCap = decoderServer.m_bCudaDecoderCap;
                        var isUseCudaDecoder = decoderServer.m_bUseCudaDecoder;
                        var cudaDecoderCnt = decoderServer.m_nCudaDecoderChannel;

                        //IFrame 셋팅
                        if (iframe >= 16 && iframe <= 64)
                        {
                                // The I-frame count is accepted from 16 to 64. A stored 8 leaves
                                // the spinner unchanged.
                                decimalupdownIFrame.Value = iframe;
                        }

                        //해상도 셋팅
                        decimalupdownLowResolution.Maximum = 64;       //Maximum 초기화
                        // The maximum is set back to 64 because the MIP_ZALNORO branch lowers it
                        // to 16. Without this, a MIP decoder selected after a MIP_ZALNORO one
                        // would be capped at 16.
                        if (lowResolution >= 1 && lowResolution <= 64)
                        {
                            decimalupdownLowResolution.Value = lowResolution;
                        }

                        //버퍼 타임 셋팅
                        if (videoBuffer >= 100 && videoBuffer <= 1000)
                        {
                                // The buffer value is taken only from 100 to 1000. Apply reads it
                                // back with commas removed.
                                decimalupdownVideoBuffer.Value = videoBuffer;
                        }

                        //Show Cuda Decoder Option 셋팅
                        if (isCudaDecoderCap)
                        {
                            // CUDA controls are enabled only when the decoder reports the
                            // capability.
                            this.checkboxCudaOption.IsEnabled = true;
                            this.textblockCudaDecoder.IsEnabled = true;
                            this.textblockCudaOption.IsEnabled = true;
                            this.decimalupdownCudaOption.IsEnabled = true;
                        }
                        else
                        {
                            // Without the capability, the local flag is forced to false so the
                            // checkbox shows unchecked even if the server has the flag stored as
                            // true. The server object itself is not changed here.
                            isUseCudaDecoder = false;
                            this.checkboxCudaOption.IsEnabled = false;
                            this.textblockCudaDecoder.IsEnabled = false;
                            this.textblockCudaOption.IsEnabled = false;
                            this.decimalupdownCudaOption.IsEnabled = false;
                        }

                        //Use Cuda Decoder check 셋팅
                        if (isUseCudaDecoder)
                        {
                            // Checking the box also enables the channel-count spinner, the same as
                            // buttonCheckCuda_Checked does when the user ticks it.
                            checkboxCudaOption.IsChecked = true;
                            this.decimalupdownCudaOption.IsEnabled = true;
                        }
                        else
                        {
                            checkboxCudaOption.IsChecked = false;
                            this.decimalupdownCudaOption.IsEnabled = false;
                        }

                        //Cuda Decoder Option 셋팅
                        if (cudaDecoderCnt >= 2 && cudaDecoderCnt <= 36)
                        {
                            // The channel count is accepted from 2 to 36.
                            decimalupdownCudaOption.Value = cudaDecoderCnt;
                        }
                    }
                    // for mini decoder(SPD-500)
                    else if(decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
                    {
                        // MIP_ZALNORO hides the properties box and shows resolution plus On/Off
                        // buffer radio buttons instead of the buffer spinner and I-frame spinner.
                        this.textboxProperties.Visibility = Visibility.Hidden;
                        this.textblockInfoPropterty.Visibility = Visibility.Hidden;
                        this.decimalupdownLowResolution.Visibility = Visibility.Visible;
                        this.radiobtnVideoBufferOn.Visibility = Visibility.Visible;
                        this.radiobtnVideoBufferOff.Visibility = Visibility.Visible;
                        this.textblockVideoBuffer.Visibility = Visibility.Visible;
                        this.textblockLowResolution.Visibility = Visibility.Visible;
                        this.textblockTotalCamsOver2.Visibility = Visibility.Visible;

                        // Only resolution and buffer apply to this type. The other option fields
                        // of the server are not read here.
                        var lowResolution = decoderServer.m_nUseLowResolution;
                        var videoBuffer = decoderServer.m_nVideoBuffer;

                        //해상도 셋팅
                        decimalupdownLowResolution.Maximum = 16;       //Maximum 초기화
                        // The cap is 16 for this type, and stored values from 1 to 16 are
                        // accepted. Apply turns the radio choice back into 600 or 0.
                        if (lowResolution >= 1 && lowResolution <= 16)
                        {
                            decimalupdownLowResolution.Value = lowResolution;
                        }

                        //버퍼 타임 셋팅
                        if (videoBuffer == 0)
                            this.radiobtnVideoBufferOff.IsChecked = true;
                        else
                            this.radiobtnVideoBufferOn.IsChecked = true;
                    }

                    // These fields are filled for every decoder type after the per-type branches.
                    // The model text is a fixed literal and does not come from the device.
                    this.textboxName.Text = decoderServer.Name;
                    this.textboxDescription.Text = decoderServer.Description;
                    this.textboxDeviceType.Text = decoderServer.m_nDecoderType.ToString();
                    this.textboxModel.Text = "Fensafen Decoder";
                    this.maskedtextboxIP.Text = decoderServer.NetInfo.GetAddress(ADDRESS_TYPE.NETWORK_ADDRESS);
                    this.textboxPort.Text = decoderServer.NetInfo.GetPort(ADDRESS_TYPE.NETWORK_ADDRESS).ToString();
                    this.textboxLicense.Text = "";
                    // The properties text is only set for SPD, MIP and PC_INTEL. For MIP_ZALNORO
                    // it keeps its earlier text, but the box is hidden.
                    if (decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_SPD)
                        this.textboxProperties.Text = "Firmware Version: " + decoderServer.NetInfo.m_strVersion;

                    else if (decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP | decoderServer.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_PC_INTEL)
                        this.textboxProperties.Text = "VMD Version: " + decoderServer.NetInfo.m_strVersion + Environment.NewLine +
                                                      "PC Spec: " + decoderServer.m_strPCSpec;
                    // Apply is enabled for decoders. UpdateVmgInfo disables it, so the button
                    // state always follows the last selected node type.
                    this.buttonApply.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Shows a VMG node read-only. Its name and description are disabled, all option controls
        /// are hidden, the license row is shown, and Apply is disabled.
        /// </summary>
        private void UpdateVmgInfo(VMM.Model.UnitModel TreeSelectedItem)
        {
            if (TreeSelectedItem == null)
            {
                this.textboxName.Text = "";
                this.textboxDescription.Text = "";
                this.textboxDeviceType.Text = "";
                this.textboxModel.Text = "";
                this.maskedtextboxIP.Text = "";
                this.textboxPort.Text = "";
                this.textboxProperties.Text = "VMG Version: " + Environment.NewLine +
                                              "PC Spec: ";
                this.comboboxTotalMonitor.Items.Clear();
            }
            else
            {
                // The license row appears only for VMG nodes. The decoder and monitor views hide
                // it again.
                var vmg = TreeSelectedItem.Unit as Vmg;
                if (vmg != null)
                {
                    this.textboxName.Text = vmg.Name;
                    this.textboxDescription.Text = vmg.Description;
                    this.textboxDeviceType.Text = "VMG";
                    this.textboxModel.Text = vmg.NetInfo.m_strModelName;
                    this.maskedtextboxIP.Text = vmg.NetInfo.GetAddress(ADDRESS_TYPE.NETWORK_ADDRESS);
                    this.textboxPort.Text = vmg.NetInfo.GetPort(ADDRESS_TYPE.NETWORK_ADDRESS).ToString();
                    this.textboxProperties.Text = "VMG Version: " + vmg.NetInfo.m_strVersion + Environment.NewLine +
                                                  "PC Spec: " + vmg.m_strPCSpec;
                    this.textboxName.IsEnabled = false;
                    this.textboxDescription.IsEnabled = false;
                    this.IPInputBoxHost.IsEnabled = false;
                    this.textboxPort.IsEnabled = false;
                    this.textboxDeviceType.Visibility = Visibility.Visible;
                    this.textboxModel.Visibility = Visibility.Visible;
                    this.maskedtextboxIP.Visible = true;
                    this.IPInputBoxHost.Visibility = Visibility.Visible;
                    this.textboxPort.Visibility = Visibility.Visible;
                    this.textboxProperties.Visibility = Visibility.Visible;
                    this.decimalupdownVideoBuffer.Visibility = Visibility.Hidden;
                    this.decimalupdownIFrame.Visibility = Visibility.Hidden;
                    this.decimalupdownLowResolution.Visibility = Visibility.Hidden;
                    this.decimalupdownCudaOption.Visibility = Visibility.Hidden;
                    this.comboboxTotalMonitor.Visibility = Visibility.Hidden;
                    this.radiobtnVideoBufferOn.Visibility = Visibility.Hidden;
                    this.radiobtnVideoBufferOff.Visibility = Visibility.Hidden;
                    this.checkboxCudaOption.Visibility = Visibility.Hidden;
                    this.textblockInfoDeviceType.Visibility = Visibility.Visible;
                    this.textblockInfoModelName.Visibility = Visibility.Visible;
                    this.textblockInfoAddress.Visibility = Visibility.Visible;
                    this.textblockInfoPort.Visibility = Visibility.Visible;
                    this.textblockInfoPropterty.Visibility = Visibility.Visible;
                    this.textblockVideoBuffer.Visibility = Visibility.Hidden;
                    this.textblockIFrame.Visibility = Visibility.Hidden;
                    this.textblockLowResolution.Visibility = Visibility.Hidden;
                    this.textblockTotalMonitor.Visibility = Visibility.Hidden;
                    this.textblockTotalCamsOver1.Visibility = Visibility.Hidden;
                    this.textblockTotalCamsOver2.Visibility = Visibility.Hidden;
                    this.textblockCudaDecoder.Visibility = Visibility.Hidden;
                    this.textblockCudaOption.Visibility = Visibility.Hidden;
                    this.textblockInfoLicense.Visibility = Visibility.Visible;
                    this.textboxLicense.Visibility = Visibility.Visible;
                    // A licensed channel count of 0 shows the promotion text. Otherwise it shows
                    // the count, for example "16 Channel Licensed".
                    if (vmg.m_nLicenseChannel != 0)
                        textboxLicense.Text = vmg.m_nLicenseChannel + " Channel Licensed";
                    else
                        textboxLicense.Text = "Promotion";
                    this.buttonApply.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Shows a decoder monitor with only name and description, both editable. Every other field
        /// and label is hidden. Apply is enabled so the rename can be saved through the parent
        /// decoder.
        /// </summary>
        private void UpdateDecoderMonitorInfo(VMM.Model.UnitModel TreeSelectedItem)
        {
            if (TreeSelectedItem == null)
            {
                this.textboxName.Text = "";
                this.textboxDescription.Text = "";
                this.textboxDeviceType.Text = "";
                this.textboxModel.Text = "";
                this.maskedtextboxIP.Text = "";
                this.textboxPort.Text = "";
                this.textboxProperties.Text = "VMG Version: " + Environment.NewLine + "PC Spec: ";
                this.comboboxTotalMonitor.Items.Clear();
            }
            else
            {
                var monitor = TreeSelectedItem.Unit as DecoderMonitor;
                if (monitor != null)
                {
                    // Only Name and Description come from the monitor. The hidden fields keep the
                    // values of the previously selected node.
                    this.textboxName.Text = monitor.Name;
                    this.textboxDescription.Text = monitor.Description;
                    this.textboxName.IsEnabled = true;
                    this.textboxDescription.IsEnabled = true;
                    this.textboxDeviceType.Visibility = Visibility.Hidden;
                    this.textboxModel.Visibility = Visibility.Hidden;
                    this.maskedtextboxIP.Visible = false;
                    this.IPInputBoxHost.Visibility = Visibility.Hidden;
                    this.textboxPort.Visibility = Visibility.Hidden;
                    this.textboxProperties.Visibility = Visibility.Hidden;
                    this.textboxLicense.Visibility = Visibility.Hidden;
                    this.decimalupdownVideoBuffer.Visibility = Visibility.Hidden;
                    this.decimalupdownIFrame.Visibility = Visibility.Hidden;
                    this.decimalupdownLowResolution.Visibility = Visibility.Hidden;
                    this.decimalupdownCudaOption.Visibility = Visibility.Hidden;
                    this.comboboxTotalMonitor.Visibility = Visibility.Hidden;
                    this.radiobtnVideoBufferOn.Visibility = Visibility.Hidden;
                    this.radiobtnVideoBufferOff.Visibility = Visibility.Hidden;
                    this.checkboxCudaOption.Visibility = Visibility.Hidden;
                    this.textblockInfoDeviceType.Visibility = Visibility.Hidden;
                    this.textblockInfoModelName.Visibility = Visibility.Hidden;
                    this.textblockInfoAddress.Visibility = Visibility.Hidden;
                    this.textblockInfoPort.Visibility = Visibility.Hidden;
                    this.textblockInfoPropterty.Visibility = Visibility.Hidden;
                    this.textblockInfoLicense.Visibility = Visibility.Hidden;
                    this.textblockVideoBuffer.Visibility = Visibility.Hidden;
                    this.textblockIFrame.Visibility = Visibility.Hidden;
                    this.textblockLowResolution.Visibility = Visibility.Hidden;
                    this.textblockTotalMonitor.Visibility = Visibility.Hidden;
                    this.textblockTotalCamsOver1.Visibility = Visibility.Hidden;
                    this.textblockTotalCamsOver2.Visibility = Visibility.Hidden;
                    this.textblockCudaDecoder.Visibility = Visibility.Hidden;
                    this.textblockCudaOption.Visibility = Visibility.Hidden;
                    this.buttonApply.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Opens the system diagram popup as a modal dialog, blocking this control until it closes.
        /// </summary>
        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            popupSystemDiagram f = new popupSystemDiagram();
            f.ShowDialog();
        }

        /// <summary>
        /// Validates the name and description, then applies the edits to the selected decoder or
        /// monitor object in memory. It builds a VmdOption for option-capable decoder types, finds
        /// the VMG's video wall, and hands everything to CheckUpdate with bSetDelete true.
        /// </summary>
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            // Stops the button from keeping focus after the click.
            buttonApply.Focusable = false;
            Language language = CommonLib.Language.GetInstance();

            // A name that is empty after trimming shows a warning. Because the checks form an
            // if/else-if chain, nothing else runs for that click.
            if (this.textboxName.Text.Trim().Length == 0)
            {
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), this);
            }
            else if (textboxName.Text.Length > 64 || textboxDescription.Text.Length > 64)
            {
                // The 64-character limit is checked on the untrimmed text of both boxes, so
                // leading or trailing spaces count.
                popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                return;
            }
            else
            {
                // Apply acts on the current tree selection, not on the node whose data filled the
                // panel. With no UnitModel selected it does nothing.
                VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                if (item == null) return;
                DecoderServer server = null;
                VmdOption option = null;
                uint MonitorIndex = 0;
                string MonitorNewName = "";

                // For a monitor, the edit goes to the matching entry in the parent decoder's
                // m_lstDecoderMonitor, found by Uuid, and the decoder is what gets sent. option
                // stays null, so no VMD option request follows. The monitor's index is passed on
                // so that CheckUpdate can rename the wall monitor bound to it.
                DecoderMonitor changedmonitor = item.Unit as DecoderMonitor;
                if (changedmonitor != null)
                {
                    VMM.Model.UnitModel dcserver = item.Parent as VMM.Model.UnitModel;
                    if (dcserver != null)
                    {
                        server = dcserver.Unit as DecoderServer;
                        if (server != null)
                        {
                            // If the parent node is missing, is not a decoder, or has no monitor
                            // with this Uuid, server or MonitorIndex stays at its default. A null
                            // server ends the method below, and an index of 0 skips the wall
                            // rename.
                            DecoderMonitor monitor = server.m_lstDecoderMonitor.Find(x => x.Uuid == changedmonitor.Uuid);
                            if (monitor != null)
                            {
                                MonitorIndex = monitor.m_nDecoderMonitorIndex;
                                // The chained assignment trims the textbox in place and stores the
                                // same trimmed text as the monitor's name.
                                monitor.Name = this.textboxName.Text = this.textboxName.Text.Trim();
                                MonitorNewName = this.textboxName.Text;
                                monitor.Description = this.textboxDescription.Text;
                            }
                        }
                    }
                }
                else
                {
                    // For a decoder node, the name, description, address and port are written
                    // straight into the DecoderServer held by the tree node.
                    server = item.Unit as DecoderServer;
                    if (server != null)
                    {
                        server.Name = this.textboxName.Text.Trim();
                        this.textboxName.Text = this.textboxName.Text.Trim();
                        server.Description = this.textboxDescription.Text;
                        // The address is written before the port is checked, so an invalid port
                        // returns with the new address already stored in the object.
                        server.NetInfo.SetAddress(ADDRESS_TYPE.NETWORK_ADDRESS, this.maskedtextboxIP.Text);
                        UInt16 port = server.NetInfo.GetPort(ADDRESS_TYPE.NETWORK_ADDRESS);
                        // On a parse failure TryParse sets port to 0, and that 0 is written into
                        // NetInfo before the method returns. For example, "abc" or "70000" ends
                        // with port 0.
                        if (UInt16.TryParse(this.textboxPort.Text, out port) == false)
                        {
                            Language la = CommonLib.Language.GetInstance();
                            popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.ERROR, la.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                            server.NetInfo.SetPort(ADDRESS_TYPE.NETWORK_ADDRESS, port);
                            return;
                        }
                        server.NetInfo.SetPort(ADDRESS_TYPE.NETWORK_ADDRESS, port);
                        // The option is keyed by the decoder's Uuid. CheckUpdate sends it to the
                        // decoder's parent VMG.
                        option = new VmdOption();
                        option.m_VmdUuid = server.Uuid;
                        if (server.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP || server.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_PC_INTEL)
                        {
                            // All six values must parse before anything is copied. Commas are
                            // stripped from the buffer text, so "1,000" parses as 1000. The CUDA
                            // flag goes through IsChecked.ToString(), which gives "True" or
                            // "False". The monitor count parses the selected combo string, for
                            // example "3" gives 3. If any parse fails, the server fields stay
                            // unchanged.
                            if (UInt32.TryParse(this.decimalupdownIFrame.Text, out option.m_nIFrameCount) == true &&
                                UInt32.TryParse(this.decimalupdownLowResolution.Text, out option.m_nLowResolutionCount) == true &&
                                UInt32.TryParse(this.decimalupdownVideoBuffer.Text.Replace(",", ""), out option.m_nBufferingDuration) == true &&
                                Boolean.TryParse(this.checkboxCudaOption.IsChecked.ToString(), out option.m_bUseCudaDecoder) == true &&
                                UInt32.TryParse(this.decimalupdownCudaOption.Text, out option.m_nCudaDecoderChannel) == true &&
                                UInt32.TryParse(Convert.ToString(this.comboboxTotalMonitor.SelectedValue), out option.m_nVmdMonitorCount) == true)
                            {
                                // The server object is updated only when at least one value
                                // differs. SVMC_SetSVMDecoder later sends this same object, so the
                                // copied values travel with it.
                                if (server.m_nUseIFrame != option.m_nIFrameCount ||
                                    server.m_nUseLowResolution != option.m_nLowResolutionCount ||
                                    server.m_nVideoBuffer != option.m_nBufferingDuration ||
                                    server.m_bUseCudaDecoder != option.m_bUseCudaDecoder ||
                                    server.m_nCudaDecoderChannel != option.m_nCudaDecoderChannel ||
                                    server.m_nActiveMonitorCnt != option.m_nVmdMonitorCount)
                                {
                                    // The uint option values are cast to int for the server
                                    // fields. The spinners keep them within small ranges, such as
                                    // 16 to 64 for the I-frame count.
                                    server.m_nUseIFrame = (int)option.m_nIFrameCount;
                                    server.m_nUseLowResolution = (int)option.m_nLowResolutionCount;
                                    server.m_nActiveMonitorCnt = (int)option.m_nVmdMonitorCount;
                                    server.m_nVideoBuffer = (int)option.m_nBufferingDuration;
                                    server.m_bUseCudaDecoder = option.m_bUseCudaDecoder;
                                    server.m_nCudaDecoderChannel = (int)option.m_nCudaDecoderChannel;
                                }
                            }
                        }
                            //for mini decoder(SPD-500)
                        else if (server.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
                        {
                            // The On radio button maps to a buffer of 600 and Off maps to 0,
                            // matching how UpdateDecoderInfo treats 0 as Off and any other value
                            // as On.
                            if (this.radiobtnVideoBufferOn.IsChecked == true)
                                option.m_nBufferingDuration = 600;
                            else
                                option.m_nBufferingDuration = 0;

                            // Only the resolution is parsed for this type. The buffer comes from
                            // the radio buttons above, and the I-frame and CUDA option fields stay
                            // at their defaults.
                            if (UInt32.TryParse(this.decimalupdownLowResolution.Text, out option.m_nLowResolutionCount) == true)
                            {
                                if (server.m_nUseLowResolution != option.m_nLowResolutionCount ||
                                    server.m_nVideoBuffer != option.m_nBufferingDuration)
                                {
                                    server.m_nUseLowResolution = (int)option.m_nLowResolutionCount;
                                    server.m_nVideoBuffer = (int)option.m_nBufferingDuration;
                                }
                            }
                        }
                        else
                        {
                            // SPD and any other type send no option. Only the edited name,
                            // description, address and port go out through SVMC_SetSVMDecoder.
                            option = null;
                        }
                    }
                }

                // Reached with a null server when a monitor's parent decoder could not be found.
                // In that case nothing is sent.
                if (server == null) return;

                // If the VMG has no VideoWall item, a fresh VideoWall is used, so CheckUpdate
                // always gets a non-null wall object.
                VideoWall wallDevice = new VideoWall();
                // Items are looked up under the decoder's ParentUuid, its VMG, and the first
                // VideoWall found is used.
                List<BaseObj> elemList = dataCenter.SelectAllItemsOfVMG(server.ParentUuid);
                foreach (BaseObj elem in elemList)
                {
                    if (elem is CommonLib.Channels.VideoWall)
                    {
                        wallDevice = (VideoWall)elem;
                        break;
                    }
                }
                // A bSetDelete of true selects the update path in CheckUpdate. MonitorIndex is
                // non-zero only for a monitor edit.
                CheckUpdate(wallDevice, CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER, server, true, option, MonitorIndex, MonitorNewName);
            }
        }

        /// <summary>
        /// Decoder or Vmg
        /// </summary>
        /// <param name="wallDevice"></param>
        /// <param name="UnitType"></param>
        /// <param name="unit"></param>
        /// <param name="bSetDelete"></param>
        /// <param name="option"></param>
        /// <param name="nChangedMonitorIndex"></param>
        /// <param name="strChangedMonitorName"></param>
        private void CheckUpdate(VideoWall wallDevice, CHANNEL_TYPE UnitType, BaseObj unit, bool bSetDelete, VmdOption option, uint nChangedMonitorIndex = 0, string strChangedMonitorName = "")
        {
            // Sends an update or delete for a decoder, or a delete for a VMG, after making sure
            // the wall is not in wall mode. If the wall is in a mode, the user must confirm before
            // the mode is cleared. Answering No returns before any request is sent, including the
            // option.
            Language language = CommonLib.Language.GetInstance();
            //wall mode 상태인지 확인
            if (wallDevice.m_LastWallModeType != WALLMODE.WALLMODE_NONE)
            {
                // The Yes/No dialog is modal. Every request below depends on its answer when a
                // wall mode is active.
                if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == MessageBoxResult.Yes)
                {
                    //decoder가 wall mode 상태일때 강제 redef
                    if (this.systemManager.SVMC_SetWallMode(wallDevice.ParentUuid, wallDevice.Uuid, WALLMODE.WALLMODE_NONE, Guid.Empty))
                    {
                        // The local wall state is reset and pushed only when SVMC_SetWallMode
                        // returns true. The option and the decoder request are still sent when it
                        // returns false.
                        wallDevice.m_LastWallModeUuid = Guid.Empty;
                        wallDevice.m_LastWallModeType = WALLMODE.WALLMODE_NONE;
                        this.systemManager.SVMC_SetWallInfo(wallDevice, true);
                    }
                    // The option goes to unit.ParentUuid, which for a decoder is its VMG. It is
                    // null for monitor edits, SPD decoders and all deletions.
                    if (option != null)
                    {
                        this.systemManager.SVMC_SetVMDOption(unit.ParentUuid, option);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // With no wall mode active there is no dialog, and the option is sent directly.
                if (option != null)
                {
                    this.systemManager.SVMC_SetVMDOption(unit.ParentUuid, option);
                }
            }

            // Only decoder and VMG channel types are handled. Any other type sends nothing beyond
            // the option above.
            switch (UnitType)
            {
                case CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER:
                    if (bSetDelete == true)
                    {
                        // The whole DecoderServer object is sent, carrying the name, address, port
                        // and option fields that buttonApply_Click copied into it.
                        this.systemManager.SVMC_SetSVMDecoder((DecoderServer)unit);

                        // A non-zero index means a monitor was renamed. The wall monitor bound to
                        // that decoder and monitor index gets the new source name, and the wall
                        // info is pushed with false as its second argument.
                        if (nChangedMonitorIndex != 0)
                        {
                            // Matches on both the decoder Uuid and the monitor index. A monitor
                            // not placed on the wall has no match, and the wall is not pushed.
                            WallMonitor wmnt = wallDevice.m_lstWallMonitor.Find(x => (x.m_DecoderUuid == unit.Uuid && x.m_nDecoderMonitorIndex == nChangedMonitorIndex));
                            if (wmnt != null)
                            {
                                wmnt.m_strSourceName = strChangedMonitorName;
                                this.systemManager.SVMC_SetWallInfo(wallDevice, false);
                            }
                        }
                    }
                    else
                    {
                        // Deletion is requested first, then every wall monitor bound to this
                        // decoder is unbound locally, and the wall is pushed once with all of them
                        // changed.
                        this.systemManager.SVMC_DeleteSVMDecoder(unit.Uuid);
                        // FindAll returns every wall monitor showing this decoder, so a decoder on
                        // three wall monitors clears all three.
                        var deleteWallMonitorUnitList = wallDevice.m_lstWallMonitor.FindAll(x => x.m_DecoderUuid == unit.Uuid);
                        foreach (var deleteWallMonitorUnit in deleteWallMonitorUnitList)
                        {
                            //decoder가 왈모니터에 연결된 상태일시 우선 연결 해제
                            deleteWallMonitorUnit.m_DecoderUuid = Guid.Empty;
                            // The source type, name and both indexes are cleared together with the
                            // decoder Uuid, so no leftover field still points at the deleted
                            // decoder.
                            deleteWallMonitorUnit.m_nMonitorSourceType = SVM_DEVICE_TYPE.DEVICE_TYPE_NULL;
                            deleteWallMonitorUnit.m_strSourceName = "";
                            deleteWallMonitorUnit.m_nDecoderMonitorIndex = 0;
                            deleteWallMonitorUnit.m_nSourceIndex = 0;
                        }
                        // One push after the loop sends the wall with every unbound monitor at
                        // once, including when the list was empty.
                        this.systemManager.SVMC_SetWallInfo(wallDevice, false); 
                    }
                    break;
                case CHANNEL_TYPE.CHANNEL_TYPE_VMG:
                    // VMG deletion ignores bSetDelete and the option. The wall was only used above
                    // for the wall-mode check.
                    this.systemManager.SVMC_DeleteVMG(unit.Uuid);
                    break;
            }
        }

        #endregion

        #region Local event proc function
        /// <summary>
        /// Runs each time the control is shown or hidden. On show it resets the inputs, rebuilds
        /// the tree, registers the event callbacks, applies the language, sets VMG connection icons
        /// and selects the first node. On hide it unchecks both registration toggles.
        /// </summary>
        private void LayoutRoot_IsVisibleChanged(object sender,
                                                 DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Clears the inputs before the tree is rebuilt, so no values from the last visit
                // remain.
                InitializeUIComponent();

                // Subscribed before the tree is rebuilt, so the first node is selected once WPF
                // generates the item containers. The handler unsubscribes itself after the first
                // completed generation.
                this.treeviewDecoder.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;

                // The tree must be rebuilt before the callbacks are registered and before the
                // status loop below, which walks DecoderObjects.
                this.RefreshTreeView();
                // From here on, data-center events and responses reach OnEvent and OnResponse.
                this.dataCenter.SetEventHandler(new DeleOnEvent(this.OnEvent), new DeleOnResponse(this.OnResponse));
                
                UpdateLanguage();

                DecoderServer server;
                //디코더 연결상태 표시
                foreach (VMM.Infrastructure.EnhancedTreeViewItem _item in DecoderObjects)
                {
                    VMM.Model.UnitModel item = (VMM.Model.UnitModel)_item;
                    // An unconnected VMG gets the disabled icon in all three states, and every
                    // decoder under it is greyed too. A connected VMG gets normal icons, and its
                    // decoders keep their current icons until status events or responses update
                    // them. Monitors are not touched here.
                    if (this.systemManager.SVMC_GetDeviceStatus(item.Uuid) == false)
                    {
                        item.NormalImageString = "/VMM;component\\Icon\\setup_tree_vmg_disable.png";
                        item.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_vmg_disable.png";
                        item.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_vmg_disable.png";

                        // Enumerates the VMG's Children as UnitModel. Only decoder units get new
                        // icons.
                        foreach (VMM.Model.UnitModel unit in item.Children)
                        {
                            server = unit.Unit as DecoderServer;
                            if (server != null)
                            {
                                // SPD and MIP_ZALNORO use the hardware decoder image. Every other
                                // decoder type uses the software image, the same split that
                                // UpdateDecodersStatusIcon makes.
                                if (server.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_SPD 
                                    || server.m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
                                {
                                    unit.NormalImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png";
                                    unit.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png";
                                    unit.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png";
                                }
                                else
                                {
                                    unit.NormalImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png";
                                    unit.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png";
                                    unit.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Separate images for normal, hover and pressed, unlike the disabled
                        // state, which uses one image for all three.
                        item.NormalImageString = "/VMM;component\\Icon\\setup_tree_vmg_normal.png";
                        item.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_vmg_over.png";
                        item.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_vmg_press.png";
                    }

                    // Setting ContextMenu to null removes the menus from these text boxes. The
                    // assignments sit inside the loop, so they run once per VMG node and not at
                    // all when the tree is empty.
                    textboxAutoID.ContextMenu = null;
                    textboxAutoPassword.ContextMenu = null;
                    textboxDescription.ContextMenu = null;
                    textboxDeviceType.ContextMenu = null;
                    textboxLicense.ContextMenu = null;
                    textboxManualDesc.ContextMenu = null;
                    textboxManualDevicePort.ContextMenu = null;
                    textboxManualID.ContextMenu = null;
                    textboxManualName.ContextMenu = null;
                    textboxManualPassword.ContextMenu = null;
                    textboxModel.ContextMenu = null;
                    textboxName.ContextMenu = null;
                    textboxPort.ContextMenu = null;
                    textboxProperties.ContextMenu = null;
                }

                // 첫번째 아이템 선택
                if (DecoderObjects.Count > 0 && treeviewDecoder.Items.Count > 0)
                {
                    // ContainerFromIndex returns null while containers are not yet generated. In
                    // that case the StatusChanged handler subscribed above makes the selection.
                    TreeViewItem item = treeviewDecoder.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }
            }
            else
            {
                // Hiding the control unchecks both registration toggles, so they start closed the
                // next time it is shown.
                buttonCheckAuto.IsChecked = false;
                buttonCheckManual.IsChecked = false;
            }
        }

        /// <summary>
        /// Empties every text and password box of the detail panel and both registration forms.
        /// Password boxes are cleared through Password because they have no Text.
        /// </summary>
        private void InitializeUIComponent()
        {
            textboxAutoID.Text = "";
            textboxAutoPassword.Password = "";
            textboxDescription.Text = "";
            textboxDeviceType.Text = "";
            textboxLicense.Text = "";
            textboxManualDesc.Text = "";
            maskedtextboxIP01.Text = "";
            textboxManualDevicePort.Text = "";
            textboxManualID.Text = "";
            textboxManualName.Text = "";
            textboxManualPassword.Password = "";
            textboxModel.Text = "";
            textboxName.Text = "";
            textboxPort.Text = "";
            textboxProperties.Text = "";
            maskedtextboxIP.Text = "";
            textboxManualDecoderPath.Text = "";
        }

        void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            // Acts only when generation has finished. Earlier status changes are ignored and the
            // handler stays subscribed.
            if (treeviewDecoder.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                // Unsubscribes first, so later regenerations, such as after a tree refresh, do not
                // move the selection back to the first node.
                treeviewDecoder.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;
                TreeViewItem firstItem = treeviewDecoder.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                if (firstItem != null)
                {
                    firstItem.IsSelected = true;
                    firstItem.Focus();
                }
            }
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Receives data-center events and dispatches them by command: it keeps the tree in step
        /// with adds, updates and deletes, switches status icons, and collects auto-search results.
        /// It returns 0 for every event.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            Language language = CommonLib.Language.GetInstance();
            switch (EvtObj.m_nCommand)
            {
                // Handles the add, then refreshes the auto-registration window, and clears the
                // flag set when an add request was sent.
                case EVENT_TYPE.EVENT_TYPE_ADD_OBJECT:
                    this.Evt_AddObject(EvtObj);

                    this.RefreshAutoRegistrationWindow(EvtObj);
                    isClickedAddbuttonHere = false;
                    break;

                case EVENT_TYPE.EVENT_TYPE_UPDATE_OBJECT:
                    this.Evt_UpdateObject(EvtObj);
                    this.RefreshAutoRegistrationWindow(EvtObj);
                    break;

                case EVENT_TYPE.EVENT_TYPE_DELETE_OBJECT:
                    this.Evt_DeleteObject(EvtObj);
                    this.RefreshAutoRegistrationWindow(EvtObj);
                    break;

                case EVENT_TYPE.EVENT_TYPE_USER_DEF:
                    switch (EvtObj.m_nSubCommand)
                    {
                        // Ping events are accepted and ignored. A language change reapplies every
                        // UI string.
                        case SUB_EVENT_TYPE.SUB_EVENT_TYPE_PING_CONNECTION:
                            break;

                        case SUB_EVENT_TYPE.SUB_EVENT_TYPE_USER_CHANGE_LANGUAGE:
                            this.UpdateLanguage();
                            break;
                    }

                    break;
                //장비 RUN/STOP상태 표시 동기화
                //UI를 Refresh 필요!
                case EVENT_TYPE.EVENT_TYPE_STOP_SVM_PROCESS:
                    // When a VMG process stops, the VMG gets disabled icons and each decoder under
                    // it is passed to UpdateDecodersStatusIcon as disconnected.
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVENT_TYPE_STOP_VMG_PROCESS)
                    {
                        foreach (VMM.Infrastructure.EnhancedTreeViewItem _item in DecoderObjects)
                        {
                            VMM.Model.UnitModel item = (VMM.Model.UnitModel)_item;
                            if (EvtObj.Uuid == item.Uuid)
                            {
                                item.NormalImageString = "/VMM;component\\Icon\\setup_tree_vmg_disable.png";
                                item.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_vmg_disable.png";
                                item.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_vmg_disable.png";

                                foreach (VMM.Model.UnitModel unit in item.Children)
                                {
                                    // Builds a synthetic status per child so that the same icon
                                    // rules as real device-status events apply, including the
                                    // monitor icons under each decoder.
                                    DeviceStatus tmpDeviceStatus = new DeviceStatus();

                                    tmpDeviceStatus.Uuid = unit.Uuid;
                                    tmpDeviceStatus.ParentUuid = unit.ParentUuid;
                                    tmpDeviceStatus.m_nDeviceType = CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER;
                                    tmpDeviceStatus.m_nConnected = ENTITY_STATUS.ENTITY_STATUS_DISCONNECTED;

                                    UpdateDecodersStatusIcon(tmpDeviceStatus);
                                }
                            }
                        }
                    }
                    break;

                case EVENT_TYPE.EVENT_TYPE_RUN_SVM_PROCESS:
                    // When a VMG process runs again, only the VMG icon is restored.
                    // SVMC_GetDeviceStatus is called for it, but its return value is not used
                    // here.
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.SUB_EVENT_TYPE_RUN_VMG_PROCESS)
                    {
                        foreach (VMM.Infrastructure.EnhancedTreeViewItem _item in DecoderObjects)
                        {
                            VMM.Model.UnitModel item = (VMM.Model.UnitModel)_item;
                            if (EvtObj.Uuid == item.Uuid)
                            {
                                item.NormalImageString = "/VMM;component\\Icon\\setup_tree_vmg_normal.png";
                                item.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_vmg_over.png";
                                item.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_vmg_press.png";
                                this.systemManager.SVMC_GetDeviceStatus(EvtObj.Uuid);
                            }
                        }
                    }
                    break;

                case EVENT_TYPE.EVENT_TYPE_DEVICE_STATUS:
                    // Only the first element of m_lstData is read. A status for any channel type
                    // other than a decoder server is ignored.
                    DeviceStatus status = EvtObj.m_lstData[0] as DeviceStatus;
                    if (status != null)
                    {
                        if (status.m_nDeviceType == CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER)
                        {
                            this.UpdateDecodersStatusIcon(status);

                            // Status for one of the two temporary session Guids means a
                            // registration attempt did not go through. The user gets the error and
                            // both add buttons are re-enabled, since a sent request had disabled
                            // them.
                            if (status.Uuid == DEF_VALUE.TEMPORARY_SESSION_VMD_GUID || status.Uuid == DEF_VALUE.TEMPORARY_SESSION_ZALNORO_GUID)
                            {
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR,
                                                               language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"),
                                                               this);
                                buttonManualDecoderAdd.IsEnabled = true;
                                buttonAutoDecoderAdd.IsEnabled = true;
                            }
                        }
                    }
                    break;
                // AUTOSEARCH_RESPONSE
                case EVENT_TYPE.EVENT_TYPE_AUTOSEARCH_RESPONSE:
                    // Each reply entry is cast to DeviceIpScan and kept only if its model type
                    // matches one of three accepted strings: a fixed literal, "DECODER_SERVER", or
                    // the MIP_ZALNORO enum name.
                    foreach (BaseObj item in EvtObj.m_lstData)
                    {
                        DeviceIpScan data = (DeviceIpScan)item;
                        if (data != null && (data.m_strModelType == "Quavilor Decoder" || data.m_strModelType == "DECODER_SERVER" || data.m_strModelType == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO.ToString()))
                        {
                            var strMac = data.m_strMACAddress;

                            // Duplicates are detected by an exact MAC string compare against the
                            // shared list, so the same device reported by two of the three scans
                            // appears once.
                            bool bFoundDup = false;

                            foreach (DecoderAutoScanData duplicateCheckData in RegistrationDecorder.VmdAutoScanCollection)
                            {
                                if (duplicateCheckData.MacAddress == strMac)
                                {
                                    bFoundDup = true;
                                    break;
                                }
                            }

                            if (!bFoundDup)
                            {
                                bool registered = false;
                                // Scans all registered decoders to mark the entry Registered or
                                // Unregistered. This compare strips colons, so "00:1A:2B" and
                                // "001A2B" match.
                                List<BaseUnit> decoderList = this.dataCenter.SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER, "list") as List<BaseUnit>;
                                if (decoderList != null)
                                {
                                    var macAddress = data.m_strMACAddress.Replace(":", "");
                                    foreach (DecoderServer server in decoderList)
                                    {
                                        if (server.NetInfo.m_strMacAddress.Replace(":", "") == macAddress)
                                        {
                                            registered = true;
                                        }
                                    }
                                }

                                // "DECODER_SERVER" is renamed to "VMD" for display. The auto-add
                                // and grid-selection handlers accept both spellings.
                                if (data.m_strModelName == "DECODER_SERVER")
                                    data.m_strModelName = "VMD";
                                if (data.m_strDeviceName == "DECODER_SERVER")
                                    data.m_strDeviceName = "VMD";
                                // The number is taken from the list count before adding, so the
                                // first entry is 1, the second 2.
                                if (registered == false)
                                    VmdAutoScanCollection.Add(new DecoderAutoScanData(VmdAutoScanCollection.Count + 1, data, "Unregistered"));
                                else
                                    VmdAutoScanCollection.Add(new DecoderAutoScanData(VmdAutoScanCollection.Count + 1, data, "Registered"));
                            }
                        }
                    }
                    break;
            }
            
            return 0;
        }

        /// <summary>
        /// Rebuilds the whole tree on deletion. A decoder deletion also asks for the wall list of
        /// its parent VMG, since wall monitors bound to it have changed.
        /// </summary>
        private void Evt_DeleteObject(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.SUB_EVENT_TYPE_USER:
                    this.RefreshTreeView();
                    break;

                case SUB_EVENT_TYPE.SUB_EVENT_TYPE_DECODER_SERVER:
                    this.RefreshTreeView();
                    this.systemManager.SVMC_GetWallList(EvtObj.ParentUuid);
                    break;
            }
        }

        /// <summary>
        /// Applies updates in place without a rebuild. A USER subcommand carrying a Vmg updates the
        /// matching top-level node. A decoder update replaces the decoder node's unit and brings
        /// its monitor children in line with the server's monitor list.
        /// </summary>
        private void Evt_UpdateObject(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.SUB_EVENT_TYPE_USER:
                    {
                        // Only m_lstData[0] is read, and a non-Vmg payload is ignored.
                        Vmg vmg = EvtObj.m_lstData[0] as Vmg;
                        if (vmg != null)
                        {
                            foreach (VMM.Model.UnitModel parentnode in DecoderObjects)
                            {
                                if (vmg.Uuid == parentnode.Uuid)
                                {
                                    parentnode.Unit = vmg;
                                    parentnode.Name = vmg.Name;
                                    parentnode.ParentUuid = vmg.ParentUuid;
                                }
                            }
                        }
                    }
                    break;

                case SUB_EVENT_TYPE.SUB_EVENT_TYPE_DECODER_SERVER:
                    {
                        // The decoder node is searched for one level below each VMG node, matched
                        // by Uuid.
                        DecoderServer server = EvtObj.m_lstData[0] as DecoderServer;
                        if (server != null)
                        {
                            foreach (VMM.Model.UnitModel parentnode in DecoderObjects)
                            {
                                foreach (VMM.Model.UnitModel item in parentnode.Children)
                                {
                                    if (server.Uuid == item.Uuid)
                                    {
                                        item.Unit = server;
                                        item.Name = server.Name;
                                        item.ParentUuid = server.ParentUuid;

                                        // Monitors missing from the server list are collected
                                        // first and removed afterwards, because removing from
                                        // Children while enumerating it would end the enumeration
                                        // with an exception.
                                        List<VMM.Model.UnitModel> removeNodeItemList = new List<VMM.Model.UnitModel>();
                                        foreach (VMM.Model.UnitModel monitormodel in item.Children)
                                        {
                                            if (server.m_lstDecoderMonitor.Find(x => x.Uuid == monitormodel.Uuid) == null)
                                            {
                                                removeNodeItemList.Add(monitormodel);
                                            }
                                        }

                                        foreach (var removeNodeItem in removeNodeItemList)
                                        {
                                            VMM.Model.UnitModel monitor = removeNodeItem;
                                            item.Children.Remove(monitor);
                                        }

                                        // Existing monitor nodes get the new unit and name, and
                                        // new monitors are appended at the end. For example, a
                                        // tree with A and B and a server list with B and C ends as
                                        // B (updated) then C.
                                        foreach (DecoderMonitor monitor in server.m_lstDecoderMonitor)
                                        {
                                            bool bIsMonitorExistInTreeView = false;
                                            foreach (VMM.Model.UnitModel monitormodel in item.Children)
                                            {
                                                if (monitormodel.Uuid == monitor.Uuid)
                                                {
                                                    bIsMonitorExistInTreeView = true;
                                                    monitormodel.Unit = monitor;
                                                    monitormodel.Name = monitor.Name;
                                                    break;
                                                }
                                            }
                                            if (bIsMonitorExistInTreeView == false)
                                            {
                                                VMM.Model.UnitModel model = new VMM.Model.UnitModel(monitor);
                                                item.Children.Add(model);
                                                model.Parent = item;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// A VMG add rebuilds the whole tree. A decoder add inserts one node under its parent VMG
        /// with the decoder's monitors as children, unless a node with the same Uuid is already
        /// there.
        /// </summary>
        private void Evt_AddObject(EventObj EvtObj)
        {
            switch (EvtObj.m_nSubCommand)
            {
                case SUB_EVENT_TYPE.SUB_EVENT_TYPE_USER:
                    // Only m_lstData[0] is checked. The rebuild reloads everything from the data
                    // center, not just this VMG.
                    Vmg vmg = EvtObj.m_lstData[0] as Vmg;
                    if (vmg != null)
                    {
                        this.RefreshTreeView();
                    }
                    break;

                 case SUB_EVENT_TYPE.SUB_EVENT_TYPE_DECODER_SERVER:
                    // A decoder whose parent VMG is not in the tree is not added anywhere.
                    DecoderServer server = EvtObj.m_lstData[0] as DecoderServer;
                 
                    if (server != null)
                    {
                        foreach (VMM.Model.UnitModel vmgNode in DecoderObjects)
                        {
                            if (server.ParentUuid == vmgNode.Uuid)
                            {
                                // Duplicate check by Uuid, so an add event repeated for the same
                                // decoder does not create a second node.
                                bool bIsNewDecoder = true;
                                if (vmgNode.Children.Count > 0)
                                {
                                    for(int index = 0; index < vmgNode.Children.Count; index++)
                                    {
                                        VMM.Model.UnitModel tmpServerNode = vmgNode.Children[index] as VMM.Model.UnitModel;
                                        if (tmpServerNode == null) continue;
                                        
                                        DecoderServer tmpServerInfo = tmpServerNode.Unit as DecoderServer;
                                        if (tmpServerInfo != null && tmpServerInfo.Uuid == server.Uuid)
                                        {
                                            bIsNewDecoder = false;
                                            break;
                                        }
                                    }
                                }

                                if (bIsNewDecoder == true)
                                {
                                    // The new node is built from the event's server object, which
                                    // the tree then shares.
                                    VMM.Model.UnitModel decoderModel = new VMM.Model.UnitModel(server);
                                    // Sorts the server's own monitor list in place by monitor
                                    // index, so indexes 3, 1, 2 become 1, 2, 3 in both the list
                                    // and the child order.
                                    server.m_lstDecoderMonitor.Sort((a, b) => a.m_nDecoderMonitorIndex.CompareTo(b.m_nDecoderMonitorIndex));
                                    foreach (DecoderMonitor mt in server.m_lstDecoderMonitor)
                                    {
                                        VMM.Model.UnitModel model = new VMM.Model.UnitModel(mt);
                                        decoderModel.Children.Add(model);
                                        model.Parent = decoderModel;
                                    }

                                    // The new decoder node is added collapsed.
                                    decoderModel.IsExpand = false;
                                    vmgNode.Children.Add(decoderModel);
                                }
                            }
                        }
                    }
                    break;
            }
        }
        
        private void RefreshAutoRegistrationWindow(EventObj EvtObj)
        {
        }

        /// <summary>
        /// Finds the decoder node by Uuid among VMG children only. SPD and MIP_ZALNORO get hardware
        /// icons, MIP and PC_INTEL software icons, and any other type keeps its icon. A
        /// disconnected decoder uses the same disabled image for all three states, and its monitors
        /// follow it.
        /// </summary>
        private void UpdateDecodersStatusIcon(DeviceStatus deviceStatus)
        {
            // Only the decoder level is searched, so a status carrying a VMG or monitor Uuid
            // changes nothing.
            foreach (VMM.Model.UnitModel parentModelItem in DecoderObjects)
            {
                foreach (VMM.Model.UnitModel childModelItem in parentModelItem.Children)
                {
                    if (deviceStatus.Uuid == childModelItem.Uuid)
                    {
                        if (deviceStatus.m_nConnected == ENTITY_STATUS.ENTITY_STATUS_DISCONNECTED)
                        {
                            if (((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_SPD
                                || ((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
                            {
                                childModelItem.NormalImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png";
                                childModelItem.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png";
                                childModelItem.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_disable.png";

                                foreach (VMM.Infrastructure.EnhancedTreeViewItem monitorItem in childModelItem.Children)
                                {
                                    VMM.Model.UnitModel monitorModelItem = (VMM.Model.UnitModel)monitorItem;
                                    monitorModelItem.NormalImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_disable.png";
                                    monitorModelItem.MouseOverImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_disable.png";
                                    monitorModelItem.MouseDownImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_disable.png";
                                }
                            }
                            else if (((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP | ((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_PC_INTEL)
                            {
                                childModelItem.NormalImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png";
                                childModelItem.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png";
                                childModelItem.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_disable.png";

                                foreach (VMM.Infrastructure.EnhancedTreeViewItem monitorItem in childModelItem.Children)
                                {
                                    VMM.Model.UnitModel monitorModelItem = (VMM.Model.UnitModel)monitorItem;
                                    monitorModelItem.NormalImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_disable.png";
                                    monitorModelItem.MouseOverImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_disable.png";
                                    monitorModelItem.MouseDownImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_disable.png";
                                }
                            }
                        }
                        else
                        {
                            // Any status other than DISCONNECTED counts as connected and gets
                            // separate normal, hover and pressed images for the decoder and its
                            // monitors.
                            if (((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_SPD
                                || ((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
                            {
                                childModelItem.NormalImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_normal.png";
                                childModelItem.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_over.png";
                                childModelItem.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_hwdecoder_press.png";

                                foreach (VMM.Infrastructure.EnhancedTreeViewItem monitorItem in childModelItem.Children)
                                {
                                    VMM.Model.UnitModel monitorModelItem = (VMM.Model.UnitModel)monitorItem;
                                    monitorModelItem.NormalImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_normal.png";
                                    monitorModelItem.MouseOverImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_over.png";
                                    monitorModelItem.MouseDownImageString = "/VMM;component\\Icon\\manager_tree_hwmonitor_press.png";
                                }
                            }
                            else if (((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_MIP | ((DecoderServer)childModelItem.Unit).m_nDecoderType == DECODER_TYPE.DECODER_TYPE_PC_INTEL)
                            {
                                childModelItem.NormalImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_normal.png";
                                childModelItem.MouseOverImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_over.png";
                                childModelItem.MouseDownImageString = "/VMM;component\\Icon\\setup_tree_swdecoder_press.png";

                                foreach (VMM.Infrastructure.EnhancedTreeViewItem monitorItem in childModelItem.Children)
                                {
                                    VMM.Model.UnitModel monitorModelItem = (VMM.Model.UnitModel)monitorItem;
                                    monitorModelItem.NormalImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_normal.png";
                                    monitorModelItem.MouseOverImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_over.png";
                                    monitorModelItem.MouseDownImageString = "/VMM;component\\Icon\\manager_tree_swmonitor_press.png";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one entry at the top of the shared log list: a timestamp in the current UI culture,
        /// and the type, item, contents and wall device name. The list is capped at a limit read
        /// from the registry.
        /// </summary>
        public void WriteLog(string strType, string strItem, string strContents, string strWallDeviceName)
        {
            try
            {
                // now is read but not used. The timestamp below reads the clock again.
                DateTime now = System.DateTime.Now;
                Language language = CommonLib.Language.GetInstance();
                string culture = language.GetCulture();
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo(culture);
                string strTime = System.DateTime.Now.ToString("yyyy-MM-dd tt hh:mm:ss", provider);

                // The default of 1000 is used both as the starting value and as the fallback
                // passed to GetRegValue.
                int max_log = 1000;
                CommUtil.GetRegValue(@"SVM(VMM)\MaxLogCnt", ref max_log, 1000);

                // The lock guards the shared collection. Only code that takes the same
                // LogListDataCollectionLock is kept in order with this.
                lock (ucLog.LogListDataCollectionLock)
                {
                    // At the cap, the entry at the end, which is the oldest because new entries go
                    // to index 0, is dropped first. With a cap of 1000 and 1000 entries the list
                    // stays at 1000. If the count is above the cap, only one entry is removed per
                    // call.
                    if (ucLog.LogListDataCollection.Count >= max_log)
                    {
                        ucLog.LogListDataCollection.RemoveAt(ucLog.LogListDataCollection.Count - 1);
                    }
                    ucLog.LogListDataCollection.Insert(0,
                                                   new LogListData(strWallDeviceName, strTime,
                                                                   strType, strItem,
                                                                   strContents));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including an unknown culture name from GetCulture, is written to
                // the debug log and not passed to the caller.
                LogManager.OutputDebugString(LogLib.FLAGS.eLOG_ERROR, this, "MainWindow.WriteLog() -" + ex.Message, SUB_LOG_TYPE.SERVICE);
            }
        }

        #region EVENT Handle

        /// <summary>
        /// Handles request responses on the UI thread. A call from another thread is re-posted to
        /// the dispatcher and returns 0 at once, so its handling happens later and out of line with
        /// the caller.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            // The check compares the dispatcher's thread with the current one. Only on that thread
            // may the handlers below touch controls.
            if (this.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                Language language = CommonLib.Language.GetInstance();
                switch (ResObj.m_nCommand)
                {
                    // VMD 관련 Event 발생 처리
                    case REQ_TYPE.REQ_SET_SVM_DECODERSERVER:
                    // Decoder and wall-device set requests share one success or failure popup.
                    case REQ_TYPE.REQ_SET_SVM_WALLDEVICE:
                        #region REQ_SET_SVM_DECODERSERVER, REQ_SET_SVM_WALLDEVICE
                        if (ResObj.m_nResCode == RES_CODE.SCC_SUCCESS)
                        {
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION,
                                                           language.GetText("IDS_SVM_MSG_SUC_TO_RUN"),
                                                           this);
                        }
                        else
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR,
                                                           language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"),
                                                           this);
                        break;
                        #endregion
                    //디코더 장비 연결 상태 체크.
                    case REQ_TYPE.REQ_GET_CONNECTSTAT_ENTITY:
                        // Connection-state replies update decoder icons only.
                        Res_GetConnectStat(ResObj);
                        break;
                    case REQ_TYPE.REQ_CONNECT_DECODERSERVER:
                        // Only the VMG-connect subcommand is handled. On success the scan list is
                        // cleared and a new scan starts if a VMG is selected. The add buttons are
                        // re-enabled whether it succeeded or not.
                        if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUB_CONNECT_VMG)
                        {
                            if (ResObj.m_nResCode == RES_CODE.SCC_SUCCESS)
                            {
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION,
                                                               language.GetText("IDS_SVM_MSG_SUC_TO_RUN"),
                                                               this);

                                VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                                // The list is cleared even when the selection is not a VMG, so no
                                // new scan follows.
                                VmdAutoScanCollection.Clear();
                                if (item != null && item.Unit.GetType() == typeof(Vmg))
                                {
                                    StartDeviceScan(item.Uuid);
                                }
                            }
                            else
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR,
                                                               language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"),
                                                               this);
                            // These buttons were disabled when a register request was accepted,
                            // and this re-enables them.
                            buttonManualDecoderAdd.IsEnabled = true;
                            buttonAutoDecoderAdd.IsEnabled = true;
                        }
                        break;
                    case REQ_TYPE.REQ_GET_IP_WALL_DIR_PATH:
                        // Each entry is handed to the browser dialog. If no dialog exists, the
                        // method returns 0 without handling the remaining entries.
                        foreach(var item in ResObj.m_lstData)
                        {
                            IPWallDirInfo data = (IPWallDirInfo)item;
                            if (window == null)
                            {
                                LogManager.OutputDebugString("Dirpath window = null");
                                return 0;
                            }
                            window.gIPWallDirInfo = data;
                            this.window_SetSubFolder(data);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // BeginInvoke queues the call at Normal priority and returns at once. The
                // UI-thread branch above runs when the queued call is dispatched.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DeleOnResponse(this.OnResponse), ResObj);
            }
            return 0;
        }

        #region REQ_GET_RECMONITOR
        /// <summary>
        /// Passes each decoder status in the reply to UpdateDecodersStatusIcon. Wall-device
        /// statuses and entries that are not DeviceStatus are skipped.
        /// </summary>
        private void Res_GetConnectStat(RequestObj ResObj)
        {
            foreach (BaseObj elem in ResObj.m_lstData)
            {
                DeviceStatus status = elem as DeviceStatus;
                if (status != null)
                {
                    switch (status.m_nDeviceType)
                    {
                        case CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER:
                            this.UpdateDecodersStatusIcon(status);
                            break;
                        case CHANNEL_TYPE.CHANNEL_TYPE_WALLDEVICE:
                            break;
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Checks the manual-registration form in order: name and type, the 64-character limits,
        /// the IP address, then the port. It shows an error and returns false at the first problem.
        /// </summary>
        private bool IsManualDecoderValueValid()
        {
            Language language = CommonLib.Language.GetInstance();

            // The empty-name check is on the untrimmed text, so a name of only spaces passes here.
            // The caller checks the trimmed length afterwards.
            if (this.textboxManualName.Text == "" ||
                this.comboManualDecoderType.SelectedIndex == -1)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                return false;
            }
            else if (textboxManualName.Text.Length > 64 || textboxManualDesc.Text.Length > 64)
            {
                // Both name and description are limited to 64 characters.
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_MAXWORD_64"), this);
                return false;
            }
            // Registration Check added
            else
            {
                IPAddress iPAddress = null;
                UInt16 iPort = 0;

                // IPAddress.TryParse also accepts IPv6 text and short forms such as "10.1", which
                // it expands to 10.0.0.1.
                if (IPAddress.TryParse(this.maskedtextboxIP01.Text, out iPAddress) == false)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                    return false;
                }
                try
                {
                    // On a parse failure TryParse leaves 0, which fails the range check below. For
                    // example, "70000" gives 0 and is rejected, and "8080" passes.
                    UInt16.TryParse(this.textboxManualDevicePort.Text, out iPort);
                    if (iPort > 65535 || iPort < 1)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                        return false;
                    }
                }
                catch (FormatException exp)
                {
                    Console.WriteLine(exp.ToString());
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CHECK_INPUT_ITEM"), this);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the type of the selected combo item, or MGW when none is selected.
        /// </summary>
        private DECODER_TYPE GetselectedDecoderType()
        {
            DecoderTypeComboItem DecoderComboItemObject = comboManualDecoderType.SelectedItem as DecoderTypeComboItem;
            if (DecoderComboItemObject != null)
            {
                return DecoderComboItemObject.GetComboType();
            }

            // MGW matches none of the branches in buttonManualDecoderAdd_Click, so a click with no
            // type selected does nothing.
            return DECODER_TYPE.DECODER_TYPE_MGW;
        }

        /// <summary>
        /// Registers a decoder from the manual form. MIP, SPD and MIP_ZALNORO are validated,
        /// checked for an existing decoder with the same address and port, and sent with
        /// SVMS_RegisterDecoder under the selected VMG. GENE_INTEL instead sends the chosen path to
        /// the VMG's wall.
        /// </summary>
        private void buttonManualDecoderAdd_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            // The form must be validated before the name is trimmed and the RegisterDevice is
            // filled.
            DECODER_TYPE type = GetselectedDecoderType();
            if (type == DECODER_TYPE.DECODER_TYPE_MIP || type == DECODER_TYPE.DECODER_TYPE_SPD || type == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
            {
                // IsManualDecoderValueValid has shown its own error when it returns false.
                if (IsManualDecoderValueValid() == false) return;
                if (textboxManualName.Text.Trim().Length == 0)
                {
                    popupAlert.Instance().ShowDialog(CommonLib.MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), this);
                    return;
                }


                // The trimmed name is also written back into the textbox, so the user sees what
                // was sent.
                RegisterDevice device = new RegisterDevice();
                device.m_strName = this.textboxManualName.Text.Trim();
                textboxManualName.Text = device.m_strName;
                device.m_strDescription = this.textboxManualDesc.Text;
                device.m_strAddress = this.maskedtextboxIP01.Text;
                device.m_nPort = UInt16.Parse(this.textboxManualDevicePort.Text);
                if (UInt32.TryParse(this.textboxManualDevicePort.Text, out device.m_nPort) == false)
                {
                    Language la = CommonLib.Language.GetInstance();
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, la.GetText("IDS_SVM_MSG_PLEASE_INPUT_CORRECT_PORT"), this);
                    return;
                }
                device.m_strID = this.textboxManualID.Text;
                device.m_strPW = this.textboxManualPassword.Password;

                // The selected node must be a VMG, since its Uuid becomes the registration's
                // parent.
                VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                if (item != null && item.Unit.GetType() == typeof(Vmg))
                {
                    bool bDuplicatedConfirm = false;
                    // The duplicate check covers every registered decoder, not only those under
                    // this VMG, and compares the address string exactly together with the port.
                    List<BaseUnit> decoderList = this.dataCenter.SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER, "list") as List<BaseUnit>;
                    if (decoderList != null)
                    {
                        foreach (DecoderServer server in decoderList)
                        {
                            if (server.NetInfo.GetAddress(ADDRESS_TYPE.NETWORK_ADDRESS) == device.m_strAddress && server.NetInfo.GetPort(ADDRESS_TYPE.NETWORK_ADDRESS) == device.m_nPort)
                            {
                                bDuplicatedConfirm = true;
                                break;
                            }
                        }
                    }

                    if (bDuplicatedConfirm)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_CONFIRM_DUPLICATE_DEVICE"), this);
                    }
                    else
                    {
                        // The flag is set before the request. OnEvent clears it when the add event
                        // arrives.
                        isClickedAddbuttonHere = true;
                        // The seventh argument is the fixed value 80. A false result shows the
                        // VMG-not-connected error and leaves the button enabled.
                        if (this.systemManager.SVMS_RegisterDecoder(item.Uuid,
                                                                   type,
                                                                   device.m_strAddress,
                                                                   (UInt16)device.m_nPort,
                                                                   device.m_strID,
                                                                   device.m_strPW,
                                                                   80,
                                                                   device.m_strName,
                                                                   device.m_strDescription, item.ParentUuid) == false)
                        {
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_VMG_NOTCONNECTED"), this);
                        }
                        else
                        {
                            // The button stays disabled until the connect response or a status
                            // event for a temporary session enables it again.
                            buttonManualDecoderAdd.IsEnabled = false;
                        }
                    }
                }
                else
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                }
            }
            else if (type == DECODER_TYPE.DECODER_TYPE_GENE_INTEL)
            {

                // The wall is the first wall device whose ParentUuid is the selected node's Uuid.
                // Without one, nothing is sent.
                VMM.Model.UnitModel vmg = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                List<BaseUnit> Wallunits = this.dataCenter.SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_WALLDEVICE, "list") as List<BaseUnit>;
                if (vmg != null && Wallunits != null)
                {
                    // The path from the textbox is sent as it is, with no check here;
                    // window_DoubleClickTreeItem only fills it with paths containing vmd.exe.
                    var wall = Wallunits.Find(x => x.ParentUuid == vmg.Uuid);
                    if (wall != null)
                    {

                        string decoderpath = textboxManualDecoderPath.Text;
                        systemManager.SVMS_RegisterIPWallDecoder(wall.ParentUuid, wall.Uuid, decoderpath);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected decoder or VMG after a Yes/No confirmation, through CheckUpdate
        /// with bSetDelete false. Any other selection shows an error.
        /// </summary>
        private void buttonDeleteDecoder_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            // selectedUnit is null when nothing is selected. Both conditions test SelectedItem
            // first, so it is never dereferenced in that case.
            BaseUnit selectedUnit = this.treeviewDecoder.SelectedItem != null ? (BaseUnit)(((VMM.Model.UnitModel)treeviewDecoder.SelectedItem).Unit) : null;
            if (this.treeviewDecoder.SelectedItem != null && selectedUnit.ChannelType == CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER)
            {
                if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.WARNING,
                                              language.GetText("IDS_SVM_MSG_CONFIRM_DELETE_DECODER"), this) == MessageBoxResult.Yes)
                {
                    VideoWall wallDevice = new VideoWall();
                    // For a decoder, the wall is looked up under its parent VMG. If elemList is
                    // null, the fresh VideoWall above is used.
                    List<BaseObj> elemList = dataCenter.SelectAllItemsOfVMG(((VMM.Model.UnitModel)treeviewDecoder.SelectedItem).Unit.ParentUuid);
                    if (elemList != null)
                    {
                        foreach (BaseObj elem in elemList)
                        {
                            if (elem is CommonLib.Channels.VideoWall)
                            {
                                wallDevice = (VideoWall)elem;
                                break;
                            }
                        }
                    }
                    //wall mode 상태인지 확인
                    this.CheckUpdate(wallDevice, CHANNEL_TYPE.CHANNEL_TYPE_DECODER_SERVER, ((VMM.Model.UnitModel)treeviewDecoder.SelectedItem).Unit, false, null);
                }
            }
            else if (this.treeviewDecoder.SelectedItem != null && selectedUnit.ChannelType == CHANNEL_TYPE.CHANNEL_TYPE_VMG)
            {
                if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.WARNING,
                                              language.GetText("IDS_SVM_MSG_CONFIRM_DELETE_VMG2"), this) == MessageBoxResult.Yes)
                {
                    VideoWall wallDevice = new VideoWall();
                    // For a VMG, the wall is looked up under the VMG's own Uuid and matched by
                    // exact type, not with is.
                    List<BaseObj> elemList = dataCenter.SelectAllItemsOfVMG(((VMM.Model.UnitModel)treeviewDecoder.SelectedItem).Unit.Uuid);
                    foreach (BaseObj elem in elemList)
                    {
                        if (elem.GetType() == typeof(CommonLib.Channels.VideoWall))
                        {
                            wallDevice = (VideoWall)elem;
                            break;
                        }
                    }
                    this.CheckUpdate(wallDevice, CHANNEL_TYPE.CHANNEL_TYPE_VMG, ((VMM.Model.UnitModel)treeviewDecoder.SelectedItem).Unit, false, null);
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_DECODER"), this);
            }
        }

        /// <summary>
        /// Registers the decoder selected in the auto-scan grid under the selected VMG. The decoder
        /// type comes from the scanned model name, and the ID and password come from the auto form.
        /// </summary>
        private void buttonAutoDecoderAdd_Click(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            DecoderAutoScanData data = this._datagrid.SelectedItem as DecoderAutoScanData;
            if (data != null)
            {
                RegisterDevice device = new RegisterDevice();
                device.m_strName = "[" + data.ModelName + "]" + data.IpAddress + ":" + data.Port;
                device.m_strDescription = "";
                device.m_strAddress = data.IpAddress;
                device.m_nPort = (UInt16)data.Port;
                device.m_strID = this.textboxAutoID.Text;
                device.m_strPW = this.textboxAutoPassword.Password;

                VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                if (item != null && item.Unit.GetType() == typeof(Vmg))
                {
                    isClickedAddbuttonHere = true;
                    bool addResponse = true;
                    // "DECODER_SERVER" and "VMD" both register as MIP, because scan replies are
                    // renamed from the first to the second.
                    if (data.ModelName == "DECODER_SERVER" || data.ModelName == "VMD")
                    {
                        addResponse = systemManager.SVMS_RegisterDecoder(item.Uuid,
                                                                             DECODER_TYPE.DECODER_TYPE_MIP,
                                                                             device.m_strAddress,
                                                                             (UInt16)device.m_nPort,
                                                                             device.m_strID,
                                                                             device.m_strPW,
                                                                             80,
                                                                             device.m_strName,
                                                                             device.m_strDescription, item.ParentUuid);
                    }
                    else if (data.ModelName == "SPD-400")
                    {
                        addResponse = systemManager.SVMS_RegisterDecoder(item.Uuid,
                                                                             DECODER_TYPE.DECODER_TYPE_SPD,
                                                                             device.m_strAddress,
                                                                             (UInt16)device.m_nPort,
                                                                             device.m_strID,
                                                                             device.m_strPW,
                                                                             80,
                                                                             device.m_strName,
                                                                             device.m_strDescription, item.ParentUuid);
                    }
                    else if (data.ModelName == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO.ToString())
                    {
                        addResponse = systemManager.SVMS_RegisterDecoder(item.Uuid,
                                                                             DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO,
                                                                             device.m_strAddress,
                                                                             (UInt16)device.m_nPort,
                                                                             device.m_strID,
                                                                             device.m_strPW,
                                                                             80,
                                                                             device.m_strName,
                                                                             device.m_strDescription, item.ParentUuid);
                    }

                    // A false result means the request could not be sent, and the button stays
                    // enabled. Otherwise it stays disabled until a response enables it again.
                    if (addResponse == false)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_VMG_NOTCONNECTED"), this);
                    }
                    else
                    {
                        this.buttonAutoDecoderAdd.IsEnabled = false;
                    }
                }
                else
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                }
            }
        }

        /// <summary>
        /// Decides whether a registration toggle may stay in its new state. Checking is allowed
        /// only with a VMG node selected, and unchecking is always allowed.
        /// </summary>
        private bool CanIAddSomeWallDevice(RoutedEventArgs e)
        {
            // With nothing selected, the toggle is forced to checked and false is returned. The
            // callers then show the select-VMG error.
            if (treeviewDecoder.SelectedItem == null)
            {
                ((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked = true;
                return false;
            }

            // Checked with a non-VMG node selected returns false and leaves the toggle checked.
            if ((bool)((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked && treeviewDecoder.SelectedItem.GetType() == typeof(VMM.Model.UnitModel))
            {
                var item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                if(item.Unit is CommonLib.Channels.Vmg)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if ((bool)((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked == false)
            {
                // Unchecking is allowed whatever is selected.
                return true;
            }

            ((System.Windows.Controls.Primitives.ToggleButton)e.Source).IsChecked = false;
            // Reached only when the selected item is not a UnitModel. The toggle is unchecked.
            return false;
        }

        /// <summary>
        /// Loads every label, header, button text and tooltip from the language table. It runs on
        /// each show and on each language-change event.
        /// </summary>
        private void UpdateLanguage()
        {
            Language language = CommonLib.Language.GetInstance();
            this.textblockManualTitle.Text = language.GetText("IDS_SVM_MANREG_TITLE");
            this.textblockAutoTitle.Text = language.GetText("IDS_SVM_AUTOREG_TITLE");
            this.textblockDecoderList.Text = language.GetText("IDS_SVM_DECODER_LIST");
            this.textblockDecoderInfo.Text = language.GetText("IDS_SVM_DEVICE_INFO");

            this.textblockIFrame.Text = language.GetText("IDS_SVM_USE_IFRAME");
            this.textblockLowResolution.Text = language.GetText("IDS_SVM_RESOLUTION");
            this.textblockTotalMonitor.Text = language.GetText("IDS_SVM_MONITOR_COUNT");
            this.textblockVideoBuffer.Text = language.GetText("IDS_CMS_BUFFERING_TIME");

            this.textblockTotalCamsOver1.Text = language.GetText("IDS_SVM_OVER_CAMS");
            this.textblockTotalCamsOver2.Text = language.GetText("IDS_SVM_OVER_CAMS");
            this.textblockCudaDecoder.Text = language.GetText("IDS_SVM_DECODER");
            this.textblockCudaOption.Text = language.GetText("IDS_SVM_USE_CUDA_DECODER");
            this.textblockInfoName.Text = language.GetText("IDS_SVM_NAME");
            this.textblockInfoDesc.Text = language.GetText("IDS_SVM_DESCRIPTION");
            this.textblockInfoDeviceType.Text = language.GetText("IDS_SVM_DEVICE_TYPE");
            this.textblockInfoModelName.Text = language.GetText("IDS_SVM_MODEL");
            this.textblockInfoAddress.Text = language.GetText("IDS_CMS_IP_ADDRESS");
            this.textblockInfoPort.Text = language.GetText("IDS_CMS_PORT_NUMBER");
            this.textblockInfoPropterty.Text = language.GetText("IDS_SVM_PROPERTY");
            this.textblockInfoLicense.Text = language.GetText("IDS_SVM_LICENSE");

            this.datagridHeaderNo.Header = language.GetText("IDS_SVM_NUMBER");
            this.datagridHeaderModelName.Header = language.GetText("IDS_SVM_MODEL");
            this.datagridHeaderModelDeviceName.Header = language.GetText("IDS_SVM_NAME");
            this.datagridHeaderModelIPAddress.Header = language.GetText("IDS_CMS_IP_ADDRESS");
            this.datagridHeaderModelMacAddress.Header = language.GetText("IDS_SVM_MAC_ADDRESS");
            this.datagridHeaderModelPort.Header = language.GetText("IDS_CMS_PORT_NUMBER");
            this.datagridHeaderModelStatus.Header = language.GetText("IDS_SVM_STATUS");

            this.textblockAutoID.Text = language.GetText("IDS_SVM_ID");
            this.textblockAutoPW.Text = language.GetText("IDS_SVM_LOGIN_PW");

            this.textblockManualName.Text = language.GetText("IDS_SVM_NAME");
            this.textblockManualDesc.Text = language.GetText("IDS_SVM_DESCRIPTION");
            this.textblockManualAddress.Text = language.GetText("IDS_CMS_IP_ADDRESS");
            this.textblockManualDeviceType.Text = language.GetText("IDS_SVM_DEVICE_TYPE");
            this.textblockManualDeviceoPort.Text = language.GetText("IDS_CMS_PORT_NUMBER");
            // The default port text is built in code and matches the 19190 preset that MIP
            // selection puts in the port box.
            this.textblockHelpPortInfo.Text = "VMD " + language.GetText("IDS_SVM_DEFAULT_PORT") + " : 19190";
            this.textblockManualID.Text = language.GetText("IDS_CMS_LOGIN_ID");
            this.textblockManualPW.Text = language.GetText("IDS_CMS_PASSWORD");
            this.buttonManualDecoderAdd.Content = language.GetText("IDS_SVM_REGISTRATION");
            this.buttonManualDecoderClose.Content = language.GetText("IDS_SVM_CLOSE");
            this.buttonAutoDecoderAdd.Content = language.GetText("IDS_SVM_REGISTRATION");
            this.buttonAutoDecoderClose.Content = language.GetText("IDS_SVM_CLOSE");

            this.buttonApply.Content = language.GetText("IDS_SVM_SAVE");
            this.buttonCheckAuto.ToolTip = language.GetText("IDS_SVM_AUTOREG_TITLE");
            this.buttonCheckManual.ToolTip = language.GetText("IDS_SVM_MANREG_TITLE");
            this.buttonDeleteDecoder.ToolTip = language.GetText("IDS_SVM_DELETE");
            this.buttonApply.ToolTip = language.GetText("IDS_SVM_SAVE");

            // textblockDecoderList is assigned a second time here, and this description text is
            // the one that shows.
            this.textblockDecoderList.Text = language.GetText("IDS_REGISTRATION_DESCRIPTION_DECODER");
            this.textblockVMG.Text = language.GetText("IDS_SVM_VMG");
            this.textblockWall.Text = language.GetText("IDS_SVM_WALL");
            this.textblockDecoder.Text = language.GetText("IDS_SVM_DECODER");
            this.textblockAssign.Text = language.GetText("IDS_SVM_WALLMONITOR_ASSIGNMENT");
            this.buttonBack.Content = language.GetText("IDS_SVM_PREV");
            this.buttonNext.Content = language.GetText("IDS_SVM_NEXT");
        }
        #endregion

        /// <summary>
        /// A Registered entry disables Add. VMD entries disable the ID and password boxes, while
        /// other models enable them.
        /// </summary>
        private void _datagrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                if (((DecoderAutoScanData)e.AddedItems[0]).Status == "Registered")
                    buttonAutoDecoderAdd.IsEnabled = false;
                else
                    buttonAutoDecoderAdd.IsEnabled = true;

                // Both spellings are tested because scan results may carry either name.
                if (((DecoderAutoScanData)e.AddedItems[0]).ModelName == "DECODER_SERVER" || ((DecoderAutoScanData)e.AddedItems[0]).ModelName == "VMD")
                {
                    this.textboxAutoID.IsEnabled = false;
                    this.textboxAutoPassword.IsEnabled = false;
                }
                else
                {
                    this.textboxAutoID.IsEnabled = true;
                    this.textboxAutoPassword.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Clears the shared scan list and starts a new scan when a VMG is selected. With any other
        /// selection the list just stays empty.
        /// </summary>
        private void buttonRefreshAutoSearch_Click(object sender, RoutedEventArgs e)
        {
            VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
            VmdAutoScanCollection.Clear();

            if (item != null && item.Unit.GetType() == typeof(Vmg))
            {
                StartDeviceScan(item.Uuid);
            }
        }

        /// <summary>
        /// Each type sets its own visible fields and preset port: MIP and MIP_ZALNORO get 19190 and
        /// SPD gets 4520, so a port typed before changing type is overwritten. The help line with
        /// the default port is hidden for MIP_ZALNORO.
        /// </summary>
        private void comboManualDecoderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DecoderTypeComboItem DecoderComboItemObject = comboManualDecoderType.SelectedItem as DecoderTypeComboItem;
            if (DecoderComboItemObject != null)
            {
                if (DecoderComboItemObject.GetComboType() == DECODER_TYPE.DECODER_TYPE_MIP)
                {
                    this.textblockManualAddress.Visibility = Visibility.Visible;
                    this.maskedtextboxIP01.Height = 26;
                    IPInputBoxHost01.Height = 26;
                    this.maskedtextboxIP01.Visible = true;
                    this.IPInputBoxHost01.Visibility = Visibility.Collapsed;
                    this.textblockManualID.Visibility = Visibility.Hidden;
                    this.textblockManualPW.Visibility = Visibility.Hidden;
                    this.textboxManualID.Visibility = Visibility.Hidden;
                    this.textboxManualPassword.Visibility = Visibility.Hidden;
                    this.textblockManualDeviceoPort.Visibility = Visibility.Visible;
                    this.textboxManualDevicePort.Visibility = Visibility.Visible;
                    this.textboxManualDevicePort.Text = "19190";
                    this.textblockInfoPort.Visibility = Visibility.Visible;
                    this.textblockHelpPortInfo.Visibility = Visibility.Visible;
                    this.textblockManualPath.Visibility = Visibility.Hidden;
                    this.textboxManualDecoderPath.Visibility = Visibility.Hidden;
                    this.buttonFilePath.Visibility = Visibility.Hidden;
                    this.textboxManualName.Visibility = Visibility.Visible;
                    this.textblockManualName.Visibility = Visibility.Visible;
                    this.textboxManualDesc.Visibility = Visibility.Visible;
                    this.textblockManualDesc.Visibility = Visibility.Visible;

                }
                else if (DecoderComboItemObject.GetComboType() == DECODER_TYPE.DECODER_TYPE_SPD)
                {
                    this.textblockManualAddress.Visibility = Visibility.Visible;
                    this.maskedtextboxIP01.Height = 26;
                    IPInputBoxHost01.Height = 26;
                    this.maskedtextboxIP01.Visible = true;
                    this.IPInputBoxHost01.Visibility = Visibility.Collapsed;
                    this.textblockManualID.Visibility = Visibility.Visible;
                    this.textblockManualPW.Visibility = Visibility.Visible;
                    this.textboxManualID.Visibility = Visibility.Visible;
                    this.textboxManualPassword.Visibility = Visibility.Visible;
                    this.textblockManualDeviceoPort.Visibility = Visibility.Visible;
                    this.textboxManualDevicePort.Visibility = Visibility.Visible;
                    this.textboxManualDevicePort.Text = "4520";
                    this.textblockInfoPort.Visibility = Visibility.Visible;
                    this.textblockHelpPortInfo.Visibility = Visibility.Visible;
                    this.textblockManualPath.Visibility = Visibility.Hidden;
                    this.textboxManualDecoderPath.Visibility = Visibility.Hidden;
                    this.buttonFilePath.Visibility = Visibility.Hidden;
                    this.textboxManualName.Visibility = Visibility.Visible;
                    this.textblockManualName.Visibility = Visibility.Visible;
                    this.textboxManualDesc.Visibility = Visibility.Visible;
                    this.textblockManualDesc.Visibility = Visibility.Visible;
                }
                else if (DecoderComboItemObject.GetComboType() == DECODER_TYPE.DECODER_TYPE_GENE_INTEL)
                {
                    // GENE_INTEL shows only the decoder-path picker. A height of 0 collapses the
                    // IP host, and the MIP and SPD branches restore it to 26.
                    this.textblockManualAddress.Visibility = Visibility.Hidden;
                    this.maskedtextboxIP01.Visible = false;
                    this.IPInputBoxHost01.Visibility = Visibility.Hidden;
                    this.IPInputBoxHost01.Height = 0;
                    this.textblockManualID.Visibility = Visibility.Hidden;
                    this.textboxManualID.Visibility = Visibility.Hidden;
                    this.textblockManualPW.Visibility = Visibility.Hidden;
                    this.textboxManualPassword.Visibility = Visibility.Hidden;
                    this.textblockManualDeviceoPort.Visibility = Visibility.Hidden;
                    this.textblockInfoPort.Visibility = Visibility.Hidden;
                    this.textboxManualDevicePort.Visibility = Visibility.Hidden;
                    this.textblockHelpPortInfo.Visibility = Visibility.Hidden;
                    this.textblockManualPath.Visibility = Visibility.Visible;
                    this.textboxManualDecoderPath.Visibility = Visibility.Visible;
                    this.buttonFilePath.Visibility = Visibility.Visible;
                    this.textboxManualName.Visibility = Visibility.Hidden;
                    this.textblockManualName.Visibility = Visibility.Hidden;
                    this.textboxManualDesc.Visibility = Visibility.Hidden;
                    this.textblockManualDesc.Visibility = Visibility.Hidden;
                }

                // A separate if after the chain. MIP_ZALNORO shows the ID and password like SPD,
                // presets 19190 like MIP, and hides the default-port help line.
                if (DecoderComboItemObject.GetComboType() == DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO)
                {
                    this.textblockManualAddress.Visibility = Visibility.Visible;
                    this.maskedtextboxIP01.Height = 26;
                    IPInputBoxHost01.Height = 26;
                    this.maskedtextboxIP01.Visible = true;
                    this.IPInputBoxHost01.Visibility = Visibility.Collapsed;
                    this.textblockManualID.Visibility = Visibility.Visible;
                    this.textblockManualPW.Visibility = Visibility.Visible;
                    this.textboxManualID.Visibility = Visibility.Visible;
                    this.textboxManualPassword.Visibility = Visibility.Visible;
                    this.textblockManualDeviceoPort.Visibility = Visibility.Visible;
                    this.textboxManualDevicePort.Visibility = Visibility.Visible;
                    this.textboxManualDevicePort.Text = "19190";
                    this.textblockInfoPort.Visibility = Visibility.Visible;
                    this.textblockHelpPortInfo.Visibility = Visibility.Hidden;
                    this.textblockManualPath.Visibility = Visibility.Hidden;
                    this.textboxManualDecoderPath.Visibility = Visibility.Hidden;
                    this.buttonFilePath.Visibility = Visibility.Hidden;
                    this.textboxManualName.Visibility = Visibility.Visible;
                    this.textblockManualName.Visibility = Visibility.Visible;
                    this.textboxManualDesc.Visibility = Visibility.Visible;
                    this.textblockManualDesc.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Shows the detail IP host again. buttonCheckManual_Checked hides it when the manual form
        /// opens.
        /// </summary>
        private void buttonManualDecoderClose_Click(object sender, RoutedEventArgs e)
        {
            this.IPInputBoxHost.Visibility = Visibility.Visible;
        }

        private void buttonAutoDecoderClose_Click(object sender, RoutedEventArgs e)
        {
            this.IPInputBoxHost.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opens the auto-registration panel: clears the scan list, hides the detail IP host and
        /// starts a scan for the selected VMG. The Add button is enabled whether or not the check
        /// passed.
        /// </summary>
        private void buttonCheckAuto_Checked(object sender, RoutedEventArgs e)
        {
            Language language = CommonLib.Language.GetInstance();
            if (CanIAddSomeWallDevice(e) == true)
            {
                VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                VmdAutoScanCollection.Clear();
                // Hidden while the panel is open. The auto close handler shows it again.
                IPInputBoxHost.Visibility = Visibility.Hidden;

                if (item != null && item.Unit.GetType() == typeof(Vmg))
                {
                    StartDeviceScan(item.Uuid);
                }
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
            }
            // Runs after both branches, so a previous disable does not carry over.
            this.buttonAutoDecoderAdd.IsEnabled = true;
        }

        /// <summary>
        /// Starts three scans for the VMG, one per decoder family. Each reply arrives as an
        /// auto-search event and is appended to the shared list. Callers clear the list first so
        /// that stale entries are dropped.
        /// </summary>
        private void StartDeviceScan(Guid vmgUuid)
        {
            systemManager.SVMC_AutoScanVMD(vmgUuid);
            systemManager.SVMC_AutoSearchDevice(vmgUuid);
            systemManager.SVMC_AutoScanZalnoroDecoder(vmgUuid);
        }

        /// <summary>
        /// Runs before the toggle changes. Without a selected VMG node, marking the event handled
        /// with Handled stops the Checked handler, and the error is shown here.
        /// </summary>
        private void preView_buttonCheckAuto_Checked(object sender, RoutedEventArgs e)
        {
            bool canAddDevice = false;

            if (treeviewDecoder.SelectedItem == null)
            {
                canAddDevice = false;
            }
            else
            {
                if (treeviewDecoder.SelectedItem.GetType() == typeof(VMM.Model.UnitModel))
                {
                    VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                    if (item != null)
                    {
                        if (item.Unit is CommonLib.Channels.Vmg)
                        {
                            canAddDevice = true;
                        }
                        else
                        {
                            canAddDevice = false;
                        }
                    }
                }
            }

            Language language = CommonLib.Language.GetInstance();

            if (canAddDevice == false)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                // Handled stops the later Checked handler from running for this click.
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Resets the manual form so no values from auto-registration remain. Index 0 selects MIP,
        /// matching the 19190 port preset. Then the panel opens only when a VMG is selected.
        /// </summary>
        private void buttonCheckManual_Checked(object sender, RoutedEventArgs e)
        {
            //to avoid lingering from auto search
            this.textboxManualName.Text = "";
            this.textboxManualDesc.Text = "";
            // Changing the index runs the type selection handler, which also writes the MIP port
            // preset.
            this.comboManualDecoderType.SelectedIndex = 0;
            this.maskedtextboxIP01.Text = "";
            this.textboxManualDevicePort.Text = "19190";
            this.textboxManualID.Text = "";
            this.textboxManualPassword.Password = "";
            this.textboxManualDecoderPath.Text = "";

            Language language = CommonLib.Language.GetInstance();
            if (CanIAddSomeWallDevice(e) == true)
            {
                IPInputBoxHost.Visibility = Visibility.Hidden;
            }
            else
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
            }
            this.buttonManualDecoderAdd.IsEnabled = true;
        }

        /// <summary>
        /// Same VMG check as the auto preview, but it matches the unit's exact type. The form is
        /// reset before the check, so it is cleared even when the error is shown.
        /// </summary>
        private void preView_buttonCheckManual_Checked(object sender, RoutedEventArgs e)
        {
            bool canAddDevice = false;

            if (treeviewDecoder.SelectedItem == null)
            {
                canAddDevice = false;
            }
            else
            {
                if (treeviewDecoder.SelectedItem.GetType() == typeof(VMM.Model.UnitModel))
                {
                    VMM.Model.UnitModel item = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
                    if (item != null)
                    {
                        if (item.Unit.GetType() == typeof(Vmg))
                        {
                            canAddDevice = true;
                        }
                        else
                        {
                            canAddDevice = false;
                        }
                    }
                }
            }

            //to avoid lingering from auto search
            this.textboxManualName.Text = "";
            // The decoder path is not cleared here. buttonCheckManual_Checked clears it
            // afterwards.
            this.textboxManualDesc.Text = "";
            this.comboManualDecoderType.SelectedIndex = 0;
            this.maskedtextboxIP01.Text = "";
            this.textboxManualDevicePort.Text = "19190";
            this.textboxManualID.Text = "";
            this.textboxManualPassword.Password = "";

            Language language = CommonLib.Language.GetInstance();

            if (canAddDevice == false)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, language.GetText("IDS_SVM_MSG_SELECT_VMG"), this);
                e.Handled = true;
                return;
            }
        }

        private void buttonCheckAuto_Unchecked(object sender, RoutedEventArgs e)
        {            
        }

        private void buttonCheckManual_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void textboxPort_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Blocks typed text unless AreAllValidNumericChars accepts it. For example, "7" passes and
        /// "a" is blocked.
        /// </summary>
        private void textboxPort_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }


        /// <summary>
        /// Returns true for digit-only text or for text exactly equal to one of the current
        /// culture's separators, signs or symbols. The empty string also returns true, because the
        /// loop does not run.
        /// </summary>
        private bool AreAllValidNumericChars(string str)
        {
            bool ret = true;

            // A whole-string match passes, so "-" or "." alone is allowed, but "-5" is checked per
            // character and rejected.
            if (str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeInfinitySymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PercentDecimalSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PercentGroupSeparator ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PercentSymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PerMilleSymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PositiveInfinitySymbol ||
                str == System.Globalization.NumberFormatInfo.CurrentInfo.PositiveSign)
                return ret;

            // Each character must be a decimal digit. char.IsDigit also accepts Unicode digits
            // from other scripts.
            int len = str.Length;

            for (int i = 0; i < len; ++i)
            {
                char chr = str[i];

                // &= keeps false once any character fails, for example "12a" ends false.
                ret &= char.IsDigit(chr);
            }

            return ret;
        }

        /// <summary>
        /// The CUDA checkbox enables the channel spinner when checked and disables it when
        /// unchecked, matching what UpdateDecoderInfo sets on selection.
        /// </summary>
        private void buttonCheckCuda_Checked(object sender, EventArgs e)
        {
            this.decimalupdownCudaOption.IsEnabled = true;
        }

        private void buttonCheckCuda_Unchecked(object sender, EventArgs e)
        {
            this.decimalupdownCudaOption.IsEnabled = false;       
        }

        private void decimalupdownCudaOption_PreviewKeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void decimalupdownCudaOption_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            
        }

        private void decimalupdownLowResolution_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Stores the spinner text; key up replaces it with the typed text and writes that into
            // the spinner text.
            strResolution = this.decimalupdownLowResolution.Text;
            this.decimalupdownLowResolution.ForceCursor = false;
        }

        /// <summary>
        /// Commits the resolution text on key up, after key down has stored the previous text.
        /// </summary>
        private void decimalupdownLowResolution_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // strResolution is never set back to null, so after the first key down on this spinner
            // every later key up goes through this branch.
            if (strResolution != null)
            {
                // Takes the text of the inner TextBox when the key came from one, else the
                // spinner's own text, and assigns it to the spinner's Text.
                strResolution = e.OriginalSource is TextBox ? ((TextBox)e.OriginalSource).Text : this.decimalupdownLowResolution.Text;
                this.decimalupdownLowResolution.Text = strResolution;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the buffer text for the key-up handler. The computed key is not used afterwards.
        /// </summary>
        private void decimalupdownVideoBuffer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = (e.Key.Equals(Key.Delete)) ? e.ImeProcessedKey : e.Key;
            e.Handled = false;
            // Once stored, strVideoBuffer stays non-null, so later key ups always copy the text.
            strVideoBuffer = this.decimalupdownVideoBuffer.Text;
            this.decimalupdownVideoBuffer.ForceCursor = false;
        }

        private void decimalupdownVideoBuffer_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Same key-up pattern as the resolution spinner: copy the typed text into the
            // spinner's Text, or swallow a key up that had no stored text.
            if (strVideoBuffer != null)
            {
                strVideoBuffer = e.OriginalSource is TextBox ? ((TextBox)e.OriginalSource).Text : this.decimalupdownVideoBuffer.Text;
                this.decimalupdownVideoBuffer.Text = strVideoBuffer;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the remote folder browser for the selected VMG's wall. It asks for the root
        /// directory listing and then shows the dialog modally, and replies fill it through
        /// OnResponse.
        /// </summary>
        private void buttonFilePath_Click(object sender, RoutedEventArgs e)
        {
            VMM.Model.UnitModel vmg = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
            List<BaseUnit> Wallunits = this.dataCenter.SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_WALLDEVICE, "list") as List<BaseUnit>;
            Language language = CommonLib.Language.GetInstance();
            // Both a selected node and a wall list are required. Otherwise it warns that no wall
            // has been added.
            if (vmg == null || Wallunits == null)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_WARNING_NOTADDWALL"), this);
                return;
            } 

            // The wall is the first one whose ParentUuid is the selected node, the same lookup
            // used when the path is registered.
            BaseObj wall = Wallunits.Find(x => x.ParentUuid == vmg.Uuid);
            if (wall == null)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_WARNING_NOTADDWALL"), this);
                return;
            }

            // The dialog is created before the request, because OnResponse stops early while
            // window is null.
            window = new WPF_Explorer_Tree.Window1();
            // The root listing is requested before the dialog is shown. setSubFolder is posted
            // through BeginInvoke, so it runs inside ShowDialog's message loop. gSender is still
            // null for this first reply.
            systemManager.SVMC_GetIPWallDirInfo(vmg.Uuid, wall.Uuid, @"C:\");
            window.GetSubFolder += new WPF_Explorer_Tree.Window1.GetSubFolderEventHandler(window_GetSubFolder);
            window.DoubleClickTreeItem += new WPF_Explorer_Tree.Window1.DoubleClickTreeItemEventHandler(window_DoubleClickTreeItem);
            // Events from the dialog are wired before ShowDialog, which blocks until the dialog
            // closes.
            window.SetSubFolder += window_SetSubFolder;
            window.ShowDialog();
        }

        /// <summary>
        /// Remembers the expanding node in gSender and requests the listing of the folder named by
        /// header. The reply fills that node through setSubFolder.
        /// </summary>
        private void window_GetSubFolder(string header, Object sender)
        {
            List<BaseUnit> Wallunits = this.dataCenter.SelectItemList(CHANNEL_TYPE.CHANNEL_TYPE_WALLDEVICE, "list") as List<BaseUnit>;
            VMM.Model.UnitModel vmg = treeviewDecoder.SelectedItem as VMM.Model.UnitModel;
            if (Wallunits != null)
            {
                BaseObj wall = Wallunits.Find(x => x.ParentUuid == vmg.Uuid);
                // Only the latest expanded node is kept, so replies are matched to whichever node
                // was expanded last.
                gSender = sender;
                systemManager.SVMC_GetIPWallDirInfo(vmg.Uuid, wall.Uuid, header);
            }


        }

        /// <summary>
        /// Posts setSubFolder to the application dispatcher, so the tree is filled on the UI thread
        /// after the current handler returns.
        /// </summary>
        private void window_SetSubFolder(IPWallDirInfo ipwallDirInfo)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action<IPWallDirInfo>(setSubFolder), new[] { ipwallDirInfo });
        }

        /// <summary>
        /// Marks the window loaded and then adds the listing under the node stored in gSender.
        /// </summary>
        private void setSubFolder(IPWallDirInfo ipwallDirInfo)
        {
            window.WindowLoded();
            window.SetDirTreeItem(gSender, ipwallDirInfo);
        }

        /// <summary>
        /// Accepts the picked file only if its lower-cased path contains "vmd.exe". The path is
        /// then copied into the manual form and the dialog closes; otherwise a warning shows and
        /// the dialog stays open.
        /// </summary>
        private void window_DoubleClickTreeItem()
        {
            // ToLower makes the match ignore case, so "D:\App\VMD.EXE" is accepted.
            if (!window.strSelectedFilePath.ToLower().Contains(@"vmd.exe"))
            {
                Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_SELECT_VMD"), this);
            }
            else
            {
                this.textboxManualDecoderPath.Text = window.strSelectedFilePath;
                window.Close();
            }
        }

        /// <summary>
        /// Same commit pattern as the other spinners. Text stored on key down is replaced by the
        /// typed text and written back into the I-frame spinner.
        /// </summary>
        private void decimalupdownIFrame_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (strIFrame != null)
            {
                strIFrame = e.OriginalSource is TextBox ? ((TextBox)e.OriginalSource).Text : this.decimalupdownIFrame.Text;
                this.decimalupdownIFrame.Text = strIFrame;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores the I-frame text so the key-up handler runs its copy branch. The key variable is
        /// computed but not read.
        /// </summary>
        private void decimalupdownIFrame_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = (e.Key.Equals(Key.Delete)) ? e.ImeProcessedKey : e.Key;
            e.Handled = false;
            strIFrame = this.decimalupdownIFrame.Text;
            this.decimalupdownIFrame.ForceCursor = false;
        }
    }
}
