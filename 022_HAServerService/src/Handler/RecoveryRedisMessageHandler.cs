/*
 * Links the server's HA state changes to the recovery process over Redis. Start subscribes to
 * string messages on RECFILERECOVERY_TO_SERVER and forwards each non-empty one to the
 * IRecoveryRedisListener. It also opens a publisher for SERVER_TO_RECFILERECOVERY. Enable,
 * Disable, FailoverSuccess and FailbackSuccess each publish a REDIS_MESSAGE naming the affected
 * client's control address and MAC, and the other IHAOperations callbacks do nothing. Start must
 * run before any publishing callback, because those callbacks use the publisher it creates and the
 * Redis address it stores.
 */
using HAUtility;
using HAUtility.DataDefinition;
using HAUtility.Redis;
using HAServerService.HAClientInfo;
using HAServerService.OperationComposite;
using log4net;
using System;
using System.Reflection;
using System.Collections.Concurrent;
using ServiceStack.Redis;

namespace HAServerService.Handler
{
    class RecoveryRedisMessageHandler : IHAOperations, IDisposable
    {
        private readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stored by Start. redisAddress is also written into every message this class publishes.
        /// </summary>
        private string redisAddress;
        private int redisPort;

        private RedisConsumer redisConsumer = null;
        private RedisPublishManager redisPublisher = null;

        /// <summary>
        /// The error callback is handed to both the consumer and the publisher. The listener may be
        /// null, in which case received messages are dropped.
        /// </summary>
        private ErrorCallback OnErrorStatus;
        private IRecoveryRedisListener OnListener;

        public RecoveryRedisMessageHandler(ErrorCallback onErrorStatus, IRecoveryRedisListener onListener)
        {
            this.OnErrorStatus = onErrorStatus;
            this.OnListener = onListener;
        }

        /// <summary>
        /// The consumer and publisher are created only on the first call and reused afterwards; the
        /// subscription is added and both are started on every call. Any exception is logged and
        /// returned as false, and the consumer may already be running when a later step fails.
        /// </summary>
        public bool Start(string redisAddress, int redisPort)
        {
            try
            {
                this.redisAddress = redisAddress;
                this.redisPort = redisPort;

                if (redisConsumer == null)
                {
                    redisConsumer = new RedisConsumer(redisAddress, redisPort, OnErrorStatus);
                }
                redisConsumer.AddSubscription<string>(REDIS_CHANNEL.RECFILERECOVERY_TO_SERVER, OnMessage);
                redisConsumer.Start();

                if (redisPublisher == null)
                {
                    redisPublisher = new RedisPublishManager(redisAddress, REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, OnErrorStatus);
                }
                redisPublisher.Start(redisAddress, redisPort);
            }
            catch (Exception e)
            {
                LOG.Error("[RecoveryRedisMessageHandler][Start] Exception : " + e.Message);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Stops whichever modules exist. An exception from the consumer's Stop skips the
        /// publisher's Stop, and in either case it is only logged.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (redisConsumer != null)
                {
                    redisConsumer.Stop();
                }

                if (redisPublisher != null)
                {
                    redisPublisher.Stop();
                }
            }
            catch (Exception e)
            {
                LOG.Error("[RecoveryRedisMessageHandler][Stop] Exception : " + e.Message);
            }
        }

        /// <summary>
        /// Stops, then disposes and nulls both modules. A second Dispose finds nothing left and
        /// only repeats the null-checked Stop, and a later Start would build fresh modules.
        /// </summary>
        public void Dispose()
        {
            Stop();

            if (redisConsumer != null)
            {
                redisConsumer.Dispose();
                redisConsumer = null;
            }

            if (redisPublisher != null)
            {
                redisPublisher.Dispose();
                redisPublisher = null;
            }
        }

        /// <summary>
        /// Subscription callback registered in Start. Null or empty payloads are dropped before
        /// reaching the listener.
        /// </summary>
        private void OnMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            if (OnListener != null)
            {
                OnListener.OnRecoveryRedisMessage(message);
            }
        }

