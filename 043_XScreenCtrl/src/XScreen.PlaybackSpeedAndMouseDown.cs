/*
 * Adjusts per-tile playback speed, sends control-authority and video-profile requests, and routes
 * mouse-down events on the screen to the right tile behaviour. Speed stepping reads capability
 * flags through the forward and backward cap helpers and writes the tile's Status speed and
 * control fields in place. Each request method builds a RequestObj with a command, a screen ID and
 * one data entity, then hands it to RequestEx. XScreen_MouseDown checks the minimap first, then
 * map tiles, then the left-button or right-button path. Those paths may issue playback controls,
 * PTZ moves, fisheye or ImmerVision view selection, motion-grid toggles or tile selection, and
 * most branches return as soon as one action is taken.
 */
using System;
using System.Runtime.InteropServices;
using XTile;
using CommonLib;
using CommonLib.Channels.Entities;
using CommonLib.Channels;
using CommonLib.Control;
using LogLib;
using System.Windows.Forms;
using System.Drawing;
using LannoRia;

namespace XScreenCtrl
{
    /// <summary>
    /// 화면을 출력하는 클래스.
    /// </summary>
    public partial class XScreen : UserControl
    {
        #region subclass
        /// <summary>
        /// Steps tile.Status.m_nPbSpeed by doubling up to the device cap, then wraps back to 1 or
        /// -1; the sign of the speed is the direction. Forward in PLAY uses m_nPlaySpeedCapV2, and
        /// forward in SLOW or PAUSE uses m_nPlaySpeedSlowCapV2. Reverse does the same with the
        /// backward caps. Example with a forward cap of 8: 1 → 2 → 4 → 8 → 1. With a backward cap
        /// of 4: -1 → -2 → -4 → -1. A current speed of 0 is left unchanged by both steps.
        /// </summary>
        private void SetTilePlayBackSpeed(Tile tile, PLAYBACK_CONTROL nCtrl)
        {
            int maxSpeedCap = 1;
            switch (nCtrl)
            {
                default: break;
                case PLAYBACK_CONTROL.STOP:
                    // Only a zero speed is replaced; a stored non-zero speed, positive or
                    // negative, is kept through STOP.
                    if (tile.Status.m_nPbSpeed == 0)
                    {
                        tile.Status.m_nPbSpeed = 1;    //When playback is stopped and forward is clicked, <speed> element is set to 1.
                    }
                    break;
                case PLAYBACK_CONTROL.FORWARD:
                    if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                    {
                        maxSpeedCap = GetMaxForwardSpeedCap(tile.Status.m_nPlaySpeedCapV2);
                        // A cap of 0 (NONE) or 1 means no faster forward speed is available, so
                        // the speed and control state are left untouched.
                        if (maxSpeedCap > 1)
                        {
                            if (tile.Status.m_nPbSpeed > 0)
                            {
                                // Doubling only while below the cap keeps speeds on powers of two
                                // when starting from 1. Once the speed is at or above the cap it
                                // wraps to 1. Example with cap 4: a speed of 4 is not below 4, so
                                // it becomes 1.
                                if (tile.Status.m_nPbSpeed < maxSpeedCap)
                                {
                                    tile.Status.m_nPbSpeed *= 2;
                                }
                                else
                                {
                                    tile.Status.m_nPbSpeed = 1;
                                }
                            }
                            else if (tile.Status.m_nPbSpeed < 0)
                            {
                                // A reverse speed switches straight to forward 1 instead of
                                // stepping through smaller values.
                                tile.Status.m_nPbSpeed = 1;
                            }
                        }
                    }
                    else if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.SLOW || tile.Status.m_nPbCtrl == MEDIA_CONTROL.PAUSE)
                    {
                        // Slow and paused tiles read the separate slow capability set, so their
                        // limit can differ from the one used in normal play.
                        maxSpeedCap = GetMaxForwardSpeedCap(tile.Status.m_nPlaySpeedSlowCapV2);
                        if (maxSpeedCap > 1)
                        {
                            if (tile.Status.m_nPbSpeed > 0)
                            {
                                if (tile.Status.m_nPbSpeed < maxSpeedCap)
                                {
                                    tile.Status.m_nPbSpeed *= 2;
                                }
                                else
                                {
                                    tile.Status.m_nPbSpeed = 1;
                                }
                            }
                            else if (tile.Status.m_nPbSpeed < 0)
                            {
                                tile.Status.m_nPbSpeed = 1;
                            }

                            // m_nPbCtrl becomes SLOW after a forward step from PAUSE as well as
                            // from SLOW, but only when the slow cap exceeds 1. With a cap of 0 or
                            // 1, PAUSE is kept.
                            tile.Status.m_nPbCtrl = MEDIA_CONTROL.SLOW;
                        }
                    }
                    break;
                case PLAYBACK_CONTROL.REVERSE:
                    if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                    {
                        maxSpeedCap = GetMaxBackwardSpeedCap(tile.Status.m_nPlaySpeedCapV2);
                        if (maxSpeedCap > 1)
                        {
                            if (tile.Status.m_nPbSpeed < 0)
                            {
                                // The magnitude is compared because reverse speeds are negative.
                                // Doubling a negative value moves it further from zero, e.g. -2 *
                                // 2 = -4.
                                if (Math.Abs(tile.Status.m_nPbSpeed) < maxSpeedCap)
                                {
                                    tile.Status.m_nPbSpeed *= 2;    //Play backward speed
                                }
                                else
                                {
                                    tile.Status.m_nPbSpeed = -1;
                                }
                            }
                            else if (tile.Status.m_nPbSpeed > 0)
                            {
                                // A forward speed switches directly to reverse -1.
                                tile.Status.m_nPbSpeed = -1;
                            }
                        }
                    }
                    else if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.SLOW || tile.Status.m_nPbCtrl == MEDIA_CONTROL.PAUSE)
                    {
                        maxSpeedCap = GetMaxBackwardSpeedCap(tile.Status.m_nPlaySpeedSlowCapV2);
                        if (maxSpeedCap > 1)
                        {
                            if (tile.Status.m_nPbSpeed < 0)
                            {
                                if (Math.Abs(tile.Status.m_nPbSpeed) < maxSpeedCap)
                                {
                                    tile.Status.m_nPbSpeed *= 2;
                                }
                                else
                                {
                                    tile.Status.m_nPbSpeed = -1;
                                }
                            }
                            else if (tile.Status.m_nPbSpeed > 0)
                            {
                                tile.Status.m_nPbSpeed = -1;
                            }

                            // As on the forward side, the switch to SLOW happens only when the
                            // backward slow cap is above 1.
                            tile.Status.m_nPbCtrl = MEDIA_CONTROL.SLOW;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the highest forward multiplier whose flag is set in speedCap. The checks run
        /// from 1x up to 128x and each match overwrites maxCap, so the largest match wins: flags
        /// for 2X and 8X give 8. NONE returns 0, and a value without any forward flag returns 1.
        /// SetTilePlayBackSpeed treats both results as "no stepping".
        /// </summary>
        private int GetMaxForwardSpeedCap(CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP speedCap)
        {
            int maxCap = 1;

            // Returning 0 here instead of the default 1 marks an empty capability set. Callers
            // only act on results above 1, so both values behave the same there.
            if (speedCap == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.NONE)
            {
                return 0;
            }

            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_1X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_1X)
            {
                maxCap = 1;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_2X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_2X)
            {
                maxCap = 2;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_4X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_4X)
            {
                maxCap = 4;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_8X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_8X)
            {
                maxCap = 8;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_16X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_16X)
            {
                maxCap = 16;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_32X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_32X)
            {
                maxCap = 32;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_64X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_64X)
            {
                maxCap = 64;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_128X) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_128X)
            {
                maxCap = 128;
            }

            return maxCap;
        }

