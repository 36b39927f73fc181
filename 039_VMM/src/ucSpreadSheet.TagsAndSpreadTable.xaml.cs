/*
 * Builds and queries a FarPoint spreadsheet that shows a video wall as a grid of monitor cells,
 * each cell carrying a WallMonitor, MonitorTile or MLTile object in its Tag. MakeSpreadTable and
 * MakeMatrixWallSpreadTable size the sheet to the hosting control, number the cells row by row
 * from 1, and fill their tags and text. They also store the spread type in m_fpSpreadWall.Tag,
 * which UnMergedTag reads back later. The getters and setters give other code access to cell tags
 * by position or through nSelectedRow and nSelectedColumn. Two mouse helpers measure where the
 * pointer sits inside a cell, so a thin border band can be told apart from the cell's inner area.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using CommonLib;
using CommonLib.Channels;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using Rectangle = System.Drawing.Rectangle;
using UserControl = System.Windows.Controls.UserControl;
using Color = System.Drawing.Color;
using Cursors = System.Windows.Forms.Cursors;
using CursorType = FarPoint.Win.Spread.CursorType;
using VerticalAlignment = FarPoint.Win.VerticalAlignment;
using HorizontalAlignment = FarPoint.Win.HorizontalAlignment;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win;
using CommonCustomControlLib;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Input;
using LogLib;

namespace VMM
{
    /// <summary>
    /// Interaction logic for ucSpreadSheet.xaml
    /// </summary>
    public partial class ucSpreadSheet : UserControl
    {
        #region WPF User Control;
        #region XAML Member;
        #endregion
        #endregion
        #region FpSpread Control;
        #region Fpspread.m_fpSpreadWall Mouse Event;
       
        
        /// <summary>
        /// Returns true when the pointer lies in the inner 80 percent of the cell under it, and
        /// false when it lies in the 10 percent band along any edge. Merged cells are measured as
        /// one block.
        /// </summary>
        bool CheckMousePointerLocation(int pointX, int pointY, int nMouseRow, int nMouseColumn)    //추가 - 20141112
        {
            try
            {
                // GetSpanCell yields null when the cell under the mouse is not part of a merge,
                // and the code then treats it as a 1 by 1 block.
                CellRange cell_range = m_fpSpreadWall_Sheet1.GetSpanCell(nMouseRow, nMouseColumn);

                int nRow = 1;
                int nColumn = 1;

                if (cell_range == null)
                {
                    nRow = 1;
                    nColumn = 1;
                }
                else
                {
                    nRow = cell_range.RowCount;
                    nColumn = cell_range.ColumnCount;
                }

                // The block size is the selected column width and the selected row height,
                // multiplied by the span counts. For a 2 by 3 merge of 100 by 50 cells, the block
                // is 300 wide and 100 high.
                float nWidth = m_fpSpreadWall_Sheet1.Columns[nSelectedColumn].Width * nColumn;
                float nHeight = m_fpSpreadWall_Sheet1.Rows[nSelectedRow].Height * nRow;

                // 셀이 마우스 포인터 감지 영역
                float ocrPointerTop = nHeight * 0.1f;
                // The margins are 10 percent of the block size on each side. For a 100 by 50 cell,
                // x must lie between 10 and 90 and y between 5 and 45.
                float ocrPointerBottom = nHeight - ocrPointerTop;

                float ocrPointerLeft = nWidth * 0.1f;
                float ocrPointerRight = nWidth - ocrPointerLeft;

                float cursorPointX, cursorPointY;
                if (cell_range == null)
                {
                    // An unmerged cell's point is made cell-local by subtracting the cell's
                    // offset: in column 2 with 100-wide columns, x 250 becomes 50. A merged cell
                    // subtracts the offset of its block's first cell.
                    cursorPointX = pointX - (nMouseColumn * nWidth);
                    cursorPointY = pointY - (nMouseRow * nHeight);
                }
                else
                {
                    // Dividing the block size by the span count gives back the width of one
                    // column. A merge that starts at column 3 with a 300-wide block therefore
                    // subtracts 3 × 100 = 300 from x.
                    cursorPointX = pointX - (cell_range.Column * (nWidth / nColumn));
                    cursorPointY = pointY - (cell_range.Row * (nHeight / nRow));
                }

                // The comparisons are strict, so a pointer exactly on a margin line, such as x =
                // 10 in a 100-wide cell, still counts as inside.
                if (cursorPointX < ocrPointerLeft || cursorPointX > ocrPointerRight ||
                   cursorPointY < ocrPointerTop || cursorPointY > ocrPointerBottom)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {

                Debug.WriteLine(e.StackTrace);

                // If the sheet lookups throw, the method reports the pointer as being in the
                // border band and only writes the stack trace to debug output.
                return false;
            }

        }

        /// <summary>
        /// Uses the same block geometry as CheckMousePointerLocation to choose the cursor. A
        /// pointer in the left or right band gets a horizontal no-move cursor, and one in the top
        /// or bottom band gets a vertical no-move cursor.
        /// </summary>
        void SetMousePointerCursor(int pointX, int pointY, int nMouseRow, int nMouseColumn)
        {
            try
            {
                CellRange cell_range = m_fpSpreadWall_Sheet1.GetSpanCell(nMouseRow, nMouseColumn);

                int nRow = 1;
                int nColumn = 1;

                if (cell_range == null)
                {
                    nRow = 1;
                    nColumn = 1;
                }
                else
                {
                    nRow = cell_range.RowCount;
                    nColumn = cell_range.ColumnCount;
                }

                float nWidth = m_fpSpreadWall_Sheet1.Columns[nSelectedColumn].Width * nColumn;
                float nHeight = m_fpSpreadWall_Sheet1.Rows[nSelectedRow].Height * nRow;

                // 셀이 마우스 포인터 감지 영역
                float ocrPointerTop = nHeight * 0.1f;
                float ocrPointerBottom = nHeight - ocrPointerTop;

                float ocrPointerLeft = nWidth * 0.1f;
                float ocrPointerRight = nWidth - ocrPointerLeft;

                float cursorPointX, cursorPointY;
                if (cell_range == null)
                {
                    cursorPointX = pointX - (nMouseColumn * nWidth);
                    cursorPointY = pointY - (nMouseRow * nHeight);
                }
                else
                {
                    cursorPointX = pointX - (cell_range.Column * (nWidth / nColumn));
                    cursorPointY = pointY - (cell_range.Row * (nHeight / nRow));
                }

                // The horizontal test runs first, so a corner, which is in both bands, gets
                // NoMoveHoriz. A pointer in the inner area leaves the cursor unchanged.
                if (cursorPointX < ocrPointerLeft || cursorPointX > ocrPointerRight)
                {
                    m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.NoMoveHoriz);
                }
                else if (cursorPointY < ocrPointerTop || cursorPointY > ocrPointerBottom)
                {
                    m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.NoMoveVert);
                }
            }
            catch (Exception e)
            {

                Debug.WriteLine(e.StackTrace);
            }
        }
        #endregion

        #region Spread Control Variable;
        /// <summary>
        /// Gives read-only access to the point stored in m_fpSpreadWallCursorPoint; this property
        /// never changes it.
        /// </summary>
        public System.Windows.Point FpSpreadWallCursorPoint { get { return this.m_fpSpreadWallCursorPoint; } }

        /// <summary>
        /// Both counts are read live from the sheet, so they follow the most recent MakeSpreadTable
        /// or MakeMatrixWallSpreadTable call.
        /// </summary>
        public int ColumnCount { get { return this.m_fpSpreadWall_Sheet1.ColumnCount; } }
        public int RowCount { get { return this.m_fpSpreadWall_Sheet1.RowCount; } }

        /// <summary>
        /// Builds the cell text from the spread type. With WALL_ASSIGNMENT_SPREAD, monitor "3" and
        /// source "Cam1" give "3\nCam1", which the multiline text cell type shows on two lines.
        /// </summary>
        public void SetCellText(SPREAD_TYPE Spread_Type, int row, int col, string strMonitorNo, string strSourceName)
        {
            string strResult = "";
            switch (Spread_Type)
            {
                case SPREAD_TYPE.WALL_NONE_SPREAD:
                    {
                        strResult = strMonitorNo;
                    }
                    break;
                case SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD:
                    {
                        strResult = strMonitorNo + "\n" + strSourceName;
                    }
                    break;
                case SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD:
                    {
                        strResult = strMonitorNo;
                    }
                    break;
                case SPREAD_TYPE.WALLLAYOUT_NAVIGATOR:
                    {
                        strResult = "";
                    }
                    break;
                case SPREAD_TYPE.WALLLAYOUT_SPREAD:
                case SPREAD_TYPE.WALLLAYOUT_SEQUENCE:
                    {
                        strResult = strSourceName;
                    }
                    break;
                // The cover and monitor-layout types leave strResult as "", so the cell's value is
                // cleared rather than left as it was.
                case SPREAD_TYPE.WALLLAYOUT_COVER_SPREAD:
                    break;
                case SPREAD_TYPE.MOITORLAYOUT_SPREAD:
                    break;
            }

            m_fpSpreadWall_Sheet1.Cells[row, col].Value = strResult;
        }


        /// <summary>
        /// Reads the tag of the selected cell through a direct cast. A tag of any other type, such
        /// as a MonitorTile, makes the cast throw InvalidCastException.
        /// </summary>
        public WallMonitor GetSelectedWallMonitorTag()
        {
            WallMonitor tag = null;
            if(m_fpSpreadWall_Sheet1.Cells[nSelectedRow,nSelectedColumn] != null &&
                m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag != null)
                tag = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag;

            return tag;
        }

        /// <summary>
        /// Walks every cell of the sheet row by row, not only the selected ones. It collects each
        /// tag that is a WallMonitor, and the as cast skips tags of other types.
        /// </summary>
        public List<WallMonitor> GetSelectedWallMonitorTagList()
        {
            var tags = new List<WallMonitor>();
            for (int row = 0; row < this.RowCount; row++)
            {
                for (int col = 0; col < this.ColumnCount; col++)
                {
                    if (m_fpSpreadWall_Sheet1.Cells[row, col] != null)
                    {
                        WallMonitor tag = m_fpSpreadWall_Sheet1.Cells[row, col].Tag as WallMonitor;
                        if(tag!=null)
                            tags.Add(tag);
                    }
                }
            }

            return tags;
        }
        /// <summary>
        /// 수정 20130306
        /// </summary>
        /// <returns></returns>
        public MonitorTile GetSelectedMonitorTileTag()//수정 20130306 우측 모니터 리스트 뷰에서 더블 클릭시 에러 남
        {
            MonitorTile tag = null;
            // The early null return happens only when both selection indices are negative. If just
            // one is negative, the code still goes on to the cell lookup.
            if (nSelectedRow < 0 && nSelectedColumn < 0)
                return null;

            if (m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn] != null &&
                m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag != null) //수정 20130306
                tag = (MonitorTile)m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag;

            return tag;
        }

        /// <summary>
        /// Casts the selected cell's tag with no null or type check. A null tag gives null, and any
        /// other tag type throws.
        /// </summary>
        public MLTile GetSelectedMLTileTag()
        {
            return (MLTile)m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag;
        }

        /// <summary>
        /// Direct cast by position. A null tag gives null, and a tag of another type throws
        /// InvalidCastException.
        /// </summary>
        public WallMonitor GetWallMonitorTag(int iRow, int iColumn)
        {
            return (WallMonitor)m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag;
        }
        /// <summary>
        /// Returns null for negative indices and for a tag whose runtime type is not exactly
        /// MonitorTile, so a subclass is also turned away. A null tag falls through the cast and
        /// comes back as null.
        /// </summary>
        public MonitorTile GetMonitorTileTag(int iRow, int iColumn)//수정 20130227 에러발생 수정 
        {
            if (iRow < 0 || iColumn < 0)
                return null;

            if (m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag != null && m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag.GetType() != typeof(MonitorTile))
            {
                return null;
            }
            return (MonitorTile)m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag;
        }

        public MLTile GetMLTileTag(int iRow, int iColumn)
        {
            return (MLTile)m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag;
        }


        /// <summary>
        /// Stores the caller's object itself, so later changes to it show up in the cell.
        /// </summary>
        public void SetWallMonitorTag(int iRow, int iColumn, WallMonitor wallMonitor)
        {
            m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag = wallMonitor;
        }

        /// <summary>
        /// The cell receives the result of monitorTile.Copy(), while dicSourceMTile keeps the
        /// object that was passed in. Changes made later to the caller's tile therefore reach the
        /// dictionary entry but not the cell tag.
        /// </summary>
        public void SetMonitorTileTag(int iRow, int iColumn, MonitorTile monitorTile)
        {
            m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag = monitorTile.Copy();//수정 20130218 transfer update 판단을 위한 복제
            // A source index of 0 is never recorded. Any other index replaces an existing
            // dictionary entry, so each source index maps to the tile set most recently.
            if (monitorTile.nSourceIndex != 0)
            {
                if (dicSourceMTile.ContainsKey(monitorTile.nSourceIndex))
                {
                    dicSourceMTile.Remove(monitorTile.nSourceIndex);
                    dicSourceMTile.Add(monitorTile.nSourceIndex, monitorTile);
                }
                else
                {
                    dicSourceMTile.Add(monitorTile.nSourceIndex, monitorTile);
                }
            }
        }

        public void SetMLTileTag(int iRow, int iColumn, MLTile mlTile)
        {
            m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Tag = mlTile;
        }

        /// <summary>
        /// Clears the selection over the whole block first, then removes the span that is anchored
        /// at its top-left cell.
        /// </summary>
        public void UnmergeCells(CellRange CR)  
        {
            m_fpSpreadWall.ActiveSheet.RemoveSelection(CR.Row, CR.Column, CR.RowCount, CR.ColumnCount);
            m_fpSpreadWall.ActiveSheet.RemoveSpanCell(CR.Row, CR.Column);
        }

        /// <summary>
        /// Spreads one source across every cell of a block that is being unmerged. Which source is
        /// used depends on the spread type, and other spread types do nothing.
        /// </summary>
        private void UnMergedTag(SPREAD_TYPE SpreadType, int Row, int Column, int RowCount, int ColumnCount)
        {
            if (SpreadType == SPREAD_TYPE.WALLLAYOUT_SPREAD)
            {
                MonitorTile monitorTile = null;
                
                int nCount = 0;
                
                // m_fpSpreadWall.Tag holds the SPREAD_TYPE stored by MakeSpreadTable or
                // MakeMatrixWallSpreadTable. The layout copy below runs only when both the
                // argument and the stored type are WALLLAYOUT_SPREAD.
                if ((SPREAD_TYPE)m_fpSpreadWall.Tag == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                {

                    
                    // The source layout comes from the currently selected cell, not from the Row
                    // and Column arguments.
                    monitorTile = (MonitorTile)m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag;

                    if (monitorTile == null)
                    {
                        return;
                    }

                    for (int nRow = Row; nRow < Row + RowCount; nRow++)
                    {
                        for (int nColumn = Column; nColumn < Column + ColumnCount; nColumn++)
                        {
                            MonitorTile cellTile = GetMonitorTileTag(nRow, nColumn);
                            cellTile.nRow = (uint)nRow;//수정 20130226
                            cellTile.nColumn = (uint)nColumn;//수정 20130226
                            // Before the cell is overwritten, a copy of it with its row and column
                            // filled in is appended to glistbeforeTile.
                            glistbeforeTile.Add(cellTile.Copy());

                            cellTile.nSourceIndex = monitorTile.nSourceIndex;
                            // The ML name is cleared. The SetCellText call below passes it as the
                            // source name, and for WALLLAYOUT_SPREAD that name is the whole text,
                            // so every cell in the block goes blank.
                            cellTile.strMLName = "";
                            cellTile.nSourceType = monitorTile.nSourceType;
                            cellTile.nLayoutPattern = monitorTile.nLayoutPattern;
                            cellTile.layoutCameraGroup = monitorTile.layoutCameraGroup;
                            cellTile.LayoutItemUuid = monitorTile.LayoutItemUuid;
                            cellTile.nLayoutType = monitorTile.nLayoutType;
                            cellTile.nItemType = monitorTile.nItemType;

                            SetMonitorTileTag(nRow, nColumn, cellTile.Copy());
                            SetCellText(SpreadType, nRow, nColumn, cellTile.nWallMonitorIndex.ToString(), cellTile.strMLName);

                            nCount++;
                        }
                    }
                }
            }
            else if (SpreadType == SPREAD_TYPE.WALL_NONE_SPREAD ||
                     SpreadType == SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD)
            {
                // For wall spreads, the source comes from the block's top-left cell. Cells whose
                // tag is null are skipped.
                WallMonitor wallMonitor = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[Row, Column].Tag;

                if (wallMonitor == null)
                {
                    return;
                }

                bool bFirstCell = true;
                for (int nRow = Row; nRow < Row + RowCount; nRow++)
                {
                    for (int nColumn = Column; nColumn < Column + ColumnCount; nColumn++)
                    {
                        WallMonitor cellMonitor = (WallMonitor)m_fpSpreadWall_Sheet1.Cells[nRow, nColumn].Tag;
                        if (cellMonitor != null)
                        {
                            cellMonitor.m_nSourceIndex = wallMonitor.m_nSourceIndex;

                            // Only the first non-null cell keeps its WallMonitor and gets new
                            // text. Every later cell loses its tag, but the text it showed before
                            // stays.
                            if (bFirstCell)
                            {

                                m_fpSpreadWall_Sheet1.Cells[nRow, nColumn].Tag = cellMonitor;
                                SetCellText(SpreadType, nRow, nColumn, cellMonitor.m_nWallMonitorIndex.ToString(), cellMonitor.m_strSourceName);
                                bFirstCell = false;
                            }
                            else
                                m_fpSpreadWall_Sheet1.Cells[nRow, nColumn].Tag = null;
                        }
                    }
                }
            }
        }
        #endregion

        #region Spread Control Methods;
        /// <summary>
        /// Returns null for negative indices. Otherwise it returns the span containing the cell,
        /// which the mouse helpers above treat as null for an unmerged cell.
        /// </summary>
        public CellRange cellRange(int iRow, int iColumn)
        {

            if (iRow >= 0 && iColumn >= 0)
                return m_fpSpreadWall_Sheet1.GetSpanCell(iRow, iColumn);

            return null;
        }

        /// <summary>
        /// Returns the active sheet's first selection range.
        /// </summary>
        public CellRange cellRange()
        {

            return m_fpSpreadWall.ActiveSheet.GetSelection(0);
        }

        /// <summary>
        /// WPF coordinates come in as doubles and are truncated to whole pixels before the hit
        /// test.
        /// </summary>
        public HitTestInformation userHitTest(double x, double y)
        {
            return m_fpSpreadWall.HitTest((int)x, (int)y);
        }

        /// <summary>
        /// Rebuilds the sheet for a wall of nRow by nCol monitors and sizes each cell to an equal
        /// share of the control. Monitors are numbered row by row from 1, so in a 3 by 4 grid the
        /// cell at (1, 2) gets 1 × 4 + 2 + 1 = 7.
        /// </summary>
        public void MakeSpreadTable(SPREAD_TYPE Spread_Type, VideoWall wallDevice, int nRow, int nCol)
        {
            // With no wall device, the sheet collapses to a single "Error" cell that fills the
            // control, and nothing else is set up.
            if (wallDevice == null)
            {
                m_fpSpreadWall_Sheet1.ClearSpanCells();

                m_fpSpreadWall_Sheet1.RowCount = 1;
                m_fpSpreadWall_Sheet1.ColumnCount = 1;
                m_fpSpreadWall_Sheet1.Cells[0, 0].Text = "Error";
                m_fpSpreadWall_Sheet1.Cells[0, 0].Row.Height = (float)fpSpread.ActualHeight;//수정 20130228
                m_fpSpreadWall_Sheet1.Cells[0, 0].Column.Width = (float)fpSpread.ActualWidth;//수정 20130228

                return;
            }
            try
            {
                pWallDevice = wallDevice;   //추가
                
                // Assignment spreads and matrix walls get no MouseUp handler. In every other case
                // the handler is removed before it is added, so rebuilding the table does not
                // attach it twice.
                if (Spread_Type == SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD ||
                   wallDevice.m_nWallType == WALL_TYPE.WALL_MATRIX)
                {
                    m_fpSpreadWall.MouseUp -= m_fpSpreadWall_MouseUp;
                }
                else
                {
                    m_fpSpreadWall.MouseUp -= m_fpSpreadWall_MouseUp;
                    m_fpSpreadWall.MouseUp += m_fpSpreadWall_MouseUp;
                }


                // A matrix wall shown as WALL_NONE_SPREAD has its handler put back after the first
                // branch removed it.
                if (Spread_Type == SPREAD_TYPE.WALL_NONE_SPREAD &&
                   wallDevice.m_nWallType == WALL_TYPE.WALL_MATRIX)
                {
                    m_fpSpreadWall.MouseUp += m_fpSpreadWall_MouseUp;
                }

                double cellHeight = 0;
                double cellWidth = 0;



                //수정 20130228
                {
                    // When the control has not been laid out yet, its ActualHeight or ActualWidth
                    // is 0. Fixed fallback sizes are used instead, 325 by 685, or 170 by 280 for
                    // WALL_NONE_SPREAD.
                    if (fpSpread.ActualHeight == 0 || fpSpread.ActualWidth == 0)
                    {
                        m_fpSpreadWallHeight = 325;     //기본 값
                        m_fpSpreadWallWidth = 685;
                        if (Spread_Type == SPREAD_TYPE.WALL_NONE_SPREAD)
                        {
                            m_fpSpreadWallHeight = 170;
                            m_fpSpreadWallWidth = 280;
                        }
                    }
                    else
                    {
                        m_fpSpreadWallHeight = fpSpread.ActualHeight;
                        m_fpSpreadWallWidth = fpSpread.ActualWidth;
                    }
                }
                m_fpSpreadWall.Name = "m_fpSpreadWall";
                m_fpSpreadWall_Sheet1.ClearSpanCells();

                // Row and column counts are set before the zero check. A 0 count therefore leaves
                // an empty sheet.
                m_fpSpreadWall_Sheet1.RowCount = nRow;
                m_fpSpreadWall_Sheet1.ColumnCount = nCol;

                // ReadOnly stops cell editing, so cell text changes only through SetCellText.
                m_fpSpreadWall_Sheet1.OperationMode = OperationMode.ReadOnly;


                // On a zero count the method returns before it resets the selection, stores the
                // spread type in m_fpSpreadWall.Tag or calls InitWMonitorindex.
                if (nRow == 0 || nCol == 0)
                {
                    return;
                }

                // Each cell gets an equal share of the control. For example, 325 / 5 rows = 65
                // high and 685 / 5 columns = 137 wide.
                cellHeight = m_fpSpreadWallHeight / nRow;
                cellWidth = m_fpSpreadWallWidth / nCol;




                // An empty pattern means a plain grid. Each monitor gets a new object whose source
                // index equals its monitor number, and there is no lookup in the device's monitor
                // list.
                if (wallDevice.m_strWallPattern == "")
                {
                    uint monitorNo = 1;

                    for (int row = 0; row < nRow; row++)
                    {
                        for (int col = 0; col < nCol; col++)
                        {
                            m_fpSpreadWall_Sheet1.Cells[row, col].VerticalAlignment = CellVerticalAlignment.Top;
                            m_fpSpreadWall_Sheet1.Cells[row, col].HorizontalAlignment = CellHorizontalAlignment.Center;

                            // Every cell gets the shared m_compoundBorder object and top-centre
                            // alignment, so the monitor number shows at the top of the cell.
                            this.m_fpSpreadWall_Sheet1.Cells.Get(row, col).Border = this.m_compoundBorder;

                            m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.White;
                            // A new multiline TextCellType is created for each cell, which lets a
                            // "\n" in the text start a second line.
                            TextCellType cellType = new TextCellType();
                            cellType.Multiline = true;
                            m_fpSpreadWall_Sheet1.Cells[row, col].CellType = cellType;

                            // The same column width is assigned once for every row. The value is
                            // identical each time.
                            m_fpSpreadWall_Sheet1.Columns[col].Width = (float)cellWidth;

                            WallMonitor item = new WallMonitor();
                            item.m_nWallMonitorIndex = monitorNo;
                            item.m_nSourceIndex = monitorNo;
                            item.m_DecoderUuid = Guid.Empty;
                            item.m_nDecoderMonitorIndex = 0;

                            MonitorTile mItem = new MonitorTile();
                            mItem.nWallMonitorIndex = monitorNo;
                            mItem.nSourceIndex = monitorNo;
                            mItem.DecoderUuid = Guid.Empty;
                            mItem.nDecoderMonitorIndex = 0;

                            // Wall spreads tag cells with WallMonitor objects and all other spread
                            // types use MonitorTile objects. The getters above depend on this
                            // split.
                            if (Spread_Type == SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD ||
                                Spread_Type == SPREAD_TYPE.WALL_NONE_SPREAD)
                            {
                                m_fpSpreadWall_Sheet1.Cells[row, col].Tag = item;
                            }
                            else
                            {
                                m_fpSpreadWall_Sheet1.Cells[row, col].Tag = mItem;
                            }

                            this.SetCellText(Spread_Type, row, col, monitorNo.ToString(), "");

                            monitorNo++;
                        }
                        m_fpSpreadWall_Sheet1.Rows[row].Height = (float)cellHeight;
                    }
                }
                else
                {
                    uint monitorNo = 1;

                    // The merge part of the pattern is the text after the first '@'. A pattern
                    // without '@' throws IndexOutOfRangeException here, which the catch below only
                    // writes to debug output.
                    string strParam = wallDevice.m_strWallPattern;
                    string[] strList;
                    string mergeCell = strParam.Split('@')[1];
                    strList = mergeCell.Split(',');

                    for (int row = 0; row < nRow; row++)
                    {
                        for (int col = 0; col < nCol; col++)
                        {
                            //모니터 번호는 스팬셀 된 부분에서도 존재하듯이 한다.
                            m_fpSpreadWall_Sheet1.Cells[row, col].VerticalAlignment = CellVerticalAlignment.Top;
                            m_fpSpreadWall_Sheet1.Cells[row, col].HorizontalAlignment = CellHorizontalAlignment.Center;

                            this.m_fpSpreadWall_Sheet1.Cells.Get(row, col).Border = this.m_compoundBorder;

                            m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.White;
                            TextCellType cellType = new TextCellType();
                            cellType.Multiline = true;
                            m_fpSpreadWall_Sheet1.Cells[row, col].CellType = cellType;

                            m_fpSpreadWall_Sheet1.Columns[col].Width = (float)cellWidth;

                            //해당 모니터 번호에 해당되는 monitor index를 넣어준다.
                            WallMonitor willMon = this.GetWallMonitorInfo(wallDevice, monitorNo);
                            // A monitor found in the device list supplies the source name shown in
                            // the cell, plus its decoder fields for the tile.
                            if (willMon != null)
                            {
                                SetCellText(Spread_Type, row, col, monitorNo.ToString(), willMon.m_strSourceName);

                                MonitorTile monitorTile = new MonitorTile();
                                monitorTile.nDeviceType = willMon.m_nMonitorSourceType;
                                monitorTile.nWallMonitorIndex = willMon.m_nWallMonitorIndex;
                                monitorTile.nSourceIndex = monitorNo;

                                monitorTile.DecoderUuid = willMon.m_DecoderUuid;
                                monitorTile.nDecoderMonitorIndex = willMon.m_nDecoderMonitorIndex;

                                if (Spread_Type == SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD ||
                                    Spread_Type == SPREAD_TYPE.WALL_NONE_SPREAD)
                                {
                                    m_fpSpreadWall_Sheet1.Cells[row, col].Tag = willMon;
                                }
                                else
                                {
                                    m_fpSpreadWall_Sheet1.Cells[row, col].Tag = monitorTile;
                                    // In the unassigned-layout view, a tile with source index 0 or
                                    // an empty decoder UUID is painted gray.
                                    if ((Spread_Type == SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD) && (monitorTile.nSourceIndex == 0 || monitorTile.DecoderUuid == Guid.Empty))//수정 20130329
                                        m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.Gray;
                                }
                            }
                            else
                            {
                                WallMonitor item = new WallMonitor();
                                MonitorTile mItem = new MonitorTile();

                                mItem.nWallMonitorIndex = monitorNo;
                                mItem.nSourceIndex = monitorNo;
                                item.m_nWallMonitorIndex = monitorNo;
                                this.SetCellText(Spread_Type, row, col, monitorNo.ToString(), "");
                                if (Spread_Type == SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD ||
                                    Spread_Type == SPREAD_TYPE.WALL_NONE_SPREAD)
                                {
                                    m_fpSpreadWall_Sheet1.Cells[row, col].Tag = item;
                                }
                                else
                                {
                                    m_fpSpreadWall_Sheet1.Cells[row, col].Tag = mItem;
                                    if ((Spread_Type == SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD) && (mItem.nSourceIndex == 0 || mItem.DecoderUuid == Guid.Empty)) //수정 20130329
                                        m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.Gray;
                                }
                            }

                            monitorNo++;
                        }
                        m_fpSpreadWall_Sheet1.Rows[row].Height = (float)cellHeight;
                    }

                    //"@6,9,4,2" -> 행,열,RowSpan,ColumnSpan
                    if (wallDevice.m_nWallType != WALL_TYPE.WALL_CUSTOM)//수정 20130208 노멀 이외에 적용
                        SetMerge(Spread_Type, wallDevice.m_strWallPattern, wallDevice.m_nWallType);
                }
                // After merges are applied for non-custom walls, the selection goes back to the
                // top-left cell. The spread type is stored for UnMergedTag, and InitWMonitorindex
                // gets the device's own row and column counts, not the nRow and nCol arguments.
                nSelectedColumn = 0;
                nSelectedRow = 0;

                m_fpSpreadWall.Tag = Spread_Type;

                //Init MonitorIndex 값 반영(0부터 순차적으로 증가함)
                InitWMonitorindex(Spread_Type, wallDevice.m_nRow, wallDevice.m_nColumn);
            }
            catch (Exception e)
            {
                // Exceptions leave the sheet partly built and are only written to debug output.
                Debug.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Builds a matrix wall. The normal rows x columns grid comes first, followed by extra rows
        /// for ports beyond the grid, up to m_nMaxPortCnt. The MouseUp handler is always removed
        /// here.
        /// </summary>
        public void MakeMatrixWallSpreadTable(SPREAD_TYPE Spread_Type, VideoWall wallDevice)
        {
            //for matrix wall
            try
            {
                pWallDevice = wallDevice;   //추가

                //prevent Right click
                this.m_fpSpreadWall.MouseUp -= m_fpSpreadWall_MouseUp;

                uint rowCnt = wallDevice.m_nRow;
                uint colCnt = wallDevice.m_nColumn;

                uint MaxCount = 0;
                uint remainRowCount = 0;

                // Extra rows are the ports left over, divided by the column count and rounded up.
                // A 3 by 4 wall with 18 ports has 6 left over, so 6 / 4 = 1 with remainder 2 gives
                // 2 extra rows and 5 rows in all.
                if (wallDevice.m_nMaxPortCnt > (rowCnt * colCnt))
                {
                    MaxCount = wallDevice.m_nMaxPortCnt - (rowCnt * colCnt);
                }

                if (MaxCount != 0)
                {
                    remainRowCount = MaxCount / colCnt;

                    if (MaxCount % colCnt != 0)
                        remainRowCount = remainRowCount + 1;
                }

                double cellHeight = 0;
                double cellWidth = 0;

                // The same fallback size as in MakeSpreadTable applies when the control has no
                // layout size yet, with no smaller size for WALL_NONE_SPREAD.
                if (fpSpread.ActualHeight == 0 || fpSpread.ActualWidth == 0)
                {
                    m_fpSpreadWallHeight = 325;     //기본 값
                    m_fpSpreadWallWidth = 685;
                }
                else
                {
                    m_fpSpreadWallHeight = fpSpread.ActualHeight;
                    m_fpSpreadWallWidth = fpSpread.ActualWidth;
                }
                m_fpSpreadWall.Name = "m_fpSpreadWall";
                m_fpSpreadWall_Sheet1.ClearSpanCells();

                // The sheet size includes the extra rows, and each row gets an equal share of the
                // height: 325 / 5 = 65 in the example above.
                m_fpSpreadWall_Sheet1.RowCount = (int)(rowCnt + remainRowCount);
                m_fpSpreadWall_Sheet1.ColumnCount = (int)colCnt;

                m_fpSpreadWall_Sheet1.OperationMode = OperationMode.ReadOnly;

                // A zero row or column count leaves the sheet sized but empty, with the selection
                // and stored spread type unchanged.
                if (rowCnt == 0 || colCnt == 0)
                {
                    return;
                }

                cellHeight = m_fpSpreadWallHeight / (rowCnt + remainRowCount);
                cellWidth = m_fpSpreadWallWidth / colCnt;

                #region default wall
                ////////
                ////////for default
                //////////

                uint monitorNo = 1;

                // Grid rows use numbers 1 to rows × columns. Each cell is tagged with the device's
                // WallMonitor when GetWallMonitorInfo finds one, and with a new WallMonitor
                // carrying that number otherwise.
                for (int row = 0; row < rowCnt; row++)
                {
                    for (int col = 0; col < colCnt; col++)
                    {
                        m_fpSpreadWall_Sheet1.Cells[row, col].VerticalAlignment = CellVerticalAlignment.Top;
                        m_fpSpreadWall_Sheet1.Cells[row, col].HorizontalAlignment = CellHorizontalAlignment.Center;

                        this.m_fpSpreadWall_Sheet1.Cells.Get(row, col).Border = this.m_compoundBorder;

                        m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.White;
                        TextCellType cellType = new TextCellType();
                        cellType.Multiline = true;
                        m_fpSpreadWall_Sheet1.Cells[row, col].CellType = cellType;

                        m_fpSpreadWall_Sheet1.Columns[col].Width = (float)cellWidth;

                        WallMonitor wInfo = this.GetWallMonitorInfo(wallDevice, monitorNo);

                        if (wInfo != null)
                        {
                            this.SetCellText(Spread_Type, row, col, monitorNo.ToString(), wInfo.m_strSourceName);
                            m_fpSpreadWall_Sheet1.Cells[row, col].Tag = wInfo;
                        }
                        else
                        {
                            WallMonitor item = new WallMonitor();

                            item.m_nSourceIndex = monitorNo;
                            item.m_nWallMonitorIndex = monitorNo;

                            this.SetCellText(Spread_Type, row, col, monitorNo.ToString(), "");

                            m_fpSpreadWall_Sheet1.Cells[row, col].Tag = item;
                        }

                        monitorNo++;
                    }
                    m_fpSpreadWall_Sheet1.Rows[row].Height = (float)cellHeight;
                }
                #endregion default wall

                #region custom
                ////////
                ////////for custom
                //////////


                List<WallMonitor> selectGate = wallDevice.m_lstWallMonitor.FindAll(mon => mon.m_nWallMonitorIndex == 0);

                int pa = 0;

                // Numbering carries on from the grid, so in the 3 by 4 example the extra rows hold
                // numbers 13 to 20.
                for (int row = (int)rowCnt; row < (rowCnt + remainRowCount); row++)
                {
                    for (int col = 0; col < colCnt; col++)
                    {
                        this.m_fpSpreadWall_Sheet1.Cells.Get(row, col).Border = this.m_compoundBorder;

                        m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.White;
                        TextCellType cellType = new TextCellType();
                        cellType.Multiline = true;
                        m_fpSpreadWall_Sheet1.Cells[row, col].CellType = cellType;

                        m_fpSpreadWall_Sheet1.Columns[col].Width = (float)cellWidth;

                        // Numbers past m_nMaxPortCnt, 19 and 20 in the example, become gray "N/A"
                        // cells, and no tag is set on them.
                        if (wallDevice.m_nMaxPortCnt < monitorNo)
                        {
                            m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.Gray;
                            this.SetCellText(Spread_Type, row, col, "N/A", "");
                        }
                        else
                        {
                            m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.LightSalmon;

                            TextCellType customCellType = new TextCellType();
                            // Each valid extra cell is salmon coloured and shows
                            // tree_ext_normal.png from the application's base directory, loaded
                            // again for every cell.
                            Picture p = new Picture(System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "tree_ext_normal.png"), RenderStyle.Normal);
                            p.AlignVert = FarPoint.Win.VerticalAlignment.Center;
                            p.AlignHorz = FarPoint.Win.HorizontalAlignment.Center;
                            customCellType.BackgroundImage = p;
                            customCellType.Multiline = true;
                            m_fpSpreadWall_Sheet1.Cells[row, col].CellType = customCellType;

                            // Extra cells are matched directly by wall monitor index in
                            // m_lstWallMonitor, not through GetWallMonitorInfo.
                            WallMonitor wInfo = wallDevice.m_lstWallMonitor.Find(mon => mon.m_nWallMonitorIndex == monitorNo);

                            if (wInfo != null)
                            {
                                this.SetCellText(Spread_Type, row, col, monitorNo.ToString(), wInfo.m_strSourceName);
                                // The matched device monitor object itself gets its source index
                                // set to the cell's number, and that object goes into the tag.
                                wInfo.m_nSourceIndex = monitorNo;
                                m_fpSpreadWall_Sheet1.Cells[row, col].Tag = wInfo;
                            }
                            else
                            {
                                WallMonitor item = new WallMonitor();
                                this.SetCellText(Spread_Type, row, col, monitorNo.ToString(), "");
                                item.m_nSourceIndex = monitorNo;

                                m_fpSpreadWall_Sheet1.Cells[row, col].Tag = item;
                            }
                        }

                        monitorNo++;
                        pa++;
                    }
                    m_fpSpreadWall_Sheet1.Rows[row].Height = (float)cellHeight;
                }
                #endregion custom

                // Unlike MakeSpreadTable, this path calls neither SetMerge nor InitWMonitorindex.
                // It only resets the selection and records the spread type.
                nSelectedColumn = 0;
                nSelectedRow = 0;

                m_fpSpreadWall.Tag = Spread_Type;
            }
            catch (Exception e)
            {
                // Failures are written both to debug output and to the error log, and the sheet is
                // left as far as it got.
                Debug.WriteLine(e.StackTrace);
                LogManager.OutputDebugString("[NONE]ucSpreadSheet.MakeMatrixWallSpreadTable-[EXCEPTION] " + e.Message, SUB_LOG_TYPE.ERROR);
            }
        }
        #endregion Class Method
        #endregion

    }
}
