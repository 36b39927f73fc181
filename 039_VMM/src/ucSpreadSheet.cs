/*
 * Hosts a FarPoint FpSpread grid inside a WPF user control and runs the mouse handling for a
 * video-wall grid: cursor shape on hover, selection policy on press, and a tile exchange after a
 * block drag-drop. The grid's Tag holds a SPREAD_TYPE, and together with the wall type of
 * pWallDevice it picks the branch each handler takes. Per-cell MonitorTile tags are read and
 * written through GetMonitorTileTag and SetMonitorTileTag, and merged blocks are found through
 * cellRange. DragDropBlock and DragDropBlockCompleted run as a pair that shares
 * tempExcangefirstTile, and a timer closes the double-click window by resetting the click flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Forms = System.Windows.Forms;
using Interop = System.Windows.Interop;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using VMM.Model;
using CommonLib;
using CommonLib.Channels;
using System.Diagnostics;
using Unity;

namespace VMM {
	/// <summary>
	/// ucSpreadSheet.xaml에 대한 상호 작용 논리.
	/// </summary>
	public partial class ucSpreadSheet : System.Windows.Controls.UserControl {
		#region 모니터 레이아웃 추가 관련 변수
		private System.Windows.Point m_fpSpreadWallCursorPoint;
		public UnitModel DraggedunitModel;
		#endregion

		#region private 변수

		private readonly IDataCenter dataCenter = null;

		private System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();

		/// <summary>
		/// Grid every handler here works on; its Tag is cast to SPREAD_TYPE to choose cursor and
		/// selection behaviour, and a null Tag makes MouseMove return early.
		/// </summary>
		public FarPoint.Win.Spread.FpSpread m_fpSpreadWall = new FpSpread();
		private FarPoint.Win.Spread.SheetView m_fpSpreadWall_Sheet1 = new FarPoint.Win.Spread.SheetView();

		private FarPoint.Win.Spread.DefaultFocusIndicatorRenderer sfir = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer(5);
		private FarPoint.Win.Spread.SpreadSkin ucSpreadSkin = new FarPoint.Win.Spread.SpreadSkin();
		private FarPoint.Win.Spread.EnhancedInterfaceRenderer ucEnhancedInterfaceRenderer = new EnhancedInterfaceRenderer();

		private FarPoint.Win.BevelBorder bevelBorder1 = new FarPoint.Win.BevelBorder(FarPoint.Win.BevelBorderType.Raised);
		private FarPoint.Win.BevelBorder bevelBorder2 = new FarPoint.Win.BevelBorder(FarPoint.Win.BevelBorderType.Lowered);
		private FarPoint.Win.CompoundBorder m_compoundBorder = null;

		private double m_fpSpreadWallHeight = 0;
		private double m_fpSpreadWallWidth = 0;

		public DRAG_TYPE CurrentDragObject = DRAG_TYPE.NONE;

		private int m_nMonitorPatternCap = 0;	// 모니터 레이아웃 패턴수를 저장할 변수
		private SPREAD_MODE spreadMode;
		/// <summary>
		/// Its Tick handler advances milliseconds by 80 per tick until the system double-click time
		/// is reached.
		/// </summary>
		private Timer doubleClickTimer_wall = new Timer();
		private bool isDoubleClick = false;
		public bool isFirstClick = true;
		private int milliseconds = 0;
		private bool wallchangedmode = false;
		private bool bMonitorChangeMode;
		private CommonLib.Channels.WallLayout pWalllayout;
		private CommonLib.Channels.VideoWall pWallDevice;
		public List<MonitorTile> glistbeforeTile = new List<MonitorTile>();
		private Guid WallUuid = Guid.Empty;
		//Copy해서 Drop할 cctv리스트를 저장하는 배열
		private Guid[] draggedCamerasUIDList = new Guid[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];

		public string gstrWalllayoutName;
		public CommonLib.LAYOUT_PATTERN gLayoutPattern;	//현재 적용 중인 Layout

		public int g_nMLRow = 0;
		public int g_nMLCol = 0;
		public int g_nMergedRow = 0;
		public int g_nMergedCol = 0;
		public int g_nMergedRowSpan = 0;
		public int g_nMergedColSpan = 0;
		private bool bMergepossible;
		private int gFirst_cursorPositionX = 0;
		private int gFirst_cursorPositionY = 0;
		private FarPoint.Win.Spread.Model.CellRange gcellChange;

		private string strfpSpreadWallCell_MonitorLayoutName;
		private string strfpSpreadWallCell_MonitorLayoutDescription;
		private CommonLib.Channels.Layout layoutDoubleclicked_MonitorLayout;

		/// <summary>
		/// Origin cell of a block drag, read by DragDropBlockCompleted to find the dragged tile.
		/// </summary>
		private int nSelectedRow;
		private int nSelectedColumn;

		private bool bLock = false;
		/// <summary>
		/// Tile found at the drop destination before a block move, written back to the selection
		/// origin after it, which turns the move into an exchange.
		/// </summary>
		private MonitorTile tempExcangefirstTile = new MonitorTile();
		public Dictionary<uint, MonitorTile> dicSourceMTile = new Dictionary<uint, MonitorTile>();
		private WallLayoutPatternInfo m_WLPatternInfo = new WallLayoutPatternInfo();

		public SPREAD_MODE SpreadMode {
			get { return spreadMode; }
			set { spreadMode = value; }
		}

		public bool bMonitorchangedMode {
			get { return bMonitorChangeMode; }
			set { bMonitorChangeMode = value; }
		}

		public string strFpSpreadWallCell_MonitorLayoutName {
			get { return strfpSpreadWallCell_MonitorLayoutName; }
		}

		public string strFpSpreadWallCell_MonitorLayoutDescription {
			get { return strfpSpreadWallCell_MonitorLayoutDescription; }
		}

		public CommonLib.Channels.Layout LayoutDoubleclicked_MonitorLayout {
			get { return layoutDoubleclicked_MonitorLayout; }
			set { layoutDoubleclicked_MonitorLayout = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ucSpreadSheet"/> class.
		/// </summary>
		public ucSpreadSheet() {
			this.InitializeComponent();

			// The Unity container is resolved only at run time, so in the designer dataCenter
			// stays null.
			if (!DesignerProperties.GetIsInDesignMode(this)) {
				this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
			}

			ucEnhancedInterfaceRenderer.GrayAreaColor = System.Drawing.Color.FromArgb(241, 241, 241);

			ucSpreadSkin.InterfaceRenderer = ucEnhancedInterfaceRenderer;

			m_fpSpreadWall.Skin = ucSpreadSkin;
			m_compoundBorder = new FarPoint.Win.CompoundBorder(bevelBorder1, bevelBorder2);

			m_fpSpreadWall.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(m_fpSpreadWall_TextTipFetch);
			m_fpSpreadWall.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(m_fpSpreadWall_CellClick);

			m_fpSpreadWall.AllowDrop = true;
			m_fpSpreadWall.DragEnter += new System.Windows.Forms.DragEventHandler(m_fpSpreadWall_DragEnter);
			m_fpSpreadWall.DragDrop += new System.Windows.Forms.DragEventHandler(m_fpSpreadWall_DragDrop);
			m_fpSpreadWall.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(m_fpSpreadWall_CellDoubleClick);
			m_fpSpreadWall.MouseDown += m_fpSpreadWall_MouseDown;
			
			//doucbler mouseclick 
			m_fpSpreadWall.MouseMove += m_fpSpreadWall_MouseMove;
			doubleClickTimer_wall.Interval = 100;
			doubleClickTimer_wall.Tick += doubleClickTimer_wall_Tick;

			//Cell merge시 Cell의 value를 변경하기 위해서 추가함
			m_fpSpreadWall.DragDropBlockCompleted += m_fpSpreadWall_DragDropBlockCompleted;
			// DragDropBlock fires before the move and DragDropBlockCompleted after it, and the
			// swap depends on that order.
			m_fpSpreadWall.DragDropBlock += m_fpSpreadWall_DragDropBlock;
		}

		/// <summary>
		/// Picks the cursor for the cell under the pointer: a hand over a merged block on a wall
		/// layout grid, otherwise a cursor chosen from the pointer's place in the cell, the cell's
		/// tile and the wall type.
		/// </summary>
		void m_fpSpreadWall_MouseMove(object sender, MouseEventArgs e) {
			HitTestInformation info = null;
			int nControlXPos = m_fpSpreadWall.PointToClient(System.Windows.Forms.Cursor.Position).X;
			int nControlYPos = m_fpSpreadWall.PointToClient(System.Windows.Forms.Cursor.Position).Y;
			info = m_fpSpreadWall.HitTest(nControlXPos, nControlYPos);
			int activeRow = m_fpSpreadWall.GetActiveRowViewportIndex();
			int activeCol = m_fpSpreadWall.GetActiveColumnViewportIndex();

			FarPoint.Win.Spread.Model.CellRange cellChange = m_fpSpreadWall.GetCellFromPixel(activeRow, activeCol, e.X, e.Y);

			if (cellChange == null) {
				System.Diagnostics.Debug.WriteLine("m_fpSpreadWall_MouseMove cellChange is null!");
				return;
			} else if (cellChange.Row < 0 || cellChange.Column < 0) {
				System.Diagnostics.Debug.WriteLine("m_fpSpreadWall_MouseMove Invalid row(or column)");
				return;
			}

			if (info == null)
				return;

			if (m_fpSpreadWall.Tag == null)
				return;

			CellRange cellMerge = cellRange(cellChange.Row, cellChange.Column);

			if (cellMerge != null) {
				// One cell gives RowCount + ColumnCount = 2, so only a real merge passes (a 2x1
				// block gives 3); a non-null one-cell range leaves the cursor as it was.
				if ((cellMerge.RowCount + cellMerge.ColumnCount) > 2) {
					m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.Default);

					if (((SPREAD_TYPE)m_fpSpreadWall.Tag) == SPREAD_TYPE.WALLLAYOUT_SPREAD) {
						this.m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.Hand);
					}

				}
			} else {
				if (((SPREAD_TYPE)m_fpSpreadWall.Tag) == SPREAD_TYPE.WALLLAYOUT_SPREAD) {
					// When CheckMousePointerLocation is true for this cell, the hand is shown
					// without looking at the tile; a cell with no tile leaves the cursor
					// unchanged.
					if (CheckMousePointerLocation(nControlXPos, nControlYPos,
												  cellChange.Row, cellChange.Column)) {
						this.m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.Hand);
					} else {
						MonitorTile monitorTile = GetMonitorTileTag(cellChange.Row,
																	cellChange.Column);

						if (monitorTile == null) {
							return;
						}

						if (monitorTile.nDeviceType == SVM_DEVICE_TYPE.NONE) {
							//cctv화면이 없을 경우에는 기본커서를 뛰우고
							m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.Default);
						} else {
							SetMousePointerCursor(nControlXPos, nControlYPos,
												  cellChange.Row, cellChange.Column);
						}

						//다중모드면 기본커서
						if (pWallDevice.m_nWallType == WALL_TYPE.MUTLI) {
							// Applied last, so a multi-type wall always ends with the default
							// cursor, whatever was set just above.
							m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.Default);
						}
					}

				} else if (((SPREAD_TYPE)m_fpSpreadWall.Tag) ==
					SPREAD_TYPE.WALL_NONE_SPREAD) {
					// On a grid with no layout, VMS and NOJOINT walls keep the default cursor;
					// other wall types get the position-dependent cursor unless
					// CheckMousePointerLocation is true.
					if (CheckMousePointerLocation(nControlXPos, nControlYPos,
												  cellChange.Row, cellChange.Column)
						|| pWallDevice.m_nWallType == WALL_TYPE.VMS
						|| pWallDevice.m_nWallType == WALL_TYPE.NOJOINT) {
						m_fpSpreadWall.SetCursor(CursorType.Normal, Cursors.Default);
					} else {
						SetMousePointerCursor(nControlXPos, nControlYPos,
											  cellChange.Row, cellChange.Column);
					}
				}
			}
		}

		void m_fpSpreadWall_DragDropBlock(object sender, DragDropBlockEventArgs e) {
			int nRowEnd = e.DestinationRowEnd;
			int nColEnd = e.DestinationColumnEnd;
			// Runs before the block lands, so the tile read here is the one the move is about to
			// overwrite; a null result makes the completed handler skip the swap.
			tempExcangefirstTile = GetMonitorTileTag(nRowEnd, nColEnd);
		}

		void m_fpSpreadWall_DragDropBlockCompleted(object sender, DragDropBlockCompletedEventArgs e) {
			FarPoint.Win.Spread.Model.CellRange selRange;
			int nStartingColNum = m_fpSpreadWall.ActiveSheet.StartingColumnNumber;
			int nStartingRowNum = m_fpSpreadWall.ActiveSheet.StartingRowNumber;
			// Selection 0 is the moved block's origin; with no selection nothing is exchanged.
			selRange = m_fpSpreadWall.ActiveSheet.GetSelection(0);

			if (selRange == null) return;

			int nRowEnd = e.DestinationRowEnd;
			int nColEnd = e.DestinationColumnEnd;

			SPREAD_TYPE eSpreadType = SPREAD_TYPE.WALLLAYOUT_SPREAD;

			// A tagged origin whose nSourceIndex is 0 stops the exchange; an untagged origin still
			// goes on.
			MonitorTile firsttile = GetMonitorTileTag(nSelectedRow, nSelectedColumn);

			if (firsttile == null) {
				eSpreadType = SPREAD_TYPE.WALL_NONE_SPREAD;
			} else {
				eSpreadType = SPREAD_TYPE.WALLLAYOUT_SPREAD;

				if (firsttile.nSourceIndex == 0) {
					return;
				}
			}

			MonitorTile destinationtile = GetMonitorTileTag(nRowEnd, nColEnd);
			// The swap happens only when a tile was recorded at the destination and neither the
			// destination cell nor the selected cell is locked. Otherwise the grid keeps whatever
			// the block move left.
			if (tempExcangefirstTile != null && GetCellLock(nRowEnd, nColEnd) == false && GetCellLock(selRange.Row, selRange.Column) == false) {
				// Example: dragging tile A at (0,0) onto tile B at (1,2), DragDropBlock records B,
				// the move puts A at (1,2), and these calls put B's monitor index, name and tag at
				// (0,0).
				SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, selRange.Row, selRange.Column, 
					tempExcangefirstTile.nWallMonitorIndex.ToString(),tempExcangefirstTile.strMLName);
				SetMonitorTileTag(selRange.Row, selRange.Column, tempExcangefirstTile);
			}
		}

		/// <summary>
		/// Records the pressed cell and sets the selection policy the spread uses for the drag that
		/// may follow.
		/// </summary>
		private void m_fpSpreadWall_MouseDown(object sender, MouseEventArgs e) {
			int nRow = 0;
			int nColumn = 0;
			gFirst_cursorPositionX = m_fpSpreadWall.PointToClient(System.Windows.Forms.Cursor.Position).X;
			gFirst_cursorPositionY = m_fpSpreadWall.PointToClient(System.Windows.Forms.Cursor.Position).Y;
			

			int activeRow = m_fpSpreadWall.GetActiveRowViewportIndex();
			int activeCol = m_fpSpreadWall.GetActiveColumnViewportIndex();


			gcellChange = m_fpSpreadWall.GetCellFromPixel(activeRow, activeCol, e.X, e.Y);
			
			
			m_fpSpreadWall_Sheet1.SelectionStyle = SelectionStyles.SelectionColors;

			HitTestInformation info = m_fpSpreadWall.HitTest(gFirst_cursorPositionX,
															 gFirst_cursorPositionY);
			// A press outside any cell returns before the policy is touched, so the previous
			// policy stays in effect.
			if (info == null || gcellChange == null || gcellChange.Row == -1 || gcellChange.Column == -1) {
				return;
			}

			CellRange cellMerge = cellRange(gcellChange.Row, gcellChange.Column);

			if (cellMerge != null) {
				// A merged block is anchored at its top-left cell; a non-null one-cell range
				// leaves nRow and nColumn at 0, so the check below is made against cell (0, 0).
				if ((cellMerge.ColumnCount + cellMerge.RowCount) > 2) {
					nRow = cellMerge.Row;
					nColumn = cellMerge.Column;
				}
			} else {
				nRow = gcellChange.Row;
				nColumn = gcellChange.Column;
			}

			if (CheckMousePointerLocation(
					gFirst_cursorPositionX, gFirst_cursorPositionY, nRow, nColumn)) {
				m_fpSpreadWall_Sheet1.SelectionPolicy =
					FarPoint.Win.Spread.Model.SelectionPolicy.Single;
				m_fpSpreadWall_Sheet1.SelectionUnit =
					FarPoint.Win.Spread.Model.SelectionUnit.Cell;

			} else {
				// Grids with no layout, and VMS or NOJOINT walls, allow several ranges; when
				// pWallDevice is null only the grid type decides.
				if (((m_fpSpreadWall.Tag != null) &&
					((SPREAD_TYPE)m_fpSpreadWall.Tag == SPREAD_TYPE.WALL_NONE_SPREAD))
					|| ((pWallDevice != null) && (pWallDevice.m_nWallType == WALL_TYPE.VMS
				|| pWallDevice.m_nWallType == WALL_TYPE.NOJOINT))) {
					m_fpSpreadWall_Sheet1.SelectionPolicy =
					FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
				}
				// Checked after the line above, so on a VMS or NOJOINT wall a press on a merged
				// block narrows back to single selection.
				if ((pWallDevice != null) && (pWallDevice.m_nWallType == WALL_TYPE.VMS
				|| pWallDevice.m_nWallType == WALL_TYPE.NOJOINT) && cellMerge != null 
					&& cellMerge.ColumnCount + cellMerge.RowCount > 2) {
					m_fpSpreadWall_Sheet1.SelectionPolicy =
						FarPoint.Win.Spread.Model.SelectionPolicy.Single;
				}
			}
			// Applied last, so monitor-layout and wall-assignment grids always allow multiple
			// ranges, whatever the checks above chose.
			if ((m_fpSpreadWall.Tag != null) && (((SPREAD_TYPE)m_fpSpreadWall.Tag ==
				SPREAD_TYPE.MOITORLAYOUT_SPREAD) || ((SPREAD_TYPE)m_fpSpreadWall.Tag ==
				SPREAD_TYPE.WALL_ASSIGNMENT_SPREAD))) {
				m_fpSpreadWall_Sheet1.SelectionPolicy =
					FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
			}
		}

		/// <summary>
		/// Once the total reaches the system double-click time, the timer stops and the flags reset
		/// for a new first click; with a 500 ms setting that is the seventh tick (560 ms), since
		/// six give only 480.
		/// </summary>
		private void doubleClickTimer_wall_Tick(object sender, EventArgs e) {
			milliseconds += 80;
			if (milliseconds >= SystemInformation.DoubleClickTime) {
				doubleClickTimer_wall.Stop();
				isFirstClick = true;
				isDoubleClick = false;
				milliseconds = 0;
			}
		}

		#endregion
	}
}
