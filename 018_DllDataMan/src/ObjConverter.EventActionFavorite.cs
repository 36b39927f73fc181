/*
 * Converts between web-service stub models and CommonLib domain objects for event messages,
 * licenses, email channels, event-action workflows, favorites, camera presets and type tables.
 * Every method here is static on the shared ObjConverter partial class, and none keeps state
 * between calls. Outgoing converters build a fresh stub tree from one domain object. Incoming
 * converters either return new lists or append into an object passed by ref, so the caller decides
 * whether that object starts empty. Paired methods encode booleans as 0/1 integers and GUIDs as
 * strings, and the incoming side reverses that encoding.
 */
using System;
using System.Collections.Generic;

namespace DllDataMan
{
    public partial class ObjConverter
    {
        /// <summary>
        /// Fills a caller-owned LogQuery from one workflow message reply: the summary counters
        /// first, then one Log per event message. Results are appended to m_lstResCount and
        /// m_lstLog and never cleared, so calling twice on the same query doubles the entries.
        /// </summary>
        public static void ConvertEventMessageList(WebServiceStubDll.WorkFlowMessageStubModel workFlowMessageStubModel, ref CommonLib.Control.LogQuery logQuery)
        {
            //MetaInfo
            if(workFlowMessageStubModel.MetaInfo != null)
            {
                // The reply's event count is cast to uint; it is the total reported by the server,
                // not the number of messages in this reply.
                logQuery.m_nTotalCount = (uint)workFlowMessageStubModel.MetaInfo.EventCount;
                // The end-time string is handled by the query's time type. For M_RESULT it is
                // stored exactly as received, null included; for any other type it is treated as a
                // numeric time value and reformatted.
                if (logQuery.m_nTimeType == CommonLib.CONFIRM_TIME_TYPE.M_RESULT)
                {
                    logQuery.m_strResultEndTime = workFlowMessageStubModel.MetaInfo.ResultEndTime;
                }
                else
                {
                    // In the non-M_RESULT branch a null end time leaves m_strResultEndTime as it
                    // was before the call.
                    if(workFlowMessageStubModel.MetaInfo.ResultEndTime != null)
                    {
                        string strResultEndTime = workFlowMessageStubModel.MetaInfo.ResultEndTime;
                        if(strResultEndTime == "")
                        {
                            logQuery.m_strResultEndTime = "";
                        }
                        else
                        {
                            // long.Parse throws FormatException on any non-empty, non-numeric
                            // string, and that aborts the whole conversion.
                            long tmd = long.Parse(strResultEndTime);
                            // Zero or negative values mean "no end time" and become an empty
                            // string. For example, "0" gives "", while a positive value is
                            // converted to local time and written as "yyyy-MM-dd HH:mm:ss".
                            if(tmd > 0)
                            {
                                logQuery.m_strResultEndTime = String.Format("{0:yyyy-MM-dd HH:mm:ss}", CommonLib.CommUtil.ConvertTimeTToDateTime(tmd, DateTimeKind.Local));
                            }
                            else
                            {
                                logQuery.m_strResultEndTime = "";
                            }
                        }
                    }
                }

                // Each EventInfo entry becomes one per-type ResCount that holds its total and its
                // count of new items.
                foreach (var count in workFlowMessageStubModel.MetaInfo.EventListInfo.EventInfo)
                {
                    CommonLib.Control.LogQuery.ResCount resCount = new CommonLib.Control.LogQuery.ResCount();
                    resCount.m_nType = (CommonLib.LOG_TYPE)count.Type;
                    resCount.m_nCount = (uint)count.Count;
                    resCount.m_nNewCount = (uint)count.CountOfNew;
                    logQuery.m_lstResCount.Add(resCount);
                }
            }
            
            //EventMessageList
            if(workFlowMessageStubModel.EventMessageList == null)
            {
                // Returning here keeps the counters already written above, so a reply with meta
                // info but no message list still updates the query.
                return;
            }
            // The messages keep the server's order; each one becomes a Log that is appended at the
            // end of the loop.
            foreach(var eventMessage in workFlowMessageStubModel.EventMessageList.EventMessage)
            {
                CommonLib.Control.Log log = new CommonLib.Control.Log();
                log.m_nLogID = eventMessage.ID;
                log.m_nSourceType = (ulong)eventMessage.SourceType;
                log.m_nType = (CommonLib.LOG_TYPE)eventMessage.Type;
                // SourceID must be a valid GUID string; a malformed value makes the Guid
                // constructor throw.
                log.Uuid = new Guid(eventMessage.SourceID);
                // Unlike SourceID, the parent ID is parsed leniently. TryParse leaves parentGuid
                // as Guid.Empty when the text is not a GUID, and a null parent leaves m_DeviceUuid
                // untouched.
                if (eventMessage.SourceParentID != null)
                {
                    Guid parentGuid = Guid.Empty;
                    Guid.TryParse(eventMessage.SourceParentID, out parentGuid);
                    log.m_DeviceUuid = parentGuid; 
                }
                // Text fields are turned from null into "" so that later consumers can read them
                // without null checks.
                log.m_strName = eventMessage.Classification;
                if (log.m_strName == null)
                {
                    log.m_strName = "";
                }
                log.m_strUser = eventMessage.UserID;
                if (log.m_strUser == null)
                {
                    log.m_strUser = "";
                }
                log.m_strKeyword = eventMessage.ResultKeyword;
                if (log.m_strKeyword == null)
                {
                    log.m_strKeyword = "";
                }
                log.m_strDescription = eventMessage.ResultDescription;
                if (log.m_strDescription == null)
                {
                    log.m_strDescription = "";
                }
                // Detection and confirm times go through the same time-value conversion to local
                // DateTime, while OccurrenceTime below is stored raw as a ulong device value.
                log.m_tTime = CommonLib.CommUtil.ConvertTimeTToDateTime((long)eventMessage.DetectionTime, DateTimeKind.Local);
                log.m_nDeviceTime = (ulong)eventMessage.OccurrenceTime;
                log.m_tConfirmTime = CommonLib.CommUtil.ConvertTimeTToDateTime((long)eventMessage.ConfirmTime, DateTimeKind.Local);
                log.m_nStatus = (CommonLib.CONFIRM_STATUS)eventMessage.Status;
                log.m_nSubLogType = (uint)eventMessage.SubType;

                // A message from MetaInfo is only a first guess: a "message" parameter processed
                // later overwrites m_strLogMsg.
                if (eventMessage.MetaInfo != null)
                {
                    // When MetaInfo is present, ElementID must also be a valid GUID string, or the
                    // constructor throws.
                    log.m_nElementID = new Guid(eventMessage.MetaInfo.ElementID);
                    log.m_strLogMsg = eventMessage.MetaInfo.Message;
                }

                //Parameters
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                string tmpKey = "";
                string tmpValue = "";
                // Parameters are copied into a local dictionary and into one MQ_Event that becomes
                // the log's extra info. The event is assigned only when at least one parameter
                // exists.
                if(eventMessage.Parameter != null)
                {
                    CommonLib.MQ_Event mq_Event = new CommonLib.MQ_Event();
                    foreach (var parameter in eventMessage.Parameter)
                    {
                        tmpKey = parameter.Key;
                        tmpValue = parameter.Value;
                        // Dictionary.Add throws ArgumentException when a key repeats within one
                        // message.
                        parameters.Add(tmpKey, tmpValue);

                        mq_Event.Parameter[tmpKey] = tmpValue;
                        log.m_evtExtraInfo = mq_Event;
                        // The key match is exact and case-sensitive, so only a key spelled
                        // "message" replaces the log text.
                        if (tmpKey == "message")
                        {
                            log.m_strLogMsg = tmpValue;
                        }
                    }
                }

                logQuery.m_lstLog.Add(log);
            }
            
        }

