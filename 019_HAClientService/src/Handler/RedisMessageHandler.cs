/*
 * Connects this client service to a Redis server and carries its HA messages: registrations,
 * logout and heartbeats go out on the client-to-server channel through a RedisPublishManager, and
 * server-to-client messages come back through a RedisConsumer to the OnReceiveMessage callback.
 * Start and Stop, under lockObj, build or tear down both modules, then hand the final Started or
 * Stopped status to a poll timer that waits for the modules to report it. Before starting, callers
 * can probe the server with IsServerAlive, which keeps retrying every 3 s in the background, or
 * with CheckServerConnection, which blocks and retries once a second.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.ServiceProcess;
using System.Configuration.Install;
using HAUtility.Redis;
using HAUtility;

using System.Threading;
using HAUtility.DataDefinition;
using log4net.Core;

namespace HAClientService.Handler
{
    class RedisMessageHandler
    {
        private readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Connection settings stored by Start; every outgoing message copies clientAddress,
        /// redisAddress and the MAC, and OnMessage matches incoming Ids against clientAddress.
        /// </summary>
        private string redisAddress;
        private int redisPort;
        private string clientAddress;
        private string clientNetworkCardMAC;

        /// <summary>
        /// Null until the first Start and again after Stop; CheckModulesStatus treats a null module
        /// as already in the wanted state.
        /// </summary>
        private RedisConsumer redisConsumer;
        private RedisPublishManager redisPublishManager;
        /// <summary>
        /// Passed to both modules when they are created, and also used here to report not-started
        /// requests and status-change timeouts.
        /// </summary>
        private HAUtility.DataDefinition.ErrorCallback OnErrorStatus;

        private HAUtility.DataDefinition.OnReceiveMessage OnReceiveMessage;

        /// <summary>
        /// Serializes Start, Stop, the module poll and every publish request; the Status property
        /// has its own lock underneath, so status can be read while this one is held.
        /// </summary>
        private object lockObj;

        private object lockStatus = new object();
        /// <summary>
        /// Serializes IsServerAlive with its retry timer callback, so the probe publisher is not
        /// replaced while a tick is polling it.
        /// </summary>
        private object lockServerStatus = new object();
        private HAUtility.DataDefinition.ModuleStatus _status { get; set; }
        private HAUtility.DataDefinition.ModuleStatus Status
        {
            get
            {
                lock (lockStatus)
                {
                    return _status;
                }
            }
            set
            {
                lock (lockStatus)
                {
                    this._status = value;
                }
            }
        }
        /// <summary>
        /// Read-only view of the same status for outside callers; while the poll timer is still
        /// waiting it shows Starting or Stopping.
        /// </summary>
        public HAUtility.DataDefinition.ModuleStatus GetStatus
        {
            get
            {
                lock (lockStatus)
                {
                    return _status;
                }
            }
        }

        /// <summary>
        /// Polls the modules until they reach the status passed as timer state; created only in
        /// UpdateFinalStatus, disposed on success, halted but kept after a timeout.
        /// </summary>
        private Timer CheckModulesStatusTimer = null;
        /// <summary>
        /// Number of polls that have not yet seen the wanted status; reset each time
        /// UpdateFinalStatus creates a new poll timer.
        /// </summary>
        private int timeoutCount = 0;

        private object isServerAliveLocker = new object();

        /// <summary>
        /// Cached result of the latest server probe; written by IsServerAlive, its retry timer,
        /// CheckServerConnection and Stop.
        /// </summary>
        private bool isServerAlive = false;
        private bool IsServerAliveStatus
        {
            get
            {
                lock (isServerAliveLocker)
                {
                    return isServerAlive;
                }
            }
            set
            {
                lock (isServerAliveLocker)
                {
                    this.isServerAlive = value;
                }
            }
        }

        /// <summary>
        /// Retry timer started by IsServerAlive when the first probe fails; while it exists
        /// IsServerAlive no longer probes but returns the flag this timer keeps updating. Start and
        /// Stop dispose it.
        /// </summary>
        private Timer CheckServerTimer = null;

        /// <summary>
        /// Probe publisher kept between IsServerAlive calls so the retry timer can reuse it;
        /// replaced on each fresh probe and stopped only in Stop.
        /// </summary>
        private RedisPublisher publisherForTesting = null;

        /// <summary>
        /// The handler begins Stopped with the server flag false; nothing connects until Start or
        /// one of the probe methods is called.
        /// </summary>
        public RedisMessageHandler(HAUtility.DataDefinition.OnReceiveMessage onReceiveMessage, HAUtility.DataDefinition.ErrorCallback onErrorStatus)
        {
            this.OnReceiveMessage = onReceiveMessage;
            OnErrorStatus = onErrorStatus;

            lockObj = new object();
            lock (lockObj)
            {
                this.Status = ModuleStatus.Stopped;
            }
            IsServerAliveStatus = false;
        }

        private string testClientAddress = "";
        private string testRedisAddress = "";
        private int testRedisPort;
        private string testClientNetworkCardMAC = "";
        private long testTimeout = HAEnvironment.HA_START_TIMEOUT;

        /// <summary>
        /// Non-blocking server probe: when no retry timer exists and the flag is false, it opens a
        /// new publisher, asks IsServerOnline once and, on failure, leaves a timer re-asking every
        /// 3 s. Otherwise it returns the cached flag without probing; e.g. a first call returns
        /// false, and a call 4 s later returns what the tick at 3 s found.
        /// </summary>
        public bool IsServerAlive(string clientAddress, string redisAddress, int redisPort, string clientNetworkCardMAC, long timeout)
        {
            lock (lockServerStatus)
            {
                try
                {
                    if (CheckServerTimer == null)
                    {
                        if (IsServerAliveStatus == false)
                        {
                            testClientAddress = clientAddress;
                            testRedisAddress = redisAddress;
                            testRedisPort = redisPort;
                            testClientNetworkCardMAC = clientNetworkCardMAC;
                            testTimeout = timeout;

                            try
                            {
                                // An earlier probe publisher is stopped first so only one stays
                                // open.
                                if (publisherForTesting != null)
                                {
                                    publisherForTesting.Stop();
                                    publisherForTesting = null;
                                }
                                publisherForTesting = new RedisPublisher(testRedisAddress, testRedisPort, null);
                                publisherForTesting.Start();

                                IsServerAliveStatus = publisherForTesting.IsServerOnline();
                                if (IsServerAliveStatus == false)
                                {
                                    // Due time 0 runs the first retry at once on a pool thread,
                                    // but it waits on lockServerStatus, which this call still
                                    // holds, so it runs after the method returns.
                                    CheckServerTimer = new Timer(new TimerCallback(OnCheckServerAliveTimer), null, 0, 3000);
                                    log.Debug($"[RedisMessageHandler] Server Connection Check Timer Start!");
                                }
                            }
                            catch (Exception ex)
                            {
                                log.Error($"[RedisMessageHandler] CanStart : Exception - {ex.Message} \n {ex.StackTrace}");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    log.Debug($"[RedisMessageHandler] Server Connection Check Timer Start Error!!!!");
                }

                log.Debug($"[RedisMessageHandler] CanStart : Check Server Connection...{IsServerAliveStatus.ToString()}");
                return IsServerAliveStatus;
            }
        }

        /// <summary>
        /// Retry tick that refreshes the cached flag from the same probe publisher; it keeps
        /// running after the server comes online until Start or Stop disposes the timer.
        /// </summary>
        private void OnCheckServerAliveTimer(object obj)
        {
            lock (lockServerStatus)
            {
                try
                {
                    IsServerAliveStatus = publisherForTesting.IsServerOnline();
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisMessageHandler] CanStart : Exception - {ex.Message} \n {ex.StackTrace}");
                }
            }
        }

        /// <summary>
        /// Blocking probe with its own short-lived publisher: it sends a CHECK_CONNECTION message
        /// on the client-to-server channel and, when timeout is positive, retries once a second
        /// until the server answers or the retry bound is passed. The result also lands in the
        /// shared flag that IsServerAlive returns.
        /// </summary>
        public bool CheckServerConnection(string clientAddress, string redisAddress, int redisPort, string clientNetworkCardMAC, long timeout)
        {
            RedisPublisher redisPublisher = null;
            int retryCount = HAEnvironment.HA_START_TIMEOUT;
            bool flagTimeoutCheck = true;
            try
            {
                // Zero or a negative timeout means a single probe with no retries.
                if (timeout <= 0)
                {
                    flagTimeoutCheck = false;
                }
                else
                    flagTimeoutCheck = true;

                if (timeout > 0)
                {
                    // The retry bound is timeout clamped between HA_START_TIMEOUT and
                    // int.MaxValue, each retry costing a one-second sleep.
                    if (timeout > int.MaxValue)
                        retryCount = int.MaxValue;
                    else if (timeout < HAEnvironment.HA_START_TIMEOUT)
                        retryCount = HAEnvironment.HA_START_TIMEOUT;
                    else
                        retryCount = (int)timeout;
                }
                else
                    retryCount = HAEnvironment.HA_START_TIMEOUT;

                redisPublisher = new RedisPublisher(redisAddress, redisPort, null);
                redisPublisher.Start();
                if (flagTimeoutCheck)
                {
                    int checkCount = 0;
                    // The assignment inside the condition stores each probe result in the shared
                    // flag, so it holds the last answer when the loop ends.
                    while (!(IsServerAliveStatus = redisPublisher.IsServerAlive(REDIS_CHANNEL.CLIENT_TO_SERVER, new REDIS_MESSAGE(clientAddress, null, null, REDIS_MESSAGE_TYPE.CHECK_CONNECTION, clientAddress, redisAddress, clientNetworkCardMAC))))
                    {
                        checkCount++;
                        log.Debug($"[RedisMessageHandler] CanStart : Check Server Connection...Retry Count({checkCount})");
                        Thread.Sleep(1000);
                        // The check follows the sleep and uses >, so with a bound of 30 the loop
                        // ends after the 31st failed probe, about 31 s after the first, with the
                        // flag still false.
                        if (checkCount > retryCount)
                        {
                            log.Error($"[RedisMessageHandler] CanStart : Server Connection timeout");
                            break;
                        }
                    }
                }
                else
                {
                    IsServerAliveStatus = redisPublisher.IsServerAlive(REDIS_CHANNEL.CLIENT_TO_SERVER, new REDIS_MESSAGE(clientAddress, null, null, REDIS_MESSAGE_TYPE.CHECK_CONNECTION, clientAddress, redisAddress, clientNetworkCardMAC));
                }
            }
            catch (Exception ex)
            {
                log.Error($"[RedisMessageHandler] CanStart : Exception - {ex.Message} \n {ex.StackTrace}");
                // Any exception counts as the server not being alive.
                IsServerAliveStatus = false;
            }
            finally
            {
                // The publisher is stopped on every path, including timeout and exceptions.
                if (redisPublisher != null)
                {
                    redisPublisher.Stop();
                    redisPublisher = null;
                }
            }
            return IsServerAliveStatus;
        }

        /// <summary>
        /// Brings up the publish manager and consumer for the given server and leaves Status at
        /// Starting until the poll timer sees both report Started. It returns at once when already
        /// Starting or Started for the same address and port, and goes through Stop first when
        /// either differs, e.g. a call with port 6380 while running on 6379.
        /// </summary>
        public void Start(string clientAddress, string redisAddress, int redisPort, string clientNetworkCardMAC)
        {
            lock (lockObj)
            {
                try
                {
                    if (Status == HAUtility.DataDefinition.ModuleStatus.Starting || Status == ModuleStatus.Started)
                    {
                        // Only address and port are compared; a call that changes just the client
                        // address or MAC returns here and keeps the old values.
                        if (this.redisAddress.Equals(redisAddress) && this.redisPort == redisPort)
                        {
                            log.Debug($"[RedisMessageHandler] Start : already Started or Starting... NOW STATUS[{Status}]");
                            return;
                        }
                        else
                        {
                            log.Error("[RedisMessageHandler] Start : already Started, but starting Info is not coreect - RedisMessageHandler Start after Call Stop()");
                            // stop
                            Stop();
                        }
                    }
                    // Request methods report REDIS_MESSAGE_HANDLER_NOT_STARTED until the poll
                    // timer moves Status from Starting to Started.
                    Status = HAUtility.DataDefinition.ModuleStatus.Starting;
                    this.clientAddress = clientAddress;
                    this.redisAddress = redisAddress;
                    this.redisPort = redisPort;
                    this.clientNetworkCardMAC = clientNetworkCardMAC;

                    // Modules left by an earlier Start or Stop that failed part-way (Status Error)
                    // are stopped before they are replaced.
                    redisPublishManager?.Stop();
                    redisConsumer?.Stop();

                    #region RedisPublishManager Start
                    try
                    {
                        // A failure here is only logged and does not change Status.
                        redisPublishManager = new RedisPublishManager(clientAddress, REDIS_CHANNEL.CLIENT_TO_SERVER, OnErrorStatus);
                        redisPublishManager.Start(redisAddress, redisPort);
                    }
                    catch (Exception pe)
                    {
                        log.Error($"[RedisMessageHandler] Start : RedisPublisher exception - {pe.Message}");
                    }
                    #endregion

                    #region RedisConsumer Start
                    try
                    {
                        redisConsumer = new RedisConsumer(redisAddress, redisPort, OnErrorStatus);
                        // Messages on the server-to-client channel go to OnMessage, which filters
                        // them by client address.
                        redisConsumer.AddSubscription(REDIS_CHANNEL.SERVER_TO_CLIENT, new MessageCallback<REDIS_MESSAGE>(OnMessage));
                        redisConsumer.Start();
                    }
                    catch (Exception ce)
                    {
                        // A consumer failure marks Error, unlike a publisher failure.
                        Status = HAUtility.DataDefinition.ModuleStatus.Error;
                        log.Error($"[RedisMessageHandler] Start : RedisConsumer exception - {ce.Message}");
                    }
                    #endregion

                    // The final Started is handed to the poll timer rather than set here, since
                    // the modules may still be connecting.
                    UpdateFinalStatus(HAUtility.DataDefinition.ModuleStatus.Started);
                    log.Debug($"[RedisMessageHandler] Start : Starting Complete");

                    // Reaching this point ends the background retry of IsServerAlive; the probe
                    // publisher itself stays open until Stop.
                    if (CheckServerTimer != null)
                    {
                        CheckServerTimer.Dispose();
                        CheckServerTimer = null;
                    }
                }
                catch (Exception e)
                {
                    Status = ModuleStatus.Error;
                    log.Error($"[RedisMessageHandler] Start : Occur Exception {e.Message}");
                }
            }
        }
        
        /// <summary>
        /// Stops both modules and clears them, leaving Status at Stopping until the poll timer sees
        /// Stopped; a call while already Stopping or Stopped does nothing. It also removes the
        /// IsServerAlive retry timer and probe publisher, so the next probe starts fresh.
        /// </summary>
        public void Stop()
        {
            lock (lockObj)
            {
                try
                {
                    // Starting and Error still proceed, so a start that is unfinished or failed
                    // part-way can be stopped.
                    if (Status == ModuleStatus.Stopping || Status == ModuleStatus.Stopped)
                    {
                        log.Debug($"[RedisMessageHandler] Stop : RedisMessageHandler is already on Stop");
                        return;
                    }
                    Status = ModuleStatus.Stopping;
                    
                    // After a Start that failed part-way a module may never have been created.
                    redisPublishManager?.Stop();
                    log.Debug($"[RedisMessageHandler] Stop : redisConsumner Stop & redisPublisher Stop");

                    redisConsumer?.Stop();

                    // When Stop is called on its own, the poll callback needs lockObj, which this
                    // call holds, so it runs after the references below are nulled and then takes
                    // the Stopped branch for null modules.
                    UpdateFinalStatus(ModuleStatus.Stopped);

                    IsServerAliveStatus = false;

                    redisPublishManager = null;
                    redisConsumer = null;

                    if (CheckServerTimer != null)
                    {
                        CheckServerTimer.Dispose();
                        CheckServerTimer = null;
                    }

                    if (publisherForTesting != null)
                    {
                        publisherForTesting.Stop();
                        publisherForTesting = null;
                    }
                }
                catch (Exception e)
                {
                    Status = ModuleStatus.Error;
                    log.Error($"[RedisMessageHandler] Stop : Exception - {e.Message}");
                }
            }
        }

        /// <summary>
        /// Passes a reply to a received message straight to the publish manager, with no status
        /// check or lock; redisPublishManager is null before Start and after Stop, so this must
        /// only be called while started.
        /// </summary>
        public bool Respond(REDIS_MESSAGE received_redis_message, MESSAGE_RESPONSE messageResponse)
        {          
            return redisPublishManager.Respond(received_redis_message, messageResponse);
        }

        /// <summary>
        /// Same as the overload above without a MESSAGE_RESPONSE; building the reply is left to the
        /// publish manager.
        /// </summary>
        public bool Respond(REDIS_MESSAGE received_redis_message)
        {
            return redisPublishManager.Respond(received_redis_message);
        }

        /// <summary>
        /// Sets any other status directly but defers Started and Stopped to a poll timer that
        /// checks at once and then every MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME ms. An existing
        /// timer, including one halted after a timeout, is disposed and replaced, so only the
        /// latest target is waited for; callers already hold lockObj, which is re-entrant on the
        /// same thread.
        /// </summary>
        private void UpdateFinalStatus(ModuleStatus status)
        {
            lock (lockObj)
            {
                // No timer is created when the status already matches the target.
                if (Status == status) return;

                if (status == ModuleStatus.Started || status == ModuleStatus.Stopped)
                {
                    timeoutCount = 0;
                    log.Debug($"[RedisMessageHandler] UpdateFinalStatus : Start Check Modules Status...(Wait {status})");
                    if (CheckModulesStatusTimer == null)
                        CheckModulesStatusTimer = new Timer(new TimerCallback(CheckModulesStatus), status, 0, HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME);
                    else
                    {
                        CheckModulesStatusTimer.Dispose();
                        CheckModulesStatusTimer = null;
                        CheckModulesStatusTimer = new Timer(new TimerCallback(CheckModulesStatus), status, 0, HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME);
                    }
                }
                else
                    Status = status;
            }
        }

        /// <summary>
        /// Timer callback that sets Status to the wanted value once every non-null module reports
        /// it, then disposes its timer. Each miss adds one to timeoutCount; at exactly
        /// MODULE_CHANGE_STATUS_TIMEOUT_MAX_COUNT misses it reports a starting or stopping timeout
        /// through the error callback and halts the timer, leaving Status unchanged.
        /// </summary>
        private void CheckModulesStatus(object status)
        {
            lock (lockObj)
            {
                try
                {
                    ModuleStatus statusWanted = (ModuleStatus)status;
                    if (Status == statusWanted)
                    {
                        return;
                    }

                    // Once Stop has nulled both modules there is nothing to poll, so Stopped is
                    // set directly and the server flag cleared.
                    if (statusWanted == ModuleStatus.Stopped &&
                        redisConsumer == null &&
                        redisPublishManager == null)
                    {
                        Status = ModuleStatus.Stopped;
                        IsServerAliveStatus = false;
                        if (CheckModulesStatusTimer != null)
                        {
                            CheckModulesStatusTimer.Change(-1, -1);
                            CheckModulesStatusTimer.Dispose();
                            CheckModulesStatusTimer = null;
                        }
                        return;
                    }
                    else
                    {
                        // A null module counts as already being in the wanted state.
                        if (redisConsumer == null || statusWanted == redisConsumer.GetStatus)
                        {
                            if (redisPublishManager == null || statusWanted == redisPublishManager.GetStatus)
                            {
                                log.Debug($"[RedisMessageHandler] CheckModulesStatus : Modules Status Changed - {statusWanted} // CONSUMER[{redisConsumer?.GetStatus}] PUBLISH_MANAGER[{redisPublishManager?.GetStatus}]");
                                Status = statusWanted;

                                if (CheckModulesStatusTimer != null)
                                {
                                    CheckModulesStatusTimer.Change(-1, -1);
                                    CheckModulesStatusTimer.Dispose();
                                    CheckModulesStatusTimer = null;
                                }

                                return;
                            }
                        }
                    }

                    timeoutCount = timeoutCount + 1;
                    // Equality rather than >= raises the error once; e.g. with a max count of 3,
                    // the misses at ticks 0, 1 and 2 intervals after creation bring the count to
                    // 3, so the error comes two intervals in.
                    if (timeoutCount == HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_MAX_COUNT)
                    {
                        string statusText = $"Modules Status - redisConsumer({redisConsumer?.GetStatus}) / redisPublishManager({redisPublishManager?.GetStatus})";
                        log.Debug($"[RedisMessageHandler] CheckModulesStatus : Modules Status Changed Timeout");
                        log.Debug($"[RedisMessageHandler] CheckModulesStatus : {statusText}");
                        if(statusWanted == ModuleStatus.Started)
                            OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_STANDBY_STARTING_TIMEOUT, ErrorMessageType.STRING, statusText));
                        else
                            OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_STANDBY_STOPPING_TIMEOUT, ErrorMessageType.STRING, statusText));

                        // Change(-1, -1) stops further ticks without disposing, so the timer
                        // object stays until the next UpdateFinalStatus replaces it.
                        CheckModulesStatusTimer.Change(-1, -1);
                    }
                }
                catch(Exception e)
                {
                    log.Error($"[RedisPublishManager] CheckModulesStatus : Exception - { e.Message }");
                }
            }
        }

        /// <summary>
        /// Publishes a CLIENT_LOGIN_ACTIVE registration naming the target address and subnet; like
        /// every request method here, it publishes only while Status is Started and otherwise
        /// reports REDIS_MESSAGE_HANDLER_NOT_STARTED through the error callback.
        /// </summary>
        public void RequestRegisterActive(string targetAddress, string targetSubnet)
        {
            lock (lockObj)
            {
                if (GetStatus != HAUtility.DataDefinition.ModuleStatus.Started)
                {
                    log.Error("[RedisMessageHandler] RequestRegisterActive : RedisMessageHandler is Not Started, RequestRegisterActive Failed");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_HANDLER_NOT_STARTED));
                    return;
                }
                log.Debug($"[RedisMessageHandler] RequestRegisterActive : redisPublisher.Publish - CLIENT_TO_SERVER / {clientAddress} / {targetAddress} / REGISTER_ACTIVE");
                redisPublishManager.Publish(REDIS_CHANNEL.CLIENT_TO_SERVER, 
                    new REDIS_MESSAGE(clientAddress,
                    targetAddress, 
                    targetSubnet,
                    REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, clientAddress, redisAddress, clientNetworkCardMAC),
                    false);
            }
        }
        
        /// <summary>
        /// Registers this client as standby; the message carries no target address or subnet.
        /// </summary>
        public void RequestRegisterStandby()
        {
            lock (lockObj)
            {
                if (GetStatus != ModuleStatus.Started)
                {
                    log.Error("[RedisMessageHandler] RequestRegisterStandby : RedisMessageHandler is Not Started, RequestRegisterStandby Failed");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_HANDLER_NOT_STARTED));
                    return;
                }
                log.Debug($"[RedisMessageHandler] RequestRegisterStandby : redisPublisher.Publish(CLIENT_TO_SERVER, ({clientAddress}, null, REGISTER_PASSIVE)");
                redisPublishManager.Publish(REDIS_CHANNEL.CLIENT_TO_SERVER, 
                    new REDIS_MESSAGE(clientAddress,
                    null, 
                    null,
                    REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY, clientAddress, redisAddress, clientNetworkCardMAC),
                    false);
            }
        }

        /// <summary>
        /// Sends CLIENT_LOGOUT with no target; after Stop this reports not-started instead of
        /// publishing, so it has to be called before Stop.
        /// </summary>
        public void RequestUnregistration()
        {
            lock (lockObj)
            {
                if (GetStatus != ModuleStatus.Started)
                {
                    log.Error("[RedisMessageHandler] RequestUnregistration : RedisMessageHandler is Not Started, RequestUnregistration Failed");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_HANDLER_NOT_STARTED));
                    return;
                }
                log.Debug($"[RedisMessageHandler] RequestUnregistration : redisPublisher.Publish( REDIS_CHANNEL.CLIENT_TO_SERVER, new REDIS_MESSAGE ({clientAddress}, null, REDIS_MESSAGE_TYPE.CLIENT_LOGOUT))");
                redisPublishManager.Publish(REDIS_CHANNEL.CLIENT_TO_SERVER,
                    new REDIS_MESSAGE(clientAddress,
                    null,
                    null,
                    REDIS_MESSAGE_TYPE.CLIENT_LOGOUT, clientAddress, redisAddress, clientNetworkCardMAC),
                    false);
            }
        }

        /// <summary>
        /// Active-role heartbeat carrying the target address and subnet; nothing in this class
        /// schedules repeats, so each beat is one call.
        /// </summary>
        public void ActiveHeartBeat(string targetAddress, string targetSubnet)
        {
            lock (lockObj)
            {
                if (GetStatus != ModuleStatus.Started)
                {
                    log.Error("[RedisMessageHandler] ActiveHeartBeat : RedisMessageHandler is Not Started, ActiveHeartBeat Failed");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_HANDLER_NOT_STARTED));
                    return;
                }
                redisPublishManager.Publish(REDIS_CHANNEL.CLIENT_TO_SERVER, 
                    new REDIS_MESSAGE(clientAddress, 
                    targetAddress, 
                    targetSubnet,
                    REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE, clientAddress, redisAddress, clientNetworkCardMAC),
                    false);
            }
        }

        /// <summary>
        /// Standby heartbeat with no target fields.
        /// </summary>
        public void StandbyHeartBeat()
        {
            lock (lockObj)
            {
                if (GetStatus != ModuleStatus.Started)
                {
                    log.Error("[RedisMessageHandler] StandbyHeartBeat : RedisMessageHandler is Not Started, StandbyHeartBeat Failed");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_HANDLER_NOT_STARTED));
                    return;
                }
                redisPublishManager.Publish(REDIS_CHANNEL.CLIENT_TO_SERVER, 
                    new REDIS_MESSAGE(clientAddress, 
                    null, 
                    null,
                    REDIS_MESSAGE_TYPE.HEARTBEAT_STANDBY, clientAddress, redisAddress, clientNetworkCardMAC),
                    false);
            }
        }

        /// <summary>
        /// Same shape as ActiveHeartBeat but sent as HEARTBEAT_FAKEACTIVE.
        /// </summary>
        public void FakeActiveHeartBeat(string targetAddress, string targetSubnet)
        {
            lock (lockObj)
            {
                if (GetStatus != ModuleStatus.Started)
                {
                    log.Error("[RedisMessageHandler] FakeActiveHeartBeat : RedisMessageHandler is Not Started, FakeActiveHeartBeat Failed");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.REDIS_MESSAGE_HANDLER_NOT_STARTED));
                    return;
                }
                redisPublishManager.Publish(REDIS_CHANNEL.CLIENT_TO_SERVER, 
                    new REDIS_MESSAGE(clientAddress, 
                    targetAddress, 
                    targetSubnet,
                    REDIS_MESSAGE_TYPE.HEARTBEAT_FAKEACTIVE, clientAddress, redisAddress, clientNetworkCardMAC),
                    false);
            }
        }
        
        /// <summary>
        /// Consumer callback, run without lockObj: null messages and those whose Id is not this
        /// client's address are dropped. For a match, PublishMessageClearOne is called with the
        /// message before it is handed to OnReceiveMessage.
        /// </summary>
        private void OnMessage(REDIS_MESSAGE message)
        {
            if(message != null && message.Id.Equals(clientAddress))
            {
                try
                {
                    redisPublishManager.PublishMessageClearOne(message);                    
                    OnReceiveMessage(message);
                }
                catch(ArgumentException ae)
                {
                    log.Error($"[RedisMessageHandler] OnMessage : ArgumentException - {ae.Message} Message -> {message.MessageType}");
                }
            }
        }        
    } 
}
