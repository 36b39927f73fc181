/*
 * Builds and resizes a FarPoint spread grid that draws a video wall as one cell per monitor tile.
 * MakeNavigatorWalllayoutSpreadTable parses a wall pattern string into row and column counts,
 * source indices and item types. It then matches each tile with its wall monitor and its layout
 * entry, and stores a MonitorTile in each cell's Tag. MakeImportWallSpreadTable re-reads those
 * tags for decoder cells, rebuilds them from imported wall data, and repaints each one through
 * SetMultiOptionCellType. All of these methods share m_fpSpreadWall_Sheet1 and the cached spread
 * sizes, and each cell's Tag is the tile state that later passes read back.
 */
namespace VMM
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using FarPoint.Win;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;
    using VMM.Model;
    using System.Windows.Forms;
    using CommonLib;
    using LogLib;
    using CommonLib.Channels;
    using Image = System.Drawing.Image;
    using CursorType = FarPoint.Win.Spread.CursorType;

    public partial class ucSpreadSheet : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Fills the navigator grid from a wall device and one of its wall layouts, and returns
        /// true once every tile has a tag. It returns false if the layout is null or the pattern
        /// lists fewer source indices than cells. It also returns false on any exception, such as a
        /// pattern with fewer '@' sections or non-numeric counts, which is logged. The sheet's
        /// style settings below are applied even when the method then returns false.
        /// </summary>
        public bool MakeNavigatorWalllayoutSpreadTable(CommonLib.Channels.VideoWall wallDevice, CameraWallLayout wallLayout)
        {
            try
            {

                m_fpSpreadWall_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;
                m_fpSpreadWall_Sheet1.ColumnHeader.Visible = false;
                m_fpSpreadWall_Sheet1.OperationMode = OperationMode.ReadOnly;
                m_fpSpreadWall_Sheet1.RowHeader.Visible = false;

                if (wallLayout == null)
                {
                    return false;
                }

                // The wall device and its id are kept in fields so that later handlers on this
                // control can reach the wall that is shown.
                pWallDevice = wallDevice;
                WallUuid = wallDevice.Uuid;
                double nCellHeight = 0;
                double nCellWidth = 0;

                // When the WPF host has not been laid out yet, its actual size is 0, so a fixed
                // 685 x 325 area is used to size the cells.
                if (fpSpread.ActualHeight == 0 || fpSpread.ActualWidth == 0)
                {
                    m_fpSpreadWallHeight = 325;
                    m_fpSpreadWallWidth = 685;
                }
                else
                {
                    m_fpSpreadWallHeight = fpSpread.ActualHeight;
                    m_fpSpreadWallWidth = fpSpread.ActualWidth;
                }

                //////////////////////////////////////////////////////////////
                //Wall 정보에서 각 Monitor 들에 대한 Informaiton 정보 획득 //
                //////////////////////////////////////////////////////////////

                //////////////////////////////////////////////////////////////
                //Monitor 들의 index 정보를 이용하여 각각의 Tile에 대한 정보 //
                //획득                                              //
                //////////////////////////////////////////////////////////////

                string strSourceIndex = wallLayout.m_strWallPattern;
                // The pattern has '@'-separated sections. In the first section, comma field 1 is
                // the row count and field 2 the column count. For example, a first section of
                // "a,2,3" gives 2 rows and 3 columns. The second section holds one comma-separated
                // source index per cell, and the third holds '#'-separated item types.
                string strRow;
                string strColumn;
                string strMatrix;
                string strItemType;
                strRow = strSourceIndex.Split('@')[0];
                strRow = strRow.Split(',')[1];
                strColumn = strSourceIndex.Split('@')[0];
                strColumn = strColumn.Split(',')[2];
                strMatrix = wallLayout.m_strWallPattern;
                strMatrix = strMatrix.Split('@')[1];
                string[] arrStr = strMatrix.Split(',');
                strItemType = wallLayout.m_strWallPattern;
                strItemType = strItemType.Split('@')[2];
                string[] arrStrItemType = strItemType.Split('#');


                uint nRow = UInt32.Parse(strRow);
                uint nCol = UInt32.Parse(strColumn);

                m_fpSpreadWall_Sheet1.SelectionStyle = SelectionStyles.SelectionColors;
                bool bWarnningSvmTile = false;

                m_fpSpreadWall_Sheet1.RowCount = (int)nRow;
                m_fpSpreadWall_Sheet1.ColumnCount = (int)nCol;

                m_fpSpreadWall_Sheet1.ClearSpanCells();
                // nWallMonitorIndexing is the 1-based running tile number, and sourceIndexIndex is
                // its 0-based twin into the source list. Both advance once per cell in row-major
                // order.
                uint nWallMonitorIndexing = 1;
                int sourceIndexIndex = 0;
                // Dividing a double by the uint count gives fractional sizes. For example, 325 / 5
                // rows = 65 and 685 / 4 columns = 171.25.
                nCellHeight = m_fpSpreadWallHeight / nRow;
                nCellWidth = m_fpSpreadWallWidth / nCol;
                for (int i = 0; i < nRow; i++)
                {
                    for (int j = 0; j < nCol; j++)
                    {
                        m_fpSpreadWall_Sheet1.Cells[i, j].Border = m_compoundBorder;
                        m_fpSpreadWall_Sheet1.Columns[j].Width = (float)nCellWidth;

                        // Stops the build part-way when the pattern has fewer source indices than
                        // the sheet has cells. The grid is left partly filled and the mouse
                        // handler is not rewired.
                        if (sourceIndexIndex >= arrStr.Count()) return false;

                        // Tag 값 생성
                        MonitorTile mTile = new MonitorTile();
                        mTile.nSourceIndex = Convert.ToUInt16(arrStr[sourceIndexIndex]);
                        // The walllayout item list is indexed by the same position as the pattern,
                        // so it must hold at least as many entries as there are cells.
                        mTile.nItemType = wallLayout.m_lstWalllayoutItem[sourceIndexIndex].m_nMonitorItemType;

                        int devCount = 0;
                        for (int idx = 0; idx < wallDevice.m_lstWallMonitor.Count; idx++)
                        {
                            if (wallDevice.m_lstWallMonitor[idx].m_nSourceIndex == mTile.nSourceIndex && wallDevice.m_lstWallMonitor[idx].m_DecoderUuid != Guid.Empty)
                            {
                                break;
                            }

                            if (wallDevice.m_lstWallMonitor[idx].m_nMonitorSourceType == SVM_DEVICE_TYPE.DEVICE_TYPE_SVM)
                            {
                                break;
                            }
                            devCount++;
                        }

                        // A tile with no wall monitor for its source index is painted gray and its
                        // source index is reset to 0. The same happens when the monitor's source
                        // type is NONE.
                        CommonLib.Channels.WallMonitor monitor = GetWallMonitorInfo(wallDevice, mTile.nSourceIndex);

                        if (monitor != null)
                        {
                            DecoderServer decoderServer = dataCenter.SelectItem(CHANNEL_TYPE.CT_DECODER, monitor.m_DecoderUuid) as DecoderServer;
                            if (decoderServer != null)
                            {
                                mTile.nDecoderType = decoderServer.m_nDecoderType;
                            }

                            if (monitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.DEVICE_TYPE_NONE)
                            {
                                m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.Gray;
                                mTile.nSourceIndex = 0;
                            }
                            else if (monitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.DEVICE_TYPE_SVM)
                            {
                                m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.PaleGreen;
                            }
                            else if (monitor.m_nMonitorSourceType == SVM_DEVICE_TYPE.DEVICE_TYPE_DECODER)
                            {
                                m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.White;
                            }
                        }
                        else
                        {
                            m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.Gray;
                            mTile.nSourceIndex = 0;
                        }

                        string cellIndex = "";
                        // Looks for the layout entry whose position matches the tile's running
                        // number. For example, in a 2 x 3 wall, cell (1,0) is the fourth tile and
                        // matches idx 3. If the list is shorter than the tile count, later tiles
                        // get no layout data. If the list is empty, the monitor fields set inside
                        // this loop are not filled at all.
                        for (int idx = 0; idx < wallLayout.m_lstLayoutInfo.Count(); idx++)
                        {
                            if (monitor != null)
                            {
                                mTile.nWallMonitorIndex = monitor.m_nWallMonitorIndex;
                                mTile.nDeviceType = monitor.m_nMonitorSourceType;
                                mTile.DecoderUuid = monitor.m_DecoderUuid;
                            }
                            else
                            {
                                mTile.nDeviceType = SVM_DEVICE_TYPE.DEVICE_TYPE_NONE;
                                mTile.DecoderUuid = Guid.Empty;
                            }
                            if (idx + 1 == nWallMonitorIndexing)
                            {
                                // if source type is SVM then keep non value

                                if (mTile.nDeviceType == SVM_DEVICE_TYPE.DEVICE_TYPE_DECODER && monitor.m_DecoderUuid != Guid.Empty)
                                {
                                    mTile.LayoutItemUuid = wallLayout.m_lstLayoutInfo[idx].Uuid;
                                    mTile.nDecoderMonitorIndex = monitor.m_nDecoderMonitorIndex;
                                }
                                else
                                {
                                    mTile.LayoutItemUuid = Guid.Empty;
                                }


                                CommonLib.Channels.Layout layout = null;
                                layout = dataCenter.SelectItem(CONFIGURATION_TYPE.CT_LAYOUT, mTile.LayoutItemUuid) as CommonLib.Channels.Layout;
                                if (layout != null)
                                {
                                    mTile.nScreenMode = layout.m_nScreenMode;
                                    // An NVR decoder only accepts single-screen or 2x2 layouts.
                                    // Any other pattern clears the tile's layout id, text and item
                                    // type.
                                    if (mTile.nDecoderType == DECODER_TYPE.DEVICE_TYPE_NVR && (layout.m_nPattern != CommonLib.LAYOUT_PATTERN.SINGLE_SCREEN && layout.m_nPattern != LAYOUT_PATTERN.TWO_BY_TWO))
                                    {
                                        mTile.LayoutItemUuid = Guid.Empty;
                                        mTile.strItemInfo = "";
                                        mTile.strMLName = "";
                                        mTile.nItemType = CommonLib.MONITOR_ITEM_TYPE.MONITOR_ITEM_NONE;
                                        bWarnningSvmTile = true;
                                    }
                                    else
                                    {
                                        mTile.strItemInfo = "[LIVE]" + layout.Name + "(" + mTile.LayoutItemUuid + ")";
                                        cellIndex = "(" + mTile.LayoutItemUuid + ")";
                                    }

                                    mTile.nLayoutPattern = layout.m_nPattern;
                                    mTile.nLayoutType = layout.m_nLayoutType;

                                    if (mTile.nLayoutType == LAYOUT_TYPE.LT_GIS)
                                    {
                                        mTile.layoutCameraGroup.m_arrCamUuid = layout.m_arrCamUuid;
                                    }
                                    mTile.strMLName = layout.Name;

                                }
                                else
                                {
                                    // When no Layout is found for the id, the name, pattern and
                                    // cameras come from the wall layout's own entry.
                                    mTile.strItemInfo = wallLayout.m_lstLayoutInfo[idx].Name;
                                    mTile.strMLName = wallLayout.m_lstLayoutInfo[idx].Name;

                                    // Any non-empty camera id in the first MAX_SCREEN_TILE_NUM
                                    // slots marks the tile as a GIS layout. The entry's camera
                                    // array must have at least that many slots.
                                    for (int count = 0; count < CommonLib.DEF_VALUE.MAX_SCREEN_TILE_NUM; count++)
                                    {
                                        if (wallLayout.m_lstLayoutInfo[idx].m_arrCamUuid[count] != Guid.Empty)
                                        {
                                            mTile.nLayoutType = LAYOUT_TYPE.LT_GIS;
                                            break;
                                        }
                                    }
                                    mTile.nLayoutPattern = wallLayout.m_lstLayoutInfo[idx].m_nPattern;
                                    mTile.layoutCameraGroup.m_nPattern = wallLayout.m_lstLayoutInfo[idx].m_nPattern;
                                    mTile.layoutCameraGroup.m_arrCamUuid = wallLayout.m_lstLayoutInfo[idx].m_arrCamUuid;

                                    mTile.nItemType = wallLayout.m_lstWalllayoutItem[idx].m_nMonitorItemType;
                                }

                                break;
                            }
                        }

                        this.SetCellText(SPREAD_TYPE.WALLLAYOUT_NAVIGATOR, i, j, mTile.nWallMonitorIndex.ToString(), mTile.strMLName);

                        // The cell keeps a copy of the tile, so each cell's Tag holds its own
                        // state for the handlers and passes that read it later.
                        m_fpSpreadWall_Sheet1.Cells[i, j].Tag = mTile.Copy();

                        // Sequence, monitor-spot and tile-spot tiles are locked and shaded light
                        // gray. The spread's locked-cell cursor is set to an arrow.
                        if (mTile.nItemType == MONITOR_ITEM_TYPE.MONITOR_SEQUENCE || mTile.nItemType == MONITOR_ITEM_TYPE.MONITOR_SPOT || mTile.nItemType == MONITOR_ITEM_TYPE.TILE_SPOT)
                        {
                            m_fpSpreadWall_Sheet1.Cells[i, j].Locked = true;
                            m_fpSpreadWall.SetCursor(CursorType.LockedCell, System.Windows.Forms.Cursors.Arrow);
                            m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.LightGray;
                        }

                        nWallMonitorIndexing += 1;
                        sourceIndexIndex++;
                    }
                    // Each row height is set after all of that row's columns have been handled.
                    m_fpSpreadWall_Sheet1.Rows[i].Height = (float)nCellHeight;
                }

                //Cell Merge
                SetMerge(SPREAD_TYPE.WALLLAYOUT_NAVIGATOR, wallLayout.m_strWallPattern, wallDevice.m_nWallType);

                // The handler is removed before it is added, so a rebuild attaches only one
                // MouseUp handler. Removing a handler that was never attached does nothing.
                m_fpSpreadWall.MouseUp -= new System.Windows.Forms.MouseEventHandler(m_fpSpreadWall_MouseUp);
                m_fpSpreadWall.MouseUp += new System.Windows.Forms.MouseEventHandler(m_fpSpreadWall_MouseUp);
                // Selection restarts at the top-left cell. The spread's Tag records that the
                // navigator mode now owns the grid.
                nSelectedRow = 0;
                nSelectedColumn = 0;
                m_fpSpreadWall.Tag = SPREAD_TYPE.WALLLAYOUT_NAVIGATOR;

                return true;
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.StackTrace);
                LogManager.OutputDebugString("[NONE]" + "ucSpreadSheet.MakeWalllayoutSpreadTable" + " - [EXCEPTION] " + e.Message, SUB_LOG_TYPE.EXCEPTION_LOG);
                return false;
            }
        }


        

        // for WallLayout
        #region public void SetMultiOptionCellType(int nRow, int nCol, MonitorTile mTile)

        public void SetMultiOptionCellType(int nRow, int nCol, MonitorTile mTile, uint nWallMonitorIndex)
        {
            // Builds one cell's multi-option cell type. It picks a background color and picture
            // from the tile's device type and layout type, adds a lock overlay, and shows the tile
            // name as the single item. The image files are loaded from the application base
            // directory. Load failures outside the try block below reach the caller.
            FarPoint.Win.Spread.CellType.MultiOptionCellType multiOption = new FarPoint.Win.Spread.CellType.MultiOptionCellType();
            Picture img = null;

            CommonLib.Channels.Layout layout = dataCenter.SelectItem(CONFIGURATION_TYPE.CT_LAYOUT, mTile.LayoutItemUuid) as CommonLib.Channels.Layout;

            // SVM and NONE tiles get a transparent picture and differ only in color, PaleGreen
            // versus Gray. Decoder tiles get a picture chosen by layout type.
            if (mTile.nDeviceType == SVM_DEVICE_TYPE.DEVICE_TYPE_SVM)
            {
                m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.PaleGreen;
                img = new FarPoint.Win.Picture(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
            }
            else if (mTile.nDeviceType == SVM_DEVICE_TYPE.DEVICE_TYPE_NONE)
            {
                m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.Gray;
                img = new FarPoint.Win.Picture(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
            }
            else if (mTile.nDeviceType == SVM_DEVICE_TYPE.DEVICE_TYPE_DECODER)
            {
                m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.White;
                switch (mTile.nLayoutType)
                {
                    case CommonLib.LAYOUT_TYPE.LT_LIVE:
                        // A live layout in PIP or FULL screen mode shows the map icon. Otherwise
                        // the icon follows the item type, and normal items get the plain monitor
                        // icon.
                        if (layout != null && (layout.m_nScreenMode == CommonLib.SCREEN_MODE.PIP || layout.m_nScreenMode == CommonLib.SCREEN_MODE.FULL))
                        {
                            img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_map_normal.png"));
                        }
                        else
                        {
                            if (mTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.MONITOR_SEQUENCE)
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_MonitorSequence.png"));
                            else if (mTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.MONITOR_SPOT)
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_MonitorSpot.png"));
                            else if (mTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.TILE_SPOT)
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_TileSpot.png"));
                            else
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_normal.png"));
                        }

                        break;

                    case CommonLib.LAYOUT_TYPE.LT_SVM:
                        // Because && binds tighter than ||, this reads as (empty layout id and SVM
                        // type) or source index 0. Either case gives a transparent picture.
                        if (mTile.LayoutItemUuid == Guid.Empty && mTile.nLayoutType == LAYOUT_TYPE.LT_SVM || mTile.nSourceIndex == 0)
                        {
                            img = new FarPoint.Win.Picture(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
                        }
                        else
                        {
                            if (mTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.MONITOR_SEQUENCE)
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_MonitorSequence.png"));
                            else if (mTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.MONITOR_SPOT)
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_MonitorSpot.png"));
                            else if (mTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.TILE_SPOT)
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_TileSpot.png"));
                            else
                                img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_SVM.png"));
                        }
                        break;

                    case CommonLib.LAYOUT_TYPE.LT_GIS:
                        img = new FarPoint.Win.Picture(Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "monitor_GIS.png"));
                        break;

                    default:
                        img = new FarPoint.Win.Picture(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
                        break;
                }
            }

            // An empty layout id replaces whatever picture was chosen above with the transparent
            // one, whatever the device type.
            if (mTile.LayoutItemUuid == Guid.Empty)
            {
                img = new FarPoint.Win.Picture(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
            }
            Image imgAlarm;

            // The overlay shows a lock icon only on cells already locked on the sheet, so the lock
            // state must be set before this method runs.
            if (!m_fpSpreadWall_Sheet1.Cells[nRow, nCol].Locked)
            {
                imgAlarm = System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "Transparency.png");
            }
            else
            {
                imgAlarm = System.Drawing.Image.FromFile(AppDomain.CurrentDomain.BaseDirectory + "CellLock.png");
            }

            try
            {
                int imgFalse;
                // A name that parses as the integer 0 puts the overlay in the True picture slot.
                // Any other number, or a name that is not a number, puts it in the False slot. For
                // example, "0" uses True, while "12" uses False.
                if (Int32.TryParse(mTile.strMLName, out imgFalse))
                {
                    if (imgFalse == 0)
                    {
                        multiOption.Picture.True = imgAlarm;
                    }
                    else
                    {
                        multiOption.Picture.False = imgAlarm;
                    }
                }
                else
                {
                    multiOption.Picture.False = imgAlarm;
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString("ucSpreadSheet.SetMultioptionCellType() -" + e.Message);
                LogManager.OutputDebugString("ucSpreadSheet.SetMultioptionCellType() -" + e.StackTrace);
            }

            if (null != img) //CELL BACKGROUND IMAGE
            {
                img.AlignVert = FarPoint.Win.VerticalAlignment.Bottom;
                img.AlignHorz = FarPoint.Win.HorizontalAlignment.Center;
                multiOption.BackgroundImage = img;
            }

            multiOption.Items = new string[] { mTile.strMLName };
            multiOption.TextAlign = FarPoint.Win.ButtonTextAlign.Bottom;
            m_fpSpreadWall_Sheet1.Cells[nRow, nCol].CellType = multiOption;
            m_fpSpreadWall_Sheet1.Cells[nRow, nCol].VerticalAlignment = CellVerticalAlignment.Center;
            m_fpSpreadWall_Sheet1.Cells[nRow, nCol].HorizontalAlignment = CellHorizontalAlignment.Center;

            // For any device type other than NONE, the item type overrides the color set above.
            // Sequence gives LightSeaGreen, monitor spot LightPink, tile spot LightSalmon and
            // normal White. An item type of NONE keeps the device color.
            if (mTile.nDeviceType != SVM_DEVICE_TYPE.DEVICE_TYPE_NONE)
            {
                switch (mTile.nItemType)
                {
                    case MONITOR_ITEM_TYPE.MONITOR_ITEM_NONE: break;
                    case MONITOR_ITEM_TYPE.MONITOR_NORMERL: m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.White; break;
                    case MONITOR_ITEM_TYPE.MONITOR_SEQUENCE: m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.LightSeaGreen; break;
                    case MONITOR_ITEM_TYPE.MONITOR_SPOT: m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.LightPink; break;
                    case MONITOR_ITEM_TYPE.TILE_SPOT: m_fpSpreadWall_Sheet1.Cells[nRow, nCol].BackColor = System.Drawing.Color.LightSalmon; break;
                }
            }
        }
        #endregion



        //fpSpreadWall
        #region public void MakeImportWallSpreadTable(Spread_Type Spread_Type, WallDevice wallDevice, WallInfoEx2 walllinfoex2)

        public void MakeImportWallSpreadTable(SPREAD_TYPE Spread_Type, CommonLib.Channels.VideoWall wallDevice, CommonLib.WallInfoEx2 walllinfoex2)
        {
            // Rebuilds the tiles of decoder cells from imported wall data, walking the wall
            // device's rows and columns in row-major order. Cells whose current tag is not a
            // decoder keep their tag and look. They still advance the counters, so source indices
            // stay aligned with the pattern. Span cells are cleared before the pattern is checked,
            // even when the pattern then turns out to be empty.
            Language hand = CommonLib.Language.GetInstance();
            m_fpSpreadWall_Sheet1.ClearSpanCells();

            uint nWallMonitorIndexing = 1;
            int i = 0;
            
            // An empty pattern only raises an alert and leaves the grid unchanged apart from the
            // cleared spans.
            if (walllinfoex2.strWallPattern == "")
            {
                popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.MESSAGEBOX_TITLE_ALERT, hand.GetText("IDS_SVM_MSG_FAIL_TO_LOAD_WALLLAYOUT_INFO"), this);
            }
            else
            {

                string strSourceIndex = walllinfoex2.strWallPattern;
                string strMatrix;
                string strItemType;
                // Only the second '@' section, the per-cell source indices, is used here.
                // arrStr[i] throws if the pattern lists fewer entries than the wall has cells, and
                // that exception is not caught in this method.
                strMatrix = strSourceIndex.Split('@')[1];
                string[] arrStr = strMatrix.Split(',');

                strItemType = walllinfoex2.strWallPattern;
                strItemType = strItemType.Split('@')[2];
                string[] arrStrItemType = strItemType.Split('#');

                for (int nRow = 0; nRow < wallDevice.m_nRow; nRow++)
                {
                    for (int nCol = 0; nCol < wallDevice.m_nColumn; nCol++)
                    {
                        // The existing tag decides whether a cell is rebuilt. This assumes the
                        // grid was filled earlier with MonitorTile tags that have the same shape.
                        MonitorTile mTile = GetMonitorTileTag(nRow, nCol);
                        if (mTile.nDeviceType == CommonLib.SVM_DEVICE_TYPE.DEVICE_TYPE_DECODER)
                        {
                            MonitorTile tagTile = new MonitorTile();
                            tagTile.nSourceIndex = Convert.ToUInt16(arrStr[i]);
                            tagTile.nSourceType = CommonLib.SOURCE_TYPE.SVM_VIDEO;
                            tagTile.nWallMonitorIndex = nWallMonitorIndexing;

                            // Items of type NONE are skipped. Pattern, cameras and device data are
                            // written on every item visited, so after the loop they hold the
                            // matched item's values. If nothing matched, they hold the last
                            // non-NONE item's values.
                            foreach (var item in walllinfoex2.m_lstMonitorLayoutInfoEx)
                            {
                                if (item.m_nMonitorItemType == MONITOR_ITEM_TYPE.MONITOR_ITEM_NONE) continue;

                                CommonLib.Channels.WallMonitor monitor = GetWallMonitorInfo(wallDevice, tagTile.nSourceIndex);
                                
                                tagTile.nLayoutPattern = item.m_nPattern;
                                tagTile.layoutCameraGroup.m_arrCamUuid = item.m_arrCamUuid;

                                tagTile.nDecoderType = mTile.nDecoderType;

                                if (monitor != null)
                                {                                    
                                    tagTile.nDeviceType = monitor.m_nMonitorSourceType;
                                    tagTile.DecoderUuid = monitor.m_DecoderUuid;
                                }
                                else
                                {
                                    // With no wall monitor for the source index, the tile is still
                                    // treated as decoder-fed.
                                    tagTile.nDeviceType = CommonLib.SVM_DEVICE_TYPE.DEVICE_TYPE_DECODER;
                                }

                                if (item.m_nMonitorIndex == nWallMonitorIndexing)
                                {
                                    tagTile.nItemType = item.m_nMonitorItemType;
                                    if (tagTile.nItemType == CommonLib.MONITOR_ITEM_TYPE.MONITOR_NORMERL)
                                    {
                                        // The direct cast lets null through but throws if the
                                        // lookup returns another type.
                                        CommonLib.Channels.Layout layout = (CommonLib.Channels.Layout)dataCenter.SelectItem(CONFIGURATION_TYPE.CT_LAYOUT, item.m_MonitorItemUuid);

                                        // An NVR decoder cannot show patterns beyond 2x2 or
                                        // PIP/FULL layouts. The loop stops with the item type
                                        // already set to normal but with no layout id or name
                                        // assigned.
                                        if ((mTile.nDecoderType == CommonLib.DECODER_TYPE.DEVICE_TYPE_NVR && (int)tagTile.nLayoutPattern > (int)CommonLib.LAYOUT_PATTERN.TWO_BY_TWO) || (mTile.nDecoderType == CommonLib.DECODER_TYPE.DEVICE_TYPE_NVR && layout != null && (layout.m_nScreenMode == CommonLib.SCREEN_MODE.PIP || layout.m_nScreenMode == CommonLib.SCREEN_MODE.FULL)))
                                        {
                                            break;
                                        }
                                        
                                        // PIP or FULL layouts become live tiles with the layout's
                                        // own id and name. Any other normal item becomes a GIS
                                        // tile with no id, named after the wall layout and the
                                        // monitor index. For example, monitor 3 gets a name ending
                                        // in "_3".
                                        if (layout != null && (layout.m_nScreenMode == CommonLib.SCREEN_MODE.PIP || layout.m_nScreenMode == CommonLib.SCREEN_MODE.FULL))
                                        {
                                            tagTile.LayoutItemUuid = layout.Uuid;
                                            tagTile.strMLName = layout.Name;
                                            tagTile.nScreenMode = layout.m_nScreenMode;

                                            tagTile.nLayoutType = LAYOUT_TYPE.LT_LIVE;
                                            tagTile.layoutCameraGroup.m_nLayoutType = LAYOUT_TYPE.LT_LIVE;

                                        }
                                        else
                                        {
                                            tagTile.LayoutItemUuid = Guid.Empty;
                                            tagTile.strMLName = pWalllayout.Name + "_" + tagTile.nWallMonitorIndex;

                                            tagTile.nLayoutType = LAYOUT_TYPE.LT_GIS;
                                            tagTile.layoutCameraGroup.m_nLayoutType = LAYOUT_TYPE.LT_GIS;
                                        }
                                    }
                                    else
                                    {
                                        // Items that are not normal, such as sequences and spots,
                                        // carry no name or info text.
                                        tagTile.strItemInfo = "";
                                        tagTile.strMLName = "";
                                    }
                                    break;
                                }
                            }

                            
                            // When the import has no monitor items, the device type comes from the
                            // wall monitor with the same wall monitor index. If several match, the
                            // last match wins.
                            if (walllinfoex2.m_lstMonitorLayoutInfoEx.Count == 0)
                            {
                                for (int s = 0; s < wallDevice.m_lstWallMonitor.Count; s++)
                                {
                                    if (wallDevice.m_lstWallMonitor[s].m_nWallMonitorIndex == tagTile.nWallMonitorIndex)
                                    {
                                        tagTile.nDeviceType = wallDevice.m_lstWallMonitor[s].m_nMonitorSourceType;
                                    }
                                }
                            }

                            // Keeps the camera group's pattern in step with the tile's pattern.
                            tagTile.layoutCameraGroup.m_nPattern = tagTile.nLayoutPattern;

                            // The copy is stored in the Tag first. Then SetCellText and
                            // SetMultiOptionCellType draw the cell from the same tile state.
                            m_fpSpreadWall_Sheet1.Cells[nRow, nCol].Tag = tagTile.Copy();
                            this.SetCellText(SPREAD_TYPE.WALLLAYOUT_SPREAD, nRow, nCol, tagTile.nWallMonitorIndex.ToString(), tagTile.strMLName);
                            SetMultiOptionCellType(nRow, nCol, tagTile, tagTile.nWallMonitorIndex);                            
                        }

                        nWallMonitorIndexing += 1;
                        i++;
                    }
                }
                // Merging runs once, after every cell has its tag and cell type.
                SetMerge(Spread_Type, walllinfoex2.strWallPattern, wallDevice.m_nWallType);
            }
            
        }
        #endregion



        //fpSpreadWall 사이즈 변경       
        #region public void MakeWallLayoutSize(WallLayout wallLayout)

        public void MakeWallLayoutSize(CommonLib.Channels.WallLayout wallLayout)
        {
            // Sizes the sheet to a wall layout's row and column counts, splitting the host's
            // current actual size evenly. There is no fallback size here, so calling it before
            // layout gives zero-sized cells.
            double nCellHeight = 0;
            double nCellWidth = 0;
            
            m_fpSpreadWallHeight = fpSpread.ActualHeight;
            m_fpSpreadWallWidth = fpSpread.ActualWidth;

            m_fpSpreadWall_Sheet1.RowCount = (int)wallLayout.m_nRow;
            m_fpSpreadWall_Sheet1.ColumnCount = (int)wallLayout.m_nCol;

            // For example, a 650 x 1200 host with a 2 x 4 layout gives cells 325 high and 300
            // wide.
            nCellHeight = m_fpSpreadWallHeight / wallLayout.m_nRow;
            nCellWidth = m_fpSpreadWallWidth / wallLayout.m_nCol;

            for (int i = 0; i < wallLayout.m_nRow; i++)
            {
                for (int j = 0; j < wallLayout.m_nCol; j++)
                {
                    m_fpSpreadWall_Sheet1.Columns[j].Width = (float)nCellWidth;
                }
                m_fpSpreadWall_Sheet1.Rows[i].Height = (float)nCellHeight;
            }

            m_fpSpreadWall_Sheet1.OperationMode = OperationMode.ReadOnly;
        }
        #endregion


        /// <summary>
        /// Undoes WPF DPI scaling on the content, then splits the WinForms spread's pixel size
        /// evenly over the rows and columns. The control must already be connected to a
        /// presentation source, because FromVisual returns null when it is not. The content must
        /// also be a FrameworkElement.
        /// </summary>
        public void MakeWallLayoutSize(uint nRow = 0, uint nCol = 0)
        {
            System.Windows.Media.Matrix dpiMatrix = System.Windows.PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
            // The inverse device scale cancels the system DPI. For example, at 150% scaling M11 is
            // 1.5, so the content is scaled by about 0.667 and the spread maps one-to-one to
            // device pixels.
            System.Windows.Media.ScaleTransform dpiTransform = new System.Windows.Media.ScaleTransform(1 / dpiMatrix.M11, 1 / dpiMatrix.M22);
            if (dpiTransform.CanFreeze) dpiTransform.Freeze();
            FrameworkElement rootElement = this.Content as FrameworkElement;
            rootElement.LayoutTransform = dpiTransform;

            if (m_fpSpreadWall.ActiveSheet != null)
            {
                // 기본 cell 수량은 현재 Spread Sheet의 수량을 그대로 사용하기 때문에, 
                // c 메소드에서 cell 수량을 넣어주지 않은 경우 현재 Sheet의 행열의 수량을 그대로 적용한다.
                if (nRow == 0 || nCol == 0) 
                {
                    // Both counts are taken from the sheet when either argument is 0. The sheet
                    // therefore needs at least one row and one column, because the unsigned
                    // division below throws on zero.
                    nRow = (uint)m_fpSpreadWall.ActiveSheet.RowCount;
                    nCol = (uint)m_fpSpreadWall.ActiveSheet.ColumnCount;
                }

                uint spreadWidth = (uint)m_fpSpreadWall.Width;
                uint spreadHeight = (uint)m_fpSpreadWall.Height;

                // 행열의 수량에 따라 한 셀의 크기를 계산한다.
                uint cellWidth = spreadWidth / nCol;
                // Integer division drops the remainder. For example, 685 pixels over 4 columns
                // gives 171 each, and 1 pixel is left unused at the edge.
                uint cellHeight = spreadHeight / nRow;

                for (int i = 0; i < nCol; i++)
                    m_fpSpreadWall.ActiveSheet.Columns[i].Width = cellWidth;

                for (int i = 0; i < nRow; i++)
                    m_fpSpreadWall.ActiveSheet.Rows[i].Height = cellHeight;

                // The sheet is put back into read-only mode after resizing, the same as the other
                // builders do.
                m_fpSpreadWall_Sheet1.OperationMode = OperationMode.ReadOnly;

                Debug.WriteLine("[!!!!!!!!!!!!!!WALL SPREAD SIZE CHANGED !!!!!!!!!!!!!!!!] CELL WIDTH : " + cellWidth + "     CELL HEIGHT : " + cellHeight);
                Debug.WriteLine("[!!!!!!!!!!!!!!WALL SPREAD SIZE CHANGED !!!!!!!!!!!!!!!!]  WIDTH : " + spreadWidth + "     CELL HEIGHT : " + spreadHeight);
            }

        }

    }
}
