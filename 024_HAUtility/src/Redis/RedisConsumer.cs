/*
 * Subscribes to Redis pub/sub channels through ServiceStack and hands each message, deserialized
 * to the type registered for its channel, to that channel's callback. Channels are added with
 * AddSubscription while the consumer is neither starting nor started; Start creates a client and
 * subscription and runs the subscribe loop on a pool task, and the first confirmation sets
 * Started. Stop detaches client, subscription and listeners at once and tears them down on another
 * task, leaving an empty listener set to refill before the next Start. listenerLocker serializes
 * these calls; lockStatus guards the status that tasks and callbacks also change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ServiceStack.Redis;
using ServiceStack.Text;
using HAUtility.DataDefinition;
using HAUtility.Encryption;
using log4net;

namespace HAUtility.Redis
{
    public sealed class RedisConsumer
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // log print, error status region
        private readonly string host;
        private readonly int port;
        private readonly ErrorCallback OnErrorStatus;

        // sub channel message from redis-server 
        private object listenerLocker;
        /// <summary>
        /// Replaced on each Start and set to null by Stop.
        /// </summary>
        private IRedisClient consumer;
        private IRedisSubscription subscription;
        /// <summary>
        /// Maps channel name to a MessageListener&lt;T&gt; stored as object, since each channel may
        /// have a different T.
        /// </summary>
        private Dictionary<string, Object> listeners;

        // redis client startup status
        private object consumerLocker;
        /// <summary>
        /// Guards _status; Stop's task takes this lock directly so it can change the status only if
        /// it is still Stopping.
        /// </summary>
        private object lockStatus = new object();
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
        /// Read-only status for callers; writes go through the private Status.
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

        public RedisConsumer(string host, int port, ErrorCallback onErrorStatus)
        {
            this.host = host;
            this.port = port;
            this.OnErrorStatus = onErrorStatus;

            this.listenerLocker = new object();
            this.consumerLocker = new object();

            // New consumers start Stopped, a state in which AddSubscription accepts channels.
            Status = ModuleStatus.Stopped;
            listeners = new Dictionary<string, object>();
        }

        /// <summary>
        /// While starting or started the channel is ignored with only a debug log, so its callback
        /// never fires; a duplicate channel otherwise throws. During Stopping it lands in the fresh
        /// dictionary Stop created, ready for the next Start.
        /// </summary>
        public void AddSubscription<T>(String channel, MessageCallback<T> messageCallback)
        {
            lock (listenerLocker)
            {
                if (Status == ModuleStatus.Starting || Status == ModuleStatus.Started)
                {
                    log.Debug(String.Format("[RedisConsumer] AddSubscription : Already Subscription Started ... Ch - {0}", channel));
                    return;
                }

                if (listeners.ContainsKey(channel))
                {
                    log.Error(String.Format("[RedisConsumer] AddSubscription : Subscription Channel [{0}] is enrolled, but Not Started", channel));
                    throw new Exception("[RedisConsumer] AddSubscription : Subscription Channel [" + channel + "] is enrolled, but Not Started");
                }

                try
                {
                    listeners.Add(channel, new MessageListener<T>(messageCallback));

                    log.Debug(String.Format("[RedisConsumer] AddSubscription :  Subscription Started Ch - {0}", channel));
                }
                catch (Exception ex)
                {
                    log.Error(String.Format("[RedisConsumer] AddSubscription : AddSubscription Exception - {0}", ex.Message));
                    return;
                }
            }
        }

        public void Start()
        {
            lock (listenerLocker)
            {
                // Error and Stopping let Start proceed; a Start during Stopping works on new
                // objects, and the pending Stop task then leaves the status alone.
                if (Status == ModuleStatus.Starting || Status == ModuleStatus.Started)
                {
                    log.Debug("[RedisConsumer] Start : Already RedisConsumer is Started");
                    return;
                }

                Status = ModuleStatus.Starting;

                try
                {
                    consumer = RedisClientFactory.Instance.CreateRedisClient(host, port);
                }
                catch (RedisException redisEx)
                {
                    // A RedisException is reported through OnErrorStatus but falls through to the
                    // next steps instead of returning, while any other exception returns with only
                    // a log entry.
                    Status = ModuleStatus.Error;
                    log.Error(String.Format("[RedisConsumer] Start : CreateRedisClient RedisException - {0}", redisEx.Message));
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0020, ErrorMessageType.STRING, redisEx.Message + "\n" + redisEx.StackTrace));
                }
                catch (Exception ex)
                {
                    Status = ModuleStatus.Error;
                    log.Error(String.Format("[RedisConsumer] Start : CreateRedisClient Exception - {0}", ex.Message));
                    return;
                }

                try
                {
                    if (consumer != null)
                    {
                        // The password is decrypted from stored settings on every Start; if
                        // Decrypt fails it returns null and the client gets a null password.
                        consumer.Password = AES256Cipher.Decrypt(HAEnvironment.REDIS_PASSWORD, HAEnvironment.AES256_CIPHER_KEY);

                        subscription = consumer.CreateSubscription();
                    }
                }
                catch (RedisException redisEx)
                {
                    Status = ModuleStatus.Error;

                    log.Error(String.Format("[RedisConsumer] Start : CreateSubscription RedisException - {0}", redisEx.Message));
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0020, ErrorMessageType.STRING, redisEx.Message + "\n" + redisEx.StackTrace));
                }
                catch (Exception ex)
                {
                    Status = ModuleStatus.Error;
                    log.Error(String.Format("[RedisConsumer] Start : CreateSubscription Exception - {0}", ex.Message));
                    return;
                }

                try
                {
                    // Captured so the task and its callbacks compare against this Start's
                    // subscription; Stop sets the field to null, which makes callbacks of an older
                    // subscription leave the status alone.
                    IRedisSubscription startedSubscription = subscription;
                    // SubscribeToChannels keeps reading messages until the subscription ends, so
                    // it runs on a pool task and Start returns while the status is still Starting.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            startedSubscription.OnSubscribe = subscribedChannel => OnSubscribe(startedSubscription, subscribedChannel);
                            startedSubscription.OnUnSubscribe = unSubscribedChannel => OnUnSubscribe(startedSubscription, unSubscribedChannel);
                            startedSubscription.OnMessage = (receivedChannel, receivedMessage) => OnMessage(receivedChannel, receivedMessage);
                            // listeners is read when the task runs, so the channels are those in
                            // the dictionary at that moment.
                            startedSubscription.SubscribeToChannels(listeners.Keys.ToArray());
                        }
                        catch (Exception ex)
                        {
                            log.Error(String.Format("[RedisConsumer] Start : SubscribeToChannels Exception - {0}", ex.Message));
                            // A subscription already taken by Stop does not change the status.
                            if (subscription == startedSubscription)
                            {
                                Status = ModuleStatus.Error;
                                OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0020, ErrorMessageType.STRING, ex.Message + "\n" + ex.StackTrace));
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    log.Error(String.Format("[RedisConsumer] Start : Task.Factory.StartNew Exception - {0}", ex.Message));
                }

                // Logged before any channel is confirmed; Started is set later by OnSubscribe.
                log.Debug("[RedisConsumer] Start : RedisConsumer is Started");
            }
        }

        public void Stop()
        {
            lock (listenerLocker)
            {
                // Starting, Started and Error all go on to stop.
                if (Status == ModuleStatus.Stopping || Status == ModuleStatus.Stopped)
                {
                    log.Debug("[RedisConsumer] Stop : Already RedisConsumer is Stopped");
                    return;
                }

                Status = ModuleStatus.Stopping;

                // The task works on the objects taken here, so a Start that follows at once gets
                // its own client, subscription and listeners.
                IRedisSubscription stoppingSubscription = subscription;
                IRedisClient stoppingConsumer = consumer;
                Dictionary<string, Object> stoppingListeners = listeners;
                subscription = null;
                consumer = null;
                listeners = new Dictionary<string, object>();

                // Teardown order is subscription, then client, then the old listeners; each step
                // catches its own exception so the later steps still run.
                Task.Factory.StartNew(() =>
                {
                    if (stoppingSubscription != null)
                    {
                        try
                        {
                            // Unsubscribe before Dispose so the server-side subscription ends.
                            stoppingSubscription.UnSubscribeFromAllChannels();
                            stoppingSubscription.Dispose();

                            log.Debug("[RedisConsumer] Stop(1/4) : Consumer Subscription Stopped");
                        }
                        catch (Exception ex)
                        {
                            log.Error(String.Format("[RedisConsumer] Stop(1/4) : Consumer Subscription Stop Exception - {0}", ex.Message));
                        }
                    }

                    if (stoppingConsumer != null)
                    {
                        try
                        {
                            stoppingConsumer.Dispose();

                            log.Debug("[RedisConsumer] Stop(2/4) : Consumer Stopped");
                        }
                        catch (Exception ex)
                        {
                            log.Error(String.Format("[RedisConsumer] Stop(2/4) : Consumer Stop Exception - {0}", ex.Message));
                        }
                    }
                    if (stoppingListeners != null && stoppingListeners.Count > 0)
                    {
                        try
                        {
                            stoppingListeners.Clear();
                            // listeners was replaced with an empty dictionary in Stop, so channels
                            // are added again before the next Start.

                            log.Debug("[RedisConsumer] Stop(3/4) : Delete listeners");
                        }
                        catch (Exception ex)
                        {
                            log.Error(String.Format("[RedisConsumer] Stop(3/4) : Delete listeners Exception - {0}", ex.Message));
                        }
                    }

                    // A Start that ran after this Stop has already set Starting, so only a status
                    // still at Stopping becomes Stopped.
                    lock (lockStatus)
                    {
                        if (_status == ModuleStatus.Stopping)
                        {
                            _status = ModuleStatus.Stopped;
                        }
                    }

                    log.Debug("[RedisConsumer] Stop(4/4) : RedisConsumer is Stopped");
                });
            }
        }

        private void OnSubscribe(IRedisSubscription confirmed, String channel)
        {
            log.Info(String.Format("[RedisConsumer] OnSubscribe : {0} / subscriptionCount - {1}", channel, confirmed.SubscriptionCount));

            // The first confirmed channel marks the whole consumer as Started, even when several
            // channels are still to come. A subscription already taken by Stop does not.
            if (confirmed == subscription)
                Status = ModuleStatus.Started;
        }

        private void OnUnSubscribe(IRedisSubscription ended, String channel)
        {
            log.Info(String.Format("[RedisConsumer] OnUnSubscribe: {0} / subscriptionCount - {1}", channel, ended.SubscriptionCount));
            // A subscription taken by Stop leaves the status to Stop's task.
            if (ended == subscription)
                Status = ModuleStatus.Stopped;
        }

        /// <summary>
        /// Runs on the subscription task; dynamic dispatch reaches NotifyMessage on whichever
        /// MessageListener&lt;T&gt; the channel holds, and a channel missing from the current
        /// listeners throws KeyNotFoundException.
        /// </summary>
        private void OnMessage(String channel, String message)
        {
            ((dynamic)listeners[channel]).NotifyMessage(message);
        }

        /// <summary>
        /// Only empties and drops the listeners; the client and subscription are released by Stop,
        /// and AddSubscription or Start after this find listeners null.
        /// </summary>
        public void Dispose()
        {
            if (this.listeners != null)
            {
                this.listeners.Clear();
                this.listeners = null;
            }
        }

        /// <summary>
        /// Holds one callback together with its type T so OnMessage can dispatch without knowing T.
        /// </summary>
        internal sealed class MessageListener<T>
        {
            private readonly MessageCallback<T> messageCallback;
            private readonly Type messageType;

            public MessageListener(MessageCallback<T> messageCallback)
            {
                this.messageCallback = messageCallback;
                this.messageType = typeof(T);
            }

            public void NotifyMessage(String message)
            {
                // ServiceStack's type serializer is given the runtime type; a result that is null
                // or not a T is dropped without calling the callback or logging.
                Object deserializedMessage = TypeSerializer.DeserializeFromString(message, messageType);
                if (deserializedMessage != null && deserializedMessage is T)
                {
                    messageCallback((T)deserializedMessage);
                }
            }
        }
    }
}
