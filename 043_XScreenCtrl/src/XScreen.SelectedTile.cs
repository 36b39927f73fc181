/*
 * Exposes the selected tile and per-camera tile queries of an XScreen to callers. Each call goes
 * through the control's m_TileCenter and acts only on objects whose exact runtime type is Tile.
 * Most setters act on whichever tile the tile center reports as selected and return its
 * TileStatus, or null when nothing suitable is selected. Selection changes end in
 * NotifySelectedTileStatus, which moves onto the UI thread and raises m_NotifySelectedTileStatus.
 * Audio, record, talk and digital-signature changes become CLIENT_MEDIA_CTRL or CLIENT_FILE_READ
 * requests sent through RequestEx. Loops over TileList lock on that list, so they are serialized
 * against other code that locks it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CommonLib;
using CommonLib.Control;
using CommonLib.Channels;

using XTile;
using LannoRia;

using Util = CommonLib.CommUtil;

using TimeSynchronize;

namespace XScreenCtrl
{
    public partial class XScreen : UserControl
    {
        /// <summary>
        /// Shape of the callback that NotifyReceiveMedia hands a tile to.
        /// </summary>
        public delegate void Del_NotifyReceiveMedia(Tile tile);

        /// <summary>
        /// Snapshots the current screen into a Layout: screen id, mode, grid pattern and, per Tile
        /// slot, the camera and profile shown.
        /// </summary>
        public Layout GetLayout()
        {
            Layout layout = new Layout();
            // Without a tile center the caller gets an empty, default Layout.
            if(this.m_TileCenter == null)
                return layout;

            // The layout UID is copied only in the multi-monitoring, event-monitoring and backup
            // modes; in other modes Uuid keeps Layout's default.
            if (m_Params.nScreenMode == SCREEN_MODE.MULTIMONITORING || m_Params.nScreenMode == SCREEN_MODE.EVENTMONITORING || m_Params.nScreenMode == SCREEN_MODE.BACKUP)
                layout.Uuid = m_nLayoutUID;
            layout.m_nScreenID = m_nScreenID;
            layout.m_nScreenMode = this.m_Params.nScreenMode;
            layout.m_nPattern = this.m_TileCenter.nLayoutPattern;
            layout.Name = string.Format("Last Environment : ScreenID({0})", m_nScreenID);
            lock(this.m_TileCenter.TileList)
            {
                int nIndex = 0;
                // nIndex counts only Tile entries, so other BaseTile types leave no gap. Example:
                // [open Tile A, other tile, closed Tile B] gives slot 0 = A's camera, slot 1 =
                // Guid.Empty. The i bound also caps nIndex, because nIndex never exceeds i.
                for(int i=0; i<this.m_TileCenter.TileList.Count && i < layout.m_lstCamGUID.Length; i++)
                {
                    // Exact type comparison, so subclasses of Tile are skipped as well.
                    if(this.m_TileCenter.TileList[i].GetType() == typeof(Tile))
                    {
                        
                        Tile tile = (Tile)this.m_TileCenter.TileList[i];
                        if(tile.bMediaOpen && !(tile.bHide))
                        {
                            layout.m_lstCamGUID[nIndex] = tile.nCamUID;

                            // A profile is kept only when the tile asks to save it; otherwise 0 is
                            // stored.
                            if(tile.bSaveProfile)
                                layout.m_lstProfileID[nIndex] = tile.nCurProfile;
                            else
                                layout.m_lstProfileID[nIndex] = 0;
                        }
                        else
                        {
                            // Closed or hidden tiles still take a slot, marked with Guid.Empty and
                            // profile 0.
                            layout.m_lstCamGUID[nIndex] = Guid.Empty;
                            layout.m_lstProfileID[nIndex] = 0;
                        }
                        nIndex++;
                    }
                }
            }

            return layout;
        }

        /// <summary>
        /// Returns the selected tile's figures, or null when nothing is selected or the selection
        /// is not a Tile.
        /// </summary>
        public List<Figure> GetSelecteTileFigure()
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if(tile != null && tile.GetType() == typeof(Tile))
                return ((Tile)tile).GetFigures();
            else
                return null;
        }

        public TileStatus GetTileStatus(uint nTileID)
        {
            // Yields null for an unknown tile id.
            BaseTile tile = this.m_TileCenter.GetTile(nTileID);
            if (tile == null)
                return null;

            return tile.Status;
        }

        public TileStatus GetTileStatusFromCamUID(Guid nCamUID)
        {
            return this.m_TileCenter.GetTileStatus(nCamUID);
        }

        public Tile GetTileFromCamUID(Guid nCamUID)
        {
            return this.m_TileCenter.GetTileWithCamUID(nCamUID);
        }

        public List<TileStatus> GetMediaOpenedTilesStatus()
        {
            return this.m_TileCenter.GetMediaOpenedTilesStatus();
        }

        public TileStatus GetSelectedTileStatus()
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            return (tile == null) ? null : tile.Status;
        }

        public BaseTile GetSelectedTile()
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            return (tile == null) ? null : tile;
        }

        /// <summary>
        /// Forwards the column/row counts and color grid to the selected Tile; does nothing
        /// otherwise.
        /// </summary>
        public void SetHeatmap_SelectedTile(int col, int raw, Color [,] ColorArray)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if(tile == null || tile.GetType() != typeof(Tile))
                return;

            ((Tile)tile).SetHeatmap(col, raw, ColorArray);
        }

        public void ClearHeatmap_SelectedTile()
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            ((Tile)tile).ClearHeatmap();
        }

        public void SetMotionGridStatus_SelectedTile(bool bShow)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            ((Tile)tile).bMotionGrid = bShow;
        }

        /// <summary>
        /// Stores the motion grid on the selected Tile, then assigns this control's
        /// OnDecodedVideoFrame as the tile's decoded-frame callback.
        /// </summary>
        public void SetMotionGrid_SelectedTile(int nCol, int nRow, byte[, ] ucGrid)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null)
                return;

            if (tile.GetType() != typeof(Tile))
                return;

            ((Tile)tile).SetMotionGrid(nCol, nRow, ucGrid);

            if (tile.GetType() == typeof(Tile))
                ((Tile)tile).OnDecodedVideoFrame = new Del_DecodedVideoFrame(OnDecodedVideoFrame);
        }

        /// <summary>
        /// On no selection or a non-Tile selection, the ref arguments are returned unchanged.
        /// </summary>
        public void GetMotionGrid_SelectedTile(ref int nCol, ref int nRow, ref byte[,] ucGrid)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null)
                return;

            if (tile.GetType() != typeof(Tile))
                return;

            ((Tile)tile).GetMotionGrid(ref nCol, ref nRow, ref ucGrid);
        }

        /// <summary>
        /// Passes both loading-image callbacks to the shared time synchronizer.
        /// </summary>
        public void SetShowAndHideLoadingImageDelegate(TimeSynchronizer.Del_ShowLoadingImage ShowLoadingImage, TimeSynchronizer.Del_HideLoadingImage HideLoadingImage)
        {
            m_TimeSynchronizer.ShowLoadingImage = ShowLoadingImage;
            m_TimeSynchronizer.HideLoadingImage = HideLoadingImage;
        }

        private void NotifyReceiveMedia(Tile tile)
        {
            if (del_OnNotifyReceiveMedia != null)
            {
                del_OnNotifyReceiveMedia(tile);
            }
        }

        /// <summary>
        /// Reports selection to m_NotifySelectedTileStatus subscribers. A call that is not a mouse
        /// click and arrives while the screen is unselected or in sequence mode is dropped unless
        /// the tile itself is selected.
        /// </summary>
        public void NotifySelectedTileStatus(BaseTile tile, bool bMouseClick = false)
        {
            if (!bMouseClick)
            {
                if (!m_bSelected || m_bSequence)
                {
                    if(!tile.bSelected)
                        return;
                }
            }

            try
            {
                // Calls from worker threads are re-sent synchronously to the UI thread with the
                // same arguments, so the work below always runs on the UI thread.
                if (this.InvokeRequired)
                {
                    Del_NotifySelectedTileStatus call = new Del_NotifySelectedTileStatus(NotifySelectedTileStatus);
                    this.Invoke(call, new object[] { tile, bMouseClick });
                }
                else
                {
                    // A mouse-driven selection also asks for PTZ authority over the tile.
                    if (bMouseClick)
                        Req_PTZAuthority(tile, true, false);

                    // After a record-stop notice, audio requested only for recording (not for the
                    // speaker) is switched off.
                    if(tile.Status.m_bRecordStopNotify && tile.GetType() == typeof(Tile) && ((Tile)tile).bAudioReq && !(((Tile)tile).bSpeaker))
                        Req_MediaListen((Tile)tile, false);

                    // Otherwise the event carries the currently selected tile's status, so
                    // listeners always see the selection and not the tile that triggered the call.
                    if (tile.bSelected || tile.Status.m_bRecordStopNotify)
                    {
                        TileEventArgs args = new TileEventArgs(m_nScreenID, tile.Status);
                        if (this.m_NotifySelectedTileStatus != null)
                            this.m_NotifySelectedTileStatus(this, args);
                    }
                    else
                    {
                        BaseTile selected = this.m_TileCenter.GetSelectedTile();
                        if (selected != null)
                        {
                            TileEventArgs args = new TileEventArgs(m_nScreenID, selected.Status);
                            if (this.m_NotifySelectedTileStatus != null)
                                this.m_NotifySelectedTileStatus(this, args);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 현재 스크린에서 해당 카메라가 재생중인지 여부를 판단하고,
        /// 현재 해당 카메라가 재생중이면 TileStatus를 Return
        /// </summary>
        public TileStatus FindTile(Guid nCamUID)
        {
            // Searched under the TileList lock; the first open Tile showing the camera wins.
            lock (this.m_TileCenter.TileList)
            {
                foreach (BaseTile tile in this.m_TileCenter.TileList)
                {
                    if(tile.GetType() != typeof(Tile))
                        continue;

                    if (((Tile)tile).bMediaOpen && ((Tile)tile).nCamUID == nCamUID)
                    {
                        // 선텍된 타일이 있으면 해제하고 ...
                        BaseTile selected = this.m_TileCenter.GetSelectedTile();
                        if(selected != null)
                            selected.bSelected = false;

                        // 찾아낸 타일을 선택시키고
                        tile.bSelected = true;

                        // 선택된 상황을 Notify
                        NotifySelectedTileStatus(tile, false);

                        // Returns the status after selection has been moved and notified.
                        return tile.Status;
                    }
                }
            }

            return null;//없으면 null 반환
        }

        /// <summary>
        /// True only when an open Tile shows this camera; closed tiles holding the camera do not
        /// count.
        /// </summary>
        public bool IsCameraOnTile(Guid nCamUID)
        {
            lock(this.m_TileCenter.TileList)
            {
                foreach(BaseTile tile in this.m_TileCenter.TileList)
                {
                    if(tile.GetType() != typeof(Tile))
                        continue;
                    if(((Tile)tile).bMediaOpen && ((Tile)tile).nCamUID == nCamUID)
                        return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same test as IsCameraOnTile, but matched on the device UID.
        /// </summary>
        public bool IsDeviceOnTile(Guid nDevUID)
        {
            lock (this.m_TileCenter.TileList)
            {
                foreach (BaseTile tile in this.m_TileCenter.TileList)
                {
                    if (tile.GetType() != typeof(Tile))
                        continue;
                    if (((Tile)tile).bMediaOpen && ((Tile)tile).nDeviceUID == nDevUID)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes the selected tile's digital zoom; fRatio carries the requested ratio in and the
        /// resulting ratio out.
        /// </summary>
        public TileStatus SetDigitalZoom_SelectedTile(bool bActive, bool bRealSize, ref float fRatio)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null)
                return null;

            if (tile.GetType() == typeof(Tile))
            {
                // Panorama-PTZ channels (bit test on the sub-type flags), dewarped fisheye views
                // and tiles with no data are not zoomed; the caller gets back the current ratio.
                if ((tile.Status.m_nChannelSubType & CHANNEL_SUB_TYPE.PANORAMA_PTZ) == CHANNEL_SUB_TYPE.PANORAMA_PTZ
                    || tile.Status.m_bFishEyeDewarpOn || tile.Status.m_bNoData)
                {
                    fRatio = tile.Status.m_fDzRatio;
                    return tile.Status;
                }

                ((Tile)tile).SetDigitalZoom(bActive, bRealSize, ref fRatio);
                // Area zoom is cleared on both the tile and its ImmerVision filter, so only one
                // zoom mode is active.
                this.NotifySelectedTileStatus(tile, false);
                ((Tile)tile).bAreaZoom = false;
                ((Tile)tile).m_FilterMgr.m_ImmerVision.m_bIsAreaZoom = false;
            }

            // Turning zoom off restores the cursor saved in m_curOld, even when the selection is
            // not a Tile.
            if (!bActive)
                if (this.m_curOld != null)
                    this.Cursor = this.m_curOld;

            return tile.Status;
        }
        
        public TileStatus SetAreaZoom_SelectedTile(bool bActive)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return null;

            ((Tile)tile).bAreaZoom = bActive;
            return tile.Status;
        }
        
        /// <summary>
        /// Forwards the history step to the PTZ area-zoom request for the selected Tile.
        /// </summary>
        public void SetAreaZoomHistory_SelectedTime(int nHistory)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return;

            Req_PtzAreaZoom((Tile)tile, nHistory);
        }

        public TileStatus SetPtzMenu_SelectedTile(bool bActive)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return null;

            ((Tile)tile).bPtzMenu = bActive;
            return tile.Status;
        }

        /// <summary>
        /// Starts or stops manual recording on the selected tile. Only one tile records at a time:
        /// other recording tiles are stopped first.
        /// </summary>
        public TileStatus SetRecord_SelectedTile(bool bRecord, string strFilePath, string strFileName, string strDevName, string strCamName, string strPassword, RECORD_FILE_TYPE nRecType, int nDuration, bool bMsgBox, bool bAutoRecord = false)
        {
            // Stored in a field before any early return; it also decides below whether a start log
            // is written.
            m_bAutoRecord = bAutoRecord;
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if(tile == null || tile.GetType() != typeof(Tile))
                return null;

            // The list is copied under the lock so the loop, which may show a modal message box,
            // runs without holding it.
            BaseTile[] tiles = null;
            lock(this.m_TileCenter.TileList)
                tiles = this.m_TileCenter.TileList.ToArray();

            foreach(BaseTile baseTile in tiles)
            {
                if(baseTile.GetType() != typeof(Tile))
                    continue;

                // When starting, the selected tile is skipped. When stopping, it is included, so
                // it is stopped here too.
                if (bRecord && tile.nTileID == baseTile.nTileID)
                    continue;

                Tile eachTile = (Tile)baseTile;
                
                if(eachTile.bRecord)
                {
                    if (bMsgBox)
                    {
                        // If the user cancels, the method returns that tile's status at once and
                        // the selected tile is left untouched.
                        if (ShowMessage(MessageBoxIcon.Warning, MessageBoxButtons.OKCancel, Language.GetInstance().GetText("IDS_CMS_WARNING"), Language.GetInstance().GetText("IDS_CMS_STOP_MANUAL_RECORD"), true, false, string.Empty, Screen.FromControl(this)))
                        {
                            // Audio that was requested for recording rather than for the speaker
                            // is switched off with the recording.
                            if (eachTile.bAudioReq && !eachTile.bSpeaker)
                                Req_MediaListen(eachTile, false);
                            eachTile.MediaRecord(false, "", "", "", "", "", nRecType, nDuration);
                            InsertLogRecordStop(eachTile);
                        }
                        else
                            return baseTile.Status;
                    }
                    else
                    {
                        if (eachTile.bAudioReq && !eachTile.bSpeaker)
                            Req_MediaListen(eachTile, false);
                        eachTile.MediaRecord(false, "", "", "", "", "", nRecType, nDuration);
                        InsertLogRecordStop(eachTile);
                    }
                }
            }

            if (bRecord)
            {
                // Recording starts audio listening when the unit has the TALK capability and audio
                // is not already requested.
                if (!(((Tile)tile).bAudioReq) && (tile.Status.m_nUnitCapV2 & ENTITY_CAPABILITY.TALK) == ENTITY_CAPABILITY.TALK)
                    Req_MediaListen((Tile)tile, true);
            }
            else
            {
                if (((Tile)tile).bAudioReq && !(((Tile)tile).bSpeaker))
                    Req_MediaListen((Tile)tile, false);
            }

            // Digital Signiture
            if (bRecord && m_Params.bUserDigitalSigniture)
            {
                // Signing data is fetched from the server; only on SUCCESS does the tile get the
                // password and the certificate path under the DB folder.
                RES_CODE res = Req_DigitalSigniture();
                if (res == RES_CODE.SUCCESS)
                {
                    string strPath = CommonLib.CommUtil.GetDBPath();
                    strPath += @"\CALDAVIOCert.pfx";
                    ((Tile)tile).SetDigitalSignitureInfo(this.m_strPassword, strPath);
                }
            }

            // Record Start/Stop
            ((Tile)tile).MediaRecord(bRecord, strFilePath, strFileName, strDevName, strCamName, strPassword, nRecType, nDuration);

            // Auto recording writes no start log here; stops are logged through
            // InsertLogRecordStop above.
            if (!m_bAutoRecord)
            {
                if (bRecord)
                {
                    Req_LogInsert(((Tile)tile).nDeviceUID, ((Tile)tile).nCamUID, ((Tile)tile).tRecTime, LOG_TYPE.LOG_TYPE_RECORD_START);
                }
            }

            return tile.Status;
        }

		/// <summary>
		/// Sends a synchronous CLIENT_FILE_READ request for one DIGITALSIGN file item and returns
		/// the server's result code.
		/// </summary>
		private RES_CODE Req_DigitalSigniture()
		{
			RequestObj request = new RequestObj();
			FileManageCtrl ctrl = new FileManageCtrl();
			FileManageCtrl.FileItem fileItem = new FileManageCtrl.FileItem();
			fileItem.m_nFileType = FILE_TYPE.DIGITALSIGN;

			ctrl.m_lstFile.Add(fileItem);
			request.m_nCommand = REQ_TYPE.CLIENT_FILE_READ;
            request.m_lstData.Add(ctrl);
			this.RequestEx(ref request);

            return request.m_nResCode;
		}

        /// <summary>
        /// Stops recording when the device of the recording tile appears among the event objects as
        /// a Recorder.
        /// </summary>
        private void SetRecordOff_DisconnectedDevice(List<BaseObj> lstEvtObj)
        {
            Recorder device;

            BaseTile RecordTile = null;
            RecordTile = this.m_TileCenter.GetRecordTile();

            if(RecordTile != null && RecordTile.GetType() == typeof(Tile))
            {
                // Matches by Uuid against the recording tile's device; non-Recorder objects never
                // match.
                device = (Recorder)lstEvtObj.Find(obj => obj.GetType() == typeof(Recorder) ? (((Recorder)obj).Uuid == ((Tile)RecordTile).nDeviceUID) : false);

                if (device != null)
                {
                    ShowRecordOffMessage();

                    if (((Tile)RecordTile).bAudioReq)
                        Req_MediaListen((Tile)RecordTile, false);
                    ((Tile)RecordTile).MediaRecord(false, "", "", "", "", "", RECORD_FILE_TYPE.UNILINK, 0);
                    InsertLogRecordStop(RecordTile);
                }
            }
        }

        /// <summary>
        /// Passes the device-side record request for the selected Tile and returns its status; the
        /// request itself changes nothing locally here.
        /// </summary>
        public TileStatus SetDeviceRecord_SelectedTile(bool bRecord)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if(tile == null || tile.GetType() != typeof(Tile))
                return null;

            Req_DeviceRecord((Tile)tile, bRecord);

            return tile.Status;
        }
        
        /// <summary>
        /// Makes the speaker exclusive: the selected tile gets bActive, and every other Tile with
        /// its speaker on is switched off.
        /// </summary>
        public TileStatus SetSpeaker_SelectedTile(bool bActive)
        {
            BaseTile tile = null;

            lock(this.m_TileCenter.TileList)
            {
                tile = this.m_TileCenter.GetSelectedTile();
                if(tile == null || tile.GetType() != typeof(Tile))
                    return null;

                foreach(BaseTile t in this.m_TileCenter.TileList)
                {
                    if(t.GetType() != typeof(Tile))
                        continue;

                    if(tile.nTileID == t.nTileID)
                    {
                        ((Tile)tile).bSpeaker = bActive;
                        // 스피커가 Active될 때 Audio Req를 보낸다.
                        if (bActive)
                        {
                            if (!((Tile)tile).bAudioReq)
                                Req_MediaListen((Tile)tile, true);
                        }
                        else
                        {
                            // Audio stays requested while the tile is recording, since recording
                            // also uses the audio request.
                            if (((Tile)tile).bAudioReq && !((Tile)tile).bRecord)
                                Req_MediaListen((Tile)tile, bActive);
                        }
                    }
                    else
                    {
                        if(((Tile)t).bSpeaker)
                        {
                            ((Tile)t).bSpeaker = false;

                            if (((Tile)t).bAudioReq && !((Tile)t).bRecord)
                                Req_MediaListen((Tile)t, false);
                        }
                    }
                }
            }

            // Passed as a mouse click so the notice bypasses the selection gate and requests PTZ
            // authority.
            this.NotifySelectedTileStatus(tile, true);
            return tile.Status;
        }
        
        /// <summary>
        /// Same exclusive speaker switch as SetSpeaker_SelectedTile, applied to a given tile; that
        /// tile must be one of the Tile entries in the list.
        /// </summary>
        public void SetSpeaker(BaseTile tile, bool bActive)
        {
            lock(this.m_TileCenter.TileList)
            {
                foreach(BaseTile t in this.m_TileCenter.TileList)
                {
                    if(t.GetType() != typeof(Tile))
                        continue;

                    if(tile.nTileID == t.nTileID)
                    {
                        ((Tile)tile).bSpeaker = bActive;
                        if (bActive)
                        {
                            if (!((Tile)tile).bAudioReq)
                                Req_MediaListen((Tile)tile, true);
                        }
                        else
                        {
                            if (((Tile)tile).bAudioReq && !((Tile)tile).bRecord)
                                Req_MediaListen((Tile)tile, bActive);
                        }
                    }
                    else
                    {
                        // As in SetSpeaker_SelectedTile, the other tile whose speaker is on is
                        // turned off.
                        if (((Tile)t).bSpeaker)
                        {
                            ((Tile)t).bSpeaker = false;

                            if (((Tile)t).bAudioReq && !((Tile)t).bRecord)
                                Req_MediaListen((Tile)t, false);
                        }
                    }
                }
            }

            this.NotifySelectedTileStatus(tile, true);
        }
        
        /// <summary>
        /// Clears mic, speaker and audio-request flags locally, with no media request, when the
        /// tile's device is in the event list.
        /// </summary>
        private void SetMicSpeakerOff_DisconnectedDevice(List<BaseObj> lstEvtObj)
        {
            Recorder device;

            BaseTile MicSeakerTile = null;
            MicSeakerTile = this.m_TileCenter.GetMicSpeakerTile();

            if (MicSeakerTile != null && MicSeakerTile.GetType() == typeof(Tile))
            {
                device = (Recorder)lstEvtObj.Find(obj => obj.GetType() == typeof(Recorder) ? (((Recorder)obj).Uuid == ((Tile)MicSeakerTile).nDeviceUID) : false);

                if (device != null)
                {
                    ShowMicSpeakerOFFMessage();

                    ((Tile)MicSeakerTile).bMic = false;
                    ((Tile)MicSeakerTile).bSpeaker = false;
                    ((Tile)MicSeakerTile).bAudioReq = false;
                }
            }
        }

        /// <summary>
        /// Sets bAudioReq before sending, so the flag shows the requested state whatever RequestEx
        /// returns. Returns -1 without touching the flag when media is not open.
        /// </summary>
        private int Req_MediaListen(Tile tile, bool bEnable)
        {
            if (!tile.bMediaOpen)
                return -1;

            tile.bAudioReq = bEnable;

            RequestObj request = new RequestObj(REQ_TYPE.CLIENT_MEDIA_CTRL);
            request.m_nScreenID = this.m_nScreenID;
            // Each request gets a fresh sequence id from the shared counter.
            request.m_nSeqID = Util.GetNextSeqID();

            CommonLib.Control.MediaCtrl ctrl = new CommonLib.Control.MediaCtrl();

            ctrl.m_nMediaID = tile.nMediaID;
            ctrl.Uuid = tile.nCamUID;

            // Request Listen ...
            ctrl.m_nControl = (bEnable) ? MEDIA_CONTROL.MEDIA_AUDIO_ON : MEDIA_CONTROL.MEDIA_AUDIO_OFF;

            request.m_lstData.Add(ctrl);

            return this.RequestEx(ref request);
        }

        /// <summary>
        /// Stores the volume on the selected Tile and returns its status.
        /// </summary>
        public TileStatus SetSpeakerVolume_SelectedTile(int nVolume)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if(tile == null || tile.GetType() != typeof(Tile))
                return null;

            ((Tile)tile).nVolume = nVolume;

            return tile.Status;
        }
        
        /// <summary>
        /// Requests the opposite of the tile's current bMic, so each call flips the mic.
        /// </summary>
        public TileStatus SetMic_SelectedTile(bool bActive)
        {
            lock(this.m_TileCenter.TileList)
            {
                BaseTile tile = this.m_TileCenter.GetSelectedTile();
                if(tile == null || tile.GetType() != typeof(Tile))
                    return null;

                Req_MediaTalk((Tile)tile, !(((Tile)tile).bMic));

                return tile.Status;
            }
        }
        
        /// <summary>
        /// Flips the mic of the given tile; each Req_MediaTalk gets the inverse of the current
        /// bMic.
        /// </summary>
        public void SetMic(BaseTile tile, bool bActive)
        {
          lock(this.m_TileCenter.TileList)
            {
                // 공용의 경우 (single talk인 경우)
                if (!INI_VALUE.MULTI_TALK)
                {
                    if (bActive)
                    {
                        foreach(BaseTile t in this.m_TileCenter.TileList)
                        {
                            if(t.GetType() != typeof(Tile))
                                continue;

                            if (tile.nTileID != t.nTileID && ((Tile)t).bMic)
                                Req_MediaTalk((Tile)t, !(((Tile)t).bMic));
                        }
                    }
                }

                Req_MediaTalk((Tile)tile, !(((Tile)tile).bMic));
            }
        }
        
        /// <summary>
        /// Selects by tile id and notifies as a mouse click, which also requests PTZ authority.
        /// </summary>
        public void SelectTileWithTileID(uint nTileID)
        {
            BaseTile sel = this.m_TileCenter.GetSelectedTile();
            BaseTile select = this.m_TileCenter.GetTile(nTileID);
            if(select ==  null)
                return;

            if (sel != null)
                sel.bSelected = false;
            
            select.bSelected = true;

            this.NotifySelectedTileStatus(select, true);
        }

        /// <summary>
        /// Selects by position; the notice is not a mouse click, so it passes the gate in
        /// NotifySelectedTileStatus only because the tile is now selected.
        /// </summary>
        public void SelectTileWithTileIndex(int nIndex)
        {
            BaseTile sel = this.m_TileCenter.GetSelectedTile();
            BaseTile select = this.m_TileCenter.GetTile(nIndex);
            if(select == null)
                return;

            if (sel != null)
                sel.bSelected = false;

            select.bSelected = true;

            this.NotifySelectedTileStatus(select, false);
        }

        /// <summary>
        /// Joystick에 의한 선택 타일 변화
        /// </summary>
        public void SelectTileByJoystic(CONTROLLER_SUBCOMMAND nAction)
        {
            // The tile center moves the selection itself; only a non-null result is notified.
            BaseTile select = this.m_TileCenter.SelectTileByJoystic(nAction);

            if(select != null)
                this.NotifySelectedTileStatus(select, true);
        }

        /// <summary>
        /// 현재 선택된 타일의 다음 타일을 선택한다.
        /// 무조건 Wrap-Around됨
        /// </summary>
        public TileStatus SelectNextTile()
        {
            BaseTile select = this.m_TileCenter.SelectNextTile();

            // Null from the tile center means no tile could be selected, and no notice is sent.
            if(select == null)
                return null;

            this.NotifySelectedTileStatus(select, true);
            return select.Status;
        }

        /// <summary>
        /// 현재 선택된 타일의 이전 타일을 선택한다.
        /// 무조건 Wrap-Around됨
        /// </summary>
        /// <returns>
        /// 선택된 타일의 상태정보
        /// null: 이전 Tile로 이동 불가
        /// </returns>
        public TileStatus SelectPreviousTile()
        {
            BaseTile select = this.m_TileCenter.SelectPreviousTile();

            if(select == null)
                return null;

            this.NotifySelectedTileStatus(select, true);
            return select.Status;
        }

        #region Video Brightness / Contrast

        /// <summary>
        /// Stores the brightness on the selected Tile and returns its status; null when nothing
        /// suitable is selected.
        /// </summary>
        public TileStatus SetBrightness_SelectedTile(int nBrightness)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return null;

            ((Tile)tile).nBrightness = nBrightness;
            return tile.Status;
        }

        /// <summary>
        /// Stores the contrast on the selected Tile, in the same way as brightness.
        /// </summary>
        public TileStatus SetContrast_SelectedTile(int nContrast)
        {
            BaseTile tile = this.m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile))
                return null;

            ((Tile)tile).nContrast = nContrast;
            return tile.Status;
        }

        #endregion Video Brightness / Contrast
    }
}
