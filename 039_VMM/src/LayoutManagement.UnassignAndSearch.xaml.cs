/*
 * Handles the wall-layout editor's unassign, event-clear, import, unmerge and lock buttons, plus
 * the search boxes for the monitor-layout list, the wall-layout tree and the camera tree. Unassign
 * works in one of two modes, chosen by whether MonitorLayoutView is hidden: it edits MonitorTile
 * tags in the wall spread (ucspread) or MLTile tags in the monitor-layout spread. The button
 * handlers pass work to ucspread or systemManager and share the selection held in
 * ucSelectedWallDevice and selectedWallLayoutNodeItem. The search code sets SearchFiltered flags
 * on tree models and reorders their Children using a toggle button and an ordering combo box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using FarPoint.Win.Spread.CellType;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;


using CommonLib;
using VMM.Model;
using CommonLib.Channels;
using VMM.Infrastructure;
using Microsoft.Win32;
using System.Windows.Forms.Integration;
namespace VMM
{
    public partial class LayoutManagement
    {
        void SetAssignedWindowItem(UnitModel selectedItem)
        {
        }

        /// <summary>
        /// Forwards subscribe and unsubscribe to the popupSelectionPatternHandler delegate field,
        /// so raising this event means invoking that field.
        /// </summary>
        public event PopupSelectionPatternEventHandler PopupSelectionPattern
        {
            add { popupSelectionPatternHandler += value; }
            remove { popupSelectionPatternHandler -= value; }
        }

        /// <summary>
        /// In wall mode, clears every selected wall cell, tells the device when the wall is in
        /// operation mode, clears the tiles in glistbeforeTile that held the same layout item, and
        /// copies the cleared tile to every cell sharing its source index. In monitor-layout mode,
        /// clears the camera of each selected MLTile and redraws.
        /// </summary>
        private void buttonUnassign_Click(object sender, RoutedEventArgs e)
        {
            // Stops the button from keeping keyboard focus after the click; the other button
            // handlers here start the same way.
            buttonUnassign.Focusable = false;
            // A hidden monitor-layout view means the user is editing the wall spread, not one
            // monitor's screen split.
            if (MonitorLayoutView.Visibility == Visibility.Hidden)
            {
                CellRange cRange = ucspread.cellRange();
                if (cRange == null)
                    return;

                // The lock is read only from the range's first cell, and a lock there cancels the
                // whole unassign.
                if (ucspread.GetCellLock(cRange.Row, cRange.Column))
                {
                    return;
                }

                // Visits each cell of the selection; for example Row 2 with RowCount 3 gives rows
                // 2, 3 and 4.
                for (int row = cRange.Row; row < (cRange.Row + cRange.RowCount); row++)
                {
                    for (int col = cRange.Column; col < (cRange.Column + cRange.ColumnCount); col++)
                    {
                        MonitorTile sMTile = ucspread.GetMonitorTileTag(row, col);
                        // The cleared tile is built from Copy() while sMTile is still read later,
                        // because its old LayoutItemUuid drives the glistbeforeTile match.
                        MonitorTile newmTile = sMTile.Copy();
                        newmTile.LayoutItemUuid = Guid.Empty;
                        newmTile.strItemInfo = "";
                        newmTile.strMLName = "";
                        newmTile.nLayoutType = LAYOUT_TYPE.NONE;
                        newmTile.nLayoutPattern = LAYOUT_PATTERN.CUSTOM;
                        newmTile.nItemType = MONITOR_ITEM_TYPE.NONE;
                        newmTile.nScreenMode = SCREEN_MODE.NORMAL;
                        newmTile.layoutCameraGroup = new Layout();
                        // The cell text drops back to just the monitor index, with an empty second
                        // text.
                        ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, col, newmTile.nWallMonitorIndex.ToString(), "");

                        ucspread.SetMonitorTileTag(row, col, newmTile);

                        // The wall is fetched again from dataCenter for each cell. Only when its
                        // last mode is WALL_OPERATION_MODE is the cleared tile sent to the device
                        // straight away, with item type NONE and an empty layout uuid.
                        VideoWall ucSelectedWallDeviceCheck = dataCenter.SelectItem(CHANNEL_TYPE.SVS_VIDEO_WALL, ucSelectedWallDevice.Uuid) as VideoWall;
                        if (ucSelectedWallDeviceCheck != null && ucSelectedWallDeviceCheck.m_LastWallModeType == WALLMODE.WALL_OPERATION_MODE)
                        {
                            systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, newmTile.nWallMonitorIndex, newmTile.nItemType, newmTile.LayoutItemUuid);
                        }
                        // Collects every remembered tile that carried the same layout item as the
                        // cell just cleared; if that item was Guid.Empty, it matches every
                        // remembered tile with an empty item.
                        List<MonitorTile> MtileRemoveItems = ucspread.glistbeforeTile.FindAll(delegate(MonitorTile fMtile)
                        {
                            return fMtile.LayoutItemUuid == sMTile.LayoutItemUuid;
                        });
                        foreach (MonitorTile removeMtile in MtileRemoveItems)
                        {
                            // The spread's current tag at the remembered position is cleared and
                            // stored into glistbeforeTile at the entry with the same row and
                            // column.
                            MonitorTile clearNewMTile = ucspread.GetMonitorTileTag((int)removeMtile.nRow, (int)removeMtile.nColumn);
                            clearNewMTile.strSourceName = "";
                            clearNewMTile.strMLName = "";
                            clearNewMTile.nLayoutPattern = LAYOUT_PATTERN.CUSTOM;
                            clearNewMTile.LayoutItemUuid = Guid.Empty;
                            clearNewMTile.nItemType = MONITOR_ITEM_TYPE.UNKNOWN;
                            clearNewMTile.nDeviceType = SVM_DEVICE_TYPE.VIDEO_WALL;
                            // A fresh array of MAX_SCREEN_TILE_NUM entries holds only Guid.Empty,
                            // so every camera slot of that tile becomes unassigned.
                            clearNewMTile.layoutCameraGroup.m_arrCamUuid = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
                            int MtileRemoveItemIndex = ucspread.glistbeforeTile.FindIndex(delegate(MonitorTile fMtileIndex)
                            {
                                return fMtileIndex.nRow == removeMtile.nRow && fMtileIndex.nColumn == removeMtile.nColumn;
                            });
                            // A negative index means no remembered entry has that row and column,
                            // so nothing is replaced for it.
                            if (MtileRemoveItemIndex < 0)
                                continue;
                            ucspread.glistbeforeTile[MtileRemoveItemIndex] = clearNewMTile;
                        }

                        //select all cells from Wall selected all cell by source
                        for(int nrow=0; nrow< selectedWallLayoutNodeItem.wallLayout.m_nRow; nrow++)
                        {
                            // Scans the whole m_nRow by m_nCol grid. If cells (0,0) and (0,1) both
                            // have source index 3, like the cleared cell, both receive a copy of
                            // the cleared tile.
                            for(int ncol=0; ncol < selectedWallLayoutNodeItem.wallLayout.m_nCol; ncol++)
                            {
                                MonitorTile selectSourceAllMTile = ucspread.GetMonitorTileTag(nrow, ncol);
                                if (selectSourceAllMTile.nSourceIndex == newmTile.nSourceIndex)
                                {
                                    // The copy takes the target cell's own monitor index, so each
                                    // cell keeps its number. newmTile keeps the last match's index
                                    // after the scan.
                                    newmTile.nWallMonitorIndex = selectSourceAllMTile.nWallMonitorIndex;
                                    ucspread.SetMonitorTileTag(nrow, ncol, newmTile.Copy());
                                    ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, nrow, ncol, newmTile.nWallMonitorIndex.ToString(), "");
                                    ucspread.SetMultiOptionCellType(nrow, ncol, newmTile, newmTile.nWallMonitorIndex);
                                }
                            }
                        }
                    }
                }
                // The monitor-layout name label is emptied once all selected cells are cleared.
                textblockMonitorLayoutName.Text = "";
            }
            else
            {
                // Monitor-layout mode: the range comes from the monitor-layout spread, and the
                // wall tile selected in that view decides whether editing is allowed.
                CellRange cRange = MonitorLayoutView.ucspread_MonitorLayout.cellRange();
                MonitorTile mtTile = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();
                if(mtTile != null)
                {
                    // Unassign is refused while the selected wall tile is in either digital zoom
                    // mode; the next check covers the case with no selected wall tile.
                    if(   cRange == null
                        || mtTile.nScreenMode == SCREEN_MODE.VIRTUAL_DIGITAL_ZOOM
                        || mtTile.nScreenMode == SCREEN_MODE.DIGITAL_ZOOM )
                        return;
                }
                if (cRange == null)
                    return;

                for (int row = cRange.Row; row < (cRange.Row + cRange.RowCount); row++)
                {
                    for (int col = cRange.Column; col < (cRange.Column + cRange.ColumnCount); col++)
                    {
                        MLTile monitorLayoutTile = null;


                        // Cells without an MLTile tag are skipped. For the others, the camera is
                        // set to Guid.Empty, the text is redrawn from the tile and the tag is
                        // stored back.
                        if (MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(row, col) != null)
                        {
                            monitorLayoutTile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(row, col);
                            monitorLayoutTile.CamUuid = Guid.Empty;
                            MonitorLayoutView.ucspread_MonitorLayout.SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, row, col, monitorLayoutTile);
                            
                            MonitorLayoutView.ucspread_MonitorLayout.SetMLTileTag(row, col, monitorLayoutTile);
                        }
                    }
                }

                // Marks that a pattern is selected and that the wall spread holds a monitor
                // change, then redraws the monitor layout through
                // MonitorLayoutView_DisplayMonitorLayout with false.
                MonitorLayoutView.IsSelectPattern = true;
                ucspread.bMonitorchangedMode = true;
                MonitorLayoutView_DisplayMonitorLayout(false);
            }                
        }

        /// <summary>
        /// Sends an event-clear for the wall tile that is currently selected, using its monitor
        /// index and layout item.
        /// </summary>
        private void buttonEventClearOne_Click(object sender, RoutedEventArgs e)
        {
            buttonEventClearOne.Focusable = false;
            // The layout is read from the selected node before the checks; nothing is sent unless
            // both the wall device and the layout are non-null.
            WallLayout selectedWallLayout = selectedWallLayoutNodeItem.wallLayout;
            if (ucSelectedWallDevice != null && selectedWallLayout != null)
            { 
                // IP walls are skipped here, so this per-monitor clear is sent only for other wall
                // types.
                if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.IP_WALL )
                {
                    MonitorTile mTile = ucspread.GetSelectedMonitorTileTag();
                    if (mTile != null)
                    {
                        systemManager.SVMC_MonitorLayoutEventClear(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, selectedWallLayout.Uuid, mTile.nWallMonitorIndex, mTile.LayoutItemUuid);
                    }
                }
            }
        }

        /// <summary>
        /// Clears events for the whole selected layout at once. Unlike the single-monitor clear, it
        /// does not check the wall type.
        /// </summary>
        private void buttonEventClearAll_Click(object sender, RoutedEventArgs e)
        {
            buttonEventClearAll.Focusable = false;
            WallLayout selectedWallLayout = selectedWallLayoutNodeItem.wallLayout;
            if (ucSelectedWallDevice != null && selectedWallLayout != null)
            {
                systemManager.SVMC_WallLayoutEventClear(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, selectedWallLayout.Uuid);
            }
        }

        /* Import WallLayout Button Click Event */
        private void buttonImportWallLayout_Click(object sender, RoutedEventArgs e)
        {
            buttonImportWallLayout.Focusable = false;
            // IP walls are synchronised with SVMC_SyncIPWall; every other wall type goes through
            // SVMC_WallImport instead.
            if (ucSelectedWallDevice.m_nWallType == WALL_TYPE.IP_WALL )
            {
                systemManager.SVMC_SyncIPWall(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid);
            }
            else
            {
                // A failed import call ends the handler with no message.
                if (!systemManager.SVMC_WallImport(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid))
                {
                    return;
                }
                // After a successful call, a null importLastWallStatus is reported to the user
                // with the localized import-failure text.
                if (importLastWallStatus == null)
                {
                    Language lang = CommonLib.Language.GetInstance();
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE._INFO, lang.GetText("IDS_SVM_MSG_FAIL_TO_IMPORT_WALL"), this);
                }
                else
                {
                    string pattern = importLastWallStatus.Wall_strLastWallPattern;
                }
            }
        }

        /// <summary>
        /// Builds the WALL_IMPORT spread table from the given wall info and the currently selected
        /// wall device.
        /// </summary>
        public void SetImportedWallLayoutPattern(CommonLib.WallInfoEx2 walllayoutex2)
        {
            ucspread.MakeImportWallSpreadTable(SPREAD_TYPE.WALL_IMPORT, ucSelectedWallDevice, walllayoutex2);
        }
        // Unmerge Click Event
        private void buttonUnmerge_Click(object sender, RoutedEventArgs e)
        {
            buttonUnmerge.Focusable = false;
            // Unmerges the selected cells of the current layout through ucspread, using the
            // selected wall device.
            ucspread.SetUnmerge(ucSelectedWallDevice , selectedWallLayoutNodeItem.wallLayout);
        }

        // Unmerge All Click Event
        private void buttonUnmergeAll_Click(object sender, RoutedEventArgs e)
        {
            buttonUnmergeAll.Focusable = false;
            // Unmerges every merged cell of the current layout through ucspread.
            ucspread.SetUnmergeAll(ucSelectedWallDevice, selectedWallLayoutNodeItem.wallLayout);
        }

        // Lock Click Event
        private void buttonMonitorLock_Click(object sender, RoutedEventArgs e)
        {
            buttonMonitorLock.Focusable = false;
            // Locks cells through ucspread for the current layout, then clears the selection so
            // the next action does not start on the locked range.
            ucspread.SetCellLock(selectedWallLayoutNodeItem.wallLayout);
            ucspread.ClearSelectedCell();
        }

        private void layoutSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
                // Reacts only when the box becomes empty, reloading the list with no filter. Typed
                // text is applied only when Enter is pressed.
                String searchText = monitorlayoutSearchTextbox.Text;
                if (searchText == "")
                {
                    RefreshLayoutTreeView("");
                }                
        }

        private void layoutSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter applies the monitor-layout search with the box's current text.
                RefreshLayoutTreeView(monitorlayoutSearchTextbox.Text);
            }
        }

        private void cameraSearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
                // Emptying the camera box resets the camera tree through SearchCameraTreeAll with
                // an empty filter.
                string txt = cameraSearchTextbox.Text;
                if (txt == "")
                {
                    SearchCameraTreeAll("");
                }
        }

        private void cameraSearchTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter runs SearchCameraTreeFiltering with the camera box's text.
                SearchCameraTreeFiltering(cameraSearchTextbox.Text);
            }
        }

        /// <summary>
        /// Reselects the tree item whose Uid matches the previous selection, or else the first
        /// item. An empty collection leaves the selection alone.
        /// </summary>
        void UpdateSpreadSheet(WallLayoutNodeItem PreWallLayoutItem)
        {
            if (WallLayoutNodeCollection.Count > 0)
            {
                bool foundLayoutItem = false;
                TreeViewItem foundWallLayoutItem = new TreeViewItem();
                if(PreWallLayoutItem != null)
                {
                    foreach (WallLayoutNodeItem item in WallLayoutNodeCollection)
                    {
                        if (item.Uid == PreWallLayoutItem.Uid)
                        {
                            foundLayoutItem = true;
                            foundWallLayoutItem = (TreeViewItem)WallLayoutTree.ItemContainerGenerator.ContainerFromItem(item);
                            break;
                        }
                        // Reset on each non-matching item; the loop breaks on a match, so the flag
                        // ends true only when the previous item was found.
                        foundLayoutItem = false;
                    }
                }
                if (foundLayoutItem)
                {
                    // ContainerFromItem can return null when no container has been generated yet;
                    // then nothing is selected.
                    if (foundWallLayoutItem != null)
                    {
                        foundWallLayoutItem.IsSelected = true;
                    }
                }
                else
                {
                    // Fallback when there was no previous item or it is gone: the first container
                    // is selected if it exists.
                    TreeViewItem wallLayoutItem = (TreeViewItem)WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(0);
                    if (wallLayoutItem != null)
                    {
                        wallLayoutItem.IsSelected = true;
                    }
                }
            }
        }

        // WallLayout item search filtering
        private void WallLayoutSearchSort()
        {
            // Rebuilds the wall-layout tree from the configuration list. It keeps only layouts of
            // the selected wall, filters them by search word, sorts them, reselects SelectedWLUuid
            // and then calls wallLayoutSelectChangedHandler.
            List<BaseConfig> lstWallLayout = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALL_LAYOUT, "list") as List<BaseConfig>;
            
            // The collection is cleared before the null checks, so with no selected wall the tree
            // is left empty.
            WallLayoutNodeCollection.Clear();
            if (ucSelectedWallDevice == null) return;
            VideoWall selectedWall = ucSelectedWallDevice.DeepCopy();
            if (selectedWall == null) return;
            if(lstWallLayout != null)
            {
                foreach (WallLayout wLayout in lstWallLayout)
                {
                    if(selectedWall.Uuid  == wLayout.m_WallUuid)
                    {
                        WallLayoutNodeCollection.Add(new WallLayoutNodeItem(wLayout, false));
                    }
                }
            }
            List<WallLayoutNodeItem> wallLayoutNodes = WallLayoutNodeCollection.ToList();
            List<WallLayoutNodeItem> searchedSortedWLN = new List<WallLayoutNodeItem>();
            List<WallLayoutNodeItem> lst = new List<WallLayoutNodeItem>();
            if (wallLayoutNodes.Count > 0)
            {
                // Matching is a case-insensitive substring test. An empty box matches every
                // layout, because Contains with an empty string is true.
                string searchWord = wallayoutSearchTextbox.Text.ToLower();
                foreach(WallLayoutNodeItem nodeItem in wallLayoutNodes)
                {
                    if (nodeItem.Text.ToLower().Contains(searchWord))
                    {
                        searchedSortedWLN.Add(nodeItem);
                    }
                }
                // An unchecked toggle sorts in descending order and a checked one in ascending
                // order. Combo index 0 sorts by Text and any other index sorts by CreateTime; for
                // example, checked with index 1 gives oldest first.
                if (wallLayoutSearchButton.IsChecked == false)
                {
                    if (WallLayoutSearchOrderingCombobox.SelectedIndex == 0)
                        lst = searchedSortedWLN.OrderByDescending(item => item.Text).ToList();
                    else
                        lst = searchedSortedWLN.OrderByDescending(item => item.CreateTime).ToList();
                }
                else
                {
                    if (WallLayoutSearchOrderingCombobox.SelectedIndex == 0)
                        lst = searchedSortedWLN.OrderBy(item => item.Text).ToList();
                    else
                        lst = searchedSortedWLN.OrderBy(item => item.CreateTime).ToList();
                }

                WallLayoutNodeCollection.Clear();
                int index = 0;
                int selectedWalllayoutIndex = -1;
                foreach (WallLayoutNodeItem item in lst)
                {
                    WallLayoutNodeCollection.Add(item);
                    // Guid.Parse throws FormatException if a node's Uid is not in Guid format.
                    if (Guid.Parse(item.Uid) == SelectedWLUuid)
                    {
                        selectedWalllayoutIndex = index;
                    }
                    index++;
                }

                // Reselects the node matching SelectedWLUuid; if its container is not generated
                // yet, ContainerFromIndex returns null and nothing is selected.
                if (WallLayoutNodeCollection.Count > 0 && selectedWalllayoutIndex >= 0)
                {
                    TreeViewItem wallLayoutItem = (TreeViewItem)WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(selectedWalllayoutIndex);
                    if (wallLayoutItem != null)
                    {
                        wallLayoutItem.IsSelected = true;
                    }
                }
                // Runs with the current selectedWallLayoutNodeItem even when nothing was
                // reselected, but only when at least one layout belonged to the wall.
                wallLayoutSelectChangedHandler(selectedWallLayoutNodeItem);
            }
        }

        private void textboxWallLayoutNameSearch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter reruns the full rebuild, filter and sort of the wall-layout tree.
                WallLayoutSearchSort();
            }
        }

        /// <summary>
        /// When the unassigned radio button is checked, first collects cameras already used by
        /// layouts placed on the current wall. It then sets SearchFiltered on each camera, device
        /// and site node and reorders their children. SearchFiltered true means the camera's name
        /// lacks the filter word.
        /// </summary>
        public void SearchCameraTreeAll(string filterWord)
        {

            Dictionary<Guid, WallLayout.WallLayoutItem> dSelectedLayoutAllCameraDict = new Dictionary<Guid, WallLayout.WallLayoutItem>();

            if (treeviewDeviceCamera != null && treeviewDeviceCamera.Items != null)
            {
                if (cameraSearchUnassignedRadioButton.IsChecked == true)
                {
                    VideoWall currentWall = dataCenter.GetSelectedWall() as VideoWall;
                    if (currentWall != null)
                    {
                        List<BaseObj> walls = dataCenter.SelectAllItemsOfWall(currentWall.Uuid);
                        if (walls != null)
                        {
                            Dictionary<Guid, WallLayout.WallLayoutItem> wallLayoutItems = new Dictionary<Guid, WallLayout.WallLayoutItem>();

                            foreach (BaseObj bobj in walls)
                            {
                                // An exact type test, so only objects whose runtime type is
                                // WallLayout are read.
                                if (bobj.GetType() == typeof(WallLayout))
                                {
                                    foreach (WallLayout.WallLayoutItem wlItem in ((WallLayout)bobj).m_lstWallLayoutItem)
                                    {
                                        // Monitor items with an empty uuid are skipped, and for a
                                        // repeated uuid the first item found is kept.
                                        if (wlItem.m_MonitorItemUuid == Guid.Empty || wallLayoutItems.ContainsKey(wlItem.m_MonitorItemUuid)) continue;
                                        wallLayoutItems.Add(wlItem.m_MonitorItemUuid, wlItem);
                                    }
                                }
                            }

                            Dictionary<Guid, BaseConfig> lstLayouts=dataCenter.SelectItemList(CONFIGURATION_TYPE.LAYOUT, "dictionary") as Dictionary< Guid, BaseConfig>;


                            // For each monitor item that names a known layout, every non-empty
                            // camera slot up to MAX_SCREEN_TILE_NUM is recorded once; the first
                            // item to use a camera wins.
                            foreach (KeyValuePair<Guid, WallLayout.WallLayoutItem> kv in wallLayoutItems)
                            {
                                if (lstLayouts.ContainsKey(kv.Key))
                                {
                                    for (int i = 0; i < DEF_VALUE.MAX_SCREEN_TILE_NUM; i++)
                                    {
                                        if(((Layout)lstLayouts[kv.Key]).m_arrCamUuid[i] != Guid.Empty && !dSelectedLayoutAllCameraDict.ContainsKey(((Layout)lstLayouts[kv.Key]).m_arrCamUuid[i]))
                                            dSelectedLayoutAllCameraDict.Add(((Layout)lstLayouts[kv.Key]).m_arrCamUuid[i], kv.Value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
                        
            // A blank filter clears SearchFiltered on every camera. Otherwise a camera is filtered
            // when its name, either Name2 of the Camera unit or Name depending on
            // App.GetUseDeviceName, lacks the word, ignoring case. For example, " lobby " matches
            // "Lobby East".
            foreach (var item in _allCameraDictionary.Select(f => f.Value))
            {
                if (string.IsNullOrWhiteSpace(filterWord))
                {
                    item.SearchFiltered = false;
                }
                else
                {
                    bool value = false;
                    // filterWord is trimmed in place, so later cameras and the device loop below
                    // see the trimmed word.
                    filterWord = filterWord.Trim();
                    if (filterWord != "")
                    {
                        if (App.GetUseDeviceName())
                        {
                            value = !(((Camera)item.Unit).Name2 ?? "").ToLower().Contains(filterWord.ToLower());
                        }
                        else
                        {
                            value = !(item.Name ?? "").ToLower().Contains(filterWord.ToLower());
                        }
                        item.SearchFiltered = value;
                    }

               }
                // In unassigned mode, cameras already used on the wall are always filtered, even
                // when their names match.
                if (this.cameraSearchUnassignedRadioButton.IsChecked == true)
                {
                    if (dSelectedLayoutAllCameraDict.ContainsKey(item.Uuid))
                        item.SearchFiltered = true;
                }
            }

            foreach (var device in _siteToDevices.Select(f => f.Value))
            {
                foreach (UnitModel unitModel in device)
                {
                    // A non-blank filter expands every device node so the matches are visible.
                    if (filterWord.Trim() != "") unitModel.IsExpand = true;
                    // A device is filtered when none of its children is unfiltered. This includes
                    // a device with no children, since Any on an empty list is false.
                    if( !unitModel.Children.Any(f => !((UnitModel)f).SearchFiltered))
                    {
                        unitModel.SearchFiltered = true;
                    }else
                    {
                        unitModel.SearchFiltered = false;
                    }
                    // A checked toggle orders children ascending and an unchecked one descending,
                    // by Name at index 0 or by CreateTime otherwise. Children is replaced by a new
                    // ObservableCollection, not sorted in place.
                    if (cameraSearchButton.IsChecked == true)
                    {
                        if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                        {
                            unitModel.Children = unitModel.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection();
                        }
                        else
                        {
                            unitModel.Children = unitModel.Children.OrderBy(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                        }
                    }
                    else
                    {
                        if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                        {
                            unitModel.Children = unitModel.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection();
                        }
                        else
                        {
                            unitModel.Children = unitModel.Children.OrderByDescending(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                        }
                    }
                }
            }



            // Site nodes reorder their children with the same toggle and combo rules as the device
            // nodes.
            foreach (var site in _siteDictionary.Select(f => f.Value))
            {
                if (cameraSearchButton.IsChecked == true)
                {
                    if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                    {
                        site.Children = site.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection();
                    }
                    else
                    {
                        site.Children = site.Children.OrderBy(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                    }
                }
                else
                {
                    if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                    {
                        site.Children = site.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection();
                    }
                    else
                    {
                        site.Children = site.Children.OrderByDescending(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                    }
                }
            }
            if (treeviewDeviceCamera != null && treeviewDeviceCamera.Items != null)
            {
                treeviewDeviceCamera.Items.SortDescriptions.Clear();
                // Top-level tree items sort by the "Name" property at index 0 or by "UID"
                // otherwise, ascending when the toggle is unchecked. Refresh applies the new sort.
                treeviewDeviceCamera.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(cameraSearchOrderingCombobox.SelectedIndex == 0 ? "Name" : "UID", cameraSearchButton.IsChecked == false ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending));
                treeviewDeviceCamera.Items.Refresh();
            }
        }
    }
}
