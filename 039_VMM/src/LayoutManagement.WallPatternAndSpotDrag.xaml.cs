/*
 * Builds the wall pattern string for the selected wall layout from the monitor grid in ucspread,
 * sends it to the selected video wall, and handles the screen's tree, search, sort and drag
 * events. SetChangedWallPatternString walks the grid row by row, collecting merged cell ranges and
 * per-cell source indexes, then joins them into one '@'-separated pattern. The tree handlers work
 * in pairs: PreviewMouseLeftButtonDown records which tree is active, sets the shared drag type and
 * the start point. PreviewMouseMove then uses that start point to decide when to begin a drag, so
 * the button-down handler must run first. The app-path popup asks the wall for directory listings
 * and fills an explorer window through the GetSubFolder and double-click callbacks.
 */
using System;
using System.Net.NetworkInformation;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Diagnostics;

using CommonLib;
using CommonLib.Channels;

namespace VMM
{
    public partial class LayoutManagement : UserControl
    {
        #region 월레이아웃 생성화면 수정
        /// <summary>
        /// Rebuilds the pattern of the selected wall layout from the current grid and sends it to
        /// the selected wall. It returns without sending if either copy is null or if building the
        /// string throws.
        /// </summary>
        private void SetChangedWallPatternString()
        {
            // Works on a deep copy, so the selected node's own layout object is not changed here.
            WallLayout wl = selectedWallLayoutNodeItem.wallLayout.DeepCopy();

            if (wl == null)
            {
                return;
            }

            // A second copy whose item list is emptied and refilled from the grid, one item per
            // tagged cell.
            WallLayout wlnew = wl.DeepCopy();

            wlnew.m_lstWallLayoutItem.Clear();

            VideoWall wall = this.ucSelectedWallDevice.DeepCopy();

            if (wall == null)
            {
                return;
            }

            List<MonitorLayoutInfoEx> lstMonitorLayoutInfoEx = new List<MonitorLayoutInfoEx>();

            // The wall's port count. It is the total length that the map index list is padded to
            // when the grid has fewer cells.
            int nWallMonitorMaxCount = (int)wall.m_nMaxPortCnt;

            // Pattern header "ports,rows,cols". For example, a 16-port wall with a 2x3 grid gives
            // "16,2,3".
            string strWallPattern = nWallMonitorMaxCount + "," + wlnew.m_nRow + "," + wlnew.m_nCol;

            string strMapIndexString = "";
            string strMonitorTileInfo = "";

            uint idx = 0;

            try
            {
                List<string> strRangeAreaList = new List<string>();
                // Cell count of the grid, used both to spot the last cell and to work out padding.
                int nLayoutRangeAreaCnt = (int)(wlnew.m_nRow * wlnew.m_nCol);

                for (int r = 0; r < wlnew.m_nRow; r++)
                {
                    for (int c = 0; c < wlnew.m_nCol; c++)
                    {
                        // Gets the cell range that holds cell (r, c). A single unmerged cell has
                        // RowCount + ColumnCount equal to 2, so only merged spans pass the next
                        // test.
                        FarPoint.Win.Spread.Model.CellRange zoomArea = ucspread.cellRange(r, c);

                        if (zoomArea != null)
                        {
                            if (zoomArea.RowCount + zoomArea.ColumnCount > 2)
                            {
                                LAYOUT_RANGE_AREA ra = new LAYOUT_RANGE_AREA();
                                // The zoom string uses 1-based row and column. A 2x2 span whose
                                // top-left cell is (0,1) gives "Z,1,2,2,2," followed by a source
                                // type.
                                int dwRow = zoomArea.Row + 1;
                                int dwCol = zoomArea.Column + 1;
                                ra.strZoomArea = "Z," + dwRow + "," + dwCol + "," + zoomArea.RowCount + "," + zoomArea.ColumnCount + ",";

                                // The source type is read from the tag of the range's top-left
                                // cell. The current cell's own tag only decides whether a type or
                                // the EMPTY type is written.
                                MonitorTile mt = ucspread.GetMonitorTileTag(r, c);
                                if (mt != null)
                                {
                                    MonitorTile Tag = ucspread.GetMonitorTileTag(zoomArea.Row, zoomArea.Column);
                                    int nSourceType = (int)Tag.nSourceType;
                                    ra.strZoomArea += nSourceType;
                                }
                                else
                                {
                                    ra.strZoomArea += ((int)MainWindow.SOURCE_TYPE.EMPTY).ToString();
                                }

                                // Every cell inside a merged span produces the same zoom string.
                                // ra.findItem is used as the match predicate, and the string is
                                // added only when Find returns null.
                                string findString = strRangeAreaList.Find(ra.findItem);
                                if (findString == null)
                                    strRangeAreaList.Add(ra.strZoomArea);
                            }
                        }

                        //MonitorLayoutItem 설정
                        if (ucspread.GetMonitorTileTag(r, c) != null)
                        {
                            WallLayout.WallLayoutItem wallLayoutItem = new WallLayout.WallLayoutItem();

                            MonitorTile mt = ucspread.GetMonitorTileTag(r, c);
                            Layout lay = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, mt.LayoutItemUuid) as CommonLib.Channels.Layout;

                            // A camera-group tile whose layout is missing from the data center, or
                            // is no longer a camera group, is stored under the temporary
                            // camera-group GUID instead of its own layout Uuid.
                            if (mt.nLayoutType == LAYOUT_TYPE.CAMERAGROUP && (lay == null || lay.m_nLayoutType != LAYOUT_TYPE.CAMERAGROUP))
                                wallLayoutItem.m_MonitorItemUuid = CommonLib.DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;
                            else
                            {
                                wallLayoutItem.m_MonitorItemUuid = mt.LayoutItemUuid;

                                if (lay != null)
                                {
                                    // Overwrites the tile's camera array with the stored layout's
                                    // cameras. This changes the MonitorTile held by the grid, not
                                    // a copy. If the target array is shorter than the source,
                                    // CopyTo throws and the catch below ends the method.
                                    lay.m_arrCamUuid.CopyTo(mt.layoutCameraGroup.m_arrCamUuid, 0);

                                    for (int i = 0; i < mt.layoutCameraGroup.m_arrCamUuid.Length; i++)
                                    {
                                        // Clears each camera slot whose Guid is not in
                                        // _allCameraDictionary, so cameras no longer known to this
                                        // screen are sent as Guid.Empty.
                                        if (mt.layoutCameraGroup.m_arrCamUuid[i] != System.Guid.Empty)
                                        {
                                            if (!_allCameraDictionary.ContainsKey(mt.layoutCameraGroup.m_arrCamUuid[i]))
                                            {
                                                mt.layoutCameraGroup.m_arrCamUuid[i] = System.Guid.Empty;
                                            }
                                        }
                                    }
                                }
                            }

                            // Indexes are 1-based and count only tagged cells in row-major order.
                            // In a 2x2 grid with tiles only at (0,1) and (1,0), those tiles get 1
                            // and 2.
                            wallLayoutItem.m_nWallMonitorIndex = ++idx;
                            wallLayoutItem.m_nMonitorItemType = mt.nItemType;
                            wlnew.m_lstWallLayoutItem.Add(wallLayoutItem);

                            MonitorLayoutInfoEx monitorLayoutInfo = new MonitorLayoutInfoEx(wallLayoutItem.m_nWallMonitorIndex,
                                                                            wallLayoutItem.m_nMonitorItemType,
                                                                            wallLayoutItem.m_MonitorItemUuid,
                                                                            "",
                                                                            wlnew.Uuid,
                                                                            mt.nLayoutPattern,
                                                                            mt.layoutCameraGroup.m_arrCamUuid);
                            lstMonitorLayoutInfoEx.Add(monitorLayoutInfo);

                            // (r+1)*(c+1) equals rows*cols only at the last cell, so the comma is
                            // left off only there. A 2x2 grid with sources 3, empty, 5, 7 gives
                            // "3,0,5,7".
                            if ((r + 1) * (c + 1) == nLayoutRangeAreaCnt)
                                strMapIndexString += mt.nSourceIndex;
                            else
                                strMapIndexString += mt.nSourceIndex + ",";
                        }
                        else
                        {
                            if ((r + 1) * (c + 1) == nLayoutRangeAreaCnt)
                                strMapIndexString += "0";
                            else
                                strMapIndexString += "0,";
                        }
                    }
                }

                //Wall에 설정된 모니터 갯수와 Layout에 설정된 Row, Col의 합이 일치하지 않을경우 매핑함수 보정
                if (nWallMonitorMaxCount > nLayoutRangeAreaCnt)
                {
                    // Pads with zeros up to the wall's port count. A 9-port wall with a 2x3 grid
                    // has 6 entries, so three ",0" are appended. The comma check handles a string
                    // that already ends with a separator.
                    int mappingPadding = nWallMonitorMaxCount - nLayoutRangeAreaCnt;
                    for (int i = 0; i < mappingPadding; i++)
                    {
                        if (strMapIndexString.Substring(strMapIndexString.Length - 1, 1) == ",")
                            strMapIndexString += "0";
                        else
                            strMapIndexString += ",0";
                    }
                }

                // The tile info always starts with one range covering the whole grid, from (1,1)
                // over rows x cols, with the EMPTY source type. Each zoom area is then appended
                // after a '#'.
                strMonitorTileInfo = "R," + 1 + "," + 1 + "," + wlnew.m_nRow + "," + wlnew.m_nCol + "," + (int)MainWindow.SOURCE_TYPE.EMPTY;

                for (int j = 0; j < strRangeAreaList.Count; j++)
                {
                    strMonitorTileInfo += "#" + strRangeAreaList[j];
                }
                wlnew.Name = textboxWallLayoutName.Text;

                // Counts the '#'-separated segments, which is one for the whole-grid range plus
                // one per distinct zoom area.
                int nRangeAreaCount = strMonitorTileInfo.Split('#').GetLength(0);

                // Final form is "ports,rows,cols,areaCount@mapIndexes@tileInfo". For example, 16
                // ports, a 2x2 grid and one merged span give
                // "16,2,2,2@...@R,1,1,2,2,<empty>#Z,...".
                wlnew.m_strWallPattern = strWallPattern + "," + nRangeAreaCount + "@" + 
                    strMapIndexString + "@" + strMonitorTileInfo;
                // The Uuid is set explicitly to the selected layout's Uuid, so the rebuilt copy
                // keeps that identity.
                wlnew.Uuid = wl.Uuid;
            }
            catch (Exception exc)
            {
                // A failure while building is written to debug output, and nothing is sent.
                Debug.WriteLine(exc.StackTrace);
                return;
            }

