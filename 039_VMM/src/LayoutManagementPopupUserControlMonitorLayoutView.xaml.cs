/*
 * A WPF control that edits the monitor layout of one tile on the selected video wall, using two
 * spread grids: ucspread_WallLayout shows the wall and its selected cell, and
 * ucspread_MonitorLayout shows the tile's layout. The host must call ShowMonitorLayoutView to fill
 * the view; that call builds the working Layout in gLayout from the MonitorTile and the data
 * center, draws the grids and sets which buttons are enabled. Most buttons only raise public
 * events, so the host does the real closing, saving, importing, clearing and resetting. The save
 * and pattern buttons first open a modal dialog centred on the parent window, then pass the user's
 * choice out through an event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

using CommonLib;
using CommonLib.Channels;
using System.Windows.Media;
using VMM.Model;
using Unity;

namespace VMM
{
    public partial class LayoutManagementPopupUserControlMonitorLayoutView : UserControl
    {
        /// <summary>
        /// Resolved in the constructor only outside design mode, so it stays null in the XAML
        /// designer; every wall and layout lookup in this control goes through it.
        /// </summary>
        private readonly IDataCenter dataCenter;
        private readonly ISystemManager systemManager;
        /// <summary>
        /// Tells whether the layout being edited already exists in the data center;
        /// ShowMonitorLayoutView sets it.
        /// </summary>
        public enum NEW_EXISTED_LAYOUT
        {
            NEW_LAYOUT,
            EXISTED_LAYOUT
        }
        /// <summary>
        /// Working layout for the tile on show, built by ShowMonitorLayoutView; buttonSave_Click
        /// reads it to decide whether the save dialog's save button is enabled.
        /// </summary>
        public Layout gLayout = null;
        /// <summary>
        /// Set to NEW_LAYOUT when the tile has no layout uuid and to EXISTED_LAYOUT when its stored
        /// layout is found; if the uuid is set but no layout is found, it keeps its previous value.
        /// </summary>
        public NEW_EXISTED_LAYOUT gNewExitedLayout;
        /// <summary>
        /// Pattern of the monitor layout grid, recorded just before the pattern dialog opens.
        /// </summary>
        public LAYOUT_PATTERN gbeforeeLayoutPattern;
        /// <summary>
        /// Parameterless delegates are plain notifications; the save delegates carry the dialog's
        /// SAVE_TYPE and the pattern delegate carries the chosen pattern.
        /// </summary>
        public delegate void CloseMonitorLayoutEventHandler();
        public delegate void VisibledMonitorLayoutViewEventHandler();
        public delegate void MonitorLayoutSaveEventHandler(SAVE_TYPE SaveType);
        public delegate void IPWallMonitorLayoutSaveEventHandler(SAVE_TYPE SaveType);
        public delegate void SelectedPatternEventHandler(LAYOUT_PATTERN layoutpattern);
        public delegate void TileEventClearEventHandler();
        public delegate void DisplayMonitorLayoutEventHandler(bool btemp);
        public delegate void LoadOriginalMonitorLayoutEventHandler();
        public delegate void ImportMonitorLayoutEventHandler();
        public delegate void ResetMonitorLayoutEventHandler();
        /// <summary>
        /// Set to true once a pattern is chosen in the pattern dialog; nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool IsSelectPattern = false;
        public LayoutManagementPopupUserControlMonitorLayoutView()
        {
            InitializeComponent();

            // The Unity container is only used at runtime, so the designer can build the control
            // without resolving services.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }
        }

        public event CloseMonitorLayoutEventHandler CloseMonitorLayoutView;
        private void buttonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Raised without a null check, so a handler must be attached before the close button
            // can be used; the cancel button raises the same event.
            CloseMonitorLayoutView();
        }

        public event VisibledMonitorLayoutViewEventHandler VisibledMonitorLayoutView;
        /// <summary>
        /// Only acts when the control becomes visible and a handler is attached: the host is told
        /// first, then both grids are resized to fit.
        /// </summary>
        private void gridMonitorLayout_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if ((null != this.VisibledMonitorLayoutView) && (bool)e.NewValue)
            {
                this.VisibledMonitorLayoutView();

                ucspread_MonitorLayout.MakeWallLayoutSize(0, 0);
                ucspread_WallLayout.MakeWallLayoutSize(0, 0);
            }
        }
        /// <summary>
        /// Replaces the working layout with the given one.
        /// </summary>
        private void sendLayout(Layout layout)
        {
            gLayout = layout;
        }
        public event MonitorLayoutSaveEventHandler MonitorLayoutSave;
        public event IPWallMonitorLayoutSaveEventHandler IPWallMonitorLayoutSave;

        /// <summary>
        /// Rejects a name that is blank after trimming. Otherwise it shows the save dialog modally
        /// and, once the dialog closes, raises one of two save events with the dialog's SaveType.
        /// Nothing is raised when no VideoWall is selected.
        /// </summary>
        private void buttonSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Stops the button from keeping keyboard focus after the click; several other handlers
            // do the same.
            buttonSave.Focusable = false;
            if (textboxMonitorLayoutName.Text.Trim() == "")
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.AST_04_001, language.GetText("IDS_SVM_MSG_PLEASE_INPUT_MONITORLAYOUT_NAME"), this);
            }
            else
            {
                popupSave save = new popupSave();
                Window parentWindow = FindParentWindow(this);
                if (parentWindow != null)
                {
                    // Centres the dialog on the parent window, e.g. parent Top 100, ActualHeight
                    // 800 and dialog Height 200 give 100 + 400 - 100 = 400.
                    save.Top = parentWindow.Top + parentWindow.ActualHeight / 2 - save.Height / 2;
                    save.Left = parentWindow.Left + parentWindow.ActualWidth / 2 - save.Width / 2;
                }
                else
                {
                    save.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                // A missing working layout, or one of type NONE, leaves the dialog with only its
                // other choices.
                if (gLayout == null || gLayout.m_nLayoutType == LAYOUT_TYPE.NONE)
                    save.buttonSave.IsEnabled = false;
                else
                    save.buttonSave.IsEnabled = true;
                save.ShowDialog();
                // The wall type is read after the dialog closes: IP_2TYPE_WALL walls use the IP
                // wall save event and every other type uses MonitorLayoutSave.
                VideoWall wall = dataCenter.GetSelectedWall() as VideoWall;
                if (wall != null)
                {
                    if (!(wall.m_nWallType == WALL_TYPE.IP_2TYPE_WALL))
                    {
                        MonitorLayoutSave(save.SaveType);
                    }
                    else
                    {
                        IPWallMonitorLayoutSave(save.SaveType);
                    }
                }
            }
        }
        public event SelectedPatternEventHandler SelectedPattern;
        /// <summary>
        /// Walks up the visual tree one parent at a time until it meets a Window. It returns null
        /// when it reaches the root without finding one, for example before the control is placed
        /// in a window, and callers then fall back to centring on the screen.
        /// </summary>
        private Window FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null) return null;

            Window parentWindow = parent as Window;
            if (parentWindow != null)
            {
                return parentWindow;
            }
            else
            {
                return FindParentWindow(parent);
            }
        }
        /// <summary>
        /// Records the current pattern, then opens the pattern dialog. Which constructor is used
        /// depends on the selected wall cell: with a tile, the decoder's m_nTilePatternCap is
        /// passed, or 0 if the decoder is not found; with no tile, the parameterless one is used.
        /// Any exception is only written to debug output, so a failure leaves the view unchanged.
        /// </summary>
        private void buttonPattern_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                buttonPattern.Focusable = false;
                gbeforeeLayoutPattern = ucspread_MonitorLayout.gLayoutPattern;

                popupWindowSelectedLayout layout;
                MonitorTile monitorTile = ucspread_WallLayout.GetSelectedMonitorTileTag();

                if (monitorTile != null)
                {
                    // The tile's DecoderUuid is looked up as a decoder server channel.
                    DecoderServer decoderServer = dataCenter.SelectItem(CHANNEL_TYPE.HDECODERSERVER, monitorTile.DecoderUuid) as DecoderServer;

                    if (decoderServer != null)
                        layout = new popupWindowSelectedLayout(decoderServer.m_nTilePatternCap);
                    else
                        layout = new popupWindowSelectedLayout(0);
                }
                else
                    layout = new popupWindowSelectedLayout();

                Window parentWindow = FindParentWindow(this);
                if (parentWindow != null)
                {
                    layout.Top = parentWindow.Top + parentWindow.ActualHeight / 2 - layout.Height / 2;
                    layout.Left = parentWindow.Left + parentWindow.ActualWidth / 2 - layout.Width / 2;
                }
                else
                {
                    layout.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                layout.ShowDialog();
                LAYOUT_PATTERN layoutPattern = layout.LayoutPattern;
                // Closing the dialog without choosing a pattern raises nothing and leaves
                // IsSelectPattern unchanged.
                if (layout.IsLayoutPatternSelected)
                {
                    IsSelectPattern = true;
                    SelectedPattern(layoutPattern);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.StackTrace);
            }
        }
        /// <summary>
        /// The clear-one and clear-all events share one delegate type; each is raised only when a
        /// handler is attached.
        /// </summary>
        public event TileEventClearEventHandler TileEventClearOne;
        private void buttonCellEventClearOne_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (TileEventClearOne != null)
            {
                TileEventClearOne();
            }
        }
        public event TileEventClearEventHandler TileEventClearAll;
        private void buttonCellEventClearAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            buttonCellEventClearAll.Focusable = false;

            if (TileEventClearAll != null)
            {
                TileEventClearAll();
            }
        }
        public event DisplayMonitorLayoutEventHandler DisplayMonitorLayout;
        private void buttonMonitorLayoutDisplay_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Always passes false; ShowMonitorLayoutView also calls this handler directly, with
            // null event args.
            DisplayMonitorLayout(false);
        }
        public event LoadOriginalMonitorLayoutEventHandler LoadOriginalMonitorLayout;
        /// <summary>
        /// Cancel raises the same close event as the close button; nothing is restored here.
        /// </summary>
        private void buttonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            buttonCancel.Focusable = false;
            CloseMonitorLayoutView();
        }

        public event ImportMonitorLayoutEventHandler ImportMonitorLayout;
        private void buttonImport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            buttonImport.Focusable = false;
            ImportMonitorLayout();
        }

        public event ResetMonitorLayoutEventHandler ResetMonitorLayout;
        private void buttonResetMonitorLayout_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            buttonResetMonitorLayout.Focusable = false;
            ResetMonitorLayout();
        }

        /// <summary>
        /// Limits the name to 64 characters: on a longer value, e.g. a pasted 70-character name, it
        /// shows an alert and keeps the first 64. Setting Text raises TextChanged again, but the
        /// 64-character value passes the check, so the handler does not loop.
        /// </summary>
        private void textboxMonitorLayoutName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textboxMonitorLayoutName.Text.Length > 64)
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VMP_01_001, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                textboxMonitorLayoutName.Text = textboxMonitorLayoutName.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Applies the same 64-character limit and truncation to the description.
        /// </summary>
        private void textboxMonitorLayoutDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textboxMonitorLayoutDescription.Text.Length > 64)
            {
                CommonLib.Language language = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.VMP_01_001, language.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                textboxMonitorLayoutDescription.Text = textboxMonitorLayoutDescription.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Resizes both grids whenever the hosting grid changes size.
        /// </summary>
        private void girdMonitorLayoutView_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            ucspread_MonitorLayout.MakeWallLayoutSize(0, 0);
            ucspread_WallLayout.MakeWallLayoutSize(0, 0);
        }

        /// <summary>
        /// Fills the view for one tile. The control becomes visible first, so an early return for a
        /// missing wall or wallLayout leaves it shown but unfilled. The order of steps is: wall
        /// grid, name and description, working layout, monitor grid, then button states.
        /// ChangeButtonEnabledStatus comes after the grid is drawn because it locks or unlocks that
        /// grid's cells.
        /// </summary>
        public void ShowMonitorLayoutView(WallLayout wallLayout, MonitorTile monitorTile, CameraWallLayout cameraWalllayout, int selectedRow, int selectedColumn, MAKEMONITORTYPE makeMonitortype)
        {
            this.Visibility = System.Windows.Visibility.Visible;
            if (monitorTile.LayoutItemUuid == Guid.Empty)
                gNewExitedLayout = NEW_EXISTED_LAYOUT.NEW_LAYOUT;

            VideoWall videoWall = dataCenter.GetSelectedWall() as VideoWall;
            if (videoWall == null) return;
            if (wallLayout == null) return;
            // Only walls that are not IP_2TYPE show the wall grid; IP_2TYPE walls hide it.
            if (videoWall.m_nWallType != WALL_TYPE.IP_2TYPE_WALL)
            {
                ucspread_WallLayout.Visibility = System.Windows.Visibility.Visible;
                ucspread_WallLayout.MakeNavigatorWalllayoutSpreadTable(videoWall, cameraWalllayout);

                // A row or column of -1 means no wall cell is selected, so no cell is highlighted.
                // The indices are still stored because ChangeButtonEnabledStatus checks them.
                if ((selectedRow > -1) && (selectedColumn > -1))
                {
                    ucspread_WallLayout.CellSelection(selectedRow, selectedColumn);
                    ucspread_WallLayout.m_fpSpreadWall.Sheets[0].Cells[selectedRow, selectedColumn].Locked = monitorTile.bCellLocked;
                    ucspread_WallLayout.SetMonitorTileTag(selectedRow, selectedColumn, monitorTile);
                }
                ucspread_WallLayout.iSelectedRow = selectedRow;
                ucspread_WallLayout.iSelectedColumn = selectedColumn;
            }
            else
            {
                ucspread_WallLayout.Visibility = System.Windows.Visibility.Hidden;
            }

            textboxMonitorLayoutName.Text = monitorTile.strMLName;

            // Starts from an empty Layout. When the stored layout is found, clone refers to the
            // returned object itself, so the assignments below change that object rather than a
            // copy.
            Layout clone = new Layout();
            if (monitorTile.LayoutItemUuid != Guid.Empty)
            {
                Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, monitorTile.LayoutItemUuid) as Layout;
                if (layout != null)
                {
                    clone = layout;
                    gNewExitedLayout = NEW_EXISTED_LAYOUT.EXISTED_LAYOUT;
                    textboxMonitorLayoutDescription.Text = clone.Description;
                }
                else
                {
                    textboxMonitorLayoutDescription.Text = "";
                }
            }
            else
            {
                textboxMonitorLayoutDescription.Text = "";
            }

            //현재 모니터 레이아웃의 화면 모드, 화면분할 모드를 Layout 클래스에 넣는다.
            clone.m_nScreenMode = monitorTile.nScreenMode;
            clone.m_nPattern = monitorTile.nLayoutPattern;

            // A tile with an empty name gets a default pattern from its decoder type, 1x1 for HD
            // and 5x5 for AD, written to both the layout and the tile.
            if (monitorTile.nDecoderType == DECODER_TYPE.HD && monitorTile.strMLName == "")
            {
                clone.m_nPattern = LAYOUT_PATTERN.MATRIX1x1;
                monitorTile.nLayoutPattern = LAYOUT_PATTERN.MATRIX1x1;
            }
            else if (monitorTile.nDecoderType == DECODER_TYPE.AD && monitorTile.strMLName == "")
            {
                clone.m_nPattern = LAYOUT_PATTERN.MATRIX5x5;
                monitorTile.nLayoutPattern = LAYOUT_PATTERN.MATRIX5x5;
            }
            clone.m_nLayoutType = monitorTile.nLayoutType;

            // For CUSTOM layouts the tile's camera uuids are copied into the layout's existing
            // array from index 0, so that array must be at least as long. Other types share the
            // stored layout's array reference instead.
            if (clone.m_nLayoutType == LAYOUT_TYPE.CUSTOM)
            {
                monitorTile.layoutCameraGroup.m_arrCamUuid.CopyTo(clone.m_arrCamUuid, 0);
            }
            else
            {
                Layout layout = (Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, monitorTile.LayoutItemUuid);
                if (layout != null)
                {
                    clone.m_arrCamUuid = layout.m_arrCamUuid;
                    layout = null;
                }
            }
            // The grid's pattern is set before the grid is drawn, so it is built with the tile's
            // pattern.
            ucspread_MonitorLayout.gLayoutPattern = monitorTile.nLayoutPattern;
            gLayout = clone;
            gLayout.m_nPattern = monitorTile.nLayoutPattern;
            // A cell double-click draws the working layout and, for walls that are not IP_2TYPE
            // and are in VIDEOWALL mode, also triggers the display action. NEWBUTTON draws an
            // empty grid, and any other type draws nothing.
            if (makeMonitortype == MAKEMONITORTYPE.CELLDOUBLECLICK)
            {
                ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(clone);

                if (videoWall.m_nWallType != WALL_TYPE.IP_2TYPE_WALL && videoWall.m_LastWallModeType == WALLMODE.VIDEOWALL)
                {
                    buttonMonitorLayoutDisplay_Click(this, null);
                }
            }
            else if (makeMonitortype == MAKEMONITORTYPE.NEWBUTTON)
            {
                ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(null);
            }
            ChangeButtonEnabledStatus(monitorTile);
            gLayout = clone;
        }
        public void ShowIPWallMonitorLayoutView(WallLayout wallLayout, TARGETSOURCEINFO targetSourceInfo, LAYOUT_TYPE nLayoutType, MAKEMONITORTYPE makeMonitortype)
        {

        }
        /// <summary>
        /// Disables every button when the tile is not an encoder device, is locked, uses 4- or
        /// 9-division screen mode, or is a popup, virtual or backup item. Otherwise it enables them
        /// all, but turns the pattern button off when the stored layout uses 4- or 9-division mode.
        /// Finally, the pattern button is turned back on whenever no wall cell is selected. For
        /// example, a locked tile with row -1 ends with only the pattern button enabled.
        /// </summary>
        public void ChangeButtonEnabledStatus(MonitorTile monitorTile)
        {
            if (monitorTile.nDeviceType != SVM_DEVICE_TYPE.ENCODER ||
                monitorTile.bCellLocked ||
                monitorTile.nScreenMode == SCREEN_MODE.SCREEN_MODE_4DIVISION ||
                monitorTile.nScreenMode == SCREEN_MODE.SCREEN_MODE_9DIVISION ||
                monitorTile.nItemType == MONITOR_ITEM_TYPE.POPUP ||
                monitorTile.nItemType == MONITOR_ITEM_TYPE.VIRTUAL ||
                monitorTile.nItemType == MONITOR_ITEM_TYPE.BACKUP)
            {
                ChangeAllButtonStatus(false, monitorTile);
            }

            else
            {
                ChangeAllButtonStatus(true, monitorTile);

                Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, monitorTile.LayoutItemUuid) as Layout;
                if (layout != null)
                {
                    if (layout.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_4DIVISION || (layout.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_9DIVISION))
                    {
                        buttonPattern.IsEnabled = false;
                    }
                }
            }

            if (ucspread_WallLayout.iSelectedRow < 0 || ucspread_WallLayout.iSelectedColumn < 0)
            {
                buttonPattern.IsEnabled = true;
            }
        }
        /// <summary>
        /// Sets the seven action buttons together. A tile in 4- or 9-division mode always keeps
        /// display, import and reset enabled. Each existing cell of the monitor layout grid is then
        /// locked when disabling and unlocked when enabling.
        /// </summary>
        public void ChangeAllButtonStatus(bool bIsEnabled, MonitorTile monitorTile = null)
        {
            buttonMonitorLayoutDisplay.IsEnabled = bIsEnabled;
            buttonCellEventClearOne.IsEnabled = bIsEnabled;
            buttonCellEventClearAll.IsEnabled = bIsEnabled;
            buttonImport.IsEnabled = bIsEnabled;
            buttonPattern.IsEnabled = bIsEnabled;
            buttonResetMonitorLayout.IsEnabled = bIsEnabled;
            buttonSave.IsEnabled = bIsEnabled;

            if (monitorTile != null && (monitorTile.nScreenMode == SCREEN_MODE.SCREEN_MODE_4DIVISION || monitorTile.nScreenMode == SCREEN_MODE.SCREEN_MODE_9DIVISION))
            {
                buttonMonitorLayoutDisplay.IsEnabled = true;
                buttonImport.IsEnabled = true;
                buttonResetMonitorLayout.IsEnabled = true;
            }

            // The loops stop at g_nMLRow and g_nMLCol, but each index is also checked against the
            // sheet's real row and column counts, and empty cells are skipped.
            for (int i = 0; i < ucspread_MonitorLayout.g_nMLRow; i++)
            {
                for (int j = 0; j < ucspread_MonitorLayout.g_nMLCol; j++)
                {
                    if ((i < ucspread_MonitorLayout.m_fpSpreadWall.Sheets[0].RowCount) &&
                        (j < ucspread_MonitorLayout.m_fpSpreadWall.Sheets[0].ColumnCount))
                    {
                        if (!((null == ucspread_MonitorLayout.m_fpSpreadWall.Sheets[0].Cells.Get(i, j))))
                        {
                            ucspread_MonitorLayout.m_fpSpreadWall.Sheets[0].Cells[i, j].Locked = !bIsEnabled;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans every cell of the monitor layout grid and clears each tile showing the given
        /// camera, so a camera placed in several cells is removed from all of them. Each changed
        /// tile is written back as the cell tag and its text is refreshed.
        /// </summary>
        public void UnassignDeletedCamera(Guid cameraUuid)
        {
            for (int i = 0; i < ucspread_MonitorLayout.RowCount; i++)
            {
                for (int j = 0; j < ucspread_MonitorLayout.ColumnCount; j++)
                {
                    MLTile mlTile = ucspread_MonitorLayout.GetMLTileTag(i, j);

                    if (mlTile != null)
                    {
                        if (mlTile.CamUuid == cameraUuid)
                        {
                            mlTile.CamUuid = Guid.Empty;
                            mlTile.strCameraName = string.Empty;
                            mlTile.strDeviceName = string.Empty;
                            mlTile.strIPPort = string.Empty;

                            ucspread_MonitorLayout.SetMLTileTag(i, j, mlTile);
                            ucspread_MonitorLayout.SetCellText(SPREAD_TYPE.MOITORLAYOUT_SPREAD, i, j, mlTile);
                        }
                    }
                }
            }
        }
    }
}
