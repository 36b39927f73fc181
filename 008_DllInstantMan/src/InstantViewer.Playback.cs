/*
 * Drives playback for the instant viewer's selected tile. Pressing PLAY asks for playback
 * authority. The answer goes to Res_SearchAuthority, which either starts the calendar search or
 * opens a multi-password form whose OK handler sends the request again. Playback commands (seek,
 * pause, forward or backward at doubling speeds, jump) all pass through Reqeust_MediaControl,
 * which fixes the DST flag and snaps seeks to recorded data. Playback-time notifications move the
 * timeline, wrap repeat-section playback and record the current time. Speed, direction, current
 * time and the repeat bounds are fields shared by all of these handlers.
 */
using CommonLib;
using CommonCustomControlLib;
using CommonMessageForms;
using CommonCustomControlLib.CustomControls.CustomTimeLine;
using System.Collections.Generic;
using XScreenCtrl;
using System;
using System.Linq;
using System.Threading;
using CommonLib.Channels;
using System.Windows.Forms;
using CommonLib.IManager;
using CommonLib.Control;
using IManager = CommonLib.IManager;
using EVT_LOG = CommonLib.LOG_TYPE;

namespace DllInstantMan
{
    public partial class InstantViewer : CommonCustomControlLib.CustomForm
    {
        /// <summary>
        /// Delegate used to re-enter RequestOverlapTrackID on the UI thread when it is called from
        /// another thread.
        /// </summary>
        private delegate void DeleRequestOverlapTrackID(List<Recorder> selectedDevList);
        /// <summary>
        /// Requests the overlap track IDs for the current playback day, but only when exactly one
        /// recorder is given and it has the SEARCH_OVERLAP_TRACK capability; otherwise nothing is
        /// sent.
        /// </summary>
        private void RequestOverlapTrackID(List<Recorder> selectedDevList)
        {
            // Invoke is synchronous, so the calling thread waits while the same method runs again
            // on the control's thread. The return then stops the original call from going on
            // without marshalling.
            if (combo_Overlap.InvokeRequired)
            {
                DeleRequestOverlapTrackID dele = new DeleRequestOverlapTrackID(RequestOverlapTrackID);
                Invoke(dele, new object[] { selectedDevList });

                return;
            }

            if (m_CurInsPopUpInfo == null)
            {
                return;
            }

            if (selectedDevList.Count != 1)
            {
                return;
            }

            // Masks the capability flags so other bits in Capability do not affect the check.
            if ((selectedDevList[0].Capability & ENTITY_CAPABILITY.SEARCH_OVERLAP_TRACK) == ENTITY_CAPABILITY.SEARCH_OVERLAP_TRACK)
            {
                Recorder selectedRec = selectedDevList[0];

                SearchOverlapTrack search = new SearchOverlapTrack();
                search.Uuid = selectedRec.Uuid;
                // The search covers the whole calendar day of the current playback timestamp. A
                // timestamp at 14:30 on some day gives a range from 00:00:00 to 23:59:59 of that
                // same day.
                DateTime curRecTime = new DateTime();
                curRecTime = this.m_CurInsPopUpInfo.PlaybackTimestamp.ToDateTime();
                SYSTEM_TIME st = new SYSTEM_TIME(curRecTime.Year, curRecTime.Month, curRecTime.Day, 0, 0, 0, 0);
                SYSTEM_TIME end = new SYSTEM_TIME(curRecTime.Year, curRecTime.Month, curRecTime.Day, 23, 59, 59, 0);
                // Each bound gets its own DST flag from the recorder's time zone, because on a
                // changeover day the day's start and end can fall on different sides of the
                // change.
                st.bDST = (selectedDevList[0].m_TimeZone.IsDaylightSavingTime(st.ToDateTime()) == true) ? (byte)1 : (byte)0;
                end.bDST = (selectedDevList[0].m_TimeZone.IsDaylightSavingTime(end.ToDateTime()) == true) ? (byte)1 : (byte)0;
                search.m_tStart = st;
                search.m_tEnd = end;

                RequestObj obj = new RequestObj(REQ_TYPE.OVERLAP_TRACKID);
                // The request is addressed to the playback UID, while the search object carries
                // the recorder's UUID.
                obj.m_nNodeUuid = this.m_CurInsPopUpInfo.m_nPlayBackUID;   //playback uuid
                obj.m_lstData.Add(search);
                Del_Request(ref obj);       //overlap trackid 검색
            }
        }

