/*
 * Runs the server side of an active/standby failover scheme. It starts a local Redis server,
 * accepts client login, logout and heartbeat messages over Redis, and tracks each client's state
 * in the shared HAClientData tables. Two timers of equal period drive the lifecycle:
 * DetectRedundancyRequest turns heartbeat timeouts into failure, failover or failback requests,
 * and RedundancyControl settles those requests as success or failure. A TCP side port checks a
 * password and license for connecting tools. A pipe and a file interface let a UI enable or
 * disable the server, change the password and receive state notifications. EnableState builds the
 * runtime pieces and DisableState tears them down.
 */
namespace HAServerService.Controller
{
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using global::HAServerService.HAClientInfo;
    using global::HAServerService.Handler;
    using global::HAServerService.OperationComposite;
    using HAUtility;
    using HAUtility.DataDefinition;
    using HAUtility.Configuration;
    using HAUtility.HAFileInterface;
    using HAUtility.HAFileInterface.FileMessage;
    using HAUtility.LangLib;
    using HAUtility.Network;
    using HAUtility.Encryption;

    /// <summary>
    /// Receives callbacks from two directions: the pipe (IPipeListener: enable, disable, status and
    /// configuration requests) and the recovery Redis channel (IRecoveryRedisListener). All other
    /// input arrives through delegates handed to the handlers it creates. lockObj serializes
    /// lifecycle changes and per-message client handling. lockHACtrl serializes the two redundancy
    /// timers. The two locks are separate, so a message handler and a timer callback can run at the
    /// same time on the same HAClient objects.
    /// </summary>
    internal class ServerServiceController : IPipeListener, IRecoveryRedisListener
    {
        /// <summary>
        /// Cap for both the error queue and the Redis message queue. When a queue already holds 256
        /// entries it is emptied before the new entry goes in, so it then holds just that one
        /// entry; older entries are dropped, not processed.
        /// </summary>
        private static readonly int MAX_QUEUE_COUNT = 256;

        /// <summary>
        /// Static, so it is shared by every instance and every thread. LoginServer and each
        /// HandleConnection loop read it to decide whether to keep running; EnableState sets it and
        /// DisableState clears it.
        /// </summary>
        private static Boolean loginServerStart = false;
        /// <summary>
        /// Count of open login connections, kept only for the log lines in HandleConnection; it is
        /// incremented and decremented there without a lock.
        /// </summary>
        private static int connections = 0;

        /// <summary>
        /// Filled by OnErrorStatus from any thread and drained one entry per tick by ErrorHandler.
        /// Both sides take lockErrorQueue. It is set to null by DisableState and recreated lazily.
        /// </summary>
        private Queue<ErrorInfo> errorQueue = null;
        /// <summary>
        /// Filled by the RedisMessageHandler callback and drained by the ReceiveRedisMessageProc
        /// worker under lockRedisMQ. This decouples the receive thread from the lock-heavy client
        /// handlers.
        /// </summary>
        private Queue<REDIS_MESSAGE> redisMessageQueue = null;

        //Redundancy Checked Timer
        private Timer RedundancyControlTimer = null;
        /// <summary>
        /// Runs DetectRedundancyRequest. Like RedundancyControlTimer, it is created in EnableState
        /// but only armed after the Redis handlers are up, with a period of half of
        /// FailureDetectionTime.
        /// </summary>
        private Timer DetectRedundancyRequestTimer = null;
        /// <summary>
        /// Set up once in the constructor and never disposed by DisableState, so NIC and license
        /// checks keep running while the HA server is disabled; that is how a recovered NIC can
        /// restart it.
        /// </summary>
        private Timer NICMonitoringTimer = null;

        //Error Handler Thread
        private Timer ErrorHandleTimer = null;

        //On Receive Message Thread
        private Thread OnReceiveRedisMessageThread = null;
        /// <summary>
        /// Loop flag for ReceiveRedisMessageProc. Clearing it lets the worker finish its current
        /// message and exit; a stopped worker cannot be resumed, so EnableState starts a new
        /// thread.
        /// </summary>
        private Boolean OnReceiveRedisMessageThreadRunning = false;

        //OperationComposite
        private HAClientOperationComposite operationComposite = null;
        /// <summary>
        /// The handlers below are created in EnableState and, when non-null, added to
        /// operationComposite. Enable, Disable and failover calls on the composite then reach every
        /// one of them.
        /// </summary>
        private RedisMessageHandler messageHandler = null;
        private RecoveryRedisMessageHandler recoveryMessageHandler = null;
        private CALDAVIOEventMessageHandler caldavioEventMessageHandler = null;
        private HAClientStatusUpdateHandler statusUpdateHandler = null;
        private ServerConfigurationHandler configuration = null;
        /// <summary>
        /// Starts, stops and lists the local Redis server process. It is created lazily in
        /// EnableState and set to null after StopRedisServer in DisableState.
        /// </summary>
        private RedisProcessHandler serviceHandler = null;
        /// <summary>
        /// Created in the constructor before any state change, because ChangeState,
        /// UpdateConfigFile and ErrorHandler all notify the UI through it.
        /// </summary>
        private PipeHandler pipeHandler = null;
        /// <summary>
        /// Carries file-based requests (ENABLE, DISABLE, CHGPWD) into OnReceiveFileRequest. Each
        /// request is answered with an error code through Response.
        /// </summary>
        private FileInterface fileInterface = null;

        //HA 상태정보 관련 Data
        private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Singleton status object. Its State and ErrInfo are what the UI receives in every
        /// SERVICE_NOTIFY_STATUS_UPDATED message.
        /// </summary>
        private HAServerStatus serverStatus = HAServerStatus.GetInstance();

        /// <summary>
        /// Singleton holding the active and standby client tables and the pending failover and
        /// failback requests. DisableState disposes it and sets the field to null; EnableState
        /// fetches the instance again.
        /// </summary>
        private HAClientData clientData = HAClientData.GetInstance();

        private object syncLockSMSend = new object();
        /// <summary>
        /// Guards only errorQueue. It is kept apart from lockObj so that OnErrorStatus can be
        /// called from code already holding lockObj or lockHACtrl.
        /// </summary>
        private object lockErrorQueue = new object();
        //HA Server Control & Socket Handling 처리를 위한 lockObj
        private object lockObj = new object();

        //LoginServer에서 사용할 lock 객체
        private object lockLoginServer = new object();

        //HA Client 제어 관련 lock객체 생성 및 구현 lockObj
        private object lockHACtrl = new object();

        //Redis MQ 에 사용할 lock 객체 생성 및 구현 lockObj
        private object lockRedisMQ = new object();

        //NIC Monitoring 용 자료구조
        private NetworkConfigurator.NIC_STATUS NICSTATUS = NetworkConfigurator.NIC_STATUS.Unknown;
        /// <summary>
        /// The previous and current NIC samples. Both start as Unknown, and NICMonitoring ignores
        /// any pair containing Unknown, so the first sample after startup can never stop or restart
        /// the server.
        /// </summary>
        private NetworkConfigurator.NIC_STATUS OLD_NICSTATUS = NetworkConfigurator.NIC_STATUS.Unknown;

        /// <summary>
        /// Becomes true only at the very end of a complete EnableState run. If Redis or the message
        /// handlers fail to start, it stays false and every client request is answered with
        /// CLIENT_HASERVER_ISNOT_STARTED.
        /// </summary>
        private Boolean isStarted = false;

        /// <summary>
        /// Handle to the LoginServer thread. DisableState clears the static flag and drops the
        /// handle without joining the thread, so the old thread winds down on its own.
        /// </summary>
        private Thread loginServerThread = null;
        /// <summary>
        /// Previous and current results of the license check. NICMonitoring compares them to notify
        /// the UI only when the result changes.
        /// </summary>
        private Boolean OLD_LICENSE = false;
        private Boolean LICENSE = false;

        //! Constructor
        public ServerServiceController()
        {
            log.Debug("----------------------------------------------------------------------------------");
            log.Debug("[ServerServiceController] ServerServiceController : HA Server Service Start !!");
            log.Debug("----------------------------------------------------------------------------------");
            // The error queue and its 300 ms timer are set up first, so errors raised while the
            // rest of the constructor runs are still queued and reported.
            this.errorQueue = new Queue<ErrorInfo>();
            this.ErrorHandleTimer = new Timer(new TimerCallback(ErrorHandler));

            // Due time 0 and period 300 ms. Each tick handles at most one queued error, so a burst
            // of ten errors takes about three seconds to drain.
            this.ErrorHandleTimer.Change(0, 300); // ErrorHandler callback 300ms invoke

            // start NIC monitoring thread
            if (this.NICMonitoringTimer == null)
            {
                this.NICMonitoringTimer = new Timer(new TimerCallback(NICMonitoring));
                // First check after 10 s, then every 5 s. The delay leaves time for the
                // configuration load below, which NICMonitoring reads for the network card name.
                this.NICMonitoringTimer.Change(10000, 5000); // Period 5000 ms, start 10 sec after
                log.Debug(String.Format("[ServerServiceController] NICMonitoringTimer Start, timerPeriod - {0}", 5000));
            }

            // Started before the configuration is loaded, so file requests can arrive even when
            // the HA server stays disabled.
            fileInterface = new FileInterface(HA_SERVICE_TYPE.SERVER, new OnFileMessage(OnReceiveFileRequest));
            fileInterface.Start();

            //File Request Handler
            this.pipeHandler = new PipeHandler(this);
            // The pipe must run before Start, because EnableState calls ChangeState first and that
            // sends through pipeHandler.
            this.pipeHandler.Start();

            this.configuration = ServerConfigurationHandler.GetInstance();

            // Without a valid configuration the service keeps running with only the pipe, file and
            // NIC parts. A later OnHAServerEnableRequest or Restart can load it again.
            ERROR_CODE err = configuration.LoadConfiguration();

            if (err == ERROR_CODE.ERROR_0000)
            {
                // HA Server Start
                log.Debug("[ServerServiceController] ServerServiceController : Configuration Loaded,  HA Server Start");

                // Password is stored encrypted. An empty or null value is replaced with the
                // encrypted default and written back, so HandleConnection always has something it
                // can decrypt.
                if (configuration.Password == "" || configuration.Password == null)
                {
                    configuration.Password = AES256Cipher.Encrypt(HAEnvironment.SERVER_PASSWORD_DEFAULT, HAEnvironment.AES256_CIPHER_KEY);
                    if (UpdateConfigFile(false) == ERROR_CODE.ERROR_0000)
                    {
                        log.Debug("[ServerServiceController] ServerServiceController : No P/W, Write Default P/W");
                    }
                    else
                    {
                        log.Error("[ServerServiceController] ServerServiceController : Update Config Error (P/W Init)");
                    }
                }

                // Only a configuration flagged as enabled starts Redis, the handlers and the login
                // port at construction time.
                if (configuration.IsHAServerEnable == true)
                    this.Start();
            }
            else
            {
                //Config File 설정 오류, HA Server 시작 불가.
                log.Error("[ServerServiceController] HA Server Start Fail : LoadConfiguration() Error");
            }
        }

        /// <summary>
        /// Replaces the whole configuration object before writing it. The UI is told about the
        /// update whatever error code the write returns.
        /// </summary>
        private ERROR_CODE UpdateConfigFile(bool validation, ServerConfigurations config)
        {
            this.configuration.SetConfigData(config);
            ERROR_CODE retval = configuration.UpdateConfiguration(validation);
            this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CONFIG_UPDATED);
            return retval;
        }

