using System.Windows;

namespace VMM
{
	public partial class ucSpreadSheet
	{
		public delegate void fpSpreadCellEventHandler();
		public delegate void fpSpreadCellMergedEventHandler(int nRow, int nCol);
		public delegate void fpSpreadCellAssignedEventHandler(int nRow, int nCol, bool bIsUnsavedCameraGroup);
		public delegate void fpSpreadCellExchangeEventHandler(int nUpRow, int nUpCol, int nDownRow, int nDownCol);
		public delegate void CameratoWallLayouEventHandler(int nCameraCount);
		public delegate void CameratoMonitorLayouEventHandler();
		public delegate bool CheckCellLockEventHandler();
		public delegate void PopupSelectionPatternEventHandler();
		public delegate void InitSpreadEventHandler();
		public delegate System.Guid AddCameraGroupMonitorLayoutEventHandler(CommonLib.Channels.Layout layout, uint MonitorIndex);

		/// <summary>Asks the owner for the layout item of a camera group placed on monitor MonitorIndex.</summary>
		public event AddCameraGroupMonitorLayoutEventHandler AddCameraGroupMonitorLayout;

		// backing fields of WallLayoutCellClick / MonitorLayoutCellClick (ucSpreadSheet.MultiSetAndCellClick.xaml.cs)
		private WallLayoutCellClickEventHandler wallLayoutCellClickHandler;
		private MonitorLayoutCellClickEventHandler monitorLayoutCellClickHandler;

		/// <summary>Raised once the sheet is hosted and sized: the views build their tables here.</summary>
		public event InitSpreadEventHandler InitSpread;

		private void ucSpreadSheet_Loaded(object sender, RoutedEventArgs e)
		{
			if (fpSpread.Child == null)
			{
				if (m_fpSpreadWall.Sheets.Count == 0)
					m_fpSpreadWall.Sheets.Add(m_fpSpreadWall_Sheet1);
				fpSpread.Child = m_fpSpreadWall;
			}
			InitSpread?.Invoke();
		}
	}
}
