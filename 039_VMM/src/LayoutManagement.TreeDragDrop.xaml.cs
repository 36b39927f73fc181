/*
 * Handles the layout management control's tree-side interactions: switching the selected video
 * wall, creating and deleting wall layouts and monitor layouts, and dragging monitor layouts or
 * cameras out of their tree views onto the spreadsheets. A drag starts in a
 * PreviewMouseLeftButtonDown handler, which records the start point and sets the current drag type
 * on this control, the wall spreadsheet and the monitor-layout spreadsheet. The matching
 * PreviewMouseMove handler calls DragDrop.DoDragDrop once the pointer passes the system drag
 * threshold, and the DragOver handlers allow Move unless the other drag type is active. Wall and
 * monitor layout changes go out through systemManager requests. dataCenter supplies the current
 * wall and reports whether an item is used by the running wall mode, in which case the user is
 * asked to stop that mode first. Fields such as ucSelectedWallDevice, selectedWallLayoutNodeItem,
 * gSelectedTreeItem and startDragPoint carry state between these handlers.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using CommonLib;
using CommonLib.Channels;


using VMM.Model;
using VMM.Infrastructure;

using WinFormBasedCustomControl;

#endregion



namespace VMM
{
    /// <summary>
    /// Interaction logic for LayoutManagement.xaml
    /// </summary>
    /// 
    public partial class LayoutManagement : System.Windows.Controls.UserControl
    {
		#region Event Handling Methods

        #region ContextMenu and MenuItem Handling

        /// <summary>
        /// Removes the wall layout tree node whose wallLayout Uuid matches the argument and then
        /// selects a neighbouring node. For example, with nodes A, B, C: removing B (nCnt 1) leaves
        /// a count of 2, which is greater than 1, so the node now at index 1 (C) is selected.
        /// Removing C (nCnt 2) leaves a count equal to nCnt, so index 1 (B) is selected. If no node
        /// matches, nothing changes. Selection is skipped when ContainerFromIndex returns no
        /// TreeViewItem.
        /// </summary>
        private void SetWallLayoutComboIndex(CommonLib.Channels.WallLayout wallLayout)
        {
            int nCnt = 0;
            bool bFound = false;

            // Linear scan by Uuid; on a match, nCnt holds the node's index because the break comes
            // before the increment.
            foreach (WallLayoutNodeItem item in WallLayoutNodeCollection)
            {
                if (item.wallLayout.Uuid == wallLayout.Uuid)
                {
                    bFound = true;
                    break;
                }
                nCnt++;
            }

            if (bFound)
            {
                WallLayoutNodeCollection.RemoveAt(nCnt);

                if (WallLayoutNodeCollection.Count > nCnt)
                {
                    TreeViewItem item = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(nCnt) as TreeViewItem;
                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }
                else if (WallLayoutNodeCollection.Count == nCnt)
                {
                    TreeViewItem item = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(nCnt - 1) as TreeViewItem;
                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }
                else if (WallLayoutNodeCollection.Count > 0)
                {
                    TreeViewItem item = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(0) as TreeViewItem;
                    if (item != null)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the newly chosen wall as ucSelectedWallDevice before any refresh runs, because
        /// the refresh calls and the later spreadsheet build read that field. Walls of the
        /// multiple-tiles type only get the refreshes; every other type also gets its spreadsheet
        /// and button visibility set here.
        /// </summary>
        private void Evt_WallDeviceComboItemChanged(CommonLib.Channels.VideoWall wallDevice)
        {
            ucSelectedWallDevice = wallDevice;

            RefreshSourceindexComBox(wallDevice);

            RefreshTreeWallLayout();
            RefreshMSeqTreeView();
            RefreshMonitorSpotTreeView();
            RefreshTileSpotTreeView();
            RefreshAppTreeView();
            RefreshNetPCTreeView();

            if (wallDevice.m_nWallType == WALL_TYPE.WALL_TYPE_MULTIPLE_TILES)
            {
            }
            else
            {
                ucspread.Visibility = Visibility.Visible;
                ucipwallsheet.Visible = false;
                buttonMonitorLock.Visibility = Visibility.Visible;
                showhideWallLayoutButton(true);


                buttonWindowArrangeTile.Visibility = Visibility.Hidden;
                buttonWindowArrangeGuideline.Visibility = Visibility.Hidden;
                buttonWindowAllClose.Visibility = Visibility.Hidden;
                buttonWindowArrange_Setup.Visibility = Visibility.Hidden;

                // Split walls hide both unmerge buttons and lock the source-number combo. Merge
                // walls show them and unlock it. System-matrix walls show them but keep the combo
                // locked. Any other wall type leaves these three controls as they were.
                if (wallDevice.m_nWallType == WALL_TYPE.WALL_TYPE_SPLIT)
                {
                    buttonUnmerge.Visibility = Visibility.Hidden;
                    buttonUnmergeAll.Visibility = Visibility.Hidden;
                    comboboxSourceNumber.IsEnabled = false;
                }
                else if (wallDevice.m_nWallType == WALL_TYPE.WALL_TYPE_MERGE)
                {
                    buttonUnmerge.Visibility = Visibility.Visible;
                    buttonUnmergeAll.Visibility = Visibility.Visible;
                    comboboxSourceNumber.IsEnabled = true;
                }
                else if (wallDevice.m_nWallType == WALL_TYPE.WALL_TYPE_SYSTEM_MATRIX)
                {
                    buttonUnmerge.Visibility = Visibility.Visible;
                    buttonUnmergeAll.Visibility = Visibility.Visible;
                    comboboxSourceNumber.IsEnabled = false;
                }

                brNetPC.Visibility = Visibility.Hidden;
                brAPP.Visibility = Visibility.Hidden;

                // Only when the spreadsheet is initialised and the wall layout tree is empty: it
                // first tries to build the wall layout spreadsheet. If that returns false, it
                // falls back to an unassigned grid of m_nRow by m_nColumn and disables the layout
                // editing controls.
                if (binitspread == true)
                {
                    if (WallLayoutTree.Items.Count > 0)
                    {
                    }
                    else
                    {
                        if (ucspread.MakeWalllayoutSpreadTable(SPREAD_TYPE.WALLLAYOUT_SPREAD, ucSelectedWallDevice, null) == false)
                        {
                            ucspread.MakeSpreadTable(SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD, ucSelectedWallDevice, (int)ucSelectedWallDevice.m_nRow, (int)ucSelectedWallDevice.m_nColumn);
                            showhideWallLayoutButton(false);
                        }
                        else
                        {
                            showhideWallLayoutButton(true);
                        }
                    }
                }
            }
        }

        #endregion

        #region Helper method

        /// <summary>
        /// Collects camera Uuids into draggedCamerasUIDList, starting at slot nIndex. Site nodes
        /// are walked recursively, and under Recorder nodes each Camera child that is not
        /// SearchFiltered is taken. nIndex is passed by ref, so the fill position carries across
        /// recursive calls and back to the caller. Once nIndex reaches MAX_SCREEN_TILE_NUM, further
        /// cameras are skipped without error; with two slots left, only the next two cameras are
        /// written. Each list entry is cast to UnitModel by the foreach, so a non-UnitModel entry
        /// throws InvalidCastException.
        /// </summary>
        private void InsertObject(List<EnhancedTreeViewItem> itemList, ref int nIndex, ref Guid[] draggedCamerasUIDList)
        {
            foreach (UnitModel item in itemList)
            {
                if (item.UnitType == typeof(CommonLib.Channels.Site))
                {
                    InsertObject(item.Children.ToList(), ref nIndex, ref draggedCamerasUIDList);
                }
                else if (item.UnitType == typeof(CommonLib.Channels.Recorder))
                {
                    foreach (UnitModel cam in item.Children)
                    {
                        if (cam.UnitType == typeof(CommonLib.Channels.Camera) && !cam.SearchFiltered)
                        {
                            if (nIndex < DEF_VALUE.MAX_SCREEN_TILE_NUM)
                            {
                                draggedCamerasUIDList[nIndex] = cam.Uuid;
                                nIndex++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables all wall layout editing buttons and the spreadsheet as one group.
        /// Callers pass false when there is no wall layout to edit and true once one exists.
        /// </summary>
        private void showhideWallLayoutButton(bool isEnable)
        {
            buttonAssign.IsEnabled = isEnable;
            buttonDeleteWallLayout.IsEnabled = isEnable;
            buttonDisplayWallLayout.IsEnabled = isEnable;
            buttonEventClearAll.IsEnabled = isEnable;
            buttonEventClearOne.IsEnabled = isEnable;
            buttonImportWallLayout.IsEnabled = isEnable;

            buttonSave.IsEnabled = isEnable;
            buttonUnassign.IsEnabled = isEnable;
            ucspread.IsEnabled = isEnable;

        }

        #endregion

        #region TreeView Desing Pattern

        #region Static 

        /// <summary>
        /// Each collection is the Children of a static root item, so every instance of the control
        /// shares the same tree data. The setters replace the root's whole children collection
        /// rather than its contents.
        /// </summary>
        public static ObservableCollection<EnhancedTreeViewItem> Layouts { get { return rootItem.Children; } set { rootItem.Children = value; } }
        public static ObservableCollection<EnhancedTreeViewItem> TileSpots { get { return rootTileSpotItem.Children; } set { rootTileSpotItem.Children = value; } }
        public static ObservableCollection<EnhancedTreeViewItem> MonitorSpots { get { return rootMonitorSpotItem.Children; } set { rootMonitorSpotItem.Children = value; } }
        public static ObservableCollection<EnhancedTreeViewItem> MonitorSeqs { get { return rootMSeqItem.Children; } set { rootMSeqItem.Children = value; } }
        public static ObservableCollection<EnhancedTreeViewItem> DeviceTreeItemCollection { get { return rootDeviceItem.Children; } set { rootDeviceItem.Children = value; } }
        public static ObservableCollection<EnhancedTreeViewItem> Apps { get { return rootAppItem.Children; } set { rootAppItem.Children = value; } }
        public static ObservableCollection<EnhancedTreeViewItem> NetPCs { get { return rootNetPCItem.Children; } set { rootNetPCItem.Children = value; } }
        #endregion

        #endregion
        #endregion

        #region Search+Drag+DragOver for TreeView

        #region Layout Drag and Drop

        #region WallLayout ->Monitor Layout
        /// <summary>
        /// Marks the monitor layout tree as the active source. It sets DRAG_TYPE.MONITOR_LAYOUT on
        /// all three drag participants so that each DragOver handler can tell a layout drag from a
        /// camera drag. The window-relative press point is kept for the threshold test in
        /// PreviewMouseMove.
        /// </summary>
        private void treeviewMonitorLayout_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_MONITORLAYOUT;

            MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.MONITOR_LAYOUT;
            ucspread.CurrentDragObject = DRAG_TYPE.MONITOR_LAYOUT;
            this.CurrentDragObject = DRAG_TYPE.MONITOR_LAYOUT;

            startDragPoint = e.GetPosition(null);
        }

        private void treeviewMonitorLayout_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            #region Drag operation
            // Only a move with the left button held can start a drag; a plain hover does nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point mousePos = e.GetPosition(null);
                Vector diff = mousePos - startDragPoint;

                // Movement within the system minimum drag distance on both axes is treated as a
                // click, so a drag starts only after a real move.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // The press must be inside a tree item; a press on empty tree space finds no
                    // TreeViewItem and returns.
                    TreeViewItem treeViewItem = FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource);

                    if (treeViewItem == null) return;

                    if (treeviewMonitorLayout.SelectedItem == null) return;

                    UnitModel unit = treeviewMonitorLayout.SelectedItem as UnitModel;

                    if (unit != null)
                    {
                        // The first selected unit is copied and emptied so it can act as a
                        // container. Then every selected item is added, so the drop target
                        // receives a whole multi-selection as one data object.
                        UnitModel itemContainer = unit.Copy();
                        itemContainer.ClearList();

                        foreach(UnitModel item in treeviewMonitorLayout.SelectedItems)
                            itemContainer.AddObjectData(item);

                        // DoDragDrop runs a modal drag loop and returns only after the drop or
                        // cancel.
                        DragDrop.DoDragDrop(treeViewItem, itemContainer, DragDropEffects.Move);
                    }
                    else return;
                }
            }
            #endregion
        }

        /// <summary>
        /// Walks up the visual tree from the parent of the given object (the object itself is never
        /// tested) and returns the first ancestor of type T, or null at the root. The starting
        /// object must be a Visual or Visual3D, because VisualTreeHelper.GetParent throws for other
        /// types.
        /// </summary>
        public T FindAncestor<T>(DependencyObject dependencyObject) where T : class
        {
            DependencyObject current = dependencyObject;

            do
            {
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null && !(current is T));

            return current as T;
        }

        /// <summary>
        /// get deep copy 
        /// </summary>
        public T DeepClone<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The runtime type is used when obj is not null, so a derived instance serializes
                // with all its own members. A null obj falls back to typeof(T). The serializer
                // allows int.MaxValue objects in the graph and preserves object references, so
                // shared references and cycles in the graph come back as shared references.
                Type type = obj == null ? typeof(T) : obj.GetType();
                DataContractSerializer serializer = new DataContractSerializer(type, null, int.MaxValue, false, true, null);
                serializer.WriteObject(ms, obj);
                // Rewinds the stream after writing; without this, ReadObject would start at the
                // end and find no data.
                ms.Position = 0;

                return (T) serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// Offers Move for any drag except a camera drag. For camera drags, Effects is left as WPF
        /// set it.
        /// </summary>
        private void treeviewMonitorLayout_DragOver(object sender, DragEventArgs e)
        {
            if (ucspread.CurrentDragObject != DRAG_TYPE.CAMERA)
            {
                e.Effects = DragDropEffects.Move;
            }
        }
        #endregion

        #region MonitorLayout -> WallLayout
        /// <summary>
        /// Keeps the newly selected monitor layout node for later button handlers; a selection that
        /// is not a UnitModel stores null.
        /// </summary>
        private void treeviewMonitorLayout_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_MONITORLAYOUT;
            selectedLayoutNodeItem = e.NewValue as UnitModel;
        }


        private void buttonDeleteWallLayout_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            buttonDeleteWallLayout.Focusable = false;
            // Returns without a prompt when there are no wall layouts to delete.
            if (WallLayoutNodeCollection.Count < 1)
                return;

            MessageBoxResult result = new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.MT_WALLLAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_CONFIRM_BEFORE_DELETE"), this);

            if (result == MessageBoxResult.No)
            {
                return;
            }
            else
            {
                // Works on deep copies of the selected wall and wall layout, so the later calls do
                // not change the objects behind the UI.
                VideoWall pWall = this.ucSelectedWallDevice.DeepCopy();
                WallLayout pWallLayout = this.selectedWallLayoutNodeItem.wallLayout.DeepCopy();

                // Looks the wall up in dataCenter again, because CheckUpdate decides on that
                // wall's last wall-mode fields. If the wall is gone, the handler returns silently.
                // CheckUpdate returns false only when the user declines to stop a running wall
                // mode that uses this layout.
                VideoWall wallTemp = dataCenter.SelectItem(CHANNEL_TYPE.CHN_VIDEO_WALL, pWall.Uuid) as VideoWall;
                if (wallTemp == null)
                    return;
                if (CheckUpdate(wallTemp, CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT, pWallLayout, false) == false)
                    return;

                // With no nodes left in the tree, the spreadsheet falls back to an empty
                // row-by-column grid and the editing controls are disabled.
                if (this.WallLayoutTree.Items.Count < 1)
                {
                    this.ucspread.MakeSpreadTable(SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD, pWall, (int)pWall.m_nRow, (int)pWall.m_nColumn);
                    showhideWallLayoutButton(false);
                }

                bmyClick = true;

                this.textblockMonitorLayoutName.Text = string.Empty;
                systemManager.SVMC_DeleteWallLayout(pWallLayout.m_WallUuid, pWallLayout.Uuid);

                // Blocks the calling UI thread for 300 ms after the delete request is sent.
                System.Threading.Thread.Sleep(300);
            }


        }      

        /// <summary>
        /// Applies a save (bSetDelete true) or a delete (false) of a wall layout or monitor layout.
        /// It first checks whether the wall's running wall mode uses the item. If it does, the user
        /// is asked to stop the wall mode. Yes requests WM_NONE; only when that request succeeds
        /// are the local wall-mode fields cleared and the wall info pushed. The update then
        /// proceeds whether or not the stop succeeded. No returns false with nothing changed.
        /// Config types other than the two handled cases do nothing and still return true.
        /// </summary>
        private bool CheckUpdate(VideoWall wallDevice, CONFIGURATION_TYPE configType, BaseConfig config, bool bSetDelete)
        {
            if (wallDevice.m_LastWallModeType != WALLMODE.WM_NONE)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();

                if (dataCenter.CheckItemInWallMode(wallDevice.m_LastWallModeType, wallDevice.m_LastWallModeUuid, configType, config.Uuid) == RES_CODE.NG)
                {
                    MessageBoxResult result = new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.MT_WALLLAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this);

                    if (result == MessageBoxResult.Yes)
                    {
                        if (systemManager.SVMC_SetWallMode(wallDevice.ParentUuid, wallDevice.Uuid, WALLMODE.WM_NONE, Guid.Empty))
                        {
                            wallDevice.m_LastWallModeUuid = Guid.Empty;
                            wallDevice.m_LastWallModeType = WALLMODE.WM_NONE;
                            systemManager.SVMC_SetWallInfo(wallDevice, true);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            switch (configType)
            {
                case CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT:
                    {
                        if (bSetDelete == true)
                        {
                            systemManager.SVMC_SetWallLayout((WallLayout)config);
                        }
                        else
                        {
                            // Before a wall layout delete, DeleteCameraGroupMonitorLayouts
                            // receives "DELETE", an empty new WallLayout and the layout being
                            // removed.
                            DeleteCameraGroupMonitorLayouts("DELETE", new WallLayout(), (WallLayout)config);
                            systemManager.SVMC_DeleteWallLayout(wallDevice.Uuid, config.Uuid);
                        }
                    }
                    break;

                case CONFIGURATION_TYPE.CONFIG_LAYOUT:
                    {
                        if (bSetDelete == true)
                        {
                            systemManager.SVMC_SetMonitorLayout((Layout)config);
                        }
                        else
                        {
                            systemManager.SVMC_DeleteMonitorLayout(config.Uuid);
                        }
                    }
                    break;
            }
            return true;
        }

        #endregion

        #region MonitorLayout Button or Control

        /// <summary>
        /// Prepares MonitorLayoutView for authoring a new monitor layout and clears its working
        /// layout. Any exception, such as one from a null selection, is caught, and only its stack
        /// trace is written to debug output.
        /// </summary>
        private void buttonNewMonitorLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MonitorLayoutView.gbeforeeLayoutPattern = LAYOUT_PATTERN.SPECIAL_PATTERN;
                AddedLayoutUuid = Guid.Empty;
                buttonNewMonitorLayout.Focusable = false;

                m_bIsNewMLEditing = true;

                // Detaches the visibility handler; removing a handler that is not attached has no
                // effect.
                MonitorLayoutView.VisibledMonitorLayoutView -= new LayoutManagementPopupUserControlMonitorLayoutView.VisibledMonitorLayoutViewEventHandler(MonitorLayoutView_VisibledMonitorLayoutView);

                WallLayout wallLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.CONFIG_WALL_LAYOUT, selectedWallLayoutNodeItem.wallLayout.Uuid) as WallLayout;
                // Stops when the selected wall layout can no longer be found in dataCenter.
                if (wallLayout == null) return;

                MonitorLayoutView.textCameraInfo.Text = "";

                // If the editor is already open, only its selection and monitor layout grid are
                // reset. Otherwise it is opened for the selected wall layout and the wall layout
                // view is hidden.
                if (MonitorLayoutView.Visibility == Visibility.Visible)
                {
                    MonitorLayoutView.ucspread_WallLayout.ClearSelectedCell();
                    MonitorLayoutView.ucspread_MonitorLayout.MakeMonitorLayoutSpreadTable(null);
                }
                else
                {
                    CameraWallLayout cameraWallLayout;
                    MonitorTile selectedMonitorTile;


                    // Only non-multi-tile walls have a spreadsheet to read a camera wall layout
                    // and a selected cell from. Multiple-tiles walls pass null and an empty
                    // MonitorTile instead.
                    if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.WALL_TYPE_MULTIPLE_TILES)
                    {
                        cameraWallLayout = ucspread.ReadWallLayout(selectedWallLayoutNodeItem.wallLayout, ucSelectedWallDevice);
                        selectedMonitorTile = ucspread.GetSelectedMonitorTileTag();
                    }
                    else
                    {
                        cameraWallLayout = null;
                        selectedMonitorTile = new MonitorTile();
                    }

                    gWallLayoutView.Visibility = Visibility.Hidden;
                    MonitorLayoutView.ShowMonitorLayoutView(selectedWallLayoutNodeItem.wallLayout, selectedMonitorTile, cameraWallLayout, -1, -1, MAKEMONITORTYPE.NEWBUTTON);

                    bOnePatternMode = false;
                    MonitorLayoutView.ucspread_WallLayout.ClearSelectedCell();
                }

                MonitorLayoutView.gLayout.m_nLayoutType = (LAYOUT_TYPE)LayoutType.LAYOUT_CURRENT;
                // A fresh array of MAX_SCREEN_TILE_NUM empty Guids ensures that no camera
                // assignment carries over from a previously edited layout.
                MonitorLayoutView.gLayout.m_arrCamUuid = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
                MonitorLayoutView.textboxMonitorLayoutName.Text = "";
                MonitorLayoutView.textboxMonitorLayoutDescription.Text = "";
                MonitorLayoutView.ucspread_MonitorLayout.ClearSelectedCell();
                MonitorLayoutView.ChangeAllButtonStatus(true, null);
                // Marks the editor state as a new layout rather than an existing one.
                MonitorLayoutView.gNewExitedLayout = LayoutManagementPopupUserControlMonitorLayoutView.NEW_EXISTED_LAYOUT.NEW_LAYOUT;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.StackTrace);
            }
        }

        #endregion

        #endregion

        #region Camera

        /// <summary>
        /// Same setup as the monitor layout tree, but it marks cameras as the active source and
        /// sets DRAG_TYPE.CAMERA on all three drag participants.
        /// </summary>
        private void treeviewDeviceCamera_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_CAMERAS;

            MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.CAMERA;
            ucspread.CurrentDragObject = DRAG_TYPE.CAMERA;
            this.CurrentDragObject = DRAG_TYPE.CAMERA;

            startDragPoint = e.GetPosition(null);
        }
         
        /// <summary>
        /// Offers Move for any drag except a monitor layout drag.
        /// </summary>
        private void treeviewDeviceCamera_DragOver(object sender, DragEventArgs e)
        {
            if (ucspread.CurrentDragObject != DRAG_TYPE.MONITOR_LAYOUT)
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Starts a camera drag once the pointer passes the system drag threshold. The selected
        /// camera items are packed into one copied container, as the layout drag does. The drag
        /// also requires a wall layout to be selected; otherwise it returns before any drag begins.
        /// </summary>
        private void treeviewDeviceCamera_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point mousePos = e.GetPosition(null);
                Vector diff = mousePos - startDragPoint;

                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    TreeViewItem treeViewItem = FindAncestor<TreeViewItem>((DependencyObject)e.OriginalSource);

                    if (treeViewItem == null) return;

                     UnitModel unit = treeviewDeviceCamera.SelectedItem as UnitModel;
                     UnitModel itemContainer = null;

                     if (unit != null)
                     {
                         itemContainer = unit.Copy();
                         itemContainer.ClearList();

                         foreach (UnitModel item in treeviewDeviceCamera.SelectedItems)
                             itemContainer.AddObjectData(item);
                     }
                     else return;

                     if (selectedWallLayoutNodeItem == null) return;

                    // The spreadsheet receives the selected wall layout's name before the blocking
                    // DoDragDrop call starts.
                    ucspread.gstrWalllayoutName = selectedWallLayoutNodeItem.wallLayout.Name;

                    DragDrop.DoDragDrop(treeViewItem, itemContainer, DragDropEffects.Move);

                }
            }
        }
        #endregion

        #endregion

        #region TreeView for WallLayout

        /// <summary>
        /// Creates a wall layout after checking a count limit. The limit starts at 100 and is read
        /// from the registry value SVM(VMM)\MaxWLCnt. When the tree already holds that many
        /// layouts, for example 100 of 100, an alert is shown and nothing is created. A name that
        /// is empty or all whitespace is rejected before AddNewWallLayout runs.
        /// </summary>
        private void buttonNewWallLayout_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            buttonNewWallLayout.Focusable = false;
            int maxWL_Count = 100;
            CommUtil.GetRegValue("SVM(VMM)\\MaxWLCnt", ref maxWL_Count, 100);
            // limitation of the number of WallLayouts
            if (maxWL_Count <= WallLayoutNodeCollection.Count)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_WALLLAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_MSG_MAXWL_COUNT_REACHED"), FindParentWindow(this));
                return;
            }


            popupNewWallLayout newLayoutPopup = new popupNewWallLayout();


            if (newLayoutPopup.ShowDialog(MESSAGEBOX_TITLE.MT_ADD_WALLLAYOUT, this) == MessageBoxResult.OK)//확인
            {
                if (newLayoutPopup.strName.Trim().Length == 0)
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_WALLLAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_MSG_ERR_NAME_FORMAT"), FindParentWindow(this));
                    return;
                }

                AddNewWallLayout(newLayoutPopup.strName);

            }
            else//취소.
            {

            }


        }


        /// <summary>
        /// Recursively climbs visual parents, starting above the given element, and returns the
        /// first Window found. If the root is reached without one, it returns null, and the alert
        /// is then shown with a null owner.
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
        /// Builds a WallLayout sized and patterned like the selected wall, with one empty
        /// camera-group item per cell. It resets the spreadsheet for non-multi-tile walls, re-sorts
        /// the tree, sends the add request, waits 300 ms on the UI thread, selects the last tree
        /// node and enables the editing controls.
        /// </summary>
        private void AddNewWallLayout(string strWalllayoutName)
        {
            textboxWallLayoutName.Text = strWalllayoutName;
            textboxWallLayoutDescription.Text = "";

            WallLayout wallLayout = new WallLayout();

            // The name is trimmed here, so leading or trailing spaces typed in the popup are not
            // stored.
            wallLayout.Name = textboxWallLayoutName.Text.Trim();
            wallLayout.m_nRow = ucSelectedWallDevice.m_nRow;
            wallLayout.m_nCol = ucSelectedWallDevice.m_nColumn;
            wallLayout.m_strWallPattern = ucSelectedWallDevice.m_strWallPattern;

            wallLayout.ParentUuid = ucSelectedWallDevice.ParentUuid;
            wallLayout.m_WallUuid = ucSelectedWallDevice.Uuid;


            uint m_nWallMonitorIndex = 0;
            for (int i = 0; i < wallLayout.m_nRow; i++)
            {
                for (int j = 0; j < wallLayout.m_nCol; j++)
                {
                    WallLayout.WallLayoutItem pWallLayoutItem = new WallLayout.WallLayoutItem();
                    pWallLayoutItem.m_MonitorItemUuid = Guid.Empty;
                    // Pre-increment numbers the monitors from 1 in row-major order. For a 2 by 3
                    // wall the indices run 1 to 6, and the cell at row 1, column 0 gets 4.
                    pWallLayoutItem.m_nWallMonitorIndex = ++m_nWallMonitorIndex;
                    pWallLayoutItem.m_nMonitorItemType = MONITOR_ITEM_TYPE.MONITOR_ITEM_CAMERAGROUP;

                    wallLayout.m_lstWallLayoutItem.Add(pWallLayoutItem);
                }
            }

            if (ucSelectedWallDevice.m_nWallType != WALL_TYPE.WALL_TYPE_MULTIPLE_TILES)
            {
                ucspread.MakeSpreadTable(SPREAD_TYPE.WALLLAYOUT_UNASSIGNED_SPREAD, ucSelectedWallDevice, (int)ucSelectedWallDevice.m_nRow, (int)ucSelectedWallDevice.m_nColumn);
            }

            WallLayoutSearchSort();

            systemManager.SVMC_AddWallLayout(wallLayout);
            System.Threading.Thread.Sleep(300);

            // Selects the last node in the tree. If that container has not been generated, no node
            // is selected.
            TreeViewItem item = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(WallLayoutNodeCollection.Count - 1) as TreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
            }

            showhideWallLayoutButton(true);
        }

        #endregion

        #region Drag + Drop For MonitorLayout
        /// <summary>
        /// Deletes the selected monitor layouts. The whole request is refused if any selection is a
        /// MONITOR_CAMGROUP_LAYOUT. Otherwise each Layout is confirmed and deleted in turn, and
        /// selections whose Unit is not a Layout are skipped. Answering No to a confirmation stops
        /// the loop, while layouts already deleted in earlier passes stay deleted.
        /// </summary>
        private void buttonDeleteMonitorLayout_Click(object sender, RoutedEventArgs e)
        {
            buttonDeleteMonitorLayout.Focusable = false;
            CommonLib.Language lang = CommonLib.Language.GetInstance();
            bool bInherit = false;
            ObservableCollection<object> testUnitModels = treeviewMonitorLayout.SelectedItems;

            if (treeviewMonitorLayout.SelectedItem == null)
            {
                return;
            }
            else if (testUnitModels == null || testUnitModels.Count <= 0)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_MONITOR_LAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_MSG_ALERT_SELECT_LAYOUT"), this);
                return;
            }
            else
            {
                // First pass only looks for a camera-group layout; finding one sets bInherit and
                // blocks every deletion in this request.
                foreach (UnitModel unitModel in testUnitModels)
                {

                    Layout pLayout = unitModel.Unit as Layout;
                    if (pLayout != null)
                    {
                        if (pLayout.m_nLayoutType == LAYOUT_TYPE.MONITOR_CAMGROUP_LAYOUT)
                        {
                            bInherit = true;
                            break;
                        }
                    }
                }

                if (bInherit == false)
                {
                    foreach (UnitModel unitModel in testUnitModels)
                    {
                        Layout pLayout = unitModel.Unit as Layout;

                        if (pLayout != null)
                        {
                            MessageBoxResult result = new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.MT_WALLLAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_CONFIRM_BEFORE_DELETE"), this);
                            if (result == MessageBoxResult.No)
                            {
                                return;
                            }
                            // Repeats CheckUpdate's wall-mode check inline, reading the wall-mode
                            // state from dataCenter. The stop request and field reset, however, go
                            // to ucSelectedWallDevice.
                            VideoWall wallTemp = dataCenter.SelectItem(CHANNEL_TYPE.CHN_VIDEO_WALL, ucSelectedWallDevice.Uuid) as VideoWall;
                            if (wallTemp != null)
                            {
                                CommonLib.RES_CODE res;
                                res = dataCenter.CheckItemInWallMode(wallTemp.m_LastWallModeType, wallTemp.m_LastWallModeUuid, CONFIGURATION_TYPE.CONFIG_LAYOUT, pLayout.Uuid);
                                // Prompts only when a wall mode is running and the check reports
                                // that this layout is part of it.
                                if (((wallTemp.m_LastWallModeType != WALLMODE.WM_NONE)) && (res == RES_CODE.NG))
                                {
                                    result = new popupMessageBoxYesNo().ShowDialog(MESSAGEBOX_TITLE.MT_WALLLAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_MSG_SET_OBJECT_ON_WALLMODE"), this);

                                    if (result == MessageBoxResult.Yes)
                                    {
                                        if (systemManager.SVMC_SetWallMode(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, WALLMODE.WM_NONE, Guid.Empty))
                                        {
                                            ucSelectedWallDevice.m_LastWallModeUuid = Guid.Empty;
                                            ucSelectedWallDevice.m_LastWallModeType = WALLMODE.WM_NONE;
                                            systemManager.SVMC_SetWallInfo(ucSelectedWallDevice, true);
                                        }
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                            }
                            systemManager.SVMC_DeleteMonitorLayout(pLayout.Uuid);
                        }
                    }
                }
                else
                {
                    popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_MONITOR_LAYOUT_MANAGEMENT, lang.GetText("IDS_SVM_MSG_ERROR_CANNOT_DELETE_LAYOUT"), this);
                }
            }
        }


        /// <summary>
        /// Shows the changed wall layout on the wall. While a wall mode is running, it is shown
        /// only if no spreadsheet cell holds a monitor sequence, a monitor spot or a tile spot;
        /// otherwise an alert asks the user to stop the wall mode first.
        /// </summary>
        private void buttonDisplayWallLayout_Click(object sender, RoutedEventArgs e)
        {
            VideoWall wallDevice = this.ucSelectedWallDevice.DeepCopy();
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            VideoWall wallTemp = dataCenter.SelectItem(CHANNEL_TYPE.CHN_VIDEO_WALL, wallDevice.Uuid) as VideoWall;
            if (wallTemp != null)
            {
                if (wallTemp.m_LastWallModeType == WALLMODE.WM_NONE)
                {
                    SetChangedWallLayoutforShow();
                }
                else
                {
                    bool bIsmonitorSequence = false;
                    // Scans every row and column without stopping early; one matching cell is
                    // enough to block the display.
                    for (int i = 0; i < ucspread.RowCount; i++)
                    {
                        for (int j = 0; j < ucspread.ColumnCount; j++)
                        {
                            MonitorTile m_tilecell = ucspread.GetMonitorTileTag(i, j);
                            if ((m_tilecell.nItemType == MONITOR_ITEM_TYPE.MONITOR_ITEM_MONITOR_SEQUENCE) || (m_tilecell.nItemType == MONITOR_ITEM_TYPE.MONITOR_ITEM_MONITOR_SPOT) || (m_tilecell.nItemType == MONITOR_ITEM_TYPE.MONITOR_ITEM_TILE_SPOT))
                            {
                                bIsmonitorSequence = true;
                            }
                        }
                    }
                    if (bIsmonitorSequence == false)
                    {
                        SetChangedWallLayoutforShow();
                    }
                    else
                    {
                        popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_WALLMODE, "월 모드 동작 중입니다. 정지하고 수행하십시오.", this);
                    }
                }
            }
            else
            {
                // Reached when the selected wall is no longer found in dataCenter; a fixed alert
                // is shown and nothing is displayed.
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MT_WALLMODE, "Bug. Code Name : Where is the Wall???", this);
            }
        }

        #endregion
    }
}
