/*
 * Drives the IP wall canvas and the monitor-layout popup of the layout management screen. Window
 * items on ucipwallsheet report clicks, mouse-ups, resizes, minimize, maximize, restore and close
 * through SetWindowStatus, which converts the window's UI geometry to the wall's resolution before
 * calling systemManager.SVMC_SetIPWallWindow. Minimize, close and restore send their report before
 * changing the canvas, while click and maximize change the canvas first. The remaining code serves
 * the monitor-layout popup: resetting or importing a monitor layout into its spread, reassigning a
 * wall cell's source index from a combo box, and sending tile event clear requests. Most paths
 * read shared state set elsewhere in the class, chiefly ucSelectedWallDevice,
 * selectedWallLayoutNodeItem and the selected cells of the spreads, and the services the
 * constructor resolves.
 */
namespace VMM
{
    using CommonLib;
    using CommonLib.Channels;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;
    using Infrastructure;
    using LogLib;
    using Unity;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using VMM.Common;
    using VMM.Model;
    using WinFormBasedCustomControl;

    public partial class LayoutManagement : UserControl, IComponentConnector
    {
        private Guid SelectedWLUuid = Guid.Empty;
        private LayoutManagementPopupUserControlSelectLayout selectLayout = null;
        private popupNewWallLayout newWallLayoutpopup = null;

        /// <summary>
        /// Set to null each time a monitor import is requested, so it holds this empty object only
        /// until the first import.
        /// </summary>
        private LastMonitorInfo importLastMonitorInfo = new LastMonitorInfo();
        private LastWallStatus importLastWallStatus = new LastWallStatus();
        private Layout gbeforeOnpatternLayout = new Layout();
        /// <summary>
        /// Turned off just before a monitor import request is sent.
        /// </summary>
        private bool bOnePatternMode = false;
        private bool binitspread = false;
        private bool m_bIsVisible = false;
        private bool m_bIsNewMLEditing = false;
        private bool bmyClick = false;
        private Guid m_LastWLUuid = Guid.Empty;

        private int nbeforeSelectedNaviRow = -1;
        private int nbeforeSelectedNaviCol = -1;
        private Dictionary<ulong, TARGETSOURCEINFO> g_dicHandleTargetSourceInfo = new Dictionary<ulong, TARGETSOURCEINFO>();
        private List<TARGETSOURCEINFO> g_dicTargetSourceInfo = new List<TARGETSOURCEINFO>();
        public DRAG_TYPE CurrentDragObject = DRAG_TYPE.NONE;
        private TARGETSOURCEINFO gSelectedTargetSourceInfo = new TARGETSOURCEINFO();
        /// <summary>
        /// The window item clicked most recently on the IP wall canvas; replaced on every click
        /// whose Tag carries a window unit.
        /// </summary>
        private TARGETSOURCEINFO gSelectedWindowTargetSourceInfo = new TARGETSOURCEINFO();
        private popupAPP popupNewAPP = null;

        /// <summary>
        /// One slot per screen tile, sized by MAX_SCREEN_TILE_NUM.
        /// </summary>
        private uint[] draggedCamerasUIDList = new uint[CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM];
        private Dictionary<Guid, EnhancedTreeViewItem> layoutDictionary = new Dictionary<Guid, EnhancedTreeViewItem>();
        public Dictionary<Guid, UnitModel> _tempDictionary = new Dictionary<Guid, UnitModel>();
        public Dictionary<Guid, UnitModel> _siteDictionary = new Dictionary<Guid, UnitModel>();
        public Dictionary<UnitModel, UnitModel> _cameraToDevice = new Dictionary<UnitModel, UnitModel>();
        public Dictionary<Guid, UnitModel> _allCameraDictionary = new Dictionary<Guid, UnitModel>();
        public Dictionary<UnitModel, List<UnitModel>> _siteToDevices = new Dictionary<UnitModel, List<UnitModel>>();

        #region for layout management search sort
        bool WallLayouListorderWay = false;
        #endregion

        #region :: Wall Layout Search Sort, Refresh TreeView ::
        /// <summary>
        /// Created on the first read and reused afterwards, so every binding that reads this
        /// property gets the same command instance.
        /// </summary>
        public ICommand TreeViewSearchCommand
        {
            get
            {
                if (_treeViewSearchCommand == null)
                    _treeViewSearchCommand = new DelegateCommand(() => OnSearchCommand());
                return _treeViewSearchCommand;
            }
        }
        /// <summary>
        /// Sends one search command to whichever search box holds keyboard focus. The checks run in
        /// a fixed order and the first focused box wins; if none of the listed boxes has focus, the
        /// command does nothing. Only the monitor-layout and camera searches are handed their box
        /// text here.
        /// </summary>
        private void OnSearchCommand()
        {
            if (wallayoutSearchTextbox.IsKeyboardFocusWithin)
            {
                WallLayoutSearchSort();
            }
            else if (monitorlayoutSearchTextbox.IsKeyboardFocusWithin)
            {
                RefreshLayoutTreeView(monitorlayoutSearchTextbox.Text);
            }
            else if (cameraSearchTextbox.IsKeyboardFocusWithin)
            {
                SearchCameraTreeFiltering(cameraSearchTextbox.Text);
            }
            else if (mseqSearchTextbox.IsKeyboardFocusWithin)
            {
                SearchMSeq();
            }
            else if (monitorSpotSearchTextbox.IsKeyboardFocusWithin)
            {
                SearchMonitorSpot();
            }
            else if (tileSpotSearchTextbox.IsKeyboardFocusWithin)
            {
                SearchTileSpot();
            }
            else if (NetPCSearchTextbox.IsKeyboardFocusWithin)
            {
                SearchNetPC();
            }
            else if (APPSearchTextbox.IsKeyboardFocusWithin)
            {
                SearchAPP();
            }
        }
        #endregion

