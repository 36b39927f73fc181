/*
 * Handles two kinds of traffic for the system manager: requests to show or hide viewer windows,
 * and device-connection requests, responses and events. Req_ShowViewer either brings an existing
 * manager form to the front or creates one after memory and viewer-count checks. On hide it closes
 * the form, and when the last main view is closed it asks whether to exit. The device handlers
 * keep the channel cache in m_DataCenter current by copying fields from incoming units onto the
 * cached units, mostly inside Lock/UnLock. They then forward the request, answer with the cached
 * objects, update camera media status through m_MedProvider, and broadcast an event to the other
 * managers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;
using System.Drawing;
using System.Threading;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.Channels.Entities;
using Log = CommonLib.Control.Log;
using CommonMessageForms;

namespace DllSystemMan
{
    public partial class SystemMan : BaseFormMan
    {
        #region Process Request Functions

        /// <summary>
        /// The ShowViewer in the first data slot drives everything here, and m_bShow picks the show
        /// or hide branch. The method returns the OnResponse result, 0 on some early exits, or
        /// (int)RES_CODE.UNKNOWN when an exception is caught.
        /// </summary>
        private int Req_ShowViewer(RequestObj ReqObj)
        {
            int nRetValue = 0;

            // This cast sits outside the try, so an empty list or a non-ShowViewer item throws
            // straight to the caller and is not traced by the catch below.
            ShowViewer pShowViewer = (ShowViewer)ReqObj.m_lstData[0];
            IManInputSink pInputSink = null;

            try
            {
                if (pShowViewer.m_bShow == true)
                {
                    switch (pShowViewer.m_nManType)
                    {
                        // These are the main view types. If an input sink already exists for the
                        // type, a second form is not created; the existing form is restored if
                        // minimized, activated, and the request is answered with
                        // ALREADY_EXIST_WND.
                        case MAN_TYPE.MG_CONTROL:
                        case MAN_TYPE.MG_MONITORING:
                        case MAN_TYPE.MG_PLAYBACK:
                        case MAN_TYPE.MG_EVENT_MONITORING:
                        case MAN_TYPE.MG_EVENT_PLAYBACK:
                        case MAN_TYPE.MG_DECODER:
                            if ((pInputSink = GetInputSink(pShowViewer.m_nManType)) != null) // Not Null
                            {
                                BaseFormMan pFormMan = pInputSink.DestMan as BaseFormMan;

                                if (pFormMan != null)
                                {
                                    if (pFormMan.WindowState == FormWindowState.Minimized)
                                    {
                                        pFormMan.WindowState = FormWindowState.Normal;
                                    }

                                    pFormMan.Activate();

                                    ReqObj.m_nResCode = RES_CODE.ALREADY_EXIST_WND;
                                    // Returning here skips the SLAVE_STATUS event below, so that
                                    // event is sent only after a new form is created, or when a
                                    // sink exists but its DestMan is not a BaseFormMan.
                                    return OnResponse(ReqObj);
                                }
                            }
                            else // null
                            {
                                // Collecting first means unreachable objects are reclaimed before
                                // CheckMemory runs.
                                GC.Collect();

                                // The viewer check is passed the count after this viewer is added;
                                // with two open it checks 3. On failure the method returns 0
                                // without calling OnResponse here.
                                if (CheckMemory(ReqObj) == false ||
                                    CheckViewerCnt(m_nCurMultiMonCnt + 1) == false) return 0;

                                // New main views always open at screen origin (0,0).
                                CreateFormMan(pShowViewer.m_nManType, new Point(0, 0));

                                nRetValue = OnResponse(ReqObj);
                            }

                            // The event carries the same ShowViewer and is sent only to MG_MVIEWER
                            // and MG_EVENTCONTROLLER.
                            EventObj pEvtObj1 = new EventObj(EVENT_TYPE.SLAVE_STATUS);
                            pEvtObj1.m_lstData.Add(pShowViewer);

                            OnEventEx(pEvtObj1, new List<MAN_TYPE>() { MAN_TYPE.MG_MVIEWER, MAN_TYPE.MG_EVENTCONTROLLER });
                            break;

                        // These secondary windows have no early return, so OnResponse below runs
                        // whether the window existed or was created.
                        case MAN_TYPE.MG_NVIEWER:
                        case MAN_TYPE.MG_REVIEWER:
                        case MAN_TYPE.MG_CONTROLLER:
                            if ((pInputSink = GetInputSink(pShowViewer.m_nManType)) != null)
                            {
                                BaseFormMan pFormMan = pInputSink.DestMan as BaseFormMan;

                                // An existing controller is not activated as a window; it receives
                                // the ShowViewer as a SLAVE_STATUS event addressed only to itself.
                                if (pShowViewer.m_nManType == MAN_TYPE.MG_CONTROLLER)
                                {
                                    EventObj pEvtObj2 = new EventObj(EVENT_TYPE.SLAVE_STATUS);
                                    pEvtObj2.m_lstData.Add(pShowViewer);

                                    OnEventEx(pEvtObj2, new List<MAN_TYPE>() { MAN_TYPE.MG_CONTROLLER });
                                }
                                else if (pFormMan != null)
                                {
                                    if (pFormMan.WindowState == FormWindowState.Minimized)
                                    {
                                        pFormMan.WindowState = FormWindowState.Normal;
                                    }

                                    pFormMan.Activate();
                                }

                                ReqObj.m_nResCode = RES_CODE.ALREADY_EXIST_WND;
                            }
                            else
                            {
                                // The new window is placed relative to the form of the manager
                                // type given by ReqObj.PeekLastManType(), at its centre. For
                                // example, a form at (100,50) sized 800x600 gives (500,350). If
                                // that manager is not a BaseFormMan, the window opens at (0,0).
                                IManInputSink InputSink = GetInputSink(ReqObj.PeekLastManType());

                                BaseFormMan FormMan = InputSink.DestMan as BaseFormMan;

                                Point ptNewLocation = new Point(0, 0);

                                if (FormMan != null)
                                {
                                    ptNewLocation = FormMan.Location;
                                    ptNewLocation.Offset(FormMan.Width / 2, FormMan.Height / 2);
                                }

                                CreateFormMan(pShowViewer.m_nManType, ptNewLocation);

                                // Only the NViewer type writes a log entry, both here on creation
                                // and again when it is hidden.
                                if (pShowViewer.m_nManType == MAN_TYPE.MG_NVIEWER)
                                {
                                    InsertLog(ReqObj);
                                }
                            }

                            nRetValue = OnResponse(ReqObj);
                            break;

                        // The search manager is never created here; without a sink the answer is
                        // INVALID_MAN. An existing form is centred on the requester, assuming a
                        // 1024x768 size. A 1920x1080 requester at (0,0) gives (960-512, 540-384) =
                        // (448,156).
                        case MAN_TYPE.MG_MASTERSEARCHMAN:
                            if ((pInputSink = GetInputSink(pShowViewer.m_nManType)) != null)
                            {
                                BaseFormMan FormMan = pInputSink.DestMan as BaseFormMan;

                                if (FormMan != null)
                                {
                                    IManInputSink InputSink = GetInputSink(ReqObj.PeekLastManType());

                                    BaseFormMan  pRootMan = InputSink.DestMan as BaseFormMan;

                                    if (pRootMan != null)
                                    {
                                        Point ptNewLocation = pRootMan.Location;
                                        ptNewLocation.Offset(pRootMan.Width / 2 - 512, pRootMan.Height / 2 - 384); // SearchMan size ( 1024 x 768)

                                        FormMan.Location = ptNewLocation;
                                    }
                                }

                                // SearchMan에게 Main Window를 Disable 시키도록 한다.
                                EventObj pEvtObj2 = new EventObj(EVENT_TYPE.SLAVE_STATUS);
                                // The same ShowViewer is sent as a SLAVE_STATUS event to
                                // MG_MASTERSEARCHMAN only.
                                pEvtObj2.m_lstData.Add(pShowViewer);

                                OnEventEx(pEvtObj2, new List<MAN_TYPE>() { MAN_TYPE.MG_MASTERSEARCHMAN });
                            }
                            else
                            {
                                ReqObj.m_nResCode = RES_CODE.INVALID_MAN;
                            }

                            nRetValue = OnResponse(ReqObj);
                            break;
                    }
                }
                else // Hide Viewer
                {
                    // Hiding needs an existing sink; a type with none is answered with INVALID_MAN
                    // and nothing else runs.
                    if ((pInputSink = GetInputSink(pShowViewer.m_nManType)) == null)
                    {
                        ReqObj.m_nResCode = RES_CODE.INVALID_MAN;
                        nRetValue = OnResponse(ReqObj);

                        return nRetValue;
                    }

                    switch (pShowViewer.m_nManType)
                    {
                        case MAN_TYPE.MG_CONTROL:
                        case MAN_TYPE.MG_MONITORING:
                        case MAN_TYPE.MG_PLAYBACK:
                        case MAN_TYPE.MG_EVENT_MONITORING:
                        case MAN_TYPE.MG_EVENT_PLAYBACK:
                        case MAN_TYPE.MG_DECODER:
                            // This path applies when the service is not already stopped (STT_ST)
                            // and GetViewManCount() reports a single view, taken here as the one
                            // being hidden. The user must confirm before anything closes. The
                            // dialog opens on the target form's screen, or on the primary screen
                            // when there is no form.
                            if (m_nStatus != SERVICE_STATUS.STT_ST && GetViewManCount() == 1)
                            {
                                BaseFormMan pTargetForm = pInputSink.DestMan as BaseFormMan;
                                Screen screen = (pTargetForm != null) ? Screen.FromControl(pTargetForm) : Screen.PrimaryScreen;

                                TwoBtnForm form = new TwoBtnForm("Exit Program", MSG_IMAGE_TYPE.MI_EXCLAMATION, MSG_FORM_TYPE.MF_YESNO, screen);
                                if (pShowViewer.m_nManType == MAN_TYPE.MG_DECODER)
                                {
                                    form.MessageText = Language.GetInstance().GetText("IDS_CMS_EXIT_PROGRAM");
                                }
                                else
                                {
                                    form.MessageText = Language.GetInstance().GetText("IDS_CMS_EXIT_CONSOLE");
                                }

                                // A confirmation is read as DialogResult.OK; any other result
                                // takes the CANCEL branch.
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    // A SERVICE_STOP request with a fresh sequence id goes to
                                    // MG_TRANSACTION only when the status was STT_RN. The status
                                    // is set to STT_ST before that request and again afterwards,
                                    // so every confirmed path ends stopped.
                                    if (m_nStatus == SERVICE_STATUS.STT_RN)
                                    {
                                        m_nStatus = SERVICE_STATUS.STT_ST; // System Man은 Stop 상태가 된다.

                                        RequestObj pStopReqObj = new RequestObj(REQ_TYPE.SERVICE_STOP);
                                        pStopReqObj.m_nSeqID = GetNextSeqID();

                                        RequestEx(ref pStopReqObj, MAN_TYPE.MG_TRANSACTION);
                                    }

                                    m_nStatus = SERVICE_STATUS.STT_ST; // System Man은 Stop 상태가 된다.

                                    // The order here is: respond, stop the target form's service,
                                    // reset the multi-monitor count, remove the sink, then call
                                    // m_deleClose last. The form is not closed directly on this
                                    // path.
                                    nRetValue = OnResponse(ReqObj);

                                    if (pTargetForm != null) pTargetForm.StopService();
                                    m_nCurMultiMonCnt = 0;

                                    DeleteInputSink(pShowViewer.m_nManType);

                                    m_deleClose();
                                }
                                else
                                {
                                    ReqObj.m_nResCode = RES_CODE.CANCEL;
                                    nRetValue = OnResponse(ReqObj);
                                }

                                // Both the confirmed and cancelled paths return 0, not nRetValue.
                                return 0;
                            }

                            // The request is answered before the view is deleted. After deletion,
                            // if neither a monitoring nor a playback sink is left, the event
                            // controller gets EVENTCONTROLLER_CHANGE_E.
                            nRetValue = OnResponse(ReqObj);

                            DeleteViewMan(pShowViewer.m_nManType);
                            if (GetInputSink(MAN_TYPE.MG_MONITORING) == null &&
                                GetInputSink(MAN_TYPE.MG_PLAYBACK) == null)
                            {
                                EventObj pEvtObj1 = new EventObj(EVENT_TYPE.EVENTCONTROLLER_EVENT, SUB_EVENT_TYPE.EVENTCONTROLLER_CHANGE_E);
                                OnEventEx(pEvtObj1, new List<MAN_TYPE>() { MAN_TYPE.MG_EVENTCONTROLLER });
                            }
                            break;

                        case MAN_TYPE.MG_NVIEWER:
                        case MAN_TYPE.MG_REVIEWER:
                        case MAN_TYPE.MG_CONTROLLER:
                            // Secondary windows close without confirmation: respond, delete, and
                            // log for NViewer only.
                            nRetValue = OnResponse(ReqObj);

                            DeleteViewMan(pShowViewer.m_nManType);

                            if (pShowViewer.m_nManType == MAN_TYPE.MG_NVIEWER)
                            {
                                InsertLog(ReqObj);
                            }
                            break;
                    }

                }
            }
            catch (Exception e)
            {
                // The trace records the command and the message. No response is sent on this path;
                // the error code is returned directly.
                Trace.WriteLine(string.Format("[EXCEPTION] SystemMan.Req_ShowViewer (CMD:{0}) : {1}",
                                ReqObj.m_nCommand, e.Message));

                return (int)RES_CODE.UNKNOWN;
            }
            finally
            {
                // This runs on every exit from the try, including the early returns after
                // ALREADY_EXIST_WND, INVALID_MAN and the exit dialog.
                GC.Collect();
            }

            return nRetValue;
        }

        /// <summary>
        /// Does nothing when no sink is registered. The form reference is taken before
        /// DeleteInputSink removes the sink. StopService then runs before Close, and only when
        /// DestMan is a BaseFormMan.
        /// </summary>
        private void DeleteViewMan(MAN_TYPE nManType)
        {
            IManInputSink pInputSink = GetInputSink(nManType);

            if (pInputSink == null) return;

            BaseFormMan pFormMan = pInputSink.DestMan as BaseFormMan;

            DeleteInputSink(nManType);

            if (pFormMan != null)
            {
                pFormMan.StopService();
                pFormMan.Close();
            }
        }

        private int Evt_InitSystem(EventObj EvtObj)
        {
            return 0;
        }
        #endregion

        #region Process Evt Notify

        /// <summary>
        /// The first data item must be a BaseUnit, otherwise INVALID_PARAM; an empty list throws
        /// here. GET and SEARCH commands go to MG_VSCONTAINER unchanged. The two authority commands
        /// first update the cached channel, and any other command yields INVALID_COMMAND.
        /// </summary>
        private int Req_DeviceConnect(RequestObj ReqObj)
        {
            BaseUnit pChannel = ReqObj.m_lstData[0] as BaseUnit;
            if (pChannel == null) return (int)RES_CODE.INVALID_PARAM;

            if (ReqObj.m_nCommand == REQ_TYPE.DEVICE_GET || ReqObj.m_nCommand == REQ_TYPE.DEVICE_SEARCH)
            {
                return RequestEx(ref ReqObj, MAN_TYPE.MG_VSCONTAINER);
            }

            if (ReqObj.m_nCommand == REQ_TYPE.DEVICE_AUTHORITY_CHANGE || ReqObj.m_nCommand == REQ_TYPE.DEVICE_AUTHORITY_SEARCH)
            {
                // If the channel is no longer cached, the method returns 0 and the request is not
                // forwarded. Only Recorder and Camera units have fields copied and UpdateChannel
                // called; other unit types are forwarded with the cache untouched.
                BaseUnit pChannelOld = m_DataCenter.GetChannel(pChannel.Uuid);
                if (pChannelOld == null) return 0; // 없어졌네 

                // 채널정보 변경
                if (pChannel is Recorder)
                {
                    (pChannelOld as Recorder).NetInfo = (pChannel as Recorder).NetInfo.Copy();
                    // Besides Disable, a recorder gets only a copy of NetInfo made through Copy(),
                    // so the cache does not hold the incoming object.
                    pChannelOld.Disable = pChannel.Disable;
                    m_DataCenter.UpdateChannel(pChannelOld);
                }
                else if (pChannel is Camera)
                {
                    (pChannelOld as Camera).ChannelSubType = (pChannel as Camera).ChannelSubType;
                    (pChannelOld as Camera).m_lstProfile = new System.Collections.Generic.Dictionary<PROFILE_TYPE, ushort>((pChannel as Camera).m_lstProfile);
                    (pChannelOld as Camera).m_fAngle = (pChannel as Camera).m_fAngle;
                    (pChannelOld as Camera).m_nInstType = (pChannel as Camera).m_nInstType;
                    (pChannelOld as Camera).m_nPtclType = (pChannel as Camera).m_nPtclType;
                    (pChannelOld as Camera).m_nLensType = (pChannel as Camera).m_nLensType;
                    (pChannelOld as Camera).m_bVideoOn = (pChannel as Camera).m_bVideoOn;
                    (pChannelOld as Camera).m_bAudioOn = (pChannel as Camera).m_bAudioOn;
                    (pChannelOld as Camera).m_bCovert = (pChannel as Camera).m_bCovert;
                    (pChannelOld as Camera).m_strShortCut = (pChannel as Camera).m_strShortCut;
                    (pChannelOld as Camera).NetInfo = (pChannel as Camera).NetInfo.Copy();
                    // The camera branch builds a new profile dictionary and a NetInfo copy, so the
                    // cached camera shares neither with the incoming one.
                    pChannelOld.Disable = pChannel.Disable;

                    // This check is nested inside the Camera branch, so the panorama frame rate
                    // and profile type are copied only for units that are also Camera.
                    if (pChannel is PanoramaCamera)
                    {
                        (pChannelOld as PanoramaCamera).m_nFrameRate = (pChannel as PanoramaCamera).m_nFrameRate;
                        (pChannelOld as PanoramaCamera).m_nProfileType = (pChannel as PanoramaCamera).m_nProfileType;
                    }

                    // The cache is updated before forwarding, so MG_VSCONTAINER and later readers
                    // see the new authority settings.
                    m_DataCenter.UpdateChannel(pChannelOld);
                }

                return RequestEx(ref ReqObj, MAN_TYPE.MG_VSCONTAINER);
            }

            return (int)RES_CODE.INVALID_COMMAND;
        }

        /// <summary>
        /// There are two paths. The bulk REC_ALL/CAM_ALL device-get results add new units and
        /// entities to the cache. All other responses update the status and details of units
        /// already cached. The last manager type in the route is captured first and passed to
        /// NotifyEventWithoutOwner.
        /// </summary>
        private int Res_DeviceConnect(RequestObj ResObj)
        {
            int nRetValue = 0;
            MAN_TYPE pTransferer = ResObj.PeekLastManType();

            // DEVICE_GET
            if (ResObj.m_nCommand == REQ_TYPE.DEVICE_GET &&
                (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_REC_ALL || ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_CAM_ALL))
            {
                // On success the cache is filled under Lock. UnLock comes before OnResponseEx, so
                // the response is dispatched with the data center unlocked. On failure only the
                // response is forwarded and no event is raised.
                if (ResObj.m_nResCode == RES_CODE.NONE)
                {
                    // GW,REC,CAM
                    m_DataCenter.Lock();

                    // The response list itself is replaced, so OnResponseEx and the event below
                    // see only BaseUnit and BaseEntity items.
                    ResObj.m_lstData = ResObj.m_lstData.FindAll(delegate(BaseObj obj)
                    {
                        return (obj is BaseUnit) || (obj is BaseEntity);
                    });

                    // CAM,REC, GW
                    foreach (BaseObj item in ResObj.m_lstData)
                    {
                        if (item is BaseUnit)
                        {
                            BaseUnit pChannel = (BaseUnit)item;
                            m_DataCenter.AddChannel(ref pChannel);
                        }
                        else if (item is BaseEntity)
                        {
                            BaseEntity Entity = (BaseEntity)item;
                            m_DataCenter.AddEntity(ref Entity);
                        }
                    }

                    m_DataCenter.UnLock();

                    nRetValue = OnResponseEx(ResObj);

                    // Noti
                    EventObj pEvt = null;

                    // The REC_ALL result is announced as DEVICE_GET_GW_REC_E; the CAM_ALL result
                    // is announced as DEVICE_GET_COMPOSITE_SUB_E.
                    if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_REC_ALL)
                    {
                        pEvt = new EventObj(EVENT_TYPE.DEVICE_GET_EVENT, SUB_EVENT_TYPE.DEVICE_GET_GW_REC_E);
                    }
                    else
                    {
                        pEvt = new EventObj(EVENT_TYPE.DEVICE_GET_EVENT, SUB_EVENT_TYPE.DEVICE_GET_COMPOSITE_SUB_E);
                    }

                    // Takes the Uuid of the first BaseUnit left after filtering, if there is one.
                    BaseUnit pFirstUnit = ResObj.m_lstData.Find(delegate(BaseObj obj) { return obj is BaseUnit; }) as BaseUnit;
                    if (pFirstUnit != null) pEvt.m_Uuid = pFirstUnit.Uuid;

                    foreach (BaseObj pObj in ResObj.m_lstData)
                    {
                        // Only BaseChannel items that the data center now returns for their Uuid
                        // go into the event. The incoming object is added, not the cached one.
                        if (pObj is BaseChannel)
                        {
                            BaseUnit pChannel = (BaseUnit)pObj;
                            BaseUnit pChannelTest = m_DataCenter.GetChannel(pChannel.Uuid);

                            if (pChannelTest != null)
                            {
                                pEvt.m_lstData.Add(pChannel);
                            }
                        }
                    }

                    NotifyEventWithoutOwner(pEvt, pTransferer);
                }
                else
                {
                    nRetValue = OnResponseEx(ResObj);
                }
            }
            else
            {
                // Units missing from the cache, or cached under a different concrete type, are
                // dropped. The response list is emptied and refilled with the cached instances, so
                // downstream handlers receive the cache objects. bChanged becomes true if any
                // unit's Status differs from its cached value.
                bool bChanged = false;

                m_DataCenter.Lock();

                List<BaseObj> lstData = ResObj.m_lstData.FindAll(delegate(BaseObj obj) { return obj is BaseUnit; });
                ResObj.m_lstData.Clear();

                foreach (BaseObj obj in lstData)
                {
                    BaseUnit pChannel = (BaseUnit)obj;
                    BaseUnit pRealChannel = m_DataCenter.GetChannel(pChannel.Uuid);
                    if (pRealChannel == null || pChannel.GetType() != pRealChannel.GetType()) continue; // 없어졌네 

                    if (pRealChannel.Status != pChannel.Status) bChanged = true;
                    pRealChannel.Status = pChannel.Status;

                    // Only Status is always copied. The other details are copied only when the
                    // incoming Status has the ES_READY bit set, in any combination with other
                    // flags, or when the response code is ACCESS_DENIED. Sensor and Epos camera
                    // lists are replaced wholesale: Clear, then AddRange.
                    if ((pChannel.Status & ENTITY_STATUS.ES_READY) == ENTITY_STATUS.ES_READY ||
                        (int)ResObj.m_nResCode == (int)RES_CODE.ACCESS_DENIED)
                    {
                        pRealChannel.Capability = pChannel.Capability;
                        pRealChannel.PeerAddress = pChannel.PeerAddress;
                        pRealChannel.Name2 = pChannel.Name2;

                        if (pChannel is MediaGateway)
                        {
                            (pRealChannel as MediaGateway).m_bTranscoderLicense = (pChannel as MediaGateway).m_bTranscoderLicense;
                        }
                        else if (pChannel is Recorder)
                        {
                            (pRealChannel as Recorder).UserAuthorityKey = (pChannel as Recorder).UserAuthorityKey;
                            (pRealChannel as Recorder).SetupURI = (pChannel as Recorder).SetupURI;

                            // NetInfo is copied only for the matching bulk subcommands. Recorders
                            // need REC_ALL or GW_REC_ALL; cameras need CAM_ALL or REC_CAM_ALL.
                            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_REC_ALL ||
                                ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_GW_REC_ALL)
                            {
                                (pRealChannel as Recorder).NetInfo = (pChannel as Recorder).NetInfo.Copy();
                            }

                            pRealChannel.Disable = pChannel.Disable;
                        }
                        else if (pChannel is Camera)
                        {
                            (pRealChannel as Camera).m_nPtzCap = (pChannel as Camera).m_nPtzCap;

                            if (ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_CAM_ALL ||
                                ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_DEVICE_GET_REC_CAM_ALL)
                            {
                                (pRealChannel as Camera).NetInfo = (pChannel as Camera).NetInfo.Copy();
                            }

                            (pRealChannel as Camera).SetupURI = (pChannel as Camera).SetupURI;
                            pRealChannel.Disable = pChannel.Disable;
                        }
                        else if (pChannel is Sensor)
                        {
                            (pRealChannel as Sensor).m_lstCameraGuid.Clear();
                            (pRealChannel as Sensor).m_lstCameraGuid.AddRange((pChannel as Sensor).m_lstCameraGuid);
                        }
                        else if (pChannel is Relay)
                        {
                        }
                        else if (pChannel is Epos)
                        {
                            (pRealChannel as Epos).m_lstCameraGuid.Clear();
                            (pRealChannel as Epos).m_lstCameraGuid.AddRange((pChannel as Epos).m_lstCameraGuid);
                        }
                    }

                    // Every surviving unit is written back, even when only its Status changed.
                    m_DataCenter.UpdateChannel(pRealChannel);
                    ResObj.m_lstData.Add(pRealChannel);
                }

                m_DataCenter.UnLock();


                // Recorder정보 Status최신화 Camera에도 Set
                if (bChanged && ResObj.m_lstData.Count == 1 && ResObj.m_lstData[0].GetType() == typeof(Recorder))
                {
                    // This runs only when exactly one unit came back, its runtime type is exactly
                    // Recorder (subclasses excluded), and a status changed. Each sub channel then
                    // takes the recorder's Status and is appended. A recorder with 4 cameras grows
                    // the list from 1 to 5, with the recorder still at index 0.
                    m_DataCenter.Lock();

                    List<BaseUnit> lstCam = new List<BaseUnit>();
                    BaseUnit pChannelTest = (BaseUnit)ResObj.m_lstData[0];
                    m_DataCenter.GetSubChannels(pChannelTest.Uuid, ref lstCam);
                    for (int i = 0; i < lstCam.Count; i++)
                    {
                        BaseUnit pCam = lstCam[i];
                        pCam.Status = pChannelTest.Status;
                        ResObj.m_lstData.Add(pCam);
                    }
                    m_DataCenter.UnLock();
                }

                // The response goes out after the sub channels are appended, so it already
                // includes them.
                nRetValue = OnResponseEx(ResObj);

                // Note! : Slow Video & Access Denied 사용하기 때문에, UpdateMediaChannel 해야 함.
                List<BaseObj> lstMediaData = ResObj.m_lstData.FindAll(delegate(BaseObj obj) { return obj is Camera; });

                // Status를 Ready로 초기화
                if (ResObj.m_nResCode == RES_CODE.NONE)
                {
                    // Every Camera in the response, including appended sub channels, is marked
                    // CAMERA_READY on success and CAMERA_BUSY on any other result code.
                    m_MedProvider.ChangeMediaStatus(lstMediaData, EVENT_TYPE.CAMERA_READY);
                }
                else
                {
                    m_MedProvider.ChangeMediaStatus(lstMediaData, EVENT_TYPE.CAMERA_BUSY);

                    // After a failed response whose first item is exactly a Recorder, the
                    // recorder's AuthAgent is looked up. A positive Authority triggers
                    // Req_SearchAuthority with a MAN_SHOW_MANAGER/SREQ_NEW request carrying the
                    // recorder's Uuid and ParentUuid.
                    if (ResObj.m_lstData.Count > 0 && ResObj.m_lstData[0].GetType() == typeof(Recorder))
                    {
                        Recorder pRecorder = (Recorder)ResObj.m_lstData[0];

                        // QC+ : Search Authority Man
                        AuthAgent agent = m_AuthStatus.GetAuthAgent(pRecorder.Uuid);

                        if (agent != null && agent.Authority > 0)
                        {
                            RequestObj req = new RequestObj(REQ_TYPE.MAN_SHOW_MANAGER, SUB_REQ_TYPE.SREQ_NEW);
                            SearchAuthority pAuth = new SearchAuthority();

                            pAuth.Uuid = pRecorder.Uuid;
                            pAuth.ParentUuid = pRecorder.ParentUuid;
                            req.m_lstData.Add(pAuth);
                            Req_SearchAuthority(ref req);
                        }
                    }
                }

                // Notify Event
                EventObj pEvt = new EventObj((ResObj.m_nResCode == RES_CODE.NONE) ? EVENT_TYPE.DEVICE_EVENT : EVENT_TYPE.DEVICE_FAIL_EVENT);
                // A successful response raises DEVICE_EVENT with subcommand DEVICE_GET_GW_REC_E. A
                // failure raises DEVICE_FAIL_EVENT and sets no subcommand here. The event carries
                // every item in the response, appended cameras included.
                if (pEvt.m_nCommand == EVENT_TYPE.DEVICE_EVENT) pEvt.m_nSubCommand = SUB_EVENT_TYPE.DEVICE_GET_GW_REC_E;
                // Takes the Uuid of the first unit that survived, if any unit survived.
                if (ResObj.m_lstData.Count > 0) pEvt.m_Uuid = (ResObj.m_lstData[0] as BaseUnit).Uuid;
                pEvt.m_lstData.AddRange(ResObj.m_lstData);

                NotifyEventWithoutOwner(pEvt, pTransferer);
            }

            return nRetValue;
        }

        /// <summary>
        /// An event whose first item is a Log goes only to MG_EVENT_MONITORING. A non-empty unit
        /// list is merged into the cache. An empty list with DEVICE_DEL_REC or DEVICE_DEL_GW is
        /// filled from the cache. Every other case ends with OnEventEx(EvtObj) without a target
        /// list.
        /// </summary>
        private int Evt_DeviceConnect(EventObj EvtObj)
        {
            if (EvtObj.m_lstData.Count > 0 && EvtObj.m_lstData[0].GetType() == typeof(Log))
            {
                return OnEventEx(EvtObj, new List<MAN_TYPE>() { MAN_TYPE.MG_EVENT_MONITORING });
            }

            if (EvtObj.m_lstData.Count > 0) // BaseChannel Notify
            {
                List<BaseObj> lstData = EvtObj.m_lstData.FindAll(delegate(BaseObj obj) { return obj is BaseUnit; });
                EvtObj.m_lstData.Clear();

                foreach (BaseUnit pChannel in lstData)
                {
                    // A unit with an empty Guid cannot be matched in the cache, so it is traced
                    // and dropped.
                    if (pChannel.Uuid == Guid.Empty)
                    {
                        Trace.WriteLine("[EXCEPTION] Evt_DeviceConnect : m_nUID = 0 ");
                        continue;
                    }

                    BaseUnit pRealChannel = m_DataCenter.GetChannel(pChannel.Uuid);
                    if (pRealChannel == null || pChannel.GetType() != pRealChannel.GetType()) continue; // 없어졌네 

                    // Unlike the response path, Status, Disable, Capability, PeerAddress and Name2
                    // are copied no matter which status flags are set, and NetInfo is never
                    // copied. Disable is assigned again for recorders and cameras with the same
                    // value.
                    pRealChannel.Status = pChannel.Status;
                    pRealChannel.Disable = pChannel.Disable;

                    if (pChannel is MediaGateway)
                    {
                        (pRealChannel as MediaGateway).m_bTranscoderLicense = (pChannel as MediaGateway).m_bTranscoderLicense;
                    }
                    else if (pChannel is Recorder)
                    {
                        (pRealChannel as Recorder).UserAuthorityKey = (pChannel as Recorder).UserAuthorityKey;
                        (pRealChannel as Recorder).SetupURI = (pChannel as Recorder).SetupURI;
                    }

                    pRealChannel.Capability = pChannel.Capability;
                    pRealChannel.PeerAddress = pChannel.PeerAddress;
                    pRealChannel.Name2 = pChannel.Name2;

                    if (pChannel is Recorder)
                    {
                        pRealChannel.Disable = pChannel.Disable;
                    }
                    else if (pChannel is Camera)
                    {
                        pRealChannel.Disable = pChannel.Disable; // QC+ 자동Logon Merge. 
                        (pRealChannel as Camera).m_nPtzCap = (pChannel as Camera).m_nPtzCap;
                        (pRealChannel as Camera).SetupURI = (pChannel as Camera).SetupURI;
                    }
                    else if (pChannel is Sensor)
                    {
                        (pRealChannel as Sensor).m_lstCameraGuid.Clear();
                        (pRealChannel as Sensor).m_lstCameraGuid.AddRange((pChannel as Sensor).m_lstCameraGuid);
                    }
                    else if (pChannel is Relay)
                    {
                    }
                    else if (pChannel is Epos)
                    {
                        (pRealChannel as Epos).m_lstCameraGuid.Clear();
                        (pRealChannel as Epos).m_lstCameraGuid.AddRange((pChannel as Epos).m_lstCameraGuid);
                    }

                    m_DataCenter.UpdateChannel(pRealChannel);
                    // The event list is rebuilt from the cached instances, so listeners receive
                    // cache objects rather than the pushed copies.
                    EvtObj.m_lstData.Add(pRealChannel);
                };

                // Note! : Slow Video & Access Denied 사용하기 때문에, UpdateMediaChannel 해야 함.


                // Status를 Ready로 초기화
                List<BaseObj> lstMediaData = EvtObj.m_lstData.FindAll(delegate(BaseObj data)
                {
                    // Only cameras whose ES_READY bit is set are marked CAMERA_READY; cameras that
                    // are not ready keep their media status here.
                    return data is Camera && ((data as Camera).Status & ENTITY_STATUS.ES_READY) == ENTITY_STATUS.ES_READY;
                });

                m_MedProvider.ChangeMediaStatus(lstMediaData, EVENT_TYPE.CAMERA_READY);

                // Status를 Ready로 초기화
                List<BaseObj> lstEposMediaData = EvtObj.m_lstData.FindAll(delegate(BaseObj data)
                {
                    // Ready Epos units are reported through the same CAMERA_READY status as
                    // cameras.
                    return data is Epos && ((data as Epos).Status & ENTITY_STATUS.ES_READY) == ENTITY_STATUS.ES_READY;
                });

                m_MedProvider.ChangeMediaStatus(lstEposMediaData, EVENT_TYPE.CAMERA_READY);
            }
            else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.DEVICE_DEL_REC) // Recorder Notify
            {
                // Setting ES_READY by assignment replaces every other status flag on the cached
                // recorder. A recorder already missing from the cache leaves the list empty.
                BaseUnit pChannel = m_DataCenter.GetChannel(EvtObj.m_Uuid);

                if (pChannel != null)
                {
                    pChannel.Status = ENTITY_STATUS.ES_READY;
                    EvtObj.m_lstData.Add(pChannel);
                }
            }
            else if (EvtObj.m_nSubCommand == SUB_EVENT_TYPE.DEVICE_DEL_GW) // Gateway Notify
            {
                // For a removed gateway, the gateway and all its sub channels from the cache are
                // each reset to ES_READY and added to the event.
                List<BaseUnit> lstRec = m_DataCenter.GetChannelWithSubChannels(EvtObj.m_Uuid);

                foreach (BaseUnit pChannel in lstRec)
                {
                    pChannel.Status = ENTITY_STATUS.ES_READY;
                    EvtObj.m_lstData.Add(pChannel);
                }
            }

            // The event is forwarded without an explicit target list, unlike the Log case above.
            return OnEventEx(EvtObj);
        }
        #endregion
    }
}
