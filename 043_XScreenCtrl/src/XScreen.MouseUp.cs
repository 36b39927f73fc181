/*
 * Handles a mouse-button release on the tile screen control. The minimap gets the event first,
 * then a map tile under the pointer (or the selected tile) may consume it, depending on screen
 * mode. Otherwise the left button finishes work begun at press time on the selected camera tile:
 * it stops pan/tilt arrows, ends or applies area and digital zoom, runs the ImmerVision and
 * fisheye handlers, or swaps two tiles after a drag. The right button opens the tile menu. State
 * from the press (m_MouseLDownRegion, m_ptMouseLDown, the left-button flags and the saved cursor
 * m_curOld) is read here and reset on most paths, so a later press starts clean.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using System.Security.Permissions;

using XTile;
using LannoRia;


using System.Windows.Input;

using Image = System.Drawing.Image;
using Timer = System.Threading.Timer;
using System.Threading;

using System.Runtime.ExceptionServices;
using CommonCustomControlLib.UserControls;
using SCREEN_TYPE = CommonLib.SCREEN_TYPE;

namespace XScreenCtrl
{
    #region [Tile Control]
    public partial class XScreen : UserControl
    {

        #region [Mouse Event]

        /// <summary>
        /// Each branch below returns as soon as it has handled the release, so the order of checks
        /// decides which handler wins. The grid counters are cleared first, so they are reset even
        /// on the paths that return early.
        /// </summary>
        private void XScreen_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_nDownGridX = 0;
            m_nDownGridY = 0;

            m_nMovedGridX = 0;
            m_nMovedGridY = 0;

            Point ptLocation = new Point(e.X, e.Y);

            // The minimap handler does not end processing, so a release over the minimap can also
            // reach the map and camera tile logic below.
            if (bRenderMiniMap && m_TileCenter.GetMiniMapTileByMousePoint(ptLocation.X, ptLocation.Y) == true) {
				m_TileCenter.MiniMapTile.XMapControls_MouseUp(sender, e);
			}


			// When nothing is under the pointer, the selected tile is used instead, so a drag
			// released outside every tile still reaches the tile it started on.
			BaseTile selectedTile = m_TileCenter.GetMapTileByMousePoint(ptLocation.X, ptLocation.Y);

			if (selectedTile == null)
				selectedTile = m_TileCenter.GetSelectedTile();

            // Exact type comparison: only a LannoRia.MapTile itself takes this path, not a
            // subclass.
            if (selectedTile != null && selectedTile.GetType() == typeof(LannoRia.MapTile))
            {
                var mapTile = (LannoRia.MapTile)selectedTile;
                // In MAP and EVENT_MAP modes, a release over a camera tile does not return. It
                // only ends the map's OSD and multi-select gestures, then falls through so the
                // camera-tile handling below also runs.
                if (m_Params.nScreenMode == CommonLib.SCREEN_MODE.MAP || m_Params.nScreenMode == CommonLib.SCREEN_MODE.EVENT_MAP)
                {
                    if (m_TileCenter.IsMousePointOnCameraTile(ptLocation.X, ptLocation.Y) == true)
                    {
                        mapTile.XMapOSD_Controls_MouseUp();
                        mapTile.XMapMultiSelect_MouseUp();
                    }
                    else
                    {
                        // Off any camera tile, the map tile gets the full event. For a left
                        // release, any arrow pan/tilt or zoom left running on the selected camera
                        // tile is also stopped here, because the return below skips the general
                        // cleanup.
                        mapTile.XMapControls_MouseUp(sender, e);
                        if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            m_LeftMouseBtnDowned = false;
                            m_LeftMouseBtnDownedOnMapTile = false;

                            var selectedCameraTile = m_TileCenter.GetSelectedTile();
                            if (selectedCameraTile != null && selectedCameraTile.GetType() == typeof(XTile.Tile))
                            {
                                // Any of the four arrow regions means a continuous pan/tilt was
                                // started at press time; a stop request ends the motion and clears
                                // the arrow highlight.
                                if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT)
                                {
                                    Req_PtzControl((XTile.Tile)selectedCameraTile, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                                    ((XTile.Tile)selectedCameraTile).ArrowStatus = XTile.REGION_TYPE.NONE;
                                }
                                if (((XTile.Tile)selectedCameraTile).bDigitalZoom || ((XTile.Tile)selectedCameraTile).bAreaZoom)
                                {
                                    ((XTile.Tile)selectedCameraTile).SetAreaZoomRect(0, 0, 0, 0, false);
                                    if (m_curOld != null)
                                        this.Cursor = m_curOld;
                                }
                            }

                            m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                        }

                        return;

                    }
                }
                else if (m_Params.nScreenMode == CommonLib.SCREEN_MODE.LIVE || bSetupMode)
                {

                    mapTile.XMapControls_MouseUp(sender, e);

                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        var selectedCameraTile = m_TileCenter.GetSelectedTile();
                        if (selectedCameraTile != null && selectedCameraTile.GetType() == typeof(XTile.Tile))
                        {
                            if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT)
                            {
                                Req_PtzControl((XTile.Tile)selectedCameraTile, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                                ((XTile.Tile)selectedCameraTile).ArrowStatus = XTile.REGION_TYPE.NONE;
                            }
                        }

                        m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                    }

                    return;


                }
            }




            // Reached when no map tile took the release, or when a map-mode release landed on a
            // camera tile.
            BaseTile tileSelected, tileByMouse;

            /* previewtile receive the event */
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                m_LeftMouseBtnDowned = false;
                m_LeftMouseBtnDownedOnMapTile = false;

                tileSelected = m_TileCenter.GetSelectedTile();
                tileByMouse = m_TileCenter.GetTileByMousePoint(ptLocation.X, ptLocation.Y);

                // tileByMouse is the tile under the pointer at release and tileSelected is the one
                // picked at press. The two differ when the user dragged across tiles.
                if (tileSelected != null && tileSelected.GetType() == typeof(XTile.Tile))
                {
                    // Both tests are bitmask checks: the screen type must lack the VIDEO_SEARCH
                    // bit, and the channel sub-type must carry the CAMERA_IMMERVISION bit.
                    if ((((int)m_Params.nScreenType & (int)(SCREEN_TYPE.VIDEO_SEARCH)) != (int)(SCREEN_TYPE.VIDEO_SEARCH)) && (((long)tileSelected.Status.m_nChannelSubType & (long)CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION) == (long)CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION))
                    {
                        // With no press region, the ImmerVision control gets the release and this
                        // path returns at once, leaving m_ptMouseLDown unchanged.
                        if (m_MouseLDownRegion == REGION_TYPE.NONE)
                        {
                            IMV_XScreen_MouseUp((XTile.Tile)tileSelected, false);
                            return;
                        }
                        else
                        {
                            if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT) // arrow를 선택한 상태에서 mouse Up 한 경우 pan/tilt 이동을 중지 
                            {
                                Req_PtzControl((XTile.Tile)tileSelected, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                                ((XTile.Tile)tileSelected).ArrowStatus = XTile.REGION_TYPE.NONE;
                            }
                            else
                            {
                                bool bNeedCancelAreaZoom = false;

                                if (((XTile.Tile)tileSelected).bAreaZoom)
                                {
                                    // Area zoom is cancelled when the drag ends off every tile or
                                    // on a different camera tile. A release on a non-camera tile
                                    // does not cancel it.
                                    if (tileByMouse == null || (tileByMouse.GetType() == typeof(XTile.Tile) && (tileSelected.nTileID != tileByMouse.nTileID)))
                                    {
                                        bNeedCancelAreaZoom = true;
                                    }
                                }

                                // A negative result on a zooming tile shows a warning chosen by
                                // image shape. For example, 1280x960 passes the width*3 ==
                                // height*4 test (3840 == 3840) and 1280x1024 passes width*4 ==
                                // height*5 (5120 == 5120); both give the lens message. Any other
                                // ratio gives the ratio message.
                                var nResult = IMV_XScreen_MouseUp((XTile.Tile)tileSelected, bNeedCancelAreaZoom);

                                if (((XTile.Tile)tileSelected).bDigitalZoom || ((XTile.Tile)tileSelected).bAreaZoom)
                                {
                                    ((XTile.Tile)tileSelected).SetAreaZoomRect(0, 0, 0, 0, false);
                                    if (nResult < 0)
                                    {
                                        if (((XTile.Tile)tileSelected).Status.m_nImgWidth * 3 == ((XTile.Tile)tileSelected).Status.m_nImgHeight * 4)
                                            MessageBoxEx("Warning", CommonLib.Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                                        else if (((XTile.Tile)tileSelected).Status.m_nImgWidth * 4 == ((XTile.Tile)tileSelected).Status.m_nImgHeight * 5)
                                            MessageBoxEx("Warning", CommonLib.Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                                        else
                                            MessageBoxEx("Warning", CommonLib.Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO"));
                                    }

                                }
                                else
                                {
                                    // Dropping onto another camera tile swaps the two tiles'
                                    // positions, except in the map modes.
                                    if ((tileByMouse != null && (tileByMouse.GetType() == typeof(XTile.Tile))) && (tileSelected.nTileID != tileByMouse.nTileID))
                                    {
                                        if (m_Params.nScreenMode != CommonLib.SCREEN_MODE.EVENT_MAP && m_Params.nScreenMode != CommonLib.SCREEN_MODE.MAP)
                                        {
                                            m_TileCenter.SwitchTilePosition(tileSelected.nTileID, tileByMouse.nTileID);
                                        }
                                    }
                                }


                            }
                        }

                        // The zoom drag changed the cursor; restore the saved one if there is one.
                        if (((XTile.Tile)tileSelected).bAreaZoom)
                        {
                            if (m_curOld != null)
                                this.Cursor = m_curOld;
                        }

                        // Clearing the press region and anchor stops a later release from reusing
                        // this gesture's data.
                        m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                        m_ptMouseLDown.X = 0;
                        m_ptMouseLDown.Y = 0;

                        return;
                    }
                    else if ((((int)m_Params.nScreenType & (int)(SCREEN_TYPE.VIDEO_SEARCH)) != (int)(SCREEN_TYPE.VIDEO_SEARCH))
                                && ((XTile.Tile)tileSelected).bEnableFisheye) /* Fisheye video */
                    {
                        // Same layout as the ImmerVision branch, for tiles with fisheye enabled. A
                        // release with no press region goes straight to the fisheye handler and
                        // returns.
                        if (m_MouseLDownRegion == REGION_TYPE.NONE)
                        {
                            Fisheye_XScreen_MouseUp((XTile.Tile)tileSelected);
                            return;
                        }
                        else
                        {
                            if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT) // arrow를 선택한 상태에서 mouse Up 한 경우 pan/tilt 이동을 중지 
                            {
                                Req_PtzControl((XTile.Tile)tileSelected, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                                ((XTile.Tile)tileSelected).ArrowStatus = XTile.REGION_TYPE.NONE;
                            }
                            else
                            {
                                if (((XTile.Tile)tileSelected).Status.m_bFishEyeDewarpOn)  // mouseUp에서 ViewMode 바뀌면 mouseMove가 처리 안되고 끝나기 때문에 DewarpOn 인 경우 Fisheye_XScreen_MouseUp 호출
                                {
                                    Fisheye_XScreen_MouseUp((XTile.Tile)tileSelected);
                                }
                                else
                                {
                                    // Without dewarping, an EPTZ-mode camera whose profile caps
                                    // include the ERSO bit is also sent a PTZ stop.
                                    if ((((long)((XTile.Tile)tileSelected).Status.m_nProfileCap & (long)CommonLib.SVR_STATUS_EX.ERSO) == (long)CommonLib.SVR_STATUS_EX.ERSO) && (((XTile.Tile)tileSelected).Status.m_nCameraViewMode == CommonLib.CAMERA_VIEW_MODE.EPTZMODE))
                                    {
                                        Req_PtzControl((XTile.Tile)tileSelected, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                                    }
                                }

                                // A zoom in progress is cleared rather than applied. Only without
                                // zoom can the release swap tiles.
                                if (((XTile.Tile)tileSelected).bDigitalZoom || ((XTile.Tile)tileSelected).bAreaZoom)
                                {
                                    ((XTile.Tile)tileSelected).SetAreaZoomRect(0, 0, 0, 0, false);
                                }
                                else
                                {
                                    if ((tileByMouse != null && (tileByMouse.GetType() == typeof(XTile.Tile))) && (tileSelected.nTileID != tileByMouse.nTileID))
                                    {
                                        if (m_Params.nScreenMode != CommonLib.SCREEN_MODE.EVENT_MAP && m_Params.nScreenMode != CommonLib.SCREEN_MODE.MAP)
                                        {
                                            m_TileCenter.SwitchTilePosition(tileSelected.nTileID, tileByMouse.nTileID);
                                        }
                                    }
                                }
                            }
                        }

                        if (((XTile.Tile)tileSelected).bAreaZoom)
                        {
                            if (m_curOld != null)
                                this.Cursor = m_curOld;
                        }

                        m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                        m_ptMouseLDown.X = 0;
                        m_ptMouseLDown.Y = 0;

                        return;
                    }
                }



                /* previewtile receive the event */
                if (m_MouseLDownRegion == REGION_TYPE.NONE)
                    return;

                // Reaching this point needs a press region other than NONE. When either end of the
                // drag is not a camera tile, the gesture is abandoned: zoom is cleared, the cursor
                // is restored, arrow motion stops and the press state resets.
                if (tileSelected == null || tileSelected.GetType() != typeof(XTile.Tile) || tileByMouse == null || tileByMouse.GetType() != typeof(XTile.Tile))
                {
                    if (tileSelected != null)
                    {
                        if (((XTile.Tile)tileSelected).bDigitalZoom || ((XTile.Tile)tileSelected).bAreaZoom)
                        {
                            ((XTile.Tile)tileSelected).SetAreaZoomRect(0, 0, 0, 0, false);
                        }

                        if (((XTile.Tile)tileSelected).bAreaZoom)
                        {
                            if (m_curOld != null)
                                this.Cursor = m_curOld;
                        }
                    }

                    if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT)
                    {
                        Req_PtzControl((XTile.Tile)tileSelected, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                        ((XTile.Tile)tileSelected).ArrowStatus = XTile.REGION_TYPE.NONE;
                    }

                    m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                    m_ptMouseLDown.X = 0;
                    m_ptMouseLDown.Y = 0;

                    return;
                }

                // A drag that ends on a different camera tile either cancels a zoom selection or,
                // outside the map modes, swaps the two tiles.
                if (tileSelected.nTileID != tileByMouse.nTileID)
                {
                    if ((((XTile.Tile)tileSelected).bDigitalZoom || ((XTile.Tile)tileSelected).bAreaZoom))
                    {
                        ((XTile.Tile)tileSelected).SetAreaZoomRect(0, 0, 0, 0, false);
                    }
                    else
                    {
                        if (m_Params.nScreenMode != CommonLib.SCREEN_MODE.EVENT_MAP && m_Params.nScreenMode != CommonLib.SCREEN_MODE.MAP)
                        {
                            m_TileCenter.SwitchTilePosition(tileSelected.nTileID, tileByMouse.nTileID);
                        }

                    }
                    if ((((XTile.Tile)tileSelected).bDigitalZoom || ((XTile.Tile)tileSelected).bAreaZoom))
                    {
                        if (m_curOld != null)
                            this.Cursor = m_curOld;
                    }

                    if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT)
                    {
                        Req_PtzControl((XTile.Tile)tileSelected, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                        ((XTile.Tile)tileSelected).ArrowStatus = XTile.REGION_TYPE.NONE;
                    }

                    m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                    m_ptMouseLDown.X = 0;
                    m_ptMouseLDown.Y = 0;
                }
                else
                {
                    // Signed drag size from the press anchor. Negative values mean the pointer
                    // moved left or up.
                    int nMovedWidth = ptLocation.X - m_ptMouseLDown.X;
                    int nMovedHeight = ptLocation.Y - m_ptMouseLDown.Y;

                    if (((XTile.Tile)tileSelected).bAreaZoom)
                    {
                        // Area zoom is sent only for the IMV_SELECT region; other regions on an
                        // area-zoom tile fall through to the shared cleanup.
                        if (m_MouseLDownRegion == REGION_TYPE.IMV_SELECT) /* imv select */
                        {
                            Point ptNew;
                            Rectangle rcDest;

                            // Picks the top-left corner whatever the drag direction. Press at
                            // (200,150) and release at (120,100) give deltas -80,-50, so ptNew is
                            // (120,100) and the box is 80x50.
                            ptNew = new Point((nMovedWidth > 0 ? m_ptMouseLDown.X : ptLocation.X), (nMovedHeight > 0 ? m_ptMouseLDown.Y : ptLocation.Y));


                            // Coordinates are taken relative to the whole control when the tile
                            // under the pointer is full screen, otherwise relative to the selected
                            // tile's rectangle.
                            rcDest = tileByMouse.Status.m_bFullScreen ? this.ClientRectangle : (((XTile.Tile)tileSelected).TileRect);
                            // Each edge is scaled into a 0..640 by 0..480 range. With rcDest.Left
                            // 100 and Width 320, a left edge at x=260 becomes (260-100)*640/320 =
                            // 320.
                            Req_PtzAreaZoom((XTile.Tile)tileSelected, (ptNew.X - rcDest.Left) * 640 / rcDest.Width, (ptNew.Y - rcDest.Top) * 480 / rcDest.Height, (ptNew.X + Math.Abs(nMovedWidth) - rcDest.Left) * 640 / Math.Abs(rcDest.Width), (ptNew.Y + Math.Abs(nMovedHeight) - rcDest.Top) * 480 / Math.Abs(rcDest.Height));

                            ((XTile.Tile)tileSelected).SetAreaZoomRect(ptNew.X, ptNew.Y, Math.Abs(nMovedWidth), Math.Abs(nMovedHeight), true);

                            if (m_curOld != null)
                                this.Cursor = m_curOld;

                            m_ptMouseLDown.X = 0;
                            m_ptMouseLDown.Y = 0;
                        }
                    }
                    else if (((XTile.Tile)tileSelected).bDigitalZoom || ((XTile.Tile)tileSelected).bRealSize) /* digital zoom */
                    {
                        // Only a drag down and to the right applies digital zoom. Any other
                        // direction clears the zoom rectangle.
                        if (!(nMovedWidth < 0 || nMovedHeight < 0))
                        {
                            if (m_MouseLDownRegion == REGION_TYPE.IMV_SELECT) /* imv select */
                            {
                                Point ptNew;

                                // Height-to-width ratio of the tile, used to force the selection
                                // to the tile's shape.
                                var nRadioH = (float)((XTile.Tile)tileSelected).TileRect.Height / (float)((XTile.Tile)tileSelected).TileRect.Width;

                                ptNew = new Point((nMovedWidth > 0 ? m_ptMouseLDown.X : ptLocation.X), (nMovedHeight > 0 ? m_ptMouseLDown.Y : ptLocation.Y));

                                // The two drag sides are combined into one width with the tile's
                                // aspect ratio. For a 400x300 tile (ratio 0.75) and a drag of
                                // 100x50: width = 150/1.75 = 85, height = 85*0.75 = 63.75,
                                // truncated to 63.
                                nMovedWidth = (int)((Math.Abs(nMovedWidth) + Math.Abs(nMovedHeight)) / (1.0f + nRadioH));
                                nMovedHeight = (int)(Math.Abs(nMovedWidth) * nRadioH);

                                // Real-size tiles reach this code, but only plain digital zoom
                                // stores the rectangle and reports the new tile status.
                                if (((XTile.Tile)tileSelected).bRealSize == false && ((XTile.Tile)tileSelected).bDigitalZoom)
                                {
                                    ((XTile.Tile)tileSelected).SetAreaZoomRect(ptNew.X, ptNew.Y, nMovedWidth, nMovedHeight, true);
                                    NotifySelectedTileStatus((XTile.Tile)tileSelected, true);
                                }

                                if (m_curOld != null)
                                    this.Cursor = m_curOld;

                                m_ptMouseLDown.X = 0;
                                m_ptMouseLDown.Y = 0;

                            }
                        }
                        else
                        {
                            ((XTile.Tile)tileSelected).SetAreaZoomRect(0, 0, 0, 0, false);

                            m_ptMouseLDown.X = 0;
                            m_ptMouseLDown.Y = 0;
                        }
                    }
                }

                // Shared tail for the left button: arrow motion stops and press state resets,
                // whichever zoom or swap path ran above.
                if (m_MouseLDownRegion == REGION_TYPE.TOP || m_MouseLDownRegion == REGION_TYPE.BOTTOM || m_MouseLDownRegion == REGION_TYPE.LEFT || m_MouseLDownRegion == REGION_TYPE.RIGHT)
                {
                    Req_PtzControl((XTile.Tile)tileSelected, CommonLib.Control.PTZ_ACTION.CONTROL_STOP);
                    ((XTile.Tile)tileSelected).ArrowStatus = XTile.REGION_TYPE.NONE;
                }

                m_MouseLDownRegion = XTile.REGION_TYPE.NONE;
                m_ptMouseLDown.X = 0;
                m_ptMouseLDown.Y = 0;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right release while the left button is still held is ignored.
                if (m_LeftMouseBtnDowned == true)
                    return;         // rclick and lbutton -> stop
                // Releases reported outside the control's bounds are dropped before any tile
                // lookup.
                if (e.X < 0 || e.Y < 0 || (e.X > this.Width) || (e.Y > this.Height)) //Right-Click bug fix for Fusion Client
                {
                    return; //우클릭시 Xscreen 이벤트 에러 방지 코드 추가
                }

                tileSelected = m_TileCenter.GetSelectedTile();
                if (((tileSelected != null) && (tileSelected.GetType() == typeof(XTile.Tile)))
                    && ((((int)m_Params.nScreenType & (int)(SCREEN_TYPE.VIDEO_SEARCH)) != (int)(SCREEN_TYPE.VIDEO_SEARCH)) && (((long)tileSelected.Status.m_nChannelSubType & (long)CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION) == (long)CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION))
                    )
                {
                    // The ImmerVision control sees the right release first. A result above 15 ends
                    // handling here and no tile menu is shown.
                    var nResult = IMV_XScreen_MouseUp((XTile.Tile)tileSelected, false);

                    if (nResult > 15)
                        return;
                }

                // SelectTileByMousePoint both selects and returns the tile under the pointer. With
                // no tile there, no menu is shown.
                if (m_TileCenter.SelectTileByMousePoint(ptLocation.X, ptLocation.Y) != null)
                {
                    // The menu is not shown for the USER_SHARING viewer type, nor in figure modes
                    // other than NONE_MODE and DRAW_MODE.
                    if (m_nViewerType != CommonLib.MAN_TYPE.USER_SHARING)
                    {
                        if ((m_nFigureMode == FIGURE_MODE.NONE_MODE) || (m_nFigureMode == FIGURE_MODE.DRAW_MODE))
                        {
                            ShowTileMenu(e.X, e.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns m_ImvSelectRect from control coordinates into coordinates relative to the tile's
        /// display rectangle by subtracting its origin, then passes the rectangle and the cancel
        /// flag to the tile's ImmerVision filter. For example, a left edge at 350 with DispRect.X
        /// 300 is sent as 50. Callers treat a negative result as a failed zoom and a result above
        /// 15 as consumed.
        /// </summary>
        int IMV_XScreen_MouseUp(XTile.Tile imvTile, bool bNeedAreaZoomCancel)
        {
            return imvTile.m_FilterMgr.m_ImmerVision.IMV_MouseUp(m_ImvSelectRect.left - imvTile.DispRect.X, m_ImvSelectRect.top - imvTile.DispRect.Y, m_ImvSelectRect.right - imvTile.DispRect.X, m_ImvSelectRect.bottom - imvTile.DispRect.Y, imvTile.DispRect, bNeedAreaZoomCancel);
        }

        /// <summary>
        /// Passes the release to the tile's fisheye filter; no coordinates are sent.
        /// </summary>
        void Fisheye_XScreen_MouseUp(XTile.Tile fisheyeTile)
        {
            fisheyeTile.m_FilterMgr.m_Fisheye.MouseUp();
        }
    }

    #endregion

    #endregion
}
