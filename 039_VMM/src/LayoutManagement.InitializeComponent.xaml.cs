/*
 * Builds the layout-management screen in code and handles part of its interaction.
 * InitializeComponent assembles a three-column grid: a wall-layout list on the left, a spreadsheet
 * plus a hosted WinForms wall sheet in the middle, and monitor details, seven searchable tree
 * sections, assign buttons and a monitor layout view on the right. It wires each control's events
 * as it creates the control. Small static helpers append grid rows and columns in call order, so
 * call order fixes the on-screen order. The handlers here drive the wall sheet for guidelines and
 * window arrangement, convert sizes between the sheet view and the original resolution, and start
 * drag-and-drop from the NetPC tree.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WinFormBasedCustomControl;
using CommonCustomControlLib.Controls;
using VMM.Common;
using VMM.Infrastructure;
using System.Windows.Forms.Integration;
using System.Collections.ObjectModel;
using VMM.Model;
using VMM;

namespace VMM
{
	/// <summary>
	/// LayoutManagement.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class LayoutManagement : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Static, so one collection is shared by every LayoutManagement instance rather than owned
		/// by each screen.
		/// </summary>
		public static ObservableCollection<WallLayoutNodeItem> WallLayoutNodeCollection = new ObservableCollection<WallLayoutNodeItem>();
		private static ObservableCollection<CommonLib.Channels.WallLayout.WallLayoutItem> wallLayoutItemCollection = new ObservableCollection<CommonLib.Channels.WallLayout.WallLayoutItem>();
		/// <summary>
		/// Groups the site, device and camera identifiers of one assignment; each starts at 0 until
		/// set.
		/// </summary>
		public class AssignmentInfo
		{
			public UInt32 SiteUID = 0; //Site UID
			public UInt32 DeviceUID = 0; //Device UID
			public UInt32 CameraUID = 0; //Camera UID
		}


		/// <summary>
		/// These root tree items are static, so every instance of the control sees the same root
		/// objects.
		/// </summary>
		protected static VMM.Infrastructure.EnhancedTreeViewItem rootItem = new Infrastructure.EnhancedTreeViewItem();

		protected static VMM.Infrastructure.EnhancedTreeViewItem rootTileSpotItem = new Infrastructure.EnhancedTreeViewItem();
		protected static VMM.Infrastructure.EnhancedTreeViewItem rootMonitorSpotItem = new Infrastructure.EnhancedTreeViewItem();

		protected static VMM.Infrastructure.EnhancedTreeViewItem rootMSeqItem = new Infrastructure.EnhancedTreeViewItem();

		protected static VMM.Infrastructure.EnhancedTreeViewItem rootDeviceItem = new Infrastructure.EnhancedTreeViewItem();
		protected static VMM.Infrastructure.EnhancedTreeViewItem rootAppItem = new Infrastructure.EnhancedTreeViewItem();
		protected static VMM.Infrastructure.EnhancedTreeViewItem rootNetPCItem = new Infrastructure.EnhancedTreeViewItem();


		#region GuideLine
		/// <summary>
		/// Opens the guideline popup modally. The handler is subscribed before ShowDialog so a
		/// row/column choice made inside the dialog reaches the wall sheet. Both
		/// buttonChangeGuidLine and buttonWindowArrange_Setup route here.
		/// </summary>
		private void buttonChangeGuidLine_Click(object sender, RoutedEventArgs e)
		{
			popupChangeGuideline newPopup = new popupChangeGuideline();
			newPopup.SetGuidLine += new popupChangeGuideline.SetGuidLineEventHandler(popupChangeGuideLine_SetGuidLine);
			newPopup.ShowDialog(CommonLib.MESSAGEBOX_TITLE.CHANGE_GUIDLINE, this);
		}

		void popupChangeGuideLine_SetGuidLine(int row, int col)
		{
			// The int values are cast to uint in the default unchecked context, so a negative
			// count would wrap, for example -1 becomes 4294967295.
			ucipwallsheet.SetROWxCOLUMN((uint)row, (uint)col);
		}
		#endregion

		#region Search Item Event
		private void APPSearchButton_Click(object sender, RoutedEventArgs e)
		{
			SearchAPP();
		}

		private void NetPCSearchButton_Click(object sender, RoutedEventArgs e)
		{
			SearchNetPC();
		}
		#endregion

		private void buttonWindowArrangeTile_Click(object sender, RoutedEventArgs e)
		{
			ucipwallsheet.ArrangeWindowsTile();
			// Runs after the sheet has moved its windows, so it works from the new arrangement.
			SetChangedWallLayoutforShow();
		}

		private void buttonWindowArrangeGuideline_Click(object sender, RoutedEventArgs e)
		{
            ucipwallsheet.ArrangeWindowsGuideline();
			// Same order as the tile arrangement: arrange first, then update from the result.
			SetChangedWallLayoutforShow();
		}

		private void buttonWindowAllClose_Click(object sender, RoutedEventArgs e)
		{

		}


		/// <summary>
		/// Scales a sheet-view length up to original-resolution units by the ratio original width
		/// over view width. For example, with an original width of 3840 and a view width of 960,
		/// 100 becomes 400.
		/// </summary>
		private double ConvertSizeX_UItoOriginal(double XorWidth)
		{
			return XorWidth * ((double)m_nOriginalResolution.Width / ucipwallsheet.ViewSize.Width);
		}
		/// <summary>
		/// Vertical counterpart of ConvertSizeX_UItoOriginal, using heights instead of widths.
		/// </summary>
		private double ConvertSizeY_UItoOriginal(double YorHeight)
		{
			return YorHeight * ((double)m_nOriginalResolution.Height / ucipwallsheet.ViewSize.Height);
		}


		/// <summary>
		/// Inverse of ConvertSizeX_UItoOriginal. With a view width of 960 and an original width of
		/// 3840, 400 maps back to 100.
		/// </summary>
		private double ConvertSizeX_OriginaltoUI(double XorWidth)
		{
			return XorWidth * (ucipwallsheet.ViewSize.Width / (double)m_nOriginalResolution.Width);
		}
		/// <summary>
		/// Vertical counterpart of ConvertSizeX_OriginaltoUI.
		/// </summary>
		private double ConvertSizeY_OriginaltoUI(double YorHeight)
		{
			return YorHeight * (ucipwallsheet.ViewSize.Height / (double)m_nOriginalResolution.Height);
		}


		private void treeviewNetPC_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_NETPC;
			// The as-cast leaves selectedLayoutNodeItem null when the new selection is not a
			// UnitModel.
			this.selectedLayoutNodeItem = e.NewValue as UnitModel;
		}

		private void treeviewNetPC_DragOver(object sender, DragEventArgs e)
		{
			// Sets Move only when the spreadsheet's current drag is not a NetPC drag; otherwise
			// the effect is left as it arrived.
			if (ucspread.CurrentDragObject != DRAG_TYPE.NETPC)
				e.Effects = DragDropEffects.Move;
		}
		/// <summary>
		/// Preview Events for drag and drop
		/// </summary>
		private void treeviewNetPC_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				// GetPosition(null) measures relative to the window root, the same reference used
				// for startDragPoint in the button-down handler, so the difference is meaningful.
				Point point = e.GetPosition(null);
				Vector diff = point - this.startDragPoint;
				// A drag starts once either axis exceeds its system threshold. With a threshold of
				// 4, moving from (100,100) to (103,106) starts one, because 6 exceeds 4 even
				// though 3 does not.
				if ((Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance) || (Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
				{
					// Requires the press to be over a tree item, so drags beginning on empty tree
					// space are ignored.
					TreeViewItem item = this.FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource);

					if (item == null)
						return;

					if (treeviewNetPC.SelectedItem == null) return;
					UnitModel treeItem = treeviewNetPC.SelectedItem as UnitModel;
					if (treeItem != null)
					{
						// The dragged payload is a copy of the focused item with its list emptied,
						// then filled with every selected item. One drag can therefore carry a
						// multi-selection.
						UnitModel newNode = treeItem.Copy();
						newNode.ClearList();
						foreach (UnitModel selectedItem in treeviewNetPC.SelectedItems)
						{
							newNode.AddObjectData(selectedItem);
						}
						// DoDragDrop blocks until the drop completes or is cancelled.
						DragDrop.DoDragDrop(item, newNode, DragDropEffects.Move);
					}
					else
						return;
				}
			}
		}
		/// <summary>
		/// Records the drag source and start point before any mouse move. The NETPC drag type is
		/// set both here and on the monitor layout view's spreadsheet so either drop target can
		/// tell what is being dragged.
		/// </summary>
		private void treeviewNetPC_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			gSelectedTreeItem = LayoutManagement.SELECTED_TREEITEM.SELECTED_NETPC;
			MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.NETPC;
			CurrentDragObject = DRAG_TYPE.NETPC;
			startDragPoint = e.GetPosition(null);
		}

		#region Layout
		/// <summary>
		/// Set to this by InitializeComponent. The fields below stay null until that method runs,
		/// so handlers that touch them need it to have been called first.
		/// </summary>
		internal LayoutManagement UserControl;
		internal BeginStoryboard sbHideMonitor_BeginStoryboard;
		internal BeginStoryboard sbHideDevice_BeginStoryboard;
		internal BeginStoryboard Storyboard1_BeginStoryboard;
		internal Grid LayoutRoot;
		internal Border brWallLayoutList;
		internal Grid gWallLayoutList;
		internal TextBlock textblockWallLayoutList;
		internal Grid grid1;
		internal TextBox txtSpotName;
		internal TextBox txtDescription;
		internal TextBlock textblockWallSpotName;
		internal TextBlock textblockWallSpotDesc;
		internal System.Windows.Controls.TreeView WallLayoutTree;
		internal TextBox wallayoutSearchTextbox;
		internal ToggleButton wallLayoutSearchButton;
		internal ComboBox WallLayoutSearchOrderingCombobox;
		internal Button button_DisplaySavedWallLayout;
		internal Button Button_AddWallLayout;
		internal Button Button_DeleteWallSpot;
		internal CheckBox chOpen;
		internal Grid gWallLayoutView;
		internal TextBlock textblockWallLayoutViewer;
		internal ComboBox comboboxWallLayout;
		internal TextBlock textblockWallLayoutName;
		internal TextBlock textblockWallLayoutDesc;
		internal TextBox textboxWallLayoutName;
		internal TextBox textboxWallLayoutDescription;
		internal Button buttonDisplayWallLayout;
		internal Button buttonEventClearOne;
		internal Button buttonEventClearAll;
		internal Button buttonImportWallLayout;
		internal Button buttonNewWallLayout;
		internal Button buttonUnmerge;
		internal Button buttonUnmergeAll;
		internal Button buttonPause;
		internal Button buttonWindowArrangeTile;
		internal Button buttonWindowArrangeGuideline;
		internal Button buttonWindowAllClose;
		internal Button buttonWindowArrange_Setup;
		internal Button buttonMonitorLock;
		internal Button buttonDeleteWallLayout;
		internal Button buttonRefresh;
		/// <summary>
		/// ucipwallsheet is a WinForms control shown through ipwallsheethost; the conversion
		/// helpers scale against its ViewSize.
		/// </summary>
		internal ucSpreadSheet ucspread;
		internal WindowsFormsHost ipwallsheethost;
		internal WinFormBasedCustomControl.FormManagementView ucipwallsheet;
		internal Grid GuideLineMinPop;
		internal Grid GuideLineMinPop_Copy;
		internal Button buttonChangeGuidLine;
		internal TextBlock textblockMonitorLayoutName_;
		internal TextBlock textblockMonitorLayoutName;
		internal TextBlock textblockMonitorNumber_;
		internal TextBlock textblockMonitorNumber;
		internal TextBlock textblockMonitorName_;
		internal TextBlock textblockMonitorName;
		internal TextBlock textblockSource;
		internal ComboBox comboboxSourceNumber;
		internal TextBlock textblockTilePattern;
		internal Image imgLayoutIcon;
		internal TextBlock textblockTotalCameras;
		internal TextBlock textblockCameraCount;
		internal Grid gTree;
		internal Grid gTree1;
		internal TextBlock textblockSearch;
		internal CheckBox chMonitorLayout;
		internal Button buttonNewMonitorLayout01;
		internal Button buttonDeleteMonitorLayout01;
		internal Grid grid;
		internal CheckBox chDevice;
		internal Border brMonitorLayout;
		internal CheckBox ch01;
		internal Button buttonNewMonitorLayout;
		internal Button buttonDeleteMonitorLayout;
		internal Grid gMonitorLayout;
		internal TextBox monitorlayoutSearchTextbox;
		internal ComboBox layoutSearchOrderingCombobox;
		internal ToggleButton layoutSearchButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewMonitorLayout;
		internal Border brDevice;
		internal CheckBox ch02;
		internal Grid gDevice;
		internal TextBox cameraSearchTextbox;
		internal ComboBox cameraSearchOrderingCombobox;
		internal ToggleButton cameraSearchButton;
		internal RadioButton cameraSearchAllRadioButton;
		internal RadioButton cameraSearchUnassignedRadioButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewDeviceCamera;
		internal Border brMonitorSequence;
		internal CheckBox ch03;
		internal Grid gMonitorSequence;
		internal TextBox mseqSearchTextbox;
		internal ComboBox mseqSearchOrderingComboBox;
		internal ToggleButton mseqSearchButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewMSeq;
		internal Border brMonitorSpot;
		internal CheckBox ch04;
		internal Grid gMonitorSpot;
		internal TextBox monitorSpotSearchTextbox;
		internal ComboBox monitorSpotSearchOrderingComboBox;
		internal ToggleButton monitorSpotSearchButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewMonitorSpot;
		internal Border brTileSpot;
		internal CheckBox ch05;
		internal Grid gTileSpot;
		internal TextBox tileSpotSearchTextbox;
		internal ComboBox tileSpotSearchOrderingComboBox;
		internal ToggleButton tileSpotSearchButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewTileSpot;
		internal Border brNetPC;
		internal CheckBox ch06;
		internal Button buttonNewNetPC;
		internal Button buttonDeleteNetPC;
		internal Grid gNetPC;
		internal TextBox NetPCSearchTextbox;
		internal ComboBox comboboxNetPCSearchOrdering;
		internal ToggleButton NetPCSearchButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewNetPC;
		internal Border brAPP;
		internal CheckBox ch07;
		internal Button buttonNewAPP;
		internal Button buttonDeleteAPP;
		internal Grid gAPP;
		internal TextBox APPSearchTextbox;
		internal ComboBox comboboxAPPSearchOrdering;
		internal ToggleButton APPSearchButton;
		internal VMM.Infrastructure.EnhancedTreeView treeviewAPP;
		internal StackPanel stackBtn;
		internal Button buttonAssign;
		internal Button buttonUnassign;
		internal LayoutManagementPopupUserControlMonitorLayoutView MonitorLayoutView;
		internal Button buttonSave;
		internal Button buttonResetWalllayout;
		internal ucSpotManagementVideoWallSetting ucVideoWallCombo;

		/// <summary>
		/// Creates every named control, attaches handlers and places each part in LayoutRoot's
		/// columns: 260 pixels, remaining space, and 320 pixels. Several buttons share handlers:
		/// the two new and two delete wall-layout buttons, buttonRefresh with
		/// buttonResetWalllayout, and both monitor-layout button pairs. Content is assigned last,
		/// so the tree is complete before it is shown.
		/// </summary>
		public void InitializeComponent()
		{
			UserControl = this;
			sbHideMonitor_BeginStoryboard = new BeginStoryboard { Name = "sbHideMonitor_BeginStoryboard", Storyboard = new Storyboard() };
			sbHideDevice_BeginStoryboard = new BeginStoryboard { Name = "sbHideDevice_BeginStoryboard", Storyboard = new Storyboard() };
			Storyboard1_BeginStoryboard = new BeginStoryboard { Name = "Storyboard1_BeginStoryboard", Storyboard = new Storyboard() };

			LayoutRoot = new Grid { Name = "LayoutRoot" };
			LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(260) });
			LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(320) });
			LayoutRoot.IsVisibleChanged += LayoutRoot_IsVisibleChanged;
			LayoutRoot.SizeChanged += LayoutRoot_SizeChanged;

			#region Wall layout list
			brWallLayoutList = new Border { Name = "brWallLayoutList" };
			gWallLayoutList = new Grid { Name = "gWallLayoutList" };
			textblockWallLayoutList = new TextBlock { Name = "textblockWallLayoutList" };
			AddRow(gWallLayoutList, textblockWallLayoutList, GridLength.Auto);

			grid1 = new Grid { Name = "grid1" };
			txtSpotName = new TextBox { Name = "txtSpotName" };
			txtDescription = new TextBox { Name = "txtDescription" };
			textblockWallSpotName = new TextBlock { Name = "textblockWallSpotName" };
			textblockWallSpotDesc = new TextBlock { Name = "textblockWallSpotDesc" };
			AddRow(grid1, Row(textblockWallSpotName, txtSpotName), GridLength.Auto);
			AddRow(grid1, Row(textblockWallSpotDesc, txtDescription), GridLength.Auto);

			WallLayoutTree = new System.Windows.Controls.TreeView { Name = "WallLayoutTree" };
			WallLayoutTree.SelectedItemChanged += WallLayoutTree_SelectedItemChanged;

			wallayoutSearchTextbox = new TextBox { Name = "wallayoutSearchTextbox" };
			wallayoutSearchTextbox.TextChanged += textboxWallLayoutNameSearch_TextChanged;
			wallayoutSearchTextbox.PreviewKeyDown += textboxWallLayoutNameSearch_PreviewKeyDown;
			wallLayoutSearchButton = new ToggleButton { Name = "wallLayoutSearchButton" };
			wallLayoutSearchButton.Click += wallayoutSearchButton_Click;
			WallLayoutSearchOrderingCombobox = new ComboBox { Name = "WallLayoutSearchOrderingCombobox" };
			WallLayoutSearchOrderingCombobox.SelectionChanged += WallLayoutSearchOrderingCombobox_SelectionChanged;
			AddRow(grid1, BuildSearchRow(wallayoutSearchTextbox, WallLayoutSearchOrderingCombobox, wallLayoutSearchButton), GridLength.Auto);
			AddRow(grid1, WallLayoutTree, new GridLength(1, GridUnitType.Star));

			button_DisplaySavedWallLayout = new Button { Name = "button_DisplaySavedWallLayout" };
			button_DisplaySavedWallLayout.Click += button_DisplaySavedWallLayout_Click;
			Button_AddWallLayout = new Button { Name = "Button_AddWallLayout" };
			Button_AddWallLayout.Click += buttonNewWallLayout_Click;
			Button_DeleteWallSpot = new Button { Name = "Button_DeleteWallSpot" };
			Button_DeleteWallSpot.Click += buttonDeleteWallLayout_Click;
			AddRow(grid1, Row(button_DisplaySavedWallLayout), GridLength.Auto);
			AddRow(grid1, Row(Button_AddWallLayout, Button_DeleteWallSpot), GridLength.Auto);

			chOpen = new CheckBox { Name = "chOpen" };
			AddRow(grid1, chOpen, GridLength.Auto);

			gWallLayoutView = new Grid { Name = "gWallLayoutView" };
			textblockWallLayoutViewer = new TextBlock { Name = "textblockWallLayoutViewer" };
			comboboxWallLayout = new ComboBox { Name = "comboboxWallLayout" };
			comboboxWallLayout.SelectionChanged += ComboBox_SelectionChanged;
			comboboxWallLayout.DropDownOpened += comboboxWallLayout_DropDownOpened;
			AddColumn(gWallLayoutView, textblockWallLayoutViewer, new GridLength(80));
			AddColumn(gWallLayoutView, comboboxWallLayout, new GridLength(1, GridUnitType.Star));
			AddRow(grid1, gWallLayoutView, GridLength.Auto);

			textblockWallLayoutName = new TextBlock { Name = "textblockWallLayoutName" };
			textblockWallLayoutDesc = new TextBlock { Name = "textblockWallLayoutDesc" };
			textboxWallLayoutName = new TextBox { Name = "textboxWallLayoutName" };
			textboxWallLayoutName.TextChanged += textboxWallLayoutName_TextChanged;
			textboxWallLayoutDescription = new TextBox { Name = "textboxWallLayoutDescription" };
			textboxWallLayoutDescription.TextChanged += textboxWallLayoutDescription_TextChanged;
			AddRow(grid1, Row(textblockWallLayoutName, textboxWallLayoutName), GridLength.Auto);
			AddRow(grid1, Row(textblockWallLayoutDesc, textboxWallLayoutDescription), GridLength.Auto);

			buttonDisplayWallLayout = new Button { Name = "buttonDisplayWallLayout" };
			buttonDisplayWallLayout.Click += buttonDisplayWallLayout_Click;
			buttonEventClearOne = new Button { Name = "buttonEventClearOne" };
			buttonEventClearOne.Click += buttonEventClearOne_Click;
			buttonEventClearAll = new Button { Name = "buttonEventClearAll" };
			buttonEventClearAll.Click += buttonEventClearAll_Click;
			buttonImportWallLayout = new Button { Name = "buttonImportWallLayout" };
			buttonImportWallLayout.Click += buttonImportWallLayout_Click;
			buttonNewWallLayout = new Button { Name = "buttonNewWallLayout" };
			buttonNewWallLayout.Click += buttonNewWallLayout_Click;
			buttonNewWallLayout.PreviewKeyDown += buttonNewWallLayout_PreviewKeyDown;
			buttonUnmerge = new Button { Name = "buttonUnmerge" };
			buttonUnmerge.Click += buttonUnmerge_Click;
			buttonUnmergeAll = new Button { Name = "buttonUnmergeAll" };
			buttonUnmergeAll.Click += buttonUnmergeAll_Click;
			buttonPause = new Button { Name = "buttonPause" };
			buttonPause.Click += Button_Click;
			AddRow(grid1, Row(buttonDisplayWallLayout, buttonEventClearOne, buttonEventClearAll, buttonImportWallLayout,
				buttonNewWallLayout, buttonUnmerge, buttonUnmergeAll, buttonPause), GridLength.Auto);

			buttonWindowArrangeTile = new Button { Name = "buttonWindowArrangeTile" };
			buttonWindowArrangeTile.Click += buttonWindowArrangeTile_Click;
			buttonWindowArrangeGuideline = new Button { Name = "buttonWindowArrangeGuideline" };
			buttonWindowArrangeGuideline.Click += buttonWindowArrangeGuideline_Click;
			buttonWindowAllClose = new Button { Name = "buttonWindowAllClose" };
			buttonWindowAllClose.Click += buttonWindowAllClose_Click;
			buttonWindowArrange_Setup = new Button { Name = "buttonWindowArrange_Setup" };
			buttonWindowArrange_Setup.Click += buttonChangeGuidLine_Click;
			buttonMonitorLock = new Button { Name = "buttonMonitorLock" };
			buttonMonitorLock.Click += buttonMonitorLock_Click;
			buttonDeleteWallLayout = new Button { Name = "buttonDeleteWallLayout" };
			buttonDeleteWallLayout.Click += buttonDeleteWallLayout_Click;
			buttonRefresh = new Button { Name = "buttonRefresh" };
			buttonRefresh.Click += buttonResetWalllayout_Click;
			AddRow(grid1, Row(buttonWindowArrangeTile, buttonWindowArrangeGuideline, buttonWindowAllClose, buttonWindowArrange_Setup,
				buttonMonitorLock, buttonDeleteWallLayout, buttonRefresh), GridLength.Auto);

			AddRow(gWallLayoutList, grid1, new GridLength(1, GridUnitType.Star));
			brWallLayoutList.Child = gWallLayoutList;
			AddColumnAt(LayoutRoot, brWallLayoutList, 0);
			#endregion

			#region Wall sheet
			Grid sheetGrid = new Grid();
			sheetGrid.SizeChanged += Grid_SizeChanged;
			ucspread = new ucSpreadSheet { Name = "ucspread" };
			AddRow(sheetGrid, ucspread, GridLength.Auto);

			ipwallsheethost = new WindowsFormsHost { Name = "ipwallsheethost" };
			ucipwallsheet = new WinFormBasedCustomControl.FormManagementView { Name = "ucipwallsheet" };
			ipwallsheethost.Child = ucipwallsheet;
			AddRow(sheetGrid, ipwallsheethost, new GridLength(1, GridUnitType.Star));

			GuideLineMinPop = new Grid { Name = "GuideLineMinPop" };
			GuideLineMinPop_Copy = new Grid { Name = "GuideLineMinPop_Copy" };
			buttonChangeGuidLine = new Button { Name = "buttonChangeGuidLine" };
			buttonChangeGuidLine.Click += buttonChangeGuidLine_Click;
			GuideLineMinPop_Copy.Children.Add(buttonChangeGuidLine);
			GuideLineMinPop.Children.Add(GuideLineMinPop_Copy);
			AddRow(sheetGrid, GuideLineMinPop, GridLength.Auto);
			AddColumnAt(LayoutRoot, sheetGrid, 1);
			#endregion

			#region Monitor layout
			Grid rightGrid = new Grid();
			Grid infoGrid = new Grid();
			textblockMonitorLayoutName_ = new TextBlock { Name = "textblockMonitorLayoutName_" };
			textblockMonitorLayoutName = new TextBlock { Name = "textblockMonitorLayoutName" };
			textblockMonitorNumber_ = new TextBlock { Name = "textblockMonitorNumber_" };
			textblockMonitorNumber = new TextBlock { Name = "textblockMonitorNumber" };
			textblockMonitorName_ = new TextBlock { Name = "textblockMonitorName_" };
			textblockMonitorName = new TextBlock { Name = "textblockMonitorName" };
			textblockSource = new TextBlock { Name = "textblockSource" };
			comboboxSourceNumber = new ComboBox { Name = "comboboxSourceNumber" };
			textblockTilePattern = new TextBlock { Name = "textblockTilePattern" };
			imgLayoutIcon = new Image { Name = "imgLayoutIcon" };
			textblockTotalCameras = new TextBlock { Name = "textblockTotalCameras" };
			textblockCameraCount = new TextBlock { Name = "textblockCameraCount" };
			AddRow(infoGrid, Row(textblockMonitorLayoutName_, textblockMonitorLayoutName), GridLength.Auto);
			AddRow(infoGrid, Row(textblockMonitorNumber_, textblockMonitorNumber), GridLength.Auto);
			AddRow(infoGrid, Row(textblockMonitorName_, textblockMonitorName), GridLength.Auto);
			AddRow(infoGrid, Row(textblockSource, comboboxSourceNumber), GridLength.Auto);
			AddRow(infoGrid, Row(textblockTilePattern, imgLayoutIcon), GridLength.Auto);
			AddRow(infoGrid, Row(textblockTotalCameras, textblockCameraCount), GridLength.Auto);
			AddRow(rightGrid, infoGrid, GridLength.Auto);

			gTree = new Grid { Name = "gTree" };
			gTree1 = new Grid { Name = "gTree1" };
			textblockSearch = new TextBlock { Name = "textblockSearch" };
			chMonitorLayout = new CheckBox { Name = "chMonitorLayout" };
			buttonNewMonitorLayout01 = new Button { Name = "buttonNewMonitorLayout01" };
			buttonNewMonitorLayout01.Click += buttonNewMonitorLayout_Click;
			buttonDeleteMonitorLayout01 = new Button { Name = "buttonDeleteMonitorLayout01" };
			buttonDeleteMonitorLayout01.Click += buttonDeleteMonitorLayout_Click;
			AddRow(gTree1, Row(textblockSearch, chMonitorLayout, buttonNewMonitorLayout01, buttonDeleteMonitorLayout01), GridLength.Auto);
			AddRow(gTree, gTree1, GridLength.Auto);

			grid = new Grid { Name = "grid" };
			chDevice = new CheckBox { Name = "chDevice" };
			grid.Children.Add(chDevice);
			AddRow(gTree, grid, GridLength.Auto);

			brMonitorLayout = new Border { Name = "brMonitorLayout" };
			ch01 = new CheckBox { Name = "ch01" };
			buttonNewMonitorLayout = new Button { Name = "buttonNewMonitorLayout" };
			buttonNewMonitorLayout.Click += buttonNewMonitorLayout_Click;
			buttonDeleteMonitorLayout = new Button { Name = "buttonDeleteMonitorLayout" };
			buttonDeleteMonitorLayout.Click += buttonDeleteMonitorLayout_Click;
			gMonitorLayout = new Grid { Name = "gMonitorLayout" };
			monitorlayoutSearchTextbox = new TextBox { Name = "monitorlayoutSearchTextbox" };
			monitorlayoutSearchTextbox.TextChanged += layoutSearchTextbox_TextChanged;
			monitorlayoutSearchTextbox.PreviewKeyDown += layoutSearchTextbox_PreviewKeyDown;
			layoutSearchOrderingCombobox = new ComboBox { Name = "layoutSearchOrderingCombobox" };
			layoutSearchOrderingCombobox.SelectionChanged += layoutSearchOrderingCombobox_SelectionChanged;
			layoutSearchButton = new ToggleButton { Name = "layoutSearchButton" };
			layoutSearchButton.Click += layoutSearchButton_Click;
			treeviewMonitorLayout = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewMonitorLayout" };
			AddRow(gTree, BuildSection(brMonitorLayout, gMonitorLayout, Row(ch01, buttonNewMonitorLayout, buttonDeleteMonitorLayout),
				monitorlayoutSearchTextbox, layoutSearchOrderingCombobox, layoutSearchButton, null, treeviewMonitorLayout), new GridLength(1, GridUnitType.Star));

			brDevice = new Border { Name = "brDevice" };
			ch02 = new CheckBox { Name = "ch02" };
			gDevice = new Grid { Name = "gDevice" };
			cameraSearchTextbox = new TextBox { Name = "cameraSearchTextbox" };
			cameraSearchTextbox.TextChanged += cameraSearchTextbox_TextChanged;
			cameraSearchTextbox.PreviewKeyDown += cameraSearchTextbox_PreviewKeyDown;
			cameraSearchOrderingCombobox = new ComboBox { Name = "cameraSearchOrderingCombobox" };
			cameraSearchOrderingCombobox.SelectionChanged += cameraSearchOrderingCombobox_SelectionChanged;
			cameraSearchButton = new ToggleButton { Name = "cameraSearchButton" };
			cameraSearchButton.Click += cameraSearchButton_Click;
			cameraSearchAllRadioButton = new RadioButton { Name = "cameraSearchAllRadioButton" };
			cameraSearchAllRadioButton.Checked += cameraSearchOptionAsginRadio_Checked;
			cameraSearchUnassignedRadioButton = new RadioButton { Name = "cameraSearchUnassignedRadioButton" };
			cameraSearchUnassignedRadioButton.Checked += cameraSearchOptionAsginRadio_Checked;
			treeviewDeviceCamera = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewDeviceCamera" };
			AddRow(gTree, BuildSection(brDevice, gDevice, Row(ch02),
				cameraSearchTextbox, cameraSearchOrderingCombobox, cameraSearchButton,
				Row(cameraSearchAllRadioButton, cameraSearchUnassignedRadioButton), treeviewDeviceCamera), new GridLength(1, GridUnitType.Star));

			brMonitorSequence = new Border { Name = "brMonitorSequence" };
			ch03 = new CheckBox { Name = "ch03" };
			gMonitorSequence = new Grid { Name = "gMonitorSequence" };
			mseqSearchTextbox = new TextBox { Name = "mseqSearchTextbox" };
			mseqSearchTextbox.TextChanged += mseqSearchTextbox_TextChanged;
			mseqSearchTextbox.PreviewKeyDown += mseqSearchTextbox_PreviewKeyDown;
			mseqSearchOrderingComboBox = new ComboBox { Name = "mseqSearchOrderingComboBox" };
			mseqSearchOrderingComboBox.SelectionChanged += mseqSearchOrderingComboBox_SelectionChanged;
			mseqSearchButton = new ToggleButton { Name = "mseqSearchButton" };
			mseqSearchButton.Click += mseqSearchButton_Click;
			treeviewMSeq = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewMSeq" };
			AddRow(gTree, BuildSection(brMonitorSequence, gMonitorSequence, Row(ch03),
				mseqSearchTextbox, mseqSearchOrderingComboBox, mseqSearchButton, null, treeviewMSeq), new GridLength(1, GridUnitType.Star));

			brMonitorSpot = new Border { Name = "brMonitorSpot" };
			ch04 = new CheckBox { Name = "ch04" };
			gMonitorSpot = new Grid { Name = "gMonitorSpot" };
			monitorSpotSearchTextbox = new TextBox { Name = "monitorSpotSearchTextbox" };
			monitorSpotSearchTextbox.TextChanged += monitorSpotSearchTextbox_TextChanged;
			monitorSpotSearchTextbox.PreviewKeyDown += monitorSpotSearchTextbox_PreviewKeyDown;
			monitorSpotSearchOrderingComboBox = new ComboBox { Name = "monitorSpotSearchOrderingComboBox" };
			monitorSpotSearchOrderingComboBox.SelectionChanged += comboboxMonitorSpot_SelectionChanged;
			monitorSpotSearchButton = new ToggleButton { Name = "monitorSpotSearchButton" };
			monitorSpotSearchButton.Click += monitorSpotSearchButton_Click;
			treeviewMonitorSpot = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewMonitorSpot" };
			AddRow(gTree, BuildSection(brMonitorSpot, gMonitorSpot, Row(ch04),
				monitorSpotSearchTextbox, monitorSpotSearchOrderingComboBox, monitorSpotSearchButton, null, treeviewMonitorSpot), new GridLength(1, GridUnitType.Star));

			brTileSpot = new Border { Name = "brTileSpot" };
			ch05 = new CheckBox { Name = "ch05" };
			gTileSpot = new Grid { Name = "gTileSpot" };
			tileSpotSearchTextbox = new TextBox { Name = "tileSpotSearchTextbox" };
			tileSpotSearchTextbox.TextChanged += tileSpotSearchTextbox_TextChanged;
			tileSpotSearchTextbox.PreviewKeyDown += tileSpotSearchTextbox_PreviewKeyDown;
			tileSpotSearchOrderingComboBox = new ComboBox { Name = "tileSpotSearchOrderingComboBox" };
			tileSpotSearchOrderingComboBox.SelectionChanged += comboboxTileSpot_SelectionChanged;
			tileSpotSearchButton = new ToggleButton { Name = "tileSpotSearchButton" };
			tileSpotSearchButton.Click += tileSpotSearchButton_Click;
			treeviewTileSpot = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewTileSpot" };
			AddRow(gTree, BuildSection(brTileSpot, gTileSpot, Row(ch05),
				tileSpotSearchTextbox, tileSpotSearchOrderingComboBox, tileSpotSearchButton, null, treeviewTileSpot), new GridLength(1, GridUnitType.Star));

			brNetPC = new Border { Name = "brNetPC" };
			ch06 = new CheckBox { Name = "ch06" };
			buttonNewNetPC = new Button { Name = "buttonNewNetPC" };
			buttonNewNetPC.Click += buttonNewNetPC_Click;
			buttonDeleteNetPC = new Button { Name = "buttonDeleteNetPC" };
			buttonDeleteNetPC.Click += buttonDeleteNetPC_Click;
			gNetPC = new Grid { Name = "gNetPC" };
			NetPCSearchTextbox = new TextBox { Name = "NetPCSearchTextbox" };
			NetPCSearchTextbox.TextChanged += NetPCSearchTextbox_TextChanged;
			NetPCSearchTextbox.PreviewKeyDown += NetPCSearchTextbox_PreviewKeyDown;
			comboboxNetPCSearchOrdering = new ComboBox { Name = "comboboxNetPCSearchOrdering" };
			comboboxNetPCSearchOrdering.SelectionChanged += comboboxNetPCSearchOrdering_SelectionChanged;
			NetPCSearchButton = new ToggleButton { Name = "NetPCSearchButton" };
			NetPCSearchButton.Click += NetPCSearchButton_Click;
			treeviewNetPC = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewNetPC" };
			AddRow(gTree, BuildSection(brNetPC, gNetPC, Row(ch06, buttonNewNetPC, buttonDeleteNetPC),
				NetPCSearchTextbox, comboboxNetPCSearchOrdering, NetPCSearchButton, null, treeviewNetPC), new GridLength(1, GridUnitType.Star));

			brAPP = new Border { Name = "brAPP" };
			ch07 = new CheckBox { Name = "ch07" };
			buttonNewAPP = new Button { Name = "buttonNewAPP" };
			buttonNewAPP.Click += buttonNewAPP_Click;
			buttonDeleteAPP = new Button { Name = "buttonDeleteAPP" };
			buttonDeleteAPP.Click += buttonDeleteAPP_Click;
			gAPP = new Grid { Name = "gAPP" };
			APPSearchTextbox = new TextBox { Name = "APPSearchTextbox" };
			APPSearchTextbox.TextChanged += APPSearchTextbox_TextChanged;
			APPSearchTextbox.PreviewKeyDown += APPSearchTextbox_PreviewKeyDown;
			comboboxAPPSearchOrdering = new ComboBox { Name = "comboboxAPPSearchOrdering" };
			comboboxAPPSearchOrdering.SelectionChanged += comboboxAPPSearchOrdering_SelectionChanged;
			APPSearchButton = new ToggleButton { Name = "APPSearchButton" };
			APPSearchButton.Click += APPSearchButton_Click;
			treeviewAPP = new VMM.Infrastructure.EnhancedTreeView { Name = "treeviewAPP" };
			AddRow(gTree, BuildSection(brAPP, gAPP, Row(ch07, buttonNewAPP, buttonDeleteAPP),
				APPSearchTextbox, comboboxAPPSearchOrdering, APPSearchButton, null, treeviewAPP), new GridLength(1, GridUnitType.Star));

			AddRow(rightGrid, gTree, new GridLength(1, GridUnitType.Star));

			stackBtn = new StackPanel { Name = "stackBtn", Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
			buttonAssign = new Button { Name = "buttonAssign" };
			buttonAssign.Click += buttonAssign_Click;
			buttonUnassign = new Button { Name = "buttonUnassign" };
			buttonUnassign.Click += buttonUnassign_Click;
			stackBtn.Children.Add(buttonAssign);
			stackBtn.Children.Add(buttonUnassign);
			AddRow(rightGrid, stackBtn, GridLength.Auto);

			MonitorLayoutView = new LayoutManagementPopupUserControlMonitorLayoutView { Name = "MonitorLayoutView" };
			AddRow(rightGrid, MonitorLayoutView, new GridLength(1, GridUnitType.Star));

			buttonSave = new Button { Name = "buttonSave" };
			buttonSave.Click += buttonSave_Click;
			buttonResetWalllayout = new Button { Name = "buttonResetWalllayout" };
			buttonResetWalllayout.Click += buttonResetWalllayout_Click;
			AddRow(rightGrid, Row(buttonSave, buttonResetWalllayout), GridLength.Auto);

			ucVideoWallCombo = new ucSpotManagementVideoWallSetting { Name = "ucVideoWallCombo" };
			AddRow(rightGrid, ucVideoWallCombo, GridLength.Auto);
			AddColumnAt(LayoutRoot, rightGrid, 2);
			#endregion

			Content = LayoutRoot;
		}

		/// <summary>
		/// Appends a row definition and places the element in that new last row. The third call on
		/// an empty grid, for example, uses row 2. An element that already has a parent panel
		/// cannot be added again; WPF throws in that case.
		/// </summary>
		private static void AddRow(Grid grid, UIElement element, GridLength height)
		{
			grid.RowDefinitions.Add(new RowDefinition { Height = height });
			Grid.SetRow(element, grid.RowDefinitions.Count - 1);
			grid.Children.Add(element);
		}

		/// <summary>
		/// Column counterpart of AddRow: each call adds a column and fills it, so columns appear
		/// left to right in call order.
		/// </summary>
		private static void AddColumn(Grid grid, UIElement element, GridLength width)
		{
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width });
			Grid.SetColumn(element, grid.ColumnDefinitions.Count - 1);
			grid.Children.Add(element);
		}

		/// <summary>
		/// Adds no column definition and relies on the grid already defining the index. LayoutRoot
		/// defines three, for indexes 0 to 2; WPF places an out-of-range index in the last column.
		/// </summary>
		private static void AddColumnAt(Grid grid, UIElement element, int column)
		{
			Grid.SetColumn(element, column);
			grid.Children.Add(element);
		}

		/// <summary>
		/// Lays out the given elements left to right in argument order, wrapping when space runs
		/// out.
		/// </summary>
		private static WrapPanel Row(params UIElement[] elements)
		{
			WrapPanel panel = new WrapPanel { Orientation = Orientation.Horizontal };
			foreach (UIElement element in elements)
				panel.Children.Add(element);
			return panel;
		}

		/// <summary>
		/// Gives the search box a fixed 170 pixels and the search button 35 pixels, with the
		/// ordering combo taking the remaining width.
		/// </summary>
		private static Grid BuildSearchRow(TextBox searchTextbox, ComboBox orderingCombobox, ToggleButton searchButton)
		{
			Grid searchRow = new Grid();
			AddColumn(searchRow, searchTextbox, new GridLength(170));
			AddColumn(searchRow, orderingCombobox, new GridLength(1, GridUnitType.Star));
			AddColumn(searchRow, searchButton, new GridLength(35));
			return searchRow;
		}

		/// <summary>
		/// The header takes section row 0 at auto height. The content grid gets the search row,
		/// then the options row only when options is not null, then the tree filling the remaining
		/// height. The content becomes section row 1. Rows are appended, so rows already in content
		/// would come first. Replaces the border's child and returns the same border.
		/// </summary>
		private static Border BuildSection(Border border, Grid content, UIElement header, TextBox searchTextbox, ComboBox orderingCombobox, ToggleButton searchButton, UIElement options, UIElement tree)
		{
			Grid section = new Grid();
			AddRow(section, header, GridLength.Auto);
			AddRow(content, BuildSearchRow(searchTextbox, orderingCombobox, searchButton), GridLength.Auto);
			if (options != null)
				AddRow(content, options, GridLength.Auto);
			AddRow(content, tree, new GridLength(1, GridUnitType.Star));
			AddRow(section, content, new GridLength(1, GridUnitType.Star));
			border.Child = section;
			return border;
		}
		#endregion
	}
}
