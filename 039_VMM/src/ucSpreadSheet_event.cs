/*
 * Adds to the same control a property for the dragged camera id array and the events it raises for
 * cell double-clicks, merges, unmerges, exchanges, assignments, drops and cell lock checks.
 */
using System;
using System.Windows.Forms;
using Forms = System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows;
using VMM.Model;
using Unity;
using CommonLib;
using CommonLib.Channels;

namespace VMM {
	#region ucSpreadSheet - Custom 추가함수
	public partial class ucSpreadSheet : System.Windows.Controls.UserControl {
		//Copy해서 Drop할 cctv리스트를 저장하는 배열
		public Guid[] DraggedCamerasUIDList {
			// Hands back the stored array itself, so edits made through it are seen by this
			// control.
			get { return draggedCamerasUIDList; }
			set { draggedCamerasUIDList = value; }
		}

		#region Public 변수

		public event PopupSelectionPatternEventHandler PopupSelectionPattern;

		public event fpSpreadCellEventHandler CellDoubleClick;

		public event fpSpreadCellEventHandler WallLayout_MonitorItemListToWLDragDrop;
		public event fpSpreadCellEventHandler WallLayoutCellUnmerged;
		public event fpSpreadCellMergedEventHandler WallLayoutCellMerged;
		public event fpSpreadCellAssignedEventHandler WallLayout_MonitorItemAssign;
		public event fpSpreadCellExchangeEventHandler WallLayoutCellExchanged;
		/// <summary>
		/// Starts with an empty handler, so raising it needs no null check; the other events stay
		/// null until subscribed.
		/// </summary>
		public event CameratoWallLayouEventHandler CameratoWallLayoutDrop = delegate { };
		public event CameratoMonitorLayouEventHandler CameratoMonitorLayoutDrop;

		public event CheckCellLockEventHandler CheckCellLock;
		#endregion
	}
	#endregion
}
