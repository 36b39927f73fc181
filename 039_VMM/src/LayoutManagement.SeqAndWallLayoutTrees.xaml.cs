/*
 * Runs the left-hand tree panels of the layout management control for the currently selected video
 * wall. Search handlers sort and filter the monitor spot and monitor sequence trees. Add, update
 * and delete events keep the sequence tree in step with the data center, and the wall layout tree
 * is rebuilt from it. Selecting a wall layout redraws the spread grid, may push that layout to the
 * wall, and marks in bold the layouts, sequences, spots and cameras it uses. The methods share
 * ucSelectedWallDevice, selectedWallLayoutNodeItem, dataCenter and the bold-tracking collections,
 * and RefreshTreeWallLayout hands control to the selection handler by selecting a tree item.
 */
namespace VMM
{
    using CommonLib;
    using CommonLib.Channels;
    using LogLib;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using VMM.Infrastructure;
    using VMM.Model;

    public partial class LayoutManagement : System.Windows.Controls.UserControl
    {
        #region Spot 관련

        private void monitorSpotSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return applies the search, so the filter reflects the textbox text as of the
            // last Enter or ordering change, not every keystroke.
            if (e.Key == Key.Return)
            {
                SearchMonitorSpot();
            }
        }

        private void comboboxMonitorSpot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while the XAML is still loading, before the tree field is
            // assigned, so the search is skipped until the tree exists.
            if (treeviewMonitorSpot != null)
            {
                SearchMonitorSpot();
            }
        }

        private void SearchMonitorSpot()
        {
            // A checked toggle sorts ascending; unchecked or indeterminate (null) sorts
            // descending.
            var ordering = monitorSpotSearchButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending;
            string criteria = "";

            // Index 0 sorts by Name and 1 by CreateTime; any other index, including -1 for no
            // selection, falls back to Name.
            switch (monitorSpotSearchOrderingComboBox.SelectedIndex)
            {
                case 0:
                    criteria = "Name";
                    break;
                case 1:
                    criteria = "CreateTime";
                    break;
                default:
                    criteria = "Name";
                    break;
            }

            // Clearing first keeps exactly one sort rule; without it each call would stack another
            // SortDescription behind the earlier ones.
            treeviewMonitorSpot.Items.SortDescriptions.Clear();
            treeviewMonitorSpot.Items.SortDescriptions.Add(new SortDescription(criteria, ordering));

            // An empty box removes the filter so every item shows; any other text, even spaces
            // only, installs the predicate.
            if (monitorSpotSearchTextbox.Text == string.Empty)
            {
                treeviewMonitorSpot.Items.Filter = null;
            }
            else
            {
                treeviewMonitorSpot.Items.Filter = new Predicate<object>(MonitorSpotSearchPredicate);
            }
            treeviewMonitorSpot.UpdateLayout();
        }

        private bool MonitorSpotSearchPredicate(object obj)
        {
            // Items that are not UnitModel are hidden while a filter is active.
            UnitModel unit = obj as UnitModel;

            if (unit != null)
            {
                // Case-insensitive substring match on trimmed text, with a null name treated as
                // empty. Example: name " Lobby Cam " and search "lob" gives "lobby
                // cam".IndexOf("lob") = 0, so it is shown. A whitespace-only search trims to "",
                // IndexOf returns 0, and every UnitModel stays visible.
                if ((unit.Name ?? "").ToLower().Trim().IndexOf(monitorSpotSearchTextbox.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region MSeq 관련

        /// <summary>
        /// Adds a node for each incoming sequence that is not yet in the tree and belongs to the
        /// selected wall. Each element must be a MonitorSequence for the cast to succeed, and
        /// ucSelectedWallDevice must be set. Names are not given the UID suffix that
        /// RefreshMSeqTreeView applies.
        /// </summary>
        private void Evt_AddMSeq(List<BaseObj> source)
        {
            UnitModel unit;

            foreach (var mseq in source)
            {
                if (mseq != null)
                {
                    // Matching the node UID against the sequence Uuid prevents duplicate nodes
                    // when the same sequence arrives twice.
                    if (!rootMSeqItem.Children.Any((f) => f.UID == mseq.Uuid)
                        && ((MonitorSequence)mseq).m_WallUuid == ucSelectedWallDevice.Uuid)
                    {
                        unit = new UnitModel(mseq);
                        // The parent link set here is cleared again in Evt_DeleteMSeq when the
                        // node is removed.
                        unit.Parent = rootMSeqItem;
                        unit.UpdateTreeViewItemHeaderImageStrings();

                        rootMSeqItem.Children.Add(unit);
                    }
                }
            }
        }

        /// <summary>
        /// An update is a delete followed by a re-add, so each node is rebuilt from the new data. A
        /// sequence that now points to another wall is removed and not re-added, because
        /// Evt_AddMSeq filters on the selected wall.
        /// </summary>
        private void Evt_UpdateMSeq(List<BaseObj> source)
        {
            foreach (var mseq in source)
            {
                if (mseq != null)
                {
                    Evt_DeleteMSeq(mseq.Uuid);
                }
            }
            Evt_AddMSeq(source);
        }

        private void Evt_DeleteMSeq(Guid Uuid)
        {
            // Only the first node with this UID is removed. An unknown Uuid leaves the tree
            // unchanged.
            EnhancedTreeViewItem mseq = rootMSeqItem.Children.Where(f => f.UID == Uuid).FirstOrDefault();

            // 동일 Uuid의 monitor sequence 를 찾아 treeview 목록에서 삭제
            if (mseq != null)
            {
                mseq.Parent = null;
                rootMSeqItem.Children.Remove(mseq);
            }
        }

        /// <summary>
        /// Rebuilds the sequence tree from the full monitor sequence list in the data center,
        /// keeping only sequences whose wall is the selected one, then reapplies sort and filter.
        /// </summary>
        private void RefreshMSeqTreeView()
        {
            // The tree is emptied before the wall check, so with no wall selected it ends up
            // empty.
            rootMSeqItem.Children.Clear();

            List<BaseConfig> sourceItems = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITORSEQUENCE, "list") as List<BaseConfig>;
            // A null or empty list still reaches SearchMSeq, so the tree is left empty but sorted
            // and filtered.
            if (sourceItems != null)
            {
                foreach (var source in sourceItems)
                {
                    // create new UnitModel with EnhancedTreeViewItem entity
                    UnitModel unit = new UnitModel(source);
                    unit.Parent = rootMSeqItem;
                    unit.UpdateTreeViewItemHeaderImageStrings();
                    // Returning here leaves the method, not only the loop, so SearchMSeq is
                    // skipped when no wall is selected.
                    if (ucSelectedWallDevice == null) return;

                    var wallDevice = ucSelectedWallDevice.DeepCopy();
                    if (wallDevice == null) return;

                    // find monitor sequence with selected video wall
                    MonitorSequence mSeq = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITORSEQUENCE, unit.Uuid) as MonitorSequence;
                    // add to the MonitorSequence EnhancedTreeViewItem.Children
                    if (mSeq != null 
                        && wallDevice.Uuid == mSeq.m_WallUuid) 
                    {
                        //PC config admin일 경우 UID 출력, 일반유저일 경우 는 UID 미출력
                        if (App.GetUseUID())
                        {
                            // Appends the Uuid in parentheses, for example "Lobby" becomes
                            // "Lobby(<uuid>)".
                            unit.Name = unit.Name + "(" + unit.Uuid.ToString() + ")";
                        }
                        else
                        {
                            // Drops everything from the first '(' onward, so "Lobby(<uuid>)"
                            // becomes "Lobby". A name that itself contains '(' is cut too, for
                            // example "Door (A)" becomes "Door ".
                            unit.Name = unit.Name.Split('(')[0];
                        }

                        rootMSeqItem.Children.Add(unit);
                    }
                }
            }
            SearchMSeq();
        }

        private void mseqSearchButton_Click(object sender, RoutedEventArgs e)
        {
            SearchMSeq();
        }

        private void mseqSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box restores the full list at once; any other text waits for Enter or
            // the search button.
            if (mseqSearchTextbox.Text == string.Empty)
            {
                SearchMSeq();
            }
        }

        private void mseqSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchMSeq();
            }
        }

        private void mseqSearchOrderingComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (treeviewMonitorSpot != null)
            {
                SearchMSeq();
            }
        }

        /// <summary>
        /// Same sort and filter steps as SearchMonitorSpot, applied to the sequence tree with its
        /// own toggle, combo box and textbox.
        /// </summary>
        private void SearchMSeq()
        {
            var ordering = mseqSearchButton.IsChecked == true ? ListSortDirection.Ascending : ListSortDirection.Descending;
            string criteria = "";

            switch (mseqSearchOrderingComboBox.SelectedIndex)
            {
                case 0:
                    criteria = "Name";
                    break;
                case 1:
                    criteria = "CreateTime";
                    break;
                default:
                    criteria = "Name";
                    break;
            }

            treeviewMSeq.Items.SortDescriptions.Clear();
            treeviewMSeq.Items.SortDescriptions.Add(new SortDescription(criteria, ordering));

            if (mseqSearchTextbox.Text == string.Empty)
            {
                treeviewMSeq.Items.Filter = null;
            }
            else
            {
                treeviewMSeq.Items.Filter = new Predicate<object>(MSeqSearchPredicate);
            }
            treeviewMSeq.UpdateLayout();
        }

        /// <summary>
        /// Same trimmed, case-insensitive substring rule as MonitorSpotSearchPredicate, but reads
        /// the sequence search box.
        /// </summary>
        private bool MSeqSearchPredicate(object obj)
        {
            UnitModel unit = obj as UnitModel;

            if (unit != null)
            {
                if ((unit.Name ?? "").ToLower().Trim().IndexOf(mseqSearchTextbox.Text.ToLower().Trim()) == -1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region App 관련

        private void RefreshAppTreeView()
        {
        }

        private void Evt_AddAPP(List<BaseObj> source)
        {
        }

        private void Evt_UpdateAPP(List<BaseObj> source)
        {
        }

        private void Evt_DeleteAPP(uint uid)
        {
        }
        #endregion

        #region NetPC 관련
        private void RefreshNetPCTreeView()
        {
        }

        private void Evt_AddNetPC(List<BaseObj> source)
        {
        }

        private void Evt_UpdateNetPC(List<BaseObj> source)
        {
        }

        private void Evt_DeleteNetPC(uint uid)
        {
        }
        #endregion

        /// <summary>
        /// Fills the source combo box from the wall pattern. Only the text after the first '@' is
        /// used, read as a comma-separated list. Each entry other than "0" becomes an item made of
        /// that entry, ". ", and the source name of the monitor whose index equals the entry's
        /// 1-based position. Example: tail "5,0,7" gives "5. " plus monitor 1's name and "7. " plus
        /// monitor 3's name.
        /// </summary>
        private void RefreshSourceindexComBox(VideoWall wallDevice)
        {
            // Cleared first so an unset pattern leaves the combo box empty rather than showing
            // stale entries.
            comboboxSourceNumber.Items.Clear();
            if (wallDevice.m_strWallPattern == "") return; // Video Pattern 이 설정되어 있지 않은 상태

            string full = wallDevice.m_strWallPattern;
            // Needs a non-null pattern that contains '@'; without one, element [1] does not exist
            // and the indexer throws.
            string onlyWallPattern = full.Split('@')[1];

            string[] wallItems = onlyWallPattern.Split(',');

            for (int i = 0; i < wallItems.Length; ++i)
            {
                if (wallItems[i] != "0")
                {
                    string result = wallItems[i] + ". ";
                    foreach (WallMonitor elem in wallDevice.m_lstWallMonitor)
                    {
                        // With no monitor at that position the item keeps only its number prefix,
                        // for example "5. ".
                        if ((int)elem.m_nWallMonitorIndex == i + 1)
                        {
                            result += elem.m_strSourceName;
                            break;
                        }
                    }
                    comboboxSourceNumber.Items.Add(result);
                }
            }
        }

        #region Wall Layout 관련 함수

        /// <summary>
        /// Rebuilds the wall layout list for the selected wall and reselects the layout that was
        /// selected before, or the first one.
        /// </summary>
        private void RefreshTreeWallLayout()
        {
            ucspread.ClearAllCell();
          
            // The selected Uuid is read before the collection is cleared. Clearing can drop the
            // tree's selection, and the selection handler then sets selectedWallLayoutNodeItem to
            // null.
            Guid selecedWLUuid = Guid.Empty;
            if(selectedWallLayoutNodeItem != null)
            {
                selecedWLUuid = selectedWallLayoutNodeItem.wallLayout.Uuid;
            }
            else
            {
                selecedWLUuid = Guid.Empty;
            }
            

            // Delete all current data
            WallLayoutNodeCollection.Clear();
            textblockMonitorLayoutName.Text = "";

            // Without a wall, the list and the spread stay empty.
            if (ucSelectedWallDevice == null) return;

            var wallDevice = ucSelectedWallDevice.DeepCopy();
            if (wallDevice == null) return;

            List<BaseConfig> sourceItems = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLLAYOUT, "list") as List<BaseConfig>;
            if (sourceItems != null)
            {
                int index = 0;
                int selectedindex = 0;

                // Sorted by Name in place, so nodes are added in name order and their positions in
                // the collection follow that order.
                sourceItems.Sort((a, b) => a.Name.CompareTo(b.Name));

                // Every element of the list must be a WallLayout for the foreach cast.
                foreach (WallLayout wallLayout in sourceItems)
                {
                    // index counts only layouts of this wall, so selectedindex is the node's
                    // position in WallLayoutNodeCollection. Example: sorted A (this wall), B
                    // (other wall), C (this wall) with C selected before gives A=0, C=1, so
                    // selectedindex = 1. If the old layout is gone it stays 0 and the first node
                    // is chosen.
                    if (wallDevice.Uuid == wallLayout.m_WallUuid)
                    {
                         WallLayoutNodeCollection.Add(new WallLayoutNodeItem(wallLayout, false));

                        if (wallLayout.Uuid == selecedWLUuid)
                        {
                            selectedindex = index;
                        }
                        index++;
                    }
                }

                if (WallLayoutNodeCollection.Count == 0)
                {
                    // With no layouts for this wall, the spread shows an unassigned grid sized by
                    // the wall's rows and columns.
                    ucspread.MakeSpreadTable(SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD, wallDevice, (int)wallDevice.m_nRow, (int)wallDevice.m_nColumn);
                }

                // for select first left item of list just after you drop.
                if (WallLayoutNodeCollection.Count > 0)
                {
                    // ContainerFromIndex returns null while the tree has not generated containers
                    // yet, and then nothing is selected. Otherwise setting IsSelected raises
                    // WallLayoutTree_SelectedItemChanged, which redraws the spread.
                    var containers = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(selectedindex) as TreeViewItem;

                    if (containers != null)
                    {
                        containers.IsSelected = true;
                    }

                }
            }
        }

        

        private void RefreshComboBox()
        {
            
        }

        #endregion

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }

        // select each layout at left item
        private void WallLayoutTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The spread's tile caches are cleared on every selection change, including a change
            // to no selection.
            ucspread.dicSourceMTile.Clear();
            ucspread.glistbeforeTile.Clear();

            // A deep copy is used so later reads of the wall in this handler do not go through the
            // shared ucSelectedWallDevice object.
            var wallDevice = ucSelectedWallDevice != null ? ucSelectedWallDevice.DeepCopy() : null;
            // TreeView EnhancedTreeViewItem has DataContext, WallLayoutNode has item
            if (e.NewValue != null)
            {
                // The field is assigned before the null checks, so an early return can still leave
                // it pointing at the new node, or null if the cast fails.
                selectedWallLayoutNodeItem = e.NewValue as WallLayoutNodeItem;

                if (wallDevice == null || selectedWallLayoutNodeItem == null)
                {
                    return;
                }

                // The layout is fetched again from the data center by Uuid, and that stored
                // version is what gets drawn and applied.
                WallLayout walllayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLLAYOUT, selectedWallLayoutNodeItem.wallLayout.Uuid) as WallLayout;
                if (walllayout == null) return;

                SelectedWLUuid = walllayout.Uuid;


                // When the control is not visible the spread is not redrawn, but bold marks and
                // text fields below are still updated.
                if (m_bIsVisible)
                {

                    if (MonitorLayoutView.IsVisible)
                    {
                        MonitorLayoutView_CloseMonitorLayoutView();
                    }

                    VideoWall currentDevice = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, wallDevice.Uuid) as VideoWall;

                    // wall type이 led 가 아닐 경우
                    #region Move nonLED Wall monitor
                    if (wallDevice.m_nWallType != WALL_TYPE.LED)
                    {
                        // Cells are unlocked before MakeWalllayoutSpreadTable draws the layout
                        // into the grid. LED walls skip this block and get no spread drawing here.
                        ucspread.SetCellUnlockAll(walllayout);
                        ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SPREAD, wallDevice, walllayout);

                        if (currentDevice != null)
                        {
                            // The layout is pushed to the wall only while the wall is in layout
                            // mode and the layout differs from m_LastWLUuid. Recording it first
                            // means selecting the same layout again sends nothing.
                            if (currentDevice.m_LastWallModeType == WALLMODE.LAYOUT)
                            {
                                if (m_LastWLUuid != walllayout.Uuid)
                                {
                                    m_LastWLUuid = walllayout.Uuid;
                                    // Apply Wall Layout
                                    systemManager.SVMC_ShowWallLayout(wallDevice.ParentUuid, wallDevice.Uuid, walllayout.Uuid);
                                }
                            }
                        }
                    }

                    #endregion
                }


                // Passing null makes Bolding reload the selected layout from the data center.
                Bolding(null);
                // selected wall layout item
                textboxWallLayoutName.Text = selectedWallLayoutNodeItem.wallLayout.Name;
                textboxWallLayoutDescription.Text = selectedWallLayoutNodeItem.wallLayout.Description;

                buttonSave.IsEnabled = true;
                // Search boxes are emptied and the camera filter reset to All, so the panels start
                // unfiltered for the new layout.
                monitorlayoutSearchTextbox.Text = "";
                cameraSearchTextbox.Text = "";
                cameraSearchAllRadioButton.IsChecked = true;
            }
            else
            {
                selectedWallLayoutNodeItem = null;

                textboxWallLayoutName.Text = "";
                textboxWallLayoutDescription.Text = "";

                // A cleared selection shows the unassigned grid for non-LED walls; with no wall,
                // the spread is left as it was.
                if (wallDevice != null && wallDevice.m_nWallType != WALL_TYPE.LED)
                {
                    ucspread.MakeSpreadTable(SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD, wallDevice, (int)wallDevice.m_nRow, (int)wallDevice.m_nColumn);
                }
  
                // Saving is enabled only while a layout node is selected.
                buttonSave.IsEnabled = false;
            }
        }

        private List<TARGETSOURCEINFO> ConvertWallLayout2TARGETSRCINFO(WallLayout walllayout)
        {
            return new List<TARGETSOURCEINFO>();

        }

        /// <summary>
        /// Camera and application layouts both map to MONITOR_LAYOUT, and any type not listed also
        /// falls back to MONITOR_LAYOUT.
        /// </summary>
        private DRAG_TYPE GetDragType(MONITOR_ITEM_TYPE monitorItemType)
        {
            DRAG_TYPE dragType = DRAG_TYPE.MONITOR_LAYOUT;

            switch (monitorItemType)
            {
                case MONITOR_ITEM_TYPE.CAMERALAYOUT:
                    dragType = DRAG_TYPE.MONITOR_LAYOUT;
                    break;
                case MONITOR_ITEM_TYPE.APPLICATIONLAYOUT:
                    dragType = DRAG_TYPE.MONITOR_LAYOUT;
                    break;
                case MONITOR_ITEM_TYPE.MONITOR_SPOT:
                    dragType = DRAG_TYPE.MONITOR_SPOT;
                    break;
                case MONITOR_ITEM_TYPE.TILE_SPOT:
                    dragType = DRAG_TYPE.TILE_SPOT;
                    break;
            }
            return dragType;
        }

        /// <summary>
        /// Bolds exactly the cameras shown in the spread, leaving layouts, sequences and spots
        /// untouched. Each cell contributes either its own camera group (single monitor, empty
        /// LayoutItemUuid) or the cameras of the Layout it references (grouped monitors). Example:
        /// cell (0,0) has cameras {A,B} and cell (0,1) references a layout with {B,C}, so after
        /// Distinct cameras A, B and C are bold and all others plain.
        /// </summary>
        private void MLBolding()
        {
            List<Guid> cameraInLayout = new List<Guid>();

            #region bold camera in layout spread
            for (int i = 0; i < ucspread.RowCount; ++i)
            {
                for (int j = 0; j < ucspread.ColumnCount; ++j)
                {
                    // An exception from one cell is caught and ignored, so the scan goes on with
                    // the next cell.
                    try
                    {
                        MonitorTile monitorTile = ucspread.GetMonitorTileTag(i, j);
                        if (monitorTile != null)
                        {
                            //단일 모니터에 대한 bolding
                            if (monitorTile.LayoutItemUuid == Guid.Empty)
                            {
                                if (monitorTile.layoutCameraGroup != null)
                                {
                                    foreach (Guid cameraUuid in monitorTile.layoutCameraGroup.m_arrCamUuid)
                                    {
                                        cameraInLayout.Add(cameraUuid);
                                    }
                                }
                            }
                            else
                            {
                                //그룹 모니터의 레이아웃에 대한 bolding
                                Layout find = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, monitorTile.LayoutItemUuid) as Layout;
                                if (find != null)
                                {
                                    foreach (Guid cameraUuid in find.m_arrCamUuid)
                                    {
                                        cameraInLayout.Add(cameraUuid);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            #endregion


            #region Remove duplication cameras
            cameraInLayout = cameraInLayout.Distinct().ToList();
            #endregion


            #region Remove all bold
            // All camera marks are reset before setting, so cameras no longer in the spread lose
            // their bold.
            foreach (var item in _allCameraDictionary.Select(f => f.Value))
            {
                if (item != null)
                {
                    item.IsBold = false;
                }
            }
            #endregion

            #region update bold
            foreach (var key in cameraInLayout)
            {
                var find = _allCameraDictionary.Where(f => f.Key == key).Select(f => f.Value).FirstOrDefault();
                if (find != null)
                {
                    find.IsBold = true;
                }
            }
            #endregion
        }

        /// <summary>
        /// 전체 layout item List를 돌아서 각 item type별로 boldding 처리한다.
        /// if item_type = camera layout -> UC Boldring
        /// item_type = app layout -> app boldding
        /// </summary>
        private void Bolding(WallLayout walllayout = null)
        {
            // With no selected node or layout, the method returns before any reset and existing
            // bold marks stay as they are.
            if (selectedWallLayoutNodeItem == null)
            {
                return;
            }
            if (selectedWallLayoutNodeItem.wallLayout == null)
            {
                return;
            }

            // A caller may pass a layout directly. Otherwise the selected one is loaded from the
            // data center.
            if (walllayout == null)
            {
                walllayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLLAYOUT, selectedWallLayoutNodeItem.wallLayout.Uuid) as WallLayout;
            }
            if (walllayout == null)
            {
                return;
            }

            //remove all layout boldding
            foreach (var elem in layoutDictionary)
            {
                elem.Value.IsBold = false;
            }

            //remove all monitor sequence boldding
            foreach (EnhancedTreeViewItem item in MonitorSeqs)
            {
                item.IsBold = false;
            }

            //remove all monitor spot boldding
            foreach (EnhancedTreeViewItem item in MonitorSpots)
            {
                item.IsBold = false;
            }

            //remove all tile spot boldding
            foreach (EnhancedTreeViewItem item in TileSpots)
            {
                item.IsBold = false;
            }

            //remove all camera boldding
            foreach (var item in _allCameraDictionary.Select(f => f.Value))
            {
                if (item != null)
                {
                    item.IsBold = false;
                }
            }

            //boldding
            foreach (WallLayout.WallLayoutItem item in walllayout.m_lstWallLayoutItem)
            {
                //mointor layout
                if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.CAMERALAYOUT)
                {

                    // A camera layout bolds its own layout node and every camera it contains that
                    // is present in the camera dictionary.
                    Layout findUnit = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, item.m_MonitorItemUuid) as Layout;
                    if (findUnit != null)
                    {
                        var find = layoutDictionary.Where(f => f.Key == item.m_MonitorItemUuid).Select(f => f.Value).FirstOrDefault();
                        if (find != null)
                        {
                            find.IsBold = true;
                        }

                        foreach (Guid id in findUnit.m_arrCamUuid)
                        {
                            var cameraInLayout = _allCameraDictionary.Where(f => f.Key == id).Select(f => f.Value).FirstOrDefault();
                            if (cameraInLayout != null)
                            {
                                cameraInLayout.IsBold = true;
                            }
                        }
                    }
                }//monitor sequence
                else if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.APPLICATIONLAYOUT)
                {
                    // Items typed APPLICATIONLAYOUT are looked up as monitor sequences and bolded
                    // in MonitorSeqs.
                    var findUnit = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITORSEQUENCE, item.m_MonitorItemUuid);
                    if (findUnit != null)
                    {
                        var find = MonitorSeqs.Where(f => f.UID == item.m_MonitorItemUuid).FirstOrDefault();
                        if (find != null)
                        {
                            find.IsBold = true;
                        }
                    }
                }//monitor spot
                else if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_SPOT)
                {
                    var findUnit = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITORSPOT, item.m_MonitorItemUuid);
                    if (findUnit != null)
                    {
                        var find = MonitorSpots.Where(f => f.UID == item.m_MonitorItemUuid).FirstOrDefault();
                        if (find != null)
                        {
                            find.IsBold = true;
                        }
                    }
                }//tile spot
                else if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.TILE_SPOT)
                {
                    var findUnit = dataCenter.SelectItem(CONFIGURATION_TYPE.TILESPOT, item.m_MonitorItemUuid);
                    if (findUnit != null)
                    {
                        var find = TileSpots.Where(f => f.UID == item.m_MonitorItemUuid).FirstOrDefault();
                        if (find != null)
                        {
                            find.IsBold = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// wall layout에 추가, 변경, 삭제 시 고급 설정의 wall layout check함수
        /// </summary>
        /// <param name="layout"></param>
        /// <returns></returns>
        private bool IsAdvancedWall(WallLayout layout)
        {
            // Returns true at the first application layout, monitor spot or tile spot item. A
            // layout of camera layouts only, or with no items, returns false.
            foreach (var elem in layout.m_lstWallLayoutItem)
            {
                // Wall Layout의 구성요소 중 App Layout, Tile 스팟, Monitor 스팟 중 하나라도 포함하면 layout은 고급설정일 수 밖에 없다.
                if (elem.m_nMonitorItemType == MONITOR_ITEM_TYPE.APPLICATIONLAYOUT || elem.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_SPOT || elem.m_nMonitorItemType == MONITOR_ITEM_TYPE.TILE_SPOT)
                {
                    return true;
                }
            }

            return false;
        }

        // 선택한 wall layout이 포함된 wall sequence 혹은 wall spot이 존재하는지 확인
        private bool IsWallIncludedInWallSequenceOrSpot(WallLayout layout)
        {
            // Both lists cover every wall, not only the selected one, so a reference from any wall
            // counts.
            List<BaseConfig> wallSeqs = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLSEQUENCE, "list") as List<BaseConfig>;
            List<BaseConfig> wallSpots = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLSPOT, "list") as List<BaseConfig>;

            if (wallSeqs != null)
            {
                // Sequences are checked before spots, and the first match returns. Each element
                // must be a WallSequence, or a WallSpot below, for the foreach casts.
                foreach (WallSequence wsq in wallSeqs)
                {
                    foreach (WallSequence.WallSequenceItem wsqItem in wsq.m_lstWallSequenceItem)
                    {
                        if (wsqItem.m_WallLayoutUuid == layout.Uuid)
                        { //해당 wall sequence에 포함됨;
                            return true;
                        }

                    }
                }
            }


            // A null list from the data center is skipped, so a missing category counts as having
            // no references.
            if (wallSpots != null)
            {
                foreach (WallSpot wsp in wallSpots)
                {
                    foreach (WallSpot.WallSpotEvent wspEvent in wsp.m_lstWallSpotEvent)
                    {
                        if (wspEvent.m_nWallLayoutUuid == layout.Uuid)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }



}