        /// <summary>
        /// Builds one License per stub entry, and each License gets exactly one KeyInfo that
        /// carries the server, product, license ID and activation flag.
        /// </summary>
        public static List<CommonLib.Control.License> ConvertLicenseList(WebServiceStubDll.LicenseListStubModel licenseListStubModel)
        {
            List<CommonLib.Control.License> licenseList = new List<CommonLib.Control.License>();

            foreach(var licenseStubModel in licenseListStubModel.License)
            {
                CommonLib.Control.License license = new CommonLib.Control.License();
                CommonLib.Control.License.KeyInfo keyInfo = new CommonLib.Control.License.KeyInfo();
                // UID must be a valid GUID string, or the Guid constructor throws.
                license.Uuid = new Guid(licenseStubModel.UID);
                keyInfo.strSeverName = licenseStubModel.ServerName;
                keyInfo.strProductName = licenseStubModel.ProductName;
                keyInfo.strLicenseID = licenseStubModel.LicenseID;
                // Any nonzero Activate value counts as activated; only 0 is false.
                keyInfo.bActivation = licenseStubModel.Activate != 0 ? true : false;
                license.lstKeyInfo.Add(keyInfo);

                licenseList.Add(license);
            }

            return licenseList;
        }

        /// <summary>
        /// Turns an email channel into its stub form. Booleans are sent as 0/1, and the channel's
        /// GUID is sent both as UID and, per receiver, as EmailUID, which convertEmail reads back.
        /// </summary>
        public static WebServiceStubDll.EmailStubModel convert (CommonLib.Channels.Email email)
        {
            WebServiceStubDll.EmailStubModel emailStubModel = new WebServiceStubDll.EmailStubModel();
            emailStubModel.UID = email.Uuid.ToString();
            emailStubModel.Subject = email.m_strSubject;
            emailStubModel.SenderName = email.m_strSenderName;
            emailStubModel.SenderAddress = email.m_strSenderAddr;
            emailStubModel.SenderServer = email.m_strSenderServer;
            emailStubModel.UseAuthentication = email.m_nUseAuthentication;
            emailStubModel.SenderID = email.m_strSenderID;
            emailStubModel.SenderPassword = email.m_strSenderPwd;
            emailStubModel.SMTPPort = email.m_nSMTPPort;
            // The SSL flag is encoded as 1 or 0; convertEmail treats any nonzero value as true.
            emailStubModel.UseSSL = email.m_bUseSSL ? 1 : 0;
            emailStubModel.SendInterval = email.m_nSendInterval;

            // Receivers keep the order of m_lstReceiver.
            foreach (CommonLib.Channels.Email.Receiver receiver in email.m_lstReceiver)
            {
                WebServiceStubDll.EmailStubModel.EmailReceiverStubModel receiverStubModel = new WebServiceStubDll.EmailStubModel.EmailReceiverStubModel();
                // Each receiver repeats the owning email's GUID, so every receiver produced here
                // has the same EmailUID.
                receiverStubModel.EmailUID = email.Uuid.ToString();
                receiverStubModel.UserUID = receiver.m_nUserGuID.ToString();
                receiverStubModel.IsCC = receiver.m_bCC ? 1 : 0;
                receiverStubModel.Address = receiver.m_strAddress;

                // The receiver list is created on the first receiver, so with no receivers
                // EMAILRECEIVER is never assigned here and keeps the stub's default.
                if(emailStubModel.EMAILRECEIVER == null)
                {
                    emailStubModel.EMAILRECEIVER = new List<WebServiceStubDll.EmailStubModel.EmailReceiverStubModel>();
                }
                emailStubModel.EMAILRECEIVER.Add(receiverStubModel);
            }

            return emailStubModel;
        }