        public void SendErrorMessage(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
        }

        public void Enable(HAClient haclient, REDIS_MESSAGE requestMessage)
        {
            if (haclient == null)
            {
                LOG.Error("[RecoveryRedisMessageHandler][Enable] HA Client is Null");
                return;
            }

            // The request message isn't used. The notice is built from the client alone, with its
            // control address in both address slots and its network card MAC.
            REDIS_MESSAGE _send_message = new REDIS_MESSAGE(haclient.ControlAddress, null, null, REDIS_MESSAGE_TYPE.HA_RECOVERY_ENABLE, redisAddress, haclient.ControlAddress, haclient.clientNetworkCardMAC);
            redisPublisher.PublishOnly(REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, _send_message);
        }

        public void Disable(HAClient haclient, REDIS_MESSAGE requestMessage, bool failure)
        {
            if (haclient == null)
            {
                LOG.Error("[RecoveryRedisMessageHandler][Disable] HA Client is Null");
                return;
            }

            // Built the same way as in Enable but with the DISABLE type; the failure flag doesn't
            // change what is sent.
            REDIS_MESSAGE _send_message = new REDIS_MESSAGE(haclient.ControlAddress, null, null, REDIS_MESSAGE_TYPE.HA_RECOVERY_DISABLE, redisAddress, haclient.ControlAddress, haclient.clientNetworkCardMAC);
            redisPublisher.PublishOnly(REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, _send_message);
        }

        public void FailoverRequest(HAClient activeClient, HAClient standbyClient)
        {
        }

        public void FailoverSuccess(HAClient activeClient, HAClient standbyClient)
        {
            if (standbyClient == null)
            {
                LOG.Error("[RecoveryRedisMessageHandler][FailoverSuccess] Standby Client is Null");
                return;
            }

            // Only the standby client is notified, and activeClient is neither checked nor used.
            REDIS_MESSAGE _send_standby_message = new REDIS_MESSAGE(standbyClient.ControlAddress, null, null, REDIS_MESSAGE_TYPE.HA_RECOVERY_FAILOVER_SUCCESS, redisAddress, standbyClient.ControlAddress, standbyClient.clientNetworkCardMAC);
            redisPublisher.PublishOnly(REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, _send_standby_message);
        }

        public void FailoverFailed(HAClient activeClient, HAClient standbyClient)
        {
        }

        public void FailbackRequest(HAClient standbyClient, HAClient activeClient)
        {
        }

        public void FailbackSuccess(HAClient standbyClient, HAClient activeClient)
        {
            if (activeClient == null)
            {
                LOG.Error("[RecoveryRedisMessageHandler][FailbackSuccess] Active Client is Null");
                return;
            }

            if (standbyClient == null)
            {
                LOG.Error("[RecoveryRedisMessageHandler][FailbackSuccess] Standby Client is Null");
                return;
            }

            // Both clients must be present. The standby's notice is published before the active's,
            // and both carry the FAILBACK_SUCCESS type.
            REDIS_MESSAGE _send_standby_message = new REDIS_MESSAGE(standbyClient.ControlAddress, null, null, REDIS_MESSAGE_TYPE.HA_RECOVERY_FAILBACK_SUCCESS, redisAddress, standbyClient.ControlAddress, standbyClient.clientNetworkCardMAC);
            redisPublisher.PublishOnly(REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, _send_standby_message);

            REDIS_MESSAGE _send_active_message = new REDIS_MESSAGE(activeClient.ControlAddress, null, null, REDIS_MESSAGE_TYPE.HA_RECOVERY_FAILBACK_SUCCESS, redisAddress, activeClient.ControlAddress, activeClient.clientNetworkCardMAC);
            redisPublisher.PublishOnly(REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, _send_active_message);
        }

        public void FailbackFailed(HAClient standbyClient, HAClient activeClient)
        {
        }
    }
}
