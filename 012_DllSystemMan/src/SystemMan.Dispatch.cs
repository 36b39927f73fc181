/*
 * Routes the events, media and requests that reach the system manager on to the other managers,
 * which are named by MAN_TYPE. OnEvent first logs the event and then either forwards it to a fixed
 * set of managers through OnEventEx or handles it in an Evt_ helper. For logout and lock-state
 * events, it builds a new request and sends that instead. RequestEx and OnResponseEx form a pair:
 * each request gets this manager's type pushed onto it on the way out, and on the way back that
 * entry is popped to find the sink that gets the response. Several branches depend on the model
 * type from CommUtil.GetModelType(), so the same event can take a different path on each client
 * model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using LogLib;
using CommonLib;
using CommonLib.IManager;
using CommonLib.SVM;
using CommonLib.Control;

using Log = CommonLib.Control.Log;

using ReqPacket = CommonLib.RequestObj;
using LOG_TYPE = LogLib.LOG_TYPE;
using EvtPacket = CommonLib.EventObj;

namespace DllSystemMan
{
    public partial class SystemMan : BaseFormMan

    {
        /// <summary>
        /// The first switch only logs and never returns; the second switch decides where the event
        /// goes and supplies the return value, which comes from the helper or manager that handled
        /// it, or 0 when nothing reports a result.
        /// </summary>
        public override int OnEvent(EventObj EvtObj)
        {
            switch (EvtObj.m_nCommand)
            {
                // Media Status Event
                case EVENT_TYPE.EVT_MED_STATUS:
                    // The exact-type test with GetType() means a subclass of Log takes the plain
                    // branch below, and an empty data list skips the cast entirely.
                    if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(Log))
                    {
                        Log LogData = (Log)EvtObj.m_lstData[0];
                        LogManager.OutputDebugString(LogLib.LOG_TYPE.DBG_INFO, this, string.Format("[EVT] [CMD({0}/{1}),UID({2}),DevUID({3})] : Type({4}) / LogID({5}) / Status({6}) / Msg({7})", EvtObj.m_nCommand, EvtObj.m_nSubCommand, LogData.Uuid, LogData.m_DeviceUuid, LogData.m_nType, LogData.m_nLogID, LogData.m_nStatus, LogData.m_strLogMsg));
                    }
                    else
                    {
                        LogManager.OutputDebugString(LOG_TYPE.DBG_INFO, this, string.Format("[EVT] [CMD({0}/{1}),UID({2})]", EvtObj.m_nCommand, EvtObj.m_nSubCommand, EvtObj.m_Uuid.ToString()));
                    }
                    break;
                // Device, Service IP Scanner
                case EVENT_TYPE.EVT_IPSCAN:
                    // The IP-scan payload is cast from the first data item without a count or type
                    // check, unlike the media-status case above.
                    DeviceIpScan data = (DeviceIpScan)EvtObj.m_lstData[0];
                    LogManager.OutputDebugString(LOG_TYPE.DBG_WARN, this, string.Format("[EVT] [CMD({0}/{1})] : {2} / {3} / {4} / {5}", EvtObj.m_nCommand, EvtObj.m_nSubCommand, data.m_strModelType, data.m_strModelName, data.m_strMACAddress, data.m_strIPAddress));
                    break;
                // File Download & Upgrade, File Mapping
                case EVENT_TYPE.EVT_FILE_RECEIVE_MODEL:
                case EVENT_TYPE.EVT_FILE_RECEIVE_EXTRA:
                case EVENT_TYPE.EVT_FILE_RECEIVE_DEVICE:
                case EVENT_TYPE.EVT_FILE_SEND_TIME:
                case EVENT_TYPE.EVT_FILE_SEND_CONFIG:
                case EVENT_TYPE.EVT_FILE_SEND_MAP:
                case EVENT_TYPE.EVT_FILE_SEND_MODEL:
                case EVENT_TYPE.EVT_FILE_SEND_LANG:
                case EVENT_TYPE.EVT_FILE_SEND_ALL:
                case EVENT_TYPE.EVT_FILE_SEND_SEVMODEL:
                case EVENT_TYPE.EVT_FILE_SEND_EXTRA:
                case EVENT_TYPE.EVT_FILE_RECEIVE_SEVMODEL:
                case EVENT_TYPE.EVT_FILE_RECEIVE_CONFIG:
                    // File transfer events are not logged here, but they still go through the
                    // second switch, where they reach OnEventEx through its default case.
                    break;
                default:
                    // Device-access updates are logged at low level, and every other unlisted
                    // event at warning level, with the same format.
                    if (EvtObj.m_nCommand == EVENT_TYPE.EVT_UPDATE_DEVICEACC)
                    {
                        LogManager.OutputDebugString(LOG_TYPE.DBG_LOW, this, string.Format("[EVT] [CMD({0}/{1}),UID({2}),PARAM({3})]",
                        EvtObj.m_nCommand, EvtObj.m_nSubCommand, EvtObj.m_Uuid.ToString(), EvtObj.m_nParam));
                        break;
                    }
                    LogManager.OutputDebugString(LOG_TYPE.DBG_WARN, this, string.Format("[EVT] [CMD({0}/{1}),UID({2}),PARAM({3})]",
                        EvtObj.m_nCommand, EvtObj.m_nSubCommand, EvtObj.m_Uuid.ToString(),
                        EvtObj.m_nParam));
                    break;
            }
            // Dispatch proper; every case returns, so no event falls through to another case.
            switch (EvtObj.m_nCommand)
            {
                case EVENT_TYPE.EVT_ADD:
                    return Evt_AddObject(EvtObj);
                case EVENT_TYPE.EVT_UPDATE:
                    return Evt_UpdateObject(EvtObj);
                case EVENT_TYPE.EVT_DELETE:
                    return Evt_DeleteObject(EvtObj);
                case EVENT_TYPE.EVT_DEVICE_CONNECT:
                    return Evt_DeviceConnect(EvtObj);
                case EVENT_TYPE.EVT_DEVICE_DISCONNECT:
                    return Evt_DeviceDisConnect(EvtObj);
                case EVENT_TYPE.EVT_IPSCAN:
                    // The light client hands IP-scan results to the UDP manager, and every other
                    // model hands them to the device manager.
                    if (CommUtil.GetModelType() == MODEL_TYPE.BRM_LIGHT_CLIENT)
                    {
                        return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_UDP
                                                });
                    }
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_DEVICE
                                                });
                case EVENT_TYPE.EVT_DEVICE_VIDEO:
                case EVENT_TYPE.EVT_DEVICE_AUDIO1:
                    return Evt_DeviceRecord(EvtObj);
                case EVENT_TYPE.EVT_DEVICE_SST:
                case EVENT_TYPE.EVT_DEVICE_AVP:
                case EVENT_TYPE.EVT_DEVICE_ADP:
                case EVENT_TYPE.EVT_DEVICE_BRP:
                case EVENT_TYPE.EVT_DEVICE_VMP:
                    // Stream-type device events go straight to the media provider and never reach
                    // the other managers.
                    return m_MedProvider.Evt_MediaEvent(EvtObj);
                case EVENT_TYPE.EVT_RECORDING:
                case EVENT_TYPE.EVT_DEVICE_EXTENDED:
                case EVENT_TYPE.EVT_DEVICE_MOTION:
                case EVENT_TYPE.EVT_LOGGED:
                case EVENT_TYPE.EVT_DEVICE_METADATA:
                    // Recording, motion, metadata and log events from devices are broadcast to
                    // eight managers, among them the camera, video, event and client managers.
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                    {
                                                        MAN_TYPE.MAN_CAMERA,
                                                        MAN_TYPE.MAN_VIDEO,
                                                        MAN_TYPE.MAN_EVENT,
                                                        MAN_TYPE.MAN_IDX_INFO,
                                                        MAN_TYPE.MAN_UDP,
                                                        MAN_TYPE.MAN_TP,
                                                        MAN_TYPE.MAN_DOMEPTZ,
                                                        MAN_TYPE.MAN_CLIENT
                                                    });
                case EVENT_TYPE.EVT_DEVICE_DETECT:
                    return Evt_VideoLoss(EvtObj);
                case EVENT_TYPE.EVT_DEVICE_ALARM:
                    return Evt_AlarmOut(EvtObj);
                case EVENT_TYPE.EVT_VIDEOLOST:
                case EVENT_TYPE.EVT_MOTION:
                case EVENT_TYPE.EVT_EXTENDEDEVT:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_CAMERA,
                                                    MAN_TYPE.MAN_EVENT,
                                                    MAN_TYPE.MAN_TP,
                                                    MAN_TYPE.MAN_DOMEPTZ,
                                                    MAN_TYPE.MAN_CLIENT
                                                });
                case EVENT_TYPE.EVT_METADATA:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_CAMERA,
                                                    MAN_TYPE.MAN_EVENT,
                                                    MAN_TYPE.MAN_TP,
                                                    MAN_TYPE.MAN_DOMEPTZ,
                                                    MAN_TYPE.MAN_CLIENT
                                                });
                case EVENT_TYPE.EVT_EXTSENSOR:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_VF,
                                                    MAN_TYPE.MAN_CLIENT
                                                });
                // EVT_LOG has its own helper; EVT_LOGGED above is broadcast instead.
                case EVENT_TYPE.EVT_LOG:
                    return Evt_Log(EvtObj);
                case EVENT_TYPE.EVT_LOGOUT:
                    if (CommUtil.GetModelType() == MODEL_TYPE.BRM_LIGHT_CLIENT)
                    {
                        // The light client marks the service ready again before it tells the UDP
                        // manager about the logout.
                        m_nStatus = SERVICE_STATUS.Ready_Yes;

                        List<MAN_TYPE> targetMan = new List<MAN_TYPE>();
                        targetMan.Add(MAN_TYPE.MAN_UDP);
                        OnEventEx(EvtObj, targetMan);
                        // Two separate packets are used because RequestEx pushes this manager onto
                        // the packet it is given, so reusing one packet would stack requestors.
                        ReqPacket ReqPacket01 = new ReqPacket(REQ_TYPE.REQ_APP_RESET);
                        RequestEx(ref ReqPacket01, MAN_TYPE.MAN_USER);

                        ReqPacket ReqPacket02 = new ReqPacket(REQ_TYPE.REQ_APP_RESET);
                        RequestEx(ref ReqPacket02, MAN_TYPE.MAN_PLAY_CTRL);
                        #region 로그아웃 후 DB 로드
                        // The data center is cleared before the local DB is reloaded, so units
                        // from the old session do not stay mixed with the freshly loaded ones.
                        m_DataCenter.Clear();
                        LoadLocalDB();
                        #endregion
                        return 0;
                    }
                    // On the admin light client, a user-ID logout is broadcast as an event to all
                    // managers; any other sub-command falls into the generic logout block below.
                    if (CommUtil.GetModelType() == MODEL_TYPE.ADMIN_LIGHT_CLIENT)
                    {
                        if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_SVM_USERID)
                        {
                            return OnEventEx(EvtObj);
                        }
                    }
                    {
                        ReqPacket logoutRequest = new ReqPacket(REQ_TYPE.REQ_APP_RESET);
                        // Only a password-change logout is handled specially; any other parameter
                        // goes to Req_LogOut with a plain reset request.
                        if (EvtObj.m_nParam == (Int32)CommonLib.VmsConfig.ErrorCode.USER_CHANGE_PASSWORD)
                        {
                            if (CommUtil.GetModelType() == MODEL_TYPE.BRM_CLIENT)
                            {
                                // Control.Invoke runs OnEvent again on the UI thread and blocks
                                // until it finishes. That re-entry logs the event a second time
                                // and then finds InvokeRequired false, so the request and close
                                // below run on the UI thread.
                                if (InvokeRequired)
                                {
                                    DeleOnEvent deleOnEvent = new DeleOnEvent(OnEvent);
                                    this.Invoke(deleOnEvent, EvtObj);
                                    return 0;
                                }
                                // The BRM client sends the reset to the SVM manager and closes
                                // through m_deleClose, returning before Req_LogOut is reached.
                                RequestEx(ref logoutRequest, MAN_TYPE.MAN_SVM);
                                if (m_deleClose != null)
                                {
                                    this.m_deleClose.Invoke();
                                }
                                return 0;
                            }
                            else
                            {
                                // On other models the sub-command picks the error code sent with
                                // the reset: user ID maps to ADMIN_LOGON_ERROR and device ID to
                                // USER_NOT_INSTALL. Any other sub-command leaves m_nParam as the
                                // constructor set it.
                                if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_SVM_USERID)
                                {
                                    logoutRequest.m_nParam = (Int32)CommonLib.VmsConfig.ErrorCode.ADMIN_LOGON_ERROR;
                                }
                                else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_SVM_DEVICEID)
                                {
                                    logoutRequest.m_nParam = (Int32)CommonLib.VmsConfig.ErrorCode.USER_NOT_INSTALL;
                                }
                            }
                            // The result code is copied only on the password-change path; other
                            // logouts keep the default result code of the new packet.
                            logoutRequest.m_nResCode = EvtObj.m_nResCode;
                        }
                        
                        // Every logout that reaches this point, including the non-BRM
                        // password-change cases, ends in Req_LogOut with the prepared packet.
                        Req_LogOut(logoutRequest);
                        return 0;
                    }
                case EVENT_TYPE.EVT_ALARM:
                case EVENT_TYPE.EVT_DIALOG:
                case EVENT_TYPE.EVT_MSG:
                    // Alarms, dialogs and messages go to five managers, and the VF manager is
                    // included here, unlike in the detection events.
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                 {
                                                     MAN_TYPE.MAN_CAMERA,
                                                     MAN_TYPE.MAN_UDP,
                                                     MAN_TYPE.MAN_TP,
                                                     MAN_TYPE.MAN_VF,
                                                     MAN_TYPE.MAN_CLIENT
                                                 });
                case EVENT_TYPE.EVT_UPDATE_LOCK_STATE:
                    ReqPacket ReqPacket = new ReqPacket(REQ_TYPE.REQ_UPDATE);
                    // A statement change asks for the state-to-not-use sub-command; any other
                    // sub-command sends a plain REQ_UPDATE.
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_STATEMENT_CHANGE)
                    {
                        ReqPacket.m_nSubCommand = SUB_REQ_TYPE.REQ_UPDATE_STATE_TO_NOT_USE;
                    }
                    if (CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.BRM_CLIENT)
                    {
                        // BeginInvoke queues the UI lock on the UI thread and does not wait, so
                        // this branch returns 0 at once, before the lock has run.
                        BeginInvoke(new del_Req_UIlock(Req_UILock), ReqPacket);
                    }
                    else if (CommonLib.CommUtil.GetModelType() == CommonLib.MODEL_TYPE.BRM_LIGHT_CLIENT)
                    {
                        // Light and admin clients mark the service ready and forward the event
                        // itself; the request built above is not used on these paths.
                        m_nStatus = SERVICE_STATUS.Ready_Yes;
                        return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_UDP
                                                });
                    }
                    else if (CommonLib.CommUtil.GetModelType() == MODEL_TYPE.ADMIN_CLIENT)
                    {
                        m_nStatus = SERVICE_STATUS.Ready_Yes;
                        return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_TP
                                                });
                    }
                    // Models other than these three, and the BRM client after queuing, return 0.
                    return 0;
                case EVENT_TYPE.EVT_VIDEO_SPLIT:
                    // Only a split-create sub-command opens a popup; other split sub-commands are
                    // ignored and return 0.
                    if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.EVT_VIDEO_SPLIT_CREATE)
                    {
                        ReqPacket pkt = new ReqPacket(REQ_TYPE.REQ_VIDEO_SPLIT, SUB_REQ_TYPE.REQ_CREATE);
                        // A fresh sequence ID is used, and the event's data list is handed over as
                        // is, not copied, so the popup request shares the event's list.
                        pkt.m_nSeqID = CommUtil.GetNextSeqID();
                        pkt.m_lstData = EvtObj.m_lstData;
                        return RequestEx(ref pkt, MAN_TYPE.MAN_POPUP);
                    }
                    return 0;
                case EVENT_TYPE.EVT_UPDATE_USER_MASK:
                    return Evt_UpdateCameraMask(EvtObj);
                case EVENT_TYPE.EVT_SHUTDOWN_DEVICE:
                case EVENT_TYPE.EVT_CAMERA_PASSWORD:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                    {
                        MAN_TYPE.MAN_UDP
                    });
                case EVENT_TYPE.EVT_MSG_POPUP:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_IDX_INFO
                                                });

                case EVENT_TYPE.EVT_CHANGE_MEDIA_GATEWAY:
                case EVENT_TYPE.CHANGE_MEDIAGATEWAY:     // DataMan's name of the SM's notice
                    return Evt_ChangeMediaGateway(EvtObj);
                case EVENT_TYPE.ACTION:                  // DataMan's ActionMessage of the SM
                    return Evt_Action(EvtObj);
                case EVENT_TYPE.UPDATE_OBJECT:
                    // A unit the SM changed, as DataMan read it again, replaces the one the data
                    // center (the media manager's) holds; a changed media gateway's address goes to
                    // the media manager's session; the view managers hear of it.
                    foreach (BaseObj obj in EvtObj.m_lstData)
                    {
                        // Both type tests run on each object, and the gateway request is sent
                        // before the event is broadcast at the end.
                        if (obj is BaseUnit)
                            m_DataCenter.UpdateChannel((BaseUnit)obj);
                        if (obj is CommonLib.Channels.MediaGateway)
                        {
                            // One request per gateway, each with its own sequence ID, so a list
                            // with several gateways sends several requests to the media manager.
                            RequestObj GatewayReq = new RequestObj(REQ_TYPE.UPDATE_OBJECT, SUB_REQ_TYPE.MG_ALL);
                            GatewayReq.m_lstData.Add(obj);
                            GatewayReq.m_nSeqID = GetNextSeqID();
                            RequestEx(ref GatewayReq, MAN_TYPE.MAN_MEDIA);
                        }
                    }
                    return OnEventEx(EvtObj);
                case EVENT_TYPE.EVT_UPDATE_DEVICEACC:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_CS
                                                });
                case EVENT_TYPE.EVT_REFRESH_LAYOUT_BUTTON:
                    // Passes an explicit null target list, unlike the default case, which calls
                    // OnEventEx with the event alone.
                    return OnEventEx(EvtObj, null);
                case EVENT_TYPE.EVT_EVENTTABLE:
                    return Evt_EventTable(EvtObj);
                case EVENT_TYPE.EVT_CHANGE_FOCUS_OUT:
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                            {
                                                MAN_TYPE.MAN_CAMERA
                                            });
                case EVENT_TYPE.EVT_STATEMENT:
                    {
                        return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_UDP
                                                });
                    }
                case EVENT_TYPE.EVT_VMD_LOGIN:
                    if (CommUtil.GetModelType() == MODEL_TYPE.BRM_CLIENT)
                    {
                        ReqPacket loginRequest = new ReqPacket(REQ_TYPE.REQ_VMD_LOGIN);
                        // The login info is taken from the first data item, and the session ID is
                        // copied so that the SVM manager's reply can be tied to the same session.
                        VmdLogInInfo loginInfo = (VmdLogInInfo)EvtObj.m_lstData[0];
                        loginRequest.m_lstData.Add(loginInfo);
                        loginRequest.m_nSessID = EvtObj.m_nSessID;
                        return RequestEx(ref loginRequest, MAN_TYPE.MAN_SVM);
                    }
                    // Models other than the BRM client ignore VMD login events and return 0.
                    return 0;
                case EVENT_TYPE.EVT_UPDATE_MOUSETICK:
                    // Callback m_deleUpdateMousetick runs before the mouse tick is broadcast. It is not null-checked,
                    // unlike m_deleClose above.
                    m_deleUpdateMousetick.Invoke();
                    return OnEventEx(EvtObj, new List<MAN_TYPE>
                                                {
                                                    MAN_TYPE.MAN_CAMERA,
                                                    MAN_TYPE.MAN_DEVICE,
                                                    MAN_TYPE.MAN_EVENT
                                                });
                default:
                    // Events not listed go through the one-argument OnEventEx.
                    return OnEventEx(EvtObj);
            }
        }
        public override int OnMedia(MediaObj MedObj)
        {
            // Media frames are not routed through the managers; they all go to the media provider.
            return m_MedProvider.OnMedia(MedObj);
        }
        /// <summary>
        /// Returns -1 when no input is registered for the destination; otherwise it returns
        /// whatever that manager's Request returns.
        /// </summary>
        public override int RequestEx(ref ReqPacket ReqObj, MAN_TYPE nDestManType)
        {
            IManInput InputMan = null;

            // MAN_NONE on the stack means no manager has pushed itself yet, so only the first hop
            // of a request chain is logged.
            if (ReqObj.PeekLastManType() == MAN_TYPE.MAN_NONE)
                DisplayRequestLog(ReqObj);

            InputMan = GetInput(nDestManType);
            if (InputMan == null)
            {
                return -1;
            }

            // The push happens after the lookup succeeds, so a failed send leaves the requestor
            // stack as it was.
            ReqObj.PushRequestor(m_nManType);

            // The packet is passed by ref, so the destination may replace or change the caller's
            // packet.
            return InputMan.Request(ref ReqObj);
        }

        /// <summary>
        /// Return codes: 1 when the requestor stack is empty, -1 when the popped manager has no
        /// sink or an exception is thrown, and otherwise the sink's result.
        /// </summary>
        public override int OnResponseEx(ReqPacket ResObj)
        {
            MAN_TYPE enumRequestor = MAN_TYPE.MAN_NONE;
            int nRet = 0;

            try
            {
                // Popping reverses the push made in RequestEx, so each response goes back to the
                // manager that sent the request one hop earlier.
                if (ResObj.PopRequestor(ref enumRequestor) < 0)
                    return 1;

                IManInputSink InputSinkMan = GetInputSink(enumRequestor);
                if (InputSinkMan == null)
                {
                    return -1;
                }

                // The response is logged only once a sink exists, and it names the manager it is
                // returned to.
                DisplayResponseLog(ResObj, enumRequestor);

                nRet = InputSinkMan.OnResponse(ResObj);
            }
            catch (Exception ex)
            {

                // Exceptions, including ones raised inside the sink, are written to Trace with the
                // command and are not rethrown.
                System.Diagnostics.Trace.WriteLine(String.Format("[EXCEPTION] SystemMan.OnResponseEx({0}) : {1}" , ResObj.m_nCommand, ex.Message));
                return -1;
            }

            return nRet;
        }

        /// <summary>
        /// Async completion callback; it takes back the request object that was given as the async
        /// state.
        /// </summary>
        void AC_OnResponse(IAsyncResult ar)
        {
            RequestObj ResObj = (RequestObj)ar.AsyncState;
        }
    }
}
