/*
 * Drives an instant-playback popup for one event log by querying recordings and then starting
 * playback. First it asks for a month calendar for the popup's camera (Request_SearchCalendar).
 * Res_SearchCalendar then requests that day's timeline if the event day has video, and otherwise
 * plays straight away. Res_SearchTimeRecord loads the returned records into PlayerTimeLine and
 * picks a start point: the event time, the overlap-track time, or a fallback near the last record.
 * Each timeline request also asks for overlapping track IDs, which fill combo_Overlap; picking an
 * entry there closes the tiles and requests the same day again for that track. All steps share
 * m_CurInsPopUpInfo, the m_CurStartTime/m_CurEndTime day window, m_lstTrackID and the
 * bChangedOverlapID flag, and every outgoing request goes through Del_Request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using XScreenCtrl;
using CommonMenuControlLib;
using CommonMessageForms;
using CommonCustomControlLib;
using CommonCustomControlLib.WPFControls.ReceiptControls.View;
using CommonCustomControlLib.CustomControls;
using CommonCustomControlLib.CustomControls.EventControl;
using CommonCustomControlLib.CustomControls.CustomTimeLine;
using CommonCustomControlLib.CustomDrawing.Colorable3DPie;
using CommonCustomControlLib.CustomControls.EventControl.ListView;
using CustomDatePicker;

namespace DllInstantMan
{
    public partial class InstantViewer : CommonCustomControlLib.CustomForm
    {
        /// <summary>
        /// Used by ClearTimeSearchList to re-invoke itself on the UI thread when called from
        /// another thread.
        /// </summary>
        public delegate void DelePlayBackUIEnable();
        /// <summary>
        /// Used by ReceiveSearchOverlapTrackID to marshal itself, with its argument, onto the UI
        /// thread through Invoke.
        /// </summary>
        public delegate void DeleReceiveSearchOverlapTrackID(SearchOverlapTrack lstTrackID);

       #region Variable
        /// <summary>
        /// Length of the category flag array in SetReqestRecTypeCondition: indexes 0 to 8 map to
        /// RECORD_TYPE flags and indexes 9 to 17 map to IV_EVENT_TYPE flags.
        /// </summary>
        public const int CATEGORYSEARCH_CNT = 18;

        #region Base
        private int m_nCurrentSizeMode;
        private readonly int NORMAL_SIZE_MODE;
        /// <summary>
        /// Read by Res_SearchTimeRecord only when an overlap track was just chosen; a wYear of 0 is
        /// treated as "not set", and the event timestamp is used instead.
        /// </summary>
        public SYSTEM_TIME PlayBackRecTime;
        /// <summary>
        /// Overwritten by DoPlayBack and PlayBackWithTrackID with the start time of the most recent
        /// playback request, before the media is opened.
        /// </summary>
        public SYSTEM_TIME InitialPlayTime;
        private bool m_bBackFard;
        private bool m_bRepeatPlayBack;
        /// <summary>
        /// Set by combo_Overlap_SelectedIndexChanged and cleared at the end of
        /// Res_SearchTimeRecord, so only the first timeline response after a track change plays
        /// from PlayBackRecTime with the current track ID.
        /// </summary>
        private bool bChangedOverlapID;
        private MultiPasswordForm multipwForm;

        /// <summary>
        /// Outgoing channel for every request built here (calendar, timeline, event-log confirm);
        /// requests are passed by ref.
        /// </summary>
        private CommonLib.IManager.DeleRequest        Del_Request;
        #endregion

        #region Layout
        private int m_nInitWidth;
        private int m_nInitHeight;
        private EventHandler m_EventHandler;

        public List<XScreen> m_lstScreen;
        #endregion

        private int m_Order;
        private LAYOUT_PATTERN m_CurLayoutPattern;

        public Image[]      BackgroundImageSet;
        public Image[]      InstantPlayerPlayBoxImageset;
        public Image[]      InstantPlayerInfoBoxImageset;
        public Image[]      SmallImageSet;
        DateTime            m_dtStartTime;

        bool m_bUsePrePos;
        private CommonLib.Control.Log m_CurrentLog;

        private uint nLevel;
        private bool m_bOFS;
        private CommonLib.Language CommonLanguage;
        int m_nMediaOpenCount;
        private bool bMediaClose;
        private bool bIsClosing;

        private CommonMenuControlLib.ShowProperty PropertyManager;

        public bool bWarning;
        private DisplayInfoForm PrintInformationForm;

        int m_nViewCameraNameOfDevice;
        private bool bXScreenInitialized;
        private DisplayInfoForm m_CaputureInformationForm;
        private TwoBtnForm OpenCaptureFolder;

        private bool bOne;
        public bool m_bSelected;
        int m_nMediaCount;
        private DataCenter m_DataCenter;
        private TSEventDetailControl TsEventControl;
        private bool bGOPProject;
        public XScreen m_InsXScreen;
        private bool bOnCreate;
        private System.Windows.Forms.Timer m_FormAutoCloseTimer;
        private ReceiptListControl m_ReceiptListControl;
        private bool m_bCreateEPosPanel;
        private uint m_nEposMediaID;
        /// <summary>
        /// Start calls CreatEPOSPanel only while this is false, so an EPOS channel does not trigger
        /// panel creation again once the flag is set.
        /// </summary>
        private bool m_bCreateTSEventControl = false;

        #region TimeLine
        /// <summary>
        /// Set to true once Res_SearchTimeRecord has applied a timeline response that held a
        /// SearchTime.
        /// </summary>
        public bool bTimeLineLoad
        {
            get;
            set;
        }
        #endregion

        #endregion

        public CommonCustomControlLib.CustomComboBoxEx m_cbCamera;
        public CommonCustomControlLib.CustomButtonEx ZoomBackToBasicBt;
        public CommonCustomControlLib.CustomButtonEx ZoomOutBt;
        public CommonCustomControlLib.CustomButtonEx ZoomInBt;
        private System.Windows.Forms.Panel m_EvtInfoBox;
        private System.Windows.Forms.Panel m_MsgConfrimBox;
        private CommonCustomControlLib.CustomComboBoxEx m_cbConfirmMsgKind;
        private System.Windows.Forms.Panel m_MessagePanel;
        private CustomDatePicker.AlphaBlendTextBox m_txtComfirmMsg;
        private CommonCustomControlLib.CustomTextButtonEx m_btConfirm;
        private System.Windows.Forms.Label m_lbDeviceName;
        private System.Windows.Forms.Label m_lbConfirmTime;
        private System.Windows.Forms.Panel m_MenuPanel;
        private System.Windows.Forms.Label m_lbConfirm;
        private System.Windows.Forms.Label m_lbStatus;
        private System.Windows.Forms.Label m_lbTime;
        private System.Windows.Forms.Label m_lbEvtType;
        private System.Windows.Forms.Label m_lbUserName;
        private System.Windows.Forms.Label m_lbType;
        public System.Windows.Forms.Label m_lbLinkedCam;
        private System.Windows.Forms.Panel m_ContentPanel;
        private CommonCustomControlLib.CustomControls.CustomTimeLine.CustomTimeLineEx PlayerTimeLine;
        private System.Windows.Forms.Label m_lbDescription;
        private System.Windows.Forms.Label m_lbDeviceTime;
        private System.Windows.Forms.PictureBox m_picSeparteIndicator;
        private System.Windows.Forms.Panel m_ScreenPanel;
        /// <summary>
        /// Items are positions 0..n-1, not track IDs; the ID for a position is m_lstTrackID at the
        /// same index.
        /// </summary>
        public CommonCustomControlLib.CustomComboBoxEx combo_Overlap;
        private CommonCustomControlLib.CustomButtonEx m_btnRepeatPlay;
        public CommonCustomControlLib.CustomDateTimePicker.CustomDateTimePicker GotoTimePicker;
        public CommonCustomControlLib.CustomButtonEx SearchBtn;
        private System.Windows.Forms.Label Gotolabel;

        /// <summary>
        /// Returns false unconditionally.
        /// </summary>
        public bool GetTransferMode()
        {
            return false;
        }

        private void SetAdditionalEvtTypeText(CommonLib.Control.Log log)
        {
            _ = log.m_nType;
        }
        /// <summary>
        /// Confirms the current log: it changes CurrentLog in place to COMPLETED, copies the
        /// keyword from the combo label and the description from the text box, then sends
        /// CONFIRM_EVT_LOG with that log as the only data item.
        /// </summary>
        private void m_btnManualTransfer_BtnClick(object sender, EventArgs e)
        {
            CurrentLog.m_nStatus = CONFIRM_STATUS._COMPLETED_;
            CurrentLog.m_strKeyword = this.m_cbConfirmMsgKind.lblText.Text;
            CurrentLog.m_strDescription = this.m_txtComfirmMsg.Text;

            RequestObj ReqObj = new RequestObj(REQ_TYPE.CONFIRM_EVT_LOG);
            ReqObj.m_lstData.Add(CurrentLog);

            Del_Request(ref ReqObj);
        }

        /// <summary>
        /// Applies a timeline response and chooses where playback starts. Only the first data item
        /// is used. An empty response returns 0 at once, before bChangedOverlapID is cleared, so
        /// the flag stays set for the next response. Every other path also returns 0.
        /// </summary>
        private int Res_SearchTimeRecord(RequestObj ResObj)
        {
            if (ResObj.m_lstData.Count == 0)
            {
                return 0;
            }
            // A first item that is not a SearchTime skips all timeline and playback work, but the
            // overlap flag is still cleared below.
            SearchTime time = ResObj.m_lstData[0] as SearchTime;
            if (time != null)
            {
                // Records are loaded under the playback UID, then the cursor is placed at the
                // popup timestamp before redrawing.
                PlayerTimeLine.TimeLineCtrl.SetRecData(time.m_lstRecData, m_CurInsPopUpInfo.m_nPlayBackUID);
                if (time.m_lstCamUuid.Count > 0)
                    PlayerTimeLine.TimeLineCtrl.Tag = time.m_lstCamUuid[0];
                PlayerTimeLine.TimeLineCtrl.SetCurTime(m_CurInsPopUpInfo.PlaybackTimestamp);
                PlayerTimeLine.TimeLineCtrl.ReDrawControl();
                PlayerTimeLine.TimeLineCtrl.m_EventTime = m_CurInsPopUpInfo.EventOccurTime;

                // Kept for the overlap-track branch below, which replays with this track ID.
                m_nCurTrackId = time.m_nTrackID;

                // 이벤트가 발생하지 않은 경우 이벤트 시점의 영상이 재생되도록 처리
                if (time.m_lstRecData.Count != 0)
                {
                    // Which time must fall inside a record depends on the overlap flag. For
                    // example, with records 10:00–10:05 and 10:10–10:20 and a popup time of 10:07,
                    // neither record contains it, so the fallback branch runs.
                    bool isRecorded = false;
                    if (bChangedOverlapID && PlayBackRecTime.wYear != 0)
                    {
                        isRecorded = IsRecorded(time.m_lstRecData, PlayBackRecTime);
                    }
                    else
                    {
                        isRecorded = IsRecorded(time.m_lstRecData, m_CurInsPopUpInfo.PlaybackTimestamp);
                    }

                    // A covered time plays directly. In the overlap case the camera is used as is,
                    // with the response's track ID; otherwise Start is used, which can also
                    // resolve an EPOS channel.
                    if (isRecorded)
                    {
                        CommonLib.Channels.Camera cam;
                        if (bChangedOverlapID && PlayBackRecTime.wYear != 0)
                        {
                            cam = this.FindCameraObj(m_CurInsPopUpInfo.m_nPlayBackUID);
                            if (cam != null)
                                PlayBackWithTrackID(cam, PlayBackRecTime, m_nCurTrackId);
                        }
                        else
                            Start(m_CurInsPopUpInfo.m_nPlayBackUID, m_CurInsPopUpInfo.log.m_nLogID, m_CurInsPopUpInfo.PlaybackTimestamp);

                        //타임라인 마지막 부분일 경우 팝업시간에서 post time만큼 더해서 설정하여  반복재생 데이타가 생기도록 변경.
                        SYSTEM_TIME AvaliableEndTime = m_CurInsPopUpInfo.EventOccurTime.AddSeconds(PlayerTimeLine.TimeLineCtrl.POST_TIME);
                        // The repeat end is the event time plus POST_TIME seconds, clamped by the
                        // timeline. For example, an event at 12:00:00 with POST_TIME 10 asks for
                        // 12:00:10.
                        m_EndRepeatTime = PlayerTimeLine.TimeLineCtrl.GetAvaliableEndRepeatTime(AvaliableEndTime);
                    }
                    else
                    {
                        // Fallback when the target time has no recording: the last record in the
                        // returned list is used.
                        SearchTime.Record recent_Rec = time.m_lstRecData[time.m_lstRecData.Count - 1];

                        // -1 is the same track value Request_TimeLineInfo sends when no specific
                        // track is chosen. Any other ID replays that track from the record's
                        // start.
                        if (recent_Rec.m_nTrackID != -1)
                        {
                            CommonLib.Channels.Camera cam = this.FindCameraObj(m_CurInsPopUpInfo.m_nPlayBackUID);
                            if (cam != null)
                                PlayBackWithTrackID(cam, recent_Rec.m_tStart, recent_Rec.m_nTrackID);
                        }
                        else
                            // Transfer도 기록이 존재하지 않는 경우 마지막 30초를 재생한다.
                            Start(m_CurInsPopUpInfo.m_nPlayBackUID, m_CurInsPopUpInfo.log.m_nLogID, recent_Rec.m_tEnd.AddSeconds(-30));

                        // TrackID가 겹친 경우 겹친 TrackID의 마지막 구간만 repeat 할 수 있도록 함
                        if (PlayerTimeLine.TimeLineCtrl.IsExistRecData())
                            m_btnRepeatPlay.Enabled = true;
                        else
                            m_btnRepeatPlay.Enabled = false;
                    }
                }
                else
                {
                    // No records at all: playback is still attempted at the popup timestamp, and
                    // repeat is turned off because there is no section to repeat.
                    Start(m_CurInsPopUpInfo.m_nPlayBackUID, m_CurInsPopUpInfo.log.m_nLogID, m_CurInsPopUpInfo.PlaybackTimestamp);
                    m_btnRepeatPlay.Enabled = false;
                }

                bTimeLineLoad = true;
            }

            // Cleared for any non-empty response, so a later response without a track change falls
            // back to the event timestamp.
            bChangedOverlapID = false;

            return 0;
        }

        /// <summary>
        /// Popup 조회한 영상이 기록되어 있는지 확인 
        /// </summary>
        /// <param name="lstRecord"></param>
        /// <param name="playbacktime"></param>
        /// <returns></returns>
        bool IsRecorded(List<SearchTime.Record> lstRecord, SYSTEM_TIME playbacktime)
        {
            // Linear scan with both ends inclusive: a time equal to m_tEnd counts as recorded. An
            // empty list returns false.
            foreach (SearchTime.Record record in lstRecord)
            {
                if (playbacktime >= record.m_tStart && playbacktime <= record.m_tEnd)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ID에 해당하는 Playback 함수를 호출한다.
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="datetime"></param>
        public void Start(System.Guid uid, long loguid, SYSTEM_TIME datetime)
        {
            // A camera UID plays directly. Otherwise the UID is tried as an EPOS channel, which
            // plays its first linked camera. If it is neither, nothing happens.
            CommonLib.Channels.Camera cam = FindCameraObj(uid);
            if (cam != null)
            {
                DoPlayBack(cam, datetime);
            }
            else
            {
                CommonLib.Channels.Epos epos = m_DataCenter.GetChannel(uid) as CommonLib.Channels.Epos;
                if (epos != null)
                {
                    // Only the first linked camera is used; an EPOS with no linked cameras opens
                    // no video but still gets the panel below.
                    if (epos.m_lstCameraGuid != null && epos.m_lstCameraGuid.Count > 0)
                    {
                        CommonLib.Channels.Camera  tmpcam = FindCameraObj(epos.m_lstCameraGuid[0]);
                        if (tmpcam != null)
                        {
                            DoPlayBack(tmpcam, datetime);
                        }
                    }
                    // Runs whether or not the camera lookup succeeded.
                    if (!m_bCreateEPosPanel)
                        CreatEPOSPanel(true);
                }
            }
        }

        #region Playback 준비 및 요청
        public void DoPlayBack(CommonLib.Channels.Camera cam, SYSTEM_TIME playbacktime)
        {
            // Nothing is opened unless the value-8 bit of Capability is set; the call returns
            // silently in that case.
            if (cam != null && ((long)cam.Capability & 8L) == 8L)
            {
                // The parent playback UID is stored before opening, so it matches the camera being
                // played.
                m_CurInsPopUpInfo.m_nParentPlaybackUID = GetParentUID(cam.Uuid);

                MediaReq mediaInfo = new MediaReq();
                mediaInfo.m_nScreenID = m_InsXScreen.nScreenID;
                // Playback always targets tile 1 of m_InsXScreen with a single start time; there
                // is no end time in the request.
                mediaInfo.m_nTileID = 1;
                mediaInfo.ParentUuid = cam.ParentUuid;
                mediaInfo.Uuid = cam.Uuid;
                MediaReq.TimeInfo timeinfo = new MediaReq.TimeInfo();
                timeinfo.m_tStart = playbacktime;
                mediaInfo.m_lstTime.Add(timeinfo);
                // Low playback stream, the same stream type the timeline and calendar searches ask
                // for.
                mediaInfo.m_nStreamType = CommonLib.STREAM_TYPE.LOW_PLAYBACK_STREAM;
                List<MediaReq> lstMedia = new List<MediaReq>();
                lstMedia.Add(mediaInfo);
                InitialPlayTime = playbacktime;

                //이벤트 팝업에서 해당 이벤트를 더블 클릭했을 때 이벤트 시점의 영상이 재생되도록 변경
                m_InsXScreen.MediaOpen_FromEmptyTile(ref lstMedia);
            }
        }

        /// <summary>
        /// Same request as DoPlayBack plus m_nTrackID, to play a specific overlapping track. Unlike
        /// DoPlayBack, it does not update m_nParentPlaybackUID.
        /// </summary>
        public void PlayBackWithTrackID(CommonLib.Channels.Camera cam, SYSTEM_TIME playbacktime, int nTrackID)
        {
            if (cam != null && ((long)cam.Capability & 8L) == 8L)
            {
                MediaReq mediaInfo = new MediaReq();
                mediaInfo.m_nScreenID = m_InsXScreen.nScreenID;
                mediaInfo.m_nTileID = 1;
                mediaInfo.ParentUuid = cam.ParentUuid;
                mediaInfo.Uuid = cam.Uuid;
                mediaInfo.m_nTrackID = nTrackID;
                MediaReq.TimeInfo timeinfo = new MediaReq.TimeInfo();
                timeinfo.m_tStart = playbacktime;
                mediaInfo.m_lstTime.Add(timeinfo);
                mediaInfo.m_nStreamType = CommonLib.STREAM_TYPE.LOW_PLAYBACK_STREAM;
                List<MediaReq> lstMedia = new List<MediaReq>();
                lstMedia.Add(mediaInfo);
                InitialPlayTime = playbacktime;

                //이벤트 팝업에서 해당 이벤트를 더블 클릭했을 때 이벤트 시점의 영상이 재생되도록 변경
                m_InsXScreen.MediaOpen_FromEmptyTile(ref lstMedia);
            }
        }

        #endregion
        /// <summary>
        /// Handles the calendar response. m_aCalendar is indexed by day minus one, and a value of 1
        /// marks a day with video. For example, wDay 15 reads m_aCalendar[14]. A null calendar or
        /// an empty response does nothing.
        /// </summary>
        private void Res_SearchCalendar(RequestObj ResObj)
        {
            if (ResObj.m_lstData.Count == 0)
            {
                return;
            }
            SearchTime time = ResObj.m_lstData[0] as SearchTime;
            if (time != null)
            {
                //코드 단순화
                int nDay = 0;

                if (time.m_aCalendar != null)
                {
                    if (time.m_aCalendar[m_CurInsPopUpInfo.PlaybackTimestamp.wDay - 1] == 1)
                        nDay = m_CurInsPopUpInfo.PlaybackTimestamp.wDay;

                    if (nDay != 0) // 이벤트 시간에 영상이 존재하는 경우
                    {
                        //타임라인 자동 시작 시간이 설정되지 않는 문제
                        SYSTEM_TIME StartTime = new SYSTEM_TIME(m_CurInsPopUpInfo.PlaybackTimestamp.wYear, m_CurInsPopUpInfo.PlaybackTimestamp.wMonth, nDay, 0, 0, 0, 0);
                        // This 00:00:00–23:59:59 window is cached in m_CurStartTime/m_CurEndTime.
                        // combo_Overlap_SelectedIndexChanged reuses it and ignores changes while
                        // its wYear is 0.
                        SYSTEM_TIME EndTime = new SYSTEM_TIME(m_CurInsPopUpInfo.PlaybackTimestamp.wYear, m_CurInsPopUpInfo.PlaybackTimestamp.wMonth, nDay, 23, 59, 59, 0);

                        m_CurStartTime = StartTime;
                        m_CurEndTime = EndTime;

                        RequestTimeLineByCalendar(ResObj.m_nNodeUuid, StartTime, EndTime);
                    }
                    else
                    {
                        //해당 월의 영상은 존재하지만 이벤트가 발생한 시간에 영상이 없는 경우 예외 처리
                        //이벤트가 발생한 시간이 기록되지 않은 경우 예외 처리 추가. 예외 처리 되지 않은 경우 타임라인 영상 및 타임라인이 정상 표시되지 않음 
                        m_btnRepeatPlay.Enabled = false;
                        // Resetting the cached window keeps a later overlap-track change from
                        // requesting a day timeline here.
                        m_CurStartTime.Reset();
                        m_CurEndTime.Reset();

                        // Plays at the event timestamp without any timeline, since the event day
                        // has no recorded video.
                        Start(m_CurInsPopUpInfo.m_nPlayBackUID, m_CurInsPopUpInfo.log.m_nLogID, m_CurInsPopUpInfo.PlaybackTimestamp);
                    }
                }
                //end
            }
        }

        /// <summary>
        /// Thin wrapper; the GUID passed in must be the camera UID, since it is resolved as a
        /// camera further down.
        /// </summary>
        public void RequestTimeLineByCalendar(System.Guid nPlaybackUID, SYSTEM_TIME startTime, SYSTEM_TIME endTime)
        {
            Request_TimeLineInfo(nPlaybackUID, startTime, endTime);
        }
        /// <summary>
        /// 실제 TimeLine 정보를 요청하는 함수
        /// </summary>

        #region TimeLine
        public void Request_TimeLineInfo(System.Guid nPlaybackUID, SYSTEM_TIME startTime, SYSTEM_TIME endTime)
        {
            // -1 asks for no particular overlapping track.
            Request_TimeLineInfoWithOverlapTrackID(nPlaybackUID, startTime, endTime, -1);
        }

        /// <summary>
        /// Resolves camera and then parent recorder, and sends nothing if either lookup fails. It
        /// builds a RETRIEVE_TIMELINE search with all record-type filters, keyed by the camera UID,
        /// and then asks for the recorder's overlapping track IDs.
        /// </summary>
        public void Request_TimeLineInfoWithOverlapTrackID(System.Guid nPlaybackUID, SYSTEM_TIME startTime, SYSTEM_TIME endTime, int TrackID)
        {
            CommonLib.Channels.Camera cam = m_DataCenter.GetChannel(nPlaybackUID) as CommonLib.Channels.Camera;
            if (cam != null)
            {
                CommonLib.Channels.Recorder recorder = m_DataCenter.GetChannel(cam.ParentUuid) as CommonLib.Channels.Recorder;
                if (recorder != null)
                {
                    // Both flag sets start empty because SetReqestRecTypeCondition ORs into
                    // whatever it is given.
                    RECORD_TYPE rectype = 0;
                    IV_EVENT_TYPE ivevttype = 0;

                    SetReqestRecTypeCondition(ref rectype, ref ivevttype);

                    SearchTime searchTime = new SearchTime();

                    // TimeZone 적용
                    if (recorder.m_TimeZone != null)
                    {
                        startTime.bDST = recorder.m_TimeZone.IsDaylightSavingTime(startTime.ToDateTime()) ? (byte)1 : (byte)0;
                        endTime.bDST = recorder.m_TimeZone.IsDaylightSavingTime(endTime.ToDateTime()) ? (byte)1 : (byte)0;
                    }

                    // The hour before the recorder's DST end is treated as a special window. A
                    // start inside it is marked DST and an end inside it is marked standard time,
                    // so the requested range covers that hour under both flags.
                    SYSTEM_TIME CalendarListToDST = CommonCustomControlLib.TimeLineCommonFuction.GetDaylightSavingEndTime(recorder.Uuid, startTime.wYear);
                    SYSTEM_TIME EndDSTCalendarEndTime = CalendarListToDST.AddSeconds(-3600);
                    // Both window bounds are inclusive, matching the check on endTime below.
                    if (EndDSTCalendarEndTime.ToDateTime() <= startTime.ToDateTime() && CalendarListToDST.ToDateTime() >= startTime.ToDateTime())
                    {
                        startTime.bDST = 1;
                    }

                    if (EndDSTCalendarEndTime.ToDateTime() <= endTime.ToDateTime() && CalendarListToDST.ToDateTime() >= endTime.ToDateTime())
                    {
                        endTime.bDST = 0;
                    }

                    searchTime.m_tStart = startTime;
                    searchTime.m_tEnd = endTime;
                    searchTime.m_nTrackID = TrackID;
                    searchTime.Uuid = recorder.Uuid;
                    searchTime.m_nStreamType = CommonLib.STREAM_TYPE.LOW_PLAYBACK_STREAM;
                    searchTime.m_nRecType = rectype;
                    searchTime.m_nIVEvtType = ivevttype;
                    searchTime.m_lstCamUuid.Add(nPlaybackUID);

                    CommonLib.RequestObj reqObj = new CommonLib.RequestObj(CommonLib.REQ_TYPE.RETRIEVE_TIMELINE);
                    reqObj.m_lstData.Add(searchTime);
                    // The camera UID is used as the node UUID; Res_SearchCalendar passes
                    // ResObj.m_nNodeUuid back into RequestTimeLineByCalendar, where it must
                    // resolve to a camera.
                    reqObj.m_nNodeUuid = nPlaybackUID;

                    Del_Request(ref reqObj);

                    // Sent after every timeline request, including re-requests from a track
                    // change, so combo_Overlap is refilled each time.
                    RequestOverlapTrackID(new List<Recorder>() { recorder });
                }
            }
        }

        /// <summary>
        /// Turns the 18 category flags into search filters. All flags are set to true first, so
        /// every case runs. The result is all nine record-type groups (index 0 adds both PRE_ALARM
        /// and POST_ALARM) plus all nine IV groups (index 12 adds LINECROSS and OBJECTDETECT).
        /// </summary>
        private void SetReqestRecTypeCondition(ref RECORD_TYPE recType, ref IV_EVENT_TYPE ivEvtType)
        {
            bool[] arrayCategory = new bool[CATEGORYSEARCH_CNT];

            for (int i = 0; i < arrayCategory.Length; i++)
            {
                arrayCategory[i] = true;
            }

            for (int i = 0; i < arrayCategory.Length; i++)
            {
                // Index 9 is the split point: lower indexes feed recType, higher ones feed
                // ivEvtType.
                if (i < 9)
                {
                    if (!arrayCategory[i])
                        continue;

                    switch (i)
                    {
                        case 0:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.PRE_ALARM;
                                recType |= CommonLib.Control.RECORD_TYPE.POST_ALARM;

                                // Inside a switch within a for loop, continue moves straight on to
                                // the next index.
                                continue;
                            }
                        case 1:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.IV;
                                continue;
                            }
                        case 2:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.MOTION;
                                continue;
                            }
                        case 3:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.TAMPERING;
                                continue;
                            }
                        case 4:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.CONTINUOUS;
                                continue;
                            }
                        case 5:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.MANUAL;
                                continue;
                            }
                        case 6:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.AUDIO;
                                continue;
                            }
                        case 7:
                            {
                                recType |= RECORD_TYPE.TEXT;
                                continue;
                            }
                        case 8:
                            {
                                recType |= CommonLib.Control.RECORD_TYPE.SHOCK_SENSOR;
                                continue;
                            }
                    }
                }
                else
                {
                    if (!arrayCategory[i])
                        continue;
                    switch (i)
                    {
                        case 9:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_DIRECTION;
                                continue;
                            }
                        case 10:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_FACERECOG;
                                continue;
                            }
                        case 11:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_INOUTFIELD;
                                continue;
                            }
                        case 12:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_LINECROSS;
                                ivEvtType |= IV_EVENT_TYPE.IV_OBJECTDETECT;
                                continue;
                            }
                        case 13:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_PASSEDTIME_SHORT;
                                continue;
                            }
                        case 14:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_PASSEDTIME_LONG;
                                continue;
                            }
                        case 15:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_LOITERING;
                                continue;
                            }
                        case 16:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_CROWDEDNESS;
                                continue;
                            }
                        case 17:
                            {
                                ivEvtType |= IV_EVENT_TYPE.IV_ESCAPINGOBJECT;
                                continue;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// First day of the popup month at 00:00:00. An all-zero timestamp returns a default
        /// SYSTEM_TIME instead.
        /// </summary>
        SYSTEM_TIME GetStartTime()
        {
            SYSTEM_TIME startTime = new SYSTEM_TIME(m_CurInsPopUpInfo.PlaybackTimestamp.wYear, m_CurInsPopUpInfo.PlaybackTimestamp.wMonth,
                                                    1, 0, 0, 0, 0);
            if (m_CurInsPopUpInfo.PlaybackTimestamp.wYear == 0 && m_CurInsPopUpInfo.PlaybackTimestamp.wMonth == 0 && m_CurInsPopUpInfo.PlaybackTimestamp.wDay == 0)
                return new SYSTEM_TIME();

            return startTime;
        }

        /// <summary>
        /// Last day of the popup month at 23:59:59, using getMonthDays. A month outside 1–12 yields
        /// 0 days and returns a default SYSTEM_TIME, as does an all-zero timestamp.
        /// </summary>
        SYSTEM_TIME GetEndTime()
        {
            SYSTEM_TIME endTime;
            int nMaxDays = getMonthDays(m_CurInsPopUpInfo.PlaybackTimestamp.wYear, m_CurInsPopUpInfo.PlaybackTimestamp.wMonth);
            //코드 단순화
            if (nMaxDays == 0 || 
                (m_CurInsPopUpInfo.PlaybackTimestamp.wYear == 0 && m_CurInsPopUpInfo.PlaybackTimestamp.wMonth == 0 && m_CurInsPopUpInfo.PlaybackTimestamp.wDay == 0))
                return new SYSTEM_TIME();

            endTime = new SYSTEM_TIME(m_CurInsPopUpInfo.PlaybackTimestamp.wYear, m_CurInsPopUpInfo.PlaybackTimestamp.wMonth,
                                                    nMaxDays, 23, 59, 59, 0);
            return endTime;
        }

        /// <summary>
        /// Gregorian month length. February is 29 days for years divisible by 4 but not by 100, or
        /// divisible by 400: 1900 gives 28 and 2000 gives 29. Any other month value gives 0.
        /// </summary>
        private int getMonthDays(int y, int m)
        {
            switch (m)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    return 31;
                case 4:
                case 6:
                case 9:
                case 11:
                    return 30;
                case 2:
                    if ((y % 4 == 0 && y % 100 != 0) || (y % 400 == 0))
                        return 29;
                    else
                        return 28;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Requests the recorded-days calendar for the whole popup month. Unlike the timeline
        /// request, it sets no record-type filter and does no DST-end adjustment.
        /// </summary>
        public void Request_SearchCalendar(System.Guid nPlayBackUID)
        {
            _ = m_CurInsPopUpInfo.PlaybackTimestamp;

            //코드 단순화
            SYSTEM_TIME startDate = GetStartTime();
            SYSTEM_TIME endDate = GetEndTime();

            // Sends nothing when the UID is not a camera or the camera's parent is not a recorder.
            CommonLib.Channels.Camera cam = m_DataCenter.GetChannel(nPlayBackUID) as CommonLib.Channels.Camera;
            if (cam != null)
            {
                CommonLib.Channels.Recorder recorder = m_DataCenter.GetChannel(cam.ParentUuid) as CommonLib.Channels.Recorder;
                if (recorder != null)
                {
                    // TimeZone 적용
                    if (recorder.m_TimeZone != null)
                    {
                        startDate.bDST = recorder.m_TimeZone.IsDaylightSavingTime(startDate.ToDateTime()) ? (byte)1 : (byte)0;
                        endDate.bDST = recorder.m_TimeZone.IsDaylightSavingTime(endDate.ToDateTime()) ? (byte)1 : (byte)0;
                    }

                    SearchTime searchTime = new SearchTime();
                    searchTime.m_tStart = startDate;
                    searchTime.m_tEnd = endDate;
                    searchTime.Uuid = recorder.Uuid;
                    searchTime.m_nStreamType = CommonLib.STREAM_TYPE.LOW_PLAYBACK_STREAM;
                    searchTime.m_lstCamUuid.Add(nPlayBackUID);
                    RequestObj reqObj = new RequestObj();
                    reqObj.m_lstData.Add(searchTime);
                    // The camera UID comes back as ResObj.m_nNodeUuid in Res_SearchCalendar and is
                    // used there for the day timeline request.
                    reqObj.m_nNodeUuid = nPlayBackUID;
                    reqObj.m_nCommand = CommonLib.REQ_TYPE.RETRIEVE_CALENDAR;
                    Del_Request(ref reqObj);
                }
            }
            //end
        }

        #endregion

        #region TimeLine - Zoom Event
        // btnTimelineZoomIn Click
        private void m_btnTimelineZoomIn_Click(object sender, EventArgs e)
        {
            // Scale mode is clamped to 0–7. Reaching 6 or 7 also calls btnLocationDown; at 7, a
            // further zoom-in keeps 7 and calls it again.
            int nScaleMode = this.PlayerTimeLine.TimeLineCtrl.GetTimeScaleMode();
            nScaleMode += 1;
            if (nScaleMode > 7)
                nScaleMode = 7;


            //InstantPlayer 타임라인 Zoom In 시 Move 허용
            this.PlayerTimeLine.TimeLineCtrl.SetTimeScaleMode(nScaleMode);
            if (nScaleMode == 6 || nScaleMode == 7)
                PlayerTimeLine.btnLocationDown();
        }

        // btnTimelineZoomOut Click
        private void m_btnTimelineZoomOut_Click(object sender, EventArgs e)
        {
            // Clamped at 0. Landing on 4 or 5 (for example 6 to 5) calls btnLocationUp.
            int nScaleMode = this.PlayerTimeLine.TimeLineCtrl.GetTimeScaleMode();
            nScaleMode -= 1;
            if (nScaleMode < 0)
                nScaleMode = 0;

            this.PlayerTimeLine.TimeLineCtrl.SetTimeScaleMode(nScaleMode);
            if (nScaleMode == 4 || nScaleMode == 5)
                PlayerTimeLine.btnLocationUp();
        }
        #endregion
    
        /// <summary>
        /// Overlap TrackID를 받아서 Combobox와 m_lstTrackID를 초기화함.
        /// </summary>
        /// <param name="lstTrackID"></param>
        private void ReceiveSearchOverlapTrackID(SearchOverlapTrack lstTrackID)
        {
            // Rebuilds the overlap list on the UI thread. The combo gets positions 0..n-1, and
            // m_lstTrackID gets the IDs at the same positions, so the two lists must be filled
            // together.
            if (this.combo_Overlap.InvokeRequired)
            {
                DeleReceiveSearchOverlapTrackID dele = new DeleReceiveSearchOverlapTrackID(ReceiveSearchOverlapTrackID);
                this.Invoke(dele, new object[] { lstTrackID });
            }
            else
            {
                // ComboBox 초기화 전 현재 Index를 기억하여 "Recovery Empty Space" 이벤트 시 앞의 영상이 재생되는 문제 개선
                int nSelectedIndex = 0;
                // An index of 0 or -1 (nothing selected) both restore to position 0.
                if (combo_Overlap.SelectedIndex > 0)
                    nSelectedIndex = combo_Overlap.SelectedIndex;

                m_lstTrackID.Clear();
                this.combo_Overlap.Clear();
                for (int index = 0; index < lstTrackID.m_lstTrackID.Count; index++)
                {
                    // Index 값을 ComboBox에 삽입함
                    this.combo_Overlap.Insert(index, index);
                    m_lstTrackID.Insert(index, lstTrackID.m_lstTrackID[index]);
                }

                ShowOverlapComboBox();

                // The previous position is restored only if it still exists; an empty list gives
                // Count-1 = -1 and skips this. The handler is detached while setting it, because
                // otherwise the change would close all tiles and request a new timeline.
                if (nSelectedIndex >= 0 && combo_Overlap.Count - 1 >= nSelectedIndex)
                {
                    combo_Overlap.SelectionChanged -= combo_Overlap_SelectedIndexChanged;
                    combo_Overlap.SelectedIndex = nSelectedIndex;
                    combo_Overlap.SelectionChanged += combo_Overlap_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// TrackId 겹친 경우 발생하는 ComboBox Index Change Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void combo_Overlap_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Ignored until a day window is cached, that is, while m_CurStartTime.wYear is 0 or
            // there is no popup info.
            if (m_CurInsPopUpInfo == null || m_CurStartTime.wYear == 0) // 타임라인 조회 후 ComboBox를 변경할 수 있도록 조건 추가 
                return;

            // Tells the next Res_SearchTimeRecord to replay with the chosen track rather than at
            // the event timestamp.
            bChangedOverlapID = true;

            int ncnt = m_lstSearchTime.Count;

            // Repeat mode and its drawn section are cleared, because the repeat range belongs to
            // the previous track.
            m_bRepeatPlayBack = false;
            PlayerTimeLine.TimeLineCtrl.bDrawingRepeatSection = false;
            this.m_btnRepeatPlay.ButtonToggled = false;
            PlayerTimeLine.ResetUILocation();
            ClearTimeSearchList();
            // All tiles are closed first, so the next playback can open into an empty tile through
            // MediaOpen_FromEmptyTile.
            m_InsXScreen.MediaClose_AllTiles();

            DateTime startTime = m_CurInsPopUpInfo.PlaybackTimestamp.ToDateTime();
            // The combo position selects the real track ID from m_lstTrackID, and the cached day
            // window is reused for the new request.
            Request_TimeLineInfoWithOverlapTrackID(m_CurInsPopUpInfo.m_nPlayBackUID, m_CurStartTime, m_CurEndTime, m_lstTrackID[this.combo_Overlap.SelectedIndex]);
        }

        /// <summary>
        /// 사용자 정의 타임라인에 보여줄 이벤트 리스트를 초기화함.  
        /// </summary>
        public void ClearTimeSearchList()
        {
            // Marshals to the UI thread when needed. It then empties m_lstSearchTime and the
            // timeline's record data, clears the screen-assign flag, and redraws the control.
            if (this.PlayerTimeLine.InvokeRequired)
            {
                DelePlayBackUIEnable dele = new DelePlayBackUIEnable(ClearTimeSearchList);
                this.Invoke(dele, new object[] { });
            }
            else
            {
                m_lstSearchTime.Clear();
                this.PlayerTimeLine.TimeLineCtrl.SetScreenAssignFlag(false);
                this.PlayerTimeLine.TimeLineCtrl.ClearRecData();
                this.PlayerTimeLine.TimeLineCtrl.ReDrawControl();
            }
        }
    }
}