        /// <summary>
        /// Writes the configuration as it currently is in memory, after callers have changed single
        /// properties. Like the other overload, it notifies the UI even on failure.
        /// </summary>
        private ERROR_CODE UpdateConfigFile(bool validation)
        {
            ERROR_CODE retval = this.configuration.UpdateConfiguration(validation);
            this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_CONFIG_UPDATED);
            return retval;
        }

        /// <summary>
        /// Called from ErrorHandler on Redis or DB failures and from NICMonitoring when the NIC
        /// comes back. The whole reload, stop and start runs under lockObj, so client handlers wait
        /// until it finishes.
        /// </summary>
        private void Restart()
        {
            // Method for Restart
            lock (this.lockObj)
            {
                // The reload comes before the stop. A configuration that fails to load is reported
                // through OnErrorStatus and leaves the current running state untouched.
                ERROR_CODE err = this.configuration.LoadConfiguration(true);

                if (err != ERROR_CODE.ERROR_0000)
                {
                    OnErrorStatus(new ErrorInfo(err));
                    return;
                }

                // Stop runs only if the previous start completed; a half-finished EnableState
                // (isStarted false) is not torn down here before Start runs again.
                if (this.isStarted)
                {
                    this.Stop(false);
                }

                if (this.configuration.IsHAServerEnable == true)
                    Start();
            }
        }

        /// <summary>
        /// With isServiceStop true the pipe and file interface are closed too, which ends all
        /// outside control; false only disables the HA server, so the service can be enabled again
        /// through the pipe or file interface.
        /// </summary>
        public void Stop(Boolean isServiceStop)
        {
            // 전체 프로세스를 모두 종료해주고 lock에 걸어준다.
            lock (this.lockObj)
            {
                if (isServiceStop)
                {
                    pipeHandler.Stop();
                    fileInterface.Dispose();
                }
                DisableState();
            }
        }

        //! Method for Service on start
        private void Start()
        {
            // lockObj keeps EnableState from overlapping Stop, Restart or a client message
            // handler.
            lock (this.lockObj)
            {
                EnableState();
            }
        }
        //Message Handler Start
        public Boolean MessageHandlerStart()
        {
            // Redis Regular Message Handler
            if (this.messageHandler != null)
            {
                // A handler left over from an earlier start is disposed before a new one is
                // created, so only one subscription per handler type exists.
                this.messageHandler.Dispose();
                this.messageHandler = null;
            }
            // Incoming messages go to OnReceiveRedisMessage, which only queues them; failures go
            // to OnErrorStatus.
            this.messageHandler = new RedisMessageHandler(new OnReceiveMessage(OnReceiveRedisMessage), new ErrorCallback(OnErrorStatus));
            // A start failure returns false at once, and the recovery handler is not started
            // either. EnableState then returns early, leaving isStarted false.
            if (!this.messageHandler.Start(this.configuration.ServerAddress, this.configuration.ServerPort))
                return false;
            log.Debug("[ServerServiceController][MessageHandlerStart] : RedisMessageHandler Start");

            // Recovery Redis Message Handler
            if (this.recoveryMessageHandler != null)
            {
                this.recoveryMessageHandler.Dispose();
                this.recoveryMessageHandler = null;
            }
            // Passes this controller as the listener, so recovery messages come back through
            // OnRecoveryRedisMessage.
            this.recoveryMessageHandler = new RecoveryRedisMessageHandler(new ErrorCallback(OnErrorStatus), this);
            if (!this.recoveryMessageHandler.Start(this.configuration.ServerAddress, this.configuration.ServerPort))
                return false;
            log.Debug("[ServerServiceController][MessageHandlerStart] : RecoveryRedisMessageHandler Start");

            return true;
        }

        /// <summary>
        /// Thread body for the login side port. It binds, accepts clients until loginServerStart is
        /// cleared, then shuts down. Each accepted client is handed to its own HandleConnection
        /// thread.
        /// </summary>
        private void LoginServer()
        {
            // Receive Login Getout message
            TcpListener serverLogin = null;
            Thread connectionThread = null;

            string IP = this.configuration.ServerAddress;
            // The login port is always the Redis port plus one; for example ServerPort 5000 gives
            // 5001.
            int Port = this.configuration.ServerPort + 1;

            // Keeps trying to bind every 3 s until it works. This also covers a restart while the
            // previous LoginServer thread still holds the port during its shutdown.
            while (serverLogin == null)
            {
                try
                {
                    serverLogin = new TcpListener(IPAddress.Parse(IP), Port);
                    log.Debug(String.Format("[ServerServiceController] LoginServer : TcpListener Start - {0} / {1}", IP, Port));
                    serverLogin.Start();
                }
                catch (Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] LoginServer : TcpListener Exception - {0}", e.Message));
                    if (serverLogin != null)
                    {
                        if (serverLogin.Server.IsBound)
                        {
                            serverLogin.Server.Close();
                        }
                        serverLogin = null;
                    }
                    Thread.Sleep(3000);
                }
            }
            log.Debug("[ServerServiceController] LoginServer : Waiting for clients...");
            // Pending is polled every 500 ms instead of blocking in AcceptTcpClient, so clearing
            // loginServerStart ends the loop within about half a second.
            while (loginServerStart)
            {
                while (loginServerStart && !serverLogin.Pending())
                {
                    try
                    {
                        Thread.Sleep(500);
                    }
                    catch (Exception e)
                    {
                        log.Error(String.Format("[ServerServiceController] LoginServer : Thread Sleep Exception - {0}", e.Message));
                    }        
                }

                try
                {
                    if (loginServerStart)
                    {
                        // A client that connected just before the flag was cleared is not
                        // accepted, because the flag is checked again right before
                        // AcceptTcpClient.
                        connectionThread = new Thread(new ParameterizedThreadStart(HandleConnection));
                        connectionThread.Start(serverLogin.AcceptTcpClient());
                        log.Debug("[ServerServiceController] LoginServer : new connectionThread Created and Start");
                    }
                }
                catch (Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] LoginServer : connectionThread Exception - {0}", e.Message));
                }
            }

            // connectionThread holds only the most recently created handler thread, so only that
            // one is joined (1 s, then aborted). Earlier handler threads end through the static
            // flag or when their client closes.
            if (connectionThread != null)
            {
                try
                {
                    if(!connectionThread.Join(1000))
                    {
                        connectionThread.Abort();
                        connectionThread = null;
                        log.Debug("[ServerServiceController] LoginServer : connectionThread Aborted");
                    }
                    log.Debug("[ServerServiceController] LoginServer : connectionThread Stopped");
                }
                catch (Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] LoginServer : connectionThread Stopping Exception - {0}", e.Message));
                }
            }

            if (serverLogin != null)
            {
                try
                {
                    serverLogin.Stop();
                    serverLogin = null;
                    log.Debug("[ServerServiceController] LoginServer : TcpListener Stopped");
                }
                catch (Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] LoginServer : TcpListener Stopping Exception - {0}", e.Message));
                }
            }

            log.Debug("[ServerServiceController] LoginServer : Stopped");
        }

        /// <summary>
        /// Per-client loop on the login port. Each read is treated as one password attempt and
        /// answered with "OK" (password and license good), "Unauthorized" (password good, license
        /// not) or "Fail" (wrong password). The client may retry on the same connection until it
        /// closes it, an I/O error occurs or the login server stops.
        /// </summary>
        public void HandleConnection(Object connectedClient)
        {
            Byte[] passOkBuf = null;
            Byte[] licenseNokBuf = null;
            Byte[] passFailBuf = null;

            try
            {
                // The three replies are encoded once per connection and reused for every attempt.
                passOkBuf = System.Text.Encoding.ASCII.GetBytes("OK");
                licenseNokBuf = System.Text.Encoding.ASCII.GetBytes("Unauthorized");
                passFailBuf = System.Text.Encoding.ASCII.GetBytes("Fail");
            }
            catch (Exception e)
            {
                log.Error(String.Format("[ServerServiceController] HandleConnection : Encoding GetBytes Exception - {0}", e.Message));
            }

            int bytes;
            Byte[] readBuf = null;
            Char[] readBufToChar = null;

            TcpClient tcpClient = null;
            NetworkStream networkStream = null;

            try
            {
                tcpClient = (TcpClient)connectedClient;
                networkStream = tcpClient.GetStream();
            }
            catch (Exception e)
            {
                log.Error(String.Format("[ServerServiceController] HandleConnection : Thread init failed, TcpListener Exception - {0}", e.Message));
                if (networkStream != null)
                    networkStream.Dispose();
                if (tcpClient != null)
                    tcpClient.Close();
                return;
            }

            // Counted only after the stream was obtained, so a failed setup above does not change
            // the count.
            connections++;
            log.Debug(String.Format("[ServerServiceController] HandleConnection : New client accepted ( {0} active connections ) / loginServerStart ( {1} )",
                connections, loginServerStart));

            String savedPassword = null;

            // loginServerStart is checked only between reads, so a client that stays silent keeps
            // this thread blocked in Read after the server is disabled.
            while (loginServerStart)
            {
                // A single read of at most 100 bytes is taken as the whole password; a longer
                // password, or one split across TCP segments, is compared in pieces.
                readBuf = new Byte[100];
                try
                {
                    bytes = networkStream.Read(readBuf, 0, readBuf.Length);
                    // A zero-byte read means the peer closed the connection, which ends the loop
                    // normally.
                    if (bytes == 0)
                    {
                        break;
                    }
                    readBufToChar = new Char[bytes];
                    // The whole 100-byte buffer is decoded, and only the first bytes characters
                    // are kept. For example, reading 6 bytes yields a 6-character string with no
                    // trailing zeros.
                    System.Text.Encoding.ASCII.GetString(readBuf).CopyTo(0, readBufToChar, 0, bytes);
                    savedPassword = new String(readBufToChar);

                }
                catch(Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] HandleConnection : Read exception - {0}", e.Message));
                    break;
                }

                // The stored password is decrypted again on each attempt, so a password changed
                // through CHGPWD applies to the next attempt without reconnecting.
                if (savedPassword.Equals(AES256Cipher.Decrypt(this.configuration.Password, HAEnvironment.AES256_CIPHER_KEY)) == true)
                {

                    log.Debug("[ServerServiceController] HandleConnection : password - OK");

                    try
                    {
                        // check license
                        if (this.caldavioEventMessageHandler.IsLicenseAuthorized())
                        {
                            // The license is checked only after the password matches, so a client
                            // never learns the license state from a wrong password.
                            networkStream.Write(passOkBuf, 0, passOkBuf.Length);
                        }
                        else
                        {
                            networkStream.Write(licenseNokBuf, 0, licenseNokBuf.Length);
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error(String.Format("[ServerServiceController] HandleConnection : Write exception - {0}", e.Message));
                        break;
                    }
                }
                else
                {
                    // A wrong password only sends "Fail"; the connection stays open and the loop
                    // waits for the next attempt.
                    log.Debug("[ServerServiceController] HandleConnection : password - Fail");

                    try
                    {
                        networkStream.Write(passFailBuf, 0, passFailBuf.Length);
                    }
                    catch (Exception e)
                    {
                        log.Error(String.Format("[ServerServiceController] HandleConnection : Write exception - {0}", e.Message));
                        break;
                    }
                }
            }

            // Reached from every exit of the loop (flag cleared, peer closed, read or write
            // error), so the stream and socket are closed exactly once here.
            try
            {
                if (networkStream != null)
                {
                    networkStream.Dispose();
                    networkStream = null;
                }

                if (tcpClient != null)
                {
                    tcpClient.Close();
                    tcpClient = null;
                }
            }
            catch (Exception e)
            {
                log.Error(String.Format("[ServerServiceController] HandleConnection : Stopping Exception - {0}", e.Message));
            }

            connections--;
            log.Debug("[ServerServiceController] HandleConnection : Client disconnected (" + connections + " active connections )");
            log.Debug("[ServerServiceController] HandleConnection : Terminated");
        }


        /// <summary>
        /// Reloads the configuration in memory without restarting anything. Running Redis, handlers
        /// and timers keep the settings they were started with until the next Restart or enable.
        /// </summary>
        public void OnConfigurationChange()
        {
            lock (this.lockObj)
            {
                log.Debug("[ServerServiceController] OnConfigurationChange");
                ERROR_CODE err = configuration.LoadConfiguration();

                if (err == ERROR_CODE.ERROR_0000)
                {
                    log.Debug("[ServerServiceController] OnConfigurationChange : Config File Reload Success");
                }
                else
                {
                    log.Debug(String.Format("[ServerServiceController] OnConfigurationChange : Config File Reload Failed[ {0}]", err));
                }
            }
        }

        /// <summary>
        /// Handles one request from the file interface and always replies with one error code for
        /// the request's file name. ENABLE and DISABLE save the requested configuration and switch
        /// state; CHGPWD is allowed only while the server is disabled. Any other value, including a
        /// missing one, gets FILE_MESSAGE_INVALID_RESPONSE.
        /// </summary>
        private void OnReceiveFileRequest(RequestFileInfo requestFileInfo)
        {
            RequestToServer fileMessageRequestToServer = (RequestToServer)requestFileInfo.Data;
            String fileMessageProcessRequest = null;
            // Upper-casing makes the commands case-insensitive ("enable" works like "ENABLE"); a
            // null request stays null and ends in the invalid-request branch.
            if (fileMessageRequestToServer.ProcessRequest != null)
                fileMessageProcessRequest = fileMessageRequestToServer.ProcessRequest.ToUpper();

            String completeFileName = requestFileInfo.FileName;
            ERROR_CODE err = ERROR_CODE.ERROR_0000;

            if (fileMessageProcessRequest == "ENABLE")
            {
                // When the server is already enabled, only the persisted flag is corrected. The
                // configuration sent with the request is not applied in this case.
                if (this.serverStatus.State == HAServerState.ENABLE)
                {
                    log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Already Enable"));
                    this.configuration.IsHAServerEnable = true;
                    this.UpdateConfigFile(false);
                    err = ERROR_CODE.ERROR_0000;
                }
                else
                {
                    // The request's configuration is forced to enabled, saved, and EnableState is
                    // called directly. This does not go through Start, so lockObj is not taken
                    // here.
                    fileMessageRequestToServer.ServerConfig.IsHAServerEnable = true;
                    this.configuration.SetConfigData(fileMessageRequestToServer.ServerConfig);
                    this.UpdateConfigFile(false);
                    this.EnableState();

                    // Success is judged by the resulting status, not by a return value, because
                    // EnableState reports failures only through serverStatus and the error queue.
                    if (this.serverStatus.State == HAServerState.ENABLE)
                    {
                        log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Request Enable - Success"));
                        err = ERROR_CODE.ERROR_0000;
                    }
                    else
                    {
                        // When EnableState failed without recording an ErrInfo, the reply falls
                        // back to FILE_MESSAGE_INVALID_REQUEST so the caller still gets a non-zero
                        // code.
                        if (this.serverStatus.ErrInfo != null)
                        {
                            err = this.serverStatus.ErrInfo.errorType;
                        }
                        else
                        {
                            err = ERROR_CODE.FILE_MESSAGE_INVALID_REQUEST;
                        }

                        log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Request Enable - Failed({0}) ", LangManager.TransLanguage((int)err)));
                    }
                }
            }
            else if (fileMessageProcessRequest == "DISABLE")
            {
                // Mirror of the ENABLE branch: an already disabled server only gets its persisted
                // flag corrected, and otherwise the request's configuration is saved and
                // DisableState runs directly.
                if (this.serverStatus.State == HAServerState.DISABLE)
                {
                    log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Already Disable"));
                    this.configuration.IsHAServerEnable = false;
                    this.UpdateConfigFile(false);
                    err = ERROR_CODE.ERROR_0000;
                }
                else
                {
                    fileMessageRequestToServer.ServerConfig.IsHAServerEnable = false;
                    this.configuration.SetConfigData(fileMessageRequestToServer.ServerConfig);
                    this.UpdateConfigFile(false);
                    this.DisableState();

                    if (this.serverStatus.State == HAServerState.DISABLE)
                    {
                        log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Request Disable - Success"));
                        err = ERROR_CODE.ERROR_0000;
                    }
                    else
                    {
                        if (this.serverStatus.ErrInfo != null)
                        {
                            err = this.serverStatus.ErrInfo.errorType;
                        }
                        else
                        {
                            err = ERROR_CODE.FILE_MESSAGE_INVALID_REQUEST;
                        }

                        log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Request Disable - Failed({0}) ", LangManager.TransLanguage((int)err)));
                    }
                }
            }
            else if (fileMessageProcessRequest == "CHGPWD")
            {

                // The password can only change while the server is disabled. This keeps login
                // clients from being checked against a password that changes while they are
                // connected.
                if (this.serverStatus.State == HAServerState.DISABLE)
                {
                    err = this.configuration.ChangePasswordFromEncryptedStr(fileMessageRequestToServer.NewPassword);

                    // Relies on the numeric order of ERROR_CODE: ERROR_0000 and every code from
                    // ERROR_1002 through ERROR_1005 inclusive still cause the configuration to be
                    // written, so for example ERROR_1003 saves the change.
                    if (err == ERROR_CODE.ERROR_0000 || (err >= ERROR_CODE.ERROR_1002 && err <= ERROR_CODE.ERROR_1005))
                    {
                        this.UpdateConfigFile(false);
                    }
                }
                else
                {
                    err = ERROR_CODE.FILE_MESSAGE_NG_SERVICE_ENABLE;
                }

                log.Debug(String.Format("[ServerServiceController] OnReceiveFileRequest : Request ChangePassword - {0}", LangManager.TransLanguage((int)err)));
            }
            else
            {
                // The log names FILE_MESSAGE_INVALID_REQUEST, but the code sent back is
                // FILE_MESSAGE_INVALID_RESPONSE.
                log.Debug(String.Format("[ClientServiceController] OnReceiveFileRequest : Invalid Request - {0}", LangManager.TransLanguage((int)ERROR_CODE.FILE_MESSAGE_INVALID_REQUEST)));
                err = ERROR_CODE.FILE_MESSAGE_INVALID_RESPONSE;
            }
            // Every branch reaches this line, so each file request gets exactly one response.
            this.fileInterface.Response(completeFileName, err);
            return;
        }

        /// <summary>
        /// Worker loop started by EnableState. It takes one queued Redis message per pass and sends
        /// it to the matching handler; it sleeps 300 ms only when the queue is empty. Message types
        /// not listed are dropped without a reply.
        /// </summary>
        private void ReceiveRedisMessageProc()
        {
            REDIS_MESSAGE recvMessage = null;
            MESSAGE_RESPONSE response;

            while (this.OnReceiveRedisMessageThreadRunning)
            {
                // Dequeuing inside lockRedisMQ while handling outside it keeps the receive
                // callback from waiting on the slower, lockObj-guarded handlers. recvMessage is
                // set back to null after each message so a pass with an empty queue does not
                // handle the last one again.
                lock (this.lockRedisMQ)
                {
                    if (this.redisMessageQueue != null && this.redisMessageQueue.Count > 0)
                    {
                        recvMessage = this.redisMessageQueue.Dequeue();
                    }
                }

                if (recvMessage != null)
                {
                    switch (recvMessage.MessageType)
                    {
                        // Heartbeat handlers return NO on success, so a reply is sent only for
                        // errors such as an unknown client (ERROR_0014) or a stopped server.
                        case REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE:
                            response = OnActiveHeartBeat(recvMessage.Id, recvMessage.ServiceAddress);
                            if (response.ResponseType != RESPONSE_TYPE.NO)
                            {
                                this.messageHandler.Respond(recvMessage, response);
                            }
                            break;
                        case REDIS_MESSAGE_TYPE.HEARTBEAT_STANDBY:
                            response = OnStandbyHeartBeat(recvMessage.Id);
                            if (response.ResponseType != RESPONSE_TYPE.NO)
                            {
                                this.messageHandler.Respond(recvMessage, response);
                            }
                            break;
                        case REDIS_MESSAGE_TYPE.HEARTBEAT_FAKEACTIVE:
                            response = OnFakeActiveHeartBeat(recvMessage.Id, recvMessage.ServiceAddress);
                            if (response.ResponseType != RESPONSE_TYPE.NO)
                            {
                                this.messageHandler.Respond(recvMessage, response);
                            }
                            break;
                        // Login and logout handlers send their own replies through
                        // operationComposite, so nothing is returned here.
                        case REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE:
                            OnRequestActiveClientEnable(recvMessage);
                            break;
                        case REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY:
                            OnRequestStandbyClientEnable(recvMessage);
                            break;
                        case REDIS_MESSAGE_TYPE.CLIENT_LOGOUT:
                            OnRequestClientDisable(recvMessage);
                            break;
                        case REDIS_MESSAGE_TYPE.CHECK_CONNECTION:
                            log.Debug(String.Format("[ServerServiceController] ReceiveRedisMessageProc : CHECK_CONNECTION by {0}", recvMessage.Id));
                            break;
                    }
                    recvMessage = null;
                }
                else
                {
                    Thread.Sleep(300);
                }
            }
        }

        /// <summary>
        /// Receive callback from RedisMessageHandler. It only queues the message, creating the
        /// queue if DisableState set it to null. When 256 messages are already waiting, they are
        /// discarded before this one is added.
        /// </summary>
        private void OnReceiveRedisMessage(Object recvMessage)
        {
            if (recvMessage != null)
            {
                REDIS_MESSAGE message = (REDIS_MESSAGE)recvMessage;

                lock (this.lockRedisMQ)
                {
                    if (this.redisMessageQueue == null)
                    {
                        this.redisMessageQueue = new Queue<REDIS_MESSAGE>();
                    }
                    else if ( this.redisMessageQueue.Count >= MAX_QUEUE_COUNT)
                    {
                        log.Debug(String.Format("[ServerServiceController] OnReceiveRedisMessage : this.redisMessageQueue.Clear()"));
                        this.redisMessageQueue.Clear();
                    }
                    this.redisMessageQueue.Enqueue(message);
                }
            }
        }

        /// <summary>
        /// Recovery messages are passed to the CALDAVIO handler as deserialized objects. They are
        /// ignored while that handler does not exist, that is, before EnableState creates it or
        /// after DisableState clears it.
        /// </summary>
        public void OnRecoveryRedisMessage(String message)
        {
            if (message == null || this.caldavioEventMessageHandler == null)
                return;

            RECOVERY_REDIS_MESSAGE recoveryRedisMessage = RECOVERY_REDIS_MESSAGE.Deserialize(message);

            this.caldavioEventMessageHandler.Send(recoveryRedisMessage);
        }

        /// <summary>
        /// Error sink handed to every handler. It only queues, creating the queue when DisableState
        /// set it to null, and uses the same 256-entry discard rule as the message queue;
        /// ErrorHandler does the actual work later on the timer thread.
        /// </summary>
        private void OnErrorStatus(ErrorInfo errorInfo)
        {
            lock (this.lockErrorQueue)
            {
                if (this.errorQueue == null)
                {
                    this.errorQueue = new Queue<ErrorInfo>();
                }
                else if (this.errorQueue.Count >= MAX_QUEUE_COUNT)
                {
                    log.Debug(String.Format("[ServerServiceController] OnErrorStatus : this.errorQueue.Clear()"));
                    this.errorQueue.Clear();
                }
                this.errorQueue.Enqueue(errorInfo);
            }
        }

        /// <summary>
        /// ErrorHandleTimer callback, run every 300 ms. It publishes at most one queued error to
        /// the UI as the current server error, then restarts the server for the two failure codes
        /// that mean the Redis process or database went down.
        /// </summary>
        private void ErrorHandler(Object obj)
        {
            ErrorInfo errorInfo = null;
            String outInfo;
            lock (this.lockErrorQueue)
            {
                if (this.errorQueue != null && this.errorQueue.Count > 0)
                {
                    errorInfo = this.errorQueue.Dequeue();
                }
            }

            if (errorInfo != null)
            {
                outInfo = errorInfo.GetErrorMessage();

                // A clone is stored, so the status shown to the UI does not change if the queued
                // ErrorInfo object is modified afterwards.
                this.serverStatus.ErrInfo = (ErrorInfo)errorInfo.Clone();
                this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, this.serverStatus);
                log.Debug(String.Format("[ServerSerivceController] OnErrorStatus : SendToUi[SERVICE_NOTIFY_STATUS_UPDATED, {0}]", this.serverStatus.ErrInfo.errorType));
                log.Error(String.Format("[ServerSerivceController] OnErrorStatus :{0}", outInfo));
                // Only SERVICE_REDIS_PROCESS_FAILURE and SERVICE_DB_FAILURE trigger Restart; every
                // other error is just reported and logged.
                switch (errorInfo.errorType)
                {
                    case ERROR_CODE.SERVICE_REDIS_PROCESS_FAILURE:
                    case ERROR_CODE.SERVICE_DB_FAILURE:
                        this.Restart();
                        break;
                }
            }
        }

        /// <summary>
        /// Pipe request to disable. It acts only when a full start completed (isStarted), and keeps
        /// the pipe and file interface running.
        /// </summary>
        public void OnHAServerDisableRequest()
        {
            if (this.isStarted == true)
            {
                // 전체 프로세스를 모두 종료해주고 lock에 걸어준다.
                this.Stop(false);
                log.Info(String.Format("[ServerServiceController] OnHAServerDisableRequest : HA Server Stopped"));
            }
            else
            {
                log.Info(String.Format("[ServerServiceController] OnHAServerDisableRequest : HA Server Already Stopped"));
            }
        }
        /// <summary>
        /// Pipe request to enable. It reloads the configuration with LoadConfiguration(true) and
        /// starts only if the load succeeds; a load error goes to the error queue. The start runs
        /// even if the configuration's enable flag is off.
        /// </summary>
        public void OnHAServerEnableRequest()
        {
            if (this.isStarted == false)
            {
                ERROR_CODE err = this.configuration.LoadConfiguration(true);

                if (err == ERROR_CODE.ERROR_0000)
                {
                    this.Start();
                }
                else
                {
                    OnErrorStatus(new ErrorInfo(err));
                }
                log.Info(String.Format("[ServerServiceController] OnHAServerEnableRequest : HA Server Started"));
            }
            else
            {
                log.Info(String.Format("[ServerServiceController] OnHAServerEnableRequest : HA Server Already Started"));
            }
        }
        /// <summary>
        /// Sends the current state and last error to the UI on request, without changing anything.
        /// </summary>
        public void OnStatusReportRequest()
        {
            this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, this.serverStatus);
        }

        /// <summary>
        /// Brings the HA server up in dependency order: UI shows waiting, Redis restarted and
        /// verified, message worker, CALDAVIO handler, Redis message handlers, status handler,
        /// redundancy timers, composite registration, login port. An early return on Redis or
        /// handler failure leaves isStarted false and skips every later step.
        /// </summary>
        private void EnableState()
        {
            // The UI sees WAITING with ENABLE as its target for the whole start-up, which can take
            // several seconds while Redis is verified.
            this.ChangeState(HAServerState.WAITING, HAServerState.ENABLE);
            
            // client data init
            if(this.clientData == null)
                this.clientData = HAClientData.GetInstance();

            // queue init
            if (this.errorQueue == null)
                this.errorQueue = new Queue<ErrorInfo>();

            // timer init
            if (this.ErrorHandleTimer == null)
                this.ErrorHandleTimer = new Timer(new TimerCallback(ErrorHandler));
            // Re-armed on every start because DisableState stops and disposes this timer.
            this.ErrorHandleTimer.Change(0, 300); // ErrorHandler callback 300ms invoke

            // Both redundancy timers are only created here; they stay unarmed until the handlers
            // they depend on exist.
            if (this.RedundancyControlTimer == null)
                this.RedundancyControlTimer = new Timer(new TimerCallback(RedundancyControl));

            if (this.DetectRedundancyRequestTimer == null)
                this.DetectRedundancyRequestTimer = new Timer(new TimerCallback(DetectRedundancyRequest));

            if (this.serviceHandler == null)
                this.serviceHandler = new RedisProcessHandler(new ErrorCallback(OnErrorStatus));

            Process[] serviceChk = null;

            try
            {
                // Any running Redis server is stopped first, so the new one starts on the
                // configured port with a clean process.
                this.serviceHandler.StopRedisServer();
                log.Debug("[ServerServiceController] EnableState : Redis-Server Killed");

                this.serviceHandler.StartRedisServer(this.configuration.ServerPort);
                log.Debug(String.Format("[ServerServiceController] EnableState : Redis-Server Start / IP({0}) Port({1})", this.configuration.ServerAddress, this.configuration.ServerPort));
                // Polls for the Redis process once a second. If none appears by the fifth second,
                // Redis is started once more and the count restarts; a second five-second miss
                // sets DISABLE and throws. Finding a process on any pass ends the wait, so the
                // longest wait is about ten seconds.
                int timer = 0;
                bool reconnected = false;
                while (true)
                {
                    serviceChk = this.serviceHandler.GetRunningRedisServer();
                    Thread.Sleep(1000);
                    timer++;
                    log.Info(String.Format("[ServerServiceController] EnableState : Redis Start......waiting.... {0}", timer));
                    if (timer > 4 && serviceChk.GetLength(0) == 0)
                    {
                        if (reconnected)
                        {
                            log.Error("[ServerServiceController] EnableState : Redis start fail");
                            this.ChangeState(HAServerState.DISABLE);
                            // The thrown exception is caught below, so this failure reaches the UI
                            // only through the status sent here, not through the error queue.
                            this.serverStatus.ErrInfo.errorType = ERROR_CODE.SERVICE_REDIS_FAILURE;
                            this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, this.serverStatus);
                            throw new Exception("redis start fail");
                        }
                        else if (serviceChk.GetLength(0) == 0)
                        {
                            this.serviceHandler.StartRedisServer(this.configuration.ServerPort);
                            log.Info("[ServerServiceController] EnableState : Redis again Start ");
                            reconnected = true;
                            timer = 0;
                            continue;
                        }
                    }
                    else if (serviceChk.GetLength(0) != 0)
                    {
                        break;
                    }
                }
                log.Info("[ServerServiceController] EnableState : Redis Process ok ");
            }
            catch (Exception e)
            {
                log.Error(String.Format("[ServerServiceController] EnableState : Exception, Redis Process - {0}", e.Message));
                return;
            }
            // A fresh queue is created for each start, so messages from before a stop are not
            // handled.
            this.redisMessageQueue = new Queue<REDIS_MESSAGE>();
            this.OnReceiveRedisMessageThreadRunning = true;
            this.OnReceiveRedisMessageThread = new Thread(new ThreadStart(ReceiveRedisMessageProc));
            this.OnReceiveRedisMessageThread.Start();
            log.Debug("[ServerServiceController] EnableState : OnReceiveRedisMessageThread Start ");

            // CALDAVIO Event Message Handler Start
            if (this.caldavioEventMessageHandler == null)
            {
                // Created only once and reused on later starts while the field is non-null;
                // DisableState sets it to null, so the next start after a disable creates it again
                // with the current addresses.
                this.caldavioEventMessageHandler = new CALDAVIOEventMessageHandler(this.configuration.ServerAddress, this.configuration.ServerPort, this.configuration.SMAddress, this.configuration.SMPort, new ErrorCallback(OnErrorStatus));
                log.Debug("[ServerServiceController] EnableState : CALDAVIOEventMessageHandler Start");
            }

            // 2. Message Handler  
            if (!this.MessageHandlerStart())
            {
                return;
            }

            // Created anew on every start with the current address and port.
            this.statusUpdateHandler = new HAClientStatusUpdateHandler(this.configuration.ServerAddress, this.configuration.ServerPort, new ErrorCallback(OnErrorStatus));
            log.Debug("[ServerServiceController] EnableState : HAClientStatusUpdateHandler Start");

            // Integer division by two: FailureDetectionTime 6000 gives 3000 ms and 5001 gives 2500
            // ms. A timeout can then be noticed at most about half a detection period late.
            int sourceProcessPeriod = (this.configuration.FailureDetectionTime) /2;
            this.RedundancyControlTimer.Change(0, sourceProcessPeriod);
            log.Debug(String.Format("[ServerServiceController] EnableState : RedundancyControlTimer Start, timerPeriod - {0}", sourceProcessPeriod));
            this.DetectRedundancyRequestTimer.Change(0, sourceProcessPeriod);
            log.Debug(String.Format("[ServerServiceController] EnableState : DetectRedundancyRequestTimer Start, timerPeriod - {0}", sourceProcessPeriod));

            // Operation Composite Setting
            this.operationComposite = HAClientOperationComposite.GetInstance(new ErrorCallback(OnErrorStatus));
            // Only handlers that exist are added. The composite is then the single object through
            // which client enable and disable, failover and failback events reach every handler.
            if (this.messageHandler != null)
            {
                this.operationComposite.Add(this.messageHandler);
                log.Debug("[ServerServiceController] EnableState : IHAOperations Interface Add - RedisMessageHandler");
            }
            if (this.caldavioEventMessageHandler != null)
            {
                this.operationComposite.Add(this.caldavioEventMessageHandler);
                log.Debug("[ServerServiceController] EnableState : IHAOperations Interface Add - CALDAVIOEventMessageHandler");
            }
            if (this.statusUpdateHandler != null)
            {
                this.operationComposite.Add(this.statusUpdateHandler);
                log.Debug("[ServerServiceController] EnableState : IHAOperations Interface Add - HAClientStatusUpdateHandler");
            }
            if (this.recoveryMessageHandler != null)
            {
                this.operationComposite.Add(this.recoveryMessageHandler);
                log.Debug("[ServerServiceController] EnableState : IHAOperations Interface Add - recoveryMessageHandler");
            }
            if (this.pipeHandler != null)
            {
                this.operationComposite.Add(this.pipeHandler);
                log.Debug("[ServerServiceController] EnableState : IHAOperations Interface Add - pipeHandler");
            }

            try
            {
                // The static flag is set before the thread starts, so LoginServer's loop does not
                // exit at once.
                loginServerStart = true;

                // A thread is created only when none is recorded; DisableState clears the handle,
                // so each enable after a disable starts a new LoginServer.
                if (this.loginServerThread == null)
                {
                    this.loginServerThread = new Thread(new ThreadStart(LoginServer));
                    this.loginServerThread.Start();
                    log.Debug("[ServerServiceController] EnableState : loginServerThread Created, Start");
                }
            }
            catch (Exception e)
            {
                log.Error(String.Format("[ServerServiceController] EnableState : loginServerThread Failed, Exception Message - {0}", e.Message));
            }

            // Marked as started only here, after every part is running; client handlers check this
            // flag before touching clientData.
            this.isStarted = true;
            this.ChangeState(HAServerState.ENABLE);

            log.Debug("-------------------------------------------------------------------------");
            log.Debug("[ServerServiceController] EnableState : HA Server state - ENABLE");
            log.Debug("-------------------------------------------------------------------------");
        }
        /// <summary>
        /// Tears down what EnableState built, roughly in reverse: login port, timers, worker, Redis
        /// handler, Redis server, composite, client data and the error timer. Fields are set to
        /// null so the next EnableState rebuilds them. Client tables are discarded, so clients must
        /// register again after the next enable.
        /// </summary>
        private void DisableState()
        {
            // isStarted is cleared right after the UI shows waiting, so client messages that
            // arrive during the teardown get CLIENT_HASERVER_ISNOT_STARTED instead of touching
            // objects being disposed.
            this.ChangeState(HAServerState.WAITING, HAServerState.DISABLE);
            this.isStarted = false;

            if (this.loginServerThread != null)
            {
                try
                {
                    // Clearing the shared flag is the only stop signal; LoginServer and every
                    // HandleConnection loop see it on their next check.
                    loginServerStart = false;
                }
                catch (Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] DisableState : loginServerThread Stop Failed, Exception Message - {0}", e.Message));
                }
                this.loginServerThread = null;
                log.Debug("[ServerServiceController] Stop : Login Server Stop");
            }

            // Each timer is halted with Infinite before Dispose, so no new tick starts. A callback
            // already running can still finish.
            if (this.RedundancyControlTimer != null)
            {
                this.RedundancyControlTimer.Change(Timeout.Infinite, Timeout.Infinite);
                this.RedundancyControlTimer.Dispose();
                this.RedundancyControlTimer = null;
                log.Debug("[ServerServiceController] Stop : RedundancyControlTimer Stop");
            }

            if (this.DetectRedundancyRequestTimer != null)
            {
                this.DetectRedundancyRequestTimer.Change(Timeout.Infinite, Timeout.Infinite);
                this.DetectRedundancyRequestTimer.Dispose();
                this.DetectRedundancyRequestTimer = null;
                log.Debug("[ServerServiceController] Stop : DetectRedundancyRequestTimer Stop");
            }

            // The worker gets one second to finish its current message before it is aborted.
            this.OnReceiveRedisMessageThreadRunning = false;
            // 다시 동작시키는 것은 새로 Thread를 만드는 방법밖에 없다.
            if (this.OnReceiveRedisMessageThread != null && !this.OnReceiveRedisMessageThread.Join(1000))
            {
                this.OnReceiveRedisMessageThread.Abort();
                this.OnReceiveRedisMessageThread = null;
            }
            // Queued Redis messages are discarded, not processed.
            if (this.redisMessageQueue != null)
            {
                this.redisMessageQueue.Clear();
                this.redisMessageQueue = null;
            }

            // Only the regular handler is stopped here; the other handlers are shut down through
            // operationComposite.Dispose below.
            if (this.messageHandler != null)
            {
                this.messageHandler.Stop();
                this.messageHandler = null;
            }

            log.Debug("[ServerServiceController] Stop :  messageHandler Stopped");

            if (serviceHandler != null)
            {
                this.serviceHandler.StopRedisServer();
                this.serviceHandler = null;
            }

            log.Debug("[ServerServiceController] Stop :  Redis Server Stopped");

            if (this.operationComposite != null)
            {
                this.operationComposite.Dispose();
            }

            this.operationComposite = null;
            this.messageHandler = null;
            this.caldavioEventMessageHandler = null;
            this.statusUpdateHandler = null;

            // The client tables and pending failover and failback requests are disposed.
            // DetectRedundancyRequest reads its own copy of this reference, so a tick running at
            // this moment does not fail on the null.
            this.clientData?.Dispose();
            this.clientData = null;
            log.Debug("[ServerServiceController] Stop : Delete Client List");

            // The error timer is halted before the queue is cleared, so a tick cannot dequeue from
            // a queue being cleared. OnErrorStatus recreates the queue if errors arrive
            // afterwards, and they wait for the next EnableState to start the timer again.
            this.ErrorHandleTimer?.Change(Timeout.Infinite, Timeout.Infinite);
            if (errorQueue != null)
            {
                this.errorQueue.Clear();
                this.errorQueue = null;
            }
            if (this.ErrorHandleTimer != null)
            {
                this.ErrorHandleTimer.Dispose();
                this.ErrorHandleTimer = null;
            }

            this.ChangeState(HAServerState.DISABLE);

            log.Debug("-------------------------------------------------------------------------");
            log.Debug("[ServerServiceController] DisableState : HA Server state - DISABLE");
            log.Debug("-------------------------------------------------------------------------");
        }

        /// <summary>
        /// With WAITING, records the target state and notifies the UI; any other value just sets
        /// that state. For example ChangeState(WAITING, ENABLE) shows "waiting to enable" while
        /// EnableState works.
        /// </summary>
        private void ChangeState(HAServerState newState, HAServerState waitingState)
        {
            if (newState == HAServerState.WAITING)
            {
                this.serverStatus.SetWaitingState(waitingState);
                this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, this.serverStatus);
            }
            else
            {
                ChangeState(newState);
            }
        }

        /// <summary>
        /// A failure while notifying the UI is logged and swallowed, so a state change never aborts
        /// the caller's start or stop sequence.
        /// </summary>
        private void ChangeState(HAServerState newState)
        {
            log.Debug(" ChangeState Start newState : " + newState);
            try
            {
                this.serverStatus.State = newState;
                this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, this.serverStatus);
            }
            catch (Exception e)
            {
                log.Error("ChangeState Error : " + e);
            }
            log.Debug("ChangeState End newState : " + newState);
        }

        /// <summary>
        /// Decides whether an active client may log in. The decision depends on whether it is
        /// already known and on the state of the standby that replaced it during failover: OK lets
        /// it run, WAIT holds it until the standby steps back, and ERROR rejects it. OK and WAIT
        /// pass the client to operationComposite.Enable; ERROR sends an error message. Several
        /// paths leave no response at all; those either return quietly or queue "Response is null".
        /// </summary>
        private void OnRequestActiveClientEnable(REDIS_MESSAGE requestMessage)
        {
            lock (this.lockObj)
            {
                String IP = requestMessage.Id;
                String serviceAddress = requestMessage.ServiceAddress;
                String serviceSubnet = requestMessage.ServiceSubnet;
                String clientNetworkCardMAC = requestMessage.clientNetworkCardMAC;
                log.Debug(String.Format("RegisterActiveClient Start: clientNetworkCardMAC:::{0}", clientNetworkCardMAC));
                MESSAGE_RESPONSE res = null;

                // An address already used by the server itself or by a standby client is refused,
                // so one address never holds two roles.
                if (this.isStarted)
                {
                    log.Debug(String.Format("RegisterActiveClient Start: controlAddress-{0}, serviceAddress-{1}, serviceSubnet-{2}", IP, serviceAddress, serviceSubnet));

                    // Server & Standby Address duplicated checking
                    if (IP == this.configuration.ServerAddress)
                    {
                        log.Error("[ServerServiceController] OnRequestActiveClientEnable : Request IP have used in HA Server");
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_ADDR_IS_USED_AS_SERVER);
                    }
                    else if (this.clientData.ContainsStandby(IP) == true)
                    {
                        log.Error("[ServerServiceController] OnRequestActiveClientEnable : Request IP have used in Standby Client");
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_ADDR_IS_USED_AS_OTHER);
                    }
                    else
                    {
                        log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Known ActiveClient Enable Request controlAddress:::{0}", IP));
                        // check active client key for registering
                        HAClient activeHAClient = null;
                        // Known active client: the reply depends on its current state. A FAILURE
                        // client coming back triggers the failback handshake with its replacing
                        // standby.
                        if (this.clientData.GetActive(IP, out activeHAClient) == true)  // has been registered
                        {
                            log.Debug("[ServerServiceController] OnRequestActiveClientEnable : Known ActiveClient Enable Request..");
                            if (activeHAClient.State == HAClientState.FAILURE)
                            {
                                Boolean standbyNotWaiting = true;
                                HAClient replaceStandbyHAClient = null;

                                // A failed active that was never paired with a standby is removed
                                // with its failover request, and the method returns without
                                // sending any reply.
                                if (string.IsNullOrEmpty(activeHAClient.ReplacementInfo.ReplaceClientId))
                                {
                                    this.clientData.RemoveActive(IP);
                                    this.clientData.RemoveFailoverRequest(IP);
                                    return;
                                }
                                else if (this.clientData.GetStandby(activeHAClient.ReplacementInfo.ReplaceClientId, out replaceStandbyHAClient) == true)
                                {
                                    log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : standbyClient.State:::{0}//HAClientState.WAITING::{1}", replaceStandbyHAClient.State, HAClientState.WAITING));
                                    // If the replacing standby is itself waiting for a state
                                    // change, standbyNotWaiting becomes false; res stays null and
                                    // "Response is null" is queued instead of a reply.
                                    if (replaceStandbyHAClient.State == HAClientState.WAITING)
                                    {
                                        standbyNotWaiting = false;
                                    }
                                }

                                if (standbyNotWaiting)
                                {
                                    log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Search Standby Client({0})", activeHAClient.ReplacementInfo.ReplaceClientId));
                                    // When another active's failover request claims the same
                                    // standby, this client's own failover request is dropped and
                                    // no reply is built.
                                    if (this.clientData.getUsingOtherActiveFailoverRequest(IP, activeHAClient.ReplacementInfo.ReplaceClientId) == false)
                                    {
                                        if (this.clientData.GetStandby(activeHAClient.ReplacementInfo.ReplaceClientId, out replaceStandbyHAClient) == true)
                                        {
                                            // The active is marked as waiting for DISABLE. The
                                            // heartbeat handler finishes that change once
                                            // RedundancyControl sets ApprovalWaitingEnd.
                                            activeHAClient.SetWaitingState(HAClientState.DISABLE);
                                            log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Active({0}) State Chagne Disable -> Waiting(Active)", activeHAClient.ControlAddress));

                                            // A standby still acting as the active (FAKEACTIVE) is
                                            // asked to step back to STANDBY, and the active is
                                            // told to WAIT. A standby already in STANDBY or
                                            // FAILURE needs no handover, so the active gets OK.
                                            if (replaceStandbyHAClient.State == HAClientState.FAKEACTIVE)
                                            {
                                                log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Search Standby Client({0}) - Success", activeHAClient.ReplacementInfo.ReplaceClientId));
                                                log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Standby({0}) State Chagne FakeActive -> Waiting(Standby)", replaceStandbyHAClient.ControlAddress));
                                                replaceStandbyHAClient.SetWaitingState(HAClientState.STANDBY);
                                                res = new MESSAGE_RESPONSE(RESPONSE_TYPE.WAIT); //once action : activeclient enable  
                                            }
                                            else if (replaceStandbyHAClient.State == HAClientState.STANDBY)
                                            {
                                                log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Search Standby Client({0}) - Success", activeHAClient.ReplacementInfo.ReplaceClientId));
                                                log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Standby({0}) State Already Standby, Approval Active Enable", replaceStandbyHAClient.ControlAddress));
                                                res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                                            }
                                            else if (replaceStandbyHAClient.State == HAClientState.FAILURE)
                                            {
                                                log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Standby({0}) State Disable(FakeActive Failure), Approval Active Enable", replaceStandbyHAClient.ControlAddress));
                                                res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                                            }
                                            else
                                            {
                                                log.Error(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Search Standby Client({0}) State Control Failed[{1}]", replaceStandbyHAClient.ControlAddress, replaceStandbyHAClient.State));
                                            }
                                        }
                                        else
                                        {
                                            log.Error(String.Format("[ServerServiceController] OnRequestActiveClientEnable : Search Standby Client({0}) - Failed", activeHAClient.ReplacementInfo.ReplaceClientId));
                                        }

                                    }
                                    else
                                    {
                                        log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : getUsingOtherActiveFailoverRequest true"));
                                        this.clientData.RemoveFailoverRequest(IP);
                                        log.Debug("[ServerServiceController] OnRequestActiveClientEnable : ContainsFailbackRequest(" + this.clientData.ContainsFailbackRequest(IP) + ")");
                                    }
                                }
                            }
                            else if (activeHAClient.State == HAClientState.WAITING && activeHAClient.WaitingState == HAClientState.DISABLE)
                            {
                                // Failback in progress: the active keeps getting WAIT until
                                // RedundancyControl sets ApprovalWaitingEnd, then OK.
                                if (activeHAClient.ApprovalWaitingEnd == false)
                                {
                                    // waiting message here
                                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.WAIT);
                                }
                                else
                                {
                                    // approval
                                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                                }
                            }
                            else
                            {
                                // Any other known state (for example the normal DISABLE running
                                // state) is simply approved again.
                                res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                            }
                        }
                        else // newly registering
                        {
                            log.Debug("[ServerServiceController] OnRequestActiveClientEnable : New ActiveClient Enable Request..");
                            // find faked record for switching or new registration

                            bool usedByStandby = false;
                            // New active client. It is first checked against the standbys'
                            // replacement ids; if no standby holds this address, the client is
                            // added in DISABLE state, which is the state the detector watches for
                            // heartbeat timeouts.
                            string standbyKey = null;

                            // 1. check key was already used for standby
                            usedByStandby = this.clientData.ContainReplaceIdInStandbyClients(IP, out standbyKey);
                            // 2. check key was used for faking standby for this active
                            if (usedByStandby == false)
                            {
                                // 3. register active
                                this.clientData.AddActive(IP, new HAClient(IP, serviceAddress, serviceSubnet, HAClientState.DISABLE, HAClientState.NULL, clientNetworkCardMAC));
                                res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                            }
                            else
                            {
                                // 4. check client state
                                HAClient standbyHAClient = null;
                                // A standby that replaced this address decides the reply:
                                // FAKEACTIVE is sent back toward STANDBY and the client waits, a
                                // standby already on its way back keeps it waiting, and a STANDBY
                                // standby has its replacement link cleared before the client is
                                // approved.
                                if (this.clientData.GetStandby(standbyKey, out standbyHAClient) == true)
                                {
                                    if (standbyHAClient.State == HAClientState.FAKEACTIVE)
                                    {
                                        standbyHAClient.SetWaitingState(HAClientState.STANDBY);
                                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.WAIT); //waiting message to standby
                                    }
                                    else if (standbyHAClient.State == HAClientState.WAITING && standbyHAClient.WaitingState == HAClientState.STANDBY)
                                    {
                                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.WAIT); //waiting message to standby
                                    }
                                    else if (standbyHAClient.State == HAClientState.STANDBY) //Disabled original fakeactive client.
                                    {
                                        standbyHAClient.ReplacementInfo.ReplaceClientId = null;
                                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true); // permission actiove to change
                                    }
                                    else
                                    {
                                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    log.Error("[ServerServiceController] OnRequestActiveClientEnable : No operation, HAServer is Stopped");
                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_HASERVER_ISNOT_STARTED);
                }

                // The composite is called only when the address is present in the active table.
                // For example, a new client that matched a standby's replacement id was not added
                // above, so it gets no Enable call here.
                if (res != null)
                {
                    if (res.ResponseType == RESPONSE_TYPE.OK || res.ResponseType == RESPONSE_TYPE.WAIT)
                    {
                        HAClient activeHAClient = null;
                        if (this.clientData.GetActive(IP, out activeHAClient) == true)
                        {
                            log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : ###### operationComposite.Enable ######response.ResponseType)::{0}", res.ResponseType));
                            log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : ###### operationComposite.Enable ######activeClient.ServiceAddress)::{0}", activeHAClient.ServiceAddress));
                            log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : ###### operationComposite.Enable ######serviceAddress)::{0}", serviceAddress));
                            log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : ###### operationComposite.Enable ######serviceSubnet)::{0}", serviceSubnet));
                            // Service address and subnet are taken from each login request, so a
                            // client that moved to a new service address is updated before the
                            // handlers are enabled.
                            if (activeHAClient.ServiceAddress != serviceAddress)
                            {
                                activeHAClient.ServiceAddress = serviceAddress;
                            }
                            if (activeHAClient.ServiceSubnet != serviceSubnet)
                            {
                                activeHAClient.ServiceSubnet = serviceSubnet;
                            }

                            log.Debug(String.Format("[ServerServiceController] OnRequestActiveClientEnable : ###### operationComposite.Enable ######response.ResponseType)::{0}", res.ResponseType));
                            this.operationComposite.Enable(activeHAClient, requestMessage);
                        }
                    }
                    else if (res.ResponseType == RESPONSE_TYPE.ERROR)
                    {
                        // Errors are sent with a null client, since a refused request may not
                        // belong to any registered client.
                        this.operationComposite.SendErrorMessage(null, requestMessage);
                    }
                }
                else
                {
                    // A null response means no branch above decided the outcome; it is reported as
                    // a Redis message failure rather than answered.
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.SERVICE_REDIS_MESSAGE_FAIL, ErrorMessageType.STRING, "Response is null"));
                }
            }
        }

        /// <summary>
        /// Registers a standby client. Any earlier record for the same address is replaced with a
        /// fresh STANDBY entry, which drops its previous replacement link and state. Addresses used
        /// by the server or by an active client are refused.
        /// </summary>
        private void OnRequestStandbyClientEnable(REDIS_MESSAGE requestMessage)
        {
            lock (this.lockObj)
            {
                String IP = requestMessage.Id;
                String clientNetworkCardMAC = requestMessage.clientNetworkCardMAC;
                MESSAGE_RESPONSE res = null;

                if (this.isStarted)
                {
                    log.Debug(String.Format("[ServerServiceController] OnRequestStandbyClientEnable : Start, controlAddress - {0}", IP));
                    if (IP == this.configuration.ServerAddress)
                    {
                        log.Error("[ServerServiceController] OnRequestStandbyClientEnable : Request IP have used in HA Server");
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, new ErrorInfo(ERROR_CODE.CLIENT_ADDR_IS_USED_AS_SERVER));
                    }
                    else if (this.clientData.ContainsActive(IP) == true)
                    {
                        log.Error("[ServerServiceController] OnRequestStandbyClientEnable : Request IP have used in Active Client");
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_ADDR_IS_USED_AS_OTHER);
                    }
                    else
                    {
                        HAClient standbyHAClient = null;
                        // Removing and re-adding, rather than updating, resets the record
                        // completely for a standby that logs in again.
                        if (this.clientData.GetStandby(IP, out standbyHAClient) == true)
                        {
                            this.clientData.RemoveStandby(IP);
                        }
                        this.clientData.AddStandby(IP, new HAClient(IP, null, null, HAClientState.STANDBY, HAClientState.NULL, clientNetworkCardMAC));
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                    }
                }
                else
                {
                    log.Debug("[ServerServiceController] OnRequestStandbyClientEnable : No operation, HAServer is Stopped");
                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_HASERVER_ISNOT_STARTED);
                }

                if (res != null)
                {
                    // Unlike the active path, the response is attached to the request message
                    // before it goes to the composite.
                    requestMessage.MessageResponse = res;
                    if (res.ResponseType == RESPONSE_TYPE.OK || res.ResponseType == RESPONSE_TYPE.WAIT)
                    {
                        HAClient standbyHAClient = null;
                        if (this.clientData.GetStandby(IP, out standbyHAClient) == true)
                        {
                            this.operationComposite.Enable(standbyHAClient, requestMessage);
                        }
                    }
                    else if (res.ResponseType == RESPONSE_TYPE.ERROR)
                    {
                        this.operationComposite.SendErrorMessage(null, requestMessage);
                    }
                }
                else
                {
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.SERVICE_REDIS_MESSAGE_FAIL));
                }
            }
        }

        /// <summary>
        /// Logs out an active or standby client. Every logout while the server runs is approved,
        /// including unknown addresses; the client record (null when unknown) goes to
        /// operationComposite.Disable. The record is looked up but not removed from the tables
        /// here.
        /// </summary>
        private void OnRequestClientDisable(REDIS_MESSAGE requestMessage)
        {
            lock (this.lockObj)
            {
                String IP = requestMessage.Id;
                String serviceAddress = requestMessage.ServiceAddress;
                String serviceSubnet = requestMessage.ServiceSubnet;
                MESSAGE_RESPONSE res = null;
                HAClient HAclient = null;

                if (this.isStarted)
                {
                    log.Debug(String.Format("Unregister Start controlAddress : {0}", IP));
                    try
                    {
                        if (this.clientData.ContainsActive(IP) == true)
                        {
                            this.clientData.GetActive(IP, out HAclient);
                            log.Debug("[ServerServiceController] OnRequestClientDisable : Active Client Disable Approval");
                            res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                        }
                        else if (this.clientData.ContainsStandby(IP) == true)
                        {
                            this.clientData.GetStandby(IP, out HAclient);
                            log.Debug("[ServerServiceController] OnRequestClientDisable : Standby Client Disable Approval");
                            res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                        }
                        else
                        {
                            res = new MESSAGE_RESPONSE(RESPONSE_TYPE.OK, true);
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error("Unregister Error" + e);
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.SERVICE_REDIS_MESSAGE_FAIL);
                    }
                }
                else
                {
                    log.Debug("[ServerServiceController] Unregister : No operation, HAServer is Stopped");
                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_HASERVER_ISNOT_STARTED);
                }

                if (res != null)
                {
                    if (res.ResponseType == RESPONSE_TYPE.OK)
                    {
                        // The false argument separates a requested logout from the failure-driven
                        // Disable in ClientFailure, which passes true.
                        this.operationComposite.Disable(HAclient, requestMessage, false);
                    }
                    else if (res.ResponseType == RESPONSE_TYPE.ERROR)
                    {
                        this.operationComposite.SendErrorMessage(null, requestMessage);
                    }
                }
                else
                {
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.SERVICE_REDIS_MESSAGE_FAIL));
                }
            }
        }

        /// <summary>
        /// Heartbeat from an active client. It refreshes the client's timestamp so
        /// DetectRedundancyRequest does not time it out. When failback approval has been granted,
        /// it also completes the pending change from WAITING to DISABLE. A known client gets NO,
        /// meaning no reply is sent.
        /// </summary>
        private MESSAGE_RESPONSE OnActiveHeartBeat(String controlAddress, String serviceAddress)
        {
            lock (this.lockObj)
            {
                MESSAGE_RESPONSE res = null;
                HAClient HAclient;
                if (this.isStarted)
                {

                    if (this.clientData.GetActive(controlAddress, out HAclient))
                    {

                        // This is the last step of failback: RedundancyControl sets
                        // ApprovalWaitingEnd, the next heartbeat flips the state to DISABLE, and a
                        // later RedundancyControl tick reports FailbackSuccess.
                        if (HAclient.ApprovalWaitingEnd && HAclient.State == HAClientState.WAITING && HAclient.WaitingState == HAClientState.DISABLE)
                        {
                            HAclient.State = HAClientState.DISABLE;
                        }
                        
                        HAclient.ResetTimestamp();

                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.NO);
                    }
                    else
                    {
                        log.Debug(String.Format("[ServerServiceController] NotifyActiveHeartBeat : Error, ERROR_0014 - {0}", controlAddress));
                        // Heartbeats from an address not in the active table get ERROR_0014; this
                        // reply is the only one ReceiveRedisMessageProc sends for a heartbeat from
                        // a running server.
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.ERROR_0014);
                    }
                }
                else
                {
                    log.Debug("[ServerServiceController] NotifyActiveHeartBeat : No operation, HAServer is Stopped");
                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_HASERVER_ISNOT_STARTED);
                }

                return res;
            }
        }

        /// <summary>
        /// Heartbeat from a standby running in place of a failed active. It completes the change to
        /// FAKEACTIVE that FailoverRequest started. That state and a fresh timestamp are what
        /// RedundancyControl needs to report FailoverSuccess.
        /// </summary>
        private MESSAGE_RESPONSE OnFakeActiveHeartBeat(String controlAddress, String serviceAddress)
        {
            lock (this.lockObj)
            {
                MESSAGE_RESPONSE res = null;
                HAClient HAclient;
                if (this.isStarted)
                {
                    if (this.clientData.GetStandby(controlAddress, out HAclient))
                    {
                        if (HAclient.State == HAClientState.WAITING && HAclient.WaitingState == HAClientState.FAKEACTIVE)
                        {
                            HAclient.State = HAClientState.FAKEACTIVE;
                        }

                        HAclient.ResetTimestamp();
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.NO);
                    }
                    else
                    {
                        log.Debug(String.Format("[ServerServiceController] NotifyFakeActiveHeartBeat : Error, ERROR_0014 - {0}", controlAddress));
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.ERROR_0014);
                    }
                }
                else
                {
                    log.Debug("[ServerServiceController] NotifyFakeActiveHeartBeat : No operation, HAServer is Stopped");
                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_HASERVER_ISNOT_STARTED);
                }

                return res;
            }
        }

        /// <summary>
        /// Heartbeat from a standby in normal or returning mode. It completes a pending change back
        /// to STANDBY, for example after a failback asked a FAKEACTIVE standby to step back, and
        /// refreshes the timestamp the standby timeout uses.
        /// </summary>
        private MESSAGE_RESPONSE OnStandbyHeartBeat(String controlAddress)
        {
            lock (this.lockObj)
            {
                MESSAGE_RESPONSE res = null;
                HAClient HAclient;
                if (this.isStarted)
                {
                    if (this.clientData.GetStandby(controlAddress, out HAclient))
                    {
                        if (HAclient.State == HAClientState.WAITING && HAclient.WaitingState == HAClientState.STANDBY)
                        {
                            HAclient.State = HAClientState.STANDBY;
                        }

                        HAclient.ResetTimestamp();
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.NO);
                    }
                    else
                    {
                        log.Debug(String.Format("[ServerServiceController] OnStandbyHeartBeat : Error, ERROR_0014 - {0}", controlAddress));
                        res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.ERROR_0014);
                    }
                }
                else
                {
                    log.Debug("[ServerServiceController] OnStandbyHeartBeat : No operation, HAServer is Stopped");
                    res = new MESSAGE_RESPONSE(RESPONSE_TYPE.ERROR, ERROR_CODE.CLIENT_HASERVER_ISNOT_STARTED);
                }

                return res;
            }
        }

        /// <summary>
        /// NICMonitoringTimer callback every 5 s. It notifies the UI when the license result
        /// changes. It also compares two samples of the configured network card's status: Up
        /// followed by a worse status disables the server, and the reverse restarts it.
        /// </summary>
        private void NICMonitoring(Object obj)
        {
            // for CALDAVIO License check
            if (this.caldavioEventMessageHandler != null)
            {
                // The license is checked only while the CALDAVIO handler exists, that is, while
                // the server is enabled; otherwise the last two results are compared again
                // unchanged.
                this.OLD_LICENSE = this.LICENSE;
                this.LICENSE = this.caldavioEventMessageHandler.IsLicenseAuthorized();
            }
            if (this.OLD_LICENSE != this.LICENSE)
            {
                log.Error("[ServerServiceController] NICMonitoring : CALDAVIO License is Changed !! : " + this.LICENSE);
                this.pipeHandler.SendToUi(PIPE_SERVER_MESSAGE_TYPE.SERVICE_NOTIFY_LICENSE_CHANGED, this.LICENSE);
            }

            // for NIC monitoring & enable or disable
            this.OLD_NICSTATUS = this.NICSTATUS;
            // Statuses ordered after Up in the enum count as down (disabled or unplugged). Either
            // sample being Unknown skips the decision, which also covers the first run.
            this.NICSTATUS = NetworkConfigurator.GetNICStatusFromOneNIC(this.configuration.NetworkCard);

            // do nothing
            if (this.OLD_NICSTATUS == NetworkConfigurator.NIC_STATUS.Unknown
                    || this.NICSTATUS == NetworkConfigurator.NIC_STATUS.Unknown)
            {
                return;
            }

            // $$ NIC DOWN
            if (this.OLD_NICSTATUS == NetworkConfigurator.NIC_STATUS.Up
                    && this.NICSTATUS > NetworkConfigurator.NIC_STATUS.Up) //disable, unplugged
            {
                // Stop(false) keeps the pipe, file interface and this timer running, so the
                // recovery branch below can bring the server back.
                log.Error("[ServerServiceController] NICMonitoring : HA Server's NIC is down! - Disable start!");
                this.Stop(false);
            }
            else if (this.OLD_NICSTATUS > NetworkConfigurator.NIC_STATUS.Up
                    && this.NICSTATUS == NetworkConfigurator.NIC_STATUS.Up) //enable(recover)
            {
                // Restart reloads the configuration and starts only if the configuration is still
                // enabled, so a server disabled by the user stays disabled when the NIC recovers.
                log.Error("[ServerServiceController] NICMonitoring : HA Server's NIC is up! - Enable start!");
                this.Restart();
            }
        }

        /// <summary>
        /// RedundancyControlTimer callback. It settles at most one pending failover and one pending
        /// failback per tick by checking the paired clients' states and heartbeat ages against
        /// FailoverSuccessTime and FailbackSuccessTime. A request that is neither finished nor
        /// timed out stays queued and is looked at again on the next tick.
        /// </summary>
        private void RedundancyControl(Object obj)
        {
            lock (this.lockHACtrl)
            {
                HAClient activeClient = null;
                HAClient standbyClient = null;

                // failover
                FailoverRequestData failoverRequest = this.clientData.GetFailoverRequest();
                // Failover succeeds once the chosen standby points back to this active, has
                // reached FAKEACTIVE, and sent a heartbeat within FailoverSuccessTime.
                if (failoverRequest != null)
                {
                    String activeClientKey = failoverRequest.ActiveKey;
                    String standbyClientKey = failoverRequest.StandbyKey;

                    standbyClient = null;
                    if (this.clientData.GetStandby(standbyClientKey, out standbyClient))
                    {
                        if (standbyClient.ReplacementInfo.ReplaceClientId == activeClientKey
                            && standbyClient.State == HAClientState.FAKEACTIVE
                            && !this.IsExpired(standbyClient.Timestamp, this.configuration.FailoverSuccessTime))
                        {
                            activeClient = null;
                            if (this.clientData.GetActive(activeClientKey, out activeClient))
                            {
                                this.operationComposite.FailoverSuccess(activeClient, standbyClient);
                                this.clientData.RemoveFailoverRequest(activeClient.ControlAddress);
                            }
                        }
                        else if (standbyClient.State == HAClientState.WAITING
                            && standbyClient.WaitingState == HAClientState.FAKEACTIVE
                            && this.IsExpired(standbyClient.Timestamp, this.configuration.FailoverSuccessTime))
                        {
                            // A standby that never reached FAKEACTIVE within FailoverSuccessTime
                            // is itself marked failed, with true, so that failure does not start
                            // another failover. The failover is then reported failed.
                            this.ClientFailure(standbyClient.ControlAddress, true);

                            activeClient = null;
                            if (this.clientData.GetActive(activeClientKey, out activeClient))
                            {
                                this.operationComposite.FailoverFailed(activeClient, standbyClient);
                                this.clientData.RemoveFailoverRequest(activeClientKey);
                            }
                        }
                    }
                    else
                    {
                        // No standby found, which includes a request recorded with a null standby
                        // key when none was free. The failover fails at once; if the active is
                        // also gone, only an error is queued and the request stays.
                        activeClient = null;
                        if (this.clientData.GetActive(activeClientKey, out activeClient))
                        {
                            this.operationComposite.FailoverFailed(activeClient, standbyClient);
                            this.clientData.RemoveFailoverRequest(activeClientKey);
                        }
                        else
                        {
                            this.OnErrorStatus(new ErrorInfo(ERROR_CODE.SERVICE_REDIS_MESSAGE_FAIL, ErrorMessageType.STRING, "Failover Requester Active Client Removed"));
                        }
                    }
                }

                // failback
                FailbackRequestData failbackRequest = this.clientData.GetFailbackRequest();
                // Failback started by FailbackRequest: the active has come back and its replacing
                // standby, if any, must return to STANDBY before the active is approved and
                // confirmed.
                if (failbackRequest != null)
                {
                    String standbyClientKey = failbackRequest.StandbyKey;
                    String activeClientKey = failbackRequest.ActiveKey;
                    standbyClient = null;
                    activeClient = null;
                    if (activeClientKey != null
                        && this.clientData.GetActive(activeClientKey, out activeClient))
                    {
                        if (standbyClientKey != null
                            && this.clientData.GetStandby(standbyClientKey, out standbyClient))
                        {
                            // The standby's state selects the path: STANDBY or FAILURE means it
                            // has stepped back, WAITING means it is still stepping back.
                            switch (standbyClient.State)
                            {
                                case HAClientState.STANDBY:
                                    if (!this.IsExpired(standbyClient.Timestamp, this.configuration.FailbackSuccessTime))
                                    {
                                        // Two ticks are needed: the first grants approval, then
                                        // the active's heartbeat moves it to DISABLE, and a later
                                        // tick with a fresh active heartbeat reports
                                        // FailbackSuccess.
                                        if (activeClient.State == HAClientState.WAITING
                                            && activeClient.WaitingState == HAClientState.DISABLE
                                            && activeClient.ApprovalWaitingEnd == false)
                                        {
                                            log.Debug(String.Format("[ServerServiceController] RedundancyControl : ActiveClient({0}) Enable Approval", activeClient.ControlAddress));
                                            activeClient.ApprovalWaitingEnd = true;
                                        }
                                        else if (activeClient.State == HAClientState.DISABLE
                                            && !this.IsExpired(activeClient.Timestamp, this.configuration.FailbackSuccessTime))
                                        {
                                            this.operationComposite.FailbackSuccess(standbyClient, activeClient);
                                            this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the standby's heartbeat is older than
                                        // FailbackSuccessTime. The active is the one marked
                                        // failed, and the failback is reported failed.
                                        log.Error("[ServerServiceController] RedundancyControl : Failback Failed - Active Client Timeout");
                                        this.ClientFailure(activeClient.ControlAddress, true);
                                        this.operationComposite.FailbackFailed(standbyClient, activeClient);
                                        this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                                    }
                                    break;
                                case HAClientState.FAILURE:
                                    // A failed standby cannot get in the way, so the active is
                                    // approved and confirmed as in the STANDBY case, but without a
                                    // timeout check.
                                    if (activeClient.State == HAClientState.WAITING
                                        && activeClient.WaitingState == HAClientState.DISABLE
                                        && activeClient.ApprovalWaitingEnd == false)
                                    {
                                        log.Debug(String.Format("[ServerServiceController] RedundancyControl : ActiveClient({0}) Enable Approval - Standby Client(Disabled)", activeClient.ControlAddress));
                                        activeClient.ApprovalWaitingEnd = true;
                                    }
                                    else if (activeClient.State == HAClientState.DISABLE
                                        && !this.IsExpired(activeClient.Timestamp, this.configuration.FailbackSuccessTime))
                                    {
                                        this.operationComposite.FailbackSuccess(standbyClient, activeClient);
                                        this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                                    }
                                    break;
                                case HAClientState.WAITING:
                                    // While the standby is still returning to STANDBY, a standby
                                    // heartbeat older than FailbackSuccessTime fails the failback.
                                    // Otherwise the active's own heartbeat age decides, once the
                                    // active is waiting for DISABLE.
                                    if (standbyClient.WaitingState == HAClientState.STANDBY)
                                    {
                                        if (this.IsExpired(standbyClient.Timestamp, this.configuration.FailbackSuccessTime))
                                        {
                                            log.Error(String.Format("[ServerServiceController] RedundancyControl : Failback Failed - Standby Client Timeout({0})", standbyClient.ControlAddress));
                                            this.ClientFailure(standbyClient.ControlAddress, true);

                                            this.operationComposite.FailbackFailed(standbyClient, activeClient);
                                            this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                                        }
                                    }
                                    else if (activeClient.WaitingState == HAClientState.DISABLE && this.IsExpired(activeClient.Timestamp, this.configuration.FailbackSuccessTime))
                                    {
                                        log.Error(String.Format("[ServerServiceController] RedundancyControl : Failback Failed - Active Client Timeout({0})", activeClient.ControlAddress));
                                        this.ClientFailure(activeClient.ControlAddress, true);

                                        this.operationComposite.FailbackFailed(standbyClient, activeClient);
                                        this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // approval active
                            if (activeClient.State == HAClientState.WAITING
                                        && activeClient.WaitingState == HAClientState.DISABLE
                                        && activeClient.ApprovalWaitingEnd == false)
                            {
                                // No standby was involved, so only the active's approval,
                                // confirmation and timeout matter.
                                log.Debug(String.Format("[ServerServiceController] RedundancyControl : ActiveClient({0}) Enable Approval", activeClient.ControlAddress));
                                activeClient.ApprovalWaitingEnd = true;
                            }
                            else if (activeClient.State == HAClientState.DISABLE    
                                && !this.IsExpired(activeClient.Timestamp, this.configuration.FailbackSuccessTime))
                            { 
                                this.operationComposite.FailbackSuccess(standbyClient, activeClient);
                                this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                            }

                            // timeout active
                            if (activeClient.State == HAClientState.WAITING
                                && activeClient.WaitingState == HAClientState.DISABLE
                                && this.IsExpired(activeClient.Timestamp, this.configuration.FailbackSuccessTime))
                            {
                                // Checked after approval in the same tick; an active still waiting
                                // past FailbackSuccessTime is marked failed and the failback
                                // fails.
                                log.Error(String.Format("[ServerServiceController] RedundancyControl : Active Client Timeout({0})", activeClient.ControlAddress));
                                this.ClientFailure(activeClient.ControlAddress, true);

                                this.operationComposite.FailbackFailed(standbyClient, activeClient);
                                this.clientData.RemoveFailbackRequest(activeClient.ControlAddress);
                            }
                        }
                    }
                    else
                    {
                        // The request stays queued when its active is no longer in the table.
                        log.Error("[ServerServiceController] RedundancyControl : Failback Requester activeClient is null");
                    }
                }
            }
        }

        /// <summary>
        /// Marks a client as FAILURE with a heartbeat-timeout error, records the failure time, and
        /// removes its approval. An active is passed on to FailoverRequest only when the failure
        /// came from heartbeat detection; failures from a failed failover or failback pass true and
        /// stop there. The handlers are then disabled through the composite.
        /// </summary>
        private void ClientFailure(String haclientKey, Boolean redundancyCtrlFailed)
        {
            lock (this.lockHACtrl)
            {
                log.Debug(String.Format("[ServerServiceController] ClientFailure : {0} Failure", haclientKey));

                HAClient haClient = null;
                if (this.clientData.GetClient(haclientKey, out haClient))
                {
                    // Client (Active) Status Changed
                    haClient.ReplacementInfo.FailureTime = this.GetNowTime();
                    haClient.State = HAClientState.FAILURE;
                    if (haClient.ErrInfo == null)
                    {
                        haClient.ErrInfo = new ErrorInfo(ERROR_CODE.CLIENT_FAILURE_HEARTBEAT_TIMEOUT);
                    }
                    else
                    {
                        haClient.ErrInfo.errorType = ERROR_CODE.CLIENT_FAILURE_HEARTBEAT_TIMEOUT;
                    }
                    // Clearing approval means a later failback for this client must be approved
                    // again by RedundancyControl.
                    haClient.ApprovalWaitingEnd = false;

                    // Only ACTIVE clients fail over; a standby that times out is just disabled.
                    if (!redundancyCtrlFailed)
                    {
                        if (haClient.ClientMode == HAClientMode.ACTIVE)
                        {
                            log.Debug(String.Format("[ServerServiceController] ClientFailure : {0} FailoverRequest", haclientKey));
                            this.FailoverRequest(haclientKey);
                        }
                    }
                    else
                    {
                        log.Debug(String.Format("[ServerServiceController] ClientFailure : {0} Failure, Redundancy Control Failed", haclientKey));                        
                    }
                    // Disable gets no request message and true, marking it as failure-driven
                    // rather than a logout.
                    this.operationComposite.Disable(haClient, null, true);
                }
                else
                {
                    log.Error(String.Format("[ServerServiceController] ClientFailure : Can not find haclilent({0})", haclientKey));
                }
                log.Debug("[ServerServiceController] ClientFailure : End");
            }
        }

        /// <summary>
        /// Picks a standby for a failed active and records the pairing. The first standby in
        /// STANDBY state, in dictionary enumeration order, is set waiting for FAKEACTIVE and given
        /// this active's address as its replacement id. A request is queued even when no standby is
        /// free, with a null standby key, so RedundancyControl reports the failover failed.
        /// </summary>
        private void FailoverRequest(String activeClientKey)
        {
            // check requested active client
            if (this.clientData.ContainsFailoverRequest(activeClientKey) == false)
            {
                log.Debug(String.Format("[ServerServiceController] FailoverRequest : Start({0})", activeClientKey));
                // select standby client by state
                HAClient standbyClientForFailover = null;

                // The count is logged before the null check below.
                Dictionary<string, HAClient> standbyClients = this.clientData.GetStandbyClients();

                log.Debug(String.Format("[ServerServiceController] FailoverRequest : standbyClients({0})+standbyClients.Count::{1}", standbyClients, standbyClients.Count));
                if (standbyClients != null && standbyClients.Count > 0)
                {
                    foreach (KeyValuePair<string, HAClient> pair in standbyClients)
                    {
                        // Only a standby in plain STANDBY is eligible; one already waiting or
                        // acting as FAKEACTIVE for another active is skipped.
                        if (pair.Value.State == HAClientState.STANDBY)
                        {
                            pair.Value.SetWaitingState(HAClientState.FAKEACTIVE);
                            pair.Value.ReplacementInfo.ReplaceClientId = activeClientKey;
                            // active-standby matching
                            standbyClientForFailover = pair.Value;
                            log.Debug(String.Format("[ServerServiceController] FailoverRequest : Detected Standby Client for failover - {0}", pair.Key));
                            break;
                        }
                    }
                }

                HAClient activeClient = null;
                // add active ReplacementInfo , Send FailoverRequest
                if (this.clientData.GetActive(activeClientKey, out activeClient))
                {
                    // The active's replacement id mirrors the standby's, so both sides of the
                    // pairing can be found from either client; with no standby it is cleared.
                    if (standbyClientForFailover != null)
                    {
                        activeClient.ReplacementInfo.ReplaceClientId = standbyClientForFailover.ControlAddress;
                    }
                    else
                    {
                        log.Debug("[ServerServiceController] FailoverRequest : activeClient.ReplacementInfo.ReplaceClientId null");
                        activeClient.ReplacementInfo.ReplaceClientId = null;
                    }

                    if (standbyClientForFailover != null)
                    {
                        // The second ContainsFailoverRequest check comes after standby selection.
                        // A duplicate request is not added, but the chosen standby has already
                        // been marked.
                        if (this.clientData.ContainsFailoverRequest(activeClient.ControlAddress) == false)
                        {
                            FailoverRequestData failoverRequestData = new FailoverRequestData(
                                activeClient.ControlAddress, standbyClientForFailover.ControlAddress, GetNowTime());
                            this.clientData.AddFailoverRequest(activeClient.ControlAddress, failoverRequestData);
                            this.operationComposite.FailoverRequest(activeClient, standbyClientForFailover);
                        }
                    }
                    else
                    {
                        log.Debug("[ServerServiceController] FailoverRequest : standbyClientForFailover is null start");
                        if (this.clientData.ContainsFailoverRequest(activeClient.ControlAddress) == false)
                        {
                            FailoverRequestData failoverRequestData = new FailoverRequestData(
                                activeClient.ControlAddress, null, GetNowTime());
                            this.clientData.AddFailoverRequest(activeClient.ControlAddress, failoverRequestData);
                            this.operationComposite.FailoverRequest(activeClient,null);


                        }

                    }
                }
                log.Debug(String.Format("[ServerServiceController] FailoverRequest : End({0})", activeClientKey));
            }
            else // already processing
            {
                log.Debug(String.Format("[ServerServiceController] FailoverRequest : Already Requested({0})", activeClientKey));
            }
        }

        /// <summary>
        /// Starts failback for an active that is back and waiting for DISABLE. It keeps the
        /// replacing standby only if that standby is WAITING and not claimed by another active's
        /// failover. It clears the active's error, links the standby to this active, and queues a
        /// failback request whose standby key may be null. Repeat calls do nothing while a request
        /// exists.
        /// </summary>
        private void FailbackRequest(String activeClientKey)
        {
            // check requested active client
            if (this.clientData.ContainsFailbackRequest(activeClientKey) == false)
            {
                log.Debug(String.Format("[ServerServiceController] FailbackRequest : Start({0})", activeClientKey));
                HAClient activeClient = null;
                HAClient standbyClientForFailback = null;
                String standbyClientKey = null;

                // search standby
                if (this.clientData.GetActive(activeClientKey, out activeClient))
                {
                    standbyClientKey = activeClient.ReplacementInfo.ReplaceClientId;
                    log.Debug(String.Format("[ServerServiceController] FailbackRequest : fakeActiveKey({0})", standbyClientKey));
                    if (standbyClientKey != null)
                    {
                        if (this.clientData.GetStandby(standbyClientKey, out standbyClientForFailback) == false)
                        {
                            log.Debug(String.Format("[ServerServiceController] DetectRedundancyRequest : Can not find standby Client for failback - ReplaceClientID In ActiveClient({0})", standbyClientKey));
                        }
                        else
                        {
                            log.Debug(String.Format("[ServerServiceController] FailbackRequest : fakeActive.State({0})", standbyClientForFailback.State));
                            // check replaceID is Overlapped 
                            if (this.clientData.getUsingOtherActiveFailoverRequest(activeClientKey, standbyClientKey) == true ||
                                standbyClientForFailback.State != HAClientState.WAITING)
                            {
                                // A standby that is not WAITING, or is used by another failover,
                                // is dropped. This active's own failover request is removed so
                                // RedundancyControl does not work on it in parallel.
                                standbyClientKey = null;
                                standbyClientForFailback = null;
                                this.clientData.RemoveFailoverRequest(activeClientKey);
                                log.Debug(String.Format("[ServerServiceController] FailbackRequest : fakeActiveKey({0})", standbyClientKey));
                            }
                        }
                    }
                    else
                    {
                        log.Debug("[ServerServiceController] FailbackRequest : No FakeActive");
                    }

                    // The active's error is reset to ERROR_0000, since it is treated as healthy
                    // again while failing back.
                    if (activeClient.ErrInfo == null)
                    {
                        activeClient.ErrInfo = new ErrorInfo();
                    }
                    else
                    {
                        activeClient.ErrInfo.errorType = ERROR_CODE.ERROR_0000;
                        activeClient.ErrInfo.errorMessageType = ErrorMessageType.NULL;
                        activeClient.ErrInfo.errorMessage = null;
                    }
                    log.Debug("[ServerServiceController] FailbackRequest : Update Active Client State - Disable -> Waiting Active");
                    // Keeps the active waiting for DISABLE; RedundancyControl grants approval and
                    // the heartbeat completes the change.
                    activeClient.SetWaitingState(HAClientState.DISABLE);
                    // notify state of standby

                    if (standbyClientForFailback != null)
                    {
                        if (standbyClientForFailback.State == HAClientState.FAKEACTIVE)
                        {
                            log.Debug("[ServerServiceController] FailbackRequest : Update Standby Client State - FakeActive -> Waiting Standby");
                            standbyClientForFailback.SetWaitingState(HAClientState.STANDBY);
                        }

                        log.Debug(String.Format("[ServerServiceController] FailbackRequest : Update ReplaceClientId In Standby Client - {0}", activeClientKey));
                        // Pointing the standby back at this active is what lets a later login or
                        // RedundancyControl tick find the pairing from the standby side.
                        standbyClientForFailback.ReplacementInfo.ReplaceClientId = activeClientKey;
                    }

                    FailbackRequestData failbackRequestData = new FailbackRequestData(activeClientKey, standbyClientKey, GetNowTime());

                    log.Debug(String.Format("[ServerServiceController] FailbackRequest : Add FailbackRequest - {0}", activeClientKey));
                    this.clientData.AddFailbackRequest(activeClientKey, failbackRequestData);

                    // The composite is notified even with a null standby, matching the request's
                    // null standby key.
                    this.operationComposite.FailbackRequest(standbyClientForFailback, activeClient);
                }
                log.Debug(String.Format("[ServerServiceController] FailbackRequest : End({0})", activeClientKey));
            }
            else // already processing
            {
                log.Debug(String.Format("[ServerServiceController] FailbackRequest : Already Requested({0})", activeClientKey));
            }
        }

        /// <summary>
        /// Local wall-clock time for failure times and request records; IsExpired also measures
        /// against local time.
        /// </summary>
        private DateTime GetNowTime()
        {
            return DateTime.Now;
        }
        /// <summary>
        /// DetectRedundancyRequestTimer callback. It scans active clients for heartbeat timeouts
        /// (leading to failure and failover) and for clients waiting for DISABLE (leading to
        /// failback). It scans standbys for heartbeat timeouts with 10 s more allowance than
        /// actives. Exceptions are logged so the timer keeps running.
        /// </summary>
        private void DetectRedundancyRequest(Object obj)
        {
            lock (this.lockHACtrl)
            {
                try
                {
                    // A local copy is used so that DisableState setting the field to null mid-tick
                    // does not change the reference this tick works with.
                    HAClientData clientData = this.clientData;
                    if (clientData == null)
                    {
                        return;
                    }

                    Dictionary<string, HAClient> activeClients = clientData.GetActiveClients();

                    if (activeClients != null)
                    {
                        foreach (KeyValuePair<string, HAClient> pair in activeClients)
                        {
                            if (pair.Value.State != HAClientState.FAILURE)
                            {
                                // Timeout
                                if (pair.Value.State == HAClientState.DISABLE && this.IsExpired(pair.Value.Timestamp, this.configuration.FailureDetectionTime))
                                {
                                    // Only actives in DISABLE, the normal running state after
                                    // login, are timed out against FailureDetectionTime; FAILURE
                                    // and WAITING actives are skipped for this check.
                                    log.Debug(String.Format("[ServerServiceController] DetectRedundancyRequest : Active({0}) is Failure(Timeout)", pair.Key));
                                    this.ClientFailure(pair.Key, false);
                                }
                                else
                                {
                                    // An active waiting for DISABLE is a returning client;
                                    // FailbackRequest is called each tick but acts only on the
                                    // first call until the request is removed.
                                    if (pair.Value.State == HAClientState.WAITING && pair.Value.WaitingState == HAClientState.DISABLE)
                                    {
                                        this.FailbackRequest(pair.Key);
                                    }
                                }
                            }
                        }
                    }

                    // Standbys get FailureDetectionTime plus 10000 ms; for example 6000 becomes
                    // 16000 ms. Only plain STANDBY standbys are checked, so waiting and FAKEACTIVE
                    // ones are left to RedundancyControl.
                    Dictionary<string, HAClient> standbyClients = clientData.GetStandbyClients();

                    if (standbyClients != null)
                    {
                        foreach (KeyValuePair<string, HAClient> pair in standbyClients)
                        {
                            // Timeout
                            if (pair.Value.State == HAClientState.STANDBY && this.IsExpired(
                                pair.Value.Timestamp, (this.configuration.FailureDetectionTime + 10000)))
                            {
                                log.Debug(String.Format("[ServerServiceController] DetectRedundancyRequest : Standby({0}) is Failure(Timeout)", pair.Key));
                                this.ClientFailure(pair.Key, false);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error(String.Format("[ServerServiceController] DetectRedundancyRequest : Excpetion - {0}\n{1}", e.Message, e.StackTrace));
                }
            }                                
        }

        /// <summary>
        /// entryTime must be in milliseconds of the same local-time tick count used here. The
        /// comparison is strict, so an age equal to timeout_ms is not yet expired.
        /// </summary>
        private Boolean IsExpired(long entryTime, long timeout_ms)
        {
            // For example, now = 1,006,000 ms and entryTime = 1,000,000 ms give an age of 6000;
            // with timeout_ms 6000 that is not expired, and it becomes expired one millisecond
            // later.
            if ((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) - entryTime > timeout_ms)
                return true;
            return false;
        }
    }
}