        /// <summary>
        /// Builds an AUTHORITY request for the camera nCamUID on the viewer's screen. The device
        /// UID goes inside the search object with the INSTANTPLAY stream type. get_authority
        /// chooses GET or RELEASE. The caller's delegate result is returned unchanged, and
        /// PlaybackCtrl takes -1 as the cue to start the calendar search itself.
        /// </summary>
        public int Request_Authority(IManager.DeleRequest _Request, Guid Device_UID, Guid nCamUID, bool get_authority)
        {
            RequestObj obj = new RequestObj();
            obj.m_nNodeUuid = nCamUID;
            obj.m_nCommand = REQ_TYPE.AUTHORITY;
            obj.m_nScreenID = m_InsXScreen.nScreenID;

            CommonLib.Control.SearchAuthority search = new CommonLib.Control.SearchAuthority();
            search.Uuid = Device_UID;
            search.m_nStreamType = STREAM_TYPE.INSTANTPLAY;
            obj.m_lstData.Add(search);

            if (get_authority)
            {
                obj.m_nSubCommand = SUB_REQ_TYPE.SUBREQ_AUTHORITY_GET;
            }
            else
            {
                obj.m_nSubCommand = SUB_REQ_TYPE.SUBREQ_AUTHORITY_RELEASE;
            }
            return _Request(ref obj);
        }

        /// <summary>
        /// Handles authority responses. Only GET responses are acted on here; every response, GET
        /// or RELEASE and whatever its code, is also passed to the screen at the end.
        /// </summary>
        private int Res_SearchAuthority(RequestObj ResObj)
        {
            SearchAuthority auth_obj = (SearchAuthority)ResObj.m_lstData[0];
            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.SUBREQ_AUTHORITY_GET)
            {
                // A duplicated permission is handled like success, so playback goes on to the
                // calendar search either way.
                if (ResObj.m_nResCode == RES_CODE.SUCCESS || ResObj.m_nResCode == RES_CODE.PERMISSION_DUPLICATED)
                {
                    Request_SearchCalendar(ResObj.m_nNodeUuid);
                }
                else if (ResObj.m_nResCode == RES_CODE.PERMISSION_NEED_SG_PW)
                {
                    // The password form is placed on the monitor that currently shows this viewer.
                    Screen scr = Screen.FromControl(this);
                    // Only one password form is kept. A live form is brought forward; a form whose
                    // handle is gone is disposed and built again.
                    if (multipwForm == null)
                    {
                        multipwForm = new CommonMessageForms.MultiPasswordForm(scr);

                        multipwForm.TopMost = true;
                        multipwForm.Owner = this;

                        // The ID and device label come from the recorder that owns the playback
                        // channel. If no recorder is found, the form opens without them.
                        Recorder rec = m_DataCenter.GetParentChannel(this.m_CurInsPopUpInfo.m_nPlayBackUID) as Recorder;
                        if (rec != null)
                        {
                            multipwForm.ID = rec.NetInfo.m_strID;
                            // A positive m_nViewCameraNameOfDevice selects Name2 for the label
                            // instead of Name, followed by the peer address in brackets.
                            if (m_nViewCameraNameOfDevice > 0)
                            {
                                multipwForm.DeviceName = string.Format("{0}({1})", rec.Name2, rec.PeerAddress);
                            }
                            else
                            {
                                multipwForm.DeviceName = string.Format("{0}({1})", rec.Name, rec.PeerAddress);
                            }
                        }

                        // Removing the handler before adding it keeps multipwForm_OKEvent attached
                        // only once, even when the same form is shown again.
                        multipwForm.OKEvent -= multipwForm_OKEvent;
                        multipwForm.OKEvent += multipwForm_OKEvent;
                        multipwForm.Show();
                    }
                    else
                    {
                        if (multipwForm.IsHandleCreated == true)
                        {
                            multipwForm.Activate();
                        }
                        else
                        {
                            multipwForm.Dispose();
                            multipwForm = null;

                            multipwForm = new CommonMessageForms.MultiPasswordForm(scr);

                            multipwForm.TopMost = true;
                            multipwForm.Owner = this;

                            Recorder rec = m_DataCenter.GetParentChannel(this.m_CurInsPopUpInfo.m_nPlayBackUID) as Recorder;
                            if (rec != null)
                            {
                                multipwForm.ID = rec.NetInfo.m_strID;
                                if (m_nViewCameraNameOfDevice > 0)
                                {
                                    multipwForm.DeviceName = string.Format("{0}({1})", rec.Name2, rec.PeerAddress);
                                }
                                else
                                {
                                    multipwForm.DeviceName = string.Format("{0}({1})", rec.Name, rec.PeerAddress);
                                }
                            }

                            multipwForm.OKEvent -= multipwForm_OKEvent;
                            multipwForm.OKEvent += multipwForm_OKEvent;
                            multipwForm.Show();
                        }
                    }
                }
                else
                {
                    // Any other result code disables the repeat button, but only when the call is
                    // already on the button's thread; on another thread the button is left as it
                    // is.
                    if (m_btnRepeatPlay.InvokeRequired == false)
                    {
                        m_btnRepeatPlay.Enabled = false;
                    }
                }
            }
            m_InsXScreen.OnResponse(ResObj);
            return 0;
        }

