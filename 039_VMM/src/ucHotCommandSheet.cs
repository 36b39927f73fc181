using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace VMM
{
    /// <summary>A hot command: a shortcut key bound to an item shown on a monitor / tile.</summary>
    [Serializable()]
    public class ShortCutItem : BaseConfig
    {
        public string m_nShortcutId = "";
        public int m_nCommandType;
        public int m_nDeviceId;
        public int m_nItemUID;
        public int m_nMonitorIdx;
        public int m_nTileIdx;
    }

    /// <summary>
    /// The hot-command sheet: one row per shortcut (key, command, object, monitor, tile, delete
    /// button); the combo columns report their choice, the button column deletes its row.
    /// </summary>
    public class ucHotCommandSheet : ucSpreadSheet
    {
        public delegate void ButtonClickChangedEventHandler(ShortCutItem shortCutItem, int nRow);
        public delegate void ComboBoxDropDownEventHandler();
        public delegate void ComboBoxSelectedChangedEventHandler(string strCommand, int row, int column);

        public event ButtonClickChangedEventHandler ButtonClickChanged;
        public event ComboBoxDropDownEventHandler ComboBoxDropDown;
        public event ComboBoxSelectedChangedEventHandler ComboBoxSelectedChanged;

        public const int COL_KEY = 0, COL_COMMAND = 1, COL_OBJECT = 2, COL_MONITOR = 3, COL_TILE = 4, COL_DELETE = 5;

        public ComboBoxCellType ComboBox_Command = new ComboBoxCellType { Items = new[] { "Wall Layout", "Monitor Layout", "Monitor Sequence", "Wall Sequence" } };
        public ComboBoxCellType ComboBox_ObjectSource = new ComboBoxCellType();
        public ComboBoxCellType ComboBox_MonitorIndex = new ComboBoxCellType();
        public ComboBoxCellType ComboBox_TileIndex = new ComboBoxCellType();

        private readonly List<ShortCutItem> m_lstShortCutItem = new List<ShortCutItem>();

        public ucHotCommandSheet()
        {
            m_fpSpreadWall.CellClick += (s, e) =>
            {
                if (e.Row < 0) return;
                if (e.Column == COL_DELETE)
                    ButtonClickChanged?.Invoke(e.Row < m_lstShortCutItem.Count ? m_lstShortCutItem[e.Row] : null, e.Row);
                else if (e.Column == COL_COMMAND || e.Column == COL_OBJECT || e.Column == COL_MONITOR || e.Column == COL_TILE)
                {
                    ComboBoxDropDown?.Invoke();
                    ComboBoxSelectedChanged?.Invoke(m_fpSpreadWall.ActiveSheet.Cells[e.Row, COL_COMMAND].Text, e.Row, e.Column);
                }
            };
        }

        /// <summary>An empty sheet of the given size with the combo and button columns set.</summary>
        public new void MakeWallGrid(int rows, int columns)
        {
            base.MakeWallGrid(rows, Math.Max(columns, COL_DELETE + 1));
            SheetView sheet = m_fpSpreadWall.ActiveSheet;
            for (int r = 0; r < rows; r++)
            {
                sheet.Cells[r, COL_COMMAND].CellType = ComboBox_Command;
                sheet.Cells[r, COL_OBJECT].CellType = ComboBox_ObjectSource;
                sheet.Cells[r, COL_MONITOR].CellType = ComboBox_MonitorIndex;
                sheet.Cells[r, COL_TILE].CellType = ComboBox_TileIndex;
                sheet.Cells[r, COL_DELETE].Value = "X";
            }
            m_fpSpreadWall.Invalidate();
        }

        /// <summary>The shortcuts the rows hold, read back from the cells.</summary>
        public List<ShortCutItem> GetShortCutItemRow()
        {
            SheetView sheet = m_fpSpreadWall.ActiveSheet;
            for (int r = 0; sheet != null && r < m_lstShortCutItem.Count && r < sheet.RowCount; r++)
            {
                ShortCutItem item = m_lstShortCutItem[r];
                item.m_nShortcutId = sheet.Cells[r, COL_KEY].Text;
                int n;
                if (int.TryParse(sheet.Cells[r, COL_MONITOR].Text, out n)) item.m_nMonitorIdx = n;
                if (int.TryParse(sheet.Cells[r, COL_TILE].Text, out n)) item.m_nTileIdx = n;
            }
            return new List<ShortCutItem>(m_lstShortCutItem);
        }

        /// <summary>Writes the shortcuts into the rows, one per row.</summary>
        public void SetShortCutItemGrid()
        {
            SheetView sheet = m_fpSpreadWall.ActiveSheet;
            if (sheet == null) return;
            for (int r = 0; r < sheet.RowCount; r++)
            {
                ShortCutItem item = r < m_lstShortCutItem.Count ? m_lstShortCutItem[r] : null;
                sheet.Cells[r, COL_KEY].Value = item != null ? item.m_nShortcutId : null;
                sheet.Cells[r, COL_OBJECT].Value = item != null ? item.Name : null;
                sheet.Cells[r, COL_MONITOR].Value = item != null ? (object)item.m_nMonitorIdx : null;
                sheet.Cells[r, COL_TILE].Value = item != null ? (object)item.m_nTileIdx : null;
                sheet.Cells[r, COL_KEY].Tag = item;
            }
            m_fpSpreadWall.Invalidate();
        }

        /// <summary>Removes row nRow's shortcut; the rows below move up.</summary>
        public void DeleteOneRow(int nRow)
        {
            if (nRow >= 0 && nRow < m_lstShortCutItem.Count) m_lstShortCutItem.RemoveAt(nRow);
            SetShortCutItemGrid();
        }
    }
}
