/*
 * Fills the FarPoint spread grid that stands for a video wall or monitor layout.
 * MakeWalllayoutSpreadTable walks the layout cell by cell and builds a MonitorTile for each one
 * from the wall pattern string, the wall's monitor list and items looked up in dataCenter. It then
 * colors the cell, writes its text and stores a copy of the tile in the cell Tag. SetCellText
 * builds one cell's label from a tile's camera and recorder, using display flags read from the
 * registry and an INI value. GetCellText reads any cell back as text, and InitWallSpread sizes an
 * empty grid evenly across the control.
 */
using CommonLib;
using CommonLib.Channels;
using DllDataMan;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using LogLib;
using System;
using System.Windows;
using System.Windows.Controls;


namespace VMM
{
    public partial class ucSpreadSheet : UserControl
    {
        /// <summary>
        /// Writes the label for one cell of m_fpSpreadWall_Sheet1. It also fills the tile's device
        /// name, camera name and address fields as a side effect. Only MOITORLAYOUT_SPREAD gets a
        /// formatted label; every other spread type clears the cell.
        /// </summary>
        public void SetCellText(SPREAD_TYPE Spread_Type, int row, int col, MLTile mlTile)
        {
            string name = "";
            Guid peerUuid = Guid.Empty;
            // A tile with no camera shows just its cell index, so nCellIndex 5 shows "5".
            if (mlTile.CamUuid == Guid.Empty)
            {
                name = mlTile.nCellIndex.ToString();
                m_fpSpreadWall_Sheet1.Cells[row, col].Value = name;
                return;
            }

            // A missing record, or one that is not a Camera, gives null after the as cast, and the
            // cell falls back to its index the same way as above.
            Camera pCamera = dataCenter.SelectItem(CHANNEL_TYPE.CAMERA, mlTile.CamUuid) as Camera;
            if (pCamera == null)
            {
                name = mlTile.nCellIndex.ToString();
                m_fpSpreadWall_Sheet1.Cells[row, col].Value = name;
                return;
            }

            #region ML이름 출력형식 변경

            // The camera's parent uuid is kept in peerUuid because the device line below can
            // append it when the UID option is on.
            peerUuid = pCamera.ParentUuid;
            Recorder pRecorder = dataCenter.SelectItem(CHANNEL_TYPE.RECORDER, peerUuid) as Recorder;

            // When the recorder is missing, only a debug line is written. The tile's name and
            // address fields keep whatever values they already held, and the label is built from
            // those.
            if (pRecorder == null)
            {
                System.Diagnostics.Debug.WriteLine("Fail to get Device info.");
            }
            else
            {
                // Name2 or Name is chosen once for both recorder and camera, so the two names
                // always come from the same field.
                if (App.GetUseDeviceName())
                {
                    mlTile.strDeviceName = pRecorder.Name2;
                    mlTile.strCameraName = pCamera.Name2;
                } else
                {
                    mlTile.strDeviceName = pRecorder.Name;
                    mlTile.strCameraName = pCamera.Name;
                }
                mlTile.strIPPort = pCamera.PeerAddress;
            }

            switch (Spread_Type)
            {
                #region 영상월
                case SPREAD_TYPE.MOITORLAYOUT_SPREAD:
                    {
                        #region  Cell Display Format

                        // The registry string holds one digit per display option. A value whose
                        // length is not 4 is rewritten to "1100", both in the registry and
                        // locally, so indexes 0 to 2 below stay in range.
                        string flagValue = "";
                        CommUtil.GetRegValue("SVM(VMM)\\SetupCameraTile", ref flagValue, "1100");
                        if (flagValue.Length != 4)
                        {
                            CommUtil.SetRegValue("SVM(VMM)\\SetupCameraTile", "1100");
                            flagValue = "1100";
                        }
                        // Digit 0 controls the camera name, digit 1 the device name and digit 2
                        // the IP/port. A non-numeric digit falls back to the same value "1100"
                        // would give (1, 1, 0). A digit such as '2' parses fine but fails the == 1
                        // checks, so it acts as off.
                        int arrangeFlag = 1;
                        if (int.TryParse(flagValue[0].ToString(), out arrangeFlag) == false)
                        {
                            LogManager.OutputDebugString("Setting_OSD.SetOsdInfo()-Camera Tile Flag값 Parsing에 실패했습니다.[0]-name");
                            arrangeFlag = 1;
                        }
                        int isdisplaydeviceName = 1;
                        if (int.TryParse(flagValue[1].ToString(), out isdisplaydeviceName) == false)
                        {
                            LogManager.OutputDebugString("Setting_OSD.SetOsdInfo()-Camera Tile Flag값 Parsing에 실패했습니다.[1]-deviceName");
                            isdisplaydeviceName = 1;
                        }
                        int isdisplayIpport = 0;
                        if (int.TryParse(flagValue[2].ToString(), out isdisplayIpport) == false)
                        {
                            LogManager.OutputDebugString("Setting_OSD.SetOsdInfo()-Camera Tile Flag값 Parsing에 실패했습니다.[2]-ipport");
                            isdisplayIpport = 0;
                        }
                        // The INI text goes through Convert.ToBoolean, so it must be text that
                        // method accepts, such as True or False in any casing.
                        string oskValue = INI_VALUE.GetIniValue("CamTileUseUID");
                        int nUseUid = Convert.ToBoolean(oskValue) == true ? 1 : 0;
                        #endregion

                        // The label is built in layers: the camera name first, then the device
                        // name is put in front on its own line, then the address is added at the
                        // end. Example with flags "1100", UID off, device "NVR1(x)" and camera
                        // "Cam3": the cell reads "NVR1", a newline, then "Cam3".
                        if (arrangeFlag == 1)
                        {
                            //1.카메라명(uid)
                            name = mlTile.strCameraName;
                            if (nUseUid == 1)
                                name = name + "(" + mlTile.CamUuid + ")";
                        }
                        // Only the part of the device name before the first '(' is kept. If digit
                        // 0 is off, name is still empty here, so the cell holds the device name
                        // followed by a bare newline.
                        if (isdisplaydeviceName == 1)
                        {
                            if (nUseUid == 1)
                            {
                                // With UID on, the recorder's uuid from peerUuid takes the place
                                // of the dropped parenthesised part.
                                name = mlTile.strDeviceName.Split(new char[] { '(' })[0] + "(" + peerUuid + ")" + Environment.NewLine + name;
                            } else
                            {
                                name = mlTile.strDeviceName.Split(new char[] { '(' })[0] + Environment.NewLine + name;
                            }
                        }
                        if (isdisplayIpport == 1)
                        {
                            // The address is added last, so it always sits on the bottom line of
                            // the label.
                            name = name + Environment.NewLine + mlTile.strIPPort;
                        }
                        m_fpSpreadWall_Sheet1.Cells[row, col].Value = name;
                        break;
                    }
                    #endregion
                default:
                    // Spread types other than the monitor layout get an empty cell, even when a
                    // camera was found.
                    name = "";
                    m_fpSpreadWall_Sheet1.Cells[row, col].Value = name;
                    break;
            }
            #endregion



        }

