/*
 * Handles events pushed from the server for an XScreen. It routes each event to the tiles it
 * concerns, found by camera uuid, media id or device uuid, and also to the map tile and the
 * mini-map tile. It copies changed camera, recorder and system settings into tile state. It
 * rebuilds the event colour table and sends PTZ occupy and release requests. All of this works
 * through shared state: m_TileCenter for tiles, m_DataCenter for channels and the event table,
 * m_Params for screen type and mode, and m_DxGraphics for colours and display hold. External and
 * alarm events can also make a tile full screen, or open the event camera into a fixed tile
 * through SetEventSingleMonitor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LannoRia;
using XTile;
using LogLib;

using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Channels.Entities;
using CommonLib.Control;
using CommonCustomControlLib;
using CommonMessageForms;
using LOG_TYPE = CommonLib.LOG_TYPE;

namespace XScreenCtrl
{
    public partial class XScreen : UserControl
    {
        #region REQ PTZAuthority 
        /// <summary>
        /// Builds a CONTROL request whose only data item is a PtzAuthority for the tile's camera.
        /// The sub-command is OCCUPY_PTZ when GetAutho is true and RELEASE_PTZ otherwise. The
        /// request is sent with RequestEx and its result is returned. It returns 0 without sending
        /// anything if the PTZ authority setting is off, PTZ is disabled on this screen, the tile
        /// has no camera uuid, or the camera reports no PTZ capability.
        /// </summary>
        private int Req_PTZAuthority(XTile.BaseTile tile, bool GetAutho, bool IsAuto = false)
        {
            if (INI_VALUE.PTZ_AUTHOLIZE == false)
            {
                return 0;
            }
            // On a PTZ-type screen only automatic requests go through; a call with IsAuto false
            // returns 0 here, before any other check.
            if (m_Params.nScreenType == SCREEN_TYPE.PTZ)
            {
                if (IsAuto == false)
                {
                    return 0;
                }
            }
            if (m_bEnablePTZ == false)
            {
                return 0;
            }

            // An empty camera uuid means the tile shows no video, so there is no camera to ask the
            // server about.
            if (tile.Status.m_CamUuid == Guid.Empty)
            {
                LogManager.OutputDebugString(LOG_LEVEL_TYPE.INFO, this, "[Live REQ] Request PTZAuthority Err: no Video or no Cam UID");
                return 0;
            }
            if (tile.Status.m_nPtzCapV2 == PTZ_CAP_TYPE.NONE)
            {
                LogManager.OutputDebugString(LOG_LEVEL_TYPE.INFO, this, "[Live REQ] Request PTZAuthority Err: not support PTZ");
                return 0;
            }
            RequestObj Req = new RequestObj();
            PtzAuthority cmd = new PtzAuthority();
            cmd.Uuid = tile.Status.m_CamUuid;
            Req.m_lstData.Add(cmd);
            Req.m_nCommand = REQ_TYPE.CONTROL;
            if (GetAutho)
            {
                Req.m_nSubCommand = SUB_REQ_TYPE.OCCUPY_PTZ;
                LogManager.OutputDebugString(LOG_LEVEL_TYPE.INFO, this, "[Live REQ] GET PTZAuthority CamUID: " + tile.Status.m_CamUuid.ToString());
            }
            else
            {
                Req.m_nSubCommand = SUB_REQ_TYPE.RELEASE_PTZ;
                // For a release, the status record is looked up by camera uuid through the tile
                // center. Its authority flag is cleared before the request is sent, so the tile
                // stops showing ownership without waiting for a reply. If no record is found, no
                // release request is sent at all.
                TileStatus Status = m_TileCenter.GetTileStatus(tile.Status.m_CamUuid);
                if (Status == null)
                {
                    return 0;
                }
                Status.m_bPTZautho = false;
                LogManager.OutputDebugString(LOG_LEVEL_TYPE.INFO, this, "[Live REQ] REL PTZAuthority CamUID: " + tile.Status.m_CamUuid.ToString());
            }
            return RequestEx(ref Req);
        }
        #endregion

        #region EVENT UpdateObject
        /// <summary>
        /// Walks every object in the event. SystemInfo, UserGroup, Recorder, ManagementServer and
        /// Layout are matched on their exact runtime type, while Camera uses "is", so a subclass of
        /// Camera is handled too. After the loop, a language-change sub-command reloads texts.
        /// Every update event is then forwarded to the map tile and, when shown, the mini-map tile.
        /// </summary>
        public void Evt_UpdateObject(EventObj EvtObj)
        {
            foreach (BaseObj obj in EvtObj.m_lstData)
            {
                if (obj.GetType() == typeof(SystemInfo))
                {
                    // System-wide display settings go to SetParam in this exact argument order.
                    // The event-single-all-camera option and the media-close-in-single flag are
                    // then stored for later event handling.
                    SetParam(((SystemInfo)obj).m_nDisplayOSD,
                        ((SystemInfo)obj).m_nDateFormat,
                        ((SystemInfo)obj).m_nTimeFormat,
                        ((SystemInfo)obj).m_bViewCamName2,
                        ((SystemInfo)obj).m_bKeepAspectRatio,
                        ((SystemInfo)obj).m_nEventSingleMode,
                        ((SystemInfo)obj).m_nUseLowVideoUID,
                        ((SystemInfo)obj).m_nFullDecChannel,
                        ((SystemInfo)obj).m_nDeblockingChannel,
                        ((SystemInfo)obj).m_nBufferingSec,
                        ((SystemInfo)obj).m_bUseDigitSignature);
                    m_bEventSingleScreenAllCamera = ((SystemInfo)obj).m_bEventSingleScreenAllCamera;
                    m_TileCenter.bFullScreenMediaClose = ((SystemInfo)obj).m_bMediaCloseInSingle;
                    m_TileCenter.SetIV_LinkMap_MoveMapIcon_Status((SystemInfo)obj);
                    // Called with no tile and no camera after a system-wide change, unlike the
                    // per-camera call further down.
                    AutoProfileChange(null, null);
                }
                else if (obj.GetType() == typeof(UserGroup))
                {
                    SetUserCapToTiles((UserGroup)obj);
                }
                else if (obj is Camera)
                {
                    // A camera update only affects a tile that is currently showing that camera
                    // uuid; if none is, the camera data is dropped.
                    Tile tile = m_TileCenter.GetTileWithCamUID(((Camera)obj).Uuid);
                    if (tile != null)
                    {
                        tile.Status.m_nUnitCapV2 = ((Camera)obj).Capability;
                        tile.Status.m_nPtzCapV2 = ((Camera)obj).m_nPtzCap;
                        tile.Status.m_strCamName = ((Camera)obj).Name;
                        tile.Status.m_strCamName2 = ((Camera)obj).Name2;
                        tile.Status.m_strCamNameExt = ((Camera)obj).PeerAddress;

                        // An IMV channel resets digital zoom, flip, the IV rule overlay and area
                        // zoom. IMV is then enabled unless bit 32 is set in the screen type.
                        // Example: with screen type 32 the result is (32 & 32) != 32, which is
                        // false, so m_bEnableIMV ends false.
                        if ((((Camera)obj).ChannelSubType & CHANNEL_SUB_TYPE.IMV) == CHANNEL_SUB_TYPE.IMV)
                        {
                            float fZoom = 0;
                            tile.SetDigitalZoom(false, false, ref fZoom);
                            tile.bFlip = false;
                            tile.Status.m_bIVRuleInfo = false;
                            tile.m_bEnableIMV = true;
                            tile.m_bEnableIMV = ((int)m_Params.nScreenType & 32) != 32 && tile.m_bEnableIMV;
                            tile.bAreaZoom = false;
                        }
                        else if ((tile.Status.m_nChannelSubType & CHANNEL_SUB_TYPE.IMV) == CHANNEL_SUB_TYPE.IMV
                            && (((Camera)obj).ChannelSubType & CHANNEL_SUB_TYPE.IMV) != CHANNEL_SUB_TYPE.IMV)
                        {
                            // Reached when the tile's stored sub type still has IMV but the new
                            // camera data does not. This uses the old sub type, which is only
                            // overwritten after these checks.
                            tile.m_bEnableIMV = false;
                            tile.bAreaZoom = false;
                        }

                        if ((((Camera)obj).ChannelSubType & CHANNEL_SUB_TYPE.FISHEYE) == CHANNEL_SUB_TYPE.FISHEYE)
                        {
                            float fZoom = 0;
                            tile.SetDigitalZoom(false, false, ref fZoom);
                            tile.bFlip = false;
                            tile.Status.m_bIVRuleInfo = false;
                            // Fisheye is enabled only when the screen type has neither bit 32 nor
                            // bit 8. Example: screen type 8 gives false, and type 0 gives true.
                            bool bEnableFisheye = (((int)m_Params.nScreenType & 32) == 32) ? false :
                                (((int)m_Params.nScreenType & 8) == 8) ? false : true;
                            // Dewarp state is only touched when the enable flag actually changes,
                            // so repeated updates with the same state keep whatever dewarp setting
                            // the tile already has.
                            if (tile.bEnableFisheye != bEnableFisheye)
                            {
                                if (bEnableFisheye == true)
                                {
                                    // When fisheye turns on, dewarp starts on only for the three
                                    // view modes listed; every other mode starts with dewarp off.
                                    if (tile.Status.m_nCameraViewMode == CAMERA_VIEW_MODE.BACK_CHUM
                                        || tile.Status.m_nCameraViewMode == CAMERA_VIEW_MODE.CEILING_CHUM
                                        || tile.Status.m_nCameraViewMode == CAMERA_VIEW_MODE.ONE_CHUM)
                                    {
                                        tile.Status.m_bFishEyeDewarpOn = true;
                                    }
                                    else
                                    {
                                        tile.Status.m_bFishEyeDewarpOn = false;
                                    }
                                }
                                else
                                {
                                    tile.Status.m_bFishEyeDewarpOn = false;
                                }
                                tile.bEnableFisheye = bEnableFisheye;
                            }
                            tile.bAreaZoom = false;
                        }
                        else if ((tile.Status.m_nChannelSubType & CHANNEL_SUB_TYPE.FISHEYE) == CHANNEL_SUB_TYPE.FISHEYE
                            && (((Camera)obj).ChannelSubType & CHANNEL_SUB_TYPE.FISHEYE) != CHANNEL_SUB_TYPE.FISHEYE)
                        {
                            // Same as the IMV case above: the tile had fisheye by its old sub
                            // type, and the new data drops it.
                            tile.bEnableFisheye = false;
                            tile.bAreaZoom = false;
                        }
                        // With camera audio off, an active speaker or mic is switched off through
                        // SetSpeaker and SetMic.
                        if (((Camera)obj).m_bAudioOn == false)
                        {
                            if (tile.bSpeaker)
                            {
                                SetSpeaker(tile, false);
                            }
                            if (tile.bMic)
                            {
                                SetMic(tile, false);
                            }
                        }

                        // The sub type is stored only after the IMV and fisheye comparisons above,
                        // because those compare the new value against the previous one.
                        tile.Status.m_nChannelSubType = ((Camera)obj).ChannelSubType;
                        tile.Status.m_nPtzInstType = ((Camera)obj).m_nInstType;
                        tile.Status.m_nLensType = ((Camera)obj).m_nLensType;

                        // A recording tile is shown as connected only while its parent recorder
                        // is online and enabled, and takes the recorder's disable flag, because
                        // playback comes from the recorder and not from the camera; if the
                        // recorder is not found, the flags are left unchanged.
                        if (tile.nStreamType == STREAM_TYPE.RECORDING)
                        {
                            // Recording tiles take their connect and disable state from the parent
                            // recorder, looked up by the camera's ParentUuid. A missing parent, or
                            // a parent that is not exactly a Recorder, leaves both flags
                            // unchanged.
                            BaseUnit baseunit = m_DataCenter.GetChannel(((Camera)obj).ParentUuid);
                            if (baseunit != null && baseunit.GetType() == typeof(Recorder))
                            {
                                tile.bConnect = (((Recorder)baseunit).Status & ENTITY_STATUS.CONNECT) == ENTITY_STATUS.CONNECT
                                    && ((Recorder)baseunit).Disable == false;
                                tile.bDisable = ((Recorder)baseunit).Disable;
                            }
                        }
                        else
                        {
                            // Non-recording tiles use the camera's own CONNECT bit and Disable
                            // flag.
                            tile.bConnect = (((Camera)obj).Status & ENTITY_STATUS.CONNECT) == ENTITY_STATUS.CONNECT;
                            tile.bDisable = ((Camera)obj).Disable;
                        }

                        if (tile.nStreamType == STREAM_TYPE.LIVE)
                        {
                            // Camera-off and covert start from the capability bits. The camera's
                            // own flags are then combined into them below.
                            tile.bCameraOff = (((Camera)obj).Capability & ENTITY_CAPABILITY.VIDEO_SHUT) == ENTITY_CAPABILITY.VIDEO_SHUT;
                            tile.bCovert = (((Camera)obj).Capability & ENTITY_CAPABILITY.COVERT) == ENTITY_CAPABILITY.COVERT;
                            if (((Camera)obj).m_bCovert)
                            {
                                // The camera's covert flag is only applied to users without
                                // LIVE_COVERT. A user who has that capability sees covert cleared,
                                // even if the capability bit set it.
                                if (((int)tile.nUserCap & (int)USER_CAP.LIVE_COVERT) != (int)USER_CAP.LIVE_COVERT) // ignore 처리
                                {
                                    tile.bCovert = ((Camera)obj).m_bCovert || tile.bCovert;
                                }
                                else
                                {
                                    tile.bCovert = false;
                                }
                            }
                            // The tile shows camera-off if the camera reports video off or the
                            // VIDEO_SHUT capability bit is set.
                            tile.bCameraOff = (!((Camera)obj).m_bVideoOn) || tile.bCameraOff;
                            if (((Camera)obj).m_bAudioOn == false)
                            {
                                // With audio off, INTERCOM and RECV_AV are removed from the tile's
                                // copy of the capabilities taken from the camera above. Later
                                // audio checks on the tile then treat them as absent.
                                tile.Status.m_nUnitCapV2 &= ~(ENTITY_CAPABILITY.INTERCOM | ENTITY_CAPABILITY.RECV_AV);
                            }

                            // This only sets the video loss flag; an update without the VIDEOLOSS
                            // bit leaves bVideoLoss as it was.
                            if ((((Camera)obj).Status & ENTITY_STATUS.VIDEOLOSS) == ENTITY_STATUS.VIDEOLOSS)
                            {
                                tile.bVideoLoss = true;
                            }
                            tile.bDeviceRecord = (((Camera)obj).Status & ENTITY_STATUS.DEVS_RECORD) == ENTITY_STATUS.DEVS_RECORD;

                            // Without INTERCOM, any running listen request is stopped through
                            // Req_MediaListen. The speaker flag is cleared directly rather than
                            // through SetSpeaker.
                            if ((((Camera)obj).Capability & ENTITY_CAPABILITY.INTERCOM) != ENTITY_CAPABILITY.INTERCOM)
                            {
                                if (tile.bAudioReq)
                                {
                                    tile.bAudioReq = false;
                                    Req_MediaListen(tile, false);
                                }
                                if (tile.bSpeaker)
                                {
                                    tile.bSpeaker = false;
                                }
                            }

                            // Without RECV_AV the mic flag is cleared directly.
                            if ((((Camera)obj).Capability & ENTITY_CAPABILITY.RECV_AV) != ENTITY_CAPABILITY.RECV_AV)
                            {
                                if (tile.bMic)
                                {
                                    tile.bMic = false;
                                }
                            }

                            // Without MEDIAOUT the tile is marked as not receiving media.
                            if ((((Camera)obj).Capability & ENTITY_CAPABILITY.MEDIAOUT) != ENTITY_CAPABILITY.MEDIAOUT)
                            {
                                tile.bMediaRecved = false;
                            }
                        }
                        else if (tile.nStreamType == STREAM_TYPE.RECORDING)
                        {
                            // For recording tiles, covert comes from COVERT_PLAYBACK or the
                            // camera's covert flag. A user with SEARCH_COVERT sees it cleared
                            // whenever the camera's flag is set.
                            tile.bCovert = (((Camera)obj).Capability & ENTITY_CAPABILITY.COVERT_PLAYBACK) == ENTITY_CAPABILITY.COVERT_PLAYBACK;
                            tile.bCovert = ((Camera)obj).m_bCovert || tile.bCovert;
                            if (((Camera)obj).m_bCovert)
                            {
                                if (((int)tile.nUserCap & (int)USER_CAP.SEARCH_COVERT) != (int)USER_CAP.SEARCH_COVERT) // ignore 처리
                                {
                                    tile.bCovert = ((Camera)obj).m_bCovert || tile.bCovert;
                                }
                                else
                                {
                                    tile.bCovert = false;
                                }
                            }
                            // Recording tiles never show camera-off, because playback does not
                            // depend on the live video state.
                            tile.bCameraOff = false;
                            if (((Camera)obj).m_bAudioOn == false)
                            {
                                tile.Status.m_nUnitCapV2 &= ~(ENTITY_CAPABILITY.INTERCOM | ENTITY_CAPABILITY.RECV_AV);
                            }

                            // If the camera loses RECORDING_SEARCH, the tile's playback media is
                            // closed.
                            if ((((Camera)obj).Capability & ENTITY_CAPABILITY.RECORDING_SEARCH) != ENTITY_CAPABILITY.RECORDING_SEARCH)
                            {
                                Req_MediaClose(tile);
                            }
                        }
                        // The selected tile's status is re-sent only when both this screen and the
                        // tile are selected.
                        if (m_bSelected)
                        {
                            if (tile.bSelected)
                            {
                                NotifySelectedTileStatus(tile, false);
                            }
                        }

                        AutoProfileChange(tile, (Camera)obj);
                    }
                }
                else if (obj.GetType() == typeof(Recorder))
                {
                    // Recorder updates copy the disable flag onto every Tile (exact type) whose
                    // nDeviceUID equals the recorder uuid. Other tile types are skipped. The list
                    // instance from GetTileList is used as the lock, so other code locking the
                    // same list is held off during the loop.
                    List<BaseTile> lstTiles = m_TileCenter.GetTileList();
                    lock (lstTiles)
                    {
                        for (int i = 0; i < lstTiles.Count; i++)
                        {
                            if (lstTiles[i].GetType() == typeof(Tile))
                            {
                                if (((Tile)lstTiles[i]).nDeviceUID == ((Recorder)obj).Uuid)
                                {
                                    ((Tile)lstTiles[i]).Status.m_bDisable = ((Recorder)obj).Disable;
                                }
                            }
                        }
                    }
                }
                else if (obj.GetType() == typeof(ManagementServer))
                {
                    // [2013.03.29] Event 타입 변경시 색상 적용 안되던 현상 수정
                    Evt_EventTable();
                }
                else if (obj.GetType() == typeof(Layout))
                {
                    // A changed layout only matters if the mini-map is currently showing it.
                    Evt_UpdateMiniMap(((Layout)obj).Uuid);
                }
            }
            // The language change is applied once after all data objects have been processed.
            if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.NOTIFY_LANGUAGE_CHANGE)
            {
                InitLanguage();
                Init_XMapLanguage();
            }
            {
                // The map tile and the mini-map get every update event, whatever its data, after
                // the per-object handling above.
                MapTile tile = m_TileCenter.GetMapTile();
                if (tile != null)
                {
                    tile.OnEvent(EvtObj);
                }
                if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                {
                    m_TileCenter.MiniMapTile.OnEvent(EvtObj);
                }
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the mini-map by turning it off and then on with the same layout, but only if it
        /// currently shows the changed layout. The display is held around this and resumed
        /// afterwards, whether or not a rebuild took place.
        /// </summary>
        private void Evt_UpdateMiniMap(Guid LayoutUID)
        {
            m_DxGraphics.HoldDisplay(true, false);
            if (bRenderMiniMap)
            {
                if (m_TileCenter.MiniMapTile.LayoutUID == LayoutUID)
                {
                    SetMiniMap(false, Guid.Empty);
                    SetMiniMap(true, LayoutUID);
                }
            }
            m_DxGraphics.ResumeDisplay();
        }

        #region EVENT AddObject
        /// <summary>
        /// Only device-insert and map-insert notifications are passed on, to the map tile and the
        /// mini-map; any other sub-command is ignored.
        /// </summary>
        public void Evt_AddObject(EventObj EvtObj)
        {
            if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.NOTIFY_INSERT_DEVICE || EvtObj.m_nSubCommand == SUB_EVENT_TYPE.NOTIFY_INSERT_MAP)
            {
                MapTile tile = m_TileCenter.GetMapTile();
                if (tile != null)
                {
                    tile.OnEvent(EvtObj);
                }
                if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                {
                    m_TileCenter.MiniMapTile.OnEvent(EvtObj);
                }
            }
        }
        #endregion

        #region EVENT DeleteObject
        /// <summary>
        /// For the same two sub-commands, media is first closed on every tile fed by a deleted
        /// recorder. The event is then forwarded to the map tile and the mini-map. Other
        /// sub-commands are ignored.
        /// </summary>
        public void Evt_DeleteObject(EventObj EvtObj)
        {
            if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.NOTIFY_INSERT_DEVICE || EvtObj.m_nSubCommand == SUB_EVENT_TYPE.NOTIFY_INSERT_MAP)
            {
                foreach (BaseObj obj in EvtObj.m_lstData)
                {
                    if (obj.GetType() == typeof(Recorder))
                    {
                        List<Tile> MediaTiles = m_TileCenter.GetTileWithDeviceUID(((Recorder)obj).Uuid);
                        foreach (Tile tile in MediaTiles)
                        {
                            Req_MediaClose(tile);
                        }
                    }
                }

                MapTile mapTile = m_TileCenter.GetMapTile();
                if (mapTile != null)
                {
                    mapTile.OnEvent(EvtObj);
                }
                if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                {
                    m_TileCenter.MiniMapTile.OnEvent(EvtObj);
                }
            }
        }
        #endregion

        #region EVENT External
        /// <summary>
        /// Does nothing when there are no tiles. In the three map modes the event goes to the maps,
        /// and the tile showing the event camera is marked. In other modes the event-single
        /// settings may first make that tile full screen, or open the camera into a fixed tile.
        /// </summary>
        public void Evt_External(EventObj EvtObj)
        {
            if (m_TileCenter.TileList.Count <= 0)
            {
                return;
            }
            BaseTile tile = null;
            if (m_Params.nScreenMode == SCREEN_MODE.MAP_ALL ||
                m_Params.nScreenMode == SCREEN_MODE.MAP_1_MEDIA ||
                m_Params.nScreenMode == SCREEN_MODE.MAP_MEDIA)
            {
                MapTile maptile = m_TileCenter.GetMapTile();
                if (maptile != null)
                {
                    maptile.OnEvent(EvtObj);
                }
                if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                {
                    m_TileCenter.MiniMapTile.OnEvent(EvtObj);
                }
                tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
                if (tile != null)
                {
                    // Only the first data item is examined. If it is a Log, the event table colour
                    // for its log type is applied, and the status is set to SET_BOX so the tile
                    // draws an event box. Evt_Confirm later resets this.
                    if (EvtObj.m_lstData[0].GetType() == typeof(Log))
                    {
                        Log log = (Log)EvtObj.m_lstData[0];
                        EventInfo info = m_DataCenter.EvtTable.Get(log.m_nType);
                        tile.Status.m_color_EventColor = info.m_Color;
                        tile.Status.m_nEventStatus = EVENT_TYPE.SET_BOX;
                    }
                }
            }
            else
            {
                tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
                // Only screen ID 1 reacts, and only when nEventSingleMode is above 0. That value
                // is passed on as the full-screen mode.
                if (m_Params.nEventSingleMode > 0 && m_nScreenID == 1)
                {
                    if (tile != null)
                    {
                        m_TileCenter.SetFullScreen(true, tile.nTileID, m_Params.nEventSingleMode);
                    }
                    else if (m_bEventSingleScreenAllCamera)
                    {
                        SetEventSingleMonitor(EvtObj);
                    }
                }
                // The tile was looked up before SetEventSingleMonitor ran. So when the camera was
                // opened there, no colour is set here; that tile gets the event through its own
                // OnEvent instead.
                if (tile != null)
                {
                    if (EvtObj.m_lstData[0].GetType() == typeof(Log))
                    {
                        Log log = (Log)EvtObj.m_lstData[0];
                        EventInfo info = m_DataCenter.EvtTable.Get(log.m_nType);
                        tile.Status.m_color_EventColor = info.m_Color;
                        tile.Status.m_nEventStatus = EVENT_TYPE.SET_BOX;
                    }
                }
            }
        }
        #endregion

        #region EVENT Media Status
        /// <summary>
        /// In map modes the event first goes to the first tile and to the mini-map. It is then
        /// routed by command: request results by camera uuid, status events by media id, and
        /// anything else by camera uuid to the tile's OnEvent.
        /// </summary>
        public void Evt_MediaEvent(EventObj EvtObj)
        {
            BaseTile tile = null;
            if (m_Params.nScreenMode == SCREEN_MODE.MAP_ALL ||
                m_Params.nScreenMode == SCREEN_MODE.MAP_1_MEDIA ||
                m_Params.nScreenMode == SCREEN_MODE.MAP_MEDIA)
            {
                // The first tile is read under the list lock. It only receives the event if its
                // exact type is MapTile.
                lock (m_TileCenter.TileList)
                {
                    tile = m_TileCenter.TileList[0];
                }
                if (tile.GetType() == typeof(MapTile))
                {
                    tile.OnEvent(EvtObj);
                }
                if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                {
                    m_TileCenter.MiniMapTile.OnEvent(EvtObj);
                }
            }
            // A media request result for a tile showing the camera either closes the tile's media
            // or, for the viewer type checked here, reopens the camera live from now when the
            // failed request was for playback.
            if (EvtObj.m_nCommand == EVENT_TYPE.MEDIA_REQUEST_RESULT)
            {
                Tile SelectedTile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
                tile = SelectedTile;
                if (SelectedTile != null)
                {
                    if (m_nViewerType == MAN_TYPE.NX700 &&
                        ((MediaReq)EvtObj.m_lstData[0]).m_nStreamType == STREAM_TYPE.PLAYBACK)
                    {
                        Req_MediaOpen(
                            (Tile)tile,
                            tile.Status.m_DeviceUuid,
                            tile.Status.m_CamUuid,
                            STREAM_TYPE.LIVE,
                            SYSTEM_TIME.Now,
                            "",
                            0,
                            false,
                            0,
                            0
                            );
                    }
                    else
                    {
                        SelectedTile.MediaClose();
                    }
                }
            }
            else if (EvtObj.m_nCommand == EVENT_TYPE.MEDIA_STATUS_EVENT)
            {
                // Status events carry a MediaCtrl and are matched by media id rather than camera
                // uuid; an event with no data is ignored.
                if (EvtObj.m_lstData.Count > 0)
                {
                    MediaCtrl info = (MediaCtrl)EvtObj.m_lstData[0];
                    Tile SelectedTile = m_TileCenter.GetTileWithMediaID(info.m_nMediaID);
                    tile = SelectedTile;
                    if (SelectedTile != null)
                    {
                        tile.OnEvent(EvtObj);
                    }
                }
            }
            else
            {
                Tile SelectedTile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
                tile = SelectedTile;
                if (SelectedTile != null)
                {
                    tile.OnEvent(EvtObj);
                }
            }
        }
        #endregion

        #region EVENT Alarm
        /// <summary>
        /// Routes alarms the same way as Evt_External, including full-screen and fixed-tile
        /// handling on screen 1. The difference is that the tile handles the alarm through its own
        /// OnEvent instead of having an event colour set here.
        /// </summary>
        public void Evt_Alarm(EventObj EvtObj)
        {
            if (m_TileCenter.TileList.Count <= 0)
            {
                return;
            }
            BaseTile tile = null;
            if (m_Params.nScreenMode == SCREEN_MODE.MAP_ALL ||
                m_Params.nScreenMode == SCREEN_MODE.MAP_1_MEDIA ||
                m_Params.nScreenMode == SCREEN_MODE.MAP_MEDIA)
            {
                MapTile maptile = m_TileCenter.GetMapTile();
                if (maptile != null)
                {
                    maptile.OnEvent(EvtObj);
                }
                if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                {
                    m_TileCenter.MiniMapTile.OnEvent(EvtObj);
                }
                tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
                if (tile != null)
                {
                    tile.OnEvent(EvtObj);
                }
            }
            else
            {
                tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
                if (m_Params.nEventSingleMode > 0 && m_nScreenID == 1)
                {
                    if (tile != null)
                    {
                        m_TileCenter.SetFullScreen(true, tile.nTileID, m_Params.nEventSingleMode);
                    }
                    else if (m_bEventSingleScreenAllCamera)
                    {
                        SetEventSingleMonitor(EvtObj);
                    }

                }
                if (tile != null)
                {
                    tile.OnEvent(EvtObj);
                }
            }
        }
        #endregion

        #region EVENT IVRuleInfo
        public void Evt_IVRuleInfo(EventObj EvtObj)
        {
            // IV rule info goes only to the tile showing the event camera; no map forwarding.
            Tile tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
            if (tile != null)
            {
                tile.OnEvent(EvtObj);
            }
        }

        public void Evt_DeviceRecord(EventObj EvtObj)
        {
            // Device record events are routed the same way, only to the tile showing the camera.
            Tile tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
            if (tile != null)
            {
                tile.OnEvent(EvtObj);
            }
        }
        #endregion

        #region EVENT Confirm
        /// <summary>
        /// The maps always get the confirm event. The tile showing the camera resets its event
        /// status, which clears the box set by external events.
        /// </summary>
        public void Evt_Confirm(EventObj EvtObj)
        {
            MapTile maptile = m_TileCenter.GetMapTile();
            if (maptile != null)
            {
                maptile.OnEvent(EvtObj);
            }
            if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
            {
                m_TileCenter.MiniMapTile.OnEvent(EvtObj);
            }
            Tile tile = m_TileCenter.GetTileWithCamUID(EvtObj.m_Uuid);
            if (tile != null)
            {
                tile.ResetEventStatus();
            }
        }
        #endregion

        #region EVENT EventTable
        /// <summary>
        /// Maps each event table entry to a colour on m_DxGraphics by the range its log type falls
        /// in. Each range is half-open, from its start up to the next range's start. Within a
        /// shared range the last entry in the list wins. Log types from the alarm-out range's upper
        /// bound up to EXTERNAL_START set no colour. A null or empty list returns early, and the
        /// redraw flags are left unset.
        /// </summary>
        public void Evt_EventTable()
        {
            List<EventInfo> lstEventInfo = m_DataCenter.EvtTable.GetList();
            if (lstEventInfo == null || lstEventInfo.Count == 0) return;
            foreach (EventInfo info in lstEventInfo)
            {
                if (info.m_nLogType >= LOG_TYPE.CALDAVIO_USER_START && info.m_nLogType < LOG_TYPE.CALDAVIO_SYSTEM_START)
                {
                    m_DxGraphics.m_color_CALDAVIOUser = info.m_Color;
                }
                else if (info.m_nLogType >= LOG_TYPE.CALDAVIO_SYSTEM_START && info.m_nLogType < LOG_TYPE.DEVICE_SYSTEM_START)
                {
                    m_DxGraphics.m_color_CALDAVIOSystem = info.m_Color;
                }
                else if (info.m_nLogType >= LOG_TYPE.DEVICE_SYSTEM_START && info.m_nLogType < LOG_TYPE.DEVICE_CAMERA_START)
                {
                    m_DxGraphics.m_color_DeviceSystem = info.m_Color;
                }
                else if (info.m_nLogType >= LOG_TYPE.DEVICE_CAMERA_START && info.m_nLogType < LOG_TYPE.DEVICE_SENSOR_START)
                {
                    // Inside the camera range, colours are per type. The listed video-analysis
                    // types all share one colour, and camera types with no case are ignored.
                    switch (info.m_nLogType)
                    {
                        case LOG_TYPE.CAMERA_MOTION_DETECT: m_DxGraphics.m_color_CameraMotionDetect = info.m_Color; break;
                        case LOG_TYPE.CAMERA_VIDEO_LOSS: m_DxGraphics.m_color_CameraVideoLoss = info.m_Color; break;
                        case LOG_TYPE.CAMERA_VIDEO_FOCUS:
                        case LOG_TYPE.CAMERA_VIDEO_DARK:
                        case LOG_TYPE.CAMERA_VIDEO_BRIGHT:
                        case LOG_TYPE.CAMERA_VIDEO_MOVE:
                        case LOG_TYPE.CAMERA_VIDEO_CHANGE:
                        case LOG_TYPE.CAMERA_VIDEO_GLARE_1:
                        case LOG_TYPE.CAMERA_VIDEO_GLARE_2:
                        case LOG_TYPE.CAMERA_VIDEO_OBJECT_1_ENTER:
                        case LOG_TYPE.CAMERA_VIDEO_OBJECT_1_EXIT:
                        case LOG_TYPE.CAMERA_VIDEO_OBJECT_2_ENTER:
                        case LOG_TYPE.CAMERA_VIDEO_OBJECT_2_EXIT:
                        case LOG_TYPE.CAMERA_VIDEO_CROWD_START: m_DxGraphics.m_color_CameraVideoAnalysis = info.m_Color; break;
                        case LOG_TYPE.CAMERA_AUDIO_DETECT: m_DxGraphics.m_color_CameraAudioDetect = info.m_Color; break;
                        case LOG_TYPE.CAMERA_VIDEO_DWELL: m_DxGraphics.m_color_VA_Dwell = info.m_Color; break;
                        case LOG_TYPE.CAMERA_VIDEO_OCCUPY: m_DxGraphics.m_color_VA_Occupy = info.m_Color; break;
                        case LOG_TYPE.CAMERA_VIDEO_FOG: m_DxGraphics.m_color_FogDetect= info.m_Color; break;
                        default: break;
                    }
                }
                else if (info.m_nLogType >= LOG_TYPE.DEVICE_SENSOR_START && info.m_nLogType < LOG_TYPE.DEVICE_INTRUSION_START)
                {
                    m_DxGraphics.m_color_DeviceSensor = info.m_Color;
                }
                else if (info.m_nLogType >= LOG_TYPE.DEVICE_INTRUSION_START && info.m_nLogType < LOG_TYPE.DEVICE_ALARM_OUT_START)
                {
                    m_DxGraphics.m_color_Intrusion_Detect = info.m_Color;
                }
                else if (info.m_nLogType >= LOG_TYPE.DEVICE_ALARM_OUT_START && info.m_nLogType < LOG_TYPE.DEVICE_CALDAVIO_START)
                {
                    m_DxGraphics.m_color_DeviceAlarmOut = info.m_Color;
                }
                else if (info.m_nLogType >= LOG_TYPE.EXTERNAL_START)
                {
                    m_DxGraphics.m_color_External = info.m_Color;
                }
            }
            // Both flags tell the renderer to pick up the new event and font colours on its next
            // pass.
            m_DxGraphics.m_bNeedUpdateEventColor = true;
            m_bNeedUpdateFontColor = true;
        }
        #endregion

        /// <summary>
        /// Uses tile 1 in single mode and tile 2 in any other mode. The event uuid must be a Camera
        /// channel and the tile must exist, otherwise nothing happens. If the tile shows another
        /// camera, its media is closed and the event camera is opened live through its parent
        /// device. The tile then gets the event and is made full screen.
        /// </summary>
        private void SetEventSingleMonitor(EventObj EvtObj)
        {
            uint nTileID = 1;
            if (this.nScreenMode != SCREEN_MODE.SINGLE) nTileID = 2;

            Tile tile = (Tile)m_TileCenter.GetTile(nTileID);
            BaseUnit unit = m_DataCenter.GetChannel(EvtObj.m_Uuid);

            if (tile != null && unit != null && unit is Camera)
            {
                // If the tile already shows this camera, its stream is kept and only the event and
                // the full-screen step apply.
                if (tile.nCamUID != EvtObj.m_Uuid)
                {
                    if (tile.bMediaOpen)
                    {
                        Req_MediaClose(tile);
                    }
                    // stream type of the tile is always LIVE
                    Req_MediaOpen(
                        tile,
                        ((Camera)unit).ParentUuid,
                        ((Camera)unit).Uuid,
                        STREAM_TYPE.LIVE,
                        SYSTEM_TIME.Now,
                        null,
                        -1,
                        false,
                        0,
                        0
                        );
                }
                tile.OnEvent(EvtObj);
                m_TileCenter.SetFullScreen(true, tile.nTileID, m_Params.nEventSingleMode);
            }
        }

        #region UI Event
        /// <summary>
        /// Marks the tile center's selected tile as selected again and re-sends its status; nothing
        /// happens if no tile is selected.
        /// </summary>
        public void SetSelectTilebyUpdateMutiMonitor()
        {
            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile != null)
            {
                tile.bSelected = true;
                NotifySelectedTileStatus(tile, false);
            }
        }
        #endregion

        #region STREAM SYNCH
        /// <summary>
        /// Passes the flush straight to the tile center for the given camera uuid.
        /// </summary>
        public void BufferFlush(Guid nCamUID, bool bKeepNoBuffering)
        {
            m_TileCenter.BufferFlush(nCamUID, bKeepNoBuffering);
        }
        #endregion
    }
}
