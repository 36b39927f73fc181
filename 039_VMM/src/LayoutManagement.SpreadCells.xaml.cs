/*
 * Handles the grid events of the layout management control. It builds the wall layout grid for the
 * selected wall device, and it fills the info panel and the monitor layout view when wall or
 * monitor layout cells are clicked. It also sends changed tiles to the physical monitors through
 * systemManager.SVMC_ShowMonitorLayout. The handlers share several pieces of state:
 * ucSelectedWallDevice, selectedWallLayoutNodeItem, the previously selected cell in
 * nbeforeSelectedNaviRow/Col, and the ucspread.bMonitorchangedMode flag. Every lookup goes through
 * dataCenter.SelectItem and is null-checked before use. ucspread_InitSpread needs
 * ucSelectedWallDevice set, and it sets binitspread only when it reaches its end.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using DllDataMan;

using CommonLib;
using CommonLib.Channels;
using VMM.Model;
using VMM.ViewModel;

namespace VMM
{
    /// <summary>
    /// Interaction logic for LayoutManagement.xaml
    /// </summary>
    public partial class LayoutManagement : UserControl
    {
        /// <summary>
        /// Builds the wall layout grid for the selected wall device. When a layout node is
        /// selected, the grid comes from the stored layout. With no node selected, it first tries
        /// to build a grid from the device alone, and if that fails it falls back to an unassigned
        /// grid. In every branch that builds a grid, the New Wall Layout button is enabled only
        /// when at least one wall monitor has a decoder assigned. Otherwise a warning dialog is
        /// shown.
        /// </summary>
        private void ucspread_InitSpread()
        {
            // With no wall device there is nothing to build, and binitspread stays as it was.
            if (ucSelectedWallDevice == null) return;

            CommonLib.Language language = CommonLib.Language.GetInstance();

            if (WallLayoutNodeCollection.Count > 0 && selectedWallLayoutNodeItem != null)
            {
                // The layout is fetched from dataCenter by the node's Uuid, so the grid is built
                // from the stored copy rather than from the node's own object.
                WallLayout selectedwallLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.WALLLAYOUT, selectedWallLayoutNodeItem.wallLayout.Uuid) as WallLayout;

                if (selectedwallLayout == null)
                {
                    // A selected node whose layout is no longer stored gets an empty grid. The
                    // early return skips the binitspread assignment at the end.
                    ucspread.ClearAllCell();
                    return;
                }

                ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SPREAD, ucSelectedWallDevice, selectedwallLayout);
                showhideWallLayoutButton(true);

                // Find returns the first wall monitor with a non-empty decoder Uuid, or null if
                // none has one.
                WallMonitor wm = ucSelectedWallDevice.m_lstWallMonitor.Find(wallmonitor => wallmonitor.m_DecoderUuid != Guid.Empty);
                // wall layout의 월모니터중에 Wall Monitor Channel에 assign된 디코더 모니터가 있을 경우 New Wall Layout 버튼을 비두른 등록을 한다.
                if (wm != null)
                {
                    buttonNewWallLayout.IsEnabled = true;
                }
                else
                {
                    // Delete is enabled after the hide call, so whatever that call does to it, the
                    // user can still remove a layout whose wall has no decoder monitors.
                    showhideWallLayoutButton(false);
                    buttonNewWallLayout.IsEnabled = false;
                    buttonDeleteWallLayout.IsEnabled = true;
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_ASSIGN_DECODERMONITOR"), this);
                }
            }
            else
            {
                // A false return means no wall layout grid could be built for the device without a
                // layout. The fallback grid then uses the device's m_nRow by m_nColumn, cast to
                // int.
                if (ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SPREAD, ucSelectedWallDevice, null) == false)
                {
                    ucspread.MakeSpreadTable(SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD, ucSelectedWallDevice, (int)ucSelectedWallDevice.m_nRow, (int)ucSelectedWallDevice.m_nColumn);

                    showhideWallLayoutButton(false);

                    WallMonitor wm = ucSelectedWallDevice.m_lstWallMonitor.Find(wallmonitor => wallmonitor.m_DecoderUuid != Guid.Empty);
                    // wall layout의 월모니터중에 Wall Monitor Channel에 assign된 디코더 모니터가 있을 경우 New Wall Layout 버튼을 비두른 등록을 한다.
                    if (wm != null)
                    {
                        buttonNewWallLayout.IsEnabled = true;
                    }
                    else
                    {
                        buttonNewWallLayout.IsEnabled = false;
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_ASSIGN_DECODERMONITOR"), this);
                    }
                }
                else
                {
                    showhideWallLayoutButton(true);
                }
            }
            // Reached only by paths that built or cleared a grid without returning early.
            binitspread = true;
        }

        #region Monitor Layout View 부분
        /// <summary>
        /// 왼쪽의 Wall Layout Spread의 Cell이 클릭될 때 호출되는 함수이다.
        /// 클릭시 오른쪽 View에 Spread Table을 생성해 주고 좌측의 Monitor Layout을 변경시킨다.
        /// </summary>
        /// <param name="mlTile"></param>
        void ucspread_WallLayout_WallLayoutCellClick(MonitorTile mlTile)
        {
            // Before switching to the clicked tile, the previously selected tile
            // (nbeforeSelectedNaviRow/Col) is re-sent to its monitor, but only when the wall is in
            // NORMAL mode. An unsaved camera group (empty LayoutItemUuid) is sent as a full
            // MonitorLayoutInfoEx under the temporary camera group Uuid. Any other tile is sent by
            // its item type and layout Uuid.
            MonitorTile beforeTile = ucspread.GetMonitorTileTag(nbeforeSelectedNaviRow, nbeforeSelectedNaviCol);

            VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, ucSelectedWallDevice.Uuid) as VideoWall;
            // Monitor 쪽으로 monitor Layout pattern을 보낸다.
            if (beforeTile != null && vw != null && vw.m_LastWallModeType == WALLMODE.NORMAL)
            {
                // camera group 인 경우 분기해서 모위터로 변경시켜 주어야 한다.
                if (beforeTile.LayoutItemUuid == System.Guid.Empty && beforeTile.nLayoutType == LAYOUT_TYPE.CAMERAGROUP)
                {
                    // The info carries the tile's pattern, wall monitor index and camera array.
                    // The camera Uuids are copied into item.m_arrCamUuid starting at index 0.
                    MonitorLayoutInfoEx item = new MonitorLayoutInfoEx();
                    item.m_nPattern = beforeTile.nLayoutPattern;
                    item.m_nMonitorIndex = beforeTile.nWallMonitorIndex;
                    item.m_nMonitorItemType = MONITOR_ITEM_TYPE.MONITORLAYOUT;
                    item.m_MonitorItemUuid = DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;
                    beforeTile.layoutCameraGroup.m_arrCamUuid.CopyTo(item.m_arrCamUuid, 0);
                    systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid,
                                                         ucSelectedWallDevice.Uuid,
                                                         selectedWallLayoutNodeItem.wallLayout.Uuid,
                                                         item);
                }
                else
                {
                    systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid,
                                                         ucSelectedWallDevice.Uuid,
                                                         beforeTile.nWallMonitorIndex,
                                                         beforeTile.nItemType,
                                                         beforeTile.LayoutItemUuid);
                }
            }

            // The flag brackets the view setup below: it is set here and cleared at the end of the
            // block, once the monitor layout view has been shown.
            m_bIsNewMLEditing = true;

            if (m_bIsNewMLEditing)
            {
                // Wall Layout Spread를 읽는다.
                CameraWallLayout cwLayout = ucspread.ReadWallLayout(selectedWallLayoutNodeItem.wallLayout, ucSelectedWallDevice);

                // Monitor Layout을 Setting하고 Monitor Layout View를 Visible 한다.
                MonitorTile mTile = mlTile;
                // GPIO relay, credence tag and secondary console tiles carry no monitor layout.
                // The method leaves here, after the previous tile has already been re-sent but
                // before the view becomes visible.
                if (mTile.nItemType == MONITOR_ITEM_TYPE.GPIORELAY ||
                    mTile.nItemType == MONITOR_ITEM_TYPE.CREDENCETAG ||
                    mTile.nItemType == MONITOR_ITEM_TYPE.SECONDARYCOSOLE)
                {
                    return;
                }

                gWallLayoutView.Visibility = Visibility.Visible;
                // The lock state is read from the cell selected in the view's own wall grid, not
                // from mlTile's row and column.
                mTile.bCellLocked = ucspread.GetCellLock(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);

                // 클릭된 Cell을 읽어서 Monitor Layout Info에 셋팅해야 함.
                if (mTile.bCellLocked ||
                    mlTile.DecoderUuid == Guid.Empty ||
                    mlTile.nItemType == MONITOR_ITEM_TYPE.GPIORELAY ||
                    mlTile.nItemType == MONITOR_ITEM_TYPE.CREDENCETAG ||
                    mlTile.nItemType == MONITOR_ITEM_TYPE.SECONDARYCOSOLE ||
                    mlTile.nScreenMode == SCREEN_MODE.FULL_SCREEN ||
                    mlTile.nScreenMode == SCREEN_MODE.LIVE_AUTO_ZOOM_ON)
                {
                    // Assign and Unassign stay disabled when the cell is locked, has no decoder,
                    // is a special item type, or is in full screen or live auto zoom mode.
                    buttonAssign.IsEnabled = false;
                    buttonUnassign.IsEnabled = false;
                }
                else
                {
                    buttonAssign.IsEnabled = true;
                    buttonUnassign.IsEnabled = true;
                }
                // Set before ShowMonitorLayoutView so the view is built with the grid in changed
                // mode.
                ucspread.bMonitorchangedMode = true;

                // Monitor Layout View의 Monitor Layout을 Moniotr Layout Info에 Setting
                MonitorLayoutView.ucspread_MonitorLayout.ClearSelectedCell();
                // The view receives the wall layout read from the grid, the clicked cell's row and
                // column, and CELLDOUBLECLICK as the build type.
                MonitorLayoutView.ShowMonitorLayoutView(selectedWallLayoutNodeItem.wallLayout,
                                                        mTile, cwLayout,
                                                        (int)mlTile.nRow, (int)mlTile.nColumn,
                                                        MAKEMONITORTYPE.CELLDOUBLECLICK);

                // Camera정보 외에는 초기화
                nbeforeSelectedNaviRow = (int)mlTile.nRow;
                // Remembered so the next click can re-send this tile to its monitor before moving
                // on.
                nbeforeSelectedNaviCol = (int)mlTile.nColumn;

                // Only the camera info text is cleared here. The other fields were just set by
                // ShowMonitorLayoutView.
                MonitorLayoutView.textCameraInfo.Text = "";

                m_bIsNewMLEditing = false;
                beforeTile = ucspread.GetMonitorTileTag((int)mlTile.nRow, (int)mlTile.nColumn);
            }
            else
            {
                beforeTile = ucspread.GetMonitorTileTag(nbeforeSelectedNaviRow, nbeforeSelectedNaviCol);
            }

            // Monitor Index Cell이 선택되거나 Normal상태가 아니면 zoom 하지 않음.
            if (mlTile.nItemType == MONITOR_ITEM_TYPE.NONE)
            { }
            else if (mlTile.nItemType == MONITOR_ITEM_TYPE.GPIORELAY ||
                     mlTile.nItemType == MONITOR_ITEM_TYPE.CREDENCETAG ||
                     mlTile.nItemType == MONITOR_ITEM_TYPE.SECONDARYCOSOLE)
            {
                // monitor layout spread의 선택을 초기화
                MonitorLayoutView.ucspread_WallLayout.ClearSelectedCell();
                // For special tiles, the selection is moved back to the previously selected cell
                // with a gray selection color. That cell is painted light blue only when both
                // stored indexes are above zero.
                MonitorLayoutView.ucspread_WallLayout.m_fpSpreadWall.Sheets[0].RemoveSelection((int)mlTile.nRow, (int)mlTile.nColumn, 1, 1);
                MonitorLayoutView.ucspread_WallLayout.m_fpSpreadWall.Sheets[0].SelectionBackColor = System.Drawing.Color.LightGray;

                MonitorLayoutView.ucspread_WallLayout.m_fpSpreadWall.ActiveSheet.AddSelection(nbeforeSelectedNaviRow, nbeforeSelectedNaviCol, 1, 1);
                if (nbeforeSelectedNaviRow > 0 && nbeforeSelectedNaviCol > 0)
                {
                    MonitorLayoutView.ucspread_WallLayout.m_fpSpreadWall.ActiveSheet.Cells[nbeforeSelectedNaviRow, nbeforeSelectedNaviCol].BackColor = System.Drawing.Color.LightBlue;
                }
            }
            else
            {
                // Any other tile becomes the new previous selection, and the selection color
                // returns to light blue.
                nbeforeSelectedNaviRow = (int)mlTile.nRow;
                nbeforeSelectedNaviCol = (int)mlTile.nColumn;
                MonitorLayoutView.ucspread_WallLayout.m_fpSpreadWall.Sheets[0].SelectionBackColor = System.Drawing.Color.LightBlue;

                // A null result means the tile has no saved monitor layout. The view then shows
                // empty name and description fields, and the grid is put into changed mode.
                Layout layout = SelectedMonitorLayout();
                string layoutName = "";
                string layoutDesc = "";

                // Monitor Layout이 Null이면 bChanged를 Setting해줌.
                if (layout == null)
                {
                    AddedLayoutUuid = Guid.Empty;
                    ucspread.bMonitorchangedMode = true;
                    layoutName = "";
                    layoutDesc = "";
                }
                else
                {
                    ucspread.bMonitorchangedMode = false;
                    layoutName = layout.Name;
                    layoutDesc = layout.Description;
                }

                // LiveBox의 경우 Monitorlayout이 single 패턴시 실제 decoder monitor와 연동(workaround)
                if (layout != null && mlTile.nDecoderType == DECODER_TYPE.LIVEBOX && mlTile.strMLName == "")
                { layout.m_nPattern = LAYOUT_PATTERN.PATTERN_2_2_0; }

                // The name and description come from the stored layout after the LiveBox pattern
                // override above, which changes the stored layout object itself.
                MonitorLayoutView.textboxMonitorLayoutName.Text = layoutName;
                MonitorLayoutView.textboxMonitorLayoutDescription.Text = layoutDesc;

                // View상 Camera Info초기화 
                MonitorLayoutView.textCameraInfo.Text = "";

                // Monitor Layout Spread를 초기화하고 Spread를 Make한다.
                MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(layout);

                // 클릭된 Cell의 Lock여부를 설정
                mlTile.bCellLocked = ucspread.GetCellLock((int)mlTile.nRow, (int)mlTile.nColumn);

                // Monitor Layout 복사본 Setting
                if (layout != null)
                {
                    // The view works on the copy returned by DeepCopy. When layout is null,
                    // gLayout keeps whatever value it had before.
                    MonitorLayoutView.gLayout = layout.DeepCopy();
                }

                // Ctrl, Select All, Delete Cell Button의 Enable속성
                MonitorLayoutView.ChangeButtonEnabledStatus(mlTile);

                // Selection된 층을 Current로 select 변경
                ucspread.LayoutDoubleclicked_MonitorLayout = layout;

                // Monitor Layout View의 Monitor Layout Spread를 초기화
                gbeforeOnpatternLayout = layout;
                // Leaves one-pattern mode and records the current layout as the reference for it.
                bOnePatternMode = false;

                // Overrides the value chosen in the layout branch above. Calls in between, such as
                // MakeMonitorLayoutSpreadTable and ChangeButtonEnabledStatus, run while the
                // earlier value is still in place.
                ucspread.bMonitorchangedMode = true;

                // Monitor Layout 선택 Selection clear
                MonitorLayoutView.ucspread_MonitorLayout.ClearSelectedCell();

                // Monitor 선택 화면에서 decoder로 선택한 화면을 전송
                if (vw != null && vw.m_LastWallModeType == WALLMODE.NORMAL)
                { MonitorLayoutView_DisplayMonitorLayout(false); }
            }
        }

        /// <summary>
        /// Wall Layout에서 Cell을 클릭하면 선택된 모니터의 정보를 표시한다.
        /// </summary>
        /// <param name="mlTile"></param>
        void ucspread_WallLayoutCellClick(MonitorTile mlTile)
        {
            // Fills the info panel for a clicked wall cell: monitor number, layout name, source,
            // camera count, decoder monitor name and pattern icon. It ends by deciding whether the
            // source combo can be edited.
            this.textblockMonitorNumber.Text = mlTile.nWallMonitorIndex.ToString();

            this.textblockMonitorLayoutName.Text = mlTile.strMLName;
            if (mlTile.nLayoutType == LAYOUT_TYPE.UNASSIGNED)
            {
                this.textblockMonitorLayoutName.Text = mlTile.strMLName;
            }
            else if (mlTile.nLayoutType == LAYOUT_TYPE.LOAD_LAYOUT)
            {
                this.textblockMonitorLayoutName.Text = mlTile.strMLName;
            }
            else if (mlTile.nLayoutType == LAYOUT_TYPE.CAMERAGROUP)
            {
                this.textblockMonitorLayoutName.Text = mlTile.strMLName;
            }

            // A source index of 0 means no source, and the combo is cleared with SelectedIndex -1.
            // Otherwise the item is chosen by its display string, such as "3. Lobby" for index 3,
            // so the string must match an entry in the combo exactly.
            if (mlTile.nSourceIndex != 0)
            {
                if (mlTile.nDeviceType == SVM_DEVICE_TYPE.LIVE_BOX)
                {
                    // For LiveBox devices the source label uses the tile's strMLName, and the
                    // layout name field is blanked with a single space.
                    this.textblockMonitorLayoutName.Text = " ";
                    this.comboboxSourceNumber.SelectedItem = mlTile.nSourceIndex.ToString() + ". " + mlTile.strMLName;
                }
                else
                {
                    if (ucSelectedWallDevice != null)
                    {
                        VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, ucSelectedWallDevice.Uuid) as VideoWall;

                        if (vw != null)
                        {
                            // The source index is matched against the wall monitors' indexes to
                            // fetch the source name. When no monitor matches, only "N. " is used.
                            WallMonitor wallmonitor = vw.m_lstWallMonitor.Find(item => item.nWallMonitorIndex == (int)mlTile.nSourceIndex);
                            if (wallmonitor != null)
                            {
                                this.comboboxSourceNumber.SelectedItem = mlTile.nSourceIndex.ToString() + ". " + wallmonitor.m_strSourceName;
                            }
                            else
                            {
                                this.comboboxSourceNumber.SelectedItem = mlTile.nSourceIndex.ToString() + ". ";
                            }
                        }
                    }
                    else
                    {
                        this.comboboxSourceNumber.SelectedItem = mlTile.nSourceIndex.ToString() + ". ";
                    }
                }
            }
            else
            {
                this.comboboxSourceNumber.SelectedIndex = -1;
            }

            Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, mlTile.LayoutItemUuid) as Layout;
            if (layout != null)
            {
                // Counts the non-empty camera slots. For example, slots {A, empty, B, empty} give
                // "2". A tile without a stored layout shows an empty count.
                int nCount = 0;
                for (int i = 0; i < layout.m_arrCamUuid.Length; i++)
                {
                    if ( layout.m_arrCamUuid[i] != Guid.Empty )
                    {
                        nCount++;
                    }
                }
                this.textblockCameraCount.Text = nCount.ToString();
            }
            else
            {
                this.textblockCameraCount.Text = "";
            }

            textblockMonitorName.Text = "";
            // The decoder monitor is matched by the tile's nMonitorIndex. If the decoder or
            // monitor is not found, the name field stays empty.
            DecoderServer decoder = dataCenter.SelectItem(CHANNEL_TYPE.DECODER, mlTile.DecoderUuid) as DecoderServer;
            if (decoder != null)
            {
                DecoderMonitor decodermontior = decoder.m_lstDecoderMonitor.Find(item => item.nMonitorIndex == mlTile.nMonitorIndex);

                if (decodermontior != null)
                {
                    textblockMonitorName.Text = decodermontior.Name.ToString();
                }
            }

            Uri uri;
            // Maps each layout pattern to its icon resource. Load layout, 99_99_99, PTZ, playback
            // PIP and any unlisted pattern all share the pressed single-tile icon.
            switch (mlTile.nLayoutPattern)
            {
                case LAYOUT_PATTERN.PATTERN_1_1_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_1_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_2_2_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_4_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_3_3_4: uri = new Uri("/VMM;component/Images/icon_layoutIcon_16x9_6_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_3_3_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_9_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_4_4_4: uri = new Uri("/VMM;component/Images/icon_layoutIcon_16x9_12_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_4_4_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_16_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_5_5_4: uri = new Uri("/VMM;component/Images/icon_layoutIcon_16x9_20_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_5_5_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_25_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_6_6_4: uri = new Uri("/VMM;component/Images/icon_layoutIcon_16x9_21_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_6_6_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_36_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_7_7_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_49_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_8_8_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_64_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_1_3_1: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_10_1_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_1_3_2: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_10_2_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_LOAD_LAYOUT: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_1_press.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_1_7_1: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_12_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_1_7_2: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_13_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_3_5_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_17_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_3_7_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_21_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_99_99_99: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_1_press.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_1_1_2: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_6_normal.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_PTZ: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_1_press.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_PLAYBACKPIP: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_1_press.png", UriKind.Relative); break;
                case LAYOUT_PATTERN.PATTERN_1_3_0: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_8_normal.png", UriKind.Relative); break;
                default: uri = new Uri("/VMM;component/Images/icon_layoutIcon_4x3_1_press.png", UriKind.Relative); break;
            }

            // The icon is loaded from the relative pack Uri chosen above.
            imgLayoutIcon.Source = new System.Windows.Media.Imaging.BitmapImage(uri);

            // Source Number ComboBox 활성/비활성
            if (ucSelectedWallDevice != null)
            {
                VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, ucSelectedWallDevice.Uuid) as VideoWall;

                // The source combo is only managed for VIDEOWALL_OUTPUT walls. For other wall
                // types it keeps whatever enabled state it already had.
                if (vw != null && vw.m_nWallType == WALL_TYPE.VIDEOWALL_OUTPUT)
                {
                    // 월모니터의 경우 unlock상태일 경우 Source Number Combo를 활성화 시킨다
                    if (ucspread.GetCellLock((int)mlTile.nRow, (int)mlTile.nColumn) == true)
                    {
                        comboboxSourceNumber.IsEnabled = false;
                    }
                    else 
                    {
                        comboboxSourceNumber.IsEnabled = true;    
                    }

                    // Tile Spot/Monitor Spot 모드에서 사용 중인 월모니터는 Source Number Combo를 비활성화 시킨다
                    if (vw.m_LastWallModeType == WALLMODE.TILESPOT)
                    {
                        // In tile spot mode, a wall monitor listed in the active tile spot's items
                        // is locked out of source changes. If the tile spot is not found, bAdd
                        // stays true and the lock-based state set above is kept.
                        TileSpot tiletspot = dataCenter.SelectItem(CONFIGURATION_TYPE.TILESPOT, vw.m_LastWallModeUuid) as TileSpot;
                        bool bAdd;
                        if (tiletspot != null)
                        {
                            TileSpot.TileSpotItem tileSpotItem = tiletspot.m_lstTileSpotItem.Find(item => ((int)item.m_nWallLayout_Index == mlTile.nWallMonitorIndex));
                            bAdd = (tileSpotItem == null ? true : false);
                        }
                        else
                            bAdd = true;

                        if (bAdd == false)
                        {
                            comboboxSourceNumber.IsEnabled = false;
                        }
                    }
                    else if (vw.m_LastWallModeType == WALLMODE.MONITORSPOT)
                    {
                        MonitorSpot mounitorspot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITORSPOT, vw.m_LastWallModeUuid) as MonitorSpot;
                        if (mounitorspot != null)
                        {
                            // m_strActivMonitor is a comma-separated list of tokens like "L1,L3".
                            // Monitor 3 matches "L3" and disables the combo. Tokens are compared
                            // exactly, so a space after a comma prevents a match.
                            string[] tokens = mounitorspot.m_strActivMonitor.Split(',');
                            foreach (string token in tokens)
                            {
                                if (token == "L" + mlTile.nWallMonitorIndex.ToString())
                                {
                                    comboboxSourceNumber.IsEnabled = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Monitor Layout에서 카메라 Cell을 클릭시 호출되는 함수, 최초 Monitor Layout View에 들어왔다가 Monitor Layout Spread의 Cell을 클릭시 호출됨.
        /// </summary>
        /// <param name="mlTile"></param>
        void ucspread_MonitorLayout_MonitorLayoutCellClick(MLTile mlTile)
        {
            // Shows recorder name, camera name and address for a clicked monitor layout camera
            // cell. An unknown camera or recorder clears the text.
            Camera camera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, mlTile.CamUuid) as Camera;
            if (camera == null)
            {
                MonitorLayoutView.textCameraInfo.Text = "";
                return;
            }

            Recorder recorder = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, camera.ParentUuid) as Recorder;
            if (recorder != null)
            {
                string recorderName = "";
                string cameraName = "";

                // App.GetUseDeviceName chooses between the Name2 and Name fields for both the
                // recorder and the camera.
                if (App.GetUseDeviceName())
                {
                    recorderName = recorder.Name2;
                    cameraName = camera.Name2;
                }
                else
                {
                    recorderName = recorder.Name;
                    cameraName = camera.Name;
                }

                MonitorLayoutView.textCameraInfo.Text = "  Recorder Name :" + recorderName + Environment.NewLine +
                                                        "  Camera Name :" + cameraName + Environment.NewLine +
                                                        "  IP/Port : " + camera.PeerAddress;
            }
            else
            {
                MonitorLayoutView.textCameraInfo.Text = "";
            }
        }

        /// <summary>
        /// 원래의 Monitor Layout을 불러오는 함수
        /// </summary>
        void MonitorLayoutView_LoadOriginalMonitorLayout()
        {
            // Only leaves changed mode. The grid content itself is not reloaded here.
            ucspread.bMonitorchangedMode = false;
        }

        /// <summary>
        /// Returns true and enables Assign and Unassign when the cell selected in the view's wall
        /// grid is unlocked or has no tile. A locked tile disables both buttons and returns false.
        /// </summary>
        bool ucspread_MonitorLayout_CheckCellLock()
        {
            MonitorTile mTile = ucspread.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);

            if (mTile != null && mTile.bCellLocked)
            {
                buttonAssign.IsEnabled = false;
                buttonUnassign.IsEnabled = false;
                return false;
            }
            else
            {
                buttonAssign.IsEnabled = true;
                buttonUnassign.IsEnabled = true;
                return true;
            }
        }


        /// <summary>
        /// A camera dropped onto the monitor layout marks a pattern as selected and the grid as
        /// changed, then displays the updated layout.
        /// </summary>
        void ucspread_MonitorLayout_CameratoMonitorLayoutDrop()
        {
            MonitorLayoutView.IsSelectPattern = true;
            ucspread.bMonitorchangedMode = true;
            MonitorLayoutView_DisplayMonitorLayout(false);
        }

        /// <summary>
        /// When cameras are dropped onto the wall layout, a new modal pattern popup is opened,
        /// centered on the parent window. For example, a window with top 100 and height 800 and a
        /// popup 400 high gives a popup top of 100 + 400 - 200 = 300. Nothing happens for a count
        /// of 0 or less.
        /// </summary>
        void ucspread_CameratoWallLayoutDrop(int nCameraCount)
        {
            if (nCameraCount > 0)
            {
                selectLayout = new LayoutManagementPopupUserControlSelectLayout();
                Window window = FindParentWindow(this);

                if (window != null)
                {
                    selectLayout.Top = window.Top + (window.ActualHeight / 2) - (selectLayout.Height / 2);
                    selectLayout.Left = window.Left + (window.ActualWidth / 2) - (selectLayout.Width / 2);
                }
                else
                {
                    selectLayout.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }

                selectLayout.MonitorLayoutPatternOKClicked += new LayoutManagementPopupUserControlSelectLayout.MonitorLayoutPatternOKClickedEventHandler(selectLayout_MonitorLayoutPatternOKClicked);
                selectLayout.textblockCameraCount.Text = nCameraCount.ToString();

                // The available patterns are restricted before ShowDialog, because ShowDialog
                // blocks until the popup closes.
                SetAvailableLayoutsForDecoder(selectLayout);

                selectLayout.ShowDialog();
            }
        }

        /// <summary>
        /// Only CASTOR decoders restrict the pattern list, using the decoder's m_nTilePatternCap.
        /// For other decoder types, a missing tile, or an unknown decoder, the popup keeps its own
        /// defaults. The tile comes from ucspread's selected cell.
        /// </summary>
        private void SetAvailableLayoutsForDecoder(LayoutManagementPopupUserControlSelectLayout selectLayout)
        {
            if (selectLayout != null)
            {
                MonitorTile monitorTile = ucspread.GetMonitorTileTag(ucspread.iSelectedRow, ucspread.iSelectedColumn);
                if (monitorTile != null && monitorTile.nDecoderType == DECODER_TYPE.CASTOR)
                {
                    DecoderServer decoderServer = dataCenter.SelectItem(CHANNEL_TYPE.DECODER, monitorTile.DecoderUuid) as DecoderServer;
                    if (decoderServer != null)
                    {
                        selectLayout.SetAvailableTilePattern(decoderServer.m_nTilePatternCap);
                    }
                }
            }
        }
        #endregion

        void ucspread_WallLayoutCellMerged(int nRow, int nCol)
        {
            // After a merge, the wall pattern string is updated, the calling thread pauses for 100
            // ms, and then the merged tile is sent to its monitor.
            SetChangedWallPatternString();

            Thread.Sleep(100);
            ShowUnsavedMonitorTile(nRow, nCol, false);
        }

        void ucspread_WallLayoutCellUnmerged()
        {
            // An unmerge only updates the pattern string. No tile is sent.
            SetChangedWallPatternString();
        }

        void ucspread_WallLayoutCellExchanged(int nUpRow, int nUpCol, int nDownRow, int nDownCol)
        {
            // Both swapped cells are re-sent, since each now holds the other's content.
            ShowUnsavedMonitorTile(nUpRow, nUpCol, false);
            ShowUnsavedMonitorTile(nDownRow, nDownCol, false);
        }

        /// <summary>
        /// Sends one wall tile to its monitor. A camera group with no saved layout, or one whose
        /// pattern or cameras differ from the saved layout, is sent as a full MonitorLayoutInfoEx,
        /// and the method returns. A camera group that matches its saved layout falls through to
        /// the generic send, which is skipped when bUnsavedCGOnly is true.
        /// </summary>
        private void ShowUnsavedMonitorTile(int nRow, int nCol, bool bUnsavedCGOnly)
        {
            MonitorTile monitorTile = ucspread.GetMonitorTileTag(nRow, nCol);
            if (monitorTile != null)
            {
                Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, monitorTile.LayoutItemUuid) as Layout;

                //Layout 을 Load했거나 저장되지 않은 Layout
                if (monitorTile.nLayoutType == LAYOUT_TYPE.CAMERAGROUP)
                {
                    MonitorLayoutInfoEx item = new MonitorLayoutInfoEx();
                    item.m_nPattern = monitorTile.nLayoutPattern;
                    item.m_nMonitorIndex = monitorTile.nWallMonitorIndex;
                    item.m_nMonitorItemType = MONITOR_ITEM_TYPE.MONITORLAYOUT;
                    // A fresh array of MAX_SCREEN_TILE_NUM slots receives the tile's cameras, so
                    // the tile's own array must not be longer than that. A saved Uuid is kept, and
                    // the temporary camera group Uuid is used otherwise.
                    item.m_arrCamUuid = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    monitorTile.layoutCameraGroup.m_arrCamUuid.CopyTo(item.m_arrCamUuid, 0);
                    item.m_MonitorItemUuid = monitorTile.LayoutItemUuid != Guid.Empty ? monitorTile.LayoutItemUuid : DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;

                    if (layout == null)
                    {
                        // An unsaved camera group is sent without checking the wall mode, keyed by
                        // the selected wall layout's Uuid.
                        VideoWall wallCopy = ucSelectedWallDevice.DeepCopy();
                        VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, wallCopy.Uuid) as VideoWall;
                        systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid,
                                                              ucSelectedWallDevice.Uuid,
                                                              selectedWallLayoutNodeItem.wallLayout.Uuid,
                                                              item);
                        return;
                    }

                    // 저장된 Layout과 패턴 또는 카메라가 다른 경우
                    if (monitorTile.nLayoutPattern != layout.m_nPattern ||
                        !CommUtil.CompareCameraUuid(monitorTile.layoutCameraGroup.m_arrCamUuid, layout.m_arrCamUuid))
                    {
                        // A camera group that differs from its saved layout is sent only in NORMAL
                        // wall mode. Either way the method returns, so the generic send below is
                        // not reached.
                        VideoWall wallCopy = ucSelectedWallDevice.DeepCopy();
                        VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, wallCopy.Uuid) as VideoWall;

                        if (vw != null && vw.m_LastWallModeType == WALLMODE.NORMAL)
                        {
                            systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid,
                                                                 ucSelectedWallDevice.Uuid,
                                                                 selectedWallLayoutNodeItem.wallLayout.Uuid,
                                                                 item);
                        }
                        return;
                    }
                }

                if (!bUnsavedCGOnly)
                {
                    VideoWall wallCopy = ucSelectedWallDevice.DeepCopy();
                    if (wallCopy != null)
                    {
                        VideoWall vw = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALL, wallCopy.Uuid) as VideoWall;
                        if (vw != null)
                        {
                            // Outside NORMAL mode, GPIO relay, credence tag and secondary console
                            // tiles are not sent. All other tiles are sent by item type and layout
                            // Uuid.
                            if (vw.m_LastWallModeType != WALLMODE.NORMAL &&
                                (monitorTile.nItemType == MONITOR_ITEM_TYPE.GPIORELAY ||
                                 monitorTile.nItemType == MONITOR_ITEM_TYPE.CREDENCETAG ||
                                 monitorTile.nItemType == MONITOR_ITEM_TYPE.SECONDARYCOSOLE))
                                return;

                            systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid,
                                                                 ucSelectedWallDevice.Uuid,
                                                                 monitorTile.nWallMonitorIndex,
                                                                 monitorTile.nItemType,
                                                                 monitorTile.LayoutItemUuid);
                        }
                    }
                }
            }
        }

        void ucspread_WallLayout_MonitorItemListtoWLDragDrop()
        {
            // After a monitor item is dragged from the list onto the wall layout, the info panel
            // is refreshed for the selected cell.
            RefreshSelectedMonitorInfo();
        }

        void ucspread_WallLayout_MonitorItemAssign(int nRow, int nCol, bool bIsUnsavedCameraGroup)
        {
            // The flag passes straight through. True limits the send to camera group tiles that
            // differ from their saved layout or have no saved layout.
            ShowUnsavedMonitorTile(nRow, nCol, bIsUnsavedCameraGroup);
        }
    }
}
