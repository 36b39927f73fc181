/*
 * Rebuilds the device tree from the data center and filters it by a search word, and rebuilds a
 * wall layout from the spread grid so it can be shown on the selected video wall. The camera
 * search first replaces DeviceTreeItemCollection with a tree built from every stored item. It then
 * walks _siteDictionary and _siteToDevices to sort each node's children and set each node's
 * SearchFiltered and IsExpand flags, and finally re-sorts and refreshes treeviewDeviceCamera. The
 * wall layout path reads every cell of ucspread into WallLayoutItem entries and a pattern string,
 * then passes them to systemManager. It relies on the shared fields dataCenter,
 * selectedWallLayoutNodeItem and ucSelectedWallDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;


using VMM.Infrastructure;
using CommonLib;
using FarPoint.Win.Spread.Model;
using System.Windows.Threading;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Interop;
using FarPoint.Win;
using CommonLib.Channels;
using LogLib;
using VMM.Model;
using System.Windows.Threading;
using Unity;
using Microsoft.Win32;
using System.Diagnostics;
using System.Collections;

namespace VMM
{
    /// <summary>
    /// LayoutManagement.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LayoutManagement : UserControl
    {
        #region Device TreeView Searching

        /// <summary>
        /// Runs in four steps: reload and rebuild the tree, optionally collect cameras already
        /// placed on live video, sort and flag each node, then re-sort the bound TreeView. Sorting
        /// and flagging happen in one pass, so a node's children are already reordered when its
        /// flags are set. Nodes start with SearchFiltered set to true and are cleared to false when
        /// they, or a camera under them, qualify.
        /// </summary>
        public void SearchCameraTreeFiltering(string filterWord)
        {
            // DateTime ticks are 100-nanosecond units; this start value is compared with the end
            // value at the bottom of the method to log the elapsed time.
            long sTime = DateTime.Now.Ticks;
            LogManager.OutputDebugString("[성능측정] SearchCameraTreeFiltering 시작 : " + sTime);

            #region 1. DB를 다시 불러와 새로운 트리를 만들어 TreeView UI를 갱신한다.
            {
                // When dataCenter is null the tree is not rebuilt, and filtering runs on whatever
                // the existing site and device collections already hold.
                if (dataCenter != null)
                {
                    List<BaseObj> deviceList;
                    IEnumerable<BaseObj> allObjList;
                    List<Type> DeviceTypeList;
                    deviceList = dataCenter.SelectAllItems();
                    allObjList = deviceList;
                    // Passed with the full item list to SortUnitListAsUnitModel, which builds the
                    // replacement tree collection.
                    DeviceTypeList = new List<Type> { typeof(FederationSiteInfo), typeof(Site), typeof(Recorder), typeof(Camera), typeof(Sensor), typeof(Relay) };
                    // 내부에 다음 데이타(윈도우 바인딩 된)가 있습니다.. 날림.
                    DeviceTreeItemCollection.Clear();
                    DeviceTreeItemCollection = SortUnitListAsUnitModel(allObjList, DeviceTypeList);
                }
            }
            #endregion

            #region 2. TreeView에서 Filtering에 필요한 정보를 확인하여 TreeView 갱신

            // Names are also lowercased before each Contains call, so the match ignores case. An
            // empty word is contained in every name, so every site, device and camera passes the
            // name checks.
            filterWord = filterWord.ToLower();
            // Maps a camera Uuid to the wall layout item whose preset first listed it. It stays
            // empty unless the "unassigned" radio button is checked, and in that case every
            // assignment check below finds nothing.
            var liveVideoAssignedCamList = new Dictionary<Guid, CommonLib.Channels.WallLayout.WallLayoutItem>();

            #region 라이브 비디오에 할당된 카메라
            if (treeviewDeviceCamera != null && treeviewDeviceCamera.Items != null)
            {
                if (cameraSearchUnassignedRadioButton.IsChecked == true)
                {
                    VideoWall videoWall = dataCenter.GetSelectedWall() as VideoWall;
                    if (videoWall != null)
                    {
                        List<BaseObj> Layouts = dataCenter.SelectAllItemsOfWall(videoWall.Uuid);
                        if (Layouts != null)  // 라이브비디오에 할당된 카메라 검색조건
                        {
                            // Gathers the distinct, non-empty m_MonitorItemUuid values across all
                            // wall layouts of the selected wall. A duplicate keeps its first
                            // WallLayoutItem.
                            Dictionary<Guid, CommonLib.Channels.WallLayout.WallLayoutItem> WallLayoutItems = new Dictionary<Guid, CommonLib.Channels.WallLayout.WallLayoutItem>();
                            foreach (BaseObj item in Layouts)
                            {
                                BaseObj unit = item;
                                // This is an exact type comparison, so an object whose runtime
                                // type derives from WallLayout is skipped.
                                if (unit.GetType() == typeof(WallLayout))
                                {
                                    foreach (WallLayout.WallLayoutItem wallLayoutItem in ((WallLayout)unit).m_lstWallLayoutItem)
                                    {
                                        if (wallLayoutItem.m_MonitorItemUuid == Guid.Empty) { }
                                        else if (WallLayoutItems.ContainsKey(wallLayoutItem.m_MonitorItemUuid)) { }
                                        else
                                            WallLayoutItems.Add(wallLayoutItem.m_MonitorItemUuid, wallLayoutItem);
                                    }
                                }
                            }
                            // Presets are looked up by monitor item Uuid; a monitor item with no
                            // matching preset contributes no cameras.
                            var layoutDict = dataCenter.SelectItemList(CommonLib.Channels.CONFIGURATION_TYPE.PRESET, "dictionary") as Dictionary<Guid, BaseConfig>;
                            foreach (KeyValuePair<Guid, CommonLib.Channels.WallLayout.WallLayoutItem> keyPair in WallLayoutItems)
                            {
                                if (layoutDict.ContainsKey(keyPair.Key))
                                {
                                    // Scans all MAX_SCREEN_TILE_NUM camera slots of the preset,
                                    // skipping empty Guids. A camera found in several presets
                                    // keeps the first wall layout item it was added with.
                                    for (int i = 0; i < DEF_VALUE.MAX_SCREEN_TILE_NUM; i++)
                                    {
                                        if (((Layout)layoutDict[keyPair.Key]).m_arrCamUuid[i] != Guid.Empty && !liveVideoAssignedCamList.ContainsKey(((Layout)layoutDict[keyPair.Key]).m_arrCamUuid[i]))
                                        {
                                            liveVideoAssignedCamList.Add(((Layout)layoutDict[keyPair.Key]).m_arrCamUuid[i], keyPair.Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else { }
            }
            #endregion

            bool isMatched = false;
            bool isFiltered = false;
            bool isAssigned = false;

            #region 트리의 정렬과 필터링
            // For each site, cameraSearchButton checked means ascending and unchecked means
            // descending. Combo index 0 sorts by Name; any other index sorts by OrderingNumber.
            // Every child is cast to UnitModel, so a child of any other type throws.
            foreach (UnitModel siteItem in _siteDictionary.Select(f => f.Value))
            {
                if (cameraSearchButton.IsChecked == true)
                {
                    if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                        siteItem.Children = siteItem.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection();
                    else
                    {
                        BaseObj unit = siteItem.Unit;
                        // Only Site units copy OrderingNumber from m_lstOrdering. Other units are
                        // sorted by whatever OrderingNumber their children already hold.
                        if (unit.GetType() == typeof(Site))
                        {
                            foreach (EnhancedTreeViewItem childItem in siteItem.Children)
                            {
                                UnitModel camera = (UnitModel)childItem;
                                foreach (Site.Ordering ordering in ((Site)unit).m_lstOrdering)
                                {
                                    // When several ordering entries share the same device ID, the
                                    // last one in m_lstOrdering wins.
                                    if (ordering.m_nDeviceID == camera.Uuid)
                                    {
                                        camera.OrderingNumber = ordering.m_nOrderingNumber;
                                    }
                                }
                            }
                        }
                        siteItem.Children = siteItem.Children.OrderBy(f => ((UnitModel)f).OrderingNumber).ToObservableCollection();
                    }
                }
                else
                {
                    if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                        siteItem.Children = siteItem.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection();
                    else
                    {
                        BaseObj unit = siteItem.Unit;
                        if (unit.GetType() == typeof(Site))
                        {
                            foreach (EnhancedTreeViewItem childItem in siteItem.Children)
                            {
                                UnitModel camera = (UnitModel)childItem;
                                foreach (Site.Ordering ordering in ((Site)unit).m_lstOrdering)
                                {
                                    if (ordering.m_nDeviceID == camera.Uuid)
                                    {
                                        camera.OrderingNumber = ordering.m_nOrderingNumber;
                                    }
                                }
                            }
                        }
                        siteItem.Children = siteItem.Children.OrderByDescending(f => ((UnitModel)f).OrderingNumber).ToObservableCollection();
                    }
                }

                // isMatched ends true only when the site name does not contain the word. Example:
                // with filter "lobby" and a site named "Lobby A", the site is unfiltered,
                // expanded, and its devices are not evaluated in this iteration.
                isMatched = false;
                if (siteItem.NameWithoutIP.ToLower().Contains(filterWord))
                {
                    // Expansion is skipped for an empty or all-space word, so clearing the search
                    // does not expand every node. A word made only of spaces still has to appear
                    // literally in the name.
                    if (filterWord.Trim() != "")
                        siteItem.IsExpand = true;
                    siteItem.SearchFiltered = false;
                }
                else
                {
                    isMatched = true;
                }
                // With an empty word, the site branch above has already unfiltered the site, and
                // this condition still sends its devices through the per-device checks.
                if (isMatched || filterWord == "")
                {
                    foreach (List<UnitModel> siteDevices in _siteToDevices.Select(f => f.Value))
                    {
                        foreach (UnitModel deviceChild in siteDevices)
                        {
                            // Each device starts out filtered and is unfiltered only when at least
                            // one camera under it qualifies. A device with no children stays
                            // filtered even if its own name matches.
                            isFiltered = false;
                            deviceChild.SearchFiltered = true;
                            // When the device name matches, every camera qualifies on name alone.
                            // It can only be excluded by the unassigned-only check.
                            if (deviceChild.NameWithoutIP.ToLower().Contains(filterWord))
                            {
                                #region device의 camera들 오더링
                                // Device children are sorted by Name for index 0 and by CreateTime
                                // otherwise, ascending when the button is checked. Only devices
                                // whose own name matches are re-sorted here.
                                if (cameraSearchButton.IsChecked == true)
                                {
                                    if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                                        deviceChild.Children = deviceChild.Children.OrderBy(f => ((UnitModel)f).Name).ToObservableCollection();
                                    else
                                        deviceChild.Children =   deviceChild.Children.OrderBy(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                                }
                                else
                                {
                                    if (cameraSearchOrderingCombobox.SelectedIndex == 0)
                                        deviceChild.Children = deviceChild.Children.OrderByDescending(f => ((UnitModel)f).Name).ToObservableCollection();
                                    else
                                        deviceChild.Children =  deviceChild.Children.OrderByDescending(f => ((UnitModel)f).CreateTime).ToObservableCollection();
                                }
                                #endregion

                                if (filterWord.Trim() != "")
                                    deviceChild.IsExpand = true;

                                #region camera filtering
                                foreach (UnitModel unit in deviceChild.Children)
                                {
                                    // In unassigned-only mode, a camera already placed on live
                                    // video stays filtered. Any other camera unfilters both itself
                                    // and its parent device.
                                    if (cameraSearchUnassignedRadioButton.IsChecked == true)
                                    {
                                        if (liveVideoAssignedCamList.ContainsKey(unit.Uuid))
                                        {
                                            unit.SearchFiltered = true;
                                        }
                                        else
                                        {
                                            if (filterWord.Trim() != "")
                                                deviceChild.IsExpand = true;
                                            deviceChild.SearchFiltered = false;
                                            unit.SearchFiltered = false;
                                        }
                                    }
                                    else
                                    {
                                        if (filterWord.Trim() != "")
                                            deviceChild.IsExpand = true;
                                        deviceChild.SearchFiltered = false;
                                        unit.SearchFiltered = false;
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                #region camera filtering
                                // When the device name does not match, each camera starts filtered
                                // and qualifies only if its own name contains the word and it
                                // passes the unassigned-only check. Example: filter "gate" under
                                // device "NVR1" shows only cameras such as "Gate East".
                                foreach (UnitModel unit in deviceChild.Children)
                                {
                                    unit.SearchFiltered = true;
                                    if (unit.NameWithoutIP.ToLower().Contains(filterWord))
                                    {
                                        if (cameraSearchUnassignedRadioButton.IsChecked == true)
                                        {
                                            if (liveVideoAssignedCamList.ContainsKey(unit.Uuid))
                                            {
                                                unit.SearchFiltered = true;
                                            }
                                            else
                                            {
                                                if (filterWord.Trim() != "")
                                                    deviceChild.IsExpand = true;
                                                deviceChild.SearchFiltered = false;
                                                unit.SearchFiltered = false;
                                            }
                                        }
                                        else
                                        {
                                            if (filterWord.Trim() != "")
                                                deviceChild.IsExpand = true;
                                            deviceChild.SearchFiltered = false;
                                            unit.SearchFiltered = false;
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            #endregion


            #region Filtering된 결과를 UI에 적용한다.
            if (treeviewDeviceCamera != null && treeviewDeviceCamera.Items != null)
            {
                // Clears earlier descriptions so that only one sort key applies. The key is "Name"
                // for combo index 0 and "UID" otherwise. An unchecked cameraSearchButton maps to
                // Ascending at this level.
                treeviewDeviceCamera.Items.SortDescriptions.Clear();
                #region SortDescription 의 2번째 매개 변수
                //Ascending 낮은것에서 높은것 오름차순
                //Descending 높은것에서 낮은것 내림차순
                #endregion
                treeviewDeviceCamera.Items.SortDescriptions.Add(new SortDescription(
                    cameraSearchOrderingCombobox.SelectedIndex == 0 ? "Name" : "UID",
                    cameraSearchButton.IsChecked == false ? ListSortDirection.Ascending : ListSortDirection.Descending));

                // Refresh rebuilds the items view so the new sort description takes effect on the
                // bound collection.
                treeviewDeviceCamera.Items.Refresh();
            }
            #endregion

            #endregion

            long eTime = DateTime.Now.Ticks;
            // Divides by 10,000,000 ticks per second. For example, 15,000,000 elapsed ticks are
            // logged as 1.5 seconds.
            double checkTime = (double)(eTime - sTime) / 10000000;

            LogManager.OutputDebugString("[성능측정] SearchCameraTreeFiltering 완료 : " + eTime);
            LogManager.OutputDebugString("VMM.LayoutManagement.SearchCameraTreeFiltering() - !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!카메라 트리 검색에 걸린 시간은? " + checkTime.ToString() + "초");
        }

        #endregion

        #region UI Event Handlers
        // 월레이아웃 OD트리 정렬 콤보박스 선택 변경 이벤트
        private void layoutSearchOrderingCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-runs the layout tree refresh with the current search text, so the new ordering
            // applies to the filtered result.
            RefreshLayoutTreeView(monitorlayoutSearchTextbox.Text);
        }

        // 카메라 디바이스 트리 정렬 콤보박스 선택 변경 이벤트
        private void cameraSearchOrderingCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Triggers the full reload-and-filter pass with the current search text, so a new
            // ordering always rebuilds the whole tree.
            SearchCameraTreeFiltering(cameraSearchTextbox.Text);
        }
        #endregion


        #region main button

        /// <summary>
        /// Leaving Handled false lets the key event keep routing after the button's focusability is
        /// turned off.
        /// </summary>
        private void buttonNewWallLayout_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            buttonNewWallLayout.Focusable = false;
            e.Handled = false;
        }

        /// <summary>
        /// Restores the spread grid from the stored copy of the selected wall layout. The grid's
        /// glistbeforeTile list is cleared before the later early returns, so it is emptied even
        /// when nothing is rebuilt.
        /// </summary>
        private void buttonResetWalllayout_Click(object sender, RoutedEventArgs e)
        {
            if (selectedWallLayoutNodeItem == null) return;

            buttonResetWalllayout.Focusable = false;
            ucspread.glistbeforeTile.Clear();
            VideoWall videoWall = ucSelectedWallDevice.DeepCopy();
            if (videoWall == null) return;
            // The layout is re-read from the PRESET_SYSTEM configuration by the selected node's
            // Uuid. If that lookup fails, the grid is left untouched.
            WallLayout wallLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.PRESET_SYSTEM, selectedWallLayoutNodeItem.wallLayout.Uuid) as WallLayout;
            if (wallLayout == null) return;
            if (ucSelectedWallDevice.m_nWallType == WALL_TYPE.VIDEOWALL_WITHOUT_LAYOUT)
            {
                return;
            }
            else
            {
                // Cells are unlocked before the table is rebuilt from the videowall and the stored
                // layout.
                ucspread.SetCellUnlockAll(wallLayout);
                ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SPREAD, videoWall, wallLayout);

                // The layout is sent to the wall only while the control is visible. m_LastWLUuid
                // records the layout that was last restored.
                if (m_bIsVisible)
                {
                    m_LastWLUuid = wallLayout.Uuid;

                    // The wall mode is read from the videowall currently in the data center rather
                    // than from the deep copy. The layout is shown only when the wall is in manual
                    // mode.
                    VideoWall video = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, videoWall.Uuid) as VideoWall;
                    if (video.m_LastWallModeType == WALLMODE.MANUAL_WALL)
                        systemManager.SVMC_ShowWallLayout(videoWall.ParentUuid, videoWall.Uuid, wallLayout.Uuid);
                }
            }
        }
        #endregion


        private void treeviewMonitorLayout_GotFocus(object sender, RoutedEventArgs e)
        {
            treeviewMonitorLayout.Focusable = false;
        }

        private void treeviewDeviceCamera_GotFocus(object sender, RoutedEventArgs e)
        {
            treeviewDeviceCamera.Focusable = false;
        }

        /// <summary>
        /// Rebuilds a WallLayout from the spread grid's current tiles and merged ranges and encodes
        /// it as m_strWallPattern. It then sends the layout and its per-tile MonitorLayoutInfoEx
        /// list to the wall and passes the result to Bolding. Works on the objects returned by
        /// DeepCopy and keeps the selected layout's Uuid.
        /// </summary>
        private void SetChangedWallLayoutforShow()
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            List<MonitorLayoutInfoEx> monitorLayoutInfoExlist = new List<MonitorLayoutInfoEx>();

            WallLayout selectedWallLayout = selectedWallLayoutNodeItem.wallLayout.DeepCopy();
            if (selectedWallLayout == null) return;

            #region #2. set the Changed WallLayout With Spread.
            #region set Spread.
            WallLayout settedWallLayout = selectedWallLayout.DeepCopy();
            // WallLayoutItem을 초기화 한다.
            settedWallLayout.m_lstWallLayoutItem.Clear();

            VideoWall videowall = ucSelectedWallDevice.DeepCopy();
            if (videowall == null)
            {
                return;
            }

            // Pattern header of maximum port count, rows and columns. For example, 16 ports on a
            // 2x3 grid gives "16,2,3".
            int max = (int)videowall.m_nMaxPortCnt;
            string beforStr = max + "," + settedWallLayout.m_nRow + "," + settedWallLayout.m_nCol;
            string monitorString = "";
            string zoomString = "";
            uint layoutManagementCount = 0;

            // An exception here is only written to debug output. Execution then stops before the
            // show step, so a partially built layout is not sent.
            try
            {
                if (videowall.m_nWallType == WALL_TYPE.VIDEOWALL_WITHOUT_LAYOUT)
                {

                }
                else
                {
                    List<string> zoomStringList = new List<string>();
                    // Total cell count. It marks the last cell, so the monitor list gets no
                    // trailing comma, and it is compared with the port count for padding.
                    int hCount = (int)(settedWallLayout.m_nRow * settedWallLayout.m_nCol);
                    for (long i = 0; i < settedWallLayout.m_nRow; i++)
                    {
                        for (long j = 0; j < settedWallLayout.m_nCol; j++)
                        {
                            CellRange cellRange = ucspread.cellRange((int)i, (int)j);
                            if (cellRange != null)
                            {
                                // A single cell has RowCount + ColumnCount equal to 2, so only
                                // merged ranges are encoded. A 2x2 range anchored at row 0, column
                                // 1 becomes "Z,1,2,2,2," plus a source value, using 1-based
                                // positions.
                                if ((cellRange.RowCount + cellRange.ColumnCount) > 2)
                                {
                                    int cellRow = cellRange.Row + 1;
                                    int cellCol = cellRange.Column + 1;
                                    string strZoomArea = "Z," + cellRow + "," + cellCol + "," + cellRange.RowCount + "," + cellRange.ColumnCount + ",";  
                                    MonitorTile monitorTile = ucspread.GetMonitorTileTag((int)i, (int)j);
                                    if (monitorTile != null)
                                    {
                                        // The source type comes from the range's anchor tile. The
                                        // value 7 is appended when the visited cell has no tile.
                                        MonitorTile pMonitorTile = ucspread.GetMonitorTileTag(cellRange.Row, cellRange.Column);
                                        int source = (int)pMonitorTile.nSourceType;
                                        strZoomArea += source;
                                    }
                                    else
                                        strZoomArea += 7;  // 그리드의 rule

                                    // Every cell inside a merged range produces the same string,
                                    // so duplicates are dropped and each range is listed once.
                                    string result = zoomStringList.Find(f => f == strZoomArea);
                                    if (result == null)
                                        zoomStringList.Add(strZoomArea);
                                }
                            }

                            WallLayout.WallLayoutItem settedWallLayoutItem = new WallLayout.WallLayoutItem();

                            if (ucspread.GetMonitorTileTag((int)i, (int)j) != null)
                            {
                                MonitorTile monitorTile = ucspread.GetMonitorTileTag((int)i, (int)j);
                                Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.PRESET, monitorTile.LayoutItemUuid) as Layout;
                                // A camera-group tile whose preset is missing, or is not a
                                // camera-group layout, is stored under the temporary camera-group
                                // Guid instead of its own Uuid.
                                if (monitorTile.nLayoutType == LAYOUT_TYPE.CAMERA_GROUP_LAYOUT && (layout == null || layout.m_nLayoutType != LAYOUT_TYPE.CAMERA_GROUP_LAYOUT))
                                {
                                    settedWallLayoutItem.m_MonitorItemUuid = DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;
                                }
                                else
                                {
                                    settedWallLayoutItem.m_MonitorItemUuid = monitorTile.LayoutItemUuid;

                                    if (layout != null)
                                    {
                                        // Copies the preset's camera slots into the tile's group,
                                        // then blanks any camera Uuid that is not in
                                        // _allCameraDictionary.
                                        layout.m_arrCamUuid.CopyTo(monitorTile.layoutCameraGroup.m_arrCamUuid, 0);
                                        for (int nin = 0; nin < monitorTile.layoutCameraGroup.m_arrCamUuid.Length; ++nin)
                                        {
                                            if (monitorTile.layoutCameraGroup.m_arrCamUuid[nin] != Guid.Empty)
                                            {
                                                if (!_allCameraDictionary.ContainsKey(monitorTile.layoutCameraGroup.m_arrCamUuid[nin]))
                                                {
                                                    monitorTile.layoutCameraGroup.m_arrCamUuid[nin] = Guid.Empty;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Monitor indices start at 1 and count only cells that hold a
                                // tile, in row-major order.
                                settedWallLayoutItem.m_nWallMonitorIndex = ++layoutManagementCount;
                                settedWallLayoutItem.m_nMonitorItemType = monitorTile.nItemType;
                                settedWallLayout.m_lstWallLayoutItem.Add(settedWallLayoutItem);

                                // 빈 항목이 있는 경우 문자열은 0이 되고, 모니터 레이아웃 항목이 리스트에서 제외되어 Count가 적게 웹에 전달됨
                                MonitorLayoutInfoEx monitorLayoutInfoEx = new MonitorLayoutInfoEx(settedWallLayoutItem.m_nWallMonitorIndex, settedWallLayoutItem.m_nMonitorItemType, settedWallLayoutItem.m_MonitorItemUuid, "",
                                    settedWallLayout.Uuid, monitorTile.nLayoutPattern, monitorTile.layoutCameraGroup.m_arrCamUuid);

                                monitorLayoutInfoExlist.Add(monitorLayoutInfoEx);
                                // (i+1)*(j+1) equals Row*Col only at the bottom-right cell, so the
                                // comma is dropped after the last entry. A 2x2 grid with sources 3
                                // and 5 in the top row and no tiles below gives "3,5,0,0".
                                if (((i + 1) * (j + 1)) == hCount)
                                    monitorString += monitorTile.nSourceIndex;
                                else
                                    monitorString += monitorTile.nSourceIndex + ",";
                            }
                            else
                            {
                                if (((i + 1) * (j + 1)) == hCount)
                                    monitorString += "0";
                                else
                                    monitorString += "0" + ",";
                            }
                        }
                    }

                    // Pads with zeros up to the port count. With 6 ports and the 2x2 example, the
                    // list becomes "3,5,0,0,0,0". The last-character check keeps the separators
                    // correct whether or not the list ends in a comma.
                    if (max > hCount)
                    {
                        int subInt = max - hCount;
                        for (int i = 0; i < subInt; ++i)
                        {
                            if (monitorString.Substring((monitorString.Length - 1), 1) == ",")
                                monitorString += "0";
                            else
                                monitorString += ",0";
                        }
                    }
                    // The first region always covers the whole grid with source 7. Each merged
                    // range follows it, separated by "#".
                    zoomString = "R,1,1," + settedWallLayout.m_nRow + "," + settedWallLayout.m_nCol + "," + 7;
                    for (int i = 0; i < zoomStringList.Count; ++i)
                    {
                        zoomString = zoomString + "#" + zoomStringList[i];
                    }

                    settedWallLayout.Name = textboxWallLayoutName.Text;
                    // pCount is one more than the number of merged ranges. A 2x3 grid with one
                    // range gives a pattern such as "16,2,3,2@...@R,1,1,2,3,7#Z,...".
                    var pCount = zoomString.Split('#').GetLength(0);
                    settedWallLayout.m_strWallPattern = beforStr + "," + pCount + "@" + monitorString + "@" + zoomString;
                    settedWallLayout.Uuid = selectedWallLayout.Uuid;
                }
            }
            catch (Exception ex)
            {
                // On any exception, the trace goes to debug output and the method returns before
                // anything is sent to the wall or passed to Bolding.
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                return;
            }

            #endregion
            var video2 = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, videowall.Uuid) as VideoWall;
            // A wall without layouts gets no show call. Bolding still runs, with a layout whose
            // item list was cleared and not refilled.
            if (videowall.m_nWallType == WALL_TYPE.VIDEOWALL_WITHOUT_LAYOUT)
            {

            }
            else
            {
                if (systemManager.SVMC_ShowWallLayout(videowall.ParentUuid, videowall.Uuid, ConvertWallLayoutToWallInfoEx2(settedWallLayout, monitorLayoutInfoExlist)))
                {

                }   // 미리보기 활성화
            }

            Bolding(settedWallLayout);
            #endregion
        }

    }
}