        public LayoutManagement()
        {
            this.InitializeComponent();

            // Services are resolved from the Unity container only at run time. In the designer,
            // dataCenter and systemManager stay unassigned, so handlers that use them cannot run
            // there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.dataCenter = App.UnityContainer.Resolve<IDataCenter>();
                this.systemManager = App.UnityContainer.Resolve<ISystemManager>();
            }

            MonitorLayoutView.Visibility = Visibility.Hidden;

            // Events raised by the wall-layout spread (double clicks, camera drops, merges,
            // unmerges, monitor item drops and exchanges) are handled by methods of this class.
            this.ucspread.CellDoubleClick += new ucSpreadSheet.fpSpreadCellEventHandler(this.ucspread_CellDoubleClick);
            this.ucspread.AddCameraGroupMonitorLayout += new ucSpreadSheet.AddCameraGroupMonitorLayoutEventHandler(ucspread_AddCameraGroupMonitorLayout);
            this.ucspread.CameratoWallLayoutDrop += new ucSpreadSheet.CameratoWallLayouEventHandler(this.ucspread_CameratoWallLayoutDrop);
            ucspread.WallLayoutCellMerged += new ucSpreadSheet.fpSpreadCellMergedEventHandler(this.ucspread_WallLayoutCellMerged);
            ucspread.WallLayoutCellUnmerged += new ucSpreadSheet.fpSpreadCellEventHandler(this.ucspread_WallLayoutCellUnmerged);
            ucspread.WallLayout_MonitorItemListToWLDragDrop += new ucSpreadSheet.fpSpreadCellEventHandler(this.ucspread_WallLayout_MonitorItemListtoWLDragDrop);
            ucspread.WallLayout_MonitorItemAssign += new ucSpreadSheet.fpSpreadCellAssignedEventHandler(this.ucspread_WallLayout_MonitorItemAssign);
            ucspread.WallLayoutCellExchanged += new ucSpreadSheet.fpSpreadCellExchangeEventHandler(this.ucspread_WallLayoutCellExchanged);

            // Events from the popup and from its two spreads are routed back here, so the popup
            // acts on this control's state.
            MonitorLayoutView.CloseMonitorLayoutView += new LayoutManagementPopupUserControlMonitorLayoutView.CloseMonitorLayoutEventHandler(this.MonitorLayoutView_CloseMonitorLayoutView);
            MonitorLayoutView.MonitorLayoutSave += new LayoutManagementPopupUserControlMonitorLayoutView.MonitorLayoutSaveEventHandler(this.MonitorLayoutView_MonitorLayoutSave);
            MonitorLayoutView.SelectedPattern += new LayoutManagementPopupUserControlMonitorLayoutView.SelectedPatternEventHandler(this.MonitorLayoutView_SelectedPattern);
            MonitorLayoutView.ucspread_MonitorLayout.CameratoMonitorLayoutDrop += new ucSpreadSheet.CameratoMonitorLayouEventHandler(this.ucspread_MonitorLayout_CameratoMonitorLayoutDrop);
            MonitorLayoutView.ucspread_MonitorLayout.CheckCellLock += new ucSpreadSheet.CheckCellLockEventHandler(this.ucspread_MonitorLayout_CheckCellLock);
            MonitorLayoutView.DisplayMonitorLayout += new LayoutManagementPopupUserControlMonitorLayoutView.DisplayMonitorLayoutEventHandler(this.MonitorLayoutView_DisplayMonitorLayout);
            MonitorLayoutView.ucspread_WallLayout.WallLayoutCellClick += new ucSpreadSheet.WallLayoutCellClickEventHandler(this.ucspread_WallLayout_WallLayoutCellClick);
            MonitorLayoutView.ucspread_MonitorLayout.MonitorLayoutCellClick += new ucSpreadSheet.MonitorLayoutCellClickEventHandler(this.ucspread_MonitorLayout_MonitorLayoutCellClick);
            MonitorLayoutView.ucspread_MonitorLayout.CellDoubleClick += new ucSpreadSheet.fpSpreadCellEventHandler(this.ucspread_MonitorLayout_CellDoubleClick);
            MonitorLayoutView.LoadOriginalMonitorLayout += new LayoutManagementPopupUserControlMonitorLayoutView.LoadOriginalMonitorLayoutEventHandler(this.MonitorLayoutView_LoadOriginalMonitorLayout);
            MonitorLayoutView.ImportMonitorLayout += new LayoutManagementPopupUserControlMonitorLayoutView.ImportMonitorLayoutEventHandler(this.MonitorLayoutView_ImportMonitorLayout);
            MonitorLayoutView.TileEventClearOne += new LayoutManagementPopupUserControlMonitorLayoutView.TileEventClearEventHandler(this.MonitorLayoutView_TileEventClearOne);
            MonitorLayoutView.TileEventClearAll += new LayoutManagementPopupUserControlMonitorLayoutView.TileEventClearEventHandler(this.MonitorLayoutView_TileEventClearAll);
            MonitorLayoutView.ResetMonitorLayout += new LayoutManagementPopupUserControlMonitorLayoutView.ResetMonitorLayoutEventHandler(this.MonitorLayoutView_ResetMonitorLayout);
            ucspread.WallLayoutCellClick += new ucSpreadSheet.WallLayoutCellClickEventHandler(this.ucspread_WallLayoutCellClick);
            ucspread.InitSpread += new ucSpreadSheet.InitSpreadEventHandler(this.ucspread_InitSpread);
            this.comboboxSourceNumber.SelectionChanged += new SelectionChangedEventHandler(this.comboboxSourceNumber_SelectionChanged);
            // Selecting a wall layout raises WallLayoutSelectChanged, which UpdateSpreadSheet
            // handles.
            WallLayoutSelectChanged += new WallLayouSelectEventHandler(UpdateSpreadSheet);

