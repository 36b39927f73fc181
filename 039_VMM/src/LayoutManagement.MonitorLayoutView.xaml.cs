using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using CommonLib;
using CommonLib.Channels;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Windows.Markup;
using System.Windows.Forms.Integration;
using LogLib;
using VMM.Model;

namespace VMM
{
    /// <summary>
    /// LayoutManagement.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LayoutManagement : UserControl
    {
        /// <summary>
        /// Copies the picked pattern to ucspread for every wall type. Only non-IP walls go on to
        /// apply the pattern and the dragged camera UIDs to the selected cell, using the wall
        /// layout name from the text box.
        /// </summary>
        private void selectLayout_MonitorLayoutPatternOKClicked()
        {
            ucspread.gLayoutPattern = selectLayout.MonitorLayoutPattern;

            if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.TYPE_IP)
            {
                MonitorTile tile = ucspread.GetMonitorTileTag(ucspread.iSelectedRow, ucspread.iSelectedColumn);               
 
                ucspread.SetCameraGroupMonitorLayout(selectLayout.MonitorLayoutPattern, ucspread.DraggedCamerasUIDList, selectLayout.CameraTileCount,textboxWallLayoutName.Text);
                // Marks the tile as holding an existing layout. The save path then keeps the
                // tile's own id instead of replacing it with AddedLayoutUuid, and
                // SelectedMonitorLayout can return the stored layout.
                MonitorLayoutView.gNewExitedLayout = LayoutManagementPopupUserControlMonitorLayoutView.NEW_EXISTED_LAYOUT.EXISTED_LAYOUT;
                RefreshSelectedMonitorInfo();
            }
        }

