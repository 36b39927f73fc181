/*
 * Handles the tile context-menu commands for this screen and dispatches request replies to its
 * tiles. Each menu handler reads the tile selected in m_TileCenter. Most handlers act only when
 * that tile's runtime type is exactly Tile. A handler either toggles a property on the tile
 * itself, or fills a MenuEventArgs and raises m_NotifyMenuFunction so a subscriber carries the
 * command out. OnResponse switches on a reply's m_nCommand and passes the data on to tile status,
 * the map and minimap tiles, m_TimeSynchronizer or m_PanoramaViewMediator.
 * SetVideoProfileMenuActivate rebuilds the profile drop-down and first moves itself onto the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CommonMessageForms;
using CommonCustomControlLib;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;

using PanoramaView;

using XTile;
using LannoRia;


using TimeSynchronize;
using System.Threading;

namespace XScreenCtrl
{
    public partial class XScreen : UserControl
    {
        /// <summary>
        /// Raises m_NotifyMenuFunction with m_bPrint set, so printing is left to the subscriber.
        /// The exact-type test GetType() != typeof(Tile) rejects every other BaseTile kind,
        /// including subclasses of Tile. With no subscriber the click does nothing.
        /// </summary>
        private void Menu_Print_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null)
                return;
            if (selectedTile.GetType() != typeof(Tile))
                return;

            if (m_NotifyMenuFunction == null)
                return;

            MenuEventArgs argEvt = new MenuEventArgs();
            argEvt.m_nScreenID = this.m_nScreenID;
            argEvt.m_nTileID = selectedTile.nTileID;
            argEvt.m_nCamUID = selectedTile.Status.m_CamUuid;
            argEvt.m_bPrint = true;
            m_NotifyMenuFunction(this, argEvt);
        }

        /// <summary>
        /// Same pattern as the print handler, with m_bRecord set in the event arguments instead of
        /// m_bPrint.
        /// </summary>
        private void Menu_Record_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            if (m_NotifyMenuFunction == null)
                return;

            MenuEventArgs argEvt = new MenuEventArgs();
            argEvt.m_nScreenID = this.m_nScreenID;
            argEvt.m_nTileID = selectedTile.nTileID;
            argEvt.m_nCamUID = selectedTile.Status.m_CamUuid;
            argEvt.m_bRecord = true;
            m_NotifyMenuFunction(this, argEvt);
        }

        /// <summary>
        /// Reads the tile's current Status.m_bRecord and passes its opposite to
        /// SetDeviceRecord_SelectedTile. No menu event is raised here.
        /// </summary>
        private void Menu_DeviceRecord_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            SetDeviceRecord_SelectedTile(!((Tile)selectedTile).Status.m_bRecord);
        }

        /// <summary>
        /// Toggles the speaker by handing the inverse of the tile's bSpeaker to
        /// SetSpeaker_SelectedTile.
        /// </summary>
        private void Menu_Speaker_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            SetSpeaker_SelectedTile(! ((Tile)selectedTile).bSpeaker);
        }

        /// <summary>
        /// Toggles the microphone by handing the inverse of the tile's bMic to SetMic_SelectedTile.
        /// </summary>
        private void Menu_Mic_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            SetMic_SelectedTile(!((Tile)selectedTile).bMic);
        }

        /// <summary>
        /// Raises the instant-player event and also sends the time to start from in m_tRecTime,
        /// taken from the tile's tRecTime.
        /// </summary>
        private void Menu_InstantPlayer_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            if (m_NotifyMenuFunction == null)
                return;

            MenuEventArgs argEvt = new MenuEventArgs();
            argEvt.m_nScreenID = this.m_nScreenID;
            argEvt.m_nTileID = selectedTile.nTileID;
            argEvt.m_nCamUID = selectedTile.Status.m_CamUuid;
            argEvt.m_bInstantPlayer = true;

            DateTime dtDateTime;
            SYSTEM_TIME tTime = ((Tile)selectedTile).tRecTime;

            // The recorded time counts as unset when any date field is zero or when hour, minute
            // and second are all zero. So a recording stamped exactly at midnight also falls back
            // to the current clock.
            if (tTime.wYear == 0 || tTime.wMonth == 0 || tTime.wDay == 0 ||
                (tTime.wHour == 0 && tTime.wMinute == 0 && tTime.wSecond == 0))
            {
                // Uses the local clock truncated to whole seconds, because the constructor
                // receives no millisecond part.
                dtDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 
                    DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }
            else
            {
                // The DateTime constructor throws ArgumentOutOfRangeException for impossible
                // fields, for example a month of 13 or a day past the month's end.
                dtDateTime = new DateTime(
                    (int)tTime.wYear, (int)tTime.wMonth, (int)tTime.wDay,
                    (int)tTime.wHour, (int)tTime.wMinute, (int)tTime.wSecond);
            }

            argEvt.m_tRecTime = dtDateTime;
            m_NotifyMenuFunction(this, argEvt);
        }

        /// <summary>
        /// Flips bKeepAspectRatio. Unlike the other handlers, this one accepts any BaseTile, not
        /// only an exact Tile.
        /// </summary>
        private void Menu_AspectRatio_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile != null)
            {
                selectedTile.bKeepAspectRatio = !selectedTile.bKeepAspectRatio;
            }
        }

        /// <summary>
        /// Toggles real-size display through SetDigitalZoom with both flags true to turn it on and
        /// both false to turn it off. It then reports the selected tile's status so listeners see
        /// the change.
        /// </summary>
        private void Menu_RealSize_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();

            // Only a ref argument for SetDigitalZoom; the value written back into it is not read
            // afterwards.
            float fDZoom = 0f;

            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            Tile tile = (Tile)selectedTile;
            
            if (tile.bRealSize)
            {
                tile.SetDigitalZoom(false, false, ref fDZoom);
            }
            else
            {
                tile.SetDigitalZoom(true, true, ref fDZoom);
            }

            NotifySelectedTileStatus(selectedTile, false);
        }

        /// <summary>
        /// Sends an EVENT_ALARM_RESET request whose only data item is the recorder that owns the
        /// tile's device. It acts only when the channel that m_DataCenter returns for nDeviceUID is
        /// exactly a Recorder.
        /// </summary>
        private void Menu_DeviceAlarmReset_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile != null && selectedTile.GetType() == typeof(Tile))
            {
                object channel = m_DataCenter.GetChannel(((Tile)selectedTile).nDeviceUID);
                if (channel != null && channel.GetType() == typeof(Recorder))
                {
                    Recorder recorder = (Recorder)channel;
                    RequestObj reqObj = new RequestObj(REQ_TYPE.EVENT_ALARM_RESET);
                    reqObj.m_lstData.Add(recorder);

                    // The request goes through RequestEx, and its return value is not checked
                    // before the tile's event status is reset locally.
                    RequestEx(ref reqObj);

                    selectedTile.ResetEventStatus();
                }
            }
        }

        /// <summary>
        /// Flips the deinterlacing flag on the selected tile.
        /// </summary>
        private void Menu_Deinterlacing_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            XTile.Tile tile = (XTile.Tile)selectedTile;
            tile.bDeinterlacing = !tile.bDeinterlacing;
        }

        
        /// <summary>
        /// Flips the image-flip flag on the selected tile.
        /// </summary>
        private void Menu_Flip_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            XTile.Tile tile = (XTile.Tile)selectedTile;
            tile.bFlip = !tile.bFlip;
        }

        /// <summary>
        /// Raises the properties event for the selected tile. For archive streams it also passes
        /// the tile's PbReader, so the subscriber can read properties from the archive.
        /// </summary>
        private void Menu_Properties_Click(object sender, EventArgs e)
        {

            BaseTile selectedTile = m_TileCenter.GetSelectedTile();

            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            if (m_NotifyMenuFunction == null)
                return;

            MenuEventArgs argEvt = new MenuEventArgs();
            argEvt.m_nScreenID = this.m_nScreenID;
            argEvt.m_nTileID = selectedTile.nTileID;
            argEvt.m_nCamUID = selectedTile.Status.m_CamUuid;
            argEvt.m_bProperites = true;

            // archive인 경우.
            if (((Tile)selectedTile).nStreamType == STREAM_TYPE.ARCHIVE)
            {
                argEvt.m_PbReader = ((Tile)selectedTile).PbReader;
            }

            m_NotifyMenuFunction(this, argEvt);
        }

		/// <summary>
		/// Sets the tile to three times the base map tile size and keeps it on screen. Left and top
		/// are clamped first, then right and bottom, so the right and bottom clamps win. Example:
		/// screen 1920 wide, base width 320, X 1200. The width becomes 960, and 1200 + 960 = 2160
		/// exceeds 1920, so X becomes 1920 - 960 - 1 = 959.
		/// </summary>
		private void Menu_3X_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            Rectangle tileRect = selectedTile.TileRect;
            ((Tile)selectedTile).fTileSizeRatio = 3.0f;
            tileRect.Width = m_TileCenter.BaseSizeTileInMap.Width * 3;
            tileRect.Height = m_TileCenter.BaseSizeTileInMap.Height * 3;
            // Any X below 2, negative values included, is moved to 1. Any Y below 1 is moved to 0.
            if (tileRect.X < 2)
            {
                tileRect.X = 1;
            }
            if (tileRect.Y < 1)
            {
                tileRect.Y = 0;
            }
            if (tileRect.X + tileRect.Width > m_TileCenter.ScreenSize.Width)
            {
                tileRect.X = m_TileCenter.ScreenSize.Width - tileRect.Width - 1;
            }
            if (tileRect.Y + tileRect.Height > m_TileCenter.ScreenSize.Height)
            {
                tileRect.Y = m_TileCenter.ScreenSize.Height - tileRect.Height - 1;
            }

            // The adjusted rectangle is applied together with the screen size. Then the map tile,
            // if there is one, is flagged through bChanged.
            selectedTile.SetTileRect(tileRect, m_TileCenter.ScreenSize);

            MapTile mapTile = m_TileCenter.GetMapTile();
            if (mapTile != null)
            {
                mapTile.bChanged = true;
            }
        }

        /// <summary>
        /// Same placement logic as the 3X handler, with ratio 2. Example: base 320x240 becomes a
        /// 640x480 rectangle, clamped into the screen the same way.
        /// </summary>
        private void Menu_2X_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            Rectangle tileRect = selectedTile.TileRect;
            ((Tile)selectedTile).fTileSizeRatio = 2.0f;
            tileRect.Width = m_TileCenter.BaseSizeTileInMap.Width * 2;
            tileRect.Height = m_TileCenter.BaseSizeTileInMap.Height * 2;
            if (tileRect.X < 2)
            {
                tileRect.X = 1;
            }
            if (tileRect.Y < 1)
            {
                tileRect.Y = 0;
            }
            if (tileRect.X + tileRect.Width > m_TileCenter.ScreenSize.Width)
            {
                tileRect.X = m_TileCenter.ScreenSize.Width - tileRect.Width - 1;
            }
            if (tileRect.Y + tileRect.Height > m_TileCenter.ScreenSize.Height)
            {
                tileRect.Y = m_TileCenter.ScreenSize.Height - tileRect.Height - 1;
            }

            selectedTile.SetTileRect(tileRect, m_TileCenter.ScreenSize);

            MapTile mapTile = m_TileCenter.GetMapTile();
            if (mapTile != null)
            {
                mapTile.bChanged = true;
            }
        }

        /// <summary>
        /// Same placement logic as the 3X handler, with ratio 1, so the tile returns to the base
        /// map tile size.
        /// </summary>
        private void Menu_1X_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            Rectangle tileRect = selectedTile.TileRect;
            ((Tile)selectedTile).fTileSizeRatio = 1.0f;
            tileRect.Width = m_TileCenter.BaseSizeTileInMap.Width;
            tileRect.Height = m_TileCenter.BaseSizeTileInMap.Height;
            if (tileRect.X < 2)
            {
                tileRect.X = 1;
            }
            if (tileRect.Y < 1)
            {
                tileRect.Y = 0;
            }
            if (tileRect.X + tileRect.Width > m_TileCenter.ScreenSize.Width)
            {
                tileRect.X = m_TileCenter.ScreenSize.Width - tileRect.Width - 1;
            }
            if (tileRect.Y + tileRect.Height > m_TileCenter.ScreenSize.Height)
            {
                tileRect.Y = m_TileCenter.ScreenSize.Height - tileRect.Height - 1;
            }

            selectedTile.SetTileRect(tileRect, m_TileCenter.ScreenSize);

            MapTile mapTile = m_TileCenter.GetMapTile();
            if (mapTile != null)
            {
                mapTile.bChanged = true;
            }
        }

        /// <summary>
        /// Toggles defog on the selected tile and keeps the m_Menu_Defog check mark equal to the
        /// new state.
        /// </summary>
        private void Menu_Defog_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            Tile tile = (Tile)selectedTile;
            if (tile.EnableDefog)
            {
                m_Menu_Defog.Checked = false;
                tile.EnableDefog = false;
            }
            else
            {
                m_Menu_Defog.Checked = true;
                tile.EnableDefog = true;
            }
        }

        /// <summary>
        /// The m_Menu_DefogAll check mark holds the state of this all-tiles toggle, not the state
        /// of any single tile. When unchecked, defog is turned on for every exact Tile whose media
        /// is open. When checked, it is turned off for those tiles. Tiles without open media are
        /// skipped, and the check mark flips either way.
        /// </summary>
        private void Menu_DefogAll_Click(object sender, EventArgs e)
        {
            List<BaseTile> lstTiles = m_TileCenter.GetTileList(); 
            if(!m_Menu_DefogAll.Checked) // check
            {
                for(int i = 0; i < lstTiles.Count; i++)
                {   
                    BaseTile selectedTile = lstTiles[i];
                    if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                        continue;

                    Tile tile = (Tile)selectedTile;
                    if (tile.Status.m_bMediaOpen && !tile.EnableDefog)
                    {
                        tile.EnableDefog = true;
                    }                    
                }
                m_Menu_DefogAll.Checked = true;
            }
            else
            {
                for(int i = 0; i < lstTiles.Count; i++)
                {   
                    BaseTile selectedTile = lstTiles[i];
                    if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                        continue;
                    
                    Tile tile = (Tile)selectedTile;
                    if (tile.Status.m_bMediaOpen && tile.EnableDefog)
                    {
                        tile.EnableDefog = false;
                    }                    
                }
                m_Menu_DefogAll.Checked = false;
            }
        }

        /// <summary>
        /// Toggles the stabilizer on the selected tile and keeps the m_Menu_Stabilizer check mark
        /// equal to the new state.
        /// </summary>
        private void Menu_Stabilizer_Click(object sender, EventArgs e)
        {
            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                return;

            Tile tile = (Tile)selectedTile;
            if (tile.EnableStabilizer)
            {
                m_Menu_Stabilizer.Checked = false;
                tile.EnableStabilizer = false;
            }
            else
            {
                m_Menu_Stabilizer.Checked = true;
                tile.EnableStabilizer = true;
            }
        }

        /// <summary>
        /// Works like the defog-all handler but for the stabilizer. Only tiles with
        /// Status.m_bMediaOpen are changed, and m_Menu_StabilizerAll records which way the last
        /// click went.
        /// </summary>
        private void Menu_StabilizerAll_Click(object sender, EventArgs e)
        {
            List<BaseTile> lstTiles = m_TileCenter.GetTileList(); 
            if(!m_Menu_StabilizerAll.Checked) // check
            {
                for(int i = 0; i < lstTiles.Count; i++)
                {   
                    BaseTile selectedTile = lstTiles[i];
                    if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                        continue;

                    Tile tile = (Tile)selectedTile;
                    if (tile.Status.m_bMediaOpen && !tile.EnableStabilizer)
                    {
                        tile.EnableStabilizer = true;
                    }                    
                }
                m_Menu_StabilizerAll.Checked = true;
            }
            else
            {
                for(int i = 0; i < lstTiles.Count; i++)
                {   
                    BaseTile selectedTile = lstTiles[i];
                    if (selectedTile == null || selectedTile.GetType() != typeof(Tile))
                        continue;
                    
                    Tile tile = (Tile)selectedTile;
                    if (tile.Status.m_bMediaOpen && tile.EnableStabilizer)
                    {
                        tile.EnableStabilizer = false;
                    }                    
                }
                m_Menu_StabilizerAll.Checked = false;
            }
        }

        /// <summary>
        /// Passes the request to the RequestEx subscriber and returns its result. Returns 0 when
        /// nothing is subscribed.
        /// </summary>
        int Request(ref RequestObj ReqObj)
        {
            if (RequestEx != null)
                return RequestEx(ref ReqObj);
            else
                return 0;
        }

        /// <summary>
        /// Routes a reply by its m_nCommand. MEDIA_OPEN, MEDIA_TALK and IVRULE_INFO return their
        /// handler's result. Every other command falls through to return 0.
        /// </summary>
        public int OnResponse(RequestObj ResObj)
        {
            // Declared here so the fisheye branch of PTZ_HOME_SETUP can store the lock it entered
            // and release that same object in its finally block.
            object fdewarpResultLock = null;

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.MEDIA_OPEN:
                    // The tile-side open result is computed before the panorama mediator sees the
                    // reply, and that result is the one returned.
                    int nRes = Res_MediaOpen(ResObj);
                    m_PanoramaViewMediator.OnResponse(ResObj);
                    return nRes;
                case REQ_TYPE.MEDIA_CLOSE:
                    // Expects the first data item to be a MediaReq and removes the synchronizer
                    // timeline for its Uuid.
                    m_TimeSynchronizer.RemoveTimeline(((MediaReq)ResObj.m_lstData[0]).Uuid);
                    break;
                case REQ_TYPE.MEDIA_CONTROL:
                    // Playback-control replies go only to the time synchronizer.
                    m_TimeSynchronizer.OnResponse(ResObj);
                    break;
                case REQ_TYPE.MEDIA_TALK:
                    return Res_MediaTalk(ResObj);
                case REQ_TYPE.IVRULE_INFO:
                    return Res_IVRuleInfo(ResObj);
                case REQ_TYPE.EVENT:
                    // A screen without a map tile passes the reply on to the minimap only.
                    MapTile mapTile = m_TileCenter.GetMapTile();
                    if (mapTile != null)
                        mapTile.OnResponse(ResObj);
                    // The minimap receives the event only when bRenderMiniMap is set and a minimap
                    // tile exists.
                    if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                        m_TileCenter.MiniMapTile.OnResponse(ResObj);
                    break; 
                // 단일화면에서 xview에서 카메라를 삭제한 경우 맵타일을 갱신해준다.
                case REQ_TYPE.SETTING:
                    // For a delete, the map and minimap updates run between HoldDisplay(true,
                    // false) and ResumeDisplay. Here the minimap is not gated on bRenderMiniMap.
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.DEL)
                    {
                        this.m_DxGraphics.HoldDisplay(true, false);
                        MapTile mapTileToDelete = m_TileCenter.GetMapTile();
                        if (mapTileToDelete != null)
                            mapTileToDelete.OnResponse(ResObj);
                        if (m_TileCenter.MiniMapTile != null)
                            m_TileCenter.MiniMapTile.OnResponse(ResObj);
                        this.m_DxGraphics.ResumeDisplay();
                    }

                    // single 화면에서 이벤트 발생시 X, XView client만 camera로 jump할 수 있도록.
                    for (int i = 0; i < ResObj.m_lstData.Count; i++)
                    {
                        // This loop runs for every SETTING reply, not only deletes. A SystemInfo
                        // item copies the single-screen event and media-close flags and the
                        // map-icon settings. A ManagementServer item triggers Evt_EventTable.
                        if (ResObj.m_lstData[i].GetType() == typeof(SystemInfo))
                        {
                            this.m_bEventSingleScreenAllCamera = ((SystemInfo)ResObj.m_lstData[i]).m_bEventSingleScreenAllCamera;
                            m_TileCenter.bFullScreenMediaClose = ((SystemInfo)ResObj.m_lstData[i]).m_bMediaCloseInSingle;

                            m_TileCenter.SetIV_LinkMap_MoveMapIcon_Status((SystemInfo)ResObj.m_lstData[i]);
                        }
                        else if (ResObj.m_lstData[i].GetType() == typeof(ManagementServer))
                        {
                            Evt_EventTable();
                        }
                    }
                    
                    break;

                case REQ_TYPE.SETTING_LOAD:

                    // For each Camera in the reply, the tile currently showing that camera's Uuid,
                    // if any, gets fresh capability, name, PTZ and lens fields. Its dewarp-related
                    // state is then reset according to the camera's sub-type flags.
                    foreach (BaseObj baseObj in ResObj.m_lstData)
                    {
                        if (baseObj is Camera)
                        {
                            Tile tileToLoad = m_TileCenter.GetTileWithCamUID(((Camera)baseObj).Uuid);
                            if (tileToLoad != null)
                            {
                                // 카메라의 Capability 갱신
                                tileToLoad.Status.m_nUnitCapV2 = ((Camera)baseObj).Capability;
                                tileToLoad.Status.m_nPtzCapV2 = ((Camera)baseObj).m_nPtzCap;

                                tileToLoad.Status.m_strCamName = ((Camera)baseObj).Name;
                                tileToLoad.Status.m_strCamName2 = ((Camera)baseObj).Name2;
                                tileToLoad.Status.m_strCamNameExt = ((Camera)baseObj).PeerAddress;
                                tileToLoad.Status.m_nChannelSubType = ((Camera)baseObj).ChannelSubType;
                                tileToLoad.Status.m_nPtzInstType = ((Camera)baseObj).m_nInstType;
                                tileToLoad.Status.m_nLensType = ((Camera)baseObj).m_nLensType;
                                // Sub-types are bit flags, so the test masks CAMERA_IMMERVISION
                                // out of ChannelSubType. A camera can match both this branch and
                                // the fisheye branch below.
                                if ((((Camera)baseObj).ChannelSubType & CHANNEL_SUB_TYPE.CAMERA_IMMERVISION) == CHANNEL_SUB_TYPE.CAMERA_IMMERVISION)
                                {
                                    // 새로 로드된 camera가 immervision인 경우 setting load가 중복될 수 있으므로 여기서 매번 reset해줌.
                                    float fZoomRatio = 0.0f;
                                    tileToLoad.SetDigitalZoom(false, false, ref fZoomRatio);
                                    tileToLoad.bFlip = false;
                                    tileToLoad.Status.m_bIVRuleInfo = false;
                                    tileToLoad.m_bEnableIMV = true;		// 설정 로드시 활성화 상태로 초기화.

                                    //quad일때는 immervision 비활성화. not bySplitView
                                    tileToLoad.m_bEnableIMV = ((m_Params.nScreenType & SCREEN_TYPE.X_SPLIT_VIEW) != SCREEN_TYPE.X_SPLIT_VIEW) &&
                                        tileToLoad.m_bEnableIMV;

                                    // 새로 로드된 camera가 화각 보정 기능을 가진 경우 multi zoom도 reset 시켜줌.
                                    tileToLoad.bAreaZoom = false;
                                }
                                else
                                {
                                    tileToLoad.m_bEnableIMV = false;
                                    tileToLoad.bAreaZoom = false;
                                }

                                if ((((Camera)baseObj).ChannelSubType & CHANNEL_SUB_TYPE.CAMERA_FISHEYE) == CHANNEL_SUB_TYPE.CAMERA_FISHEYE)
                                {
                                    // 새로 로드된 camera가 fisheye인 경우 setting load가 중복될 수 있으므로 여기서 매번 reset해줌.
                                    float fZoomRatio = 0.0f;
                                    // Fisheye reset: digital zoom, flip, IV rule info and area
                                    // zoom are cleared. Fisheye dewarping is enabled unless the
                                    // screen has the X_SPLIT_VIEW flag.
                                    tileToLoad.SetDigitalZoom(false, false, ref fZoomRatio);
                                    tileToLoad.bFlip = false;
                                    tileToLoad.Status.m_bIVRuleInfo = false;
                                    tileToLoad.bEnableFisheye = (m_Params.nScreenType & SCREEN_TYPE.X_SPLIT_VIEW) == SCREEN_TYPE.X_SPLIT_VIEW ? false : true;
                                    tileToLoad.bAreaZoom = false;
                                }
                                // -> fisheye 에서 fisheye가 아닌 카메라로 변경된 경우.
                                else if ((tileToLoad.Status.m_nChannelSubType & CHANNEL_SUB_TYPE.CAMERA_FISHEYE) == CHANNEL_SUB_TYPE.CAMERA_FISHEYE &&
                                    (((Camera)baseObj).ChannelSubType & CHANNEL_SUB_TYPE.CAMERA_FISHEYE) != CHANNEL_SUB_TYPE.CAMERA_FISHEYE)
                                {
                                    // fisheye 관련 event클래스 제거
                                    tileToLoad.bEnableFisheye = false;
                                    tileToLoad.bAreaZoom = false;
                                }
                                else
                                {
                                    tileToLoad.bEnableFisheye = false;
                                    tileToLoad.bAreaZoom = false;
                                }

                                // 변경된 타일이지만, unit status가 갱신되니 같이 갱신해줌. 
                                tileToLoad.Status.m_nChannelSubType = ((Camera)baseObj).ChannelSubType;                                
                                tileToLoad.Status.m_nPtzInstType = ((Camera)baseObj).m_nInstType;
                                tileToLoad.Status.m_nLensType = ((Camera)baseObj).m_nLensType;
                            }
                        }
                    }

                    // The whole reply goes to the panorama mediator after all matching tiles have
                    // been updated.
                    m_PanoramaViewMediator.OnResponse(ResObj);

                    break;

                case REQ_TYPE.PTZ_HOME_SETUP:
                    // Nothing happens when the reply has no data.
                    if (ResObj.m_lstData == null || ResObj.m_lstData.Count <= 0)
                        break;

                    PtzCtrl ptz = (PtzCtrl)ResObj.m_lstData[0];
                    Tile tile = m_TileCenter.GetTileWithCamUID(ptz.Uuid);

                    // Acts only on a reply for a shown camera whose first item is a PTZ_SPECIFIC
                    // WORK_PRESET command for preset index 0, i.e. the home position.
                    if (tile == null || tile.GetType() != typeof(Tile) ||
						ptz.m_nCommand != PTZ_COMMAND.PTZ_SPECIFIC ||
						ptz.m_nAction != PTZ_ACTION.WORK_PRESET ||
						ptz.m_lstItem.Count <= 0 ||
						ptz.m_lstItem[0].m_nIndex != 0)
                        break;

                    if ((tile.Status.m_nChannelSubType & CHANNEL_SUB_TYPE.CAMERA_IMMERVISION) == CHANNEL_SUB_TYPE.CAMERA_IMMERVISION)
					{
                        // For ImmerVision cameras, the home pan, tilt and zoom go to the IMV
                        // filter, and the dewarp view mode is reset to 0.
                        tile.m_FilterMgr.m_ImmerVision.IMV_SetAutoHome(ptz.m_lstItem[0].m_fPan, ptz.m_lstItem[0].m_fTilt, ptz.m_lstItem[0].m_fZoom);
						tile.Status.m_nDewarpViewMode = 0u;
					}
                    else if ((tile.Status.m_nChannelSubType & CHANNEL_SUB_TYPE.CAMERA_FISHEYE) == CHANNEL_SUB_TYPE.CAMERA_FISHEYE)
                    {
                        bool fdewarpResultLock_taken = false;
                        try
                        {
                            // The fisheye home is set while holding m_FilterInBufLock, so it
                            // cannot interleave with other code that locks the same object. The
                            // ref flag ensures Exit is called only if Enter actually took the
                            // lock.
                            System.Threading.Monitor.Enter(fdewarpResultLock = tile.m_FilterMgr.m_FilterInBufLock, ref fdewarpResultLock_taken);
                            tile.m_FilterMgr.m_Fisheye.SetAutoHome(ptz.m_lstItem[0].m_fPan, ptz.m_lstItem[0].m_fTilt, ptz.m_lstItem[0].m_fZoom);
                        }
                        finally
                        {
                            if (fdewarpResultLock_taken)
                                System.Threading.Monitor.Exit(fdewarpResultLock);
                        }
                    }

                    break;

                case REQ_TYPE.LOGIN:
                    // Playback login: only a DX_UCD viewer reacts, and only to a PLAYBACK login
                    // reply addressed to this screen.
                    if (m_nViewerType == MAN_TYPE.DX_UCD && ResObj.m_nScreenID == m_nScreenID &&
                        ResObj.m_nSubCommand == SUB_REQ_TYPE.PLAYBACK)
                    {
                        if (ResObj.m_nResCode == RES_CODE.NONE || ResObj.m_nResCode == RES_CODE.ALREADY_LOGGED_IN)
                        {
                            // m_nNodeID in the reply identifies the tile that asked for playback.
                            BaseTile tileToPlayback = m_TileCenter.GetTile((uint)ResObj.m_nNodeID);

                            if (tileToPlayback != null && tileToPlayback.GetType() == typeof(Tile))
                            {
                                // playback을 위해 실행되어 있는 실시간을 종료한다.
                                Req_MediaClose((Tile)tileToPlayback, true, false, false, false);

                                // Blocks the thread delivering this reply for one second between
                                // closing live media and opening playback.
                                System.Threading.Thread.Sleep(1000);

                                // The playback start is moved back by the configured pre-time, but
                                // by at least 30 seconds. Example: pre-time 10 gives -10 > -30, so
                                // the start is 30 s earlier. Pre-time 60 gives -60, so the start
                                // is 60 s earlier.
                                int nPlayPreTime = -m_DataCenter.SysInfo.m_nSeqPlayPreTime;
                                SYSTEM_TIME tRecordTime = ((Tile)tileToPlayback).tRecTime;
                                SYSTEM_TIME tModifiedRecordTime = tRecordTime.AddSeconds(nPlayPreTime > -30 ? -30 : nPlayPreTime);

                                // 로그인 성공 후 바로 playback을 실행한다.
                                Req_MediaOpen((Tile)tileToPlayback,
                                    tileToPlayback.Status.m_DeviceUuid, tileToPlayback.Status.m_CamUuid, STREAM_TYPE.PLAYBACK,
                                    tModifiedRecordTime, "", -1, false, 0, 0);
                            }
                        }
                        else
                        {
                            // On a failed login, the tile stops waiting for playback and a
                            // permission warning is shown.
                            BaseTile tileToPlayback = m_TileCenter.GetTile((uint)ResObj.m_nNodeID);
                            if (tileToPlayback != null && tileToPlayback.GetType() == typeof(Tile))
                            {
                                ((Tile)tileToPlayback).bWaitPlayback = false;
                            }
                            // login fail
                            MessageBoxSingleton(Language.GetInstance().GetText("IDS_CMS_WARNING"),
                                Language.GetInstance().GetText("IDS_CMS_NONE_PERMISSION"),
                                "ERR_AUTHO_FAILED");
                        }
                    }
                    // For a DX_MONITOR viewer, any failure code for this screen marks the
                    // currently selected tile, not the node-ID tile, as lacking rights.
                    if ((m_nViewerType == MAN_TYPE.DX_MONITOR) 
                        && ResObj.m_nScreenID == m_nScreenID && ResObj.m_nResCode != RES_CODE.NONE
                        && ResObj.m_nResCode != RES_CODE.ALREADY_LOGGED_IN)
                    {
                        BaseTile sel = m_TileCenter.GetSelectedTile();
                        if (sel != null && sel.GetType() == typeof(Tile))
                        {
                            ((Tile)sel).Status.m_bNoRight = true;
                        }
                    }
                    break;

                case REQ_TYPE.REQ_DEWARP_CAM_COMMAND:
                case REQ_TYPE.REQ_DEWARP_CAM_STATUS:
                case REQ_TYPE.REQ_DEWARP_CAM_PRESET:
                case REQ_TYPE.REQ_DEWARP_CAM_VIEW_MODE:
                case REQ_TYPE.REQ_DEWARP_CAM_SETTING:
                    // All five dewarp-camera reply types go to the panorama mediator when one
                    // exists.
                    if (m_PanoramaViewMediator != null)
                    {
                        m_PanoramaViewMediator.OnResponse(ResObj);
                    }

                    break;

                // Placing default before later cases does not affect matching in a C# switch.
                default:
                    break;

                case REQ_TYPE.VIDEO_PROFILE_CHANGE:
                    // Only a VideoProfile reply for this screen is handled. The else pairs with
                    // the inner if, so an m_nParam of 1 updates profile info and any other value
                    // rebuilds the menu.
                    if (ResObj.m_lstData.Count > 0 &&
                        ResObj.m_lstData[0].GetType() == typeof(VideoProfile) &&
                        nScreenID == ResObj.m_nScreenID)
                        if (ResObj.m_nParam == 1)
                        {
                            SetProfileInfo((VideoProfile)ResObj.m_lstData[0]);
                        }
                        else
                            SetVideoProfileMenuActivate((VideoProfile)ResObj.m_lstData[0]);

                    break;

                case REQ_TYPE.REQ_CAMDEFOG:
                    // Defog replies from the camera go to Res_CamDefog. The result is ignored and
                    // 0 is returned.
                    Res_CamDefog(ResObj);
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds the video-profile drop-down from a VideoProfile reply. When called off the UI
        /// thread, it runs itself synchronously through Invoke and returns.
        /// </summary>
        public void SetVideoProfileMenuActivate(VideoProfile videoprofile)
        {
            if (InvokeRequired)
            {
                del_SetVideoProfileMenuActivate del = 
                    new del_SetVideoProfileMenuActivate(SetVideoProfileMenuActivate);
                Invoke(del, new object[] { videoprofile });
                return;
            }
            int i;
            // Labels are reset first so the suffixes appended below do not pile up across calls.
            // Item 0 is the auto-select entry and item i is "Profile i".
            for (i = 0; i < m_Menu_Video_Profile.DropDownItems.Count; i++)
            {
                if (i == 0)
                    m_Menu_Video_Profile.DropDownItems[i].Text = Language.GetInstance().GetText("IDS_CMS_PROFILE_AUTO_SELECT");
                else
                    m_Menu_Video_Profile.DropDownItems[i].Text = Language.GetInstance().GetText("IDS_CMS_PROFILE") + " " + i.ToString();
            }

            BaseTile selectedTile = m_TileCenter.GetSelectedTile();
            // Per-profile entries are updated only for an exact Tile whose m_nProfileHigh is
            // positive.
            if (selectedTile != null && selectedTile.GetType() == typeof(Tile) && selectedTile.Status.m_nProfileHigh > 0)
            {
                for (int j = 0; j < videoprofile.m_lstProfile.Count; j++)
                {
                    // Profile j maps to menu item j + 1, so the menu needs at least one more item
                    // than the reply has profiles. Profiles flagged PROFILE_MULTIVIEW_SUPPORT
                    // leave their items unchanged.
                    if ((videoprofile.m_lstProfile[j].Capability & ENTITY_CAPABILITY.PROFILE_MULTIVIEW_SUPPORT) != ENTITY_CAPABILITY.PROFILE_MULTIVIEW_SUPPORT)
                    {
                        // m_nCurProfile is 1-based like the item index. The current profile's item
                        // is not enabled here, so it keeps its earlier Enabled state.
                        if (selectedTile.Status.m_nCurProfile != j + 1)
                        {
                            m_Menu_Video_Profile.DropDownItems[j + 1].Enabled = true;
                        }
                        m_Menu_Video_Profile.DropDownItems[j + 1].Visible = true;

                        // cameraviewmode가 PTZ도 아니고 PANORAMA도 아니고 NORMAL도 아니면 Dewarp Profile로 표기한다.
                        if(videoprofile.m_lstProfile[j].m_nCameraViewMode != CAMERA_VIEW_MODE.PTZ &&
                                videoprofile.m_lstProfile[j].m_nCameraViewMode != CAMERA_VIEW_MODE.PANORAMA &&
                                videoprofile.m_lstProfile[j].m_nCameraViewMode != CAMERA_VIEW_MODE.AUTOPANORAMA &&
                                videoprofile.m_lstProfile[j].m_nCameraViewMode != CAMERA_VIEW_MODE.NORMAL)
                        {
                            // Any view mode other than PTZ, PANORAMA, AUTOPANORAMA or NORMAL gets
                            // the ":DWARP" suffix. Suffixes are appended in a fixed order, for
                            // example "Profile 2:DWARP:CROP:DPTZ".
                            m_Menu_Video_Profile.DropDownItems[j + 1].Text =
                              m_Menu_Video_Profile.DropDownItems[j + 1].Text + ":DWARP";
                        }                                                    

                        // 프로파일에 CROP이 정의되어 있으면 "CROP"을 표시한다.
                        if (videoprofile.m_lstProfile[j].m_VideoGetInfo.m_lstCodecInfo.Count > 0)
                        {
                            // Only the first codec entry's crop mode decides the ":CROP" suffix.
                            if (videoprofile.m_lstProfile[j].m_VideoGetInfo.m_lstCodecInfo[0].m_nCropMode > 0)
                            {
                                m_Menu_Video_Profile.DropDownItems[j + 1].Text =
                                  m_Menu_Video_Profile.DropDownItems[j + 1].Text + ":CROP";
                            }
                        }
                        else
                        {
                            // An empty codec list is logged and the profile gets no ":CROP"
                            // suffix.
                            LogLib.LogManager.OutputDebugString(LogLib.DEBUG_LEVEL.ERROR,
                                this, "[ERROR] XScreen - Codec Info is empty in Profile.");
                        }

                        // DPTZ의 capability가 있으면 "DPTZ"을 표시한다.
                        // 프로비전 확인
                        if ((videoprofile.m_lstProfile[j].Capability & ENTITY_CAPABILITY.PROFILE_DIGITAL_PTZ_SUPPORT) == ENTITY_CAPABILITY.PROFILE_DIGITAL_PTZ_SUPPORT)
                        {
                            // ":DPTZ" is added when the profile has the digital-PTZ capability
                            // bit.
                            m_Menu_Video_Profile.DropDownItems[j + 1].Text =
                              m_Menu_Video_Profile.DropDownItems[j + 1].Text + ":DPTZ";
                        }
                    }
                }
            }

            //익스프레스 모드에서 프로파일메뉴가 Disabled 된다.2011.04.26 =====
            if ((m_Params.nScreenType & SCREEN_TYPE.XPRESS_MODE) == SCREEN_TYPE.XPRESS_MODE)
            {
                // In Xpress mode, the auto-select item is enabled only when the tile's profile is
                // saved. Otherwise the current profile's item is enabled, indexed directly by
                // m_nCurProfile.
                m_Menu_Video_Profile.DropDownItems[0].Visible = true;
                m_Menu_Video_Profile.DropDownItems[0].Enabled = selectedTile.Status.m_bSaveProfile;
                //가진 프로파일이 1개일 경우 설정저장 클릭후 반영이 되지 않는 오류 수정
                if (!selectedTile.Status.m_bSaveProfile)
                {
                    m_Menu_Video_Profile.DropDownItems[(int)selectedTile.Status.m_nCurProfile].Enabled = true;
                }
            }
            //====================================================================
            m_Menu_Video_Profile.Invalidate();
        }
    }
}
