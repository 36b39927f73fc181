/*
 * Builds and shows the right-click menu for the video tile under a point in this control, choosing
 * each item's check mark, visibility and enabled state from the tile's current TileStatus, fields
 * on the Tile object, screen-type flags in m_Params, the user's permission bits and the device
 * capability bits. The menu items are long-lived fields reused on every call, so each call resets
 * check marks and picks one of three mutually exclusive rule sets: a media-close ("bell") screen,
 * a ROK screen, or the general case. The general case also adds or removes the tile-size and AUX
 * items and issues Req_CamDefog_Get for dehaze-capable cameras. After the branches,
 * Req_GetVideoProfile may be issued before the menu is positioned in screen coordinates and shown.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;
using LogLib;
using XTile;

namespace XScreenCtrl
{
    /// <summary>
    /// UI: XScreen 화면 제어 관련 컨트롤.
    /// </summary>
    public partial class XScreen : UserControl
    {
        #region Operation

        #region Common Operation
        /// <summary>
        /// Method: Tile Menu Show.
        /// </summary>
        /// <param name="nX">X position</param>
        /// <param name="nY">Y position</param>
        public void ShowTileMenu(int nX, int nY)
        {
            // Get tile by mouse position.
            Point _mousePoint = new Point(nX, nY);
            // The point is in this control's client coordinates; the same values are offset by the
            // client area's screen origin only when the menu is finally shown.
            BaseTile _tile = m_TileCenter.GetTileByMousePoint(_mousePoint.X, _mousePoint.Y);

            // Empty space under the cursor yields no tile, and no menu is shown.
            if (_tile == null)
            {
                return;
            }
            // The comparison is on the exact runtime type, so subclasses of Tile are rejected too;
            // every later cast to Tile relies on this guard.
            if (_tile.GetType() != typeof(Tile))
            {
                return;
            }

            // Get Device Status         
            TileStatus status = _tile.Status;

            // Get Screen Position
            Rectangle screenPos = this.RectangleToScreen(this.ClientRectangle);

            // Permission bits for the current user on this tile; the general-case branch tests
            // them with mask-and-compare, which requires every bit of the tested flag to be set.
            USER_CAP permCap = ((Tile)_tile).nUserCap;

            // OSD Menu Show
            m_Menu_OSD.Checked = status.m_bOSD;
            // Check marks are copied from the status before any enable logic, so a disabled item
            // still shows the tile's current on/off state.
            m_Menu_Record.Checked = status.m_bRecord;
            m_Menu_DeviceRecord.Checked = status.m_bDeviceRecord;
            m_Menu_Speaker.Checked = status.m_bSpeaker;
            m_Menu_Mic.Checked = status.m_bMic;
            m_Menu_AspectRatio.Checked = status.m_bKeepAspectRatio;
            m_Menu_RealSize.Checked = status.m_bRealSize;            
            m_Menu_Deinterlacing.Checked = status.m_bDeinterlacing;
            m_Menu_Flip.Checked = status.m_bFlip;            

            // The tile-size item is taken out on every call and put back (at the end of the list)
            // only by branches whose screen mode is 3x3 or 5x5, so it never lingers from a
            // previous tile.
            m_TileMenu.Items.Remove(m_Menu_TileSize);

            // Runs before the branch logic, which then overrides visibility and enabled state item
            // by item.
            SetPlaybackProfileStatus(status);

            // Setting Menu Enable & Disable
            #region Setting Menu Enable & Disable

            // Show Bell?
            bool bShowBell = (m_Params.nScreenType & SCREEN_TYPE.USE_MEDIA_CLOSE_SCREEN) == SCREEN_TYPE.USE_MEDIA_CLOSE_SCREEN;

            // Bell Use
            if (bShowBell)
            {
                //Media Close
                m_Menu_MediaClose.Enabled = (status.m_bMediaOpen || (nScreenMode == SCREEN_MODE.SCREEN_MODE_3X3 || nScreenMode == SCREEN_MODE.SCREEN_MODE_5X5));
                // OSD
                m_Menu_OSD.Enabled = false;
                // Capture
                m_Menu_Capture.Enabled = false;
                // Print
                m_Menu_Print.Enabled = false;
                // Record
                m_Menu_Record.Enabled = false;
                // Device Record
                m_Menu_DeviceRecord.Enabled = false;
                // Speaker
                m_Menu_Speaker.Enabled = false;
                // Mic
                m_Menu_Mic.Enabled = false;
                // Instant Playback              
                m_Menu_InstantPlayer.Enabled = false;
                // AspectRatio
                m_Menu_AspectRatio.Enabled = false;
                // Real Size                
                m_Menu_RealSize.Enabled = false; 
                // Deinterlacing                
                m_Menu_Deinterlacing.Enabled = false;
                // Flip                
                m_Menu_Flip.Enabled = false;
                // Properties
                m_Menu_Properties.Enabled = false;
                // 영상 안정화 기능 Feature Setting Enable & Disable
                m_Menu_Stabilizer.Enabled = false;
                // In the bell branch nearly every tile action is disabled; only media close, video
                // profile and tile size can end up usable. Items this branch never touches, such
                // as the AUX entry, keep whatever state the previous call left.
                m_Menu_StabilizerAll.Enabled = false;
                // Camera Defog Set Enable & Disable
                m_Menu_CamDefog.Enabled = false;
                // Device Alarm Reset
                m_Menu_DeviceAlarmReset.Enabled = false;
                // Video Profile
                if (((Tile)_tile).bConnect && ((Tile)_tile).bMediaOpen && !((Tile)_tile).bCovert && !((Tile)_tile).bCameraOff)
                {
                    // Unlike the other branches, this gate reads connect, media-open, covert and
                    // camera-off from the Tile object rather than from the status snapshot, then
                    // requires the video-profile-management capability bit.
                    m_Menu_Video_Profile.Enabled = (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_VIDEO_PROFILE_MANAGE) == CommonLib.ENTITY_CAPABILITY.HAS_VIDEO_PROFILE_MANAGE;
                }
                else
                {
                    // Any failed tile condition disables the item even if the device has the
                    // capability.
                    m_Menu_Video_Profile.Enabled = false;
                }
                // Bookmark Menu
                m_Menu_Bookmark.Enabled = false;
                // Advanced Search
                m_Menu_Advanced_Search.Visible = false;
                // Forensic Search
                m_Menu_Forensic_Search.Visible = false;
                // Heatmap Search
                m_Menu_Heatmap.Visible = false;
                // Video Summary Search
                m_Menu_Video_Summary.Visible = false;
                // Motion Search
                m_Menu_Motion_Search.Visible = false;
                // Mask Backup
                m_Menu_Mask_Backup.Visible = false;

                // IMV
                if ((status.m_nChannelSubType & CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_IMV) == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_IMV)
                {
                    // An IMV channel gets its view-mode items shown so the current layout is
                    // visible, but every one is disabled on this screen type.
                    m_Menu_IMV.Visible = true;
                    m_Menu_IMV_PTZ.Visible = true;
                    m_Menu_IMV_Peri.Visible = true;
                    m_Menu_IMV_Quad.Visible = true;
                    m_Menu_IMV_AA.Visible = true;
                    m_Menu_IMV_AA_Enable.Visible = true;
                    m_Menu_IMV_AA_Enable_OnStop.Visible = true;
                    m_Menu_IMV_AA_Disable.Visible = true;

                    m_Menu_IMV.Enabled = false;
                    m_Menu_IMV_PTZ.Enabled = false;
                    m_Menu_IMV_Peri.Enabled = false;
                    m_Menu_IMV_Quad.Enabled = false;
                    m_Menu_IMV_AA.Enabled = false;
                    m_Menu_IMV_AA_Enable.Enabled = false;
                    m_Menu_IMV_AA_Enable_OnStop.Enabled = false;
                    m_Menu_IMV_AA_Disable.Enabled = false;
                }
                else
                {
                    // Non-IMV channels hide the whole IMV group so stale items from an earlier IMV
                    // tile disappear.
                    m_Menu_IMV.Visible = false;
                    m_Menu_IMV_PTZ.Visible = false;
                    m_Menu_IMV_Peri.Visible = false;
                    m_Menu_IMV_Quad.Visible = false;
                    m_Menu_IMV_AA.Visible = false;
                    m_Menu_IMV_AA_Enable.Visible = false;
                    m_Menu_IMV_AA_Enable_OnStop.Visible = false;
                    m_Menu_IMV_AA_Disable.Visible = false;
                }

                // Fisheye                    
                if (((Tile)_tile).bEnableFisheye)
                {
                    // Same pattern as IMV: fisheye items are listed but disabled. Here visibility
                    // depends only on the tile's fisheye flag, with no check of the hide-view-mode
                    // screen flag.
                    m_Menu_Fisheye.Visible = true;
                    m_Menu_Fisheye_360.Visible = true;
                    m_Menu_Fisheye_Panorama_.Visible = true;                    
                    m_Menu_Fisheye_DoublePanorama.Visible = true;
                    m_Menu_Fisheye_Quad.Visible = true;
                    m_Menu_Fisheye_SR.Visible = true;
                    m_Menu_Fisheye_360_3R.Visible = true;
                    m_Menu_Fisheye_360_4R.Visible = true;
                    m_Menu_Fisheye_360_8R.Visible = true;
                    m_Menu_Fisheye_SP_2R.Visible = true;
                    
                    m_Menu_Fisheye.Enabled = false;
                    m_Menu_Fisheye_360.Enabled = false;
                    m_Menu_Fisheye_Panorama_.Enabled = false;                    
                    m_Menu_Fisheye_DoublePanorama.Enabled = false;
                    m_Menu_Fisheye_Quad.Enabled = false;
                    m_Menu_Fisheye_SR.Enabled = false;
                    m_Menu_Fisheye_360_3R.Enabled = false;
                    m_Menu_Fisheye_360_4R.Enabled = false;
                    m_Menu_Fisheye_360_8R.Enabled = false;
                    m_Menu_Fisheye_SP_2R.Enabled = false;
                }
                else
                {
                    // Hides the fisheye group for non-fisheye tiles; the dewarp toggle item is not
                    // touched here.
                    m_Menu_Fisheye.Visible = false;
                    m_Menu_Fisheye_360.Visible = false;
                    m_Menu_Fisheye_Panorama_.Visible = false;
                    m_Menu_Fisheye_DoublePanorama.Visible = false;
                    m_Menu_Fisheye_Quad.Visible = false;
                    m_Menu_Fisheye_SR.Visible = false;
                    m_Menu_Fisheye_360_3R.Visible = false;
                    m_Menu_Fisheye_360_4R.Visible = false;
                    m_Menu_Fisheye_360_8R.Visible = false;
                    m_Menu_Fisheye_SP_2R.Visible = false;
                }

                // Media close is also enabled in these two modes even without open media, matching
                // this tile-size condition; e.g. mode 3x3 with m_bMediaOpen false still enables
                // both.
                if (nScreenMode == SCREEN_MODE.SCREEN_MODE_3X3 || nScreenMode == SCREEN_MODE.SCREEN_MODE_5X5)
                {
                    // Appended at the end of the menu because it was removed earlier in this call.
                    m_TileMenu.Items.Add(m_Menu_TileSize);
                    m_Menu_TileSize.Enabled = true;
                }
            }

            // ROK Case: Capture / Print / Audio / 영상 안정화 기능 / Camera Defog / Bookmark 기능 비활성화
            else if ((m_Params.nScreenType & SCREEN_TYPE.CASE_ROK) == SCREEN_TYPE.CASE_ROK)
            {
                //Media Close
                m_Menu_MediaClose.Enabled = false;

                // OSD
                m_Menu_OSD.Enabled = ((status.m_bMediaOpen && status.m_bConnect) ? true : false);
                // Capture
                m_Menu_Capture.Enabled = false;
                // Print
                m_Menu_Print.Enabled = false;
                // Record
                m_Menu_Record.Enabled = false;
                // Device Record
                m_Menu_DeviceRecord.Enabled = false;
                // Speaker
                m_Menu_Speaker.Enabled = false;                               
                // Mic
                m_Menu_Mic.Enabled = false;             
                // Instant Playback              
                m_Menu_InstantPlayer.Enabled = false;
                // AspectRatio
                m_Menu_AspectRatio.Enabled = ((status.m_bMediaOpen && status.m_bConnect) ? true : false);
                // Real Size                
                m_Menu_RealSize.Enabled = false;                
                // Deinterlacing
                m_Menu_Deinterlacing.Enabled = ((status.m_bMediaOpen && status.m_bConnect) ? true : false);                
                // Flip 
                m_Menu_Flip.Enabled = ((status.m_bMediaOpen && status.m_bConnect) ? true : false);                
                // Properties
                m_Menu_Properties.Enabled = false;

                // ROK screens disable these features outright, whatever the device can do. This
                // branch never re-adds the tile-size item, so it stays removed on ROK screens.
                m_Menu_Stabilizer.Enabled = false;
                m_Menu_StabilizerAll.Enabled = false;
                m_Menu_CamDefog.Enabled = false;
                m_Menu_DeviceAlarmReset.Enabled = false;
                m_Menu_Video_Profile.Enabled = false;
                m_Menu_Bookmark.Enabled = false;

                // Advanced Search
                m_Menu_Advanced_Search.Visible = false;
                // Forensic Search
                m_Menu_Forensic_Search.Visible = false;
                // Heatmap Search
                m_Menu_Heatmap.Visible = false;
                // Video Summary Search
                m_Menu_Video_Summary.Visible = false;
                // Motion Search
                m_Menu_Motion_Search.Visible = false;
                // Mask Backup
                m_Menu_Mask_Backup.Visible = false;

                // IMV
                if ((status.m_nChannelSubType & CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_IMV) == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_IMV)
                {
                    // IMV items are shown but disabled on ROK screens.
                    m_Menu_IMV.Visible = true;
                    m_Menu_IMV_PTZ.Visible = true;
                    m_Menu_IMV_Peri.Visible = true;
                    m_Menu_IMV_Quad.Visible = true;
                    m_Menu_IMV_AA.Visible = true;
                    m_Menu_IMV_AA_Enable.Visible = true;
                    m_Menu_IMV_AA_Enable_OnStop.Visible = true;
                    m_Menu_IMV_AA_Disable.Visible = true;

                    m_Menu_IMV.Enabled = false;
                    m_Menu_IMV_PTZ.Enabled = false;
                    m_Menu_IMV_Peri.Enabled = false;
                    m_Menu_IMV_Quad.Enabled = false;
                    m_Menu_IMV_AA.Enabled = false;
                    m_Menu_IMV_AA_Enable.Enabled = false;
                    m_Menu_IMV_AA_Enable_OnStop.Enabled = false;
                    m_Menu_IMV_AA_Disable.Enabled = false;

                    // These run after Flip was enabled from media-open and connect, so for an IMV
                    // channel they win: open and connected gives Flip true, then false.
                    m_Menu_Flip.Enabled = false;
                    m_Menu_RealSize.Enabled = false;
                }
                else
                {
                    // Hidden for non-IMV channels; Flip and RealSize keep the values set above.
                    m_Menu_IMV.Visible = false;
                    m_Menu_IMV_PTZ.Visible = false;
                    m_Menu_IMV_Peri.Visible = false;
                    m_Menu_IMV_Quad.Visible = false;
                    m_Menu_IMV_AA.Visible = false;
                    m_Menu_IMV_AA_Enable.Visible = false;
                    m_Menu_IMV_AA_Enable_OnStop.Visible = false;
                    m_Menu_IMV_AA_Disable.Visible = false;
                }

                // Fisheye
                if (((Tile)_tile).bEnableFisheye)
                {
                    // Fisheye items on ROK screens are shown but disabled, like IMV.
                    m_Menu_Fisheye.Visible = true;
                    m_Menu_Fisheye_360.Visible = true;
                    m_Menu_Fisheye_Panorama_.Visible = true;                    
                    m_Menu_Fisheye_DoublePanorama.Visible = true;
                    m_Menu_Fisheye_Quad.Visible = true;
                    m_Menu_Fisheye_SR.Visible = true;
                    m_Menu_Fisheye_360_3R.Visible = true;
                    m_Menu_Fisheye_360_4R.Visible = true;
                    m_Menu_Fisheye_360_8R.Visible = true;
                    m_Menu_Fisheye_SP_2R.Visible = true;

                    m_Menu_Fisheye.Enabled = false;
                    m_Menu_Fisheye_360.Enabled = false;
                    m_Menu_Fisheye_Panorama_.Enabled = false;                    
                    m_Menu_Fisheye_DoublePanorama.Enabled = false;
                    m_Menu_Fisheye_Quad.Enabled = false;
                    m_Menu_Fisheye_SR.Enabled = false;
                    m_Menu_Fisheye_360_3R.Enabled = false;
                    m_Menu_Fisheye_360_4R.Enabled = false;
                    m_Menu_Fisheye_360_8R.Enabled = false;
                    m_Menu_Fisheye_SP_2R.Enabled = false;

                    // Overrides the earlier Flip enable for fisheye tiles in the same way as the
                    // IMV case; a channel that is both IMV and fisheye gets them disabled twice,
                    // with the same result.
                    m_Menu_Flip.Enabled = false;
                    m_Menu_RealSize.Enabled = false;
                }
                else
                {
                    // Hiding the group for non-fisheye tiles leaves Flip and RealSize as set by
                    // the media-open and connect rule.
                    m_Menu_Fisheye.Visible = false;
                    m_Menu_Fisheye_360.Visible = false;
                    m_Menu_Fisheye_Panorama_.Visible = false;
                    m_Menu_Fisheye_DoublePanorama.Visible = false;
                    m_Menu_Fisheye_Quad.Visible = false;
                    m_Menu_Fisheye_SR.Visible = false;
                    m_Menu_Fisheye_360_3R.Visible = false;
                    m_Menu_Fisheye_360_4R.Visible = false;
                    m_Menu_Fisheye_360_8R.Visible = false;
                    m_Menu_Fisheye_SP_2R.Visible = false;
                }
            }
            else
            {
                //Media Close
                bool bEventTile = (m_Params.nScreenType & SCREEN_TYPE.EVENT_SCREEN_MODE) == SCREEN_TYPE.EVENT_SCREEN_MODE;
                // Media close needs open media and is refused on event screens and on
                // panorama-layout tiles. The gate that follows uses six status flags (connected,
                // media open, not covert, camera on, no video loss, data arriving) and controls
                // recording, audio, image options, capture, print, stabilizer, defog and bookmark.
                m_Menu_MediaClose.Enabled = (status.m_bMediaOpen && !bEventTile && !status.m_bPanoramaLayoutTile ? true : false);

                // 모니터링상태이고 미디어를 열었고 커버트 상태가 아니고 비디오 로스가 아니고 미디어 데이타가 수신되었을 경우
                if (status.m_bConnect == true && status.m_bMediaOpen == true && status.m_bCovert == false && status.m_bCameraOff == false && status.m_bVideoLoss == false && status.m_bNoData == false)
                {
                    // Record                    
                    m_Menu_Record.Enabled = (status.m_nStreamType != STREAM_TYPE.HTTP || (permCap & USER_CAP.CONTROL_ONDEMAND) != USER_CAP.CONTROL_ONDEMAND ? false : true);
                    // Device Record                    
                    m_Menu_DeviceRecord.Enabled = (status.m_nStreamType != STREAM_TYPE.HTTP || (permCap & USER_CAP.USE_TWOWAY_AUDIO) != USER_CAP.USE_TWOWAY_AUDIO || (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_INTERCOM_RECORD) != CommonLib.ENTITY_CAPABILITY.HAS_INTERCOM_RECORD ? false : true);
                    // Speaker                    
                    m_Menu_Speaker.Enabled = ((status.m_nPbSpeed != 1 && status.m_nPbSpeed != 0) || (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_AUDIOPLAY) != CommonLib.ENTITY_CAPABILITY.HAS_AUDIOPLAY ? false : true);
                    // Mic                    
                    m_Menu_Mic.Enabled = (status.m_nStreamType != STREAM_TYPE.HTTP || (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_AUDIOIN) != CommonLib.ENTITY_CAPABILITY.HAS_AUDIOIN ? false : true);                    
                    // AspectRatio                    
                    m_Menu_AspectRatio.Enabled = (status.m_bMotionGrid ? false : true);
                    // Real Size
                    m_Menu_RealSize.Enabled = (status.m_bMotionGrid || (status.m_nImgWidth <= ((Tile)_tile).DispRect.Width || status.m_nImgHeight <= ((Tile)_tile).DispRect.Height) ? false : true);
                    // Deinterlacing                    
                    m_Menu_Deinterlacing.Enabled = true;
                    // Flip
                    m_Menu_Flip.Enabled = (status.m_bMotionGrid ? false : true);

                    // Capture & Print
                    if (status.m_nStreamType == STREAM_TYPE.HTTP)
                    {
                        // HTTP streams need the PRINT permission for both print and capture; other
                        // stream types need ALL_SEARCH instead. Either way nothing is enabled
                        // until media data has actually been received.
                        m_Menu_Print.Enabled = (((permCap & USER_CAP.PRINT) != USER_CAP.PRINT || !status.m_bMediaRecved) ? false : true);
                        m_Menu_Capture.Enabled = (((permCap & USER_CAP.PRINT) != USER_CAP.PRINT || !status.m_bMediaRecved) ? false : true);
                    }
                    else
                    {
                        // Mask-and-compare means every bit of ALL_SEARCH must be present; a user
                        // holding only some of those bits gets both items disabled.
                        m_Menu_Print.Enabled = (((permCap & USER_CAP.ALL_SEARCH) != USER_CAP.ALL_SEARCH || !status.m_bMediaRecved) ? false : true);
                        m_Menu_Capture.Enabled = (((permCap & USER_CAP.ALL_SEARCH) != USER_CAP.ALL_SEARCH || !status.m_bMediaRecved) ? false : true);
                    }
                    //// 영상 안정화 기능,  Camera Defog & 일괄 Defog 설정                               
                    m_Menu_Stabilizer.Enabled = (status.m_bMediaRecved ? true : false);
                    // The "All" variants are enabled here but hidden unconditionally at the end of
                    // the method, so only the per-tile items are visible.
                    m_Menu_StabilizerAll.Enabled = (status.m_bMediaRecved ? true : false);
                    m_Menu_Defog.Enabled = (status.m_bMediaRecved ? true : false);
                    m_Menu_DefogAll.Enabled = (status.m_bMediaRecved ? true : false);
                    // The camera-side defog parent is enabled on received media here; the dehaze
                    // block below decides whether it is visible at all.
                    m_Menu_CamDefog.Enabled = (status.m_bMediaRecved ? true : false);
                    // Bookmark Menu                    
                    m_Menu_Bookmark.Enabled = (m_nViewerType == CommonLib.MAN_TYPE.MUVI_MON_MBILE || (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.CAN_UPDATE_USER_BOOKMARK) != CommonLib.ENTITY_CAPABILITY.CAN_UPDATE_USER_BOOKMARK ? false : true);
                }
                else
                {                    
                    // Any failed health flag disables this whole group. In the passing path the
                    // rules are stricter per item: Record needs an HTTP stream and
                    // CONTROL_ONDEMAND; Speaker needs playback speed 0 or 1 plus the audio-play
                    // bit; RealSize needs the image larger than the tile's display rectangle in
                    // both dimensions, e.g. 1920x1080 on a 960x540 rectangle enables it, while
                    // 1920x400 does not.
                    m_Menu_Record.Enabled = false;
                    m_Menu_DeviceRecord.Enabled = false;
                    m_Menu_Speaker.Enabled = false;
                    m_Menu_Mic.Enabled = false;
                    m_Menu_AspectRatio.Enabled = false;
                    m_Menu_RealSize.Enabled = false;
                    m_Menu_Deinterlacing.Enabled = false;
                    m_Menu_Flip.Enabled = false;
                    m_Menu_Capture.Enabled = false;
                    m_Menu_Print.Enabled = false;
                    m_Menu_Stabilizer.Enabled = false;
                    m_Menu_StabilizerAll.Enabled = false;
                    m_Menu_Defog.Enabled = false;
                    m_Menu_DefogAll.Enabled = false;
                    m_Menu_CamDefog.Enabled = false;
                    m_Menu_Bookmark.Enabled = false;
                }

                // 모니터링상태이고 미디어를 열었고 커버트 상태가 아니고 카메라가 꺼지지 않은 경우
                if (status.m_bConnect == true && status.m_bMediaOpen == true && status.m_bCovert == false && status.m_bCameraOff == false)
                {
                    // OSD
                    m_Menu_OSD.Enabled = true;                    
                    // Instant Playback
                    m_Menu_InstantPlayer.Enabled = (status.m_nStreamType != STREAM_TYPE.HTTP || bEventTile || (permCap & USER_CAP.SEARCH_VIDEO) != USER_CAP.SEARCH_VIDEO || (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.SUPPORT_RECORD) != CommonLib.ENTITY_CAPABILITY.SUPPORT_RECORD ? false : true);
                    // Video Profile
                    m_Menu_Video_Profile.Enabled = (this.m_Params.nViewerType != CommonLib.MAN_TYPE.MUVI_MON || (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_VIDEO_PROFILE_MANAGE) != CommonLib.ENTITY_CAPABILITY.HAS_VIDEO_PROFILE_MANAGE ? false : true);
                }
                else
                {
                    // This second gate ignores video loss and data arrival, so OSD stays usable on
                    // a connected tile with no picture. When it passes, Instant Playback needs
                    // HTTP, a non-event screen, SEARCH_VIDEO and the record-support bit; Video
                    // Profile needs m_Params.nViewerType to be MUVI_MON and the profile-management
                    // bit.
                    m_Menu_OSD.Enabled = false;
                    m_Menu_InstantPlayer.Enabled = false;
                    m_Menu_Video_Profile.Enabled = false;
                }
                // Properties
                m_Menu_Properties.Enabled = (!status.m_bMediaOpen ? false : true);
                // Device Alarm Reset Enable & Disable
                m_Menu_DeviceAlarmReset.Enabled = (((status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.SUPPORT_ALARMPANEL) != CommonLib.ENTITY_CAPABILITY.SUPPORT_ALARMPANEL) ? false : true);

                #region Extend Radio Play & Aux Menu
                // Properties only needs open media, and Device Alarm Reset only the alarm-panel
                // capability bit, with no connection check. The tile-size item returns when
                // nScreenMode is 3x3 or m_Params.nScreenMode is 5x5.
                if (nScreenMode == SCREEN_MODE.SCREEN_MODE_3X3 || m_Params.nScreenMode == SCREEN_MODE.SCREEN_MODE_5X5)
                {
                    m_TileMenu.Items.Add(m_Menu_TileSize);
                    m_Menu_TileSize.Enabled = true;
                }
                // AUX Menu
                if (m_nViewerType == CommonLib.MAN_TYPE.MUVI_MON && Activate_AuxMenu(_tile))
                {
                    // Enable AUX
                    if (!m_TileMenu.Items.Contains(m_Menu_ExtAux))
                    {
                        // The Contains check keeps the AUX item from being added twice across
                        // repeated menu openings.
                        m_TileMenu.Items.Add(m_Menu_ExtAux);
                    }

                    // Once present, AUX is enabled only for a live, visible stream: connected,
                    // media open, not covert, camera on.
                    if (!status.m_bCovert && !status.m_bCameraOff && status.m_bMediaOpen && status.m_bConnect)
                    {
                        m_Menu_ExtAux.Enabled = true;
                    }
                    else
                    {
                        m_Menu_ExtAux.Enabled = false;
                    }
                }
                else
                {
                    // Viewers other than MUVI_MON, or tiles where Activate_AuxMenu returns false,
                    // lose the AUX item entirely instead of seeing it disabled.
                    if (m_TileMenu.Items.Contains(m_Menu_ExtAux))
                    {
                        m_TileMenu.Items.Remove(m_Menu_ExtAux);
                    }
                }
                #endregion

                // Camera Defog
                if ((status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_VIDEO_DEHAZE) == CommonLib.ENTITY_CAPABILITY.HAS_VIDEO_DEHAZE)
                {
                    // For cameras with their own dehaze capability, the software defog toggles are
                    // disabled, overriding the enable set by the health gate, and the camera's
                    // defog state is requested.
                    m_Menu_Defog.Enabled = false;
                    m_Menu_DefogAll.Enabled = false;
                    Req_CamDefog_Get(((Tile)_tile));

                    // Camera defog choices are offered only on HTTP streams; other stream types
                    // hide the parent item even when the camera reports dehaze.
                    if (status.m_nStreamType == STREAM_TYPE.HTTP)
                    {
                        // Every mode and level entry is cleared first so that at most one check
                        // mark, taken from the tile's stored mode and level, remains from this or
                        // earlier tiles.
                        m_Menu_CamDefog.Visible = true;
                        m_Menu_CamDefogOff.Checked = false;
                        m_Menu_CamDefogAuto.Checked = false;
                        m_Menu_CamDefogManual_1.Checked = false;
                        m_Menu_CamDefogManual_2.Checked = false;
                        m_Menu_CamDefogManual_3.Checked = false;
                        m_Menu_CamDefogManual_4.Checked = false;
                        m_Menu_CamDefogManual_5.Checked = false;
                        m_Menu_CamDefogManual_6.Checked = false;
                        m_Menu_CamDefogManual_7.Checked = false;
                        m_Menu_CamDefogManual_8.Checked = false;
                        m_Menu_CamDefogManual_9.Checked = false;
                        m_Menu_CamDefogManual_10.Checked = false;

                        // The check marks use the mode and level already stored on the tile when
                        // the menu opens.
                        if (((Tile)_tile).m_CamDefogMode == CommonLib.DEFOG_MODE.DEFOG_NORMAL)
                        {
                            m_Menu_CamDefogOff.Checked = true;
                        }
                        else if (((Tile)_tile).m_CamDefogMode == CommonLib.DEFOG_MODE.DEFOG_AUTO)
                        {
                            m_Menu_CamDefogAuto.Checked = true;
                        }
                        else if (((Tile)_tile).m_CamDefogMode == CommonLib.DEFOG_MODE.DEFOG_MANUAL)
                        {
                            // Levels 1 to 10 map directly to the ten manual entries; any other
                            // level leaves all manual entries unchecked, e.g. level 0 in manual
                            // mode shows no check mark.
                            switch (((Tile)_tile).m_nCamDefogLevel)
                            {
                                case 1:
                                    m_Menu_CamDefogManual_1.Checked = true; break;
                                case 2:
                                    m_Menu_CamDefogManual_2.Checked = true; break;
                                case 3:
                                    m_Menu_CamDefogManual_3.Checked = true; break;
                                case 4:
                                    m_Menu_CamDefogManual_4.Checked = true; break;
                                case 5:
                                    m_Menu_CamDefogManual_5.Checked = true; break;
                                case 6:
                                    m_Menu_CamDefogManual_6.Checked = true; break;
                                case 7:
                                    m_Menu_CamDefogManual_7.Checked = true; break;
                                case 8:
                                    m_Menu_CamDefogManual_8.Checked = true; break;
                                case 9:
                                    m_Menu_CamDefogManual_9.Checked = true; break;
                                case 10:
                                    m_Menu_CamDefogManual_10.Checked = true; break;
                            }
                        }
                    }
                    else
                    {
                        // Non-HTTP dehaze cameras hide the group; its child check marks are left
                        // as they were.
                        m_Menu_CamDefog.Visible = false;
                    }
                }
                else
                {
                    // Without the dehaze capability the camera defog group is hidden, so only the
                    // software defog toggles remain.
                    m_Menu_CamDefog.Visible = false;
                }

                #region 지능형 검색 관련 메뉴
                // Search entries appear only for the MUVI_MON_EVENTEX viewer with search-mode
                // menus turned on; every other viewer hides the whole group, including the
                // playback-profile entry.
                if (m_nViewerType == CommonLib.MAN_TYPE.MUVI_MON_EVENTEX && this.bShowSearchModeMenu)
                {
                    // The playback-profile entry needs both the lightweight license case and the
                    // profile-play capability bit.
                    if (CommonLib.LicenseHandler.GetLicenseFeatureID() == CommonLib.LICENSE_FEATURE_ID.CASE_LIGHTWEIGHT && (status.m_nUnitCapV2 & ENTITY_CAPABILITY.HAS_VIDEO_PROFILE_PLAY) == ENTITY_CAPABILITY.HAS_VIDEO_PROFILE_PLAY)
                    {
                        m_Menu_Play_Profile.Visible = true;
                    }
                    else
                    {
                        m_Menu_Play_Profile.Visible = false;
                    }

                    // Advanced Search
                    m_Menu_Advanced_Search.Visible = true;
                    // Forensic Search
                    m_Menu_Forensic_Search.Visible = true;
                    // Mask Backup
                    m_Menu_Mask_Backup.Visible = true;
                    // Heatmap Search
                    m_Menu_Heatmap.Visible = true;
                    // Video Summary Search
                    m_Menu_Video_Summary.Visible = (CommonLib.LicenseHandler.GetLicenseFeatureID() == CommonLib.LICENSE_FEATURE_ID.CASE_WEB_EVENT_REVIEW || CommonLib.LicenseHandler.GetLicenseFeatureID() == CommonLib.LICENSE_FEATURE_ID.CASE_LIGHTWEIGHT);
                    // Motion Search
                    m_Menu_Motion_Search.Visible = true;

                    // Listing all search items even when disabled shows the user what exists.
                    // Enabling needs SEARCH_VIDEO plus the same six health flags used for
                    // recording and capture.
                    if ((permCap & USER_CAP.SEARCH_VIDEO) == USER_CAP.SEARCH_VIDEO &&
                        !status.m_bNoData && !status.m_bCovert && !status.m_bCameraOff && status.m_bConnect && status.m_bMediaOpen && !status.m_bVideoLoss)
                    {
                        // Advanced Search
                        m_Menu_Advanced_Search.Enabled = true;
                        // Forensic Search
                        m_Menu_Forensic_Search.Enabled = ((status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_FORENSIC_SEARCH) == CommonLib.ENTITY_CAPABILITY.HAS_FORENSIC_SEARCH);
                        // Mask Backup
                        m_Menu_Mask_Backup.Enabled = ((permCap & USER_CAP.MANAGE_VIDEO) == USER_CAP.MANAGE_VIDEO);
                        // Heatmap Search
                        m_Menu_Heatmap.Enabled = (status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_HEATMAP_SEARCH) == CommonLib.ENTITY_CAPABILITY.HAS_HEATMAP_SEARCH;
                        // Video Summary Search
                        if (CommonLib.LicenseHandler.GetLicenseFeatureID() == CommonLib.LICENSE_FEATURE_ID.CASE_WEB_EVENT_REVIEW || CommonLib.LicenseHandler.GetLicenseFeatureID() == CommonLib.LICENSE_FEATURE_ID.CASE_LIGHTWEIGHT)
                        {
                            // Outside these two license cases the Video Summary item keeps
                            // whatever Enabled value it had from an earlier call, since it is also
                            // hidden then.
                            m_Menu_Video_Summary.Enabled = ((status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.HAS_MOVING_OBJECT_INDEXING) == CommonLib.ENTITY_CAPABILITY.HAS_MOVING_OBJECT_INDEXING);
                        }
                        // Motion Search
                        BaseUnit channel = m_DataCenter.GetChannel(status.m_DeviceUuid);
                        // Starts disabled and is enabled only when the data center returns a
                        // channel whose runtime type is exactly Recorder and whose recorder type
                        // is not AWARE; a null lookup leaves it off.
                        m_Menu_Motion_Search.Enabled = false;
                        if (channel != null && channel.GetType() == typeof(Recorder))
                        {
                            if (((Recorder)channel).RecorderType != RECORDER_TYPE.AWARE)
                            {
                                m_Menu_Motion_Search.Enabled = true;
                            }
                        }
                    }
                    else
                    {
                        // Advanced Search
                        m_Menu_Advanced_Search.Enabled = false;
                        // Forensic Search
                        m_Menu_Forensic_Search.Enabled = false;
                        // Mask Backup
                        m_Menu_Mask_Backup.Enabled = false;
                        // Heatmap Search
                        m_Menu_Heatmap.Enabled = false;
                        // Video Summary Search
                        m_Menu_Video_Summary.Enabled = false;
                        // Motion Search
                        m_Menu_Motion_Search.Enabled = false;
                        // Playback Profile Search
                        m_Menu_Play_Profile.Visible = false;
                    }
                }
                else
                {
                    // Items are hidden rather than disabled so other viewers never see search
                    // features.
                    m_Menu_Advanced_Search.Visible = false;
                    m_Menu_Forensic_Search.Visible = false;
                    m_Menu_Heatmap.Visible = false;
                    m_Menu_Video_Summary.Visible = false;
                    m_Menu_Motion_Search.Visible = false;
                    m_Menu_Mask_Backup.Visible = false;
                    m_Menu_Play_Profile.Visible = false;
                }
                #endregion

                // IMV View Mode Control
                if ((m_Params.nScreenType & SCREEN_TYPE.HIDE_VIEW_MODE_MENU) != SCREEN_TYPE.HIDE_VIEW_MODE_MENU && ((status.m_nChannelSubType & CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_IMV) == CommonLib.Channels.CHANNEL_SUB_TYPE.CHANNEL_SUB_IMV))
                {
                    // View Mode Flip
                    m_Menu_Flip.Enabled = false;
                    // Real Size
                    m_Menu_RealSize.Enabled = false;

                    // IMV view-mode items appear unless the screen type asks to hide view-mode
                    // menus; for an IMV channel Flip and RealSize are forced off just before,
                    // overriding the health gate.
                    m_Menu_IMV.Visible = true;
                    m_Menu_IMV_PTZ.Visible = true;
                    m_Menu_IMV_Peri.Visible = true;
                    m_Menu_IMV_Quad.Visible = true;
                    m_Menu_IMV_AA.Visible = true;
                    m_Menu_IMV_AA_Enable.Visible = true;
                    m_Menu_IMV_AA_Enable_OnStop.Visible = true;
                    m_Menu_IMV_AA_Disable.Visible = true;

                    // Enabled only for a live, visible stream: connected, media open, not covert,
                    // camera on.
                    if (!status.m_bCovert && !status.m_bCameraOff && status.m_bMediaOpen && status.m_bConnect)
                    {
                        m_Menu_IMV.Enabled = true;
                        m_Menu_IMV_PTZ.Enabled = true;
                        m_Menu_IMV_Peri.Enabled = true;
                        m_Menu_IMV_Quad.Enabled = true;
                        m_Menu_IMV_AA.Enabled = true;
                        m_Menu_IMV_AA_Enable.Enabled = true;
                        m_Menu_IMV_AA_Enable_OnStop.Enabled = true;
                        m_Menu_IMV_AA_Disable.Enabled = true;

                        // Both radio-style groups are cleared first so at most one view type and
                        // one filter type are checked.
                        m_Menu_IMV_PTZ.Checked = false;
                        m_Menu_IMV_Peri.Checked = false;
                        m_Menu_IMV_Quad.Checked = false;
                        m_Menu_IMV_AA_Enable.Checked = false;
                        m_Menu_IMV_AA_Enable_OnStop.Checked = false;
                        m_Menu_IMV_AA_Disable.Checked = false;
                        // The view-type check comes from the tile's ImmerVision filter state; a
                        // view type not listed here leaves the group unchecked.
                        if (((Tile)_tile).m_FilterMgr.m_ImmerVision.currentViewType == eViewType.VIEW_TYPE_PTZ)
                        {
                            m_Menu_IMV_PTZ.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_ImmerVision.currentViewType == eViewType.VIEW_TYPE_PANO)
                        {
                            m_Menu_IMV_Peri.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_ImmerVision.currentViewType == eViewType.VIEW_TYPE_PANNEL)
                        {
                            m_Menu_IMV_Quad.Checked = true;
                        }

                        // Filter state maps to one of three anti-aliasing entries; any other value
                        // leaves all three unchecked.
                        if (((Tile)_tile).m_FilterMgr.m_ImmerVision.currentFilterType == eFilterType.FILTER_TYPE_AA_ON)
                        {
                            m_Menu_IMV_AA_Enable.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_ImmerVision.currentFilterType == eFilterType.FILTER_TYPE_AA_ON_STOP)
                        {
                            m_Menu_IMV_AA_Enable_OnStop.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_ImmerVision.currentFilterType == eFilterType.FILTER_TYPE_AA_OFF)
                        {
                            m_Menu_IMV_AA_Disable.Checked = true;
                        }
                    }
                    else
                    {
                        // Items stay visible so the user can see the feature exists, but cannot be
                        // used until the stream is live.
                        m_Menu_IMV.Enabled = false;
                        m_Menu_IMV_PTZ.Enabled = false;
                        m_Menu_IMV_Peri.Enabled = false;
                        m_Menu_IMV_Quad.Enabled = false;
                        m_Menu_IMV_AA.Enabled = false;
                        m_Menu_IMV_AA_Enable.Enabled = false;
                        m_Menu_IMV_AA_Enable_OnStop.Enabled = false;
                        m_Menu_IMV_AA_Disable.Enabled = false;
                    }
                }
                else
                {
                    // Hidden when the channel is not IMV or when the screen type hides view-mode
                    // menus.
                    m_Menu_IMV.Visible = false;
                    m_Menu_IMV_PTZ.Visible = false;
                    m_Menu_IMV_Peri.Visible = false;
                    m_Menu_IMV_Quad.Visible = false;
                    m_Menu_IMV_AA.Visible = false;
                    m_Menu_IMV_AA_Enable.Visible = false;
                    m_Menu_IMV_AA_Enable_OnStop.Visible = false;
                    m_Menu_IMV_AA_Disable.Visible = false;
                }

                // Fisheye                    
                if ((m_Params.nScreenType & SCREEN_TYPE.HIDE_VIEW_MODE_MENU) != SCREEN_TYPE.HIDE_VIEW_MODE_MENU && ((Tile)_tile).bEnableFisheye)
                {
                    // Dewarped views replace the raw image, so Flip and RealSize are forced off
                    // for fisheye tiles, overriding the health gate.
                    m_Menu_Flip.Enabled = false;
                    m_Menu_RealSize.Enabled = false;

                    m_Menu_Fisheye.Visible = true;
                    m_Menu_Fisheye_Dewarp.Visible = true;
                    if (status.m_bFishEyeDewarpOn == true)
                    {
                        // The toggle's caption names the action it will perform, so it reads as
                        // turning dewarp off while dewarp is on.
                        m_Menu_Fisheye_Dewarp.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DEWARP_OFF");
                        m_Menu_Fisheye_360.Visible = true;
                        m_Menu_Fisheye_Panorama_.Visible = true;
                        m_Menu_Fisheye_DoublePanorama.Visible = true;
                        m_Menu_Fisheye_Quad.Visible = true;
                        m_Menu_Fisheye_SR.Visible = true;
                        m_Menu_Fisheye_360_3R.Visible = true;
                        m_Menu_Fisheye_360_4R.Visible = true;
                        m_Menu_Fisheye_360_8R.Visible = true;
                        m_Menu_Fisheye_SP_2R.Visible = true;
                    }
                    else
                    {
                        // With dewarp off, all layout choices are hidden and only the toggle
                        // remains under the fisheye parent.
                        m_Menu_Fisheye_Dewarp.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DEWARP_ON");

                        m_Menu_Fisheye_360.Visible = false;
                        m_Menu_Fisheye_Panorama_.Visible = false;
                        m_Menu_Fisheye_DoublePanorama.Visible = false;
                        m_Menu_Fisheye_Quad.Visible = false;
                        m_Menu_Fisheye_SR.Visible = false;
                        m_Menu_Fisheye_360_3R.Visible = false;
                        m_Menu_Fisheye_360_4R.Visible = false;
                        m_Menu_Fisheye_360_8R.Visible = false;
                        m_Menu_Fisheye_SP_2R.Visible = false;
                    }

                    // Lens and mount position can only hide more layouts; nothing here re-shows an
                    // item, so with dewarp off they all stay hidden.
                    if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_bIsCynelorLens == true)
                    {
                        // For this lens, Double Panorama stays only when the position equals
                        // FISHEYE_LOCATION_WOLL; Quad and SR are always removed.
                        if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_Position != FISHEYE_LOCATION_TYPE.FISHEYE_LOCATION_WOLL)
                        {
                            m_Menu_Fisheye_DoublePanorama.Visible = false;
                        }                    
                        m_Menu_Fisheye_SR.Visible = false;
                        m_Menu_Fisheye_Quad.Visible = false;
                    }
                    else
                    {                    
                        // Other lenses on a wall mount lose Quad and 360_3R; any other mount loses
                        // SP_2R instead.
                        if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_Position == FISHEYE_LOCATION_TYPE.FISHEYE_LOCATION_WALL)
                        {
                            m_Menu_Fisheye_Quad.Visible = false;
                            m_Menu_Fisheye_360_3R.Visible = false;
                        }
                        else
                        {
                            m_Menu_Fisheye_SP_2R.Visible = false;
                        }

                        // These three are hidden for every non-Cynelor lens whatever the mount
                        // position.
                        m_Menu_Fisheye_360_4R.Visible = false;
                        m_Menu_Fisheye_360_8R.Visible = false;
                        m_Menu_Fisheye_DoublePanorama.Visible = false;
                    }

                    // Enabled only for a live, visible stream; hidden items are enabled too, which
                    // has no visible effect.
                    if (!status.m_bCovert && !status.m_bCameraOff && status.m_bMediaOpen && status.m_bConnect)
                    {
                        m_Menu_Fisheye.Enabled = true;
                        m_Menu_Fisheye_360.Enabled = true;
                        m_Menu_Fisheye_Panorama_.Enabled = true;
                        m_Menu_Fisheye_DoublePanorama.Enabled = true;
                        m_Menu_Fisheye_Quad.Enabled = true;
                        m_Menu_Fisheye_SR.Enabled = true;
                        m_Menu_Fisheye_360_3R.Enabled = true;
                        m_Menu_Fisheye_360_4R.Enabled = true;
                        m_Menu_Fisheye_360_8R.Enabled = true;
                        m_Menu_Fisheye_SP_2R.Enabled = true;

                        // All layout checks are cleared so only the tile's current view type is
                        // checked.
                        m_Menu_Fisheye_360.Checked = false;
                        m_Menu_Fisheye_Panorama_.Checked = false;
                        m_Menu_Fisheye_DoublePanorama.Checked = false;
                        m_Menu_Fisheye_Quad.Checked = false;
                        m_Menu_Fisheye_SR.Checked = false;
                        m_Menu_Fisheye_360_3R.Checked = false;
                        m_Menu_Fisheye_360_4R.Checked = false;
                        m_Menu_Fisheye_360_8R.Checked = false;
                        m_Menu_Fisheye_SP_2R.Checked = false;
                        // The mapping from view type to item does not follow the item names: QUAD
                        // checks 360, WALL_2P checks 360_3R, and WALL checks 360_4R.
                        if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_QUAD)
                        {
                            m_Menu_Fisheye_360.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_PANORAMA)
                        {
                            // PANORAMA checks the single-panorama item.
                            m_Menu_Fisheye_Panorama_.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_DOUBLE_PANORAMA)
                        {
                            m_Menu_Fisheye_DoublePanorama.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_PANNEL)
                        {
                            // PANNEL checks the Quad item.
                            m_Menu_Fisheye_Quad.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_ORIGINAL)
                        {
                            // ORIGINAL checks the SR item.
                            m_Menu_Fisheye_SR.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_WALL_2P)
                        {
                            m_Menu_Fisheye_360_3R.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_2PANEL)
                        {
                            // 2PANEL checks the SP_2R item.
                            m_Menu_Fisheye_SP_2R.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_WALL)
                        {
                            m_Menu_Fisheye_360_4R.Checked = true;
                        }
                        else if (((Tile)_tile).m_FilterMgr.m_Fisheye.m_ViewType == DEWARP_VIEWMODE_TYPE.DEWARP_VIEWMODE_WALL_8P)
                        {
                            // WALL_8P checks 360_8R; any view type not listed here leaves every
                            // layout unchecked.
                            m_Menu_Fisheye_360_8R.Checked = true;
                        }
                    }
                    else
                    {
                        // The layouts stay visible but unusable while the stream is not live.
                        m_Menu_Fisheye.Enabled = false;
                        m_Menu_Fisheye_360.Enabled = false;
                        m_Menu_Fisheye_Panorama_.Enabled = false;
                        m_Menu_Fisheye_DoublePanorama.Enabled = false;
                        m_Menu_Fisheye_Quad.Enabled = false;
                        m_Menu_Fisheye_SR.Enabled = false;
                        m_Menu_Fisheye_360_3R.Enabled = false;
                        m_Menu_Fisheye_360_4R.Enabled = false;
                        m_Menu_Fisheye_360_8R.Enabled = false;
                        m_Menu_Fisheye_SP_2R.Enabled = false;
                    }
                }
                else
                {
                    // Hidden for non-fisheye tiles or when view-mode menus are suppressed; the
                    // dewarp toggle's visibility is not changed here.
                    m_Menu_Fisheye.Visible = false;
                    m_Menu_Fisheye_360.Visible = false;
                    m_Menu_Fisheye_Panorama_.Visible = false;
                    m_Menu_Fisheye_DoublePanorama.Visible = false;
                    m_Menu_Fisheye_Quad.Visible = false;
                    m_Menu_Fisheye_SR.Visible = false;
                    m_Menu_Fisheye_360_3R.Visible = false;
                    m_Menu_Fisheye_360_4R.Visible = false;
                    m_Menu_Fisheye_360_8R.Visible = false;
                    m_Menu_Fisheye_SP_2R.Visible = false;
                }
            }
            #endregion

            #region Video Profile Correspond Menu
            // Video Profile Change Menu Clear
            if(m_Menu_Video_Profile.Enabled == true)
            {                
                // Runs after all three branches, so it applies to whichever one enabled the
                // parent. Each profile sub-item is disabled and hidden before the request for this
                // camera's profiles; nothing later in this method turns them back on.
                for(int i = 0; i < m_Menu_Video_Profile.DropDownItems.Count; i++)
                {
                    // Looping by index over the current drop-down items covers however many
                    // entries the previous request left behind.
                    m_Menu_Video_Profile.DropDownItems[i].Enabled = false;
                    m_Menu_Video_Profile.DropDownItems[i].Visible = false;
                }
                // Issued only when the parent is enabled, so tiles without profile support send no
                // request.
                Req_GetVideoProfile(((Tile)_tile).nCamUID);
            }
            #endregion

            //// 영상 안정화 기능 Refesh                        
            m_Menu_Defog.Checked = ((Tile)_tile).EnableDefog;
            // Defog and stabilizer check marks come from the Tile object, not the status snapshot,
            // and are set on every path.
            m_Menu_Stabilizer.Checked = ((Tile)_tile).EnableStabilizer;
            // The bulk variants are hidden on every path, whatever the branches set for their
            // Enabled state.
            m_Menu_DefogAll.Visible = false;
            m_Menu_StabilizerAll.Visible = false;
            
            // The control-relative click point is offset by the client area's screen origin; e.g.
            // a client origin at screen (100, 200) and a click at (30, 40) opens the menu at (130,
            // 240).
            m_TileMenu.Show(nX + screenPos.Left, nY + screenPos.Top);
        }

        #endregion 
        #endregion
    }
}