        /// <summary>
        /// Builds the Layout for the cell selected in the navigator spread from one of three
        /// sources: a snapshot of the monitor spread when nothing is selected, the stored layout
        /// when the tile has an id, or a snapshot when it has none. Returns null when the tile or
        /// its stored layout cannot be found.
        /// </summary>
        CommonLib.Channels.Layout SelectedMonitorLayout()
        {
            MonitorTile tile = new MonitorTile();
            CommonLib.Channels.Layout layout = new CommonLib.Channels.Layout();

            // A value of -1 in either the row or the column means no navigator cell is selected.
            if (MonitorLayoutView.ucspread_WallLayout.iSelectedRow == -1 || MonitorLayoutView.ucspread_WallLayout.iSelectedColumn == -1)
            {
                MLTile m = new MLTile();
                tile = new MonitorTile();
                // The pattern is set before SaveMonitorLayout, so the spread is read into the
                // previous pattern. The tile keeps a DeepCopy of the result.
                layout.m_nPattern = MonitorLayoutView.gbeforeeLayoutPattern;
                layout = MonitorLayoutView.ucspread_MonitorLayout.SaveMonitorLayout(layout).DeepCopy();
                tile.layoutCameraGroup = layout;
            }
            else
            {
                tile = MonitorLayoutView.ucspread_WallLayout.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);

                if (tile == null)
                {
                    return null;
                }
                // The pattern comes from gbeforeeLayoutPattern when it equals the tile's own
                // pattern or when the user has picked a pattern; otherwise the tile's pattern is
                // kept. Example: the tile is 2x2, the previous pattern is 3x3 and IsSelectPattern
                // is false, so the result is 2x2.
                if (tile.nLayoutPattern == MonitorLayoutView.gbeforeeLayoutPattern || MonitorLayoutView.IsSelectPattern)
                    layout.m_nPattern = MonitorLayoutView.gbeforeeLayoutPattern;
                else
                    layout.m_nPattern = tile.nLayoutPattern;

                // A non-empty LayoutItemUuid means the tile refers to a stored monitor layout. The
                // stored object replaces layout completely, so the pattern chosen above is dropped
                // on this branch.
                if (tile.LayoutItemUuid != System.Guid.Empty)
                {
                    var layouttemp = dataCenter.SelectItem(CONFIGURATION_TYPE.TYPE_VIDEOWALL_MONITOR_LAYOUT, tile.LayoutItemUuid) as CommonLib.Channels.Layout;
                    if (layouttemp == null)
                    {
                        return null;
                    }
                    layout = layouttemp;
                }
                else if (tile.LayoutItemUuid == System.Guid.Empty)
                {
                    // The main wall spread is read at the navigator's row and column. Both spreads
                    // use the same coordinates because MonitorLayoutView_VisibledMonitorLayoutView
                    // copies the ucspread selection into the navigator.
                    MonitorTile selectedTile = ucspread.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);

                    if (!MonitorLayoutView.IsSelectPattern)
                    {
                        // Applies only when the user has not picked a pattern and the first camera
                        // slot is empty. An analog decoder then defaults to
                        // LAYOUT_PATTERN_ANALOG_DECODER and a digital decoder to 2x2; any other
                        // decoder type keeps the pattern chosen above.
                        if (selectedTile.nDecoderType == DECODER_TYPE.DECODER_TYPE_ANALOG && selectedTile.layoutCameraGroup.m_arrCamUuid[0] == System.Guid.Empty)
                        {
                            layout.m_nPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_ANALOG_DECODER;
                        }
                        else if (selectedTile.nDecoderType == DECODER_TYPE.DECODER_TYPE_DIGITAL && selectedTile.layoutCameraGroup.m_arrCamUuid[0] == System.Guid.Empty)
                        {
                            layout.m_nPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_2x2;
                        }
                    }

                    // The snapshot is stored on the tile so that the final else branch reads its
                    // cameras and pattern.
                    layout = MonitorLayoutView.ucspread_MonitorLayout.SaveMonitorLayout(layout).DeepCopy();
                    tile.layoutCameraGroup = layout;
                }
            }

            // A stored layout that is not being created as new is returned with its camera array
            // taken from the spread's current contents.
            if (tile.LayoutItemUuid != System.Guid.Empty && MonitorLayoutView.gNewExitedLayout != LayoutManagementPopupUserControlMonitorLayoutView.NEW_EXISTED_LAYOUT.NEW_LAYOUT)
            {
                CommonLib.Channels.Layout patternLayout = new CommonLib.Channels.Layout();
                // Pattern and screen mode come from gLayout, the layout currently on screen, so
                // the spread is read in the displayed pattern. Only the resulting camera array is
                // moved onto the stored layout.
                patternLayout.m_nPattern = MonitorLayoutView.gLayout.m_nPattern;
                patternLayout.m_nScreenMode = MonitorLayoutView.gLayout.m_nScreenMode;
                layout = MonitorLayoutView.ucspread_MonitorLayout.SaveMonitorLayout(patternLayout).DeepCopy();

                var storedLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.TYPE_VIDEOWALL_MONITOR_LAYOUT, tile.LayoutItemUuid) as CommonLib.Channels.Layout;
                storedLayout.m_arrCamUuid = layout.m_arrCamUuid;

                if (storedLayout == null)
                {
                    return null;
                }
                else
                {
                    return storedLayout;
                }
            }
            else
            {
                // The returned object carries only name, type, cameras and pattern from the tile,
                // and its Uuid keeps the Layout default.
                CommonLib.Channels.Layout LayoutResult = new CommonLib.Channels.Layout();
                LayoutResult.Name = tile.strMLName;
                LayoutResult.m_nLayoutType = tile.nLayoutType;
                LayoutResult.m_arrCamUuid = tile.layoutCameraGroup.m_arrCamUuid;
                LayoutResult.m_nPattern = tile.layoutCameraGroup.m_nPattern;

                // From here on, AddedLayoutUuid reads as Guid.Empty until something assigns it.
                // For example, the NEW_LAYOUT branch of the save method would then give OldLayout
                // an empty Uuid, which sends it down the add path.
                AddedLayoutUuid = System.Guid.Empty;
                return LayoutResult;
            }
        }
        /// <summary>
        /// Returns a new Layout with default fields. MonitorLayoutView_SelectedPattern uses it for
        /// IP walls and then sets only its pattern.
        /// </summary>
        CommonLib.Channels.Layout SelectedWindowMonitorLayout()
        {
            CommonLib.Channels.Layout layout = new CommonLib.Channels.Layout();

            return layout;
        }

        /// <summary>
        /// Sends the current monitor layout to the wall, and does nothing while a new monitor
        /// layout is being edited. If bMonitorchangedMode is false on a non-IP wall, the tile's
        /// stored layout is shown by monitor index and LayoutItemUuid. Otherwise the spread
        /// contents are sent as a MonitorLayoutInfoEx.
        /// </summary>
        void MonitorLayoutView_DisplayMonitorLayout(bool bIsShowMonitorLayoutTo1x1 = false)
        {
            if (m_bIsNewMLEditing)
                return;

            bool ret = false;
            MonitorTile tile = new MonitorTile();
            // For IP walls, tile stays a fresh MonitorTile, so nWallMonitorIndex keeps its
            // default.
            if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.TYPE_IP)
            {
                // Brings the double-clicked layout's pattern in line with the monitor spread
                // before SaveMonitorLayout reads it further down.
                if (ucspread.LayoutDoubleclicked_MonitorLayout != null)
                    ucspread.LayoutDoubleclicked_MonitorLayout.m_nPattern = MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern;
                tile = ucspread.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);
            }

            if (ucspread.bMonitorchangedMode == false && ucSelectedWallDevice.m_nWallType != WALL_TYPE.TYPE_IP)
            {
                var walldeviceTmp = ucSelectedWallDevice.DeepCopy();
                var walltemp = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, walldeviceTmp.Uuid) as CommonLib.Channels.VideoWall;
                // The stored layout is shown only when the wall has no active wall mode; otherwise
                // ret stays false.
                if (walltemp.m_LastWallModeType == WALLMODE.NONE)
                {
                    ret = systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, tile.nWallMonitorIndex, MONITOR_ITEM_TYPE.LAYOUT, tile.LayoutItemUuid); 
                }
            }
            else
            {
                CommonLib.Channels.Layout layout = null;
                if (ucspread.LayoutDoubleclicked_MonitorLayout == null)
                {
                    return;
                }

                // The spread contents are applied to a copy of LayoutDoubleclicked_MonitorLayout.
                // The 1x1 override changes only the local layout.
                layout = MonitorLayoutView.ucspread_MonitorLayout.SaveMonitorLayout(ucspread.LayoutDoubleclicked_MonitorLayout.DeepCopy()).DeepCopy();
                if (bIsShowMonitorLayoutTo1x1 == true)
                    layout.m_nPattern = LAYOUT_PATTERN.LAYOUT_PATTERN_1x1;

                var monitorlayoutInfo = new MonitorLayoutInfoEx();
                monitorlayoutInfo.m_nPattern = layout.m_nPattern;
                monitorlayoutInfo.m_nMonitorIndex = tile.nWallMonitorIndex;
                monitorlayoutInfo.m_nMonitorItemType = MONITOR_ITEM_TYPE.LAYOUT;
                monitorlayoutInfo.m_arrCamUuid = layout.m_arrCamUuid;
                // A layout that has not been saved (empty Uuid) is sent under
                // DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID, so the wall always receives a
                // non-empty item id.
                monitorlayoutInfo.m_MonitorItemUuid = layout.Uuid != System.Guid.Empty ? layout.Uuid : DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;

                var walldeviceTmp = ucSelectedWallDevice.DeepCopy();

                if (walldeviceTmp != null)
                {
                    var walltemp = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, walldeviceTmp.Uuid) as CommonLib.Channels.VideoWall;
                    // This overload identifies the target by the wall layout's Uuid plus the
                    // monitor index in the info. No wall-mode check is made on this path.
                    ret = systemManager.SVMC_ShowMonitorLayout(walldeviceTmp.ParentUuid, walldeviceTmp.Uuid, selectedWallLayoutNodeItem.wallLayout.Uuid, monitorlayoutInfo);
                }
            }
            if (ret)
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
            }
        }
        
        /// <summary>
        /// On resize, rebuilds the cell sizes of the wall spread from the selected wall's row and
        /// column counts. Nothing happens when no wall is selected.
        /// </summary>
        void ucspread_fpSpreadResize()
        {
            if (ucSelectedWallDevice != null)
            {
                ucspread.MakeWallLayoutSize(ucSelectedWallDevice.m_nRow, ucSelectedWallDevice.m_nColumn);
            }
        }

        /// <summary>
        /// Handles a pattern pick in the view. It stores the pattern on the monitor spread, fetches
        /// the current layout, forces the pattern onto it and rebuilds the monitor spread table. It
        /// then records the layout in gLayout and gbeforeOnpatternLayout and pushes it to the wall.
        /// </summary>
        void MonitorLayoutView_SelectedPattern(LAYOUT_PATTERN layoutpattern)
        {
            CommonLib.Channels.Layout layout = new CommonLib.Channels.Layout();
            MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern = layoutpattern;

            if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.TYPE_IP)
            {
                layout = SelectedMonitorLayout();
            }
            else
            {
                layout = SelectedWindowMonitorLayout();
            }

            // When SelectedMonitorLayout finds no tile or no stored layout, an empty Layout is
            // used so the chosen pattern can still be drawn.
            if (layout == null)
            {
                layout = new CommonLib.Channels.Layout();
            }
            else
            {
                if (ucspread.LayoutDoubleclicked_MonitorLayout != null)
                {
                    ucspread.LayoutDoubleclicked_MonitorLayout.m_nPattern = layoutpattern;
                }                
            }
            
            LayoutPattern = layoutpattern;
            
            // The chosen pattern overrides whatever SelectedMonitorLayout returned, including a
            // stored layout's own pattern.
            layout.m_nPattern = LayoutPattern;
            if (layout == null)
            {
                return;
            }

            MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(layout);
            // SelectedMonitorLayout's stored-layout branch reads gLayout.m_nPattern back when it
            // rebuilds the camera array.
            MonitorLayoutView.gLayout.m_nPattern = layout.m_nPattern;
            gbeforeOnpatternLayout = layout;
            bOnePatternMode = false;
            //******다른 Monitor Cell을 선택하지 않아도 강제로 OSD mode로 바뀌는 현상 해결
            ucspread.bMonitorchangedMode = true;
            // 1x1 일경우 ucspread.LayoutDoubleclicked_MonitorLayout 가 널임. ucspread.LayoutDoubleclicked_MonitorLayout 가 널일경우 오류 발생
            if (ucspread.LayoutDoubleclicked_MonitorLayout != null)
            {
                ucspread.LayoutDoubleclicked_MonitorLayout.m_nPattern = layout.m_nPattern;
            }
            // Because bMonitorchangedMode is now true, the display takes the spread path and sends
            // LayoutDoubleclicked_MonitorLayout. It returns early when that layout is null.
            MonitorLayoutView_DisplayMonitorLayout();
        }
        /// <summary>
        /// Names the layout after the wall layout and the monitor index, for example a wall layout
        /// "Lobby" on monitor 3 gives "Lobby_3". The name is cut to its first 64 characters.
        /// Returns AddedLayoutUuid when the add succeeds and Guid.Empty when it fails.
        /// </summary>
        Guid ucspread_AddCameraGroupMonitorLayout(CommonLib.Channels.Layout layout, uint MonitorIndex)
        {
            layout.Name = selectedWallLayoutNodeItem.wallLayout.Name + "_" + MonitorIndex;
            if (layout.Name.Length > 64)
            {
                layout.Name = layout.Name.Substring(0, 64);
            }

            // New monitor layouts are parented to the management server returned by the data
            // center.
            layout.ParentUuid = dataCenter.GetMGMTServer().Uuid;

            if (systemManager.SVMC_AddMonitorLayout(layout))
            {
                return AddedLayoutUuid;
            }

            return System.Guid.Empty;
        }

        

        /// <summary>
        /// Saves the monitor layout for the selected navigator tile. SAVE on a layout with no id
        /// adds it. SAVE on an existing layout updates it, asking for confirmation and clearing the
        /// wall mode when the layout belongs to the active wall mode, and then re-shows it on every
        /// tile that uses it. SAVEAS asks for a new name and adds a copy. On success the selected
        /// tile is updated in both spreads.
        /// </summary>
        void MonitorLayoutView_MonitorLayoutSave(SAVE_TYPE SaveType)
        {
            try
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupMessageBoxYesNo messageboxYes = new popupMessageBoxYesNo();
                CommonLib.Channels.Layout layoutForSave = new CommonLib.Channels.Layout();
                CommonLib.Channels.Layout secondLayout = new CommonLib.Channels.Layout();
                MonitorTile oldKindTile = new MonitorTile();
                // FIXED_CAMERA is the layout type used when no navigator cell is selected.
                oldKindTile.nLayoutType = LAYOUT_TYPE.FIXED_CAMERA;
                LAYOUT_TYPE nLayoutTypeOfLayout = LAYOUT_TYPE.FIXED_CAMERA;

                if (MonitorLayoutView.ucspread_WallLayout.iSelectedRow == -1 && MonitorLayoutView.ucspread_WallLayout.iSelectedColumn == -1)
                {
                    // 1. Monitor Layout 목록에서 SAVE시!!
                }
                else
                {
                    // The type read from a Copy of the selected tile is used only when the layout
                    // is created as new.
                    var currMLTiles = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag().Copy();
                    if(currMLTiles != null)
                    {
                        nLayoutTypeOfLayout = currMLTiles.nLayoutType;
                    }
                    oldKindTile = MonitorLayoutView.ucspread_WallLayout.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);
                    secondLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.TYPE_VIDEOWALL_MONITOR_LAYOUT, oldKindTile.LayoutItemUuid) as CommonLib.Channels.Layout;
                    if (secondLayout != null)
                    {
                        // Taking the stored Uuid and ParentUuid means a rebuild from the spread
                        // further down keeps the stored layout's identity.
                        layoutForSave.Uuid = oldKindTile.LayoutItemUuid;
                        layoutForSave.ParentUuid = secondLayout.ParentUuid;
                        layoutForSave.m_nLayoutType = MonitorLayoutView.gLayout.m_nLayoutType;
                    }
                }

                layoutForSave.Name = MonitorLayoutView.textboxMonitorLayoutName.Text;
                layoutForSave.Description = MonitorLayoutView.textboxMonitorLayoutDescription.Text;

                if (secondLayout != null)
                {
                    // An edited name or description counts as a change. Setting IsSelectPattern
                    // forces the rebuild below, which is how the edited text reaches OldLayout.
                    if (!secondLayout.Name.Equals(layoutForSave.Name) || !secondLayout.Description.Equals(layoutForSave.Description))
                    {
                        MonitorLayoutView.IsSelectPattern = true;
                    }
                }

                CommonLib.Channels.Layout OldLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.TYPE_VIDEOWALL_MONITOR_LAYOUT, oldKindTile.LayoutItemUuid) as CommonLib.Channels.Layout;
                // The layout is rebuilt from the spread when something changed, or when nothing
                // is stored for the tile.
                if (MonitorLayoutView.IsSelectPattern || OldLayout == null)
                {
                    layoutForSave.m_nPattern = MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern;
                    OldLayout = MonitorLayoutView.ucspread_MonitorLayout.SaveMonitorLayout(layoutForSave).DeepCopy();
                    // The flag is reset so the next save reuses the stored layout unless something
                    // changes again.
                    MonitorLayoutView.IsSelectPattern = false;
                }

                bool bRet = false;
                bool bMLResultForSaveas = false;

                if (MonitorLayoutView.gNewExitedLayout == LayoutManagementPopupUserControlMonitorLayoutView.NEW_EXISTED_LAYOUT.NEW_LAYOUT)
                {
                    // For a new layout the id comes from AddedLayoutUuid. If that is Guid.Empty,
                    // the SAVE check below takes the add path.
                    OldLayout.Uuid = AddedLayoutUuid;
                    OldLayout.m_nLayoutType = nLayoutTypeOfLayout;
                }

                // Every path trims the name, and a blank name shows a warning and returns before
                // any server call.
                if (SaveType == SAVE_TYPE.SAVE && OldLayout.Uuid == System.Guid.Empty)
                {
                    OldLayout.Name = OldLayout.Name.Trim();
                    if (OldLayout.Name.Length == 0)
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_MONITORLAYOUT_NAME"), this);
                        return;
                    }


                    //Make a new monitor layout for the tile that has no UUID
                    if (MonitorLayoutView.gNewExitedLayout != LayoutManagementPopupUserControlMonitorLayoutView.NEW_EXISTED_LAYOUT.NEW_LAYOUT)
                    {
                        OldLayout.m_nLayoutType = oldKindTile.nLayoutType;
                    }

                    OldLayout.ParentUuid = dataCenter.GetMGMTServer().Uuid;
                    // On success the new id is kept in layoutForSave.Uuid, which later becomes the
                    // tile's LayoutItemUuid.
                    bRet = systemManager.SVMC_AddMonitorLayout(OldLayout);
                    if (bRet)
                    {
                        layoutForSave.Uuid = AddedLayoutUuid;
                    }
                }
                else if (SaveType == SAVE_TYPE.SAVE)
                {
                    var walldeviceTmp = ucSelectedWallDevice.DeepCopy();
                    // CheckItemInWallMode tests whether this layout is part of the wall's last
                    // wall mode.
                    var tempRealCastLayouts = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, walldeviceTmp.Uuid) as CommonLib.Channels.VideoWall;

                    // when it is modified Layout and setting realcastlayout already it is popup.
                    if (dataCenter.CheckItemInWallMode(tempRealCastLayouts.m_LastWallModeType, tempRealCastLayouts.m_LastWallModeUuid,
                        CONFIGURATION_TYPE.TYPE_VIDEOWALL_MONITOR_LAYOUT, OldLayout.Uuid) == RES_CODE.SUCCESS)
                    {
                        // When CheckItemInWallMode returns SUCCESS, the user must confirm.
                        // Answering No returns with nothing changed.
                        if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.WALL, language.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this) == System.Windows.MessageBoxResult.Yes)
                        {
                            OldLayout.Name = OldLayout.Name.Trim();
                            if (OldLayout.Name.Length == 0)
                            {
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_MONITORLAYOUT_NAME"), this);
                                return;
                            }
                            // 먼저, WallMode를 None으로...
                            if (systemManager.SVMC_SetWallMode(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, WALLMODE.NONE, Guid.Empty))
                            {
                                // The local wall object is set to NONE and sent with
                                // SVMC_SetWallInfo only when the server accepted the mode change.
                                ucSelectedWallDevice.m_LastWallModeUuid = Guid.Empty;
                                ucSelectedWallDevice.m_LastWallModeType = WALLMODE.NONE;
                                systemManager.SVMC_SetWallInfo(ucSelectedWallDevice, true);
                            }

                            if (MonitorLayoutView.gNewExitedLayout != LayoutManagementPopupUserControlMonitorLayoutView.NEW_EXISTED_LAYOUT.NEW_LAYOUT)
                            {
                                // Existing layouts keep the type of the tile; new layouts keep the
                                // type taken from the navigator earlier.
                                OldLayout.m_nLayoutType = oldKindTile.nLayoutType;
                            }

                            bRet = systemManager.SVMC_SetMonitorLayout(OldLayout);

                            // The wall is read again after the update. Each monitor tile whose
                            // LayoutItemUuid matches the saved layout is re-shown, but only while
                            // the wall mode is NONE. For example, a layout used on two tiles
                            // produces two ShowMonitorLayout calls.
                            var tempRealCastLayout = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, ucSelectedWallDevice.Uuid) as CommonLib.Channels.VideoWall;
                            if (bRet)
                            {
                                for (int row = 0; row < ucspread.RowCount; row++)
                                {
                                    for (int col = 0; col < ucspread.ColumnCount; ++col)
                                    {
                                        var tileTmp = ucspread.GetMonitorTileTag(row, col);

                                        if (tileTmp != null
                                            && tileTmp.LayoutItemUuid == OldLayout.Uuid
                                            && tempRealCastLayout != null && tempRealCastLayout.m_LastWallModeType == WALLMODE.NONE)
                                        {                                                       
                                            var platformSelect = new MonitorLayoutInfoEx();
                                            platformSelect.m_nPattern = OldLayout.m_nPattern;
                                            platformSelect.m_nMonitorIndex = tileTmp.nWallMonitorIndex;
                                            platformSelect.m_nMonitorItemType = MONITOR_ITEM_TYPE.LAYOUT;
                                            // The array has MAX_SCREEN_TILE_NUM slots and is
                                            // filled from index 0. If OldLayout's array is longer,
                                            // CopyTo throws ArgumentException, which lands in the
                                            // outer catch.
                                            platformSelect.m_arrCamUuid = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                                            OldLayout.m_arrCamUuid.CopyTo(platformSelect.m_arrCamUuid, 0);
                                            platformSelect.m_MonitorItemUuid = OldLayout.Uuid;

                                            //Show MonitorLayout for Last WallMode 
                                            systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, selectedWallLayoutNodeItem.wallLayout.Uuid, platformSelect);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // When the layout is not part of the wall mode it is updated without
                        // confirmation, and here its type comes from gLayout rather than from the
                        // tile.
                        OldLayout.Name = OldLayout.Name.Trim();
                        if (OldLayout.Name.Length == 0)
                        {
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_MONITORLAYOUT_NAME"), this);
                            return;
                        }

                        OldLayout.m_nLayoutType = MonitorLayoutView.gLayout.m_nLayoutType;
                        bRet = systemManager.SVMC_SetMonitorLayout(OldLayout);
                        var tempRealCastLayout = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, ucSelectedWallDevice.Uuid) as CommonLib.Channels.VideoWall;
                        if (bRet)
                        {                                    
                            for (int row = 0; row < ucspread.RowCount; row++)
                            {
                                for (int col = 0; col < ucspread.ColumnCount; ++col)
                                {
                                    var tileTmp = ucspread.GetMonitorTileTag(row, col);

                                    // The same re-show rule as the confirmed path applies:
                                    // matching layout id and wall mode NONE.
                                    if (tileTmp != null
                                        && tileTmp.LayoutItemUuid == OldLayout.Uuid
                                        && tempRealCastLayout != null && tempRealCastLayout.m_LastWallModeType == WALLMODE.NONE)
                                    {
                                        var platformSelect = new MonitorLayoutInfoEx();
                                        platformSelect.m_nPattern = OldLayout.m_nPattern;
                                        platformSelect.m_nMonitorIndex = tileTmp.nWallMonitorIndex;
                                        platformSelect.m_nMonitorItemType = MONITOR_ITEM_TYPE.LAYOUT;
                                        platformSelect.m_arrCamUuid = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                                        OldLayout.m_arrCamUuid.CopyTo(platformSelect.m_arrCamUuid, 0);
                                        platformSelect.m_MonitorItemUuid = OldLayout.Uuid;

                                        //Show MonitorLayout for Last WallMode 
                                        systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, selectedWallLayoutNodeItem.wallLayout.Uuid, platformSelect);
                                    }
                                }
                            }
                        }

                    }

                    // Runs after both update branches; the add and SAVEAS paths do not reach it.
                    Bolding(null);
                }
                else if (SaveType == SAVE_TYPE.SAVEAS)
                {
                    // SAVEAS always creates a FIXED_CAMERA layout, whatever type the source layout
                    // had.
                    OldLayout.m_nLayoutType = LAYOUT_TYPE.FIXED_CAMERA;
                    popupNewWallLayout messagebox = new popupNewWallLayout();

                    if (messagebox.ShowDialog(MESSAGEBOX_TITLE.CHANGE_VIDEOWALL_MONITOR_LAYOUT, this) == MessageBoxResult.OK)
                    {
                        if (messagebox.textboxWallName.Text.Trim().Length == 0)
                        {
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_MONITORLAYOUT_NAME"), this);
                            return;
                        }

                        OldLayout.Name = messagebox.strName.Trim();
                        // The trimmed name is written back to the dialog. On success it also goes
                        // into the monitor layout name box.
                        messagebox.textboxWallName.Text = OldLayout.Name;

                        OldLayout.ParentUuid = dataCenter.GetMGMTServer().Uuid;

                        bRet = systemManager.SVMC_AddMonitorLayout(OldLayout);
                        // layoutForSave takes AddedLayoutUuid whether or not the add succeeded. An
                        // empty id is treated as failure, and bMLResultForSaveas decides whether
                        // the copy is shown on the wall.
                        layoutForSave.Uuid = AddedLayoutUuid;
                        layoutForSave.m_arrCamUuid = OldLayout.m_arrCamUuid;

                        if (AddedLayoutUuid == System.Guid.Empty)
                        {
                            MessageBox.Show("Fail to add MonitorLayout.");
                            bMLResultForSaveas = false;
                        }
                        else
                        {
                            bMLResultForSaveas = true;
                            MonitorLayoutView.textboxMonitorLayoutName.Text = OldLayout.Name;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                if (bRet)
                {
                    // Resetting the flag sends the next display through the stored-layout path.
                    ucspread.bMonitorchangedMode = false;
                    if (MonitorLayoutView.ucspread_WallLayout.iSelectedRow == -1 && MonitorLayoutView.ucspread_WallLayout.iSelectedColumn == -1)
                    {

                    }else
                    { 

                    var oldTile = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag().Copy();
                    // The tile is rewritten only when nSourceIndex is non-zero. The changed copy
                    // goes to ucspread, its cell text, the navigator spread and the option cell
                    // type, so both spreads agree.
                    if (oldTile.nSourceIndex != 0)
                    {
                        oldTile.nLayoutPattern = OldLayout.m_nPattern;
                        oldTile.strMLName = OldLayout.Name;
                        oldTile.strItemInfo = OldLayout.Name;
                        // On the add path this is AddedLayoutUuid; on the update path it is the
                        // stored id assigned earlier.
                        oldTile.LayoutItemUuid = layoutForSave.Uuid;
                        oldTile.nLayoutType = OldLayout.m_nLayoutType;

                        oldTile.nItemType = CommonLib.MONITOR_ITEM_TYPE.LAYOUT;

                        oldTile.layoutCameraGroup.m_arrCamUuid = OldLayout.m_arrCamUuid;
                        oldTile.layoutCameraGroup.m_nPattern = OldLayout.m_nPattern;

                        ucspread.SetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn, oldTile);

                        // 전체 Update 할 필요 없이 해당 Cell만 Update
                        ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn, oldTile.nWallMonitorIndex.ToString(), oldTile.strMLName);

                        MonitorLayoutView.ucspread_WallLayout.SetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn, oldTile);
                        ucspread.SetMultiOptionCellType(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn, oldTile, oldTile.nWallMonitorIndex);

                        //Layout이 SaveAs될 경우엔 Monitor에 Show..        
                        if (bMLResultForSaveas == true)
                        {
                            var walldeviceTmp = ucSelectedWallDevice.DeepCopy();

                            if (walldeviceTmp != null)
                            {
                                var walltemp = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, walldeviceTmp.Uuid) as CommonLib.Channels.VideoWall;
                                // The save-as copy is shown by monitor index and new id only when
                                // the wall has no active wall mode.
                                if (walltemp.m_LastWallModeType == WALLMODE.NONE)
                                {
                                    systemManager.SVMC_ShowMonitorLayout(walldeviceTmp.ParentUuid, walldeviceTmp.Uuid, oldTile.nWallMonitorIndex, MONITOR_ITEM_TYPE.LAYOUT, AddedLayoutUuid);
                                }
                            }
                        }
                    }
                    }

                    // Runs after every successful server call, even when no navigator cell is
                    // selected.
                    RefreshSelectedMonitorInfo();
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFO, language.GetText("IDS_SVM_MSG_SUC_TO_RUN"), this);
                }
                else
                {
                    // Early returns (blank name, answering No, cancelled dialog) show neither this
                    // alert nor the success alert.
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, language.GetText("IDS_SVM_MSG_FAIL_TO_RUN"), this);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to debug output; the user gets no message.
                System.Diagnostics.Debug.WriteLine("[EXCEPTION]_{SVM} " + ex.Message);
            }
        }


        void MonitorLayoutView_IPWallMonitorLayoutSave(SAVE_TYPE SaveType)
        {

        }

        int GetPatternTileCount(LAYOUT_PATTERN LayoutPattern)
        {
            return 0;
        }
        /// <summary>
        /// Prepares the monitor layout view each time it is shown. It always clears the camera info
        /// and the monitor spread selection, then returns if the view is hidden or the wall or wall
        /// layout is missing. Otherwise it builds the navigator, copies the wall selection, name
        /// and description, and loads the selected tile's layout into the monitor spread.
        /// </summary>
        void MonitorLayoutView_VisibledMonitorLayoutView()
        {
            MonitorLayoutView.textCameraInfo.Text = "";
            MonitorLayoutView.ucspread_MonitorLayout.ClearSelectedCell();
            if (MonitorLayoutView.Visibility == Visibility.Hidden)
            {
                return;
            }

            var walltemp = dataCenter.SelectItem(CHANNEL_TYPE.VIDEOWALLSCREEN, ucSelectedWallDevice.Uuid) as CommonLib.Channels.VideoWall;
            if (walltemp == null) return;
            var walllayouttemp = dataCenter.SelectItem(CONFIGURATION_TYPE.TYPE_VIDEOWALL_LAYOUT, selectedWallLayoutNodeItem.wallLayout.Uuid) as CommonLib.Channels.WallLayout;
            if (walllayouttemp == null) return;
            
            CameraWallLayout HiddenLayoutPlan = ucspread.ReadWallLayout(walllayouttemp, walltemp);

            // Decoder의 경우 Decoder의 디폴트 분할이 Layout 정보로 설정됨...
            MonitorLayoutView.ucspread_WallLayout.MakeNavigatorWalllayoutSpreadTable(walltemp, HiddenLayoutPlan);
            // Both the navigator and the nbeforeSelectedNavi fields take the ucspread selection,
            // so later code can index either spread with the same row and column.
            MonitorLayoutView.ucspread_WallLayout.CellSelection(ucspread.iSelectedRow, ucspread.iSelectedColumn);
            nbeforeSelectedNaviRow = ucspread.iSelectedRow;
            nbeforeSelectedNaviCol = ucspread.iSelectedColumn;
            MonitorLayoutView.ucspread_WallLayout.iSelectedRow = ucspread.iSelectedRow;
            MonitorLayoutView.ucspread_WallLayout.iSelectedColumn = ucspread.iSelectedColumn;
            MonitorLayoutView.textboxMonitorLayoutName.Text = ucspread.strFpSpreadWallCell_MonitorLayoutName;
            MonitorLayoutView.textboxMonitorLayoutDescription.Text = ucspread.strFpSpreadWallCell_MonitorLayoutDescription;

            CommonLib.Channels.Layout layoutForSpreadsheet = new CommonLib.Channels.Layout();

            MonitorTile tile = ucspread.GetSelectedMonitorTileTag();
            layoutForSpreadsheet.m_nPattern = tile.nLayoutPattern;
            layoutForSpreadsheet.m_nLayoutType = tile.nLayoutType;
            // Camera-group tiles carry their cameras inline, which are copied into the new array.
            // Other types read the cameras from the stored layout by LayoutItemUuid, and a missing
            // stored layout leaves the default array.
            if (layoutForSpreadsheet.m_nLayoutType == CommonLib.LAYOUT_TYPE.FIXED_CAMERAGROUP)
            {
                tile.layoutCameraGroup.m_arrCamUuid.CopyTo(layoutForSpreadsheet.m_arrCamUuid, 0);
            }
            else
            {
                var layoutTemp = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.TYPE_VIDEOWALL_MONITOR_LAYOUT, tile.LayoutItemUuid);
                if (layoutTemp != null)
                {
                    layoutForSpreadsheet.m_arrCamUuid = layoutTemp.m_arrCamUuid;
                    layoutTemp = null;
                }
            }
            MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern = tile.nLayoutPattern;
            MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(layoutForSpreadsheet);
            LayoutPattern = layoutForSpreadsheet.m_nPattern;
            // MonitorLayoutView_DisplayMonitorLayout and MonitorLayoutView_SelectedPattern later
            // read the layout set here.
            ucspread.LayoutDoubleclicked_MonitorLayout = layoutForSpreadsheet;

            gbeforeOnpatternLayout = layoutForSpreadsheet;
            bOnePatternMode = false;
        }

        /// <summary>
        /// Resizes the monitor spread and logs how long it took. Ticks are 100-nanosecond units, so
        /// dividing by 10,000,000 gives seconds; for example, 2,500,000 ticks logs 0.25.
        /// </summary>
        void ucspread_MonitorLayout_fpSpreadResize()
        {
            long before = System.DateTime.Now.Ticks;
            MonitorLayoutView.ucspread_MonitorLayout.MakeWallLayoutSize(0, 0);
            long after = System.DateTime.Now.Ticks;
            LogLib.LogManager.OutputDebugString("VMM.LayoutManagement.ucspread_MonitorLayout_fpSpreadResize() - !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Resize 걸린 시간은? " + ((double)(after - before) / 10000000).ToString() + "초");
        }
    }
}
