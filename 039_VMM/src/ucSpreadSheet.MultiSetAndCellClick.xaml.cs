/*
 * Handles the wall-layout spread grid: it unwraps drag payloads, assigns camera groups and monitor
 * layouts to tiles, and turns mouse releases into tile swaps or cell merges. CellClick stores the
 * clicked cell in nSelectedRow and nSelectedColumn, arms bLock, sets bMergepossible, raises the
 * two click events and posts a selection-changed event to dataCenter. MouseUp then reads those
 * fields, together with gcellChange and gFirst_cursorPositionX/Y, to choose between swapping two
 * tiles and merging the selected range. After a swap or merge, InitWMonitorindex renumbers the
 * cells in row-major order so wall indices follow the grid's current shape.
 * SetCameraGroupMonitorLayout starts at the selected cell and hands out ids from
 * draggedCamerasUIDList to eligible tiles.
 */
using FarPoint.Win.Spread; // fp common
using System;

using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using System.Windows.Ink;
using FarPoint.Win.Spread.Model;
using CommonLib.Channels;
using Unity;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using CommonLib;



namespace VMM
{
    /// <summary>
    /// ucSpreadSheet.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucSpreadSheet
    {
        #region 1. About MultiOption Cell Point, DynamicCursor, SetStringRowNumber, SetCursorClickPointerPosition,CellCut,Paste...
        #region 1.1 MultiOption Type Spread Set Cell GetCell..

        /// <summary>
        /// Returns the RequestObj carried by a WinForms drag, or null when the data does not offer
        /// that type. The spread is a WinForms control, so data coming from a WPF drag source
        /// arrives wrapped. The method reaches the inner System.Windows.DataObject by reflection
        /// and reads the object from it.
        /// </summary>
        private CommonLib.RequestObj GetDraggedData(System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(CommonLib.RequestObj)))
            {
                //다른 프로세스가 넣어논 자료를 WPF형태로 바꿔서 꺼내오기
                CommonLib.RequestObj draggedRequestObj = null;
                // The WinForms data object's private innerData field holds a wrapper, and that
                // wrapper's own private innerData field holds the WPF DataObject. Both fields are
                // looked up by name as non-public instance fields.
                System.Reflection.FieldInfo field = e.Data.GetType().GetField("innerData", System.Reflection.BindingFlags.Instance
                                                                                    | System.Reflection.BindingFlags.NonPublic);

                object innerData = field.GetValue(e.Data);
                field = innerData.GetType().GetField("innerData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // The "as" cast yields null when the inner object is not a WPF DataObject.
                System.Windows.DataObject dataInner = field.GetValue(innerData) as System.Windows.DataObject;


                // Reading by type from the WPF DataObject gives back the RequestObj placed there
                // by the drag source.
                draggedRequestObj = (CommonLib.RequestObj)dataInner.GetData(typeof(CommonLib.RequestObj));

                return draggedRequestObj;
            }
            return null;

        }
        #region Root Path.
        /// <summary>
        /// Control.Parent은 오직 WPF 어플리케이션 내에서만 유효함.
        /// Root부터 역순으로 타고 올라가서 Parent를 찾아야 하는 경우 사용 가능.
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public Window FindParentWindow(DependencyObject child)
        {

            // Climbs one VisualTreeHelper.GetParent step per recursive call until it reaches a
            // Window. It returns null as soon as a node has no visual parent, for example an
            // element that is not yet attached to any window.
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            if (parent == null) return null;

            Window parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow;
            }
            else
            {
                return FindParentWindow(parent);
            }
        }
        #endregion Root path.
        #region Multi Set

        /// <summary>
        /// Picks a label routine from layout.m_nPattern. Patterns numbered below 12 use the normal
        /// grid routine, patterns of 12 and above use the merged custom routine, and CUSTOM_5_7 has
        /// its own routine. A null layout does nothing.
        /// </summary>
        public void SetCamerastoMonitorLayout(LAYOUT_PATTERN LayoutPattern, Layout layout, uint nTileNumber)
        {

            if (layout != null)
            {
                // GetMLPattern runs first because every branch below passes on g_nMLRow, g_nMLCol
                // and, for custom patterns, the g_nMerged* values.
                GetMLPattern(layout.m_nPattern);
                // The branch is chosen from the enum's integer value. A pattern with value 3 takes
                // the normal routine, and one with value 14 takes the custom merged routine,
                // unless that value is CUSTOM_5_7.
                if ((int)layout.m_nPattern < 12 && layout != null)
                {

                    SetNormalPatternLabel(g_nMLRow, g_nMLCol, layout, nTileNumber);
                }
                else if (((int)layout.m_nPattern >= 12) && layout != null && (layout.m_nPattern != LAYOUT_PATTERN.CUSTOM_5_7))
                {
                    SetCustomPatternLabel(g_nMLRow, g_nMLCol, layout, g_nMergedRow, g_nMergedCol, g_nMergedRowSpan, g_nMergedColSpan, nTileNumber);
                }
                else if ((layout != null) && (layout.m_nPattern == LAYOUT_PATTERN.CUSTOM_5_7))
                {
                    SetCustomPatternLabel2(g_nMLRow, g_nMLCol, layout, nTileNumber);
                }
            }
        }

        /// <summary>
        /// Hands out ids from draggedCamerasUIDList in row-major order, starting at the selected
        /// cell, ncameraCount ids per eligible tile. Locked cells, tiles with a zero source index,
        /// and tiles that are not wall monitors receive nothing. HW_DECODER tiles also receive
        /// nothing when the pattern is above SQURE_2X2.
        /// </summary>
        public void SetCameraGroupMonitorLayout(CommonLib.LAYOUT_PATTERN LayoutPattern, System.Guid[] UuidList, int ncameraCount, string strWLName)
        {
            // Index into draggedCamerasUIDList, shared across all tiles so each tile continues
            // where the previous one stopped. With ncameraCount 4, the first tile takes ids 0–3
            // and the next takes ids 4–7.
            int draggedCamerasUIDListIndex = 0;
            // Counts anchor cells in row-major order from (0,0), not from the selected cell, and
            // forms the name suffix. With strWLName "W", the third anchor is named "W_3".
            int nSequence = 0;
            // The pre-check scan below starts at the selected cell, not at the top-left of the
            // grid.
            int r = nSelectedRow;
            int c = nSelectedColumn;

            // Without a wall layout there is no grid size to walk, so the method only shows an
            // error alert.
            if (pWalllayout == null)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, "Wall Layout 정보가 올바르지 않습니다.", this);
            }
            else
            {
                /// <summary>
                /// 할당 전 cell이 디코더인 경우, 할당할지 물어봄.
                /// i를 돌려가면서 할당하므로, 할당하고 나서 물어볼 수 없다.
                /// </summary>
                #region 할당 tile에 디코더 연결 여부 체크
                bool bDecoder = false;
                Dictionary<int, LAYOUT_PATTERN> destPatternDic = new Dictionary<int, LAYOUT_PATTERN>();
                // c is reset to 0 only when the row advances. The scan therefore covers the
                // selected cell and every later cell in row-major order.
                for (; r < pWalllayout.m_nRow; r++, c = 0)
                    for (; c < pWalllayout.m_nCol; c++)
                    {
                        MonitorTile MLTile = GetMonitorTileTag(r, c);

                        if (MLTile != null && MLTile.nDecoderType == DECODER_TYPE.HW_DECODER && (int)LayoutPattern > (int)LAYOUT_PATTERN.SQURE_2X2)
                        {
                            bDecoder = true;
                            break;
                        }
                    }
                #endregion
                // The confirmation is asked once, before any tile changes, because tiles are
                // assigned one by one inside the loop below. Answering No leaves every tile
                // untouched.
                if (bDecoder)
                {
                    CommonLib.Language lStringDataManager = CommonLib.Language.GetInstance();

                    if (new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.CONFIRM, lStringDataManager.GetText("IDS_SVM_MSG_CONFIRMMONITORLAYOUTASSIGNMENT"), this) == System.Windows.MessageBoxResult.No)
                    {
                        return;
                    }
                }
                // Source indices already handled in this call. A later tile that shares one of
                // them is skipped, because the copy loop below has already written the same
                // assignment into it.
                List<uint> nCameraSourceList = new List<uint>();
                for (r = 0; r < pWalllayout.m_nRow; r++)
                    for (c = 0; c < pWalllayout.m_nCol; c++)
                    {

                        nSequence++;
                        // Cells covered by a span, other than its anchor, are skipped and not
                        // counted. Example: with a 2x2 span at (0,0) on a 3-column grid, (0,0) is
                        // 1, (0,1) is skipped, (0,2) is 2 and (1,0) is skipped.
                        FarPoint.Win.Spread.Model.CellRange cellRangeTemp = m_fpSpreadWall_Sheet1.GetSpanCell(r, c);
                        if (cellRangeTemp != null)
                            if ((cellRangeTemp.Row != r) || (cellRangeTemp.Column != c))
                            {
                                nSequence--;
                                continue;
                            }
                        #region 할당할 cell에 대한 건너뛰기 판단.
                        // Cells before the selected cell in row-major order get no ids, but
                        // nSequence has already counted them, so names keep their grid position.
                        if (r < iSelectedRow || ((r == iSelectedRow) && (c < iSelectedColumn))) continue;


                        MonitorTile monitorTile = GetMonitorTileTag(r, c);

                        if (monitorTile == null) continue;

                        // 이미 할당된 source index라면 중복 할당하지 않음.
                        bool isEQ;
                        if (monitorTile != null)
                            isEQ = nCameraSourceList.FindIndex(n => n == monitorTile.nSourceIndex) < 0;
                        else isEQ = true;

                        if (!(isEQ)) continue;
                        #endregion 할당할 cell에 대한 체크.
                        // Locked cells keep their current content.
                        if (m_fpSpreadWall_Sheet1.Cells[r, c].Locked) { continue; }

                        // Only tiles with a non-zero source index and a WALL_MONITOR device type
                        // receive ids.
                        if (monitorTile.nSourceIndex != 0 && monitorTile.nDeviceType == CommonLib.SVM_DEVICE_TYPE.WALL_MONITOR)
                        {
                            if (monitorTile.nDecoderType == DECODER_TYPE.HW_DECODER && ((int)LayoutPattern > (int)LAYOUT_PATTERN.SQURE_2X2))
                            {
                                // When the pattern is above SQURE_2X2, HW_DECODER tiles are skipped
                                // even after a Yes answer. The prompt only decides whether the
                                // other tiles are assigned.
                                continue;
                            }
                            {
                                // A fresh array of MAX_SCREEN_TILE_NUM entries replaces the old
                                // one, so ids from an earlier assignment do not stay in the unused
                                // slots.
                                monitorTile.layoutCameraGroup.m_arrCamUuid = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
                                // Copies up to ncameraCount ids and stops early at the end of the
                                // list or at Guid.Empty. Example: with 6 ids and ncameraCount 4,
                                // the first tile gets 4 ids, the second gets 2, and the method
                                // then returns at the check at the end of the tile.
                                for (int draggedCount = 0; draggedCount < ncameraCount; draggedCount++)
                                {
                                    monitorTile.layoutCameraGroup.m_arrCamUuid[draggedCount] = draggedCamerasUIDList[draggedCamerasUIDListIndex];
                                    draggedCamerasUIDListIndex++;

                                    // 선택한 uid 값을 배치하다가 null 값이면 끝냄.
                                    if ((draggedCamerasUIDList.Length <= draggedCamerasUIDListIndex) || (draggedCamerasUIDList[draggedCamerasUIDListIndex] == System.Guid.Empty))
                                    {
                                        break;
                                    }
                                }

                                // The name uses the anchor's nSequence, so it reflects grid
                                // position, not how many tiles were assigned.
                                string strName = strWLName + "_" + nSequence;
                                monitorTile.nLayoutType = LAYOUT_TYPE.CAMERA_GROUP;

                                monitorTile.layoutCameraGroup.m_nPattern = LayoutPattern;
                                monitorTile.strMLName = strName;
                                monitorTile.strItemInfo = strName;
                                monitorTile.nLayoutPattern = LayoutPattern;
                                monitorTile.layoutCameraGroup.m_nLayoutType = LAYOUT_TYPE.CAMERA_GROUP;
                                // The tile's item is now the camera group described by
                                // layoutCameraGroup, so the layout item id is set to Guid.Empty.
                                monitorTile.LayoutItemUuid = Guid.Empty;
                                monitorTile.nScreenMode = SCREEN_MODE.SINGLE;
                                monitorTile.nItemType = MONITOR_ITEM_TYPE.ITEM_CAMERA_GROUP;

                                SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, r, c, monitorTile.nWallMonitorIndex.ToString(), strName);
                                // Each tag is set from monitorTile.Copy() rather than from
                                // monitorTile, because the loop below keeps overwriting
                                // nWallMonitorIndex, nRow and nColumn on monitorTile.
                                SetMonitorTileTag(r, c, monitorTile.Copy());
                                SetMultiOptionCellType(r, c, monitorTile, monitorTile.nWallMonitorIndex);

                                // The source index is recorded so the main loop skips the other
                                // cells that the loop below fills.
                                nCameraSourceList.Add(monitorTile.nSourceIndex);
                                // Every cell whose tag has the same source index receives this
                                // assignment, keeping its own wall index, row and column. The
                                // current anchor matches as well and is rewritten the same way.
                                for (int lcnR = 0; lcnR < pWalllayout.m_nRow; lcnR++)
                                    for (int lcnC = 0; lcnC < pWalllayout.m_nCol; lcnC++)
                                    {
                                        MonitorTile mTile = GetMonitorTileTag(lcnR, lcnC);
                                        if (mTile != null && mTile.nSourceIndex == monitorTile.nSourceIndex)
                                        {
                                            monitorTile.nWallMonitorIndex = mTile.nWallMonitorIndex;
                                            monitorTile.nRow = mTile.nRow;
                                            monitorTile.nColumn = mTile.nColumn;
                                            SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, lcnR, lcnC, monitorTile.nWallMonitorIndex.ToString(), monitorTile.strMLName);
                                            SetMonitorTileTag(lcnR, lcnC, monitorTile.Copy());
                                            SetMultiOptionCellType(lcnR, lcnC, monitorTile, monitorTile.nWallMonitorIndex);

                                        }
                                    }
                                // Entries of glistbeforeTile with this source index are replaced
                                // by the current tags at their stored row and column, so that list
                                // now holds the new assignment.
                                List<MonitorTile> beforelist = glistbeforeTile.FindAll(n => n.nSourceIndex == monitorTile.nSourceIndex);
                                foreach (var oldMTile in beforelist)
                                {
                                    MonitorTile newMTile = GetMonitorTileTag((int)oldMTile.nRow, (int)oldMTile.nColumn);
                                    int index = glistbeforeTile.FindIndex(n => n == oldMTile);
                                    if (index >= 0)
                                    {
                                        glistbeforeTile[index] = newMTile;
                                    }
                                }
                                #region event fire..
                                // WallLayout_MonitorItemAssign is raised once per anchor tile assigned, with its row, its
                                // column and true.
                                if (WallLayout_MonitorItemAssign != null)
                                {
                                    // Fired after the tags are written, so handlers that read the
                                    // cell see the camera group.
                                    WallLayout_MonitorItemAssign(r, c, true);
                                }
                                #endregion

                                // Once the ids are used up or an empty id is reached, the method
                                // ends. Otherwise it moves on to the next eligible tile, and any
                                // ids left when the grid ends stay unassigned.
                                if ((draggedCamerasUIDList.Length <= draggedCamerasUIDListIndex) || (draggedCamerasUIDList[draggedCamerasUIDListIndex] == System.Guid.Empty))
                                {
                                    return;
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Returns whether the decoder bound to MLTile supports LayoutPattern. An empty DecoderUuid
        /// shows an alert and returns false. Otherwise the decoder's m_nTilePatternCap is stored in
        /// m_nMonitorPatternCap and bit (1 &lt;&lt; pattern) is tested; a pattern with value 3
        /// tests mask 8.
        /// </summary>
        private bool CheckSlaveConsoleMonitorTilePattern(MonitorTile MLTile, LAYOUT_PATTERN LayoutPattern)
        {
            if (MLTile.DecoderUuid == System.Guid.Empty)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, "Nothing is assigned.", this);
                return false;
            }
            else
            {
                // When no decoder in the list matches, m_nMonitorPatternCap keeps whatever value
                // it held before this call.
                List<CommonLib.BaseUnit> lst = dataCenter.SelectItemList(CommonLib.CHANNEL_TYPE.ECHN_UNIT_DECODER, "list") as List<CommonLib.BaseUnit>;
                if (lst != null)
                {
                    // Each BaseUnit in the list is cast to DecoderServer by the foreach.
                    foreach (DecoderServer ds in lst)
                    {
                        if (MLTile.DecoderUuid == ds.Uuid)
                        {
                            m_nMonitorPatternCap = ds.m_nTilePatternCap;
                        }
                    }
                }

                // A capability of zero returns false with no alert, unlike the other two failures.
                if (m_nMonitorPatternCap == 0)
                    return false;

                CommonLib.LAYOUT_PATTERN_BIT newPatternBit = (CommonLib.LAYOUT_PATTERN_BIT)(1 << (int)LayoutPattern);
                if ((m_nMonitorPatternCap & (int)newPatternBit) == 0)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.ERROR, "Pattern is wrong.", this);
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region WPF Form Drag&Drop

        /// <summary>
        /// Every drag entering the spread is shown with the Copy effect, whatever data it carries.
        /// </summary>
        private void m_fpSpreadWall_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            //드래그 가능한 행위임을 보여주기 위해 그려지는 Mouse Cursor form
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        /// <summary>
        /// Decides what a mouse release means. cellTurned is the first selection range, whose
        /// top-left is the start cell, and the release pixel gives the target (row, column). With
        /// left Shift or Ctrl held, only the selection moves to the target. Otherwise, while bLock
        /// is set, the release either swaps the start and target tiles or merges the selected range
        /// into one span.
        /// </summary>
        private void m_fpSpreadWall_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // With no selection there is no start cell, so the release is ignored.
            FarPoint.Win.Spread.Model.CellRange cellTurned = m_fpSpreadWall.ActiveSheet.GetSelection(0);
            if (cellTurned == null) return;
            // gcellChange supplies r and c. The merge path uses them to ignore a release on that
            // same cell and takes the merged cell's tile from there.
            int r = gcellChange.Row;
            int c = gcellChange.Column;
            SPREAD_TYPE spreadType = SPREAD_TYPE.WALLLAYOUT_SPREAD;


            // An untagged start cell is treated as WALL_NONE_SPREAD. A tagged start cell on a
            // WALLLAYOUT_NAVIGATOR sheet ignores the release.
            MonitorTile mMonitor = GetMonitorTileTag(cellTurned.Row, cellTurned.Column);
            if (mMonitor == null)
            {
                spreadType = SPREAD_TYPE.WALL_NONE_SPREAD;
            }
            else
            {
                spreadType = SPREAD_TYPE.WALLLAYOUT_SPREAD;
                if ((SPREAD_TYPE)m_fpSpreadWall.Tag == SPREAD_TYPE.WALLLAYOUT_NAVIGATOR)
                {
                    return;
                }
            }

            int viewRowIndex = m_fpSpreadWall.GetActiveRowViewportIndex();
            int viewColumnIndex = m_fpSpreadWall.GetActiveColumnViewportIndex();
            // The release pixel is mapped to a cell within the active row and column viewports.
            FarPoint.Win.Spread.Model.CellRange cellToPixel
                = m_fpSpreadWall.GetCellFromPixel(viewRowIndex, viewColumnIndex, e.X, e.Y);
            // Find out parent cell
            int row = 0;
            int column = 0;
            // When the release lands in a range larger than 1x1, the target moves to that range's
            // anchor. A release on (3,4) inside a 2x2 span anchored at (2,3) gives the target
            // (2,3).
            FarPoint.Win.Spread.Model.CellRange parentCell = cellRange(cellToPixel.Row, cellToPixel.Column);
            if (parentCell != null)
            {
                if ((parentCell.ColumnCount + parentCell.RowCount) > 2)
                {
                    row = parentCell.Row;
                    column = parentCell.Column;
                }
            }
            else
            {
                row = cellToPixel.Row;
                column = cellToPixel.Column;
            }

            // Negative indices end the handler before any cell is read.
            if (row < 0 || column < 0)
            {
                return;
            }
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
            {
                // Shift or Ctrl replaces the selection with the single target cell and changes no
                // tiles.
                m_fpSpreadWall.ActiveSheet.ClearSelection();
                m_fpSpreadWall.ActiveSheet.AddSelection(row, column, 1, 1);
            }
            else
            {
                bool isOverlappedContent = false;
                if (bLock)
                {
                    if (spreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                    {
                        // The pointer check uses the position recorded for the first click and the
                        // start cell, and its result selects the swap path.
                        isOverlappedContent = CheckMousePointerLocation(gFirst_cursorPositionX, gFirst_cursorPositionY, cellTurned.Row, cellTurned.Column);
                        CellRange merged_cellrange = m_fpSpreadWall_Sheet1.GetSpanCell(cellTurned.Row, cellTurned.Column);
                        // On MATRIX_WALL and MONITORMERGEWALL walls, a start cell inside any span always takes the
                        // swap path.
                        if ((pWallDevice.m_nWallType == CommonLib.WALL_TYPE.MATRIX_WALL || pWallDevice.m_nWallType == CommonLib.WALL_TYPE.MONITORMERGEWALL) && merged_cellrange != null)
                        {
                            isOverlappedContent = true;
                        }
                    }
                    if (isOverlappedContent)
                    {
                        // Releasing on the start cell itself changes nothing.
                        if (row == cellTurned.Row && column == cellTurned.Column)
                        {
                            return;
                        }

                        if (spreadType != SPREAD_TYPE.WALLLAYOUT_SPREAD)
                        {
                            return;
                        }
                        // A start tile with no source index cannot be swapped.
                        if (mMonitor.nSourceIndex == 0)
                        {
                            return;
                        }
                        MonitorTile MorphedTile = GetMonitorTileTag(row, column);
                        uint nO = MorphedTile.nSourceIndex;
                        string strO = MorphedTile.strMLName;
                        FarPoint.Win.Spread.CellType.MultiOptionCellType cellO = (MultiOptionCellType)m_fpSpreadWall_Sheet1.Cells[row, column].CellType;


                        MonitorTile mTile = GetMonitorTileTag(cellTurned.Row, cellTurned.Column);
                        uint uXid = mTile.nSourceIndex;
                        string strName = mTile.strMLName;
                        MultiOptionCellType cellT = (MultiOptionCellType)m_fpSpreadWall_Sheet1.Cells[cellTurned.Row, cellTurned.Column].CellType;

                        // The swap needs a non-zero source index on both tiles, and neither cell
                        // may be locked.
                        if ((MorphedTile.nSourceIndex != 0 && mTile.nSourceIndex != 0) && !(GetCellLock(row, column)) && !(GetCellLock(cellTurned.Row, cellTurned.Column)))
                        {
                            if (mTile.nSourceIndex == 0 && MorphedTile.nSourceIndex == 0)
                            {
                                return;
                            }
                            else if (mTile.nDeviceType != CommonLib.SVM_DEVICE_TYPE.WALL_MONITOR || MorphedTile.nDeviceType != CommonLib.SVM_DEVICE_TYPE.WALL_MONITOR)
                            {
                                return;
                            }

                            // The tile records trade cells while each cell keeps its own source
                            // index. Start source 5 named A and target source 9 named B become:
                            // target shows A with source 9, and start shows B with source 5.
                            SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, row, column, mTile.nWallMonitorIndex.ToString(), strName);
                            mTile.nSourceIndex = nO;
                            SetMonitorTileTag(row, column, mTile);
                            SetMultiOptionCellType(row, column, mTile, mTile.nWallMonitorIndex);

                            SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, cellTurned.Row, cellTurned.Column, MorphedTile.nWallMonitorIndex.ToString(), strO);
                            MorphedTile.nSourceIndex = uXid;
                            SetMonitorTileTag(cellTurned.Row, cellTurned.Column, MorphedTile);

                            SetMultiOptionCellType(cellTurned.Row, cellTurned.Column, MorphedTile, MorphedTile.nWallMonitorIndex);

                            // Clearing bLock means a further release needs a new CellClick before
                            // it can swap or merge again.
                            bLock = false;

                            // Renumbered after the swap because wall indices follow cell order. WallLayoutCellExchanged
                            // then gets the target row and column, followed by the start row and
                            // column.
                            InitWMonitorindex(SPREAD_TYPE.WALLLAYOUT_SPREAD, pWalllayout.m_nRow, pWalllayout.m_nCol);
                            m_fpSpreadWall.ActiveSheet.AddSelection(row, column, 1, 1);
                            if (WallLayoutCellExchanged != null)
                            {
                                WallLayoutCellExchanged(row, column, cellTurned.Row, cellTurned.Column);
                            }
                        }
                    }
                    #region MERGE or LOCK
                    // Merge path: the selected range becomes one span. It runs for
                    // WALL_NONE_SPREAD. On MATRIX_WALL and MONITORMERGEWALL walls it also runs when the click did not
                    // start in a span and the release did not take the swap path.
                    if (spreadType == SPREAD_TYPE.WALL_NONE_SPREAD || (!(isOverlappedContent) && bMergepossible && ((pWallDevice.m_nWallType == CommonLib.WALL_TYPE.MATRIX_WALL || pWallDevice.m_nWallType == CommonLib.WALL_TYPE.MONITORMERGEWALL))))
                    {
                        // Only a left-button release can merge, and a release on the gcellChange
                        // cell does nothing.
                        if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            if (row == r && column == c)
                            {
                                return;
                            }
                            // Neither the target nor the start may already belong to a span larger
                            // than 1x1.
                            FarPoint.Win.Spread.Model.CellRange pcellrange_parent = m_fpSpreadWall_Sheet1.GetSpanCell(row, column);

                            if (pcellrange_parent != null)
                            {
                                if ((pcellrange_parent.RowCount + pcellrange_parent.ColumnCount) > 2)
                                {
                                    return;
                                }
                            }

                            FarPoint.Win.Spread.Model.CellRange pcellrange = m_fpSpreadWall_Sheet1.GetSpanCell(cellTurned.Row, cellTurned.Column);
                            if (pcellrange != null)
                            {
                                if ((pcellrange.RowCount + pcellrange.ColumnCount) > 2)
                                {
                                    return;
                                }
                            }
                            if (spreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                            {
                                // On the tagged sheet, the start tile must carry a source index.
                                if (mMonitor.nSourceIndex == 0)
                                {
                                    return;
                                }
                            }
                            if (spreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                            {

                                // Every cell of the selected range must be unlocked and outside
                                // any span, or the merge is abandoned.
                                for (int sRow = cellTurned.Row; sRow < cellTurned.Row + cellTurned.RowCount; sRow++)
                                {
                                    for (int sCol = cellTurned.Column; sCol < cellTurned.Column + cellTurned.ColumnCount; sCol++)
                                    {
                                        if (GetCellLock(sRow, sCol))
                                        {
                                            return;
                                        }
                                        CellRange merged_cellrange = m_fpSpreadWall_Sheet1.GetSpanCell(sRow, sCol);
                                        if (merged_cellrange != null)
                                        {
                                            return;
                                        }
                                    }
                                }

                                // The tile at (r, c) is copied before the span is added. After
                                // UnMergedTag has processed the range, that copy is set on the
                                // anchor, so the merged cell shows that tile's index and name.
                                mMonitor = GetMonitorTileTag(r, c);
                                if (mMonitor == null) return;

                                MonitorTile sprMonitorTile_temp = mMonitor.Copy();
                                m_fpSpreadWall.ActiveSheet.Models.Span.Add(cellTurned.Row, cellTurned.Column, cellTurned.RowCount, cellTurned.ColumnCount);
                                m_fpSpreadWall.ActiveSheet.ClearSelection();

                                UnMergedTag(spreadType, cellTurned.Row, cellTurned.Column, cellTurned.RowCount, cellTurned.ColumnCount);
                                SetMonitorTileTag(cellTurned.Row, cellTurned.Column, sprMonitorTile_temp);
                                SetCellText(spreadType, cellTurned.Row, cellTurned.Column, sprMonitorTile_temp.nWallMonitorIndex.ToString(), sprMonitorTile_temp.strMLName);
                                // Renumbering runs after the span exists, so the cells are
                                // numbered in their new shape. WallLayoutCellMerged then gets the anchor.
                                InitWMonitorindex(spreadType, pWalllayout.m_nRow, pWalllayout.m_nCol);
                                // Debug trace only; it does not affect the layout.
                                System.Diagnostics.Debug.WriteLine("spreadtype = " + spreadType + " row = " + cellTurned.Row + " col = " + cellTurned.Column + " no = " + sprMonitorTile_temp.nWallMonitorIndex.ToString() + " name = "+ sprMonitorTile_temp.strMLName);
                                if (WallLayoutCellMerged != null)
                                {
                                    WallLayoutCellMerged(cellTurned.Row, cellTurned.Column);
                                }
                            }
                            else
                            {
                                #region WALLLAYOUT_UNASSIGNED_SPREAD, WALLLAYOUT_NAVIGATOR
                                // On the other sheets, cells merge only for MONITORWALL walls. The
                                // release must not be on a spanned cell, and the pointer check
                                // must report no overlap.
                                if (pWallDevice.m_nWallType == CommonLib.WALL_TYPE.MONITORWALL)
                                {

                                    for (int sRow = cellTurned.Row; sRow < cellTurned.Row + cellTurned.RowCount; sRow++)
                                    {
                                        for (int sCol = cellTurned.Column; sCol < cellTurned.Column + cellTurned.ColumnCount; sCol++)
                                        {
                                            if (GetCellLock(sRow, sCol))
                                            {
                                                return;
                                            }
                                            CellRange merged_cellrange = m_fpSpreadWall_Sheet1.GetSpanCell(sRow, sCol);
                                            if (merged_cellrange != null)
                                            {
                                                return;
                                            }
                                        }
                                    }

                                    // The pointer check is run again for this sheet, and the span
                                    // is added only when it reports no overlap and the release was
                                    // not on a ranged cell.
                                    isOverlappedContent = CheckMousePointerLocation(gFirst_cursorPositionX, gFirst_cursorPositionY, cellTurned.Row, cellTurned.Column);
                                    if (!isOverlappedContent && parentCell == null)
                                    {
                                        m_fpSpreadWall.ActiveSheet.Models.Span.Add(cellTurned.Row, cellTurned.Column, cellTurned.RowCount, cellTurned.ColumnCount);
                                        UnMergedTag(spreadType, cellTurned.Row, cellTurned.Column, cellTurned.RowCount, cellTurned.ColumnCount);

                                        // The anchor's WallMonitor tag is set again, and the cell
                                        // text shows its index with an empty name.
                                        WallMonitor monitor = GetWallMonitorTag(cellTurned.Row, cellTurned.Column);
                                        if (monitor != null)
                                        {
                                            SetWallMonitorTag(cellTurned.Row, cellTurned.Column, monitor);
                                            SetCellText(spreadType, cellTurned.Row, cellTurned.Column, monitor.m_nWallMonitorIndex.ToString(), "");
                                        }
                                    }
                                }

                                // Renumbering uses the wall device's size and runs even when no
                                // span was added.
                                InitWMonitorindex(spreadType, pWallDevice.m_nRow, pWallDevice.m_nColumn);
                                #endregion WALLLAYOUT_UNASSIGNED_SPREAD, WALLLAYOUT_NAVIGATOR
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// Renumbers cells in row-major order from 1 and writes each number into the cell text. For
        /// the three layout sheet types the tags are MonitorTile; unspanned cells and every cell of
        /// a span larger than 1x1 each take the next number, and cells in a 1x1 span are left
        /// alone. Other sheet types hold WallMonitor tags, and WALLLAYOUT_SEQUENCE returns
        /// unchanged.
        /// </summary>
        public void InitWMonitorindex(SPREAD_TYPE SpreadType, uint Row, uint Column)
        {
            uint nMTIdx = 0;

            if ((SpreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD) || (SpreadType == SPREAD_TYPE.WALLLAYOUT_NAVIGATOR) || (SpreadType == SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD))
            {
                for (int r = 0; r < Row; r++)
                    for (int c = 0; c < Column; c++)
                    {

                        // On the layout sheets, each cell in the Row by Column range is read as
                        // holding a MonitorTile tag.
                        MonitorTile monitor = (MonitorTile)m_fpSpreadWall_Sheet1.Cells[r, c].Tag;
                        FarPoint.Win.Spread.Model.CellRange cRange = m_fpSpreadWall_Sheet1.GetSpanCell(r, c);
                        if (cRange != null)
                        {
                            // RowCount + ColumnCount greater than 2 means the span is larger than
                            // 1x1. A 1x2 span gives 3, and a single cell gives 2.
                            if ((cRange.RowCount + cRange.ColumnCount) > 2)
                            {
                                MonitorTile mParent = GetMonitorTileTag(cRange.Row, cRange.Column);

                                if (cRange.Row == r && cRange.Column == c)
                                {
                                    monitor.nWallMonitorIndex = ++nMTIdx;
                                }
                                else
                                {
                                    monitor.nWallMonitorIndex = ++nMTIdx;
                                }

                                SetCellText(SpreadType, r, c, monitor.nWallMonitorIndex.ToString(), monitor.strMLName);
                                // Only WALLLAYOUT_SPREAD cells also get their multi-option cell
                                // type rebuilt with the new index.
                                if (SpreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                                {
                                    SetMultiOptionCellType(r, c, monitor, monitor.nWallMonitorIndex);
                                }
                            }
                        }
                        else
                        {
                            monitor.nWallMonitorIndex = ++nMTIdx;
                            SetCellText(SpreadType, r, c, monitor.nWallMonitorIndex.ToString(), monitor.strMLName);
                            if (SpreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                            {
                                SetMultiOptionCellType(r, c, monitor, monitor.nWallMonitorIndex);
                            }
                        }
                    }
            }
            else
            {
                // 중복을 피하기요 잠깐 넣어둠.
                if (SpreadType == SPREAD_TYPE.WALLLAYOUT_SEQUENCE)
                {
                    return;
                }

                for (int r = 0; r < Row; r++)
                    for (int c = 0; c < Column; c++)
                    {
                        // In this branch the tags are WallMonitor. A span anchor takes the next
                        // number, and a covered cell copies its anchor's stored index.
                        CommonLib.Channels.WallMonitor monitor = (CommonLib.Channels.WallMonitor)m_fpSpreadWall_Sheet1.Cells[r, c].Tag;
                        if (monitor != null)
                        {
                            FarPoint.Win.Spread.Model.CellRange cellrange = m_fpSpreadWall_Sheet1.GetSpanCell(r, c);
                            if (cellrange != null)
                            {
                                if ((cellrange.RowCount + cellrange.ColumnCount) > 2)
                                {
                                    CommonLib.Channels.WallMonitor monitorParent = (CommonLib.Channels.WallMonitor)m_fpSpreadWall_Sheet1.Cells[cellrange.Row, cellrange.Column].Tag;

                                    if (cellrange.Row == r && cellrange.Column == c)
                                    {
                                        monitor.m_nWallMonitorIndex = ++nMTIdx;
                                    }
                                    else
                                    {
                                        if (monitorParent != null)
                                        {
                                            monitor.m_nWallMonitorIndex = monitorParent.m_nWallMonitorIndex;
                                        }
                                    }

                                    // The text of a spanned cell is the running counter nMTIdx,
                                    // and the name is the monitor's source name.
                                    SetCellText(SpreadType, r, c, nMTIdx.ToString(), monitor.m_strSourceName);
                                }
                            }
                            else
                            {
                                monitor.m_nWallMonitorIndex = ++nMTIdx;
                                SetCellText(SpreadType, r, c, monitor.m_nWallMonitorIndex.ToString(), monitor.m_strSourceName);
                            }
                        }
                        else
                        {

                            // Untagged cells only get text. Span anchors and unspanned cells
                            // consume a number, and the name is left empty.
                            FarPoint.Win.Spread.Model.CellRange cellrange = m_fpSpreadWall_Sheet1.GetSpanCell(r, c);
                            if (cellrange != null)
                            {
                                if ((cellrange.RowCount + cellrange.ColumnCount) > 2)
                                {
                                    if (cellrange.Row == r && cellrange.Column == c)
                                        SetCellText(SpreadType, r, c, (++nMTIdx).ToString(), "");
                                }
                            }
                            else
                            {
                                SetCellText(SpreadType, r, c, (++nMTIdx).ToString(), "");
                            }
                        }
                    }
            }
        }
        #endregion Basic WPF MouseUp, Drag&Drop!!

        #region Wall&Monitor Layout Event!!
        /// <summary>
        /// Handlers receive the clicked cell's MonitorTile or MLTile tag. CellClick raises these
        /// events only when the tag is not null.
        /// </summary>
        public delegate void WallLayoutCellClickEventHandler(MonitorTile monitorTile);
        public delegate void MonitorLayoutCellClickEventHandler(MLTile monitorTile);
        /// <summary>
        /// The explicit accessors store subscribers in wallLayoutCellClickHandler, which CellClick
        /// invokes directly.
        /// </summary>
        public event WallLayoutCellClickEventHandler WallLayoutCellClick
        {
            add { wallLayoutCellClickHandler += value; }
            remove { wallLayoutCellClickHandler -= value; }
        }
        /// <summary>
        /// Subscribers are stored in monitorLayoutCellClickHandler, which CellClick invokes after
        /// the wall-layout handler.
        /// </summary>
        public event MonitorLayoutCellClickEventHandler MonitorLayoutCellClick
        {
            add { monitorLayoutCellClickHandler += value; }
            remove { monitorLayoutCellClickHandler -= value; }
        }
        #endregion

        #endregion 1.1 MultiOption Type Spread Set Cell GetCell.. 

        #region 1.2.1 Dynamic Cursor!!

        #region iSelected Row&Col

        //button asign point..

        public int iSelectedRow
        {
            // Reads and writes nSelectedRow, the row CellClick stores and
            // SetCameraGroupMonitorLayout uses as its starting cell.
            get
            {
                return nSelectedRow;
            }
            set
            {
                nSelectedRow = value;
            }
        }

        public int iSelectedColumn
        {
            // Reads and writes nSelectedColumn, the column paired with iSelectedRow.
            get
            {
                return nSelectedColumn;
            }
            set
            {
                nSelectedColumn = value;
            }
        }

        #endregion iSelected Row&Col

        #endregion 1.2.1 Dynamic Cursor!!

        #region 1.2.3 Set Cursor Click Point !!
        /// <summary>
        /// Handles the CellClick event of the m_fpSpreadWall control.
        /// </summary>
        private void m_fpSpreadWall_CellClick(object sender, CellClickEventArgs e)
        {
            // Right clicks return at once, so they neither move the selection nor arm bLock.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                return;
            }
            // A click arriving while isFirstClick is set counts as a double click and starts
            // doubleClickTimer_wall.
            if (isFirstClick)
            {
                isDoubleClick = true;
                doubleClickTimer_wall.Start();
            }

            // Cell mousepoint
            m_fpSpreadWallCursorPoint = new System.Windows.Point(e.X, e.Y);

            // The selected cell is stored before the modifier check, so even Shift or Ctrl clicks
            // move the starting cell used by SetCameraGroupMonitorLayout.
            nSelectedRow = e.Row;
            nSelectedColumn = e.Column;
          
            //if ctrl..
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
            {
                // With Shift or Ctrl, the selection becomes just this cell, and no events are
                // raised.
                m_fpSpreadWall.ActiveSheet.ClearSelection();
                m_fpSpreadWall.ActiveSheet.AddSelection(nSelectedRow, nSelectedColumn, 1, 1);
            }
            else
            {
                // Without a modifier, the cell is added to the existing selection.
                m_fpSpreadWall.ActiveSheet.AddSelection(nSelectedRow, nSelectedColumn, 1, 1);


                #region Process Object Cell TAG -> Layout or Layout Tree event-hanDling
                if (wallLayoutCellClickHandler != null)
                {
                    // Before the handler runs, the returned tile's nRow and nColumn are set to the
                    // clicked cell.
                    MonitorTile mTile = GetMonitorTileTag(nSelectedRow, nSelectedColumn);
                    if (mTile != null)
                    {
                        mTile.nRow = (uint)nSelectedRow;
                        mTile.nColumn = (uint)nSelectedColumn;
                        wallLayoutCellClickHandler(mTile);
                    }
                }
                if (monitorLayoutCellClickHandler != null)
                {
                    MLTile mTile = GetMLTileTag(nSelectedRow, nSelectedColumn);
                    if (mTile != null)
                    {
                        monitorLayoutCellClickHandler(mTile);
                    }
                }
                #endregion Process Object Cell Tag -> Layout or Layout Tree event-hanDling
                // Arms the swap and merge logic in MouseUp for the next release.
                bLock = true;
                #region Pick First Point of pSpreadWall CellClick Event
                // merge case에 있어서 사용됨.
                if (pWalllayout != null)
                {
                    double dblCurrHeight = 0;
                    double dblCurrWidth = 0;
                    dblCurrHeight = (float)m_fpSpreadWallHeight / pWalllayout.m_nRow;
                    dblCurrWidth = (float)m_fpSpreadWallWidth / pWalllayout.m_nCol;
                    dblCurrHeight = Math.Round(dblCurrHeight, MidpointRounding.AwayFromZero);
                    dblCurrWidth = Math.Round(dblCurrWidth, MidpointRounding.AwayFromZero);

                    FarPoint.Win.Spread.Model.CellRange mergedcell = m_fpSpreadWall_Sheet1.GetSpanCell(nSelectedRow, nSelectedColumn);
                    // bMergepossible is true only when the clicked cell is in no span. MouseUp
                    // needs it before merging on MATRIX_WALL and MONITORMERGEWALL walls.
                    if (mergedcell == null)
                    {
                        bMergepossible = true;
                    }
                    else
                    {
                        bMergepossible = false;
                    }
                }
                #endregion Pick First Point of pSpreadWall CellClick Event
                
                // QMQ event 보냄.
                CommonLib.EventObj eo = new CommonLib.EventObj(CommonLib.EVENT_TYPE.EditUI, CommonLib.SUB_EVENT_TYPE.ML_SelectionChanged);
                // The sender and click arguments travel with the ML_SelectionChanged event posted
                // to dataCenter after the local handlers have run.
                eo.m_lstData.Add(new CommonLib.SpreadEvent(sender, e));
                dataCenter.UpdateDataCenter(eo);

            }
        }
        #endregion 1.2.3 Set Cursor Click Point !! 
        #endregion 1. About MultiOption Cell Point, DynamicCursor, SetStringRowNumber, SetCursorClickPointerPosition,CellCut,Paste...
    }
}