        /// <summary>
        /// Rebuilds an Email from its stub, the inverse of convert. Booleans are read as "nonzero
        /// is true" and GUID strings are parsed back.
        /// </summary>
        public static CommonLib.Channels.Email convertEmail(WebServiceStubDll.EmailStubModel emailStubModel)
        {
            CommonLib.Channels.Email email = new CommonLib.Channels.Email();
            email.m_strSubject = emailStubModel.Subject;
            email.m_strSenderName = emailStubModel.SenderName;
            email.m_strSenderAddr = emailStubModel.SenderAddress;
            email.m_strSenderServer = emailStubModel.SenderServer;
            email.m_nUseAuthentication = emailStubModel.UseAuthentication;
            email.m_strSenderID = emailStubModel.SenderID;
            email.m_strSenderPwd = emailStubModel.SenderPassword;
            email.m_nSMTPPort = emailStubModel.SMTPPort;
            email.m_bUseSSL = emailStubModel.UseSSL != 0 ? true : false;
            email.m_nSendInterval = emailStubModel.SendInterval;
            // When UID is null the email keeps the Uuid the new Email object starts with. A
            // non-null value must be a valid GUID string.
            if (emailStubModel.UID != null) email.Uuid = new Guid(emailStubModel.UID);

            if(emailStubModel.EMAILRECEIVER != null)
            {
                foreach(var receiverStubModel in emailStubModel.EMAILRECEIVER)
                {
                    CommonLib.Channels.Email.Receiver receiver = new CommonLib.Channels.Email.Receiver();
                    // The email UUID is taken from the receivers, so the last receiver's EmailUID
                    // wins. With no receivers the email keeps the Uuid read from the stub's UID.
                    email.Uuid = new Guid(receiverStubModel.EmailUID);
                    // A missing UserUID maps to Guid.Empty instead of throwing. A present one must
                    // still parse as a GUID.
                    receiver.m_nUserGuID = (receiverStubModel.UserUID != null) ? new Guid(receiverStubModel.UserUID) : Guid.Empty;
                    receiver.m_bCC = receiverStubModel.IsCC != 0 ? true : false;
                    receiver.m_strAddress = receiverStubModel.Address;

                    email.m_lstReceiver.Add(receiver);
                }
            }
                    
            // Receivers are appended to the new email's m_lstReceiver in stub order.
            return email;
        }