        /// <summary>
        /// When the password form closes with OK, sends a fresh AUTHORITY GET for the current
        /// playback UID. The three additional passwords go in the order PASSWORD2, PASSWORD3,
        /// PASSWORD4. The response comes back through Res_SearchAuthority, which can open the form
        /// again if more passwords are needed.
        /// </summary>
        private void multipwForm_OKEvent(object sender, EventArgs e)
        {
            if (multipwForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                RequestObj obj = new RequestObj();
                obj.m_nNodeUuid = this.m_CurInsPopUpInfo.m_nPlayBackUID;
                obj.m_nCommand = REQ_TYPE.AUTHORITY;
                obj.m_nScreenID = m_InsXScreen.nScreenID;
                CommonLib.Control.SearchAuthority search = new CommonLib.Control.SearchAuthority();
                search.Uuid = GetParentUID(this.m_CurInsPopUpInfo.m_nPlayBackUID);
                search.m_nStreamType = STREAM_TYPE.INSTANTPLAY;

                search.m_MultiPasswordInfo.AdditionalPasswordList.Add(multipwForm.PASSWORD2);
                search.m_MultiPasswordInfo.AdditionalPasswordList.Add(multipwForm.PASSWORD3);
                search.m_MultiPasswordInfo.AdditionalPasswordList.Add(multipwForm.PASSWORD4);

                obj.m_lstData.Add(search);
                obj.m_nSubCommand = SUB_REQ_TYPE.SUBREQ_AUTHORITY_GET;
                this.Del_Request(ref obj);

            }
        }


        #region Media Rec
        /// <summary>
        /// Runs on every playback-time notification under playbacktimelock. lockTaken makes the
        /// finally block release only a lock that was actually acquired, and the early return for
        /// day changes still passes through that release.
        /// </summary>
        private void InstanceXScreen_OnNotifyPlaybackTime(object sender, PlaybackEventArgs args)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(playbacktimelock, ref lockTaken);

                SYSTEM_TIME recDate;

