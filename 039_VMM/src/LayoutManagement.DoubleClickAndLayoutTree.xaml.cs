/*
 * Handles double-click navigation between the video wall grid and a per-monitor layout editor, and
 * rebuilds the layout and camera trees from the data center. Double-clicking a wall cell hides the
 * wall grid and opens MonitorLayoutView for that monitor. It also stores the cell and its layout
 * in fields that the close handler and the monitor-layout double-click handler read later.
 * Double-clicking a tile inside the monitor layout toggles between the full multi-tile pattern and
 * a single-channel view, and it saves the tile cameras into gbeforeOnpatternLayout first so the
 * pattern can be rebuilt on the way back. Closing the editor restores the grid and, for a wall in
 * PURE mode, sends the monitor's layout to the wall again. The tree refreshes filter data-center
 * items by type, search text and assignment, then link each item to its parent by UUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonLib;
using CommonLib.Channels;
using LogLib;
using VMM.Infrastructure;
using VMM.Model;
using System.Collections.ObjectModel;

namespace VMM
{
    public partial class LayoutManagement : UserControl
    {
        /// <summary>
        /// Runs when the monitor layout editor closes, and relies on nbeforeSelectedNaviRow/Col
        /// having been stored by ucspread_CellDoubleClick to find the monitor that was being
        /// edited.
        /// </summary>
        void MonitorLayoutView_CloseMonitorLayoutView()
        {
            gWallLayoutView.Visibility = Visibility.Visible;
            MonitorLayoutView.Visibility = Visibility.Hidden;
            ucspread.CellDoubleClickPossiblity(true);//스프레드시트 클릭할때 카메라 버튼과 계속 바인딩해야되서 살려둠
            AddedLayoutUuid = Guid.Empty;
            // Looks up the tile at the cell saved when the editor opened, not at the current
            // selection.
            MonitorTile monitor = ucspread.GetMonitorTileTag(nbeforeSelectedNaviRow, nbeforeSelectedNaviCol);
            
            VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.WALL, ucSelectedWallDevice.Uuid) as VideoWall;
            // The layout is sent to the wall only when both the tile and the wall exist and the
            // wall's last mode is PURE; otherwise closing only resets the UI.
            if (monitor != null && vw != null && vw.m_LastWallModeType == WALLMODE.PURE)
            {
                // A tile with no stored layout item but an AUTO layout type has no layout UUID to
                // send, so a temporary camera-group layout is built from the tile's own pattern
                // and camera list and sent with the current wall layout's UUID.
                if ((monitor.LayoutItemUuid == Guid.Empty) && (monitor.nLayoutType == LAYOUT_TYPE.AUTO))
                {
                    MonitorLayoutInfoEx stMonitorLayoutInfoEx = new MonitorLayoutInfoEx();
                    stMonitorLayoutInfoEx.m_nPattern = monitor.nLayoutPattern;
                    stMonitorLayoutInfoEx.m_nMonitorIndex = monitor.nWallMonitorIndex;
                    stMonitorLayoutInfoEx.m_nMonitorItemType = MONITOR_ITEM_TYPE.ML;
                    stMonitorLayoutInfoEx.m_MonitorItemUuid = DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;
                    monitor.layoutCameraGroup.m_arrCamUuid.CopyTo(stMonitorLayoutInfoEx.m_arrCamUuid, 0);
                    systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, selectedWallLayoutNodeItem.wallLayout.Uuid, stMonitorLayoutInfoEx);
                }
                else
                {
                    // Any other tile already refers to a stored layout item, so only its monitor
                    // index, item type and UUID are sent.
                    systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, monitor.nWallMonitorIndex, monitor.nItemType, monitor.LayoutItemUuid);
                }
            }
            // Clearing this flag and re-enabling Assign/Unassign undoes what
            // ucspread_CellDoubleClick and the single-channel view may have turned off.
            m_bIsNewMLEditing = false;

            // When the camera search is limited to the selected wall, the filter is applied again
            // with the current search text.
            if (cameraSearchAllRadioButton.IsChecked == false)
                SearchCameraTreeFiltering(cameraSearchTextbox.Text);
            ucspread.MakeWallLayoutSize(0, 0);
            buttonAssign.IsEnabled = true;
            buttonUnassign.IsEnabled = true;

        }

        /// <summary>
        /// Opens the monitor layout editor for the selected wall cell and stores the state that the
        /// close handler and ucspread_MonitorLayout_CellDoubleClick read later.
        /// </summary>
        void ucspread_CellDoubleClick()
        {
            CameraWallLayout cameraWallLayout = ucspread.ReadWallLayout(selectedWallLayoutNodeItem.wallLayout, ucSelectedWallDevice);
            MonitorTile monitorTileTag = ucspread.GetSelectedMonitorTileTag();
            //뷰어 보기는 제한
            if (monitorTileTag.nItemType == MONITOR_ITEM_TYPE.VIEWER_FREE ||
                monitorTileTag.nItemType == MONITOR_ITEM_TYPE.VIEWER_ZOOM || monitorTileTag.nItemType == MONITOR_ITEM_TYPE.PLANAR)
            {
                return;
            }
            // From here on the wall grid is hidden; the early return for a missing layout below
            // leaves it hidden with the editor shown.
            gWallLayoutView.Visibility = Visibility.Hidden;
            // Copies the spread cell's lock onto the tile so later button checks in both handlers
            // can test bCellLocked alone; this only ever sets the flag, never clears it.
            if (ucspread.GetCellLock(ucspread.iSelectedRow, ucspread.iSelectedColumn))
            {
                monitorTileTag.bCellLocked = true;
            }
            ucspread.bMonitorchangedMode = true;
            MonitorLayoutView.ucspread_MonitorLayout.ClearSelectedCell();
            MonitorLayoutView.ShowMonitorLayoutView(selectedWallLayoutNodeItem.wallLayout, monitorTileTag, cameraWallLayout, ucspread.iSelectedRow, ucspread.iSelectedColumn, MAKEMONITORTYPE.CELLDOUBLECLICK);
            // Saved so MonitorLayoutView_CloseMonitorLayoutView can find this monitor again after
            // the selection changes.
            nbeforeSelectedNaviRow = ucspread.iSelectedRow;
            nbeforeSelectedNaviCol = ucspread.iSelectedColumn;

            Layout layout = SelectedMonitorLayout();
            // With no layout for the selection, AddedLayoutUuid is cleared and the pattern state
            // set below keeps its earlier values.
            if (layout == null)
            {
                AddedLayoutUuid = Guid.Empty;
                return;
            }
            // The layout type shown by the editor overrides the one stored on the layout object.
            layout.m_nLayoutType = MonitorLayoutView.gLayout.m_nLayoutType;

            ucspread.LayoutDoubleclicked_MonitorLayout = layout;
            // gbeforeOnpatternLayout is the same object as the double-clicked layout, not a copy.
            // The monitor-layout double-click handler writes tile cameras into it before it
            // collapses to one channel, and it rebuilds the full pattern from it afterwards.
            gbeforeOnpatternLayout = layout;
            // Each newly opened editor starts in full-pattern mode.
            bOnePatternMode = false;
            MonitorLayoutView.gbeforeeLayoutPattern = layout.m_nPattern;
            MonitorLayoutView.textCameraInfo.Text = "";
            // Assign and Unassign stay enabled only for an unlocked tile that has a decoder, is
            // not a viewer or planar item and is not in multi-screen or multi-monitor mode; if any
            // condition fails, both are disabled.
            if (!monitorTileTag.bCellLocked && monitorTileTag.DecoderUuid != Guid.Empty
                && monitorTileTag.nItemType != MONITOR_ITEM_TYPE.VIEWER_FREE
                && monitorTileTag.nItemType != MONITOR_ITEM_TYPE.VIEWER_ZOOM
                && monitorTileTag.nItemType != MONITOR_ITEM_TYPE.PLANAR
                && monitorTileTag.nScreenMode != SCREEN_MODE.MULTI_SCREEN
                && monitorTileTag.nScreenMode != SCREEN_MODE.MULTI_MONITOR)
            {
                buttonAssign.IsEnabled = true;
                buttonUnassign.IsEnabled = true;
            }
            else
            {
                buttonAssign.IsEnabled = false;
                buttonUnassign.IsEnabled = false;
            }
        }

        /// <summary>
        /// Toggles the monitor layout between its full pattern and a single-channel view on each
        /// double-click of one of its tiles. Entering single-channel mode saves the tile cameras
        /// into gbeforeOnpatternLayout and sends a full-screen request. Leaving it rebuilds the
        /// pattern from that saved layout.
        /// </summary>
        void ucspread_MonitorLayout_CellDoubleClick()
        {
            Layout layout = new Layout();
            MonitorTile wallMonitorTileTag = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();
            Layout MLCureentLayout = new Layout();
            // Nothing happens without a wall tile, a decoder on that tile, and a pattern layout
            // stored by ucspread_CellDoubleClick.
            if (wallMonitorTileTag != null && wallMonitorTileTag.DecoderUuid != Guid.Empty && gbeforeOnpatternLayout != null)
            {
                DecoderServer ds = dataCenter.SelectItem(CHANNEL_TYPE.DecoderServer, wallMonitorTileTag.DecoderUuid) as DecoderServer;
                //PIDS(15.12)
                MLTile mltTag = MonitorLayoutView.ucspread_MonitorLayout.GetSelectedMLTileTag();

                // RS232_PIDS decoders are excluded from this toggle entirely.
                if (ds != null && ds.m_nDecoderType == DECODER_TYPE.RS232_PIDS)
                {
                    return;
                }
                //PIDS end

                if (ds != null && mltTag != null)
                    if (ds.m_nDecoderType == DECODER_TYPE.SVM || ds.m_nDecoderType == DECODER_TYPE.RS232_ADDSVR)
                    {
                        # region [ mltts에 선택된 모니터레이아웃 타일의 번호가 정상 작동할 수 있는 번호 범위안에 있는지 계산 ]

                        // Finds the largest square tile count i*i, for i from 1 to 8, that fits in
                        // 100 divided by the active monitor count using integer division. With 4
                        // active monitors, 100/4 = 25, so i = 5 gives 25 and i = 6 (36) stops the
                        // loop; with 1 monitor, all 8 steps pass and the limit is 64. The monitor
                        // count is a divisor, so it must be nonzero here.
                        uint databyByteCount = 1;

                        for (int i = 1; i <= 8; i++)
                        {

                            if ((100 / ds.m_nActiveMonitorCnt) >= (i * i))
                            {
                                databyByteCount = (uint)(i * i);
                            }
                            else
                            {
                                break;
                            }
                        }

                        # endregion

                        # region [ uint 패턴방식을 선택해서, 인식 할 수 있는 타일 범위 보다 큰 번호의 모니터여부판단. 큰번호면, 팝업. 작은 번호면, 수행 ]
                        // Tiles numbered above that limit are rejected with a pattern warning, so
                        // no full-screen request is sent for them.
                        if (databyByteCount < mltTag.nCellIndex)
                        {
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.Info, CommonLib.Language.GetInstance().GetText("IDS_SVM_MSG_PATTERN_WRONG"), this);
                            return;
                        }
                        # endregion
                    }

                // The pattern comes from the saved layout, while type, UUID and name come from the
                // wall tile.
                MLCureentLayout.m_nPattern = gbeforeOnpatternLayout.m_nPattern;
                MLCureentLayout.m_nLayoutType = wallMonitorTileTag.nLayoutType;

                MLCureentLayout.Uuid = wallMonitorTileTag.LayoutItemUuid;
                MLCureentLayout.Name = wallMonitorTileTag.strMLName;
            }
            else
            {
                return;
            }
            //패턴이 온패턴 상태이거나 패턴값이 매칭 없고 (원패턴 상태 아닌 때)...
            if (bOnePatternMode == false && MLCureentLayout.m_nPattern == LAYOUT_PATTERN.NONE)
            {
                return;
            }
            // Entering single-channel mode: first copy the cameras currently shown in the tiles
            // back into gbeforeOnpatternLayout, so the full pattern can be rebuilt with any edits
            // when leaving.
            if (bOnePatternMode == false && MLCureentLayout.m_nPattern != LAYOUT_PATTERN.NONE)
            {
                MLTile clickMLTile = MonitorLayoutView.ucspread_MonitorLayout.GetSelectedMLTileTag();
                //온패턴모드상황
                //mlts set data
                if (LayoutPattern < LAYOUT_PATTERN.P1)
                {
                    for (int row = 0; row < MonitorLayoutView.ucspread_MonitorLayout.g_nMLRow; row++)
                    {
                        for (int col = 0; col < MonitorLayoutView.ucspread_MonitorLayout.g_nMLCol; col++)
                        {
                            MLTile mltile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(row, col);
                            if (mltile != null && mltile.nCellIndex >= 1)
                            {
                                gbeforeOnpatternLayout.m_arrCamUuid[mltile.nCellIndex - 1] = mltile.CamUuid;
                            }
                        }
                    }
                }
                else if (LayoutPattern >= LAYOUT_PATTERN.P1 && LayoutPattern != LAYOUT_PATTERN.GROUPMATRIX)
                {

                    // For merged patterns, the merged block's position is 1-based and its top-left
                    // cell fills slot 0; every cell outside the block then fills slots 1, 2, ...
                    // in row-major order. For a 3x3 grid with a 2x2 block at row 1, column 1, slot
                    // 0 takes (0,0) and slots 1 to 5 take (0,2), (1,2), (2,0), (2,1) and (2,2).
                    int nMRow = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedRow;
                    int nMCol = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedCol;
                    int nMRowSpan = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedRowSpan;
                    int nMColSpan = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedColSpan;
                    MLTile mltile = new MLTile();

                    uint tileIndex = 1;
                    mltile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(nMRow - 1, nMCol - 1);
                    gbeforeOnpatternLayout.m_arrCamUuid[tileIndex - 1] = mltile.CamUuid;
                    for (int row = 0; row < MonitorLayoutView.ucspread_MonitorLayout.g_nMLRow; row++)
                    {
                        for (int col = 0; col < MonitorLayoutView.ucspread_MonitorLayout.g_nMLCol; col++)
                        {
                            mltile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(row, col);
                            // Cells inside the merged block are skipped because the block already
                            // filled slot 0.
                            if (row >= nMRow - 1 && row <= (nMRow - 1 + nMRowSpan - 1) && col >= nMCol - 1 && col <= (nMCol - 1 + nMColSpan - 1))
                            {

                            }
                            else
                            {
                                gbeforeOnpatternLayout.m_arrCamUuid[tileIndex] = mltile.CamUuid;
                                tileIndex++;
                            }

                        }
                    }

                }
                else if (LayoutPattern == LAYOUT_PATTERN.GROUPMATRIX)
                {
                    int nMRow = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedRow;
                    int nMCol = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedCol;
                    int nMRowSpan = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedRowSpan;
                    int nMColSpan = MonitorLayoutView.ucspread_MonitorLayout.g_nMergedColSpan;
                    MLTile mltile = new MLTile();

                    uint tileIndex = 1;
                    // GROUPMATRIX uses a fixed shape: slot 0 comes from cell (0,0), slot 1 from
                    // cell (0,2), and then every cell from row 2 onward in row-major order; the
                    // pre-increment puts the first of those in slot 2.
                    mltile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(0, 0);
                    gbeforeOnpatternLayout.m_arrCamUuid[tileIndex - 1] = mltile.CamUuid;
                    mltile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(0, 2);
                    gbeforeOnpatternLayout.m_arrCamUuid[tileIndex] = mltile.CamUuid;
                    for (int row = 2; row < MonitorLayoutView.ucspread_MonitorLayout.g_nMLRow; row++)
                    {
                        for (int col = 0; col < MonitorLayoutView.ucspread_MonitorLayout.g_nMLCol; col++)
                        {
                            mltile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(row, col);
                            gbeforeOnpatternLayout.m_arrCamUuid[++tileIndex] = mltile.CamUuid;
                        }
                    }
                }

                //텅빈 뷰 작성
                Layout clickedChannelLayout = new Layout();
                // clickedChannelLayout refers to MLCureentLayout itself, so the edits below change
                // that object: slot 0 receives the clicked camera, and pattern NONE makes the
                // spread draw a single tile.
                clickedChannelLayout = MLCureentLayout;
                clickedChannelLayout.m_arrCamUuid[0] = clickMLTile.CamUuid;
                clickedChannelLayout.m_nPattern = LAYOUT_PATTERN.NONE;
                MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(clickedChannelLayout);
                // Stores the result of DeepCopy rather than the object shown, unlike the restore
                // branch, which stores gbeforeOnpatternLayout itself.
                ucspread.LayoutDoubleclicked_MonitorLayout = clickedChannelLayout.DeepCopy();
                bOnePatternMode = true;
                // Setting LayoutPattern to NONE is what lets the next double-click take the
                // restore branch below.
                LayoutPattern = LAYOUT_PATTERN.NONE;
                layout = clickedChannelLayout;
                ucspread.bMonitorchangedMode = true;


                VideoWall vw = ucSelectedWallDevice.DeepCopy();
                VideoWall updatedVW = dataCenter.SelectItem(CHANNEL_TYPE.WALL, vw.Uuid) as VideoWall;

                // SVM decoders get a full-screen request for the clicked cell and camera with the
                // first flag true, and the restore branch sends the same call with it false.
                // RS232_ADDSVR decoders redraw the view locally instead, and other decoder types
                // send nothing.
                if (wallMonitorTileTag.nDecoderType == DECODER_TYPE.SVM)
                {
                    systemManager.SVMC_SetVmdFullScreen(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, wallMonitorTileTag.nWallMonitorIndex, clickMLTile.nCellIndex, clickMLTile.CamUuid, true, false);
                }
                else if (wallMonitorTileTag.nDecoderType == DECODER_TYPE.RS232_ADDSVR)//PIDS : RS232 = Camera,  ADD_SVR = Relay //탑뷰 그려줌.
                {
                    MonitorLayoutView_DisplayMonitorLayout(true);
                }

                // While one channel is shown, the editor's buttons and Assign/Unassign are
                // disabled; the restore branch can enable them again.
                MonitorLayoutView.ChangeAllButtonStatus(false);

                buttonAssign.IsEnabled = false;
                buttonUnassign.IsEnabled = false;
                MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern = LayoutPattern;

            }
            else if (bOnePatternMode && MLCureentLayout.m_nPattern != LAYOUT_PATTERN.NONE && LayoutPattern == LAYOUT_PATTERN.NONE)
            {
                // The layout is rebuilt from gbeforeOnpatternLayout, which holds the cameras saved
                // on entry. Any other combination, such as single-channel mode with LayoutPattern
                // not NONE, falls through and does nothing.
                MLTile clickMLTile = MonitorLayoutView.ucspread_MonitorLayout.GetSelectedMLTileTag();
                //원패턴 --> 온패턴 전이 상황

                LayoutPattern = MLCureentLayout.m_nPattern; //원패턴에서 온패턴 변환시키기
                MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(gbeforeOnpatternLayout);
                // Unlike the entering branch, this stores the saved object itself, not a copy.
                ucspread.LayoutDoubleclicked_MonitorLayout = gbeforeOnpatternLayout;
                bOnePatternMode = false;
                MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern = gbeforeOnpatternLayout.m_nPattern;
                layout = gbeforeOnpatternLayout;
                ucspread.bMonitorchangedMode = true;

                VideoWall vw = ucSelectedWallDevice.DeepCopy();
                VideoWall updatedVW = dataCenter.SelectItem(CHANNEL_TYPE.WALL, vw.Uuid) as VideoWall;
                // The wall is looked up only to check that it still exists in the data center
                // before any request is sent.
                if (updatedVW != null)
                {
                    if (wallMonitorTileTag.nDecoderType != DECODER_TYPE.RS232_ADDSVR)//PIDS : RS232 = Camera,  ADD_SVR = Relay
                    {
                        // The full-screen release is sent for the first slot holding the clicked
                        // camera, numbered 1-based as arrIndex + 1, so a camera found at index 2
                        // is sent as cell 3; if no slot holds it, nothing is sent.
                        for (int arrIndex = 0; arrIndex < gbeforeOnpatternLayout.m_arrCamUuid.Count(); arrIndex++)
                        {
                            if (gbeforeOnpatternLayout.m_arrCamUuid[arrIndex] == clickMLTile.CamUuid)
                            {
                                systemManager.SVMC_SetVmdFullScreen(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, wallMonitorTileTag.nWallMonitorIndex, Convert.ToUInt32(arrIndex + 1), clickMLTile.CamUuid, false, false);
                                break;
                            }
                        }
                    }
                    else
                    {
                        MonitorLayoutView_DisplayMonitorLayout(false);
                    }
                }


                // For a locked tile, every button stays disabled as the entering branch left it.
                if (!wallMonitorTileTag.bCellLocked)
                {
                    MonitorLayoutView.ChangeButtonEnabledStatus(wallMonitorTileTag);
                    if (wallMonitorTileTag.DecoderUuid != Guid.Empty
                        && wallMonitorTileTag.nItemType != MONITOR_ITEM_TYPE.VIEWER_FREE
                        && wallMonitorTileTag.nItemType != MONITOR_ITEM_TYPE.VIEWER_ZOOM
                        && wallMonitorTileTag.nItemType != MONITOR_ITEM_TYPE.PLANAR
                        && wallMonitorTileTag.nScreenMode != SCREEN_MODE.MULTI_SCREEN
                        && wallMonitorTileTag.nScreenMode != SCREEN_MODE.MULTI_MONITOR)
                    {
                        buttonAssign.IsEnabled = true;
                        buttonUnassign.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the layout tree from data-center items, then applies the sort chosen in the UI
        /// and refreshes bolding. Returns at once while dataCenter is null.
        /// </summary>
        public void RefreshLayoutTreeView(string filterWord = "")
        {
            if (dataCenter == null)
                return;

            // DateTime ticks are 100 ns, so dividing the difference by 10,000,000 below gives
            // seconds.
            long beginTime = DateTime.Now.Ticks;

            #region [ 원본 ]


            List<BaseObj> objs = dataCenter.SelectAllItems();

            //Layout 과 Site 만 여기에...
            objs.RemoveAll(x => x.GetType() != typeof(Layout) && x.GetType() != typeof(Site) && x.GetType() != typeof(UserGroup));
            //Layout 중 Playback 타입은 뺀다.
            objs.RemoveAll(x => (x.GetType() == typeof(Layout) && ((Layout)x).m_nLayoutType == LAYOUT_TYPE.PLAYBACK));

            // The trimmed filter is matched with string.Contains, which is case-sensitive. Sites
            // are filtered too, and a layout whose site is removed is left out of the tree because
            // nothing claims it as a child.
            filterWord = filterWord.Trim();
            if(filterWord != "")
            {
                objs.RemoveAll(y => (y.Name.Contains(filterWord) == false));
            }

            List<CommonLib.Channels.BaseConfig> listGroup = dataCenter.SelectItemList(CONFIGURATION_TYPE.ROLE_PRIVILEGE, "list") as List<CommonLib.Channels.BaseConfig>;
            // Only the first role-privilege group's layout table decides which items remain. When
            // the list is null, Layouts is not rebuilt, but the sort and bolding below still run.
            if (listGroup != null)
            {
                //우선 List 에서 첫 번째 유저를 꺼내서 처리한다.
                UserGroup tempGroup = listGroup[0] as UserGroup;
                if (tempGroup != null)
                {
                    LayoutTable layoutAssignTable = dataCenter.GetLayoutTable(tempGroup.Uuid);
                    if (layoutAssignTable != null)
                    {
                        //AssignTable 에 맞는 것만 남깁니다.
                        objs.RemoveAll(x => layoutAssignTable.GetNode(x.Uuid) == null);

                        // Each remaining layout takes its parent from its assignment-table node,
                        // which decides where it is placed in the tree.
                        foreach (BaseObj obj in objs)
                        {
                            if (obj.GetType() == typeof(Layout))
                            {
                                LayoutTable.LayoutNode node = layoutAssignTable.GetNode(obj.Uuid);
                                if (node != null)
                                {
                                    obj.ParentUuid = node.m_parentUuid;
                                }
                            }
                        }
                    }
                }
                Layouts = SortUnitListAsUnitModelsForLayoutTree(objs, rootItem);

                long endTime = DateTime.Now.Ticks;
                LogManager.OutputDebugString("VMM.LayoutManagement.RefreshLayoutTreeView() - !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!레이아웃 그리는데 걸린 시간은? " + ((endTime - beginTime) / 10000000.0).ToString() + "초");
            }
            #endregion

            if (treeviewMonitorLayout != null && treeviewMonitorLayout.Items != null)
            {
                treeviewMonitorLayout.Items.SortDescriptions.Clear();
                // Combobox index 0 sorts by Name and any other index by CreateTime; a checked
                // layoutSearchButton sorts ascending, and unchecked or null sorts descending.
                treeviewMonitorLayout.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(layoutSearchOrderingCombobox.SelectedIndex == 0 ? "Name" : "CreateTime", layoutSearchButton.IsChecked == true ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending));
                treeviewMonitorLayout.Items.Refresh();
            }

            Bolding(null);
        }

        /// <summary>
        /// Links models to parents by UUID and returns rootItem.Children, which gets only layouts
        /// whose parent is the management server. Sites get child collections and layoutDictionary
        /// entries here but are not added to rootItem.Children.
        /// </summary>
        public ObservableCollection<EnhancedTreeViewItem> SortUnitListAsUnitModelsForLayoutTree(IEnumerable<BaseObj> objs, EnhancedTreeViewItem rootItem)
        {
            //Link Parent UUID
            Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>> DepthDictionary = new Dictionary<Guid, ObservableCollection<EnhancedTreeViewItem>>();
            // Both collections are cleared first, so each call replaces the previous tree and
            // lookup table.
            rootItem.Children.Clear();
            layoutDictionary.Clear();

            #region 기본 Dictionary 작성
            ManagementServer mgmtSvr = dataCenter.GetMGMTServer();
            // Maps the management server's UUID to rootItem, so a lookup by a top-level layout's
            // parent reaches the root.
            layoutDictionary.Add(mgmtSvr.Uuid, rootItem);

            //*************************
            //Sorting Occurs On Here
            //*************************
            //The following << types >> are allowed in the sort result
            //Site
            //Layout
            //Camera
            //Sensor
            //Relay

            var allowedTypes = objs.OrderBy(e =>
                e.GetType() == typeof(CommonLib.Channels.Site) ? 0 :
                e.GetType() == typeof(CommonLib.Channels.Layout) ? 1 :
                e.GetType() == typeof(CommonLib.Channels.Camera) ||
                e.GetType() == typeof(CommonLib.Channels.Sensor) ||
                e.GetType() == typeof(CommonLib.Channels.Relay) ? 2 : 3)
                .Where(e => e.GetType() == typeof(CommonLib.Channels.Site) ||
                       e.GetType() == typeof(CommonLib.Channels.Layout) ||
                       e.GetType() == typeof(CommonLib.Channels.Camera) ||
                       e.GetType() == typeof(CommonLib.Channels.Sensor) ||
                       e.GetType() == typeof(CommonLib.Channels.Relay))
                       .Select(e => new UnitModel(e));

            // OrderBy is stable, so sites come first, then layouts, then cameras, sensors and
            // relays, each group keeping its input order; the Where drops every other type,
            // including UserGroup.
            List<UnitModel> unitModels = allowedTypes.ToList<UnitModel>();

            //* 기본 Dictionary 작성

            for (int i = 0; i < unitModels.Count; i++)
            {
                UnitModel model = unitModels[i];

                // Sites only register in layoutDictionary here; a repeated UUID replaces the
                // earlier entry, so the last model with that UUID wins.
                if (model.UnitType == typeof(CommonLib.Channels.Site))
                {
                    if (layoutDictionary.ContainsKey(model.Uuid))
                    {
                        layoutDictionary.Remove(model.Uuid);
                        layoutDictionary.Add(model.Uuid, model);
                    }
                    else
                    {
                        layoutDictionary.Add(model.Uuid, model);
                    }
                }
                else if (model.UnitType == typeof(CommonLib.Channels.Layout))
                {
                    if (model.ParentUuid == mgmtSvr.Uuid)
                    {
                        // With UID display on, the layout UUID is appended in parentheses. With it
                        // off, everything from the first '(' is cut, which removes an appended
                        // UUID but also any parenthesis in the real name, so "Lobby(2F)" becomes
                        // "Lobby".
                        if (App.GetUseUID())
                        {
                            model.Name = model.Name + "(" + model.Uuid.ToString() + ")";
                        }
                        else
                        {
                            model.Name = model.Name.Split('(')[0];
                        }
                        rootItem.Children.Add(model);
                        model.Parent = rootItem;

                    }
                    else
                    {
                        // Layouts under any other parent are grouped by parent UUID until the
                        // second pass finds that parent.
                        if (!DepthDictionary.ContainsKey(model.ParentUuid))
                        {
                            DepthDictionary[model.ParentUuid] = new ObservableCollection<EnhancedTreeViewItem>();
                        }

                        if (App.GetUseUID())
                        {
                            model.Name = model.Name + "(" + model.Uuid.ToString() + ")";
                        }
                        else
                        {
                            model.Name = model.Name.Split('(')[0];
                        }
                        DepthDictionary[model.ParentUuid].Add(model);
                    }

                    if (layoutDictionary.ContainsKey(model.Uuid))
                    {
                        layoutDictionary.Remove(model.Uuid);
                        layoutDictionary.Add(model.Uuid, model);
                    }
                    else
                    {
                        layoutDictionary.Add(model.Uuid, model);
                    }
                }
            }

            for (int i = 0; i < unitModels.Count; i++)
            {
                UnitModel model = unitModels[i];

                // Every non-layout node is disabled, so only layout nodes keep IsEnabled.
                if (model.UnitType != typeof(CommonLib.Channels.Layout)) model.IsEnabled = false;

                // A model whose UUID owns a group takes that collection as its children and
                // becomes each child's Parent, and the entry is removed. A group whose parent is
                // not among the models is never attached.
                if (DepthDictionary.ContainsKey(model.Uuid))
                {
                    model.Children = DepthDictionary[model.Uuid];

                    for (int u = 0; u < model.Children.Count; u++)
                    {
                        UnitModel childModel = (UnitModel)model.Children[u];
                        childModel.Parent = model;
                    }

                    DepthDictionary.Remove(model.Uuid);
                }
                else
                {
                    // Models without a group get an empty collection rather than null.
                    model.Children = new ObservableCollection<EnhancedTreeViewItem>();
                }
            }
            #endregion

            return rootItem.Children;
        }

        /// <summary>
        /// Rebuilds the device tree from the data center, filtered either by search text or by the
        /// cameras used on the selected wall, then applies the search filter to the result.
        /// </summary>
        public void RefreshCameraTreeView()
        {
            LogManager.OutputDebugString("[성능측정] RefreshCameraTreeView 시작 : " + DateTime.Now.Ticks);
            long beginTime = DateTime.Now.Ticks;

            List<BaseObj> objs = dataCenter.SelectAllItems();
            // AllItems refers to the same list as objs, so the RemoveAll calls below also shrink
            // what is passed to SortUnitListAsUnitModel.
            IEnumerable<BaseObj> AllItems = objs;

            #region RowBase

            List<System.Type> allowedTypes = new List<System.Type>() { typeof(FederationEventInfo), typeof(Site), typeof(Recorder), typeof(Camera), typeof(Sensor), typeof(Relay) };

            if (cameraSearchAllRadioButton.IsChecked == true)
            {
                // In all-devices mode, every item whose name lacks the trimmed search text is
                // removed, including sites and recorders.
                objs.RemoveAll(y => y.Name.Contains(cameraSearchTextbox.Text.Trim()) == false);
            }
            else if (cameraSearchAllRadioButton.IsChecked == false)
            {
                // In wall mode, only cameras placed in the monitor layouts of the selected wall
                // remain.
                VideoWall vw = dataCenter.GetSelectedWall() as VideoWall;
                if (vw != null)
                {
                    List<BaseObj> lstLayout = dataCenter.SelectAllItemsOfWall(vw.Uuid);
                    if (lstLayout != null)
                    {
                        //(2) Generate Dictionary<typeuuid, CameraUnit>
                        Dictionary<Guid, WallLayout.WallLayoutItem> dicLayout = new Dictionary<Guid, WallLayout.WallLayoutItem>();
                        foreach (BaseObj objItem in lstLayout)
                        {
                            if (objItem.GetType() == typeof(WallLayout))
                            {
                                foreach (WallLayout.WallLayoutItem layoutItem in ((WallLayout)objItem).m_lstWallLayoutItem)
                                {
                                    // Empty and repeated monitor item UUIDs are skipped, so each
                                    // monitor layout is collected once even when several wall
                                    // layouts use it.
                                    if (layoutItem.m_MonitorItemUuid == Guid.Empty || dicLayout.ContainsKey(layoutItem.m_MonitorItemUuid))
                                        continue;

                                    dicLayout.Add(layoutItem.m_MonitorItemUuid, layoutItem);
                                }
                            }
                        }
                        //(3) Generate Dictionary<CameraUuid, CameraUnit>
                        Dictionary<Guid, WallLayout.WallLayoutItem> lstCameraUnit = new Dictionary<Guid, WallLayout.WallLayoutItem>();
                        Dictionary<Guid, BaseConfig> layoutDic = dataCenter.SelectItemList(CONFIGURATION_TYPE.MONITOR_LAYOUT, "dictionary") as Dictionary<Guid, BaseConfig>;
                        foreach (KeyValuePair<Guid, WallLayout.WallLayoutItem> keyValue in dicLayout)
                        {
                            // Only monitor items found in the MONITOR_LAYOUT dictionary
                            // contribute. Each non-empty camera in their first MAX_SCREEN_TILE_NUM
                            // slots maps to the first wall layout item that uses it.
                            if (layoutDic.ContainsKey(keyValue.Key))
                            {
                                //카메라 깔려 있으면
                                for (int i = 0; i < DEF_VALUE.MAX_SCREEN_TILE_NUM; i++)
                                {
                                    if (((Layout)layoutDic[keyValue.Key]).m_arrCamUuid[i] != Guid.Empty && !lstCameraUnit.ContainsKey(((Layout)layoutDic[keyValue.Key]).m_arrCamUuid[i]))
                                    {
                                        lstCameraUnit.Add(((Layout)layoutDic[keyValue.Key]).m_arrCamUuid[i], keyValue.Value);
                                    }
                                }
                            }
                        }

                        //전체지우기, 완료...(4)
                        objs.RemoveAll(key => (lstCameraUnit.ContainsKey(key.Uuid) == false));
                        objs.RemoveAll(key => key.GetType() == typeof(Recorder));

                    }
                }
            }
            else
            {
                // When IsChecked is null, it is set to true, and this call leaves objs unfiltered.
                cameraSearchAllRadioButton.IsChecked = true;
            }

            // The old collection is cleared before the field is replaced by a new one from
            // SortUnitListAsUnitModel.
            DeviceTreeItemCollection.Clear();
            DeviceTreeItemCollection = SortUnitListAsUnitModel(AllItems, allowedTypes);

            SearchCameraTreeFiltering(cameraSearchTextbox.Text);
            #endregion

            LogManager.OutputDebugString("[성능측정] RefreshCameraTreeView 완료 : " + DateTime.Now.Ticks);

            long endTime = DateTime.Now.Ticks;
            LogManager.OutputDebugString("VMM.LayoutManagement.RefreshCameraTreeView() - !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!카메라 트리 그리는데 걸린 시간은? " + ((endTime - beginTime) / 10000000.0).ToString() + "초");
        }
    }
}
