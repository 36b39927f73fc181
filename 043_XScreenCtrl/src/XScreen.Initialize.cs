/*
 * Sets up and tears down an XScreen control. Initialize fills the shared m_Params block and hands
 * it to the tile center, creates the DXGraphics wrapper, starts the decoding threads, and builds
 * the video tiles with callbacks into this control. It then adds the map tiles when the screen
 * type asks for them, applies the normal layout and starts the render thread. Release later stops
 * that thread, closes open media, deletes the tiles and frees the drawing resources. In between,
 * TileMediaControl reopens or closes a tile's stream, the user-cap methods apply permission bits
 * to running tiles, and the SetParam methods push m_Params changes to the tile center and
 * graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;

using LogLib;
using XScreenCtrl.Properties;
using XTile;
using LannoRia;
using CommonLib;
using CommonLib.Channels;
using PanoramaView;
using IManager = CommonLib.IManager;
using Channels = CommonLib.Channels;
using LOG_TYPE = CommonLib.LOG_TYPE;

namespace XScreenCtrl
{
    public partial class XScreen : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The order matters. m_Params gets its viewer and screen type before any SetXParams call.
        /// The graphics are built before the tiles because each tile takes its device, sprite,
        /// line, font and texture lists from m_DxGraphics. The layout is set before the render
        /// thread starts, so the first frames see a complete tile set.
        /// </summary>
        public void Initialize(uint nScreenID, Int32 nAdaptor, IManager.DeleRequest Request, Int32 nMaxTileCount,
            CommonLib.SCREEN_TYPE nScreenType, CommonLib.MAN_TYPE nManType, Func<MessageBoxIcon, MessageBoxButtons, String, String, Boolean, Boolean, String, Screen, bool> deleShowMessage)
        {
            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize Start");
            // Wraps the caller's message function in the control's own delegate type; each tile's
            // ShowMessage later reaches it through InvokeShowMessage.
            this.ShowMessage = new DeleShowMessage(deleShowMessage);
            m_nScreenID = nScreenID;
            RequestEx = Request;
            m_nViewerType = nManType;
            m_Params.nViewerType = nManType;
            m_Params.nScreenType = nScreenType;

            // The tile center gets m_Params only after the viewer and screen type are written, so
            // tiles see those values from the start.
            this.m_TileCenter.SetXParams(m_Params);
            // The tile center calls back into TileMediaControl whenever it needs a tile's stream
            // opened or closed.
            this.m_TileCenter.TileMediaControl = new TileCenter.DeleTileMediaControl(this.TileMediaControl);

            // The screen type is a bit set. Masking with MAP and comparing to MAP is true only
            // when that bit is on, and only then are the map tiles created below.
            bool bInitMapTile = ((byte)(m_Params.nScreenType & SCREEN_TYPE.MAP)) == (byte)SCREEN_TYPE.MAP ? true : false;

            m_DxGraphics = new DXGraphics(nAdaptor, this, this.m_TileCenter, bInitMapTile);
            m_DxGraphics.SetXParams(m_Params);
            // Screen captures finished by the graphics layer are reported back through
            // ResScreenCapture.
            m_DxGraphics.deleResScreenCapture = new DXGraphics.DeleResScreenCapture(this.ResScreenCapture);
            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize Start: m_DxGraphics Created");

            // Rounds up: with a per-thread limit of 4, 16 tiles give 15/4+1 = 4 threads, and 17
            // tiles give 16/4+1 = 5.
            int nDecThreadCount = (nMaxTileCount - 1) / CommonLib.DEF_VALUE.MAX_TILE_IN_DEC_THREAD + 1;
            // The control's bSetupMode picks the decoding-thread variant, while each tile's own
            // setup flag (below) comes from the SETUP bit of the screen type.
            if (this.bSetupMode)
                this.m_TileCenter.StartSetupVideoDecodingThread(nDecThreadCount);
            else
                this.m_TileCenter.StartVideoDecodingThread(nDecThreadCount);

            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize Start: DecodingThreadStart");

            m_nMaxTileCount = nMaxTileCount;
            // Each tile's ID is the tile center's count plus one. AddTile at the end of the loop
            // grows that count, so the IDs run 1, 2, 3 and so on when the center starts empty.
            for (Int32 i = 0; i < nMaxTileCount; i++)
            {
                // The graphics' texture lists are passed by ref, so every tile works on the same
                // lists owned by m_DxGraphics.
                XTile.Tile tile = new XTile.Tile((UInt32)(m_TileCenter.Count + 1), this.m_DxGraphics.dxDevice, this.m_DxGraphics.dxSprite,
                                                  this.m_DxGraphics.dxLine, this.m_DxGraphics.dxFont, this.m_DxGraphics.PixFormat,
                                                  this.m_DxGraphics.DsDevice, this.m_DxGraphics.lstTexture, ref this.m_DxGraphics.m_lstVideoTexture,
                                                  ref this.m_DxGraphics.m_lstIVTexture, ref this.m_DxGraphics.m_lstMetaTexture, ref this.m_DxGraphics.m_lstFigureTexture,
                                                  ref this.m_DxGraphics.m_lstIVIDTexture);
                // These delegates route tile events (close, listen, talk, sound restore, progress,
                // verification, record stop) back into this control's request methods.
                tile.ShowMessage = new DeleShowMessage(this.InvokeShowMessage);
                tile.Fire_MediaClose = new Del_MediaClose(this.Req_MediaClose);
                tile.Fire_MediaListen = new Del_MediaListen(this.Req_MediaListen);
                tile.Fire_MediaTalk = new Del_MediaTalk(this.Req_MediaTalk);
                tile.Fire_RestoreDxSound = new Del_RestoreDxSound(this.Dele_RestoreDxSound);
                tile.SetXParams(m_Params);
                // Only the tile with ID 1 starts out selected.
                tile.bSelected = (tile.nTileID == 1) ? true : false;
                tile.bSetupMode = ((byte)(m_Params.nScreenType & SCREEN_TYPE.SETUP)) == (byte)SCREEN_TYPE.SETUP ? true : false;
                tile.OnTalkMediaData = new Del_TalkMediaData(this.OnTalkMediaData);
                tile.OnPlaybackTime = new Del_PlaybackTime(this.OnPlaybackTime);
                tile.OnNotifySelectedTileStatus = new Del_NotifySelectedTileStatus(this.NotifySelectedTileStatus);
                tile.OnGetIVRuleInfo = new Del_GetIVRuleInfo(this.Req_IVRuleInfo);
                tile.OnNotifyProgress = new XTile.DeleNotifyProgress(this.OnNotifyProgressFunc);
                tile.OnNotifyReceiveMedia = new XTile.Del_NotifyReceiveMedia(this.NotifyReceiveMedia);
                tile.OnNotifyVerifyComplete = new DeleNotifyVerifyComplete(this.OnNotifyCompleteFunc);
                tile.InsertLogRecordStop = new DeleInsertLogRecordStop(this.InsertLogRecordStop);
                tile.SetCommonResource(m_lstBrush);

                // When the PTZ authorization setting is off, every tile is granted PTZ
                // authorization up front.
                if (!CommonLib.INI_VALUE.PTZ_AUTHOLIZE)
                {
                    tile.Status.m_bPTZautho = true;
                }

                tile.SetXParams(this.Params);

                // Playback support is built only for the video manager, its export mode and setup.
                // Other viewer types get tiles without it.
                if (this.m_nViewerType == MAN_TYPE.VIDEOMANAGER ||
                    this.m_nViewerType == MAN_TYPE.VIDEOMANAGER_EXPORT ||
                    this.m_nViewerType == MAN_TYPE.SETUP)
                {
                    tile.InitTilePlayBack(this.m_DxGraphics.dxDevice);
                }

                // Must come last in the loop: the next tile's ID is read from the count this call
                // increases.
                this.m_TileCenter.AddTile(tile);
            }

            // Built with the callback-only constructor, so the timer has an infinite due time and
            // does not fire until its schedule is changed.
            m_timerWheelZoom = new System.Threading.Timer(this.OnTimer_WheelZoom);
            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize Start: Tile Created");
            if (bInitMapTile)
            {
                // The main map tile takes the next ID after the video tiles; with 16 video tiles
                // it gets 17.
                LannoRia.MapTile lannoRia = new LannoRia.MapTile((UInt32)(m_TileCenter.Count + 1), this.m_DxGraphics.dxDevice);
                lannoRia.bSetupMode = ((byte)(m_Params.nScreenType & SCREEN_TYPE.SETUP)) == (byte)SCREEN_TYPE.SETUP ? true : false;
                lannoRia.DeleXMapOder = new MapTile.XMapOrderToXScreen(this.Req_MapOrderToXScreen);
                lannoRia.OnRequest += new MapTile.RequestEvent(Maptile_OnRequest);
                lannoRia.DoDragDrop += new MapTile.DragDropEvent(Maptile_DoDragDrop);
                lannoRia.DeleGetUserCap = new MapTile.GetUserCapDelegate(this.GetUserCap);
                lannoRia.SetXParams(m_Params);
                lannoRia.Set_WindowHandle(this);
                this.m_TileCenter.AddTile(lannoRia);

                //
                // MiniMap
                //
                LannoRia.MapTile xMiniMapTile = new LannoRia.MapTile((UInt32)(m_TileCenter.Count + 1), this.m_DxGraphics.dxDevice);
                xMiniMapTile.bSetupMode = ((byte)(m_Params.nScreenType & SCREEN_TYPE.SETUP)) == (byte)SCREEN_TYPE.SETUP ? true : false;
                xMiniMapTile.DeleXMapOder = new MapTile.XMapOrderToXScreen(this.Req_MapOrderToXScreen);
                xMiniMapTile.OnRequest += new MapTile.RequestEvent(Maptile_OnRequest);
                xMiniMapTile.DoDragDrop += new MapTile.DragDropEvent(Maptile_DoDragDrop);
                xMiniMapTile.DeleGetUserCap = new MapTile.GetUserCapDelegate(this.GetUserCap);
                xMiniMapTile.SetXParams(m_Params);
                xMiniMapTile.Set_WindowHandle(this);
                // This second map tile is marked as a mini map and stored in MiniMapTile, not
                // passed to AddTile like the main map tile.
                xMiniMapTile.nMapType = MAP_TYPE.MINIMAP;

                this.m_TileCenter.MiniMapTile = xMiniMapTile;
            }
            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize Start: Map Tile Created");

            // The normal-mode layout comes from _SetLayoutPatternByMaxTileCount, based on
            // m_nInitLayoutPattern, and is applied before rendering begins.
            CommonLib.LAYOUT_PATTERN baseLayoutPattern = this._SetLayoutPatternByMaxTileCount(m_nInitLayoutPattern, CommonLib.SCREEN_MODE.NORMAL);
            m_TileCenter.SetLayoutPattern(CommonLib.SCREEN_MODE.NORMAL, baseLayoutPattern);
            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize Start:SetLayoutPattern" );

            // The flag is raised before the thread starts. Release lowers it and then joins, which
            // ends the render loop.
            this.m_bRenderThread = true;
            this.m_hRenderThread = new Thread(new ThreadStart(delegate() { this.Thread_VideoRender(); }));
            // Screens with ID 0 or 1 render at the highest thread priority; all others keep the
            // default.
            if (m_nScreenID <= 1)
            {
                this.m_hRenderThread.Priority = ThreadPriority.Highest;
            }
            this.m_hRenderThread.Start();

            this.Evt_EventTable();

            // The panorama mediator is given this screen's ID and the same request delegate the
            // screen uses.
            this.m_PanoramaViewMediator = new PanoramaViewMediator(m_nScreenID, this.RequestEx);

            LogManager.OutputDebugString(LogType.DEVICE, this, "[INIT]XScreen Initialize End");
        }

        /// <summary>
        /// Logs a record-stop entry from m_timeRecordStart to the tile's tRecTime, but only when
        /// recording isn't automatic. The argument must be an XTile.Tile, because it is cast
        /// directly.
        /// </summary>
        public void InsertLogRecordStop(XTile.BaseTile tile)
        {
            if (!this.m_bAutoRecord)
            {
                this.Req_LogInsert(((XTile.Tile)tile).nDeviceUID, ((XTile.Tile)tile).nCamUID, this.m_timeRecordStart, ((XTile.Tile)tile).tRecTime, LOG_TYPE.RECORD_END);
            }
        }

        private void Dele_RestoreDxSound()
        {
            // Called from a non-UI thread, it re-enters itself synchronously on the control's
            // thread through Invoke, so the sound restore always runs on the UI thread.
            if (this.InvokeRequired)
            {
                Del_RestoreDxSound dele = new Del_RestoreDxSound(this.Dele_RestoreDxSound);
                this.Invoke(dele);
            }
            else
            {
                if (this.m_DxGraphics != null)
                {
                    this.m_DxGraphics.RestoreDxSound();
                }
            }
        }

        /// <summary>
        /// When MediaOpen is true, the stream is reopened in a way that depends on its type. LIVE
        /// opens at the current time with profile 0. RECORD and RECORD_BUPLOAD open at the tile's
        /// record time. BACKUP opens the tile's file and then asks for a snapshot. When MediaOpen
        /// is false, the tile's media is closed.
        /// </summary>
        private void TileMediaControl(XTile.Tile tile, bool MediaOpen)
        {
            int rlt = 0;
            if (MediaOpen)
            {
                if (tile.Status.m_nStreamType == CommonLib.STREAM_TYPE.LIVE)
                {
                    rlt = this.Req_MediaOpen(tile, tile.Status.m_DeviceUuid, tile.Status.m_CamUuid,
                                             tile.Status.m_nStreamType, CommonLib.SYSTEM_TIME.Now, null, -1, false, 0);
                    // On a memory-full result, the LIGHTHOUSE viewer reports through
                    // Req_VMD_CameraResult, and the others show one message box keyed by the error
                    // name. The localized text holds a literal backslash-n, which is turned into a
                    // real line break.
                    if ((int)ERROR_CODE.ERR_SYSTEM_MEMORY_FULL == rlt)
                    {
                        if (this.m_nViewerType == CommonLib.MAN_TYPE.LIGHTHOUSE)
                        {
                            this.Req_VMD_CameraResult(tile);
                        }
                        else
                        {
                            this.MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
                                                     CommonLib.Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"),
                                                     "ERR_SYSTEM_MEMORY_FULL");
                        }
                    }
                }
                else if (tile.Status.m_nStreamType == CommonLib.STREAM_TYPE.RECORD || 
                    tile.Status.m_nStreamType == CommonLib.STREAM_TYPE.RECORD_BUPLOAD)
                {
                    bool bPause = false;
                    // A playback speed of 0 means the tile was paused, so the stream is reopened
                    // paused.
                    if (tile.Status.m_nPbSpeed == 0)
                    {
                        bPause = true;
                    }

                    // In the video manager the stream is not reopened; only a PAUSE playback
                    // control is sent. rlt stays 0, so the memory-full check below cannot trigger
                    // on this path.
                    if (this.m_nViewerType == MAN_TYPE.VIDEOMANAGER)
                    {
                        this.Req_TilePlayBackControl(tile, PLAYBACK_CONTROL.PAUSE);
                    }
                    else
                    {
                        rlt = this.Req_MediaOpen(tile, tile.Status.m_DeviceUuid, tile.Status.m_CamUuid,
                                                 tile.Status.m_nStreamType, tile.tRecTime, null, -1, bPause, tile.Status.m_nCurProfile);
                    }

                    if ((int)ERROR_CODE.ERR_SYSTEM_MEMORY_FULL == rlt)
                    {
                        if (this.m_nViewerType == CommonLib.MAN_TYPE.LIGHTHOUSE)
                        {
                            this.Req_VMD_CameraResult(tile);
                        }
                        else
                        {
                            this.MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
                                                     CommonLib.Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"),
                                                     "ERR_SYSTEM_MEMORY_FULL");
                        }
                    }
                }
                else if (tile.Status.m_nStreamType == CommonLib.STREAM_TYPE.BACKUP)
                {
                    bool bPause = false;
                    if (tile.Status.m_nPbSpeed == 0)
                    {
                        bPause = true;
                    }
                    rlt = this.Req_MediaOpen(tile, tile.Status.m_DeviceUuid, tile.Status.m_CamUuid,
                                             tile.Status.m_nStreamType, tile.tRecTime, tile.Status.m_strFileName, -1, bPause, 0);
                    if ((int)ERROR_CODE.ERR_SYSTEM_MEMORY_FULL == rlt)
                    {
                        if (this.m_nViewerType == CommonLib.MAN_TYPE.LIGHTHOUSE)
                        {
                            this.Req_VMD_CameraResult(tile);
                        }
                        else
                        {
                            this.MessageBoxSingleton(CommonLib.Language.GetInstance().GetText("IDS_CMS_WARNING"),
                                                     CommonLib.Language.GetInstance().GetText("IDS_CMS_SYSTEM_MEMORY_FULL_WARNING").Replace("\\n", "\n"),
                                                     "ERR_SYSTEM_MEMORY_FULL");
                        }
                        // Leaves before the snapshot request, so a backup that failed to open for
                        // lack of memory asks for no snapshot.
                        return;
                    }

                    // The snapshot request is built only when a response handler is attached. It
                    // carries one time entry starting at the tile's record time, the backup file
                    // name, track -1, no pause, profile 0 and the tile's media ID.
                    if (this.DeleOnResponse != null)
                    {
                        RequestObj requestObj = new RequestObj(REQ_TYPE.REQUEST_SAVE_SNAPSHOT);
                        CommonLib.Control.MediaReq.TimeInfo timeInfo = new CommonLib.Control.MediaReq.TimeInfo();
                        timeInfo.m_tStart = tile.tRecTime;
                        CommonLib.Control.MediaReq mediaReq = new CommonLib.Control.MediaReq();
                        mediaReq.m_nScreenID = this.m_nScreenID;
                        mediaReq.m_nTileID = tile.nTileID;
                        mediaReq.m_nStreamType = tile.Status.m_nStreamType;
                        mediaReq.Uuid = tile.Status.m_CamUuid;
                        mediaReq.m_lstTime.Add(timeInfo);
                        mediaReq.m_strFileName = tile.Status.m_strFileName;
                        mediaReq.m_nTrackID = -1;
                        mediaReq.m_bPause = false;
                        mediaReq.m_nProfile = 0;
                        mediaReq.m_nMediaID = tile.nMediaID;
                        requestObj.m_lstData.Add(mediaReq);
                        DeleOnResponse(requestObj);
                    }
                }
            }
            else
            {
                // Closing passes false for every option flag.
                this.Req_MediaClose(tile, false, false, false, false);
            }
        }

        /// <summary>
        /// Needs m_DxGraphics to exist, since the map is built from its device, sprite, line, font,
        /// pixel format and sound device. The setup flag is then taken again from the SETUP bit of
        /// the screen type.
        /// </summary>
        private void CreateMapTile(LannoRia.MapTile tile)
        {
            tile.CreateMap(m_DxGraphics.dxDevice, m_DxGraphics.dxSprite, m_DxGraphics.dxLine, m_DxGraphics.dxFont, m_DxGraphics.PixFormat, m_DxGraphics.DsDevice);
            tile.bSetupMode = ((byte)(m_Params.nScreenType & SCREEN_TYPE.SETUP)) == (byte)SCREEN_TYPE.SETUP ? true : false;
        }

        private void DisposeMapTile(LannoRia.MapTile tile)
        {
            tile.Dispose_MapTile();
        }

        /// <summary>
        /// Teardown order: stop the render thread and the zoom timer first, so no drawing or
        /// callbacks race the cleanup. Then close media and delete tiles, and only then free the
        /// brushes and graphics the tiles were using.
        /// </summary>
        private void Release()
        {
            this.m_bRenderThread = false;
            // Waits up to 5000 ms for the render loop to notice the cleared flag. If the thread is
            // still alive after that, it is aborted and then joined without a time limit.
            if (m_hRenderThread != null &&
                  !m_hRenderThread.Join(5000))
            {
                if (m_hRenderThread.IsAlive)
                {
                    m_hRenderThread.Abort();
                    m_hRenderThread.Join();
                }
            }

            if (this.m_timerWheelZoom != null)
            {
                // Timer.Dispose with a wait handle signals once queued callbacks have finished.
                // Waiting on it means OnTimer_WheelZoom cannot run against the objects released
                // below.
                System.Threading.WaitHandle hDisposed = new System.Threading.AutoResetEvent(false);
                this.m_timerWheelZoom.Dispose(hDisposed);
                hDisposed.WaitOne();
                hDisposed.Close();
                this.m_timerWheelZoom = null;
            }

            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosing -= this.ParentForm_FormClosing;
            }

            if (m_TileCenter != null)
            {
                // The tile list is locked while it is walked. Only tiles whose exact type is
                // XTile.Tile and that have media open are closed; map tiles are skipped.
                lock (m_TileCenter.TileList)
                {
                    for (int i = 0; i < m_TileCenter.TileList.Count; i++)
                    {
                        XTile.BaseTile tile;
                        tile = m_TileCenter.TileList[i];
                        if (tile.GetType() == typeof(XTile.Tile))
                        {
                            if (((XTile.Tile)tile).bMediaOpen)
                            {
                                this.Req_MediaClose((XTile.Tile)tile, false, false, false, false);
                            }
                        }
                    }
                }
                LannoRia.MapTile mapTile = this.m_TileCenter.GetMapTile();
                if (mapTile != null)
                {
                    // Removing a newly built delegate works because delegates compare equal by
                    // target and method, so this unhooks the handlers attached in Initialize.
                    mapTile.OnRequest -= new LannoRia.MapTile.RequestEvent(Maptile_OnRequest);
                    mapTile.DoDragDrop -= new LannoRia.MapTile.DragDropEvent(Maptile_DoDragDrop);
                }
                // After the tiles are deleted and the center is disposed, the field is nulled, so
                // a later Release skips this block and SetIVEnable stops forwarding.
                this.m_TileCenter.DeleteAllTile();
                this.m_TileCenter.Dispose();
                this.m_TileCenter = null;
            }

            if (m_curZoomIn != null)
            {
                // The cursor's native icon handle is destroyed before the managed object is
                // disposed. The field is nulled, so the second check further down finds nothing to
                // do.
                DestroyIcon(this.m_curZoomIn.Handle);
                this.m_curZoomIn.Dispose();
            }
            this.m_curZoomIn = null;

            // The brushes were lent to every tile through SetCommonResource, so they are disposed
            // only after all tiles are gone. Each slot is nulled even if it was already empty.
            for (int j = 0; j < m_lstBrush.Length; j++)
            {
                if (m_lstBrush[j] != null)
                {
                    m_lstBrush[j].Dispose();
                }
                m_lstBrush[j] = null;
            }

            // The graphics go last because the tiles and map tiles were created on its device,
            // sprite, line and font.
            if (this.m_DxGraphics != null)
            {
                this.m_DxGraphics.Dispose();
            }
            this.m_DxGraphics = null;

            // Dropping these notification delegates lets their subscribers be collected along with
            // this control.
            if (DeleChangeList != null)
                DeleChangeList = null;

            if (m_NotifySelectedTileStatus != null)
                m_NotifySelectedTileStatus = null;

            if (m_NotifyMenuFunction != null)
                m_NotifyMenuFunction = null;

            if (m_NotifyAlarmInClick != null)
                m_NotifyAlarmInClick = null;

            if (m_curZoomIn != null)
                DestroyIcon(m_curZoomIn.Handle);
            m_curZoomIn = null;

            // Forces a full collection right after the large DirectX and tile objects have been
            // released.
            GC.Collect();
        }

        /// <summary>
        /// Reloads language text only in the main map tile from GetMapTile. If no map tile exists,
        /// nothing happens.
        /// </summary>
        private void Init_XMapLanguage()
        {
            LannoRia.MapTile tile = m_TileCenter.GetMapTile();

            if (tile != null)
            {
                tile.Init_Language();
            }
        }

        /// <summary>
        /// Applies a user group's permissions to every tile with open media. For covert cameras,
        /// the covert mask follows OPEN_COVERT_LIVE on live tiles and OPEN_COVERT_PLAY on record
        /// tiles; other stream types are left unchanged. It also stops recording, PTZ and live
        /// playback where the matching permission is missing.
        /// </summary>
        public void SetUserCapToTiles(Channels.UserGroup userGroup)
        {
            List<XTile.Tile> tileList = this.m_TileCenter.GetTileWithMediaOpenStatus();

            for (int i = 0; i < tileList.Count; i++)
            {
                tileList[i].SetUserCap(userGroup.m_nPermission);
                CommonLib.BaseUnit pUnit = this.m_DataCenter.GetChannel(tileList[i].nCamUID);

                if (pUnit != null && pUnit.ChannelType == CommonLib.CHANNEL_TYPE.CAMERA)
                {
                    Camera pCamera = (Camera)pUnit;
                    if (pCamera.m_bCovert == true)
                    {
                        if (tileList[i].nStreamType == CommonLib.STREAM_TYPE.LIVE)
                        {
                            // A bit is missing when masking leaves less than the bit itself. For
                            // example, permission 0b0101 masked with a bit of 0b0010 gives 0,
                            // which differs from 0b0010, so the covert mask is turned on.
                            if (((uint)tileList[i].nUserCap & (uint)CommonLib.USER_CAP.OPEN_COVERT_LIVE) != (uint)CommonLib.USER_CAP.OPEN_COVERT_LIVE)
                            {
                                tileList[i].Status.m_bCovert = true;
                            }
                            else
                            {
                                tileList[i].Status.m_bCovert = false;
                            }
                        }
                        else if (tileList[i].nStreamType == CommonLib.STREAM_TYPE.RECORD)
                        {
                            if (((uint)tileList[i].nUserCap & (uint)CommonLib.USER_CAP.OPEN_COVERT_PLAY) != (uint)CommonLib.USER_CAP.OPEN_COVERT_PLAY)
                            {
                                tileList[i].Status.m_bCovert = true;
                            }
                            else
                            {
                                tileList[i].Status.m_bCovert = false;
                            }
                        }
                    }
                }

                // Without RECORD_START, each recording tile is stopped: the message is shown once
                // per tile, listening is turned off when audio was requested but the speaker is
                // off, and a record-stop log is written.
                if (((uint)userGroup.m_nPermission & (uint)CommonLib.USER_CAP.RECORD_START) != (uint)CommonLib.USER_CAP.RECORD_START)
                {
                    if (tileList[i].Status.m_bRecord)
                    {
                        this.ShowRecordOffMessage();
                        if (tileList[i].bAudioReq && !tileList[i].bSpeaker)
                        {
                            //listen off
                            this.Req_MediaListen(tileList[i], false);
                        }

                        tileList[i].MediaRecord(false, "", "", "", "", "", CommonLib.RECORD_FILE_TYPE.RAW);
                        this.InsertLogRecordStop(tileList[i]);
                    }
                }

                // Only the selected tile has its PTZ movement and arrow cleared when PTZ_CONTROL
                // is missing. Either way, its status is sent out again so menus reflect the new
                // rights.
                if (tileList[i].bSelected)
                {
                    if (((uint)userGroup.m_nPermission & (uint)CommonLib.USER_CAP.PTZ_CONTROL) != (uint)CommonLib.USER_CAP.PTZ_CONTROL)
                    {
                        tileList[i].ArrowStatus = XTile.REGION_TYPE.NONE;
                        this.Req_PtzControl(tileList[i], CommonLib.Control.PTZ_ACTION.STOP);
                    }
                    this.NotifySelectedTileStatus(tileList[i], false);
                }

                // Without BACKUP_START, a tile in live playback has its media closed.
                if (((uint)userGroup.m_nPermission & (uint)CommonLib.USER_CAP.BACKUP_START) != (uint)CommonLib.USER_CAP.BACKUP_START)
                {
                    if (tileList[i].Status.m_bLivePlayback)
                    {
                        this.Req_MediaClose(tileList[i], true, false, false, true);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the new rights in m_Params and passes them to the tile center. It then acts on at
        /// most two tiles: the one tile GetRecordTile reports, and the selected tile. It does not
        /// walk every tile like SetUserCapToTiles. Both checks require the exact XTile.Tile type.
        /// </summary>
        public void SetUserCap(CommonLib.USER_CAP nUserCap)
        {
            m_Params.nUserCap = nUserCap;
            this.m_TileCenter.SetXParams(m_Params);

            if (((uint)nUserCap & (uint)CommonLib.USER_CAP.RECORD_START) != (uint)CommonLib.USER_CAP.RECORD_START)
            {
                XTile.BaseTile recordTile = null;
                recordTile = this.m_TileCenter.GetRecordTile();
                if (recordTile != null)
                {
                    if (recordTile.GetType() == typeof(XTile.Tile))
                    {
                        this.ShowRecordOffMessage();
                        if (((XTile.Tile)recordTile).bAudioReq &&
                            !((XTile.Tile)recordTile).bSpeaker)
                        {
                            //listen off
                            this.Req_MediaListen((XTile.Tile)recordTile, false);
                        }

                        ((XTile.Tile)recordTile).MediaRecord(false, "", "", "", "", "", CommonLib.RECORD_FILE_TYPE.RAW);
                        this.InsertLogRecordStop(recordTile);
                    }
                }
            }

            XTile.BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile != null)
            {
                if (tile.GetType() == typeof(XTile.Tile))
                {
                    if ((((uint)nUserCap) & ((uint)CommonLib.USER_CAP.PTZ_CONTROL)) !=
                              (uint)CommonLib.USER_CAP.PTZ_CONTROL)
                    {
                        ((XTile.Tile)tile).ArrowStatus = XTile.REGION_TYPE.NONE;
                        this.Req_PtzControl((XTile.Tile)tile, CommonLib.Control.PTZ_ACTION.STOP);
                    }
                    this.NotifySelectedTileStatus(tile, false);
                }
            }
        }

        /// <summary>
        /// Takes effect only for the LIGHTHOUSE viewer; other viewer types ignore the call. A later
        /// SetParam call overwrites nBufferingSec with its own argument, which defaults to 0.
        /// </summary>
        public void SetParam_BufferingDuration(int sec)
        {
            if (this.m_nViewerType == CommonLib.MAN_TYPE.LIGHTHOUSE)
            {
                m_Params.nBufferingSec = sec;
                // The value is pushed only when both components exist. Before Initialize, it waits
                // in m_Params until Initialize passes the block to the tile center and graphics.
                if (m_TileCenter != null && m_DxGraphics != null)
                {
                    m_TileCenter.SetXParams(m_Params);
                    m_DxGraphics.SetXParams(m_Params);
                }

                if (m_TileCenter != null && m_DxGraphics != null)
                {
                    m_TileCenter.SetXParams(m_Params);
                    m_DxGraphics.SetXParams(m_Params);
                }
            }
        }

        #region PARAMETER

        /// <summary>
        /// Copies every display setting into m_Params, then applies two overrides. A PLAYBACK
        /// viewer given 0 low-profile tiles gets 16. A LIGHTHOUSE viewer with the frame-rate
        /// setting on has SHOW_FRAME_RATE added to the OSD flags. The block is pushed only when
        /// both the tile center and graphics exist.
        /// </summary>
        public void SetParam(DISPLAY_OSD_TYPE nDisplayOSD,
                                CommonLib.DATE_FORMAT_TYPE nDateFormat,
                                CommonLib.TIME_FORMAT_TYPE nTimeFormat,
                                bool bViewCamName2, bool bKeepAspectRatio,
                                int nEventSingleMode,
                                int nLowProfileTileNum,
                                int nFullDecTileNum,
                                int nDeblockingTileNum,
                                int nBufferingSec = 0,
                                bool bUseDigitalSignature = false)
        {
            LogManager.OutputDebugString(LogLib.LogType.DEVICE, this,
                string.Format("[XScreen] nDisplayOSD: {0}, nDateFormat: {1}, nTimeFormat: {2}, bViewCamName2: {3}, bKeepAspectRatio: {4}, nEventSingleMode: {5}, nLowProfileTileNum: {6}, nFullDecTileNum: {7}, nDeblockingTileNume: {8}, nBufferingSec: {9}, bUserDigitalSignature: {10}",
                nDisplayOSD, nDateFormat, nTimeFormat, bViewCamName2, bKeepAspectRatio, nEventSingleMode, nLowProfileTileNum, nFullDecTileNum, nDeblockingTileNum, nBufferingSec, bUseDigitalSignature));
            // Logs the configured maximum buffering count next to the incoming values for
            // diagnosis.
            LogManager.OutputDebugString(LogLib.LogType.DEVICE, this,
                string.Format("[XScreen] MAX_BUFFERING_COUNT : {0}", CommonLib.INI_VALUE.MAX_BUFFERING_COUNT));

            m_Params.nDisplayOSD = nDisplayOSD;
            m_Params.nDateFormat = nDateFormat;
            m_Params.nTimeFormat = nTimeFormat;
            m_Params.bViewCamName2 = bViewCamName2;
            m_Params.bKeepAspectRatio = bKeepAspectRatio;
            m_Params.nEventSingleMode = nEventSingleMode;
            m_Params.nLowProfileTileNum = nLowProfileTileNum;
            m_Params.nFullDecTileNum = nFullDecTileNum;
            m_Params.nDeblockingTileNum = nDeblockingTileNum;
            m_Params.nBufferingSec = nBufferingSec;
            m_Params.bUserDigitalSigniture = bUseDigitalSignature;

            // A zero low-profile count is treated as unset for PLAYBACK: passing 0 gives 16, while
            // any other value is kept.
            if (this.m_Params.nViewerType == CommonLib.MAN_TYPE.PLAYBACK && m_Params.nLowProfileTileNum == 0)
                m_Params.nLowProfileTileNum = 16;

            // The bitwise OR keeps the OSD flags the caller chose and only adds the frame-rate
            // display.
            if (m_nViewerType == CommonLib.MAN_TYPE.LIGHTHOUSE && CommonLib.INI_VALUE.SETUP_FPS_FRAMERATE)
                m_Params.nDisplayOSD |= CommonLib.DISPLAY_OSD_TYPE.SHOW_FRAME_RATE;

            // Before Initialize, m_DxGraphics is null, so nothing is pushed here; Initialize
            // delivers these stored values when it hands m_Params to the tile center and the new
            // graphics.
            if (m_TileCenter != null && m_DxGraphics != null)
            {
                m_TileCenter.SetXParams(m_Params);
                m_DxGraphics.SetXParams(m_Params);
            }
        }

        /// <summary>
        /// Forwarded only while the tile center exists; after Release has nulled it, the call does
        /// nothing.
        /// </summary>
        public void SetIVEnable(bool bIVEnable)
        {
            if (m_TileCenter != null)
            {
                m_TileCenter.SetIVEnable(bIVEnable);
            }
        }
        #endregion
    }
}