                if (this.m_bRepeatPlayBack == true)
                {
                    // In repeat mode, forward playback (positive speed) that reaches the section
                    // end seeks back to the playback timestamp, and backward playback that goes
                    // before the section start seeks to the end. At speed 0 neither branch runs.
                    if (args.m_tRecTime >= this.m_EndRepeatTime && this.m_nSpeed > 0)//역재생 아닐 때(forward)
                    {
                        this.m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_SEEK, 1, m_CurInsPopUpInfo.PlaybackTimestamp);
                    }
                    else if (args.m_tRecTime < this.m_StartRepeatTime && this.m_nSpeed < 0)//역재생(backward)
                    {
                        this.m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_SEEK, 1, this.m_EndRepeatTime);
                    }
                }

                // During backward playback, a notification whose day number differs from the
                // initial play day pauses at that time and skips the timeline update. Only wDay is
                // compared, not month or year.
                if (this.InitialPlayTime.wDay != args.m_tRecTime.wDay && m_bBackFard == true)
                {
                    PlayBackRecTime = args.m_tRecTime;
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_PAUSE, 0, this.PlayBackRecTime);
                    return;
                }

                // The timeline cursor is not moved while the mouse is held on the graph, so
                // automatic updates do not fight the user's drag.
                if (PlayerTimeLine.TimeLineCtrl.m_bMousePressedOnGraph == false)
                {
                    PlayerTimeLine.TimeLineCtrl.SetCurTime(args.m_tRecTime);
                    PlayerTimeLine.TimeLineCtrl.ReDrawControl();
                }

                // PlayBackRecTime is set on the first notification (year still 0) and after that
                // only while playback stays on the initial day.
                if (PlayBackRecTime.wYear == 0 || InitialPlayTime.wDay == args.m_tRecTime.wDay)
                {
                    PlayBackRecTime = args.m_tRecTime;
                }
                // A year of 1970 marks a start or end time that has not been set. Both are filled
                // with midnight of the day first reported.
                if (m_CurStartTime.wYear == 1970)
                {
                    recDate = new SYSTEM_TIME((int)args.m_tRecTime.wYear, (int)args.m_tRecTime.wMonth, (int)args.m_tRecTime.wDay, 0, 0, 0, 0);
                    m_CurStartTime = recDate;
                }
                if (m_CurEndTime.wYear == 1970)
                {
                    recDate = new SYSTEM_TIME((int)args.m_tRecTime.wYear, (int)args.m_tRecTime.wMonth, (int)args.m_tRecTime.wDay, 0, 0, 0, 0);
                    this.m_CurEndTime = recDate;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(playbacktimelock);
                }
            }

        }
        #endregion

        /// <summary>
        /// Toggles repeat playback of the section around the popup's event time and paints that
        /// section on the timeline.
        /// </summary>
        private void m_btnRepeatPlay_Click(object sender, EventArgs e)
        {
            this.m_bRepeatPlayBack = !this.m_bRepeatPlayBack;

            PlayerTimeLine.TimeLineCtrl.bDrawingRepeatSection = this.m_bRepeatPlayBack;//반복재생 구간 칠하기

            SystemInfo sysinfo = m_DataCenter.SysInfo;
            // PRE_TIME and POST_TIME come from system info and are used as seconds around the
            // event time.
            PlayerTimeLine.TimeLineCtrl.PRE_TIME = sysinfo.m_nSeqPlayPreTime;
            PlayerTimeLine.TimeLineCtrl.POST_TIME = sysinfo.m_nSeqPlayPostTime;

            m_btnRepeatPlay.ButtonToggled = this.m_bRepeatPlayBack;
            // For an event at 10:00:00 with POST_TIME 30 and PRE_TIME 10, the section runs from
            // 09:59:50 to 10:00:30. The end is then clamped by the timeline to what it reports as
            // available.
            this.m_EndRepeatTime = this.m_CurInsPopUpInfo.EventOccurTime.AddSeconds(PlayerTimeLine.TimeLineCtrl.POST_TIME); //7.19 receivedTime기준 POST_TIME만큼 영역 칠하기
            this.m_EndRepeatTime = PlayerTimeLine.TimeLineCtrl.GetAvaliableEndRepeatTime(this.m_EndRepeatTime);
            this.m_StartRepeatTime = this.m_CurInsPopUpInfo.EventOccurTime.AddSeconds(-PlayerTimeLine.TimeLineCtrl.PRE_TIME);

            // A playback timestamp earlier than the section start is moved up to the start, so the
            // seek below lands inside the section.
            if (this.m_StartRepeatTime > this.m_CurInsPopUpInfo.PlaybackTimestamp)
            {
                this.m_CurInsPopUpInfo.PlaybackTimestamp = this.m_StartRepeatTime;
            }
            // A seek is sent only when repeat is being turned on and the timeline holds recorded
            // data. Turning it off, or having no data, only redraws the timeline.
            if (this.m_bRepeatPlayBack == true && PlayerTimeLine.TimeLineCtrl.IsExistRecData() == true)
            {
                this.Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_SEEK, 1, m_CurInsPopUpInfo.PlaybackTimestamp);//반복재생구간칠하기
            }
            else
            {
                PlayerTimeLine.TimeLineCtrl.ReDrawControl();
            }
        }

        /// <summary>
        /// Seeks the selected tile to curTime on the current track, but only when the screen list
        /// exists and repeat playback is off.
        /// </summary>
        public void setCurTimeSelectedItem(Guid nUID, SYSTEM_TIME curTime, SYSTEM_TIME startRecTime, SYSTEM_TIME endRecTime)
        {
            if (m_lstScreen != null)
            {
                if (m_bRepeatPlayBack == false) // 반복 재생이 아닐 때
                {
                    m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_SEEK, 1, curTime, m_nCurTrackId);
                }
            }
        }

        //New  timeline
        public void EnablePlayBackUI(bool bEnabled)
        {
            // Returning early when the state is unchanged avoids clearing the time search list and
            // recolouring the timeline a second time.
            if (PlayerTimeLine.Enabled == bEnabled)
            {
                return;
            }
            PlayerTimeLine.ChangeColor(bEnabled);

            ClearTimeSearchList();

            PlayerTimeLine.Enabled = bEnabled;

            Gotolabel.Enabled = bEnabled;

            this.GotoTimePicker.Enabled = bEnabled;

            SearchBtn.Enabled = bEnabled;

            combo_Overlap.Enabled = bEnabled;

            m_btnRepeatPlay.Enabled = bEnabled;
        }
        /// <summary>
        /// Seeks to the time chosen in GotoTimePicker on the current playback day. The button does
        /// nothing during repeat playback.
        /// </summary>
        private void SearchBtn_Click(object sender, EventArgs e)
        {
            if (m_bRepeatPlayBack == true)
                return;
            // A month of 0 means PlayBackRecTime was never set, so only the date is copied and the
            // time fields stay as they are.
            if (PlayBackRecTime.wMonth == 0)
            {
                PlayBackRecTime.wYear = m_CurInsPopUpInfo.PlaybackTimestamp.wYear;
                PlayBackRecTime.wMonth = m_CurInsPopUpInfo.PlaybackTimestamp.wMonth;
                PlayBackRecTime.wDay = m_CurInsPopUpInfo.PlaybackTimestamp.wDay;
            }
            else if (PlayBackRecTime.wYear != m_CurInsPopUpInfo.PlaybackTimestamp.wYear || PlayBackRecTime.wMonth != m_CurInsPopUpInfo.PlaybackTimestamp.wMonth || PlayBackRecTime.wDay != m_CurInsPopUpInfo.PlaybackTimestamp.wDay)
            {
                PlayBackRecTime.wYear = m_CurInsPopUpInfo.PlaybackTimestamp.wYear;
                PlayBackRecTime.wMonth = m_CurInsPopUpInfo.PlaybackTimestamp.wMonth;
                PlayBackRecTime.wDay = m_CurInsPopUpInfo.PlaybackTimestamp.wDay;
                PlayBackRecTime.wHour = 0;
                PlayBackRecTime.wMinute = 0;
                PlayBackRecTime.wSecond = 0;
            }

            // The seek time is that date plus the picker's hour, minute and second. A picker value
            // of 13:05:00 seeks to 13:05:00 on that day, and the time is then snapped to nearby
            // recorded data by Reqeust_MediaControl.
            if (PlayBackRecTime.wMonth != 0)
            {
                var data = GotoTimePicker.GetTime();
                SYSTEM_TIME seekTime = new SYSTEM_TIME((int)PlayBackRecTime.wYear, (int)PlayBackRecTime.wMonth, (int)PlayBackRecTime.wDay, data.Hour, data.Minute, data.Second, 0);
                Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_SEEK, 1, seekTime);
            }
            /*mediacontrol 전에 ResponseRecInfo 오면 timeline에 추가되지 않는 문제 발생(4.22)
            => thread 사용해서라도 mediacontrol 후에 RecInfo 받아오도록 함->결국 5.14 response_mediaopen에서 기다리도록 수정
             */
            System.Threading.Thread.Sleep(500);
        }

        /// <summary>
        /// Sends one media command to the selected tile. Without a selected tile nothing is sent. A
        /// time with year 0 is replaced by the popup's playback timestamp. Types not listed in the
        /// switch are ignored.
        /// </summary>
        public void Reqeust_MediaControl(MEDIA_CONTROL MediaControlType, int speed, SYSTEM_TIME time)
        {
            // Placeholder that Search_DeviceInfo replaces when the tile's device is found as a
            // Recorder.
            Recorder tmpDevice = new Recorder(Guid.Empty, Guid.Empty, RECORDER_TYPE.IP_CAMERA);
            TileStatus tile = m_InsXScreen.GetSelectedTileStatus();
            if (time.wYear == 0)
            {
                time = this.m_CurInsPopUpInfo.PlaybackTimestamp;
            }
            if (tile != null)
            {
                // The DST flag is recomputed from the device's time zone only when the device is
                // found and has a time zone; otherwise the incoming flag is kept.
                if (Search_DeviceInfo(tile.m_DeviceUuid, ref tmpDevice) == true && tmpDevice.m_TimeZone != null)
                {
                    time.bDST = tmpDevice.m_TimeZone.IsDaylightSavingTime(time.ToDateTime()) == true ? (byte)1 : (byte)0;
                }
                switch (MediaControlType)
                {
                    case MEDIA_CONTROL.MEDIA_PAUSE:
                        {
                            m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_PAUSE, speed, time);
                            return;
                        }
                    // Seeks go to the recorded time nearest the request, as reported by the
                    // timeline, rather than the exact time asked for.
                    case MEDIA_CONTROL.MEDIA_SEEK:
                        {
                            SYSTEM_TIME resultTime = PlayerTimeLine.TimeLineCtrl.GetTimeNearRecord(time);
                            m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_SEEK, speed, resultTime);
                            return;
                        }
                    // Backward playback also uses MEDIA_FORWARD; PlayBackward passes a negative
                    // speed.
                    case MEDIA_CONTROL.MEDIA_FORWARD:
                        {
                            m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_FORWARD, speed, time);
                            return;
                        }
                    case MEDIA_CONTROL.MEDIA_JUMP:
                        {
                            m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_JUMP, speed, time);
                            return;
                        }
                    case MEDIA_CONTROL.MEDIA_SLOW_FORWARD:
                        {
                            m_InsXScreen.MediaControl_SelectedTile(MEDIA_CONTROL.MEDIA_SLOW_FORWARD, speed, time);
                            return;
                        }
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Returns true and sets tmpDevice only when the channel's runtime type is exactly
        /// Recorder; subclasses do not match, and tmpDevice is left unchanged on false.
        /// </summary>
        public bool Search_DeviceInfo(Guid devid, ref Recorder tmpDevice)
        {
            BaseUnit device = m_DataCenter.GetChannel(devid);
            if (device != null && device.GetType() == typeof(Recorder))
            {
                tmpDevice = (Recorder)device;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Re-requests timeline data for the given range with the overlap track chosen in the
        /// combo. If the combo index is unset or outside m_lstTrackID, the previous m_nCurTrackId
        /// is kept. Returns 0 on every path.
        /// </summary>
        public int RequestTimeLineForRefresh(Guid nPlaybackUID, SYSTEM_TIME startTime, SYSTEM_TIME endTime, int sumOfMediaOpenAndTimeLine)
        {
            /*2015.2.26 새로고침 버튼을 누르거나 playback control ui에서 갱신 버튼을 눌렀을 때 request후 response가 제대로 돌아오지 않을 때가 발생해 대신 해당 함수에서 overlapTrackID가 -1이 아닌 찾아온 트랙ID로 바꿔 검색을 시작함 
             또한 기존에는 UID를 받아올 방법이 없어 오버로드된 함수에서 RecUID를 받아온 후 그 UID로 기존 함수를 호출시키는 형식이었으나 Control에 request할 때 Uid가 필요하고 viewGrid에서 instantPlayer에 playBackRequest를 호출할 때 인자로 camUid를 받기 때문에 이 함수에서 camUid를 받아오고 혹시 몰라 recUID를 받아올 수 있도록 변경시켜줌
             */
            int nRes = 0;
            SearchOverlapTrack obj = new SearchOverlapTrack();

            if (this.combo_Overlap.SelectedIndex >= 0 )
            {
                if (m_lstTrackID.Count >= 0 && (this.combo_Overlap.SelectedIndex) < m_lstTrackID.Count)
                {
                    this.m_nCurTrackId = this.m_lstTrackID[this.combo_Overlap.SelectedIndex];
                }
            }
            // The time search list is cleared before the new request so the new results do not mix
            // with the old ones.
            ClearTimeSearchList();
            this.Request_TimeLineInfoWithOverlapTrackID(nPlaybackUID, startTime, endTime, this.m_nCurTrackId);
            return nRes;
        }
        private void m_btnTimLineRefresh_Click(object sender, EventArgs e)
        {
            // A start year of 0 means no range is known yet, so nothing is refreshed.
            if (this.m_CurStartTime.wYear != 0)
            {
                this.RequestTimeLineForRefresh(this.m_CurInsPopUpInfo.m_nPlayBackUID, this.m_CurStartTime, this.m_CurEndTime, 1);
            }
        }
        //New Playback Control
        public void PlaybackCtrl(XTile.Tile tile, XTile.PLAYBACK_CONTROL nCtrl)
        {
            // The backward flag is cleared on every command, so only PlayBackward sets it again.
            this.m_bBackFard = false;
            // LIVE, or a tile without playback rights, stops playback. It disables the UI, closes
            // the tiles and resets the timeline, then releases authority and restarts live view
            // for the same UID.
            if (nCtrl == XTile.PLAYBACK_CONTROL.LIVE || tile.Status.m_bNoRight)
            {
                this.EnablePlayBackUI(false);
                Guid devid = this.GetParentUID(this.m_CurInsPopUpInfo.m_nPlayBackUID);
                m_CurInsPopUpInfo.bPlayBack = false;
                m_InsXScreen.SetSelecteTilePlaybackActivate(false);
                m_InsXScreen.MediaClose_AllTiles(false);
                InitTimeLineCtrl();
                Request_Authority(this.Del_Request, devid, m_CurInsPopUpInfo.m_nPlayBackUID, false);
                Start(new List<Guid>() { m_CurInsPopUpInfo.m_nPlayBackUID });
                return;
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.PLAY)
            {
                // PLAY only sends the authority request. Unless the request returns -1, the rest
                // of startup continues in Res_SearchAuthority when the response arrives.
                if (m_CurInsPopUpInfo.m_nPlayBackUID != Guid.Empty)
                {
                    EnablePlayBackUI(true);
                    Guid devid = this.GetParentUID(this.m_CurInsPopUpInfo.m_nPlayBackUID);

                    m_CurInsPopUpInfo.bPlayBack = true;
                    m_InsXScreen.MediaClose_AllTiles(false);
                    int nReqID = Request_Authority(Del_Request, devid, m_CurInsPopUpInfo.m_nPlayBackUID, true);
                    if (nReqID == -1)
                    {
                        Request_SearchCalendar(m_CurInsPopUpInfo.m_nPlayBackUID);
                    }
                    else
                    {
                        TileStatus status = this.m_InsXScreen.GetSelectedTileStatus();
                        // The tile still has no rights after the request, so playback mode is
                        // switched on for the selected tile.
                        if (status.m_bNoRight == true)
                        {
                            this.m_InsXScreen.SetSelecteTilePlaybackActivate(true);
                        }
                    }

                }
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.BACKWARD)
            {
                if (tile.bMediaOpen == false)
                {
                    return;
                }
                PlayBackward(false);
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.FORWARD)
            {
                if (tile.bMediaOpen == false)
                {
                    return;
                }
                PlayForward(false);
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.SLOW_BACKWARD)
            {
                // SLOW_BACKWARD does not check bMediaOpen here; PlayBackward checks the tile
                // status itself.
                PlayBackward(true);
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.SLOW_FORWARD)
            {
                if (tile.bMediaOpen == false)
                {
                    return;
                }
                PlayForward(true);
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.PAUSE)
            {
                if (tile.bMediaOpen == false)
                {
                    return;
                }
                Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_PAUSE, 0, this.PlayBackRecTime);
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.NEXT)
            {
                if (tile.bMediaOpen == false)
                {
                    return;
                }
                // NEXT resets speed to 1. It plays forward from midnight when the stored time is
                // on a different day from the playback timestamp, and otherwise from the stored
                // time.
                if (this.PlayBackRecTime.wYear != this.m_CurInsPopUpInfo.PlaybackTimestamp.wYear || this.PlayBackRecTime.wMonth != this.m_CurInsPopUpInfo.PlaybackTimestamp.wMonth || this.PlayBackRecTime.wDay != this.m_CurInsPopUpInfo.PlaybackTimestamp.wDay)
                {
                    m_nSpeed = 1;
                    SYSTEM_TIME forwardTime = new SYSTEM_TIME();
                    forwardTime.wYear = this.m_CurInsPopUpInfo.PlaybackTimestamp.wYear;
                    forwardTime.wMonth = this.m_CurInsPopUpInfo.PlaybackTimestamp.wMonth;
                    forwardTime.wDay = this.m_CurInsPopUpInfo.PlaybackTimestamp.wDay;
                    forwardTime.wHour = 0;
                    forwardTime.wMinute = 0;
                    forwardTime.wSecond = 0;
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_FORWARD, 1, forwardTime);
                }
                else
                {
                    m_nSpeed = 1;
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_FORWARD, 1, PlayBackRecTime);
                }

            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.REFRESH)
            {
                if (tile.bMediaOpen == false)
                {
                    return;
                }
                TileStatus status = m_InsXScreen.GetSelectedTileStatus();
                if (status.m_bMediaOpen)
                {
                    // REFRESH seeks back to the time playback started from, then redraws the
                    // timeline.
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_SEEK, 1, this.InitialPlayTime);
                }
                PlayerTimeLine.TimeLineCtrl.ReDrawControl();
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.BEGIN)
            {

                this.m_bBackFard = false;
                TileStatus tile_status = this.m_InsXScreen.GetSelectedTileStatus();
                if (tile_status.m_bMediaOpen == true)
                {
                    // BEGIN and END both send the 1970-01-01 jump time and differ only in the
                    // speed passed, 1 or -1.
                    SYSTEM_TIME jumpTime = new SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 0);
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_JUMP, 1, jumpTime);
                }
            }
            else if (nCtrl == XTile.PLAYBACK_CONTROL.END)
            {
                this.m_bBackFard = false;
                TileStatus tile_status = this.m_InsXScreen.GetSelectedTileStatus();
                if (tile_status.m_bMediaOpen == true)
                {
                    // END is sent only while playback is still on the initial day and the stored
                    // time is not exactly midnight.
                    if (this.PlayBackRecTime.wDay == this.InitialPlayTime.wDay)
                    {
                        if (!(this.PlayBackRecTime.wHour == 0 && this.PlayBackRecTime.wMinute == 0 && this.PlayBackRecTime.wSecond == 0))
                        {
                            SYSTEM_TIME jumpTime = new SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 0);
                            Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_JUMP, -1, jumpTime);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Steps backward speed through negative powers of two up to the tile's backward cap, then
        /// wraps. With a cap of 8, repeated presses give -1, -2, -4, -8, and then -16 is below -8
        /// so it goes back to -1. Coming from any positive speed starts at -1.
        /// </summary>
        public void PlayBackward(bool bSlow)
        {
            TileStatus tile_status = m_InsXScreen.GetSelectedTileStatus();

            if (tile_status == null)
            {
                return;
            }
            if (tile_status.m_bMediaOpen == true)
            {
                int nCap = 0;
                nCap = CommUtil.GetMaxBackwardSpeedCap(tile_status.m_nPlaySpeedCapV2);
                // A cap of 0 means the tile reports no backward speed, so nothing is sent.
                if (nCap == 0)
                {
                    return;
                }
                nCap *= -1;
                if (this.m_nSpeed > 0)
                {
                    this.m_nSpeed = -1;
                }
                else
                {
                    this.m_nSpeed *= 2;
                }
                if (this.m_nSpeed < nCap)
                {
                    this.m_nSpeed = -1;
                }

                // A speed of 0 stays 0 when doubled, so this forces it to -1.
                if (this.m_nSpeed >= 0)
                {
                    this.m_nSpeed = -1;
                }

                // When the stored time is on a different day from the playback timestamp, it moves
                // to midnight of the playback day before the command is sent.
                if (this.PlayBackRecTime.wYear != this.m_CurInsPopUpInfo.PlaybackTimestamp.wYear || this.PlayBackRecTime.wMonth != this.m_CurInsPopUpInfo.PlaybackTimestamp.wMonth || this.PlayBackRecTime.wDay != this.m_CurInsPopUpInfo.PlaybackTimestamp.wDay)
                {
                    this.PlayBackRecTime.wYear = this.m_CurInsPopUpInfo.PlaybackTimestamp.wYear;
                    this.PlayBackRecTime.wMonth = this.m_CurInsPopUpInfo.PlaybackTimestamp.wMonth;
                    this.PlayBackRecTime.wDay = this.m_CurInsPopUpInfo.PlaybackTimestamp.wDay;
                    this.PlayBackRecTime.wHour = 0;
                    this.PlayBackRecTime.wMinute = 0;
                    this.PlayBackRecTime.wSecond = 0;
                }
                this.m_bBackFard = true;
                if (bSlow == false)
                {
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_FORWARD, this.m_nSpeed, this.PlayBackRecTime);
                }
                else
                {
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_SLOW_FORWARD, this.m_nSpeed, this.PlayBackRecTime);
                }
            }
        }
        /// <summary>
        /// Doubles forward speed up to the tile's forward cap, then wraps to 1. With a cap of 4,
        /// presses from speed 1 give 2, 4, then 8 exceeds 4 and becomes 1. A zero or negative
        /// speed, such as after backward playback, becomes 1.
        /// </summary>
        public void PlayForward(bool bSlow)
        {
            TileStatus tile_status = m_InsXScreen.GetSelectedTileStatus();

            if (tile_status == null)
            {
                return;
            }
            if (tile_status.m_bMediaOpen == true)
            {
                int nCap = 0;
                nCap = CommUtil.GetMaxForwardSpeedCap(tile_status.m_nPlaySpeedCapV2);
                // A cap of 0 means the tile reports no forward speed, so nothing is sent.
                if (nCap == 0)
                {
                    return;
                }
                this.m_nSpeed *= 2;
                if (this.m_nSpeed > nCap)
                {
                    this.m_nSpeed = 1;
                }
                if (this.m_nSpeed <= 0)
                {
                    this.m_nSpeed = 1;
                }

                if (this.PlayBackRecTime.wYear != this.m_CurInsPopUpInfo.PlaybackTimestamp.wYear || this.PlayBackRecTime.wMonth != this.m_CurInsPopUpInfo.PlaybackTimestamp.wMonth || this.PlayBackRecTime.wDay != this.m_CurInsPopUpInfo.PlaybackTimestamp.wDay)
                {
                    this.PlayBackRecTime.wYear = this.m_CurInsPopUpInfo.PlaybackTimestamp.wYear;
                    this.PlayBackRecTime.wMonth = this.m_CurInsPopUpInfo.PlaybackTimestamp.wMonth;
                    this.PlayBackRecTime.wDay = this.m_CurInsPopUpInfo.PlaybackTimestamp.wDay;
                    this.PlayBackRecTime.wHour = 0;
                    this.PlayBackRecTime.wMinute = 0;
                    this.PlayBackRecTime.wSecond = 0;
                }
                if (bSlow == false)
                {
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_FORWARD, this.m_nSpeed, this.PlayBackRecTime);
                }
                else
                {
                    Reqeust_MediaControl(MEDIA_CONTROL.MEDIA_SLOW_FORWARD, this.m_nSpeed, this.PlayBackRecTime);
                }
            }
        }

        /// <summary>
        /// Copies the colours for alarm-in, motion, video loss, IV and audio events from the event
        /// table to the timeline, then has the timeline apply them.
        /// </summary>
        public void SetEventColorByEventInfo(EventTable evtTable)
        {
            if (evtTable == null)
            {
                return;
            }

            List<EventInfo> events = evtTable.GetList();
            if (PlayerTimeLine != null)
            {
                this.PlayerTimeLine.TimeLineCtrl.m_AlarmColor = events.Find(e => e.m_nLogType == EVT_LOG.ALARM_IN).m_Color;
                this.PlayerTimeLine.TimeLineCtrl.m_MotionColor = events.Find(e => e.m_nLogType == EVT_LOG.MOTION_DETECT).m_Color;
                this.PlayerTimeLine.TimeLineCtrl.m_LossColor = events.Find(e => e.m_nLogType == EVT_LOG.VIDEO_LOSS).m_Color;
                this.PlayerTimeLine.TimeLineCtrl.m_IVColor = events.Find(e => e.m_nLogType == EVT_LOG.IV_DETECT).m_Color;
                this.PlayerTimeLine.TimeLineCtrl.m_AudioColor = events.Find(e => e.m_nLogType == EVT_LOG.AUDIO_DETECT).m_Color;
                this.PlayerTimeLine.TimeLineCtrl.SetTimeLineEventColor();
            }
        }
    }

}
