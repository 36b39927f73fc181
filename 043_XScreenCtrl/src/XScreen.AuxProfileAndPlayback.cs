/*
 * Handles the context-menu actions and playback commands for the tile currently selected on the
 * screen: transcoder profile choice, six external auxiliary outputs, video stream profile, figure
 * event, time and delete, search-mode switching and bookmarks. Most handlers start from the
 * selected tile and act only when it is exactly of type Tile. They then either change that tile's
 * state or build a RequestObj and pass it to Request or RequestEx. Menu check marks are kept in
 * step with per-tile state such as Status.m_lstAuxOnOff and Status.m_nTranscoderProfile, so the
 * menu can be rebuilt from the tile each time it is prepared. Playback helpers move a tile between
 * live and recorded streams, step the seek date by one day, and route play, stop, fast and slow
 * through Req_TilePlayBackControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

using XTile;
using LannoRia;

using CommonMessageForms;
using CommonCustomControl;
using CommonCustomControl.LedControl;

namespace XScreenCtrl
{
    /// <summary>
    /// XUnitViewer
    /// 실제 영상, 맵 및 트리 등을 표시하는 컨트롤러
    /// </summary>
    public partial class XScreen : UserControl
    {
        #region Controller values

        #endregion

        #region BeginInvoke
        
        /// <summary>
        /// Prepares the playback-profile menu from the tile's status: the parent entry
        /// m_Menu_Play_Profile is hidden, the four profile entries are shown on their own, and the
        /// check mark follows status.m_nTranscoderProfile.
        /// </summary>
        private void SetPlaybackProfileStatus(TileStatus status)
        {
            m_Menu_Play_Profile.Visible = false;

            //각각 보여주게 함
            m_Menu_Play_Profile_None.Visible = true;

            m_Menu_Play_Profile_High.Visible = true;

            m_Menu_Play_Profile_Medium.Visible = true;

            m_Menu_Play_Profile_Low.Visible = true;

            // Runs after the entries are made visible, so the shown set always carries exactly the
            // check that matches the tile's stored profile.
            CheckUnCheckPlaybackProfile(status.m_nTranscoderProfile);

        }

        /// <summary>
        /// Radio-style check handling: every entry is cleared first, then at most one is checked. A
        /// value outside None, High, Medium and Low leaves all four unchecked.
        /// </summary>
        private void CheckUnCheckPlaybackProfile(TRANSCODER_PROFILE_TYPE playbackProfile)
        {
            m_Menu_Play_Profile_None.Checked = false;
            m_Menu_Play_Profile_High.Checked = false;
            m_Menu_Play_Profile_Medium.Checked = false;
            m_Menu_Play_Profile_Low.Checked = false;

            switch (playbackProfile)
            {
                case TRANSCODER_PROFILE_TYPE.None:
                    m_Menu_Play_Profile_None.Checked = true;
                    break;

                case TRANSCODER_PROFILE_TYPE.High:
                    m_Menu_Play_Profile_High.Checked = true;
                    break;

                case TRANSCODER_PROFILE_TYPE.Medium:
                    m_Menu_Play_Profile_Medium.Checked = true;
                    break;

                case TRANSCODER_PROFILE_TYPE.Low:
                    m_Menu_Play_Profile_Low.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Applies a transcoder profile to the selected tile and restarts its media through
        /// TileMediaControl. Returns false without side effects when nothing is selected or the
        /// selection is not exactly a Tile (GetType equality also excludes subclasses). The click
        /// handlers below rely on that result to decide whether to notify listeners.
        /// </summary>
        private bool SetTilePlayBackProfile(TRANSCODER_PROFILE_TYPE plaBackProfile)
        {
            BaseTile basetile = m_TileCenter.GetSelectedTile();
            if (basetile != null && basetile.GetType() == typeof(Tile))
            {
                Tile tile = (Tile)basetile;

                tile.SetPlaybackProfile(plaBackProfile);

                // The changing flag is raised before TileMediaControl runs, so anything reacting
                // to the restart can see that it was caused by a profile change.
                tile.m_bProfileChanging = true;
                TileMediaControl(tile, true);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Each of the four profile handlers notifies DeleOnChangePlaybackProfile only when
        /// SetTilePlayBackProfile reported success. The &amp;&amp; short-circuit keeps the delegate
        /// from firing when no Tile is selected.
        /// </summary>
        private void m_Menu_Play_Profile_None_Click(object sender, EventArgs e)
        {
            if (SetTilePlayBackProfile(TRANSCODER_PROFILE_TYPE.None) && DeleOnChangePlaybackProfile != null)
                DeleOnChangePlaybackProfile(TRANSCODER_PROFILE_TYPE.None);
        }

        private void m_Menu_Play_Profile_High_Click(object sender, EventArgs e)
        {
            if (SetTilePlayBackProfile(TRANSCODER_PROFILE_TYPE.High) && DeleOnChangePlaybackProfile != null)
                DeleOnChangePlaybackProfile(TRANSCODER_PROFILE_TYPE.High);
        }

        private void m_Menu_Play_Profile_Medium_Click(object sender, EventArgs e)
        {
            if (SetTilePlayBackProfile(TRANSCODER_PROFILE_TYPE.Medium) && DeleOnChangePlaybackProfile != null)
                DeleOnChangePlaybackProfile(TRANSCODER_PROFILE_TYPE.Medium);
        }

        private void m_Menu_Play_Profile_Low_Click(object sender, EventArgs e)
        {
            if (SetTilePlayBackProfile(TRANSCODER_PROFILE_TYPE.Low) && DeleOnChangePlaybackProfile != null)
                DeleOnChangePlaybackProfile(TRANSCODER_PROFILE_TYPE.Low);
        }
        #endregion

        // 외부접점제어 관련
        private bool Activate_AuxMenu(BaseTile tile)
        {
            // Refreshes the six Aux menu entries from the tile and returns true only when the tile
            // has a camera and advertises the external-aux capability. The caller can use that
            // result to decide whether the aux submenu is offered.
            bool bReturn = false;

            // A tile with no camera (Guid.Empty) takes the else branch, which clears both the menu
            // and the tile's cached on/off flags.
            if (tile.Status.m_CamUuid != Guid.Empty)
            {

                // Requires m_lstAuxOnOff to hold at least six entries. Indexes 0 to 5 map
                // one-to-one onto m_Menu_Aux1 to m_Menu_Aux6.
                if (tile.Status.m_lstAuxOnOff[0] == false)
                {
                    m_Menu_Aux1.Checked = false;
                }
                else
                {
                    m_Menu_Aux1.Checked = true;
                }
                if (tile.Status.m_lstAuxOnOff[1] == false)
                {
                    m_Menu_Aux2.Checked = false;
                }
                else
                {
                    m_Menu_Aux2.Checked = true;
                }
                if (tile.Status.m_lstAuxOnOff[2] == false)
                {
                    m_Menu_Aux3.Checked = false;
                }
                else
                {
                    m_Menu_Aux3.Checked = true;
                }
                if (tile.Status.m_lstAuxOnOff[3] == false)
                {
                    m_Menu_Aux4.Checked = false;
                }
                else
                {
                    m_Menu_Aux4.Checked = true;
                }
                if (tile.Status.m_lstAuxOnOff[4] == false)
                {
                    m_Menu_Aux5.Checked = false;
                }
                else
                {
                    m_Menu_Aux5.Checked = true;
                }
                if (tile.Status.m_lstAuxOnOff[5] == false)
                {
                    m_Menu_Aux6.Checked = false;
                }
                else
                {
                    m_Menu_Aux6.Checked = true;
                }

                // external aux control capability
                if (((long)tile.Status.m_nUnitCapV2 & (long)ENTITY_CAPABILITY.EXTERNAL_AUX_CONTROL) == (long)ENTITY_CAPABILITY.EXTERNAL_AUX_CONTROL)
                {
                    bReturn = true;
                    m_Menu_ExtAux.Enabled = true;
                    m_Menu_Aux1.Enabled = true;
                    m_Menu_Aux2.Enabled = true;
                    m_Menu_Aux3.Enabled = true;
                    m_Menu_Aux4.Enabled = true;
                    m_Menu_Aux5.Enabled = true;
                    m_Menu_Aux6.Enabled = true;
                }
                else
                {
                    m_Menu_ExtAux.Enabled = false;
                    m_Menu_Aux1.Enabled = false;
                    m_Menu_Aux2.Enabled = false;
                    m_Menu_Aux3.Enabled = false;
                    m_Menu_Aux4.Enabled = false;
                    m_Menu_Aux5.Enabled = false;
                    m_Menu_Aux6.Enabled = false;
                }

            }
            else
            {
                //nullvalue
                m_Menu_Aux1.Checked = false;
                m_Menu_Aux2.Checked = false;
                m_Menu_Aux3.Checked = false;
                m_Menu_Aux4.Checked = false;
                m_Menu_Aux5.Checked = false;
                m_Menu_Aux6.Checked = false;
                // Clearing the cached flags as well as the menu means a camera later assigned to
                // this tile starts with all six outputs shown as off.
                tile.Status.m_lstAuxOnOff[0] = false;
                tile.Status.m_lstAuxOnOff[1] = false;
                tile.Status.m_lstAuxOnOff[2] = false;
                tile.Status.m_lstAuxOnOff[3] = false;
                tile.Status.m_lstAuxOnOff[4] = false;
                tile.Status.m_lstAuxOnOff[5] = false;

                m_Menu_ExtAux.Enabled = false;
                m_Menu_Aux1.Enabled = false;
                m_Menu_Aux2.Enabled = false;
                m_Menu_Aux3.Enabled = false;
                m_Menu_Aux4.Enabled = false;
                m_Menu_Aux5.Enabled = false;
                m_Menu_Aux6.Enabled = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Toggles auxiliary output 1 on the selected camera. The index sent to DoAuxControl is
        /// zero-based (0 here, up to 5 for Aux6), and status 2 is sent to switch off while 1
        /// switches on. The menu check and the tile's cached flag are flipped together so
        /// Activate_AuxMenu shows the same state next time.
        /// </summary>
        private void m_Menu_Aux1_Click(object sender, EventArgs e)
        {
            // A direct cast is used here, unlike the exact-type checks elsewhere in this class.
            // The value then supplies nCamUID for the request.
            Tile tile = (Tile)m_TileCenter.GetSelectedTile();
           if(m_Menu_Aux1.Checked == true)
            { 
                m_Menu_Aux1.Checked = false;

                // The request is sent before the cached flag is updated. The flag records what was
                // asked for, with no confirmation from the device.
                DoAuxControl(0, 2, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[0] = false;
            }
            else
            {
                m_Menu_Aux1.Checked = true;

                DoAuxControl(0, 1, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[0] = true;
            }
        }

        /// <summary>
        /// Same toggle as Aux1, applied to output index 1 and cache slot 1.
        /// </summary>
        private void m_Menu_Aux2_Click(object sender, EventArgs e)
        {
            Tile tile = (Tile)m_TileCenter.GetSelectedTile();
            if (m_Menu_Aux2.Checked == true)
            {
                m_Menu_Aux2.Checked = false;

                DoAuxControl(1, 2, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[1] = false;
            }
            else
            {
                m_Menu_Aux2.Checked = true;

                DoAuxControl(1, 1, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[1] = true;
            }
        }

        /// <summary>
        /// Same toggle as Aux1, applied to output index 2 and cache slot 2.
        /// </summary>
        private void m_Menu_Aux3_Click(object sender, EventArgs e)
        {
            Tile tile = (Tile)m_TileCenter.GetSelectedTile();
            if (m_Menu_Aux3.Checked == true)
            {
                m_Menu_Aux3.Checked = false;

                DoAuxControl(2, 2, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[2] = false;
            }
            else
            {
                m_Menu_Aux3.Checked = true;

                DoAuxControl(2, 1, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[2] = true;
            }
        }

        /// <summary>
        /// Same toggle as Aux1, applied to output index 3 and cache slot 3.
        /// </summary>
        private void m_Menu_Aux4_Click(object sender, EventArgs e)
        {
            Tile tile = (Tile)m_TileCenter.GetSelectedTile();
            if (m_Menu_Aux4.Checked == true)
            {
                m_Menu_Aux4.Checked = false;

                DoAuxControl(3, 2, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[3] = false;
            }
            else
            {
                m_Menu_Aux4.Checked = true;

                DoAuxControl(3, 1, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[3] = true;
            }
        }

        /// <summary>
        /// Same toggle as Aux1, applied to output index 4 and cache slot 4.
        /// </summary>
        private void m_Menu_Aux5_Click(object sender, EventArgs e)
        {
            Tile tile = (Tile)m_TileCenter.GetSelectedTile();
            if (m_Menu_Aux5.Checked == true)
            {
                m_Menu_Aux5.Checked = false;

                DoAuxControl(4, 2, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[4] = false;
            }
            else
            {
                m_Menu_Aux5.Checked = true;

                DoAuxControl(4, 1, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[4] = true;
            }
        }

        /// <summary>
        /// Same toggle as Aux1, applied to output index 5 and cache slot 5.
        /// </summary>
        private void m_Menu_Aux6_Click(object sender, EventArgs e)
        {
            Tile tile = (Tile)m_TileCenter.GetSelectedTile();
            if (m_Menu_Aux6.Checked == true)
            {
                m_Menu_Aux6.Checked = false;

                DoAuxControl(5, 2, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[5] = false;
            }
            else
            {
                m_Menu_Aux6.Checked = true;

                DoAuxControl(5, 1, tile.nCamUID);
                tile.Status.m_lstAuxOnOff[5] = true;
            }
        }

        /// <summary>
        /// Finds the chosen stream profile by scanning for the drop-down item whose Selected flag
        /// is set, rather than reading e.ClickedItem. The item's position becomes the profile
        /// number.
        /// </summary>
        private void m_Menu_Video_Profile_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            for (int i = 0; i < m_Menu_Video_Profile.DropDownItems.Count; i++)
            {
                if(m_Menu_Video_Profile.DropDownItems[i].Selected == true)
                { 
                    BaseTile basetile = m_TileCenter.GetSelectedTile();
                    if(basetile != null && basetile.GetType() == typeof(Tile))
                    {
                        // Item 0 keeps the current default stream and only clears bSaveProfile. No
                        // media request is sent.
                        if(i == 0)
                        {
                            //이값일 경우 기존 default 값 두고 영상 연결 열수 있도록 처리함
                            Tile tile = (Tile)basetile;
                            tile.bSaveProfile = false;

                        }
                        else
                        {
                            // For item i > 0, the tile's live stream is closed and reopened on
                            // STREAM_2ND with profile (uint)i. For example, the third item (i = 2)
                            // requests profile 2.
                            bool bSaveProfile = true;

                            Tile tile = (Tile)basetile;

                            // Device and camera ids are copied before Req_MediaClose, so the
                            // reopen uses the ids the tile had before it was closed.
                            Guid DeviceUuid = tile.nDeviceUID;
                            Guid CameraUuid = tile.nCamUID;

                            // Stop Video
                            Req_MediaClose(tile, false, false, false, false);

                            // Start Video
                            Req_MediaOpen(tile, DeviceUuid, CameraUuid, STREAM_TYPE.STREAM_2ND, SYSTEM_TIME.Now, null, -1, false, (uint)i);

                            // bSaveProfile is set only after the reopen request has been issued.
                            tile.bSaveProfile = bSaveProfile;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the figure-event popup seeded with the tile's selected figure type and current
        /// event. The result is applied to the tile only when the popup returns true.
        /// </summary>
        private void m_Menu_FigureEvent_Click(object sender, EventArgs e)
        {
            BaseTile basetile = m_TileCenter.GetSelectedTile();
            if (basetile != null && basetile.GetType() == typeof(Tile))
            {
                Tile tile = (Tile)basetile;
                //initailize value
                Figure.EVENT_TYPE InEvent = Figure.EVENT_TYPE.NONE;
                Figure.FIGURE_TYPE SelectedFigureType = Figure.FIGURE_TYPE.NONE;
                InEvent = tile.SelectedFigureEvent;
                SelectedFigureType = tile.SelectedFigureType;
                Figure.EVENT_TYPE OutEvent;

                if (DeleShowFigureEventPopup(SelectedFigureType, InEvent, out OutEvent))
                {
                    tile.SetFigureEvent(OutEvent);
                }
            }
        }

        /// <summary>
        /// Same pattern for the figure's time window: the current start and end seed the popup, and
        /// the returned pair is written back only when it returns true.
        /// </summary>
        private void m_Menu_FigureTime_Click(object sender, EventArgs e)
        {
            BaseTile basetile = m_TileCenter.GetSelectedTile();
            if (basetile != null && basetile.GetType() == typeof(Tile))
            {
                Tile tile = (Tile)basetile;
                //initailize value
                SYSTEM_TIME StartTime = tile.SelectedFigureTimeStart;

                SYSTEM_TIME EndTime = tile.SelectedFigureTimeEnd;

                SYSTEM_TIME outStart;
                SYSTEM_TIME outEnd;

                if (DeleShowMaskTimePopup(StartTime, EndTime,out outStart,out outEnd))
                {
                    tile.SetFigureTime(outStart, outEnd);
                }
            }
        }

        /// <summary>
        /// Removes the tile's selected figure. Does nothing when the selection is not exactly a
        /// Tile.
        /// </summary>
        private void m_Menu_FigureDelete_Click(object sender, EventArgs e)
        {
            BaseTile basetile = m_TileCenter.GetSelectedTile();
            if (basetile != null && basetile.GetType() == typeof(Tile))
            {
                Tile tile = (Tile)basetile;
                tile.DelSelectedFigure();
            }
        }

        /// <summary>
        /// This handler and the four below it only forward a search mode to DeleOnChangeSearhMode,
        /// and do nothing when no handler is attached. Switching the mode is left to the
        /// subscriber.
        /// </summary>
        private void m_Menu_Mask_Backup_Click(object sender, EventArgs e)
        {
            if (DeleOnChangeSearhMode != null)
                DeleOnChangeSearhMode(SEARCH_MODE_CONTEXT.MASK_BACKUP);

        }

        private void m_Menu_Heatmap_Click(object sender, EventArgs e)
        {
            if (DeleOnChangeSearhMode != null)
                DeleOnChangeSearhMode(SEARCH_MODE_CONTEXT.HEATMAP);
        }

        private void m_Menu_Motion_Search_Click(object sender, EventArgs e)
        {
            if (DeleOnChangeSearhMode != null)
                DeleOnChangeSearhMode(SEARCH_MODE_CONTEXT.MOTION_SEARCH);
        }

        private void m_Menu_Video_Summary_Click(object sender, EventArgs e)
        {
            if (DeleOnChangeSearhMode != null)
                DeleOnChangeSearhMode(SEARCH_MODE_CONTEXT.VIDEO_SUMMARY);
        }

        private void m_Menu_Forensic_Search_Click(object sender, EventArgs e)
        {
            if (DeleOnChangeSearhMode != null)
                DeleOnChangeSearhMode(SEARCH_MODE_CONTEXT.FORENSIC);
        }

        /// <summary>
        /// Creates a bookmark at the tile's current recorded time. The camera label is the second
        /// or the primary camera name, chosen by m_Params.bViewCamName2, followed by the name
        /// extension in parentheses.
        /// </summary>
        private void m_Menu_Bookmark_Click(object sender, EventArgs e)
        {
            BaseTile basetile = GetSelectedTile();

            if(basetile != null && basetile.GetType() == typeof(Tile))
            {
                m_formBookmark = new BookmarkPopup(ParentForm);

                if (m_Params.bViewCamName2)
                {
                    m_formBookmark.SetBookmarkCamera(((Tile)basetile).Status.m_strCamName2 + " (" + ((Tile)basetile).Status.m_strCamNameExt + ")");
                }
                else
                {
                    m_formBookmark.SetBookmarkCamera(((Tile)basetile).Status.m_strCamName + " (" + ((Tile)basetile).Status.m_strCamNameExt + ")");
                }

                // The time is captured once, before the dialog opens. Both the displayed text and
                // bk.m_tStart use this value, even if playback moves while the dialog is open.
                SYSTEM_TIME sysTime = ((Tile)basetile).tRecTime;
                m_formBookmark.SetBookmarkTime(sysTime.ToString());

                m_formBookmark.ShowDialog();

                if(m_formBookmark.DialogResult == DialogResult.OK)
                {
                    // Both the recorder (by device id) and the camera (by camera id) must resolve.
                    // The recorder check uses an exact type match, while the camera check uses
                    // "is" and so also accepts subclasses. Otherwise no request is sent.
                    BaseUnit recorderUnit = m_DataCenter.GetChannel(((Tile)basetile).nDeviceUID);
                    BaseUnit camUnit = m_DataCenter.GetChannel(((Tile)basetile).nCamUID);

                    if(recorderUnit != null && recorderUnit.GetType() == typeof(Recorder)
                        && camUnit != null && camUnit is Camera)
                    {
                        RequestObj req = new RequestObj(REQ_TYPE.EV_ADD_BOOKMARK);

                        Bookmark bk = new Bookmark();
                        bk.m_strDescription = m_formBookmark.GetBookmarkName();

                        bk.m_tStart = sysTime;

                        bk.Uuid = ((Tile)basetile).nCamUID;
                        bk.ParentUuid = ((Tile)basetile).nDeviceUID;

                        bk.m_bLockFlag = m_formBookmark.GetUsingEvidenceLocking();

                        // Bookmarks are always tagged with STREAM_3RD.
                        bk.m_nStreamType = STREAM_TYPE.STREAM_3RD;
                        // An end time is filled in only when evidence locking is chosen. Its
                        // daylight-saving flag is 1 or 0 depending on the recorder's time zone at
                        // that end time. Seconds are kept and milliseconds are dropped.
                        if (bk.m_bLockFlag == true)
                        {
                            DateTime tEnd = m_formBookmark.GetEndTime();
                            bk.m_tEnd = new SYSTEM_TIME(tEnd.Year, tEnd.Month, tEnd.Day,
                             tEnd.Hour, tEnd.Minute, tEnd.Second, ((Recorder)recorderUnit).m_TimeZone.IsDaylightSavingTime(tEnd) ? 1 : 0);
                        }

                        req.m_lstData.Add(bk);

                        // Sent through Request, while aux commands use RequestEx.
                        Request(ref req);
                    }

                }

            }
        }


        #region PTZ Hotkey
        /// <summary>
        /// Sends a SET_EXT_AUX request carrying a single item for one output. The index is
        /// zero-based, the status is passed through as given (the aux menu uses 1 for on and 2 for
        /// off), and the type is fixed at 1. Uuid targets the camera.
        /// </summary>
        public void DoAuxControl(uint index, int status, Guid CamUID)
        {
            ExtAuxCtrl auxCtrl = new ExtAuxCtrl();
            ExtAuxCtrl.ListItem auxListItem = new ExtAuxCtrl.ListItem();
            auxListItem.m_nIndex = index;
            auxListItem.m_nStatus = status;
            auxListItem.m_nType = 1;
            auxCtrl.m_lstItem.Add(auxListItem);
            auxCtrl.Uuid = CamUID;

            RequestObj Req = new RequestObj();
            Req.m_nCommand = REQ_TYPE.SET_EXT_AUX;

            Req.m_lstData.Add(auxCtrl);

            RequestEx(ref Req);
        }

        #endregion
        #region On Resize
        /// <summary>
        /// Skips resizing until both the tile center and the graphics wrapper exist. Once they do,
        /// the display is held, the device is resized first and the tiles second, and then the
        /// current layout pattern is reapplied for the screen mode.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
         
            if (m_TileCenter == null || m_DxGraphics == null)
                return;

            m_DxGraphics.HoldDisplay(true, true);
            m_DxGraphics.SetScreenSizeDevice(Size.Width, Size.Height);
            m_TileCenter.SetScreenSize(Size.Width, Size.Height);

            m_TileCenter.SetLayoutPattern(m_Params.nScreenMode, m_TileCenter.nLayoutPattern);

            // A full-screen tile id above 0 means one tile is maximised. It is re-expanded so the
            // new size applies to it instead of the grid.
            if (m_TileCenter.nFullScreenTileID > 0)
            {
                m_TileCenter.SetFullScreen(true, m_TileCenter.nFullScreenTileID, 0);
            }
        }
        #endregion

        /// <summary>
        /// Holds the display with the same arguments OnResize uses, and only once both the tile
        /// center and the graphics wrapper exist.
        /// </summary>
        public void HoldXScreenDisplay()
        {
            if (m_TileCenter != null && m_DxGraphics != null)
            {
                m_DxGraphics.HoldDisplay(true, true);
            }
        }

        /// <summary>
        /// Forwards the playback active flag to the selected tile. A null or non-Tile selection is
        /// ignored.
        /// </summary>
        public void SetSelecteTilePlaybackActivate(bool bActivate)
        {
            BaseTile basetile = GetSelectedTile();
            if (basetile == null)
                return;

            if (basetile.GetType() == typeof(Tile))
            {
                ((Tile)basetile).SetTilePlayBackActive(bActivate);
            }
        }

        #region Live Playback
        /// <summary>
        /// Switches the selected tile from live to playback. It bails out, clearing bWaitPlayback,
        /// when there is no status, no media has been received yet, or the tile is already on
        /// STREAM_3RD.
        /// </summary>
        private void ActivateLivePlayback()
        {
            TileStatus status = null;
            Tile tile = GetSelectedTile() as Tile;
            if (tile == null)
                return;

            status = tile.Status;
            if (status == null)
            {
                tile.bWaitPlayback = false;
                return;
            }

            if (!status.m_bMediaRecved || status.m_nStreamType == STREAM_TYPE.STREAM_3RD)
            {
                tile.bWaitPlayback = false;
                return;
            }

            // On map screens the tile is forced to be located and visible at the default map size,
            // so the playback picture is shown on the map.
            if (Params.nScreenMode == SCREEN_MODE.MAP || Params.nScreenMode == SCREEN_MODE.GIS_MAP)
            {
                tile.bLocated = true;
                tile.bVisible = true;
                tile.fTileSizeRatio = (float)INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
            }

            // Only the authority request happens here, through PLAYBACK_ON. bWaitPlayback stays as
            // it was on this path.
            Req_TilePlayBackControl(tile, PLAYBACK_CONTROL.PLAYBACK_ON);
        }

        /// <summary>
        /// Leaves playback for the selected tile. A tile already on STREAM_2ND, or one without
        /// status, only has bWaitPlayback cleared.
        /// </summary>
        private void DeActivateLivePlayback()
        {
            Tile tile = GetSelectedTile() as Tile;
            if (tile == null)
                return;

            TileStatus status = GetSelectedTileStatus();
            if (status == null || status.m_nStreamType == STREAM_TYPE.STREAM_2ND)
            {
                tile.bWaitPlayback = false;
                return;
            }

            if (Params.nScreenMode == SCREEN_MODE.MAP || Params.nScreenMode == SCREEN_MODE.GIS_MAP)
            {
                tile.bLocated = true;
                tile.bVisible = true;
                tile.fTileSizeRatio = (float)INI_VALUE.TILE_DEFAULT_SIZE_ON_MAP;
            }

            // The media is closed here; nothing in this method reopens it. bWaitPlayback is
            // cleared afterward on this path too.
            Req_MediaClose(tile, true, false, false, true);
            tile.bWaitPlayback = false;
        }

        /// <summary>
        /// Seeks the selected tile one calendar day earlier or later than its current recorded
        /// date. It acts only when media is open and a recorded time exists (wYear 0 means none).
        /// </summary>
        private void SeekOneDayBeforeOrAfter(bool bBefore)
        {
            TileStatus status = GetSelectedTileStatus();
            BaseTile basetile = GetSelectedTile();
            if (status != null && basetile != null && status.m_bMediaOpen)
            {
                SYSTEM_TIME curTime = ((Tile)basetile).tRecTime;
                if (curTime.wYear == 0)
                    return;

                // Only year, month and day are filled in; the other fields keep the values new
                // SYSTEM_TIME() gives them.
                SYSTEM_TIME seekTime = new SYSTEM_TIME();
                seekTime.wYear = curTime.wYear;

                if (bBefore)
                {
                    if (curTime.wDay != 1)
                    {
                        seekTime.wMonth = curTime.wMonth;
                        seekTime.wDay = Convert.ToByte(curTime.wDay - 1);
                    }
                    else
                    {
                        // Rolls back across month and year boundaries. For example, 1 January of
                        // year Y becomes December of Y-1, and the day becomes that month's last
                        // day as reported by CommUtil.GetMonthDays. On 1 March the result is the
                        // last day of February for that year.
                        if (curTime.wMonth == 1)
                        {
                            seekTime.wMonth = Convert.ToByte(12);
                            seekTime.wYear--;
                        }
                        else
                        {
                            seekTime.wMonth = Convert.ToByte(curTime.wMonth - 1);
                        }

                        int nDays = CommUtil.GetMonthDays((int)seekTime.wYear, (int)seekTime.wMonth);
                        seekTime.wDay = Convert.ToByte(nDays);
                    }
                }
                else
                {
                    // Rolls forward once the next day would pass the month length. For example, 31
                    // December of year Y becomes 1 January of Y+1, and the 30th of a 30-day month
                    // becomes the 1st of the next month.
                    int nDays = CommUtil.GetMonthDays((int)curTime.wYear, (int)curTime.wMonth);
                    if (curTime.wDay + 1 > nDays)
                    {
                        if (curTime.wMonth == 12)
                        {
                            seekTime.wMonth = Convert.ToByte(1);
                            seekTime.wYear++;
                        }
                        else
                        {
                            seekTime.wMonth = Convert.ToByte(curTime.wMonth + 1);
                        }
                        seekTime.wDay = Convert.ToByte(1);
                    }
                    else
                    {
                        seekTime.wMonth = curTime.wMonth;
                        seekTime.wDay = Convert.ToByte(curTime.wDay + 1);
                    }
                }

                // The seek is sent at speed 1.
                Req_MediaControl((Tile)basetile, MEDIA_CONTROL.SEEK, 1, seekTime, -1, null, false, true);
            }
        }

        /// <summary>
        /// Central dispatcher for playback commands on one tile. Authority is requested on entry
        /// and released on exit, except for the matrix viewer and video wall types. Play, stop and
        /// speed changes are turned into Req_MediaControl calls.
        /// </summary>
        private void Req_TilePlayBackControl(Tile tile, PLAYBACK_CONTROL nCtrl)
        {
            switch (nCtrl)
            {
                case PLAYBACK_CONTROL.PLAYBACK_ON:
                    if (m_nViewerType != MAN_TYPE.MATRIX_VIEWER && m_nViewerType != MAN_TYPE.VIDEO_WALL)
                        Req_Authority(tile, true);
                    break;

                case PLAYBACK_CONTROL.PLAYBACK_OFF:
                case PLAYBACK_CONTROL.PLAYBACK_EXIT:
                    if (m_nViewerType != MAN_TYPE.MATRIX_VIEWER && m_nViewerType != MAN_TYPE.VIDEO_WALL)
                        Req_Authority(tile, false);

                    // PLAYBACK_OFF and PLAYBACK_EXIT both release authority and deactivate
                    // playback. Only OFF reopens the live STREAM_2ND with the tile's current
                    // profile, so EXIT leaves the tile without a stream.
                    tile.SetTilePlayBackActive(false);

                    if (nCtrl == PLAYBACK_CONTROL.PLAYBACK_OFF)
                    {
                        Req_MediaOpen(tile, tile.Status.m_DeviceUuid, tile.Status.m_CamUuid, STREAM_TYPE.STREAM_2ND, SYSTEM_TIME.Now, "", 0, false, tile.Status.m_nCurProfile);
                    }
                    break;

                case PLAYBACK_CONTROL.PLAY:
                    // A repeated PLAY while already playing forward sends nothing.
                    if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        break;

                    // From reverse play the direction is kept and the request is re-sent with the
                    // current speed. From any other state the command becomes PLAY, and the speed
                    // is set through SetTilePlayBackSpeed before sending.
                    if (tile.Status.m_nPbCtrl != MEDIA_CONTROL.REVERSE_PLAY)
                    {
                        tile.Status.m_nPbCtrl = MEDIA_CONTROL.PLAY;
                        SetTilePlayBackSpeed(tile, PLAYBACK_CONTROL.PLAY);
                    }
                    Req_MediaControl(tile, tile.Status.m_nPbCtrl, tile.Status.m_nPbSpeed, tile.tRecTime, -1, null, false, true);
                    break;

                case PLAYBACK_CONTROL.STOP:
                    tile.Status.m_nPbCtrl = MEDIA_CONTROL.STOP;
                    Req_MediaControl(tile, MEDIA_CONTROL.STOP, 0, SYSTEM_TIME.Now, -1, null, false, true);
                    break;

                // FAST and SLOW always update the stored speed, but the request is re-sent only
                // while playing forward. Otherwise the new speed takes effect on the next PLAY.
                case PLAYBACK_CONTROL.FAST:
                    SetTilePlayBackSpeed(tile, PLAYBACK_CONTROL.FAST);
                    if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        Req_MediaControl(tile, tile.Status.m_nPbCtrl, tile.Status.m_nPbSpeed, tile.tRecTime, -1, null, false, true);
                    break;

                case PLAYBACK_CONTROL.SLOW:
                    SetTilePlayBackSpeed(tile, PLAYBACK_CONTROL.SLOW);
                    if (tile.Status.m_nPbCtrl == MEDIA_CONTROL.PLAY)
                        Req_MediaControl(tile, tile.Status.m_nPbCtrl, tile.Status.m_nPbSpeed, tile.tRecTime, -1, null, false, true);
                    break;
            }
        }
        #endregion
    }
}
