// Stand-in for FarPoint Spread for Windows Forms: a sheet of cells (value, tag, colours, cell
// type, spans, selection) drawn as a plain grid on a WinForms control, with the hit test, click,
// tip and drag events VMM's wall and layout sheets use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win
{
    public enum HorizontalAlignment { General, Left, Center, Right }
    public enum VerticalAlignment { General, Top, Center, Bottom }
    public enum ButtonTextAlign { TextBottomPictTop, TextTopPictBottom, TextLeftPictRight, TextRightPictLeft, Bottom }
    public enum RenderStyle { Normal, Stretch, Tile, StretchAndScale }
    public enum BevelBorderType { Lowered, Raised }

    /// <summary>An image drawn in a cell.</summary>
    public class Picture
    {
        public Image Image { get; set; }
        public RenderStyle Style { get; set; }
        public HorizontalAlignment AlignHorz { get; set; }
        public VerticalAlignment AlignVert { get; set; }
        public Picture(Image image) { Image = image; }
        public Picture(Image image, RenderStyle style) { Image = image; Style = style; }
        public Picture(string fileName) { Image = System.IO.File.Exists(fileName) ? Image.FromFile(fileName) : new Bitmap(1, 1); }
    }

    public abstract class Border { }
    public class BevelBorder : Border
    {
        public BevelBorderType Type { get; private set; }
        public BevelBorder(BevelBorderType type) { Type = type; }
    }
    public class CompoundBorder : Border
    {
        public Border Outer { get; private set; }
        public Border Inner { get; private set; }
        public CompoundBorder(Border outer, Border inner) { Outer = outer; Inner = inner; }
    }
}

namespace FarPoint.Win.Spread.CellType
{
    public interface ICellType { }
    public abstract class BaseCellType : ICellType
    {
        public FarPoint.Win.Picture BackgroundImage { get; set; }
    }
    public class TextCellType : BaseCellType
    {
        public bool Multiline { get; set; }
    }
    /// <summary>Pictures shown for the true / false state of an option.</summary>
    public class OptionPicture
    {
        public Image True { get; set; }
        public Image False { get; set; }
    }
    public class MultiOptionCellType : BaseCellType
    {
        public string[] Items { get; set; } = new string[0];
        public OptionPicture Picture { get; } = new OptionPicture();
        public FarPoint.Win.ButtonTextAlign TextAlign { get; set; }
    }
}

namespace FarPoint.Win.Spread.Model
{
    public enum SelectionPolicy { Single, Range, MultiRange }
    public enum SelectionUnit { Cell, Row, Column }

    /// <summary>A block of cells: first row/column and size.</summary>
    public class CellRange
    {
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
        public CellRange(int row, int column, int rowCount, int columnCount) { Row = row; Column = column; RowCount = rowCount; ColumnCount = columnCount; }
        public bool Contains(int row, int column) { return row >= Row && row < Row + RowCount && column >= Column && column < Column + ColumnCount; }
    }

    /// <summary>The spans of a sheet.</summary>
    public class DefaultSheetSpanModel
    {
        internal readonly List<CellRange> m_lstSpan = new List<CellRange>();
        public void Add(int row, int column, int rowCount, int columnCount) { Remove(row, column); m_lstSpan.Add(new CellRange(row, column, rowCount, columnCount)); }
        public void Remove(int row, int column) { m_lstSpan.RemoveAll(x => x.Row == row && x.Column == column); }
        public void Clear() { m_lstSpan.Clear(); }
        public CellRange Find(int row, int column) { return m_lstSpan.Find(x => x.Contains(row, column)); }
        public IEnumerator<CellRange> GetEnumerator() { return m_lstSpan.GetEnumerator(); }
    }

    public class SheetModels
    {
        public DefaultSheetSpanModel Span { get; } = new DefaultSheetSpanModel();
    }
}

