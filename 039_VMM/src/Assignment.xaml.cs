/*
 * Lets the user pick a video wall, lists the decoders and decoder monitors of that wall's parent
 * group in a tree, and maps those monitors onto the wall, then sends the result through the system
 * manager. Showing the control reloads the wall combo and registers OnEvent and OnResponse with
 * the data center. A wall selection rebuilds the decoder tree and then either a grid in the
 * spreadsheet control (direct, cell-number and empty-cell walls) or a plain list of assigned
 * monitors (merged walls). Assign and unassign edit WallMonitor tags in the grid cells or nodes in
 * that list, and RefreshTreeViewBold marks the placed monitors bold. Apply rebuilds the wall's
 * monitor list, and for grid walls its pattern string, from that state before sending it. The
 * combo items, both tree roots and the matrix source list are static, so every instance of the
 * control shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using CommonLib;
using Unity;
using VMM.Infrastructure;
using VMM.Model;
using CommonLib.Channels;
using System.Text;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VMM
{
    /// <summary>
    /// Combo entry wrapping a wall. ToString supplies the text shown in comboboxWall, so wallDevice
    /// must be non-null.
    /// </summary>
    /// <summary>
    /// Assignment.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Assignment : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Resolved from the Unity container only outside design mode, so it stays null in the
        /// designer; every handler that reaches it assumes a running application.
        /// </summary>
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        /// <summary>
        /// Holds the name of the last DecoderMonitor node selected in the decoder tree; selecting a
        /// decoder node leaves it unchanged.
        /// </summary>
        private string strDecoderMonitorName;
        /// <summary>
        /// Rebuilt by every RefreshTreeView that has a wall, then filled by
        /// GetLinearUnitModelsFromRootUnitModels as a Guid-keyed flattening of the Decoders tree.
        /// </summary>
        public SortedList<System.Guid, List<UnitModel>> linearDevices;

        /// <summary>
        /// Static, so every Assignment instance binds to the same list; RefreshComboBox clears and
        /// refills it from the data center on each show.
        /// </summary>
        public static ObservableCollection<WallComboItem> WallComboItemCollection = new ObservableCollection<WallComboItem>();
        // 트리뷰 바인딩 데이터
        protected static EnhancedTreeViewItem rootItem = new EnhancedTreeViewItem();
        /// <summary>
        /// Proxies rootItem.Children, so the setter swaps the whole child collection of the shared
        /// root rather than editing it.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> Decoders
        {
            get { return Assignment.rootItem.Children; }
            set { Assignment.rootItem.Children = value; }
        }
        /// <summary>
        /// Root of the merged-wall list; its children are the same UnitModel objects that sit in
        /// the Decoders tree, moved here by RefreshAssignedDecoders and read back by
        /// buttonApply_Click.
        /// </summary>
        protected static EnhancedTreeViewItem assignedrootItem = new EnhancedTreeViewItem();
        public static ObservableCollection<EnhancedTreeViewItem> AssignedDecoders
        {
            get { return Assignment.assignedrootItem.Children; }
            set { Assignment.assignedrootItem.Children = value; }
        }

        /// <summary>
        /// Cleared at the start of every combo selection; the unassign path for other wall types
        /// edits it by position, keeping its count and numbering.
        /// </summary>
        private static ObservableCollection<AssignedMatrixSourceItem> assignedMatrixSource = new ObservableCollection<AssignedMatrixSourceItem>();
        public static ObservableCollection<AssignedMatrixSourceItem> AssignedMatrixSource
        {
            get { return assignedMatrixSource; }
            set { assignedMatrixSource = value; }
        }

        /// <summary>
        /// Stays null until the combo raises a selection with a WallComboItem; most handlers return
        /// early while it is null.
        /// </summary>
        private WallComboItem selectedWallComboItem = null;
        /// <summary>
        /// Last node selected in the decoder tree, set in TreeView_SelectedItemChanged;
        /// buttonAssign_Click reads its UnitType to decide whether to check monitor activation.
        /// </summary>
        private UnitModel tvSelectedDecoderMonitor = null;
        /// <summary>
        /// Flat list of every third-level monitor node from the last RefreshTreeView;
        /// RefreshAssignedDecoders removes each node it moves to the assigned list, so a node
        /// cannot be moved twice.
        /// </summary>
        private List<UnitModel> glstDecoderMonitor = new List<UnitModel>();

        /// <summary>
        /// Event callback handed to the data center when the control becomes visible; it reacts to
        /// tree-refresh and language-change notifications and returns 0 for every event.
        /// </summary>
        public int OnEvent(EventObj EvtObj)
        {
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.SYSTEM_CTL:
                    {
                        switch (EvtObj.m_nSubCommand)
                        {
                            case SUB_EVENT_TYPE.SYSTEM_REFRESH_TREE:
                                RefreshTreeViewBold();
                                break;
                        }
                    }
                    break;
                case EVENT_TYPE.UICOMMAND_EVENT:
                    {
                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.LANGUAGE_CHANGED)
                        {
                            UpdateLanguage();
                        }
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Response callback; failed responses are logged and ignored, and of the successful ones
        /// only a SET_WALLINFO reply for the currently selected merged wall has an effect, marking
        /// every item of the assigned list bold.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            if (ResObj.m_nResCode != RES_CODE.A_OK)
            {
                Debug.WriteLine("[VMM][Assignment->OnResponse()] Command : " + ResObj.m_nCommand + " SubCommand : " + ResObj.m_nSubCommand + " ResCode : " + ResObj.m_nResCode);
                return 0;
            }

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.WALL:
                    {
                        switch ((WALL_SUB_TYPE)ResObj.m_nSubCommand)
                        {
                            case WALL_SUB_TYPE.SET_WALLINFO:
                                {
                                    if (ResObj.m_lstData.Count > 0)
                                    {
                                        // Exact type comparison, so only an object whose runtime
                                        // type is VideoWall itself passes; a derived type would be
                                        // skipped.
                                        if (ResObj.m_lstData[0].GetType() == typeof(CommonLib.Channels.VideoWall))
                                        {
                                            VideoWall sender = ResObj.m_lstData[0] as CommonLib.Channels.VideoWall;
                                            // Matching by Uuid keeps replies for walls other than
                                            // the one in the combo from touching the list.
                                            if ((sender != null) && (selectedWallComboItem != null) &&
                                                (selectedWallComboItem.wallDevice.Uuid == sender.Uuid))
                                            {
                                                if (sender.m_nWallType == WALL_TYPE.WALL_MERGIN_TYPE)
                                                {
                                                    // The assigned list's items come from
                                                    // AssignedDecoders, so each is a UnitModel and the
                                                    // cast in the foreach holds.
                                                    foreach (UnitModel item in treeviewAssignedDecoder.Items)
                                                    {
                                                        item.IsBold = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Builds the XAML tree first so ucspread exists before its InitSpread event is hooked.
        /// </summary>
        public Assignment()
        {
            InitializeComponent();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }
            // The handler uses dataCenter, so it only works when the services above were resolved.
            ucspread.InitSpread += new ucSpreadSheet.InitSpreadEventHandler(ucspread_InitSpread);
        }

        /// <summary>
        /// Runs when the spreadsheet reports it is initialized: selects the first wall and builds
        /// its table, or hides the spread and clears the tree when there are no walls.
        /// </summary>
        void ucspread_InitSpread()
        {
            if (WallComboItemCollection.Count > 0)
            {
                // Setting SelectedIndex raises ComboBox_SelectionChanged only when the index
                // changes; selectedWallComboItem must already be set, by that handler now or by an
                // earlier selection, for the lookup below.
                comboboxWall.SelectedIndex = 0;
                VideoWall selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;
                if (selectedDevice == null) return;
                // Direct and cell-number walls get a row-by-column table sized from the combo
                // item's wall; empty-cell walls get a matrix table built from the wall alone; any
                // other type gets no table here.
                if (selectedDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE || selectedDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                {
                    ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedDevice, (int)selectedWallComboItem.wallDevice.m_nRow,
                                                                     (int)selectedWallComboItem.wallDevice.m_nColumn);
                }
                else if (selectedDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE)
                {
                    ucspread.MakeMatrixWallSpreadTable(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedDevice);
                }
            }
            else
            {
                // With no walls, RefreshTreeView is called without a wall, which only clears
                // Decoders.
                ucspread.Visibility = System.Windows.Visibility.Hidden;
                RefreshTreeView();
            }
        }

        /// <summary>
        /// Recomputes IsBold for every monitor node, three levels deep (group, decoder, monitor),
        /// from the current editor state instead of the stored wall, so unsaved assignments show at
        /// once.
        /// </summary>
        private void RefreshTreeViewBold()
        {
            /*
            * SpreadSheet에 배정된 모니터는 Decoder->Monitor로 이동하여 진하게 처리한다.
            */
            if (selectedWallComboItem == null || selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.WALL_NONE_DEFINE)
            {
                return;
            }
            
            // Taken from the spreadsheet's cell tags, so it reflects assignments that
            // buttonApply_Click has not saved yet.
            List<WallMonitor> wallMonitorList = ucspread.GetSelectedWallMonitorTagList();
            // The temporary VideoWall only holds the tag list for the search below and is sent
            // nowhere.
            VideoWall spreadWall = new VideoWall();
            spreadWall.m_lstWallMonitor = wallMonitorList;
            foreach (UnitModel unitParent in Decoders)
            {
                foreach (UnitModel unitDecoder in unitParent.Children)
                {
                    foreach (UnitModel unitMonitor in unitDecoder.Children)
                    {
                        if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE ||
                            selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE ||
                            selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE)
                        {
                            // A monitor is bold when any tag has its decoder's Uuid and its
                            // decoder monitor index; for example, index 2 of decoder D is bold if
                            // some cell holds m_DecoderUuid D and m_nDecoderMonitorIndex 2.
                            if (spreadWall.m_lstWallMonitor.FindAll(x => x.m_DecoderUuid == unitDecoder.Uuid &&
                                                            x.m_nDecoderMonitorIndex == (unitMonitor.Unit as DecoderMonitor).m_nDecoderMonitorIndex).Count > 0)
                            {
                                unitMonitor.IsBold = true;
                            }
                            else
                            {
                                unitMonitor.IsBold = false;
                            }
                        }
                        else if ( selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.WALL_MERGIN_TYPE)
                            if ( (AssignedDecoders.Count > 0) && (AssignedDecoders.FirstOrDefault(f => f.Uuid == unitMonitor.Uuid) !=null))
                            {
                                unitMonitor.IsBold = true;
                            }
                            else
                            {
                                unitMonitor.IsBold = false;
                            }
                    }
                }
            }
        }

        private void ComboBox_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        /// <summary>
        /// 트리뷰를 Wall에 있는 객체들만 보여지도록 새로 그려준다.
        /// </summary>
        /// <param name="wallDevice">월객체</param>
        public void RefreshTreeView(CommonLib.Channels.VideoWall wallDevice = null)
        {
            System.Guid vmgUuid = System.Guid.Empty;
            if (wallDevice != null)
            {
                // ParentUuid of the wall is the group whose decoders are listed.
                vmgUuid = wallDevice.ParentUuid;
            }
            else
            {
                vmgUuid = System.Guid.Empty;
                Decoders.Clear();
                return;
            }
            /*
            * VMG 트리에 있는 Wall에 배정할 Decoder들과 Decoder에 정의된 Monitor들을 보여준다.
            */
            IEnumerable<BaseObj> allDecoderOfVMG = dataCenter.SelectAllItemsOfVMG(vmgUuid);
            // Synthetic "Other Device" decoder with NONE_DECODER_TYPE; buttonAssign_Click treats
            // it on non-merged walls as a prompt for a free-text source name instead of decoder
            // monitors.
            DecoderServer decoderSource = new CommonLib.Channels.DecoderServer();
            decoderSource.ParentUuid = vmgUuid;
            decoderSource.m_nDecoderType = DECODER_TYPE.NONE_DECODER_TYPE;
            decoderSource.Name = "Other Device";
            // Copied into a list so the synthetic entry can be appended to what the data center
            // returned.
            var decoderItems = allDecoderOfVMG.ToList();
            decoderItems.Add(decoderSource);
            allDecoderOfVMG = decoderItems;
            linearDevices = new SortedList<System.Guid, List<UnitModel>>();
            // Replaces the root's children with the sorted tree, filtered using the logged-in
            // user's ParentUuid.
            Decoders = CMCommUtil.SortUnitListAsUnitModelsForDecoderMonitorTree(allDecoderOfVMG, rootItem, systemManager.m_UserInfo.ParentUuid);

            // Cleared first so the flat list matches only the tree just built.
            glstDecoderMonitor.Clear();
            foreach (UnitModel unitParent in Decoders)
            {
                foreach (UnitModel unitDecoder in unitParent.Children)
                {
                    foreach (UnitModel unitMonitor in unitDecoder.Children)
                    {
                        glstDecoderMonitor.Add(unitMonitor);
                        // Same decoder-Uuid and monitor-index match as RefreshTreeViewBold, but
                        // against the stored wall.
                        if (wallDevice.m_lstWallMonitor.FindAll(x => x.m_DecoderUuid == unitDecoder.Uuid &&
                                                                    x.m_nDecoderMonitorIndex == (unitMonitor.Unit as DecoderMonitor).m_nDecoderMonitorIndex).Count > 0)
                        {
                            unitMonitor.IsBold = true;
                        }
                        else
                        {
                            unitMonitor.IsBold = false;
                        }
                    }
                }
            }
            // set the linear variable : for UnitModel sorted using Uuid
            CMCommUtil.GetLinearUnitModelsFromRootUnitModels(Decoders, ref linearDevices);
            SetDecoderMonitorState();
        }

        /// <summary>
        /// Reloads the wall list sorted by Name and selects the first entry, which raises
        /// ComboBox_SelectionChanged when the index changes.
        /// </summary>
        private void RefreshComboBox()
        {
            // The "as" cast yields null when the data center returns some other collection type,
            // and the combo then stays empty.
            List<CommonLib.BaseUnit> resources = dataCenter.SelectItemList(CHANNEL_TYPE.WALL, "list") as List<CommonLib.BaseUnit>;
            WallComboItemCollection.Clear();
            if (resources != null)
            {
                resources = resources.OrderBy(item=>item.Name).ToList();
                // Each BaseUnit is cast to VideoWall by the foreach, so the list is expected to
                // hold only walls.
                foreach (CommonLib.Channels.VideoWall device in resources)
                {
                    WallComboItemCollection.Add(new WallComboItem(device));
                }
            }

            if (WallComboItemCollection.Count > 0)
            {
                comboboxWall.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 트리뷰를 Wall에 의해 할당된 객체들만 보여지도록 새로 그려준다.
        /// </summary>
        private void RefreshAssignedDecoders()
        {
            if (selectedWallComboItem == null)
            {
                return;
            }
            // Re-read from the data center by Uuid so the list follows the stored wall, not the
            // combo item's copy.
            VideoWall selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;
            if (selectedDevice == null)
            {
                return;
            }

            // Cleared before refilling so stale nodes from a previous wall do not remain.
            assignedrootItem.Children.Clear();
            foreach (WallMonitor unit in selectedDevice.m_lstWallMonitor)
            {
                // Matches by decoder UUID and monitor index, then removes the match from
                // glstDecoderMonitor, so no monitor is listed twice.
                var monitor = glstDecoderMonitor.Where(f=>f.Unit.ParentUuid==unit.m_DecoderUuid && f.Unit is DecoderMonitor &&
                                                          ((DecoderMonitor)f.Unit).m_nDecoderMonitorIndex == unit.m_nDecoderMonitorIndex).FirstOrDefault();
                // Stored monitors with no matching node in the tree, for instance from a decoder
                // outside this group, are skipped.
                if (monitor != null)
                {
                    assignedrootItem.Children.Add(monitor);
                    glstDecoderMonitor.Remove(monitor);
                }
            }
        }
        
        /// <summary>
        /// Wall에 의해 할당된 객체들을 트리뷰에서 진하게 표시한다.
        /// </summary>
        private void RefreshAssignedDecodersBold()
        {
            if (selectedWallComboItem == null || selectedWallComboItem.wallDevice.m_nWallType != WALL_TYPE.WALL_MERGIN_TYPE)
            {
                return;
            }
            VideoWall selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;
            if (selectedDevice == null)
            {
                return;
            }

            foreach (UnitModel unitmodel in treeviewAssignedDecoder.Items)
            {
                if (selectedDevice.m_lstWallMonitor.Find(item=>item.m_DecoderUuid==unitmodel.ParentUuid)!=null)
                {
                    unitmodel.IsBold = true;
                }
                else
                {
                    unitmodel.IsBold = false;
                }
            }
        }
        /// <summary>
        /// 콤보박스의 아이템 중 하나가 선택되면 해당 월의 이름과 설명을 표시한다.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 이전에 할당되어 있던 객체들은 초기화한다.
            AssignedMatrixSource.Clear();
            // An empty AddedItems, as on a deselection, keeps the previous selectedWallComboItem
            // while AssignedMatrixSource has already been cleared.
            if (!(e.AddedItems.Count > 0)) return;
            selectedWallComboItem = e.AddedItems[0] as WallComboItem;
            if (selectedWallComboItem == null || selectedWallComboItem.wallDevice == null) return;
            textboxDesciprion.Text = selectedWallComboItem.wallDevice.Description;
            textboxLicense.Text = "Promotion";
            textboxDeviceType.Text = selectedWallComboItem.wallDevice.m_nWallType.ToString();
            textboxRow.Text = selectedWallComboItem.wallDevice.m_nRow.ToString();
            textboxColumn.Text = selectedWallComboItem.wallDevice.m_nColumn.ToString();
            textboxTotalMonitor.Text = selectedWallComboItem.wallDevice.m_nMaxPortCnt.ToString();

            // Font size follows the cell count: 5 by 6 gives 30, below 36, so 12; 6 by 6 gives 36,
            // so 10.
            if ((selectedWallComboItem.wallDevice.m_nRow * selectedWallComboItem.wallDevice.m_nColumn) < 36)
            {
                ucspread.FontSize = 12;
            }
            else
            {
                ucspread.FontSize = 10;

            }

            // A nonzero license count such as 16 shows "16 Channel Licensed"; zero keeps
            // "Promotion".
            if (selectedWallComboItem.wallDevice.m_nLicenseChannel != 0)
            {
                textboxLicense.Text =
                    selectedWallComboItem.wallDevice.m_nLicenseChannel.ToString() + " Channel Licensed";
            }
            else
            {
                textboxLicense.Text = "Promotion";
            }

            // The text fields above come from the combo item's wall, while the tree and tables use
            // the data center's current object.
            VideoWall selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;

            if (selectedDevice == null)
            {
                return;
            }

            // Must precede RefreshAssignedDecoders, which takes its nodes from the
            // glstDecoderMonitor filled here.
            RefreshTreeView(selectedDevice);
            // Direct and cell-number walls: spreadsheet grid only.
            if ((selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE || selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE))
            {
                ucspread.Visibility = System.Windows.Visibility.Visible;
                gridMatrixWall.Visibility = System.Windows.Visibility.Hidden;
                treeviewAssignedDecoder.Visibility = Visibility.Hidden;
                selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;
                if (selectedDevice == null) return;
                ucspread.MakeSpreadTable(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedDevice, (int)selectedWallComboItem.wallDevice.m_nRow,
                                                                 (int)selectedWallComboItem.wallDevice.m_nColumn);
            }
            else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE)
            {
                ucspread.Visibility = System.Windows.Visibility.Visible;
                gridMatrixWall.Visibility = Visibility.Visible;
                treeviewAssignedDecoder.Visibility = Visibility.Hidden;
                selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;
                if (selectedDevice == null) return;
                ucspread.MakeMatrixWallSpreadTable(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedDevice);
            }
            else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.WALL_MERGIN_TYPE)
            {
                ucspread.Visibility = System.Windows.Visibility.Hidden;
                gridMatrixWall.Visibility = Visibility.Hidden;
                treeviewAssignedDecoder.Visibility = Visibility.Visible;
                selectedDevice = dataCenter.SelectItem(CHANNEL_TYPE.WALL, selectedWallComboItem.wallDevice.Uuid) as VideoWall;
                if (selectedDevice == null) return;
                RefreshAssignedDecoders();
            }
        }

        // 모니터 할당 화면 초기화.
        private void LayoutRoot_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                InitializeUIComponent();
                RefreshComboBox();
                // Registration happens on every show.
                dataCenter.SetEventHandler(OnEvent, OnResponse);
                UpdateLanguage();
            }
        }

        private void InitializeUIComponent()
        {
            textboxColumn.Text = "";
            textboxDesciprion.Text = "";
            textboxLicense.Text = "";
            textboxRow.Text = "";
            textboxTotalMonitor.Text = "";
            textboxDeviceType.Text = "";
        }

        // Decoder에 정의된 monitor를 wall에 할당한다.
        private void buttonAssign_Click(object sender, RoutedEventArgs e)
        {
            List<DecoderMonitor> targetList = new List<DecoderMonitor>();
            
            // Hit-tests the cursor point that the spreadsheet last recorded; no cell under it
            // means nothing is assigned.
            FarPoint.Win.Spread.HitTestInformation hitTest = ucspread.userHitTest(ucspread.FpSpreadWallCursorPoint.X, ucspread.FpSpreadWallCursorPoint.Y);
                
            if (hitTest == null)
                return;
            
            Object objectSelected = treeviewDecoder.SelectedItem;

            // Exact type check, so only plain UnitModel selections are handled; anything else is
            // logged below.
            if (objectSelected != null && objectSelected.GetType() == typeof(UnitModel))
            {
                // DecoderMonitor를 선택했을 경우 단일 선택 할당
                DecoderMonitor monitor = (objectSelected as UnitModel).Unit as DecoderMonitor;
                // A single monitor needs no setup here; it is added to targetList later from
                // selectedDecoder.Unit.
                if (monitor != null)
                {
                }
                else
                {
                    // DecoderServer를 선택했을 경우 다중 할당(BYTE MONITOR만 할당)
                    DecoderServer decoderSource = (objectSelected as UnitModel).Unit as DecoderServer;
                    if (decoderSource != null)
                    {
                        // 일자형 병합자원이 아니고 "Other device" 항목을 끌어서 놓은 경우(DECODER_TYPE.NONE_DECODER_TYPE인 경우)
                        if (selectedWallComboItem.wallDevice.m_nWallType != WALL_TYPE.WALL_MERGIN_TYPE && decoderSource.m_nDecoderType == DECODER_TYPE.NONE_DECODER_TYPE)
                        {
                            // Tag of the hit cell; a cell without one cannot take the named
                            // source.
                            WallMonitor targetMon = ucspread.GetWallMonitorTag(hitTest.ViewportInfo.Row, hitTest.ViewportInfo.Column);
                            if (targetMon != null)
                            {
                                popupOtherDevice popup = new popupOtherDevice();
                                Window window = ucspread.FindParentWindow(this);
                                if (window != null)
                                {
                                    // Centers the popup on the parent window; with window Top 100,
                                    // ActualHeight 800 and popup Height 200, Top becomes 100 + 400
                                    // - 100 = 400.
                                    popup.Top = window.Top + window.ActualHeight / 2 - (popup.Height) / 2;
                                    popup.Left = window.Left + window.ActualWidth / 2 - (popup.Width) / 2;
                                }
                                else
                                {
                                    popup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                }
                                popup.ShowDialog();
                                // An empty or whitespace-only name leaves the cell unchanged.
                                if (popup.textboxDeviceName.Text.Trim() != "")
                                {
                                    targetMon.m_strSourceName = popup.textboxDeviceName.Text.Trim();
                                    // Marks the cell as a computer source; for empty-cell walls
                                    // buttonApply_Click then clears its decoder fields.
                                    targetMon.m_nMonitorSourceType = SVM_DEVICE_TYPE.SVM_DEVICE_COMPUTER;

                                    if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                                        selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                                    {
                                        // Direct and cell-number walls label cells with the wall
                                        // monitor index, empty-cell walls with the source index.
                                        ucspread.SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, hitTest.ViewportInfo.Row, hitTest.ViewportInfo.Column, targetMon.m_nWallMonitorIndex.ToString(), targetMon.m_strSourceName);
                                    }
                                    else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE)
                                    {
                                        ucspread.SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, hitTest.ViewportInfo.Row, hitTest.ViewportInfo.Column, targetMon.m_nSourceIndex.ToString(), targetMon.m_strSourceName);
                                    }
                                    ucspread.SetWallMonitorTag(hitTest.ViewportInfo.Row, hitTest.ViewportInfo.Column, targetMon.Copy());
                                }
                            }
                            // 9 Matrix or 3 x N 행렬인 경우, 화면 지역을 순환하기 때문에, 인덱스 설정 명령이 필요하다.
                            if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                                selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                            {
                                // Renumbering runs even when the dialog was cancelled or the hit
                                // cell had no tag.
                                ucspread.InitWMonitorindex(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedWallComboItem.wallDevice.m_nRow, selectedWallComboItem.wallDevice.m_nColumn);
                            }
                            // Returning here also skips RefreshTreeViewBold, since no decoder
                            // monitor was placed.
                            return;
                        }
                        else           // Byte Monitor의 할당인지 확인이 필요함
                        {
                            // Every monitor of the decoder is queued, in the decoder's own order;
                            // activation is not checked for these.
                            foreach (DecoderMonitor item in decoderSource.m_lstDecoderMonitor)
                            {
                                targetList.Add(item);
                            }
                        }
                    }
                    else
                    {
                        Debug.WriteLine("[Error]Selected item is null");
                        return;
                    }
                }
                UnitModel selectedDecoder = (UnitModel)objectSelected;
                if (selectedWallComboItem.wallDevice.m_nWallType != WALL_TYPE.WALL_MERGIN_TYPE)
                {
                    // mouse위치가 양수가 아니라면
                    if (ucspread.FpSpreadWallCursorPoint.X <= 0 || ucspread.FpSpreadWallCursorPoint.Y <= 0) return;
                }
                // 이미 할당된 모니터인지 아닌지 검사
                // 단일 목록
                if (tvSelectedDecoderMonitor.UnitType == typeof(DecoderMonitor))
                {
                    DecoderServer decoder = dataCenter.SelectItem(CHANNEL_TYPE.DECODER,
                                                                    selectedDecoder.Unit.ParentUuid) as DecoderServer;
                    foreach (DecoderMonitor item in decoder.m_lstDecoderMonitor)
                    {
                        if (item.Uuid == selectedDecoder.Unit.Uuid)
                        {
                            if (item.m_bActivated == false)
                                return;
                        }
                    }
                }

                string strDecoerMonitorName = selectedDecoder.Name;

                // 일반 Wallmode 또는 9매트릭스, 스파이럴인 경우
                if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                    selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE ||
                    selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                {
                    // No queued decoder monitors means the selection itself must be a
                    // DecoderMonitor; otherwise nothing happens.
                    if (targetList.Count == 0)
                    {
                        DecoderMonitor singleMonitor = selectedDecoder.Unit as DecoderMonitor;
                        if (singleMonitor == null) return;
                        targetList.Add(singleMonitor);
                    }
                    // Each incoming monitor whose parent decoder is byte type uses one license
                    // channel.
                    int nByteDecoderCount = 0;
                    foreach (DecoderMonitor each in targetList)
                    {
                        DecoderServer parentDecoder = dataCenter.SelectItem(CHANNEL_TYPE.DECODER, each.ParentUuid) as DecoderServer;
                        if (parentDecoder != null)
                        {
                            if (parentDecoder.m_nDecoderType == DECODER_TYPE.DECODER_BYTE_TYPE)
                            {
                                ++nByteDecoderCount;
                            }
                        }
                    }

                    // Counts byte-decoder channels already in use outside the block being
                    // overwritten. Once the hit cell is reached, it and the next targetList.Count
                    // - 1 cells in row-major order are skipped. With 3 targets and a hit at (0,1)
                    // in a 2 by 3 grid, cells (0,1), (0,2) and (1,0) are skipped, and the others
                    // are checked.
                    int assignedLicenseChannel = 0;
                    int SelectedMonitorZoomCount = 0;
                    for (int i = 0; i < ucspread.RowCount; ++i)
                    {
                        for (int col = 0; col < ucspread.ColumnCount; ++col)
                        {
                            // 배정대상이 되는 X,Y 좌표이거나 RED 스파이럴인 경우 카운트 하지 않는다.
                            if ((i == hitTest.ViewportInfo.Row && col == hitTest.ViewportInfo.Column) ||
                                (SelectedMonitorZoomCount > 0 && SelectedMonitorZoomCount < targetList.Count))
                            {
                                ++SelectedMonitorZoomCount;
                                continue;
                            }
                            else
                            {
                                WallMonitor wmtag = ucspread.GetWallMonitorTag(i, col);
                                //각각의 할당된 신호원끼리 비교해보자...
                                if (wmtag != null)
                                {
                                    DecoderServer spmqServer = dataCenter.SelectItem(CHANNEL_TYPE.DECODER, wmtag.m_DecoderUuid) as DecoderServer;
                                    if (spmqServer != null)
                                    {
                                        uint nDecoderMonitorIndex = wmtag.m_nDecoderMonitorIndex;
                                        // The tag's decoder monitor index is 1-based: index 1 maps
                                        // to m_lstDecoderMonitor[0].
                                        System.Guid DecoderMonitorUuid = spmqServer.m_lstDecoderMonitor[(int)nDecoderMonitorIndex - 1].Uuid;
                                        // Monitors that are being placed again are not counted
                                        // twice; only byte-type decoders use license channels.
                                        if (spmqServer.m_nDecoderType == DECODER_TYPE.DECODER_BYTE_TYPE && targetList.Find(item => item.Uuid == DecoderMonitorUuid) == null)
                                        {
                                            ++assignedLicenseChannel;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Existing channels plus incoming ones; with a license of 8, 6 existing and 3
                    // incoming, 9 exceeds 8, so a warning is shown and no cell changes.
                    assignedLicenseChannel = assignedLicenseChannel + nByteDecoderCount;
                    if (selectedWallComboItem.wallDevice.m_nLicenseChannel < assignedLicenseChannel)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.tlt_WARNING, CommonLib.Language.GetInstance().GetText("IDS_SVM_LICENSE_CHANNEL_FULL"), this);
                        return;
                    }

                    // Fills cells in row-major order starting at the hit cell; cells without a tag
                    // are passed over without using a target, and targets left over when the grid
                    // ends are not placed.
                    WallMonitor wtag = null;
                    int tIndex = 0;

                    int j = hitTest.ViewportInfo.Column;
                    for (int i = hitTest.ViewportInfo.Row; i < ucspread.RowCount; ++i)
                    {
                        for (; j < ucspread.ColumnCount; ++j)
                        {
                            if (ucspread.GetWallMonitorTag(i, j) == null)
                            {
                                Debug.WriteLine("[Error]Target Monitor Tile is null");
                            }
                            wtag = ucspread.GetWallMonitorTag(i, j);

                            if (wtag != null)
                            {
                                // The target's decoder and index go to ClearAssignedWallMonitor
                                // before this cell takes them.
                                ucspread.ClearAssignedWallMonitor(targetList[tIndex].ParentUuid, targetList[tIndex].m_nDecoderMonitorIndex);
                                wtag.m_DecoderUuid = targetList[tIndex].ParentUuid;
                                wtag.m_nDecoderMonitorIndex = targetList[tIndex].m_nDecoderMonitorIndex;

                                strDecoerMonitorName = targetList[tIndex].Name;
                                // A nonzero wall monitor index also becomes the source index;
                                // otherwise the tag keeps its previous source index.
                                if (wtag.m_nWallMonitorIndex != 0) wtag.m_nSourceIndex = wtag.m_nWallMonitorIndex;
                                wtag.m_strSourceName = targetList[tIndex].Name;
                                wtag.m_nMonitorSourceType = SVM_DEVICE_TYPE.SVM_DEVICE_DECODER;
                                ucspread.SetWallMonitorTag(i, j, wtag);
                                SetDecoderMonitorState(targetList[tIndex].ParentUuid, targetList[tIndex].m_nDecoderMonitorIndex, true);
                                if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                                    selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                                {
                                    ucspread.SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, i, j, wtag.m_nWallMonitorIndex.ToString(), strDecoerMonitorName);
                                }
                                else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE)
                                {
                                    ucspread.SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, i, j, wtag.m_nSourceIndex.ToString(), strDecoerMonitorName);
                                }
                                ++tIndex;   // 표시되는 문자열에 TargetList를 할당했으니 TargetList에 카운트 1 증가.

                                // Stops the column loop once every target is placed; the check
                                // after the loop ends the row loop too.
                                if (tIndex >= targetList.Count)
                                    break;
                            }
                        }

                        if (tIndex >= targetList.Count)
                            break;

                        //초기화(열) 왼쪽으로
                        j = 0;  //다음 행은 첫 열부터 채운다
                    }

                    // 9 Matrix or 3 x N 행렬인 경우, 화면 지역을 순환하기 때문에, 인덱스 설정 명령이 필요하다.
                    if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                        selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                    {
                        // Renumbering after placement, as in the Other Device path.
                        ucspread.InitWMonitorindex(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedWallComboItem.wallDevice.m_nRow, selectedWallComboItem.wallDevice.m_nColumn);
                    }
                }
            }
            else
            {
                // Reached when the tree selection is empty or not a UnitModel.
                Debug.WriteLine("선택한 것이 디코더가 아닌듯 합니다.");
            }

                // Runs for every path that gets this far, so the tree reflects the spreadsheet
                // tags after any placement.
                RefreshTreeViewBold();
        }

       
        /// <summary>
        /// Walks every wall in the data center and reads each WallMonitor's decoder Uuid and
        /// monitor index. Any exception, including a foreach cast of a list item that is not a
        /// VideoWall, is caught and logged.
        /// </summary>
        private void SetDecoderMonitorState()
        {
            
            try
            {
                bool IsDecoderParent = false;
                List<BaseUnit> lstWallServer = dataCenter.SelectItemList(CHANNEL_TYPE.WALL, "list") as List<BaseUnit>;
                if (lstWallServer != null)
                {
                    foreach (VideoWall item in lstWallServer)
                    {
                        for (int i = 0; i < item.m_lstWallMonitor.Count; i++)
                        {
                            System.Guid DecoderUuid = item.m_lstWallMonitor[i].m_DecoderUuid;
                            uint DecoderMonitorIndex = item.m_lstWallMonitor[i].m_nDecoderMonitorIndex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("모든 Wall에 대해서 모니터 할당여부 트리상태변경 오류->" + ex.Message);

            }
        }
        /// <summary>
        /// Returns 0 unless a matching monitor index is found; exceptions are logged and also give
        /// 0.
        /// </summary>
        public uint GetSCMonitorIndex(System.Guid DecoderUuid, System.Guid DecoderMonitorUuid)
        {
            uint returnValue = 0;
            try
            {
                List<DecoderMonitor> lstDecoderMonitor = new List<DecoderMonitor>();

                // 연결되어 있는 디코더 가져오기
                List<BaseUnit> lstDecoder = dataCenter.SelectItemList(CHANNEL_TYPE.DECODER_MONITOR, "list") as List<BaseUnit>;
                // A null list, when the data center result is not a List<BaseUnit>, leaves the
                // result at 0.
                if (lstDecoder != null)
                {
                    foreach (DecoderMonitor decoder in lstDecoder)
                    {
                        if (decoder.Uuid == DecoderUuid)
                        {
                            // Searches the local lstDecoderMonitor for the requested monitor Uuid
                            // and stops at the first match.
                            for (int i = 0; i < lstDecoderMonitor.Count; i++)
                            {
                                if (DecoderMonitorUuid == lstDecoderMonitor[i].Uuid)
                                {
                                    returnValue = lstDecoderMonitor[i].m_nDecoderMonitorIndex;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("GetSCMonitorIndex Error" + ex.Message);
            }
            return returnValue;
        }
        /// <summary>
        /// Walks the decoder tree's top-level items and their decoder nodes, passing over groups
        /// with no children and decoders whose Unit.ParentUuid differs from DecoderUuid; exceptions
        /// are logged.
        /// </summary>
        private void SetDecoderMonitorState(System.Guid DecoderUuid, uint nDecoderMonitorIndex, bool bAssign)
        {
            try
            {
                foreach (UnitModel unitParent in treeviewDecoder.Items)
                {
                    if (unitParent.Children.Count == 0)
                    {
                        continue;
                    }
                    foreach (UnitModel unitDecoder in unitParent.Children)
                    {
                        BaseObj unit = unitDecoder.Unit;
                        if (unit.ParentUuid != DecoderUuid)
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Debug.WriteLine("모니터 할당여부 트리상태변경 오류->" + Ex.Message);
            }
        }

        /// <summary>
        /// Records the tree selection; a non-UnitModel selection sets tvSelectedDecoderMonitor to
        /// null, and the stored name changes only for monitor nodes.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            tvSelectedDecoderMonitor = e.NewValue as UnitModel;
            if (tvSelectedDecoderMonitor == null) return;
            if (tvSelectedDecoderMonitor.UnitType == typeof(DecoderMonitor))
            {
                strDecoderMonitorName = tvSelectedDecoderMonitor.Name;
            }
        }

        private void buttonHelp_Click(object sender, RoutedEventArgs e)
        {
            // Modal; blocks until the diagram window closes.
            popupSystemDiagram help = new popupSystemDiagram();
            help.ShowDialog();
        }

        // 할당한 것을 저장한다.
        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            if (selectedWallComboItem == null) return;
            if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
            {
                // Z영역을 설정하는 코드

                List<string> ZAreaList = new List<string>();

                // Dimensions come from the spreadsheet, while the R entry below uses the wall's
                // own m_nRow and m_nColumn.
                int row = ucspread.RowCount;
                int column = ucspread.ColumnCount;
                int limitSource = row * column;
                int totalMonitorCnt = row * column;
                // For a 2 by 3 grid this is "6,2,3".
                string strIndex = totalMonitorCnt + "," + row + "," + column;
                string strDividingArea = "";
                string strZoomArea = "";
                // The list is rebuilt from cell tags in row-major order.
                selectedWallComboItem.wallDevice.m_lstWallMonitor.Clear();
                uint wallMonitorIndex = 1;

                for (int r = 0; r < row; ++r)
                {
                    for (int c = 0; c < column; ++c)
                    {
                        // Range of the merged block containing this cell, if any.
                        FarPoint.Win.Spread.Model.CellRange firstContainingRange = ucspread.cellRange(r, c);
                        if (firstContainingRange != null)
                        {
                            //복수로 셀을 병합한 경우에만
                            if (firstContainingRange.RowCount + firstContainingRange.ColumnCount > 2)
                            {
                                int fromRowIdx = firstContainingRange.Row + 1;
                                int fromColIdx = firstContainingRange.Column + 1;
                                //Z영역을 구성하자.
                                strZoomArea = "Z," + fromRowIdx + "," + fromColIdx + "," + firstContainingRange.RowCount + "," + firstContainingRange.ColumnCount + ",";
                                strZoomArea += 7;
                                //중첩제거
                                string exist = ZAreaList.Find(item => item == strZoomArea);
                                if (exist == null) ZAreaList.Add(strZoomArea);
                                Debug.WriteLine(strZoomArea);
                            }
                        }
                        if (ucspread.GetWallMonitorTag(r, c) != null)
                        {
                            WallMonitor wm = ucspread.GetWallMonitorTag(r, c);

                            string totalString = ucspread.GetCellText(r, c);

                            // The cell text must hold the index on the first line and the source
                            // name on the second.
                            string[] splitString = totalString.Split('\n');

                            wm.m_strSourceName = splitString[1];

                            // Cells without a source get source index 0; all others take their
                            // row-major position as source index.
                            if ((wm.m_nMonitorSourceType == SVM_DEVICE_TYPE.SVM_DEVICE_DECODER && wm.m_DecoderUuid == System.Guid.Empty) ||
                                wm.m_nMonitorSourceType == SVM_DEVICE_TYPE.SVM_DEVICE_NONE)
                            {
                                wm.m_nSourceIndex = 0;
                            }
                            else
                            {
                                wm.m_nSourceIndex = wallMonitorIndex;
                            }
                            wm.m_nWallMonitorIndex = wallMonitorIndex;
                            selectedWallComboItem.wallDevice.m_lstWallMonitor.Add(wm);
                        }

                        // The test is true only at the last cell, since r + 1 and c + 1 reach row
                        // and column only there; a 2 by 2 grid gives "1,2,3,4" with no trailing
                        // comma.
                        if ((r + 1) * (c + 1) == limitSource)
                            strDividingArea += wallMonitorIndex;
                        else
                            strDividingArea += wallMonitorIndex + ",";

                        // Counts every cell, tagged or not, so indices follow grid position.
                        wallMonitorIndex++;
                    }
                }

                // The R entry spans the whole wall and is followed by each Z entry after a '#'.
                strZoomArea = "R,1,1," + selectedWallComboItem.wallDevice.m_nRow + "," + selectedWallComboItem.wallDevice.m_nColumn + "," + 7;
                int nz_cnt = 0;
                for (nz_cnt = 0; nz_cnt < ZAreaList.Count; nz_cnt++)
                {
                    strZoomArea = strZoomArea + "#" + ZAreaList[nz_cnt];
                }
                // Entry count is one more than the number of Z entries. A 2 by 2 wall with one
                // full merge ends as "4,2,2,2@1,2,3,4@R,1,1,2,2,7#Z,1,1,2,2,7".
                nz_cnt = strZoomArea.Split('#').Length;
                selectedWallComboItem.wallDevice.m_strWallPattern = strIndex + "," + nz_cnt + "@" + strDividingArea + "@" + strZoomArea;
            }
            else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE)
            {
                // tempWall refers to the combo item's wall object, so these edits change it in
                // place.
                VideoWall tempWall = selectedWallComboItem.wallDevice;
                tempWall.m_lstWallMonitor.Clear();
                uint wallMonitorIndex = 1;

                for (int i = 0; i < ucspread.RowCount; ++i)
                {
                    for (int j = 0; j < ucspread.ColumnCount; ++j)
                    {
                        if (ucspread.GetWallMonitorTag(i, j) != null)
                        {
                            WallMonitor wallMonitorTag = ucspread.GetWallMonitorTag(i, j);
                            // Computer sources carry a name only, so decoder fields are zeroed
                            // before saving.
                            if (wallMonitorTag.m_nMonitorSourceType == SVM_DEVICE_TYPE.SVM_DEVICE_COMPUTER)
                            {
                                wallMonitorTag.m_nDecoderMonitorIndex = 0;
                                wallMonitorTag.m_DecoderUuid = System.Guid.Empty;
                            }

                            // Row-major position; with 3 columns, cell (1,0) gets 4.
                            wallMonitorTag.m_nSourceIndex = wallMonitorIndex;
                            tempWall.m_lstWallMonitor.Add(wallMonitorTag);
                        }
                        ++wallMonitorIndex;
                    }
                }
            }
            else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.WALL_MERGIN_TYPE)
            {
                // One new WallMonitor per assigned node, in list order; the count rises only for
                // included nodes, so indices have no gaps.
                VideoWall tempWall = selectedWallComboItem.wallDevice;
                tempWall.m_lstWallMonitor.Clear();
                uint assignedCnt = 1;
                foreach (UnitModel leaf in assignedrootItem.Children)
                {
                    WallMonitor wallMonitorTag = new WallMonitor();
                    
                    // 디코더로 구성된 것이 아니면 스킵, 디코더인데 디코더가 미연결되었으면 UUID가 비어 있어 처리가 빠짐.
                    if (leaf.Unit.ParentUuid != System.Guid.Empty)
                    {
                        wallMonitorTag.m_DecoderUuid = leaf.Unit.ParentUuid;
                        wallMonitorTag.m_nMonitorSourceType = SVM_DEVICE_TYPE.SVM_DEVICE_DECODER;
                        wallMonitorTag.m_strSourceName = leaf.Name;
                        DecoderMonitor monitor = leaf.Unit as DecoderMonitor;
                        if (monitor != null)
                        {
                            wallMonitorTag.m_nDecoderMonitorIndex = monitor.m_nDecoderMonitorIndex;
                        }
                        wallMonitorTag.m_nSourceIndex = assignedCnt;
                        wallMonitorTag.m_nWallMonitorIndex = assignedCnt;
                        
                        // wall객체의 m_lstWallMonitor에 기록해 준다.
                        tempWall.m_lstWallMonitor.Add(wallMonitorTag);

                        assignedCnt++;
                    }
                }
            }

            // A wall in an active wall mode is first reset to WALL_NONE_MODE if the user agrees;
            // declining sends nothing, though the monitor list above is already changed locally.
            if (selectedWallComboItem.wallDevice.m_LastWallModeType != WALLMODE.WALL_NONE_MODE)
            {
                Language lang = CommonLib.Language.GetInstance();
                MessageBoxResult result = new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.tlt_NOTICE,
                    lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this);
                if (result == MessageBoxResult.Yes)
                {
                    if (systemManager.SVMC_SetWallMode(selectedWallComboItem.wallDevice.ParentUuid,
                                                        selectedWallComboItem.wallDevice.Uuid,
                                                        WALLMODE.WALL_NONE_MODE, System.Guid.Empty))
                    {
                        // Blocks the UI thread for half a second between the mode reset and the
                        // wall info update.
                        System.Threading.Thread.Sleep(500);
                        // The last-mode fields are cleared locally so the saved wall no longer
                        // reports the old mode.
                        selectedWallComboItem.wallDevice.m_LastWallModeUuid = System.Guid.Empty;
                        selectedWallComboItem.wallDevice.m_LastWallModeType = WALLMODE.WALL_NONE_MODE;
                        // OSD settings are sent only when SVMC_SetWallInfo returns true.
                        if (systemManager.SVMC_SetWallInfo(selectedWallComboItem.wallDevice, false))
                        {
                            systemManager.SVMC_SetOSD(selectedWallComboItem.wallDevice.ParentUuid,
                                            selectedWallComboItem.wallDevice.Uuid, System.Guid.Empty, selectedWallComboItem.wallDevice.m_strWallOsdflag,
                                            selectedWallComboItem.wallDevice.m_nOsdTextSize, selectedWallComboItem.wallDevice.m_nOsdIconSize, selectedWallComboItem.wallDevice.m_nMapTileSize);
                        }
                    }
                }
            }
            else
            {
                // Same update and OSD call without the mode reset.
                if (systemManager.SVMC_SetWallInfo(selectedWallComboItem.wallDevice, false))
                {
                    systemManager.SVMC_SetOSD(selectedWallComboItem.wallDevice.ParentUuid,
                                    selectedWallComboItem.wallDevice.Uuid, System.Guid.Empty, selectedWallComboItem.wallDevice.m_strWallOsdflag,
                                    selectedWallComboItem.wallDevice.m_nOsdTextSize, selectedWallComboItem.wallDevice.m_nOsdIconSize, selectedWallComboItem.wallDevice.m_nMapTileSize);
                }
            }
        }

        /// <summary>
        /// Clears assignments: grid walls reset every tag in the selected cell range; merged walls
        /// remove the selected node from the assigned list; other walls blank the selected row of
        /// the matrix source list.
        /// </summary>
        private void buttonUnassign_Click(object sender, RoutedEventArgs e)
        {
            if (selectedWallComboItem == null) return;
            if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE ||
                selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
            {
                // With no arguments, this gives the current selection range; no selection means
                // nothing to clear.
                FarPoint.Win.Spread.Model.CellRange firstContainingRange = ucspread.cellRange();
                if (firstContainingRange == null) return;
                for (int rowIdx = firstContainingRange.Row; rowIdx < firstContainingRange.Row + firstContainingRange.RowCount; ++rowIdx)
                {
                    for (int colIdx = firstContainingRange.Column; colIdx < firstContainingRange.Column + firstContainingRange.ColumnCount; ++colIdx)
                    {
                        WallMonitor wtag = ucspread.GetWallMonitorTag(rowIdx, colIdx);
                        if (wtag != null)
                        {
                            // The tag is reset to no source, so buttonApply_Click later saves it
                            // with source index 0 on direct and cell-number walls.
                            wtag.m_nMonitorSourceType = SVM_DEVICE_TYPE.SVM_DEVICE_NONE;
                            wtag.m_DecoderUuid = System.Guid.Empty;
                            wtag.m_nDecoderMonitorIndex = 0;
                            wtag.m_strSourceName = "";
                            if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                                selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                            {
                                ucspread.SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, rowIdx, colIdx, wtag.m_nWallMonitorIndex.ToString(), "");
                            }
                            else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.EMPTY_CELL_WALL_TYPE)
                            {
                                ucspread.SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, rowIdx, colIdx, wtag.m_nSourceIndex.ToString(), "");
                            }
                            ucspread.SetWallMonitorTag(rowIdx, colIdx, wtag);
                        }
                    }
                }
                if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.DIRECT_WALL_TYPE ||
                                selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.CELL_NUMBER_WALL_TYPE)
                {
                    // Renumbering after the cells change, as after an assignment.
                    ucspread.InitWMonitorindex(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, selectedWallComboItem.wallDevice.m_nRow, selectedWallComboItem.wallDevice.m_nColumn);
                }
            }
            else if (selectedWallComboItem.wallDevice.m_nWallType == WALL_TYPE.WALL_MERGIN_TYPE)
            {
                var selectedDecoder = treeviewAssignedDecoder.SelectedItem;
                if (selectedDecoder == null) return;
                DecoderMonitor assignedMonitor = (selectedDecoder as UnitModel).Unit as DecoderMonitor;
                EnhancedTreeViewItem decoder = assignedrootItem.Children.Where(f=>f.Uuid == assignedMonitor.Uuid).FirstOrDefault();
                if (decoder != null)
                {
                    // The node's Parent link is cleared before it leaves the assigned root.
                    decoder.Parent = null;
                    assignedrootItem.Children.Remove(decoder);
                }
            }
            else // All compression type matrix wall
            {
                // Keeps the list length and numbering. With 4 entries and row 1 selected, row 1 is
                // removed, a blank item numbered 2 is appended at index 3, and it is moved back to
                // index 1.
                int selectedIndex = assignDataGrid.SelectedIndex;
                if (-1 == selectedIndex)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.tlt_WARNING, "어느 소스를 할당해제할 지 결정하셔야 합니다.", this);
                    return;
                }
                AssignedMatrixSource.RemoveAt(selectedIndex);
                assignedMatrixSource.Add(new AssignedMatrixSourceItem(++selectedIndex, null));
                assignedMatrixSource.Move(assignedMatrixSource.Count - 1, --selectedIndex);
            }
            RefreshTreeViewBold();
        }
    

        #region 트리뷰를 이용한 할당기능
        /// <summary>
        /// Walks visual parents starting from the parent of the given object, so the object itself
        /// is never returned; returns null when the root is reached without a T.
        /// </summary>
        public T FindAncestor<T>(DependencyObject dependencyObject) where T : class
        {
            DependencyObject target = dependencyObject;
            do
            {
                target = VisualTreeHelper.GetParent(target);
            }
            while (target != null && !(target is T));
            return target as T;
        }

        /// <summary>
        /// 좌측의 목록을 끌어올릴 SpreadMonitor로 드래그가 일어남을 지시하고, 드래그 시작 지점을 기억한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeviewDecoder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Tells the spreadsheet the drag source is a decoder and records the press point for
            // the distance test in PreviewMouseMove.
            ucspread.CurrentDragObject = DRAG_TYPE.DECODER;
            startDragPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Press point, taken with GetPosition(null), the same reference PreviewMouseMove uses, so
        /// the two can be compared.
        /// </summary>
        Point startDragPoint;
        /// <summary>
        /// 트리뷰 아이템을 드래그해 놓을 수 있도록 데이터를 드래그 배열에 저장한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeviewDecoder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag begins only while the left button is held and the pointer has moved past the
            // system minimum drag distance on either axis.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point currentPoint = e.GetPosition(null);
                if ((Math.Abs(currentPoint.X - startDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                    (Math.Abs(currentPoint.Y - startDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
                {
                    // Find the TreeViewItem containing the source.
                    TreeViewItem item = FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource);
                    if (item == null)
                    {
                        // The mouse-down was not on a TreeView item, so don't start a drag.
                        return;
                    }

                    // 다중 선택시처리 : UnitModel == Enhanced TreeViewItem 상속으로 처리
                    if (treeviewDecoder.SelectedItem != null)
                    {
                        UnitModel sel = treeviewDecoder.SelectedItem as UnitModel;
                        if (sel != null)
                        {
                            // The payload is a Copy of the primary selection, with each entry of
                            // SelectedItems attached through AddObjectData.
                            UnitModel dragUnitModel = sel.Copy();

                            foreach (UnitModel selecteditem in treeviewDecoder.SelectedItems)
                            {
                                dragUnitModel.AddObjectData(selecteditem);
                            }

                            // DoDragDrop does not return until the drop finishes or is cancelled.
                            DragDrop.DoDragDrop(item, dragUnitModel, DragDropEffects.Move);
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Reads every label, button and tooltip text from the Language singleton by resource key;
        /// runs when the control becomes visible and on each LANGUAGE_CHANGED event.
        /// </summary>
        private void UpdateLanguage()
        {
            Language lang = CommonLib.Language.GetInstance();
            textblockWallMonitorassignment.Text = lang.GetText("IDS_SVM_WALLMONITOR_ASSIGNMENT");
            textblockWallName.Text = lang.GetText("IDS_SVM_NAME");
            textblockWallDesc.Text = lang.GetText("IDS_SVM_DESCRIPTION");
            textblockWallLicense.Text = lang.GetText("IDS_SVM_LICENSE");
            textblockWallDeviceType.Text = lang.GetText("IDS_SVM_DEVICE_TYPE");
            textblockWallRowXCol.Text = lang.GetText("IDS_SVM_ROWXCOLUMN");
            textblockTotalPort.Text = lang.GetText("IDS_SVM_MAX_SOURCES");
            textblockMonitorScreen.Text = lang.GetText("IDS_SVM_MONITOR_SCREEN");
            textblockDeviceList.Text = lang.GetText("IDS_SVM_DEVICE_LIST");

            buttonApply.Content = lang.GetText("IDS_SVM_SAVE");

            buttonAssign.ToolTip = lang.GetText("IDS_SVM_ASSIGNMENT");
            buttonUnassign.ToolTip = lang.GetText("IDS_SVM_UNASSIGNMENT");
            buttonApply.ToolTip = lang.GetText("IDS_SVM_SAVE");

            textblockWallMonitorassignment.Text = lang.GetText("IDS_REGISTRATION_DESCRIPTION_ASSIGNMENT");
            textblockVMG.Text = lang.GetText("IDS_SVM_VMG");
            textblockWall.Text = lang.GetText("IDS_SVM_WALL");
            textblockDecoder.Text = lang.GetText("IDS_SVM_DECODER");
            textblockAssign.Text = lang.GetText("IDS_SVM_WALLMONITOR_ASSIGNMENT");
            buttonBack.Content = lang.GetText("IDS_SVM_PREV");
            buttonNext.Content = lang.GetText("IDS_SVM_NEXT");
        }

        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Re-lays out the spreadsheet on resize for every wall type except merged walls, where it
        /// is hidden.
        /// </summary>
        private void gridMonitorWall_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (selectedWallComboItem == null)
                return;
            if (selectedWallComboItem.wallDevice.m_nWallType != WALL_TYPE.WALL_MERGIN_TYPE)
            {
                ucspread.MakeWallLayoutSize(0, 0);
            }
        }
    }
}
