/*
 * Drives the active side of recording-file recovery as a timer-driven state machine that pulls
 * files from a standby host. A recovery entry (standby IP plus start and end time) is popped from
 * RecFileRecoveryList, and the standby is asked over the socket controller for the files in that
 * range. Each file is then requested and received chunk by chunk, with buffIndex counting up until
 * the standby answers -1, and a success message closes it. The current SchedulerStep is the shared
 * state: each timer tick runs the step function for it, Action and ErrorAction dispatch through
 * tables built in the constructor, and response handlers drop any reply that arrives while the
 * step is not the one that sent the request. Failures are reported through
 * RecFileRecoveryController.Inst.ERROR_ACTION and mostly re-arm the timer so the same step
 * retries, while disk problems park the machine in NONE.
 */
using System;
using System.IO;

using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;

using HAUtility.DataDefinition;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// Active Client 역할
    /// </summary>
    public class ActiveClientScheduler : RecoveryScheduler
    {
        /// <summary>
        /// Holds the file list of the time range being recovered. It is emptied on every list
        /// request and refilled from each non-empty list response, and Action_RECFILE_REQ takes
        /// files from it one at a time.
        /// </summary>
        private RecFileListManager m_recFileListMgr = new RecFileListManager();
        /// <summary>
        /// The file currently being recovered. It is kept until the standby acknowledges success,
        /// so a retry requests the same file again.
        /// </summary>
        private RecFileInfo m_curRecFileInfo = null;
        /// <summary>
        /// Builds the step, action and error tables before creating the socket controller, and
        /// marks this scheduler as the active role.
        /// </summary>
        public ActiveClientScheduler()
        {
            mode = HAUtility.DataDefinition.HAClientState.ACTIVE;

            createStepFunctionDictionary();
            createActionFunctionDictionary();
            createErrorActionFunctionDictionary();

            InitSoket();
        }

        /// <summary>
        /// Base cleanup runs first, then the file list and the step and action tables are dropped,
        /// so no tick or action may reach this object afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            m_recFileListMgr = null;

            if (stepFunc != null)
                stepFunc.Clear();
            stepFunc = null;

            if (actionFunc != null)
                actionFunc.Clear();
            actionFunc = null;
        }

        /// <summary>
        /// Disposes any existing controller before replacing it, so only one ActiveSocketController
        /// is held at a time.
        /// </summary>
        private void InitSoket()
        {
            if (socketController != null)
                socketController.Dispose();

            this.socketController = new ActiveSocketController();
        }

        /// <summary>
        /// Re-arms the recovery timer with period SCHEDULER_CYCLE. Normally the first tick comes
        /// after 500 ms, so a retry or the next step follows quickly. With bUseDueTime the first
        /// tick waits a whole cycle, which Action_RECOVERY_COMPLETE uses to pause before polling
        /// for new work.
        /// </summary>
        public override void SchedulerStart(bool bUseDueTime = false)
        {
            int dueTime = 500;
            if (bUseDueTime)
                dueTime = SCHEDULER_CYCLE;

            this.timerRecoverySchedule.Change(dueTime, SCHEDULER_CYCLE);
        }

        public override void SchedulerStop()
        {
            // A due time and period of -1 disable the timer. The step itself is left unchanged, so
            // a later SchedulerStart resumes from the same step.
            this.timerRecoverySchedule.Change(-1, -1);
        }

        #region Step Function

        /// <summary>
        /// Ticks in NONE only stop the timer. This is how a SetStep(NONE) made elsewhere, as in
        /// Action_RECOVERY_DOSTOP, actually halts the cycle.
        /// </summary>
        private void Step_NONE(object data = null)
        {
            SchedulerStop();
        }

        /// <summary>
        /// While the refreshed recovery list is empty, this returns with the timer still running,
        /// so the list is checked again every cycle. Once work exists, the timer is stopped before
        /// the list request so no further tick repeats it while it is outstanding.
        /// </summary>
        private void Step_IDLE(object data = null)
        {
            RecFileRecoveryList.Inst.RefreshList();
            if(RecFileRecoveryList.Inst.GetCount() <= 0)
                return;
            
            SchedulerStop();
            RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILES_INFO_REQ);
        }

        /// <summary>
        /// Retry point for the list request. Handlers that fail or finish a time range set this
        /// step and start the timer, and the next tick lands here and raises the request again,
        /// which pops a recovery entry afresh.
        /// </summary>
        private void Step_RECFILES_INFO_REQ(object data = null)
        {
            SchedulerStop();
            RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILES_INFO_REQ);
        }

        /// <summary>
        /// A retry step for a single file. The next tick retries the current file or pops the next
        /// file, or goes on to the next time range when none is left.
        /// </summary>
        private void Step_RECFILE_REQ(object data = null)
        {
            // Stopping first keeps later ticks from raising a second file request while this one
            // is in progress.
            SchedulerStop();
            RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILE_REQ);
        }

        /// <summary>
        /// Ticks do no work while chunks are being transferred; the transfer is paced by the
        /// replies handled in Action_RECFILE_TRANSLATION_RES, not by the timer.
        /// </summary>
        private void Step_RECFILE_TRANLATION(object data = null)
        {
        }
        #endregion

        #region Action Function....

        /// <summary>
        /// The base class sees every action first. Actions with no entry in the table are ignored
        /// here instead of being treated as errors.
        /// </summary>
        public override void Action(SchedulerAction action, object data = null, string extra = null)
        {
            base.Action(action, data, extra);

            dele_Action action_fn = GetActionFunc(action);
            if (action_fn == null)
                return;

            action_fn(data, extra);
        }

        /// <summary>
        /// Event
        /// RECOVERY_START,
        /// </summary>
        /// <param name="data"></param>
        private void Action_RECOVERY_START(object data, string extra = null)
        {
            // Creates a controller if none is held. It then reloads the controller configuration
            // and the Redis server and target settings on every start, even when the scheduler is
            // already running.
            if (socketController == null)
            {
                socketController = new ActiveSocketController();
            }

            this.socketController.InitConfiguration();
			#region 초기화 - redis message 변경 IF 수정
            RecFileManager.Inst.GetRedisMSInfo(this.configuration.ServerAddress, this.configuration.ServerPort,this.configuration.TargetAddress1);
			#endregion  
          
            //< NONE 상태에서만 시작 
            if (GetStep() == SchedulerStep.NONE)
            {
                // Only a start from NONE changes the step. A start arriving while recovery is
                // underway just refreshes configuration and leaves the current step and timer
                // alone.
                SetStep(SchedulerStep.IDLE, data);
                SchedulerStart();
            }
        }

        /// <summary>
        /// Event
        /// RECFILES_INFO_REQ,
        /// </summary>
        /// <param name="data"></param>
        private void Action_RECFILES_INFO_REQ(object data, string extra = null)
        {
            //< Disk 상태
            if (CheckHDDInfo() == false)
            {
                // When the disk check fails (it has already raised its drive error), the scheduler
                // parks in NONE without re-arming the timer. Either the timer is already stopped
                // or the next tick runs Step_NONE, which stops it, so recovery halts until
                // something restarts it.
                SetStep(SchedulerStep.NONE);
                return;
            }
            SetStep(SchedulerStep.RECFILES_INFO_REQ, data);

            // Clears the previous range's file list and the in-progress file, so nothing from an
            // abandoned range is retried against a new standby.
            m_recFileListMgr.SetList(null);
            m_curRecFileInfo = null;

            //< 복구할 내용이 없으면 통지, External에서 복구내용을 확인
            RecoveryInfo recovery = RecFileRecoveryList.Inst.Pop();
            // An empty recovery list means there is no range left to handle, so RECOVERY_COMPLETE
            // is raised instead of a request.
            if (recovery == null)
            {
                RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECOVERY_COMPLETE);
                return;
            }

            //< 복구 리스트를 요청
            if (CheckStandbyState(recovery.ip) == false)
            {
                // A busy standby is not reported as an error. The step stays on the list request
                // and the timer brings it back after 500 ms.
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }
            // The chosen standby IP is kept on the controller. Later file requests and every Redis
            // notice in this class use it as the destination.
            this.socketController.connectIP = recovery.ip;

            string logMsg = string.Format("Ip:{0}, StartTime:{1}, EndTime:{2}", recovery.ip, recovery.sDate, recovery.eDate);
            LOG.Debug("[Action_RECFILES_INFO_REQ] " + logMsg);

            // Request returns an error text that is empty on success, and the matching reply is
            // handled by Action_RECFILES_INFO_RES. A failed send is reported as no response and
            // retried on the next tick.
            string err = this.socketController.Request(SocketController.SOKDET_REQ_MSG.REQ_RECFILES_INFO_REQ, recovery);
            if (!String.IsNullOrEmpty(err))
            {
                string errMsg = string.Format("[Action_RECFILES_INFO_REQ] Request Fail - {0}", err);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NO_RESPONSE, recovery, errMsg);

                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
            }            
        }

        /// <summary>
        /// Event
        /// RECFILES_INFO_RES,
        /// </summary>
        /// <param name="data"></param>
        private void Action_RECFILES_INFO_RES(object data, string extra = null)
        {
            //Action_RECFILES_INFO_REQ에서 RecFileRecoveryList.Pop()로 Step을 SchedulerStep.RECFILES_INFO_REQ가 맞다
            //그러므로 이곳에서는 이벤트가 발생하면 정상처리

            if (SchedulerStep.RECFILES_INFO_REQ != GetStep())
                return;

            //< 에러
            if (data == null)
            {
                // A null list is reported as ERR_ETC, whose handler only logs, and the list
                // request is retried.
                string err = string.Format("[Action_RECFILES_INFO_RES] Received Data is Null");
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_ETC, null, err);

                //< 다시 목록 요청
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }
            RecFileInfoList list = (RecFileInfoList)data;
            //< 복구완료처리
            if (list.stateInfo == HAUtility.DataDefinition.StateInfo.state.STOP) //< RECOVERY STOP
            {
                // A STOP state from the standby ends this pass. DONESTOP has an empty handler in
                // this class, and the step returns to the list request so recovery goes on from
                // the recovery list.
                RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECOVERY_DONESTOP, data);
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }
            
            //< 복구할 목록이 없으면 다시 목록 요청
            if (list.Count <= 0)
            {
                // An empty file list raises ERR_NOTEXIST_FILES, which sends a not-exist notice
                // toward the standby, and then drops the current range from RecFileRecoveryList
                // before the list request is retried.
                string err = string.Format("[Action_RECFILES_INFO_RES] Required Files None");
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NOTEXIST_FILES, data, err);

                //< 해당 시간정보가 없는 경우이므로 다른 시간 정보의 Recovery 진행 가능
                RecFileRecoveryList.Inst.RemoveCurrentInfo();

                //< 다시 목록 요청
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }

            //< 복구 목록이 있을 경우 복구완료는 false
            RecFileManager.Inst.SetRecoveryCompleted(false);            

            //< 복구목록 소팅(Idx순으로 최종 목록 생성)
            m_recFileListMgr.SetList(list);
            // Raised directly rather than through the timer, so the first file is requested at
            // once. The step is still RECFILES_INFO_REQ at that moment.
            RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILE_REQ);
        }

        /// <summary>
        /// Event
        /// RECFILE_REQ,
        /// </summary>
        /// <param name="data"></param>
        private void Action_RECFILE_REQ(object data, string extra = null)
        {
            // Resets the receive controller before every attempt, whether it is a new file or a
            // retry.
            RecvFileController.Inst.Init();

            // A file that the standby has not yet acknowledged stays in m_curRecFileInfo, and the
            // next file is popped only when that field is null. Example: if file 2 of 5 fails
            // during its transfer, the next attempt requests file 2 again after deleting the copy
            // at its activeName.
            RecFileInfo info = m_curRecFileInfo ?? m_recFileListMgr.Pop();
            m_curRecFileInfo = info;

            //< 복구목록이 없으면 다음 시간 복구 요청
            if (info == null)
            {
                //< 다음 시간 복구 요청
                if (m_recFileListMgr.GetCount() <= 0)
                { //< 모두 복구완료한 경우
                    // With no current file and an empty list, the files of this range are done, so
                    // the range is marked successful before the list request moves on.
                    RecFileRecoveryList.Inst.ProcSuccess();
                }
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }

            //< Disk 상태
            if (CheckHDDInfo() == false)
            {
                // Disk space is checked again before each file. On failure the scheduler parks in
                // NONE, as in Action_RECFILES_INFO_REQ.
                SetStep(SchedulerStep.NONE);
                return;
            }
            // The step is set before any work so that a RECFILE_RES is accepted. Every failure
            // below only re-arms the timer: the tick runs Step_RECFILE_REQ, which raises
            // RECFILE_REQ again with the same m_curRecFileInfo.
            SetStep(SchedulerStep.RECFILE_REQ);

            //< RSData경로생성
            info.activeName = RecFileManager.Inst.GetSavingFullName(info.standbyName);
           
            //< Folder Make
            if (!RecFileManager.Inst.MakeFolder(info.activeName))
            {
                // Folder, delete and open failures each report a file error, whose handler sends a
                // common-fail notice with its code, and retry the same file after 500 ms.
                string err = string.Format("[Action_RECFILE_REQ] MakeFolder Fail - FileName:{0}", info.activeName);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_CREATE, info, err);

                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
                return;
            }
            //< 기존 파일 삭제
            if (!RecFileManager.Inst.DeleteFile(info.activeName))
			{ 		
                string err = string.Format("[Action_RECFILE_REQ]File Delete Fail - FileName:{0}", info.activeName);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_DELETE, info, err);

                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
                return;
            }

            //< 복원파일 생성
            if (!RecvFileController.Inst.Open(info.activeName))
            {
                string err = string.Format("[Action_RECFILE_REQ] File Stream Create Fail - FileName:{0}", info.activeName);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_CREATE, info, err);

                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
                return;
            }

            // Reached only once the local file is open, so the request is sent only when there is
            // somewhere to write the chunks.
            string logMsg = string.Format("Ip:{0}, FileName:{1}", socketController.connectIP, info.standbyName);
            LOG.Debug("[Action_RECFILE_REQ] " + logMsg);

            string requestErr = this.socketController.Request(SocketController.SOKDET_REQ_MSG.REQ_RECFILE_REQ, info);
            if (!String.IsNullOrEmpty(requestErr))
            {
                string errMsg = string.Format("[Action_RECFILE_REQ] Request Fail - {0}", requestErr);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NO_RESPONSE, info, errMsg);

                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
                return;
            }

            // The Redis notice that a request was made is sent only after the socket request
            // succeeded. If the message manager has no template for the event, no notice is sent.
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_REQUEST);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        /// <summary>
        /// Event
        /// RECFILE_RES,
        /// </summary>
        /// <param name="data"></param>
        private void Action_RECFILE_RES(object data, string extra = null)
        {
            // Late replies are dropped: a file reply counts only while the step is still
            // RECFILE_REQ.
            if (SchedulerStep.RECFILE_REQ != GetStep())
                return;

            RecFileInfo info = (RecFileInfo)data;
            if(info.stateInfo == HAUtility.DataDefinition.StateInfo.state.STOP) //< RECOVERY STOP
            {
                RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECOVERY_DONESTOP, data);
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }


            // A standby-side error for this file abandons the rest of the range. Error receives
            // the text, and the step goes back to the list request, which clears the file list and
            // the current file.
            if (!String.IsNullOrEmpty(info.err))
            {
                //< Error 메세지 처리
                Error(info.err, data, extra);

                //< 다음시간 복구 요청
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }

            // The file reply is turned into the first transfer request, which is raised directly
            // while the step is still RECFILE_REQ.
            RecFileTranslationData transdata = new RecFileTranslationData(info);
            RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILE_TRANSLATION_REQ, transdata);
        }

        private void Action_RECFILE_TRANSLATION_REQ(object data, string extra = null)
        {
            // Accepts the first chunk request (step RECFILE_REQ) and later ones (step
            // RECFILE_TRANLATION). Any other step means the file was abandoned, so the receiver is
            // reset and nothing is sent.
            if (SchedulerStep.RECFILE_REQ != GetStep() && SchedulerStep.RECFILE_TRANLATION != GetStep())
            {
                RecvFileController.Inst.Init();
                return;
            }

            SetStep(SchedulerStep.RECFILE_TRANLATION);
            RecFileTranslationData transdata = (RecFileTranslationData)data;
            // The data object is passed to Request as received. A failed send goes back to
            // RECFILE_REQ, which deletes and reopens the same file and requests it again.
            string err = this.socketController.Request(SocketController.SOKDET_REQ_MSG.REQ_RECFILE_TRANSLATION, data);
            if (!String.IsNullOrEmpty(err))
            {
                //< 에러
                string errMsg = string.Format("[Action_RECFILE_TRANSLATION_REQ] FileName:{0}({1}) - {2}"
                    , transdata.activeName, transdata.buffIndex, err);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_TRANSLATION_DISCONNECTED, transdata, errMsg);

                //< 다음시간 복구 요청
                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
            }
        }

        private void Action_RECFILE_TRANSLATION_RES(object data, string extra = null)
        {
            // Valid only while a transfer is running; chunk replies for an abandoned file are
            // ignored.
            if (SchedulerStep.RECFILE_TRANLATION != GetStep())
                return;
                      
            //< 에러
            if(data == null)
            {
                // A null chunk reply is reported as a broken transfer, and the whole file is
                // retried.
                string err = string.Format("[Action_RECFILE_TRANSLATION_RES] Trans Data is Null");
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_TRANSLATION_DISCONNECTED, data, err);

                //< 다음시간 복구 요청
                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
                return;
            }

            //< 복구완료처리
            RecFileTranslationData transdata = (RecFileTranslationData)data;
            if (transdata.stateInfo == HAUtility.DataDefinition.StateInfo.state.STOP) //< RECOVERY STOP
            {
                RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECOVERY_DONESTOP, data);
                SetStep(SchedulerStep.RECFILES_INFO_REQ);
                SchedulerStart();
                return;
            }

            //< 완료
            if (transdata.buffIndex == -1)
            {
                // A buffIndex of -1 marks the end of the file. The receiver is reset, the finished
                // path is recorded, and the success request is raised with file info rebuilt from
                // the transfer data.
                RecvFileController.Inst.Init();

                RecFileInfo info = new RecFileInfo(transdata);
                RecFileManager.Inst.WriteRecoveriedFilePath(info.activeName);
                RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILE_SUCCESS_REQ, info);
                return;
            }
            else
            {
                //< 수신 파일 저장
                if (transdata.buffIndex >= 0)
                {
                    // Each chunk with index 0 or more is written first, and the next one is asked
                    // for only after the write succeeds.
                    string err = RecvFileController.Inst.Write(transdata);
                    if (!String.IsNullOrEmpty(err))
                    {
                        //< 에러
                        string errMsg = string.Format("[Action_RECFILE_TRANSLATION_RES] File Write Fail - FileName:{0}({1}) - {2}"
                            , transdata.activeName, transdata.buffIndex, err);
                        // A write failure reports a file-open error, resets the receiver and
                        // retries the whole file.
                        RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_OPEN, data, errMsg);

                        //< 저장화일 정리
                        RecvFileController.Inst.Init();

                        //< 다음시간 복구 요청
                        SetStep(SchedulerStep.RECFILE_REQ);
                        SchedulerStart();
                        return;
                    }

                    //< 요청
                    RecFileTranslationData nextTransdata = new RecFileTranslationData(transdata);
                    // The next request carries no payload and the following index. Example: a
                    // reply with buffIndex 3 is written, then a request for buffIndex 4 is raised,
                    // and the loop ends when the standby answers with -1.
                    nextTransdata.buffSize = 0;
                    nextTransdata.buffIndex = nextTransdata.buffIndex + 1;
                    RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECFILE_TRANSLATION_REQ, nextTransdata);
                    return;
                }
            }

            //< 에러
            string bufferIndexErrMsg = string.Format("[Action_RECFILE_TRANSLATION_RES] {0}({1}) Buffer Index Error", transdata.activeName, transdata.buffIndex);
            // Reached only for a negative index other than -1, such as -2. It is treated like a
            // broken transfer, and the file is retried.
            RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_TRANSLATION_DISCONNECTED, data, bufferIndexErrMsg);

            //< 다음시간 복구 요청
            SetStep(SchedulerStep.RECFILE_REQ);
            SchedulerStart();
        }

        private void Action_RECFILE_SUCCESS_REQ(object data, string extra = null)
        {
            // Resets the receiver, sends the succeeded notice, and then tells the standby the file
            // is done.
            RecvFileController.Inst.Init();
            {
                RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_SUCCEED);
                if (sendMessage != null)
                {
                    sendMessage.srcKey = this.configuration.ClientAddress;
                    sendMessage.destKey = this.socketController.connectIP;
                    RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
                }
            }
            // If the success request cannot be sent, m_curRecFileInfo still holds the file, so the
            // retry through RECFILE_REQ downloads it again instead of skipping it.
            string err = this.socketController.Request(SocketController.SOKDET_REQ_MSG.REQ_RECFILE_SUCCESS, data);
            if (!String.IsNullOrEmpty(err))
            {
                string errMsg = string.Format("[Action_RECFILE_SUCCESS_REQ] Request Fail - {0}", err);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NO_RESPONSE, data, errMsg);

                SetStep(SchedulerStep.RECFILE_REQ);
                SchedulerStart();
            }
        }

        private void Action_RECFILE_SUCCESS_RES(object data, string extra = null)
        {
            // The standby's acknowledgement is what releases the current file, and no step check
            // is made here. The next tick runs Step_RECFILE_REQ, which leads to the next file or,
            // when none is left, closes the range.
            m_curRecFileInfo = null;
            SetStep(SchedulerStep.RECFILE_REQ);
            SchedulerStart();
        }

        private void Action_RECOVERY_COMPLETE(object data, string extra = null)
        {
            //< 복구완료처리
            RecFileManager.Inst.SetRecoveryCompleted(true);

            SetStep(SchedulerStep.IDLE);
            SchedulerStart(true);
        }

        private void Action_RECOVERY_DOSTOP(object data, string extra = null)
        {
            // extra is compared case-insensitively. A null extra matches none of the options and
            // falls through to the full stop.
            if (0 == String.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_FAILOVER, extra, true))
            {
                // For a stealth failover stop, a scheduler already in NONE is left there quietly,
                // with no Redis notice and no stop request.
                if (SchedulerStep.NONE == GetStep())
                {
                    SetStep(SchedulerStep.NONE);
                    return;
                }
            }
            else if (0 == String.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH, extra, true) ||
                     0 == String.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_DISABLE, extra, true))
            {
                // Stealth and stealth-disable stops are quiet while nothing is in progress, that
                // is in NONE or IDLE. From any other step they also notify and send the stop
                // request.
                if (SchedulerStep.NONE == GetStep() || SchedulerStep.IDLE == GetStep())
                {
                    SetStep(SchedulerStep.NONE);
                    return;
                }
            }

            // Setting NONE does not stop the timer directly; the next tick runs Step_NONE, which
            // stops it. Replies still in transit are then dropped by the step checks in the
            // response handlers.
            SetStep(SchedulerStep.NONE);

            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_STOP_USER);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }

            // The stop request goes to the standby last connected. A send failure is only
            // reported, since the step is already NONE.
            string err = this.socketController.Request(SocketController.SOKDET_REQ_MSG.REQ_RECOVERY_STOP, data);
            if(!String.IsNullOrEmpty(err))
            {
                string errMsg = string.Format("[Action_RECOVERY_DOSTOP] Request Fail - {0}", err);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NO_RESPONSE, data, errMsg);
            }            
        }

        /// <summary>
        /// Empty in the active role; the handlers that raise DONESTOP set the next step themselves.
        /// </summary>
        private void Action_RECOVERY_DONESTOP(object data, string extra = null)
        {           
        }

        /// <summary>
        /// Event
        /// RECOVERY_RESUME,
        /// </summary>
        /// <param name="data"></param>
        private void Action_RECOVERY_RESUME(object data, string extra = null)
        {
            // Resume always restarts from IDLE with a 500 ms first tick, whatever step the
            // scheduler was in.
            SetStep(SchedulerStep.IDLE);
            SchedulerStart();
        }
        #endregion Action Function

        #region Error Action Function....
        public override void ErrorAction(SchedulerError error, object data = null, string extra = null)
        {
            // The base class handles every error first. For an error in the table, the error name
            // and text are logged before its handler runs.
            base.ErrorAction(error, data, extra);

            dele_ErrorAction error_fn = GetErrorActionFunc(error);
            if (error_fn == null)
                return;

            string logMsg = string.Format("[{0}] {1}"
                , error.ToString(), extra);
            LOG.Debug(logMsg);
            error_fn(data, extra);
        }

        /// <summary>
        /// Each handler takes the Redis message template for its event, sets the source to this
        /// client's address and the destination to the standby last connected, and sends it. If the
        /// manager has no template, nothing is sent.
        /// </summary>
        private void ErrorAction_ERR_NOTEXIST_FILE(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_STANDBY_FAIL_NOTEXISTFILE);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_NOTEXIST_FILES(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_STANDBY_FAIL_NOTEXISTFILE);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_FILE_OPEN(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                // The common-fail handlers share one event and tell failures apart by the error
                // code written into the message text.
                sendMessage.message = HARecFileRecoveryServiceCommonErrorCode.ERRCODE_COMMON_FILE_OPEN.ToString();
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_FILE_DELETE(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                sendMessage.message = HARecFileRecoveryServiceCommonErrorCode.ERRCODE_COMMON_FILE_DELETE.ToString();
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_FILE_CREATE(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                sendMessage.message = HARecFileRecoveryServiceCommonErrorCode.ERRCODE_COMMON_FILE_CREATE.ToString();
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_DRIVE_SETTINGINFO(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_NO_SETTING_RESTORE_DISK);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_NOTEXIST_DRIVE(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                sendMessage.message = HARecFileRecoveryServiceCommonErrorCode.ERRCODE_COMMON_NOTEXIST_DRIVE.ToString();
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_HDD_FULL(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISKFULL);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_TRANSLATION_DISCONNECTED(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISCONNECT);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        private void ErrorAction_ERR_NO_RESPONSE(object data, string extra = null)
        {
            RECOVERY_REDIS_MESSAGE sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_NORESPONSE);
            if (sendMessage != null)
            {
                sendMessage.srcKey = this.configuration.ClientAddress;
                sendMessage.destKey = this.socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }

        /// <summary>
        /// Sends no notice, so ERR_ETC errors are only logged by ErrorAction.
        /// </summary>
        private void ErrorAction_ERR_ETC(object data, string extra = null)
        {
        }

        #endregion Error Action Function

        /// <summary>
        /// Each tick runs the function for the current step with the data stored by the last
        /// SetStep. A step with no entry does nothing.
        /// </summary>
        protected override void OnSchedule(object status)
        {
            base.OnSchedule(status);

            dele_SetStep step_func = GetStepFunc(this.GetStep());
            if (step_func == null)
                return;

            step_func(GetStepData());
        }

        #region Step Function Manage
        public dele_SetStep GetStepFunc(SchedulerStep step)
        {
            // Returns null for a step with no entry instead of throwing, which OnSchedule treats
            // as nothing to do.
            dele_SetStep ret_func = null;
            stepFunc.TryGetValue(step, out ret_func);
            return ret_func;
        }
        private void createStepFunctionDictionary()
        {
            stepFunc = new Dictionary<SchedulerStep, dele_SetStep>()
            {
                {SchedulerStep.NONE, this.Step_NONE },
                {SchedulerStep.IDLE, this.Step_IDLE },
                {SchedulerStep.RECFILES_INFO_REQ, this.Step_RECFILES_INFO_REQ },
                {SchedulerStep.RECFILE_REQ, this.Step_RECFILE_REQ },
                {SchedulerStep.RECFILE_TRANLATION, this.Step_RECFILE_TRANLATION },
            };
        }
        #endregion

        #region Action Function Manage
        public dele_Action GetActionFunc(SchedulerAction action)
        {
            dele_Action ret_func = null;
            actionFunc.TryGetValue(action, out ret_func);
            return ret_func;
        }
        private void createActionFunctionDictionary()
        {
            // Only the actions listed here reach a handler; Action ignores any other
            // SchedulerAction.
            actionFunc = new Dictionary<SchedulerAction, dele_Action>()
            {
                {SchedulerAction.RECOVERY_START, this.Action_RECOVERY_START },
                {SchedulerAction.RECFILES_INFO_REQ, this.Action_RECFILES_INFO_REQ },
                {SchedulerAction.RECFILES_INFO_RES, this.Action_RECFILES_INFO_RES },
                {SchedulerAction.RECFILE_REQ, this.Action_RECFILE_REQ },
                {SchedulerAction.RECFILE_RES, this.Action_RECFILE_RES },
                {SchedulerAction.RECFILE_TRANSLATION_REQ, this.Action_RECFILE_TRANSLATION_REQ },
                {SchedulerAction.RECFILE_TRANSLATION_RES, this.Action_RECFILE_TRANSLATION_RES },
                {SchedulerAction.RECFILE_SUCCESS_REQ, this.Action_RECFILE_SUCCESS_REQ },
                {SchedulerAction.RECFILE_SUCCESS_RES, this.Action_RECFILE_SUCCESS_RES },
                {SchedulerAction.RECOVERY_COMPLETE, this.Action_RECOVERY_COMPLETE },
                {SchedulerAction.RECOVERY_DOSTOP, this.Action_RECOVERY_DOSTOP },
                {SchedulerAction.RECOVERY_DONESTOP, this.Action_RECOVERY_DONESTOP },
                {SchedulerAction.RECOVERY_RESUME, this.Action_RECOVERY_RESUME },
            };
        }
        #endregion

        #region Error Action Manage
        public dele_ErrorAction GetErrorActionFunc(SchedulerError error)
        {
            dele_ErrorAction ret_func = null;
            errorActionFunc.TryGetValue(error, out ret_func);
            return ret_func;
        }
        private void createErrorActionFunctionDictionary()
        {
            errorActionFunc = new Dictionary<SchedulerError, dele_ErrorAction>()
            {
                {SchedulerError.ERR_NOTEXIST_FILE, this.ErrorAction_ERR_NOTEXIST_FILE },
                {SchedulerError.ERR_NOTEXIST_FILES, this.ErrorAction_ERR_NOTEXIST_FILES },
                {SchedulerError.ERR_FILE_OPEN, this.ErrorAction_ERR_FILE_OPEN },
                {SchedulerError.ERR_FILE_DELETE, this.ErrorAction_ERR_FILE_DELETE },
                {SchedulerError.ERR_FILE_CREATE, this.ErrorAction_ERR_FILE_CREATE },
                {SchedulerError.ERR_DRIVE_SETTINGINFO, this.ErrorAction_ERR_DRIVE_SETTINGINFO },
                {SchedulerError.ERR_NOTEXIST_DRIVE, this.ErrorAction_ERR_NOTEXIST_DRIVE },
                {SchedulerError.ERR_HDD_FULL, this.ErrorAction_ERR_HDD_FULL },
                {SchedulerError.ERR_TRANSLATION_DISCONNECTED, this.ErrorAction_ERR_TRANSLATION_DISCONNECTED },
                {SchedulerError.ERR_NO_RESPONSE, this.ErrorAction_ERR_NO_RESPONSE },
                {SchedulerError.ERR_ETC, this.ErrorAction_ERR_ETC },
            };
        }
        #endregion

        /// <summary>
        /// HDD의 상태체크
        /// </summary>
        /// <returns></returns>
        private bool CheckHDDInfo()
        {
            //< Driver 정보 확인
            string driver_list = RecFileManager.Inst.GetRSDataRootDirvers();
            // An empty drive list is polled once a second for up to 25 tries, which blocks the
            // calling thread for up to about 25 seconds.
            if (String.IsNullOrEmpty(driver_list))
            {//< Driver 정보가 없으면 25번 시도
                int i = 0;
                for (; i < 25; i++)
                {
                    string logMsg = string.Format("Driver Info Check({0})", i);
                    LOG.Debug("[CheckHDDInfo] " + logMsg);
                    Thread.Sleep(1000);
                    driver_list = RecFileManager.Inst.GetRSDataRootDirvers();
                    if (!String.IsNullOrEmpty(driver_list))
                        break;
                }

                //< Driver Error
                if (i >= 20)
                {
                    string err = string.Format("[CheckHDDInfo] Driver Info is Null");
                    RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_DRIVE_SETTINGINFO, err);
                    return false;
                }
            }

            // Each configured drive letter is matched, ignoring case, to the first character of a
            // mounted drive's name, and the first one that matches and passes beAbleHDD makes the
            // check succeed. Example: with the list "D, E" where D is full and E is not, D is
            // logged as full, the inner loop breaks, and E returns true.
            DriveInfo[] drives = DriveInfo.GetDrives();
            bool bExistDriverInfo = false;
            // Entries are split on commas and trimmed, so " E" matches drive E.
            string[] drivers = driver_list.Split(',');
            foreach (string drv in drivers)
            {
                string driveLetter = drv.Trim();
                foreach (DriveInfo driver in drives)
                {
                    if (String.Compare(driveLetter, driver.Name.Substring(0, 1), true) == 0)
                    {//< 모니터 할 드라이브가 있으면
                        bExistDriverInfo = true;
                        if(!RecFileManager.Inst.beAbleHDD(driveLetter))
                        {
                            string info = string.Format("{0}: Driver Disk Full", driveLetter);
                            LOG.Debug("[CheckHDDInfo] " + info);
                            break;
                        }
                        else
                        {
                            string info = string.Format("{0}: Driver Recovery Possible", driveLetter);
                            LOG.Debug("[CheckHDDInfo] " + info);
                            return true;
                        }
                    }
                }
            }

            //< Driver 리스트를 전부 조사했으나 모니터 드라이브가 존재하지 않으면 Error
            if (!bExistDriverInfo)
            {
                // None of the configured letters names a mounted drive, so a missing-drive error
                // is raised.
                string err = string.Format("[CheckHDDInfo] Not Exist Driver({0}:)", driver_list);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NOTEXIST_DRIVE, err);
                return false;
            }

            //< 복구가능한 드라이브가 하나도 없으면 용량부족 Error
            {
                // At least one configured drive is mounted, but every matching one failed
                // beAbleHDD, so the failure is reported as a full disk.
                string err = string.Format("[CheckHDDInfo] Disk Space is Full({0}:)", driver_list);
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_HDD_FULL, err);
            }
            return false;
        }

        private bool CheckStandbyState(string standbyIp)
        {
            // A busy standby only blocks this request; the caller retries later instead of
            // reporting an error.
            if (RecFileRecoveryController.Inst.IsBusyStandby(standbyIp))
            {
                string logMsg = string.Format("Standby({0}) is Busy", standbyIp);
                LOG.Debug("[Action_RECFILES_INFO_REQ] " + logMsg);
                return false;
            }

            return true;
        }
    }
}