        /// <summary>
        /// Wraps one EventActionTable as a workflow list with exactly one workflow entry. Every
        /// child stub (event, alarm out, camera, console, system manager) repeats the table's UUID
        /// as WorkflowUID.
        /// </summary>
        public static WebServiceStubDll.EventActionListStubModel ConvertEventActionTable(CommonLib.Channels.EventActionTable eventActionTable)
        {
            WebServiceStubDll.EventActionListStubModel eventActionListStubModel = new WebServiceStubDll.EventActionListStubModel();
            eventActionListStubModel.Workflow = new List<WebServiceStubDll.EventActionStubModel>();
            WebServiceStubDll.EventActionStubModel eventActionModel = new WebServiceStubDll.EventActionStubModel();

            eventActionModel.WorkflowInfo = new WebServiceStubDll.WorkflowInfoStubModel();
            eventActionModel.WorkflowInfo.WorkflowUID = eventActionTable.Uuid.ToString();
            eventActionModel.WorkflowInfo.Type = (int)eventActionTable.ConfigType;
            eventActionModel.WorkflowInfo.Name = eventActionTable.Name;
            eventActionModel.WorkflowInfo.Description = eventActionTable.Description;
            eventActionModel.WorkflowInfo.bEnable = eventActionTable.m_bEnable ? 1 : 0;
            // The schedule GUID goes out as a string; the incoming converter parses it back with
            // new Guid.
            eventActionModel.WorkflowInfo.ScheduleID = eventActionTable.m_nScheduleGuid.ToString();
            eventActionModel.WorkflowInfo.ReturnTime = (int)eventActionTable.m_nReturnTime;
            eventActionModel.WorkflowInfo.Level = (int)eventActionTable.m_nLevel;
            eventActionModel.WorkflowInfo.TalkIndex = (int)eventActionTable.m_nBroadcastFileIndex;
            eventActionModel.WorkflowInfo.TalkFileName = eventActionTable.m_strBroadcastFileName;
            // The composite type is sent as a keyword. Any value other than OR, AND or SEQUENCE
            // falls back to "OR", the same default the incoming converter uses for unknown text.
            if (eventActionTable.m_nCompositeEventType == CommonLib.COMPOSITE_EVENT_TYPE.OR)
            {
                eventActionModel.WorkflowInfo.Option = "OR";
            }
            else if (eventActionTable.m_nCompositeEventType == CommonLib.COMPOSITE_EVENT_TYPE.AND)
            {
                eventActionModel.WorkflowInfo.Option = "AND";
            }
            else if (eventActionTable.m_nCompositeEventType == CommonLib.COMPOSITE_EVENT_TYPE.SEQUENCE)
            {
                eventActionModel.WorkflowInfo.Option = "SEQUENCE";
            }
            else
            {
                eventActionModel.WorkflowInfo.Option = "OR";
            }
            eventActionModel.WorkflowInfo.Duration = (int)eventActionTable.m_nCompositeEventDurationTime;

            // The event list is always created, so with no events the stub carries an empty Event
            // list instead of null.
            eventActionModel.EventList = new WebServiceStubDll.EventListStubModel();
            eventActionModel.EventList.Event = new List<WebServiceStubDll.EventListStubModel.EventStubModel>();
            if (eventActionTable.m_lstEvent.Count > 0)
            {
                foreach (var _event in eventActionTable.m_lstEvent)
                {
                    WebServiceStubDll.EventListStubModel.EventStubModel eventStubModel = new WebServiceStubDll.EventListStubModel.EventStubModel();
                    eventStubModel.WorkflowUID = eventActionTable.Uuid.ToString();
                    eventStubModel.RootUID = _event.m_Uuid.ToString();
                    // Only the root GUID and unit type are sent for each event; the incoming side
                    // rebuilds each one as a plain BaseEvent.
                    eventStubModel.nEventType = (int)_event.m_nUnitType;

                    eventActionModel.EventList.Event.Add(eventStubModel);
                }
            }
            
            eventActionModel.ActionList = new WebServiceStubDll.ActionListStubModel();
            // The alarm-out and camera lists are created only when there is at least one action.
            // With an empty action list they are not assigned here.
            if (eventActionTable.m_lstAction.Count > 0)
            {
                eventActionModel.ActionList.AlarmOutAction = new List<WebServiceStubDll.ActionListStubModel.AlarmOutActionStubModel>();
                eventActionModel.ActionList.CameraAction = new List<WebServiceStubDll.ActionListStubModel.CameraActionStubModel>();

                foreach (var action in eventActionTable.m_lstAction)
                {
                    // Actions are split by unit type and cast to their concrete class. Actions
                    // whose type is neither ALARM_OUT nor CAMERA are skipped and not sent.
                    if (action.m_nUnitType == CommonLib.LOG_TYPE.ALARM_OUT)
                    {
                        WebServiceStubDll.ActionListStubModel.AlarmOutActionStubModel alarmOutAction = new WebServiceStubDll.ActionListStubModel.AlarmOutActionStubModel();
                        alarmOutAction.WorkflowUID = eventActionTable.Uuid.ToString();
                        alarmOutAction.TargetUID = action.m_Uuid.ToString();
                        alarmOutAction.bAlarmOutEnable = ((CommonLib.Channels.EventActionTable.RelayAction)action).m_bUse ? 1 : 0;

                        eventActionModel.ActionList.AlarmOutAction.Add(alarmOutAction);
                    }
                    else if (action.m_nUnitType == CommonLib.LOG_TYPE.CAMERA)
                    {
                        WebServiceStubDll.ActionListStubModel.CameraActionStubModel cameraAction = new WebServiceStubDll.ActionListStubModel.CameraActionStubModel();
                        cameraAction.WorkflowUID = eventActionTable.Uuid.ToString();
                        cameraAction.TargetUID = action.m_Uuid.ToString();
                        cameraAction.UseTalk = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bBroadcast ? 1 : 0;
                        // Index fields double as on/off flags: 0 means "off". For example, a
                        // preset enabled at index 3 is sent as 3, and a disabled preset is sent as
                        // 0 whatever index it holds.
                        cameraAction.nPresetIndex = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bPreset == true ? ((CommonLib.Channels.EventActionTable.CameraAction)action).m_nPresetIndex : 0;
                        // The instant-viewer value is sent as a number, not reduced to 0/1, so
                        // values above 1 survive the round trip.
                        cameraAction.bInstantViewer = (int)((CommonLib.Channels.EventActionTable.CameraAction)action).m_bInstantViewer;
                        cameraAction.bInstantViewerRecord = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bVideoExport ? 1 : 0;
                        cameraAction.ShowThumbnail = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bShowThumbnail ? 1 : 0;
                        // Tour, swing and group follow the same rule as the preset: the index is
                        // sent only when its flag is set, otherwise 0.
                        cameraAction.PTZTouring = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bTour ? ((CommonLib.Channels.EventActionTable.CameraAction)action).m_nTourIndex : 0;
                        cameraAction.PTZSwing = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bSwing ? ((CommonLib.Channels.EventActionTable.CameraAction)action).m_nSwingIndex : 0;
                        cameraAction.PTZGroup = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bGroup ? ((CommonLib.Channels.EventActionTable.CameraAction)action).m_nGroupIndex : 0;
                        // The recording time is sent only while recording is on. Because the
                        // incoming side treats 0 as "off", an enabled recording with a time of 0
                        // reads back as disabled.
                        cameraAction.eventRecordTimeSec = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bRecording ? (int)((CommonLib.Channels.EventActionTable.CameraAction)action).m_nRecordingTime : 0;
                        cameraAction.bRecordingStop = ((CommonLib.Channels.EventActionTable.CameraAction)action).m_bRecordingStop ? 1 : 0;

                        eventActionModel.ActionList.CameraAction.Add(cameraAction);
                    }
                    
                }
            }
            // Sound and popup flags live on the table itself but are sent as a single console
            // action; the incoming converter reads only the first entry.
            eventActionModel.ActionList.ConsoleAction = new List<WebServiceStubDll.ActionListStubModel.ConsoleActionStubModel>();
            WebServiceStubDll.ActionListStubModel.ConsoleActionStubModel consoleActionModel = new WebServiceStubDll.ActionListStubModel.ConsoleActionStubModel();
            consoleActionModel.WorkflowUID = eventActionTable.Uuid.ToString();
            consoleActionModel.bSound = eventActionTable.m_bSound ? 1 : 0;
            consoleActionModel.bPopUp = eventActionTable.m_bPopupMsg ? 1 : 0;

            eventActionModel.ActionList.ConsoleAction.Add(consoleActionModel);

            // The email flag is sent the same way, as one system-manager action.
            eventActionModel.ActionList.SystemManagerAction = new List<WebServiceStubDll.ActionListStubModel.SystemManagerActionStubModel>();
            WebServiceStubDll.ActionListStubModel.SystemManagerActionStubModel systemManagerAction = new WebServiceStubDll.ActionListStubModel.SystemManagerActionStubModel();
            systemManagerAction.WorkflowUID = eventActionTable.Uuid.ToString();
            systemManagerAction.bEmail = eventActionTable.m_bEmail ? 1 : 0;

            eventActionModel.ActionList.SystemManagerAction.Add(systemManagerAction);
            eventActionListStubModel.Workflow.Add(eventActionModel);

            return eventActionListStubModel;
        }

