/*
 * Manages three Redis connections built from the ServerAddress and ServerPort in
 * ClientConfigurations. A RedisVisitor handles key reads and writes, a RedisConsumer subscribed to
 * the server-to-recovery channel forwards each message to the listener, and a RedisPublisher sends
 * messages back to the server. Every public operation first checks that ServerAddress is a dotted
 * IPv4 address, and if it is not, returns false or null without touching Redis. The host and port
 * in use are cached, and Set, Get and Publish rebuild their connection whenever the cache no
 * longer matches the configuration or the connection is missing.
 */
using System;
using HAUtility.DataDefinition;
using System.Reflection;
using log4net;
using HAUtility.Redis;
using System.Threading;
using HAUtility.Configuration;

namespace HARecFileRecoveryService
{
    class RedisHandler
    {
        private readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cached server address and port that the current connections were built with;
        /// IsChangedHost compares them against the configuration.
        /// </summary>
        private String host;
        private Int32 port;
        private ClientConfigurations configuration;

        private IRedisListener listener = null;

        private RedisConsumer redisConsumer;
        private RedisVisitor redisVisitor;
        private RedisPublisher redisPublisher;

        public RedisHandler(IRedisListener listener)
        {
            this.listener = listener;
            this.configuration = ClientConfigurations.GetInstance();
        }

        private bool IsValiedIP(string ip)
        {
            if(String.IsNullOrEmpty(ip))
            {
                return false;
            }

            string[] splits = ip.Split('.');
            if (4 != splits.Length)
            {
                return false;
            }

            bool isFirst = true;
            int value = 0;
            foreach (string split in splits)
            {
                // int.TryParse uses its default integer style, so a part with a leading sign or
                // surrounding spaces still parses.
                if (!int.TryParse(split, out value))
                {
                    return false;
                }

                if (isFirst)
                {
                    isFirst = false;

                    if (0 >= value)
                    {
                        return false;
                    }
                }

                if (0 > value || 255 < value)
                {
                    return false;
                }
            }

            return true;
        }

        public bool Start()
        {
            if( false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][Start] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            // Start validates once and refreshes the cache, then starts the visitor, consumer and
            // publisher in that order. Each of those repeats the address check on its own.
            RefreshHost();

            RedisVisitorStart();
            RedisConsumerStart();
            RedisPublisherStart();

            return true;
        }

        public bool RedisVisitorStart()
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][RedisVisitorStart] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            RedisVisitorInit();

