/*
 * Routes lens PTZ, preset and area-zoom commands, time-sync calls and hardware controller commands
 * to the tile shown in this screen. Most PTZ handlers take the selected tile from m_TileCenter,
 * accept it only if its exact type is Tile and its nCamUID matches the control's Uuid, and then
 * act on the ImmerVision or the Fisheye filter of that tile's m_FilterMgr. Where a handler can
 * reach both filters, ImmerVision is chosen whenever m_bEnableIMV is set. Fisheye PTZ, preset and
 * stop calls run under m_FilterInBufLock, but the area-zoom and X1 flag writes and every
 * ImmerVision call do not. The time-sync methods forward directly to m_TimeSynchronizer. The
 * controller handlers turn a ControllerCtrl command into bookmark, live/playback or media-control
 * requests on the selected tile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CommonLib;
using LogLib;
using CommonLib.Control;
using CommonMessageForms;
using CommonCustomControlLib;
using TimeSynchronize;
using LannoRia;
using XTile;
using LOG_TYPE = LogLib.LOG_TYPE;

namespace XScreenCtrl
{
    public partial class XScreen : System.Windows.Forms.UserControl
    {
        #region Private Methods

        /// <summary>
        /// Always returns true. When called off the UI thread, it re-enters itself through Invoke,
        /// so the nested call sees InvokeRequired false and shows the message on the UI thread. The
        /// outer call then returns without showing anything itself.
        /// </summary>
        private bool InvokeShowMessage(MessageBoxIcon iconType, MessageBoxButtons buttonType, string title, string message, bool isModal, bool isSingletone, string singletoneKey, Screen locatedScreen)
        {
            try
            {
                if (InvokeRequired)
                {
                    DeleShowMessage del = new DeleShowMessage(this.InvokeShowMessage);
                    Invoke(del, new object[] { iconType, buttonType, title, message, isModal, isSingletone, singletoneKey, locatedScreen });
                    return true;
                }
            }
            catch (Exception ex)
            {
                // If the Invoke fails, the exception is only logged and execution falls through,
                // so ShowMessage is then called on the calling thread.
                LogManager.OutputDebugString(LOG_TYPE.LT_USER, this, "[EXCEPTION]XScreen.InvokeShowMessage(): " + ex.Message + ex.StackTrace);
            }
            ShowMessage(iconType, buttonType, title, message, isModal, isSingletone, singletoneKey, locatedScreen);
            return true;
        }

        #endregion

        #region Imaging (PTZ)

        /// <summary>
        /// IMV - ImmerVision (Area Zoom Check)
        /// </summary>
        public void IMVAreaZoom_EnabledChange(PtzCtrl imvPtzCtrl, bool bAreaZoom)
        {
            // The comparison is on the exact runtime type, so a subclass of Tile is rejected as
            // well as any other BaseTile. With no selected tile, the call does nothing.
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            // A command from a PTZ control bound to a different camera than the selected tile's
            // camera is dropped silently.
            if (((Tile)tile).nCamUID != imvPtzCtrl.Uuid) return;

            // IMV is tested first, so a tile with both m_bEnableIMV and bEnableFisheye set gets
            // only the ImmerVision area-zoom flag. With neither flag set, nothing changes.
            if (((Tile)tile).m_bEnableIMV == true)
            {
                ((Tile)tile).m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = bAreaZoom;
            }
            else if (((Tile)tile).bEnableFisheye == true)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.m_bIsAreaZoom = bAreaZoom;
            }
        }

        /// <summary>
        /// Fisheye-only version of the area-zoom toggle. It ignores m_bEnableIMV and writes the
        /// flag without taking m_FilterInBufLock.
        /// </summary>
        public void FisheyeAreaZoom_EnabledChange(PtzCtrl fisheyePtzCtrl, bool bAreaZoom)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != fisheyePtzCtrl.Uuid) return;

            if (((Tile)tile).bEnableFisheye == true)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.m_bIsAreaZoom = bAreaZoom;
            }
        }

        /// <summary>
        /// IMV - ImmerVision (Area Zoom X1 Button)
        /// </summary>
        public void IMVAreaZoom_X1(PtzCtrl imvPtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != imvPtzCtrl.Uuid) return;

            if (((Tile)tile).m_bEnableIMV == true)
            {
                // When the ImmerVision filter has flagged a non-panomorph error, zoom X1 is not
                // applied; a warning is shown instead.
                if (((Tile)tile).m_FilterMgr.m_ImmerVision.m_bErrNotPanomorph == true)
                {
                    // The aspect ratio is tested with integer cross-multiplication, so no division
                    // rounding occurs. A 640x480 image gives 1920 == 1920 and counts as 4:3. A
                    // 1280x1024 image matches the 5:4 test below (5120 == 5120). Any other ratio,
                    // such as 1920x1080, gets the ratio warning instead.
                    if (((Tile)tile).Status.m_nImgWidth * 3 == ((Tile)tile).Status.m_nImgHeight * 4) //Check the panomorph lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                    }
                    else if (((Tile)tile).Status.m_nImgWidth * 4 == ((Tile)tile).Status.m_nImgHeight * 5) //Check the panomorph lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                    }
                    else //Check the video ratio and lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO"));
                    }
                }
                else
                {
                    ((Tile)tile).m_FilterMgr.m_ImmerVision.m_bZoomX1 = true;
                }
            }
            else if (((Tile)tile).bEnableFisheye == true)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.m_bZoomX1 = true;
            }
        }

        /// <summary>
        /// Sets the fisheye X1 flag only when fisheye mode is on; IMV state is not consulted.
        /// </summary>
        public void FisheyeAreaZoom_X1(PtzCtrl fisheyePtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != fisheyePtzCtrl.Uuid) return;

            if (((Tile)tile).bEnableFisheye == true)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.m_bZoomX1 = true;
            }
        }

        /// <summary>
        /// IMV - ImmerVision
        /// </summary>
        public void IMVPtzEvent(PtzCtrl imvPtzCtrl)
        {
            // The deltas stay 0 and the action stays "Move" for any PTZ_ACTION not listed in the
            // switch. The filter then receives a zero move.
            int valueChangeX = 0;
            int valueChangeY = 0;

            string action = "Move";
            // LEFT/RIGHT change valueChangeY and UP/DOWN change valueChangeX, each by 5 units. The
            // diagonals set both deltas, and zoom reuses the Y delta, -5 for in and +5 for out,
            // with the action renamed.
            switch (imvPtzCtrl.m_nAction)
            {
                case PTZ_ACTION.LEFT:
                    valueChangeX = 0; valueChangeY = -5;
                    break;
                case PTZ_ACTION.RIGHT:
                    valueChangeX = 0; valueChangeY = 5;
                    break;
                case PTZ_ACTION.UP:
                    valueChangeX = -5; valueChangeY = 0;
                    break;
                case PTZ_ACTION.DOWN:
                    valueChangeX = 5; valueChangeY = 0;
                    break;
                case PTZ_ACTION.LEFT_UP:
                    valueChangeX = -5; valueChangeY = -5;
                    break;
                case PTZ_ACTION.RIGHT_UP:
                    valueChangeX = 5; valueChangeY = -5;
                    break;
                case PTZ_ACTION.LEFT_DOWN:
                    valueChangeX = -5; valueChangeY = 5;
                    break;
                case PTZ_ACTION.RIGHT_DOWN:
                    valueChangeX = 5; valueChangeY = 5;
                    break;
                case PTZ_ACTION.ZOOM_IN:
                    action = "ZoomIn"; valueChangeX = 0; valueChangeY = -5;
                    break;
                case PTZ_ACTION.ZOOM_OUT:
                    action = "ZoomOut"; valueChangeX = 0; valueChangeY = 5;
                    break;
            }

            // The unit steps are scaled by the control's speed. For example, DOWN at speed 3
            // yields X = 15, Y = 0, and ZOOM_IN at speed 2 yields Y = -10. This happens before the
            // tile checks, so the work is discarded if no matching tile is found.
            valueChangeX *= imvPtzCtrl.m_nSpeed;
            valueChangeY *= imvPtzCtrl.m_nSpeed;

            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != imvPtzCtrl.Uuid) return;

            if (((Tile)tile).m_bEnableIMV == true)
            {
                ((Tile)tile).m_FilterMgr.m_ImmerVision.IMV_PtzEvent(action, valueChangeX, valueChangeY);
            }
            else if (((Tile)tile).bEnableFisheye == true)
            {
                // The fisheye filter is driven under m_FilterInBufLock, the same lock this file
                // takes for the other fisheye PTZ and preset calls. The ImmerVision branch above
                // takes no lock.
                lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.PtzEvent(action, valueChangeX, valueChangeY);
                }
            }
        }

        /// <summary>
        /// Uses the same action-to-delta table and speed scaling as IMVPtzEvent, but drives only
        /// the fisheye filter and ignores m_bEnableIMV.
        /// </summary>
        public void FisheyePtzEvent(PtzCtrl fisheyePtzCtrl)
        {
            int valueChangeX = 0;
            int valueChangeY = 0;

            string action = "Move";
            switch (fisheyePtzCtrl.m_nAction)
            {
                case PTZ_ACTION.LEFT:
                    valueChangeX = 0; valueChangeY = -5;
                    break;
                case PTZ_ACTION.RIGHT:
                    valueChangeX = 0; valueChangeY = 5;
                    break;
                case PTZ_ACTION.UP:
                    valueChangeX = -5; valueChangeY = 0;
                    break;
                case PTZ_ACTION.DOWN:
                    valueChangeX = 5; valueChangeY = 0;
                    break;
                case PTZ_ACTION.LEFT_UP:
                    valueChangeX = -5; valueChangeY = -5;
                    break;
                case PTZ_ACTION.RIGHT_UP:
                    valueChangeX = 5; valueChangeY = -5;
                    break;
                case PTZ_ACTION.LEFT_DOWN:
                    valueChangeX = -5; valueChangeY = 5;
                    break;
                case PTZ_ACTION.RIGHT_DOWN:
                    valueChangeX = 5; valueChangeY = 5;
                    break;
                case PTZ_ACTION.ZOOM_IN:
                    action = "ZoomIn"; valueChangeX = 0; valueChangeY = -5;
                    break;
                case PTZ_ACTION.ZOOM_OUT:
                    action = "ZoomOut"; valueChangeX = 0; valueChangeY = 5;
                    break;
            }

            valueChangeX *= fisheyePtzCtrl.m_nSpeed;
            valueChangeY *= fisheyePtzCtrl.m_nSpeed;

            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != fisheyePtzCtrl.Uuid) return;

            if (((Tile)tile).bEnableFisheye == true)
            {
                lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.PtzEvent(action, valueChangeX, valueChangeY);
                }
            }
        }

        public void IMVPtzEventStop(PtzCtrl imvPtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != imvPtzCtrl.Uuid) return;

            // Fisheye is stopped only when IMV is off, so a tile with both flags set stops the
            // IMV view, as in the start handler.
            if (((Tile)tile).bEnableFisheye == true && ((Tile)tile).m_bEnableIMV == false)
            {
                lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.PtzEventStop();
                }
            }
            else if (((Tile)tile).m_bEnableIMV == true)
            {
                // A negative result from stopping the ImmerVision PTZ is treated as a lens or
                // ratio problem. It triggers the same 4:3 / 5:4 aspect-ratio warning as the
                // zoom-X1 path.
                int res = ((Tile)tile).m_FilterMgr.m_ImmerVision.IMV_PtzEventStop();

                if (res < 0)
                {
                    if (((Tile)tile).Status.m_nImgWidth * 3 == ((Tile)tile).Status.m_nImgHeight * 4) //Check the panomorph lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                    }
                    else if (((Tile)tile).Status.m_nImgWidth * 4 == ((Tile)tile).Status.m_nImgHeight * 5) //Check the panomorph lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                    }
                    else //Check the video ratio and lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO"));
                    }
                }
            }
        }

        /// <summary>
        /// Stops fisheye PTZ whenever fisheye mode is on, even if IMV is also enabled, unlike
        /// IMVPtzEventStop.
        /// </summary>
        public void FisheyePtzEventStop(PtzCtrl fisheyePtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != fisheyePtzCtrl.Uuid) return;

            if (((Tile)tile).bEnableFisheye == true)
            {
                lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.PtzEventStop();
                }
            }
        }

        /// <summary>
        /// The ref arguments are left as the caller passed them when there is no selected Tile or
        /// neither mode is enabled. No camera UID check is made here, so the values come from
        /// whatever tile is selected.
        /// </summary>
        public void GetIMVPtzValue(ref float imvPan, ref float imvTilt, ref float imvZoom)
        {
            try
            {
                BaseTile tile = m_TileCenter.GetSelectedTile();
                if (null == tile) return;
                if (tile.GetType() != typeof(Tile)) return;

                if (((Tile)tile).m_bEnableIMV == true)
                {
                    ((Tile)tile).m_FilterMgr.m_ImmerVision.IMV_GetPTZValue(ref imvPan, ref imvTilt, ref imvZoom);
                }
                else if (((Tile)tile).bEnableFisheye == true)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.GetPTZValue(ref imvPan, ref imvTilt, ref imvZoom, 0);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failure part-way leaves the ref values
                // in whatever state the filter call reached.
                LogManager.OutputDebugString(LOG_TYPE.LT_USER, this, "[EXCEPTION] XScreen.GetIMVPtzValue() : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        public void GetFisheyePtzValue(ref float fisheyePan, ref float fisheyeTilt, ref float fisheyeZoom)
        {
            try
            {
                BaseTile tile = m_TileCenter.GetSelectedTile();
                if (null == tile) return;
                if (tile.GetType() != typeof(Tile)) return;

                if (((Tile)tile).bEnableFisheye == true)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.GetPTZValue(ref fisheyePan, ref fisheyeTilt, ref fisheyeZoom, 0);
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_TYPE.LT_USER, this, "[EXCEPTION] XScreen.GetFisheyePtzValue() : " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies a pan/tilt/zoom preset from the control to the selected tile's matching camera.
        /// </summary>
        public void SetIMVPreset(PtzCtrl imvPtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != imvPtzCtrl.Uuid) return;

            // The ImmerVision view-type check guards both branches, so even the fisheye path below
            // runs only when the ImmerVision filter reports a dewarped view.
            if (((Tile)tile).m_FilterMgr.m_ImmerVision.currentViewType != eViewType.eViewType_Dewarped) return;

            if (((Tile)tile).m_bEnableIMV == true)
            {
                // The IMV call also passes the control's m_nCamInstTypeV2 together with pan, tilt
                // and zoom.
                int res = ((Tile)tile).m_FilterMgr.m_ImmerVision.IMV_SetPreset(imvPtzCtrl.m_nCamInstTypeV2, imvPtzCtrl.m_fPan, imvPtzCtrl.m_fTilt, imvPtzCtrl.m_fZoom);

                // A negative result only produces a warning. The dewarp view mode below is still
                // reset to 0 either way.
                if (res < 0)
                {
                    if (((Tile)tile).Status.m_nImgWidth * 3 == ((Tile)tile).Status.m_nImgHeight * 4) //Check the panomorph lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                    }
                    else if (((Tile)tile).Status.m_nImgWidth * 4 == ((Tile)tile).Status.m_nImgHeight * 5) //Check the panomorph lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                    }
                    else //Check the video ratio and lens
                    {
                        MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO"));
                    }
                }

                ((Tile)tile).Status.m_nDewarpViewMode = 0;
            }
            else if (((Tile)tile).bEnableFisheye == true)
            {
                lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.SetPreset(imvPtzCtrl.m_fPan, imvPtzCtrl.m_fTilt, imvPtzCtrl.m_fZoom);
                }
            }
        }

        /// <summary>
        /// Applies a fisheye preset only when the fisheye filter is in IDV2_DUAL_180 view.
        /// bEnableFisheye is not checked here.
        /// </summary>
        public void SetFisheyePreset(PtzCtrl fisheyePtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != fisheyePtzCtrl.Uuid) return;

            // Any other fisheye view type makes the preset a no-op.
            if (((Tile)tile).m_FilterMgr.m_Fisheye.m_ViewType != DEWARP_VIEWMODE_TYPE.IDV2_DUAL_180) return;

            lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.SetPreset(fisheyePtzCtrl.m_fPan, fisheyePtzCtrl.m_fTilt, fisheyePtzCtrl.m_fZoom);
            }
        }

        /// <summary>
        /// Finds the tile by camera UID instead of the current selection, so it can preset a tile
        /// that is not selected.
        /// </summary>
        public void SetIMVPresetWithCamUID(Guid nCamUID, float fPan, float fTilt, float fZoom)
        {
            BaseTile tile = m_TileCenter.GetTileWithCamUID(nCamUID);
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            // Only the dewarped-view check gates the call; m_bEnableIMV is not tested on this
            // path.
            if (((Tile)tile).m_FilterMgr.m_ImmerVision.currentViewType != eViewType.eViewType_Dewarped) return;

            // Uses the three-argument IMV_SetPreset, without the camera install type that
            // SetIMVPreset passes.
            int res = ((Tile)tile).m_FilterMgr.m_ImmerVision.IMV_SetPreset(fPan, fTilt, fZoom);

            // Same aspect-ratio warning as the other IMV failures. m_nDewarpViewMode is then reset
            // to 0 regardless of res.
            if (res < 0)
            {
                if (((Tile)tile).Status.m_nImgWidth * 3 == ((Tile)tile).Status.m_nImgHeight * 4) //Check the panomorph lens
                {
                    MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                }
                else if (((Tile)tile).Status.m_nImgWidth * 4 == ((Tile)tile).Status.m_nImgHeight * 5) //Check the panomorph lens
                {
                    MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_LENS"));
                }
                else //Check the video ratio and lens
                {
                    MessageBoxEx("Warning", Language.GetInstance().GetText("IDS_CMS_NOT_PANO_CHECK_RATIO"));
                }
            }

            ((Tile)tile).Status.m_nDewarpViewMode = 0;
        }

        /// <summary>
        /// UID-addressed counterpart of SetFisheyePreset, with the same IDV2_DUAL_180 requirement
        /// and lock.
        /// </summary>
        public void SetFisheyePresetWithCamUID(Guid nCamUID, float fPan, float fTilt, float fZoom)
        {
            BaseTile tile = m_TileCenter.GetTileWithCamUID(nCamUID);
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).m_FilterMgr.m_Fisheye.m_ViewType != DEWARP_VIEWMODE_TYPE.IDV2_DUAL_180) return;

            lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.SetPreset(fPan, fTilt, fZoom);
            }
        }

        /// <summary>
        /// Stops a running preset on the matching tile, ImmerVision first. The fisheye stop is
        /// taken under the buffer lock only when IMV is off.
        /// </summary>
        public void StopIMVPreset(PtzCtrl imvPtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != imvPtzCtrl.Uuid) return;

            if (((Tile)tile).m_bEnableIMV == true)
            {
                ((Tile)tile).m_FilterMgr.m_ImmerVision.IMV_StopPreset();
            }
            else if (((Tile)tile).bEnableFisheye == true)
            {
                lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
                {
                    ((Tile)tile).m_FilterMgr.m_Fisheye.StopPreset();
                }
            }
        }

        /// <summary>
        /// No mode flag is checked here. Once the camera UID matches, the fisheye filter's
        /// StopPreset is called under the lock even if fisheye mode is off.
        /// </summary>
        public void StopFisheyePreset(PtzCtrl fisheyePtzCtrl)
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            if (((Tile)tile).nCamUID != fisheyePtzCtrl.Uuid) return;

            lock (((Tile)tile).m_FilterMgr.m_FilterInBufLock)
            {
                ((Tile)tile).m_FilterMgr.m_Fisheye.StopPreset();
            }
        }

        /// <summary>
        /// Returns false when there is no selected tile or it is not exactly a Tile. Otherwise the
        /// tile's own panomorph check decides.
        /// </summary>
        public bool CheckIMVPanomorphImage()
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (null == tile) return false;
            if (tile.GetType() != typeof(Tile)) return false;

            return ((Tile)tile).CheckIMVPanomorphImage();
        }

        #endregion

        #region Imaging (Time syncronization)

        /// <summary>
        /// Each method in this region passes its arguments unchanged to m_TimeSynchronizer and
        /// returns its result. No tile selection or validation is done here.
        /// </summary>
        public void SetTimeLine(List<CommonLib.Control.SearchTime> lstSearchTime)
        {
            m_TimeSynchronizer.SetTimeline(lstSearchTime);
        }

        public void RemoveTimeLine(Guid uid)
        {
            m_TimeSynchronizer.RemoveTimeline(uid);
        }

        /// <summary>
        /// The media control, start time, speed and loading-image flag are handed over as given;
        /// the synchronizer decides how playback starts.
        /// </summary>
        public void BeginTimeSyncMode(CommonLib.MEDIA_CONTROL medCtrl, CommonLib.SYSTEM_TIME syncTime, int speed, bool bShowLoadingImage)
        {
            m_TimeSynchronizer.BeginTimeSyncMode(medCtrl, syncTime, speed, bShowLoadingImage);
        }

        public void EndTimeSyncMode()
        {
            m_TimeSynchronizer.EndTimeSyncMode();
        }

        /// <summary>
        /// Forwards a media control and speed to the synchronizer while sync mode is in use.
        /// </summary>
        public void DoSynchronization(CommonLib.MEDIA_CONTROL nControl, int nSpeed)
        {
            m_TimeSynchronizer.DoSynchronization(nControl, nSpeed);
        }

        public CommonLib.SYSTEM_TIME GetSyncTime()
        {
            return m_TimeSynchronizer.GetSyncTime();
        }

        public int GetSyncSpeed()
        {
            return m_TimeSynchronizer.GetSyncSpeed();
        }

        public CommonLib.MEDIA_CONTROL GetSyncMediaControl()
        {
            return m_TimeSynchronizer.GetMediaControl();
        }

        /// <summary>
        /// Returns the synchronizer's timeline list as it hands it out.
        /// </summary>
        public List<CommonLib.Control.SearchTime> GetSyncTimeline()
        {
            return m_TimeSynchronizer.GetTimeline();
        }

        public void SetSyncTime(CommonLib.SYSTEM_TIME syncTime)
        {
            m_TimeSynchronizer.SetSyncTime(syncTime);
        }

        #endregion

        #region Controller Events

        /// <summary>
        /// Builds an add-bookmark request from the selected tile. The request is skipped when
        /// nothing is selected or the tile is not exactly a Tile.
        /// </summary>
        public void Req_AddBookMarkByController()
        {
            BaseTile tile = GetSelectedTile();
            if (null == tile) return;
            if (tile.GetType() != typeof(Tile)) return;

            RequestObj reqObj = new RequestObj(REQ_TYPE.REQ_ADD_BOOKMARK);
            Bookmark bookmark = new Bookmark();

            // The bookmark gets an empty description, is unlocked, is typed as device-recording
            // playback, and takes its camera and device UIDs from the tile status.
            bookmark.m_strDescription = "";
            bookmark.Uuid = tile.Status.m_CamUuid;
            bookmark.ParentUuid = tile.Status.m_DeviceUuid;
            // The bookmark start is the tile's current recorded playback time, tRecTime.
            bookmark.m_tStart = ((Tile)tile).tRecTime;
            bookmark.m_bLockFlag = false;
            bookmark.m_nStreamType = STREAM_TYPE.SEARCH_DEVICE_REC;

            reqObj.m_lstData.Add(bookmark);

            // The request object is passed by ref; this method does not read it afterwards.
            Request(ref reqObj);
        }

        // Live, Playback toggle // Playback forward, backward
        public void HandleLivePlaybackBySystemKeyboard(EventObj EvtObj)
        {
            // Only the first data item is used, and it must be a ControllerCtrl. An empty list or
            // a different type makes the event a no-op.
            if (EvtObj.m_lstData.Count == 0) return;
            ControllerCtrl controllerCtrl = EvtObj.m_lstData[0] as ControllerCtrl;
            if (controllerCtrl == null) return;

            // Live, Playback toggle
            if (controllerCtrl.m_nCommand == CONTROLLER_COMMAND.LIVE_PLAYBACK_TOGGLE)
            {
                Tile tile = GetSelectedTile() as Tile;
                if (tile == null) return;
                // bWaitPlayback blocks repeated toggles. It is set before the status and
                // capability checks below and is never cleared in this method, so further toggles
                // are ignored until something resets it.
                if (tile.bWaitPlayback == true) return;

                tile.bWaitPlayback = true;

                TileStatus tileStatus = tile.Status;

                if (tileStatus != null)
                {
                    // playback 지원여부 체크 playback support
                    if ((tileStatus.m_nUnitCapV2 & ENTITY_CAPABILITY.PLAYBACK) == ENTITY_CAPABILITY.PLAYBACK)
                    { 
                        // Live mode
                        if (tileStatus.m_nStreamType == STREAM_TYPE.LIVE)
                        {
                            // Live streams switch to playback. Device-recording playback switches
                            // back below, and other stream types are left as they are.
                            ActivateLivePlayback();
                        }
                        // Playback mode
                        else if (tileStatus.m_nStreamType == STREAM_TYPE.SEARCH_DEVICE_REC)
                        {
                            DeActivateLivePlayback();
                        }
                    }
                }   
            }
            else if(controllerCtrl.m_nCommand == CONTROLLER_COMMAND.PREV_DAY)
            {
                // Playback하루 전으로 이동시...
                SeekOneDayBeforeOrAfter(true);
            }
            else if (controllerCtrl.m_nCommand == CONTROLLER_COMMAND.NEXT_DAY)
            {
                // Playback하루 후로 이동시...
                SeekOneDayBeforeOrAfter(false);
            }
            // Playback forward, backward
            else if (controllerCtrl.m_nCommand == CONTROLLER_COMMAND.PLAY_BACKWARD)
            {
                // Flips the playback direction: forward or normal play becomes BACKWARD, and
                // pause, backward or forward-step becomes PLAY. Any other state does nothing.
                TileStatus tileStatus = GetSelectedTileStatus();
                Tile tile = GetSelectedTile() as Tile;

                if (tileStatus != null && tile != null)
                {
                    SYSTEM_TIME curSysTime = tile.tRecTime;
                    // A zero year means the tile has no recorded time yet, so nothing is sent.
                    if (curSysTime.wYear == 0) return; // not Action

                    if (tileStatus.m_nPbCtrl == MEDIA_CONTROL.PLAYBACK_PLAY || tileStatus.m_nPbCtrl == MEDIA_CONTROL.PLAYBACK_FORWARD)
                    {
                        Req_TilePlayBackControl(tile, PLAYBACK_CONTROL.BACKWARD);
                    }
                    else if (tileStatus.m_nPbCtrl == MEDIA_CONTROL.PLAYBACK_PAUSE || tileStatus.m_nPbCtrl == MEDIA_CONTROL.PLAYBACK_BACKWARD || tileStatus.m_nPbCtrl == MEDIA_CONTROL.PB_FORWARD_STEP)
                    {
                        Req_TilePlayBackControl(tile, PLAYBACK_CONTROL.PLAY);
                    }
                }
            }
            else if (controllerCtrl.m_nCommand == CONTROLLER_COMMAND.PLAY_FORWARD)
            {
                TileStatus tileStatus = GetSelectedTileStatus();
                Tile tile = GetSelectedTile() as Tile;

                if (tileStatus != null && tile != null)
                {
                    // The shuttle position sets the speed as a power of two. Positive values play
                    // forward, negative values play in reverse through the same PLAYBACK_PLAY
                    // control with a negative speed, and zero resumes at normal speed.
                    if (controllerCtrl.m_nShuttle > 0)
                    {
                        int maxForwardSpeed = 0;
                        maxForwardSpeed = (CommUtil.GetMaxForwardSpeedCap(tileStatus.m_nPlaySpeedCapV2));
                        // A zero forward-speed capability means the device has no forward speed,
                        // so the command is dropped.
                        if (maxForwardSpeed == 0) return;

                        // The speed doubles per shuttle step and is clamped to the device maximum.
                        // For example, shuttle 3 gives 2^3 = 8, and with a maximum of 4 the
                        // request goes out at 4. The lower guard keeps the speed at least 1.
                        int speed = (int)Math.Pow(2, controllerCtrl.m_nShuttle);

                        if (speed > maxForwardSpeed) speed = maxForwardSpeed;
                        if (speed <= 0) speed = 1;

                        // 앞으로 전진 - Forward
                        Req_MediaControl(tile, MEDIA_CONTROL.PLAYBACK_PLAY, speed, tile.tRecTime);
                    }
                    else if (controllerCtrl.m_nShuttle < 0)
                    {
                        int maxBackwardSpeed = 0;
                        maxBackwardSpeed = (CommUtil.GetMaxBackwardSpeedCap(tileStatus.m_nPlaySpeedCapV2));
                        // A zero backward-speed capability drops the command.
                        if (maxBackwardSpeed == 0) return;

                        // Maximum backward speed 
                        maxBackwardSpeed = Math.Abs(maxBackwardSpeed) * -1;

                        // The speed is built as a negative power of two and clamped toward zero.
                        // For example, shuttle -2 gives -4, and with a maximum of -2 it becomes
                        // -2. The upper guard keeps it at most -1.
                        int plus = Math.Abs(controllerCtrl.m_nShuttle);
                        int speed = (int)Math.Pow(2, plus) * -1;

                        if (speed < maxBackwardSpeed) speed = maxBackwardSpeed;
                        if (speed >= 0) speed = -1;

                        // 뒤로 후진 - Backward
                        Req_MediaControl(tile, MEDIA_CONTROL.PLAYBACK_PLAY, speed, tile.tRecTime);
                    }
                    // 이전 시간에서 시작함
                    else
                    {
                        SYSTEM_TIME curSysTime = tile.tRecTime;
                        // Unlike the shuttle branches, resuming at speed 1 requires a recorded
                        // time. A zero year means no action.
                        if (curSysTime.wYear == 0) return; // not Action

                        Req_MediaControl(tile, MEDIA_CONTROL.PLAYBACK_PLAY, 1, tile.tRecTime);
                    }
                }
            }
            else if (controllerCtrl.m_nCommand == CONTROLLER_COMMAND.PAUSE_STEP_CONTROL)
            {
                // Pauses first if the tile is playing, then sends one step. A positive jog steps
                // forward with +1; zero or a negative jog steps back with -1.
                TileStatus tileStatus = GetSelectedTileStatus();
                Tile tile = GetSelectedTile() as Tile;

                if (tileStatus != null && tile != null)
                {
                    SYSTEM_TIME curSysTime = tile.tRecTime;
                    // A zero year means there is no recorded time to pause or step from, so the
                    // command is ignored.
                    if (curSysTime.wYear == 0) return; // not Action

                    // Playback중이면...
                    if (tileStatus.m_nPbCtrl == MEDIA_CONTROL.PLAYBACK_PLAY || tileStatus.m_nPbCtrl == MEDIA_CONTROL.PLAYBACK_FORWARD)
                    {
                        Req_MediaControl(tile, MEDIA_CONTROL.PLAYBACK_PAUSE, 0, curSysTime);
                    }

                    // Jog없이 Step만 할때 Jog의 CommUtil.AddTime이 Add가 아닌 DiffMilliSec이기 때문에 현재 시간과 차이가 0으로 계산되기 때문에
                    // 임의의 시간을 정하여...  1970.01.01 을 DiffMilliSec으로 해줌... 차이가 있으면 되기때문에..임의의 시간을 정함
                    SYSTEM_TIME emptyTime = new SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 0);
                    if (controllerCtrl.m_nJog > 0)
                    {
                        // 앞으로 1초 이동
                        Req_MediaControl(tile, MEDIA_CONTROL.PB_FORWARD_STEP, 1, emptyTime);
                    }
                    else
                    {
                        // 뒤로 1초 이동
                        Req_MediaControl(tile, MEDIA_CONTROL.PB_FORWARD_STEP, -1, emptyTime);
                    }
                }
            }
            else if (controllerCtrl.m_nCommand == CONTROLLER_COMMAND.TIME_CHANGE)
            {
                // Keeps the date, seconds and milliseconds of the tile's recorded time, replaces
                // only the hour and minute from the controller, and seeks there without pausing.
                Tile tile = GetSelectedTile() as Tile;
                if (tile != null)
                {
                    SYSTEM_TIME tTime = tile.tRecTime;
                    // Convert.ToByte throws OverflowException for a value outside 0 to 255, and
                    // nothing in this method catches it.
                    tTime.wHour = Convert.ToByte(controllerCtrl.m_nHour);
                    tTime.wMinute = Convert.ToByte(controllerCtrl.m_nMinute);

                    Req_MediaControl(tile, MEDIA_CONTROL.PLAYBACK_SET_TIME_WITHOUT_PAUSE, 1, tTime);
                }
            }
        }

        /// <summary>
        /// Toggles full screen for the selected tile by its nTileID; any tile that is not exactly a
        /// Tile is ignored.
        /// </summary>
        public void SetFullScreenByController()
        {
            BaseTile tile = GetSelectedTile();
            if (tile != null && tile.GetType() == typeof(Tile))
            {
                m_TileCenter.SetFullScreen(!tile.bFullScreen, tile.nTileID);
            }
        }

        #endregion
    }
}