            // Window items on the IP wall canvas raise these events. The handlers below read the
            // TARGETSOURCEINFO either from the window's Tag or directly from the sender.
            ucipwallsheet.OnWindowItemDragDrop += new FormManagementView.WindowItemDragDrop(ucipwallsheet_OnWindowItemDragDrop);
            ucipwallsheet.OnWindowItemMinimizeButtonClick += new FormManagementView.WindowItemMinimizeButtonClick(ucipwallsheet_OnWindowItemMinimizeButtonClick);
            ucipwallsheet.OnWindowItemMaximizeButtonClick += new FormManagementView.WindowItemMaximizeButtonClick(ucipwallsheet_OnWindowItemMaximizeButtonClick);
            ucipwallsheet.OnWindowItemCloseButtonClick += new FormManagementView.WindowItemCloseButtonClick(ucipwallsheet_OnWindowItemCloseButtonClick);
            this.ucipwallsheet.DragDrop += new System.Windows.Forms.DragEventHandler(ucipwallsheet_DragDrop);

            this.textblockMonitorLayoutName.Text = string.Empty;

            ucipwallsheet.OnWindowItemMove -= new FormManagementView.WindowItemMove(ucipwallsheet_OnWindowItemMove);
            ucipwallsheet.OnWindowItemRestore += new FormManagementView.WindowItemRestore(ucipwallsheet_OnWindowItemRestore);
            ucipwallsheet.OnWindowItemResize += new FormManagementView.WindowItemResize(ucipwallsheet_OnWindowItemResize);
            ucipwallsheet.OnWindowItemMouseUp += new FormManagementView.WindowItemMouseUp(ucipwallsheet_OnWindowItemMouseUp);
            ucipwallsheet.OnWindowItemOnWndDragDrop += new FormManagementView.WindowItemOnWndDragDrop(ucipwallsheet_OnWindowItemOnWndDragDrop);

            MonitorLayoutView.IPWallMonitorLayoutSave += new LayoutManagementPopupUserControlMonitorLayoutView.IPWallMonitorLayoutSaveEventHandler(MonitorLayoutView_IPWallMonitorLayoutSave);
            ucipwallsheet.OnWindowItemDoubleClick += new FormManagementView.WindowItemDoubleClick(ucipwallsheet_OnWindowItemDoubleClick);
            ucipwallsheet.OnWindowItemClick += new FormManagementView.WindowItemClick(ucipwallsheet_OnWindowItemClick);

            // The canvas's sticky-window behaviour follows the application-wide setting.
            ucipwallsheet.SetStickyWindow(App.GetUseStickyWindow());

            // Makes this control the binding source for its own properties, such as
            // TreeViewSearchCommand.
            this.DataContext = this;
            
            #region Set SearchButton - Beta source Backup //Set PopupSerachButton default setting
            // The six search toggle buttons listed here start out checked.
            this.wallLayoutSearchButton.IsChecked = true;
            this.layoutSearchButton.IsChecked = true;
            this.cameraSearchButton.IsChecked = true;
            this.mseqSearchButton.IsChecked = true;
            this.monitorSpotSearchButton.IsChecked = true;
            this.tileSpotSearchButton.IsChecked = true;
            #endregion
        }

