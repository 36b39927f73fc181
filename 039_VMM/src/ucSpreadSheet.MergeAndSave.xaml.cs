/*
 * Turns a wall pattern string into FarPoint cell spans on the wall sheet, splits those spans
 * again, and rebuilds the string from the sheet when a layout is saved. The pattern has three
 * '@'-separated sections. The first is a comma list of totals: maximum source count, rows and
 * columns. The second holds one source index per wall cell in row-major order. The third holds
 * '#'-separated entries, where 'Z,row,col,rowCount,colCount,type' with 1-based positions describes
 * a merged area. SetMerge and FindMonitor read this string and SaveWallLayout writes it, while the
 * unmerge methods restore each covered cell's MonitorTile tag from glistbeforeTile, dicSourceMTile
 * or the device's source list, then renumber the monitors and raise WallLayoutCellUnmerged before
 * WallLayout_MonitorItemAssign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using LogLib;
using System.Windows.Controls.Primitives;
using FarPoint.Win;
using FarPoint.Win.Spread.Model;
using System.Windows.Forms.Integration;
using System.Diagnostics;
using CommonLib.Channels;
using VMM;
using System.Xml.Serialization;
using CommonLib;
using System.Drawing;
using System.Threading;
namespace VMM
{
    /// <summary>
    /// ucSpreadSheet.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucSpreadSheet : UserControl
    {
        #region MethodMerge
        /// <summary>
        /// Applies every 'Z' area of the pattern as a span on the wall sheet and refreshes the
        /// anchor cell's text. The anchor's tag is a WallMonitor for the two wall spreads and a
        /// MonitorTile otherwise, and only the MonitorTile path takes the area's type field. The
        /// totals section also fills m_WLPatternInfo. Callers get true whether or not an exception
        /// was caught; a failure shows only in the debug output and the log, and spans added before
        /// it stay on the sheet.
        /// </summary>
        public bool SetMerge(SPREAD_TYPE Spread_Type, string strWallPattern, WALL_TYPE wallType)
        {
            bool result = true;
            try
            {
                // Index 0 holds the totals and index 2 the '#'-separated areas; a pattern with
                // fewer than three '@' sections throws before any span is added.
                string[] strWallInfoArray = strWallPattern.Split('@');
                string[] strWallTotInfo = strWallInfoArray[0].Split(',');
                string[] strContentsLayout = strWallInfoArray[1].Split(',');
                string[] WallPatternInfo = strWallInfoArray[2].Split('#');

                // The totals are parsed with int.Parse, so a non-numeric value throws here and no
                // span is added.
                m_WLPatternInfo.nMaxSource = int.Parse(strWallTotInfo[0]);
                m_WLPatternInfo.nRow = int.Parse(strWallTotInfo[1]);
                m_WLPatternInfo.nCol = int.Parse(strWallTotInfo[2]);
                // nAreaCnt is the number of comma fields in the totals section, not the number of
                // areas; a pattern written by SaveWallLayout has four: port count, rows, columns
                // and the '#' entry count.
                m_WLPatternInfo.nAreaCnt = strWallTotInfo.Length;

                // Only entries starting with 'Z' become spans; the leading 'R' entry that
                // SaveWallLayout writes is skipped. An empty entry makes Substring throw, so a
                // doubled '#' stops the loop at that point.
                for (int npattern = 0; npattern < WallPatternInfo.Length; npattern++)
                {
                    if (WallPatternInfo[npattern].Substring(0, 1) == "Z")
                    {
                        string[] strPatternArea = WallPatternInfo[npattern].Split(',');
                        // Area positions are 1-based in the string. For 'Z,1,2,1,2,4' the anchor
                        // is row 0, column 1 and the span covers 1 row and 2 columns.
                        int nRowarea = int.Parse(strPatternArea[1]) - 1;
                        int nColarea = int.Parse(strPatternArea[2]) - 1;
                        if (Spread_Type == SPREAD_TYPE.WALL_NONE_SPREAD)
                        {
                            // The anchor's tag is read before UnMergedTag and Span.Add and written
                            // back as a copy afterwards, so the anchor carries the same monitor
                            // data whatever those calls do to the covered cells.
                            WallMonitor wTagWallMonitor = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[nRowarea, nColarea].Tag;
                            UnMergedTag(SPREAD_TYPE.WALL_NONE_SPREAD, nRowarea, nColarea, int.Parse(strPatternArea[3]), int.Parse(strPatternArea[4]));
                            // Span.Add takes the anchor's 0-based row and column followed by the
                            // area's row count and column count.
                            m_fpSpreadWall_Sheet1.Models.Span.Add(nRowarea, nColarea, int.Parse(strPatternArea[3]), int.Parse(strPatternArea[4]));
                            m_fpSpreadWall_Sheet1.Cells[nRowarea, nColarea].Tag = wTagWallMonitor.Copy();
                            SetCellText(SPREAD_TYPE.WALL_NONE_SPREAD, nRowarea, nColarea, wTagWallMonitor.m_nWallMonitorIndex.ToString(), wTagWallMonitor.m_strSourceName);
                        }
                        else if (Spread_Type == SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD)
                        {
                            WallMonitor wTagWallMonitor = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[nRowarea, nColarea].Tag;
                            UnMergedTag(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, nRowarea, nColarea, int.Parse(strPatternArea[3]), int.Parse(strPatternArea[4]));
                            m_fpSpreadWall_Sheet1.Models.Span.Add(nRowarea, nColarea, int.Parse(strPatternArea[3]), int.Parse(strPatternArea[4]));
                            m_fpSpreadWall_Sheet1.Cells[nRowarea, nColarea].Tag = wTagWallMonitor.Copy();
                            SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, nRowarea, nColarea, wTagWallMonitor.m_nWallMonitorIndex.ToString(), wTagWallMonitor.m_strSourceName);
                        }
                        else
                        {
                            // This path skips UnMergedTag and stores field 5 of the area as the
                            // tile's source type before the copy is written back to the anchor;
                            // with 'Z,1,2,1,2,4' that field is 4.
                            MonitorTile mltile = (MonitorTile)m_fpSpreadWall_Sheet1.Cells[nRowarea, nColarea].Tag;
                            mltile.nSourceType = (SOURCE_TYPE)int.Parse(strPatternArea[5]);
                            m_fpSpreadWall_Sheet1.Models.Span.Add(nRowarea, nColarea, int.Parse(strPatternArea[3]), int.Parse(strPatternArea[4]));
                            m_fpSpreadWall_Sheet1.Cells[nRowarea, nColarea].Tag = mltile.Copy();

                            SetCellText(Spread_Type, nRowarea, nColarea, mltile.nWallMonitorIndex.ToString(), mltile.strMLName);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Merge Fail : " + ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                LogManager.OutputDebugString("[NONE] ucSpreadSheet.SetMerge - [EXCEPTION] " + ex.Message, SUB_LOG_TYPE.EXP_LOG);
            }
            return result;
        }
        #endregion

        #region MethodMergeAll
        /// <summary>
        /// Splits the span at the anchor of the first selected range. Each covered cell is restored
        /// from glistbeforeTile or rebuilt from the wall device's pattern. Afterwards it renumbers
        /// the monitors and calls WallLayoutCellUnmerged and then WallLayout_MonitorItemAssign once per touched cell.
        /// </summary>
        public void SetUnmerge(VideoWall wallDevice, WallLayout walllayout)
        {
            // Each cell whose tag is rewritten is stored as a point with X as its row and Y as its
            // column, for the WallLayout_MonitorItemAssign calls at the end.
            List<System.Windows.Point> pointList = new List<System.Windows.Point>();

            // Only the first selection range is used; its top-left cell is the one whose span gets
            // split.
            CellRange wallCellRange = this.m_fpSpreadWall.ActiveSheet.GetSelection(0);

            if (wallCellRange != null)
            {
                //Logical Remove
                CellRange cell = m_fpSpreadWall_Sheet1.GetSpanCell(wallCellRange.Row, wallCellRange.Column);

                // Returns only when there is neither a layout nor a span at the selection's
                // top-left cell.
                if (walllayout == null && cell == null)
                {
                    return;
                }

                // The scan over the whole layout grid acts only at the selection's top-left cell,
                // so its body runs at most once.
                for (int nrow = 0; nrow < walllayout.m_nRow; nrow++)
                {
                    for (int ncol = 0; ncol < walllayout.m_nCol; ncol++)
                    {
                        if (nrow == wallCellRange.Row && ncol == wallCellRange.Column)
                        {
                            CellRange range = m_fpSpreadWall_Sheet1.GetSpanCell(nrow, ncol);
                            if (range != null)
                            {
                                // A single cell counts as 1 + 1 = 2, so only spans of two or more
                                // cells are split; a 1×2 span gives 3.
                                if (range.RowCount + range.ColumnCount > 2)
                                {
                                    for (int spanRow = range.Row; spanRow < range.Row + range.RowCount; spanRow++)
                                    {
                                        for (int spanCol = range.Column; spanCol < range.Column + range.ColumnCount; spanCol++)
                                        {
                                            // A tile saved in glistbeforeTile for this position
                                            // takes precedence over rebuilding from the device
                                            // pattern, and it is removed from the list once used
                                            // so a later unmerge cannot pick it up again.
                                            MonitorTile bmTile = glistbeforeTile.Find(x => x.nRow == spanRow && x.nColumn == spanCol);

                                            if (bmTile != null)
                                            {
                                                WallMonitor walmornitor = GetWallMonitorInfo(wallDevice, bmTile.nSourceIndex);
                                                // With no matching wall monitor the tile is marked
                                                // NONE and neither its text nor its camera-group
                                                // name is refreshed.
                                                if (walmornitor == null)
                                                {
                                                    bmTile.nDeviceType = SVM_DEVICE_TYPE.NONE;
                                                }
                                                else
                                                {
                                                    bmTile.nDeviceType = walmornitor.m_nMonitorSourceType;
                                                    if (bmTile.nDeviceType == SVM_DEVICE_TYPE.LAYOUT_CAMERAGROUP)
                                                    {
                                                        bmTile.strMLName = walmornitor.m_strSourceName;
                                                    }

                                                    SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, spanRow, spanCol, bmTile.nWallMonitorIndex.ToString(), bmTile.strMLName);
                                                    // A zero source index is set to NONE only after the
                                                    // text is written, so the cell still shows the
                                                    // monitor number and name it had.
                                                    if (bmTile.nSourceIndex == 0)
                                                    {
                                                        bmTile.nDeviceType = SVM_DEVICE_TYPE.NONE;
                                                    }
                                                }

                                                glistbeforeTile.Remove(bmTile);

                                                SetMonitorTileTag(spanRow, spanCol, bmTile.Copy());
                                                pointList.Add(new System.Windows.Point(spanRow, spanCol));
                                                // Cells restored with source index 0 are painted
                                                // gray; other cells keep their current back color.
                                                if (bmTile.nSourceIndex == 0)
                                                {
                                                    m_fpSpreadWall_Sheet1.Cells[spanRow, spanCol].BackColor = System.Drawing.Color.Gray;
                                                }
                                            }
                                            else
                                            {
                                                // Without a saved tile the source index comes from
                                                // the device's per-cell list, indexed row-major with
                                                // this control's ColumnCount. With 4 columns, row 1
                                                // and column 2 give index 4 * 1 + 2 = 6.
                                                string[] strseparator = wallDevice.m_strWallPattern.Split(new char[] { '@' });
                                                string wallTypeInfo = strseparator[1];
                                                string[] WallTypearray = wallTypeInfo.Split(',');
                                                int index = this.ColumnCount * spanRow + spanCol;
                                                // An index past the end of the list or a non-numeric
                                                // entry throws; with no catch in this method, cells
                                                // already rewritten keep their new tags and the span
                                                // is not removed.
                                                uint nsourceindex = uint.Parse(WallTypearray[index]);

                                                string scameragroupname = "";

                                                MonitorTile ActiveMonitorTile = new MonitorTile();

                                                // A tile registered in dicSourceMTile for that
                                                // source index is the starting point; otherwise a
                                                // new MonitorTile is used.
                                                if (dicSourceMTile.ContainsKey(nsourceindex))
                                                {
                                                    ActiveMonitorTile = dicSourceMTile[nsourceindex];
                                                    scameragroupname = ActiveMonitorTile.Copy().strMLName;
                                                }
                                                else
                                                {
                                                    scameragroupname = "";
                                                }

                                                ActiveMonitorTile.nSourceIndex = uint.Parse(WallTypearray[index]);
                                                WallMonitor walmornitor = GetWallMonitorInfo(wallDevice, ActiveMonitorTile.nSourceIndex);

                                                // A zero source index or an index with no wall
                                                // monitor leaves the tile as NONE, keeping whatever
                                                // DecoderUuid and name the starting tile had.
                                                if (ActiveMonitorTile.nSourceIndex == 0 || walmornitor == null)
                                                {
                                                    ActiveMonitorTile.nDeviceType = SVM_DEVICE_TYPE.NONE;
                                                }
                                                else
                                                {
                                                    ActiveMonitorTile.nDeviceType = walmornitor.m_nMonitorSourceType;
                                                    ActiveMonitorTile.DecoderUuid = walmornitor.m_DecoderUuid;
                                                    if (walmornitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.LAYOUT_CAMERAGROUP)
                                                    {
                                                        ActiveMonitorTile.strMLName = walmornitor.m_strSourceName;
                                                    }
                                                }

                                                // Unlike the restored branch, this one writes no
                                                // cell text and paints no color; the tag is the only
                                                // change to the cell.
                                                SetMonitorTileTag(spanRow, spanCol, ActiveMonitorTile.Copy());
                                                pointList.Add(new System.Windows.Point(spanRow, spanCol));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The selection and span are removed only after every covered cell has its own
                // tag, so each cell already holds its data when it stands alone.
                m_fpSpreadWall.ActiveSheet.RemoveSelection(wallCellRange.Row, wallCellRange.Column, wallCellRange.RowCount, wallCellRange.ColumnCount);
                m_fpSpreadWall.ActiveSheet.RemoveSpanCell(wallCellRange.Row, wallCellRange.Column);

                // Monitor numbering is rebuilt for the full layout grid after the span is gone and
                // before either callback runs.
                this.InitWMonitorindex(SPREAD_TYPE.WALLLAYOUT_SPREAD, walllayout.m_nRow, walllayout.m_nCol);

                wallchangedmode = true;

                if (WallLayoutCellUnmerged != null)
                {
                    WallLayoutCellUnmerged();
                }
                // Blocks the calling thread for 100 ms between the WallLayoutCellUnmerged callback and the WallLayout_MonitorItemAssign
                // callbacks.
                Thread.Sleep(100);
                if (WallLayout_MonitorItemAssign != null)
                {
                    // Cells are reported in the order they were visited, row by row within the
                    // span.
                    foreach (System.Windows.Point item in pointList)
                    {
                        // X and Y are cast back to the row and column they were stored from.
                        WallLayout_MonitorItemAssign((int)item.X, (int)item.Y, false);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tags of the merged area anchored at the selected cell (nSelectedRow,
        /// nSelectedColumn) from the layout pattern and the device's source list. Area cells are
        /// matched to 1-based row-major positions on the device grid. Each position picks the
        /// cell's source index and becomes its wall monitor number. It also refills m_WLPatternInfo
        /// from the layout pattern, as SetMerge does.
        /// </summary>
        void FindMonitor(VideoWall wallDevice, WallLayout walllayout)
        {
            string strWallPattern = walllayout.m_strWallPattern;

            String[] strWallInfoArray = strWallPattern.Split('@');
            String[] strWallTotInfo = strWallInfoArray[0].Split(',');
            String[] WallPatternInfo = strWallInfoArray[2].Split('#');

            m_WLPatternInfo.nMaxSource = int.Parse(strWallTotInfo[0]);
            m_WLPatternInfo.nRow = int.Parse(strWallTotInfo[1]);
            m_WLPatternInfo.nCol = int.Parse(strWallTotInfo[2]);
            m_WLPatternInfo.nAreaCnt = strWallTotInfo.Length;

            // The device pattern's second section supplies one source index per device cell in
            // row-major order.
            string strWallTypePattern = wallDevice.m_strWallPattern;

            String[] strWallTypeInfoArray = strWallTypePattern.Split('@');

            String[] strWallTypeInfo = strWallTypeInfoArray[1].Split(',');

            //#Z,row,col,row count,col count,type#Z,1,1,1,1,4#Z,1,2,1,2,4#R,1,1,3,2,1
            for (int npattern = 0; npattern < WallPatternInfo.Length; npattern++)
            {
                if (WallPatternInfo[npattern].Substring(0, 1) == "Z")
                {
                    string[] strPatternArea = WallPatternInfo[npattern].Split(',');

                    int nRowarea = int.Parse(strPatternArea[1]) - 1;
                    int nColarea = int.Parse(strPatternArea[2]) - 1;

                    // Only the area whose anchor is the selected cell is rebuilt; other areas are
                    // left as they are.
                    if (nSelectedRow == nRowarea && nSelectedColumn == nColarea)
                    {
                        // Area cells are collected as 'row,col' keys in row-major order, the same
                        // order as the device scan below, so itemList ends up in step with the
                        // area's cells.
                        List<string> strValueList = new List<string>();

                        for (int nrow = nRowarea; nrow < nRowarea + int.Parse(strPatternArea[3]); nrow++)
                        {
                            for (int ncol = nColarea; ncol < nColarea + int.Parse(strPatternArea[4]); ncol++)
                            {
                                strValueList.Add(nrow.ToString() + "," + ncol.ToString());
                                System.Diagnostics.Debug.WriteLine(nrow.ToString() + "," + ncol.ToString());
                            }
                        }

                        // itemnum counts device cells from 1 in row-major order. On a device with
                        // 3 columns, an area anchored at row 0, column 1 spanning 1×2 has keys
                        // '0,1' and '0,2' and gets item numbers 2 and 3.
                        uint itemnum = 0;
                        List<uint> itemList = new List<uint>();
                        for (int nrow = 0; nrow < (int)wallDevice.m_nRow; nrow++)
                        {
                            for (int ncol = 0; ncol < (int)wallDevice.m_nColumn; ncol++)
                            {
                                itemnum++;
                                for (int i = 0; i < strValueList.Count; i++)
                                {
                                    if (nrow.ToString() + "," + ncol.ToString() == strValueList[i])
                                    {
                                        itemList.Add(itemnum);
                                    }
                                }
                            }
                        }

                        // nCount walks itemList in step with the area loop, so each cell gets its
                        // own item number.
                        int nCount = 0;

                        for (int nrow = nRowarea; nrow < nRowarea + int.Parse(strPatternArea[3]); nrow++)
                        {
                            for (int ncol = nColarea; ncol < nColarea + int.Parse(strPatternArea[4]); ncol++)
                            {
                                MonitorTile cellType = GetMonitorTileTag(nrow, ncol);
                                // Item numbers are 1-based, so item 2 reads the second entry of
                                // the device's source list.
                                cellType.nSourceIndex = uint.Parse(strWallTypeInfo[itemList[nCount] - 1]);

                                if(cellType.nSourceIndex == 0)
                                {
                                    // A covered cell with source index 0 is painted gray and loses
                                    // its layout item, name and item info; the anchor keeps these
                                    // even when its source index is 0.
                                    if (!(nrow == nRowarea && ncol == nColarea))
                                    {
                                        this.m_fpSpreadWall.Sheets[0].Cells[nrow, ncol].BackColor = System.Drawing.Color.Gray;
                                        cellType.LayoutItemUuid = System.Guid.Empty;
                                        cellType.strMLName = "";
                                        cellType.strItemInfo = "";
                                    }
                                }

                                // Every wall monitor with a matching source index is applied, so
                                // when several match, the last one decides the device type and
                                // name.
                                for (int inumber = 0; inumber < wallDevice.m_lstWallMonitor.Count; inumber++)
                                {
                                    if(wallDevice.m_lstWallMonitor[inumber].m_nSourceIndex == cellType.nSourceIndex)
                                    {
                                        cellType.nDeviceType = wallDevice.m_lstWallMonitor[inumber].m_nMonitorSourceType;
                                        if (cellType.nDeviceType == SVM_DEVICE_TYPE.LAYOUT_CAMERAGROUP)
                                        {
                                            cellType.strMLName = wallDevice.m_lstWallMonitor[inumber].m_strSourceName;
                                        }
                                    }
                                }
                                // The device grid position becomes the wall monitor number shown
                                // in the cell.
                                cellType.nWallMonitorIndex = itemList[nCount];

                                // The tag, the multi-option cell type and the text are each fed
                                // from their own copy of the tile.
                                SetMonitorTileTag(nrow, ncol, cellType.Copy());
                                SetMultiOptionCellType(nrow, ncol, cellType.Copy(), cellType.Copy().nWallMonitorIndex);
                                SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, nrow, ncol, cellType.nWallMonitorIndex.ToString(), cellType.strMLName);
                                nCount++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits every multi-cell span on the layout whose anchor is not locked. Each covered cell
        /// is restored from glistbeforeTile when the anchor's tile is in that list, and rebuilt
        /// from the device's source list otherwise. Locked spans stay merged. Afterwards
        /// glistbeforeTile is emptied, the monitors are renumbered and the same callbacks as
        /// SetUnmerge are raised.
        /// </summary>
        public void SetUnmergeAll(VideoWall wallDevice, WallLayout walllayout)
        {
            List<System.Windows.Point> pointList = new List<System.Windows.Point>();

            for (int nrow = 0; nrow < (int)walllayout.m_nRow; nrow++)
            {
                for (int ncol = 0; ncol < (int)walllayout.m_nCol; ncol++)
                {
                    CellRange range = m_fpSpreadWall_Sheet1.GetSpanCell(nrow, ncol);
                    if (range != null)
                    {
                        // range.Row and range.Column are the span's anchor, which may differ from
                        // the cell being scanned.
                        int nRowarea = range.Row;
                        int nColarea = range.Column;
                        int nCount = 0;
                        // The inner full-grid scan acts only where it meets that anchor, so its
                        // body runs at most once per range found.
                        for (int wallrow = 0; wallrow < (int)walllayout.m_nRow; wallrow++)
                        {
                            for (int wallcol = 0; wallcol < (int)walllayout.m_nCol; wallcol++)
                            {
                                if (wallrow == nRowarea && wallcol == nColarea)
                                {
                                    CellRange rangenew = m_fpSpreadWall_Sheet1.GetSpanCell(wallrow, wallcol);
                                    if (rangenew != null)
                                    {
                                        if (rangenew.RowCount + rangenew.ColumnCount > 2)
                                        {
                                            // A locked anchor keeps its span and its tags
                                            // untouched; the same check guards the span removal
                                            // below.
                                            if (GetCellLock(wallrow, wallcol) == false)
                                            {
                                                MonitorTile findmTile = GetMonitorTileTag(rangenew.Row, rangenew.Column);


                                                // The choice is made once per span from the anchor's
                                                // tile. If that tile is in glistbeforeTile, covered
                                                // cells without a saved entry are left as they are;
                                                // if not, every covered cell is rebuilt.
                                                if (glistbeforeTile.Any(x=>x == findmTile)) //리스트에 저장되어있는 모니터가
                                                {
                                                    for (var spanRow = rangenew.Row; spanRow < rangenew.Row + rangenew.RowCount; spanRow++)
                                                    {
                                                        for (var spanCol = rangenew.Column; spanCol < rangenew.Column + rangenew.ColumnCount; spanCol++)
                                                        {
                                                             // Every list entry at this position is applied, and
                                                             // entries stay in the list here; the list is cleared
                                                             // as a whole after the scan.
                                                             for(int listcnt=0; listcnt<glistbeforeTile.Count; listcnt++)
                                                             {
                                                                 if(glistbeforeTile[listcnt].nRow == spanRow && glistbeforeTile[listcnt].nColumn == spanCol)
                                                                 {
                                                                       MonitorTile bmTile = glistbeforeTile[listcnt];
                                                                       WallMonitor walmornitor = GetWallMonitorInfo(wallDevice, bmTile.nSourceIndex);
                                                                        // Unlike SetUnmerge, a saved tile with no matching
                                                                        // wall monitor keeps its stored device type.
                                                                        if (walmornitor != null)
                                                                        {
                                                                            bmTile.nDeviceType = walmornitor.m_nMonitorSourceType;
                                                                            if (bmTile.nDeviceType == SVM_DEVICE_TYPE.LAYOUT_CAMERAGROUP)
                                                                            {
                                                                                bmTile.strMLName = walmornitor.m_strSourceName;;
                                                                            }
                                                                        }
                                                                        SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD,spanRow, spanCol, bmTile.nWallMonitorIndex.ToString(), bmTile.strMLName);
                                                                        SetMonitorTileTag(spanRow, spanCol, bmTile.Copy());
                                                                        pointList.Add(new System.Windows.Point(spanRow, spanCol));
                                                                        if (bmTile.nSourceIndex == 0)
                                                                        {
                                                                            m_fpSpreadWall_Sheet1.Cells[spanRow, spanCol].BackColor = System.Drawing.Color.Gray;
                                                                        }
                                                                 }
                                                             }
                                                        }
                                                    }
                                                }
                                                else // 비어있는 모니터 타일
                                                {
                                                    MonitorTile masterTile = GetMonitorTileTag(rangenew.Row, rangenew.Column);
                                                    for (var spanRow = rangenew.Row; spanRow < rangenew.Row + rangenew.RowCount; spanRow++)
                                                    {
                                                        for (var spanCol = rangenew.Column; spanCol < rangenew.Column + rangenew.ColumnCount; spanCol++)
                                                        {
                                                            string[] strseparator = wallDevice.m_strWallPattern.Split(new char[] { '@' });
                                                            string wallTypeInfo = strseparator[1];
                                                            string[] WallTypearray = wallTypeInfo.Split(',');
                                                            // The source index is read row-major using the
                                                            // layout's column count, where SetUnmerge uses this
                                                            // control's ColumnCount. With 4 columns, row 2 and
                                                            // column 1 give 4 * 2 + 1 = 9.
                                                            int index = (int)walllayout.m_nCol * spanRow + spanCol;
                                                            uint nsourceindex = uint.Parse(WallTypearray[index]);

                                                            string scameragroupname = "";

                                                            MonitorTile ActiveMonitorTile = new MonitorTile();

                                                            if (dicSourceMTile.ContainsKey(nsourceindex))
                                                            {
                                                                ActiveMonitorTile = dicSourceMTile[nsourceindex];
                                                                scameragroupname = ActiveMonitorTile.Copy().strMLName;
                                                            }
                                                            else
                                                            {
                                                                // Without a dictionary entry the new tile's name is
                                                                // cleared explicitly.
                                                                ActiveMonitorTile.strMLName = "";
                                                                scameragroupname = "";
                                                            }

                                                            ActiveMonitorTile.nSourceIndex = uint.Parse(WallTypearray[index]);
                                                            WallMonitor walmornitor = GetWallMonitorInfo(wallDevice, ActiveMonitorTile.nSourceIndex);

                                                            if (walmornitor == null)
                                                            {
                                                                ActiveMonitorTile.nDeviceType = SVM_DEVICE_TYPE.NONE;
                                                            }
                                                            else
                                                            {
                                                                ActiveMonitorTile.nDeviceType = walmornitor.m_nMonitorSourceType;
                                                                ActiveMonitorTile.DecoderUuid = walmornitor.m_DecoderUuid;
                                                                if (walmornitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.LAYOUT_CAMERAGROUP)
                                                                {
                                                                    ActiveMonitorTile.strMLName = walmornitor.m_strSourceName;
                                                                }

                                                                // Text is refreshed only when a wall monitor is
                                                                // found, and a zero source index is turned into NONE
                                                                // after the text is written.
                                                                SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD,spanRow, spanCol, ActiveMonitorTile.nWallMonitorIndex.ToString(), ActiveMonitorTile.strMLName);
                                                                if (ActiveMonitorTile.nSourceIndex == 0)
                                                                {
                                                                    ActiveMonitorTile.nDeviceType = SVM_DEVICE_TYPE.NONE;
                                                                }
                                                            }
                                                            SetMonitorTileTag(spanRow, spanCol, ActiveMonitorTile.Copy());
                                                            pointList.Add(new System.Windows.Point(spanRow, spanCol));
                                                            if (ActiveMonitorTile.nSourceIndex == 0)
                                                            {
                                                                m_fpSpreadWall_Sheet1.Cells[spanRow, spanCol].BackColor = System.Drawing.Color.Gray;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                nCount++;
                            }
                        }
                        // The selection and span are removed only after the span's cells have
                        // their tags, and only for an unlocked anchor.
                        if (GetCellLock(range.Row, range.Column) == false)
                        {
                            m_fpSpreadWall.ActiveSheet.RemoveSelection(range.Row, range.Column, range.RowCount, range.ColumnCount);
                            m_fpSpreadWall.ActiveSheet.RemoveSpanCell(range.Row, range.Column);
                        }
                    }
                }
            }
            // glistbeforeTile is emptied even when some spans stayed merged because their anchor
            // was locked.
            glistbeforeTile.Clear();

            //레이아웃 번호 배열 생성 부분
            this.InitWMonitorindex(SPREAD_TYPE.WALLLAYOUT_SPREAD, walllayout.m_nRow, walllayout.m_nCol);

            wallchangedmode = true;
            if (WallLayoutCellUnmerged != null)
            {
                WallLayoutCellUnmerged();
            }
            // Blocks the calling thread for 100 ms between the WallLayoutCellUnmerged callback and the WallLayout_MonitorItemAssign callbacks.
            Thread.Sleep(100);
            if (WallLayout_MonitorItemAssign != null)
            {
                foreach (System.Windows.Point item in pointList)
                {
                    WallLayout_MonitorItemAssign((int)item.X, (int)item.Y, false);
                }
            }
        }

        /// <summary>
        /// Refreshes every cell's tag on pWallDevice's grid from its pattern. Cells with empty item
        /// info take their source index from the per-cell list. Cells whose source index is 0 are
        /// cleared, painted gray and have their text reset. Every tag is written back as a copy,
        /// whether or not it changed.
        /// </summary>
        void FindAllMonitor()
        {
            string strWallPattern = pWallDevice.m_strWallPattern;

            String[] strWallInfoArray = strWallPattern.Split('@');
            String[] strWallTotInfo = strWallInfoArray[0].Split(',');
            String[] strWallType = strWallInfoArray[1].Split(',');

            // Rows and columns come from the pattern's totals, not from the device's row and
            // column fields.
            int nrow = int.Parse(strWallTotInfo[1]);
            int ncol = int.Parse(strWallTotInfo[2]);
            // The running index follows the row-major scan. With 3 columns, row 1 and column 0 use
            // entry 3.
            int nstrtemptypeEditorall = 0;
            for (int wallrow = 0; wallrow < nrow; wallrow++)
            {
                for (int wallcol = 0; wallcol < ncol; wallcol++)
                {
                    MonitorTile strtempValue = GetMonitorTileTag(wallrow, wallcol);
                    // Cells whose item info is already set keep their source index, but the list
                    // entry is still consumed so later cells stay aligned.
                    if (strtempValue.strItemInfo == "")
                    {
                        strtempValue.nSourceIndex = uint.Parse(strWallType[nstrtemptypeEditorall]);
                    }

                    nstrtemptypeEditorall++;

                    // This applies to a zero index from either source, so a cell with item info
                    // but source index 0 is cleared as well.
                    if (strtempValue.nSourceIndex == 0)
                    {
                        // Both uuids, the decoder monitor index, both types, the item info and the
                        // name are reset together, so no part of the old assignment stays on the
                        // tile.
                        strtempValue.LayoutItemUuid = System.Guid.Empty;
                        strtempValue.DecoderUuid = System.Guid.Empty;
                        strtempValue.nDecoderMonitorIndex = 0;
                        strtempValue.nDeviceType = SVM_DEVICE_TYPE.NONE;
                        strtempValue.nSourceType = SOURCE_TYPE.NONE;

                        strtempValue.strItemInfo = "";
                        strtempValue.strMLName = "";
                        this.m_fpSpreadWall.Sheets[0].Cells[wallrow, wallcol].BackColor = System.Drawing.Color.Gray;
                        //단일 소스 타일 지워줌.
                        SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, wallrow, wallcol, strtempValue.nWallMonitorIndex.ToString(), strtempValue.strMLName);
                    }
                    SetMonitorTileTag(wallrow, wallcol, strtempValue.Copy());
                }
            }
        }
        #endregion

        /// <summary>
        /// 모니터 Assign Information
        /// </summary>
        public WallLayout SaveWallLayout(WallLayout wallLayout, VideoWall wallDevice)
        {
            bool result = true;
            // Items are added to forWallLayout, a DeepCopy of the input whose item list is emptied
            // first; one item is added for each cell that has a tag.
            WallLayout forWallLayout = wallLayout.DeepCopy();
            forWallLayout.m_lstWallLayoutItem.Clear();

            int nMaxPort = (int)wallDevice.m_nMaxPortCnt;

            // The totals section starts as 'maxPort,rows,columns'; the '#' entry count is appended
            // when the pattern is assembled.
            string strWallPatternInfo = nMaxPort + "," + wallDevice.m_nRow + "," + wallDevice.m_nColumn;

            string strItemContents = "";
            string strItemWallLayoutRelation = "";

            uint nItemCount = 0;
            try
            {
                List<string> strItemtypeList = new List<string>();

                // nSize is the device cell count, used to find the last cell and to pad the source
                // list up to nMaxPort.
                int nSize = (int)(wallDevice.m_nRow * wallDevice.m_nColumn);

                int nFullScreenCount = 0;

                for (int nrow = 0; nrow < wallDevice.m_nRow; nrow++)
                {
                    for (int ncol = 0; ncol < wallDevice.m_nColumn; ncol++)
                    {
                        WallLayout.WallLayoutItem layoutitem = new WallLayout.WallLayoutItem();

                        CellRange range = m_fpSpreadWall_Sheet1.GetSpanCell(nrow, ncol);
                        if (range != null)
                        {
                            // Each multi-cell span becomes a 'Z' entry with a 1-based anchor and
                            // its size. A span at row 0, column 1 covering 1×2 whose anchor has
                            // source type 4 becomes 'Z,1,2,1,2,4', which SetMerge and FindMonitor
                            // read back.
                            if (range.RowCount + range.ColumnCount > 2)
                            {
                                int nFirstRow = range.Row + 1;
                                int nFirstCol = range.Column + 1;

                                string strZoomArea = "Z," + nFirstRow + "," + nFirstCol + "," + range.RowCount + "," + range.ColumnCount + ",";

                                MonitorTile forCellType = GetMonitorTileTag(nrow, ncol);

                                // The type comes from the anchor's tile when the current cell has
                                // a tag; without one the constant 7 is written.
                                if (forCellType != null)
                                {
                                    MonitorTile cellType = GetMonitorTileTag(range.Row, range.Column);
                                    int nMonitorTile = (int)cellType.nSourceType;
                                    strZoomArea += nMonitorTile;
                                }
                                else
                                {
                                    strZoomArea += 7;
                                }

                                // Identical area strings are kept only once in strItemtypeList.
                                string strValCheck = strItemtypeList.Find(delegate(string strVal)
                                {
                                    return (strVal == strZoomArea);
                                });

                                if (strValCheck == null)
                                    strItemtypeList.Add(strZoomArea);

                                System.Diagnostics.Debug.WriteLine(strZoomArea);
                            }
                        }

                        if (GetMonitorTileTag(nrow, ncol) != null)
                        {
                            MonitorTile cellType = GetMonitorTileTag(nrow, ncol);

                            // Only custom tiles with a nonzero source and a camera-group layout
                            // get a layout item assigned here.
                            if (cellType.nSourceIndex != 0 && cellType.nItemType == MONITOR_ITEM_TYPE.CUSTOM)
                            {
                                if (cellType.layoutCameraGroup.m_nLayoutType == LAYOUT_TYPE.CAM_GROUP)
                                {
                                    bool isNotBlank = false;
                                    // isNotBlank turns true at the first camera uuid that is not
                                    // Guid.Empty.
                                    for (int i = 0; i < cellType.layoutCameraGroup.m_arrCamUuid.Length; i++)
                                    {
                                        if (cellType.layoutCameraGroup.m_arrCamUuid[i] != System.Guid.Empty)
                                        {
                                            isNotBlank = true;
                                            break;
                                        }
                                    }

                                    // A layout item is assigned when the tile has none yet or when
                                    // any camera is set, and not in either full-screen mode.
                                    if (cellType.LayoutItemUuid == System.Guid.Empty || isNotBlank == true)
                                    {
                                        if (cellType.nScreenMode != SCREEN_MODE.FULL_SCREEN_ON &&
                                            cellType.nScreenMode != SCREEN_MODE.FULL_SCREEN_OFF)
                                        {
                                            Layout configeml = new Layout();
                                            // A tile within that search area with the same source
                                            // index shares its layout item. Otherwise AddCameraGroupMonitorLayout produces
                                            // a new one.
                                            MonitorTile assignedMLTile = AssignedCamGrpMonitorLayout(nrow, ncol);
                                            // Reusing the found tile's LayoutItemUuid makes both
                                            // tiles refer to the same layout item.
                                            if (assignedMLTile != null)
                                            {
                                                configeml = assignedMLTile.layoutCameraGroup.DeepCopy();
                                                configeml.Name = configeml.Name + "_" + (nItemCount + 1);
                                                configeml.m_nScreenMode = SCREEN_MODE.SPLIT_SCREEN;

                                                cellType.LayoutItemUuid = assignedMLTile.LayoutItemUuid;
                                                cellType.nItemType = MONITOR_ITEM_TYPE.CUSTOM;
                                            }
                                            else
                                            {
                                                // Otherwise a deep copy of the tile's own group is
                                                // renamed with the next item number, set to split
                                                // screen and registered through
                                                // AddCameraGroupMonitorLayout, whose result becomes
                                                // the tile's layout item. For the third tagged cell
                                                // the suffix is '_3'.
                                                configeml = cellType.layoutCameraGroup.DeepCopy();
                                                configeml.Name = configeml.Name + "_" + (nItemCount + 1);
                                                configeml.m_nScreenMode = SCREEN_MODE.SPLIT_SCREEN;

                                                cellType.LayoutItemUuid = AddCameraGroupMonitorLayout(configeml, nItemCount + 1);
                                                cellType.nItemType = MONITOR_ITEM_TYPE.CUSTOM;
                                            }
                                        }
                                    }
                                }
                            }

                            layoutitem.m_MonitorItemUuid = cellType.LayoutItemUuid;
                            // Wall monitor numbers are 1-based and count only cells that have a
                            // tag, in row-major order.
                            layoutitem.m_nWallMonitorIndex = ++nItemCount;
                            layoutitem.m_nMonitorItemType = cellType.nItemType;

                            forWallLayout.m_lstWallLayoutItem.Add(layoutitem);
                            // (nrow + 1) * (ncol + 1) equals nSize only at the bottom-right cell,
                            // so only the last value is written without a trailing comma. On a 2×3
                            // wall that is row 1, column 2, where 2 * 3 = 6.
                            if (((nrow + 1) * (ncol + 1)) == nSize)
                            {
                                strItemContents = strItemContents + cellType.nSourceIndex;
                            }
                            else
                            {
                                strItemContents = strItemContents + (cellType.nSourceIndex + ",");
                            }
                        }
                        else
                        {
                            // A cell without a tag adds a 0 to the source list and no layout item.
                            if (((nrow + 1) * (ncol + 1)) == nSize)
                                strItemContents += "0";
                            else
                                strItemContents += "0,";
                        }

                        // Any of these three item types marks the layout as a camera-group layout;
                        // the count decides the final type below.
                        if(layoutitem.m_nMonitorItemType  == MONITOR_ITEM_TYPE.BACKUP_LIVE ||
                           layoutitem.m_nMonitorItemType == MONITOR_ITEM_TYPE.CHANGE_CAMERA_CELL ||
                           layoutitem.m_nMonitorItemType == MONITOR_ITEM_TYPE.CAM_GROUP_CELL)
                        {
                            forWallLayout.m_nWallLayoutType = WALL_LAYOUT_TYPE.CAM_GROUP_LAYOUT;
                            nFullScreenCount++;
                        }
                    }
                }
                // When the device has more ports than cells, zeros are appended until the list has
                // nMaxPort entries. Because the last cell is written without a comma, each pad
                // adds ',0'; with 8 ports on a 2×3 wall the list ends in ',0,0'.
                if (nMaxPort > nSize)
                {
                    int fillValue = nMaxPort - nSize;
                    for (int i = 0; i < fillValue; i++)
                    {
                        if (strItemContents.Substring(strItemContents.Length - 1, 1) == ",")
                            strItemContents += "0";
                        else
                            strItemContents += ",0";
                    }
                }
                // The relation entry uses the rows and columns of the incoming layout, because
                // m_nRow and m_nCol are replaced with the device's values only further down.
                strItemWallLayoutRelation = "R,1,1," + forWallLayout.m_nRow + ","
                                              + forWallLayout.m_nCol + ",";
                strItemWallLayoutRelation += 7;

                for (int i = 0; i < strItemtypeList.Count; i++)
                {
                    strItemWallLayoutRelation = strItemWallLayoutRelation + "#" + strItemtypeList[i];
                }

                forWallLayout.Name = wallLayout.Name;
                // nReturn counts the '#' entries: the 'R' entry plus one per distinct area. With
                // two areas it is 3.
                int nReturn = strItemWallLayoutRelation.Split('#').Length;

                // The finished pattern is 'maxPort,rows,cols,entries@sources@R...#Z...', the three
                // sections that SetMerge and FindMonitor split on '@'.
                forWallLayout.m_strWallPattern = strWallPatternInfo
                                              + "," + nReturn + "@" + strItemContents + "@"
                                              + strItemWallLayoutRelation;

                forWallLayout.m_WallUuid = wallDevice.Uuid;

                forWallLayout.m_nRow = wallDevice.m_nRow;
                forWallLayout.m_nCol = wallDevice.m_nColumn;

                // The layout type is decided here from the count, regardless of what the loop set
                // earlier.
                if (nFullScreenCount > 0)
                {
                    forWallLayout.m_nWallLayoutType = WALL_LAYOUT_TYPE.CAM_GROUP_LAYOUT;
                }
                else
                {
                    forWallLayout.m_nWallLayoutType = WALL_LAYOUT_TYPE.NORMAL_LAYOUT;
                }

                return forWallLayout;
            }
            catch (Exception ex)
            {
                // On any exception the user sees a warning dialog and the caller gets null instead
                // of a layout.
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.SVM_WARNING, "Failt to save a WallLayout.", this);
                System.Diagnostics.Debug.WriteLine("WallLayout Save error:" + ex.Message);
                result = false;
                return null;
            }

        }

        /// <summary>
        /// Looks for another tile with the same source index in the rectangle from row 0, column 0
        /// to (nRow, nCol) inclusive, skipping the cell itself, and returns the first match in
        /// row-major order, or null. For cell (1, 1) the candidates are (0, 0), (0, 1) and (1, 0);
        /// a cell such as (0, 2) lies outside that rectangle.
        /// </summary>
        private MonitorTile AssignedCamGrpMonitorLayout(int nRow, int nCol)
        {
            Layout configeml = new Layout();
            MonitorTile setmltile = GetMonitorTileTag(nRow, nCol);
            for (int i = 0; i < (nRow + 1); i++)
            {
                for (int j = 0; j < (nCol + 1); j++)
                {
                    MonitorTile monitor = GetMonitorTileTag(i, j);

                    if (!((nRow == i) && (nCol == j)))
                    {
                        if(setmltile.nSourceIndex == monitor.nSourceIndex)
                        {
                            return monitor;
                        }
                    }
                }
            }
            return null;
        }


    }

}