            return true;
        }
        /// <summary>
        /// Always discards any existing visitor and builds a new one against the refreshed host and
        /// port.
        /// </summary>
        private void RedisVisitorInit()
        {
            RefreshHost();

            RedisVisitorDispose();

            redisVisitor = new RedisVisitor(host, port);
        }

        private void RedisVisitorDispose()
        {
            if (null != redisVisitor)
            {
                redisVisitor.Dispose();
                redisVisitor = null;
            }
        }

        public bool RedisConsumerStart()
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][RedisConsumerStart] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            RedisConsumerInit();

            return true;
        }

        /// <summary>
        /// Stops the consumer but keeps the object; RedisConsumerStart later disposes it and builds
        /// a fresh one.
        /// </summary>
        public void RedisConsumerStop()
        {
            if (null != redisConsumer)
            {
                redisConsumer.Stop();
            }
        }

        private void RedisConsumerInit()
        {
            RefreshHost();

            RedisConsumerDispose();

            // The consumer gets OnErrorStatus as its error callback and is subscribed to
            // SERVER_TO_RECFILERECOVERY before it starts, so that REDIS_MESSAGE payloads reach
            // listener.OnRedisMessage.
            this.redisConsumer = new RedisConsumer(host, port, OnErrorStatus);
            redisConsumer.AddSubscription<REDIS_MESSAGE>(REDIS_CHANNEL.SERVER_TO_RECFILERECOVERY, listener.OnRedisMessage);
            this.redisConsumer.Start();

            // Checks up to ten times, calling Start again after each 500 ms wait, until the status
            // reads Started. Startup can therefore block for about five seconds.
            // RedisConsumerStart returns true however the loop ends.
            for (int i = 0; i < 10; ++i)
            {
                if (ModuleStatus.Started == redisConsumer.GetStatus
                    || ModuleStatus.Started == redisConsumer.GetStatus)
                {
                    break;
                }
                Thread.Sleep(500);
                redisConsumer.Start();
            }
        }

        private void RedisConsumerDispose()
        {
            if (null != this.redisConsumer)
            {
                this.redisConsumer.Stop();
                this.redisConsumer.Dispose();
                this.redisConsumer = null;
            }
        }

        public bool RedisPublisherStart()
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][RedisPublisherStart] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            // There are three cases. With no publisher yet, one is built. With a publisher that is
            // neither Started nor Starting, it is restarted if the host is unchanged, or rebuilt
            // if the configuration moved. Otherwise the running publisher is kept.
            if (null == redisPublisher)
            {
                RedisPublisherInit();
            }
            else if ((ModuleStatus.Started != redisPublisher.GetStatus)
                && (ModuleStatus.Starting != redisPublisher.GetStatus))
            {
                // When RefreshHost returns true it has already updated the cached host and port,
                // so RedisPublisherInit then connects to the new address.
                if (false == RefreshHost())
                {
                    redisPublisher.Start();
                }
                else
                {
                    RedisPublisherInit();
                }
            }
            else
            {
                if (ModuleStatus.Error == redisPublisher.GetStatus)
                {
                    RedisPublisherInit();
                }
            }

            return true;
        }

        private void RedisPublisherInit()
        {
            RefreshHost();

            RedisPublisherDispose();

            redisPublisher = new RedisPublisher(host, port, OnErrorStatus);
            redisPublisher.Start();
        }

        /// <summary>
        /// Stops the publisher and clears the reference so the next start builds a new one.
        /// </summary>
        private void RedisPublisherDispose()
        {
            if (null != redisPublisher)
            {
                redisPublisher.Stop();
                redisPublisher = null;
            }
        }

        /// <summary>
        /// Copies the configured address and port into the cache only when they differ, and reports
        /// whether it did. The cache starts as a null host and port 0, so the first call returns
        /// true for any valid address.
        /// </summary>
        private Boolean RefreshHost()
        {
            if (IsChangedHost())
            {
                host = configuration.ServerAddress;
                port = configuration.ServerPort;

                return true;
            }

            return false;
        }

        private Boolean IsChangedHost()
        {
            // The address comparison ignores case, and a change of either the address or the port
            // counts as a host change.
            if (String.Compare(host, configuration.ServerAddress, true) != 0
                || port != configuration.ServerPort)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes with configuration.ClientAddress as the address argument. The visitor is rebuilt
        /// first if the configuration changed or none exists, and any exception from the write is
        /// reported as false.
        /// </summary>
        public Boolean Set(String key, String value)
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][Set] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            if (IsChangedHost() || null == redisVisitor)
            {
                RedisVisitorInit();
            }

            bool isSuccess = false;
            try
            {
                isSuccess = redisVisitor.Set(configuration.ClientAddress, key, value);
            }
            catch
            {
                isSuccess = false;
            }
            
            return isSuccess;
        }

        /// <summary>
        /// Works like the two-argument Set, except that the caller chooses the address passed to
        /// the visitor.
        /// </summary>
        public Boolean Set(String ip, String key, String value)
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][Set] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            if (IsChangedHost() || null == redisVisitor)
            {
                RedisVisitorInit();
            }

            bool isSuccess = false;
            try
            {
                isSuccess = redisVisitor.Set(ip, key, value);
            }
            catch
            {
                isSuccess = false;
            }

            return isSuccess;
            
        }

        /// <summary>
        /// Returns null for an invalid server address, for a read that throws, and whenever the
        /// visitor itself returns null, so null alone does not show which of these happened.
        /// </summary>
        public string Get(String key)
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][Get] IsValiedIP Fail - configuration.ServerAddress : " + configuration.ServerAddress);
                return null;
            }

            if (IsChangedHost() || null == redisVisitor)
            {
                RedisVisitorInit();
            }

            string value = null;
            try
            {
                value = redisVisitor.Get(configuration.ClientAddress, key);
            }
            catch
            {
                value = null;
            }

            return value;
        }

        public string Get(String ip, String key)
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][Get] Fail configuration.ServerAddress : " + configuration.ServerAddress);
                return null;
            }

            if (IsChangedHost() || null == redisVisitor)
            {
                RedisVisitorInit();
            }

            string value = null;
            try
            {
                value = redisVisitor.Get(ip, key);
            }
            catch
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Publishes msg.ToString() on RECFILERECOVERY_TO_SERVER. Unlike Set and Get there is no
        /// try/catch, so an exception from the publisher reaches the caller.
        /// </summary>
        public Boolean Publish(RECOVERY_REDIS_MESSAGE msg)
        {
            if (false == this.IsValiedIP(this.configuration.ServerAddress))
            {
                LOG.Debug("[RedisHandler][Publish] Fail configuration.ServerAddress : " + configuration.ServerAddress);
                return false;
            }

            if (IsChangedHost() || null == redisPublisher)
            {
                RedisPublisherInit();
            }

            return redisPublisher.Publish(REDIS_CHANNEL.RECFILERECOVERY_TO_SERVER, msg.ToString());
        }

        private void OnErrorStatus(ErrorInfo errorInfo)
        {
        }


        /// <summary>
        /// Releases the visitor, consumer and publisher in that order. Each helper checks for null
        /// first, so a second Dispose, or one before Start, does nothing further.
        /// </summary>
        public void Dispose()
        {
            RedisVisitorDispose();
            RedisConsumerDispose();
            RedisPublisherDispose();
        }
    }
}
