/*
 * Central manager that routes requests and responses between the other managers. Init reads the
 * INI configuration and creates the data, auth, media and history helpers. It then registers the
 * helper managers, which depend on the product model, and starts a status-check timer. Request
 * sends each command to a local Req_ handler or forwards it through RequestEx to the manager of a
 * given MAN_TYPE, and OnResponse routes the replies to Res_ handlers, the media provider or
 * OnResponseEx. AcceptInput attaches a manager that joins later. Release undoes all of this: it
 * stops the timer and the message thread, closes the attached managers and clears the shared data.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using CommonLib.IManager;
using CommonLib;
using CommonCustomControlLib;
using CommonMessageForms;
using CommonLib.Control;
using CommonLib.Channels;
using LogLib;

namespace DllSystemMan
{
    /// <summary>
    /// SystemManager를 구현하는 부분
    /// </summary>
    public partial class SystemMan : BaseFormMan
    {
        /// <summary>
        /// 이하는 SystemMan에서 관리하는 변수
        /// </summary>
        DataCenter m_DataCenter;
        /// <summary>
        /// Created in Init with this manager and the data center. It handles the media open, close,
        /// control and talk responses, and Release releases it before the attached managers are
        /// closed.
        /// </summary>
        MediaProvider m_MedProvider;
        /// <summary>
        /// Per-device authorization state, created in Init and emptied by ClearAllAuthAgent in
        /// Release.
        /// </summary>
        DeviceAuthStatus m_AuthStatus;
        /// <summary>
        /// History of control actions, created in Init and emptied by ClearAllHistAgent in Release.
        /// </summary>
        ControlHistory m_CtrlHistory;
        private MAN_TYPE m_nStartManType = MAN_TYPE.START_WIN_EVENT_MANAGER;
        /// <summary>
        /// Set true in Init just before the check timer is created, and set false at the start of
        /// Release, before the timer is disposed.
        /// </summary>
        bool m_bCheckStatus = false;
        /// <summary>
        /// One-shot timer created in Init and disposed synchronously in Release. It is null once
        /// Release has run, so a second Release skips the disposal.
        /// </summary>
        System.Threading.Timer m_CheckTimer;
        UInt32 m_nCurMultiMonCnt = 0;

        DockPanel m_DockingMainWindowPanel;

        /// <summary>
        /// Of the three delegate fields, only m_deleUpdateMousetick is invoked in this file, after
        /// a REQ_CONTROLLER_DEVICE request; it is skipped while null.
        /// </summary>
        Dele_Close m_deleClose;
        Dele_CreateViewMan m_deleCreateViewMan;
        Dele_updateMousetick m_deleUpdateMousetick;

        /// <summary>
        /// Sub-command value that sends a REQ_DB_SELECT to the log manager instead of the DB
        /// manager. Request compares it with m_nSubCommand cast to int.
        /// </summary>
        private const int SUB_CMD_LOG_SEARCH = 8196;

        public SystemMan()
        {
            // The parameterless form takes the data center from DataCenter.GetInstance(). Release
            // later calls Clear on whichever data center Init received.
            Init(DataCenter.GetInstance());
        }

        public SystemMan(DataCenter center)
        {
            // Takes the data center from the caller instead of calling DataCenter.GetInstance().
            Init(center);
        }

        /// <summary>
        /// The finalizer runs Release on the finalizer thread for an instance that was never
        /// released. Release suppresses it, so a Release already made explicitly does not run again
        /// here.
        /// </summary>
        ~SystemMan()
        {
            Release();
        }

        /// <summary>
        /// SystemMan을 내부 변수를 초기화한다.
        /// </summary>
        public void Init(DataCenter center)
        {
            // The manager starts as MAN_SYSTEM in SERVICE_DOWN, and StartService moves it to
            // SERVICE_IDLE.
            m_nManType = MAN_TYPE.MAN_SYSTEM;
            m_nStatus = SERVICE_STATUS.SERVICE_DOWN;

            //환경설정 값 로드
            INI_VALUE.ReadIniConfig();

            //user 객체초기화. 데이터 센터 초기화.
            m_DataCenter = center;
            // These helpers are created after INI_VALUE.ReadIniConfig, so the configuration values
            // are already loaded when they are constructed.
            m_AuthStatus = new DeviceAuthStatus();
            m_MedProvider = new MediaProvider(this, m_DataCenter);
            m_CtrlHistory = new ControlHistory();

            //input 처리가능 block
            // the display agent has no CAB/DB manager to join: its own managers are added below
            if (CommUtil.GetModelType() != MODEL_TYPE.MODEL_VMD)
            {
            // Each ISystemInput names a manager type that may attach to this one. Request's
            // RequestEx calls address managers by these same types: for example, WIN_DB_MANAGER
            // and WIN_CAB_MANAGER are the targets of most forwarded requests.
            AddInput(new ISystemInput(this, MAN_TYPE.WIN_CAB_MANAGER));     //CAB Manager
            AddInput(new ISystemInput(this, MAN_TYPE.WIN_DB_MANAGER));      //Database Manager
            }

            // Which helper managers get registered depends on the product model. MEDIA adds
            // network, log and stat. VIEWER adds log only. CONTROL adds control and log. CAB and
            // DB are registered for every model but the VMD, which has its own four.
            if(CommUtil.GetModelType() == MODEL_TYPE.MEDIA)
            {
                // CSS_NETWORK is added only for the MEDIA model, and every REQ_CSS_* and
                // REQ_NETWORK_SEND request in Request is forwarded to this type.
                AddInput(new ISystemInput(this, MAN_TYPE.CSS_NETWORK));         //Comunication Manager
                AddInput(new ISystemInput(this, MAN_TYPE.START_WIN_LOG_MANAGER));     //로그 관리자
                AddInput(new ISystemInput(this, MAN_TYPE.START_WIN_STAT_MANAGER));     //통계 관리자
            }
            else if (CommUtil.GetModelType() == MODEL_TYPE.VIEWER)
            {
                // START_WIN_LOG_MANAGER is added for MEDIA, VIEWER and CONTROL. It is the target
                // of REQ_DB_SELECT with sub-command SUB_CMD_LOG_SEARCH.
                AddInput(new ISystemInput(this, MAN_TYPE.START_WIN_LOG_MANAGER));     //로그 관리자
            }
            else if (CommUtil.GetModelType() == MODEL_TYPE.CONTROL)
            {
                // WIN_CONTROL_MANAGER is added only for CONTROL. Request also forwards
                // REQ_CONTROL_COMMAND only when the model is CONTROL and otherwise returns 0.
                AddInput(new ISystemInput(this, MAN_TYPE.WIN_CONTROL_MANAGER));     //Control Manager
                AddInput(new ISystemInput(this, MAN_TYPE.START_WIN_LOG_MANAGER));     //로그 관리자

            }
            else if (CommUtil.GetModelType() == MODEL_TYPE.MODEL_VMD)
            {
                // the display agent's managers (VmdForm joins them by these types)
                AddInput(new ISystemInput(this, MAN_TYPE.MAN_MEDIA));
                AddInput(new ISystemInput(this, MAN_TYPE.MAN_DATA));
                AddInput(new ISystemInput(this, MAN_TYPE.MAN_TS));
                AddInput(new ISystemInput(this, MAN_TYPE.MAN_VMD_AGENT));
            }

            ///alarmLog Read...
            LogLib.LogManager.Init();

            // The flag is raised before the timer exists, so the flag is already true when the
            // callback first runs.
            m_bCheckStatus = true;

            //start timer
            m_CheckTimer = new System.Threading.Timer(OnTimer_CheckStatus, this, 15000, 0);

            // An opacity of 0 leaves the form existing but invisible.
            Opacity = 0;
        }

        /// <summary>
        /// Tears down in a fixed order. Each step below depends on the step before it having
        /// finished.
        /// </summary>
        public void Release()
        {
            GC.SuppressFinalize(this);

            // The flag is cleared before the timer is disposed.
            m_bCheckStatus = false;

            //check timer stop
            if (null != m_CheckTimer)
            {
                // Dispose(WaitHandle) signals the event only after any callback still running has
                // returned. Waiting with -1 (no timeout) means the steps below never run while
                // OnTimer_CheckStatus is still executing.
                System.Threading.WaitHandle waitDisposal = new System.Threading.AutoResetEvent(false);
                m_CheckTimer.Dispose(waitDisposal);
                waitDisposal.WaitOne(-1, false);
                waitDisposal.Close();
                m_CheckTimer = null;
            }

            // The message thread stops before the media provider and the attached managers are
            // released.
            StopMsgThread();

            m_MedProvider.Release();

            // Each sink whose destination is a BaseFormMan has its form closed and its sink
            // deleted by the manager's type. Sinks whose destination is not a BaseFormMan are left
            // to ClearInputSink below.
            IManInputSink[] lstInputSink = GetInputSinkList();
            for (int i = 0; i < lstInputSink.Length; i++)
            {
                BaseFormMan man = lstInputSink[i].DestMan as BaseFormMan;

                if (man != null)
                {
                    man.Close();

                    DeleteInputSink(man.ManType);
                }
            }


            // This is the object passed to Init. Clear empties it instead of dropping the
            // reference, so any other holder of that object also sees it emptied.
            m_DataCenter.Clear();

            m_AuthStatus.ClearAllAuthAgent();
            m_CtrlHistory.ClearAllHistAgent();

            // The input and sink lists are cleared last, because the loop above reads the sinks to
            // find the managers it closes.
            ClearInput();
            ClearInputSink();
        }

        override public int StartService()
        {
            // Status becomes SERVICE_IDLE, and the message thread is started before the start
            // request is handled by Req_ServiceStart. The method always returns 0, whatever
            // Req_ServiceStart returns.
            m_nStatus = SERVICE_STATUS.SERVICE_IDLE;

            //msg thread를 돌린다
            StartMsgThread();

            m_nStatus = SERVICE_STATUS.SERVICE_IDLE;

            RequestObj request = new RequestObj(REQ_TYPE.REQ_SERVICE_START);
            Req_ServiceStart(request);

            return 0;
        }

        override public int StopService()
        {
            // The reverse of StartService: status goes to SERVICE_DOWN and the message thread
            // stops before Req_ServiceStop runs. The method always returns 0.
            m_nStatus = SERVICE_STATUS.SERVICE_DOWN;

            //msg thread를 종료한다
            StopMsgThread();

            RequestObj request = new RequestObj(REQ_TYPE.REQ_SERVICE_STOP);
            Req_ServiceStop(request);

            return 0;
        }

        /// <summary>
        /// input 을 전달받는다..
        /// </summary>
        /// <returns></returns>
        override public int AcceptInput(IManInput Input)
        {
            // Builds a sink for the manager that sent the input, keyed by that input's ManType.
            // The sink is registered, then given the input. The result is always 0.
            IManInputSink inputSink = new IViewInputSink(this, Input.ManType);
            AddInputSink(inputSink);

            inputSink.AcceptInput(Input);

            return 0;
        }
   

        /// <summary>
        /// Local DB에서 Config Data를 로드한다. 
        /// Config Data는 Cab Count, Camera Count, Alarm Config, 
        /// </summary>
        /// <returns></returns>
        public int LoadLocalDB()
        {
            // Synchronous fetch of local-DB configs from the CAB manager. The request travels by
            // ref, so its m_lstData holds the results once RequestEx returns. Init adds no CAB
            // manager input for the VMD model.
            RequestObj reqObj = new RequestObj(REQ_TYPE.REQ_GET_OBJECT, SUB_REQ_TYPE.REQ_SUB_M_NORMAL);
            reqObj.m_nParam = (int)SELECT_PARAM.DB_LOCAL;
            RequestEx(ref reqObj, MAN_TYPE.WIN_CAB_MANAGER);

            //add config to DataCenter
            for (int i = 0; i < reqObj.m_lstData.Count; i++)
            {
                // Every returned item is cast to BaseConfig, so an item of another type throws
                // InvalidCastException here. An empty list adds nothing, and the method still
                // returns 0.
                BaseConfig config = (BaseConfig)reqObj.m_lstData[i];
                m_DataCenter.AddConfig(ref config);
            }
            
            return 0;
        }


        /// <summary>
        /// Request주 처리 함수
        /// </summary>
        /// <param name="ReqObj"></param>
        /// <returns></returns>
        override public int Request(ref RequestObj ReqObj)
        {

            // A request with sequence ID 0 gets a fresh one from GetNextSeqID. A nonzero ID set by
            // the caller is kept unchanged. Example: a request with ID 0 gets the next ID, while
            // one with ID 42 keeps 42.
            if (ReqObj.m_nSeqID == 0)
                ReqObj.m_nSeqID = GetNextSeqID();

            DisplayRequestLog(ReqObj);

            // Each command either runs a local Req_ handler or is forwarded by RequestEx to the
            // manager registered for the given MAN_TYPE. Commands not listed, and cases that
            // break, fall through to the final return 0.
            switch (ReqObj.m_nCommand)
            {

                #region System
                case REQ_TYPE.REQ_SERVICE_START:
                    return Req_ServiceStart(ReqObj);
                case REQ_TYPE.REQ_SERVICE_STOP:
                    return Req_ServiceStop(ReqObj);
                #endregion

                #region Account
                case REQ_TYPE.REQ_LOGIN:
                    return Req_LogIn(ReqObj);
                case REQ_TYPE.REQ_LOGOUT:
                    return Req_LogOut(ReqObj);
                case REQ_TYPE.DEVICE_REG:
                    // a standalone VMD registers at the SM its controller names
                    return RequestEx(ref ReqObj, MAN_TYPE.MAN_DATA);
                case REQ_TYPE.REQ_SVM_VMD_LOGIN:
                    // the view manager's answer to the wall controller's login, sent by the agent
                    return RequestEx(ref ReqObj, MAN_TYPE.MAN_VMD_AGENT);
                case REQ_TYPE.REQ_SVM_VMD_CHG_CAM_RESULT:
                    // the view manager's result of a wall command, answered by the agent
                    return RequestEx(ref ReqObj, MAN_TYPE.MAN_VMD_AGENT);

                case REQ_TYPE.REQ_UI_LOCK:
                    return Req_UILock(ReqObj);
                case REQ_TYPE.REQ_UI_UNLOCK:
                    return Req_UIUnlock(ReqObj);
                case REQ_TYPE.REQ_SET_LAST_ENVIRONMENT:
                    return Req_SetLastEnvironment(ReqObj);
                case REQ_TYPE.REQ_GET_LAST_ENVIRONMENT:
                    return Req_GetLastEnvironment(ref ReqObj);

                case REQ_TYPE.REQ_ADD_OBJECT:
                    return Req_AddObject(ref ReqObj);
                case REQ_TYPE.REQ_DEL_OBJECT:
                    return Req_DeleteObject(ReqObj);
                case REQ_TYPE.REQ_UPDATE_OBJECT:
                    return Req_UpdateObject(ReqObj);
                case REQ_TYPE.REQ_GET_OBJECT:
                    return Req_GetObject(ref ReqObj);
                #endregion

                #region Device
                case REQ_TYPE.REQ_DEVICE_CONNECT:
                case REQ_TYPE.REQ_DEVICE_CONNECT_CHECK:
                    return Req_DeviceConnect(ReqObj);

                case REQ_TYPE.REQ_DEVICE_DISCONNECT:
                case REQ_TYPE.REQ_DEVICE_DISCONNECT_CHECK:
                    return Req_DeviceDisConnect(ReqObj);

                case REQ_TYPE.REQ_DB_SELECT:
                    // Example: a DB select whose sub-command is 8196 goes to
                    // START_WIN_LOG_MANAGER. Any other sub-command goes to WIN_DB_MANAGER.
                    if ((int)ReqObj.m_nSubCommand == SUB_CMD_LOG_SEARCH)
                        return RequestEx(ref ReqObj, MAN_TYPE.START_WIN_LOG_MANAGER);
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_DB_UPDATE:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_DEVICE_RECORD_START:
                case REQ_TYPE.REQ_DEVICE_RECORD_STOP:
                    return Req_DeviceRecord(ReqObj);

                case REQ_TYPE.REQ_DEVICE_SEARCH_HEARTBEAT:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_MEDIA_OPEN:
                case REQ_TYPE.REQ_MEDIA_OPEN_PLAYBACK:
                case REQ_TYPE.REQ_MEDIA_OPEN_AUDIO:
                    return Req_MediaOpen(ref ReqObj);

                case REQ_TYPE.OUT_CHANNEL_MEDIA_CLOSE:
                case REQ_TYPE.REQ_MEDIA_CLOSE_PLAYBACK:
                case REQ_TYPE.REQ_MEDIA_CLOSE_AUDIO:
                    return Req_MediaClose(ReqObj);

                case REQ_TYPE.OUT_CHANNEL_MEDIA_CONTROL:
                case REQ_TYPE.REQ_MEDIA_CONTROL_PAUSE:
                case REQ_TYPE.REQ_MEDIA_CONTROL_BW:
                    return Req_MediaControl(ReqObj);

                case REQ_TYPE.OUT_CHANNEL_MEDIA_TALK:
                case REQ_TYPE.REQ_MEDIA_AUDIO_TALK_E:
                    return Req_MediaTalk(ReqObj);


                case REQ_TYPE.REQ_MEDIA_SYNC_PLAYBACK:
                case REQ_TYPE.REQ_MEDIA_SYNC_CONTROL:
                case REQ_TYPE.REQ_MEDIA_SYNC_CLOSE:
                case REQ_TYPE.REQ_MEDIA_SYNC_SEEK:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
                
                case REQ_TYPE.REQ_MULTIMONITOR_ON:
                    return Req_MultiMonitor(ReqObj);
                case REQ_TYPE.REQ_SHOW_MAIN_WINDOW:
                    return Req_ShowViewer(ReqObj);

                case REQ_TYPE.REQ_DEVICE_SEARCH_AUTHORITY:
                    return Req_SearchAuthority(ref ReqObj);

                case REQ_TYPE.REQ_SEARCH_RECORD_TIME:
                    {
                        // Assumes m_lstData holds at least one item, and that its first item is a
                        // SearchTime. The stream type picks the target: VMG goes to
                        // WIN_VMG_MANAGER and playback goes to WIN_DB_MANAGER. Any other stream
                        // type returns 0 without forwarding.
                        SearchTime searchTime = (SearchTime)ReqObj.m_lstData[0];
                        if (searchTime.m_nStreamType == STREAM_TYPE.STREAM_VMG)
                            return RequestEx(ref ReqObj, MAN_TYPE.WIN_VMG_MANAGER);
                        if (searchTime.m_nStreamType == STREAM_TYPE.STREAM_PLAYBACK)
                            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
                        return 0;
                    }

                case REQ_TYPE.REQ_SEARCH_RECORD_LIST:
                    {
                        // Uses the same routing by stream type as REQ_SEARCH_RECORD_TIME, and has
                        // the same need for a SearchTime in m_lstData[0].
                        SearchTime searchTime = (SearchTime)ReqObj.m_lstData[0];
                        if (searchTime.m_nStreamType == STREAM_TYPE.STREAM_VMG)
                            return RequestEx(ref ReqObj, MAN_TYPE.WIN_VMG_MANAGER);
                        if (searchTime.m_nStreamType == STREAM_TYPE.STREAM_PLAYBACK)
                            return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
                        return 0;
                    }

                case REQ_TYPE.REQ_DEVICE_SEARCH_COUNT:
                case REQ_TYPE.REQ_DEVICE_SEARCH_CAMERA:
                case REQ_TYPE.REQ_DEVICE_SEARCH_ALARM:
                case REQ_TYPE.REQ_DEVICE_SEARCH_ALARMOUT:
                case REQ_TYPE.REQ_DEVICE_SEARCH_PTZPRESET:
                case REQ_TYPE.REQ_DEVICE_SEARCH_PTZTOUR:
                case REQ_TYPE.REQ_DEVICE_SEARCH_PRESETNGO:
                case REQ_TYPE.REQ_BACKUP_REMOTE_PATH_SET:
                case REQ_TYPE.REQ_DEVICE_SEARCH_STORAGE:
                case REQ_TYPE.REQ_DEVICE_SEARCH_AVCONFIG:
                case REQ_TYPE.REQ_POPUP_CEB_UI:
                case REQ_TYPE.REQ_VMG_PLAYBACK_PARAM:
                case REQ_TYPE.REQ_PLAYBACK_USER_RIGHT:
                case REQ_TYPE.REQ_SMART_SEARCH_EVENT:
                case REQ_TYPE.REQ_SMART_SEARCH_CAMERA:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_PTZ_CONTROL:
                    return Req_PtzControl(ref ReqObj);
                case REQ_TYPE.REQ_PTZ_CTRL:
                    // the screen's PTZ goes to the device-control manager, as the media provider's talk does
                    return RequestEx(ref ReqObj, MAN_TYPE.PTZ);


                case REQ_TYPE.REQ_ALARM_OUT_CONTROL:
                    return Req_AlarmOutCtrl(ref ReqObj);
                case REQ_TYPE.REQ_DEVICE_CONTROL:
                case REQ_TYPE.REQ_DEVICE_SEARCH_ALARMOUTPORT:
                case REQ_TYPE.REQ_DEVICE_SEARCH_ALARMINPORT:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);


                case REQ_TYPE.REQ_DATABASE_UPGRADE_SELECT:
                    return Req_SwUpload(ReqObj);

                #endregion

                #region Config
                case REQ_TYPE.REQ_CONFIG_INIT:
                    return Req_ConfigInitialize(ReqObj);
                case REQ_TYPE.REQ_CONFIG_IMPORT:
                    return Req_ConfigImport(ReqObj);
                case REQ_TYPE.REQ_CONFIG_EXPORT:
                    return Req_ConfigExport(ReqObj);
                #endregion

                #region Log,  Stat
                case REQ_TYPE.REQ_LOG_UPDATE:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);
                case REQ_TYPE.REQ_LOG_INSERT:
                    return InsertLog(ReqObj);

                case REQ_TYPE.REQ_LOG_SELECT:
                case REQ_TYPE.REQ_STAT_UPDATE:
                case REQ_TYPE.REQ_DEVICE_SEARCH_AREA:
                case REQ_TYPE.REQ_CONFIG_UPDATE:
                case REQ_TYPE.REQ_CONFIG_IMPORT_DB:
                case REQ_TYPE.REQ_CONFIG_SHUTDOWN:
                case REQ_TYPE.REQ_USER_AUTHORITY_UPDATE:
                case REQ_TYPE.REQ_BACKUP_HISTORY_INSERT:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);

                #endregion

                case REQ_TYPE.REQ_EVENT_COME:
                    return Req_InstantPlayer(ref ReqObj);
                case REQ_TYPE.REQ_POPUP_COME:
                    return Req_InstantViewer(ref ReqObj);
                case REQ_TYPE.REQ_EMAP_COME:
                    return Req_ShowHealthCheck(ref ReqObj);

                case REQ_TYPE.REQ_SOUND_ACTION_CTRL:
                    // The handler's result is discarded, and this case ends with the final return
                    // 0.
                    Req_SoundActionOff(ref ReqObj);
                    break;

                case REQ_TYPE.REQ_TIMER:
                    return Req_Timer(ref ReqObj);

                case REQ_TYPE.REQ_CONTROL_COMMAND:
                    // For every model other than CONTROL, the command is dropped and Request
                    // returns 0.
                    if (CommUtil.GetModelType() == MODEL_TYPE.CONTROL)
                        return RequestEx(ref ReqObj, MAN_TYPE.WIN_CONTROL_MANAGER);
                    break;

                case REQ_TYPE.REQ_NETWORK_SEND:
                case REQ_TYPE.REQ_CSS_CONNECT:
                case REQ_TYPE.REQ_CSS_DISCONNECT:
                case REQ_TYPE.REQ_CSS_LOGIN:
                case REQ_TYPE.REQ_CSS_LOGOUT:
                case REQ_TYPE.REQ_CSS_EVENT_SEND:
                case REQ_TYPE.REQ_CSS_STATUS_SEND:
                case REQ_TYPE.REQ_CSS_ALARM_SEND:
                case REQ_TYPE.REQ_CSS_HEALTH_SEND:
                case REQ_TYPE.REQ_CSS_CONFIG_SEND:
                case REQ_TYPE.REQ_CSS_USER_SEND:
                case REQ_TYPE.REQ_CSS_PLAYBACK_SEND:
                case REQ_TYPE.REQ_CSS_NOTICE_SEND:
                    return RequestEx(ref ReqObj, MAN_TYPE.CSS_NETWORK);

                case REQ_TYPE.REQ_IMAGESERVER_CONFIG:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_DEVICE_TIME_SYNC:
                case REQ_TYPE.REQ_MEDIA_GATEWAY_ADD:
                case REQ_TYPE.REQ_MEDIA_GATEWAY_DELETE:
                case REQ_TYPE.REQ_CHANGE_MEDIA_GATEWAY:
                case REQ_TYPE.REQ_UPDATE_CAMERA_MASK:
                case REQ_TYPE.REQ_UPDATE_CAMERA_NAME:
                case REQ_TYPE.REQ_UPDATE_ALARM_NAME:
                case REQ_TYPE.REQ_UPDATE_ALARMOUT_NAME:
                case REQ_TYPE.REQ_UPDATE_DEVICE_NAME:
                case REQ_TYPE.REQ_UPDATE_GROUP:
                case REQ_TYPE.REQ_UPDATE_SCHEDULE:
                case REQ_TYPE.REQ_UPDATE_USER:
                case REQ_TYPE.REQ_BACKUP_SCHEDULE_INSERT:
                case REQ_TYPE.REQ_BACKUP_SCHEDULE_UPDATE:
                case REQ_TYPE.REQ_BACKUP_SCHEDULE_DELETE:
                case REQ_TYPE.REQ_BACKUP_SCHEDULE_SELECT:
                case REQ_TYPE.REQ_CONTROLLER_ADD:
                case REQ_TYPE.REQ_CONTROLLER_DELETE:
                case REQ_TYPE.REQ_CONTROLLER_UPDATE:
                case REQ_TYPE.REQ_CONTROLLER_SELECT:
                case REQ_TYPE.REQ_CONTROLLER_STATUS:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);

                case REQ_TYPE.REQ_EVENT_TABLE_INSERT:
                case REQ_TYPE.REQ_EVENT_TABLE_DELETE:
                case REQ_TYPE.REQ_EVENT_TABLE_UPDATE:
                    return Req_EventTable(ref ReqObj);

                case REQ_TYPE.REQ_IMAGE_CAMERA_FOCUS:
                case REQ_TYPE.REQ_IMAGE_CAMERA_ZOOM:
                case REQ_TYPE.REQ_IMAGE_CAMERA_IRIS:
                case REQ_TYPE.REQ_IMAGE_CAMERA_BRIGHTNESS:
                case REQ_TYPE.REQ_IMAGE_CAMERA_CONTRAST:
                case REQ_TYPE.REQ_IMAGE_CAMERA_SATURATION:
                case REQ_TYPE.REQ_IMAGE_CAMERA_SHARPNESS:
                case REQ_TYPE.REQ_IMAGE_CAMERA_RESET:
                    return Req_ImageCameraControl(ref ReqObj);

                case REQ_TYPE.REQ_IMAGE_CAMERA_GET:
                case REQ_TYPE.REQ_IMAGE_CAMERA_SET:
                case REQ_TYPE.REQ_IMAGE_CAMERA_SAVE:
                case REQ_TYPE.REQ_IMAGE_CAMERA_LOAD:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_BACKUP_REMOTE_PATH_GET:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);

                case REQ_TYPE.REQ_ADD_ONETIME_SCHEDULE_BACKUP:
                    return Req_AddOneTimeScheduleBackup(ref ReqObj);

                case REQ_TYPE.REQ_VMG_PLAYBACK_CAMERA:
                    return Req_VmgPlaybackCamera(ref ReqObj);

                case REQ_TYPE.REQ_CONTROLLER_DEVICE:
                    // The handler's result is not returned. The mouse-tick delegate is called
                    // afterwards, but only if one is set, and the case returns 0.
                    Req_ControllerDevice(ref ReqObj);
                    if (m_deleUpdateMousetick != null)
                        m_deleUpdateMousetick();
                    break;

                case REQ_TYPE.REQ_CONTROLLER_SEARCH:
                case REQ_TYPE.REQ_CONTROLLER_CONFIG:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_DB_MANAGER);

                case REQ_TYPE.REQ_CONTROLLER_LOG_INSERT:
                case REQ_TYPE.REQ_CONTROLLER_LOG_SELECT:
                    return RequestEx(ref ReqObj, MAN_TYPE.WIN_CAB_MANAGER);

                default:
                    break;
            }

            // Reached by the default case and by the cases that break, so those callers always
            // receive 0.
            return 0;
        }

        /// <summary>
        /// Thread func을 호출한다
        /// </summary>
        /// <param name="ResObj"></param>
        override public int OnResponse(RequestObj ResObj)
        {
            // Stays 0 for the cases whose handler result is not assigned: UI lock and unlock,
            // login, authority search, alarm-out control, config init, import and export, and
            // image-server config.
            int ret = 0;

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.REQ_UI_LOCK:
                    Res_UIlock(ResObj);
                    break;

                case REQ_TYPE.REQ_UI_UNLOCK:
                    Res_UIUnlock(ResObj);
                    break;

                case REQ_TYPE.REQ_LOGIN:
                    Res_LogIn(ResObj);
                    break;

                case REQ_TYPE.REQ_LOGOUT:
                    // Logout responses go straight to OnResponseEx rather than to a local handler.
                    ret = OnResponseEx(ResObj);
                    break;

                case REQ_TYPE.REQ_GET_LAST_ENVIRONMENT:
                    ret = Res_GetLastEnvironment(ResObj);
                    break;

                case REQ_TYPE.REQ_DEVICE_CONNECT:
                case REQ_TYPE.REQ_DEVICE_CONNECT_CHECK:
                    ret = Res_DeviceConnect(ResObj);
                    break;

                case REQ_TYPE.REQ_DEVICE_DISCONNECT:
                case REQ_TYPE.REQ_DEVICE_DISCONNECT_CHECK:
                    ret = Res_DeviceDisConnect(ResObj);
                    break;

                case REQ_TYPE.REQ_DB_SELECT:
                    // DB select responses return 0 at once, and no handler runs.
                    return 0;

                case REQ_TYPE.REQ_DEVICE_RECORD_START:
                case REQ_TYPE.REQ_DEVICE_RECORD_STOP:
                    ret = Res_DeviceRecord(ResObj);
                    break;

                case REQ_TYPE.REQ_ADD_OBJECT:
                    ret = Res_AddObject(ResObj);
                    break;

                case REQ_TYPE.REQ_DEL_OBJECT:
                    ret = Res_DeleteObject(ResObj);
                    break;

                case REQ_TYPE.REQ_UPDATE_OBJECT:
                    ret = Res_UpdateObject(ResObj);
                    break;

                case REQ_TYPE.REQ_GET_OBJECT:
                    ret = Res_GetObject(ResObj);
                    break;

                case REQ_TYPE.REQ_CHANGE_MEDIA_GATEWAY:
                    ret = Res_ChangeMediaGateway(ResObj);
                    break;

                case REQ_TYPE.REQ_UPDATE_CAMERA_MASK:
                    ret = Res_UpdateCameraMask(ResObj);
                    break;
                    
                case REQ_TYPE.REQ_MEDIA_OPEN:
                case REQ_TYPE.REQ_MEDIA_OPEN_PLAYBACK:
                case REQ_TYPE.REQ_MEDIA_OPEN_AUDIO:
                    // Media responses are passed to m_MedProvider, which is the object that
                    // handled the matching Req_Media* calls. Its result becomes the return value.
                    ret = m_MedProvider.Res_MediaOpen(ResObj);
                    break;

                case REQ_TYPE.OUT_CHANNEL_MEDIA_CLOSE:
                case REQ_TYPE.REQ_MEDIA_CLOSE_PLAYBACK:
                case REQ_TYPE.REQ_MEDIA_CLOSE_AUDIO:
                    ret = m_MedProvider.Res_MediaClose(ResObj);
                    break;

                case REQ_TYPE.OUT_CHANNEL_MEDIA_CONTROL:
                case REQ_TYPE.REQ_MEDIA_CONTROL_PAUSE:
                case REQ_TYPE.REQ_MEDIA_CONTROL_BW:
                    ret = m_MedProvider.Res_MediaControl(ResObj);
                    break;

                case REQ_TYPE.OUT_CHANNEL_MEDIA_TALK:
                case REQ_TYPE.REQ_MEDIA_AUDIO_TALK_E:
                    ret = m_MedProvider.Res_MediaTalk(ResObj);
                    break;

                case REQ_TYPE.REQ_DEVICE_SEARCH_AUTHORITY:
                    Res_SearchAuthority(ResObj);
                    break;

                case REQ_TYPE.REQ_DEVICE_SEARCH_COUNT:
                case REQ_TYPE.REQ_DEVICE_SEARCH_CAMERA:
                case REQ_TYPE.REQ_DEVICE_SEARCH_ALARM:
                case REQ_TYPE.REQ_DEVICE_SEARCH_ALARMOUT:
                case REQ_TYPE.REQ_DEVICE_SEARCH_PTZPRESET:
                case REQ_TYPE.REQ_DEVICE_SEARCH_PTZTOUR:
                case REQ_TYPE.REQ_DEVICE_SEARCH_PRESETNGO:
                case REQ_TYPE.REQ_DATABASE_UPGRADE_SELECT:
                case REQ_TYPE.REQ_BACKUP_REMOTE_PATH_SET:
                    // These search responses get no local handling and go to OnResponseEx, just
                    // like the default case.
                    ret = OnResponseEx(ResObj);
                    break;

                case REQ_TYPE.REQ_ALARM_OUT_CONTROL:
                    Res_AlarmOutCtrl(ResObj);
                    break;

                case REQ_TYPE.REQ_CONFIG_INIT:
                    Res_ConfigInitialize(ResObj);
                    break;

                case REQ_TYPE.REQ_CONFIG_IMPORT:
                    Res_ConfigImport(ResObj);
                    break;

                case REQ_TYPE.REQ_CONFIG_EXPORT:
                    Res_ConfigExport(ResObj);
                    break;

                case REQ_TYPE.REQ_IMAGESERVER_CONFIG:
                    Res_MediaServerConfig(ResObj);
                    break;

                case REQ_TYPE.REQ_DEVICE_SEARCH_AREA:
                    ret = Res_PtzAuthority(ResObj);
                    break;

                case REQ_TYPE.REQ_LOG_SELECT:
                    ret = Res_LogConfirm(ResObj);
                    break;

                case REQ_TYPE.REQ_EVENT_TABLE_INSERT:
                case REQ_TYPE.REQ_EVENT_TABLE_DELETE:
                case REQ_TYPE.REQ_EVENT_TABLE_UPDATE:
                    ret = Res_EventTable(ResObj);
                    break;

                default:
                    // Any command not listed above goes to OnResponseEx, and its result is
                    // returned.
                    ret = OnResponseEx(ResObj);
                    break;

            }



            return ret;
        }

    }
}