        /// <summary>
        /// Runs the same ascending scan as GetMaxForwardSpeedCap but over the _BK flags, so forward
        /// and backward limits come from different bits of one capability value. Example: 1X_BK,
        /// 2X_BK and 4X_BK give 4, which SetTilePlayBackSpeed compares with the absolute value of a
        /// negative speed.
        /// </summary>
        private int GetMaxBackwardSpeedCap(CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP speedCap)
        {
            int maxCap = 1;

            if (speedCap == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.NONE)
            {
                return 0;
            }

            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_1X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_1X_BK)
            {
                maxCap = 1;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_2X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_2X_BK)
            {
                maxCap = 2;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_4X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_4X_BK)
            {
                maxCap = 4;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_8X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_8X_BK)
            {
                maxCap = 8;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_16X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_16X_BK)
            {
                maxCap = 16;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_32X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_32X_BK)
            {
                maxCap = 32;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_64X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_64X_BK)
            {
                maxCap = 64;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_128X_BK) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.PLAYBACK_128X_BK)
            {
                maxCap = 128;
            }

            return maxCap;
        }

        /// <summary>
        /// 타일 디지털 줌 사용의 조작권, free 기능을 위해 
        /// </summary>
        /// <param name="tile"></param>
        /// <param name="bGetAutho"></param>
        /// <returns></returns>
        private int Req_Authority(Tile tile, bool bGetAutho)
        {
            int nRet = 0;

            // Builds a PTZ_CONTROL_INFO request whose sub-command either gets or releases control
            // authority for the tile. The SearchAuthority entity carries the device UID as Uuid,
            // the camera UID as ParentUuid, and a TREND stream type.
            RequestObj obj = new RequestObj();
            SearchAuthority search = new SearchAuthority();

            search.Uuid = tile.nDeviceUID;
            search.ParentUuid = tile.nCamUID;
            search.m_nStreamType = STREAM_TYPE.TREND;

            if (bGetAutho)
            {
                obj.m_nSubCommand = SUB_REQ_TYPE.CTRL_AUTHORITY_GET;
            }
            else
            {
                obj.m_nSubCommand = SUB_REQ_TYPE.CTRL_AUTHORITY_RELEASE;
            }

            obj.m_lstData.Add(search);

            obj.m_nCommand = REQ_TYPE.PTZ_CONTROL_INFO;
            obj.m_nScreenID = this.m_nScreenID;
            // The tile ID is sent as the node ID, and m_nScreenID identifies this screen.
            obj.m_nNodeID = (int)tile.nTileID;
            // obj is passed by reference, and only RequestEx's integer result goes back to the
            // caller unchanged.
            nRet = RequestEx(ref obj);

            return nRet;
        }

        /// <summary>
        /// 비디오 프로필 얻기
        /// </summary>
        /// <param name="CameraUid"></param>
        private void Req_GetVideoProfile(Guid CameraUid)
        {

            // Sends a GET_CAM_VIDEO_PROFILE request for one camera, with the same UID in both Uuid
            // and the UID list, and discards the RequestEx result. The screen ID is read from
            // nScreenID.
            VideoProfile search = new VideoProfile();
            search.Uuid = CameraUid;
            search.m_lstUuid.Add(CameraUid);

            RequestObj request = new RequestObj();
            request.m_nCommand = REQ_TYPE.GET_CAM_VIDEO_PROFILE;
            request.m_nScreenID = nScreenID;
            request.m_lstData.Add(search);
            this.RequestEx(ref request);
        }

        private int Req_GetVideoInfo(Tile tile)
        {
            // Requests the video profile of the tile's camera (nCamUID) through Req_GetVideo and
            // returns its result.
            return Req_GetVideo(tile.nCamUID);
        }

        /// <summary>
        /// 비디오 프로필 얻기
        /// </summary>
        /// <param name="CameraUid"></param>
        /// <returns></returns>
        private int Req_GetVideo(Guid CameraUid)
        {

            VideoProfile search = new VideoProfile();
            search.Uuid = CameraUid;
            search.m_lstUuid.Add(CameraUid);

            RequestObj request = new RequestObj();
            request.m_nCommand = REQ_TYPE.GET_CAM_VIDEO_PROFILE;
            // Apart from returning RequestEx's result, m_nParam = 1 is the only field that differs
            // from the request built by Req_GetVideoProfile.
            request.m_nParam = 1;
            request.m_nScreenID = nScreenID;
            request.m_lstData.Add(search);

            return this.RequestEx(ref request);
        }
        #endregion

        #region Mouse
        private void XScreen_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse-down handling runs only when no figure mode or draw mode is active; any other
            // figure mode ignores the press entirely.
            if (m_nFigureMode != FIGURE_MODE.NONE_MODE
                && m_nFigureMode != FIGURE_MODE.DRAW_MODE)
                return;

            // This flag is reset on every handled press, before any branch can return.
            m_bPtzKeyDown = false;
            Point mousePoint = new Point(e.X, e.Y);

            BaseTile mouseMapTile;
            MapTile mapTile;

            BaseTile selectTile, mouseMgrTile;
            PLAYBACK_CONTROL nPlayBackCtrl;
            // The minimap gets first claim on the press, but only while a tile is selected. With
            // no selection, the press falls through to the map and tile checks below.
            if (bRenderMiniMap && m_TileCenter.GetMiniMapTileByMousePoint(mousePoint.X, mousePoint.Y))
            {
                selectTile = m_TileCenter.GetSelectedTile();
                if (selectTile != null)
                {
                    // A wheel zoom in progress on the selected camera tile is stopped with
                    // ZOOM_STOP, and the flag is cleared so the stop is sent once.
                    if (m_bWheelZoommingNow && selectTile.GetType() == typeof(Tile))
                    {
                        m_bWheelZoommingNow = false;
                        Req_PtzControl((Tile)selectTile, PTZ_ACTION.ZOOM_STOP);
                    }

                    m_TileCenter.MiniMapTile.XMapControls_MouseDown(sender, e);
                    return;
                }
            }

            // Map tiles are checked next. Only exact MapTile instances qualify, because GetType()
            // is compared directly.
            mouseMapTile = m_TileCenter.GetMapTileByMousePoint(mousePoint.X, mousePoint.Y);
            if (mouseMapTile != null && mouseMapTile.GetType() == typeof(MapTile))
            {
                selectTile = m_TileCenter.GetSelectedTile();
                mapTile = (MapTile)mouseMapTile;

                if (selectTile != null && m_bWheelZoommingNow && selectTile.GetType() == typeof(Tile))
                {
                    m_bWheelZoommingNow = false;
                    // This is the same wheel-zoom stop as in the minimap path, applied before a
                    // map-tile press is handled.
                    Req_PtzControl((Tile)selectTile, PTZ_ACTION.ZOOM_STOP);
                }

                // The screen mode decides how a map-tile press is handled. Modes other than
                // PLAYBACK, NAME_SEARCH and PLUGIN fall through to the button handling below.
                switch (m_Params.nScreenMode)
                {
                    case SCREEN_MODE.PLAYBACK:
                    case SCREEN_MODE.NAME_SEARCH:
                        // In PLAYBACK and NAME_SEARCH, a press on a camera tile drawn over the map
                        // deselects the map, cancels its object selection, records
                        // m_LeftMouseBtnDownedOnMapTile, and then continues to the button handling
                        // below. A press elsewhere on the map clears any area or digital zoom on
                        // the selected camera tile, restores the saved cursor, selects the map
                        // tile and forwards the event to it.
                        if (m_TileCenter.IsMousePointOnCameraTile(mousePoint.X, mousePoint.Y))
                        {
                            mapTile.bSelected = false;
                            mapTile.Set_ObjectSelectCancel();
                            m_LeftMouseBtnDownedOnMapTile = true;
                        }
                        else
                        {
                            if (selectTile != null && selectTile.GetType() != typeof(MapTile))
                            {
                                if (((Tile)selectTile).bDigitalZoom || ((Tile)selectTile).bAreaZoom)
                                {
                                    ((Tile)selectTile).SetAreaZoomRect(0, 0, 0, 0, false);
                                    if (m_curOld != null)
                                        Cursor = m_curOld;
                                }
                                selectTile.bSelected = false;
                            }

                            mapTile.bSelected = true;
                            NotifySelectedTileStatus(mapTile, true);

                            mapTile.XMapControls_MouseDown(sender, e);
                            return;
                        }
                        break;
                    // PLUGIN mode always moves the selection to the map tile and hands the press
                    // to it.
                    case SCREEN_MODE.PLUGIN:
                        if (selectTile != null)
                        {
                            selectTile.bSelected = false;
                        }
                        mapTile.bSelected = true;
                        NotifySelectedTileStatus(mapTile, true);

                        mapTile.XMapControls_MouseDown(sender, e);
                        return;
                }
            }

            // On a left press, the selected tile's playback overlay gets the first chance to
            // consume the press. Fisheye and ImmerVision PTZ handling come next, then selection
            // changes. Per-tile actions such as auto-lock, PTZ arrows, the multi-view index and
            // motion-grid editing run last.
            if (e.Button == MouseButtons.Left)
            {
                m_LeftMouseBtnDowned = true;

                selectTile = m_TileCenter.GetSelectedTile();
                // selectTile is read before this call, so the later nTileID comparisons tell
                // whether the press landed on the tile that was already selected.
                mouseMgrTile = m_TileCenter.SelectTileByMousePoint(mousePoint.X, mousePoint.Y);

                if (selectTile != null && selectTile.GetType() == typeof(Tile))
                {
                    // Mouse_Down_For_Playback reports which playback control, if any, the press
                    // hit on the selected tile.
                    nPlayBackCtrl = ((Tile)selectTile).Mouse_Down_For_Playback(e);

                    // A control is acted on when media is open. Single-play and tile-close are
                    // also acted on without open media.
                    if (nPlayBackCtrl != PLAYBACK_CONTROL.X_NONE
                        && (nPlayBackCtrl == PLAYBACK_CONTROL.REQUEST_SINGLE_PLAY
                            || nPlayBackCtrl == PLAYBACK_CONTROL.REQUEST_TILE_CLOSE
                            || selectTile.Status.m_bMediaOpen))
                    {
                        // In playback screens or playback viewers, a registered
                        // DeleTilePlayBackCtrl handler takes over all these controls. Without a
                        // handler, the local close or Req_TilePlayBackControl path below runs
                        // instead.
                        if (m_Params.nScreenType == SCREEN_TYPE.PLAYBACK || m_nViewerType == MAN_TYPE.PLAYBACK)
                        {
                            if (DeleTilePlayBackCtrl != null)
                            {
                                DeleTilePlayBackCtrl((Tile)selectTile, nPlayBackCtrl);   //PlayBack Tile Control Event Call.
                                return;
                            }
                        }

                        if (nPlayBackCtrl == PLAYBACK_CONTROL.REQUEST_TILE_CLOSE)
                        {
                            Req_MediaClose((Tile)selectTile, true, false, false, true);
                            return;
                        }
                        else
                        {
                            Req_TilePlayBackControl((Tile)selectTile, nPlayBackCtrl);
                            return;
                        }
                    }

                    if (selectTile.Status.m_bMediaOpen)
                    {
                        // The ImmerVision branch needs all of the following: the selected screen,
                        // a screen type without NODE, and a channel sub-type carrying the
                        // ImmerVision bit. It also needs either a mode outside
                        // PLAYBACK/NAME_SEARCH or area zoom turned on. Inside, the press must land
                        // on the selected tile itself.
                        if (bSelectedScreen && (m_Params.nScreenType & SCREEN_TYPE.NODE) != SCREEN_TYPE.NODE && ((long)selectTile.Status.m_nChannelSubType & (long)CHANNEL_SUB_TYPE.CAMERA_IMMERVISION) == (long)CHANNEL_SUB_TYPE.CAMERA_IMMERVISION
                            && ((m_Params.nScreenMode != SCREEN_MODE.PLAYBACK && m_Params.nScreenMode != SCREEN_MODE.NAME_SEARCH) || selectTile.bAreaZoom))
                        {
                            //Fisheye ScreenType(-t fisheye) 단일 tile을 화면에 꽉차게 만들 고 ,또 그 후에 tile들이 PTZ가 되면
                            //레이아웃에 맞춰 tile의 fisheye가 되는 문제가 있습니다.
                            if (mouseMgrTile != null && mouseMgrTile.GetType() == typeof(Tile) && selectTile.nTileID == mouseMgrTile.nTileID)
                            {
                                // The region under the cursor chooses a PTZ arrow move, a silent
                                // return for AREA, or hand-off to the ImmerVision view handler.
                                // Arrow presses also store the region in ArrowStatus. Streams
                                // other than LIVE or TREND skip all of this and fall through to
                                // selection handling.
                                m_MouseLDownRegion = selectTile.FindRegion(mousePoint.X, mousePoint.Y);

                                if (mouseMgrTile.Status.m_nStreamType == STREAM_TYPE.LIVE || mouseMgrTile.Status.m_nStreamType == STREAM_TYPE.TREND)
                                {
                                    if (m_MouseLDownRegion == REGION_TYPE.ARROW_UP)
                                    {
                                        Req_PtzControl((Tile)selectTile, PTZ_ACTION.TILT_UP);
                                        ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                        return;
                                    }
                                    else if (m_MouseLDownRegion == REGION_TYPE.ARROW_DOWN)
                                    {
                                        Req_PtzControl((Tile)selectTile, PTZ_ACTION.TILT_DOWN);
                                        ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                        return;
                                    }
                                    else if (m_MouseLDownRegion == REGION_TYPE.ARROW_LEFT)
                                    {
                                        Req_PtzControl((Tile)selectTile, PTZ_ACTION.PAN_LEFT);
                                        ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                        return;
                                    }
                                    else if (m_MouseLDownRegion == REGION_TYPE.ARROW_RIGHT)
                                    {
                                        Req_PtzControl((Tile)selectTile, PTZ_ACTION.PAN_RIGHT);
                                        ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                        return;
                                    }
                                    else if (m_MouseLDownRegion == REGION_TYPE.AREA)
                                    {
                                        return;
                                    }

                                    // Only left-button state is passed, because this branch runs
                                    // only for the left button.
                                    IMV_XScreen_MouseDown((Tile)selectTile, mousePoint, true, false);

                                    return;
                                }
                            }
                        }
                        else if (bSelectedScreen && (m_Params.nScreenType & SCREEN_TYPE.NODE) != SCREEN_TYPE.NODE && ((Tile)selectTile).bEnableFisheye && selectTile.Status.m_bFishEyeDewarpOn
                            && m_Params.nScreenMode != SCREEN_MODE.PLAYBACK && m_Params.nScreenMode != SCREEN_MODE.NAME_SEARCH
                            && mouseMgrTile != null && mouseMgrTile.GetType() == typeof(Tile) && selectTile.nTileID == mouseMgrTile.nTileID)
                        {
                            //Fisheye ScreenType(-t fisheye) 단일 tile을 화면에 꽉차게 만들 고 ,또 그 후에 tile들이 PTZ가 되면
                            //레이아웃에 맞춰 tile의 fisheye가 되는 문제가 있습니다.
                            m_MouseLDownRegion = selectTile.FindRegion(mousePoint.X, mousePoint.Y);

                            // This fisheye dewarp path is reached only when the ImmerVision branch
                            // does not apply. It uses the same arrow and AREA handling and sends
                            // other regions to Fisheye_XScreen_MouseDown. Unlike the ImmerVision
                            // path, it never runs in PLAYBACK or NAME_SEARCH.
                            if (mouseMgrTile.Status.m_nStreamType == STREAM_TYPE.LIVE || mouseMgrTile.Status.m_nStreamType == STREAM_TYPE.TREND)
                            {
                                if (m_MouseLDownRegion == REGION_TYPE.ARROW_UP)
                                {
                                    Req_PtzControl((Tile)selectTile, PTZ_ACTION.TILT_UP);
                                    ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                    return;
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.ARROW_DOWN)
                                {
                                    Req_PtzControl((Tile)selectTile, PTZ_ACTION.TILT_DOWN);
                                    ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                    return;
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.ARROW_LEFT)
                                {
                                    Req_PtzControl((Tile)selectTile, PTZ_ACTION.PAN_LEFT);
                                    ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                    return;
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.ARROW_RIGHT)
                                {
                                    Req_PtzControl((Tile)selectTile, PTZ_ACTION.PAN_RIGHT);
                                    ((Tile)selectTile).ArrowStatus = m_MouseLDownRegion;
                                    return;
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.AREA)
                                {
                                    return;
                                }

                                Fisheye_XScreen_MouseDown((Tile)selectTile, mousePoint);

                                return;
                            }
                        }
                    }
                }

                // With no current selection, the clicked tile is announced. If a different tile
                // was clicked, or m_bSelected is false, PTZ authority on the old tile is released
                // first. A press that hits no tile returns here, so mouseMgrTile is non-null
                // below.
                if (selectTile == null && mouseMgrTile != null)
                {
                    NotifySelectedTileStatus(mouseMgrTile, true);
                }
                else if (selectTile != null && mouseMgrTile != null)
                {
                    if (m_bSelected == false || (selectTile.nTileID != mouseMgrTile.nTileID))
                    {
                        Req_PTZAuthority(selectTile, false, false);
                        NotifySelectedTileStatus(mouseMgrTile, true);
                    }
                    else if (m_nViewerType == MAN_TYPE.ALARM_POPUP && selectTile.nTileID == mouseMgrTile.nTileID)
                    {
                        // Alarm popups re-announce the same tile even when it is already selected.
                        NotifySelectedTileStatus(selectTile, true);
                    }
                }
                else
                {
                    return;
                }

                // The remaining left-press work applies only to camera tiles, not map tiles.
                if (mouseMgrTile.GetType() == typeof(Tile))
                {
                    // When the tile has auto-tracking capability and the auto-track key is held,
                    // the press locks tracking at that point instead of running the region or zoom
                    // handling.
                    if ((mouseMgrTile.Status.m_nUnitCapV2 & ENTITY_CAPABILITY.AUTOTRACKING) == ENTITY_CAPABILITY.AUTOTRACKING && bAutoTrackKeyPressed)
                    {
                        Req_AutoLock((Tile)mouseMgrTile, mousePoint.X, mousePoint.Y);
                    }
                    else
                    {
                        // The region, tile rectangle, press point and current digital-zoom centre
                        // are saved in fields, where they stay as the starting state of this
                        // press.
                        m_MouseLDownRegion = mouseMgrTile.FindRegion(mousePoint.X, mousePoint.Y);

                        m_rcMouseLDownTileRect = mouseMgrTile.TileRect;
                        m_ptMouseLDown.X = mousePoint.X;
                        m_ptMouseLDown.Y = mousePoint.Y;

                        float fx = 0f, fy = 0f;
                        ((Tile)mouseMgrTile).GetDigitalZoomCenter(ref fx, ref fy);
                        m_ptTImageCenter.X = fx;
                        m_ptTImageCenter.Y = fy;

                        // Arrow PTZ, sub-view and motion-grid actions need the press to land on
                        // the tile that was already selected. A first press on a different tile
                        // only changes the selection above.
                        if (selectTile != null && mouseMgrTile != null
                            && selectTile.nTileID == mouseMgrTile.nTileID)
                        {
                            // PTZ handling requires a LIVE stream and bit value 2 set in nUserCap.
                            if (mouseMgrTile.Status.m_nStreamType == STREAM_TYPE.LIVE && ((int)((Tile)mouseMgrTile).nUserCap & 2) == 2)
                            {
                                if (m_MouseLDownRegion == REGION_TYPE.ARROW_UP)
                                {
                                    Req_PtzControl((Tile)mouseMgrTile, PTZ_ACTION.TILT_UP);
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.ARROW_DOWN)
                                {
                                    Req_PtzControl((Tile)mouseMgrTile, PTZ_ACTION.TILT_DOWN);
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.ARROW_LEFT)
                                {
                                    Req_PtzControl((Tile)mouseMgrTile, PTZ_ACTION.PAN_LEFT);
                                }
                                else if (m_MouseLDownRegion == REGION_TYPE.ARROW_RIGHT)
                                {
                                    Req_PtzControl((Tile)mouseMgrTile, PTZ_ACTION.PAN_RIGHT);
                                }

                                else if (bSelectedScreen && (m_Params.nScreenType & SCREEN_TYPE.NODE) != SCREEN_TYPE.NODE && !selectTile.Status.m_bFishEyeDewarpOn && (m_Params.nScreenMode != SCREEN_MODE.PLAYBACK && m_Params.nScreenMode != SCREEN_MODE.NAME_SEARCH)
                                    && ((PROFILE_CAPABILITIES_EXT)((Tile)mouseMgrTile).Status.m_nProfileCap & PROFILE_CAPABILITIES_EXT.SUPPORT_MULTI_VIEW_DEVICE) == PROFILE_CAPABILITIES_EXT.SUPPORT_MULTI_VIEW_DEVICE
                                    && ((Tile)mouseMgrTile).Status.m_nCameraViewMode == CAMERA_VIEW_MODE._nCamera_2PtzView)
                                {
                                    // The index starts at 1 for top-left and gains 2 in the bottom
                                    // half and 1 in the right half, giving 1 to 4. Example:
                                    // DispRect at (0,0) with size 800x600 and a press at (500,400)
                                    // gives 1 + 2 + 1 = 4. Points exactly on a midline count as
                                    // bottom or right.
                                    m_nSubViewIndex = 1;    //0 : Fisheye, 1: 1st PTZ, 2: 2nd PTZ
                                    if (e.Y >= (((Tile)mouseMgrTile).DispRect.Y + ((Tile)mouseMgrTile).DispRect.Height / 2))    //Bottom part
                                    {
                                        m_nSubViewIndex += 2;
                                    }

                                    if (e.X >= (((Tile)mouseMgrTile).DispRect.X + ((Tile)mouseMgrTile).DispRect.Width / 2))    //Right part
                                    {
                                        m_nSubViewIndex++;
                                    }
                                }
                                else
                                {
                                    // Arrow presses leave m_nSubViewIndex as it was; only
                                    // non-arrow presses that fail the multi-view test reset it
                                    // here.
                                    m_nSubViewIndex = 0;     //0 : Fisheye, 1: 1st PTZ, 2: 2nd PTZ 
                                }

                                ((Tile)mouseMgrTile).ArrowStatus = m_MouseLDownRegion;
                            }
                            else if (mouseMgrTile.Status.m_nStreamType == STREAM_TYPE.TREND && ((Tile)mouseMgrTile).bMotionGrid)
                            {
                                int cbCellCountGridHeight = 0;
                                int cbCellCountGridWidth = 0;
                                // For motion-grid editing on TREND tiles, this 64x64 buffer is
                                // filled by GetMotionGrid, one cell is toggled between 0 and 1,
                                // and the whole grid is written back.
                                byte[,] cbMotionCellActive = new byte[64, 64];

                                ((Tile)mouseMgrTile).GetMotionGrid(ref cbCellCountGridWidth, ref cbCellCountGridHeight, ref cbMotionCellActive);

                                // A zero grid width means no grid is defined, so nothing is
                                // toggled.
                                if (cbCellCountGridWidth > 0)
                                {
                                    Rectangle iDispRect = mouseMgrTile.TileRect;

                                    // The column is the offset from the tile's left edge divided
                                    // by the cell width, truncated by the int cast. Example:
                                    // TileRect width 640, 16 columns, a press 100 px from the
                                    // left: 100 / 40 = 2.5, so column 2. The row is found the same
                                    // way from the top edge.
                                    float cellWidth = ((float)e.X - (float)iDispRect.Left) / ((float)iDispRect.Width / (float)cbCellCountGridWidth);
                                    float cellHeight = ((float)e.Y - (float)iDispRect.Top) / ((float)iDispRect.Height / (float)cbCellCountGridHeight);

                                    cbMotionCellActive[(int)cellHeight, (int)cellWidth] = (byte)(cbMotionCellActive[(int)cellHeight, (int)cellWidth] == 1 ? 0 : 1);
                                    ((Tile)mouseMgrTile).SetMotionGrid(cbCellCountGridWidth, cbCellCountGridHeight, cbMotionCellActive);

                                    // m_nDownGridX receives the row index and m_nDownGridY the
                                    // column index, matching the [row, column] order used on the
                                    // array.
                                    m_nDownGridX = (int)cellHeight;
                                    m_nDownGridY = (int)cellWidth;
                                }
                            }
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // On a right press, a press on the already selected camera tile does nothing.
                // Otherwise any area or digital zoom on the selected tile is cleared and the
                // cursor is restored, then the clicked camera tile is selected. If the press is
                // not on a camera tile, the old tile keeps its selected flag.
                selectTile = m_TileCenter.GetSelectedTile();
                mouseMgrTile = m_TileCenter.SelectTileByMousePoint(mousePoint.X, mousePoint.Y);

                if ((selectTile != null && mouseMgrTile != null)
                    && (selectTile.GetType() == typeof(Tile) && mouseMgrTile.GetType() == typeof(Tile))
                    && (selectTile.nTileID == mouseMgrTile.nTileID))
                {
                    return;
                }


                if (selectTile != null && selectTile.GetType() == typeof(Tile))
                {
                    if (((Tile)selectTile).bDigitalZoom || ((Tile)selectTile).bAreaZoom)
                    {
                        ((Tile)selectTile).SetAreaZoomRect(0, 0, 0, 0, false);
                        if (m_curOld != null)
                            Cursor = m_curOld;
                    }
                }

                if (mouseMgrTile != null && mouseMgrTile.GetType() == typeof(Tile))
                {
                    NotifySelectedTileStatus(mouseMgrTile, true);

                    return;
                }

                if (selectTile != null && selectTile.GetType() == typeof(Tile))
                {
                    selectTile.bSelected = true;
                }
            }
        }

        /// <summary>
        /// Records the press and chooses which ImmerVision view receives it. The view number starts
        /// at 1; in QUAD layout the bottom half adds 2 and the right half adds 1, giving 1 to 4,
        /// and m_nImvViewNum mirrors it. Other layouts always use view 1. With area zoom on,
        /// m_ImvSelectRect starts as a zero-size rectangle at the press point. The display size is
        /// passed to IMV_MouseDown along with the position.
        /// </summary>
        private void IMV_XScreen_MouseDown(Tile imvTile, Point pos, bool mouseLeftDown, bool mouseRightDown)
        {
            m_ptMouseLDown.X = pos.X;
            m_ptMouseLDown.Y = pos.Y;

            imvTile.m_FilterMgr.m_ImmerVision.nView = 1;
            m_nImvViewNum = 1;

            if (imvTile.m_FilterMgr.m_ImmerVision.currentViewType == eViewType.QUAD)
            {
                if (pos.Y >= imvTile.DispRect.Y + imvTile.DispRect.Height / 2)
                {
                    imvTile.m_FilterMgr.m_ImmerVision.nView += 2;
                    m_nImvViewNum += 2;
                }
                if (pos.X >= imvTile.DispRect.X + imvTile.DispRect.Width / 2)
                {
                    imvTile.m_FilterMgr.m_ImmerVision.nView += 1;
                    m_nImvViewNum += 1;
                }
            }

            imvTile.m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = imvTile.bAreaZoom;
            if (imvTile.bAreaZoom)
            {
                m_ImvSelectRect = new IMV_RECT();
                m_ImvSelectRect.left = pos.X;
                m_ImvSelectRect.top = pos.Y;

                m_ImvSelectRect.right = pos.X;
                m_ImvSelectRect.bottom = pos.Y;
            }
            bool bLeftDown = mouseLeftDown;
            bool bRightDown = mouseRightDown;
            imvTile.m_FilterMgr.m_ImmerVision.IMV_MouseDown(pos.X, pos.Y, imvTile.DispRect.Width, imvTile.DispRect.Height, bLeftDown, bRightDown);
        }

        private void Fisheye_XScreen_MouseDown(Tile fisheyeTile, Point pos)
        {
            m_ptMouseLDown.X = pos.X;
            m_ptMouseLDown.Y = pos.Y;

            // Records the press and sets the fisheye filter's display index before forwarding the
            // point and DispRect origin. PANORAMA, QUAD and QUAD_HORIZONTAL always use index 0.
            // Other modes take a quadrant index from 0 to 3 (bottom +2, right +1);
            // DOUBLE_PANORAMA1 then subtracts 1 and DOUBLE_PANORAMA2 subtracts 2, while CORRIDOR
            // and other modes keep the raw value. Example: DOUBLE_PANORAMA2 with a bottom-right
            // press gives 0 + 2 + 1 - 2 = 1.
            if (fisheyeTile.m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.PANORAMA
                || fisheyeTile.m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.QUAD
                || fisheyeTile.m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.QUAD_HORIZONTAL)
            {
                fisheyeTile.m_FilterMgr.m_Fisheye.m_nDisplayIndex = 0;
            }
            else
            {
                fisheyeTile.m_FilterMgr.m_Fisheye.m_nDisplayIndex = 0;
                if (pos.Y >= fisheyeTile.DispRect.Y + fisheyeTile.DispRect.Height / 2)  //Bottom part
                {
                    fisheyeTile.m_FilterMgr.m_Fisheye.m_nDisplayIndex += 2;
                }

                if (pos.X >= fisheyeTile.DispRect.X + fisheyeTile.DispRect.Width / 2)    //Right part
                {
                    fisheyeTile.m_FilterMgr.m_Fisheye.m_nDisplayIndex += 1;
                }

                //while configuring Dewarp, invalid PTZ occurs -2)
                if (fisheyeTile.m_FilterMgr.m_Fisheye.m_ViewType != DEWARP_VIEWMODE_TYPE.CORRIDOR)
                {
                    if (fisheyeTile.m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DOUBLE_PANORAMA1)
                    {
                        fisheyeTile.m_FilterMgr.m_Fisheye.m_nDisplayIndex -= 1;
                    }
                    else if (fisheyeTile.m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DOUBLE_PANORAMA2)
                    {
                        fisheyeTile.m_FilterMgr.m_Fisheye.m_nDisplayIndex -= 2;
                    }
                }
            }

            // The ImmerVision area-zoom flag on the same filter manager is cleared on every
            // fisheye press, whereas the ImmerVision path copies bAreaZoom into it.
            fisheyeTile.m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = false;
            fisheyeTile.m_FilterMgr.m_Fisheye.MouseDown(pos.X, pos.Y, fisheyeTile.DispRect.X, fisheyeTile.DispRect.Y);
        }
        #endregion
    }
}