        /// <summary>
        /// Rebuilds one EventActionTable per workflow in the stub. A null or empty workflow list
        /// returns an empty list instead of throwing.
        /// </summary>
        public static List<CommonLib.Channels.EventActionTable> ConvertEventActionTable(WebServiceStubDll.EventActionListStubModel eventActionListStubModel)
        {
            List<CommonLib.Channels.EventActionTable> evetActionTableList = new List<CommonLib.Channels.EventActionTable>();
            if(eventActionListStubModel.Workflow != null && eventActionListStubModel.Workflow.Count > 0)
            {
                foreach(var eventActionModel in eventActionListStubModel.Workflow)
                {
                    CommonLib.Channels.EventActionTable eventActionTable = new CommonLib.Channels.EventActionTable();
                    // WorkflowUID and ScheduleID must both be valid GUID strings; a malformed one
                    // aborts the whole list.
                    eventActionTable.Uuid = new Guid(eventActionModel.WorkflowInfo.WorkflowUID);
                    eventActionTable.ConfigType = (CommonLib.Channels.CONFIGURATION_TYPE)eventActionModel.WorkflowInfo.Type;
                    eventActionTable.Name = eventActionModel.WorkflowInfo.Name;
                    eventActionTable.Description = eventActionModel.WorkflowInfo.Description;
                    eventActionTable.m_bEnable = eventActionModel.WorkflowInfo.bEnable != 0 ? true : false;
                    eventActionTable.m_nScheduleGuid = new Guid(eventActionModel.WorkflowInfo.ScheduleID);
                    // Signed stub integers are cast to uint, so a negative value wraps around. For
                    // example, -1 becomes 4294967295.
                    eventActionTable.m_nReturnTime = (uint)eventActionModel.WorkflowInfo.ReturnTime;
                    eventActionTable.m_nLevel = (uint)eventActionModel.WorkflowInfo.Level;
                    eventActionTable.m_nBroadcastFileIndex = (uint)eventActionModel.WorkflowInfo.TalkIndex;
                    eventActionTable.m_strBroadcastFileName = eventActionModel.WorkflowInfo.TalkFileName;
                    // The keyword comparison is exact and case-sensitive. A null, lowercase or
                    // unknown Option becomes OR.
                    eventActionTable.m_nCompositeEventType = (eventActionModel.WorkflowInfo.Option == "OR" ? CommonLib.COMPOSITE_EVENT_TYPE.OR : (eventActionModel.WorkflowInfo.Option == "AND" ? CommonLib.COMPOSITE_EVENT_TYPE.AND : (eventActionModel.WorkflowInfo.Option == "SEQUENCE" ? CommonLib.COMPOSITE_EVENT_TYPE.SEQUENCE : CommonLib.COMPOSITE_EVENT_TYPE.OR)));
                    eventActionTable.m_nCompositeEventDurationTime = (uint)eventActionModel.WorkflowInfo.Duration;

                    if(eventActionModel.EventList.Event != null)
                    {
                        foreach (var _event in eventActionModel.EventList.Event)
                        {
                            CommonLib.Channels.EventActionTable.BaseEvent BaseEvent = new CommonLib.Channels.EventActionTable.BaseEvent();
                            // Each event is rebuilt as a BaseEvent, whatever its unit type.
                            BaseEvent.m_Uuid = new Guid(_event.RootUID);
                            BaseEvent.m_nUnitType = (CommonLib.LOG_TYPE)_event.nEventType;

                            eventActionTable.m_lstEvent.Add(BaseEvent);
                        }
                    }

                    // Without an ActionList the table keeps the defaults of a new EventActionTable
                    // for actions, sound, popup and email.
                    if(eventActionModel.ActionList != null)
                    {
                        if (eventActionModel.ActionList.AlarmOutAction != null)
                        {
                            foreach (var alarmoutAction in eventActionModel.ActionList.AlarmOutAction)
                            {
                                CommonLib.Channels.EventActionTable.RelayAction alarmOut = new CommonLib.Channels.EventActionTable.RelayAction();
                                alarmOut.m_Uuid = new Guid(alarmoutAction.TargetUID);
                                alarmOut.m_bUse = alarmoutAction.bAlarmOutEnable != 0 ? true : false;
                                // The unit type is set explicitly because the outgoing converter
                                // chooses the stub list from it on the next round trip.
                                alarmOut.m_nUnitType = CommonLib.LOG_TYPE.ALARM_OUT;

                                eventActionTable.m_lstAction.Add(alarmOut);
                            }
                        }

                        if (eventActionModel.ActionList.CameraAction != null)
                        {
                            foreach (var cameraAction in eventActionModel.ActionList.CameraAction)
                            {
                                CommonLib.Channels.EventActionTable.CameraAction camera = new CommonLib.Channels.EventActionTable.CameraAction();
                                camera.m_Uuid = new Guid(cameraAction.TargetUID);
                                // UseTalk counts as on only when it is positive, so a negative
                                // value reads as off here, while the other flags below accept any
                                // nonzero value.
                                camera.m_bBroadcast = (cameraAction.UseTalk > 0 ? 1 : 0) != 0;
                                // A positive index switches the preset on. The index is copied
                                // only in that case, so zero or a negative value leaves
                                // m_nPresetIndex at its default.
                                camera.m_bPreset = (cameraAction.nPresetIndex > 0 ? 1 : 0) != 0;
                                if(camera.m_bPreset)
                                {
                                    camera.m_nPresetIndex = cameraAction.nPresetIndex;
                                }
                                camera.m_bInstantViewer = (uint)cameraAction.bInstantViewer;
                                camera.m_bVideoExport = cameraAction.bInstantViewerRecord != 0 ? true : false;
                                camera.m_bShowThumbnail = cameraAction.ShowThumbnail != 0 ? true : false;
                                // The tour, swing and group indexes are stored even when they are
                                // 0. The matching flag is on exactly when the index is nonzero,
                                // which reverses the outgoing encoding.
                                camera.m_nTourIndex = cameraAction.PTZTouring;
                                camera.m_bTour = cameraAction.PTZTouring != 0 ? true : false;
                                camera.m_nSwingIndex = cameraAction.PTZSwing;
                                camera.m_bSwing = cameraAction.PTZSwing != 0 ? true : false;
                                camera.m_nGroupIndex = cameraAction.PTZGroup;
                                camera.m_bGroup = cameraAction.PTZGroup != 0 ? true : false;
                                // The recording time is cast to uint before the flag is derived; a
                                // value of 0 turns recording off.
                                camera.m_nRecordingTime = (uint)cameraAction.eventRecordTimeSec;
                                camera.m_bRecording = cameraAction.eventRecordTimeSec != 0 ? true : false;
                                camera.m_bRecordingStop = cameraAction.bRecordingStop != 0 ? true : false;
                                camera.m_nUnitType = CommonLib.LOG_TYPE.CAMERA;

                                eventActionTable.m_lstAction.Add(camera);
                            }
                        }

                        // Only the first console action is read, which matches the single entry
                        // the outgoing converter writes. An empty list leaves sound and popup at
                        // their defaults.
                        if (eventActionModel.ActionList.ConsoleAction != null && eventActionModel.ActionList.ConsoleAction.Count > 0)
                        {
                            var consoleAction = eventActionModel.ActionList.ConsoleAction[0];
                            eventActionTable.m_bSound = consoleAction.bSound != 0 ? true : false;
                            eventActionTable.m_bPopupMsg = consoleAction.bPopUp != 0 ? true : false;
                        }

                        // The email flag comes from the first system-manager action only, and
                        // likewise stays at its default when the list is missing or empty.
                        if (eventActionModel.ActionList.SystemManagerAction != null && eventActionModel.ActionList.SystemManagerAction.Count > 0)
                        {
                            var systemManagerAction = eventActionModel.ActionList.SystemManagerAction[0];
                            eventActionTable.m_bEmail = systemManagerAction.bEmail != 0 ? true : false;
                        }
                            
                    }
                        
                    evetActionTableList.Add(eventActionTable);

                }
            }
            
            return evetActionTableList;
        }

