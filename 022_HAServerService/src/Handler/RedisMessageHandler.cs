/*
 * Carries request and response traffic between the server and its HA clients over Redis, and
 * tracks whether its two Redis modules are running. Start builds a publisher for SERVER_TO_CLIENT
 * and a consumer of REDIS_MESSAGE on CLIENT_TO_SERVER. Each received message goes to the
 * OnReceiveMessage callback, while the IHAOperations methods answer requests or push change-active
 * and change-standby commands through the publisher. Start and Stop serialize on lockObj and move
 * the status to Starting or Stopping. A timer then polls the modules until they report the target
 * state and only then sets Started or Stopped, raising the error callback if the modules take too
 * long.
 */
using HAServerService.HAClientInfo;
using HAServerService.OperationComposite;
using HAUtility;
using HAUtility.DataDefinition;
using HAUtility.Redis;
using log4net;
using System;
using System.Collections.Concurrent;

using System.Threading;
using System.Reflection;
using ServiceStack.Redis;

namespace HAServerService.Handler
{
    class RedisMessageHandler : IHAOperations, IDisposable
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string redisAddress;
        private int redisPort;

        private RedisConsumer redisConsumer = null;
        private RedisPublishManager redisPublishManager = null;

        private ErrorCallback OnErrorStatus;
        /// <summary>
        /// Invoked for each non-null message the consumer delivers, after the message has been
        /// passed to the publish manager.
        /// </summary>
        private OnReceiveMessage OnReceiveMessage;

        /// <summary>
        /// lockObj serializes Start, Stop and Dispose. lockStatus guards only _status, so the timer
        /// thread and GetStatus can read or set the status without waiting on a running Start or
        /// Stop.
        /// </summary>
        private object lockObj = new object();
        private object lockStatus = new object();

        /// <summary>
        /// Polls module status after Start or Stop. It is replaced on each new wait and disposed
        /// once the target state is reached.
        /// </summary>
        private Timer CheckModulesStatusTimer = null;
        /// <summary>
        /// Number of polls in the current wait where the modules didn't yet match; reset when a new
        /// wait begins.
        /// </summary>
        private int timeoutCount = 0;

        /// <summary>
        /// Set by Dispose(bool) so that repeated Dispose calls do nothing.
        /// </summary>
        private bool Disposed = false;

        public RedisMessageHandler(OnReceiveMessage onReceiveMessage, ErrorCallback onErrorStatus)
        {
            lockObj = new object();

            OnReceiveMessage = onReceiveMessage;
            OnErrorStatus = onErrorStatus;

            // Starting from Stopped lets the first Start get past its already-started check.
            this.Status = ModuleStatus.Stopped;
        }

