/*
 * Receives messages from an ActiveMQ client and turns each one into a call on DataMan. Two
 * consumer callbacks and one exception callback wrap each incoming payload in a LogEvent and
 * enqueue it, locking on m_queEventData. A single worker thread, started by the full constructor,
 * dequeues the entries and passes each to NotifyEvent3. NotifyEvent3 picks a branch by type
 * string, deserializes the JSON with Json.NET, and calls the matching DataMan notification tagged
 * with m_nSMKey. The expected order is: construct with a DataMan, InitMOMStub to connect,
 * SetSessionID to record the login UID, PostLogin to add the consumers, and Release to stop. A
 * communication error is queued like any other message, so reconnection also runs on the worker
 * thread.
 */
namespace DllDataMan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;
    using System.Runtime.InteropServices;
    using LogLib;
    using LOG_TYPE = CommonLib.LOG_TYPE;
    using CommonLib;
    using CommonLib.Control;
    using CommonLib.Channels;
    using MQClient;
    using Newtonsoft.Json;

    public class MQServiceImplementation
    {
        /// <summary>
        /// Assignment or mapping update that NotifyEvent3 builds from a DBUpdateMsgNew or
        /// DBUpdateMsgMapping payload and hands to DataMan.NotifyAssginUpdate. The constructor
        /// creates every list, so a consumer can iterate them without null checks even when the
        /// message carried none.
        /// </summary>
        public class AlredorDBUpdateMsg
        {
            public int m_nType;
            public int m_nOperation;
            /// <summary>
            /// Holds the sender string copied from FromWhere, not a number, despite the prefix.
            /// </summary>
            public string m_nRequestUid;
            /// <summary>
            /// Filled from ChannelUIDList by the DBUpdateMsgNew branch, or from
            /// ChannelList.Original by the mapping branch.
            /// </summary>
            public List<string> m_lstChannelUIDList;
            /// <summary>
            /// Filled only by the mapping branch, from ChannelList.External. It stays empty for
            /// DBUpdateMsgNew.
            /// </summary>
            public List<string> m_lstExternalChannelUIDList;
            public List<string> m_lstParentUIDList;
            /// <summary>
            /// Filled only by the mapping branch, from ParentList.External.
            /// </summary>
            public List<string> m_lstExternalParentUIDList;
            public AlredorDBUpdateMsg()
            {
                m_nType = 0;
                m_nOperation = 0;
                m_nRequestUid = "";
                m_lstChannelUIDList = new List<string>();
                m_lstParentUIDList = new List<string>();
                m_lstExternalChannelUIDList = new List<string>();
                m_lstExternalParentUIDList = new List<string>();
            }
        }
        /// <summary>
        /// Site assignment notice for a child federation, handed to
        /// DataMan.NotifyChildFederationAssginUpdate. The lists start empty for the same reason as
        /// in AlredorDBUpdateMsg.
        /// </summary>
        public class AlredorChildFederationAssignUpdateMsg
        {
            public int m_nType;
            public int m_nOperation;
            public string m_nRequestUid;
            public List<string> m_lstSiteUIDList;
            public List<string> m_lstParentUIDList;
            public List<string> m_lstExternalParentUIDList;
            public AlredorChildFederationAssignUpdateMsg()
            {
                m_nType = 0;
                m_nOperation = 0;
                m_nRequestUid = "";
                m_lstSiteUIDList = new List<string>();
                m_lstParentUIDList = new List<string>();
                m_lstExternalParentUIDList = new List<string>();
            }
        }

        /// <summary>
        /// Queue entry that passes one received message from a listener callback to
        /// SendEventThread. NotifyEvent3 is fed from strType and objMQMessage only.
        /// </summary>
        public class LogEvent
        {
            #region Internal Members

            private int m_Cmd;
            private int m_Value;
            private byte[] m_MsgBuffer;
            public int m_nSize;

            /// <summary>
            /// Payload to dispatch. It is the inner message object from EventListenerFunc3, the raw
            /// string from TsEventListenerFunc, or null for a communication-error entry, whose
            /// branch never reads it.
            /// </summary>
            public object objMQMessage;
            /// <summary>
            /// Type key that must equal one of NotifyEvent3's branch strings exactly. An entry with
            /// any other key is dequeued and ignored.
            /// </summary>
            public string strType;

            #endregion Internal Members
            #region Public Members

            public LogEvent()
            {
                m_MsgBuffer = null;
                strType = "";
            }

            ~LogEvent()
            {
                if (m_MsgBuffer != null)
                {
                    m_MsgBuffer = null;
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="type"></param>
            /// <param name="objMQMsg"></param>
            public void Set(string type,
                 object objMQMsg)
            {
                strType = type;
                objMQMessage = objMQMsg;
            }

            public int GetCmd()
            {
                return m_Cmd;
            }

            public int GetValue()
            {
                return m_Value;
            }

            /// <summary>
            /// Returns null whenever m_nSize is 0, even if a buffer reference is held.
            /// </summary>
            public byte[] GetMsgBuffer()
            {
                if (m_nSize == 0)
                    return null;

                return m_MsgBuffer;
            }

            /// <summary>
            /// Drops only the buffer reference. m_nSize is left as it was.
            /// </summary>
            public void Clear()
            {
                if (m_MsgBuffer != null)
                {
                    m_MsgBuffer = null;
                }
            }
            #endregion Public Members
        }
        #region Internal Members

        /// <summary>
        /// CRUD operation value that, in the MDS model, exempts a DBUpdateMsg from the self-request
        /// filter in NotifyEvent3.
        /// </summary>
        public const int DB_NOTI_FEDERATION_CHANGE = 0x1600;

        public const int DB_NOTI_SSL_CHANGE = 0x5b26;

        /// <summary>
        /// Kept by InitMOMStub and SetServerInfo so the communication-error branch can reconnect to
        /// the same server.
        /// </summary>
        private string m_strServerIp;
        /// <summary>
        /// The reconnect branch only runs when this is above 0, so a port of 0 disables automatic
        /// reconnection.
        /// </summary>
        private UInt32 m_nServerPort;

        /// <summary>
        /// Receives every notification. m_nSMKey goes with each call as its first argument.
        /// </summary>
        private DataMan m_dataMan;
        private Guid m_nSMKey;

        private IntPtr m_pOnEventCallbackFunc;
        private IntPtr m_pOnExceptionCallbackFunc;

        /// <summary>
        /// Set by SetSessionID. NotifyEvent3 compares it with DBUpdateMsg request UIDs and with the
        /// PTZ owner in camera-control messages.
        /// </summary>
        private Guid m_nCurLogInUID;
        private Guid m_nCurLogInUserGruopID;
        private string m_strSessionID;

        /// <summary>
        /// Shared between the listener callbacks, which enqueue on the MQ client's threads, and
        /// SendEventThread, which dequeues. The queue object itself is the lock for every access.
        /// </summary>
        private Queue<LogEvent> m_queEventData;
        private Thread m_SendEventThread;
        /// <summary>
        /// Loop flag for SendEventThread. Release clears it, which also ends the reconnect retry
        /// loop and stops the thread from restarting itself after an exception.
        /// </summary>
        private bool m_bThread;


        private ActiveMQMessageClient m_MQClient;
        /// <summary>
        /// Created once in the full constructor and reused by PostLogin and InitMOMStub on every
        /// reconnect. The parameterless constructor leaves these, the client, the queue and the
        /// thread null.
        /// </summary>
        StubEventListener Dele_EventCallBack;
        StubEventListener Dele_TsEventCallBack;
        StubExceptionListener Dele_ExceptionListener;

        /// <summary>
        /// Use this for JSON.NET
        /// </summary>

        private JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore  // If some attribute is missed.
        };
        #endregion Internal Members
        #region Public Methods

        /// <summary>
        /// Builds an instance with no client, queue or thread. Release still completes on it:
        /// m_bThread is false so Disconnect is skipped, and both null checks pass.
        /// </summary>
        public MQServiceImplementation()
        {
            // Common
            m_strServerIp = null;
            m_nServerPort = 0;

            m_nCurLogInUID = new Guid();
            m_nSMKey = new Guid();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="nSMKey"></param>
        /// <param name="parentMan"></param>
        public MQServiceImplementation(Guid nSMKey,
                    DataMan parentMan)
        {
            // Common
            m_strServerIp = null;
            m_nServerPort = 0;

            m_nSMKey = nSMKey;
            m_dataMan = parentMan;
            m_MQClient = new ActiveMQMessageClient();
            m_queEventData = new Queue<LogEvent>();

            m_bThread = true;
            ThreadStart SendEventThreadStart = new ThreadStart(this.SendEventThread);
            m_SendEventThread = new Thread(SendEventThreadStart);
            m_SendEventThread.Name = "SendEventThread";
            m_SendEventThread.Start();

            m_nCurLogInUID = new Guid();

            Dele_EventCallBack = new StubEventListener(EventListenerFunc3);
            Dele_TsEventCallBack = new StubEventListener(TsEventListenerFunc);
            Dele_ExceptionListener = new StubExceptionListener(ExceptionListenerFunc);
        }

        /// <summary>
        /// Notifications dispatched after this call carry the new key. Entries already queued also
        /// get the new key, because the key is read at dispatch time.
        /// </summary>
        public void ChangeSMKey(Guid newSMKey)
        {
            m_nSMKey = newSMKey;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="message"></param>
        public void ExceptionListenerFunc(string ErrorCode, string message)
        {
            if (ErrorCode == ((int)MQEventLog.MQ_EVENT_ACTIVEMQ_EXE_COMMUNICATION_ERROR).ToString())
            {
                string type = ((int)MQEventLog.MQ_EVENT_ACTIVEMQ_EXE_COMMUNICATION_ERROR).ToString();
                LogEvent evt = new LogEvent();
                evt.Set(type, null);
                lock (m_queEventData)
                {
                    m_queEventData.Enqueue(evt);
                }
            }
        }

        /// <summary>
        /// Lets the garbage collector stop the worker thread and disconnect when Release was never
        /// called.
        /// </summary>
        ~MQServiceImplementation()
        {
            this.Release();
        }

        public void Release()
        {
            // Disconnect runs only while the worker is still flagged as running. A second Release,
            // for example explicit and then from the finalizer, skips it.
            if (m_bThread)
            {
                m_MQClient.Disconnect();
            }
            m_bThread = false;
            // Wait for its full execution
            if (m_SendEventThread != null && !m_SendEventThread.Join(5000))
            {
                if (m_SendEventThread.IsAlive)
                {
                    m_SendEventThread.Abort();
                    m_SendEventThread.Join();
                }
            }


            // Events still queued are discarded, not dispatched.
            if (m_queEventData != null)
            {
                if (m_queEventData.Count > 0)
                {
                    m_queEventData.Clear();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xml"></param>
        public void EventListenerFunc3(string xml)
        {
            Monitor.Enter(this.m_queEventData);

            String strXML = xml;
            try
            {
                MQMessage msg = JsonConvert.DeserializeObject<MQMessage>(strXML);
                // A null result, such as for the JSON literal null, is logged and dropped.
                if (msg == null)
                {
                    Monitor.Exit(this.m_queEventData);
                    LogManager.OutputDebugString(LDConst.ENABLE, this, $"[DllDataMan][EventListenerFunc3] xmlData is null", SUB_LOG_TYPE.SUB_DAEMON);
                    return;
                }
                LogEvent evt = new LogEvent();
                evt.Set(msg.mesgType, msg.message);
                m_queEventData.Enqueue(evt);
            }
            catch (Exception e)
            {
                // Malformed JSON drops only this message. The lock is released before logging so
                // the worker thread is not blocked.
                Monitor.Exit(this.m_queEventData);
                LogManager.OutputDebugString(LDConst.ENABLE, this, "[EXCEPTION] SmClientMan.EvnetListenerFunc3 : " + e.Message, SUB_LOG_TYPE.SUB_EXCEP);
                return;
            }
            Monitor.Exit(this.m_queEventData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strBuffer"></param>
        public void TsEventListenerFunc(string strBuffer)
        {
            Monitor.Enter(this.m_queEventData);

            try
            {
                if (strBuffer == null)
                {
                    Monitor.Exit(this.m_queEventData);
                    LogManager.OutputDebugString(LDConst.ENABLE, this, $"[DllDataMan][TsEventListenerFunc] xmlData is null", SUB_LOG_TYPE.SUB_DAEMON);
                    return;
                }
                LogEvent evt = new LogEvent();
                evt.Set("TransactionEventMessage", strBuffer);
                m_queEventData.Enqueue(evt);
            }
            catch (Exception e)
            {
                Monitor.Exit(this.m_queEventData);
                LogManager.OutputDebugString(LDConst.ENABLE, this, "[EXCEPTION] TsEvnetListenerFunc : " + e.Message, SUB_LOG_TYPE.SUB_EXCEP);
                return;
            }
            Monitor.Exit(this.m_queEventData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strType"></param>
        /// <param name="MQMsg"></param>
        /// <returns></returns>
        public int NotifyEvent3(string strType,
            object MQMsg)
        {
            try
            {
                if (strType == "DBUpdateMsg")
                {
                    // This is the only branch that uses jsonSettings. It is also the only DB
                    // update path that copies units.
                    DBUpdateMsg msg = JsonConvert.DeserializeObject<DBUpdateMsg>(MQMsg.ToString(), jsonSettings);
                    ALREDOR_CMS_DB_UPDATE data = new ALREDOR_CMS_DB_UPDATE();
                    {
                        data.uid = msg.UpdatedUnit;
                        data.parent_uid = msg.ParentUID;
                        data.uid_type = msg.Type;
                        data.operation = msg.CRUDOperation;
                        data.request_uid = msg.FromWhere;
                        data.units = msg.units;
                        // In the MDS model, an update that this client requested itself is skipped
                        // unless it is a federation change. The check is an ordinal match against
                        // Guid.ToString(), which is lowercase hyphenated. For example, a FromWhere
                        // of "1b2c…-…" matches its own UID, but the same GUID in uppercase or
                        // braces does not.
                        if (CommUtil.GetModelType() == MODEL_TYPE.MDS)
                        {
                            if (data.operation != DB_NOTI_FEDERATION_CHANGE)
                            {
                                // 자기자신이 요청한 경우 무시한다.
                                if (data.request_uid == m_nCurLogInUID.ToString())
                                {
                                    return (int)CMErrorCode.EC_SUCCESS;
                                }
                            }
                        }
                        m_dataMan.NotifySMDBUpdate(m_nSMKey, data);
                    }
                }
                else if (strType == "DBUpdateMsgList")
                {
                    // A null list, from a payload of null, makes the foreach throw and the message
                    // is dropped. Each element keeps only uid, parent, type, operation and
                    // requester, without units.
                    List<DBUpdateMsg> msgList = JsonConvert.DeserializeObject<List<DBUpdateMsg>>(MQMsg.ToString());
                    List<ALREDOR_CMS_DB_UPDATE> updateList = new List<ALREDOR_CMS_DB_UPDATE>();
                    foreach (DBUpdateMsg msg in msgList)
                    {
                        ALREDOR_CMS_DB_UPDATE data = new ALREDOR_CMS_DB_UPDATE();
                        {
                            data.uid = msg.UpdatedUnit;
                            data.parent_uid = msg.ParentUID;
                            data.uid_type = msg.Type;
                            data.operation = msg.CRUDOperation;
                            data.request_uid = msg.FromWhere;
                            updateList.Add(data);
                        }
                    }
                    m_dataMan.NotifyUpdateChannels(updateList);
                }
                
                else if (strType == "DBUpdateMsgEntityList")
                {
                    // Same conversion as DBUpdateMsgList, but the result goes to
                    // NotifyUpdateEntities instead of NotifyUpdateChannels.
                    List<DBUpdateMsg> msgList = JsonConvert.DeserializeObject<List<DBUpdateMsg>>(MQMsg.ToString());
                    List<ALREDOR_CMS_DB_UPDATE> updateList = new List<ALREDOR_CMS_DB_UPDATE>();
                    foreach (DBUpdateMsg msg in msgList)
                    {
                        ALREDOR_CMS_DB_UPDATE data = new ALREDOR_CMS_DB_UPDATE();
                        {
                            data.uid = msg.UpdatedUnit;
                            data.parent_uid = msg.ParentUID;
                            data.uid_type = msg.Type;
                            data.operation = msg.CRUDOperation;
                            data.request_uid = msg.FromWhere;
                            updateList.Add(data);
                        }
                    }
                    m_dataMan.NotifyUpdateEntities(updateList);
                }
                else if (strType == "DBUpdateMsgNew")
                {
                    // Unlike DBUpdateMsg, this branch has no self-request filter. The external
                    // lists stay empty.
                    DBUpdateMsgNew msg = JsonConvert.DeserializeObject<DBUpdateMsgNew>(MQMsg.ToString());
                    AlredorDBUpdateMsg evt = new AlredorDBUpdateMsg();
                    {
                        evt.m_nType = msg.Type;
                        evt.m_nOperation = msg.CRUDOperation;
                        evt.m_nRequestUid = msg.FromWhere;
                        // A missing list leaves the matching AlredorDBUpdateMsg list empty. A present
                        // list with a null UID array throws and drops the message.
                        if (msg.ChannelUIDList != null)
                        {
                            for (int i = 0; i < msg.ChannelUIDList.UID.Length; i++)
                                evt.m_lstChannelUIDList.Add(msg.ChannelUIDList.UID[i]);
                        }
                        if (msg.ParentUIDList != null)
                        {
                            for (int i = 0; i < msg.ParentUIDList.UID.Length; i++)
                                evt.m_lstParentUIDList.Add(msg.ParentUIDList.UID[i]);
                        }
                    }
                    m_dataMan.NotifyAssginUpdate(m_nSMKey, evt);
                }
                else if (strType == "DBUpdateMsgMapping")
                {
                    // Splits each list by origin: External UIDs go to the external lists, and
                    // Original UIDs go to the regular lists. A missing half leaves its list empty.
                    DBUpdateMsgMapping msg = JsonConvert.DeserializeObject<DBUpdateMsgMapping>(MQMsg.ToString());
                    AlredorDBUpdateMsg evt = new AlredorDBUpdateMsg();
                    {
                        evt.m_nType = msg.Type;
                        evt.m_nOperation = msg.CRUDOperation;
                        evt.m_nRequestUid = msg.FromWhere;
                        if (msg.ChannelList != null)
                        {
                            if (msg.ChannelList.External != null)
                            {
                                for (int i = 0; i < msg.ChannelList.External.UID.Length; i++)
                                    evt.m_lstExternalChannelUIDList.Add(msg.ChannelList.External.UID[i]);
                            }
                            if (msg.ChannelList.Original != null)
                            {
                                for (int i = 0; i < msg.ChannelList.Original.UID.Length; i++)
                                    evt.m_lstChannelUIDList.Add(msg.ChannelList.Original.UID[i]);
                            }
                        }
                        if (msg.ParentList != null)
                        {
                            if (msg.ParentList.External != null)
                            {
                                for (int i = 0; i < msg.ParentList.External.UID.Length; i++)
                                    evt.m_lstExternalParentUIDList.Add(msg.ParentList.External.UID[i]);
                            }
                            if (msg.ParentList.Original != null)
                            {
                                for (int i = 0; i < msg.ParentList.Original.UID.Length; i++)
                                    evt.m_lstParentUIDList.Add(msg.ParentList.Original.UID[i]);
                            }
                        }
                    }
                    m_dataMan.NotifyAssginUpdate(m_nSMKey, evt);
                }
                else if (strType == "EventMessageNotification")
                {
                    // Every GUID field must parse. A missing or malformed SourceID or
                    // SourceParentID makes the Guid constructor throw, and the whole event is
                    // dropped.
                    EventMessageNotification msg = JsonConvert.DeserializeObject<EventMessageNotification>(MQMsg.ToString());
                    CommonLib.Control.Log log = new CommonLib.Control.Log();
                    {
                        log.m_nLogID = msg.ID;
                        log.m_nType = (LOG_TYPE)(uint)msg.Type;
                        log.Uuid = new Guid(msg.SourceID);
                        log.m_DeviceUuid = new Guid(msg.SourceParentID);
                        log.m_strUser = msg.UserID;
                        log.m_strKeyword = msg.ResultKeyword;
                        log.m_strDescription = msg.ResultDescription;
                        log.m_strName = msg.Classification;
                        log.m_nDeviceTime = (ulong)msg.OccurrenceTime;
                        // DetectionTime is narrowed to int and read as Unix seconds in local time.
                        // OccurrenceTime is stored raw as the device time.
                        log.m_tTime = CommUtil.ConvertTimeTToDateTime((int)msg.DetectionTime, DateTimeKind.Local);
                        log.m_nResCode = (RES_CODE)msg.Operation;
                        log.m_nStatus = (CONFIRM_STATUS)msg.Status;
                        log.m_nSubLogType = (uint)msg.SubType;
                        log.m_nSourceType = (uint)msg.SourceType;
                        if (msg.MetaInfo != null)
                        {
                            // ElementID is parsed outside the inner try, so a bad ElementID drops
                            // the message. The try covers only the Message read.
                            log.m_nElementID = new Guid(msg.MetaInfo.ElementID);
                            try
                            {
                                if (msg.MetaInfo.Message != null)
                                {
                                    log.m_strLogMsg = msg.MetaInfo.Message;
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }

                        // Each key and value pair is copied into a fresh MQ_Event. A "message" key
                        // overwrites any text taken from MetaInfo, because it is applied later.
                        // For example, MetaInfo.Message "A" and a parameter message "B" leave
                        // m_strLogMsg as "B".
                        if (msg.Parameter != null && msg.Parameter.Length > 0)
                        {
                            MQ_Event parameter = new MQ_Event();
                            for (int i = 0; i < msg.Parameter.Length; i++)
                            {
                                parameter.Parameter.Add(msg.Parameter[i].key, msg.Parameter[i].value);
                                if (msg.Parameter[i].key == "message")
                                {
                                    log.m_strLogMsg = string.Format("{0}", msg.Parameter[i].value);
                                }
                            }
                            log.m_evtExtraInfo = parameter;
                        }
                        m_dataMan.NotifyEventLog(m_nSMKey, log);
                    }
                }
                else if (strType == "DBUpdateNotiDeviceAssignment")
                {
                    // Parent lists are split into External and Original the same way as in the
                    // mapping branch. SiteUIDList, however, is a plain string array with no UID
                    // wrapper.
                    DBUpdateNotiDeviceAssignment msg = JsonConvert.DeserializeObject<DBUpdateNotiDeviceAssignment>(MQMsg.ToString());
                    AlredorChildFederationAssignUpdateMsg evt = new AlredorChildFederationAssignUpdateMsg();
                    {
                        evt.m_nType = msg.Type;
                        evt.m_nOperation = msg.CRUDOperation;
                        evt.m_nRequestUid = msg.FromWhere;
                        if (msg.ParentList != null)
                        {
                            if (msg.ParentList.External != null)
                            {
                                for (int i = 0; i < msg.ParentList.External.UID.Length; i++)
                                    evt.m_lstExternalParentUIDList.Add(msg.ParentList.External.UID[i]);
                            }
                            if (msg.ParentList.Original != null)
                            {
                                for (int i = 0; i < msg.ParentList.Original.UID.Length; i++)
                                    evt.m_lstParentUIDList.Add(msg.ParentList.Original.UID[i]);
                            }
                        }
                        if (msg.SiteUIDList != null)
                        {
                            for (int i = 0; i < msg.SiteUIDList.Length; i++)
                                evt.m_lstSiteUIDList.Add(msg.SiteUIDList[i]);
                        }
                    }
                    m_dataMan.NotifyChildFederationAssginUpdate(m_nSMKey, evt);
                }
                else if (strType == "MsgCMSLogConfirmAnnouncement")
                {
                    // The announced confirmation time goes into m_tConfirmTime, not m_tTime.
                    // subType supplies the log type, and no device time, source type or element is
                    // set.
                    MsgCMSLogConfirmAnnouncement msg = JsonConvert.DeserializeObject<MsgCMSLogConfirmAnnouncement>(MQMsg.ToString());
                    CommonLib.Control.Log log = new CommonLib.Control.Log();
                    {
                        log.m_nLogID = msg.logID;
                        log.m_nType = (LOG_TYPE)(uint)msg.subType;
                        log.Uuid = new Guid(msg.uid);
                        log.m_DeviceUuid = new Guid(msg.deviceUID);
                        log.m_strUser = msg.userID;
                        log.m_strKeyword = msg.keyword;
                        log.m_strDescription = msg.description;
                        log.m_strName = msg.className;
                        log.m_tConfirmTime = CommUtil.ConvertTimeTToDateTime((int)msg.confirmTime, DateTimeKind.Local);
                        log.m_nResCode = (RES_CODE)msg.resCode;
                        log.m_nStatus = (CONFIRM_STATUS)msg.logStatus;
                        if (msg.Parameter != null && msg.Parameter.Length > 0)
                        {
                            MQ_Event parameter = new MQ_Event();
                            for (int i = 0; i < msg.Parameter.Length; i++)
                            {
                                parameter.Parameter.Add(msg.Parameter[i].key, msg.Parameter[i].value);
                            }
                            log.m_evtExtraInfo = parameter;
                        }
                    }
                    m_dataMan.NotifyEventLog(m_nSMKey, log);
                }
                else if (strType == "MsgCMSCameraControlChangedNotification")
                {
                    MsgCMSCameraControlChangedNotification msg = JsonConvert.DeserializeObject<MsgCMSCameraControlChangedNotification>(MQMsg.ToString());

                    // 다른 CMS에서 ptz 권한을 가져간 경우
                    if (msg.status != null && msg.status != "" && m_nCurLogInUID != new Guid(msg.status))
                    {
                        CommonLib.Control.PtzAuthority ptzAuthority = new CommonLib.Control.PtzAuthority();
                        ptzAuthority.Uuid = new Guid(msg.cameraUID);
                        ptzAuthority.m_resCode = RES_CODE.RC_SUCCESS;
                        m_dataMan.NotifyPTZAuthority(m_nSMKey, ptzAuthority);
                    }
                }
                else if (strType == "MsgForcedDisconnect")
                {
                    // Turns the notice into a synthetic login-failure log with result
                    // RC_EXIST_USER for the named user. No log ID, time or source is set.
                    MsgForcedDisconnect msg = JsonConvert.DeserializeObject<MsgForcedDisconnect>(MQMsg.ToString());
                    
                    CommonLib.Control.Log log = new CommonLib.Control.Log();
                    {
                        log.m_nType = CommonLib.LOG_TYPE.LOG_TYPE_USER_LOGIN;
                        log.m_nStatus = CONFIRM_STATUS.CONFIRM_STATUS_FAIL;
                        log.m_nResCode = RES_CODE.RC_EXIST_USER;
                        log.m_strUser = msg.name;
                    }
                    m_dataMan.NotifyEventLog(m_nSMKey, log);
                }
                else if (strType == "assign_device")
                {
                    // Uses per-call settings that keep default values. TargetID becomes the new
                    // media gateway, and each mapping entry adds one device with its previous
                    // gateway (MappingPID) and device (MappingID).
                    MappingListUpdateList msg = JsonConvert.DeserializeObject<MappingListUpdateList>(MQMsg.ToString(), new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        DefaultValueHandling = DefaultValueHandling.Include
                    });
                    CommonLib.Control.ChangeMediagatewayInfo evt = new CommonLib.Control.ChangeMediagatewayInfo();
                    {
                        evt.m_NewMediagatewayUuid = new Guid(msg.TargetID);
                        if (msg.Mapping != null)
                        {
                            foreach (MappingListUpdate map in msg.Mapping)
                            {
                                CommonLib.Control.ChangeMediagatewayInfo.DeviceInfo info = new CommonLib.Control.ChangeMediagatewayInfo.DeviceInfo();
                                {
                                    info.m_OldMediagatewayUuid = new Guid(map.MappingPID);
                                    info.m_DeviceUuid = new Guid(map.MappingID);
                                }
                                evt.ltDevice.Add(info);
                            }
                        }
                    }
                    m_dataMan.NotifyChangeMediagateway(m_nSMKey, evt);
                }
                else if (strType == "MsgAnnouncement")
                {
                    // The ID and date strings go to DataMan unparsed.
                    MsgAnnouncement msg = JsonConvert.DeserializeObject<MsgAnnouncement>(MQMsg.ToString());

                    String strAnnounDate = msg.AnnouncementDate;
                    String strAnnounID = msg.AnnouncementID;

                    m_dataMan.NotifyAnnouncement(m_nSMKey, strAnnounID, strAnnounDate);
                }
                else if (strType == "ActionMessage")
                {
                    ActionMessage msg = JsonConvert.DeserializeObject<ActionMessage>(MQMsg.ToString(), new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        DefaultValueHandling = DefaultValueHandling.Include
                    });
                    // Fills the action from its type and subtype, an optional copy of the
                    // triggering event log converted like the EventMessageNotification branch
                    // (without the "message" parameter override), optional live-view and PTZ
                    // camera data, and the target.
                    CommonLib.Channels.EventActionInfo evt = new CommonLib.Channels.EventActionInfo(new Guid(), new Guid());
                    {
                        evt.m_strID = msg.ID;
                        evt.m_nActionType = (uint)msg.Type;
                        evt.m_nActionSubType = (uint)msg.SubType;
                        if (msg.MetaInfo != null)
                        {
                            if (msg.MetaInfo.EventMessageNotification != null)
                            {

                                // 전달 받은 이벤트로그 정보 채우기.
                                evt.m_MetaInfo.m_Log.m_nLogID = msg.MetaInfo.EventMessageNotification.ID;
                                evt.m_MetaInfo.m_Log.m_nType = (LOG_TYPE)(uint)msg.MetaInfo.EventMessageNotification.Type;
                                evt.m_MetaInfo.m_Log.Uuid = new Guid(msg.MetaInfo.EventMessageNotification.SourceID);
                                evt.m_MetaInfo.m_Log.m_DeviceUuid = new Guid(msg.MetaInfo.EventMessageNotification.SourceParentID);
                                evt.m_MetaInfo.m_Log.m_strUser = msg.MetaInfo.EventMessageNotification.UserID;
                                evt.m_MetaInfo.m_Log.m_strKeyword = msg.MetaInfo.EventMessageNotification.ResultKeyword;
                                evt.m_MetaInfo.m_Log.m_strDescription = msg.MetaInfo.EventMessageNotification.ResultDescription;
                                evt.m_MetaInfo.m_Log.m_strName = msg.MetaInfo.EventMessageNotification.Classification;
                                evt.m_MetaInfo.m_Log.m_nDeviceTime = (ulong)msg.MetaInfo.EventMessageNotification.OccurrenceTime;
                                evt.m_MetaInfo.m_Log.m_tTime = CommUtil.ConvertTimeTToDateTime((int)msg.MetaInfo.EventMessageNotification.DetectionTime, DateTimeKind.Local);
                                evt.m_MetaInfo.m_Log.m_nResCode = (RES_CODE)msg.MetaInfo.EventMessageNotification.Operation;
                                evt.m_MetaInfo.m_Log.m_nStatus = (CONFIRM_STATUS)msg.MetaInfo.EventMessageNotification.Status;
                                evt.m_MetaInfo.m_Log.m_nSubLogType = (uint)msg.MetaInfo.EventMessageNotification.SubType;
                                evt.m_MetaInfo.m_Log.m_nSourceType = (ulong)msg.MetaInfo.EventMessageNotification.SourceType;
                                if (msg.MetaInfo.EventMessageNotification.Parameter != null && msg.MetaInfo.EventMessageNotification.Parameter.Length > 0)
                                {
                                    MQ_Event parameter = new MQ_Event();
                                    for (int i = 0; i < msg.MetaInfo.EventMessageNotification.Parameter.Length; i++)
                                    {
                                        parameter.Parameter.Add(msg.MetaInfo.EventMessageNotification.Parameter[i].key, msg.MetaInfo.EventMessageNotification.Parameter[i].value);
                                    }
                                    evt.m_MetaInfo.m_Log.m_evtExtraInfo = parameter;
                                }
                            }
                            if (msg.MetaInfo.InstantViewer != null)
                            {
                                // 전달 받은 라이브 뷰어 정보 채우기.
                                evt.m_MetaInfo.m_InstantViewer.m_cameraGuid = new Guid(msg.MetaInfo.InstantViewer.CamID);
                            }
                        }

                        // 전달 받은 라이브 뷰어 정보 채우기.
                        if (msg.MetaInfo != null && msg.MetaInfo.InstantViewer != null)
                        {
                            evt.m_MetaInfo.m_InstantViewer.m_cameraGuid = new Guid(msg.MetaInfo.InstantViewer.CamID);
                        }

                        // 전달 받은 PTZ 관련 정보 채우기.
                        if (msg.MetaInfo != null && msg.MetaInfo.CameraPTZ != null)
                        {
                            for (int i = 0; i < msg.MetaInfo.CameraPTZ.Length; i++)
                            {
                                CommonLib.Channels.EventActionInfo.ImmervisionPresetInfo immv = new EventActionInfo.ImmervisionPresetInfo();
                                immv.m_nCamGUID = new Guid(msg.MetaInfo.CameraPTZ[i].camID);
                                immv.m_nCamType = (CAMERA_SUBTYPE)msg.MetaInfo.CameraPTZ[i].cameraType;
                                immv.m_nEventActionType = (uint)msg.MetaInfo.CameraPTZ[i].actionType;

                                // 프리셋 정보는 이미지가 발생한 정보에서만 설정되어 있으므로, 정보가 있는 경우에만 체크.
                                if (msg.MetaInfo.CameraPTZ[i].presetInfo != null)
                                {
                                    immv.m_PresetInfo.m_nIsAbsolute = (uint)msg.MetaInfo.CameraPTZ[i].presetInfo.isAbsolute;
                                    immv.m_PresetInfo.m_nIndex = (uint)msg.MetaInfo.CameraPTZ[i].presetInfo.index;
                                    immv.m_PresetInfo.m_nPan = (float)msg.MetaInfo.CameraPTZ[i].presetInfo.pan;
                                    immv.m_PresetInfo.m_nTilt = (float)msg.MetaInfo.CameraPTZ[i].presetInfo.tilt;
                                    immv.m_PresetInfo.m_nZoom = (float)msg.MetaInfo.CameraPTZ[i].presetInfo.zoom;
                                }

                                evt.m_MetaInfo.m_lstImmvPresetInfo.Add(immv);
                            }
                        }

                        // 타겟 설정하기.
                        Guid tarDevGuid = Guid.Empty;
                        // A missing Target throws and drops the action. A Target ID that is not a
                        // GUID does not throw and falls back to Guid.Empty, unlike the other GUID
                        // fields in this branch.
                        if (Guid.TryParse(msg.Target.ID, out tarDevGuid))
                        {
                            evt.m_Target.m_Guid = tarDevGuid;
                        }
                        else
                        {
                            evt.m_Target.m_Guid = Guid.Empty;
                        }
                        evt.m_Target.m_nType = (uint)msg.Target.Type;
                    }
                    m_dataMan.NotifyActionMessage(m_nSMKey, evt);
                }
                else if (strType == "add_mapping_msg")
                {
                    // No JSON is parsed here: the payload must already be a MappingListUpdateList
                    // instance. Any other object throws InvalidCastException, which the outer
                    // catch logs. The final argument separates an add (false) from a delete
                    // (true).
                    MappingListUpdateList data = (MappingListUpdateList)MQMsg;
                    m_dataMan.NotifyMappingUpdate(m_nSMKey, data, false);
                }
                else if (strType == "delete_mapping_msg")
                {
                    MappingListUpdateList data = (MappingListUpdateList)MQMsg;
                    m_dataMan.NotifyMappingUpdate(m_nSMKey, data, true);
                }
                else if (strType == "TransactionEventMessage")
                {
                    // The payload is the raw string queued by TsEventListenerFunc.
                    String str = (String)MQMsg;
                    MQ_Event evt = JsonConvert.DeserializeObject<MQ_Event>(str);
                    CommonLib.Control.Log log = new CommonLib.Control.Log();
                    {
                        // An id that is not numeric leaves m_nLogID at 0, because TryParse sets
                        // its out value to 0 on failure.
                        long.TryParse(evt.id, out log.m_nLogID);
                        log.m_nType = (LOG_TYPE)(uint)evt.type;
                        log.Uuid = new Guid(evt.sourceID);
                        log.m_DeviceUuid = new Guid(evt.sourcePID);
                        // systemUuid is optional and yields Guid.Empty when absent. A present but
                        // malformed value throws.
                        log.m_systemUuid = evt.systemUuid == null ? Guid.Empty : new Guid(evt.systemUuid);
                        
                        log.m_nDeviceTime = (ulong)evt.occurrenceTime;
                        log.m_tTime = CommUtil.ConvertTimeTToDateTime((int)evt.detectionTime, DateTimeKind.Local);
                        log.m_nStatus = (CONFIRM_STATUS)evt.status;
                        // A status of NONE is stored as NOT_CHECK, so the event shows as
                        // unconfirmed.
                        if (log.m_nStatus == CONFIRM_STATUS.CONFIRM_STATUS_NONE)
                        {
                            log.m_nStatus = CONFIRM_STATUS.CONFIRM_STATUS_NOT_CHECK;
                        }
                        log.m_nSubLogType = (uint)evt.subType;
                        // The first matching rule sets the source type. SYSTEM_RECOVER gives the
                        // system type. Types strictly between DEVICE_DETECT_SENSOR and DB_ADD give
                        // the sensor module, with both bounds excluded. ACCESS_BLOCKING stores its
                        // own LOG_TYPE value. Every other type uses the sourceType from the
                        // message.
                        if ((int)log.m_nType == (int)LOG_TYPE.LOG_TYPE_SYSTEM_RECOVER)
                        {
                            log.m_nSourceType = (uint)LOG_SOURCE_TYPE.TYPE_SYSTEM;
                        }
                        else if ((uint)log.m_nType > (uint)LOG_TYPE.LOG_TYPE_DEVICE_DETECT_SENSOR && (uint)log.m_nType < (uint)LOG_TYPE.LOG_TYPE_DB_ADD)
                        {
                            // 센서 타입 설정.
                            log.m_nSourceType = (uint)LOG_SOURCE_TYPE.TYPE_SENSOR_MODULE;
                        }
                        else if ((int)log.m_nType == (int)LOG_TYPE.LOG_TYPE_SYSTEM_USER_ACCESS_BLOCKING)
                        {
                            log.m_nSourceType = (uint)LOG_TYPE.LOG_TYPE_SYSTEM_USER_ACCESS_BLOCKING;
                        }
                        else
                        {
                            log.m_nSourceType = (uint)evt.sourceType;
                        }
                        // The whole parsed MQ_Event is kept as extra info, and the lookups below
                        // read its Parameter map.
                        log.m_evtExtraInfo = evt;
                        // Parameter values override fields set above. For example, subType "7"
                        // replaces evt.subType with 7. uint.Parse, UInt64.Parse and the Guid
                        // constructor throw on malformed text, which drops the whole event rather
                        // than skipping the field.
                        if (evt.Parameter != null)
                        {
                            String strValue = "";
                            if (evt.Parameter.TryGetValue("message", out strValue))
                            {
                                log.m_strLogMsg = string.Format("{0}", strValue);
                            }

                            if (evt.Parameter.TryGetValue("elementID", out strValue))
                            {
                                log.m_nElementID = new Guid(strValue);
                            }

                            if (evt.Parameter.TryGetValue("userID", out strValue))
                            {
                                log.m_strUser = string.Format("{0}", strValue);
                            }

                            if (evt.Parameter.TryGetValue("subType", out strValue))
                            {
                                log.m_nSubLogType = uint.Parse(strValue);
                            }
                            if (evt.Parameter.TryGetValue("playtime", out strValue))
                            {
                                log.PlayTimeTick = UInt64.Parse(strValue);
                            }
                        }
                    }
                    m_dataMan.NotifyEventLog(m_nSMKey, log);
                }
                else if (strType == ((int)MQEventLog.MQ_EVENT_ACTIVEMQ_EXE_COMMUNICATION_ERROR).ToString())
                {
                    // 연결 끊김.
                    m_MQClient.Disconnect();
                    // Reconnection blocks the worker thread, so no other queued message is
                    // dispatched until this branch returns.
                    LogManager.OutputDebugString(LDConst.ENABLE, this, "MOM Disconnect!!!", SUB_LOG_TYPE.SUB_DAEMON);

                    if (m_nServerPort > 0)
                    {
                        string strClientIp = "";
                        uint nErrStatus = 0;

                        // First attempt, made immediately. InitMOMStub disconnects again and
                        // reuses the stored IP and port.
                        bool retVal = InitMOMStub(m_strServerIp, m_nServerPort, ref strClientIp, ref nErrStatus);
                        if (retVal == true)
                        {
                            // RePostLogin only clears the stored session ID. NotifyMOMReconnect
                            // then tells DataMan that the connection is back.
                            RePostLogin();

                            m_dataMan.NotifyMOMReconnect(m_nSMKey);
                            LogManager.OutputDebugString(LDConst.ENABLE, this, "MOM Reconnect Success !!!", SUB_LOG_TYPE.SUB_DAEMON);
                        }
                        else
                        {
                            // MOM 서버의 재기동을 대기한다. 
                            Thread.Sleep(10000);
                            // Without the RST model, retries are bounded. Each failure increments
                            // the counter and sleeps 10 s, and the loop exits once the count
                            // exceeds 20. That gives 21 looped attempts after the first 10 s wait,
                            // or about 220 s in total. In the RST model the loop runs until it
                            // succeeds or Release clears m_bThread.
                            int retryCount = 0;
                            bool unBound = false;
                            if (CommUtil.GetModelType() == MODEL_TYPE.RST)
                            {
                                unBound = true;
                            }
                            while (retVal == false)
                            {
                                // && binds tighter than ||, so this reads as (retryCount > 20 &&
                                // !unBound) || !m_bThread.
                                if (retryCount > 20 && unBound == false || m_bThread == false)
                                {
                                    break;
                                }
                                retVal = InitMOMStub(m_strServerIp, m_nServerPort, ref strClientIp, ref nErrStatus);
                                if (retVal == false)
                                {
                                    retryCount++;
                                    Thread.Sleep(10000);
                                }
                            }

                            if (retVal == true)
                            {
                                RePostLogin();

                                LogManager.OutputDebugString(LDConst.ENABLE, this, "MOM Reconnect Success !!!", SUB_LOG_TYPE.SUB_DAEMON);
                                m_dataMan.NotifyMOMReconnect(m_nSMKey);
                            }
                            else
                            {
                                // Reports the error status from the last attempt and notifies
                                // DataMan of the disconnect.
                                LogManager.OutputDebugString(LDConst.ENABLE, this, "MOM Reconnect Fail !!! [" + nErrStatus + "]", SUB_LOG_TYPE.SUB_DAEMON);
                                m_dataMan.NotifyMOMDisconnect(m_nSMKey);
                            }
                        }
                    }
                }
                else if (strType == "OrderingMsg")
                {
                    if (CommUtil.GetModelType() == MODEL_TYPE.MDS)
                    {
                        // MDS모드 인 경우 CMS는 처리하지 않기
                        return (int)CMErrorCode.EC_SUCCESS;
                    }

                    // Parses a JSON array of ordering entries. A null payload reaches DataMan as a
                    // null list.
                    List<ordering> outData = JsonConvert.DeserializeObject<List<ordering>>(MQMsg.ToString());
                    m_dataMan.NotifyOrdering(outData);
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "[EXCEPTION] MQServiceImplementation.NotifyEvent3 : " + e.Message, SUB_LOG_TYPE.SUB_EXCEP);
            }
            return 0;
        }

        /// <summary>
        /// Removes the consumer registrations but keeps the connection. StubDisconnect performs the
        /// same call.
        /// </summary>
        public void StubEventLogStop()
        {
            m_MQClient.RemoveConsumer();
        }

        public void StubDisconnect()
        {
            m_MQClient.RemoveConsumer();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strIp"></param>
        /// <param name="nPort"></param>
        /// <param name="strClientIp"></param>
        /// <param name="nErrStatus"></param>
        /// <returns></returns>
        public bool InitMOMStub(string strIp, uint nPort, ref string strClientIp, ref uint nErrStatus)
        {
            m_MQClient.Disconnect();
            bool ret = false;

            m_strServerIp = strIp;
            m_nServerPort = nPort;

            nErrStatus = (uint)m_MQClient.Connect(strIp, 61616, Dele_ExceptionListener);
            if (nErrStatus == (uint)CMErrorCode.EC_SUCCESS)
            {
                strClientIp = m_MQClient.GetClientIp().ToString();
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Sets the reconnect target without connecting.
        /// </summary>
        public void SetServerInfo(string strIp, uint nPort)
        {
            m_strServerIp = strIp;
            m_nServerPort = nPort;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strClientIp"></param>
        /// <param name="strSessionID"></param>
        /// <param name="nUID"></param>
        /// <param name="nLogInUserGroupID"></param>
        /// <returns></returns>
        public int SetSessionID(string strClientIp, string strSessionID, Guid nUID, Guid nLogInUserGroupID)
        {
            m_strSessionID = "";
            m_nCurLogInUID = nUID;
            m_nCurLogInUserGruopID = nLogInUserGroupID;
            m_strSessionID = strSessionID;

            return (int)CMErrorCode.EC_SUCCESS;
        }

        /// <summary>
        /// Clears the session ID only. It neither re-adds consumers nor contacts the server.
        /// </summary>
        public void RePostLogin()
        {
            m_strSessionID = "";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cms_uid"></param>
        /// <param name="cms_group_id"></param>
        /// <param name="cms_group_level"></param>
        /// <returns></returns>
        public int PostLogin(Guid cms_uid,
            Guid cms_group_id,
            string cms_group_level)
        {
            int nRetVal = m_MQClient.AddConsumer(1, cms_uid.ToString(), cms_group_id.ToString(), "", Dele_EventCallBack);
            if (nRetVal == 0)
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "MQServiceImplementation : PostLogin Success 1", SUB_LOG_TYPE.SUB_DAEMON);
            }
            else
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "MQServiceImplementation : PostLogin Failed 1", SUB_LOG_TYPE.SUB_DAEMON);
            }

            nRetVal = m_MQClient.AddConsumer("EVENT_TOPIC", 1, cms_uid.ToString(), cms_group_id.ToString(), "", Dele_TsEventCallBack);
            if (nRetVal == 0)
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "MQServiceImplementation : PostLogin Success 2", SUB_LOG_TYPE.SUB_DAEMON);
            }
            else
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "MQServiceImplementation : PostLogin Failed 2", SUB_LOG_TYPE.SUB_DAEMON);
            }
            return nRetVal;
        }

        /// <summary>
        /// Polls the queue every 10 ms when it is empty. The lock is held only to dequeue, and
        /// NotifyEvent3 runs outside it so the listener callbacks are never blocked by dispatching.
        /// The lockTaken flag lets finally release the lock only if Enter actually acquired it.
        /// </summary>
        public void SendEventThread()
        {
            try
            {
                while (m_bThread)
                {
                    LogEvent outData = null;

                    // Receive Buffer 를 받음.
                    bool bLockTaken = false;

                    try
                    {
                        Monitor.Enter(this.m_queEventData, ref bLockTaken);
                        if (m_queEventData.Count > 0)
                            outData = m_queEventData.Dequeue();
                    }
                    finally
                    {
                        if (bLockTaken) Monitor.Exit(this.m_queEventData);
                    }
                    if (outData == null)
                    {
                        Thread.Sleep(10);
                        continue;
                    }

                    NotifyEvent3(outData.strType, outData.objMQMessage);
                }
            }
            catch (Exception e)
            {
                LogManager.OutputDebugString(LDConst.ENABLE, this, "[EXCEPTION] MQServiceImplementation.SendEventThread : " + e.Message, SUB_LOG_TYPE.SUB_EXCEP);

                // An exception that escapes the loop, when the instance is still running, starts a
                // replacement thread and stores it in m_SendEventThread, and this thread then
                // ends. After Release has cleared m_bThread, including an abort from Release, no
                // replacement is started.
                if (m_bThread)
                {
                    ThreadStart SendEventThreadStart = new ThreadStart(this.SendEventThread);
                    m_SendEventThread = new Thread(SendEventThreadStart);
                    m_SendEventThread.Name = "SendEventThread";
                    m_SendEventThread.Start();
                }
            }
        }

        #endregion Public Methods
    }
}