        /// <summary>
        /// Wraps one Favorite as a list stub with a single entry. Camera slots become channels
        /// numbered from 1 in array order.
        /// </summary>
        public static WebServiceStubDll.FavoriteListStubModel ConvertFavorite(CommonLib.Channels.Favorite favorite)
        {
            WebServiceStubDll.FavoriteListStubModel favoriteListStubModel = new WebServiceStubDll.FavoriteListStubModel();
            favoriteListStubModel.Favorite = new List<WebServiceStubDll.FavoriteStubModel>();
            WebServiceStubDll.FavoriteStubModel favoriteModel = new WebServiceStubDll.FavoriteStubModel();

            favoriteModel.UID = favorite.Uuid.ToString();
            favoriteModel.Type = (int)favorite.ConfigType;
            favoriteModel.ParentUID = favorite.ParentUuid.ToString();
            favoriteModel.Name = favorite.Name;
            favoriteModel.Description = favorite.Description;
            // The layout pattern enum goes out as its integer value and is cast back to
            // LAYOUT_PATTERN on the way in.
            favoriteModel.Pattern = (int)favorite.m_nPattern;

            // When there are no camera slots the FavoriteChannel list is not created, so the stub
            // keeps its default for that property.
            if (favorite.m_lstCamGUID.Length > 0)
            {
                favoriteModel.FavoriteChannel = new List<WebServiceStubDll.FavoriteChannelStubModel>();
                for (int i = 0; i < favorite.m_lstCamGUID.Length; i++)
                {
                    WebServiceStubDll.FavoriteChannelStubModel favoriteChannelModel = new WebServiceStubDll.FavoriteChannelStubModel();
                    // Channels are 1-based: slot index 0 becomes Channel 1 and index 3 becomes
                    // Channel 4. Every slot is sent, including ones whose GUID is empty.
                    favoriteChannelModel.Channel = i + 1;
                    favoriteChannelModel.CamUID = favorite.m_lstCamGUID[i].ToString();

                    favoriteModel.FavoriteChannel.Add(favoriteChannelModel);
                }
            }

            favoriteListStubModel.Favorite.Add(favoriteModel);

            return favoriteListStubModel;
        }