            VideoWall ComponentWall = dataCenter.SelectItem(CommonLib.CHANNEL_TYPE.COM, wall.Uuid) as VideoWall;

            // Sends only the pattern string, addressed by the wall's parent Uuid and the wall's
            // Uuid.
            systemManager.SVMC_SetWallPattern(wall.ParentUuid, wall.Uuid, wlnew.m_strWallPattern);

            // Called only after a successful build and send, with the rebuilt copy.
            Bolding(wlnew);
        }
        #endregion

        /// <summary>
        /// Packs a wall layout and its monitor list into a WallInfoEx2 with a fixed 128-slot Uuid
        /// array. The list is stored by reference, not copied.
        /// </summary>
        private WallInfoEx2 ConvertWallLayoutToWallInfoEx2(CommonLib.Channels.WallLayout wallLayout,
                                                           List<MonitorLayoutInfoEx> lstMonitorLayoutInfoEx)
        {
            WallInfoEx2 di = new WallInfoEx2();
            di.m_lstMonitorLayoutInfoEx = lstMonitorLayoutInfoEx;
            di.m_MonitorItemUuid = new System.Guid[128];
            // Slots past the end of the list get the temporary camera-group GUID. With 5 items,
            // slots 0 to 4 come from the list and 5 to 127 are filled. Items past index 127 are
            // not placed in the array.
            for (int i = 0; i < 128; i++)
            {
                if (lstMonitorLayoutInfoEx.Count > i)
                {
                    di.m_MonitorItemUuid[i] = lstMonitorLayoutInfoEx[i].m_MonitorItemUuid;
                }
                else
                {
                    di.m_MonitorItemUuid[i] = CommonLib.DEF_VALUE.TEMPORARY_CAMERAGROUP_LAYOUT_GUID;
                }
            }

            di.strWallPattern = wallLayout.m_strWallPattern;
            di.m_WallUuid = wallLayout.m_WallUuid;
            // Wall mode is always NONE here. Both the layout Uuid and the item Uuid are set to the
            // layout's own Uuid.
            di.m_nWallMode = WALLMODE.NONE;
            di.m_WallLayoutUuid = wallLayout.Uuid;
            di.m_WallItemUuid = wallLayout.Uuid;

            return di;
        }

