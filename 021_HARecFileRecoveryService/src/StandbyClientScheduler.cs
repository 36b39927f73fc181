/*
 * Runs the standby side of recording-file recovery as a table-driven state machine. The
 * constructor fills three dictionaries that map SchedulerStep, SchedulerAction and SchedulerError
 * values to private handlers, and Action and ErrorAction look a handler up and call it. A *_REQ
 * handler checks and sets the current step, does local file work through RecFileManager.Inst and
 * SendFileController.Inst, and then raises the matching *_RES action through
 * RecFileRecoveryController.Inst. The *_RES handlers write the reply through socketController. The
 * current step is the shared state: NONE means recovery is stopped, IDLE means ready, and
 * RECOVERY_START is what moves the scheduler into IDLE.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Forms;

using HAUtility;
using HAUtility.DataDefinition;

using log4net;

namespace HARecFileRecoveryService
{
    public class StandbyClientScheduler : RecoveryScheduler
    {
        /// <summary>
        /// The mode is fixed to STANDBY, and the handler tables are built before the socket
        /// controller is created. Action, ErrorAction and the Get*Func lookups read these tables,
        /// so they have to exist before any action is dispatched.
        /// </summary>
        public StandbyClientScheduler()
        {
            mode = HAClientState.STANDBY;
            createStepFunctionDictionary();
            createActionFunctionDictionary();
            createErrorActionFunctionDictionary();
            InitSoket();
        }

        /// <summary>
        /// The base resources are released first, then the step and action tables are emptied and
        /// set to null and the socket controller is disposed. A later call to Action would
        /// dereference the null action table inside GetActionFunc.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (null != stepFunc)
                stepFunc.Clear();
            stepFunc = null;

            if (null != actionFunc)
                actionFunc.Clear();
            actionFunc = null;

            if (socketController != null)
                socketController.Dispose();
            socketController = null;
        }
        /// <summary>
        /// Any existing controller is disposed and set to null before a new StandbySocketController
        /// takes its place, so the old connection is released before the replacement is built.
        /// </summary>
        private void InitSoket()
        {
            if (socketController != null)
            {
                ((StandbySocketController)socketController).Dispose();
                socketController = null;
            }

            socketController = new StandbySocketController();
        }

        /// <summary>
        /// Both schedule overrides return at once, so no timed schedule is started here and the
        /// work is driven by Action calls.
        /// </summary>
        public override void SchedulerStart(bool bUseDueTime = false)
        {
            return;
        }
        public override void SchedulerStop()
        {
            return;
        }

        private void Step_NONE(object data = null)
        {

        }
        private void Step_IDLE(object data = null)
        {
        }

        private void Step_RECFILES_INFO_REQ(object data = null)
        {
        }
        private void Step_RECFILE_REQ(object data = null)
        {

        }
        private void Step_RECFILE_TRANLATION(object data = null)
        {

        }

        /// <summary>
        /// The base class sees every action first, but it receives no extra text. The handler
        /// registered in actionFunc is then called with both data and extra. An action that has no
        /// entry stops after the base call.
        /// </summary>
        public override void Action(RecoveryScheduler.SchedulerAction action, object data = null, string extra = null)
        {
            base.Action(action, data, null);

            RecoveryScheduler.dele_Action act = GetActionFunc(action);
            if (null == act)
                return;

            act(data, extra);
        }
        /// <summary>
        /// If the socket controller has been released, an ActiveSocketController is created in its
        /// place. The configuration is reloaded and the step moves to IDLE, which is what lets the
        /// request handlers below do work instead of answering NOT_DEFINED.
        /// </summary>
        private void Action_RECOVERY_START(object data, string extra = null)
        {
            if (socketController == null)
                socketController = new ActiveSocketController();

            socketController.InitConfiguration();

            SetStep(RecoveryScheduler.SchedulerStep.IDLE, data);
        }
        /// <summary>
        /// Answers a request for the recording files in a time range. At step NONE it raises an
        /// empty list marked NOT_DEFINED, and at any step other than IDLE an empty list marked
        /// BUSY, in both cases without asking the file manager.
        /// </summary>
        private void Action_RECFILES_INFO_REQ(object data, string extra = null)
        {
            RecFileInfoList list;

            if (SchedulerStep.NONE == GetStep())
            {
                list = new RecFileInfoList();
                list.stateInfo = StateInfo.state.NOT_DEFINED;

                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILES_INFO_RES, list);
                return;
            }
            if (SchedulerStep.IDLE != GetStep())
            {
                list = new RecFileInfoList();
                list.stateInfo = StateInfo.state.BUSY;

                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILES_INFO_RES, list);
                return;
            }

            // The step leaves IDLE before the listing starts, so any further list request is
            // answered BUSY while the step stays RECFILES_INFO_REQ.
            SetStep(RecoveryScheduler.SchedulerStep.RECFILES_INFO_REQ);

            // The data is cast directly, so the caller must pass a RecoveryInfo; any other type
            // throws InvalidCastException.
            RecoveryInfo recInfo = (RecoveryInfo)data;
            // Get Rec File List
            RecFileInfoList rsList = RecFileManager.Inst.GetRecFiles(recInfo);
            // A null result from the manager is treated as an empty list, so the response below
            // carries a list rather than null.
            if (null == rsList)
                rsList = new RecFileInfoList();
            if (null != rsList)
            {
                // When no file matches, ERR_NOTEXIST_FILES is reported with the requested start
                // and end times and the step returns to IDLE. The empty list is still raised as
                // RECFILES_INFO_RES below, so the requester receives both the error and an empty
                // reply.
                if (0 >= rsList.Count)
                {
                    string extraMsg = string.Format("[Action_RECFILES_INFO_REQ] Required Files None - StartTime({0}), EndTime({1})", recInfo.sDate, recInfo.eDate);
                    RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NOTEXIST_FILES, data, extraMsg);
                    SetStep(RecoveryScheduler.SchedulerStep.IDLE);
                }
            }

            if (null != rsList)
                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILES_INFO_RES, rsList);
        }
        /// <summary>
        /// Sends the list over the socket. A non-empty string from Response counts as a failure:
        /// ERR_NO_RESPONSE is reported and the step returns to IDLE, unless it is NONE, so a
        /// recovery stopped in the meantime is not revived.
        /// </summary>
        private void Action_RECFILES_INFO_RES(object data, string extra = null)
        {
            string socketResult = "";
            socketResult = socketController.Response(SocketController.SOKDET_RES_MSG.RES_RECFILES_INFO_REQ, data);
            if (!string.IsNullOrEmpty(socketResult))
            {
                string extraMsg = string.Format("[Action_RECFILES_INFO_RES] Response Fail - {0}", socketResult);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NO_RESPONSE, data, extraMsg);

                if (SchedulerStep.NONE != GetStep())
                    SetStep(RecoveryScheduler.SchedulerStep.IDLE);
                return;
            }
        }

        /// <summary>
        /// Prepares one file for sending. Only step NONE is refused, and it is answered NOT_DEFINED
        /// on the caller's own RecFileInfo. Any other step, including one still inside a transfer,
        /// starts the new file.
        /// </summary>
        private void Action_RECFILE_REQ(object data, string extra = null)
        {
            RecFileInfo recfinInfo;

            if (SchedulerStep.NONE == GetStep())
            {
                recfinInfo = (RecFileInfo)data;
                recfinInfo.stateInfo = StateInfo.state.NOT_DEFINED;

                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_RES, recfinInfo);
                return;
            }

            SetStep(RecoveryScheduler.SchedulerStep.RECFILE_REQ);

            // SendFileController.Inst is shared state: the file opened here is the one that
            // Action_RECFILE_TRANSLATION_REQ later reads chunk by chunk, and the success and
            // failure paths reset it.
            SendFileController.Inst.Init();

            RecFileInfo recInfo = (RecFileInfo)data;
            // A missing file or a failed open sets err and reports the matching error. RECFILE_RES
            // is still raised below with data in every case.
            if (false == File.Exists(recInfo.standbyName))
            {
                recInfo.err = HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILE;
                string extraMsg = string.Format("[Action_RECFILE_REQ] Not Exist File({0})", recInfo.standbyName);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NOTEXIST_FILE, data, extraMsg);
            }
            else if (false == SendFileController.Inst.Open(recInfo.standbyName))
            {
                recInfo.err = HARecFileRecoveryServiceErrorString.ERR_FILE_OPEN;
                string extraMsg = string.Format("[Action_RECFILE_REQ] File Open Fail({0})", recInfo.standbyName);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_FILE_OPEN, data, extraMsg);
            }

            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_RES, data);
        }
        /// <summary>
        /// A failed send reports ERR_NO_RESPONSE and falls back to IDLE unless the step is NONE. A
        /// successful send with null data only writes a debug line and also goes back to IDLE. A
        /// successful send with data leaves the step at RECFILE_REQ.
        /// </summary>
        private void Action_RECFILE_RES(object data, string extra = null)
        {
            string socketResult = "";
            socketResult = socketController.Response(SocketController.SOKDET_RES_MSG.RES_RECFILE_REQ, data);
            if (!string.IsNullOrEmpty(socketResult))
            {
                string extraMsg = string.Format("[Action_RECFILE_RES] Response Fail - {0}", socketResult);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NO_RESPONSE, data, extraMsg);
                LOG.Debug(string.Format("[Action_RECFILE_RES] ERROR!! Response is NULL!!  ExtraMsg[{0}]", extraMsg));

                if (SchedulerStep.NONE != GetStep())
                    SetStep(RecoveryScheduler.SchedulerStep.IDLE);
            }
            else
            {
                if (null == data)
                {
                    LOG.Debug(string.Format("[Action_RECFILE_RES] ERROR!! Data is NULL"));

                    if (SchedulerStep.NONE != GetStep())
                        SetStep(RecoveryScheduler.SchedulerStep.IDLE);
                }
            }
        }

        /// <summary>
        /// Reads the next chunk of the open file and raises it as RECFILE_TRANSLATION_RES. Step
        /// NONE is answered NOT_DEFINED. Null data is answered with null, after which the send
        /// controller is reset and the step returns to IDLE.
        /// </summary>
        private void Action_RECFILE_TRANSLATION_REQ(object data, string extra = null)
        {
            RecFileTranslationData tranInfo;

            if (SchedulerStep.NONE == GetStep())
            {
                tranInfo = (RecFileTranslationData)data;
                tranInfo.stateInfo = StateInfo.state.NOT_DEFINED;

                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_RES, tranInfo);
                return;
            }


            // This step is set without checking for IDLE, so a chunk request is served after any
            // step except NONE.
            SetStep(RecoveryScheduler.SchedulerStep.RECFILE_TRANLATION);

            if (null == data)
            {
                LOG.Debug(string.Format("[Action_RECFILE_TRANSLATION_REQ] ERROR!! Data is NULL"));

                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_RES, data);
                SendFileController.Inst.Init();
                SetStep(RecoveryScheduler.SchedulerStep.IDLE);

                return;
            }

            RecFileTranslationData recInfo = (RecFileTranslationData)data;

            // readLength receives the number of bytes read, and a non-empty return string means
            // the read failed.
            int readLength = 0;
            string readResult = SendFileController.Inst.Read(recInfo, ref readLength);
            // On a failed read the chunk is marked with buffIndex -2 and ERR_FILE_OPEN and the
            // error is reported. The chunk is still sent so the other side sees the marker, and
            // then the send controller is reset and the step returns to IDLE.
            if (!string.IsNullOrEmpty(readResult))
            {
                recInfo.buffIndex = -2;
                recInfo.err = HARecFileRecoveryServiceErrorString.ERR_FILE_OPEN;
                LOG.Debug(string.Format("[Action_RECFILE_TRANSLATION_REQ] ERROR!! ERR_FILE_OPEN"));
                string extraMsg = string.Format("[Action_RECFILE_TRANSLATION_REQ] File Read Fail({0}) - {1}", recInfo.standbyName, readResult);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_FILE_OPEN, data, extraMsg);

                RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_RES, recInfo);
                SendFileController.Inst.Init();
                SetStep(RecoveryScheduler.SchedulerStep.IDLE);
                return;
            }

            // A read of zero or fewer bytes marks the end of the file with buffIndex -1, and the
            // step is left unchanged. For example, once the last chunk has gone, the next request
            // reads 0 bytes and is answered with buffIndex -1, while a failed read is answered
            // with -2.
            if (0 >= readLength)
            {
                // EOF
                recInfo.buffIndex = -1;
            }

            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_RES, recInfo);
        }
        /// <summary>
        /// A failed chunk send reports ERR_NO_RESPONSE and drops back to IDLE unless the step is
        /// NONE. A successful send leaves the step unchanged.
        /// </summary>
        private void Action_RECFILE_TRANSLATION_RES(object data, string extra = null)
        {
            string socketResult = "";
            socketResult = socketController.Response(SocketController.SOKDET_RES_MSG.RES_RECFILE_TRANSLATION, data);
            if (!string.IsNullOrEmpty(socketResult))
            {
                string extraMsg = string.Format("[Action_RECFILE_TRANSLATION_RES] Response Fail - {0}", socketResult);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NO_RESPONSE, data, extraMsg);

                if (SchedulerStep.NONE != GetStep())
                    SetStep(RecoveryScheduler.SchedulerStep.IDLE);
            }
        }

        /// <summary>
        /// There is no step check here. The send controller is reset and the standby copy of the
        /// file is deleted, and ERR_FILE_DELETE is reported if the delete fails.
        /// RECFILE_SUCCESS_RES is raised either way, and the step returns to IDLE unless it is
        /// NONE.
        /// </summary>
        private void Action_RECFILE_SUCCESS_REQ(object data, string extra = null)
        {
            SendFileController.Inst.Init();

            RecFileInfo recInfo = (RecFileInfo)data;
            if (false == RecFileManager.Inst.DeleteFile(recInfo.standbyName))
            {
                string extraMsg = string.Format("[Action_RECFILE_SUCCESS_REQ] File Delete Fail({0})", recInfo.standbyName);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_FILE_DELETE, data, extraMsg);
            }

            RecFileRecoveryController.Inst.ACTION(RecoveryScheduler.SchedulerAction.RECFILE_SUCCESS_RES, data);

            if (SchedulerStep.NONE != GetStep())
                SetStep(RecoveryScheduler.SchedulerStep.IDLE);
        }
        /// <summary>
        /// A failure here only reports the error. The step is left alone because the success
        /// request has already set it.
        /// </summary>
        private void Action_RECFILE_SUCCESS_RES(object data, string extra = null)
        {
            string socketResult = "";
            socketResult = socketController.Response(SocketController.SOKDET_RES_MSG.RES_RECFILE_SUCCESS, data);
            if (!string.IsNullOrEmpty(socketResult))
            {
                string extraMsg = string.Format("[Action_RECFILE_SUCCESS_RES] Response Fail - {0}", socketResult);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NO_RESPONSE, data, extraMsg);
            }
        }

        /// <summary>
        /// Returns the scheduler to IDLE, but keeps NONE as it is so a stopped recovery stays
        /// stopped; RESUME below does the same.
        /// </summary>
        private void Action_RECOVERY_COMPLETE(object data, string extra = null)
        {
            if (SchedulerStep.NONE != GetStep())
                SetStep(RecoveryScheduler.SchedulerStep.IDLE);
            return;
        }
        /// <summary>
        /// The effect of a stop depends on extra, which is compared without regard to case; a null
        /// extra matches none of the markers and takes the full stop path. A stealth failover while
        /// already at NONE simply stays at NONE. A plain stealth or stealth-disable stop at NONE or
        /// IDLE sets NONE and sends nothing.
        /// </summary>
        private void Action_RECOVERY_DOSTOP(object data, string extra = null)
        {
            if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_FAILOVER, extra, true) == 0)
            {
                if (SchedulerStep.NONE == GetStep())
                {
                    SetStep(RecoveryScheduler.SchedulerStep.NONE);
                    return;
                }
            }
            else
            {
                if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH, extra, true) == 0 ||
                    string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_DISABLE, extra, true) == 0)
                {
                    if (SchedulerStep.NONE == GetStep() || SchedulerStep.IDLE == GetStep())
                    {
                        SetStep(RecoveryScheduler.SchedulerStep.NONE);
                        return;
                    }
                }
            }

            // Every stop that gets this far sets NONE and sends a message. A failover or disable
            // sends the common failure event carrying the fake-active-stop code; anything else
            // sends the standby user-stop event. For example, a stealth-disable stop at step
            // RECFILE_REQ sets NONE and sends the common failure, while the same stop at IDLE only
            // sets NONE.
            SetStep(RecoveryScheduler.SchedulerStep.NONE);

            RECOVERY_REDIS_MESSAGE sendMessage = null;

            // disable or fail over시,  healthmon에서 disable이 되는 부분을 액션으로 올려주자.
            if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_FAILOVER, extra, true) == 0 ||
                string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_DISABLE, extra, true) == 0)
            {
                sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL);
                sendMessage.message = (HARecFileRecoveryServiceCommonErrorCode.ERRCODE_COMMON_FAKEACTIVE_STOP).ToString();
            }
            else
            {
                sendMessage = RECFILERECOVERY_REDIS_MESSAGE_MANAGER.Get(HAEnvironment.HA_EVENT_RECOVERY_STANDBY_STOP_USER);
            }

            // srcKey is this client's configured address and destKey is the socket controller's
            // connectIP, so the message is addressed to the peer of the current connection.
            if (null != sendMessage)
            {
                sendMessage.srcKey = configuration.ClientAddress;
                sendMessage.destKey = socketController.connectIP;
                RecFileRecoveryController.Inst.SEND_REDISMESSAGE(sendMessage);
            }
        }
        /// <summary>
        /// The step returns to IDLE (unless NONE) before the reply is written, so it is already
        /// reset even when the stop reply cannot be sent.
        /// </summary>
        private void Action_RECOVERY_DONESTOP(object data, string extra = null)
        {
            if (SchedulerStep.NONE != GetStep())
                SetStep(RecoveryScheduler.SchedulerStep.IDLE);

            string socketResult = "";
            socketResult = socketController.Response(SocketController.SOKDET_RES_MSG.RES_RECOVERY_STOP, data);
            if (!string.IsNullOrEmpty(socketResult))
            {
                string extraMsg = string.Format("[Action_RECOVERY_REQSTOP] Response Fail - {0}", socketResult);
                RecFileRecoveryController.Inst.ERROR_ACTION(RecoveryScheduler.SchedulerError.ERR_NO_RESPONSE, data, extraMsg);
            }
        }
        private void Action_RECOVERY_RESUME(object data, string extra = null)
        {
            if (SchedulerStep.NONE != GetStep())
                SetStep(RecoveryScheduler.SchedulerStep.IDLE);
            return;
        }

        /// <summary>
        /// The base class is called first, then the handler is looked up. The error name and extra
        /// text are logged only when a handler is registered; an error missing from errorActionFunc
        /// reaches the base class alone.
        /// </summary>
        public override void ErrorAction(RecoveryScheduler.SchedulerError error, object data = null, string extra = null)
        {
            base.ErrorAction(error, data, extra);

            RecoveryScheduler.dele_ErrorAction err = GetErrorActionFunc(error);
            if (null == err)
                return;

            string extraMsg = string.Format("[{0}] {1}", error.ToString(), extra);
            LOG.Debug(extraMsg);

            err(data, extra);
        }
        private void ErrorAction_ERR_NOTEXIST_FILE(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_NOTEXIST_FILES(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_FILE_OPEN(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_FILE_DELETE(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_FILE_CREATE(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_DRIVE_SETTINGINFO(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_NOTEXIST_DRIVE(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_HDD_FULL(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_TRANSLATION_DISCONNECTED(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_NO_RESPONSE(object data, string extra = null)
        {
            return;
        }
        private void ErrorAction_ERR_ETC(object data, string extra = null)
        {
            return;
        }

        protected override void OnSchedule(object status)
        {
            base.OnSchedule(status);
        }

        /// <summary>
        /// TryGetValue leaves func null when the key is missing, so this lookup and the other two
        /// return null instead of throwing, and Action and ErrorAction check for that null.
        /// </summary>
        public RecoveryScheduler.dele_SetStep GetStepFunc(SchedulerStep step)
        {
            RecoveryScheduler.dele_SetStep func = null;
            stepFunc.TryGetValue(step, out func);

            return func;
        }
        /// <summary>
        /// Each create method builds a fresh dictionary, and Dictionary.Add throws on a duplicate
        /// key, so each step, action or error can appear only once in its table.
        /// </summary>
        private void createStepFunctionDictionary()
        {
            stepFunc = new Dictionary<SchedulerStep, dele_SetStep>();

            stepFunc.Add(SchedulerStep.NONE, new dele_SetStep(Step_NONE));
            stepFunc.Add(SchedulerStep.IDLE, new dele_SetStep(Step_IDLE));
            stepFunc.Add(SchedulerStep.RECFILES_INFO_REQ, new dele_SetStep(Step_RECFILES_INFO_REQ));
            stepFunc.Add(SchedulerStep.RECFILE_REQ, new dele_SetStep(Step_RECFILE_REQ));
            stepFunc.Add(SchedulerStep.RECFILE_TRANLATION, new dele_SetStep(Step_RECFILE_TRANLATION));
        }
        public RecoveryScheduler.dele_Action GetActionFunc(SchedulerAction action)
        {
            RecoveryScheduler.dele_Action func = null;
            actionFunc.TryGetValue(action, out func);

            return func;
        }
        private void createActionFunctionDictionary()
        {
            actionFunc = new Dictionary<SchedulerAction, dele_Action>();

            actionFunc.Add(SchedulerAction.RECOVERY_START, new dele_Action(Action_RECOVERY_START));
            actionFunc.Add(SchedulerAction.RECFILES_INFO_REQ, new dele_Action(Action_RECFILES_INFO_REQ));
            actionFunc.Add(SchedulerAction.RECFILES_INFO_RES, new dele_Action(Action_RECFILES_INFO_RES));
            actionFunc.Add(SchedulerAction.RECFILE_REQ, new dele_Action(Action_RECFILE_REQ));
            actionFunc.Add(SchedulerAction.RECFILE_RES, new dele_Action(Action_RECFILE_RES));
            actionFunc.Add(SchedulerAction.RECFILE_TRANSLATION_REQ, new dele_Action(Action_RECFILE_TRANSLATION_REQ));
            actionFunc.Add(SchedulerAction.RECFILE_TRANSLATION_RES, new dele_Action(Action_RECFILE_TRANSLATION_RES));
            actionFunc.Add(SchedulerAction.RECFILE_SUCCESS_REQ, new dele_Action(Action_RECFILE_SUCCESS_REQ));
            actionFunc.Add(SchedulerAction.RECFILE_SUCCESS_RES, new dele_Action(Action_RECFILE_SUCCESS_RES));

            actionFunc.Add(SchedulerAction.RECOVERY_COMPLETE, new dele_Action(Action_RECOVERY_COMPLETE));
            actionFunc.Add(SchedulerAction.RECOVERY_DOSTOP, new dele_Action(Action_RECOVERY_DOSTOP));
            actionFunc.Add(SchedulerAction.RECOVERY_DONESTOP, new dele_Action(Action_RECOVERY_DONESTOP));
            actionFunc.Add(SchedulerAction.RECOVERY_RESUME, new dele_Action(Action_RECOVERY_RESUME));
        }
        public RecoveryScheduler.dele_ErrorAction GetErrorActionFunc(SchedulerError error)
        {
            RecoveryScheduler.dele_ErrorAction func = null;
            errorActionFunc.TryGetValue(error, out func);

            return func;
        }
        private void createErrorActionFunctionDictionary()
        {
            errorActionFunc = new Dictionary<SchedulerError, dele_ErrorAction>();
            errorActionFunc.Add(SchedulerError.ERR_NOTEXIST_FILE, new dele_ErrorAction(ErrorAction_ERR_NOTEXIST_FILE));
            errorActionFunc.Add(SchedulerError.ERR_NOTEXIST_FILES, new dele_ErrorAction(ErrorAction_ERR_NOTEXIST_FILES));
            errorActionFunc.Add(SchedulerError.ERR_FILE_OPEN, new dele_ErrorAction(ErrorAction_ERR_FILE_OPEN));
            errorActionFunc.Add(SchedulerError.ERR_FILE_DELETE, new dele_ErrorAction(ErrorAction_ERR_FILE_DELETE));
            errorActionFunc.Add(SchedulerError.ERR_FILE_CREATE, new dele_ErrorAction(ErrorAction_ERR_FILE_CREATE));

            errorActionFunc.Add(SchedulerError.ERR_DRIVE_SETTINGINFO, new dele_ErrorAction(ErrorAction_ERR_DRIVE_SETTINGINFO));
            errorActionFunc.Add(SchedulerError.ERR_NOTEXIST_DRIVE, new dele_ErrorAction(ErrorAction_ERR_NOTEXIST_DRIVE));
            errorActionFunc.Add(SchedulerError.ERR_HDD_FULL, new dele_ErrorAction(ErrorAction_ERR_HDD_FULL));
            errorActionFunc.Add(SchedulerError.ERR_TRANSLATION_DISCONNECTED, new dele_ErrorAction(ErrorAction_ERR_TRANSLATION_DISCONNECTED));

            errorActionFunc.Add(SchedulerError.ERR_NO_RESPONSE, new dele_ErrorAction(ErrorAction_ERR_NO_RESPONSE));
            errorActionFunc.Add(SchedulerError.ERR_ETC, new dele_ErrorAction(ErrorAction_ERR_ETC));
        }
    }
}