        /// <summary>
        /// Rebuilds one Favorite per stub entry. A null or empty Favorite list returns an empty
        /// list.
        /// </summary>
        public static List<CommonLib.Channels.Favorite> ConvertFavorite(WebServiceStubDll.FavoriteListStubModel favoriteListStubModel)
        {
            List<CommonLib.Channels.Favorite> favoriteList = new List<CommonLib.Channels.Favorite>();

            if (favoriteListStubModel.Favorite != null && favoriteListStubModel.Favorite.Count > 0)
            {
                foreach(var favoriteModel in favoriteListStubModel.Favorite)
                {
                    CommonLib.Channels.Favorite favorite = new CommonLib.Channels.Favorite();

                    // UID and ParentUID must both be valid GUID strings, or the Guid constructor
                    // throws.
                    favorite.Uuid = new Guid(favoriteModel.UID);
                    favorite.ConfigType = (CommonLib.Channels.CONFIGURATION_TYPE)favoriteModel.Type;
                    favorite.ParentUuid = new Guid(favoriteModel.ParentUID);
                    favorite.Name = favoriteModel.Name;
                    favorite.Description = favoriteModel.Description;
                    favorite.m_nPattern = (CommonLib.LAYOUT_PATTERN)favoriteModel.Pattern;

                    if (favoriteModel.FavoriteChannel != null)
                    {
                        foreach (var favoriteChannelModel in favoriteModel.FavoriteChannel)
                        {
                            // Channel numbers are turned back into slot indexes by subtracting 1
                            // (Channel 1 goes to slot 0). A channel outside 1 to the array length
                            // makes the index access throw, and slots with no channel entry keep
                            // their default.
                            favorite.m_lstCamGUID[favoriteChannelModel.Channel - 1] = new Guid(favoriteChannelModel.CamUID);
                        }
                    }

                    favoriteList.Add(favorite);
                }
            }

            return favoriteList;
        }

