/*
 * Handles a drop onto the wall spreadsheet. It finds the cell under the cursor, selects it, then
 * branches on CurrentDragObject and SpreadMode. Layout, sequence, spot and tile spot drops walk
 * the wall row by row from the drop cell, give one dragged item to each eligible decoder tile,
 * copy that assignment to every tile with the same source index, and update glistbeforeTile.
 * Camera drops hand the camera Uuids to CameratoWallLayoutDrop or to a temporary Layout for the
 * cell's monitor layout. Decoder drops check the license channel count, write decoder monitors
 * into the WallMonitor cell tags, and post a SET_LAYOUT event to dataCenter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Text;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib;


namespace VMM
{
    public partial class ucSpreadSheet
    {
        /// <summary>
        /// WinForms DragDrop handler for the FarPoint spread. Each branch changes the cell Tag
        /// objects through GetMonitorTileTag and SetMonitorTileTag, or through Cells[].Tag
        /// directly, and then tells listeners through the WallLayout_* and
        /// CameratoMonitorLayoutDrop delegates. State shared with the rest of the control includes
        /// nSelectedRow, nSelectedColumn, bMonitorChangeMode, draggedCamerasUIDList and
        /// glistbeforeTile.
        /// </summary>
        void m_fpSpreadWall_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HitTestInformation hitTestInfo = null;
            // Cursor.Position is in screen coordinates. PointToClient turns it into spread client
            // coordinates, which HitTest needs. X and Y come from two separate reads of the
            // cursor.
            int mouse_x = m_fpSpreadWall.PointToClient(System.Windows.Forms.Cursor.Position).X;
            int mouse_y = m_fpSpreadWall.PointToClient(System.Windows.Forms.Cursor.Position).Y;
            hitTestInfo = m_fpSpreadWall.HitTest(mouse_x, mouse_y);

            // With no hit-test result the drop is ignored and the selection stays as it was.
            if (hitTestInfo == null)
            {
                Debug.WriteLine("DragDrop Info is null");
                return;
            }
            Debug.WriteLine("Row : " + hitTestInfo.ViewportInfo.Row + " Col:" + hitTestInfo.ViewportInfo.Column);


            // The drop cell becomes the single selected cell before any branch runs. A drop that
            // is later rejected, or whose kind or mode has no branch, still moves the selection.
            this.nSelectedRow = hitTestInfo.ViewportInfo.Row;
            this.nSelectedColumn = hitTestInfo.ViewportInfo.Column;
            m_fpSpreadWall_Sheet1.ClearSelection();
            m_fpSpreadWall_Sheet1.AddSelection(this.nSelectedRow, this.nSelectedColumn, 1, 1);

            RequestObj requestObj = null;
            // Dragged kinds without a branch here do nothing beyond the selection change above.
            if (this.CurrentDragObject == DRAG_TYPE.MONITOR_LAYOUT)
            {
                // Layout drops are processed only when the spread shows a wall layout. In other
                // modes the drop only selects the cell.
                if (this.SpreadMode == SPREAD_MODE.WALLLAYOUT)
                {
                    List<Layout> layouts = null;
                    // Only payloads offered under the RequestObj type are processed. Other data
                    // formats leave the wall unchanged.
                    if (e.Data.GetDataPresent(typeof(RequestObj)))
                    {
                        requestObj = GetDraggedData(e);
                        layouts = new List<Layout>();
                        // Items that are not Layout objects are skipped silently. A single
                        // manual-mode layout anywhere in the list aborts the whole drop with a
                        // warning, before any tile is touched, even if the other layouts are
                        // valid.
                        foreach (BaseObj obj in requestObj.m_lstData)
                        {
                            Layout layout = obj as Layout;
                            if (layout != null && layout.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_MANUAL)
                            {
                                CommonLib.Language language = CommonLib.Language.GetInstance();
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_WARNING, language.GetText("IDS_SVM_MSG_CANNOT_ASSIGN_LAYOUTGROUP"), this);
                                return;
                            }
                            if (layout != null)
                                layouts.Add(layout);
                        }

                        // The list was just created, so it is never null here. The count test
                        // catches a payload that held no Layout objects at all.
                        if (layouts == null || layouts.Count < 1)
                        {
                            Debug.WriteLine("[Error]Selected item is null");
                            return;
                        }
                        // The first pass only simulates placement. It visits the next
                        // layouts.Count cells in row order from the drop cell and checks whether
                        // any layout would land on an HDMI-only decoder tile that cannot show it.
                        // This pass counts every cell it visits, while the assignment pass below
                        // skips non-decoder, locked and already-handled cells.
                        int tmpcurrent = 0;
                        int preRow = hitTestInfo.ViewportInfo.Row;
                        int preColumn = hitTestInfo.ViewportInfo.Column;
                        // preAdd counts down the layouts still to place, and tmpcurrent indexes
                        // the layout for the current cell. For example, with 3 layouts dropped at
                        // row 0, column 2 of a 2x3 wall, the cells visited are (0,2), (1,0) and
                        // (1,1), because the column resets to 0 for each later row.
                        int preAdd = layouts.Count;
                        bool bLayoutmix = false;

                        Dictionary<int, LAYOUT_PATTERN> layouttempdic = new Dictionary<int, LAYOUT_PATTERN>();

                        for (; preRow < this.pWalllayout.m_nRow; preRow++)
                        {
                            for (; preColumn < this.pWalllayout.m_nCol; preColumn++)
                            {
                                // The counter drops before the checks, so it reaches 0 on the last
                                // layout and both loops stop. If the wall runs out of cells first,
                                // the loops end with layouts still unchecked.
                                preAdd--;

                                MonitorTile tempmonTile = GetMonitorTileTag(preRow, preColumn);
                                 
                                // The layout is read back from dataCenter by Uuid, so the check
                                // uses the stored pattern and screen mode rather than the dragged
                                // object. A null result skips the check for that cell.
                                Layout templayout = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_LAYOUT, layouts[tmpcurrent].Uuid) as Layout;

                                // An HDMI-only decoder tile takes only an auto-mode layout whose
                                // pattern, as an int, is 0 or 1. For example, a pattern of 4, or
                                // any map mode, on such a tile marks the drop as mixed and ends
                                // the simulation at the first conflict.
                                if (templayout != null && tempmonTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_HDMIONLY &&
                    ((int)templayout.m_nPattern > 1 ||
                    templayout.m_nScreenMode != CommonLib.SCREEN_MODE.SCREEN_MODE_AUTO))
                                {
                                    bLayoutmix = true;
                                    break;
                                }
                                
                                ++tmpcurrent;

                                if (preAdd == 0)
                                    break;
                            }

                            if (preAdd == 0)
                                break;

                            preColumn = 0;
                        }

                        // On a mixed drop of one layout, a warning is shown and the drop is
                        // cancelled. The text depends on whether that layout is auto-mode. With
                        // several layouts, the user confirms or cancels. On Yes, the assignment
                        // pass skips the conflicting tiles.
                        if (bLayoutmix)
                        {
                            CommonLib.Language language = CommonLib.Language.GetInstance();

                            if (layouts.Count == 1)
                            {
                                if (layouts[0].m_nScreenMode == SCREEN_MODE.SCREEN_MODE_AUTO)
                                {
                                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_WARNING, language.GetText("IDS_SVM_MSG_IGNOREMONITORLAYOUTASSIGNMENT"), this);
                                    return;
                                }
                                else
                                {
                                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_WARNING, language.GetText("IDS_SVM_MSG_IGNOREMAPMONITORLAYOUTASSIGNMENT"), this);
                                    return;
                                }
                            }      

                            popupMessageBoxYesNo popupMessageBoxYN = new popupMessageBoxYesNo();
                            if (popupMessageBoxYN.ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_WARNING, language.GetText("IDS_SVM_MSG_CONFIRMMONITORLAYOUTASSIGNMENT"), this) == MessageBoxResult.No)
                                return;
                        }


                        // mypoint indexes the next layout to hand out. uiSouceList holds the
                        // source indexes already assigned in this drop, so a source that spans
                        // several cells gets one layout, not one per cell.
                        MonitorTile mTile = null;
                        int mypoint = 0;

                        int row = hitTestInfo.ViewportInfo.Row; 
                        int column = hitTestInfo.ViewportInfo.Column;
                        List<uint> uiSouceList = new List<uint>();
                        for (; row < this.pWalllayout.m_nRow; row++)
                        {
                            // The column starts at the drop column in the first row only. At the
                            // end of each row it is reset to 0, so later rows are scanned from
                            // their left edge.
                            while (column < this.pWalllayout.m_nCol)
                            {
                                MonitorTile viewMLTile = GetMonitorTileTag(row, column);

                                // Cells that are not decoder tiles are passed over without using a
                                // layout.
                                if (viewMLTile.nDeviceType == CommonLib.SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER)
                                {//<< WALL 모니터(Decoder) 타일

                                    if (GetMonitorTileTag(row, column) == null)
                                    {
                                        Debug.WriteLine("[Error]Target Monitor Tile is null");
                                        return;
                                    }

                                    // A cell whose source was already assigned in this drop is
                                    // skipped without using a layout. For example, if source 5
                                    // covers (0,0) and (0,1), layout A goes to (0,0) and is copied
                                    // to (0,1) by the source-wide loop below, (0,1) is then
                                    // skipped, and layout B goes to (0,2).
                                    if (uiSouceList.FindIndex(delegate(uint sourceIndex)
                                    {
                                        return sourceIndex == viewMLTile.nSourceIndex;
                                    }) >= 0)
                                    {
                                        ++column;
                                        continue;
                                    }

                                    mTile = GetMonitorTileTag(row, column);

                                    // Tiles with source index 0 and locked cells are left as they
                                    // are and do not use a layout.
                                    if (mTile.nSourceIndex == 0 || m_fpSpreadWall_Sheet1.Cells[row, column].Locked)
                                    {//<<System Tag
                                    }
                                    else
                                    {
                                        // Leaves only the column loop. The check after the row
                                        // ends then stops the row loop as well.
                                        if (mypoint >= layouts.Count)
                                                break;

                                        String strName = "";

                                        // The layout is read from dataCenter again. That stored
                                        // copy supplies the name, pattern, screen mode and layout
                                        // type written into the tile.
                                        Layout layout =  dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_LAYOUT, layouts[mypoint].Uuid) as Layout;

                                        if (layout != null)
                                        {
                                            // An auto-mode layout is accepted on tiles with no
                                            // decoder type, on decoder-kit tiles, and on HDMI-only
                                            // tiles when the pattern is 0 or 1. It is labelled
                                            // with a "[LIVE]" prefix and the layout name. Decoder
                                            // types matching neither branch fall through to the
                                            // assignment below without strItemInfo being rebuilt.
                                            if (layout.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_AUTO)
                                            {
                                                if (viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_NONE ||
        viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_DECODERKIT ||
        (viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_HDMIONLY &&
        (int)layout.m_nPattern <= 1))
                                                {
                                                    mTile.strItemInfo = "[LIVE]" + layout.Name + "(" + mTile.LayoutItemUuid + ")";
                                                    mTile.nLayoutPattern = layout.m_nPattern;
                                                    strName = "(" + mTile.LayoutItemUuid + ")";
                                                }
                                                else if (viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_HDMIONLY &&
        (int)layout.m_nPattern > 1)
                                                {
                                                    // The rejected layout is used up, not carried to the
                                                    // next tile. With layouts A (pattern 4) and B, an
                                                    // HDMI-only first tile drops A and the next eligible
                                                    // tile receives B.
                                                    ++mypoint;
                                                    ++column;
                                                    continue;
                                                }
                                            }
                                            else if (layout.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_MAP_SPECIFIC ||
layout.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_MAP_FIT)
                                            {
                                                if (viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_NONE)
                                                {
                                                    mTile.strItemInfo = "[2DMAP]" + layout.Name + "(" + mTile.LayoutItemUuid + ")";
                                                    strName = "(" + mTile.LayoutItemUuid + ")";
                                                    mTile.nLayoutPattern = layout.m_nPattern;
                                                }
                                                else if (viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_HDMIONLY || viewMLTile.nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_DECODERKIT)
                                                {
                                                    ++mypoint;
                                                    ++column;
                                                    continue;
                                                }
                                            }

                                            // These fields are written for every layout that
                                            // reached this point, whichever screen-mode branch it
                                            // passed.
                                            mTile.LayoutItemUuid = layouts[mypoint].Uuid;
                                            mTile.nItemType = MONITOR_ITEM_TYPE.MONITOR_ITEM_TYPE_MONITOR_LAYOUT;
                                            mTile.nScreenMode = layout.m_nScreenMode;
                                        }
                                        else
                                        {
                                            // The layout is no longer in dataCenter. The tile's
                                            // label and name are cleared, that layout is used up,
                                            // and the tile keeps its other fields.
                                            mTile.strItemInfo = "";
                                            mTile.strMLName = "";
                                            ++mypoint;
                                            ++column;
                                            continue;
                                        }                                       

                                        // Only WALL and SVM are copied. Any other layout type
                                        // leaves the tile's previous nLayoutType.
                                        if (layout.m_nLayoutType == LAYOUT_TYPE.WALL)
                                        {
                                            mTile.nLayoutType = LAYOUT_TYPE.WALL;
                                        }
                                        else if (layout.m_nLayoutType == LAYOUT_TYPE.SVM)
                                        {
                                            mTile.nLayoutType = LAYOUT_TYPE.SVM;
                                        }

                                        mTile.strMLName = layout.Name;
                                        
                                        // The cell text shows the wall monitor index and the
                                        // layout name. The tile is stored through Copy(), because
                                        // mTile itself keeps changing in the source-wide loop
                                        // below.
                                        SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, column, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                        SetMonitorTileTag(row, column, mTile.Copy());
                                        // Recording the source index makes the scan skip every
                                        // later cell that shares this source.
                                        uiSouceList.Add(mTile.nSourceIndex);

                                        // The assignment listener runs once per accepted cell,
                                        // before the assignment is copied to the other cells of
                                        // the same source.
                                        if (WallLayout_MonitorItemAssign != null)
                                            WallLayout_MonitorItemAssign(row, column, false);

                                        // Every cell on the wall with the same source index
                                        // receives the assignment. Before each store, mTile takes
                                        // that cell's own wall monitor index, row and column. The
                                        // drop cell matches too, so it is rewritten here, and it
                                        // gets its multi-option cell type only through this loop.
                                        for (int i = 0; i < this.pWalllayout.m_nRow; i++)
                                        {
                                            for (int j = 0; j < this.pWalllayout.m_nCol; j++)
                                            {
                                                MonitorTile listbeforeTile = GetMonitorTileTag(i, j);

                                                if (listbeforeTile != null && listbeforeTile.nSourceIndex == mTile.nSourceIndex)
                                                {
                                                    mTile.nWallMonitorIndex = listbeforeTile.nWallMonitorIndex;
                                                    mTile.nRow = listbeforeTile.nRow;
                                                    mTile.nColumn = listbeforeTile.nColumn;

                                                    SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                                    SetMonitorTileTag(i, j, mTile.Copy());
                                                    SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);
                                                }
                                                
                                            }
                                        }

                                        // Entries in glistbeforeTile with the same source index
                                        // are replaced by the tile now stored at their recorded
                                        // row and column. The list then holds the new assignment
                                        // and not the tile from before the drop.
                                        List<MonitorTile> sameList = glistbeforeTile.FindAll(delegate(MonitorTile compareTile)
                                        {
                                            return compareTile.nSourceIndex == mTile.nSourceIndex;
                                        });
                                        foreach (MonitorTile oldMTile in sameList)
                                        {
                                            MonitorTile oldsourceMTile = GetMonitorTileTag((int)oldMTile.nRow, (int)oldMTile.nColumn);

                                            int choose = glistbeforeTile.FindIndex(delegate(MonitorTile compareTile)
                                            {
                                                return compareTile == oldMTile;
                                            });
                                            if (choose >= 0)
                                            {
                                                glistbeforeTile[choose] = oldsourceMTile;
                                            }
                                        }
                                        // A layout is used up here only after a successful
                                        // assignment. The skip branches above use it up without
                                        // assigning it.
                                        ++mypoint;
                                    }

                                }
                                ++column;
                            }

                            // Once every layout is handed out the scan ends. Otherwise the next
                            // row starts from column 0.
                            if (mypoint >= layouts.Count)
                                break;

                            column = 0;
                        }

                        // Raised once after the scan, even when no tile accepted a layout.
                        if (WallLayout_MonitorItemListToWLDragDrop != null)
                            WallLayout_MonitorItemListToWLDragDrop();
                    }
                }
            }
            else if (this.CurrentDragObject == DRAG_TYPE.CAMERA)
            {
                // A camera drop on the wall layout needs a decoder tile with a nonzero source
                // index under the cursor. Otherwise it is ignored.
                if (this.SpreadMode == SPREAD_MODE.WALLLAYOUT)
                {
                    MonitorTile mTile = GetMonitorTileTag(hitTestInfo.ViewportInfo.Row, hitTestInfo.ViewportInfo.Column);
                    if (mTile.nSourceIndex == 0)
                    {
                        return;
                    }
                    if (mTile.nDeviceType != SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER)
                    {
                        return;
                    }

                    CommonLib.Control.MediaReq mediaObj = null;
                    int i = 0;
                    if (e.Data.GetDataPresent(typeof(RequestObj)))
                    {
                        requestObj = GetDraggedData(e);
                        draggedCamerasUIDList.Initialize(); //기존 정보 초기화, 0도 포함
                        // Collects up to MAX_SCREEN_TILE_NUM camera Uuids in drop order. Items
                        // that are not MediaReq are skipped without taking a slot, so i ends as
                        // the number of cameras kept.
                        foreach (BaseObj baseObj in requestObj.m_lstData)
                        {
                            if (i >= CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM)
                                break;
                            mediaObj = baseObj as CommonLib.Control.MediaReq;
                            if (mediaObj == null)
                                continue;
                            draggedCamerasUIDList[i] = mediaObj.Uuid;
                            i++;
                        }
                        // Blanks the remaining slots so that Uuids left from an earlier, larger
                        // drop are not read as part of this one. Dropping 2 cameras after an
                        // earlier drop of 5 leaves only the first 2 slots filled.
                        for (int j = i; j < CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM; j++)
                        {
                            draggedCamerasUIDList[j] = Guid.Empty;
                        }

                        if (draggedCamerasUIDList == null)
                        {
                            Debug.WriteLine("[Error]Selected item is null");
                            return;
                        }
                    }
                    else
                        return;

                    // Receives the number of cameras kept. The drop cell is then made the selected
                    // and active cell again, and change mode is switched on.
                    this.CameratoWallLayoutDrop(i);

                    this.nSelectedRow = hitTestInfo.ViewportInfo.Row;
                    this.nSelectedColumn = hitTestInfo.ViewportInfo.Column;

                    this.bMonitorChangeMode = true;

                    // The selection made at the start is cleared here. Only the active cell marks
                    // the drop target afterwards.
                    m_fpSpreadWall_Sheet1.ClearSelection();
                    m_fpSpreadWall_Sheet1.SetActiveCell(hitTestInfo.ViewportInfo.Row, hitTestInfo.ViewportInfo.Column);
                }
                else if (this.SpreadMode == SPREAD_MODE.MONITORLAYOUT)
                {
                    requestObj = null;
                    CommonLib.Control.MediaReq mediaObj = null;
                    // A new Guid array starts with every slot set to Guid.Empty, so slots past the
                    // last dropped camera stay empty.
                    Guid[] guidtmp = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                    if (e.Data.GetDataPresent(typeof(RequestObj)))
                    {
                        requestObj = GetDraggedData(e);
                        int addCount = 0;

                        // In monitor-layout mode, any item that is not a camera cancels the whole
                        // drop with an error alert. Unlike the wall-layout path, it is not
                        // skipped.
                        foreach (BaseObj baseObj in requestObj.m_lstData)
                        {
                            mediaObj = baseObj as CommonLib.Control.MediaReq;
                            if (mediaObj == null)
                            {
                                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_ERROR, "Camera 집합이 아닙니다.", this);
                                return;
                            }
                            guidtmp[addCount] = mediaObj.Uuid;
                            addCount++;

                            // Stops at the array size, so extra cameras beyond MAX_SCREEN_TILE_NUM
                            // are ignored and the index never runs past the array.
                            if (addCount == CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM)
                                break;
                        }

                        if (guidtmp == null)
                        {
                            Debug.WriteLine("[Error]Selected item is null");
                            return;
                        }
                    }
                    else
                        return;

                    int row = hitTestInfo.ViewportInfo.Row;
                    int column = hitTestInfo.ViewportInfo.Column;
                    // In monitor-layout mode the cell tag is read as an MLTile, whose cell index
                    // picks the target position in the layout.
                    MLTile mItemTag = (MLTile)m_fpSpreadWall_Sheet1.Cells[row, column].Tag;

                    // Nothing is applied unless a CheckCellLock handler is attached and returns
                    // true, and then only if a CameratoMonitorLayoutDrop handler is also attached.
                    if (this.CheckCellLock != null)
                    {
                        if (CheckCellLock() == false)
                            return;

                        if (this.CameratoMonitorLayoutDrop != null)
                        {
                            uint cellIdx = mItemTag.nCellIndex;
                            // A temporary Layout carries the dropped cameras and the current
                            // gLayoutPattern into SetCamerastoMonitorLayout. Change mode is
                            // switched on before the drop listener is notified.
                            Layout tempLayout = new Layout();
                            tempLayout.m_arrCamUuid = guidtmp;
                            tempLayout.m_nPattern = gLayoutPattern;

                            SetCamerastoMonitorLayout(tempLayout.m_nPattern, tempLayout, cellIdx);

                            bMonitorChangeMode = true;
                            CameratoMonitorLayoutDrop();
                        }
                    }
                }
            }
            else if (this.CurrentDragObject == DRAG_TYPE.MONITOR_SEQUENCE)
            {
                // Sequences follow the same row-order walk as layouts, but no per-drop source list
                // is kept. Every eligible decoder cell takes the next sequence, including cells
                // whose source was already filled in this drop.
                if (this.SpreadMode == SPREAD_MODE.WALLLAYOUT)
                {
                    List<MonitorSequence> sequences = null;
                    if (e.Data.GetDataPresent(typeof(RequestObj)))
                    {
                        requestObj = GetDraggedData(e);
                        sequences = new List<MonitorSequence>();
                        foreach (BaseObj obj in requestObj.m_lstData)
                        {
                            MonitorSequence sequence = obj as MonitorSequence;
                            if (sequence != null)
                                sequences.Add(sequence);
                        }
                        // The list was just created, so only the count matters. It is zero when
                        // the payload held no MonitorSequence objects.
                        if (sequences == null || sequences.Count < 1)
                        {
                            Debug.WriteLine("[Error]Selected item is null");
                            return;
                        }

                        MonitorTile mTile = null;
                        int mypoint = 0;
                        int row = hitTestInfo.ViewportInfo.Row;
                        int column = hitTestInfo.ViewportInfo.Column;
                        for (; row < this.pWalllayout.m_nRow; row++)
                        {
                            while (column < this.pWalllayout.m_nCol)
                            {
                                MonitorTile viewMLTile = GetMonitorTileTag(row, column);

                                if (viewMLTile.nDeviceType == CommonLib.SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER)
                                {//<< WALL 모니터(Decoder) 타일

                                    // The tile under test was already read above. This second
                                    // lookup and the one after it read the same cell again.
                                    if (GetMonitorTileTag(row, column) == null)
                                    {
                                        Debug.WriteLine("[Error]Target Monitor Tile is null");
                                        return;
                                    }

                                    mTile = GetMonitorTileTag(row, column);

                                    // Source index 0 and locked cells are passed over without
                                    // using a sequence.
                                    if (mTile.nSourceIndex == 0 || m_fpSpreadWall_Sheet1.Cells[row, column].Locked)
                                    {//<<System Tag
                                    }
                                    else
                                    {
                                        // The sequence is looked up in dataCenter under the
                                        // MONITORSEQUENCE2 configuration type, and its stored
                                        // ConfigType then decides whether the tile is marked WALL
                                        // or SVM.
                                        MonitorSequence sequence = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_MONITORSEQUENCE2, sequences[mypoint].Uuid) as MonitorSequence;

                                        if (sequence != null)
                                        {
                                            mTile.LayoutItemUuid = sequences[mypoint].Uuid;
                                            mTile.nItemType = MONITOR_ITEM_TYPE.MONITOR_ITEM_TYPE_MONITOR_SEQUENCE;
                                            // A sequence stored under the MONITORSEQUENCE2
                                            // configuration marks the tile as WALL. Any other
                                            // configuration marks it as SVM.
                                            if (sequence.ConfigType == CONFIGURATION_TYPE.CONFIGURATION_MONITORSEQUENCE2)
                                                mTile.nLayoutType = LAYOUT_TYPE.WALL;
                                            else
                                                mTile.nLayoutType = LAYOUT_TYPE.SVM;
                                            mTile.strMLName = sequence.Name;
                                            SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, column, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                            SetMonitorTileTag(row, column, mTile.Copy());
                                            
                                            if (WallLayout_MonitorItemAssign != null)
                                                WallLayout_MonitorItemAssign(row, column, false);
                                            //생성된 전체 타일에  WallMonitorIndex 부여 (SourceIndex)
                                            for (int i = 0; i < this.pWalllayout.m_nRow; i++)
                                            {
                                                // As in the layout path, every cell sharing the
                                                // source index gets the sequence, and mTile takes
                                                // that cell's wall monitor index before it is
                                                // stored. Row and column are not copied here.
                                                for (int j = 0; j < this.pWalllayout.m_nCol; j++)
                                                {
                                                    MonitorTile listbeforeTile = GetMonitorTileTag(i, j);

                                                    if (listbeforeTile != null && listbeforeTile.nSourceIndex == mTile.nSourceIndex)
                                                    {
                                                        mTile.nWallMonitorIndex = listbeforeTile.nWallMonitorIndex;
                                                        SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                                        SetMonitorTileTag(i, j, mTile.Copy());
                                                        SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);                                                
                                                    }
                                                }
                                            }

                                            // Here glistbeforeTile is matched by wall monitor
                                            // index rather than by source index. The matched
                                            // entry's Uuid, name and label are updated in place
                                            // instead of being replaced.
                                            int choose = glistbeforeTile.FindIndex(delegate(MonitorTile compareTile)
                                            {
                                                return compareTile.nWallMonitorIndex == mTile.nWallMonitorIndex;
                                            });
                                            if (choose >= 0)
                                            {
                                                glistbeforeTile[choose].LayoutItemUuid = mTile.LayoutItemUuid;
                                                glistbeforeTile[choose].strMLName = mTile.strMLName;
                                                glistbeforeTile[choose].strItemInfo = mTile.strItemInfo;
                                            }

                                        }
                                        else
                                        {
                                            // A sequence missing from dataCenter clears the tile's
                                            // label and name in memory only. No cell text or tag
                                            // is written for it, but the sequence is still used
                                            // up.
                                            mTile.strItemInfo = "";
                                            mTile.strMLName = "";
                                        }
                                        
                                        // Each eligible cell uses up one sequence, found or not.
                                        // Reaching the end leaves the column loop, and the row
                                        // check below then ends the scan.
                                        ++mypoint;
                                        if (mypoint >= sequences.Count)
                                            break;
                                    }


                                }
                                ++column;
                            }

                            if (mypoint >= sequences.Count)
                            break;

                            column = 0;
                        }

                        // Sent once after the scan, whether or not any tile was assigned.
                        if (WallLayout_MonitorItemListToWLDragDrop != null)
                            WallLayout_MonitorItemListToWLDragDrop();
                    }
                }
            }
            else if (this.CurrentDragObject == DRAG_TYPE.MONITOR_SPOT)
            {
                // Monitor spots use the same walk and copying as sequences, with spot objects and
                // the MONITORSPOT2 configuration type.
                if (this.SpreadMode == SPREAD_MODE.WALLLAYOUT)
                {
                    List<MonitorSpot> spots = null;
                    if (e.Data.GetDataPresent(typeof(RequestObj)))
                    {
                        requestObj = GetDraggedData(e);
                        spots = new List<MonitorSpot>();
                        foreach (BaseObj obj in requestObj.m_lstData)
                        {
                            MonitorSpot spot = obj as MonitorSpot;
                            if (spot != null)
                                spots.Add(spot);
                        }
                        // Zero here means the payload held no MonitorSpot objects.
                        if (spots == null || spots.Count < 1)
                        {
                            Debug.WriteLine("[Error]Selected item is null");
                            return;
                        }

                        MonitorTile mTile = null;
                        int mypoint = 0;
                        int row = hitTestInfo.ViewportInfo.Row;
                        int column = hitTestInfo.ViewportInfo.Column;
                        for (; row < this.pWalllayout.m_nRow; row++)
                        {
                            while (column < this.pWalllayout.m_nCol)
                            {
                                MonitorTile viewMLTile = GetMonitorTileTag(row, column);

                                if (viewMLTile.nDeviceType == CommonLib.SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER)
                                {//<< WALL 모니터(Decoder) 타일

                                    if (GetMonitorTileTag(row, column) == null)
                                    {
                                        Debug.WriteLine("[Error]Target Monitor Tile is null");
                                        return;
                                    }

                                    mTile = GetMonitorTileTag(row, column);

                                    // Source index 0 and locked cells keep their content and do
                                    // not use a spot.
                                    if (mTile.nSourceIndex == 0 || m_fpSpreadWall_Sheet1.Cells[row, column].Locked)
                                    {//<<System Tag
                                    }
                                    else
                                    {
                                        String strName = "";

                                        // The spot is read from dataCenter by Uuid. Its stored
                                        // ConfigType picks WALL for MONITORSPOT2 and SVM
                                        // otherwise.
                                        MonitorSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_MONITORSPOT2, spots[mypoint].Uuid) as MonitorSpot;

                                        if (spot != null)
                                        {
                                            mTile.LayoutItemUuid = spots[mypoint].Uuid;
                                            mTile.nItemType = MONITOR_ITEM_TYPE.MONITOR_ITEM_TYPE_MONITOR_SPOT;
                                            if (spot.ConfigType == CONFIGURATION_TYPE.CONFIGURATION_MONITORSPOT2)
                                                mTile.nLayoutType = LAYOUT_TYPE.WALL;
                                            else
                                                mTile.nLayoutType = LAYOUT_TYPE.SVM;

                                            mTile.strMLName = spot.Name;
                                            SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, column, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                            SetMonitorTileTag(row, column, mTile.Copy());
                                 
                                            if (WallLayout_MonitorItemAssign != null)
                                                WallLayout_MonitorItemAssign(row, column, false);

                                            //생성된 전체 타일에  WallMonitorIndex 부여 (SourceIndex)
                                            for (int i = 0; i < this.pWalllayout.m_nRow; i++)
                                            {
                                                // Every cell with the same source index receives the
                                                // spot, each with its own wall monitor index shown
                                                // beside the spot name.
                                                for (int j = 0; j < this.pWalllayout.m_nCol; j++)
                                                {
                                                    MonitorTile listbeforeTile = GetMonitorTileTag(i, j);

                                                    if (listbeforeTile != null && listbeforeTile.nSourceIndex == mTile.nSourceIndex)
                                                    {
                                                        mTile.nWallMonitorIndex = listbeforeTile.nWallMonitorIndex;
                                                        SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                                        SetMonitorTileTag(i, j, mTile.Copy());
                                                        SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);                                                   
                                                    }
                                                }
                                            }

                                            // The glistbeforeTile entry with the same wall monitor
                                            // index takes the new Uuid, name and label in place.
                                            int choose = glistbeforeTile.FindIndex(delegate(MonitorTile compareTile)
                                            {
                                                return compareTile.nWallMonitorIndex == mTile.nWallMonitorIndex;
                                            });
                                            if (choose >= 0)
                                            {
                                                glistbeforeTile[choose].LayoutItemUuid = mTile.LayoutItemUuid;
                                                glistbeforeTile[choose].strMLName = mTile.strMLName;
                                                glistbeforeTile[choose].strItemInfo = mTile.strItemInfo;
                                            }
                                        }
                                        else
                                        {
                                            // A spot missing from dataCenter clears the label and
                                            // name in memory and still uses up one spot.
                                            mTile.strItemInfo = "";
                                            mTile.strMLName = "";
                                        }                                      
                                        

                                        // One spot per eligible cell. Reaching the end of the list
                                        // stops both loops.
                                        ++mypoint;
                                        if (mypoint >= spots.Count)
                                            break;
                                    }


                                }
                                ++column;
                            }

                            if (mypoint >= spots.Count)
                                break;

                            column = 0;
                        }

                        if (WallLayout_MonitorItemListToWLDragDrop != null)
                            WallLayout_MonitorItemListToWLDragDrop();
                    }
                }
            }
            else if (this.CurrentDragObject == DRAG_TYPE.TILE_SPOT)
            {
                // Tile spots use the same walk with TILESPOT2, but a missing spot ends that cell's
                // processing at once, without the cell-text and copying steps.
                if (this.SpreadMode == SPREAD_MODE.WALLLAYOUT)
                {
                    List<TileSpot> spots = null;
                    if (e.Data.GetDataPresent(typeof(RequestObj)))
                    {
                        requestObj = GetDraggedData(e);
                        spots = new List<TileSpot>();
                        foreach (BaseObj obj in requestObj.m_lstData)
                        {
                            TileSpot spot = obj as TileSpot;
                            if (spot != null)
                                spots.Add(spot);
                        }
                        // Zero means the payload held no TileSpot objects.
                        if (spots == null || spots.Count < 1)
                        {
                            Debug.WriteLine("[Error]Selected item is null");
                            return;
                        }

                        MonitorTile mTile = null;
                        int mypoint = 0;
                        int row = hitTestInfo.ViewportInfo.Row;
                        int column = hitTestInfo.ViewportInfo.Column;
                        for (; row < this.pWalllayout.m_nRow; row++)
                        {
                            while (column < this.pWalllayout.m_nCol)
                            {
                                MonitorTile viewMLTile = GetMonitorTileTag(row, column);

                                if (viewMLTile.nDeviceType == CommonLib.SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER)
                                {//<< WALL 모니터(Decoder) 타일

                                    if (GetMonitorTileTag(row, column) == null)
                                    {
                                        Debug.WriteLine("[Error]Target Monitor Tile is null");
                                        return;
                                    }

                                    mTile = GetMonitorTileTag(row, column);

                                    if (mTile.nSourceIndex == 0 || m_fpSpreadWall_Sheet1.Cells[row, column].Locked)
                                    {//<<System Tag
                                    }
                                    else
                                    {
                                        // The stored tile spot is read from dataCenter. A null
                                        // result clears the tile's label and name, uses up the
                                        // spot and moves to the next column.
                                        TileSpot spot = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TILESPOT2, spots[mypoint].Uuid) as TileSpot;
                                        
                                        if (spot != null)
                                        {
                                            mTile.LayoutItemUuid = spots[mypoint].Uuid;
                                            mTile.nItemType = MONITOR_ITEM_TYPE.MONITOR_ITEM_TYPE_TILE_SPOT;
                                        }
                                        else
                                        {
                                            mTile.strItemInfo = "";
                                            mTile.strMLName = "";
                                            ++mypoint;
                                            // The end-of-list check is repeated here because the
                                            // continue below skips the check at the bottom of the
                                            // column loop.
                                            if (mypoint >= spots.Count)
                                                break;
                                            ++column;
                                            continue;
                                        }

                                        // TILESPOT2 marks the tile as WALL, and any other
                                        // configuration type marks it as SVM.
                                        if (spot.ConfigType == CONFIGURATION_TYPE.CONFIGURATION_TILESPOT2)
                                            mTile.nLayoutType = LAYOUT_TYPE.WALL;
                                        else
                                            mTile.nLayoutType = LAYOUT_TYPE.SVM;

                                        mTile.strMLName = spot.Name;

                                        SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, column, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                        SetMonitorTileTag(row, column, mTile.Copy());
                                        
                                        if (WallLayout_MonitorItemAssign != null)
                                            WallLayout_MonitorItemAssign(row, column, false);

                                        //생성된 전체 타일에  WallMonitorIndex 부여 (SourceIndex)
                                        for (int i = 0; i < this.pWalllayout.m_nRow; i++)
                                        {
                                            // Each cell sharing the source index gets the tile
                                            // spot name and its own wall monitor index, plus the
                                            // multi-option cell type.
                                            for (int j = 0; j < this.pWalllayout.m_nCol; j++)
                                            {
                                                MonitorTile listbeforeTile = GetMonitorTileTag(i, j);

                                                if (listbeforeTile != null && listbeforeTile.nSourceIndex == mTile.nSourceIndex)
                                                {
                                                    mTile.nWallMonitorIndex = listbeforeTile.nWallMonitorIndex;
                                                    SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);
                                                    SetMonitorTileTag(i, j, mTile.Copy());
                                                    SetMultiOptionCellType(i, j, mTile, mTile.nWallMonitorIndex);                                                
                                                }
                                            }
                                        }

                                        // Matched by wall monitor index. The found glistbeforeTile
                                        // entry is updated in place with the new Uuid, name and
                                        // label.
                                        int choose = glistbeforeTile.FindIndex(delegate(MonitorTile compareTile)
                                        {
                                            return compareTile.nWallMonitorIndex == mTile.nWallMonitorIndex;
                                        });
                                        if (choose >= 0)
                                        {
                                            glistbeforeTile[choose].LayoutItemUuid = mTile.LayoutItemUuid;
                                            glistbeforeTile[choose].strMLName = mTile.strMLName;
                                            glistbeforeTile[choose].strItemInfo = mTile.strItemInfo;
                                        }

                                        // The spot is used up only after it was applied. A spot
                                        // missing from dataCenter was already used up in the
                                        // branch above.
                                        ++mypoint;
                                        if (mypoint >= spots.Count)
                                            break;
                                    }


                                }
                                ++column;
                            }

                            if (mypoint >= spots.Count)
                                break;

                            column = 0;
                        }

                        if (WallLayout_MonitorItemListToWLDragDrop != null)
                            WallLayout_MonitorItemListToWLDragDrop();
                    }
                }
            }            
            else if (this.CurrentDragObject == DRAG_TYPE.DECODER)
            {
                // Decoder drops work on WallMonitor cell tags in the wall-assignment spread and,
                // unlike the other branches, do not check SpreadMode.
                requestObj = null;
                List<DecoderMonitor> decoderMonitors = null;

                #region civil

                if (e.Data.GetDataPresent(typeof(RequestObj)))
                {
                    requestObj = GetDraggedData(e);
                    decoderMonitors = new List<DecoderMonitor>();

                    if (requestObj.m_lstData != null && requestObj.m_lstData.Count > 0)
                    {
                        // The type of the first item decides how the whole list is read. A list of
                        // DecoderMonitor objects is cast item by item.
                        if (requestObj.m_lstData[0].GetType() == typeof(DecoderMonitor))
                        {
                            foreach (BaseObj obj in requestObj.m_lstData)
                                decoderMonitors.Add((DecoderMonitor)obj);
                        }
                        else if (requestObj.m_lstData[0].GetType() == typeof(DecoderServer))
                        {//<< Decoder Server가 넘어 오는 경우
                            // When a decoder server is dropped, only the first list element is
                            // used. An HDMI-encoder server gets the naming popup below. Any other
                            // server is expanded into all of its decoder monitors.
                            DecoderServer server = (DecoderServer)(requestObj.m_lstData[0]);

                            if (server.m_nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_HDMIENCODER)
                            {
                                // The drop cell's tag is read as a WallMonitor. It is only changed
                                // if the user enters a name in the popup.
                                WallMonitor viewMLTile = 
                                    (WallMonitor)m_fpSpreadWall_Sheet1.Cells[hitTestInfo.ViewportInfo.Row, hitTestInfo.ViewportInfo.Column].Tag;

                                if (viewMLTile != null)
                                {
                                    popupOtherDevice popup = new popupOtherDevice();
                                    System.Windows.Window parentWnd = FindParentWindow(this);
                                        
                                    if (parentWnd != null)
                                    {
                                        // Centres the popup on the parent window. For example, a
                                        // parent with Top 100 and ActualHeight 800 and a popup of
                                        // Height 200 gives Top = 100 + (400 - 100) = 400.
                                        popup.Top = parentWnd.Top + ((parentWnd.ActualHeight / 2) - (popup.Height / 2));
                                        popup.Left = parentWnd.Left + ((parentWnd.ActualWidth / 2) - (popup.Width / 2));
                                    }
                                    else
                                        popup.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                                    popup.ShowDialog(); 
                                    
                                    // An empty name leaves the drop cell unchanged. A non-empty
                                    // one becomes the source name, and the source type is set to
                                    // HDMI encoder.
                                    if (popup.textboxDeviceName.Text != "")
                                    {         
                                        viewMLTile.m_strSourceName = popup.textboxDeviceName.Text;
                                        viewMLTile.m_nMonitorSourceType = SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_HDMIENCODER;                                       
                                        
                                        // TWO and BIG walls label the cell with the wall monitor
                                        // index, SEAMLESS walls with the source index. Other wall
                                        // types get no text update, but the tag is still written
                                        // back.
                                        if (pWallDevice.m_nWallType == WALL_TYPE.TWO || pWallDevice.m_nWallType == WALL_TYPE.BIG)
                                        {
                                            SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, hitTestInfo.ViewportInfo.Row, hitTestInfo.ViewportInfo.Column,
                                                viewMLTile.m_nWallMonitorIndex.ToString(), viewMLTile.m_strSourceName);
                                        }
                                        else if (pWallDevice.m_nWallType == WALL_TYPE.SEAMLESS)
                                        {
                                            SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, hitTestInfo.ViewportInfo.Row, hitTestInfo.ViewportInfo.Column,
                                                viewMLTile.m_nSourceIndex.ToString(), viewMLTile.m_strSourceName);
                                        }

                                        m_fpSpreadWall_Sheet1.Cells[hitTestInfo.ViewportInfo.Row, hitTestInfo.ViewportInfo.Column].Tag
                                            = viewMLTile.Copy();
                                    }
                                }

                                // TWO walls are renumbered whether or not a name was entered. The
                                // encoder path then returns without posting the layout event.
                                if (pWallDevice.m_nWallType == WALL_TYPE.TWO)
                                    InitWMonitorindex(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, pWallDevice.m_nRow, pWallDevice.m_nColumn);
                                return;
                            }

                            foreach (DecoderMonitor monitor in server.m_lstDecoderMonitor)
                                decoderMonitors.Add(monitor);
                        }
                    }
                    else
                    {
                        // An empty payload list ends the drop.
                        Debug.WriteLine("[Error]Selected item is null");
                        return;
                    }

                    // Catches a dropped server that has no decoder monitors, or a list that
                    // yielded none.
                    if (decoderMonitors == null || decoderMonitors.Count < 1)
                    {
                        Debug.WriteLine("[Error]Selected item is null");
                        return;
                    }
                }
                else
                    return;

                // i is reused later as the row index of the assignment pass.
                int i = 0;

                // License count, part one: every dropped monitor whose parent server has decoder
                // type NONE counts as one channel.
                int appendMonitorCount = 0;

                //drop 될 decoder server정보 검색
                foreach (DecoderMonitor monitor in decoderMonitors)
                {
                    DecoderServer server = (DecoderServer)dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_DECODERSERVER, monitor.ParentUuid);
                    if (server != null && server.m_nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_NONE)
                        appendMonitorCount++;
                }

                int startRow = hitTestInfo.ViewportInfo.Row;
                int startCol = hitTestInfo.ViewportInfo.Column;
                int dMonitor_index = 0;
                
                //drop될 디코더 모니터 개수와 Wall의 생성된 Tile 개수를 체크하여 추가된 만큼 할당값 설정
                for (int i2 = 0; i2 < m_fpSpreadWall_Sheet1.RowCount; i2++)
                {                    
                    // License count, part two: cells already holding a NONE-type server's monitor
                    // are added. The cells about to be overwritten are skipped: the drop cell and
                    // the next decoderMonitors.Count - 1 cells in row order. With 3 monitors
                    // dropped at (0,1) on a 2x3 sheet, (0,1), (0,2) and (1,0) are skipped.
                    for (int j = 0; j < m_fpSpreadWall_Sheet1.ColumnCount; j++)
                    {
                        if ((i2 == startRow && j == startCol) ||
                            (dMonitor_index > 0 && dMonitor_index < decoderMonitors.Count))
                        {
                            dMonitor_index++;
                            continue;
                        }

                        if (m_fpSpreadWall_Sheet1.Cells[i2, j].Tag != null)
                        {
                            WallMonitor mltile = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[i2, j].Tag;

                            if (mltile != null)
                            {
                                DecoderServer server = 
                                    (DecoderServer)dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_DECODERSERVER, mltile.m_DecoderUuid);

                                if (server != null)
                                {
                                    // The stored decoder monitor index is 1-based, so 1 is
                                    // subtracted to index the server's monitor list. An index of 1
                                    // selects element 0.
                                    Guid DecoderMonitorUuid = server.m_lstDecoderMonitor[(int)(mltile.m_nDecoderMonitorIndex - 1)].Uuid;

                                    // A monitor being dropped again is not counted a second time,
                                    // so moving an existing monitor inside the wall does not use
                                    // an extra channel.
                                    if (server.m_nDecoderType == CommonLib.DECODER_TYPE.DECODER_TYPE_NONE &&
                                        decoderMonitors.Find(v => v.Uuid == DecoderMonitorUuid) == null)
                                    {
                                        appendMonitorCount++;
                                    }
                                }
                            }
                        }
                    }    
                }

                // LIC장비 수량 체크
                if (pWallDevice.m_nLicenseChannel < appendMonitorCount)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_ERROR, CommonLib.Language.GetInstance().GetText("IDS_SVM_LICENSE_CHANNEL_FULL"), this);
                    return;
                }

                // Assignment pass in row order from the drop cell. startCol serves as the column
                // counter and is reset to 0 after the first row. dropcount indexes the next
                // monitor to place.
                WallMonitor wallMonitor = null;
                i = startRow;
                int dropcount = 0;
                for (; i < m_fpSpreadWall_Sheet1.RowCount; i++)
                {
                    for (; startCol < m_fpSpreadWall_Sheet1.ColumnCount; startCol++)
                    {
                        // A cell without a tag only produces a debug line here. The null check
                        // below then skips it without using a monitor.
                        if (m_fpSpreadWall_Sheet1.Cells[i, startCol].Tag == null)
                        {
                            Debug.WriteLine("[Error]Target Monitor Tile is null");
                        }

                        wallMonitor = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[i, startCol].Tag;

                        if (wallMonitor != null)
                        {
                            UInt32 monitorIndex = 0;
                            String strName = "";

                            // The monitor's parent server is looked up in dataCenter. If it is
                            // missing, dropcount does not advance, so the same monitor is tried
                            // again at the next cell.
                            DecoderServer server = 
                                dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_DECODERSERVER, decoderMonitors[dropcount].ParentUuid) as DecoderServer;
                            if (server != null)
                            {
                                // The name and 1-based decoder index are taken from the server's
                                // own monitor list. If no Uuid matches, the name stays empty and
                                // the index stays 0.
                                foreach (DecoderMonitor monitor in server.m_lstDecoderMonitor)
                                {
                                    if (monitor.Uuid == decoderMonitors[dropcount].Uuid)
                                    {
                                        strName = monitor.Name;
                                        monitorIndex = monitor.m_nDecoderMonitorIndex;
                                        break;
                                    }
                                }

                                // Called with this decoder monitor before it is written into the
                                // current cell.
                                ClearAssignedWallMonitor(server.Uuid, monitorIndex);

                                wallMonitor.m_DecoderUuid = server.Uuid;
                                wallMonitor.m_nDecoderMonitorIndex = monitorIndex;

                                // A nonzero wall monitor index becomes the source index. A zero
                                // index keeps the cell's existing source index.
                                if(wallMonitor.m_nWallMonitorIndex != 0)
                                {
                                    wallMonitor.m_nSourceIndex = wallMonitor.m_nWallMonitorIndex;
                                }
                            
                                wallMonitor.m_strSourceName = strName;
                                wallMonitor.m_nMonitorSourceType = SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER;

                                // The label follows the same wall-type rule as the encoder path.
                                // The tag is written back only for TWO, BIG and SEAMLESS walls.
                                if (pWallDevice.m_nWallType == WALL_TYPE.TWO || pWallDevice.m_nWallType == WALL_TYPE.BIG)
                                {
                                    SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, i, startCol, wallMonitor.m_nWallMonitorIndex.ToString(), strName);
                                    m_fpSpreadWall_Sheet1.Cells[i, startCol].Tag = wallMonitor.Copy();
                                }
                                else if (pWallDevice.m_nWallType == WALL_TYPE.SEAMLESS)
                                {
                                    SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, i, startCol, wallMonitor.m_nSourceIndex.ToString(), strName);
                                    m_fpSpreadWall_Sheet1.Cells[i, startCol].Tag = wallMonitor.Copy();
                                }

                                dropcount++;

                                // Stops once every dropped monitor is placed. The row check below
                                // then ends the outer loop.
                                if (dropcount >= decoderMonitors.Count)
                                    break;
                            }
                        }
                    }
                    if (dropcount >= decoderMonitors.Count)
                    {
                        break;
                    }
                    startCol = 0;
                }

                // TWO walls have their wall monitor indexes reset over the full device grid after
                // the assignment.
                if (pWallDevice.m_nWallType == WALL_TYPE.TWO)
                    InitWMonitorindex(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, pWallDevice.m_nRow, pWallDevice.m_nColumn);
                #endregion civil

                // Only a completed decoder assignment reaches this point. The SET_LAYOUT console
                // event carries the original sender and drag arguments to dataCenter.
                EventObj eventObj = new EventObj(EVENT_TYPE.CONSOLE, SUB_EVENT_TYPE.SUB_EVENT_TYPE_SET_LAYOUT);
                eventObj.m_lstData.Add(new SpreadEvent(sender, e));
                
                dataCenter.UpdateDataCenter(eventObj);
            }
        }
        
    }
}
