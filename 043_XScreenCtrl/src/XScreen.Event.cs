/*
 * Turns tile actions on a video screen into outgoing requests and applies the replies and events
 * that come back to the matching tiles. Each request method fills a CommonLib.RequestObj with one
 * control item that names the camera, device, media ID and this screen, then sends it through
 * RequestEx. The Res_ and Evt_ handlers look up tiles by camera or media ID and update flags such
 * as bMic and bDeviceRecord, then refresh the selected-tile status. Req_MediaClose is the main
 * teardown path: it stops recording, talk and listen, sends the close, then resets the tile's
 * layout and playback state. Several steps that show message boxes marshal onto the UI thread
 * first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace XScreenCtrl
{
    partial class XScreen
    {
        /// <summary>
        /// Closes the media on a tile and runs the teardown around it. bFake, or a hidden tile,
        /// picks a lighter local close. bVMD_notify also reports the closed camera. bFireClose
        /// leaves the tile menu open. bNeedReopen makes live playback reopen instead of close. The
        /// result is RequestEx's code, SUCCESS_ALREADY_CLOSED when nothing was open, or 0 when the
        /// close goes through the panorama mediator.
        /// </summary>
        private int Req_MediaClose(XTile.Tile tile, bool bFake = false, bool bVMD_notify = false, bool bFireClose = false, bool bNeedReopen = false)
        {
            // The full call stack is logged at ERROR level on every call, so each close can be
            // traced back to its caller.
            LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.ERROR, this, string.Format("[XScreenCtrl / Req_MediaClose()] {0}", new System.Diagnostics.StackTrace().ToString()));

            if (!bFireClose)
            {
                if (m_TileMenu != null && m_TileMenu.Visible)
                {
                    m_TileMenu.Close();
                }
            }

            // A selected tile gives up PTZ authority. If the left button is still held on an edge
            // region, a drag-pan is running, so a STOP is sent to keep the camera from moving on
            // after the tile closes.
            if (tile.bSelected)
            {
                Req_PTZAuthority(tile, false);
                if (m_LeftMouseBtnDowned)
                {
                    if (m_MouseLDownRegion == XTile.REGION_TYPE.eRGTLeft || m_MouseLDownRegion == XTile.REGION_TYPE.eRGTRight ||
                        m_MouseLDownRegion == XTile.REGION_TYPE.eRGTTop || m_MouseLDownRegion == XTile.REGION_TYPE.eRGTBottom)
                    {
                        Req_PtzControl(tile, CommonLib.Control.PTZ_ACTION.STOP);
                    }
                }
            }

            int nResult = 0;
            // Even when no media is open, fixed-layout modes (3X3 and CCTV) still clear the tile's
            // placement so the slot reads as empty.
            if (!tile.bMediaOpen)
            {
                if (m_Params.nScreenMode == CommonLib.SCREEN_MODE.SCREEN_MODE_3X3 || m_Params.nScreenMode == CommonLib.SCREEN_MODE.SCREEN_MODE_CCTV)
                {
                    tile.bLocated = false;
                    tile.bVisible = false;
                }
                return (int)CommonLib.RES_CODE.SUCCESS_ALREADY_CLOSED;
            }

            if (tile.bSpeaker || tile.bMic)
            {
                // The warning is skipped only when both speaker and mic are marked to keep. If
                // either one is not kept, the user is warned.
                if (!tile.bKeepSpeaker && !tile.bKeepMic)
                {
                    ShowMicSpeakerOFFMessage();
                }
            }

            // Recording stays on while a profile change is in progress, or when it is marked to
            // keep. Otherwise it is stopped locally and a stop log entry is written.
            if (tile.bRecord && !tile.bKeepRecord && !m_bNowProfileChanging)
            {
                ShowRecordOffMessage();
                tile.MediaRecord(false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, CommonLib.RECORD_FILE_TYPE.RAW, 0);
                InsertLogRecordStop(tile);
            }

            // Talk is turned off before listen. The 500 ms sleep blocks the calling thread, which
            // may be the UI thread, before the listen request goes out.
            if (tile.bMic)
            {
                Req_MediaTalk(tile, false);
                Thread.Sleep(500);
            }

            if (tile.bSpeaker || tile.bAudioReq)
            {
                Req_MediaListen(tile, false);
            }

            // The audio request flag is cleared even if no listen request was needed, so a later
            // open starts without a pending audio request.
            tile.bAudioReq = false;

            // Smart-search screens first send a playback STOP at the tile's recorded time and
            // track. This must happen before tile.MediaClose below, because Req_MediaControl
            // rejects tiles that are no longer media-open.
            if ((m_Params.nScreenType & CommonLib.SCREEN_TYPE.SMART_SEARCH_MASK) == CommonLib.SCREEN_TYPE.SMART_SEARCH_MASK)
            {
                Req_MediaControl(tile, CommonLib.MEDIA_CONTROL.STOP, 0, tile.tRecTime, tile.Status.m_nTrackID, null, false, true);
            }

            bool bPanorama = false;
            // Panorama cameras are detected from the data center's channel entry. A missing
            // channel, or one that is not a Camera, counts as not panorama.
            object baseChannel = m_DataCenter.GetChannel(tile.nCamUID);
            if (baseChannel != null && baseChannel is CommonLib.Channels.Camera && ((CommonLib.Channels.Camera)baseChannel).ChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.PANORAMA)
            {
                bPanorama = true;
            }

            CommonLib.RequestObj reqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.OUT_CHANNEL_MEDIA_CLOSE);
            reqObj.m_nScreenID = m_nScreenID;
            CommonLib.Control.MediaReq mediaReq = new CommonLib.Control.MediaReq();
            mediaReq.m_nScreenID = m_nScreenID;
            mediaReq.m_nTileID = tile.nTileID;
            mediaReq.m_nStreamType = tile.nStreamType;
            mediaReq.Uuid = tile.nCamUID;
            mediaReq.ParentUuid = tile.nDeviceUID;
            mediaReq.m_nMediaID = tile.nMediaID;
            reqObj.m_lstData.Add(mediaReq);
            // Panorama closes go through the mediator without RequestEx, so nResult stays 0 on
            // that path.
            if (bPanorama)
            {
                m_PanoramaViewMediator.MediaClose(reqObj);
            }
            else
            {
                nResult = RequestEx(ref reqObj);
            }

            // The local close has three variants. A hidden tile uses the hide variant whatever
            // bFake says; otherwise bFake picks the fake close over the normal one.
            if (tile.bHide)
            {
                tile.MediaCloseHideTile();
            }
            else
            {
                if (bFake)
                {
                    tile.MediaCloseFakeTile();
                }
                else
                {
                    tile.MediaClose();
                }
            }

            if (tile.bSelected)
            {
                // A selected tile's PTZ capability is cleared and re-announced, so PTZ controls
                // for the closed camera go inactive.
                tile.Status.m_nPtzCapV2 = CommonLib.Channels.Entities.PTZ_CAP_TYPE.PTZ_CAP_NONE;
                NotifySelectedTileStatus(tile);
            }

            if (m_Params.nScreenMode == CommonLib.SCREEN_MODE.SCREEN_MODE_3X3 || m_Params.nScreenMode == CommonLib.SCREEN_MODE.SCREEN_MODE_CCTV)
            {
                // On fixed-layout screens the tile is unplaced after close. The one exception is a
                // fake close on a screen whose type has FAKE_MASK, where the tile keeps its slot.
                if ((m_Params.nScreenType & CommonLib.SCREEN_TYPE.FAKE_MASK) != CommonLib.SCREEN_TYPE.FAKE_MASK)
                {
                    tile.bLocated = false;
                    tile.bVisible = false;
                }
                else
                {
                    if (!bFake)
                    {
                        tile.bLocated = false;
                        tile.bVisible = false;
                    }
                }
            }

            if (bVMD_notify)
            {
                Req_VMD_CameraResult(tile);
            }

            // Tiles in live-playback mode also have their playback pane updated: OPEN when
            // bNeedReopen is set, otherwise CLOSED.
            if (tile.Status.m_bLivePlayback)
            {
                if (bNeedReopen)
                {
                    Req_TilePlayBackControl(tile, XTile.PLAYBACK_CONTROL.OPEN);
                }
                else
                {
                    Req_TilePlayBackControl(tile, XTile.PLAYBACK_CONTROL.CLOSED);
                }
            }

            return nResult;
        }

        /// <summary>
        /// Reports a closed camera to the SVM view as a VMD camera result. The tile's index comes
        /// from the tile center, and the monitor index is fixed at 0.
        /// </summary>
        private int Req_VMD_CameraResult(XTile.Tile tile)
        {
            int nResultCode = 0;
            CommonLib.RequestObj reqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.OUT_SVM_VIEW_DEVICE_CLOSE);
            reqObj.m_nScreenID = m_nScreenID;
            reqObj.m_nResCode = CommonLib.RES_CODE.VMD_CAMERA_RESULT;

            CommonLib.CameraItem item = new CommonLib.CameraItem();
            item.m_nMonitorIndex = 0;
            item.m_nTileIndex = m_TileCenter.GetTileIdxWithTileID(tile.nTileID);
            item.m_DeviceUuid = tile.nDeviceUID;
            item.m_CameraUuid = tile.nCamUID;

            reqObj.m_lstData.Add(item);

            nResultCode = RequestEx(ref reqObj);

            return nResultCode;
        }
        /// <summary>
        /// Same report as the tile overload, built from raw IDs, for callers that no longer hold
        /// the tile object.
        /// </summary>
        private int Req_VMD_CameraResult(uint nTileID, Guid nDeviceUID, Guid nCamUID)
        {
            int nResultCode = 0;
            CommonLib.RequestObj reqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.OUT_SVM_VIEW_DEVICE_CLOSE);
            reqObj.m_nScreenID = m_nScreenID;
            reqObj.m_nResCode = CommonLib.RES_CODE.VMD_CAMERA_RESULT;

            CommonLib.CameraItem item = new CommonLib.CameraItem();
            item.m_nMonitorIndex = 0;
            item.m_nTileIndex = m_TileCenter.GetTileIdxWithTileID(nTileID);
            item.m_DeviceUuid = nDeviceUID;
            item.m_CameraUuid = nCamUID;

            reqObj.m_lstData.Add(item);

            nResultCode = RequestEx(ref reqObj);

            return nResultCode;
        }

        /// <summary>
        /// Sends an auto-tracking lock-on at the clicked point. The exact-type check means
        /// subclasses of XTile.Tile are ignored.
        /// </summary>
        private void Req_AutoLock(XTile.Tile tile, int X, int Y)
        {
            if (tile.GetType() == typeof(XTile.Tile))
            {
                // Lock-on is refused while the tile shows real size or digital zoom. In those
                // cases the user gets a warning and no request is sent.
                if (tile.Status.m_bRealSize || tile.Status.m_bDigitalZoom)
                {
                    ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonLib.Language.GetInstance().GetText("IDS_CMS_ERR_AUTOLOCKON"), true, true, "AutoLock", Screen.FromControl(this));
                    return;
                }

                // Get_AutoLockPoint converts the control coordinates X, Y into the video
                // coordinates the camera expects.
                System.Drawing.Point ptVideo = tile.Get_AutoLockPoint(X, Y);

                CommonLib.Control.AutotrackingControl autoCtrl = new CommonLib.Control.AutotrackingControl();
                autoCtrl.m_nParameter = CommonLib.AUTOTRACKING_PARAM.AUTO_TRACKING_LOCKON;
                autoCtrl.m_nTargetLockCoordinateX = ptVideo.X;
                autoCtrl.m_nTargetLockCoordinateY = ptVideo.Y;
                autoCtrl.ParentUuid = tile.Status.m_DeviceUuid;
                autoCtrl.Uuid = tile.Status.m_CamUuid;

                CommonLib.RequestObj reqObj = new CommonLib.RequestObj();
                reqObj.m_nCommand = CommonLib.REQ_TYPE.REQ_AUTOTRACKING_CONTROL;
                reqObj.m_lstData.Add(autoCtrl);

                RequestEx(ref reqObj);
            }
        }

        private delegate void del_ShowMicSpeakerOFFMessage();
        /// <summary>
        /// Shows the speaker/mic-off warning on the UI thread. Nothing is shown once the parent
        /// form is closing.
        /// </summary>
        private void ShowMicSpeakerOFFMessage()
        {
            if (m_bParentFormClosing) return;
            // Invoke is synchronous, so a background caller such as Req_MediaClose waits here
            // until the message call returns.
            if (InvokeRequired)
            {
                del_ShowMicSpeakerOFFMessage dele = ShowMicSpeakerOFFMessage;
                this.Invoke(dele);
            }
            else
            {
                ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonLib.Language.GetInstance().GetText("IDS_CMS_SPEAKER_AUDIO_OFF_WARNING"), false, false, string.Empty, Screen.FromControl(this));
            }
        }

        private delegate void del_ShowRecordOffMessage();
        /// <summary>
        /// Shows the manual-record-stopped warning, marshalled onto the UI thread with a blocking
        /// Invoke in the same way.
        /// </summary>
        private void ShowRecordOffMessage()
        {
            if (InvokeRequired)
            {
                del_ShowRecordOffMessage dele = ShowRecordOffMessage;
                this.Invoke(dele);
            }
            else
            {
                ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonLib.Language.GetInstance().GetText("IDS_CMS_WARING_STOP_MANUALRECORD"), false, false, string.Empty, Screen.FromControl(this));
            }
        }
        
        /// <summary>
        /// Sends a media control (play, stop, speed change and so on) for a tile, then mirrors it
        /// into the tile's local state. A caller-supplied ReqObj is reused and its screen ID is
        /// overwritten. bForSyncMode sends media callbacks to the time synchronizer instead of the
        /// tile. bUpdateStatus = false sends the request without touching local state.
        /// </summary>
        private int Req_MediaControl(XTile.Tile tile, CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart, int TrackID = -1, CommonLib.RequestObj ReqObj = null, bool bForSyncMode = false, bool bUpdateStatus = true)
        {
            int nResCode = 0;

            // Tiles that are not open or not connected are rejected with ERR_INVALID_TILEIDX
            // before any request is built.
            if (!tile.bMediaOpen || !tile.bConnect)
            {
                return (int)CommonLib.RES_CODE.ERR_INVALID_TILEIDX;
            }

            // No request is sent for STREAM_PLAYBACK tiles. nResCode then stays 0, and only the
            // local status update below can run.
            if (tile.nStreamType != CommonLib.STREAM_TYPE.STREAM_PLAYBACK)
            {
                if (ReqObj == null)
                {
                    ReqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.OUT_CHANNEL_MEDIA_CONTROL);
                }
                ReqObj.m_nScreenID = m_nScreenID;
                CommonLib.Control.MediaCtrl mediaCtrl = new CommonLib.Control.MediaCtrl();
                mediaCtrl.ParentUuid = tile.nDeviceUID;
                mediaCtrl.Uuid = tile.nCamUID;
                mediaCtrl.m_nMediaID = tile.nMediaID;
                mediaCtrl.m_nControl = nControl;
                mediaCtrl.m_nSpeed = nSpeed;
                mediaCtrl.m_tStart = tStart;
                mediaCtrl.m_nTrackID = TrackID;
                if (bForSyncMode)
                {
                    mediaCtrl.D_OnMedia = m_TimeSynchronizer.OnMedia;
                }
                else
                {
                    mediaCtrl.D_OnMedia = tile.OnMedia;
                }
                ReqObj.m_lstData.Add(mediaCtrl);

                nResCode = RequestEx(ref ReqObj);
            }

            if (bUpdateStatus)
            {
                // Local state is changed only on SUCCESS, so a failed request leaves the tile's
                // speed and position as they were.
                if (nResCode == (int)CommonLib.RES_CODE.SUCCESS)
                {
                    // Status is re-announced only when the speed crosses between the PLAY/PAUSE
                    // group and any other speed. For example, going from a fast speed to PLAY
                    // notifies, while PLAY to PAUSE only updates the tile.
                    if ((tile.Status.m_nPbSpeed != (int)CommonLib.PLAYBACK_SPEED.PLAY) && (tile.Status.m_nPbSpeed != (int)CommonLib.PLAYBACK_SPEED.PAUSE)
                        && ((nSpeed == (int)CommonLib.PLAYBACK_SPEED.PLAY) || (nSpeed == (int)CommonLib.PLAYBACK_SPEED.PAUSE)))
                    {
                        tile.MediaControl(nControl, nSpeed, tStart, TrackID);
                        NotifySelectedTileStatus(tile);
                    }
                    else if (((tile.Status.m_nPbSpeed == (int)CommonLib.PLAYBACK_SPEED.PLAY) || (tile.Status.m_nPbSpeed == (int)CommonLib.PLAYBACK_SPEED.PAUSE))
                        && ((nSpeed != (int)CommonLib.PLAYBACK_SPEED.PLAY) && (nSpeed != (int)CommonLib.PLAYBACK_SPEED.PAUSE)))
                    {
                        tile.MediaControl(nControl, nSpeed, tStart, TrackID);
                        NotifySelectedTileStatus(tile);
                    }
                    else
                    {
                        tile.MediaControl(nControl, nSpeed, tStart, TrackID);
                    }

                    // The speaker is turned off on playback open, on stop, or at any speed other
                    // than normal PLAY. It is turned off only if this tile's speaker is on, and
                    // the call acts on the selected tile.
                    if (nControl == CommonLib.MEDIA_CONTROL.PLAYBACK_OPEN || nControl == CommonLib.MEDIA_CONTROL.STOP || nSpeed != (int)CommonLib.PLAYBACK_SPEED.PLAY)
                    {
                        if (tile.bSpeaker)
                        {
                            SetSpeaker_SelectedTile(false);
                        }
                    }

                }
            }

            return nResCode;
        }
        /// <summary>
        /// Applies privacy masks from an event. Only the first data item is read, and only when it
        /// is exactly a CameraMask. The result is always 0, even when no tile matches.
        /// </summary>
        public int Evt_MaskInfo(CommonLib.EventObj EvtObj)
        {
            if (EvtObj.m_lstData != null && EvtObj.m_lstData.Count > 0)
            {
                if (EvtObj.m_lstData[0].GetType() == typeof(CommonLib.Control.CameraMask))
                {
                    CommonLib.Control.CameraMask maskInfo = (CommonLib.Control.CameraMask)EvtObj.m_lstData[0];
                    if (maskInfo != null)
                    {
                        // Only the first tile that shows the mask's camera is updated.
                        XTile.BaseTile baseTile = m_TileCenter.GetTileWithCamUID(maskInfo.Uuid);
                        if (baseTile != null)
                        {
                            if (baseTile.GetType() == typeof(XTile.Tile))
                            {
                                List<XTile.Figure> figureList = new List<XTile.Figure>();

                                // Each mask rectangle becomes one privacy figure that carries its
                                // original frame size and point list. An empty mask list passes an
                                // empty figure list to the tile.
                                foreach (CommonLib.Control.MaskRect maskRect in maskInfo.m_ltMask)
                                {
                                    XTile.Figure figure = new XTile.Figure();
                                    figure.m_nFigureType = XTile.Figure.FIGURE_TYPE.FIGURE_TYPE_PRIVACY;
                                    figure.m_SizeOrg = maskRect.sizeOrg;
                                    foreach (Point pt in maskRect.m_lstPoints)
                                    {
                                        if (figure.m_lstPoints != null)
                                        {
                                            figure.m_lstPoints.Add(pt);
                                        }
                                    }
                                    figureList.Add(figure);
                                }

                                ((XTile.Tile)baseTile).SetFigureList(figureList);
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Asks for the intelligent-video rule info of a tile's camera. The reply arrives in
        /// Res_IVRuleInfo.
        /// </summary>
        public int Req_IVRuleInfo(XTile.Tile tile)
        {
            CommonLib.Control.IVRuleInfo ivRuleInfo = new CommonLib.Control.IVRuleInfo();
            ivRuleInfo.Uuid = tile.nCamUID;
            ivRuleInfo.ParentUuid = tile.nDeviceUID;

            CommonLib.RequestObj reqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.REQ_GET_IV_RULEINFO);
            reqObj.m_nScreenID = m_nScreenID;
            reqObj.m_lstData.Add(ivRuleInfo);

            return RequestEx(ref reqObj);
        }

        /// <summary>
        /// Applies rule info to every open Tile that shows the same camera, so several tiles on one
        /// camera all get it.
        /// </summary>
        public int Res_IVRuleInfo(CommonLib.RequestObj ResObj)
        {
            CommonLib.Control.IVRuleInfo ivRuleInfo = (CommonLib.Control.IVRuleInfo)ResObj.m_lstData[0];

            // The tile list is copied under its lock and then walked without the lock, so tile
            // calls don't run while the list is held.
            XTile.BaseTile[] arrTile = null;
            lock (m_TileCenter.TileList)
            {
                arrTile = m_TileCenter.TileList.ToArray();
            }
            foreach (XTile.BaseTile baseTile in arrTile)
            {
                if (baseTile.GetType() != typeof(XTile.Tile)) continue;
                if (!((XTile.Tile)baseTile).bMediaOpen) continue;
                if (((XTile.Tile)baseTile).nCamUID == ivRuleInfo.Uuid)
                {
                    ((XTile.Tile)baseTile).SetIVRuleInfo(ivRuleInfo);
                }
            }

            return 0;
        }

        /// <summary>
        /// Starts or stops two-way talk for one camera. On stop, bMic is cleared right away without
        /// waiting for the reply; on start, bMic is set only in Res_MediaTalk.
        /// </summary>
        public int Req_MediaTalk(XTile.Tile tile, bool bStart)
        {
            if (!bStart)
                tile.bMic = false;


            CommonLib.RequestObj ReqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.OUT_CHANNEL_MEDIA_TALK);
            ReqObj.m_nScreenID = m_nScreenID;
            // A new sequence ID is taken for each talk request.
            ReqObj.m_nSeqID = CommonLib.CommUtil.GetNextSeqID();

            CommonLib.Control.MediaTalkCtrl mediaTalk = new CommonLib.Control.MediaTalkCtrl();
            mediaTalk.Uuid = tile.nCamUID;
            mediaTalk.AddTalkEntry(tile.nCamUID, tile.nCurProfile, tile.nMediaID, tile.nDeviceUID);
            mediaTalk.m_nControl = bStart ? CommonLib.MEDIA_CONTROL.TALK_ON : CommonLib.MEDIA_CONTROL.TALK_OFF;

            ReqObj.m_lstData.Add(mediaTalk);

            return RequestEx(ref ReqObj);
        }

        /// <summary>
        /// Handles the talk reply. The tile is found by the media ID of the first talk entry, and
        /// replies for unknown or non-Tile tiles return ERR_MEDIA_OPEN_ID_NOTFOUND.
        /// </summary>
        public int Res_MediaTalk(CommonLib.RequestObj resObj)
        {
            // SUCCESS_ALREADY means talk was already in the requested state, so nothing changes.
            if (resObj.m_nResCode == CommonLib.RES_CODE.SUCCESS_ALREADY)
            {
                return 0;
            }

            CommonLib.Control.MediaTalkCtrl mediaTalk = (CommonLib.Control.MediaTalkCtrl)resObj.m_lstData[0];

            CommonLib.Control.MediaTalkCtrl.TalkEntry talkEntry = mediaTalk.m_lstEntry[0];
            XTile.BaseTile baseTile = m_TileCenter.GetTileWithMediaID(talkEntry.m_nMediaID);
            if (baseTile == null)
                return (int)CommonLib.RES_CODE.ERR_MEDIA_OPEN_ID_NOTFOUND;

            if (baseTile.GetType() != typeof(XTile.Tile))
                return (int)CommonLib.RES_CODE.ERR_MEDIA_OPEN_ID_NOTFOUND;

            if (mediaTalk.m_nControl == CommonLib.MEDIA_CONTROL.TALK_ON && resObj.m_nResCode == CommonLib.RES_CODE.SUCCESS)
            {
                // A successful TALK_ON may carry a TalkEntity with the device's audio format
                // (codec, sample rate, bits, channels, frame size). It is applied only when the
                // reply includes one.
                CommonLib.Channels.Entities.TalkEntity talkEntity = resObj.m_lstData.Find(data => data.GetType() == typeof(CommonLib.Channels.Entities.TalkEntity)) as CommonLib.Channels.Entities.TalkEntity;
                if (talkEntity != null)
                {
                    ((XTile.Tile)baseTile).SetTalkEntityInfo(talkEntity.m_nCodec, talkEntity.m_nSampleRate, talkEntity.m_nBitsPerSample, talkEntity.m_nChannel, talkEntity.m_nFrameSize);
                }
                ((XTile.Tile)baseTile).bMic = true;
                if (!((XTile.Tile)baseTile).bMic)
                {
                    Req_MediaTalk((XTile.Tile)baseTile, false);
                    MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonLib.Language.GetInstance().GetText("IDS_CMS_MIC_CONNECT_ERR"), "ERR_MIC_FAILED");
                }
            }
            else
            {
                ((XTile.Tile)baseTile).bMic = false;
                // Any non-TALK_ON reply, or a failed TALK_ON, leaves the mic off. Only an actual
                // failure code shows the mic-failure message.
                if (resObj.m_nResCode != CommonLib.RES_CODE.SUCCESS)
                {
                    MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"), CommonLib.Language.GetInstance().GetText("IDS_CMS_FAIL_MIC"), "ERR_MIC_FAILED");
                }
            }

            return 0;
        }

        /// <summary>
        /// Starts or stops recording on the device itself. This is separate from the local
        /// recording that Req_MediaClose stops. Start and stop differ in both the request type and
        /// the control value.
        /// </summary>
        public int Req_DeviceRecord(XTile.Tile tile, bool bStart)
        {
            CommonLib.RequestObj ReqObj = new CommonLib.RequestObj(bStart ? CommonLib.REQ_TYPE.OUT_CHANNEL_MEDIA_RECORD_OPEN : CommonLib.REQ_TYPE.OUT_CHANNEL_MEDIA_RECORD_CLOSE);
            ReqObj.m_nScreenID = m_nScreenID;

            CommonLib.Control.MediaCtrl mediaCtrl = new CommonLib.Control.MediaCtrl();
            mediaCtrl.Uuid = tile.nCamUID;
            mediaCtrl.ParentUuid = tile.nDeviceUID;
            mediaCtrl.m_nControl = bStart ? CommonLib.MEDIA_CONTROL.RECORD_ON : CommonLib.MEDIA_CONTROL.STOP;

            ReqObj.m_lstData.Add(mediaCtrl);

            return RequestEx(ref ReqObj);
        }

        /// <summary>
        /// Mirrors the device-record reply into every Tile showing that camera. The loop stops at
        /// the first matching tile that is selected, so matching tiles after it keep their old
        /// flag.
        /// </summary>
        public int Res_DeviceRecord(CommonLib.RequestObj ResObj)
        {
            CommonLib.Control.MediaCtrl mediaCtrl = (CommonLib.Control.MediaCtrl)ResObj.m_lstData[0];

            XTile.BaseTile[] arrTile = null;
            lock (m_TileCenter.TileList)
            {
                arrTile = m_TileCenter.TileList.ToArray();
            }
            foreach (XTile.BaseTile baseTile in arrTile)
            {
                if (baseTile.GetType() != typeof(XTile.Tile))
                    continue;

                if (((XTile.Tile)baseTile).nCamUID == mediaCtrl.Uuid)
                {
                    ((XTile.Tile)baseTile).bDeviceRecord = mediaCtrl.m_nControl == CommonLib.MEDIA_CONTROL.RECORD_ON ? true : false;
                    if (baseTile.bSelected)
                    {
                        NotifySelectedTileStatus(baseTile);
                        break;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Same update as Res_DeviceRecord, but for unsolicited record events. Here every matching
        /// tile is updated and each selected match is re-announced.
        /// </summary>
        public int Evt_MediaRecord(CommonLib.EventObj EvtObj)
        {
            CommonLib.Control.MediaCtrl mediaCtrl = (CommonLib.Control.MediaCtrl)EvtObj.m_lstData[0];

            XTile.BaseTile[] arrTile = null;
            lock (m_TileCenter.TileList)
            {
                arrTile = m_TileCenter.TileList.ToArray();
            }
            foreach (XTile.BaseTile baseTile in arrTile)
            {
                if (baseTile.GetType() != typeof(XTile.Tile))
                    continue;

                if (((XTile.Tile)baseTile).nCamUID == mediaCtrl.Uuid)
                {
                    ((XTile.Tile)baseTile).bDeviceRecord = mediaCtrl.m_nControl == CommonLib.MEDIA_CONTROL.RECORD_ON ? true : false;
                    if (baseTile.bSelected)
                    {
                        NotifySelectedTileStatus(baseTile);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Sends a live PTZ action for a tile. IMV channels and fisheye tiles with dewarp on are
        /// handled locally through their own handlers and return 0 without a network request.
        /// </summary>
        public int Req_PtzControl(XTile.Tile tile, CommonLib.Control.PTZ_ACTION nAction)
        {
            CommonLib.RequestObj ReqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.REQ_PTZ_CTRL);
            ReqObj.m_nScreenID = m_nScreenID;

            CommonLib.Control.PtzCtrl ptzCtrl = new CommonLib.Control.PtzCtrl();
            ptzCtrl.m_nCommand = CommonLib.Control.PTZ_COMMAND.PTZ_CMD_LIVE_ACTION;
            ptzCtrl.m_nAction = nAction;
            ptzCtrl.Uuid = tile.nCamUID;
            if (nAction == CommonLib.Control.PTZ_ACTION.ZOOM_IN || nAction == CommonLib.Control.PTZ_ACTION.ZOOM_OUT)
            {
                // Zoom uses the zoom speed as-is. Pan/tilt truncates first and then scales by 10,
                // so a speed value of 4.7 becomes 4 and then 40.
                ptzCtrl.m_nSpeed = (int)m_fZoomSpeedVal;
            }
            else
            {
                ptzCtrl.m_nSpeed = 10 * (int)m_fPTSpeedVal;
            }
            ptzCtrl.m_nSubViewIndex = m_nSubViewIndex;

            ReqObj.m_lstData.Add(ptzCtrl);

            /// IMV Event
            if ((tile.Status.m_nChannelSubType & CommonLib.Channels.CHANNEL_SUB_TYPE.IMV) == CommonLib.Channels.CHANNEL_SUB_TYPE.IMV)
            {
                ReqObj.m_nCommand = CommonLib.REQ_TYPE.REQ_IMV_CTRL;
                // A speed of 0 is replaced by 60 for the local IMV handler.
                ptzCtrl.m_nSpeed = ptzCtrl.m_nSpeed == 0 ? 60 : ptzCtrl.m_nSpeed;

                CommonLib.Control.PtzCtrl imvPTZCtrl = (CommonLib.Control.PtzCtrl)ReqObj.m_lstData[0];
                if (imvPTZCtrl != null)
                {
                    if (imvPTZCtrl.m_nCommand == CommonLib.Control.PTZ_COMMAND.PTZ_CMD_LIVE_ACTION)
                    {
                        // Movement, focus, zoom and snapshot actions start or update the local
                        // view. Any other live action, such as STOP, ends it.
                        if (imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.MOVE || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.F_FOCUS || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.N_FOCUS || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.PAN_RIGHT ||
                            imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.PAN_LEFT || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.TILT_UP || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.TILT_DOWN || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.SNAP_SHOT ||
                            imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.ZOOM_IN || imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.ZOOM_OUT)
                        {
                            IMVPtzEvent(imvPTZCtrl);
                        }
                        else
                        {
                            IMVPtzEventStop(imvPTZCtrl);
                        }
                    }
                    else if (imvPTZCtrl.m_nCommand == CommonLib.Control.PTZ_COMMAND.PTZ_CMD_PRESET_MOVE)
                    {
                        if (imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.PRESET_GOTO)
                        {
                            SetIMVPreset(imvPTZCtrl);
                        }
                        else if (imvPTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.STOP)
                        {
                            StopIMVPreset(imvPTZCtrl);
                        }
                    }

                }

                return 0;
            }

            // Dewarped fisheye tiles take the same action split as IMV, with a default speed of 60
            // when none is set.
            if (tile.Status.m_bFishEyeDewarpOn)
            {
                ReqObj.m_nCommand = CommonLib.REQ_TYPE.REQ_FISHEYE_CTRL;
                ptzCtrl.m_nSpeed = ptzCtrl.m_nSpeed == 0 ? 60 : ptzCtrl.m_nSpeed;

                CommonLib.Control.PtzCtrl fishEyePTZCtrl = (CommonLib.Control.PtzCtrl)ReqObj.m_lstData[0];
                if (fishEyePTZCtrl != null)
                {
                    if (fishEyePTZCtrl.m_nCommand == CommonLib.Control.PTZ_COMMAND.PTZ_CMD_LIVE_ACTION)
                    {
                        if (fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.MOVE || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.F_FOCUS || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.N_FOCUS || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.PAN_RIGHT ||
                            fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.PAN_LEFT || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.TILT_UP || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.TILT_DOWN || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.SNAP_SHOT ||
                            fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.ZOOM_IN || fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.ZOOM_OUT)
                        {
                            FisheyePtzEvent(fishEyePTZCtrl);
                        }
                        else
                        {
                            FisheyePtzEventStop(fishEyePTZCtrl);
                        }
                    }
                    else if (fishEyePTZCtrl.m_nCommand == CommonLib.Control.PTZ_COMMAND.PTZ_CMD_PRESET_MOVE)
                    {
                        if (fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.PRESET_GOTO)
                        {
                            SetFisheyePreset(fishEyePTZCtrl);
                        }
                        else if (fishEyePTZCtrl.m_nAction == CommonLib.Control.PTZ_ACTION.STOP)
                        {
                            StopFisheyePreset(fishEyePTZCtrl);
                        }
                    }
                }

                return 0;
            }

            LogLib.LogManager.OutputDebugString(LogLib.LOG_LEVEL.DEBUG, this, "PTZ MoveSpeed: " + ptzCtrl.m_nSpeed.ToString());

            return RequestEx(ref ReqObj);
        }

        /// <summary>
        /// Asks for a camera's preset list. For IMV sub-types, and for fisheye tiles with dewarp
        /// on, a GET_PTZ_PRESET_LIST sub-command is added. Unlike Req_PtzControl, the IMV test here
        /// is an exact match, not a bit test. The result code is not returned.
        /// </summary>
        private void Req_PTZ_PresetList(XTile.Tile tile)
        {
            CommonLib.RequestObj reqObj = new CommonLib.RequestObj();

            CommonLib.Control.PtzCtrl ptzInfo = new CommonLib.Control.PtzCtrl();
            ptzInfo.Uuid = tile.nCamUID;
            ptzInfo.m_nAction = CommonLib.Control.PTZ_ACTION.PRESET_LIST;
            ptzInfo.m_nCommand = CommonLib.Control.PTZ_COMMAND.PTZ_CMD_PRESET;
            reqObj.m_nScreenID = m_nScreenID;
            reqObj.m_lstData.Add(ptzInfo);
            reqObj.m_nCommand = CommonLib.REQ_TYPE.REQ_PTZ_CTRL;
            if (tile.Status.m_nChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.IMV || (tile.Status.m_nChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.FISHEYE && tile.Status.m_bFishEyeDewarpOn))
            {
                reqObj.m_nSubCommand = CommonLib.SUB_REQ_TYPE.GET_PTZ_PRESET_LIST;
            }
            RequestEx(ref reqObj);
        }

        /// <summary>
        /// Sends an area zoom for a rectangle given by two corner points, passed to the camera
        /// unchanged.
        /// </summary>
        public int Req_PtzAreaZoom(XTile.Tile tile, int nX1, int nY1, int nX2, int nY2)
        {
            CommonLib.RequestObj ReqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.REQ_PTZ_CTRL);
            ReqObj.m_nScreenID = m_nScreenID;

            CommonLib.Control.PtzCtrl ptzCtrl = new CommonLib.Control.PtzCtrl();
            ptzCtrl.m_nCommand = CommonLib.Control.PTZ_COMMAND.PTZ_CMD_AREA_ZOOM;
            ptzCtrl.Uuid = tile.nCamUID;
            ptzCtrl.m_nX1 = nX1;
            ptzCtrl.m_nY1 = nY1;
            ptzCtrl.m_nX2 = nX2;
            ptzCtrl.m_nY2 = nY2;

            ReqObj.m_lstData.Add(ptzCtrl);

            return RequestEx(ref ReqObj);
        }

        /// <summary>
        /// Area zoom by history step instead of a rectangle. It uses SELECT_ZOOM and also sets the
        /// parent device ID.
        /// </summary>
        public int Req_PtzAreaZoom(XTile.Tile tile, int nHistory)
        {
            CommonLib.RequestObj ReqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.REQ_PTZ_CTRL);
            ReqObj.m_nScreenID = m_nScreenID;

            CommonLib.Control.PtzCtrl ptzCtrl = new CommonLib.Control.PtzCtrl();
            ptzCtrl.ParentUuid = tile.nDeviceUID;
            ptzCtrl.Uuid = tile.nCamUID;
            ptzCtrl.m_nCommand = CommonLib.Control.PTZ_COMMAND.PTZ_CMD_AREA_ZOOM;
            ptzCtrl.m_nAction = CommonLib.Control.PTZ_ACTION.SELECT_ZOOM;
            ptzCtrl.m_nHistory = nHistory;

            ReqObj.m_lstData.Add(ptzCtrl);

            return RequestEx(ref ReqObj);
        }

        private delegate void DelePTZAthorityForm();
        /// <summary>
        /// Shows a fixed warning about PTZ authority being released after it goes unused,
        /// marshalled onto the UI thread with a blocking Invoke.
        /// </summary>
        private void PTZ_AuthorityForm()
        {
            if (InvokeRequired)
            {
                DelePTZAthorityForm dele = PTZ_AuthorityForm;
                this.Invoke(dele);
            }
            else
            {
                ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OK, "경고", "PTZ 미사용 1분 초과. 권한을 해제 합니다.", false, false, string.Empty, Screen.FromControl(this));
            }
        }

        /// <summary>
        /// Forwards a signature-verify request to the selected tile. It does nothing when no tile
        /// is selected or the selected one is not exactly an XTile.Tile.
        /// </summary>
        public void Request_verifySignature()
        {
            XTile.BaseTile tile = GetSelectedTile();
            if (tile != null && tile.GetType() == typeof(XTile.Tile))
            {
                ((XTile.Tile)tile).Request_verifySignature();
            }
        }

        /// <summary>
        /// Cancels signature verification on the selected tile, with the same checks as
        /// Request_verifySignature.
        /// </summary>
        public void Cancel_verifySignature()
        {
            XTile.BaseTile tile = GetSelectedTile();
            if (tile != null && tile.GetType() == typeof(XTile.Tile))
            {
                ((XTile.Tile)tile).Cancel_verifySignature();
            }
        }

        /// <summary>
        /// Grants or releases PTZ authority from the PTZ panel for the selected tile.
        /// </summary>
        public void Request_PTZAuthorityFromPtzPanel(bool GetAutho)
        {
            // The enable flag is set before a grant and cleared only after a release, so
            // m_bEnablePTZ is true while Req_PTZAuthority runs in both cases.
            if (GetAutho) m_bEnablePTZ = GetAutho;
            XTile.BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile != null)
                Req_PTZAuthority(tile, GetAutho);
            if (!GetAutho) m_bEnablePTZ = GetAutho;
		}
    }
}