        /// <summary>
        /// Converts every preset item of one PTZ control into a stub. Each stub carries the
        /// control's UUID as CameraUID, so all entries name the same camera.
        /// </summary>
        public static WebServiceStubDll.PresetListStubModel ConvertCameraPreset(CommonLib.Control.PtzCtrl ptzCtrl)
        {
            WebServiceStubDll.PresetListStubModel presetListStubModel = new WebServiceStubDll.PresetListStubModel();
            presetListStubModel.PRESET = new List<WebServiceStubDll.PresetStubModel>();

            foreach(var item in ptzCtrl.m_lstItem)
            {
                WebServiceStubDll.PresetStubModel presetModel = new WebServiceStubDll.PresetStubModel();

                presetModel.CameraUID = ptzCtrl.Uuid.ToString();
                // The uint index is cast to int, so indexes above int.MaxValue come out negative.
                presetModel.Index = (int)item.m_nIndex;
                presetModel.Name = item.m_strName;
                presetModel.Pan = item.m_fPan;
                presetModel.Tilt = item.m_fTilt;
                presetModel.Zoom = item.m_fZoom;

                presetListStubModel.PRESET.Add(presetModel);
            }

            return presetListStubModel;
        }

        /// <summary>
        /// Rebuilds preset items from a preset list. CameraUID is ignored, so the caller must
        /// already know which camera the items belong to. A null PRESET list gives an empty result.
        /// </summary>
        public static List<CommonLib.Control.PtzCtrl.ListItem> ConvertCameraPreset(WebServiceStubDll.PresetListStubModel presetListStubModel)
        {
            List<CommonLib.Control.PtzCtrl.ListItem> listItemList = new List<CommonLib.Control.PtzCtrl.ListItem>();

            if(presetListStubModel.PRESET != null)
            {
                foreach (var PRESET in presetListStubModel.PRESET)
                {
                    CommonLib.Control.PtzCtrl.ListItem listItem = new CommonLib.Control.PtzCtrl.ListItem();
                    // A negative stub index wraps when cast to uint. For example, -1 becomes
                    // 4294967295.
                    listItem.m_nIndex = (uint)PRESET.Index;
                    listItem.m_strName = PRESET.Name;
                    listItem.m_fPan = PRESET.Pan;
                    listItem.m_fTilt = PRESET.Tilt;
                    listItem.m_fZoom = PRESET.Zoom;

                    listItemList.Add(listItem);
                }
            }

            return listItemList;
        }

        /// <summary>
        /// Appends one item per stub entry to the caller's camera type list without clearing it
        /// first. A null Type list leaves the list unchanged.
        /// </summary>
        public static void ConvertCameraType(WebServiceStubDll.TypeConfigStubModel typeConfigStubModel, ref CommonLib.Control.CameraType cameraType)
        {
            if(typeConfigStubModel.Type != null)
            {
                foreach (var typeStubModel in typeConfigStubModel.Type)
                {
                    CommonLib.Control.CameraType.CameraTypeItem typeItem = new CommonLib.Control.CameraType.CameraTypeItem();
                    // Value must be a decimal string in uint range. UInt32.Parse throws on text
                    // such as "-1", "abc" or "4294967296", and entries added before the failure
                    // stay in the list.
                    typeItem.m_nValue = UInt32.Parse(typeStubModel.Value);
                    typeItem.m_strName = typeStubModel.Name;
                    cameraType.m_ltCameraTypeItem.Add(typeItem);
                }
            }
        }

        /// <summary>
        /// Works the same way as ConvertCameraType but fills the confirm type list, appending to it
        /// and parsing each Value with the same uint rules.
        /// </summary>
        public static void ConvertConfirmType(WebServiceStubDll.TypeConfigStubModel typeConfigStubModel, ref CommonLib.Control.ConfirmType confirmType)
        {
            if (typeConfigStubModel.Type != null)
            {
                foreach (var typeStubModel in typeConfigStubModel.Type)
                {
                    CommonLib.Control.ConfirmType.ConfirmTypeItem typeItem = new CommonLib.Control.ConfirmType.ConfirmTypeItem();
                    typeItem.m_nValue = UInt32.Parse(typeStubModel.Value);
                    typeItem.m_strName = typeStubModel.Name;
                    confirmType.m_ltConfirmTypeItem.Add(typeItem);
                }
            }
        }
    }
}
