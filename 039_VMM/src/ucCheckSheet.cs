using System;
using System.Collections.Generic;
using System.Drawing;
using CommonLib;
using CommonLib.Channels;
using FarPoint.Win.Spread;

namespace VMM
{
    /// <summary>
    /// A wall sheet whose monitors can be checked (spot editors): a cell per wall monitor, its
    /// MonitorTile as the tag; a click toggles the check and reports the monitor.
    /// </summary>
    public class ucCheckSheet : ucSpreadSheet
    {
        public delegate void SelectedItemChangedEventHandler(MonitorTile item);
        public event SelectedItemChangedEventHandler SelectedItemChanged;

        private static readonly Color CheckedColor = Color.FromArgb(0x3A, 0x7B, 0xD5);
        private readonly HashSet<long> m_setChecked = new HashSet<long>();
        private readonly HashSet<long> m_setDisabled = new HashSet<long>();

        public ucCheckSheet()
        {
            m_fpSpreadWall.CellClick += (s, e) =>
            {
                if (e.Row < 0 || e.Column < 0 || m_setDisabled.Contains(Key(e.Row, e.Column))) return;
                SetCellChecked(e.Row, e.Column, !GetCellChecked(e.Row, e.Column));
                SelectedItemChanged?.Invoke(GetMonitorTileTag(e.Row, e.Column));
            };
        }

        private static long Key(int row, int col) { return ((long)row << 32) | (uint)col; }

        /// <summary>One unchecked cell per monitor of the wall, numbered row by row from 1.</summary>
        public void MakeCheckTable(VideoWall wall)
        {
            m_setChecked.Clear();
            m_setDisabled.Clear();
            SheetView sheet = m_fpSpreadWall.ActiveSheet;
            if (sheet == null) { sheet = new SheetView(); m_fpSpreadWall.Sheets.Add(sheet); }
            sheet.RowCount = (int)wall.m_nRow;
            sheet.ColumnCount = (int)wall.m_nColumn;
            for (int r = 0; r < sheet.RowCount; r++)
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    MonitorTile tile = new MonitorTile { nRow = (uint)r, nColumn = (uint)c, nWallMonitorIndex = (uint)(r * sheet.ColumnCount + c + 1) };
                    WallMonitor monitor = wall.m_lstWallMonitor.Find(m => m.m_nWallMonitorIndex == tile.nWallMonitorIndex);
                    if (monitor != null)
                    {
                        tile.DecoderUuid = monitor.m_DecoderUuid;
                        tile.nDecoderMonitorIndex = monitor.m_nDecoderMonitorIndex;
                        tile.nSourceIndex = monitor.m_nSourceIndex;
                        tile.nDeviceType = monitor.m_nMonitorSourceType;
                        tile.strMLName = monitor.m_strSourceName;
                    }
                    sheet.Cells[r, c].Tag = tile;
                    sheet.Cells[r, c].Value = tile.nWallMonitorIndex;
                    sheet.Cells[r, c].BackColor = Color.Empty;
                    sheet.Cells[r, c].Locked = false;
                }
            m_fpSpreadWall.Invalidate();
        }

        public bool GetCellChecked(int row, int col) { return m_setChecked.Contains(Key(row, col)); }

        public void SetCellChecked(int row, int col, bool isChecked)
        {
            if (isChecked) m_setChecked.Add(Key(row, col)); else m_setChecked.Remove(Key(row, col));
            if (m_fpSpreadWall.ActiveSheet != null)
                m_fpSpreadWall.ActiveSheet.Cells[row, col].BackColor = isChecked ? CheckedColor : Color.Empty;
            m_fpSpreadWall.Invalidate();
        }

        public void SetMonitorTileTag(int row, int col, MonitorTile tile)
        {
            if (m_fpSpreadWall.ActiveSheet != null) m_fpSpreadWall.ActiveSheet.Cells[row, col].Tag = tile;
        }

        /// <summary>Monitors driven by a hardware decoder cannot be checked.</summary>
        public void DisableHWDecoder()
        {
            SheetView sheet = m_fpSpreadWall.ActiveSheet;
            if (sheet == null) return;
            for (int r = 0; r < sheet.RowCount; r++)
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    MonitorTile tile = sheet.Cells[r, c].Tag as MonitorTile;
                    if (tile != null && tile.nDecoderType == DECODER_TYPE.HW_DECODER)
                    {
                        m_setDisabled.Add(Key(r, c));
                        sheet.Cells[r, c].Locked = true;
                        sheet.Cells[r, c].BackColor = Color.Gray;
                    }
                }
        }
    }
}