        private void ucipwallsheet_OnWindowItemOnWndDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        /// <summary>
        /// The sender is the window container, and its Tag holds the TARGETSOURCEINFO. The clicked
        /// window gets z-order 0, becomes gSelectedWindowTargetSourceInfo and is raised on the
        /// canvas. Only then is the z-layer change sent, so the canvas already shows the new order
        /// when the request goes out. Clicks on a container without a window unit are ignored.
        /// </summary>
        private void ucipwallsheet_OnWindowItemClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            CommonLib.TARGETSOURCEINFO targetSourceInfo = (((WinFormBasedCustomControl.UC_BaseContainer)sender).Tag) as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                targetSourceInfo.WinUnit.nzOrder = 0;
                gSelectedWindowTargetSourceInfo = targetSourceInfo;
                this.ucipwallsheet.SetWindowTop(targetSourceInfo.WinUnit);
                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.nSourceType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_ZLAYER, targetSourceInfo.nMonitorItemType, targetSourceInfo.nlstCamUID);
                }
            }
        }

        private void ucipwallsheet_OnWindowItemDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Here the sender itself is the TARGETSOURCEINFO, not a control. The window's current
        /// geometry is sent with the TARGET_ACTION_CHANGE_WVI action and a DRAG_TYPE.NONE item.
        /// </summary>
        private void ucipwallsheet_OnWindowItemMouseUp(object sender, EventArgs e)
        {
            CommonLib.TARGETSOURCEINFO targetSourceInfo = (sender) as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.WinUnit.nWinUnitType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WVI, DRAG_TYPE.NONE, null);
                }
            }
        }

        /// <summary>
        /// A maximized form returns early, because the maximize handler sends the full-view
        /// geometry itself. Otherwise the window unit from the Tag is sent with
        /// TARGET_ACTION_CHANGE_WVI.
        /// </summary>
        private void ucipwallsheet_OnWindowItemResize(object sender, System.EventArgs e)
        {
            WinFormBasedCustomControl.CustomForm form = (sender) as WinFormBasedCustomControl.CustomForm;
            if (form == null
                || form.WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                return;
            }

            CommonLib.TARGETSOURCEINFO targetSourceInfo = (((System.Windows.Forms.Control)sender).Tag) as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.WinUnit.nWinUnitType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WVI, targetSourceInfo.nMonitorItemType, targetSourceInfo.nlstCamUID);
                }
            }
        }

        /// <summary>
        /// The sender is the TARGETSOURCEINFO. The TARGET_ACTION_CHANGE_WS report goes out first,
        /// then the canvas restores the window and UpdateItemWindow runs on it. A missing window
        /// unit stops the handler before anything is sent or changed.
        /// </summary>
        private void ucipwallsheet_OnWindowItemRestore(object sender, System.EventArgs e)
        {
            CommonLib.TARGETSOURCEINFO targetSourceInfo = (sender) as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo == null || targetSourceInfo.WinUnit == null) { return; }

            {
                SetWindowStatus(targetSourceInfo, targetSourceInfo.WinUnit.nWinUnitType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WS, DRAG_TYPE.NONE, null);
            }

            this.ucipwallsheet.RestoreWindow(targetSourceInfo);

            UpdateItemWindow(targetSourceInfo);
        }

        /// <summary>
        /// Sends the same report as the mouse-up handler: the window's geometry with
        /// TARGET_ACTION_CHANGE_WVI and no item.
        /// </summary>
        private void ucipwallsheet_OnWindowItemMove(object sender, System.EventArgs e)
        {
            CommonLib.TARGETSOURCEINFO targetSourceInfo = (sender) as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.WinUnit.nWinUnitType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WVI, DRAG_TYPE.NONE, null);
                }
            }
        }

        private void ucipwallsheet_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        private void ucipwallsheet_OnWindowItemDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        /// <summary>
        /// Returns the RequestObj carried by a WinForms drag, or null when the data offers no
        /// RequestObj format. The payload sits two wrappers deep: each step uses reflection to read
        /// a private instance field named innerData, and the inner value is expected to be a WPF
        /// DataObject holding the RequestObj. If either field is absent, GetField returns null and
        /// the GetValue call that follows throws.
        /// </summary>
        private CommonLib.RequestObj GetDraggedData(System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(CommonLib.RequestObj)))
            {
                CommonLib.RequestObj ResuestOBJ = null;

                System.Reflection.FieldInfo fi =
                e.Data.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);

                object innerData = fi.GetValue(e.Data);

                //inner DataStore
                fi = innerData.GetType().GetField("innerData", BindingFlags.Instance | BindingFlags.NonPublic);
                DataObject data = fi.GetValue(innerData) as DataObject;
                ResuestOBJ = (CommonLib.RequestObj)data.GetData(typeof(CommonLib.RequestObj));
                return ResuestOBJ;
            }

            return null;
        }
        /// <summary>
        /// Reports TARGET_ACTION_CHANGE_WMIN before the canvas minimizes the window. Nothing
        /// happens without a window unit.
        /// </summary>
        private void ucipwallsheet_OnWindowItemMinimizeButtonClick(object sender, System.EventArgs e)
        {
            CommonLib.TARGETSOURCEINFO targetSourceInfo = ((System.Windows.Forms.Control)sender).Tag as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.WinUnit.nWinUnitType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WMIN, DRAG_TYPE.NONE, null);
                }
                this.ucipwallsheet.SetWindowMinimize(targetSourceInfo);
            }
        }

        /// <summary>
        /// Toggles the window through SetWindowMaximize, then stores the resulting geometry in the
        /// window unit. It sends that geometry twice, first with TARGET_ACTION_CHANGE_WVI and then
        /// with TARGET_ACTION_CHANGE_WS. Senders that are not a CustomForm are ignored.
        /// </summary>
        private void ucipwallsheet_OnWindowItemMaximizeButtonClick(object sender, System.EventArgs e)
        {
            WinFormBasedCustomControl.CustomForm form = (sender) as WinFormBasedCustomControl.CustomForm;

            if (form == null)
            {
                return;
            }

            CommonLib.TARGETSOURCEINFO targetSourceInfo = (form.Tag) as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                this.ucipwallsheet.SetWindowMaximize(targetSourceInfo);
            }

            // Reset View Size 
            targetSourceInfo = (((System.Windows.Forms.Control)sender).Tag) as CommonLib.TARGETSOURCEINFO;
            // The Tag is read again from the same form, after the state change.
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                // When maximized, the unit spans the whole canvas view: a 1600 x 900 view gives 0,
                // 0, 1600, 900 in UI units. Otherwise the form's own left, top, width and height
                // are kept. SetWindowStatus converts either set to wall resolution.
                if (form.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                {
                    targetSourceInfo.WinUnit.nX = 0;
                    targetSourceInfo.WinUnit.nY = 0;
                    targetSourceInfo.WinUnit.nWidth = (uint)this.ucipwallsheet.ViewSize.Width;
                    targetSourceInfo.WinUnit.nHeight = (uint)this.ucipwallsheet.ViewSize.Height;
                }
                else
                {
                    targetSourceInfo.WinUnit.nX = form.Left;
                    targetSourceInfo.WinUnit.nY = form.Top;
                    targetSourceInfo.WinUnit.nWidth = (uint)form.Width;
                    targetSourceInfo.WinUnit.nHeight = (uint)form.Height;
                }

                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.nSourceType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WVI, targetSourceInfo.nMonitorItemType, targetSourceInfo.nlstCamUID);
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.nSourceType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WS, targetSourceInfo.nMonitorItemType, targetSourceInfo.nlstCamUID);
                }
            }
        }

        /// <summary>
        /// Reports TARGET_ACTION_CHANGE_WC before the canvas closes the window.
        /// </summary>
        private void ucipwallsheet_OnWindowItemCloseButtonClick(object sender, System.EventArgs e)
        {
            CommonLib.TARGETSOURCEINFO targetSourceInfo = ((System.Windows.Forms.Control)sender).Tag as CommonLib.TARGETSOURCEINFO;
            if (targetSourceInfo != null && targetSourceInfo.WinUnit != null)
            {
                {
                    SetWindowStatus(targetSourceInfo, targetSourceInfo.WinUnit.nWinUnitType, TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WC, DRAG_TYPE.NONE, null);
                }
                this.ucipwallsheet.SetWindowClose(targetSourceInfo);
            }
        }

        /// <summary>
        /// The drag type and camera UID list are not forwarded. This overload always sends
        /// MONITOR_ITEM_TYPE.NONE and a null Guid list, whatever the caller passes.
        /// </summary>
        private void SetWindowStatus(TARGETSOURCEINFO targetSourceInfo, WIN_UNIT_TYPE nWinUnitType, TARGET_ACTION_TYPE nTargetActionType, DRAG_TYPE nDraggedTreeItemType, uint[] nlstCamera)
        {
            // a window change that carries no item of its own (move, resize, close, ...)
            SetWindowStatus(targetSourceInfo, nWinUnitType, nTargetActionType, MONITOR_ITEM_TYPE.NONE, (Guid[])null);
        }

        /// <summary>
        /// Builds a VmgIPWallItemInfo from the window unit and sends it to the selected wall
        /// device. Nothing is sent when no wall device is selected or the target is null.
        /// targetSourceInfo.WinUnit is not checked here, and every caller in this file checks it
        /// before calling.
        /// </summary>
        private void SetWindowStatus(TARGETSOURCEINFO targetSourceInfo, WIN_UNIT_TYPE nWinUnitType, TARGET_ACTION_TYPE nTargetActionType, MONITOR_ITEM_TYPE nDraggedTreeItemType, Guid[] nlstCamera)
        {
            // The window's place is sent in the wall's own resolution, as the VMD reports it back.
            if (ucSelectedWallDevice == null || targetSourceInfo == null) return;
            VmgIPWallItemInfo info = new VmgIPWallItemInfo();
            // The fields below are set on the result of WinUnit.Copy(), and the window type is
            // replaced by the caller's value.
            info.m_TargetWinUnit = targetSourceInfo.WinUnit.Copy();
            info.m_TargetWinUnit.nWinUnitType = nWinUnitType;
            // X and width go through the X conversion, and Y and height through the Y conversion.
            // Width and height are cast from uint to int for the conversion and back to uint for
            // the message.
            info.m_TargetWinUnit.nX = (int)ConvertSizeX_UItoOriginal(targetSourceInfo.WinUnit.nX);
            info.m_TargetWinUnit.nY = (int)ConvertSizeY_UItoOriginal(targetSourceInfo.WinUnit.nY);
            info.m_TargetWinUnit.nWidth = (uint)ConvertSizeX_UItoOriginal((int)targetSourceInfo.WinUnit.nWidth);
            info.m_TargetWinUnit.nHeight = (uint)ConvertSizeY_UItoOriginal((int)targetSourceInfo.WinUnit.nHeight);
            info.m_nTargetActionType = nTargetActionType;
            // The request is addressed by the wall device's parent Uuid together with its own
            // Uuid.
            systemManager.SVMC_SetIPWallWindow(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, info, nDraggedTreeItemType, nlstCamera);
        }

        /// <summary>
        /// Rebuilds the popup's monitor-layout spread from the stored layout of the tile selected
        /// in the popup's wall-layout spread. With no tile selected, an empty Layout is used.
        /// </summary>
        private void MonitorLayoutView_ResetMonitorLayout()
        {
            MonitorTile monitorTile = this.MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();

            Layout gLayout = new Layout();

            if (monitorTile != null)
            {
                // The stored monitor layout is looked up by the tile's LayoutItemUuid, falling
                // back to the tile's own layoutCameraGroup.
                gLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT, monitorTile.LayoutItemUuid) as CommonLib.Channels.Layout;
                if (gLayout == null)
                {
                    //if selected monitor tile exist maked by recovery ML (monitor layout status report in here)
                    gLayout = monitorTile.layoutCameraGroup;
                }
            }

            // The popup's working layout takes the new pattern, bMonitorchangedMode is cleared,
            // and the popup is redisplayed with false.
            MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(gLayout);
            MonitorLayoutView.gLayout.m_nPattern = gLayout.m_nPattern;
            ucspread.bMonitorchangedMode = false;
            this.MonitorLayoutView_DisplayMonitorLayout(false);
        }

        /// <summary>
        /// Assigns the source chosen in comboboxSourceNumber to the wall cell selected in ucspread.
        /// Nothing happens without a selected tile or a selected item.
        /// </summary>
        private void comboboxSourceNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonitorTile SelectedMonitorTileInfo = ucspread.GetSelectedMonitorTileTag();

            if (SelectedMonitorTileInfo == null)
                return;

            if (comboboxSourceNumber.SelectedItem != null)
            {
                // Saved so the cell that held this source before can be refreshed at the end.
                uint nOldSourceIndex = SelectedMonitorTileInfo.nSourceIndex;
                uint nSourceIndex = 0;
                string strSelectedItem = comboboxSourceNumber.SelectedItem.ToString();
                // The item text is cut at the first '.' and the first part is parsed as a uint, so
                // "3.Camera" gives source index 3. If that equals the tile's current index the
                // method returns. If parsing fails, the tile keeps its index but the cell is still
                // rebuilt below.
                string[] strSelectedItemArray = strSelectedItem.Split('.');
                if (strSelectedItemArray.Length > 0)
                {
                    strSelectedItem = strSelectedItemArray[0];
                }

                if (strSelectedItem != "" && uint.TryParse(strSelectedItem, out nSourceIndex))
                {
                    if (SelectedMonitorTileInfo.nSourceIndex == nSourceIndex)
                    {
                        return;
                    }
                    else
                        SelectedMonitorTileInfo.nSourceIndex = nSourceIndex;
                }
                MonitorTile newMonitorTile = new MonitorTile();

                // The cell is rebuilt only when dicSourceMTile has entries. The new tile copies
                // the saved tile for the source index, or starts with an empty name when that
                // source has none saved.
                if (ucspread.dicSourceMTile.Count > 0)
                {
                    string strMLName = "";
                    if (ucspread.dicSourceMTile.ContainsKey(SelectedMonitorTileInfo.nSourceIndex))
                    {
                        newMonitorTile = ucspread.dicSourceMTile[SelectedMonitorTileInfo.nSourceIndex].Copy();
                        strMLName = newMonitorTile.Copy().strMLName;
                    }
                    else//keep the layout that is not saved in the preview window 
                    {
                        strMLName = "";
                        newMonitorTile.strMLName = "";
                    }
                    // The source and wall monitor indexes always come from the selected tile,
                    // overriding whatever the saved tile held.
                    newMonitorTile.nSourceIndex = SelectedMonitorTileInfo.nSourceIndex;
                    newMonitorTile.nWallMonitorIndex = SelectedMonitorTileInfo.nWallMonitorIndex;

                    //if Source id is assigned, show Source's Name in cell text 
                    foreach (WallMonitor wallMonitor in ucSelectedWallDevice.m_lstWallMonitor)
                    {
                        // The first decoder-type wall monitor with the same source index supplies
                        // the cell name and marks the tile as a decoder.
                        if (wallMonitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER
                            && wallMonitor.m_nSourceIndex == newMonitorTile.nSourceIndex)
                        {
                            strMLName = wallMonitor.m_strSourceName;
                            newMonitorTile.strMLName = strMLName;
                            newMonitorTile.nDeviceType = SVM_DEVICE_TYPE.SVM_DEVICE_TYPE_DECODER;
                            break;
                        }
                    }

                    // The selected cell's tag, lock state, text and cell type are each set from
                    // fresh copies of the new tile.
                    ucspread.SetMonitorTileTag(ucspread.iSelectedRow, ucspread.iSelectedColumn, newMonitorTile.Copy());

                    ucspread.m_fpSpreadWall.ActiveSheet.Cells[ucspread.iSelectedRow, ucspread.iSelectedColumn].Locked = newMonitorTile.bCellLocked;
                    ucspread.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, ucspread.iSelectedRow, ucspread.iSelectedColumn, SelectedMonitorTileInfo.Copy().nWallMonitorIndex.ToString(), strMLName);
                    ucspread.SetMultiOptionCellType(ucspread.iSelectedRow, ucspread.iSelectedColumn, newMonitorTile.Copy(), SelectedMonitorTileInfo.Copy().nWallMonitorIndex);
                    FarPoint.Win.Spread.Model.CellRange cr = ucspread.cellRange(ucspread.iSelectedRow, ucspread.iSelectedColumn);
                    if (cr != null)
                    {
                        // A single cell has RowCount + ColumnCount of 2, so anything larger is a
                        // merged span. A 2 x 2 merge gives 4, and every cell in it receives its
                        // own copy of the tile.
                        if (cr.RowCount + cr.ColumnCount > 2)
                        {
                            for (int iR = cr.Row; iR < cr.Row + cr.RowCount; iR++)
                            {
                                for (int iC = cr.Column; iC < cr.Column + cr.ColumnCount; iC++)
                                {
                                    ucspread.SetMonitorTileTag(iR, iC, newMonitorTile.Copy());
                                }
                            }
                        }
                    }

                    // Marks the wall pattern as changed and the selected cell as unsaved.
                    SetChangedWallPatternString();

                    ShowUnsavedMonitorTile(ucspread.iSelectedRow, ucspread.iSelectedColumn, false);

                    //modification for setting background text when the selected layout is already linked to other monitor
                    bool bFounded = false;
                    // Scans row by row and refreshes only the first cell still tagged with the old
                    // source index, then stops.
                    for (int iR = 0; iR < ucspread.RowCount; iR++)
                    {
                        if (bFounded)
                            break;
                        for (int iC = 0; iC < ucspread.ColumnCount; iC++)
                        {
                            MonitorTile mTile = ucspread.GetMonitorTileTag(iR, iC);
                            if (mTile != null && mTile.nSourceIndex == nOldSourceIndex)
                            {
                                ShowUnsavedMonitorTile(iR, iC, false);
                                bFounded = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the wall device to import a monitor layout. For an IP wall the monitor index stays
        /// 0. Other wall types need a tile selected in the popup's wall-layout spread, and without
        /// one they return before any request, after importLastMonitorInfo has already been
        /// cleared.
        /// </summary>
        private void MonitorLayoutView_ImportMonitorLayout()
        {
            this.importLastMonitorInfo = null;

            uint nWallMonitorIndex = 0;
            if( ucSelectedWallDevice.m_nWallType == WALL_TYPE.IP_WALL )
            {
                //ip wall은 한개의 모니터에만 적용하면됨
            }
            else
            {
                MonitorTile SelectedMonitorTileInfo = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();
                if (SelectedMonitorTileInfo == null)
                {
                    return;
                }

                nWallMonitorIndex = SelectedMonitorTileInfo.nWallMonitorIndex;
            }

            bOnePatternMode = false;
            systemManager.SVMC_MonitorImport(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, nWallMonitorIndex);
        }

        /// <summary>
        /// Builds a Layout from a received monitor layout and loads it into the popup's
        /// monitor-layout spread. The pattern and camera Uuids come from the message, and the
        /// pattern is also stored in LayoutPattern. The type is LAYOUT_TYPE_MONITOR_WORKGROUP, and
        /// the name is the wall layout name plus "_" and the monitor index, so "Lobby" and monitor
        /// 3 give "Lobby_3". A tile must be selected in the popup's wall-layout spread and
        /// selectedWallLayoutNodeItem must be set, because both are read without checks.
        /// </summary>
        private void ImportML(CommonLib.VmgMonitorLayoutInfoEx monitorLayoutInfoEx)
        {
            CommonLib.Channels.Layout gselectLayout = new Layout();
            gselectLayout.m_nPattern = monitorLayoutInfoEx.m_MonitorLayoutInfoEx.m_nPattern;
            LayoutPattern = gselectLayout.m_nPattern;
            gselectLayout.m_arrCamUuid = monitorLayoutInfoEx.m_MonitorLayoutInfoEx.m_arrCamUuid;
            gselectLayout.m_nLayoutType = LAYOUT_TYPE.LAYOUT_TYPE_MONITOR_WORKGROUP;
            MonitorTile SelectedMonitorTileInfo = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();
            gselectLayout.Name = selectedWallLayoutNodeItem.wallLayout.Name + "_" + SelectedMonitorTileInfo.nWallMonitorIndex;

            // An empty MonitorItemUuid means there is no source layout. Otherwise, a stored source
            // layout in PIP or POP screen mode passes that mode on, whatever the tile's decoder
            // type is.
            if (monitorLayoutInfoEx.m_MonitorLayoutInfoEx.m_MonitorItemUuid != System.Guid.Empty)
            {
                //Display Mode가 PIP 타입인 경우, 단말에서 ML정보를 요청하면, 해당 정보의
                // Display Mode를 Array로 넘겨주면서 원인 ML의 Uuid를 넘겨주고 있다.
                // (VMM_Request_Monitor_Layout_Info)
                CommonLib.Channels.Layout gOriginalML = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIGURATION_TYPE_MONITOR_LAYOUT, monitorLayoutInfoEx.m_MonitorLayoutInfoEx.m_MonitorItemUuid) as CommonLib.Channels.Layout;
                if (gOriginalML != null)
                {
                    if (SelectedMonitorTileInfo.nDecoderType == DECODER_TYPE.INVALID_DECODER
                        && gOriginalML != null
                        && (gOriginalML.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_PIP || gOriginalML.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_POP))
                    {
                        gselectLayout.m_nScreenMode = gOriginalML.m_nScreenMode;
                    }

                    if (gOriginalML.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_PIP || gOriginalML.m_nScreenMode == SCREEN_MODE.SCREEN_MODE_POP)
                    {
                        gselectLayout.m_nScreenMode = gOriginalML.m_nScreenMode;
                    }
                }
            }

            // Only the spread and the popup's pattern are updated here.
            MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(gselectLayout);
            MonitorLayoutView.gLayout.m_nPattern = gselectLayout.m_nPattern;
        }

        /// <summary>
        /// Sends one tile event clear request per selected cell of the popup's monitor-layout
        /// spread, for software, hardware and cube monitor walls. Cells without an ML tile are
        /// skipped. Nothing is sent when no range is selected, or when no tile is selected in the
        /// wall-layout spread.
        /// </summary>
        private void MonitorLayoutView_TileEventClearOne()
        {
            if( this.ucSelectedWallDevice != null )
            {
                // selectedWallLayoutNodeItem is dereferenced before the range check, so it must be
                // set whenever a wall device is selected.
                CommonLib.Channels.WallLayout wallLayout = selectedWallLayoutNodeItem.wallLayout;
                FarPoint.Win.Spread.Model.CellRange selectedCellRange = MonitorLayoutView.ucspread_MonitorLayout.cellRange();
                if( selectedCellRange == null ) return;

                if (ucSelectedWallDevice.m_nWallType == WALL_TYPE.SW_MONITOR ||
                    ucSelectedWallDevice.m_nWallType == WALL_TYPE.HW_MONITOR ||
                    ucSelectedWallDevice.m_nWallType == WALL_TYPE.CUBE_MONITOR)// IP WALL제외
                {
                    MonitorTile monitorTile = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();

                    for (int iRow = selectedCellRange.Row; iRow < selectedCellRange.Row + selectedCellRange.RowCount; iRow++)
                    {
                        for (int iCol = selectedCellRange.Column; iCol < selectedCellRange.Column + selectedCellRange.ColumnCount; iCol++)
                        {
                            MLTile mlTile = MonitorLayoutView.ucspread_MonitorLayout.GetMLTileTag(iRow, iCol);
                            if ( this.ucSelectedWallDevice != null
                                && wallLayout != null
                                && monitorTile != null
                                && mlTile != null )
                            {
                                System.Guid uuidVideoWall = System.Guid.Empty;
                                // The camera's ParentUuid is sent as the video wall Uuid, or
                                // Guid.Empty when the data center has no such camera.
                                Camera camera = dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_CAMERA, mlTile.CamUuid) as CommonLib.Channels.Camera;
                                if (camera != null)
                                {
                                    uuidVideoWall = camera.ParentUuid;
                                }

                                systemManager.SVMC_TileEventClear(
                                    this.ucSelectedWallDevice.ParentUuid,
                                    this.ucSelectedWallDevice.Uuid,
                                    wallLayout.Uuid,
                                    monitorTile.nWallMonitorIndex,
                                    monitorTile.LayoutItemUuid,
                                    mlTile.nCellIndex,
                                    uuidVideoWall,
                                    mlTile.CamUuid);
                                // Requests are spaced 30 ms apart on the calling thread, so a 3 x
                                // 3 selection blocks for at least 270 ms.
                                Thread.Sleep(30);
                            }
                        }
                    }
                }
                else if (ucSelectedWallDevice.m_nWallType == WALL_TYPE.IP_WALL)
                {
                }
            }
        }

        /// <summary>
        /// Clears events for the whole monitor layout of the selected wall tile in a single
        /// request, for the same three wall types. Nothing is sent without a wall layout or a
        /// selected tile.
        /// </summary>
        private void MonitorLayoutView_TileEventClearAll()
        {
            if(this.ucSelectedWallDevice != null)
            {
                if (ucSelectedWallDevice.m_nWallType == WALL_TYPE.SW_MONITOR ||
                    ucSelectedWallDevice.m_nWallType == WALL_TYPE.HW_MONITOR ||
                    ucSelectedWallDevice.m_nWallType == WALL_TYPE.CUBE_MONITOR)// IP WALL제외
                {                    
                    CommonLib.Channels.WallLayout wallLayout = selectedWallLayoutNodeItem.wallLayout;
                    MonitorTile monitorTile = MonitorLayoutView.ucspread_WallLayout.GetSelectedMonitorTileTag();
                    if ( wallLayout != null && monitorTile != null)
                    {
                        systemManager.SVMC_MonitorLayoutEventClear(
                            this.ucSelectedWallDevice.ParentUuid,
                            this.ucSelectedWallDevice.Uuid,
                            wallLayout.Uuid,
                            monitorTile.nWallMonitorIndex,
                            monitorTile.LayoutItemUuid);
                    }
                }
                else if( ucSelectedWallDevice.m_nWallType == WALL_TYPE.IP_WALL )
                {
                }                
            }
        }            
    }
}
