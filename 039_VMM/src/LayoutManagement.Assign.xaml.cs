/*
 * Handles the Assign button by placing the items selected in the tree onto a grid, starting from
 * the cell under the cursor point stored on the wall spread. In wall-layout mode with the monitor
 * layout view hidden, layouts, monitor sequences, monitor spots and tile spots are written tile by
 * tile into the wall grid in row-major order from the hit cell, and each written tile is sent to
 * the device through systemManager. In that same mode, sites, cameras and recorders are turned
 * into an array of camera ids and handed to ucspread_CameratoWallLayoutDrop. With the monitor
 * layout view visible, cameras, or a recorder's cameras, are filled into the monitor layout
 * starting from its selected cell. Wall tiles are stored as tags on the ucspread cells, so every
 * change is read with GetMonitorTileTag and written back with SetMonitorTileTag.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using CommonLib;
using CommonLib.Channels;
using Channels = CommonLib.Channels;
using Control = CommonLib.Control;
using FarPoint.Win.Spread;

namespace VMM
{
    public partial class LayoutManagement
    {
        /// <summary>
        /// The tree selection, the hit cell and the grid bounds are resolved first, and every
        /// branch below relies on them. Before those checks pass, only the focus flag and the
        /// old-type wall window assignment are changed.
        /// </summary>
        private void buttonAssign_Click(object sender, RoutedEventArgs e)
        {
            // lang supplies the localized texts for the alert and confirmation dialogs in the
            // layout branch.
            var lang = CommonLib.Language.GetInstance();
            buttonAssign.Focusable = false;
            Channels.WallLayout wallGridInfo;
            HitTestInformation hit;
            
            // Returns with nothing done when no tree item is selected. The runtime type of
            // selectedItems.Unit picks the branch below, and GetObjectData yields the selected
            // models in selection order.
            var selectedItems = GetSelectedTreeItems();
            if (selectedItems == null) return;
            // Old-type walls get their window assignment updated from the selection before the
            // grid placement, and whether or not that placement goes ahead.
            if (ucSelectedWallDevice.m_nWallType == WALL_TYPE.OLD_TYPE_WALL)
                SetAssignedWindowItem(selectedItems);

            // hit.ViewportInfo.Row and Column become the first target cell of every wall-grid
            // branch.
            hit = ucspread.userHitTest(ucspread.FpSpreadWallCursorPoint.X, ucspread.FpSpreadWallCursorPoint.Y);

            if (hit == null) return;
            
            // A stored cursor point with X or Y at or below 0 counts as no drop position, and the
            // click is ignored.
            if (ucspread.FpSpreadWallCursorPoint.X <= 0 || ucspread.FpSpreadWallCursorPoint.Y <= 0)
                return;

            // wallGridInfo supplies m_nRow and m_nCol, the bounds of every wall-grid loop below.
            // If no wall layout node is selected, wall-layout mode with the monitor view hidden is
            // refused here because that branch needs those bounds. The monitor-layout branch does
            // not use them.
            wallGridInfo = null;
            if (selectedWallLayoutNodeItem != null)
                wallGridInfo = selectedWallLayoutNodeItem.wallLayout.DeepCopy();
            else if (wallGridInfo == null && ucspread.SpreadMode == SPREAD_MODE.WALLLAYOUT && MonitorLayoutView.Visibility == Visibility.Hidden)
                return;

            // Sets the pattern-selection flag on the monitor layout view whenever the spread is in
            // wall-layout mode, even if the assignment is refused later.
            if (ucspread.SpreadMode == SPREAD_MODE.WALLLAYOUT)
                MonitorLayoutView.IsSelectPattern = true;

            //Monitor Layout Assign to Wall Layout
            if (ucspread.SpreadMode == SPREAD_MODE.WALLLAYOUT && MonitorLayoutView.Visibility == Visibility.Hidden)
            {
                // nRow and nColumn are shared by the pre-check loops of all wall-grid branches,
                // which advance them. Each main placement loop therefore resets them from the hit
                // before it starts.
                int nRow = hit.ViewportInfo.Row;
                int nColumn = hit.ViewportInfo.Column;

                // Layouts: each selected layout goes to the next eligible wall cell. Decoder
                // compatibility is checked, and a source that spans several cells receives the
                // layout on all of its cells.
                if (selectedItems.Unit.GetType() == typeof(Channels.Layout))
                {
                    // ListLayout keeps the selection order, which is the order in which layouts
                    // are handed to cells.
                    List<VMM.Model.UnitModel> ListLayout = new List<VMM.Model.UnitModel>();

                    foreach (VMM.Model.UnitModel selectedModel in selectedItems.GetObjectData())
                    {
                        ListLayout.Add(selectedModel);
                    }

                    var IsNotSupported = false;

                    // The pre-check pairs selected layouts with cells starting at the hit cell,
                    // one layout per visited cell. It sets IsNotSupported at the first
                    // DECODER_SNODE_PLUS tile that would get a layout whose pattern is above P1x1.
                    // iCNT counts down the layouts left to pair, and both loops stop when it
                    // reaches 0. Example: 3 layouts and a hit at (0,1) in a 2x4 grid visit (0,1),
                    // (0,2) and (0,3).
                    int iCNT = ListLayout.Count;
                    int iCurIndex = 0;

                    //Check Video Wall or not
                    for (; nRow < wallGridInfo.m_nRow; nRow++)
                    {
                        for (; nColumn < wallGridInfo.m_nCol; nColumn++)
                        {
                            iCNT -= 1;
                            var mTile = ucspread.GetMonitorTileTag(nRow, nColumn);

                            //if 멀티뷰 + video wall --> 불가능
                            Channels.Layout ly = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_LAYOUT, ListLayout[iCurIndex].Uuid) as Channels.Layout;
                            // ly is null when the uuid does not resolve to a layout in the data
                            // center, and such a cell never sets the flag.
                            if (mTile != null && ly != null && mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS && ly.m_nPattern > LAYOUT_PATTERN.P1x1)
                            {
                                IsNotSupported = true;
                                break;
                            }

                            iCurIndex++;

                            if (iCNT == 0) break;
                        }

                        if (iCNT == 0) break;
                    }

                    // A single selected layout with an unsupported pairing aborts with a message.
                    // Dome-mode layouts (HALFDOME or FULLDOME) get the not-supported text and
                    // other layouts get the ignore text.
                    if (IsNotSupported && ListLayout.Count == 1)
                    {
                        Channels.Layout ly = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_LAYOUT, ListLayout[0].Uuid) as Channels.Layout;
                        if (ly.m_nScreenMode == SCREEN_MODE.HALFDOME || ly.m_nScreenMode == SCREEN_MODE.FULLDOME)
                            popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGE, lang.GetText("IDS_SVM_MSG_ERR_NOT_SUPPORTED_LAYOUT"), this);
                        else popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGE, lang.GetText("IDS_SVM_MSG_IGNOREMONITORLAYOUTASSIGNMENT"), this);
                        return;
                    }
                    else if (IsNotSupported)
                    {
                        // With several layouts and an unsupported pairing, the user is asked to
                        // continue. On Yes, the placement loop below gives each incompatible
                        // tile's layout up without placing it, and the next layout goes to the
                        // next cell.
                        if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.MESSAGE, lang.GetText("IDS_SVM_MSG_CONFIRMMONITORLAYOUTASSIGNMENT"), this) ==
                             MessageBoxResult.No)
                            return;
                    }

                    // iIndex is the next layout to place. It advances when a layout is placed or
                    // given up at an incompatible tile, but not when a cell is passed over.
                    int iIndex = 0;
                    nRow = hit.ViewportInfo.Row;
                    nColumn = hit.ViewportInfo.Column;

                    // listSourceIndex records the source indexes already filled. A source covering
                    // several cells therefore takes one layout, which the k/l loop then writes to
                    // all of its cells.
                    List<uint> listSourceIndex = new List<uint>();

                    // Row-major walk from the hit cell: the first row starts at the hit column and
                    // later rows start at column 0, because nColumn is zeroed after each row.
                    // Example: a hit at (1,2) in a 3x4 grid visits (1,2), (1,3), then (2,0)
                    // through (2,3).
                    for (int i = nRow; i < wallGridInfo.m_nRow; i++)
                    {
                        for (int j = nColumn; j < wallGridInfo.m_nCol; j++)
                        {
                            MonitorTile mTile = ucspread.GetMonitorTileTag(i, j);

                            // A missing tile tag ends the whole assignment, and cells already
                            // written keep their new content.
                            if (mTile == null)
                            {
                                Debug.WriteLine("[Error]Target Monitor Tile is null");
                                return;
                            }

                            //Duplicate
                            if (listSourceIndex.FindIndex(x => x == mTile.nSourceIndex) >= 0)
                                continue;

                            // Cells with no source, locked cells and tiles whose device type is
                            // not WALL are passed over without using up a layout.
                            if (mTile.nSourceIndex == 0 || ucspread.GetCellLock(i, j) || mTile.nDeviceType != SVM_DEVICE_TYPE.WALL) continue;

                            // Once every selected layout has been handled, the handler refreshes
                            // and stops, and the remaining cells keep their content.
                            if (iIndex >= ListLayout.Count)
                            {
                                RefreshSelectedMonitorInfo();
                                return;
                            }

                            Channels.Layout data = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_LAYOUT, ListLayout[iIndex].Uuid) as Channels.Layout;

                            // Screen-mode rules: a LIVE layout goes to DECODER_SNODE and
                            // DECODER_4K tiles, and to DECODER_SNODE_PLUS only with a pattern of
                            // P1x1 or below. HALFDOME and FULLDOME layouts go only to
                            // DECODER_SNODE. An incompatible tile gives the layout up and leaves
                            // the cell unchanged. Other decoder types and other screen modes leave
                            // the tile fields as they were but still reach the write-back below.
                            if (data != null)
                            {
                                //decoder타입과 스크린모드가 CPU or 2DMap 경우 레이아웃을 할당
                                if (data.m_nScreenMode == SCREEN_MODE.LIVE)
                                {
                                    if (mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE ||
                                    mTile.nDecoderType == DECODER_TYPE.DECODER_4K || (mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS && data.m_nPattern <= LAYOUT_PATTERN.P1x1))
                                    {
                                        mTile.LayoutItemUuid = data.Uuid;
                                        mTile.nScreenMode = data.m_nScreenMode;
                                        mTile.nItemType = MONITOR_ITEM_TYPE.LAYOUT;
                                        // strItemInfo gets a mode prefix plus the name, while
                                        // strMLName is the bare name used as the cell text.
                                        mTile.strItemInfo = "[LIVE]" + data.Name;
                                        mTile.strMLName = data.Name;
                                        mTile.nLayoutPattern = data.m_nPattern;

                                    }
                                    else if (mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS && data.m_nPattern > LAYOUT_PATTERN.P1x1)
                                    {
                                        iIndex++;
                                        continue; //skip
                                    }
                                }
                                //decoder타입과 스크린모드가 CPU or 4K경우 레이아웃을 할당
                                else if (data.m_nScreenMode == SCREEN_MODE.HALFDOME || data.m_nScreenMode == SCREEN_MODE.FULLDOME)
                                {
                                    if (mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE)
                                    {
                                        mTile.LayoutItemUuid = data.Uuid;
                                        mTile.nScreenMode = data.m_nScreenMode;
                                        mTile.nItemType = MONITOR_ITEM_TYPE.LAYOUT;
                                        mTile.strItemInfo = "[2DMAP]" + data.Name;
                                        mTile.strMLName = data.Name;

                                        mTile.nLayoutPattern = data.m_nPattern;
                                    }
                                    else if (mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS || mTile.nDecoderType == DECODER_TYPE.DECODER_4K)
                                    {
                                        iIndex++;
                                        continue; //skip
                                    }
                                }
                            }
                            else
                            {
                                // If no layout is found for the uuid, the tile's display texts are
                                // cleared, and the cell is still written back with an empty name.
                                mTile.strItemInfo = "";
                                mTile.strMLName = "";
                            }

                            //Layout type
                            if (data != null && data.m_nLayoutType == LAYOUT_TYPE.SINGLE)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.SINGLE;
                            }
                            else if (data != null && data.m_nLayoutType == LAYOUT_TYPE.GRID)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.GRID;
                            }

                            // Re-reads the stored tag for this cell. If it has no source or no
                            // decoder, the whole handler ends here: this tile's fields have been
                            // set, but nothing has been written to the spread.
                            var gTarget = ucspread.GetMonitorTileTag(i, j);

                            if (gTarget.nSourceIndex == 0 || gTarget.DecoderUuid == Guid.Empty)
                                return;

                            //Monitor spread
                            ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                            // The cell text, the tag and the multi-option cell type of this cell
                            // are updated together from mTile.
                            ucspread.SetMonitorTileTag(i, j, mTile.Copy());
                            ucspread.SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);

                            // Recording the source after the write makes later cells of the same
                            // source fall under the duplicate check.
                            listSourceIndex.Add(mTile.nSourceIndex);

                            //WallLayout Assign Again
                            for (int k = 0; k < wallGridInfo.m_nRow; k++)
                            {
                                // Rewrites every grid cell that has the same source index, this
                                // one included. Before each write, that cell's own wall monitor
                                // index, row and column are taken into mTile. mTile ends up
                                // holding the values of the last matching cell in row-major order,
                                // and those values are sent to the device below.
                                for (int l = 0; l < wallGridInfo.m_nCol; l++)
                                {
                                    var mView = ucspread.GetMonitorTileTag(k, l);

                                    if (mView != null)
                                    {
                                        if (mView.nSourceIndex == mTile.nSourceIndex)
                                        {
                                            mTile.nWallMonitorIndex = mView.nWallMonitorIndex;
                                            mTile.nRow = mView.nRow;
                                            mTile.nColumn = mView.nColumn;
                                            ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, k, l, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                            ucspread.SetMonitorTileTag(k, l, mTile.Copy());
                                            ucspread.SetMultiOptionCellType(k, l, mTile, mTile.nWallMonitorIndex);
                                        }
                                    }
                                }
                            }

                            // Updates the saved tiles in glistbeforeTile that share this decoder
                            // and source, so that they hold the current tags of their cells.
                            List<MonitorTile> listBeforeMTile = ucspread.glistbeforeTile.FindAll(x => x.DecoderUuid == mTile.DecoderUuid
                                                                                                                && x.nSourceIndex == mTile.nSourceIndex);

                            foreach (var oldMTile in listBeforeMTile)
                            {
                                var oldMView = ucspread.GetMonitorTileTag((int)oldMTile.nRow, (int)oldMTile.nColumn);
                                // The lookup is by row and column, so the first saved entry at
                                // that position is replaced. An entry whose position is not found
                                // is left alone.
                                var nFindedIndex = ucspread.glistbeforeTile.FindIndex(x => oldMTile.nRow == x.nRow && oldMTile.nColumn == x.nColumn);
                                if (nFindedIndex < 0)
                                {
                                    continue;
                                }

                                ucspread.glistbeforeTile[nFindedIndex] = oldMView;
                            }

                            // The assignment is sent to the wall device whenever the selected
                            // wall's video-wall channel exists. Unlike the sequence and spot
                            // branches, the last wall mode is not checked here.
                            var channel = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, ucSelectedWallDevice.Uuid) as Channels.VideoWall;
                            if (channel != null)
                            {
                                systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, mTile.nWallMonitorIndex, mTile.nItemType, mTile.LayoutItemUuid);
                            }

                            // Moves on to the next layout after this one has been placed.
                            iIndex++;
                        }

                        nColumn = 0;
                    }

                    // Reached when the grid runs out before every layout has been placed.
                    RefreshSelectedMonitorInfo();
                }
                else if (selectedItems.Unit.GetType() == typeof(Channels.Site))
                {
                    // Sites: InsertObject fills ptUUID from the site's children and advances
                    // camIndex. camIndex then tells ucspread_CameratoWallLayoutDrop how many
                    // leading entries are filled, and that routine places them on the wall.
                    Guid[] ptUUID = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    int camIndex = 0;
                    InsertObject(selectedItems.Children.ToList(), ref camIndex, ref ptUUID);

                    ucspread.DraggedCamerasUIDList = ptUUID;
                    ucspread_CameratoWallLayoutDrop(camIndex);
                    RefreshSelectedMonitorInfo();
                }
                else if (selectedItems.Unit.GetType() == typeof(Channels.Camera))
                {
                    // Cameras: collects the selected cameras' ids in selection order, up to
                    // MAX_SCREEN_TILE_NUM. Models in the selection that are not cameras are
                    // ignored.
                    Guid[] ptUUID = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    int camIndex = 0;

                    foreach (var selectedModel in selectedItems.GetObjectData())
                    {
                        if (selectedModel.UnitType == typeof(Channels.Camera) && camIndex < CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM)
                        {
                            Guid uuid = selectedModel.Uuid;
                            // Each id is passed through a MediaReq and read back from its Uuid
                            // before it is stored.
                            Control.MediaReq ctrl = new Control.MediaReq { Uuid = uuid };
                            ptUUID[camIndex] = ctrl.Uuid;
                            camIndex++;
                        }
                    }

                    ucspread.DraggedCamerasUIDList = ptUUID;
                    ucspread_CameratoWallLayoutDrop(camIndex);
                    RefreshSelectedMonitorInfo();
                }
                else if (selectedItems.Unit.GetType() == typeof(Channels.Recorder))
                {
                    // Recorders: collects the selected recorder ids, then every camera in the
                    // data-center camera list whose parent is one of them, recorder by recorder.
                    // Collection stops at MAX_SCREEN_TILE_NUM ids, and further cameras are
                    // dropped.
                    var selectedDevice = new
                    {
                        listDeviceUID = new List<Guid>()
                    };

                    foreach (var selectedModel in selectedItems.GetObjectData())
                    {
                        if (selectedModel.UnitType == typeof(Channels.Recorder))
                        {
                            selectedDevice.listDeviceUID.Add(selectedModel.Uuid);
                        }
                    }

                    Guid[] ptUUID = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    int camIndex = 0;

                    var cList = dataCenter.SelectItemList(CHANNEL_TYPE.CAMERA, "list") as List<CommonLib.BaseUnit>;

                    var listCam = new List<CommonLib.BaseUnit>();

                    for (int i = 0; i < selectedDevice.listDeviceUID.Count; i++)
                    {
                        // listCam is replaced for each recorder, while ptUUID and camIndex
                        // accumulate across recorders.
                        listCam = cList.FindAll(x => x.ParentUuid == selectedDevice.listDeviceUID[i]);
                        for (int j = 0; j < listCam.Count; j++)
                        {
                            if (camIndex < CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM)
                            {
                                ptUUID[camIndex] = listCam[j].Uuid;
                                camIndex++;
                            }
                        }
                    }

                    ucspread.DraggedCamerasUIDList = ptUUID;
                    ucspread_CameratoWallLayoutDrop(camIndex);
                    RefreshSelectedMonitorInfo();
                }

                // Monitor sequences follow the same row-major walk, without decoder rules or
                // source de-duplication. These if blocks come after the layout chain, and only one
                // of them can match the type of the selection.
                if (selectedItems.Unit.GetType() == typeof(Channels.MonitorSequence))
                {

                    var selectedObj = new List<VMM.Model.UnitModel>();

                    foreach (VMM.Model.UnitModel selectedModel in selectedItems.GetObjectData())
                    {
                        selectedObj.Add(selectedModel);
                    }

                    var IsNotSupported = false;

                    // This pre-check walks cells like the layout one, but flags IsNotSupported at
                    // the first DECODER_SNODE_PLUS tile whatever the item is.
                    int iCNT = selectedObj.Count;
                    int iCurIndex = 0;


                    //Check Video Wall or not
                    for (; nRow < wallGridInfo.m_nRow; nRow++)
                    {
                        for (; nColumn < wallGridInfo.m_nCol; nColumn++)
                        {
                            iCNT -= 1;
                            var mTile = ucspread.GetMonitorTileTag(nRow, nColumn);

                            //if 멀티뷰 + video wall --> 불가능
                            Channels.MonitorSequence ms = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_LAYOUT, selectedObj[iCurIndex].Uuid) as Channels.MonitorSequence;
                            if (mTile != null && mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS)
                            {
                                IsNotSupported = true;
                                break;
                            }

                            iCurIndex++;

                            if (iCNT == 0) break;
                        }

                        if (iCNT == 0) break;
                    }

                    int iIndex = 0;
                    nRow = hit.ViewportInfo.Row;
                    nColumn = hit.ViewportInfo.Column;

                    for (int i = nRow; i < wallGridInfo.m_nRow; i++)
                    {
                        for (int j = nColumn; j < wallGridInfo.m_nCol; j++)
                        {
                            MonitorTile mTile = ucspread.GetMonitorTileTag(i, j);

                            if (mTile == null)
                            {
                                Debug.WriteLine("[Error]Target Monitor Tile is null");
                                return;
                            }

                            // Same skip rule as for layouts: no source, a locked cell, or a device
                            // type other than WALL. The sequence is kept for the next cell.
                            if (mTile.nSourceIndex == 0 || ucspread.GetCellLock(i, j) || mTile.nDeviceType != SVM_DEVICE_TYPE.WALL) continue;

                            Channels.MonitorSequence data = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_MONITORSEQUENCE, selectedObj[iIndex].Uuid) as Channels.MonitorSequence;

                            if (data != null)
                            {
                                // The tile becomes a SEQUENCE item, and its screen mode and
                                // pattern are left as they were.
                                mTile.LayoutItemUuid = data.Uuid;
                                mTile.nItemType = MONITOR_ITEM_TYPE.SEQUENCE;
                                mTile.strItemInfo = "[LIVE]" + data.Name;
                                mTile.strMLName = data.Name;
                            }
                            else
                            {
                                mTile.strItemInfo = "";
                                mTile.strMLName = "";
                            }

                            //Layout type
                            if (data != null && data.ConfigType == CONFIGURATION_TYPE.CONFIG_MONITORSEQUENCE)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.SINGLE;
                            }
                            else if (data != null)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.GRID;
                            }

                            var gTarget = ucspread.GetMonitorTileTag(i, j);

                            // Ends the whole handler when the stored tag has no source or no
                            // decoder, as in the layout branch.
                            if (gTarget.nSourceIndex == 0 || gTarget.DecoderUuid == Guid.Empty)
                                return;

                            //Monitor spread
                            ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                            ucspread.SetMonitorTileTag(i, j, mTile.Copy());
                            ucspread.SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);

                            var channel = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, ucSelectedWallDevice.Uuid) as Channels.VideoWall;

                            // Sent to the device only when the wall channel's last mode is
                            // WALL_MODE.
                            if (channel != null && channel.m_LastWallModeType == WALLMODE.WALL_MODE)
                            {
                                systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, mTile.nWallMonitorIndex, mTile.nItemType, mTile.LayoutItemUuid);
                            }

                            iIndex++;

                            // Stops with a refresh once every selected sequence has been placed.
                            // The check follows the increment, so the last placement is counted.
                            if (iIndex >= selectedObj.Count)
                            {
                                RefreshSelectedMonitorInfo();
                                return;
                            }
                        }

                        nColumn = 0;
                    }

                    RefreshSelectedMonitorInfo();
                }

                // Monitor spots: same flow as sequences, with item type MONITORSPOT and lookups
                // under CONFIG_MONITORSPOT.
                if (selectedItems.Unit.GetType() == typeof(Channels.MonitorSpot))
                {

                    var selectedObj = new List<VMM.Model.UnitModel>();

                    foreach (VMM.Model.UnitModel selectedModel in selectedItems.GetObjectData())
                    {
                        selectedObj.Add(selectedModel);
                    }

                    var IsNotSupported = false;

                    int iCNT = selectedObj.Count;
                    int iCurIndex = 0;


                    //Check Video Wall or not
                    for (; nRow < wallGridInfo.m_nRow; nRow++)
                    {
                        for (; nColumn < wallGridInfo.m_nCol; nColumn++)
                        {
                            iCNT -= 1;
                            var mTile = ucspread.GetMonitorTileTag(nRow, nColumn);

                            //if 멀티뷰 + video wall --> 불가능
                            Channels.MonitorSpot ms = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_MONITORSPOT, selectedObj[iCurIndex].Uuid) as Channels.MonitorSpot;
                            if (mTile != null && mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS)
                            {
                                IsNotSupported = true;
                                break;
                            }

                            iCurIndex++;

                            if (iCNT == 0) break;
                        }

                        if (iCNT == 0) break;
                    }

                    int iIndex = 0;
                    nRow = hit.ViewportInfo.Row;
                    nColumn = hit.ViewportInfo.Column;

                    for (int i = nRow; i < wallGridInfo.m_nRow; i++)
                    {
                        for (int j = nColumn; j < wallGridInfo.m_nCol; j++)
                        {
                            MonitorTile mTile = ucspread.GetMonitorTileTag(i, j);

                            if (mTile == null)
                            {
                                Debug.WriteLine("[Error]Target Monitor Tile is null");
                                return;
                            }

                            // Passes over cells with no source, locked cells and tiles whose
                            // device type is not WALL, keeping the spot for the next cell.
                            if (mTile.nSourceIndex == 0 || ucspread.GetCellLock(i, j) || mTile.nDeviceType != SVM_DEVICE_TYPE.WALL) continue;

                            Channels.MonitorSpot data = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_MONITORSPOT, selectedObj[iIndex].Uuid) as Channels.MonitorSpot;

                            if (data != null)
                            {
                                mTile.LayoutItemUuid = data.Uuid;
                                // nItemType and LayoutItemUuid are the pair passed to
                                // SVMC_ShowMonitorLayout below.
                                mTile.nItemType = MONITOR_ITEM_TYPE.MONITORSPOT;
                                mTile.strItemInfo = "[LIVE]" + data.Name;
                                mTile.strMLName = data.Name;
                            }
                            else
                            {
                                mTile.strItemInfo = "";
                                mTile.strMLName = "";
                            }

                            //Layout type
                            if (data != null && data.ConfigType == CONFIGURATION_TYPE.CONFIG_MONITORSPOT)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.SINGLE;
                            }
                            else if (data != null)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.GRID;
                            }

                            var gTarget = ucspread.GetMonitorTileTag(i, j);

                            if (gTarget.nSourceIndex == 0 || gTarget.DecoderUuid == Guid.Empty)
                                return;

                            //Monitor spread
                            ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                            ucspread.SetMonitorTileTag(i, j, mTile.Copy());
                            ucspread.SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);

                            var channel = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, ucSelectedWallDevice.Uuid) as Channels.VideoWall;

                            // As with sequences, the device is told only when the wall channel's
                            // last mode is WALL_MODE.
                            if (channel != null && channel.m_LastWallModeType == WALLMODE.WALL_MODE)
                            {
                                systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, mTile.nWallMonitorIndex, mTile.nItemType, mTile.LayoutItemUuid);
                            }

                            iIndex++;

                            // Ends with a refresh as soon as the last selected spot has been
                            // placed.
                            if (iIndex >= selectedObj.Count)
                            {
                                RefreshSelectedMonitorInfo();
                                return;
                            }
                        }

                        nColumn = 0;
                    }

                    RefreshSelectedMonitorInfo();
                }

                // Tile spots: same flow again, with item type TILESPOT and lookups under
                // CONFIG_TILESPOT.
                if (selectedItems.Unit.GetType() == typeof(Channels.TileSpot))
                {

                    var selectedObj = new List<VMM.Model.UnitModel>();

                    foreach (VMM.Model.UnitModel selectedModel in selectedItems.GetObjectData())
                    {
                        selectedObj.Add(selectedModel);
                    }

                    var IsNotSupported = false;

                    int iCNT = selectedObj.Count;
                    int iCurIndex = 0;


                    //Check Video Wall or not
                    for (; nRow < wallGridInfo.m_nRow; nRow++)
                    {
                        for (; nColumn < wallGridInfo.m_nCol; nColumn++)
                        {
                            iCNT -= 1;
                            var mTile = ucspread.GetMonitorTileTag(nRow, nColumn);

                            //if 멀티뷰 + video wall --> 불가능
                            Channels.TileSpot ms = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_TILESPOT, selectedObj[iCurIndex].Uuid) as Channels.TileSpot;
                            if (mTile != null && mTile.nDecoderType == DECODER_TYPE.DECODER_SNODE_PLUS)
                            {
                                IsNotSupported = true;
                                break;
                            }

                            iCurIndex++;

                            if (iCNT == 0) break;
                        }

                        if (iCNT == 0) break;
                    }

                    int iIndex = 0;
                    nRow = hit.ViewportInfo.Row;
                    nColumn = hit.ViewportInfo.Column;

                    for (int i = nRow; i < wallGridInfo.m_nRow; i++)
                    {
                        for (int j = nColumn; j < wallGridInfo.m_nCol; j++)
                        {
                            MonitorTile mTile = ucspread.GetMonitorTileTag(i, j);

                            if (mTile == null)
                            {
                                Debug.WriteLine("[Error]Target Monitor Tile is null");
                                return;
                            }

                            // Same skip rule: the tile spot waits for the next eligible cell.
                            if (mTile.nSourceIndex == 0 || ucspread.GetCellLock(i, j) || mTile.nDeviceType != SVM_DEVICE_TYPE.WALL) continue;

                            Channels.TileSpot data = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_TILESPOT, selectedObj[iIndex].Uuid) as Channels.TileSpot;

                            if (data != null)
                            {
                                mTile.LayoutItemUuid = data.Uuid;
                                // The tile becomes a TILESPOT item, and its screen mode and
                                // pattern are left as they were.
                                mTile.nItemType = MONITOR_ITEM_TYPE.TILESPOT;
                                mTile.strItemInfo = "[LIVE]" + data.Name;
                                mTile.strMLName = data.Name;
                            }
                            else
                            {
                                mTile.strItemInfo = "";
                                mTile.strMLName = "";
                            }

                            //Layout type
                            if (data != null && data.ConfigType == CONFIGURATION_TYPE.CONFIG_TILESPOT)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.SINGLE;
                            }
                            else if (data != null)
                            {
                                mTile.nLayoutType = LAYOUT_TYPE.GRID;
                            }

                            var gTarget = ucspread.GetMonitorTileTag(i, j);

                            if (gTarget.nSourceIndex == 0 || gTarget.DecoderUuid == Guid.Empty)
                                return;

                            //Monitor spread
                            ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                            ucspread.SetMonitorTileTag(i, j, mTile.Copy());
                            ucspread.SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);

                            var channel = dataCenter.SelectItem(CHANNEL_TYPE.VIDEO_WALL, ucSelectedWallDevice.Uuid) as Channels.VideoWall;

                            // The device is told only when the wall channel's last mode is
                            // WALL_MODE.
                            if (channel != null && channel.m_LastWallModeType == WALLMODE.WALL_MODE)
                            {
                                systemManager.SVMC_ShowMonitorLayout(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, mTile.nWallMonitorIndex, mTile.nItemType, mTile.LayoutItemUuid);
                            }

                            iIndex++;

                            // Ends with a refresh once every selected tile spot has been placed.
                            if (iIndex >= selectedObj.Count)
                            {
                                RefreshSelectedMonitorInfo();
                                return;
                            }
                        }

                        nColumn = 0;
                    }

                    RefreshSelectedMonitorInfo();
                }
            }
            else if (MonitorLayoutView.ucspread_MonitorLayout.SpreadMode == SPREAD_MODE.MONITORLAYOUT && MonitorLayoutView.Visibility == Visibility.Visible)
            {
                // Monitor-layout mode: with the monitor layout view visible, cameras are placed
                // into the monitor layout grid instead of the wall grid.
                if (selectedItems.Unit.GetType() == typeof(Channels.Camera))
                {
                    //선택된셀이 CPU Type일때는 레이스셋 할당을 못하도록 처리
                    if (MonitorLayoutView.ucspread_WallLayout.iSelectedRow > -1 && MonitorLayoutView.ucspread_WallLayout.iSelectedColumn > -1)
                    {
                        // When a wall cell is selected in the monitor view's wall spread, a locked
                        // cell or a HALFDOME/FULLDOME cell refuses camera assignment. With no wall
                        // cell selected (row or column at -1), this check is skipped.
                        bool bCellLock = MonitorLayoutView.ucspread_WallLayout.GetCellLock(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);
                        SCREEN_MODE screenmode = MonitorLayoutView.ucspread_WallLayout.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn).nScreenMode;
                        if (bCellLock || screenmode == SCREEN_MODE.HALFDOME || screenmode == SCREEN_MODE.FULLDOME)
                        {
                            return;
                        }
                    }

                    // Collects the selected camera ids in selection order, up to
                    // MAX_SCREEN_TILE_NUM.
                    Guid[] ptUUID = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    int camIndex = 0;

                    foreach (var selectedModel in selectedItems.GetObjectData())
                    {
                        if (selectedModel.UnitType == typeof(Channels.Camera) && camIndex < CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM)
                        {
                            Guid uuid = selectedModel.Uuid;
                            Control.MediaReq ctrl = new Control.MediaReq { Uuid = uuid };
                            ptUUID[camIndex] = ctrl.Uuid;
                            camIndex++;
                        }
                    }
                    
                    ucspread.DraggedCamerasUIDList = ptUUID;

                    // cellIndex is the monitor-layout cell the cameras start from. It stays 1
                    // unless the selected row and column lie inside the grid, in which case the
                    // selected tile's nCellIndex is used. Example: a selected row of -1 keeps 1.
                    uint cellIndex = 1;
                    var nRow = MonitorLayoutView.ucspread_MonitorLayout.iSelectedRow;
                    var nColumn = MonitorLayoutView.ucspread_MonitorLayout.iSelectedColumn;

                    if (nRow >= 0 && nRow < (MonitorLayoutView.ucspread_MonitorLayout.RowCount) &&
                            nColumn >= 0 && nColumn < (MonitorLayoutView.ucspread_MonitorLayout.ColumnCount))
                    {
                        var mTile = MonitorLayoutView.ucspread_MonitorLayout.GetSelectedMLTileTag();
                        cellIndex = mTile.nCellIndex;
                    }
                    
                    // A new Layout carries the camera ids and the view's current pattern
                    // (gLayoutPattern) into SetCamerastoMonitorLayout.
                    Channels.Layout lCfg = new Channels.Layout();
                    lCfg.m_arrCamUuid = ptUUID;
                    lCfg.m_nPattern = MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern;
                    MonitorLayoutView.ucspread_MonitorLayout.SetCamerastoMonitorLayout(lCfg.m_nPattern, lCfg, cellIndex);
                    // Marks the wall spread as changed by monitor editing, then redraws the
                    // monitor layout.
                    ucspread.bMonitorchangedMode = true;
                    MonitorLayoutView_DisplayMonitorLayout(false);
                }
                else if (selectedItems.Unit.GetType() == typeof(Channels.Recorder))
                {
                    //선택된셀이 CPU Type일때는 레이스셋 할당을 못하도록 처리
                    if (MonitorLayoutView.ucspread_WallLayout.iSelectedRow > -1 && MonitorLayoutView.ucspread_WallLayout.iSelectedColumn > -1)
                    {
                        bool bCellLock = MonitorLayoutView.ucspread_WallLayout.GetCellLock(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn);
                        SCREEN_MODE screenmode = MonitorLayoutView.ucspread_WallLayout.GetMonitorTileTag(MonitorLayoutView.ucspread_WallLayout.iSelectedRow, MonitorLayoutView.ucspread_WallLayout.iSelectedColumn).nScreenMode;
                        if (bCellLock || screenmode == SCREEN_MODE.HALFDOME || screenmode == SCREEN_MODE.FULLDOME)
                        {
                            return;
                        }
                    }

                    // Recorder: unlike the wall-mode recorder branch, only the cameras whose
                    // parent is selectedItems.Uuid are taken, not those of every selected
                    // recorder.
                    Guid[] camList = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    int camIndex = 0;

                    var cList = dataCenter.SelectItemList(CHANNEL_TYPE.CAMERA, "list") as List<CommonLib.BaseUnit>;

                    // Without a camera list there is nothing to place, so the click is ignored.
                    if (cList == null) return;

                    List<CommonLib.BaseUnit> listCam = cList.FindAll(x => x.ParentUuid.Equals(selectedItems.Uuid));

                    // Copies cameras in list order until MAX_SCREEN_TILE_NUM ids are filled, and
                    // camIndex ends as the count of filled slots.
                    for (int j = 0; j < listCam.Count && camIndex < CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM; j++)
                    {
                        camList[camIndex] = listCam[j].Uuid;
                        camIndex++;
                    }

                    ucspread.DraggedCamerasUIDList = camList;

                    uint cellIndex = 1;
                    var nRow = MonitorLayoutView.ucspread_MonitorLayout.iSelectedRow;
                    var nColumn = MonitorLayoutView.ucspread_MonitorLayout.iSelectedColumn;

                    if (nRow >= 0 && nRow < (MonitorLayoutView.ucspread_MonitorLayout.RowCount) &&
                            nColumn >= 0 && nColumn < (MonitorLayoutView.ucspread_MonitorLayout.ColumnCount))
                    {
                        // The selected tile's nCellIndex replaces the default start cell of 1.
                        var mTile = MonitorLayoutView.ucspread_MonitorLayout.GetSelectedMLTileTag();
                        cellIndex = mTile.nCellIndex;
                    }

                    Channels.Layout lCfg = new Channels.Layout();
                    lCfg.m_arrCamUuid = camList;
                    lCfg.m_nPattern = MonitorLayoutView.ucspread_MonitorLayout.gLayoutPattern;
                    // Fills the recorder's cameras into the monitor layout from cellIndex using
                    // the current pattern, as in the camera branch.
                    MonitorLayoutView.ucspread_MonitorLayout.SetCamerastoMonitorLayout(lCfg.m_nPattern, lCfg, cellIndex);
                    ucspread.bMonitorchangedMode = true;
                    MonitorLayoutView_DisplayMonitorLayout(false);
                }
            }
            else
            {
                // Neither wall-layout mode with the monitor view hidden nor monitor-layout mode
                // with it visible applies, so only a debug message is written.
                Debug.WriteLine("정확하게 선택 하셔야합니당.");
            }
        }
    }
}
