/*
 * Handles the media and event callbacks of the XScreen control. OnEvent takes events from the
 * common layer and passes each one, by type, to handlers, tiles, the map and mini-map tiles, or
 * the panorama mediator. Camera profile replies become crop and sensor settings on the matching
 * tile. Thread_VideoRender runs the Direct3D present/draw loop on its own thread, and when the
 * device is lost it calls CheckCooperativeLevel on the UI thread. m_bRenderThread gates both the
 * loop and OnEvent. Playback time, decoded frames and progress go out to subscribers, and log and
 * talk data are sent as requests through RequestEx.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using LogLib;
using DxLibDirect3D;
using XTile;
using LannoRia;
using System.IO;
using COMMON_RESULT = CommonLib.COMMON_RESULT;

namespace XScreenCtrl
{
    public partial class XScreen : UserControl
    {
        /// <summary>
        /// Uses only the first camera UUID of the profile. m_nCurProfile on the tile is a 1-based
        /// index into m_lstProfile, so the tile picks its own current profile from the list.
        /// </summary>
        public void SetProfileInfo(CommonLib.Control.VideoProfile videoprofile)
        {
            if (videoprofile.m_lstUuid.Count > 0)
            {
                XTile.BaseTile tile = m_TileCenter.GetTileWithCamUID(videoprofile.m_lstUuid[0]);

                // The exact-type check skips subclasses of XTile.Tile as well as other tile kinds.
                // A current profile of 0, or one larger than the list, leaves the tile unchanged.
                if (tile != null && tile.GetType() == typeof(XTile.Tile) &&
                    tile.Status.m_nCurProfile > 0 &&
                    tile.Status.m_nCurProfile <= videoprofile.m_lstProfile.Count)
                {
                    // Example: if m_nCurProfile is 2 and there are three profiles, this reads
                    // m_lstProfile[1].
                    CommonLib.Control.VideoProfileInfo ProfileInfo = videoprofile.m_lstProfile[(int)tile.Status.m_nCurProfile - 1];
                    SetProfileInfo((XTile.Tile)tile, ProfileInfo);
                }
            }
        }

        /// <summary>
        /// Takes the first codec entry of the profile and pushes its crop rectangle, sensor
        /// resolution, truncation flag, capability and camera view mode to the tile in one call.
        /// </summary>
        public void SetProfileInfo(XTile.Tile tile, CommonLib.Control.VideoProfileInfo videoProfileInfo)
        {
            if (0 < videoProfileInfo.m_VideoGetInfo.m_lstCodecInfo.Count)
            {
                CommonLib.Control.CodecInfo lstCodecInfo = videoProfileInfo.m_VideoGetInfo.m_lstCodecInfo[0];

                int nSrcX     = lstCodecInfo.m_nCropX;                      // the horizontal origin of one area
                int nSrcY     = lstCodecInfo.m_nCropY;                      // the vertical origin of one area
                int nSrcWidth = lstCodecInfo.m_nCropWidth;                  // the width of one area
                int nSrcHeight= lstCodecInfo.m_nCropHeight;                 // the height of one area
                int nSensorResolutionWidth = lstCodecInfo.m_nSensorResolutionWidth;
                int nSensorResolutionHeight = lstCodecInfo.m_nSensorResolutionHeight;
                bool bIsTruncated = false;
                // m_nResolutionValue is also 1-based. A value of 3 with three resolution entries
                // reads index 2, while 0 or 4 falls through to the error log.
                if (lstCodecInfo.m_nResolutionValue > 0 &&
                    0 < lstCodecInfo.m_lstResolutionInfo.Count && lstCodecInfo.m_nResolutionValue <= lstCodecInfo.m_lstResolutionInfo.Count)
                {
                    bIsTruncated = (lstCodecInfo.m_lstResolutionInfo[lstCodecInfo.m_nResolutionValue - 1].m_nIsTruncated == 0 ? false : true);
                }
                else
                {
                    // A bad resolution index is only logged. bIsTruncated stays false and the crop
                    // values are still applied below.
                    LogLib.LogManager.OutputDebugString(
                        (int)LOG_LEVEL.LOG_ERROR,
                        SUB_LOG_TYPE.LOG_TYPE_BIZ,
                        String.Format("[EXCEPTION] XScreen.SetProfileInfo - Profile with wrong resolution info. Count: {0}, Value: {1}",
                        lstCodecInfo.m_lstResolutionInfo.Count.ToString(), lstCodecInfo.m_nResolutionValue.ToString())
                        );
                }

                tile.SetProfileInfo(nSrcX, nSrcY, nSrcWidth, nSrcHeight,
                                    nSensorResolutionWidth, nSensorResolutionHeight, bIsTruncated, videoProfileInfo.Capability, videoProfileInfo.m_nCameraViewMode);
            }
            else
            {
                // With no codec info the tile is left as it was and nothing else happens.
                LogLib.LogManager.OutputDebugString((int)LOG_LEVEL.LOG_ERROR, SUB_LOG_TYPE.LOG_TYPE_BIZ, "Receive profile without codec info!!");
                return;
            }
        }

        /// <summary>
        /// Dispatches one event by m_nCommand and, for many types, by m_nSubCommand. Unlisted types
        /// are ignored.
        /// </summary>
        public int OnEvent(CommonLib.EventObj evtObj)
        {
            // While m_bRenderThread is false, every event is dropped but success is still
            // reported, so callers see no difference.
            if (!m_bRenderThread)
            {
                return (int)COMMON_RESULT.RESULT_SUCCEEDED;
            }

            CommonLib.EVENT_TYPE nType = evtObj.m_nCommand;

            switch (nType)
            {
                case CommonLib.EVENT_TYPE.EVENT_CONFIGURATION:
                    Init_XMapLanguage();
                    break;

                case CommonLib.EVENT_TYPE.EVENT_USER_LOGIN_INFO:
                    // Only objects whose exact type is User are read. If several appear, the last
                    // one's name and password are kept in m_strUserID and m_strPassword.
                    foreach (CommonLib.BaseObj baseObj in evtObj.m_lstData)
                    {
                        if (baseObj.GetType() == typeof(CommonLib.Channels.User))
                        {
                            CommonLib.Channels.User User = baseObj as CommonLib.Channels.User;

                            if (User != null)
                            {
                                m_strUserID = User.m_strUserName;
                                m_strPassword = User.m_strPassword;
                            }
                        }
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_UPDATE_OBJECT:
                    Evt_UpdateObject(evtObj);
                    m_PanoramaViewMediator.OnEvent(evtObj);
                    break;

                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_ADD_OBJECT:
                    Evt_AddObject(evtObj);
                    break;

                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_DELETE_OBJECT:
                    Evt_DeleteObject(evtObj);
                    m_PanoramaViewMediator.OnEvent(evtObj);
                    break;

                case CommonLib.EVENT_TYPE.EVENT_USER_LOGIN_NOTIFY_MASK: 
                    Evt_MaskInfo(evtObj); 
                    break;

                case CommonLib.EVENT_TYPE.EVENT_DEVICE_CONNECT:
                case CommonLib.EVENT_TYPE.EVENT_CAM_PROFILE:
                   
                    // A not-connected result code stops the whole connect/profile handling,
                    // including the map and mini-map forwarding.
                    if(evtObj.m_nResCode == CommonLib.RES_CODE.ERR_NOTCONNECT)
                        break;

                    // For profile events, mic/speaker and recording are switched off for the
                    // listed devices before the tile center sees the event.
                    if (evtObj.m_nCommand == CommonLib.EVENT_TYPE.EVENT_CAM_PROFILE)
                    {
                        SetMicSpeakerOff_DisconnectedDevice(evtObj.m_lstData);
                        SetRecordOff_DisconnectedDevice(evtObj.m_lstData);
                    }

                    // The tile center handles connect/profile first. The media release and the map
                    // and mini-map updates below run after it.
                    m_TileCenter.Fire_DeviceConnect(evtObj);
                    
                    // 프로파일 정보 요청 실패로 인해 디바이스와 연결 끊어진 경우 비디오/오디오 릴리즈
                    // 미디어 타일에서 릴리즈 되지 않음
                    if (evtObj.m_nCommand == CommonLib.EVENT_TYPE.EVENT_CAM_PROFILE ||
                        evtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.DISCONNECT_DEVICE)
                    {
                        SetDisconnectToMediaTile(evtObj.m_lstData);
                    }

                    // 맵일 때
                    MapTile mapTile = m_TileCenter.GetMapTile();

                    if (mapTile != null)
                    {
                        // The same event also goes to the map tile and, when the mini-map is
                        // rendered, to the mini-map tile.
                        mapTile.OnEvent(evtObj);
                    }

                    // 옆에 나오는 미니맵
                    if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                    {
                        m_TileCenter.MiniMapTile.OnEvent(evtObj);
                    }

                    break;

                case CommonLib.EVENT_TYPE.EVENT_PROTOCOL_ERROR:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_ALARM_INPUT:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MOTION_DETECTION:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_VIDEO_LOSS:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_TAMPERING:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_SENSOR:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_DISK_STATUS:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_SYSTEM_STATUS:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_NETWORK_STATUS:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_RECORD_STATUS:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_IV_EVENT:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_AUDIO_DETECTION:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_ACCESS_EVENT:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_HEALTH_CHECK:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_EXTERNAL_ALARM:
                    // In this group and the groups below, the CONFIRM sub-command always goes to
                    // Evt_Confirm. Any other sub-command goes to the group's own handler.
                    if (evtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.CONFIRM)
                    {
                        Evt_Confirm(evtObj);
                    }
                    else
                    {
                        Evt_Alarm(evtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_EVENT:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_START:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_STOP:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_ERROR:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_RECONNECT:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_DISCONNECT:
                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_MEDIA_TIMEOUT:
                    if (evtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.CONFIRM)
                    {
                        Evt_Confirm(evtObj);
                    }
                    else
                    {
                        Evt_MediaEvent(evtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_NOTIFY_LPR:
                    if (evtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.CONFIRM)
                    {
                        Evt_Confirm(evtObj);
                    }
                    else
                    {
                        Evt_IVRuleInfo(evtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_DEVICE_RECORDER:
                case CommonLib.EVENT_TYPE.EVENT_DEVICE_RECORDER_STATUS:
                    if (evtObj.m_nSubCommand == CommonLib.SUB_EVENT_TYPE.CONFIRM)
                    {
                        Evt_Confirm(evtObj);
                    }
                    else
                    {
                        Evt_DeviceRecord(evtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_REQUEST_FROM_MEDIA_COMPONENT_MAUKNOWN_CERTI:
                    // This request type always goes to Evt_Confirm, whatever its sub-command.
                    Evt_Confirm(evtObj);
                    break;

                case CommonLib.EVENT_TYPE.EVENT_MAP_INFO:
                    // Map info is given only to the map and mini-map tiles, not to media tiles.
                    MapTile mapTile1 = m_TileCenter.GetMapTile();

                    if (mapTile1 != null)
                    {
                        mapTile1.OnEvent(evtObj);
                    }

                    // 옆에 나오는 미니맵
                    if (bRenderMiniMap && m_TileCenter.MiniMapTile != null)
                    {
                        m_TileCenter.MiniMapTile.OnEvent(evtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_EVENT_TABLE:
                case CommonLib.EVENT_TYPE.EVENT_EVENT_TABLE_ADD:
                case CommonLib.EVENT_TYPE.EVENT_EVENT_TABLE_DELETE:
                    // All three table events cause the same refresh, and the event object itself
                    // is not passed on.
                    Evt_EventTable();
                    break;

                case CommonLib.EVENT_TYPE.EVENT_CHANGE_MEDIAGATEWAY_INFO:

                    // Acts only when the first data item is exactly a ChangeMediagatewayInfo.
                    // Empty or null data, or another type, does nothing.
                    if (evtObj.m_lstData != null &&
                        evtObj.m_lstData.Count > 0 &&
                        evtObj.m_lstData[0].GetType() == typeof(CommonLib.Control.ChangeMediagatewayInfo))
                    {
                        SetChangeMedaiGateToMediaTile((CommonLib.Control.ChangeMediagatewayInfo)evtObj.m_lstData[0]);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_CAM_CTRL_RESULT:
                    // Expects m_lstData to be non-empty with a MediaReq first. Any other first
                    // item makes this cast throw out of OnEvent.
                    CommonLib.Control.MediaReq pMediaReq = (CommonLib.Control.MediaReq)evtObj.m_lstData[0];
                    XTile.BaseTile baseTile = m_TileCenter.GetTileWithCamUID(pMediaReq.Uuid);     // 타일 ID
                    // The reply is applied only to a concrete Tile that has no close pending and
                    // whose V2 capability has the SINGLE_CHANNEL_Vm bit set.
                    if (baseTile != null &&
                        baseTile.GetType() == typeof(XTile.Tile) &&
                        !((XTile.Tile)baseTile).bReqMediaClose &&
                        (baseTile.Status.m_nUnitCapV2 & CommonLib.ENTITY_CAPABILITY.SINGLE_CHANNEL_Vm) == CommonLib.ENTITY_CAPABILITY.SINGLE_CHANNEL_Vm)
                    {
                        // M/S 채널 캡처에 대한 응답
                        if (evtObj.m_lstData.Exists(data => data.GetType() == typeof(CommonLib.Control.VideoProfileInfo)))
                        {
                            CommonLib.Control.VideoProfileInfo videoProfileInfo = (CommonLib.Control.VideoProfileInfo)evtObj.m_lstData.Find(data => data.GetType() == typeof(CommonLib.Control.VideoProfileInfo));

                            if (videoProfileInfo != null)
                            {
                                // The reply is applied only when it is for the profile the tile is
                                // showing now, so replies for other profiles are dropped.
                                if (baseTile.Status.m_nCurProfile == videoProfileInfo.m_nProfile)
                                {
                                    SetProfileInfo((XTile.Tile)baseTile, videoProfileInfo);
                                }
                            }
                        }
                    }
                    break;

                // 그외 기능
                case CommonLib.EVENT_TYPE.EVENT_VK_EXTERNAL_HANDLE_COMMAND:
                    Evt_External(evtObj);
                    break;

                // PanoramaMediator EVENT
                case CommonLib.EVENT_TYPE.EVENT_PANORAMAVIEW_FIND_CAM_IN_POLYGON:
                case CommonLib.EVENT_TYPE.EVENT_PANORAMAVIEW_ETC_MESSAGE:
                case CommonLib.EVENT_TYPE.EVENT_PANORAMAVIEW_CHANGE_MODE:
                    // These panorama events go to the mediator only if one exists.
                    if (null != m_PanoramaViewMediator)
                    {
                        m_PanoramaViewMediator.OnEvent(evtObj);
                    }
                    break;

                case CommonLib.EVENT_TYPE.EVENT_REQ_LIVE_PLAYBACK_FROM_SYSTEM_KEYBOARD:
                    HandleLivePlaybackBySystemKeyboard(evtObj);
                    break;

                default:
                    break;
            }

            // The return value is success for every event type, whether or not a handler ran.
            return (int)COMMON_RESULT.RESULT_SUCCEEDED;
        }

        /// <summary>
        /// Looks at every tile with open media. A tile counts as affected when the event data holds
        /// a Recorder whose Uuid equals the tile's device UID.
        /// </summary>
        private void SetDisconnectToMediaTile(List<CommonLib.BaseObj> lstEvtData)
        {
            List<XTile.Tile> lstMediaTile = m_TileCenter.GetTileWithMediaOpenStatus();
            foreach (XTile.Tile tile in lstMediaTile)
            {
                // 녹화서버일 때
                CommonLib.Channels.Recorder recorder = (CommonLib.Channels.Recorder)lstEvtData.Find(
                    new Predicate<CommonLib.BaseObj>((CommonLib.BaseObj obj) => obj.GetType() == typeof(CommonLib.Channels.Recorder) ? ((CommonLib.Channels.Recorder)obj).Uuid == tile.nDeviceUID : false));

                if (recorder != null)
                {
                    // For an affected device, only audio-stream tiles are closed. Video tiles stay
                    // open.
                    if (tile.nStreamType == CommonLib.STREAM_TYPE.STREAM_AUDIO)
                    {
                        Req_MediaClose(tile, false, false, false, false);
                    }

                    // If this screen is selected, each affected tile that is selected gets a
                    // status notification with false.
                    if (m_bSelected == true)
                    {
                        if (tile.bSelected == true)
                        {
                            NotifySelectedTileStatus(tile, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes every media tile of every device listed in the gateway change. A null info, or a
        /// device with no tile list, is skipped.
        /// </summary>
        private void SetChangeMedaiGateToMediaTile(CommonLib.Control.ChangeMediagatewayInfo MgInfo)
        {
            if (MgInfo == null)
                return;

            foreach (CommonLib.Control.ChangeMediagatewayInfo.DeviceInfo item in MgInfo.ltDevice)
            {
                List<XTile.Tile> ltMediaTile = m_TileCenter.GetTileWithDeviceUID(item.m_DeviceUuid);
                if (ltMediaTile != null)
                {
                    foreach (XTile.Tile tile in ltMediaTile)
                        Req_MediaClose(tile, false, false, false, false);
                }
            }
        }

        public void OnNotifyProgressFunc(double dProgress)
        {
            // Passes the progress value on only if a handler is subscribed.
            if (OnNotifyProgress != null)
            {
                OnNotifyProgress(dProgress);
            }
        }

        public void OnNotifyCompleteFunc(bool bComplete)
        {
            // Shows the completion or failure message for digital signature checking. Both use the
            // same localized warning title, and the third argument differs per outcome.
            if (bComplete)
            {
                MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
                    CommonLib.Language.GetInstance().GetText("IDS_CMS_COMPLETE_VERIFYING_DIGITAL_SIGNATURE"), "DIGITAL_SIGN_COMPLETE");
            }
            else
            {
                MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
                    CommonLib.Language.GetInstance().GetText("IDS_CMS_FAIL_VERIFYING_DIGITAL_SIGNATURE"), "DIGITAL_SIGN_FAILED");

            }
        }
        //*****************************************************************
        //* Method
        //*****************************************************************
        public int OnMedia(CommonLib.MediaObj MedObj)
        {
            // Sends a media object to the tile that owns its media ID. The tile's own result is
            // returned, or a bad-media-ID error if no tile has that ID.
            XTile.Tile tile = m_TileCenter.GetTileWithMediaID(MedObj.m_nMediaID);

            int nResult = (int)COMMON_RESULT.RESULT_SUCCEEDED;

            if (tile == null)
            {
                return (int)COMMON_RESULT.RESULT_ERROR_TILECONTROLLER_BAD_MEDIA_ID;
            }

            nResult = tile.OnMedia(MedObj);

            return nResult;
        }

        private void OnTalkMediaData(uint nTileID, Guid nCamUID, uint nProfile, Guid nDeviceUID, CommonLib.CODEC_TYPE nCodec, byte[] btFrameData)
        {
            // Wraps one encoded talk frame in a COMMAND_MEDIA_TALK request. The camera and device
            // UUIDs go both on the control and in a single talk entry with the given profile.
            CommonLib.RequestObj reqobj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.COMMAND_MEDIA_TALK);
            CommonLib.Control.MediaTalkCtrl mediatalkctrl = new CommonLib.Control.MediaTalkCtrl();

            mediatalkctrl.Uuid = nCamUID;
            mediatalkctrl.ParentUuid = nDeviceUID;
            mediatalkctrl.AddTalkEntry(nCamUID, nProfile, 0, nDeviceUID);
            mediatalkctrl.m_nControl = CommonLib.MEDIA_CONTROL.MEDIA_CONTROL_TALK_DATA;
            mediatalkctrl.m_nCodec = nCodec;
            mediatalkctrl.m_btFrameData = btFrameData;

            reqobj.m_lstData.Add(mediatalkctrl);

            // RequestEx takes the request by reference, so it may change or replace reqobj.
            RequestEx(ref reqobj);
        }

        private void OnPlaybackTime(uint nTileID, uint nMediaID, CommonLib.SYSTEM_TIME tRecTime)
        {
            // Raises the playback-time notification only when a handler is attached.
            if (m_NotifyPlaybackTime != null)
            {
                PlaybackEventArgs m_PlaybackEventArgs = new PlaybackEventArgs();

                m_PlaybackEventArgs.m_nTileID   = nTileID;
                m_PlaybackEventArgs.m_nMediaID  = nMediaID;
                m_PlaybackEventArgs.m_tRecTime  = tRecTime;

                m_NotifyPlaybackTime(this, m_PlaybackEventArgs);
            }
        }

        private void OnPlaybackTimeInvoke(uint nTileID, uint nMediaID, CommonLib.SYSTEM_TIME tRecTime)
        {
            // Builds the same arguments as OnPlaybackTime and raises m_NotifyPlaybackTime
            // directly.
            PlaybackEventArgs m_PlaybackEventArgs = new PlaybackEventArgs();

            m_PlaybackEventArgs.m_nTileID   = nTileID;
            m_PlaybackEventArgs.m_nMediaID  = nMediaID;
            m_PlaybackEventArgs.m_tRecTime  = tRecTime;
            
            m_NotifyPlaybackTime(this, m_PlaybackEventArgs);
        }
        #region 프레임 검색 코드
        /// <summary>
        /// The return value tells the caller whether anyone consumes decoded frames: false when no
        /// handler is attached, true after the handler has been called.
        /// </summary>
        private bool OnDecodedVideoFrame(uint nMediaID, ushort nWidth, ushort nHeight, CommonLib.SYSTEM_TIME tRecTime, byte[] btFrame)
        {
            // A call with media ID, width and height all zero is a probe. It only reports whether
            // a handler is attached and raises nothing.
            if (nMediaID == 0 && nWidth == 0 && nHeight == 0)
            {
                if (m_NotifyDecodedVideoFrame == null)
                {
                    return false;
                }

                return true;

            }
            if (m_NotifyDecodedVideoFrame == null)
            {
                return false;
            }


            // The frame buffer is handed to subscribers as it is, together with its size and
            // recording time.
            DecodedFrameEventArgs decodedframeargs = new DecodedFrameEventArgs();

            decodedframeargs.m_nMediaID = nMediaID;
            decodedframeargs.m_nWidth = nWidth;
            decodedframeargs.m_nHeight = nHeight;
            decodedframeargs.m_tRecTime = tRecTime;
            decodedframeargs.m_btFrame = btFrame;

            m_NotifyDecodedVideoFrame(this, decodedframeargs);



            return true;
        }
        #endregion

        /// <summary>
        /// Runs on the UI thread through BeginInvoke from the render loop when the device is lost.
        /// It asks the graphics object to check the device, then pushes the current parameters.
        /// </summary>
        private void CheckCooperativeLevel()
        {
            if (m_DxGraphics != null)
            {
                m_DxGraphics.CheckCooperativeLevel();
            }

            // For the VMD client the INI file is re-read on every call, so a change to the FPS
            // setting takes effect on the next device check.
            if (m_nViewerType == CommonLib.MAN_TYPE.VMD_CLIENT)
            {
                // Setup Left Menu : Render On/Off
                CommonLib.INI_VALUE.ReadIniConfig();
                if (CommonLib.INI_VALUE.SETUP_FPS_FRAMERATE == true)
                {
                    // Setting and clearing work on the one DOT_BMP bit. Other OSD bits in
                    // nDisplayOSD keep their values.
                    m_Params.nDisplayOSD = m_Params.nDisplayOSD | CommonLib.DISPLAY_OSD_TYPE.DOT_BMP;
                }
                else
                {
                    m_Params.nDisplayOSD = m_Params.nDisplayOSD & (~CommonLib.DISPLAY_OSD_TYPE.DOT_BMP);
                }
            }

            // Parameters are pushed only when both the tile center and the graphics object exist,
            // and the tile center always gets them first.
            if (m_TileCenter != null && m_DxGraphics != null)
            {
                m_TileCenter.SetXParams(m_Params);
                m_DxGraphics.SetXParams(m_Params);
            }
        }

        //생성적이고 양이 일정한 벡터만을 사용하도록 정의, Thread 대신 getTick 한 후 일정함수호출하도록 하는 방법도 사용가능
        private void Thread_VideoRender()
        {
            // The loop below aims at one frame every 16 or 17 ms. The lag check resyncs the
            // schedule when it falls behind, and a wrong result from Present or DrawScene puts the
            // display on hold.
            ResultCode rc = ResultCode.OK;
            uint tPrevFrame     = 0;
            uint tCurFrame      = 0;
            uint tArrangeFrame  = 0;
            uint tPresent = 0;
            uint tPresent2 = 0;
            uint tDraw = 0;
            uint tDraw2 = 0;
            //Arrange Forcing - Y24CSA-1035
            if (m_nScreenID == 3 || m_nScreenID == 4)
            {
                // For screen IDs 3 and 4, tArrangeGap is set to 200. This is the lag in
                // milliseconds past which the loop drops its schedule instead of catching up.
                tArrangeGap = 200;
            }

            // The writer stays null unless performance mode is on, and it is closed when the loop
            // ends normally or after a general exception.
            StreamWriter perfWriter = null;

            try
            {
                LogManager.OutputDebugString((int)LOG_LEVEL.LOG_ERROR, this, "[Thread report] XScreen:Thread_VideoRender ID : " + System.AppDomain.GetCurrentThreadId());

                TimeBeginPeriod(1); // 1가 샘플값이라고 link에 적혀 있음.  해당 Thread시계의 정밀도가 높아짐.

                if (CommonLib.INI_VALUE.bRenderPerfMode == true)
                {
                    CommonLib.SYSTEM_TIME time = CommonLib.SYSTEM_TIME.Now;
                    // The file name is built from the current year, month, day, hour, minute and
                    // second, then an underscore and the screen ID, in the database folder. A
                    // restarted loop therefore opens a new file.
                    string strShortCutDate = string.Format("{0:d02}{1:d02}{2:d02} {3:d02}{4:d02}{5:d02}", time.wYear, time.wMonth, time.wDay, time.wHour, time.wMinute, time.wSecond);
                    string m_strDBPath = CommonLib.CommUtil.GetDBPath();
                    perfWriter = new StreamWriter(m_strDBPath + "\\" + strShortCutDate + "_" + m_nScreenID + ".csv");
                    perfWriter.WriteLine("StartPresent,EndPresent,StartDraw,EndDraw");
                }
                // The loop runs until m_bRenderThread is cleared, and the same flag also gates
                // OnEvent.
                while (m_bRenderThread)
                {
                    //if thread_sleep value is 1,  4ms is resting(memory is always kept)
                    Thread.Sleep(1);

                    //time gap based on millisecond = frame rate
                    tCurFrame = timeGetTime();
                    // By operator precedence this reads: first run, or the clock is more than 1000
                    // ms behind the schedule. Either case resets the schedule to now, for example
                    // after timeGetTime wraps around.
                    if (tPrevFrame == 0 || tPrevFrame > tCurFrame && tPrevFrame - tCurFrame > 1000)
                    {
                        tPrevFrame = tCurFrame;
                        tArrangeFrame = 0;
                    }
                    else if (tCurFrame < tPrevFrame)
                    {
                        Thread.Sleep(1);
                        continue;
                    }

                     // If the schedule lags the clock by more than tArrangeGap, it jumps to now.
                     // This stops a burst of back-to-back frames after a stall.
                     if (tCurFrame - tPrevFrame > tArrangeGap)
                     {
                        tPrevFrame = tCurFrame;
                        tArrangeFrame = 0;
                    }

                    // Adds 16 ms when tArrangeFrame is a multiple of 3 and 17 ms otherwise. Over
                    // three frames that is 16+17+17 = 50 ms, about 60 frames per second.
                    tPrevFrame += 16;//Frame time calculation
                    if (tArrangeFrame % 3 != 0)
                    {
                        tPrevFrame += 1;
                    }

                    // A hold request moves the state to RENDER_LESS and zeroes tPrevFrame, so the
                    // next pass restarts the schedule.
                    if (m_DxGraphics.m_DxState == DxGraphics_State.RENDER_HOLD_REQ)
                    {
                        rc = ResultCode.OK;
                        m_DxGraphics.m_DxState = DxGraphics_State.RENDER_LESS;
                        tPrevFrame = 0;
                    }

                    // Check flag for redering contorl
                    if (IsDoRender == true && this.Visible == true)
                    {
                        // Choice of 3 Rendering Routine
                        // 페인팅할 상태가 아니면 페인팅 하지 않음.
                       
                        
                        if (m_DxGraphics.m_DxState == DxGraphics_State.RENDER_LESS)
                        {
                            // Device recovery must run on the UI thread. Until the call finishes,
                            // this thread polls every 10 ms while rendering is still enabled.
                            if (m_DxGraphics.bDeviceLost == true)
                            {
                                MethodInvoker mi = new MethodInvoker(delegate
                                    {
                                        CheckCooperativeLevel();
                                    });

                                IAsyncResult auRender = this.BeginInvoke(mi);

                                while (m_bRenderThread)
                                {
                                    if (auRender.IsCompleted)
                                    {
                                        break;
                                    }

                                    Thread.Sleep(10);
                                }

                                // WaitOne still blocks until the UI-thread call has finished, and
                                // only then does EndInvoke complete it.
                                auRender.AsyncWaitHandle.WaitOne();
                                this.EndInvoke(auRender);
                            }
                            rc = ResultCode.OK;
                        }
                        else if (m_DxGraphics.m_DxState == DxGraphics_State.RENDER_SCENE)
                        {
                            tPresent = timeGetTime();
                            // tArrangeFrame counts presented frames since the last resync. Present
                            // gets true only when the counter is non-zero and even: 0 gives false,
                            // 1 false, 2 true, 3 false.
                            rc = m_DxGraphics.Present(tArrangeFrame == 0 || tArrangeFrame % 2 != 0 ? false : true);
                            tPresent2 = timeGetTime();
                            Thread.Sleep(1);
                            tArrangeFrame += 1;

                            if (rc == ResultCode.OK)
                            {
                                tDraw = timeGetTime();
                                //라인화면에 이빨처럼 보이는 디스플레이를 고치기 위해 추가
                                UpdateFontColor();
                                // tArrangeFrame has already been incremented, so DrawScene gets
                                // true on frames where the new count is even. A failed Present
                                // skips drawing for this pass.
                                rc = m_DxGraphics.DrawScene(bSelectedScreen, nScreenMode, tArrangeFrame % 2 != 0 ? false : true);
                                tDraw2 = timeGetTime();
                                Thread.Sleep(1);
                            }
                            // Each performance row holds the four timeGetTime stamps of one scene
                            // pass. If drawing was skipped, the draw columns repeat the previous
                            // values.
                            if (CommonLib.INI_VALUE.bRenderPerfMode == true && perfWriter != null)
                            {
                                perfWriter.WriteLine(tPresent.ToString() + "," + tPresent2.ToString() + "," + tDraw.ToString() + "," + tDraw2.ToString());
                            }
                        }

                        // Device was lost just a moment, so hold execution
                        if (rc != ResultCode.OK)
                        {
                            // Device lost, device not reset and invalid call all hold the display
                            // the same way. Any other error code is left without action.
                            if (rc == ResultCode.D3DERR_DEVICELOST)
                            {
                                m_DxGraphics.HoldDisplay(false, true);
                            }
                            else if (rc == ResultCode.D3DERR_DEVICENOTRESET)
                            {
                                m_DxGraphics.HoldDisplay(false, true);
                            }
                            else if (rc == ResultCode.D3DERR_INVALIDCALL)
                            {
                                m_DxGraphics.HoldDisplay(false, true);
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException exp)
            {
                // This path only logs. The runtime re-raises ThreadAbortException at the end of
                // this catch block.
                LogManager.OutputDebugString((int)LOG_LEVEL.LOG_ERROR, this,
                    "[EXCEPTION] XScreen.Thread_VideoRender : " + exp.Message);
            }
            catch (Exception exp)
            {
                LogManager.OutputDebugString((int)LOG_LEVEL.LOG_ERROR, this,
                    "[EXCEPTION] XScreen.Thread_VideoRender(remake) : " + exp.Message);
                
                // After any other exception, a fresh render thread is started if rendering is
                // still enabled, and it replaces m_hRenderThread. The failed thread then closes
                // its writer and ends.
                if (m_bRenderThread)
                {
                    m_hRenderThread =
                        new System.Threading.Thread(delegate()
                        {
                            Thread_VideoRender();
                        });

                    m_hRenderThread.Start();
                }
            }
            if (perfWriter != null)
            {
                perfWriter.Close();
                perfWriter = null;
            }
        }

        /// <summary>
        /// Projects a tile's 3D map position to pixel coordinates in the map viewport. It returns
        /// (0, 0) when the tile has no 3D position.
        /// </summary>
        private Point Get2DPointBy3DPointInMap(XTile.Tile tile)
        {
            Point pt = new Point();

            // 미니 맵에선 처리 하지 않음.
            if (tile.vecTile3DPos != null)
            {
                // X and Z are scaled by the tile's map zoom ratio before projection, and Y is used
                // unscaled.
                DxVector3 vecPosition = new DxVector3(tile.vecTile3DPos.X * tile.MapZoomRatioRatio, tile.vecTile3DPos.Y, tile.vecTile3DPos.Z * tile.MapZoomRatioRatio);
                DxMatrix matMapViewProjection = new DxMatrix();

                // Multiplies view by projection, so TransformCoordinate gives normalized
                // coordinates from -1 to 1 on each axis.
                matMapViewProjection.Multiply(
                            m_DxGraphics.m_DxDeviceMapViewMatix.PtrOutMatrix,
                            m_DxGraphics.m_DxDeviceMapProjectionMatix.PtrOutMatrix
                            );

                DxVector3 vecScreen = new DxVector3();
                vecScreen.TransformCoordinate(vecPosition.PtrOutVector, matMapViewProjection.PtrOutMatrix);

                // Shifting by 1 puts both axes in 0 to 2, ready to be scaled by half the viewport
                // size.
                vecScreen.X += 1;
                vecScreen.Y += 1;

                // Y is flipped because screen Y grows downward. With an 800x600 viewport at the
                // origin, normalized (0,0) maps to (400,300) and (1,1) maps to (800,0).
                vecScreen.X = ((float)(m_DxGraphics.m_DxDeviceMapViewport.Width) * vecScreen.X) / 2 + m_DxGraphics.m_DxDeviceMapViewport.X;
                vecScreen.Y = ((float)(m_DxGraphics.m_DxDeviceMapViewport.Height) * (2 - vecScreen.Y)) / 2 + m_DxGraphics.m_DxDeviceMapViewport.Y;

                pt = new Point((int)vecScreen.X, (int)vecScreen.Y);

                // The native matrix and vector wrappers are disposed here in every projected case.
                matMapViewProjection.Dispose();
                vecPosition.Dispose();
                vecScreen.Dispose();
            }

            return pt;
        }

        /// <summary>
        /// Opens or closes media on the currently selected tile. It fails with a tile-not-exist
        /// code unless that tile is a concrete Tile.
        /// </summary>
        public int MediaRequestToSelectedTile(bool bMediaOpen, Guid nDeviceUID, Guid nCamUID, CommonLib.STREAM_TYPE nStreamType)
        {
            XTile.BaseTile tile = m_TileCenter.GetSelectedTile();

            if (tile == null || tile.GetType() != typeof(XTile.Tile))
            {
                return (int)COMMON_RESULT.RESULT_ERROR_SCREEN_TILE_NOT_EXIST;
            }

            if (bMediaOpen == true)
            {
                // The open uses the current time as the start time and fixed defaults for the
                // other arguments.
                int nResult = Req_MediaOpen((XTile.Tile)tile, nDeviceUID, nCamUID, nStreamType, CommonLib.SYSTEM_TIME.Now, null, -1, false, 0, 0);
                // On a memory-full result, the VMD client reports the camera result instead of
                // showing a dialog. Other viewers show a warning where the literal \n sequences in
                // the localized text become real line breaks.
                if (nResult == (int)COMMON_RESULT.RESULT_ERROR_MEDIA_MEMORY_FULL)
                {
                    if (m_nViewerType == CommonLib.MAN_TYPE.VMD_CLIENT)
                    {
                        Req_VMD_CameraResult((XTile.Tile)tile);
                    }
                    else
                    {
                        MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
                            CommonLib.Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"), "ERR_SYSTEM_MEMORY_FULL");
                    }
                }

                return nResult;
            }

            // Closing returns the result of Req_MediaClose, with all four options off.
            return Req_MediaClose((XTile.Tile)tile, false, false, false, false);
        }

        //*****************************************************************
        //* Log
        //*****************************************************************
        //대개의 경우 StartTime으로 count하나 이벤트가 발생하는 시점을 알리기 위해 EndTime을 이용하는 Log를  서버에 넣는다
        private void Req_LogInsert(Guid DeviceUID, Guid CamUID, CommonLib.SYSTEM_TIME sytTime, CommonLib.LOG_TYPE logType)
        {
            // A media-start log also stores its time in m_timeRecordStart, for later use outside
            // this method.
            if (logType == CommonLib.LOG_TYPE.LOG_MEDIA_START)
            {
                m_timeRecordStart = sytTime;
            }
            
            CommonLib.Control.Log log = new CommonLib.Control.Log();

            log.m_nType = logType;
            // The message is the time as zero-padded "yyyy-MM-dd HH:mm:ss" followed by a space.
            // For example, hour 7 is written as "07".
            log.m_strLogMsg
                = String.Format("{0:d04}-{1:d02}-{2:d02} {3:d02}:{4:d02}:{5:d02} ",
                        sytTime.wYear, sytTime.wMonth, sytTime.wDay,
                        sytTime.wHour, sytTime.wMinute, sytTime.wSecond);
            log.Uuid = CamUID;
            log.ParentUuid = DeviceUID;

            CommonLib.RequestObj reqObj = new CommonLib.RequestObj();
            reqObj.m_nCommand = CommonLib.REQ_TYPE.COMMAND_SET_LOG_INFO;
            reqObj.m_lstData.Add(log);

            RequestEx(ref reqObj);
        }

        /// <summary>
        /// Logs a time range. The full start date and time are written, but only the time of day of
        /// the end.
        /// </summary>
        private void Req_LogInsert(Guid DeviceUID, Guid CamUID, 
            CommonLib.SYSTEM_TIME StartTime, CommonLib.SYSTEM_TIME EndTime, CommonLib.LOG_TYPE logType)
        {
            CommonLib.Control.Log log = new CommonLib.Control.Log();

            log.m_nType = logType;
            // The result looks like "yyyy-MM-dd HH:mm:ss ~ HH:mm:ss", and the request is sent the
            // same way as in the single-time overload.
            log.m_strLogMsg
                = String.Format("{0:d04}-{1:d02}-{2:d02} {3:d02}:{4:d02}:{5:d02} ~ {6:d02}:{7:d02}:{8:d02}",
                        StartTime.wYear, StartTime.wMonth, StartTime.wDay,
                        StartTime.wHour, StartTime.wMinute, StartTime.wSecond,
                        EndTime.wHour, EndTime.wMinute, EndTime.wSecond);
            log.Uuid = CamUID;
            log.ParentUuid = DeviceUID;

            CommonLib.RequestObj reqObj = new CommonLib.RequestObj();
            reqObj.m_nCommand = CommonLib.REQ_TYPE.COMMAND_SET_LOG_INFO;
            reqObj.m_lstData.Add(log);

            RequestEx(ref reqObj);
        }

    }
}
