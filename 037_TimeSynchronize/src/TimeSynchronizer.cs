/*
 * Merges playback frames from several cameras into one time-ordered stream and paces it out to the
 * tiles. BeginTimeSyncMode sends a tagged PLAY to every timeline and enters buffering. OnResponse
 * learns the media control ID in each camera's reply. OnMedia drops stale or out-of-direction
 * frames and stores the rest, parking early arrivals until that ID is known. Buffering ends when
 * the buffers are full enough, or when the one-shot timer fires; then the code either pauses all
 * cameras or starts a thread that calls DoSynchronization every 17 ms or more. While playing,
 * CheckBufferSize pauses a camera whose buffer grows long and resumes it once drained. The
 * dictionaries are touched under the m_dicBuffer lock, which StopTimeSync and StartBufferingMode
 * rely on their callers in this class to hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogLib;
using CommonLib;

namespace TimeSynchronize
{
    /// <summary>
    /// Time Synchronizer Class 
    /// </summary>
    public class TimeSynchronizer
    {
        #region Constant 
        /// <summary>
        /// Sync Interval
        /// </summary>
        private const int SYNC_INTERVAL = 17;
        /// <summary>
        /// Buffer length, in frames, at which CheckBufferSize pauses a camera playing under PLAY;
        /// with the 30 below it forms a band, so a camera is not paused and resumed on every frame.
        /// </summary>
        private const int NUM_OF_FRAMES_FOR_START_BUFFERING = 60;
        /// <summary>
        /// Frame count that ends a CheckBufferSize pause once a buffer drains below it; it is also
        /// the per-camera fill that ends buffering in step mode or in sync mode at speed 0.
        /// </summary>
        private const int NUM_OF_FRAMES_FOR_END_BUFFERING = 30;
        /// <summary>
        /// Used as milliseconds: it is the buffering timer interval and the limit compared against
        /// GetTickCount differences for empty buffers, so it means 10 seconds in both places.
        /// </summary>
        private const int SECONDS_OF_BUFFERING = 10000;
        #endregion

        #region Private Variable
        /// <summary>
        /// List of times connected to each camera
        /// </summary>
        private List<CommonLib.Control.SearchTime> m_lstTimeline;
        /// <summary>
        /// Flag to perform time sync.
        /// </summary>
        private bool m_bDoSync;
        /// <summary>
        /// Synchronization Thread
        /// </summary>
        private System.Threading.Thread m_SyncThread;
        /// <summary>
        /// Current Media Control
        /// </summary>
        private CommonLib.MEDIA_CONTROL m_nCurMediaControl;
        /// <summary>
        /// Current Synchronization Time
        /// </summary>
        private CommonLib.SYSTEM_TIME m_tCurSyncTime;
        /// <summary>
        /// Current Synchronization Speed
        /// </summary>
        private int m_nCurSpeed;
        /// <summary>
        /// When true, StartBufferingMode shows the loading image and EndBufferingMode or
        /// CancelBufferingMode hides it; step handling in DoSynchronization forces it to true.
        /// </summary>
        private bool m_bShowLoadingImage;
        /// <summary>
        /// Sign of the last step request; DoSynchronization restarts buffering when a new step has
        /// the opposite sign, and OnMedia treats the values 1 and -1 as forward and reverse steps.
        /// </summary>
        private int m_nStepDirection;
        #endregion

        #region Public Delegate

        /// <summary>
        /// A delegate specifies methods that return 'TileStatus' class.
        /// </summary>
        public delegate CommonLib.Control.TileStatus Del_GetTileStatusFromCamUID(Guid nCamUID);

        /// <summary>
        /// A delegate specifies methods that have no parameters.
        /// </summary>
        public delegate void Del_HideLoadingImage();

        /// <summary>
        /// A delegate specifies methods that have 'Guid' class.
        /// </summary>
        public delegate void Del_MediaControlWithCamUID(System.Guid nCamUid, CommonLib.MEDIA_CONTROL nControl, int nSpeed, CommonLib.SYSTEM_TIME tStart, int TrackID, CommonLib.RequestObj reqObj = null, bool bForSyncMode = false, bool bUpdateStatus = true);

        /// <summary>
        /// A delegate specifies methods that return 'int' class.
        /// </summary>
        public delegate int Del_OnMedia(CommonLib.MediaObj MedObj);

        /// <summary>
        /// A delegate specifies methods that have 'CommonLib.LOADING_STYLE' class.
        /// </summary>
        public delegate void Del_ShowLoadingImage(CommonLib.LOADING_STYLE style, System.Drawing.Size size, System.Drawing.Point location, int count = 0);

        #endregion

        #region Private Variable
        /// <summary>
        /// One-shot timer started when buffering begins; if it elapses before the buffers fill,
        /// buffering ends anyway with whatever frames have arrived.
        /// </summary>
        System.Timers.Timer m_bufferingTimer;
        /// <summary>
        /// GetTickCount value at the last time DoSynchronization moved to a new slot time, used to
        /// pace the next one.
        /// </summary>
        uint m_tCurFrameSendingTime;
        /// <summary>
        /// Sequence ID of the last PLAY request sent by StartBufferingMode; a STOP reply with this
        /// ID or a later one cancels sync.
        /// </summary>
        uint m_nCurrentSeqId;
        /// <summary>
        /// True from StartBufferingMode until EndBufferingMode or CancelBufferingMode; while true,
        /// frames are filtered by media control ID and StoreFrameToBuffer does not call
        /// CheckBufferSize.
        /// </summary>
        bool m_bBufferingModeStarted;
        /// <summary>
        /// Buffer
        /// </summary>
        Dictionary<Guid, List<MediaObj>> m_dicBuffer;
        /// <summary>
        /// Temp Buffer
        /// </summary>
        Dictionary<Guid, List<MediaObj>> m_dicTempBuffer;
        /// <summary>
        /// Per camera, the sequence ID of the buffering PLAY whose reply is still awaited; the
        /// entry is removed when that reply arrives.
        /// </summary>
        Dictionary<Guid, uint> m_dicRequestSequenceIDs;
        /// <summary>
        /// Per camera, the sequence ID of the PAUSE that CheckBufferSize sent because the buffer
        /// grew too long; its presence marks the camera as paused for that reason.
        /// </summary>
        Dictionary<Guid, uint> m_dicBufferingStopSequenceIDs;
        /// <summary>
        /// Per camera, the media control ID carried by the reply to the buffering PLAY; during
        /// buffering, frames with another ID are dropped.
        /// </summary>
        Dictionary<Guid, int> m_dicMediaSequenceIDs;
        /// <summary>
        /// Per camera, the GetTickCount value when DoSynchronization first found its buffer empty;
        /// cleared as soon as a frame is stored for that camera.
        /// </summary>
        Dictionary<Guid, uint> m_dicEmptyBufferInfo;
        #endregion

        #region Public Delegate
        /// <summary>
        /// A delegate of control multimedia object
        /// </summary>
        public Del_MediaControlWithCamUID MediaControlWithCamUID;
        /// <summary>
        /// A delegate that returns the results receiving the status information 'Tile'
        /// </summary>
        public Del_GetTileStatusFromCamUID GetTileStatusFromCamUID;
        /// <summary>
        /// Receives each frame DoSynchronization emits and the head frames EndBufferingMode shows
        /// while paused; its return value is ignored.
        /// </summary>
        public Del_OnMedia OnMediaToTile;
        /// <summary>
        /// The constructor sets neither loading-image delegate; both are called whenever
        /// m_bShowLoadingImage is true, so the owner must assign them before that can happen.
        /// </summary>
        public Del_ShowLoadingImage ShowLoadingImage;
        public Del_HideLoadingImage HideLoadingImage;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="MediaControlWithCamUID"></param>
        /// <param name="GetTileStatusFromCamUID"></param>
        /// <param name="OnMedia"></param>
        public TimeSynchronizer(Del_MediaControlWithCamUID MediaControlWithCamUID,
            Del_GetTileStatusFromCamUID GetTileStatusFromCamUID,
            Del_OnMedia OnMedia)
        {
            // The sync thread stays off until EndBufferingMode starts it.
            this.m_bDoSync = false;
            this.m_bufferingTimer = new System.Timers.Timer(SECONDS_OF_BUFFERING);
            this.m_bufferingTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_bufferingTimer_Elapsed);
            // AutoReset false makes the timer fire once per Start instead of repeatedly.
            this.m_bufferingTimer.AutoReset = false;
            this.m_bBufferingModeStarted = false;
            this.MediaControlWithCamUID = MediaControlWithCamUID;
            this.GetTileStatusFromCamUID = GetTileStatusFromCamUID;
            this.OnMediaToTile = OnMedia;
            // Buffers start empty and are keyed per timeline in SetTimeline; frames for a camera
            // without a key never reach m_dicBuffer.
            this.m_dicBuffer = new Dictionary<Guid, List<MediaObj>>();
            this.m_dicTempBuffer = new Dictionary<Guid, List<MediaObj>>();
            this.m_dicRequestSequenceIDs = new Dictionary<Guid, uint>();
            this.m_dicBufferingStopSequenceIDs = new Dictionary<Guid, uint>();
            this.m_dicMediaSequenceIDs = new Dictionary<Guid, int>();
            this.m_dicEmptyBufferInfo = new Dictionary<Guid, uint>();
            this.m_lstTimeline = new List<CommonLib.Control.SearchTime>();
        }
        #endregion

        /// <summary>
        /// Handler receiving the event raised when the specified interval has elapsed
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Elapsed event data</param>
        private void m_bufferingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Timer callbacks run on a pool thread, so the lock keeps EndBufferingMode from racing
            // OnMedia or OnResponse, which may end buffering at the same moment; the flag check
            // inside EndBufferingMode turns the second caller into a no-op.
            lock (m_dicBuffer)
            {
                EndBufferingMode();
            }
        }

        /// <summary>
        /// Polls every millisecond and calls DoSynchronization once at least 17 ms have passed;
        /// control and speed are read on each call, so changes made elsewhere apply to the next
        /// slot.
        /// </summary>
        private void m_SyncThread_Run()
        {
            uint nPreTime = CommonLib.Win32API.GetTickCount();
            uint nCurTime = 0;
            while (m_bDoSync)
            {
                System.Threading.Thread.Sleep(1);
                nCurTime = CommonLib.Win32API.GetTickCount();
                // Unsigned subtraction keeps the gap correct when GetTickCount wraps: a previous
                // value of 4294967290 and a current value of 10 give 16.
                uint nGabTickCount = (nCurTime - nPreTime);
                if (SYNC_INTERVAL <= nGabTickCount)
                {
                    // The reference is taken just before the call, so time spent inside
                    // DoSynchronization counts toward the next 17 ms.
                    nPreTime = CommonLib.Win32API.GetTickCount();
                    DoSynchronization(this.m_nCurMediaControl, m_nCurSpeed);
                }
            }
        }

        /// <summary>
        /// Replaces the timeline list by reference, not by copy, and rebuilds one empty buffer per
        /// timeline keyed by its first camera UUID; two timelines sharing a first camera make
        /// Dictionary.Add throw.
        /// </summary>
        public void SetTimeline(List<CommonLib.Control.SearchTime> lstTimeline)
        {
            lock (m_dicBuffer)
            {
                m_lstTimeline = lstTimeline;
                // Clearing drops all buffered frames; only the main buffers are rebuilt, and the
                // other per-camera dictionaries keep their entries.
                this.m_dicBuffer.Clear();
                foreach (var timeline in lstTimeline)
                {
                    this.m_dicBuffer.Add(timeline.m_lstCamUuid[0], new List<MediaObj>());
                }
            }
        }

        public void SetSyncTime(CommonLib.SYSTEM_TIME syncTime)
        {
            // Not locked and not checked against buffers; DoSynchronization paces and filters from
            // this value on its next pass.
            this.m_tCurSyncTime = syncTime;
        }

        public CommonLib.SYSTEM_TIME GetSyncTime()
        {
            return m_tCurSyncTime;
        }

        public int GetSyncSpeed()
        {
            return m_nCurSpeed;
        }

        public MEDIA_CONTROL GetMediaControl()
        {
            return m_nCurMediaControl;
        }

        public List<CommonLib.Control.SearchTime> GetTimeline()
        {
            // Returns the live list that RemoveTimeline and the sync methods change, not a copy.
            return m_lstTimeline;
        }

        /// <summary>
        /// Removes the buffer and the first timeline whose first camera matches uid; either may be
        /// absent, and entries for that camera in the other per-camera dictionaries stay.
        /// </summary>
        public void RemoveTimeline(Guid uid)
        {
            lock (m_dicBuffer)
            {
                if (m_dicBuffer.ContainsKey(uid))
                    m_dicBuffer.Remove(uid);

                int index = -1;
                if ((index = m_lstTimeline.FindIndex(timeline => timeline.m_lstCamUuid[0] == uid)) >= 0)
                    m_lstTimeline.RemoveAt(index);
            }
        }

        /// <summary>
        /// Start Time Synchronization Mode
        /// </summary>
        /// <param name="curMediaControl">Current Media Control</param>
        /// <param name="syncTime">Synchronization time</param>
        /// <param name="speed">Playback Speed</param>
        public void BeginTimeSyncMode(CommonLib.MEDIA_CONTROL curMediaControl, CommonLib.SYSTEM_TIME syncTime, int speed, bool bShowLoadingImage)
        {
            lock (m_dicBuffer)
            {
                #region Data Validation
                // Stopping the pending timeout first lets StartBufferingMode count the 10 seconds
                // from the new start.
                if (m_bBufferingModeStarted) 
                    m_bufferingTimer.Stop();

                // Ends the sync thread loop and clears every buffered frame, so nothing from the
                // previous position carries into the new buffering.
                StopTimeSync();
                this.m_bShowLoadingImage = bShowLoadingImage;
                this.m_nCurMediaControl = curMediaControl;
                this.m_tCurSyncTime = syncTime;
                // For SYNC the previous speed is kept; StartBufferingMode then plays at that
                // speed, or at 1 when it is 0.
                if (curMediaControl != MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC)
                {
                     this.m_nCurSpeed = speed;
                }
                StartBufferingMode(syncTime, speed);
                #endregion 
            }
        }

        /// <summary>
        /// Leaves sync: buffering and the sync thread stop, then each camera is told to play on its
        /// own from the last sync time.
        /// </summary>
        public void EndTimeSyncMode()
        {
            lock (m_dicBuffer)
            {
                CancelBufferingMode();
                StopTimeSync();
                SendMediaToXScreenDirectly();
            }
        }

        /// <summary>
        /// Ends a buffering still waiting for its frames when sync ends: its timeout would restart
        /// the sync thread, and it is the only one that hides the loading image.
        /// </summary>
        private void CancelBufferingMode()
        {
            if (m_bBufferingModeStarted)
            {
                m_bufferingTimer.Stop();
                m_bBufferingModeStarted = false;
                if (m_bShowLoadingImage)
                    HideLoadingImage();
            }
        }

        public void StopTimeSync()
        {
            // Buffer contents are cleared but the keys set by SetTimeline remain;
            // m_dicRequestSequenceIDs and m_dicMediaSequenceIDs are reset by StartBufferingMode
            // instead.
            m_bDoSync = false;
            foreach (KeyValuePair<Guid, List<MediaObj>> item in m_dicBuffer)
            {
                item.Value.Clear();
            }
            foreach (KeyValuePair<Guid, List<MediaObj>> item in m_dicTempBuffer)
            {
                item.Value.Clear();
            }
            m_dicBufferingStopSequenceIDs.Clear();
            m_dicEmptyBufferInfo.Clear();
        }

        public void SendMediaToXScreenDirectly()
        {
            CommonLib.SYSTEM_TIME curTime;
            foreach (var timeline in m_lstTimeline)
            {
                #region Data Validation
                // Nothing is sent while the speed is 0.
                if (m_nCurSpeed == 0) continue;
                #endregion

                // Each camera resumes at the record time nearest the last sync time, so a camera
                // with no recording at that moment starts at the nearest edge of a record.
                curTime = GetTimeNearRecord(m_tCurSyncTime, timeline.m_lstRecData); // 가장 가까운 시간의 DST설정 포함한 시간을 가져옴
                // No RequestObj is passed, so OnResponse matches no reply to these requests.
                MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, m_nCurSpeed, curTime, timeline.m_nTrackID);
            }

        }

        /// <summary>
        /// Sends one tagged PLAY per timeline and records each request's sequence ID, so OnResponse
        /// can match the reply; media IDs learned earlier are cleared so every camera's frames are
        /// sorted out again.
        /// </summary>
        private void StartBufferingMode(CommonLib.SYSTEM_TIME syncTime, int speed)
        {
            if (m_bShowLoadingImage)
            {
                ShowLoadingImage(LOADING_STYLE.LOADING_AT_CENTER, System.Drawing.Size.Empty, System.Drawing.Point.Empty);
            }

            m_bBufferingModeStarted = true;
            m_dicRequestSequenceIDs.Clear();
            m_dicMediaSequenceIDs.Clear();

            CommonLib.RequestObj reqObj;
            CommonLib.SYSTEM_TIME curTime;
            foreach (var timeline in m_lstTimeline)
            {
                reqObj = new RequestObj(CommonLib.REQ_TYPE.EN_REQ_VW_MED_CTRL_MSG);
                reqObj.m_nSeqID = CommonLib.CommUtil.GetNextSeqID();
                m_nCurrentSeqId = reqObj.m_nSeqID;
                m_dicRequestSequenceIDs.Add(timeline.m_lstCamUuid[0], reqObj.m_nSeqID);

                curTime = syncTime;
                // The 1970-01-01 value is passed on unchanged, and DoSynchronization and
                // CheckBufferSize send it; any other time is first moved to the nearest record.
                if (curTime != new CommonLib.SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 0))
                {
                    curTime = GetTimeNearRecord(curTime, timeline.m_lstRecData);
                }

                // In SYNC the stored speed drives playback and the speed argument is unused; a
                // stored speed of 0 still plays at 1 so frames arrive to fill the buffers, which
                // EndBufferingMode then pauses.
                if (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC)
                {
                    if (m_nCurSpeed == 0)
                    {
                        #region Send Play Command
                        MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, 1, curTime, timeline.m_nTrackID, reqObj, true);
                        LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Start Buffering: cam={0}, playTime={1}, syncTime={2}, speed={3}",
                                    timeline.m_lstCamUuid[0], curTime, m_tCurSyncTime, 1), SUB_LOG_TYPE.LogSubMsgDebug);
                        #endregion
                    }
                    else
                    {
                        #region Send Play Command
                        MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, m_nCurSpeed, curTime, timeline.m_nTrackID, reqObj, true);
                        LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Start Buffering: cam={0}, playTime={1}, syncTime={2}, speed={3}",
                                    timeline.m_lstCamUuid[0], curTime, m_tCurSyncTime, m_nCurSpeed), SUB_LOG_TYPE.LogSubMsgDebug);
                        #endregion
                    }
                }
                else 
                {
                    // Other controls, STEP included, play at the given speed, which for a step is
                    // the step direction.
                    MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, speed, curTime, timeline.m_nTrackID, reqObj, true);
                    LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Start Buffering: cam={0}, playTime={1}, syncTime={2}, speed={3}",
                                    timeline.m_lstCamUuid[0], curTime, m_tCurSyncTime, speed), SUB_LOG_TYPE.LogSubMsgDebug);
                }
                // The timer is started inside the loop, so with no timelines it is never started.
                m_bufferingTimer.Start();
            }
        }

        /// <summary>
        /// Emits one time slot. Among buffers that hold frames, the head frames with the earliest
        /// time (forward) or latest time (reverse) go to the tiles together, and the sync time
        /// moves to that time. It returns early when a buffer has just run empty, when a step
        /// changes direction, or when pacing says the slot is not due.
        /// </summary>
        public void DoSynchronization(CommonLib.MEDIA_CONTROL nControl, int nSpeed)
        {
            lock (m_dicBuffer)
            {
                #region Check if Buffer is empty
                if (nControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP)
                {
                    // A step opposite to the previous one, or a reverse step while in SYNC, clears
                    // the buffers and refills them from the current sync time in the new
                    // direction.
                    if (m_nStepDirection * nSpeed < 0 || (nSpeed < 0 && m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC))
                    {
                        StopTimeSync();
                        m_bShowLoadingImage = true;
                        this.m_nCurMediaControl = nControl;
                        this.m_nStepDirection = nSpeed;
                        StartBufferingMode(this.m_tCurSyncTime, nSpeed);
                        return;
                    }
                }
                
                // An empty buffer holds output back: the first time a camera is seen empty its
                // tick is noted and the call returns, and later calls keep returning until it has
                // been empty for 10 seconds, after which it is skipped. Example: camera A noted
                // empty at tick 1000 blocks output until tick 11000.
                var emptyBufferItems = m_dicBuffer.Where(p => p.Value.Count == 0).ToList();
                if (emptyBufferItems.Count > 0)
                {
                    foreach (KeyValuePair<Guid, List<MediaObj>> item in emptyBufferItems)
                    {
                        if (m_dicEmptyBufferInfo.ContainsKey(item.Key))
                        {
                            // In step mode a camera already noted empty is skipped at once instead
                            // of waited for.
                            if (nControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP) continue;
                            uint gabTickCount = CommonLib.Win32API.GetTickCount() - m_dicEmptyBufferInfo[item.Key];
                            if (gabTickCount < SECONDS_OF_BUFFERING) return;
                            else continue;
                        }
                        m_dicEmptyBufferInfo.Add(item.Key, CommonLib.Win32API.GetTickCount());
                        // A step that meets a newly empty buffer starts a new buffering: from the
                        // sync time if the previous control was STOP, otherwise with the 1970
                        // value, which StartBufferingMode passes on unchanged.
                        if (nControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP)
                        {
                            m_bShowLoadingImage = true;
                            CommonLib.MEDIA_CONTROL nTempControl = this.m_nCurMediaControl;
                            this.m_nCurMediaControl = nControl;
                            this.m_nStepDirection = nSpeed;
                            if (nTempControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_STOP)
                                StartBufferingMode(this.m_tCurSyncTime, nSpeed);
                            else
                                StartBufferingMode(new CommonLib.SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 0), nSpeed);
                        }
                        return;
                    }
                    // Reached only once every empty camera has been waited out; if no camera has
                    // frames there is nothing to emit.
                    if (emptyBufferItems.Count == m_dicBuffer.Count)
                    {
                        return;
                    }
                }
                #endregion

                var bufferItems = m_dicBuffer.Where(p => p.Value.Count > 0).ToList();

                List<KeyValuePair<Guid, List<MediaObj>>> tempBufferItems = new List<KeyValuePair<Guid, List<MediaObj>>>();
                // Forward keeps each buffer whose head time no other buffer beats, so all buffers
                // tied at the minimum are kept: heads A 10:00:01, B 10:00:01 and C 10:00:02 select
                // A and B. At speed 0 nothing is selected and nothing is emitted.
                if (nSpeed > 0)
                {
                    foreach (var item in bufferItems)
                    {
                        if (!bufferItems.Exists(p => p.Key != item.Key && p.Value[0].m_lstFrame[0].m_tRecTime < item.Value[0].m_lstFrame[0].m_tRecTime))
                        {
                            tempBufferItems.Add(item);
                        }
                    }
                }
                else if (nSpeed < 0)
                {
                    foreach (var item in bufferItems)
                    {
                        if (!bufferItems.Exists(p => p.Key != item.Key && p.Value[0].m_lstFrame[0].m_tRecTime > item.Value[0].m_lstFrame[0].m_tRecTime))
                        {
                            tempBufferItems.Add(item);
                        }
                    }
                }

                if (tempBufferItems != null)
                {
                    SYSTEM_TIME tempTime = SYSTEM_TIME.Now;
                    if (tempBufferItems.Count > 0)
                    {
                        // All selected heads share one time, so the first stands for the slot.
                        tempTime = tempBufferItems[0].Value[0].m_lstFrame[0].m_tRecTime;

                        if (nSpeed > 0)
                        {
                            // A head at the current sync time, such as a camera reaching a slot
                            // another camera already sent, goes out without waiting and without
                            // resetting the pacing clock.
                            if (tempTime != m_tCurSyncTime)
                            {
                                uint tCurFrameSendingTime = CommonLib.Win32API.GetTickCount();
                                uint delay = tCurFrameSendingTime - m_tCurFrameSendingTime;
                                // If the gap in Ticks is no larger than the speed, the slot waits
                                // until gap*1000/speed milliseconds have passed since the last
                                // send: a gap of 1 at speed 2 needs 500 ms. A gap larger than the
                                // speed is sent at once.
                                if ((tempTime.Ticks - m_tCurSyncTime.Ticks) <= nSpeed && (((tempTime.Ticks - m_tCurSyncTime.Ticks) * 1000) / nSpeed) > delay)
                                {
                                    return;
                                }
                                m_tCurFrameSendingTime = tCurFrameSendingTime;
                            }
                        }
                        else if (nSpeed < 0)
                        {
                            if (tempTime != m_tCurSyncTime)
                            {
                                uint tCurFrameSendingTime = CommonLib.Win32API.GetTickCount();
                                uint delay = tCurFrameSendingTime - m_tCurFrameSendingTime;
                                // Reverse mirror of the forward pacing, using the magnitude of
                                // the negative speed.
                                if ((m_tCurSyncTime.Ticks - tempTime.Ticks) <= -nSpeed && (((m_tCurSyncTime.Ticks - tempTime.Ticks) * 1000) / -nSpeed) > delay)
                                {
                                    return;
                                }
                                m_tCurFrameSendingTime = tCurFrameSendingTime;
                            }
                        }

                        // Each selected frame is sent, then CheckBufferSize runs while the frame
                        // is still counted in its buffer, and only then is it removed.
                        foreach (KeyValuePair<Guid, List<MediaObj>> item in tempBufferItems)
                        {
                            OnMediaToTile(item.Value[0]);
                            CheckBufferSize(item.Value[0]);
                            item.Value.RemoveAt(0);
                        }

                        // Moving the sync time also moves the line OnMedia uses to drop frames
                        // behind playback.
                        m_tCurSyncTime = tempTime;
                    }
                }
            }
        }

  
        /// <summary>
        /// Send Media Object to Tile
        /// </summary>
        /// <param name="medObj">MediaObj Class</param>
        /// <returns>Result</returns>
        public int OnMedia(MediaObj medObj)
        {
            // Returns -1 for an object with no frames or whose first frame is audio; any other
            // object returns 0, whether it was stored or dropped.
            if (medObj.m_lstFrame.Count == 0 || medObj.m_lstFrame[0].GetType() == typeof(AudioFrame)) return -1;
            lock (m_dicBuffer)
            {
                bool bCanStore = true;
                if (m_bBufferingModeStarted)
                {
                    // During buffering, a frame whose media control ID differs from the one
                    // learned for its camera is dropped; before the ID is learned, frames pass and
                    // StoreFrameToBuffer parks them.
                    if (m_dicMediaSequenceIDs.ContainsKey(medObj.m_Uuid) && m_dicMediaSequenceIDs[medObj.m_Uuid] != medObj.m_nMediaControlID)
                        bCanStore = false;
                }

                // Forward playback or a forward step drops frames older than the sync time, and
                // reverse drops newer ones; at speed 0 with no step of 1 or -1, no time filter
                // applies.
                if (this.m_nCurSpeed > 0 || (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP && m_nStepDirection == 1)) //정방향 스텝의 경우 주의
                {
                    if (medObj.m_lstFrame[0].m_tRecTime < m_tCurSyncTime)
                    {
                        bCanStore = false;
                        LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Frame Drop: cam={0}, frameTime={1}, syncTime={2}, speed={3}",
                                    medObj.m_Uuid.ToString(), medObj.m_lstFrame[0].m_tRecTime, m_tCurSyncTime, m_nCurSpeed), SUB_LOG_TYPE.LogSubMsgDebug);
                    }
                }
                else if (this.m_nCurSpeed < 0 || (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP && m_nStepDirection == -1)) // 역방향 스텝의 경우 주의
                {
                    if (this.m_tCurSyncTime < medObj.m_lstFrame[0].m_tRecTime)
                    {
                        bCanStore = false;
                        LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Frame Drop: cam={0}, frameTime={1}, syncTime={2}, speed={3}",
                                    medObj.m_Uuid.ToString(), medObj.m_lstFrame[0].m_tRecTime, m_tCurSyncTime, m_nCurSpeed), SUB_LOG_TYPE.LogSubMsgDebug);
                    }
                }

                if (bCanStore)
                {
                    StoreFrameToBuffer(medObj);
                    if (m_bBufferingModeStarted)
                    {
                        bool bCanEndBufferMode = false;
                        // Paused sync and step need at least 30 frames in every main buffer before
                        // buffering ends; other modes end once every buffer holds one frame.
                        // Frames still parked in the temporary buffer do not count.
                        if ((m_nCurMediaControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC && m_nCurSpeed == 0) 
                            || m_nCurMediaControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP)
                        {
                            if (!this.m_dicBuffer.Any(p => p.Value.Count < NUM_OF_FRAMES_FOR_END_BUFFERING))
                            {
                                bCanEndBufferMode = true;
                            }
                        }
                        else if (!this.m_dicBuffer.Any(p => p.Value.Count == 0))
                        {
                            bCanEndBufferMode = true;
                        }
                        if (bCanEndBufferMode) 
                        {
                            m_bufferingTimer.Stop();
                            EndBufferingMode();
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        ///  Receive Response
        /// </summary>
        /// <param name="resObj">Response Object</param>
        /// <returns>Result</returns>
        public int OnResponse(CommonLib.RequestObj resObj)
        {
            // Handles replies to media control requests; failed replies and other commands are
            // ignored and return 0, while a reply with no data or a first item that is not
            // MediaCtrl returns -1.
            lock (m_dicBuffer)
            {
                if (resObj.m_nResCode == CommonLib.RES_CODE.RES_SUCCESS && resObj.m_nCommand == CommonLib.REQ_TYPE.EN_REQ_VW_MED_CTRL_MSG)
                {
                    if (resObj.m_lstData.Count == 0) return -1;

                    CommonLib.Control.MediaCtrl medCtrl = resObj.m_lstData[0] as CommonLib.Control.MediaCtrl;
                    if (medCtrl == null) return -1;

                    if (medCtrl.m_nControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_STOP)
                    {
                        //버퍼링 모드 진입 중 정지 명령을 받은 경우 시간 동기화 중지
                        if (this.m_nCurrentSeqId <= resObj.m_nSeqID)
                        {
                            // Only a STOP answering the latest buffering request, or a later one,
                            // cancels sync, so replies to older requests cannot stop a newer sync.
                            CancelBufferingMode();
                            StopTimeSync();
                            this.m_nCurSpeed = 0;
                            this.m_nCurMediaControl = medCtrl.m_nControl;
                        }
                    }
                    else if (medCtrl.m_nControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY)
                    {
                        // Only the reply matching the pending buffering PLAY for that camera is
                        // used; removing the request entry means a repeated reply is ignored
                        // instead of adding the ID twice.
                        if (m_bBufferingModeStarted && m_dicRequestSequenceIDs.ContainsKey(medCtrl.Uuid) && m_dicRequestSequenceIDs[medCtrl.Uuid] == resObj.m_nSeqID)
                        {
                            m_dicMediaSequenceIDs.Add(medCtrl.Uuid, medCtrl.m_nMediaControlID);
                            m_dicRequestSequenceIDs.Remove(medCtrl.Uuid);

                            bool bCanEndBufferMode = false;
                            if (m_dicTempBuffer.ContainsKey(medCtrl.Uuid))
                            {
                                List<MediaObj> tempBuffer = m_dicTempBuffer[medCtrl.Uuid];
                                // Parked frames are kept only if they carry the learned ID; they
                                // arrived before anything the main buffer gets for this camera, so
                                // they are inserted in front in arrival order.
                                tempBuffer.RemoveAll(m => m.m_nMediaControlID != medCtrl.m_nMediaControlID);
                                if (tempBuffer.Count > 0 && m_dicBuffer.ContainsKey(medCtrl.Uuid))
                                {
                                    List<MediaObj> buffer = m_dicBuffer[medCtrl.Uuid];
                                    buffer.InsertRange(0, tempBuffer);
                                    if (buffer.Count > 0)
                                    {
                                        if (m_dicEmptyBufferInfo.ContainsKey(medCtrl.Uuid))
                                            m_dicEmptyBufferInfo.Remove(medCtrl.Uuid);
                                    }
                                }
                                m_dicTempBuffer.Remove(medCtrl.Uuid);
                            }
                            // The end test repeats the one in OnMedia because a camera's frames
                            // may all arrive before its reply, and only this move puts them in the
                            // main buffer.
                            if ((m_nCurMediaControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC && m_nCurSpeed == 0) 
                                || m_nCurMediaControl == CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP)
                            {
                                if (!this.m_dicBuffer.Any(p => p.Value.Count < NUM_OF_FRAMES_FOR_END_BUFFERING))
                                {
                                    bCanEndBufferMode = true;
                                }
                            }
                            else if (!this.m_dicBuffer.Any(p => p.Value.Count == 0))
                            {
                                bCanEndBufferMode = true;
                            }
                            if (bCanEndBufferMode)
                            {
                                m_bufferingTimer.Stop();
                                EndBufferingMode();
                            }
                        }
                    }
                }
            }
            return 0;
        }


        /// <summary>
        /// 버퍼링 종료
        /// </summary>
        private void EndBufferingMode()
        {
            // The flag makes this run once per buffering, even when the timer, OnMedia and
            // OnResponse all reach it.
            if (m_bBufferingModeStarted)
            {
                m_bBufferingModeStarted = false;

                // Paused sync and step pause every camera at the sync time instead of starting the
                // thread; paused sync then shows each buffer's head without removing it, and a
                // step runs one DoSynchronization pass.
                if (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP || 
                    (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC && m_nCurSpeed == 0))
                {
                    // 타임라인에 있는 모든 카메라에 일시정지를 보낸다.
                    foreach (var timeline in m_lstTimeline)
                    {
                        MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PAUSE, 
                                        this.m_nCurSpeed, this.m_tCurSyncTime, timeline.m_nTrackID, null, true);
                    }
                    if (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_SYNC && m_nCurSpeed == 0)
                    {
                        foreach (KeyValuePair<Guid, List<MediaObj>> item in m_dicBuffer)
                        {
                            if (item.Value.Count > 0)
                            {
                                OnMediaToTile(item.Value[0]);
                            }
                        }
                    }
                    else if (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP)
                    {
                        DoSynchronization(CommonLib.MEDIA_CONTROL.EN_MEDIA_CONTROL_STEP, m_nStepDirection);   
                    }
                }
                else
                {
                    // Any other mode starts a new sync thread, which keeps emitting slots until
                    // StopTimeSync clears m_bDoSync.
                    this.m_bDoSync = true;
                    this.m_SyncThread = new System.Threading.Thread(m_SyncThread_Run);
                    this.m_SyncThread.Start();
                }

                if (m_bShowLoadingImage)
                {
                    HideLoadingImage();
                }
            }
        }

        
        
        /// <summary>
        /// 버퍼에 프레임 저장
        /// </summary>
        /// <param name="medObj"></param>
        private void StoreFrameToBuffer(CommonLib.MediaObj medObj)
        {
            // Callers already hold this lock; Monitor locks are re-entrant, so the nesting is
            // allowed.
            lock (m_dicBuffer)
            {
                //아직 순서넘버도 받지 못했다면 임시버퍼에 저장
                if (!m_dicMediaSequenceIDs.ContainsKey(medObj.m_Uuid))
                {
                    // Until OnResponse records this camera's media control ID, frames wait in a
                    // temporary list that is created on first use, and are filtered by that ID
                    // once it arrives.
                    if (!m_dicTempBuffer.ContainsKey(medObj.m_Uuid))
                    {
                        m_dicTempBuffer.Add(medObj.m_Uuid, new List<MediaObj>());
                    }
                    List<MediaObj> tempBuffer = m_dicTempBuffer[medObj.m_Uuid];
                    tempBuffer.Add(medObj);
                    return;
                }

                // 버퍼에 프레임 저장
                if (m_dicBuffer.ContainsKey(medObj.m_Uuid))
                {
                    List<MediaObj> bufferStorage = m_dicBuffer[medObj.m_Uuid];
                    bufferStorage.Add(medObj);
                }

                // Any stored frame ends the empty-buffer wait that DoSynchronization keeps for
                // this camera.
                if (m_dicEmptyBufferInfo.ContainsKey(medObj.m_Uuid))
                {
                    m_dicEmptyBufferInfo.Remove(medObj.m_Uuid);
                }

                // During buffering the size check is skipped so buffers can fill; after buffering,
                // each new frame may pause its camera.
                if (!m_bBufferingModeStarted)
                {
                    CheckBufferSize(medObj);
                }
            }
        }

        /// <summary>
        /// 버퍼와 동기화 시간을 고려하여 버퍼에게 일정량 데이터를 붓고 일시정지하는 명령을 보냄
        /// 대상은 각 버퍼의 영상이 전부 도착하지 않은 단 하나의 버퍼
        /// </summary>
        /// <param name="medObj"></param>
        private void CheckBufferSize(CommonLib.MediaObj medObj)
        {
            // Flow control per camera: under PLAY, a buffer that reaches 60 frames pauses its
            // camera, and once drained below 30 the camera is resumed with PLAY. For example, it
            // pauses at 60 and resumes when DoSynchronization has brought the buffer down to 29.
            lock (m_dicBuffer)
            {
                #region Data Validation
                // A camera already paused here is never paused again; the method returns whether
                // or not the camera was resumed.
                if (m_dicBufferingStopSequenceIDs.ContainsKey(medObj.m_Uuid))
                {
                    if (m_dicBuffer.ContainsKey(medObj.m_Uuid) && m_dicBuffer[medObj.m_Uuid].Count < NUM_OF_FRAMES_FOR_END_BUFFERING)
                    {
                        m_dicBufferingStopSequenceIDs.Remove(medObj.m_Uuid);
                        CommonLib.Control.SearchTime timeline;

                        timeline = m_lstTimeline.Find(s => s.m_lstCamUuid[0] == medObj.m_Uuid);
                        if (timeline != null)
                        {
                            // The resume carries no RequestObj, so no reply is tracked; it sends
                            // the 1970 value in place of a real start time.
                            MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY, 
                                    m_nCurSpeed, new SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 0), timeline.m_nTrackID, null, true, false);

                            LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Buffering Stop Finished: cam={0}, syncTime={1}",
                                timeline.m_lstCamUuid[0], m_tCurSyncTime), SUB_LOG_TYPE.LogSubMsgDebug);
                        }              
                    }
                    return;
                }

                // Only PLAY is throttled; SYNC, STEP and other controls never get a pause from
                // here.
                if (m_nCurMediaControl == MEDIA_CONTROL.EN_MEDIA_CONTROL_PLAY &&
                    m_dicBuffer.ContainsKey(medObj.m_Uuid) && m_dicBuffer[medObj.m_Uuid].Count >= NUM_OF_FRAMES_FOR_START_BUFFERING)
                {
                    CommonLib.Control.SearchTime timeline;

                    timeline = m_lstTimeline.Find(s => s.m_lstCamUuid[0] == medObj.m_Uuid);
                    if (timeline != null)
                    {
                        CommonLib.RequestObj reqObj = new RequestObj(CommonLib.REQ_TYPE.EN_REQ_VW_MED_CTRL_MSG);
                        reqObj.m_nSeqID = CommonLib.CommUtil.GetNextSeqID();
                        if (m_dicBufferingStopSequenceIDs.ContainsKey(medObj.m_Uuid))
                        {
                            m_dicBufferingStopSequenceIDs[medObj.m_Uuid] = reqObj.m_nSeqID;
                        }
                        else
                        {
                            m_dicBufferingStopSequenceIDs.Add(medObj.m_Uuid, reqObj.m_nSeqID);
                        }

                        MediaControlWithCamUID(timeline.m_lstCamUuid[0], MEDIA_CONTROL.EN_MEDIA_CONTROL_PAUSE, m_nCurSpeed, m_tCurSyncTime,
                                        timeline.m_nTrackID, reqObj, true, false);
                        LogManager.OutputDebugString((long)NLOG_TYPE.NLOG_DEBUG, this, String.Format("[TimeSync]Buffering Stop Started: cam={0}, syncTime={1}",
                            timeline.m_lstCamUuid[0], m_tCurSyncTime), SUB_LOG_TYPE.LogSubMsgDebug);
                    }
                }
                #endregion
            }
        }

       
        /// <summary>
        /// 가장 가까이 있는 레코드 시간을 돌려줌
        /// </summary>
        /// <param name="lstRecData"></param>
        /// <returns></returns>
        public CommonLib.SYSTEM_TIME GetTimeNearRecord(CommonLib.SYSTEM_TIME curTime, List<CommonLib.Control.SearchTime.Record> lstRecData)
        {
            //레코드시작,끝 시간 비교

            CommonLib.SYSTEM_TIME result = curTime;
            Boolean bInRange = false;
            long gab1 = 0;
            long gab2 = 0;
            long nearGab = 0;
            long nearGap = 0;
            int nearIndex = 0;

            // With no records, curTime comes back unchanged, without the DST adjustment below.
            if (lstRecData.Count == 0) return result;

            // 첫 레코드리스트를 기준으로 DST 변경시간 계산
            SYSTEM_TIME dstStartTime = CommonLib.CommUtil.GetDaylightSavingStartTime(lstRecData[0].m_CamUuid, (int)lstRecData[0].m_tStart.wYear);
            // DST start comes from the first record's camera and start year, and the window is the
            // hour after it.
            SYSTEM_TIME dstEndTime = dstStartTime.AddSeconds(3600);

            // A time inside that hour moves to the nearer edge: with the start at 02:00, 02:40
            // becomes the end (start plus 3600 s) and 02:10 becomes 01:59:59.
            if (curTime.ToDateTime().Date == dstStartTime.ToDateTime().Date && dstStartTime.ToDateTime() <= curTime.ToDateTime() && curTime.ToDateTime() <= dstEndTime.ToDateTime())
            {
                var dstHalfTime = dstStartTime.ToDateTime().AddMinutes(30);
                if (dstHalfTime <= curTime.ToDateTime())
                    curTime = dstEndTime;
                else
                {
                    curTime = dstStartTime;
                    // bDST is cleared, so the moved time reads as standard time one second before
                    // the start.
                    curTime.bDST = 0;
                    curTime = curTime.AddSeconds(-1);
                }
            }
            result = curTime;

            lock (lstRecData)
            {
                // gab1 : 받은 시간과 레코드의 End 시간의 차이
                // gab2 : 받은 시간과 레코드의 Start 시간의 차이
                for (int nRecordIndex = 0; nRecordIndex < lstRecData.Count; nRecordIndex++)
                {
                    // A record that contains the time ends the search, and the time is returned
                    // unchanged; this test uses SYSTEM_TIME's own operators, while the gaps below
                    // shift bDST==1 times back an hour before subtracting.
                    if (lstRecData[nRecordIndex].m_tStart <= curTime &&
                        lstRecData[nRecordIndex].m_tEnd >= curTime)
                    {
                        bInRange = true;
                        break;
                    }

                    // Shifting times marked bDST==1 back one hour puts times on both sides of a
                    // change on one scale before they are compared.
                    DateTime tempCurTime = (curTime.bDST == 1 ? curTime.ToDateTime().AddHours(-1) : curTime.ToDateTime());
                    DateTime tempEndTime = (lstRecData[nRecordIndex].m_tEnd.bDST == 1 ? lstRecData[nRecordIndex].m_tEnd.ToDateTime().AddHours(-1) : lstRecData[nRecordIndex].m_tEnd.ToDateTime());
                    gab1 = Math.Abs(tempCurTime.Ticks - tempEndTime.Ticks);

                    DateTime tempStarTime = (lstRecData[nRecordIndex].m_tStart.bDST == 1 ? lstRecData[nRecordIndex].m_tStart.ToDateTime().AddHours(-1) : lstRecData[nRecordIndex].m_tStart.ToDateTime());
                    gab2 = Math.Abs(tempStarTime.Ticks - (curTime.bDST == 1 ? curTime.ToDateTime().AddHours(-1) : curTime.ToDateTime()).Ticks);

                    // Far의 값이 더 크다면 Far로 간주, 같다면 gab2가 Far로 간주
                    if (gab1 > gab2)
                        nearGab = gab2;
                    else
                        nearGab = gab1;

                    //누적 Gab의 값
                    if ((nearGap - nearGab) > 0 || nearGap == 0)
                    {
                        // The first record is always taken because nearGap starts at 0; a later
                        // record replaces it only when strictly nearer, so ties keep the earlier
                        // record.
                        nearGap = nearGab;
                        nearIndex = nRecordIndex;
                    }
                }

                // 받은 시간과 정확하게 일치하는 레코드 데이터가 없다면
                // 가장 가까운 레코드 데이터의 시간을 리턴
                if (!bInRange)
                {
                    if (lstRecData.Count > 0) 
                    {
                        // startGap holds the distance to the record's end and endGap the distance
                        // to its start; the nearer edge is returned, and equal distances give the
                        // end. Example: a record from 10:00 to 10:30 and a time of 09:50 give 40
                        // and 10 minutes, so 10:00 is returned.
                        long startGap = Math.Abs((curTime.bDST == 1 ? curTime.ToDateTime().AddHours(-1) : curTime.ToDateTime()).Ticks - (lstRecData[nearIndex].m_tEnd.bDST == 1 ? lstRecData[nearIndex].m_tEnd.ToDateTime().AddHours(-1) : lstRecData[nearIndex].m_tEnd.ToDateTime()).Ticks);
                        long endGap = Math.Abs((curTime.bDST == 1 ? curTime.ToDateTime().AddHours(-1) : curTime.ToDateTime()).Ticks - (lstRecData[nearIndex].m_tStart.bDST == 1 ? lstRecData[nearIndex].m_tStart.ToDateTime().AddHours(-1) : lstRecData[nearIndex].m_tStart.ToDateTime()).Ticks);

                        if (startGap > endGap)
                            result = lstRecData[nearIndex].m_tStart;
                        else
                            result = lstRecData[nearIndex].m_tEnd;
                        
                    }
                }
            }
            // A returned edge is the record's own SYSTEM_TIME, so its bDST flag is the record's,
            // not curTime's.
            return result;
        }
    }
}
