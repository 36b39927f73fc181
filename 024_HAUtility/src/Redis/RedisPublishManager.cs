/*
 * Publishes REDIS_MESSAGE objects through a RedisPublisher and tracks non-reply, non-heartbeat
 * messages sent through Publish until a matching response arrives, republishing them after
 * timeouts. Start builds the publisher, the pending-message dictionary and a 500 ms manager timer,
 * then polls on a second timer until the publisher reports Started; Stop tears these down and
 * polls for Stopped in the same way. Publish stores a RedisMessageInfo keyed by message Id and
 * arms its one-shot timeout timer; PublishTimeout flags it, PublishManager republishes flagged
 * entries or drops them after too many retries, and PublishMessageClearOne removes them when a
 * response comes back. Respond answers received messages by swapping their addresses and
 * publishing them as replies. Publish, the two timer callbacks and PublishMessageClearOne take
 * lockPublishMessage around the shared dictionary.
 */
using log4net;
using System;
using System.Reflection;
using System.Collections.Generic;
using HAUtility.DataDefinition;
using System.Threading;

namespace HAUtility.Redis
{
    public class RedisPublishManager
    {
        static readonly int publish_timeout_ms = RedisMessageInfo.DEFAULT_TIMEOUT;

        readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region local variables
        /// <summary>
        /// Backing value for Status and GetStatus, which read and write it only inside lockStatus.
        /// </summary>
        private ModuleStatus _status { get; set; }
        /// <summary>
        /// Receives error reports as ErrorInfo with an ERROR_CODE; it is also handed to the
        /// RedisPublisher created in Start.
        /// </summary>
        private ErrorCallback errorCallback;
        // Publish 후 timeout이 발생해도, 여기에 추가하여 계속 서버에 response를 기다리기 위해서 사용
        private Dictionary<string, RedisMessageInfo> publishMessages;
        /// <summary>
        /// 메시지를 주기적으로 체크하기 위한 timer
        /// </summary>
        private Timer MessageManageTimer;

        /// <summary>
        /// Created anew on each Start; Stop calls its Stop, and CheckModulesStatus compares its
        /// GetStatus with the target state.
        /// </summary>
        private RedisPublisher redisPublisher;

        /// <summary>
        /// Stored into each tracked message; PublishMessageClearOne matches it against the
        /// ConsumerAddress of a response.
        /// </summary>
        string publisherAddress;
        /// <summary>
        /// Channel on which both Respond overloads publish their replies.
        /// </summary>
        string publishChannel;
        /// <summary>
        /// Redis endpoint saved by Start and passed to the RedisPublisher.
        /// </summary>
        string redisAddress;
        int redisPort;

        /// <summary>
        /// Guards publishMessages between callers of Publish and PublishMessageClearOne and the
        /// timeout and manager timer callbacks.
        /// </summary>
        object lockPublishMessage = new object();
        /// <summary>
        /// Guards _status, which is also read and set from timer threads in CheckModulesStatus.
        /// </summary>
        object lockStatus = new object();

        /// <summary>
        /// Polls until the publisher reaches the status requested by UpdateFinalStatus; it is
        /// replaced on each such request.
        /// </summary>
        private Timer CheckModulesStatusTimer;
        /// <summary>
        /// Number of polls that found the publisher not yet in the target status; UpdateFinalStatus
        /// resets it.
        /// </summary>
        int timeoutCount;
        #endregion local variables

        /// <summary>
        /// Module Status
        /// </summary>
        private ModuleStatus Status { get { lock (lockStatus) { return _status; } } set { lock (lockStatus) { _status = value; } } }
        /// <summary>
        /// (읽기 전용) Module Status
        /// </summary>
        public ModuleStatus GetStatus { get { lock (lockStatus) { return _status; } } }

        #region Constructor (생성자)
        /// <summary>
        /// Only stores settings and sets Stopped; no publisher exists until Start.
        /// </summary>
        public RedisPublishManager(string publisherAddress, string publishChannel, ErrorCallback errorCallback)
        {
            this.publisherAddress = publisherAddress;
            this.publishChannel = publishChannel;
            this.errorCallback = errorCallback;

            Status = ModuleStatus.Stopped;
        }

