/*
 * Publishes messages to Redis channels through a ServiceStack Redis client, and tracks its
 * lifecycle in a ModuleStatus field. Start calls createPublisher to build the client and set its
 * decrypted password, moving the status from Starting to Started. Stop disposes the client and
 * sets Stopped. The publish and check methods return false unless the status is Started. Every
 * public operation except createPublisher takes redisLockObj, so calls run one at a time. Failures
 * go to the ErrorCallback passed to the constructor; Publish and Start also stop the client and
 * set Error, while PublishOnly and the checks only log.
 */
using HAUtility.DataDefinition;
using HAUtility.Encryption;
using log4net;
using ServiceStack.Redis;
using System;
using System.Net.Sockets;
using System.Reflection;
using ServiceStack.Text;
using ServiceStack;
using HAUtility.LangLib;

namespace HAUtility.Redis
{
    public sealed class RedisPublisher
    {
        #region Variables
        //Redis Service Variable
        private readonly string host;
        private readonly int port;
        /// <summary>
        /// The client is null until createPublisher runs, and Stop sets it back to null after
        /// disposing it.
        /// </summary>
        private IRedisClient publisher;
        /// <summary>
        /// Serializes all use of the client across Start, Stop, publishing and the checks.
        /// lockStatus guards only the status value, so Status can be read inside this lock without
        /// deadlock.
        /// </summary>
        private object redisLockObj;
        //Log
        private readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        //Module Status
        private ModuleStatus _status { get; set; }
        /// <summary>
        /// Invoked synchronously, while redisLockObj is held, from Publish, Start and Stop.
        /// </summary>
        private readonly ErrorCallback OnErrorStatus;
        private object lockStatus = new object();
        /// <summary>
        /// Private read-write view of _status; GetStatus below exposes the same value read-only.
        /// </summary>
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
        //ReadOnly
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
        #endregion

        #region Constructor
        /// <summary>
        /// Redis Publisher - For publish event
        /// </summary>
        /// <param name="host">Redis Server - host</param>
        /// <param name="port">Redis Server - Port</param>
        /// <param name="onErrorStatus">Multiplexer Error Callback</param>
        public RedisPublisher(string host, int port, ErrorCallback onErrorStatus)
        {
            this.host = host;
            this.port = port;
            this.OnErrorStatus = onErrorStatus;
            redisLockObj = new object();

        }
        #endregion

        #region Service Check Methods
        /// <summary>
        /// Does not touch the Redis client. It returns true only when the module is Started, the
        /// host answers a ping within 120 ms and a TCP connect to the port completes within 100 ms.
        /// </summary>
        public bool IsServerOnline()
        {
            lock (redisLockObj)
            {
                bool isConnect = false;
                if (Status != ModuleStatus.Started)
                {
                    log.Debug("[RedisPublisher] IsServerOnline : RedisPublisher is not started, End IsServerOnline ");
                    isConnect = false;
                    return isConnect;
                }

                try
                {
                    // The 120 is the ping timeout in milliseconds; the port is tried only after a
                    // successful ping.
                    if (PingTest(host, 120))
                    {
                        if (ConnectTest(host, port))
                        {
                            isConnect = true;
                        }
                        else
                        {
                            log.Debug("[RedisPublisher] IsServerOnline : Server port is close, End IsServerOnline ");
                            isConnect = false;
                            return isConnect;
                        }
                    }
                    else
                    {
                        log.Debug("[RedisPublisher] IsServerOnline : Server is offline, End IsServerOnline ");
                        isConnect = false;
                        return isConnect;
                    }
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisPublish] IsServerOnline : Server Connection Failed - {ex.Message}");
                    isConnect = false;
                    return isConnect;
                }

                return isConnect;
            }
        }