        /// <summary>
        /// Returns the cell's value through ToString, or an empty string when the cell holds no
        /// value.
        /// </summary>
        public string GetCellText(int iRow, int iColumn)
        {
            string strRet = "";

            Object cellValue = m_fpSpreadWall_Sheet1.Cells[iRow, iColumn].Value;
            if (cellValue != null)
            {
                strRet = cellValue.ToString();
            }

            return strRet;
        }



        /// <summary>
        /// Does a linear search of the wall's monitor list and returns the first entry whose
        /// m_nSourceIndex matches. If several monitors share a source index, the earliest one wins.
        /// When none matches, or the search throws, it returns null and the exception is only
        /// written to debug output.
        /// </summary>
        private WallMonitor GetWallMonitorInfo(VideoWall wallInfo, uint nSourceIndex)
        {
            WallMonitor wallMonitorInfoRet = null;

            try
            {
                for (int i = 0; i < wallInfo.m_lstWallMonitor.Count; i++)
                {
                    if (wallInfo.m_lstWallMonitor[i].m_nSourceIndex == nSourceIndex)
                    {
                        wallMonitorInfoRet = wallInfo.m_lstWallMonitor[i];
                        return wallMonitorInfoRet;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                System.Diagnostics.Debug.WriteLine("제대로 클랙해라 쫌->" + ex.Message);
            }

            return wallMonitorInfoRet;
        }

        /// <summary>
        /// Places the spread at the origin with a fixed 744 by 645 size, hides headers and makes it
        /// read-only, then splits that size evenly into cells. row and column must be above zero
        /// because the size is divided by them. Integer division drops the remainder: 645 height
        /// over 4 rows gives 161 per row, leaving 1 pixel unused.
        /// </summary>
        public void InitWallSpread(int row, int column)
        {
            this.m_fpSpreadWall.Location = new System.Drawing.Point(0, 0);
            this.m_fpSpreadWall.Name = "m_fpSpreadWall";
            this.m_fpSpreadWall.Size = new System.Drawing.Size(744, 645);
            this.m_fpSpreadWall_Sheet1.RowCount = row;
            this.m_fpSpreadWall_Sheet1.ColumnCount = column;
            this.m_fpSpreadWall_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;
            this.m_fpSpreadWall_Sheet1.ColumnHeader.Visible = false;
            this.m_fpSpreadWall_Sheet1.OperationMode = OperationMode.ReadOnly;
            this.m_fpSpreadWall_Sheet1.RowHeader.Visible = false;

            int fpRow;
            int fpColumn;

            fpRow = this.m_fpSpreadWall.Height;
            fpColumn = this.m_fpSpreadWall.Width;
            fpRow = fpRow / row;
            fpColumn = fpColumn / column;


            // Column widths are set again on every row pass; the end result is the same as setting
            // them once.
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < column; j++)
                {
                    this.m_fpSpreadWall_Sheet1.Columns[j].Width = fpColumn;
                }
                this.m_fpSpreadWall_Sheet1.Rows[i].Height = fpRow;

            }
        }