        private ModuleStatus _status { get; set; }
        private ModuleStatus Status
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
                    _status = value;
                }
            }
        }
        /// <summary>
        /// Read-only view of the same locked status for callers outside the class.
        /// </summary>
        public ModuleStatus GetStatus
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
        /// Returns true, without touching the modules, when a start is already under way or done.
        /// After a successful start the status is still Starting when this returns; it becomes
        /// Started only once the timer sees both modules report Started.
        /// </summary>
        public bool Start(string redisAddress, int redisPort)
        {
            lock (lockObj)
            {
                try
                {
                    if (Status == ModuleStatus.Starting || Status == ModuleStatus.Started)
                    {
                        log.Debug("[RedisMessageHandler] Start : Already Started");
                        return true;
                    }

                    Status = ModuleStatus.Starting;
                    this.redisAddress = redisAddress;
                    this.redisPort = redisPort;

                    log.Debug(string.Format("[RedisMessageHandler] Start : Create Object RedisPublisher - {0}, redisPort - {1}", redisAddress, redisPort));
                    // The publisher is built and started before the consumer subscribes, so
                    // OnMessage finds a publisher already in place when messages arrive.
                    this.redisPublishManager = new RedisPublishManager(redisAddress, REDIS_CHANNEL.SERVER_TO_CLIENT, this.OnErrorStatus);

                    log.Debug("[RedisMessageHandler] Start : redisPublishManager Start");
                    this.redisPublishManager.Start(this.redisAddress, this.redisPort);

                    this.redisConsumer = new RedisConsumer(this.redisAddress, this.redisPort, OnErrorStatus);
                    this.redisConsumer.AddSubscription<REDIS_MESSAGE>(REDIS_CHANNEL.CLIENT_TO_SERVER, (OnMessage));
                    log.Debug("[RedisMessageHandler] Start : redisConsumer Start");
                    this.redisConsumer.Start();

                    // Status is Starting at this point, so this call starts the poll timer instead
                    // of setting Started directly.
                    UpdateFinalStatus(ModuleStatus.Started);
                }
                catch (Exception e)
                {
                    // On failure the status becomes Error, so a later Start tries again.
                    Status = ModuleStatus.Error;
                    log.Error(string.Format("[RedisMessageHandler] Start : Exception : {0}", e));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing while Stopping or Stopped. Otherwise it stops the consumer before the
        /// publisher and then waits for Stopped through the poll timer.
        /// </summary>
        public void Stop()
        {
            lock (lockObj)
            {
                if (Status == ModuleStatus.Stopping || Status == ModuleStatus.Stopped)
                {
                    log.Debug("[RedisMessageHandler] Stop : Already Stopped");
                    return;
                }

                Status = ModuleStatus.Stopping;

                // redisConsumer Stop
                log.Debug("[RedisMessageHandler] Stop : redisConsumer Stop");
                // An Error state left by a failed Start can reach here with a module never
                // created; only the created ones are stopped.
                this.redisConsumer?.Stop();

                // redisPublishManager Stop
                log.Debug("[RedisMessageHandler] Stop : redisPublishManager Stop");
                this.redisPublishManager?.Stop();

                // The modules are nulled right after this call, so a poll that finds both null
                // with a Stopped target sets Stopped without asking them. The first poll may fire
                // before the nulling, in which case it compares their reported status instead.
                UpdateFinalStatus(ModuleStatus.Stopped);

                redisPublishManager = null;
                redisConsumer = null;
            }
        }

        /// <summary>
        /// Sends back the response object already carried on the request. Nothing is sent when the
        /// request is null.
        /// </summary>
        public void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            if (requestMessage != null)
            {
                log.Debug("[RedisMessageHandler] SendErrorMessage");
                redisPublishManager.Respond(requestMessage, requestMessage.MessageResponse);
            }
        }

        /// <summary>
        /// Without a request message, nothing is sent and haclient isn't read. Otherwise, any
        /// client not held by the approval wait gets APPROVAL with true.
        /// </summary>
        public void Enable(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            if (requestMessage != null)
            {
                // [중요] HAClient를 활성화하고, 활성화 승인 대기중인 상태인 경우 - 성공 응답하지 않음!!!
                if (haclient.State == HAClientState.WAITING && haclient.ApprovalWaitingEnd == false)
                {
                    log.Debug(string.Format("[RedisMessageHandler] Enable : Client IP({0}) Wait Enable..State({1}) Approval({2})", haclient.ControlAddress, haclient.State, haclient.ApprovalWaitingEnd));
                    redisPublishManager.Respond(requestMessage, new MESSAGE_RESPONSE(RESPONSE_TYPE.WAIT));
                    return;
                }

                // Client에게 전송!
                log.Debug(string.Format("[RedisMessageHandler] Enable : Client IP({0})", haclient.ControlAddress));
                redisPublishManager.Respond(requestMessage, new MESSAGE_RESPONSE(RESPONSE_TYPE.APPROVAL, true));

            }
        }

        /// <summary>
        /// Approves the disable request whatever the failure flag says. With no request message,
        /// only the log line is written.
        /// </summary>
        public void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure)
        {
            log.Debug("[RedisMessageHandler] Disable");
            if (requestMessage != null)
            {
                redisPublishManager.Respond(requestMessage, new MESSAGE_RESPONSE(RESPONSE_TYPE.APPROVAL, true));
            }
        }

        /// <summary>
        /// Sends CMD_CLIENT_CHANGE_ACTIVE to the standby's control address, carrying the active
        /// client's service address and subnet. With no standby nothing is sent, and any exception
        /// while building or publishing the message is only logged.
        /// </summary>
        public void FailoverRequest(HAClient activeClient, HAClient standbyClient)
        {
            log.Debug("[RedisMessageHandler] FailoverRequest");
            try
            {
                if (standbyClient != null)
                {
                    // [중요] 장애복구를 수행해야할 Standby HAClient에게만 서비스 VIP를 전송
                    this.redisPublishManager.Publish(REDIS_CHANNEL.SERVER_TO_CLIENT, new REDIS_MESSAGE(standbyClient.ControlAddress, activeClient.ServiceAddress, 
                            activeClient.ServiceSubnet,
                        REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_ACTIVE, redisAddress, standbyClient.ControlAddress, standbyClient.clientNetworkCardMAC),
                        false);
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[RedisMessageHandler] Failover : Exception - {0}", e.Message));
            }
        }

        public void FailoverSuccess(HAClient activeClient, HAClient standbyClient)
        {

        }

        public void FailoverFailed(HAClient activeClient, HAClient standbyClient)
        {

        }

        /// <summary>
        /// Sends CMD_CLIENT_CHANGE_STANDBY to the standby client with no service address or subnet;
        /// activeClient isn't used.
        /// </summary>
        public void FailbackRequest(HAClient standbyClient, HAClient activeClient)
        {
            try
            {
                log.Debug("[RedisMessageHandler] FailbackRequest");
                if (standbyClient != null)
                {
                    this.redisPublishManager.Publish(REDIS_CHANNEL.SERVER_TO_CLIENT, new REDIS_MESSAGE(standbyClient.ControlAddress,
                        null,
                        null,
                        REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_STANDBY, redisAddress, standbyClient.ControlAddress, standbyClient.clientNetworkCardMAC),
                        false);
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[RedisMessageHandler] Failback : Exception - {0}", e.Message));
            }
        }

        public void FailbackSuccess(HAClient standbyClient, HAClient activeClient)
        {
        }

        public void FailbackFailed(HAClient standbyClient, HAClient activeClient)
        {
        }
        /// <summary>
        /// Takes lockObj so that disposal can't overlap a Start or Stop.
        /// </summary>
        public void Dispose()
        {
            lock (lockObj)
            {
                log.Debug("[RedisMessageHandler] Dispose");
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Stops and drops both modules only the first time it runs. It leaves Status and the poll
        /// timer as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                //Managed 영역
                if (disposing)
                {
                    if (redisConsumer != null)
                    {
                        log.Debug("[RedisMessageHandler] Stop : redisConsumer Stop");
                        redisConsumer.Stop();
                        redisConsumer = null;
                    }
                    if (redisPublishManager != null)
                    {
                        log.Debug("[RedisMessageHandler] Stop : redisPublishManager Stop");
                        redisPublishManager.Stop();
                        redisPublishManager = null;
                    }
                }
                redisConsumer = null;
                redisPublishManager = null;
                this.Disposed = true;
            }
        }

        /// <summary>
        /// Consumer callback for CLIENT_TO_SERVER. Null messages are dropped. Otherwise the publish
        /// manager's PublishMessageClearOne runs before the OnReceiveMessage callback, and an
        /// exception from either is logged and not rethrown.
        /// </summary>
        private void OnMessage(REDIS_MESSAGE message)
        {
            if (message == null)
            {
                return;
            }

            try
            {
                this.redisPublishManager.PublishMessageClearOne(message);

                OnReceiveMessage(message);
            }
            catch (Exception e)
            {
                log.Error(string.Format("[RedisMessageHandler] OnMessage : Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Both Respond overloads forward to the publisher and return its result.
        /// </summary>
        public bool Respond(REDIS_MESSAGE received_redis_message, MESSAGE_RESPONSE messageResponse)
        {
            return this.redisPublishManager.Respond(received_redis_message, messageResponse);
        }

        public bool Respond(REDIS_MESSAGE received_redis_message)
        {
            return this.redisPublishManager.Respond(received_redis_message);
        }

        /// <summary>
        /// A status equal to the current one is ignored. For Started or Stopped, the miss count is
        /// reset and the poll timer is recreated with the target as its state; it fires at once and
        /// then every MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME. Any other status is set immediately.
        /// </summary>
        private void UpdateFinalStatus(ModuleStatus status)
        {
            if (Status == status)
            {
                return;
            }

            if (status == ModuleStatus.Started || status == ModuleStatus.Stopped)
            {
                timeoutCount = 0;
                log.Debug(string.Format("[RedisMessageHandler] UpdateFinalStatus : Start Check Modules Status...(Wait {0})", status));
                if (CheckModulesStatusTimer == null)
                {
                    CheckModulesStatusTimer = new Timer(new TimerCallback(CheckModulesStatus), status, 0, HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME);
                }
                else
                {
                    CheckModulesStatusTimer.Dispose();
                    CheckModulesStatusTimer = new Timer(new TimerCallback(CheckModulesStatus), status, 0, HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_CHECKTIME);
                }
            }
            else
            {
                Status = status;
            }
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. It sets Status and disposes the timer once
        /// each module that still exists reports the target status; a module that is null counts as
        /// matching.
        /// </summary>
        private void CheckModulesStatus(object status)
        {
            try
            {
                ModuleStatus requestChangeStatus = (ModuleStatus)status;

                if (Status == requestChangeStatus)
                {
                    return;
                }

                // After Stop has nulled both modules there is nothing left to ask, so Stopped is
                // set outright.
                if (requestChangeStatus == ModuleStatus.Stopped && redisConsumer == null && redisPublishManager == null)
                {
                    Status = ModuleStatus.Stopped;
                    if (CheckModulesStatusTimer != null)
                    {
                        CheckModulesStatusTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        CheckModulesStatusTimer.Dispose(); CheckModulesStatusTimer = null;
                    }
                    return;
                }

                if ((redisConsumer == null || requestChangeStatus == redisConsumer.GetStatus) && (redisPublishManager == null || requestChangeStatus == redisPublishManager.GetStatus))
                {
                    log.Debug(string.Format("[RedisMessageHandler] CheckModulesStatus : Modules Status Changed - {0}", requestChangeStatus));
                    Status = requestChangeStatus;
                    if (CheckModulesStatusTimer != null)
                    {
                        CheckModulesStatusTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        CheckModulesStatusTimer.Dispose(); CheckModulesStatusTimer = null;
                    }
                }
                else
                {
                    // Each mismatched poll adds one, and the error fires only on the poll that
                    // reaches the maximum exactly. For example, with a maximum of 3, the first two
                    // misses just return and the third reports ERROR_0004 for a start or
                    // ERROR_0005 for a stop.
                    timeoutCount++;
                    if (timeoutCount == HAEnvironment.MODULE_CHANGE_STATUS_TIMEOUT_MAX_COUNT)
                    {
                        // This reads both modules' status; a null module shows as empty.
                        string description = "Modules Status - redisConsumer(" + redisConsumer?.GetStatus +
                            ") / redisPublishManager(" + redisPublishManager?.GetStatus + ")";

                        log.Debug("[RedisMessageHandler] CheckModulesStatus : Modules Status Changed Timeout");
                        log.Debug(string.Format("[RedisMessageHandler] CheckModulesStatus : {0}", description));

                        if (requestChangeStatus == ModuleStatus.Started)
                        {
                            this.OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0004, ErrorMessageType.STRING, description));
                        }
                        else
                        {
                            this.OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0005, ErrorMessageType.STRING, description));
                        }

                        // The timer is paused rather than disposed, and Status is left unchanged.
                        // The next UpdateFinalStatus call for Started or Stopped disposes this
                        // timer and starts a new one.
                        CheckModulesStatusTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[RedisPublishManager] CheckModulesStatus : Exception - {0}", e.Message));
            }
        }
    }
}
