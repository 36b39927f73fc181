using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonCustomControlLib
{
    /// <summary>
    /// Read-mostly list on a DataGridView: columns are added with InsertTextBoxColumn and closed
    /// with EndInsertColumn; rows are added with Insert. Each cell shows its value and keeps a Tag
    /// (the given tag, or the value itself when no tags are given).
    /// </summary>
    public class DataListViewEx : DataGridView
    {
        public enum DATALISTVIEW_STYLE { STYLE_1 = 0 }

        /// <summary>When true a click on a column header also reaches the cell-click handlers.</summary>
        public bool m_bUseColumnHeaderMouseClick;

        private bool _IsAbleSelect = true;

        public DataListViewEx()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            ReadOnly = true;
        }

        public DATALISTVIEW_STYLE DataListViewStyle { get; set; }

        /// <summary>How Insert writes DateTime values: the date part and the time part.</summary>
        public CommonLib.DATE_FORMAT_TYPE DateFormatType { get; set; } = CommonLib.DATE_FORMAT_TYPE.YYYYMMDD;
        public CommonLib.TIME_FORMAT_TYPE TimeFormatType { get; set; } = CommonLib.TIME_FORMAT_TYPE.HHMMSS;

        private string FormatDateTime(DateTime value)
        {
            string date;
            switch (DateFormatType)
            {
                case CommonLib.DATE_FORMAT_TYPE.MMDDYYYY: date = "MM/dd/yyyy"; break;
                case CommonLib.DATE_FORMAT_TYPE.DDMMYY: date = "dd/MM/yy"; break;
                default: date = "yyyy/MM/dd"; break;
            }
            string time = TimeFormatType == CommonLib.TIME_FORMAT_TYPE.HHMM ? "HH:mm" : "HH:mm:ss";
            return value.ToString(date + " " + time, System.Globalization.CultureInfo.InvariantCulture);
        }
        // Kept for the callers, which set them; this list has no blank filler rows to select.
        public bool AbleSelectEmptyCell { get; set; }
        public bool IsAbleChoiceSelect { get; set; }

        /// <summary>When false no row can be selected and the current selection is dropped.</summary>
        public bool IsAbleSelect
        {
            get { return _IsAbleSelect; }
            set { _IsAbleSelect = value; if (!value) ClearSelection(); }
        }

        public float FontSize
        {
            get { return Font.Size; }
            set { Font = new Font(Font.FontFamily, value, Font.Style); }
        }

        public void InsertTextBoxColumn(string header, int width, bool readOnly)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn
            {
                HeaderText = header,
                Name = header,
                Width = width,
                ReadOnly = readOnly,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
            Columns.Add(column);
        }

        /// <summary>Closes the column set: the last column fills what width is left.</summary>
        public void EndInsertColumn()
        {
            if (Columns.Count > 0)
                Columns[Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Adds a row of values; tags (may be null) go into the cells' Tag, else each value does.
        /// bAddLast appends the row; false puts it first.
        /// </summary>
        public int Insert(object[] values, object[] tags, bool bAddLast)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(this);
            for (int i = 0; i < row.Cells.Count && i < values.Length; i++)
            {
                row.Cells[i].Value = values[i] is DateTime ? FormatDateTime((DateTime)values[i]) : values[i];
                row.Cells[i].Tag = (tags != null && i < tags.Length) ? tags[i] : values[i];
            }
            int index = bAddLast ? Rows.Count : 0;
            Rows.Insert(index, row);
            if (!_IsAbleSelect) ClearSelection();
            return index;
        }

        /// <summary>Removes every row; the columns stay.</summary>
        public void Clear()
        {
            Rows.Clear();
        }

        /// <summary>
        /// The row at index; past the last row the grid shows blank filler rows, and such an index
        /// gives a blank row (cells with no value and no Tag) that is not in the list.
        /// </summary>
        public DataGridViewRow GetRowByIndex(int index)
        {
            if (index >= 0 && index < Rows.Count) return Rows[index];
            DataGridViewRow blank = new DataGridViewRow();
            blank.CreateCells(this);
            return blank;
        }

        /// <summary>The selected row, or null when none is.</summary>
        public DataGridViewRow GetCurrentRow
        {
            get { return SelectedRows.Count > 0 ? SelectedRows[0] : CurrentRow; }
        }

        /// <summary>Selects the row at index and scrolls to it; -1 (or any index off the list) clears the selection.</summary>
        public void SelectRow(int index)
        {
            ClearSelection();
            if (index < 0 || index >= Rows.Count || !_IsAbleSelect) return;
            Rows[index].Selected = true;
            if (IsHandleCreated && Rows[index].Visible && Columns.Count > 0)
            {
                CurrentCell = Rows[index].Cells[0];
                FirstDisplayedScrollingRowIndex = index;
            }
        }

        public void AddCellMouseClickEventHandler(DataGridViewCellMouseEventHandler handler)
        {
            CellMouseClick += handler;
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 && !m_bUseColumnHeaderMouseClick) return;
            base.OnCellMouseClick(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (!_IsAbleSelect && SelectedRows.Count > 0) { ClearSelection(); return; }
            base.OnSelectionChanged(e);
        }
    }
}
