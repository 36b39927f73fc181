/*
 * Turns queued camera-control commands into user-operation log entries on a timer, writes debug
 * traces of requests and responses, and passes requests and events on to the other managers.
 * OnTimer_CheckStatus stops its own timer, may check media status, calls PtzHistoryLog, then
 * rearms itself while m_bCheckStatus stays true. PtzHistoryLog empties each history agent's queue
 * into one comma-separated message and sends it to the CONFIG manager as a LOG_REQ. The two
 * Display methods only format text for LogManager. The two Notify methods skip the owning
 * managers: a request reaches IManInput objects as a new request with a fresh sequence ID and
 * reaches sinks as a mapped event, while an event reaches sinks only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Threading;
using LogLib;
using LOG_TYPE = LogLib.LOG_TYPE;
using CommonMessageForms;
using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;
using CommonLib.Control;

namespace DllSystemMan
{
    public partial class SystemMan : BaseFormMan
    {
        /// <summary>
        /// Builds one log message per history agent. Each dequeued command of a known kind appends
        /// a "Label, " fragment, and unknown actions add nothing. A message is sent only when at
        /// least one fragment was added, so an agent whose queue held only unlogged commands
        /// produces no entry.
        /// </summary>
        private void PtzHistoryLog()
        {
            // Only agents returned by GetUsingAgentList are drained, and their queues are read on
            // this timer thread.
            List <ControlHistory.HistoryAgent> lstAgent = m_CtrlHistory.GetUsingAgentList();

            Win32API.GetTickCount();
            
            foreach (ControlHistory.HistoryAgent agent in lstAgent)
            {
                BaseCommand objCmd = null;
                // The string is reset for every agent, so fragments from different agents are
                // never mixed into one message.
                String strLog = "";
                
                // Dequeue_Control returning null is the only normal end of this loop, so every
                // command queued before this point is consumed and not kept for a later tick.
                while ((objCmd = agent.Dequeue_Control()) != null)
                {
                    // The type test is an exact match, so an object whose type derives from
                    // PtzCtrl, ImageCamera or ImageFocusControl falls through every branch and
                    // logs nothing.
                    if (objCmd.GetType() == typeof(PtzCtrl))
                    {
                        if (((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_PTZ)
                        {
                            switch (((PtzCtrl)objCmd).m_nAction)
                            {
                                // Each PTZ_ACTION label appends its text at the end of the string,
                                // so labels stay in dequeue order. For example UP then LEFT gives
                                // "Up, Left, ".
                                case PTZ_ACTION.UP                              : strLog = strLog.Insert(strLog.Length, "Up, "); break;
                                case PTZ_ACTION.DOWN                            : strLog = strLog.Insert(strLog.Length, "Down, "); break;
                                case PTZ_ACTION.LEFT                            : strLog = strLog.Insert(strLog.Length, "Left, "); break;
                                case PTZ_ACTION.RIGHT                           : strLog = strLog.Insert(strLog.Length, "Right, "); break;
                                case PTZ_ACTION.UPLEFT                          : strLog = strLog.Insert(strLog.Length, "UpLeft, "); break;
                                case PTZ_ACTION.UPRIGHT                         : strLog = strLog.Insert(strLog.Length, "UpRight, "); break;
                                case PTZ_ACTION.DOWNLEFT                        : strLog = strLog.Insert(strLog.Length, "DownLeft, "); break;
                                case PTZ_ACTION.DOWNRIGHT                       : strLog = strLog.Insert(strLog.Length, "DownRight, "); break;
                                // The normal and the simple zoom actions share one label, so the
                                // log cannot tell them apart. The same holds for the zoom-out pair
                                // below.
                                case PTZ_ACTION.ZOOMIN                          : case PTZ_ACTION.SIMPLE_ZOOM_IN :
                                    strLog = strLog.Insert(strLog.Length, "ZoomIn, ");
                                    break;
                                case PTZ_ACTION.ZOOMOUT                         : case PTZ_ACTION.SIMPLE_ZOOM_OUT :
                                    strLog = strLog.Insert(strLog.Length, "ZoomOut, ");
                                    break;
                                case PTZ_ACTION._3AXIS                          : strLog = strLog.Insert(strLog.Length, "PTZ 3-Axis, "); break;

                                case PTZ_ACTION.HOME                            : strLog = strLog.Insert(strLog.Length, "Home:Go, "); break;
                                case PTZ_ACTION.SETHOME                         : strLog = strLog.Insert(strLog.Length, "Home:Set, "); break;

                                case PTZ_ACTION.SIMPLE_FOCUS                    : strLog = strLog.Insert(strLog.Length, "SimpleFocus, "); break;
                                case PTZ_ACTION.FOCUSIN                         : strLog = strLog.Insert(strLog.Length, "Focus:Near, "); break;
                                case PTZ_ACTION.FOCUSOUT                        : strLog = strLog.Insert(strLog.Length, "Focus:Far, "); break;
                                case PTZ_ACTION.IRISIN                          : strLog = strLog.Insert(strLog.Length, "Iris:Open, "); break;
                                case PTZ_ACTION.IRISOUT                         : strLog = strLog.Insert(strLog.Length, "Iris:Close, "); break;
                            }
                        }
                        else if (((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_BOX)
                        {
                            switch (((PtzCtrl)objCmd).m_nAction)
                            {
                                // Box commands log "AreaZoom" for any action except the two named
                                // here. BOXZOOM_STOP adds nothing and ZOOMOUT1X gets its own
                                // label.
                                case PTZ_ACTION.BOXZOOM_STOP: break;
                                case PTZ_ACTION.ZOOMOUT1X   : strLog = strLog.Insert(strLog.Length, "ZoomOut(1X), "); break;
                                default                     : strLog = strLog.Insert(strLog.Length, "AreaZoom, "); break;
                            }
                        }
                        else if (((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_ABSOULUTE)
                        {
                            // Only the ABSOULUTE action is logged. The three float fields are
                            // written with default formatting, so pan 10.5, tilt 20 and zoom 1
                            // give "P10.5/T20/Z1, ".
                            if (((PtzCtrl)objCmd).m_nAction == PTZ_ACTION.ABSOULUTE)
                                strLog = strLog.Insert(strLog.Length, String.Format("P{0}/T{1}/Z{2}, ", ((PtzCtrl)objCmd).m_fPan, ((PtzCtrl)objCmd).m_fTilt, ((PtzCtrl)objCmd).m_fZoom));
                            break;
                        }
                        else if (((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_MENU)
                        {
                            switch (((PtzCtrl)objCmd).m_nAction)
                            {
                                case PTZ_ACTION.ENTER   : strLog = strLog.Insert(strLog.Length, "Menu:Enter, "); break;
                                case PTZ_ACTION.CANCEL  : strLog = strLog.Insert(strLog.Length, "Menu:Cancel, "); break;
                                case PTZ_ACTION.MENU_ON : strLog = strLog.Insert(strLog.Length, "Menu:On, "); break;
                                case PTZ_ACTION.MENU_OFF: strLog = strLog.Insert(strLog.Length, "Menu:Off, "); break;
                            }
                        }
                        else if (((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_PRESET)
                        {
                            // A preset command with an empty item list is dropped, and the loop
                            // goes on with the next dequeued command.
                            if (((PtzCtrl)objCmd).m_lstItem.Count <= 0)
                                continue;

                            // Only the first item's index appears in the log, even when the
                            // command carries several items.
                            PtzCtrl.ListItem item = ((PtzCtrl)objCmd).m_lstItem[0];
                            switch (((PtzCtrl)objCmd).m_nAction)
                            {
                                case PTZ_ACTION.MOVE        : strLog = strLog.Insert(strLog.Length, String.Format("Preset{0}:Move, ", item.m_nIndex)); break;
                                case PTZ_ACTION.ADD         : strLog = strLog.Insert(strLog.Length, String.Format("Preset{0}:Add, ", item.m_nIndex)); break;
                                case PTZ_ACTION.DEL         : strLog = strLog.Insert(strLog.Length, String.Format("Preset{0}:Delete, ", item.m_nIndex)); break;
                                case PTZ_ACTION.DELETE_ALL  : strLog = strLog.Insert(strLog.Length, "Preset:DeleteAll, "); break;
                            }
                        }
                        else if (((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_SWING ||
                                    ((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_GROUP ||
                                    ((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_SEQUENCE ||
                                    ((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_PATTERN ||
                                    ((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_AUTO ||
                                    ((PtzCtrl)objCmd).m_nCommand == PTZ_COMMAND.CMD_TOUR)
                        {
                            // The same empty-list guard as for presets. Item 0 supplies the index
                            // for the ON and OFF labels below.
                            if (((PtzCtrl)objCmd).m_lstItem.Count <= 0)
                                continue;

                            PtzCtrl.ListItem item = ((PtzCtrl)objCmd).m_lstItem[0];
                            // Only ON and OFF are logged for these six commands. Any other action
                            // adds no text.
                            if (((PtzCtrl)objCmd).m_nAction == PTZ_ACTION.ON)
                            {
                                switch (((PtzCtrl)objCmd).m_nCommand)
                                {
                                    // CMD_PATTERN shares the Swing label, so its entries read
                                    // "Swing{n}:On" with the first item's index.
                                    case PTZ_COMMAND.CMD_SWING      : case PTZ_COMMAND.CMD_PATTERN: 
                                                                        strLog = strLog.Insert(strLog.Length, String.Format("Swing{0}:On, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_GROUP      : strLog = strLog.Insert(strLog.Length, String.Format("Group{0}:On, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_SEQUENCE   : strLog = strLog.Insert(strLog.Length, String.Format("Trace{0}:On, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_TOUR       : strLog = strLog.Insert(strLog.Length, String.Format("Tour{0}:On, ", item.m_nIndex)); break;
                                    // CMD_AUTO writes the fixed number 2 into its label instead of
                                    // the item index.
                                    case PTZ_COMMAND.CMD_AUTO       : strLog = strLog.Insert(strLog.Length, String.Format("Tour{0}:On, ", 2)); break;
                                }
                            }
                            else if (((PtzCtrl)objCmd).m_nAction == PTZ_ACTION.OFF)
                            {
                                switch (((PtzCtrl)objCmd).m_nCommand)
                                {
                                    case PTZ_COMMAND.CMD_SWING      : case PTZ_COMMAND.CMD_PATTERN:
                                                                        strLog = strLog.Insert(strLog.Length, String.Format("Swing{0}:Off, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_GROUP      : strLog = strLog.Insert(strLog.Length, String.Format("Group{0}:Off, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_SEQUENCE   : strLog = strLog.Insert(strLog.Length, String.Format("Trace{0}:Off, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_TOUR       : strLog = strLog.Insert(strLog.Length, String.Format("Tour{0}:Off, ", item.m_nIndex)); break;
                                    case PTZ_COMMAND.CMD_AUTO       : strLog = strLog.Insert(strLog.Length, String.Format("Tour{0}:Off, ", 2)); break;
                                }
                            }
                        }
                    }
                    else if (objCmd.GetType() == typeof(ImageCamera))
                    {
                        // The three sub-settings are tested in this order, and only the first
                        // match adds text, so a command that sets several of them logs just one.
                        if (((ImageCamera)objCmd).m_ImageCameraBacklight.m_nParameter == IMAGE_CAMERA_BACKLIGHT_PARAM.BACKLIGHT)
                        {
                            strLog = strLog.Insert(strLog.Length, String.Format("WDR(Mode:{0}), ", ((ImageCamera)objCmd).m_ImageCameraBacklight.m_nCompensationMode));
                        }
                        else if (((ImageCamera)objCmd).m_ImageCameraDayNight.m_nParameter == IMAGE_CAMERA_DAYNIGHT_PARAM.DAYNIGHT)
                        {
                            strLog = strLog.Insert(strLog.Length, String.Format("DayNight(Mode:{0}), ", ((ImageCamera)objCmd).m_ImageCameraDayNight.m_nDayNightMode));
                        }
                        else if (((ImageCamera)objCmd).m_ImageCameraExposure.m_nParameter == IMAGE_CAMERA_EXPOSURE_PARAM.PIRIS_POSITION)
                        {
                            strLog = strLog.Insert(strLog.Length, String.Format("P-Iris(Value:{0}), ", ((ImageCamera)objCmd).m_ImageCameraExposure.m_nPIRISPosition));
                        }
                    }
                    else if (objCmd.GetType() == typeof(ImageFocusControl))
                    {
                        if (((ImageFocusControl)objCmd).m_nParameter == IMAGE_FOCUS_PARAM.ZOOM)
                        {
                            // The sign of m_nZoom picks the label: negative gives ZoomIn, and zero
                            // or positive gives ZoomOut.
                            if (((ImageFocusControl)objCmd).m_nZoom < 0)
                                strLog = strLog.Insert(strLog.Length, "ZoomIn, ");
                            else
                                strLog = strLog.Insert(strLog.Length, "ZoomOut, ");
                        }
                        else if (((ImageFocusControl)objCmd).m_nParameter == IMAGE_FOCUS_PARAM.MANUAL_FOCUS)
                        {
                            // Same sign rule for focus: negative gives Focus:Near, and zero or
                            // positive gives Focus:Far.
                            if (((ImageFocusControl)objCmd).m_nFocus < 0)
                                strLog = strLog.Insert(strLog.Length, "Focus:Near, ");
                            else
                                strLog = strLog.Insert(strLog.Length, "Focus:Far, ");
                        }
                    }
                }

                // An empty string means no command for this agent produced a fragment, so no log
                // request is made.
                if (strLog.Length > 0)
                {
                    CommonLib.Control.Log log = new CommonLib.Control.Log();
                    log.m_nType = CommonLib.LOG_TYPE.USER_OPERATION;
                    // Removing the last two characters strips the trailing ", ", so "Up, ZoomIn, "
                    // becomes "Up, ZoomIn". The Length check above keeps this from running on an
                    // empty string.
                    log.m_strLogMsg = strLog.Remove(strLog.Length - 2);
                    // The log is tagged with the agent's own Uuid and ParentUuid, which ties the
                    // entry to the device the commands were sent to.
                    log.Uuid = agent.m_Uuid;
                    log.ParentUuid = agent.m_ParentUuid;

                    RequestObj reqObj = new RequestObj(REQ_TYPE.LOG_REQ);
                    reqObj.m_lstData.Add(log);
                    // The entry is sent as a LOG_REQ to the CONFIG manager through RequestEx.
                    RequestEx(ref reqObj, MAN_TYPE.CONFIG);
                }
            }
        }

        /// <summary>
        /// Runs as the check timer's callback. Its work is done under a try block, so an exception
        /// is written to the debug log and not thrown back to the timer.
        /// </summary>
        private void OnTimer_CheckStatus(object state)
        {
            try
            {
                // A due time of Timeout.Infinite stops the timer while this callback runs, so a
                // slow pass cannot overlap the next tick.
                m_CheckTimer.Change(Timeout.Infinite, 0);
                System.GC.Collect();

                // When m_bCheckStatus is false this pass does nothing and the timer is not rearmed
                // below.
                if (m_bCheckStatus == true)
                {
                    if (CommonLib.INI_VALUE.CHECK_MEDIA_STATUS == true)
                    {
                        // Media status is checked only when the INI flag is set, but the PTZ
                        // history is drained on every active pass.
                        m_MedProvider.CheckMediaStatus();
                    }

                    PtzHistoryLog();
                }
                
                if (m_bCheckStatus == true && m_CheckTimer != null)
                    m_CheckTimer.Change(10000, 0);
            }
            catch(Exception e)
            {
                LogManager.OutputDebugString(1, this, "[EXCEPTION] SystemMan.OnTimer_CheckStatus() : " + e.Message, SUB_LOG_TYPE.EXCEPTION);
            }
        }
        /// <summary>
        /// Writes one verbose trace line per request, chosen by m_nCommand. The cases that read
        /// m_lstData[0] need a non-empty list whose first element has the type cast to here;
        /// otherwise the cast or the index throws.
        /// </summary>
        private void DisplayRequestLog(RequestObj ReqObj)
        {
            switch (ReqObj.m_nCommand)
            {
                case REQ_TYPE.LIVE_REQ: 
                case REQ_TYPE.LIVE_STM_REQ:
                    {
                        // Live requests are expected to carry a Recorder as their first data item,
                        // and only its Uuid is printed.
                        Recorder recInfo = (Recorder)ReqObj.m_lstData[0];
                        LogManager.OutputDebugString(1, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3})] : UUID({4})",
                            ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType(),
                            recInfo.Uuid), SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                case REQ_TYPE.PLAY_REQ: 
                case REQ_TYPE.PLAY_STM_REQ:
                case REQ_TYPE.LIVE_FORCE_IFRM_REQ: 
                case REQ_TYPE.LIVE_CLIENT_IFRM_REQ:
                    {
                        // When the last manager on the request is RECORD and m_nParam is not 1,
                        // the request is not traced at all.
                        if (ReqObj.PeekLastManType() == MAN_TYPE.RECORD && ReqObj.m_nParam != 1)
                            break;

                        MediaReq mediaReq = (MediaReq)ReqObj.m_lstData[0];
                        // A MULTIMEDIA stream prints one line. Any other stream type prints one
                        // line per entry in m_lstTime, so an empty time list prints nothing.
                        if (mediaReq.m_nStreamType == STREAM_TYPE.MULTIMEDIA)
                        {
                            LogManager.OutputDebugString(5, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType(), ReqObj.m_nScreenID) +
                                String.Format(" : MID({0}),UUID({1}),Profile({2}),TYPE({3})",
                                mediaReq.m_nMediaID, mediaReq.Uuid, mediaReq.m_nProfile, mediaReq.m_nStreamType),
                                SUB_LOG_TYPE.VERBOSE_LOG);
                        }
                        else
                        {
                            for (int i = 0; i < mediaReq.m_lstTime.Count; i++)
                            {
                                LogManager.OutputDebugString(5, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]",
                                    ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType(), ReqObj.m_nScreenID) +
                                    String.Format(" : MID({0}),UUID({1}),Profile({2}),TYPE({3}),START({4})",
                                    mediaReq.m_nMediaID, mediaReq.Uuid, mediaReq.m_nProfile, mediaReq.m_nStreamType,
                                    mediaReq.m_lstTime[i].m_tStart),
                                    SUB_LOG_TYPE.VERBOSE_LOG);
                            }
                        }
                    }
                    break;
                case REQ_TYPE.MEDIACTRL_REQ:
                    {
                        MediaCtrl ctrl = (MediaCtrl)ReqObj.m_lstData[0];
                        // A PAUSE control prints without the start time. Every other control value
                        // adds START from m_tStart.
                        if(ctrl.m_nControl == MEDIA_CONTROL.PAUSE)
                        {
                            LogManager.OutputDebugString(6, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType()) +
                                String.Format(" : MID({0}),UUID({1}),CTRL({2}),SPD({3})",
                                ctrl.m_nMediaID, ctrl.Uuid, ctrl.m_nControl, ctrl.m_nSpeed),
                                SUB_LOG_TYPE.VERBOSE_LOG);
                        }
                        else
                            LogManager.OutputDebugString(6, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType()) +
                                String.Format(" : MID({0}),UUID({1}),CTRL({2}),SPD({3}),START({4})",
                                ctrl.m_nMediaID, ctrl.Uuid, ctrl.m_nControl, ctrl.m_nSpeed, ctrl.m_tStart),
                                SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                case REQ_TYPE.MEDIATALKCTRL_REQ:
                    {
                        MediaTalkCtrl ctrl = (MediaTalkCtrl)ReqObj.m_lstData[0];
                        LogManager.OutputDebugString(5, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType()) +
                                String.Format(" : UUID({0}),CTRL({1})", ctrl.Uuid, ctrl.m_nControl),
                                SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                // Talk stream requests are deliberately left out of the trace.
                case REQ_TYPE.MEDIATALK_STM_REQ:
                    break;
                case REQ_TYPE.MOTION_TIME_REQ:
                case REQ_TYPE.COVERT_TIME_REQ:
                    {
                        SearchTime tm = (SearchTime)ReqObj.m_lstData[0];
                        LogManager.OutputDebugString(5, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType(), ReqObj.m_nScreenID) +
                                String.Format(" : UUID({0})", tm.Uuid), SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                case REQ_TYPE.PTZ_REQ:
                    {
                        PtzCtrl ptz = (PtzCtrl)ReqObj.m_lstData[0];
                        LogManager.OutputDebugString(5, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType(), ReqObj.m_nScreenID) +
                                String.Format(" : UUID({0}),PTZ_COMMAND({1}),ACTION({2})", ptz.Uuid, ptz.m_nCommand, ptz.m_nAction),
                                SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                // All of these labels share the default body, so they print the same generic line
                // as any command not listed.
                case REQ_TYPE.AUTH_REQ                      : case REQ_TYPE.USER_REQ                        : case REQ_TYPE.ENC_REQ                         : case REQ_TYPE.ENC_AUDIO_REQ                   :
                case REQ_TYPE.ENC_VIDEO_PROFILE_REQ         : case REQ_TYPE.ENC_H264_REQ                    : case REQ_TYPE.ENC_MPEG4_REQ                   : case REQ_TYPE.ENC_MJPEG_REQ                   :
                case REQ_TYPE.ENC_COMMON_REQ                : case REQ_TYPE.ENC_IPMP_REQ                    : case REQ_TYPE.ENC_VIDEO_PRIVACY_MASK_REQ      : case REQ_TYPE.ENC_VIDEO_MOTION_WIN_REQ         :
                case REQ_TYPE.ENC_ANALYTICS_MODULE_REQ      : case REQ_TYPE.ENC_ANALYTICS_METADATA_REQ      : case REQ_TYPE.DEC_REQ                         : case REQ_TYPE.DEC_VIDEO_REQ                   :
                case REQ_TYPE.DEC_ANALOG_SIGNAL_REQ         : case REQ_TYPE.REC_REQ                         : case REQ_TYPE.REC_CAMERA_MODE_EXP_REQ         : case REQ_TYPE.REC_CAMERA_MODE_BLC_REQ         : 
                case REQ_TYPE.REC_CAMERA_MODE_DAY_NIGHT_REQ : case REQ_TYPE.REC_CAMERA_MODE_PRIVACY_MASK_REQ: case REQ_TYPE.NET_TIME_REQ                   : case REQ_TYPE.NET_CMS_REQ                     :
                case REQ_TYPE.SYSTEM_CMD_REQ                : case REQ_TYPE.DISK_MGMT_REQ                   : case REQ_TYPE.EVENT_TRIGGER_INFO_REQ          : case REQ_TYPE.EVENT_ACTION_INFO_REQ           :
                case REQ_TYPE.IO_SETTING_INFO_REQ           : case REQ_TYPE.RTSP_INFO_REQ                   : case REQ_TYPE.RTSP_AUTHENTICATION_INFO_REQ    : case REQ_TYPE.IPNM_INFO_REQ                   :
                case REQ_TYPE.LAYOUT_INFO_REQ               : case REQ_TYPE.LOG_REQ                         : case REQ_TYPE.POLICY_REQ                      : case REQ_TYPE.BANDWIDTH_CONTROL_REQ           :
                case REQ_TYPE.UPGRADE_REQ                   : case REQ_TYPE.CONTROL_CENTER_REQ              : case REQ_TYPE.UNIT_POROPERTIES_REQ            : case REQ_TYPE.PAN_TILT_REQ                    :               
                case REQ_TYPE.SYSTEM_INIT_REQ               : case REQ_TYPE.FIRMWARE_UPGRADE_REQ            :
                default     :
                    {
                        LogManager.OutputDebugString(5, this, String.Format("[REQ] [CMD({0}/{1}),SEQ({2}),ReqMan({3})]",
                                ReqObj.m_nCommand, ReqObj.m_nSubCommand, ReqObj.m_nSeqID, ReqObj.PeekLastManType()), SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
            }
        }

        /// <summary>
        /// Response counterpart of DisplayRequestLog. It adds the result code m_nResCode and shows
        /// the manager given by the caller as ReqMan, except in the search-time case.
        /// </summary>
        private void DisplayResponseLog(RequestObj ResObj, MAN_TYPE nReqMan)
        {
            MAN_TYPE manType = nReqMan;

            switch (ResObj.m_nCommand)
            {
                case REQ_TYPE.LIVE_REQ                      : case REQ_TYPE.LIVE_STM_REQ            :
                    {
                        // The response's first item is read as BaseUnit, a wider cast than the
                        // Recorder used when the request was traced.
                        BaseUnit recInfo = (BaseUnit)ResObj.m_lstData[0];
                        LogManager.OutputDebugString(1, this, String.Format("[RES] [CMD({0}/{1}),SEQ({2}),ReqMan({3})] : UUID({4}),RES({5})",
                            ResObj.m_nCommand, ResObj.m_nSubCommand, ResObj.m_nSeqID, manType,
                            recInfo.Uuid, ResObj.m_nResCode),
                            SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                case REQ_TYPE.PLAY_REQ                      : case REQ_TYPE.PLAY_STM_REQ            :
                    {
                        MediaReq mediaReq = (MediaReq)ResObj.m_lstData[0];
                        // MID shows both the media ID and the agent media ID as
                        // "m_nMediaID/m_nAgentMID".
                        LogManager.OutputDebugString(5, this, String.Format("[RES] [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]",
                            ResObj.m_nCommand, ResObj.m_nSubCommand, ResObj.m_nSeqID, manType, ResObj.m_nScreenID) +
                            String.Format(" : UUID({0}),MID({1}/{2}),RES({3})",
                            mediaReq.Uuid, mediaReq.m_nMediaID, mediaReq.m_nAgentMID, ResObj.m_nResCode),
                            SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                case REQ_TYPE.MEDIACTRL_REQ                 :
                    {
                        MediaCtrl ctrl = (MediaCtrl)ResObj.m_lstData[0];
                        LogManager.OutputDebugString(6, this, String.Format("[RES] [CMD({0}/{1}),SEQ({2}),ReqMan({3})] : UUID({4}),RES({5})",
                            ResObj.m_nCommand, ResObj.m_nSubCommand, ResObj.m_nSeqID, manType,
                            ctrl.Uuid, ResObj.m_nResCode),
                            SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
                case REQ_TYPE.MOTION_TIME_REQ               : case REQ_TYPE.COVERT_TIME_REQ         :
                    {
                        SearchTime tm = (SearchTime)ResObj.m_lstData[0];
                        // This case reads ReqMan from PeekLastManType instead of nReqMan, and
                        // RECORD shows how many record entries the search returned.
                        LogManager.OutputDebugString(5, this, String.Format("[RES] [CMD({0}/{1}),SEQ({2}),ReqMan({3}),SID({4})]",
                                ResObj.m_nCommand, ResObj.m_nSubCommand, ResObj.m_nSeqID, ResObj.PeekLastManType(), ResObj.m_nScreenID) +
                                String.Format(" : UUID({0}),RECORD({1})", tm.Uuid, tm.m_lstRecData.Count), SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;

                // As in the request trace, these labels and any unlisted command print the generic
                // line with the result code.
                case REQ_TYPE.AUTH_REQ                      : case REQ_TYPE.USER_REQ                        : case REQ_TYPE.ENC_REQ                         : case REQ_TYPE.ENC_AUDIO_REQ                   :
                case REQ_TYPE.ENC_VIDEO_PROFILE_REQ         : case REQ_TYPE.ENC_IPMP_REQ                    : case REQ_TYPE.ENC_VIDEO_PRIVACY_MASK_REQ      : case REQ_TYPE.ENC_VIDEO_MOTION_WIN_REQ         :
                case REQ_TYPE.ENC_ANALYTICS_MODULE_REQ      : case REQ_TYPE.ENC_ANALYTICS_METADATA_REQ      : case REQ_TYPE.DEC_REQ                         : case REQ_TYPE.DEC_VIDEO_REQ                   :
                case REQ_TYPE.DEC_ANALOG_SIGNAL_REQ         : case REQ_TYPE.REC_REQ                         : case REQ_TYPE.REC_CAMERA_MODE_EXP_REQ         : case REQ_TYPE.REC_CAMERA_MODE_BLC_REQ         : 
                case REQ_TYPE.REC_CAMERA_MODE_DAY_NIGHT_REQ : case REQ_TYPE.REC_CAMERA_MODE_PRIVACY_MASK_REQ: case REQ_TYPE.NET_TIME_REQ                   : case REQ_TYPE.NET_CMS_REQ                     :
                case REQ_TYPE.SYSTEM_CMD_REQ                : case REQ_TYPE.DISK_MGMT_REQ                   : case REQ_TYPE.EVENT_TRIGGER_INFO_REQ          : case REQ_TYPE.EVENT_ACTION_INFO_REQ           :
                case REQ_TYPE.IO_SETTING_INFO_REQ           : case REQ_TYPE.RTSP_INFO_REQ                   : case REQ_TYPE.RTSP_AUTHENTICATION_INFO_REQ    : case REQ_TYPE.IPNM_INFO_REQ                   :
                case REQ_TYPE.LAYOUT_INFO_REQ               : case REQ_TYPE.LOG_REQ                         : case REQ_TYPE.POLICY_REQ                      : case REQ_TYPE.BANDWIDTH_CONTROL_REQ           :
                case REQ_TYPE.UPGRADE_REQ                   : case REQ_TYPE.CONTROL_CENTER_REQ              : case REQ_TYPE.SYSTEM_INIT_REQ:
                default     :
                    {
                        LogManager.OutputDebugString(5, this, String.Format("[RES] [CMD({0}/{1}),SEQ({2}),ReqMan({3})] : RES({4})",
                            ResObj.m_nCommand, ResObj.m_nSubCommand, ResObj.m_nSeqID, manType, ResObj.m_nResCode),
                            SUB_LOG_TYPE.VERBOSE_LOG);
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes ReqObj on to every manager except the one or two owners. Input managers get a new
        /// request with a fresh sequence ID; sink managers get a mapped event. The return value is
        /// always 0.
        /// </summary>
        private int NotifyRequestWithoutOwner(RequestObj ReqObj, MAN_TYPE nOwnerMan, MAN_TYPE nOwnerMan2)
        {
            // Both lists come from the base class, so the set of targets is whatever has been
            // registered there when this call runs.
            IManInput[] lstIManInput = base.GetInputList();
            IManInputSink[] lstIManInputSink = base.GetInputSinkList();

            //Req로 받은래로 Event pushing을 위해서는 별도 Action date를 구성해야 한다...
            var nOrgSubCommand = ReqObj.m_nSubCommand;
            #region Remap Request sub command to Event sub command

            if (ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_CHNG_PSWD)
                ReqObj.m_nSubCommand = SUB_REQ_TYPE.USER_LOGIN_FAIL;
            else if(ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_LOGIN_BLOCK)
                ReqObj.m_nSubCommand = SUB_REQ_TYPE.USER_PERMITION_DENIED;
            else if(ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_PGRANT_BLOCK)
                ReqObj.m_nSubCommand = SUB_REQ_TYPE.AUTH_DENY;

            #endregion
            ReqObj.m_nSubCommand = nOrgSubCommand;

            // The sub-command remap above is undone before forwarding, so the caller and the
            // managers see the sub-command that was passed in.
            foreach (IManInput manInput in lstIManInput)
            {
                // A manager is skipped when its DestManType equals either owner argument. Passing
                // the same type twice excludes just that one type.
                if (manInput.DestManType != nOwnerMan && manInput.DestManType != nOwnerMan2)
                {
                    // Command, sub-command and m_nParam come from the caller's request, but
                    // m_lstData is taken over from it rather than rebuilt, so any change a
                    // receiver makes through it can be seen by the others.
                    RequestObj reqObj = new RequestObj(ReqObj.m_nCommand, ReqObj.m_nSubCommand);
                    reqObj.m_nParam = ReqObj.m_nParam;
                    // Each target gets its own sequence ID from GetNextSeqID, so the forwarded
                    // requests never reuse the caller's m_nSeqID.
                    reqObj.m_nSeqID = GetNextSeqID();
                    reqObj.m_lstData = ReqObj.m_lstData;

                    manInput.Request(ref reqObj);
                }
            }

            foreach (IManInputSink manInput in lstIManInputSink)
            {
                // UPGRADE sinks are excluded in addition to the owners, so they receive the
                // request through the input path above but never as an event.
                if (manInput.DestManType != nOwnerMan && manInput.DestManType != nOwnerMan2 && manInput.DestManType != MAN_TYPE.UPGRADE)
                {
                    #region Remap Request command/subcommand to Event command/subcommand

                    EventObj evtObj = new EventObj();
                    // Only six request commands have an event type. Any other command is sent with
                    // EVENT_TYPE.UNKNOWN, not dropped.
                    evtObj.m_nCommand = ReqObj.m_nCommand == REQ_TYPE.USER_REQ        ? EVENT_TYPE.USER_EVT        : 
                                        ReqObj.m_nCommand == REQ_TYPE.AUTH_REQ        ? EVENT_TYPE.AUTH_EVT        :
                                        ReqObj.m_nCommand == REQ_TYPE.BANDWIDTH_CONTROL_REQ  ? EVENT_TYPE.BANDWIDTH_CONTROL_EVT :
                                        ReqObj.m_nCommand == REQ_TYPE.POLICY_REQ      ? EVENT_TYPE.POLICY_EVT      :
                                        ReqObj.m_nCommand == REQ_TYPE.SYSTEM_CMD_REQ  ? EVENT_TYPE.SYSTEM_CMD_EVT  :
                                        ReqObj.m_nCommand == REQ_TYPE.DISK_MGMT_REQ   ? EVENT_TYPE.DISK_MGMT_EVT   : EVENT_TYPE.UNKNOWN;

                    // This mapping reads the sub-command the caller passed in, because the remap at
                    // the top of the method is undone before this point.
                    // Anything unmatched becomes UNKNWON.
                    evtObj.m_nSubCommand =  ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_CHNG_PSWD             ? SUB_EVENT_TYPE.USER_LOGIN_FAIL            : 
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_SESSION_CLOSE         ? SUB_EVENT_TYPE.USER_SESSION_CLOSE         :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_SESSION_OPEN          ? SUB_EVENT_TYPE.USER_SESSION_OPEN          :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_LOGIN_BLOCK           ? SUB_EVENT_TYPE.USER_PERMITION_DENIED      :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.USER_PGRANT_BLOCK          ? SUB_EVENT_TYPE.AUTH_DENY                  :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.BANDWIDTH_RELEASE_REQ      ? SUB_EVENT_TYPE.BANDWIDTH_CONTROL_RELEASE  :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.BANDWIDTH_RETRIEVE_REQ     ? SUB_EVENT_TYPE.BANDWIDTH_CONTROL_RETRIEVE :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.POLICY_LOW_LEVEL_REQ       ? SUB_EVENT_TYPE.POLICY_LOW_LEVEL           :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.POLICY_MID_LEVEL_REQ       ? SUB_EVENT_TYPE.POLICY_MID_LEVEL           :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.POLICY_HIGH_LEVEL_REQ      ? SUB_EVENT_TYPE.POLICY_HIGH_LEVEL          :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.SYSTEM_HDD_FAIL            ? SUB_EVENT_TYPE.SYSTEM_HDD_FAIL            :
                                            ReqObj.m_nSubCommand == SUB_REQ_TYPE.SYSTEM_REBOOT              ? SUB_EVENT_TYPE.SYSTEM_REBOOT              : SUB_EVENT_TYPE.UNKNWON;
                    // For these four commands the event's Uuid comes from the first data item, so
                    // their m_lstData must not be empty. User and auth events leave m_Uuid unset.
                    if(ReqObj.m_nCommand == REQ_TYPE.BANDWIDTH_CONTROL_REQ || ReqObj.m_nCommand == REQ_TYPE.POLICY_REQ ||
                        ReqObj.m_nCommand == REQ_TYPE.SYSTEM_CMD_REQ       || ReqObj.m_nCommand == REQ_TYPE.DISK_MGMT_REQ)
                    {
                        evtObj.m_Uuid = ReqObj.m_lstData[0].Uuid;
                    }
                    #endregion
                    evtObj.m_nParam = ReqObj.m_nParam;
                    evtObj.m_lstData = ReqObj.m_lstData;
                    // The sinks are called one after another on the calling thread, so a slow
                    // OnEvent delays the sinks that follow it.
                    manInput.OnEvent(evtObj);
                }
            }

            return 0;
        }

        //해당 타입을 제외한 나머지 Manager들에게 Event notify
        private int NotifyEventWithoutOwner(EventObj EvtObj, MAN_TYPE nOwnerMan, MAN_TYPE nOwnerMan2 = MAN_TYPE.NONE)
        {
            // Only sinks are notified here; IManInput objects receive nothing through this path.
            IManInputSink[] lstIManInput = base.GetInputSinkList();

            foreach (IManInputSink manInput in lstIManInput)
            {
                // With nOwnerMan2 left at its default, the only other sinks skipped are those
                // whose DestManType is NONE.
                if (manInput.DestManType != nOwnerMan && manInput.DestManType != nOwnerMan2)
                {
                    // A new EventObj is built for each sink with the same command, sub-command,
                    // Uuid and m_nParam. m_lstData is taken over from the source event, so all
                    // sinks work with the same data.
                    EventObj evtObj = new EventObj(EvtObj.m_nCommand, EvtObj.m_nSubCommand);
                    evtObj.m_Uuid = EvtObj.m_Uuid;
                    evtObj.m_nParam = EvtObj.m_nParam;
                    evtObj.m_lstData = EvtObj.m_lstData;

                    manInput.OnEvent(evtObj);
                }
            }

            // Always returns 0, whatever the sinks do.
            return 0;
        }

        /// <summary>
        /// Hands out media IDs from m_MedProvider, so IDs created here follow the same sequence as
        /// any the provider issues elsewhere.
        /// </summary>
        private UInt32 GetNextMediaID()
        {
            return m_MedProvider.GetNextMediaID();
        }
    }
}