namespace FarPoint.Win.Spread
{
    using FarPoint.Win.Spread.Model;

    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }
    public enum OperationMode { Normal, ReadOnly, RowMode, SingleSelect, MultiSelect, ExtendedSelect }
    public enum ReferenceStyle { A1, R1C1 }

    /// <summary>How the tip text is drawn.</summary>
    public class TipAppearance
    {
        public Color BackColor { get; set; } = SystemColors.Info;
        public Color ForeColor { get; set; } = SystemColors.InfoText;
        public Font Font { get; set; }
    }

    /// <summary>A sheet's row or column header.</summary>
    public class SheetHeader { public bool Visible { get; set; } = true; }

    public enum CursorType { Normal, ColumnHeader, RowHeader, ColumnResize, RowResize, DragDropArea, DragFill, LockedCell, RangeSelection }
    public enum SelectionStyles { None, SelectionColors, SelectionRenderer, Both }

    public class Cell
    {
        internal Cell(SheetView sheet, int row, int column) { Sheet = sheet; m_nRow = row; m_nColumn = column; }
        internal readonly SheetView Sheet;
        private readonly int m_nRow, m_nColumn;
        public object Value { get; set; }
        public string Text { get { return Value == null ? "" : Value.ToString(); } set { Value = value; } }
        public object Tag { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public bool Locked { get; set; }
        public FarPoint.Win.Spread.CellType.ICellType CellType { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public FarPoint.Win.Border Border { get; set; }
        public Row Row { get { return Sheet.Rows[m_nRow]; } }
        public Column Column { get { return Sheet.Columns[m_nColumn]; } }
    }

    public class Row { public float Height { get; set; } = 20; public bool Visible { get; set; } = true; }
    public class Column { public float Width { get; set; } = 60; public bool Visible { get; set; } = true; }

    public class Cells
    {
        private readonly SheetView m_Sheet;
        internal Cells(SheetView sheet) { m_Sheet = sheet; }
        public Cell this[int row, int column] { get { return m_Sheet.GetCell(row, column); } }
        public Cell Get(int row, int column) { return m_Sheet.GetCell(row, column); }
    }
    public class Rows
    {
        private readonly SheetView m_Sheet;
        internal Rows(SheetView sheet) { m_Sheet = sheet; }
        public Row this[int row] { get { return m_Sheet.GetRow(row); } }
        public int Count { get { return m_Sheet.RowCount; } }
    }
    public class Columns
    {
        private readonly SheetView m_Sheet;
        internal Columns(SheetView sheet) { m_Sheet = sheet; }
        public Column this[int column] { get { return m_Sheet.GetColumn(column); } }
        public int Count { get { return m_Sheet.ColumnCount; } }
    }

    /// <summary>One sheet: RowCount x ColumnCount cells, their spans and the selected ranges.</summary>
    public class SheetView
    {
        private readonly Dictionary<long, Cell> m_dicCell = new Dictionary<long, Cell>();
        private readonly Dictionary<int, Row> m_dicRow = new Dictionary<int, Row>();
        private readonly Dictionary<int, Column> m_dicColumn = new Dictionary<int, Column>();
        private readonly List<CellRange> m_lstSelection = new List<CellRange>();

        public SheetView() { Cells = new Cells(this); Rows = new Rows(this); Columns = new Columns(this); }

        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public int StartingRowNumber { get; set; } = 1;
        public int StartingColumnNumber { get; set; } = 1;
        public bool Protect { get; set; }
        public Color SelectionBackColor { get; set; }
        public SelectionPolicy SelectionPolicy { get; set; }
        public SelectionUnit SelectionUnit { get; set; }
        public SelectionStyles SelectionStyle { get; set; }
        public Cells Cells { get; private set; }
        public Rows Rows { get; private set; }
        public Columns Columns { get; private set; }
        public SheetModels Models { get; } = new SheetModels();
        public OperationMode OperationMode { get; set; }
        public ReferenceStyle ReferenceStyle { get; set; }
        public SheetHeader RowHeader { get; } = new SheetHeader();
        public SheetHeader ColumnHeader { get; } = new SheetHeader();
        public int ActiveRowIndex { get; private set; }
        public int ActiveColumnIndex { get; private set; }

        public void SetActiveCell(int row, int column) { ActiveRowIndex = row; ActiveColumnIndex = column; }
        public void ClearSpanCells() { Models.Span.Clear(); }

        /// <summary>Clears the values (and, unless dataOnly, tags, colours and types) of a block of cells.</summary>
        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly)
        {
            foreach (long key in new List<long>(m_dicCell.Keys))
            {
                int r = (int)(key >> 32), c = (int)(key & 0xFFFFFFFF);
                if (r < row || r >= row + rowCount || c < column || c >= column + columnCount) continue;
                if (dataOnly) m_dicCell[key].Value = null; else m_dicCell.Remove(key);
            }
        }

        internal Cell GetCell(int row, int column)
        {
            if (row < 0 || column < 0) throw new ArgumentOutOfRangeException();
            long key = ((long)row << 32) | (uint)column;
            Cell cell;
            if (!m_dicCell.TryGetValue(key, out cell)) m_dicCell[key] = cell = new Cell(this, row, column);
            return cell;
        }
        internal Row GetRow(int row) { Row r; if (!m_dicRow.TryGetValue(row, out r)) m_dicRow[row] = r = new Row(); return r; }
        internal Column GetColumn(int column) { Column c; if (!m_dicColumn.TryGetValue(column, out c)) m_dicColumn[column] = c = new Column(); return c; }

        public void AddSpanCell(int row, int column, int rowCount, int columnCount) { Models.Span.Add(row, column, rowCount, columnCount); }
        public void RemoveSpanCell(int row, int column) { Models.Span.Remove(row, column); }
        public CellRange GetSpanCell(int row, int column) { return Models.Span.Find(row, column); }

        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            if (SelectionPolicy == SelectionPolicy.Single) m_lstSelection.Clear();
            m_lstSelection.Add(new CellRange(row, column, rowCount, columnCount));
        }
        public void RemoveSelection(int row, int column, int rowCount, int columnCount) { m_lstSelection.RemoveAll(x => x.Row == row && x.Column == column && x.RowCount == rowCount && x.ColumnCount == columnCount); }
        public void ClearSelection() { m_lstSelection.Clear(); }
        public CellRange[] GetSelections() { return m_lstSelection.ToArray(); }
        public CellRange GetSelection(int index) { return index >= 0 && index < m_lstSelection.Count ? m_lstSelection[index] : null; }
        public int SelectionCount { get { return m_lstSelection.Count; } }
    }

    public class SheetViewCollection : List<SheetView>
    {
        public int Count2 { get { return Count; } }
    }

    public class ViewportInfo { public int Row { get; internal set; } = -1; public int Column { get; internal set; } = -1; }
    public enum HitTestType { None, Viewport }
    public class HitTestInformation
    {
        public HitTestType Type { get; internal set; }
        public ViewportInfo ViewportInfo { get; } = new ViewportInfo();
    }

    public class CellClickEventArgs : EventArgs
    {
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public MouseButtons Button { get; private set; }
        public bool ColumnHeader { get; private set; }
        public bool RowHeader { get; private set; }
        public bool Cancel { get; set; }
        public CellClickEventArgs(SpreadView view, int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader)
        { View = view; Row = row; Column = column; X = x; Y = y; Button = button; ColumnHeader = columnHeader; RowHeader = rowHeader; }
    }
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public class TextTipFetchEventArgs : EventArgs
    {
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public string TipText { get; set; }
        public bool ShowTip { get; set; }
        public int TipWidth { get; set; }
        public bool WrapText { get; set; }
        public TextTipFetchEventArgs(SpreadView view, int row, int column) { View = view; Row = row; Column = column; }
    }
    public delegate void TextTipFetchEventHandler(object sender, TextTipFetchEventArgs e);

    public class DragDropBlockEventArgs : EventArgs
    {
        public SpreadView View { get; private set; }
        public int RowBegin { get; private set; }
        public int ColumnBegin { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
        public int DestinationRowEnd { get; private set; }
        public int DestinationColumnEnd { get; private set; }
        public bool Copy { get; set; }
        public bool Cancel { get; set; }
        public DragDropBlockEventArgs(SpreadView view, int rowBegin, int columnBegin, int rowCount, int columnCount, int destRowEnd, int destColumnEnd)
        { View = view; RowBegin = rowBegin; ColumnBegin = columnBegin; RowCount = rowCount; ColumnCount = columnCount; DestinationRowEnd = destRowEnd; DestinationColumnEnd = destColumnEnd; }
    }
    public delegate void DragDropBlockEventHandler(object sender, DragDropBlockEventArgs e);
    public class DragDropBlockCompletedEventArgs : DragDropBlockEventArgs
    {
        public DragDropBlockCompletedEventArgs(SpreadView view, int rowBegin, int columnBegin, int rowCount, int columnCount, int destRowEnd, int destColumnEnd)
            : base(view, rowBegin, columnBegin, rowCount, columnCount, destRowEnd, destColumnEnd) { }
    }
    public delegate void DragDropBlockCompletedEventHandler(object sender, DragDropBlockCompletedEventArgs e);

    /// <summary>The view a spread shows its active sheet in.</summary>
    public class SpreadView
    {
        private readonly FpSpread m_Owner;
        internal SpreadView(FpSpread owner) { m_Owner = owner; }
        public SheetView Sheet { get { return m_Owner.ActiveSheet; } }
        public TipAppearance TextTipAppearance { get; } = new TipAppearance();
    }

    public class SpreadSkin
    {
        public EnhancedInterfaceRenderer InterfaceRenderer { get; set; }
        public void Apply(FpSpread spread) { }
    }
    public interface IFocusIndicatorRenderer { }
    public class DefaultFocusIndicatorRenderer : IFocusIndicatorRenderer
    {
        public int Thickness { get; private set; }
        public DefaultFocusIndicatorRenderer(int thickness) { Thickness = thickness; }
    }
    public class EnhancedInterfaceRenderer { public Color GrayAreaColor { get; set; } = SystemColors.AppWorkspace; }

    /// <summary>The spread control: draws the active sheet as a grid of equal cells.</summary>
    public class FpSpread : Control
    {
        public SheetViewCollection Sheets { get; } = new SheetViewCollection();
        private int m_nActiveSheetIndex;
        public int ActiveSheetIndex { get { return m_nActiveSheetIndex; } set { m_nActiveSheetIndex = value; Invalidate(); } }
        public SheetView ActiveSheet
        {
            get { return Sheets.Count > m_nActiveSheetIndex ? Sheets[m_nActiveSheetIndex] : null; }
            set { int i = Sheets.IndexOf(value); if (i < 0) { Sheets.Add(value); i = Sheets.Count - 1; } ActiveSheetIndex = i; }
        }
        public SpreadSkin Skin { get; set; }
        public IFocusIndicatorRenderer FocusRenderer { get; set; }
        public object InterfaceRenderer { get; set; }
        public bool AllowDragDrop { get; set; }
        public bool TextTipPolicy { get; set; }
        private readonly SpreadView m_View;
        private Cursor m_CursorNormal = Cursors.Default;

        public event CellClickEventHandler CellClick;
        public event CellClickEventHandler CellDoubleClick;
        public event TextTipFetchEventHandler TextTipFetch;
        public event DragDropBlockEventHandler DragDropBlock;
        public event DragDropBlockCompletedEventHandler DragDropBlockCompleted;

        public FpSpread() { m_View = new SpreadView(this); DoubleBuffered = true; }

        public void SetCursor(CursorType type, Cursor cursor) { if (type == CursorType.Normal) { m_CursorNormal = cursor; Cursor = cursor; } }

        private SizeF CellSize()
        {
            SheetView s = ActiveSheet;
            if (s == null || s.RowCount <= 0 || s.ColumnCount <= 0) return SizeF.Empty;
            return new SizeF((float)ClientSize.Width / s.ColumnCount, (float)ClientSize.Height / s.RowCount);
        }

        public HitTestInformation HitTest(int x, int y)
        {
            HitTestInformation info = new HitTestInformation();
            SizeF size = CellSize();
            if (size.IsEmpty || x < 0 || y < 0 || x >= ClientSize.Width || y >= ClientSize.Height) return info;
            info.Type = HitTestType.Viewport;
            info.ViewportInfo.Row = (int)(y / size.Height);
            info.ViewportInfo.Column = (int)(x / size.Width);
            return info;
        }

        public CellRange GetCellFromPixel(int rowViewportIndex, int columnViewportIndex, int x, int y)
        {
            HitTestInformation info = HitTest(x, y);
            return new CellRange(info.ViewportInfo.Row, info.ViewportInfo.Column, 1, 1);
        }
        public int GetActiveRowViewportIndex() { return 0; }
        public int GetActiveColumnViewportIndex() { return 0; }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            HitTestInformation info = HitTest(e.X, e.Y);
            CellClick?.Invoke(this, new CellClickEventArgs(m_View, info.ViewportInfo.Row, info.ViewportInfo.Column, e.X, e.Y, e.Button, false, false));
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HitTestInformation info = HitTest(e.X, e.Y);
            CellDoubleClick?.Invoke(this, new CellClickEventArgs(m_View, info.ViewportInfo.Row, info.ViewportInfo.Column, e.X, e.Y, e.Button, false, false));
        }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            Point p = PointToClient(MousePosition);
            HitTestInformation info = HitTest(p.X, p.Y);
            if (info.Type == HitTestType.Viewport) TextTipFetch?.Invoke(this, new TextTipFetchEventArgs(m_View, info.ViewportInfo.Row, info.ViewportInfo.Column));
        }

        /// <summary>Raises DragDropBlock and, unless cancelled, DragDropBlockCompleted for a block moved to (destRow, destColumn).</summary>
        public void MoveBlock(int row, int column, int rowCount, int columnCount, int destRow, int destColumn)
        {
            var e = new DragDropBlockEventArgs(m_View, row, column, rowCount, columnCount, destRow + rowCount - 1, destColumn + columnCount - 1);
            DragDropBlock?.Invoke(this, e);
            if (!e.Cancel) DragDropBlockCompleted?.Invoke(this, new DragDropBlockCompletedEventArgs(m_View, row, column, rowCount, columnCount, e.DestinationRowEnd, e.DestinationColumnEnd));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            SheetView s = ActiveSheet;
            SizeF size = CellSize();
            if (s == null || size.IsEmpty) return;
            for (int r = 0; r < s.RowCount; r++)
                for (int c = 0; c < s.ColumnCount; c++)
                {
                    RectangleF rc = new RectangleF(c * size.Width, r * size.Height, size.Width, size.Height);
                    Cell cell = s.Cells[r, c];
                    if (cell.BackColor != Color.Empty) using (var b = new SolidBrush(cell.BackColor)) e.Graphics.FillRectangle(b, rc);
                    e.Graphics.DrawRectangle(Pens.Gray, rc.X, rc.Y, rc.Width, rc.Height);
                    if (cell.Value != null) e.Graphics.DrawString(cell.Text, Font, Brushes.White, rc);
                }
        }
    }
}

namespace FarPoint.Win
{
    public enum AutoSearch { None, SingleCharacter, MultipleCharacter }
}

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>A drop-down list cell: the items shown and the data behind each.</summary>
    public class ComboBoxCellType : BaseCellType
    {
        public string[] Items { get; set; } = new string[0];
        public string[] ItemData { get; set; } = new string[0];
        public int MaxDrop { get; set; } = 8;
        public bool Editable { get; set; }
        public FarPoint.Win.AutoSearch AutoSearch { get; set; }
        public System.Windows.Forms.AutoCompleteMode AutoCompleteMode { get; set; }
    }
}