        #endregion  ////////////////////////////////////////////////////////////////////////

        #region Start/Stop
        /// <summary>
        /// Module 시작
        /// </summary>
        public void Start(string redisAddress, int redisPort)
        {
            try
            {
                // A second Start while Starting or Started is ignored; Stopped, Stopping or Error
                // go on to build a fresh publisher.
                if (Status == ModuleStatus.Starting || Status == ModuleStatus.Started)
                {
                    log.Debug("[RedisPublishManager] Start : Already Started");
                    return;
                }
                else
                {
                    Status = ModuleStatus.Starting;
                }

                this.redisAddress = redisAddress;
                this.redisPort = redisPort;

                // The publisher is started before the dictionary and timer exist; Started is set
                // only later, once the publisher reports it.
                redisPublisher = new RedisPublisher(this.redisAddress, this.redisPort, errorCallback);
                redisPublisher.Start();

                // The dictionary must exist before the timer is armed, because PublishManager
                // reads publishMessages without a null check.
                publishMessages = new Dictionary<string, RedisMessageInfo>();
                // Constructed with only a callback, the timer stays idle until Change arms it to
                // fire at once and then every 500 ms.
                MessageManageTimer = new Timer(PublishManager);
                MessageManageTimer.Change(0, 500);

                // Status stays Starting here; the polling timer set up by this call moves it to
                // Started.
                UpdateFinalStatus(ModuleStatus.Started);
            }
            catch (Exception ex)
            {
                // Any exception leaves the module in Error, from which a later Start may try
                // again; the error is logged and reported only when a callback is set.
                Status = ModuleStatus.Error;

                if (errorCallback != null)
                {
                    log.Error($"[RedisPublishManager] Start : Exception - {ex.Message}");
                    errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0003, ErrorMessageType.STRING, ex.Message));
                }
            }
        }

        /// <summary>
        /// Module 멈춤
        /// </summary>
        public void Stop()
        {
            // Stopped or Stopping returns early; Started, Starting and Error go on to tear down.
            if (Status == ModuleStatus.Stopped || Status == ModuleStatus.Stopping)
            {
                log.Debug("[RedisPublishManager] Stop : Already Stopped or Stopping");
                return;
            }
            else
            {
                Status = ModuleStatus.Stopping;
            }

            if (publishMessages != null)
            {
                if (publishMessages.Count > 0)
                {
                    foreach (var pair in publishMessages)
                    {
                        // Each pending message's timeout timer is disposed, stopping further
                        // timeouts for it before the dictionary is cleared.
                        if (pair.Value.timeoutTimer != null)
                        {
                            pair.Value.timeoutTimer.Dispose();
                            pair.Value.timeoutTimer = null;
                        }
                    }
                    publishMessages.Clear();
                }
            }

            // PublishTimeout treats a null dictionary as nothing pending; the next Start creates a
            // new one.
            publishMessages = null;

            if (MessageManageTimer != null)
            {
                // Disarmed before disposal so no further 500 ms passes begin.
                MessageManageTimer.Change(-1, -1);
                if (MessageManageTimer != null)
                {
                    MessageManageTimer.Dispose();
                    MessageManageTimer = null;
                }
            }

            // Only the publisher's shutdown is requested here; Status stays Stopping until
            // CheckModulesStatus sees the publisher report Stopped.
            redisPublisher.Stop();

            UpdateFinalStatus(ModuleStatus.Stopped);
        }

        /// <summary>
        /// Started and Stopped are confirmed later by polling the publisher on a timer; any other
        /// status is applied at once.
        /// </summary>
        private void UpdateFinalStatus(ModuleStatus status)
        {
            // 이미 요청한 상태라면, return
            if (Status == status) return;

            if (status == ModuleStatus.Started || status == ModuleStatus.Stopped)
            {
                // 모든 모듈이 Start 또는 Stop이 됐는지 상태 체그 시작 타이머 생성
                // While loop에서 모듈 상태을 체크할 경우엔, 서버 프로그램이 프리징됨

                log.Debug($"[RedisPublishManager] UpdateFinalStatus : Start Check Modules Status...(Wait {status})");

                // Each new request restarts the poll count, so the timeout is measured from this
                // call.
                timeoutCount = 0;

                // Any earlier polling timer is disposed and replaced, so only one poll for the
                // latest target runs; the target status travels as the timer state and the first
                // poll fires immediately.
                if (CheckModulesStatusTimer == null)
                {
                    CheckModulesStatusTimer = new Timer(CheckModulesStatus, status, 0, HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME);
                }
                else
                {
                    CheckModulesStatusTimer.Dispose();
                    CheckModulesStatusTimer = new Timer(CheckModulesStatus, status, 0, HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME);
                }
            }
            else
            {
                Status = status;
            }
        }

        /// <summary>
        /// Timer callback that compares the publisher's status with the target passed as state.
        /// Worked example: the first poll fires at once, so if every poll mismatches, timeoutCount
        /// reaches MODULE_CHANGE_STATUS_TIMEOUT_MAX_COUNT after (max count − 1) × check time ms;
        /// were those 30 and 100 ms, the error would come about 2.9 s after the request.
        /// </summary>
        private void CheckModulesStatus(object status)
        {
            try
            {
                ModuleStatus targetStatus = (ModuleStatus)status;

                // Already at the target, so this poll does nothing.
                if (Status == targetStatus) return;

                // With no publisher to ask, a Stopped target is accepted directly and the polling
                // timer is removed.
                if ((targetStatus == ModuleStatus.Stopped) && (redisPublisher == null))
                {
                    Status = ModuleStatus.Stopped;

                    if (CheckModulesStatusTimer != null)
                    {
                        CheckModulesStatusTimer.Change(-1, -1);
                        CheckModulesStatusTimer.Dispose();
                        CheckModulesStatusTimer = null;
                    }

                    return;
                }

                // On a match the module status follows the publisher and polling ends.
                if (targetStatus == redisPublisher.GetStatus)
                {
                    Status = targetStatus;

                    log.Debug($"[RedisPublishManager] CheckModulesStatus : Modules Status Changed - {targetStatus}");

                    if (CheckModulesStatusTimer != null)
                    {
                        CheckModulesStatusTimer.Change(-1, -1);
                        CheckModulesStatusTimer.Dispose();
                        CheckModulesStatusTimer = null;
                    }
                }
                else
                {
                    timeoutCount++;

                    // The test is equality, so the error is reported once; the timer is then
                    // disarmed rather than disposed, and Status remains Starting or Stopping.
                    if (timeoutCount == HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_MAX_COUNT)
                    {
                        string errorMessage = $"Modules Status - redisPublisher({redisPublisher.GetStatus})";

                        log.Debug("[RedisPublishManager] CheckModulesStatus : Modules Status Changed Timeout");
                        log.Debug($"[RedisPublishManager] CheckModulesStatus : {errorMessage}");

                        // ERROR_0004 reports a start that did not complete, ERROR_0005 a stop.
                        if (targetStatus == ModuleStatus.Started)
                        {
                            errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0004, ErrorMessageType.STRING, errorMessage));
                        }
                        else
                        {
                            errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0005, ErrorMessageType.STRING, errorMessage));
                        }

                        CheckModulesStatusTimer.Change(-1, -1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, such as a failed cast of the state or one thrown by the
                // callback, are only logged.
                log.Error($"[RedisPublishManager] CheckModulesStatus : Exception - {ex.Message}");
            }
        }
        #endregion Start/Stop ////////////////////////////////////////////////////////////////////////

        #region Message
        /// <summary>
        /// Logs a publish error and forwards it as ERROR_0019 when a callback is set.
        /// </summary>
        private void OnPublishError(string errorMessage)
        {
            log.Error($"[RedisPublishManager] : OnPublishError : {errorMessage}");

            if (errorCallback != null)
            {
                errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0019, ErrorMessageType.STRING, errorMessage));
            }
        }

        /// <summary>
        /// One-shot timeout callback for a tracked message; the state is the RedisMessageInfo built
        /// in Publish.
        /// </summary>
        private void PublishTimeout(object obj)
        {
            RedisMessageInfo timeoutMessageInfo = (RedisMessageInfo)obj;

            lock (lockPublishMessage)
            {
                try
                {
                    if (publishMessages != null && publishMessages.Count > 0)
                    {
                        RedisMessageInfo publishedMessageInfo;

                        // Lookup is by Id: if a response already removed the entry, the late
                        // timeout does nothing.
                        if (publishMessages.TryGetValue(timeoutMessageInfo.redis_message.Id, out publishedMessageInfo))
                        {
                            log.Debug($"[RedisPublishManager] PublishTimeout : RedisMessage Timeout -> {publishedMessageInfo.redis_message.Id} / {publishedMessageInfo.redis_message.MessageType}");
                            // This only flags the entry; the republish happens on the next
                            // PublishManager pass under the same lock.
                            publishedMessageInfo.isTimeout = true;
                            publishedMessageInfo.TimeoutTimerStop();

                            if (errorCallback != null)
                            {
                                // ERROR_0017 is reported on every timeout, including those that a
                                // retry follows.
                                errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0017, ErrorMessageType.REDIS_MESSAGE, publishedMessageInfo.redis_message));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisPublishManager] PublishTimeout : Exception - {ex.Message}");

                    if (errorCallback != null)
                    {
                        errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0003, ErrorMessageType.STRING, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 500 ms under lockPublishMessage. Worked example with the 5000 ms minimum
        /// timeout: a message is published once, then each timeout flags it and the next pass
        /// republishes it, raising retryCount to 1, 2, up to 6. Because retryCount &gt; 5 is tested
        /// before isTimeout, the pass after the sixth retry drops it with ERROR_0018 without
        /// waiting for that retry's timeout, so seven publishes go out over roughly 30 to 33 s.
        /// </summary>
        private void PublishManager(object obj)
        {
            lock (lockPublishMessage)
            {
                try
                {
                    if (publishMessages.Count > 0)
                    {
                        // Entries cannot be removed while the dictionary is enumerated, so the
                        // failed key is kept and removed after the loop; only the last one found
                        // in a pass is kept, and any others stay for later passes.
                        string failedMessageId = null;

                        foreach (var pair in publishMessages)
                        {
                            if (pair.Value.retryCount > 5)
                            {
                                log.Error($"[RedisPublishManager] PublishManager : Message Publish Failed - {pair.Value.redis_message.MessageType}");
                                // Timeout 타이머 정지
                                pair.Value.TimeoutTimerStop();
                                // Disposed as well as stopped, since the entry is about to leave
                                // the dictionary.
                                if (pair.Value.timeoutTimer != null)
                                {
                                    pair.Value.timeoutTimer.Dispose();
                                    pair.Value.timeoutTimer = null;
                                }
                                failedMessageId = pair.Key;
                                // 메시지 실패 등록
                                if (errorCallback != null)
                                {
                                    errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0018, ErrorMessageType.REDIS_MESSAGE, pair.Value.redis_message));
                                }
                            }
                            else if (pair.Value.isTimeout == true)
                            {
                                log.Debug($"[RedisPublishManager] PublishManager : Message Timeout, Retry PublishMessage() - {pair.Value.redis_message.MessageType}/ retry - {pair.Value.retryCount}");

                                // RetryPublish clears isTimeout and rearms the timer, so a message
                                // is republished once per timeout, not once per pass.
                                pair.Value.RetryPublish();
                            }
                        }

                        if (failedMessageId != null)
                        {
                            publishMessages.Remove(failedMessageId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged at debug level and the next pass runs normally.
                    log.Debug($"[RedisPublishManager] PublishManager : Exception - {ex.Message}");
                }
            }
        }

        /// <summary>Publish 기능만 수행. response 대기 안함
        /// <para>주로, "잘가~" 하고 끝내는 목적의 메시지에 사용</para>
        /// <para>PublishTimeoutTimer, response 관련 기능 처리 배제</para>
        /// </summary>
        public bool PublishOnly(string redis_channel, REDIS_MESSAGE redis_message)
        {
            log.Debug($"[RedisPublishManager] PublishOnly : Publish -> {redis_channel} / {redis_message.MessageType}");

            // No entry is tracked and no timeout is armed, so a lost message is never republished.
            return redisPublisher.PublishOnly(redis_channel, redis_message);
        }

        public bool Publish(string redis_channel, REDIS_MESSAGE redis_message, bool isReply)
        {
            // Uses RedisMessageInfo.DEFAULT_TIMEOUT, which is also the smallest timeout
            // TimeoutTimerStart arms.
            return Publish(redis_channel, redis_message, RedisMessageInfo.DEFAULT_TIMEOUT, isReply);
        }

        public bool Publish(string redis_channel, REDIS_MESSAGE redis_message, int timeout_ms, bool isReply)
        {
            // Heartbeats are sent as they are: no tracking and no address swap, and timeout_ms and
            // isReply are ignored.
            if (IsHeartbeat(redis_message))
            {
                return redisPublisher.Publish(redis_channel, redis_message);
            }
            else
            {
                bool result = false;

                // A reply swaps PublisherAddress and ConsumerAddress on the caller's message
                // object itself, so the reply's ConsumerAddress is the original sender, which is
                // what PublishMessageClearOne compares with its stored publisherAddress; replies
                // are not tracked.
                if (isReply == true)
                {
                    string temp = redis_message.PublisherAddress;
                    redis_message.PublisherAddress = redis_message.ConsumerAddress;
                    redis_message.ConsumerAddress = temp;

                    result = redisPublisher.Publish(redis_channel, redis_message);
                }
                else
                {
                    RedisMessageInfo redisMessageInfo = new RedisMessageInfo();
                    redisMessageInfo.redis_channel = redis_channel;
                    redisMessageInfo.redis_message = redis_message;
                    redisMessageInfo.redisPublisher = redisPublisher;
                    redisMessageInfo.publisherAddress = this.publisherAddress;
                    redisMessageInfo.timeout_ms = timeout_ms;
                    // Created disarmed; it is armed only after the publish below, so the timeout
                    // counts from the send.
                    redisMessageInfo.timeoutTimer = new Timer(PublishTimeout, redisMessageInfo, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

                    lock (lockPublishMessage)
                    {
                        try
                        {
                            // If an entry with this Id is already pending, it is kept and this
                            // info is not stored; the message is still published and this timer
                            // still armed, and when it fires PublishTimeout looks up by Id and
                            // acts on the stored entry.
                            if (!publishMessages.ContainsKey(redis_message.Id))
                            {
                                publishMessages.Add(redis_message.Id, redisMessageInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here is logged and the publish still goes ahead.
                            log.Error($"[RedisPublishManager] Publish : Exception - {ex.Message}");
                        }
                    }

                    log.Debug($"[RedisPublishManager] Publish : Publish -> {redis_channel} / {redis_message.MessageType}");
                    // The entry stays tracked even if this returns false, so a failed send is
                    // retried after the timeout.
                    result = redisPublisher.Publish(redis_channel, redis_message);
                    redisMessageInfo.TimeoutTimerStart();
                }

                return result;
            }
        }

        // publish 했을 때, 수신된 response로 재구성된 received_redis_message가 들어온다.
        // 메시지를 만들어서 끌어안고 있는 작업을 삭제한다.
        public void PublishMessageClearOne(REDIS_MESSAGE received_redis_message)
        {
            // Heartbeats are never tracked, so there is nothing to clear.
            if (IsHeartbeat(received_redis_message))
            {
                return;
            }

            lock (lockPublishMessage)
            {
                try
                {
                    RedisMessageInfo redisMessageInfo;

                    // An entry is cleared only when the response's ConsumerAddress equals the
                    // address this manager published from and the response type has moved past NO;
                    // a message echoed back unanswered keeps its entry and timer.
                    if (publishMessages.TryGetValue(received_redis_message.Id, out redisMessageInfo))
                    {
                        if ((redisMessageInfo.publisherAddress == received_redis_message.ConsumerAddress) &&
                            (received_redis_message.MessageResponse.ResponseType != RESPONSE_TYPE.NO))
                        {
                            log.Debug($"[RedisMessageHandler] MessagePublishClearOne : Publish Message Success -> {received_redis_message.Id} / {received_redis_message.MessageType}");
                            redisMessageInfo.TimeoutTimerStop();
                            // Disposed and removed so that neither the timeout callback nor
                            // PublishManager sees the message again.
                            redisMessageInfo.timeoutTimer.Dispose();
                            redisMessageInfo.timeoutTimer = null;
                            publishMessages.Remove(received_redis_message.Id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisMessageHandler] MessagePublishClearOne : Exception - {ex.Message}");

                    if (errorCallback != null)
                    {
                        errorCallback(new ErrorInfo(ERROR_CODE.ERROR_0003, ErrorMessageType.STRING, ex.Message));
                    }
                }
            }
        }
        /// <summary>
        /// Default acknowledgement: answers with OK only if the message has not been answered yet,
        /// returning false for heartbeats or an already set response type; it returns true once the
        /// reply is handed to Publish, whatever Publish returns.
        /// </summary>
        public bool Respond(REDIS_MESSAGE received_redis_message)
        {
            if (IsHeartbeat(received_redis_message))
            {
                return false;
            }

            if (received_redis_message.MessageResponse.ResponseType != RESPONSE_TYPE.NO)
            {
                return false;
            }

            received_redis_message.MessageResponse.ResponseType = RESPONSE_TYPE.OK;
            log.Debug($"[RedisPublishManager] Respond : MessageType({received_redis_message.MessageType}) RESPONSE_TYPE({received_redis_message.MessageResponse.ResponseType})");
            // Publish with isReply swaps the addresses on this same object and sends it untracked
            // on publishChannel.
            Publish(publishChannel, received_redis_message, true);

            return true;
        }

        /// <summary>
        /// Answers with the given type and payload, overwriting any earlier response on the
        /// message; unlike the one-argument form, it does not refuse an already answered message.
        /// </summary>
        public bool Respond(REDIS_MESSAGE received_redis_message, MESSAGE_RESPONSE messageResponse)
        {
            if (IsHeartbeat(received_redis_message))
            {
                return false;
            }

            received_redis_message.MessageResponse.ResponseType = messageResponse.ResponseType;
            received_redis_message.MessageResponse.ResponseMessage = messageResponse.ResponseMessage;

            // The log lines cast the payload, so APPROVAL needs a bool and ERROR an ErrorInfo in
            // ResponseMessage; a null or other type throws here, before anything is published.
            switch (messageResponse.ResponseType)
            {
                case RESPONSE_TYPE.APPROVAL:
                    log.Debug($"[RedisPublishManager] Respond : MessageType({received_redis_message.MessageType}) RESPONSE_TYPE({received_redis_message.MessageResponse.ResponseType}), Approval({(bool)received_redis_message.MessageResponse.ResponseMessage})");
                    break;
                case RESPONSE_TYPE.ERROR:
                    log.Debug($"[RedisPublishManager] Respond : MessageType({received_redis_message.MessageType}) RESPONSE_TYPE({received_redis_message.MessageResponse.ResponseType}), ERROR_CODE({((ErrorInfo)received_redis_message.MessageResponse.ResponseMessage).errorType})");
                    break;
                case RESPONSE_TYPE.NO:
                case RESPONSE_TYPE.WAIT:
                case RESPONSE_TYPE.OK:
                    log.Debug($"[RedisPublishManager] Respond : MessageType({received_redis_message.MessageType}) RESPONSE_TYPE({received_redis_message.MessageResponse.ResponseType})");
                    break;
            }

            Publish(publishChannel, received_redis_message, true);

            return true;
        }

        /// <summary>
        /// Heartbeat types skip tracking, clearing and responding in the methods above.
        /// </summary>
        private bool IsHeartbeat(REDIS_MESSAGE message)
        {
            if (message.MessageType == REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE || message.MessageType == REDIS_MESSAGE_TYPE.HEARTBEAT_FAKEACTIVE || message.MessageType == REDIS_MESSAGE_TYPE.HEARTBEAT_STANDBY)
            {
                return true;
            }
            return false;
        }
        #endregion Message ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Per-message tracking record: what to republish, on which channel and through which
        /// publisher, plus its one-shot timeout timer, timeout flag and retry count.
        /// </summary>
        private sealed class RedisMessageInfo
        {
            readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            /// <summary>
            /// Default timeout in ms, also the floor that TimeoutTimerStart applies.
            /// </summary>
            public static readonly int DEFAULT_TIMEOUT = 5000;  // ms

            /// <summary>
            /// Not set by the constructor; Publish fills it with the manager's own address.
            /// </summary>
            public string publisherAddress { get; set; }
            public string redis_channel { get; set; }
            public REDIS_MESSAGE redis_message { get; set; }
            public RedisPublisher redisPublisher { get; set; }

            public Timer timeoutTimer { get; set; }
            public bool isTimeout { get; set; }
            public int timeout_ms { get; set; }
            public int retryCount { get; set; }

            public RedisMessageInfo()
            {
                redis_channel = null;
                redis_message = null;
                redisPublisher = null;
                timeoutTimer = null;
                timeout_ms = DEFAULT_TIMEOUT;
                isTimeout = false;
                retryCount = 0;
            }

            /// <summary>
            /// Republishes without checking the result, clears the timeout flag, counts the retry
            /// and rearms the timer. If Publish throws, the flag stays set and the count unchanged,
            /// so the next PublishManager pass tries again.
            /// </summary>
            public void RetryPublish()
            {
                try
                {
                    log.Debug($"[RedisMessageInfo] RetryPublish : Publish -> {redis_channel} / {redis_message.MessageType}");
                    redisPublisher.Publish(redis_channel, redis_message);
                    isTimeout = false;
                    retryCount++;
                    TimeoutTimerStart();
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisMessageInfo] RetryPublish : Exception - {ex.Message}");
                }
            }

            /// <summary>
            /// Arms the timer for a single shot, since the period is Infinite. Values below
            /// DEFAULT_TIMEOUT are raised to it: timeout_ms 2000 arms 5000 ms, while 8000 arms 8000
            /// ms.
            /// </summary>
            public void TimeoutTimerStart()
            {
                if (timeoutTimer != null)
                {
                    try
                    {
                        if (timeout_ms >= DEFAULT_TIMEOUT)
                        {
                            timeoutTimer.Change(timeout_ms, Timeout.Infinite);
                        }
                        else
                        {
                            timeoutTimer.Change(DEFAULT_TIMEOUT, Timeout.Infinite);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error($"[RedisMessageInfo] TimeoutTimerStart : Exception - {ex.Message}");
                    }
                }
            }

            /// <summary>
            /// Disarms without disposing, so a retry can rearm the same timer.
            /// </summary>
            public void TimeoutTimerStop()
            {
                if (timeoutTimer != null)
                {
                    try
                    {
                        timeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                    catch (Exception ex)
                    {
                        log.Error($"[RedisMessageInfo] TimeoutTimerStop : Exception - {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// 모듈 종료 시 정리하기 위한 Dispose
        /// </summary>
        public void Dispose()
        {
            // Clears pending entries without disposing their timeout timers and drops the
            // status-poll timer; the manager timer and the publisher are left to Stop.
            if (publishMessages != null)
            {
                publishMessages.Clear();
                publishMessages = null;
            }

            if (CheckModulesStatusTimer != null)
            {
                CheckModulesStatusTimer.Dispose();
                CheckModulesStatusTimer = null;
            }
        }
    }
}