        /// <summary>
        /// Rebuilds the sheet from a wall layout and returns true on success. It returns false for
        /// a null layout, an empty pattern, a pattern with fewer source entries than cells, or any
        /// exception, including one from a null wallDevice. Returning false leaves the sheet as far
        /// as it got.
        /// </summary>
        public bool MakeWalllayoutSpreadTable(SPREAD_TYPE Spread_Type, VideoWall wallDevice, WallLayout wallLayout)
        {
            try
            {
                // This check runs before any state is changed, so these two cases leave the
                // control untouched.
                if (wallLayout == null || wallLayout.m_strWallPattern == "")
                {
                    return false;
                }

                // The layout, device and wall uuid are stored before the grid is built. They keep
                // the new values even when the build later stops with false.
                this.pWalllayout = wallLayout;
                this.pWallDevice = wallDevice;
                this.WallUuid = wallDevice.Uuid;
                double fpRow;
                double fpColumn;

                fpRow = 0;
                fpColumn = 0;

                // Before the WPF host has been measured its actual size is zero, so a fixed 685 by
                // 325 area is used to keep cells a usable size.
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

                // 초기화
                this.m_fpSpreadWall_Sheet1.RowCount = (int)wallLayout.m_nRow;
                this.m_fpSpreadWall_Sheet1.ColumnCount = (int)wallLayout.m_nCol;

                // Only the navigator shows selection colors; every other spread type hides
                // selection.
                if (Spread_Type == SPREAD_TYPE.WALLLAYOUT_NAVIGATOR)
                {
                    m_fpSpreadWall_Sheet1.SelectionStyle = FarPoint.Win.Spread.SelectionStyles.SelectionColors;
                }
                else
                {
                    m_fpSpreadWall_Sheet1.SelectionStyle = FarPoint.Win.Spread.SelectionStyles.None;
                }

                bool isVideoWallToMonitor = false;

                this.m_fpSpreadWall_Sheet1.ClearSpanCells();                                    // 기존 셀 병합 초기화
                // uniNumber is the 1-based position of the current cell in row-major order, and
                // nCount is the 0-based index into arrData. Both advance once per cell, and
                // uniNumber is matched against each item's m_nWallMonitorIndex.
                uint uniNumber = 1;
                int nCount = 0;
                // The pattern must have at least three '@'-separated parts or the indexing throws
                // into the catch. For example, "a@1,2,3,4@b" gives arrData {"1","2","3","4"}, one
                // source index per cell.
                string strTmp = wallLayout.m_strWallPattern.Split(new char[] { '@' })[1];     // 비디오월의 모니터 레이아웃에서 서버의 모니터 레이아웃을 떼어낸다.
                string[] arrData = strTmp.Split(new char[] { ',' });
                strTmp = wallLayout.m_strWallPattern.Split(new char[] { '@' })[2];            // 비디오월의 모니터 레이아웃을 떼어낸다.
                string[] arrDataMerge = strTmp.Split(new char[] { '#' });

                // Cell size uses floating-point division: 325 over 2 rows gives 162.5 per row, and
                // 685 over 4 columns gives 171.25 per column.
                fpRow = m_fpSpreadWallHeight / wallLayout.m_nRow;
                fpColumn = m_fpSpreadWallWidth / wallLayout.m_nCol;



                for (int i = 0; i < wallLayout.m_nRow; i++)
                {
                    for (int j = 0; j < wallLayout.m_nCol; j++)
                    {
                        this.m_fpSpreadWall_Sheet1.Cells.Get(i, j).Border = this.m_compoundBorder;
                        this.m_fpSpreadWall_Sheet1.Columns[j].Width = (float)fpColumn;

                        // A pattern with fewer source entries than cells stops the build here with
                        // false, leaving earlier cells filled and later ones as they were.
                        if (nCount >= arrData.Length)
                        {
                            return false;
                        }
                        MonitorTile monitorTile = new MonitorTile();
                        // Convert.ToUInt16 throws on text that is not a whole number from 0 to
                        // 65535, which sends control to the catch.
                        monitorTile.nSourceIndex = Convert.ToUInt16(arrData[nCount]);

                        int nWMonitorCount;
                        // The scan stops at the first monitor that either has this source index
                        // with a decoder assigned, or is of VMATRIX source type regardless of
                        // index. If no monitor qualifies, the cell is grayed.
                        for (nWMonitorCount = 0; nWMonitorCount < wallDevice.m_lstWallMonitor.Count; nWMonitorCount++)
                        {
                            if ((wallDevice.m_lstWallMonitor[nWMonitorCount].m_nSourceIndex == monitorTile.nSourceIndex && wallDevice.m_lstWallMonitor[nWMonitorCount].m_DecoderUuid != Guid.Empty) || wallDevice.m_lstWallMonitor[nWMonitorCount].m_nMonitorSourceType == SVM_DEVICE_TYPE.VMATRIX)
                            {
                                break;
                            }
                        }

                        if (nWMonitorCount == wallDevice.m_lstWallMonitor.Count)
                        {
                            this.m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.Gray;
                        }
                        else
                        {

                        }

                        // The decoder type becomes VIDEOMATRIX when the matched monitor's decoder
                        // uuid does not resolve to a DecoderServer. When no monitor matches,
                        // nDecoderType keeps the value a new MonitorTile starts with.
                        WallMonitor pWallMonitor = GetWallMonitorInfo(wallDevice, monitorTile.nSourceIndex);
                        if (pWallMonitor != null)
                        {
                            DecoderServer pDecoder = dataCenter.SelectItem(CHANNEL_TYPE.STREAMING_DECODER, pWallMonitor.m_DecoderUuid) as DecoderServer;

                            if (null != pDecoder)
                            {
                                monitorTile.nDecoderType = pDecoder.m_nDecoderType;
                            }
                            else if (null == pDecoder)
                            {
                                monitorTile.nDecoderType = DECODER_TYPE.VIDEOMATRIX;
                            }
                        }

                        string strUuid = "";
                        // The caller's item list is sorted in place by wall monitor index, once
                        // for every cell. Because of the sort, a cell with no matching item ends
                        // with nWallMonitorIndex set to the highest index in the list.
                        wallLayout.m_lstWallLayoutItem.Sort(
                            delegate (WallLayout.WallLayoutItem left, WallLayout.WallLayoutItem right)
                            {
                                return left.m_nWallMonitorIndex.CompareTo(right.m_nWallMonitorIndex);
                            });

                        foreach (WallLayout.WallLayoutItem monItem in wallLayout.m_lstWallLayoutItem)
                        {
                            // This is overwritten on each item visited, so after the break it
                            // holds the matched item's index.
                            monitorTile.nWallMonitorIndex = monItem.m_nWallMonitorIndex;
                            if (pWallMonitor != null)
                            {
                                // 모니터 모니터 - 디코더 모니터일 경우 레이아웃 정보를 구한다.   
                                monitorTile.nDeviceType = pWallMonitor.m_nMonitorSourceType;
                                monitorTile.DecoderUuid = pWallMonitor.m_DecoderUuid;
                            }
                            else
                            {
                                monitorTile.nDeviceType = SVM_DEVICE_TYPE.NONE;
                                monitorTile.DecoderUuid = Guid.Empty;
                            }

                            // Only the item whose index equals the cell's position fills the
                            // tile's content; the third cell (uniNumber 3) takes the item with
                            // m_nWallMonitorIndex 3.
                            if (monItem.m_nWallMonitorIndex == uniNumber)       // 아이템 인덱스가 같다면
                            {
                                monitorTile.nItemType = monItem.m_nMonitorItemType; // 모니터 탭이 어떤 항목인지.

                                // pWallMonitor cannot be null here, because nDeviceType is set
                                // from it above and is NONE when it is missing. For tiles that are
                                // not on a decoder, LayoutItemUuid is Guid.Empty, so the lookups
                                // below find nothing for them.
                                if (monitorTile.nDeviceType == SVM_DEVICE_TYPE.DECODER && pWallMonitor.m_DecoderUuid != Guid.Empty)
                                {
                                    monitorTile.LayoutItemUuid = monItem.m_MonitorItemUuid;
                                    monitorTile.nDecoderMonitorIndex = pWallMonitor.m_nDecoderMonitorIndex;
                                }
                                else
                                {
                                    monitorTile.LayoutItemUuid = Guid.Empty;
                                }

                                // On a VIDEOWALL decoder, a layout whose pattern is beyond
                                // FULLVIEW is reset to an empty FULLVIEW tile with item type NONE,
                                // and the wall flag is set. Otherwise the info reads "[LIVE]"
                                // followed by the name and uuid, and the layout's own pattern is
                                // kept.
                                if (monitorTile.nItemType == MONITOR_ITEM_TYPE.LAYOUT) //레이아웃입니다.
                                {
                                    Layout pNvrLayout = null;
                                    pNvrLayout = dataCenter.SelectItem(CONFIGURATION_TYPE.LAYOUT, monitorTile.LayoutItemUuid) as Layout;
                                    if (null != pNvrLayout)
                                    {
                                        monitorTile.nScreenMode = pNvrLayout.m_nScreenMode;
                                        if (monitorTile.nDecoderType == DECODER_TYPE.VIDEOWALL && pNvrLayout.m_nPattern > LAYOUT_PATTERN.FULLVIEW)
                                        {
                                            monitorTile.LayoutItemUuid = Guid.Empty; //만약 폭풍서버에서 레이아웃의 형태가 full view가 아니면 비우기 
                                            monitorTile.strItemInfo = "";
                                            monitorTile.strMLName = "";
                                            monitorTile.nItemType = MONITOR_ITEM_TYPE.NONE;
                                            monitorTile.nLayoutPattern = LAYOUT_PATTERN.FULLVIEW;
                                            isVideoWallToMonitor = true;
                                        }
                                        else
                                        {
                                            monitorTile.strItemInfo = "[LIVE]" + pNvrLayout.Name + "(" + monitorTile.LayoutItemUuid + ")";
                                            monitorTile.nLayoutPattern = pNvrLayout.m_nPattern;
                                            strUuid = "(" + monitorTile.LayoutItemUuid + ")";
                                        }
                                        // The layout type and name are copied in both branches, so
                                        // strMLName ends as the layout name even after being
                                        // blanked in the reset case. For CYCLE layouts the camera
                                        // uuid array is also copied into the tile.
                                        monitorTile.nLayoutType = pNvrLayout.m_nLayoutType;
                                        if (monitorTile.nLayoutType == LAYOUT_TYPE.CYCLE)
                                        {
                                            monitorTile.layoutCameraGroup.m_arrCamUuid = pNvrLayout.m_arrCamUuid;
                                        }
                                        monitorTile.strMLName = pNvrLayout.Name;
                                    }
                                    else
                                    {
                                        monitorTile.strItemInfo = "";
                                        monitorTile.strMLName = "";
                                    }
                                }
                                else if (monitorTile.nItemType == MONITOR_ITEM_TYPE.WMATRIX)
                                {

                                    MonitorSpot pMonitorSpot = null;
                                    // WMATRIX, SEQUENCE and TILESPOT items follow the same shape
                                    // as layouts. On any VIDEOWALL decoder the tile is blanked to
                                    // FULLVIEW but keeps its item type, unlike the layout case,
                                    // which switches to NONE. The item's name is then written to
                                    // strMLName after the blanking.
                                    pMonitorSpot = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_GROUP, monitorTile.LayoutItemUuid) as MonitorSpot;
                                    if (null != pMonitorSpot)
                                    {
                                        if (monitorTile.nDecoderType == DECODER_TYPE.VIDEOWALL)
                                        {
                                            monitorTile.LayoutItemUuid = Guid.Empty; //만약 폭풍서버에서 레이아웃의 형태가 full view가 아니면 비우기 
                                            monitorTile.strItemInfo = "";
                                            monitorTile.strMLName = "";
                                            monitorTile.nItemType = MONITOR_ITEM_TYPE.WMATRIX;
                                            monitorTile.nLayoutPattern = LAYOUT_PATTERN.FULLVIEW;
                                            isVideoWallToMonitor = true;
                                        }
                                        else
                                        {
                                            monitorTile.strItemInfo = "[LIVE]" + pMonitorSpot.Name + "(" + monitorTile.LayoutItemUuid + ")";
                                            strUuid = "(" + monitorTile.LayoutItemUuid + ")";
                                        }
                                        if (monitorTile.nLayoutType == LAYOUT_TYPE.CYCLE)
                                        {

                                        }
                                        monitorTile.strMLName = pMonitorSpot.Name;
                                    }
                                    else
                                    {
                                        monitorTile.strItemInfo = "";
                                        monitorTile.strMLName = "";
                                    }
                                }
                                else if (monitorTile.nItemType == MONITOR_ITEM_TYPE.SEQUENCE)
                                {
                                    MonitorSequence pMonitorSequence = null;
                                    // A sequence found on another decoder type shows "[LIVE]" with
                                    // its name and uuid; a sequence that is not found leaves empty
                                    // info and name.
                                    pMonitorSequence = dataCenter.SelectItem(CONFIGURATION_TYPE.MONITOR_SEQUENCE, monitorTile.LayoutItemUuid) as MonitorSequence;
                                    if (null != pMonitorSequence)
                                    {

                                        if (monitorTile.nDecoderType == DECODER_TYPE.VIDEOWALL)
                                        {
                                            monitorTile.LayoutItemUuid = Guid.Empty; //만약 폭풍서버에서 레이아웃의 형태가 full view가 아니면 비우기 
                                            monitorTile.strItemInfo = "";
                                            monitorTile.strMLName = "";
                                            monitorTile.nItemType = MONITOR_ITEM_TYPE.SEQUENCE;
                                            monitorTile.nLayoutPattern = LAYOUT_PATTERN.FULLVIEW;
                                            isVideoWallToMonitor = true;
                                        }
                                        else
                                        {
                                            monitorTile.strItemInfo = "[LIVE]" + pMonitorSequence.Name + "(" + monitorTile.LayoutItemUuid + ")";
                                            strUuid = "(" + monitorTile.LayoutItemUuid + ")";
                                        }
                                        monitorTile.strMLName = pMonitorSequence.Name;
                                    }
                                    else
                                    {
                                        monitorTile.strItemInfo = "";
                                        monitorTile.strMLName = "";
                                    }
                                }
                                else if (monitorTile.nItemType == MONITOR_ITEM_TYPE.TILESPOT)
                                {
                                    TileSpot pTileSpot = null;
                                    // Tile spots are handled like sequences: blanked to FULLVIEW
                                    // on a VIDEOWALL decoder, labeled "[LIVE]" otherwise, and left
                                    // empty when not found.
                                    pTileSpot = dataCenter.SelectItem(CONFIGURATION_TYPE.TILESPOT, monitorTile.LayoutItemUuid) as TileSpot;
                                    if (null != pTileSpot)
                                    {

                                        if (monitorTile.nDecoderType == DECODER_TYPE.VIDEOWALL)
                                        {
                                            monitorTile.LayoutItemUuid = Guid.Empty; //만약 폭풍서버에서 레이아웃의 형태가 full view가 아니면 비우기 
                                            monitorTile.strItemInfo = "";
                                            monitorTile.strMLName = "";
                                            monitorTile.nItemType = MONITOR_ITEM_TYPE.TILESPOT;
                                            monitorTile.nLayoutPattern = LAYOUT_PATTERN.FULLVIEW;
                                            isVideoWallToMonitor = true;
                                        }
                                        else
                                        {
                                            monitorTile.strItemInfo = "[LIVE]" + pTileSpot.Name + "(" + monitorTile.LayoutItemUuid + ")";
                                            strUuid = "(" + monitorTile.LayoutItemUuid + ")";
                                        }
                                        monitorTile.strMLName = pTileSpot.Name;
                                    }
                                    else
                                    {
                                        monitorTile.strItemInfo = "";
                                        monitorTile.strMLName = "";
                                    }
                                }
                                else if (monitorTile.nItemType == MONITOR_ITEM_TYPE.VIEW)
                                {
                                    // 최초 디폴트 값임
                                }
                                else
                                {
                                    // Item types with no branch of their own clear the info and
                                    // name; VIEW, above, leaves them as they were.
                                    monitorTile.strItemInfo = "";
                                    monitorTile.strMLName = "";
                                }
                                // Once the matching item is handled, the item loop stops, so later
                                // items with the same index are ignored.
                                break;
                            }
                        }

                        // With no layout items at all, the decoder details come from the first
                        // wall monitor whose m_nWallMonitorIndex equals the tile's
                        // nWallMonitorIndex. In that case the index still holds the value a new
                        // MonitorTile starts with.
                        if (wallLayout.m_lstWallLayoutItem.Count == 0)
                        {
                            for (int k = 0; k < wallDevice.m_lstWallMonitor.Count; k++)
                            {
                                if (wallDevice.m_lstWallMonitor[k].m_nWallMonitorIndex == monitorTile.nWallMonitorIndex)
                                {
                                    monitorTile.nDeviceType = wallDevice.m_lstWallMonitor[k].m_nMonitorSourceType;
                                    monitorTile.DecoderUuid = wallDevice.m_lstWallMonitor[k].m_DecoderUuid;
                                    monitorTile.nDecoderMonitorIndex = wallDevice.m_lstWallMonitor[k].m_nDecoderMonitorIndex;
                                    break;
                                }
                            }
                        }

                        // VMATRIX cells turn pale green and take the monitor's source name, and
                        // NONE cells turn gray. A cell grayed earlier by the source scan can still
                        // end up green here.
                        if (monitorTile.nDeviceType == SVM_DEVICE_TYPE.VMATRIX)
                        {
                            m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.PaleGreen;
                            if (pWallMonitor != null)
                                monitorTile.strMLName = pWallMonitor.m_strSourceName;
                        }
                        else if (monitorTile.nDeviceType == SVM_DEVICE_TYPE.NONE)
                        {
                            m_fpSpreadWall_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.Gray;
                        }


                        // The label is written from the wall monitor index and item name through
                        // the SetCellText overload that takes strings.
                        SetCellText(Spread_Type, i, j, monitorTile.nWallMonitorIndex.ToString(), monitorTile.strMLName);
                        // The cell Tag gets the result of monitorTile.Copy(), while dicSourceMTile
                        // gets the tile object used here. Only the first tile per nonzero source
                        // index is added, and entries left by an earlier call stay and block later
                        // tiles with the same index.
                        m_fpSpreadWall_Sheet1.Cells[i, j].Tag = monitorTile.Copy();

                        //소스인덱스는 윌과 디코더 매치!!! 레이아웃에서 사용되고 있는 곳을 찾아내는 것 임.
                        //Monitor tile info가 필요할때마다 검색해서 찾아오는 방식은 버그 발생 비율이 높아서 목록에 보관
                        if (monitorTile.nSourceIndex != 0 && !this.dicSourceMTile.ContainsKey(monitorTile.nSourceIndex)) this.dicSourceMTile.Add(monitorTile.nSourceIndex, monitorTile);
                        // The multi-option cell type is set only on the wall layout spread.
                        if (Spread_Type == SPREAD_TYPE.WALLLAYOUT_SPREAD)
                        {
                            SetMultiOptionCellType(i, j, monitorTile, monitorTile.nWallMonitorIndex);
                        }
                        uniNumber++;
                        nCount++;
                    }
                    // The row height is set once the whole row's cells are done.
                    this.m_fpSpreadWall_Sheet1.Rows[i].Height = (float)fpRow;
                }
                // Merging and wall monitor index setup run only after every cell has been filled
                // and sized.
                SetMerge(Spread_Type, wallLayout.m_strWallPattern, wallDevice.m_nWallType);
                InitWMonitorindex(Spread_Type, wallLayout.m_nRow, wallLayout.m_nCol);
                if (isVideoWallToMonitor)
                {
                }
                // Removing the handler before adding it keeps a single MouseUp subscription across
                // repeated builds. Navigator and sequence sheets only remove it, so this handler
                // does not run for them.
                if (Spread_Type == SPREAD_TYPE.WALLLAYOUT_NAVIGATOR || Spread_Type == SPREAD_TYPE.WALLLAYOUT_SEQUENCE)
                {
                    m_fpSpreadWall.MouseUp -= new System.Windows.Forms.MouseEventHandler(m_fpSpreadWall_MouseUp);
                }
                else
                {
                    m_fpSpreadWall.MouseUp -= new System.Windows.Forms.MouseEventHandler(m_fpSpreadWall_MouseUp);
                    m_fpSpreadWall.MouseUp += new System.Windows.Forms.MouseEventHandler(m_fpSpreadWall_MouseUp);
                }

                // The selection starts again at the top-left cell, and the spread type is kept in
                // the control's Tag.
                nSelectedRow = 0;
                nSelectedColumn = 0;

                m_fpSpreadWall.Tag = Spread_Type;

                System.Diagnostics.Debug.WriteLine("[!!!!!!!!!!!!!!WALL LAYOUT SPREAD CELL SIZE  !!!!!!!!!!!!!!!!] CELL WIDTH : " + fpColumn + "     CELL HEIGHT : " + fpRow);
                System.Diagnostics.Debug.WriteLine("[!!!!!!!!!!!!!!WALL LAYOUT SPREAD CELL SIZE  !!!!!!!!!!!!!!!!] spread WIDTH : " + m_fpSpreadWallWidth + "     CELL HEIGHT : " + m_fpSpreadWallHeight);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the build is logged as an exception and reported to the caller as
                // false.
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                LogManager.OutputDebugString(9, this, "[NONE]ucSpreadSheet.MakeWalllayoutSpreadTable - [EXCEPTION] " + ex.Message, SUB_LOG_TYPE.EXCEPTION);

                return false;
            }
        }
    }
}
