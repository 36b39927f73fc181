/*
 * Handles double clicks and tooltips on a FarPoint Spread grid hosted in a WPF user control, where
 * each cell's Tag holds a tile object (MonitorTile, MLTile or WallMonitor). The double-click
 * handler reads the tile at the stored nSelectedRow/nSelectedColumn, builds or looks up a Layout
 * into layoutDoubleclicked_MonitorLayout with the matching name and description fields, then
 * resets the click-timing flags and raises CellDoubleClick for the owner.
 * CellDoubleClickPossiblity attaches or detaches that handler, and the clearing methods reset the
 * stored selection to -1. The tooltip handler chooses its text by the exact Tag type. A comparer
 * and a position scan over uint ID lists handle zero entries specially.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;

using System.Windows.Media;



using System.Diagnostics;


using LogLib;

using System.Runtime.InteropServices;
using System.Windows.Forms.Integration;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using VMM.Model;
using CommonLib;
using CommonLib.Channels;
namespace VMM
{
	/// <summary>
	/// ucSpreadSheet.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class ucSpreadSheet : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Acts only when isDoubleClick is already true, and works on the cell at
		/// nSelectedRow/nSelectedColumn rather than e.Row/e.Column.
		/// </summary>
		void m_fpSpreadWall_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
		{
			try
			{

				// A right-button double click returns here and leaves every click flag and the
				// stored layout untouched.
				if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					return;
				}
                
                if (isDoubleClick == true)
                {
                    // Cleared before any branch, so every early return below still leaves
                    // bMonitorChangeMode false.
                    bMonitorChangeMode = false;

                    // An MLTile tag resets the click flags and invokes CellDoubleClick here once, and
                    // does not go on to the MonitorTile handling below; any exception in this handler
                    // lands in the catch and is logged.
                    if (m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag != null && m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag.GetType() != typeof(MonitorTile))
                    {
                        if (m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag.GetType() == typeof(MLTile))
                        {
                            isFirstClick = true;
                            isDoubleClick = false;
                            milliseconds = 0;

                            if (CellDoubleClick != null)
                                CellDoubleClick();
                            return;
                        }
                    }


                    // Reached with a MonitorTile or a null Tag; a null Tag casts to null and
                    // returns next, and any other Tag type throws here and is logged by the catch.
                    // A wall-device tile also returns without setting a layout.
                    MonitorTile monitorTile = (MonitorTile)m_fpSpreadWall_Sheet1.Cells[nSelectedRow, nSelectedColumn].Tag;

                    if (monitorTile == null || monitorTile.nDeviceType == SVM_DEVICE_TYPE.DEVICE_TYPE_MONITOR_WALL)
                        return;


                    strfpSpreadWallCell_MonitorLayoutName = monitorTile.strMLName;
                    // When the tile's LayoutItemUuid names a stored monitor layout, a camera-group
                    // tile is rebuilt from its own cameras and any other tile reuses the stored
                    // layout.
                    CommonLib.Channels.Layout layoutSelected_Monitor = dataCenter.SelectItem(CommonLib.Channels.CONFIGURATION_TYPE.MONITOR_LAYOUT, monitorTile.LayoutItemUuid) as CommonLib.Channels.Layout;

                    if (layoutSelected_Monitor != null)
                    {
                        if (monitorTile.nLayoutType == LAYOUT_TYPE.APP_LAYOUT_CAM_GROUP)
                        {
                            bool bCameraExistList = false;

                            // app layout(camgroup)에 cam이 존재하는지 검사
                            int jj = 0;
                            // Stops at the first non-empty camera, e.g. {Empty, Empty, g} ends
                            // with jj = 2; if every entry is Empty,
                            // layoutDoubleclicked_MonitorLayout keeps its previous value.
                            for (jj = 0; jj < monitorTile.layoutCameraGroup.m_arrCamUuid.Length; jj++)
                            {
                                if (monitorTile.layoutCameraGroup.m_arrCamUuid[jj] != System.Guid.Empty)
                                {
                                    bCameraExistList = true;
                                    break;
                                }
                            }

                            if (bCameraExistList)
                            {

                                layoutDoubleclicked_MonitorLayout = new Layout();
                                layoutDoubleclicked_MonitorLayout.Name = monitorTile.strMLName;
                                layoutDoubleclicked_MonitorLayout.m_nPattern = monitorTile.nLayoutPattern;

                                // Copies the tile's camera uuids into the new Layout's own
                                // m_arrCamUuid from index 0, so that array must be at least as
                                // long as the tile's or CopyTo throws.
                                monitorTile.layoutCameraGroup.m_arrCamUuid.CopyTo(layoutDoubleclicked_MonitorLayout.m_arrCamUuid, 0);
                            }
                        }
                        else
                        {
                            // Holds a reference to the data center's Layout object itself, and
                            // this is the only path that sets the description from a stored
                            // layout.
                            layoutDoubleclicked_MonitorLayout = layoutSelected_Monitor;
                            strfpSpreadWallCell_MonitorLayoutDescription = layoutSelected_Monitor.Description;
                        }

                    }
                    else
                    {
                        // With no stored layout, a tile with empty item info and name becomes a
                        // "not change" layout with cleared name and description; otherwise a
                        // layout is rebuilt from the tile even when all its cameras are Empty.
                        if (monitorTile.strItemInfo == "" && monitorTile.strMLName == "")
                        {
                            Layout notChangeLayout = new Layout();
                            notChangeLayout.m_nLayoutType = LAYOUT_TYPE.APP_LAYOUT_NOT_CHANGE;
                            layoutDoubleclicked_MonitorLayout = notChangeLayout;

                            strfpSpreadWallCell_MonitorLayoutName = "";
                            strfpSpreadWallCell_MonitorLayoutDescription = "";
                        }
                        else
                        {
                            layoutDoubleclicked_MonitorLayout = new Layout();
                            layoutDoubleclicked_MonitorLayout.Name = monitorTile.strMLName;
                            layoutDoubleclicked_MonitorLayout.m_nPattern = monitorTile.nLayoutPattern;

                            monitorTile.layoutCameraGroup.m_arrCamUuid.CopyTo(layoutDoubleclicked_MonitorLayout.m_arrCamUuid, 0);
                        }
                    }


                    // With no schedule node list, the click flags are left as they are and CellDoubleClick is
                    // not called.
                    List<BaseUnit> DVRList = dataCenter.SelectItemList(CHANNEL_TYPE.SCHEDULE_NODE, "list") as List<BaseUnit>;
                    if (DVRList == null)
                        return;

                    // Returns the click state to first-click with the timer at zero before the
                    // event is raised.
                    isFirstClick = true;
                    isDoubleClick = false;
                    milliseconds = 0;

                    CellDoubleClick();

                }

			}
			catch (Exception ed)
			{
				Debug.WriteLine(ed.StackTrace);
				LogManager.OutputDebugString(LogType.DEBUG_ERROR, this, "ucSpreadSheet.m_fpSpreadWall_CellDoubleClick-[EXCEPTION] " + ed.Message, SUB_LOG_TYPE.SUB_LOG_TYPE_DETAIL);
			}

		}

		/// <summary>
		/// Each true call adds one more subscription, so two true calls run the handler twice per
		/// double click; each false call removes one.
		/// </summary>
		public void CellDoubleClickPossiblity(bool bpossible)
		{

			if (bpossible == false)
			{
				m_fpSpreadWall.CellDoubleClick -= new FarPoint.Win.Spread.CellClickEventHandler(m_fpSpreadWall_CellDoubleClick);
			}
			else
			{
				m_fpSpreadWall.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(m_fpSpreadWall_CellDoubleClick);
			}
		}

		/// <summary>
		/// The parameters shadow the fields, so the stored selection is not updated; the 1x1 range
		/// is added to the sheet's existing selections.
		/// </summary>
		public void CellSelection(int nSelectedRow, int nSelectedColumn)
		{

			m_fpSpreadWall.ActiveSheet.AddSelection(nSelectedRow, nSelectedColumn, 1, 1);
			m_fpSpreadWall.ActiveSheet.SelectionBackColor = System.Drawing.Color.LightBlue;
		}

		public void ClearSelectedCell()
		{
			m_fpSpreadWall_Sheet1.ClearSelection();
			nSelectedRow = -1;
			nSelectedColumn = -1;
		}

		public void ClearAllCell()
		{
			// Clears only the first 100 rows and 100 columns with dataOnly false; cells beyond
			// that range keep their contents.
			m_fpSpreadWall_Sheet1.ClearRange(0, 0, 100, 100, false);
			nSelectedRow = -1;
			nSelectedColumn = -1;
		}

		private int ComparisonDraggedCamerasUIDList(uint a, uint b)
		{
			// A zero b becomes a + 1 and a zero a becomes b + 1, so a nonzero value compares lower
			// than zero, e.g. (5, 0) gives -1 and (0, 5) gives 1; a uint.MaxValue wraps the other
			// to 0 and compares higher than zero.
			if (b == 0 && a != b)
				b = a + 1;
			else if (a == 0 && a != b)
				a = b + 1;

			// After the zero adjustment this is a plain unsigned comparison, so equal values,
			// including two zeros, return 0.
			if (a > b)
				return 1;
			else if (a < b)
				return -1;
			else
				return 0;
		}
		/// <summary>
		/// Returns each index whose value is zero and whose next value is nonzero, e.g.
		/// {3,0,0,7,0,2} gives [2, 4]; a list of fewer than two items gives an empty result.
		/// </summary>
		private List<int> GetRecoderPositionDraggedCamerasUIDList(uint[] list)
		{
			List<int> listRecoderPosition = new List<int>();

			for (int compared = 0; compared < (list.Length - 1); compared++)
			{
				if(list[compared] == 0 && list[compared + 1] != 0)
				{
					listRecoderPosition.Add(compared);
				}
			}

			return listRecoderPosition;
		}

		/// <summary>
		/// Tags are matched by exact type, so a subclass of a tile type gets no tip; the
		/// MonitorTile and WallMonitor branches exclude each other, and MLTile is checked
		/// separately.
		/// </summary>
		private void m_fpSpreadWall_TextTipFetch(object sender, FarPoint.Win.Spread.TextTipFetchEventArgs e)
		{
			if (m_fpSpreadWall_Sheet1.Cells[e.Row, e.Column].Tag != null && m_fpSpreadWall_Sheet1.Cells[e.Row, e.Column].Tag.GetType() == typeof(MonitorTile))
			{
				MonitorTile monitorTile = m_fpSpreadWall_Sheet1.Cells[e.Row, e.Column].Tag as MonitorTile;
				if (monitorTile == null)
					return;

				e.ShowTip = true;

				// An empty layout uuid blanks the tile's strItemInfo on the Tag itself and returns
				// with the tip shown but no text or styling set.
				if (monitorTile.LayoutItemUuid == System.Guid.Empty)
				{
					monitorTile.strItemInfo = "";
					return;
				}

				// The second character of strItemInfo selects the longer tip that adds the layout
				// pattern.
				if (monitorTile.LayoutItemUuid != System.Guid.Empty && monitorTile.strItemInfo[1].ToString() == "L")
				{
					e.TipText = "Source No. : " + monitorTile.nSourceIndex + System.Environment.NewLine +
								"Source Type : " + monitorTile.nSourceType.ToString() + System.Environment.NewLine +
								"Device Type : " + monitorTile.nDeviceType.ToString() + System.Environment.NewLine +
								"Item Name : " + monitorTile.strItemInfo + System.Environment.NewLine + 
								"Pattern : " + monitorTile.nLayoutPattern;
				}
				else if (monitorTile.strItemInfo[1].ToString() != "L")
				{
					e.TipText = "Source No. : " + monitorTile.nSourceIndex + System.Environment.NewLine +
								"Source Type : " + monitorTile.nSourceType.ToString() + System.Environment.NewLine +
								"Device Type : " + monitorTile.nDeviceType.ToString() + System.Environment.NewLine +
								"Item Name : " + monitorTile.strItemInfo;
				}

				// A new Font is created on every fetch and assigned to the view's shared tip
				// appearance.
				System.Drawing.Font drawingFont = new System.Drawing.Font("Tahoma", 10.0f, System.Drawing.FontStyle.Regular);

				e.View.TextTipAppearance.Font = drawingFont;
				e.View.TextTipAppearance.BackColor = System.Drawing.Color.DeepPink;
				e.View.TextTipAppearance.ForeColor = System.Drawing.Color.Black;
			}
            else if (m_fpSpreadWall_Sheet1.Cells[e.Row, e.Column].Tag != null && m_fpSpreadWall_Sheet1.Cells[e.Row, e.Column].Tag.GetType() == typeof(WallMonitor))
            {
                WallMonitor monitorTile = m_fpSpreadWall_Sheet1.Cells[e.Row, e.Column].Tag as WallMonitor;
                if (monitorTile == null)
                    return;

                e.ShowTip = true;

                // Only an empty source name changes the text; otherwise TipText stays as the event
                // supplied it.
                if(monitorTile.m_strSourceName == "")
                {
                    e.TipText = "";
                }

                System.Drawing.Font drawingFont = new System.Drawing.Font("Tahoma", 10.0f, System.Drawing.FontStyle.Regular);

                e.View.TextTipAppearance.Font = drawingFont;
                e.View.TextTipAppearance.BackColor = System.Drawing.Color.DeepPink;
                e.View.TextTipAppearance.ForeColor = System.Drawing.Color.Black;
            }

			if(m_fpSpreadWall_Sheet1.Cells[e.Row , e.Column].Tag != null && m_fpSpreadWall_Sheet1.Cells[e.Row , e.Column].Tag.GetType() == typeof(MLTile))
			{
				MLTile monitorTile = m_fpSpreadWall_Sheet1.Cells[e.Row , e.Column].Tag as MLTile;	
				if (monitorTile == null)
					return;

				e.ShowTip = true;

				// 그곳에 cell의 value값을 확인
				if (m_fpSpreadWall_Sheet1.Cells[e.Row , e.Column].Value == null)
					return;

                if (monitorTile.CamUuid == System.Guid.Empty)
                {
                    e.TipText = "";
                }
                else
                {
                    // The tip shows the cell's displayed value, not data read from the MLTile.
                    object paramObj = m_fpSpreadWall_Sheet1.Cells[e.Row , e.Column].Value;
                    if (paramObj != null)
                    {
                        e.TipText = paramObj.ToString();
                    }
                }

				System.Drawing.Font drawingFont = new System.Drawing.Font("Tahoma", 10.0f, System.Drawing.FontStyle.Regular);

				e.View.TextTipAppearance.Font = drawingFont;
				e.View.TextTipAppearance.BackColor = System.Drawing.Color.DeepPink;
				e.View.TextTipAppearance.ForeColor = System.Drawing.Color.Black;
			}

            
		}

	}
}