        #region local function
        private void btnSearchIcon(object sender, RoutedEventArgs e)
        {

        }

        #region - panel1 -
        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
        #region - combobox -
        private void comboboxWallLayout_DropDownOpened(object sender, EventArgs e)
        {
        }
        #endregion combobox

        /// <summary>
        /// Limits the layout name to 64 characters. Cutting the text raises TextChanged again, but
        /// the length is then 64, so the alert does not repeat.
        /// </summary>
        private void textboxWallLayoutName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textboxWallLayoutName.Text.Length > 64)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.SYSTEM, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                textboxWallLayoutName.Text = textboxWallLayoutName.Text.Substring(0, 64);
            }
        }

        /// <summary>
        /// Same 64-character limit and alert as the name box, applied to the description.
        /// </summary>
        private void textboxWallLayoutDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textboxWallLayoutDescription.Text.Length > 64)
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.SYSTEM, lang.GetText("IDS_SVM_MSG_MAXWORD_64"), FindParentWindow(this));
                textboxWallLayoutDescription.Text = textboxWallLayoutDescription.Text.Substring(0, 64);
            }
        }
        #endregion - panel1 -

        #region - virtualMonitorCell(spread) -
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
        #endregion - virtualMonitorCell(spread) -

        /// <summary>
        /// Every size change of the grid makes ucspread recompute its layout size with zero
        /// arguments.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ucspread.MakeWallLayoutSize(0, 0);
        }

        /// <summary>
        /// Shows the name of the selected grid tile, or clears the text when no tile is selected.
        /// </summary>
        private void RefreshSelectedMonitorInfo()
        {
            MonitorTile mt = ucspread.GetSelectedMonitorTileTag();

            if (mt != null)
            {
                textblockMonitorLayoutName.Text = mt.strMLName;
            }
            else
            {
                textblockMonitorLayoutName.Text = "";
            }
        }
        #region - treeview -
        #region - treeviewMonitorSpot -
        #region - DragMove -
        /// <summary>
        /// Allows Move for any drag except a camera drag, based on the drag type stored in
        /// ucspread.
        /// </summary>
        private void treeviewMonitorSpot_DragOver(object sender, DragEventArgs e)
        {
            if (ucspread.CurrentDragObject != DRAG_TYPE.CAMERA)
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Marks the monitor-spot tree as active and sets the drag type on the other view's spread,
        /// this spread and this control alike. The window-relative start point is what
        /// PreviewMouseMove measures the drag distance from.
        /// </summary>
        private void treeviewMonitorSpot_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_MONITORSPOT;
            // MonitorTile coupling
            MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.MONITOR_SPOT;
            this.ucspread.CurrentDragObject = DRAG_TYPE.MONITOR_SPOT;
            this.CurrentDragObject = DRAG_TYPE.MONITOR_SPOT;
            startDragPoint = e.GetPosition(null);
        }

        /// <summary>
        /// A drag starts only with the left button held and the pointer moved past the system
        /// minimum drag distance from startDragPoint.
        /// </summary>
        private void treeviewMonitorSpot_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point currentMousePosition = e.GetPosition(null);

                if (Math.Abs(currentMousePosition.X - startDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(currentMousePosition.Y - startDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // The press must be on a TreeViewItem. Moves that start elsewhere in the tree
                    // are ignored.
                    TreeViewItem selectedItem = this.FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                    if (selectedItem == null)
                        return;
                    if (this.treeviewMonitorSpot.SelectedItem == null) return;

                    VMM.Model.UnitModel tempItem = this.treeviewMonitorSpot.SelectedItem as VMM.Model.UnitModel;

                    if (tempItem != null)
                    {
                        // The payload is a copy of the current item with its list emptied, then
                        // refilled with every selected item, so a multi-selection drags as one
                        // object.
                        VMM.Model.UnitModel tempListItem = tempItem.Copy();
                        tempListItem.ClearList();

                        foreach (VMM.Model.UnitModel itm in this.treeviewMonitorSpot.SelectedItems)
                            tempListItem.AddObjectData(itm);

                        // DoDragDrop does not return until the drop finishes or is cancelled.
                        DragDrop.DoDragDrop(selectedItem, tempListItem, DragDropEffects.Move);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        #endregion - DragMove -
        #endregion - treeviewMonitorSpot -

        #region - treeviewTileSpot -
        #region - DragMove -
        /// <summary>
        /// Same rule as the monitor-spot tree: Move unless a camera is being dragged.
        /// </summary>
        private void treeviewTileSpot_DragOver(object sender, DragEventArgs e)
        {
            if (ucspread.CurrentDragObject != DRAG_TYPE.CAMERA)
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Marks the tile-spot tree as active and sets the TILE_SPOT drag type on the other view's
        /// spread, this spread and this control. It also records the start point.
        /// </summary>
        private void treeviewTileSpot_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_TILESPOT;
            // TileSpot coupling
            MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.TILE_SPOT;
            this.ucspread.CurrentDragObject = DRAG_TYPE.TILE_SPOT;
            this.CurrentDragObject = DRAG_TYPE.TILE_SPOT;
            startDragPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Same drag start as the monitor-spot tree, using treeviewTileSpot's selection.
        /// </summary>
        private void treeviewTileSpot_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point currentMousePosition = e.GetPosition(null);

                if (Math.Abs(currentMousePosition.X - startDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(currentMousePosition.Y - startDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // The press must be on a TreeViewItem. Moves that start elsewhere in the tree
                    // are ignored.
                    TreeViewItem selectedItem = this.FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                    if (selectedItem == null)
                        return;
                    if (this.treeviewTileSpot.SelectedItem == null) return;

                    VMM.Model.UnitModel tempItem = this.treeviewTileSpot.SelectedItem as VMM.Model.UnitModel;

                    if (tempItem != null)
                    {
                        // The payload is a copy of the current item with its list emptied, then
                        // refilled with every selected item, so a multi-selection drags as one
                        // object.
                        VMM.Model.UnitModel tempListItem = tempItem.Copy();
                        tempListItem.ClearList();

                        foreach (VMM.Model.UnitModel itm in this.treeviewTileSpot.SelectedItems)
                            tempListItem.AddObjectData(itm);

                        // DoDragDrop does not return until the drop finishes or is cancelled.
                        DragDrop.DoDragDrop(selectedItem, tempListItem, DragDropEffects.Move);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        #endregion - DragMove -
        #endregion - treeviewTileSpot -

        #region - treeviewMSeq -
        #region - DragMove -
        /// <summary>
        /// Allows Move for any drag except a camera drag, using ucspread's drag type.
        /// </summary>
        private void treeviewMSeq_DragOver(object sender, DragEventArgs e)
        {
            if (ucspread.CurrentDragObject != DRAG_TYPE.CAMERA)
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Marks the monitor-sequence tree as active and sets MONITOR_SEQUENCE on the other view's
        /// spread, this spread and this control. It also records the start point.
        /// </summary>
        private void treeviewMSeq_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_MONITORSEQUENCE;
            // MonitorSeq coupling
            MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.MONITOR_SEQUENCE;
            this.ucspread.CurrentDragObject = DRAG_TYPE.MONITOR_SEQUENCE;
            this.CurrentDragObject = DRAG_TYPE.MONITOR_SEQUENCE;
            startDragPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Same drag start as the other trees, using treeviewMSeq's selection.
        /// </summary>
        private void treeviewMSeq_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point currentMousePosition = e.GetPosition(null);

                if (Math.Abs(currentMousePosition.X - startDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(currentMousePosition.Y - startDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // The press must be on a TreeViewItem. Moves that start elsewhere in the tree
                    // are ignored.
                    TreeViewItem selectedItem = this.FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                    if (selectedItem == null)
                        return;
                    if (this.treeviewMSeq.SelectedItem == null) return;
                    VMM.Model.UnitModel tempItem = this.treeviewMSeq.SelectedItem as VMM.Model.UnitModel;

                    if (tempItem != null)
                    {
                        // The payload is a copy of the current item with its list emptied, then
                        // refilled with every selected item, so a multi-selection drags as one
                        // object.
                        VMM.Model.UnitModel tempListItem = tempItem.Copy();
                        tempListItem.ClearList();

                        foreach (VMM.Model.UnitModel itm in this.treeviewMSeq.SelectedItems)
                            tempListItem.AddObjectData(itm);

                        // DoDragDrop does not return until the drop finishes or is cancelled.
                        DragDrop.DoDragDrop(selectedItem, tempListItem, DragDropEffects.Move);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        #endregion - DragMove -
        #region - SelectedItemChanged -
        /// <summary>
        /// Records the sequence tree as active. The new selection becomes null if it is not a
        /// UnitModel.
        /// </summary>
        private void treeviewMSeq_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_MONITORSEQUENCE;
            selectedLayoutNodeItem = e.NewValue as VMM.Model.UnitModel;
        }
        #endregion - SelectedItemChanged -
        #endregion - treeviewMSeq -

        #region - treeviewTileSpot -
        #region - SelectedItemChanged -
        /// <summary>
        /// Records the tile-spot tree as active. The new selection becomes null if it is not a
        /// UnitModel.
        /// </summary>
        private void treeviewTileSpot_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_TILESPOT;
            selectedLayoutNodeItem = e.NewValue as VMM.Model.UnitModel;
        }
        #endregion - SelectedItemChanged -
        #endregion - treeviewTileSpot -

        #region - treeviewMonitorSpot -
        #region - SelectedItemChanged -
        /// <summary>
        /// Records the monitor-spot tree as active. The new selection becomes null if it is not a
        /// UnitModel.
        /// </summary>
        private void treeviewMonitorSpot_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_MONITORSPOT;
            selectedLayoutNodeItem = e.NewValue as VMM.Model.UnitModel;
        }
        #endregion - SelectedItemChanged -
        #endregion - treeviewMonitorSpot -

        #region - treeviewAPP -
        #region - SelectedItemChanged -
        /// <summary>
        /// Records the app tree as active. The new selection becomes null if it is not a UnitModel.
        /// </summary>
        private void treeviewAPP_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_APP;
            selectedLayoutNodeItem = e.NewValue as VMM.Model.UnitModel;
        }
        #endregion - SelectedItemChanged -
        #endregion - treeviewAPP -
        #endregion - treeview -

        #region - searchPanel -
        #region - monitorlayout searchPanel -
        /// <summary>
        /// In the app tree, Move is allowed unless the stored drag type is APP.
        /// </summary>
        private void treeviewAPP_DragOver(object sender, DragEventArgs e)
        {
            if (ucspread.CurrentDragObject != DRAG_TYPE.APP)
            {
                e.Effects = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Same drag start and multi-selection payload as the other trees, using treeviewAPP.
        /// </summary>
        private void treeviewAPP_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point currentMousePosition = e.GetPosition(null);

                if (Math.Abs(currentMousePosition.X - startDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(currentMousePosition.Y - startDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // The press must be on a TreeViewItem. Moves that start elsewhere in the tree
                    // are ignored.
                    TreeViewItem selectedItem = this.FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
                    if (selectedItem == null)
                        return;
                    if (this.treeviewAPP.SelectedItem == null) return;
                    VMM.Model.UnitModel tempItem = this.treeviewAPP.SelectedItem as VMM.Model.UnitModel;

                    if (tempItem != null)
                    {
                        // The payload is a copy of the current item with its list emptied, then
                        // refilled with every selected item, so a multi-selection drags as one
                        // object.
                        VMM.Model.UnitModel tempListItem = tempItem.Copy();
                        tempListItem.ClearList();

                        foreach (VMM.Model.UnitModel itm in this.treeviewAPP.SelectedItems)
                            tempListItem.AddObjectData(itm);

                        // DoDragDrop does not return until the drop finishes or is cancelled.
                        DragDrop.DoDragDrop(selectedItem, tempListItem, DragDropEffects.Move);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other trees, this sets the APP drag type on the other view's spread and on
        /// this control, but not on this.ucspread.
        /// </summary>
        private void treeviewAPP_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            gSelectedTreeItem = SELECTED_TREEITEM.SELECTED_APP;
            // APP coupling
            MonitorLayoutView.ucspread_MonitorLayout.CurrentDragObject = DRAG_TYPE.APP;
            this.CurrentDragObject = DRAG_TYPE.APP;
            startDragPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Rebuilds the layout tree filtered by the search box text.
        /// </summary>
        private void layoutSearchButton_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshLayoutTreeView(monitorlayoutSearchTextbox.Text);
        }
        #endregion - monitorlayout searchPanel -

        #region - camera searchPanel -
        /// <summary>
        /// Filters the camera tree with the current search box text.
        /// </summary>
        private void cameraSearchButton_Click(object sender, RoutedEventArgs e)
        {
            SearchCameraTreeFiltering(cameraSearchTextbox.Text);
        }
        /// <summary>
        /// Checking the search option radio reapplies the same text filter.
        /// </summary>
        private void cameraSearchOptionAsginRadio_Checked(object sender, RoutedEventArgs e)
        {
            SearchCameraTreeFiltering(cameraSearchTextbox.Text);
        }
        #endregion - camera searchPanel -

        #region - wallLayout searchPanel -
        /// <summary>
        /// Runs only when the wall-layout search box becomes empty, and restores the full list of
        /// layouts for the selected wall.
        /// </summary>
        private void textboxWallLayoutNameSearch_TextChanged(object sender, RoutedEventArgs e)
        {
            if (wallayoutSearchTextbox.Text.Length == 0)
            {
                List<BaseConfig> lst = dataCenter.SelectItemList(CONFIGURATION_TYPE.WALLLAYOUT, "list") as List<BaseConfig>;
                // The selected node is captured before the collection is cleared, so it can be
                // reselected after the redraw.
                WallLayoutNodeItem nodeItem = WallLayoutTree.SelectedItem as WallLayoutNodeItem;
                WallLayoutNodeCollection.Clear();
                // The collection is already cleared, so with no wall selected the list stays
                // empty.
                if (this.ucSelectedWallDevice == null) return;
                VideoWall wall = this.ucSelectedWallDevice.DeepCopy();

                if (wall == null) return;

                if (lst != null)
                {
                    // Sorts the list returned by the data center in place, by Name, then keeps
                    // only layouts whose m_WallUuid is the selected wall's Uuid.
                    lst.Sort((a, b) => a.Name.CompareTo(b.Name));
                    foreach (WallLayout wallLayout in lst)
                    {
                        if (wall.Uuid == wallLayout.m_WallUuid)
                        {
                            WallLayoutNodeCollection.Add(new WallLayoutNodeItem(wallLayout, false));
                        }
                    }
                }
                RetainSelectedItemBeforeRedraw(nodeItem);
            }
        }

        private void wallayoutSearchButton_Click(object sender, RoutedEventArgs e)
        {
            WallLayoutSearchSort();
        }
        #endregion - wallLayout searchPanel -
        #endregion - searchPanel -

        #region - sorting -
        /// <summary>
        /// Reorders the wall-layout list by name when index 0 is selected, otherwise by creation
        /// time. The toggle button's checked state chooses ascending order.
        /// </summary>
        private void WallLayoutSearchOrderingCombobox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (WallLayoutTree != null && WallLayoutTree.Items != null)
            {
                List<WallLayoutNodeItem> sortedList = new List<WallLayoutNodeItem>();
                bool isAscending = false;

                if(wallLayoutSearchButton.IsChecked == true)
                  isAscending = true;
                
                if (isAscending)
                {
                    if (WallLayoutSearchOrderingCombobox.SelectedIndex == 0)
                        sortedList = WallLayoutNodeCollection.OrderBy(item => item.Text).ToList();
                    else
                        sortedList = WallLayoutNodeCollection.OrderBy(item => item.CreateTime).ToList();
                }
                else
                {
                    if (WallLayoutSearchOrderingCombobox.SelectedIndex == 0)
                        sortedList = WallLayoutNodeCollection.OrderByDescending(item => item.Text).ToList();
                    else
                        sortedList = WallLayoutNodeCollection.OrderByDescending(item => item.CreateTime).ToList();
                }
                

                // The collection is rebuilt only when a layout node is selected. With no
                // selection, the sorted list is not applied.
                if (sortedList != null && selectedWallLayoutNodeItem != null)
                {
                    int i = 0;
                    int selectedNode = 0;
                    string selectedString = selectedWallLayoutNodeItem.Uid;
                    WallLayoutNodeCollection.Clear();
                    foreach (WallLayoutNodeItem item in sortedList)
                    {
                        WallLayoutNodeCollection.Add(item);
                        // Finds the selected node's new position by Uid. With no match,
                        // selectedNode stays 0 and the first item is selected.
                        if (item.Uid.Equals(selectedString))
                        {
                            selectedNode = i;
                        }
                        ++i;
                    }
                    // ContainerFromIndex returns null when the container for that row has not been
                    // generated, and then nothing is selected.
                    TreeViewItem treeItem = WallLayoutTree.ItemContainerGenerator.ContainerFromIndex(selectedNode) as TreeViewItem;
                    if (treeItem != null)
                        treeItem.IsSelected = true;
                }
            }
        }
        #endregion - sorting -
        
        /// <summary>
        /// Shows the selected saved layout on the selected wall. A wall and a layout must both be
        /// selected.
        /// </summary>
        private void button_DisplaySavedWallLayout_Click(object sender, RoutedEventArgs e)
        {
            CommonLib.Language lang = CommonLib.Language.GetInstance();

            VideoWall wall = this.ucSelectedWallDevice == null ? null : this.ucSelectedWallDevice.DeepCopy();
            if (wall == null)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.SYSTEM, lang.GetText("IDS_SVM_MSG_SELECTWALL"), this);
                return;
            }

            if (selectedWallLayoutNodeItem == null)
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.SYSTEM, lang.GetText("IDS_SVM_MSG_PLEASE_SELECT_WALLLAYOUT"), this);
                return;
            }

            CommonLib.WALLMODE wallMode = systemManager.SVMC_GetWallMode(wall.Uuid);

            // The layout is applied only when the wall reports no active mode. Otherwise the user
            // is told which mode is running, and nothing is sent.
            if (wallMode == CommonLib.WALLMODE.NONE)
            {
                systemManager.SVMC_SetWallMode(wall.ParentUuid, wall.Uuid, WALLMODE.LAYOUT, selectedWallLayoutNodeItem.wallLayout.Uuid);
            }
            else
            {
                string wallMessage = lang.GetText("IDS_SVM_MSG_ERR_WALLMODE_OPERATING") + System.Environment.NewLine;

                if (wallMode == WALLMODE.SEQUENCE)
                {
                    wallMessage += "[" + lang.GetText("IDS_SVM_WALL_SEQUENCE") + "]";
                }
                else if (wallMode == WALLMODE.SPOT)
                {
                    wallMessage += "[" + lang.GetText("IDS_SVM_WALL_SPOT") + "]";
                }
                else if (wallMode == WALLMODE.LAYOUT)
                {
                    wallMessage += "[" + lang.GetText("IDS_SVM_WALL_LAYOUT") + "]";
                }
                else
                {
                    wallMessage += "[" + lang.GetText("IDS_SVM_ERROR_UNKNOWN") + "]";
                }
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.INFORMATION, wallMessage, this);
            }
        }

        #region - NetPCTreeSelectEvent -
        public event NetPCButtonEventHandler MouseButtonClicked;
        #endregion - NetPCTreeSelectEvent -

        #region - NetPC -
        private void buttonNewNetPC_Click(object sender, RoutedEventArgs e)
        {
        }

        private void buttonDeleteNetPC_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion - NetPC -

        #region - APP -
        private void buttonNewAPP_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the file explorer used to pick an application path. The GetSubFolder handler is
        /// attached before the root "C:\\" listing is requested from the wall.
        /// </summary>
        private void popupNewAPP_buttonFindClick()
        {
            popupNewAPP.window = new WPF_Explorer_Tree.Window1();

            popupNewAPP.window.GetSubFolder += new WPF_Explorer_Tree.Window1.GetSubFolderEventHandler(window_GetSubFolder);

            popupNewAPP_getDir("C:\\");

            popupNewAPP.window.DoubleClickTreeItem += new WPF_Explorer_Tree.Window1.DoubleClickTreeItemEventHandler(window_DoubleClickTreeItem);
            // ShowDialog blocks until the explorer window closes.
            popupNewAPP.window.ShowDialog();
        }

        /// <summary>
        /// A selected path with no '.' is treated as a folder and rejected with an alert. Otherwise
        /// the path is copied to the popup and the explorer is closed.
        /// </summary>
        private void window_DoubleClickTreeItem()
        {
            if (!popupNewAPP.window.strSelectedFilePath.Contains("."))
            {
                CommonLib.Language lang = CommonLib.Language.GetInstance();
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.SYSTEM, lang.GetText("IDS_SVM_MSG_SELECT_FILE"), FindParentWindow(this));
            }
            else
            {
                popupNewAPP.textboxPath.Text = popupNewAPP.window.strSelectedFilePath;
                popupNewAPP.window.Close();
            }
        }

        /// <summary>
        /// Fills the explorer tree node saved in gSender by the most recent window_GetSubFolder
        /// call with the returned directory info.
        /// </summary>
        private void window_SetSubFolder(IPWallDirInfo ipwallDirInfo)
        {
            popupNewAPP.window.WindowLoded();

            popupNewAPP.window.SetDirTreeItem(gSender, ipwallDirInfo);
        }

        /// <summary>
        /// Saves the tree node that asked, so the reply in window_SetSubFolder can be placed under
        /// it. It then requests that folder's listing from the selected wall.
        /// </summary>
        private void window_GetSubFolder(string header, object sender)
        {
            gSender = sender;
            systemManager.SVMC_GetIPWallDirInfo(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, header);
        }


        /// <summary>
        /// Needs ucSelectedWallDevice to be set, because the request is addressed by the wall's
        /// parent Uuid and Uuid.
        /// </summary>
        private void popupNewAPP_getDir(string header)
        {
            //Wall의 IP url을 선택한다.
            systemManager.SVMC_GetIPWallDirInfo(ucSelectedWallDevice.ParentUuid, ucSelectedWallDevice.Uuid, header);
        }

        /// <summary>
        /// Closing goes through the application dispatcher with BeginInvoke, so it runs later on
        /// the UI thread and does not wait here.
        /// </summary>
        private void popupNewAPP_closeWindowapp(popupAPP app)
        {
            //app이 request가 accept 되었을 때 발생
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        delegate
                        {
                            app.Close();
                        }));
        }

        private void popupNewAPP_AddAppTree(List<BaseObj> lstData)
        {
        }

        private void buttonDeleteAPP_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion - APP -
        #endregion - region local function -
    }
}
