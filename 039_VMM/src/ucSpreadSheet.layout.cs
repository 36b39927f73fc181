using System;
using System.Collections.Generic;
using System.Drawing;
using CommonLib;
using CommonLib.Channels;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace VMM
{
	/// <summary>The monitor-layout sheet: pattern geometry, camera labels, reading back and saving.</summary>
	public partial class ucSpreadSheet
	{
		/// <summary>
		/// Rows and columns of a monitor-layout pattern, and for a custom pattern its one large
		/// (merged) tile: top-left row and column (1-based) and span. Square patterns have no merge.
		/// </summary>
		public void GetMLPattern(LAYOUT_PATTERN pattern)
		{
			g_nMergedRow = g_nMergedCol = 1;
			g_nMergedRowSpan = g_nMergedColSpan = 1;
			switch (pattern)
			{
				case LAYOUT_PATTERN.SQURE_1X1: g_nMLRow = 1; g_nMLCol = 1; break;
				case LAYOUT_PATTERN.SQURE_2X2: g_nMLRow = 2; g_nMLCol = 2; break;
				case LAYOUT_PATTERN.SQURE_3X2: g_nMLRow = 2; g_nMLCol = 3; break;
				case LAYOUT_PATTERN.SQURE_3X3: g_nMLRow = 3; g_nMLCol = 3; break;
				case LAYOUT_PATTERN.SQURE_4X3: g_nMLRow = 3; g_nMLCol = 4; break;
				case LAYOUT_PATTERN.SQURE_4X4: g_nMLRow = 4; g_nMLCol = 4; break;
				case LAYOUT_PATTERN.SQURE_5X4: g_nMLRow = 4; g_nMLCol = 5; break;
				case LAYOUT_PATTERN.SQURE_5X5: g_nMLRow = 5; g_nMLCol = 5; break;
				case LAYOUT_PATTERN.SQURE_6X5: g_nMLRow = 5; g_nMLCol = 6; break;
				case LAYOUT_PATTERN.SQURE_6X6: g_nMLRow = 6; g_nMLCol = 6; break;
				case LAYOUT_PATTERN.SQURE_7X7: g_nMLRow = 7; g_nMLCol = 7; break;
				case LAYOUT_PATTERN.SQURE_8X8: g_nMLRow = 8; g_nMLCol = 8; break;
				// custom: one big tile in the top-left corner, the rest single tiles
				case LAYOUT_PATTERN.CUSTOM_T6: g_nMLRow = 3; g_nMLCol = 3; g_nMergedRowSpan = g_nMergedColSpan = 2; break;
				case LAYOUT_PATTERN.CUSTOM_T8: g_nMLRow = 4; g_nMLCol = 4; g_nMergedRowSpan = g_nMergedColSpan = 3; break;
				case LAYOUT_PATTERN.CUSTOM_T10: g_nMLRow = 5; g_nMLCol = 5; g_nMergedRowSpan = g_nMergedColSpan = 4; break;
				case LAYOUT_PATTERN.CUSTOM_T10_2: g_nMLRow = 3; g_nMLCol = 4; g_nMergedRowSpan = 1; g_nMergedColSpan = 3; break;
				case LAYOUT_PATTERN.CUSTOM_T11: g_nMLRow = 4; g_nMLCol = 4; g_nMergedRowSpan = 2; g_nMergedColSpan = 3; break;
				case LAYOUT_PATTERN.CUSTOM_T12: g_nMLRow = 6; g_nMLCol = 6; g_nMergedRowSpan = g_nMergedColSpan = 5; break;
				case LAYOUT_PATTERN.CUSTOM_T13: g_nMLRow = 4; g_nMLCol = 4; g_nMergedRowSpan = g_nMergedColSpan = 2; g_nMergedRow = g_nMergedCol = 2; break;
				case LAYOUT_PATTERN.CUSTOM_T17: g_nMLRow = 5; g_nMLCol = 5; g_nMergedRowSpan = g_nMergedColSpan = 3; g_nMergedRow = g_nMergedCol = 2; break;
				case LAYOUT_PATTERN.CUSTOM_T21: g_nMLRow = 6; g_nMLCol = 6; g_nMergedRowSpan = g_nMergedColSpan = 4; g_nMergedRow = g_nMergedCol = 2; break;
				case LAYOUT_PATTERN.CUSTOM_5_7: g_nMLRow = 4; g_nMLCol = 4; break;
				default: g_nMLRow = 1; g_nMLCol = 1; break;
			}
		}

		/// <summary>The length of the camera array without its trailing empty slots.</summary>
		public long GetCameraLengthExceptZero(Guid[] arrCamUuid)
		{
			if (arrCamUuid == null) return 0;
			long n = arrCamUuid.Length;
			while (n > 0 && arrCamUuid[n - 1] == Guid.Empty) n--;
			return n;
		}

		private void LabelTile(int row, int col, Layout layout, uint nCellIndex, ref int nArrIndex, uint nTileNumber)
		{
			MLTile ml = m_fpSpreadWall_Sheet1.Cells[row, col].Tag as MLTile ?? new MLTile();
			ml = ml.Copy();
			ml.nRow = (uint)row;
			ml.nColumn = (uint)col;
			ml.nCellIndex = nCellIndex;
			// tiles before nTileNumber keep their camera; from it on the layout's cameras are laid in order
			if (nCellIndex >= nTileNumber)
				ml.CamUuid = nArrIndex < layout.m_arrCamUuid.Length ? layout.m_arrCamUuid[nArrIndex++] : Guid.Empty;
			m_fpSpreadWall_Sheet1.Cells[row, col].Tag = ml;
			m_fpSpreadWall_Sheet1.Cells[row, col].BackColor = Color.LightGoldenrodYellow;
			SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, row, col, ml);
		}

		/// <summary>Labels a square pattern row by row; cameras go to the tiles from nTileNumber (1-based) on.</summary>
		public void SetNormalPatternLabel(int row, int column, Layout layout, uint nTileNumber)
		{
			int nArrIndex = 0;
			uint nCellIndex = 0;
			for (int i = 0; i < row; i++)
				for (int j = 0; j < column; j++)
					LabelTile(i, j, layout, ++nCellIndex, ref nArrIndex, nTileNumber);
		}

		/// <summary>
		/// Labels a custom pattern: the merged tile (1-based nMergedRow/nMergedCol, span) is tile 1,
		/// the other cells follow row by row; cameras go to the tiles from nTileNumber on.
		/// </summary>
		public void SetCustomPatternLabel(int row, int column, Layout layout, int nMergedRow, int nMergedCol, int nMergedRowSpan, int nMergedColSpan, uint nTileNumber)
		{
			int nArrIndex = 0;
			uint nCellIndex = 0;
			LabelTile(nMergedRow - 1, nMergedCol - 1, layout, ++nCellIndex, ref nArrIndex, nTileNumber);
			for (int i = 0; i < row; i++)
				for (int j = 0; j < column; j++)
				{
					if (i >= nMergedRow - 1 && i < nMergedRow - 1 + nMergedRowSpan && j >= nMergedCol - 1 && j < nMergedCol - 1 + nMergedColSpan)
						continue;
					LabelTile(i, j, layout, ++nCellIndex, ref nArrIndex, nTileNumber);
				}
		}

		/// <summary>Builds the sheet for a monitor layout: its pattern's grid and merge, and its cameras.</summary>
		public void MakeMonitorLayoutSpreadTable(Layout layout)
		{
			if (layout == null) return;
			spreadMode = SPREAD_MODE.MONITORLAYOUT;
			gLayoutPattern = layout.m_nPattern;
			GetMLPattern(layout.m_nPattern);
			m_fpSpreadWall_Sheet1.ClearSpanCells();
			m_fpSpreadWall_Sheet1.ClearRange(0, 0, m_fpSpreadWall_Sheet1.RowCount, m_fpSpreadWall_Sheet1.ColumnCount, false);
			m_fpSpreadWall_Sheet1.RowCount = g_nMLRow;
			m_fpSpreadWall_Sheet1.ColumnCount = g_nMLCol;
			if (g_nMergedRowSpan > 1 || g_nMergedColSpan > 1)
				m_fpSpreadWall_Sheet1.AddSpanCell(g_nMergedRow - 1, g_nMergedCol - 1, g_nMergedRowSpan, g_nMergedColSpan);
			SetCamerastoMonitorLayout(layout.m_nPattern, layout, 1);
			m_fpSpreadWall.Invalidate();
		}

		/// <summary>An empty monitor-layout sheet of the pattern (ucCheckSheet's monitor table).</summary>
		public void MakeMonitorLayoutTable(LAYOUT_PATTERN pattern)
		{
			Layout layout = new Layout();
			layout.m_nPattern = pattern;
			MakeMonitorLayoutSpreadTable(layout);
		}

		/// <summary>Writes the sheet's cameras (by tile index) and pattern into the layout and returns it.</summary>
		public Layout SaveMonitorLayout(Layout layout)
		{
			for (int i = 0; i < m_fpSpreadWall_Sheet1.RowCount; i++)
				for (int j = 0; j < m_fpSpreadWall_Sheet1.ColumnCount; j++)
				{
					MLTile ml = m_fpSpreadWall_Sheet1.Cells[i, j].Tag as MLTile;
					if (ml != null && ml.nCellIndex >= 1 && ml.nCellIndex <= layout.m_arrCamUuid.Length)
						layout.m_arrCamUuid[ml.nCellIndex - 1] = ml.CamUuid;
				}
			layout.m_nPattern = gLayoutPattern;
			return layout;
		}

		/// <summary>The wall layout as the sheet shows it, with the monitor layout each monitor holds.</summary>
		public CameraWallLayout ReadWallLayout(WallLayout wallLayout, VideoWall wallDevice)
		{
			CameraWallLayout result = new CameraWallLayout(wallLayout.Uuid, wallLayout.ParentUuid);
			result.Name = wallLayout.Name;
			result.Description = wallLayout.Description;
			result.m_WallUuid = wallDevice != null ? wallDevice.Uuid : wallLayout.m_WallUuid;
			result.m_UserGroupUuid = wallLayout.m_UserGroupUuid;
			result.m_nRow = wallLayout.m_nRow;
			result.m_nCol = wallLayout.m_nCol;
			result.m_nWallLayoutType = wallLayout.m_nWallLayoutType;
			result.m_strWallPattern = wallLayout.m_strWallPattern;
			foreach (WallLayout.WallLayoutItem item in wallLayout.m_lstWallLayoutItem)
				result.m_lstWallLayoutItem.Add(item.Copy());
			for (int i = 0; i < m_fpSpreadWall_Sheet1.RowCount; i++)
				for (int j = 0; j < m_fpSpreadWall_Sheet1.ColumnCount; j++)
				{
					MonitorTile tile = m_fpSpreadWall_Sheet1.Cells[i, j].Tag as MonitorTile;
					if (tile != null && tile.layoutCameraGroup != null && !result.m_lstLayoutInfo.Contains(tile.layoutCameraGroup))
						result.m_lstLayoutInfo.Add(tile.layoutCameraGroup);
				}
			return result;
		}

		/// <summary>An empty sheet of the given size.</summary>
		public void MakeWallGrid(int rows, int columns)
		{
			if (m_fpSpreadWall.Sheets.Count == 0) m_fpSpreadWall.Sheets.Add(m_fpSpreadWall_Sheet1);
			m_fpSpreadWall_Sheet1.ClearSpanCells();
			m_fpSpreadWall_Sheet1.ClearRange(0, 0, m_fpSpreadWall_Sheet1.RowCount, m_fpSpreadWall_Sheet1.ColumnCount, false);
			m_fpSpreadWall_Sheet1.RowCount = rows;
			m_fpSpreadWall_Sheet1.ColumnCount = columns;
			m_fpSpreadWall.Invalidate();
		}

		/// <summary>Frees a decoder monitor from every wall monitor (assignment sheet) that holds it.</summary>
		public void ClearAssignedWallMonitor(Guid decoderUuid, uint nDecoderMonitorIndex)
		{
			for (int i = 0; i < m_fpSpreadWall_Sheet1.RowCount; i++)
				for (int j = 0; j < m_fpSpreadWall_Sheet1.ColumnCount; j++)
				{
					WallMonitor monitor = m_fpSpreadWall_Sheet1.Cells[i, j].Tag as WallMonitor;
					if (monitor == null || monitor.m_DecoderUuid != decoderUuid || monitor.m_nDecoderMonitorIndex != nDecoderMonitorIndex)
						continue;
					monitor.m_DecoderUuid = Guid.Empty;
					monitor.m_DecoderMonitorUuid = Guid.Empty;
					monitor.m_nDecoderMonitorIndex = 0;
					monitor.m_strSourceName = "";
					SetCellText(SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD, i, j, monitor.m_nWallMonitorIndex.ToString(), "");
				}
		}

		/// <summary>Shows the sheet again after its table was rebuilt.</summary>
		public void OnCellSpread()
		{
			m_fpSpreadWall.Invalidate();
		}
	}
}