        /// <summary>
        /// Really publishes the message and ignores how many subscribers received it. True only
        /// means the command did not throw, and a failure does not stop the module.
        /// </summary>
        public bool IsServerAlive<T>(string channel, T message)
        {
            lock (redisLockObj)
            {
                if (Status != ModuleStatus.Started)
                {
                    log.Debug("[RedisPublisher] IsServerAlive : RedisPublisher is not started, End IsServerAlive ");
                    return false;
                }
                try
                {
                    log.Debug($"[RedisPublisher] IsServerAlive : Check Service Alive... ");
                    // The message is turned into text with ServiceStack's SerializeToString before
                    // it is sent.
                    publisher.PublishMessage(channel, message.SerializeToString());
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisPublish] IsServerAlive : Server Connection Failed - {ex.Message}");
                    return false;
                }
                return true;
            }
        }
        #endregion

        #region Publish Methods

        /// <summary>
        /// Unlike Publish, this neither reports through OnErrorStatus nor stops the module when
        /// an exception occurs.
        /// </summary>
        public bool PublishOnly<T>(string channel, T message)
        {
            lock (redisLockObj)
            {
                if (Status != ModuleStatus.Started)
                {
                    log.Debug("[RedisPublisher] PublishOnly : RedisPublisher is not started, End Publish ");
                    return false;
                }

                try
                {
                    // PublishOnly returns true when at least one subscriber received the
                    // message, and false when none did.
                    return publisher.PublishMessage(channel, message.SerializeToString()) > 0 ? true : false;
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisPublish] createPublisher : exception - e1 {ex.Message}\n{ex.StackTrace}");
                    return false;
                }
            }

        }


        /// <summary>
        /// Returns true only when PublishMessage reports exactly one receiver. With no subscribers
        /// it returns 0 and with two it returns 2, so both give false even though the send
        /// succeeded.
        /// </summary>
        public bool Publish<T>(string channel, T message)
        {
            lock (redisLockObj)
            {
                if (Status != ModuleStatus.Started)
                {
                    log.Debug("[RedisPublisher] Publish : RedisPublisher is not started, End Publish ");
                    // The not-started case is reported as ERROR_0006, with its text looked up
                    // through LangManager.
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0006, ErrorMessageType.STRING, LangManager.TransLanguage((int)ERROR_CODE.ERROR_0006)));
                    return false;
                }

                try
                {
                    return publisher.PublishMessage(channel, message.SerializeToString()) == 1 ? true : false;
                }

                catch (Exception ex)
                {
                    log.Error($"[RedisPublish] Publish : exception - e1 {ex.Message}\n{ex.StackTrace}");
                    // Stop re-enters redisLockObj, which Monitor allows on the same thread. Stop
                    // ends by setting Stopped, so Error is assigned afterwards to leave the
                    // failure visible through GetStatus. Start accepts the Error state, so a later
                    // Start can rebuild the client.
                    Stop();
                    Status = ModuleStatus.Error;
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0019, ErrorMessageType.STRING, ex.Message));
                    return false;
                }
            }

        }
        #endregion

        #region Connection/Disconnection

        /// <summary>
        /// Builds the client and sets Starting, then Started. If creating the client or decrypting
        /// the password throws, the status stays Starting for the caller to handle, as Start's
        /// catch does. Called directly, it neither takes redisLockObj nor checks the current
        /// status.
        /// </summary>
        public void createPublisher()
        {
            //init variable
            Status = ModuleStatus.Starting;

            publisher = RedisClientFactory.Instance.CreateRedisClient(host, port);
            // The password is decrypted on every start from the two HAEnvironment values and is
            // stored only on the client.
            publisher.Password = AES256Cipher.Decrypt(HAEnvironment.REDIS_PASSWORD, HAEnvironment.AES256_CIPHER_KEY);
            Status = ModuleStatus.Started;
            log.Debug($"[RedisPublisher] Start : RedisPublisher Started Host - {host}:{port}");
        }
        public void Start()
        {
            lock (redisLockObj)
            {
                // Start does nothing while Starting or Started. From any other status, including
                // Stopped and Error, it creates a new client.
                if (Status == ModuleStatus.Starting || Status == ModuleStatus.Started)
                {
                    log.Debug($"[RedisPublisher] Start : Already RedisPublisher Started");
                    return;
                }

                try
                {
                    createPublisher();
                }
                catch (Exception ex)
                {
                    log.Error($"[RedisPublish] createPublisher : exception e1- {ex.Message}");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0007, ErrorMessageType.STRING, ex.Message));
                    // The status is still Starting here, so Stop goes ahead and disposes a client
                    // that was created before the password step failed. Error is then set last so
                    // it is not overwritten by Stopped.
                    Stop();
                    Status = ModuleStatus.Error;
                }
            }
        }

        public void Stop()
        {
            lock (redisLockObj)
            {
                // Repeated Stop calls return early, so Stop can be called freely from the error
                // paths.
                if (Status == ModuleStatus.Stopping || Status == ModuleStatus.Stopped)
                {
                    log.Debug($"[RedisPublisher] Start : Already RedisPublisher Stopped");
                    return;
                }

                Status = ModuleStatus.Stopping;

                // The client is null if the module never started or was already stopped.
                if (publisher != null)
                {
                    try
                    {
                        publisher.Dispose();
                        publisher = null;
                        Status = ModuleStatus.Stopped;
                        log.Debug("[RedisPublisher] Stop : RedisPublisher Stopped / Publisher Disposed!");
                    }
                    catch (Exception ex)
                    {
                        // If Dispose throws, the client reference is kept and the status becomes
                        // Error rather than Stopped.
                        Status = ModuleStatus.Error;
                        log.Error($"[RedisPublisher] Stop : Exception - {ex.Message}");
                        OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0008, ErrorMessageType.STRING, ex.Message));
                    }
                }
                else
                {
                    Status = ModuleStatus.Stopped;
                    log.Debug("[RedisPublisher] Stop : RedisPublisher Stopped / Publisher is null!");
                }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Sends one ICMP echo with the timeout in milliseconds. Any non-success reply or any
        /// exception, such as an unresolvable host, yields false.
        /// </summary>
        private bool PingTest(string address, int timeout)
        {
            bool connect = false;

            System.Net.NetworkInformation.Ping pingSender = null;
            try
            {
                pingSender = new System.Net.NetworkInformation.Ping();
                System.Net.NetworkInformation.PingReply reply = pingSender.Send(address, timeout);
                if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                {
                    connect = true;
                }
            }
            catch (Exception ex)
            {
                log.Error($"[RedisPublish] PingTest : exception e - {ex.Message}");
            }
            finally
            {
                if (pingSender != null) pingSender.Dispose();
            }
            return connect;
        }

        /// <summary>
        /// Uses an IPv4 TCP socket, and the host string is passed to BeginConnect as given.
        /// </summary>
        private bool ConnectTest(string ip, int port)
        {
            bool connect = false;
            Socket testSocket = null;
            try
            {
                testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                testSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, false);
                IAsyncResult result = testSocket.BeginConnect(ip, port, null, null);
                // Waits at most 100 ms for the connect to finish; EndConnect then throws if the
                // connection was refused, so only a completed connection counts as open.
                if (result.AsyncWaitHandle.WaitOne(100, true))
                {
                    testSocket.EndConnect(result);
                    connect = true;
                }
            }
            catch (Exception ex)
            {
                log.Error($"[RedisPublish] ConnectTest : exception e - {ex.Message}");
            }
            finally
            {
                // Closing in finally releases the socket in all three cases: a finished connect, a
                // timed-out connect left pending, or an exception.
                if (testSocket != null) testSocket.Close();
            }
            return connect;
        }
        #endregion

    }
}
