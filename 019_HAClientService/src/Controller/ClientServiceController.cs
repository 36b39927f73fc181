/*
 * Drives one high-availability client node through the DISABLE, WAITING, ACTIVE, STANDBY and
 * FAKEACTIVE states. It adds or removes the target IP, starts or stops target services and file
 * monitoring, and sends heartbeats. Requests come from the UI pipe, from web-admin request files
 * and from server replies through OnReceiveRedisMessage, and each one leads to
 * RequestRegistration, RequestUnregisteration or one of the state methods. Errors from every path
 * are queued by OnErrorStatus and handled one per 300 ms tick by ErrorHandler, which can force a
 * failure-mode disable. That disable can start a repair timer whose FailureRepair callback
 * registers the node again. The shared HAClientStatus singleton holds the state, the awaited state
 * and the last error, and each change is pushed to the UI.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;

using log4net;
using HAUtility;
using HAUtility.Configuration;
using HAClientService.Handler;
using HAUtility.DataDefinition;
using HAUtility.LangLib;
using HAUtility.HAFileInterface;
using FileMessage = HAUtility.HAFileInterface.FileMessage;
using HAUtility.Network;

namespace HAClientService.Controller
{
    /// <summary>
    /// Controller class for ClientService
    /// </summary>
    class ClientServiceController : IPipeListener, IFileListener
    {
        #region Data Members

        #region variables
        /// <summary>
        /// Process-wide status singleton shared with the UI. State, WaitingState, OldState and
        /// ErrInfo are read and written here from pipe, file, server-message, timer and
        /// multimedia-timer callbacks, and the whole object is sent to the UI after each change.
        /// </summary>
        private HAClientStatus clientStatus = HAClientStatus.GetInstance();

        private readonly long CLIENT_TIMER_PERIOD = 1000;

        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created by InitMessageHandler, which stops and replaces any earlier instance. The wait
        /// loops in RequestRegistration and in the Start*Client methods poll its GetStatus, and its
        /// Start always gets the configured client address, server address, port and client NIC
        /// MAC.
        /// </summary>
        private RedisMessageHandler messageHandler = null;
        private FileHandler fileHandler = null;
        private PipeHandler pipeHandler = null;
        private TargetServiceHandler serviceHandler = null;
        private ClientConfigurations configuration = null;
        /// <summary>
        /// Pending errors, filled by OnErrorStatus from any thread and drained one item per
        /// ErrorHandleTimer tick by ErrorHandler. Every access holds lockErrorQueue, and an error
        /// type that is already waiting is not queued a second time.
        /// </summary>
        private Queue<ErrorInfo> errorQueue = null;
        private NetworkStatusMonitor networkStatusMonitor = null;

        private object lockErrorQueue = new Object();
        /// <summary>
        /// Held only by Stop.
        /// </summary>
        private object lockObj = new Object();
        /// <summary>
        /// Serialises creating, testing and deleting the registration-complete marker file in
        /// CompleteLogin, GetInitialClientState and CompleteLogout.
        /// </summary>
        private object lockRegisteredFileAccess = new object();

        /// <summary>
        /// Web-admin request channel: each request file is handed to OnReceiveFileRequest and
        /// answered with one ERROR_CODE through Response.
        /// </summary>
        FileInterface fileInterface = null;

        // multimedia timer used to send the heart-beat
        private delegate void TimeProc(int id, int msg, int user, int param1, int param2);

        /// <summary>
        /// Winmm flag values for timeSetEvent. Only TIME_PERIODIC is passed, so the heartbeat
        /// callback repeats until timeKillEvent is called with its ID. TIME_ONESHOT and
        /// TIME_CALLBACK_FUNCTION are both 0 in Win32.
        /// </summary>
        public enum fuEvent : uint
        {
            TIME_ONESHOT = 0,
            TIME_PERIODIC = 1,
            TIME_CALLBACK_FUNCTION = 0
        }

        /// <summary>
        /// timeSetEvent takes a delay and a resolution in milliseconds, the callback, user data and
        /// flags. It returns a nonzero timer ID, or 0 on failure, and the callback runs on a
        /// separate system timer thread.
        /// </summary>
        [DllImport("Winmm.dll", EntryPoint = "timeSetEvent", CharSet = CharSet.Auto)]
        private static extern uint timeSetEvent(int uDelay, int uResolution, TimeProc lpTimeProc, int dwUser, int fuEvent);
        /// <summary>
        /// Each start path calls this first when heartbeatTimer_ID is nonzero, so restarting the
        /// heartbeat replaces the earlier periodic timer instead of adding a second one.
        /// </summary>
        [DllImport("Winmm.dll", EntryPoint = "timeKillEvent", CharSet = CharSet.Auto)]
        private static extern uint timeKillEvent(uint uTimerID);

        /// <summary>
        /// ID of the current periodic heartbeat timer. 0 means none has been started, which is also
        /// what timeSetEvent returns on failure, so the kill calls are skipped in both cases.
        /// </summary>
        public uint heartbeatTimer_ID = 0;
        /// <summary>
        /// DateTime.Now.Ticks of the last heartbeat callback. WakeUp logs the difference from the
        /// current ticks in 100-nanosecond units, so a one-second period shows as about 10,000,000.
        /// </summary>
        public long timeSendHB = 0;

        /// <summary>
        /// Keeps the TimeProc delegate reachable for as long as the controller lives. The native
        /// timer holds only a function pointer, so a delegate created inline at each timeSetEvent
        /// call could be collected while the timer still calls it.
        /// </summary>
        private TimeProc lpWakeupTimer = null;

        /// <summary>
        /// Watchdog thread running RecoveryServiceLifeCheckThread. It is started only when the
        /// recording server folder exists, and it ends only through Thread.Abort.
        /// </summary>
        private Thread recoveryServiceCheckThread = null;

        /// <summary>
        /// Fires ErrorHandler every 300 ms from construction until Stop. A System.Threading.Timer
        /// does not wait for a slow earlier callback, so a long DisableState in one tick can
        /// overlap the handling in the next tick.
        /// </summary>
        private System.Threading.Timer ErrorHandleTimer = null;

        private System.Threading.Timer timer = null;
        #endregion

        #region FailureRepairTimer
        /// <summary>
        /// Drives FailureRepair every HAEnvironment.FAILURE_REPAIR_PERIOD while auto repair is on.
        /// InitFailureRepairTimer disposes and recreates it on every RequestRegistration and
        /// RequestUnregisteration call, and a fresh instance stays idle until
        /// FailureRepairTimerStart.
        /// </summary>
        private Timer FailureRepairTimer = null;

        /// <summary>
        /// True between FailureRepairTimerStart and FailureRepairTimerStop. ErrorHandler reads it
        /// to drop repairable errors while a repair cycle is already running, so repeated failures
        /// during repair do not cause repeated disables.
        /// </summary>
        private bool isRepairMode = false;
        /// <summary>
        /// Each access takes repairTimerStatusLocker, the same lock FailureRepairTimerStart and
        /// FailureRepairTimerStop hold while changing the timer. The flag itself is written after
        /// that lock has been released.
        /// </summary>
        public bool IsRepairModeRunning
        {
            get 
            {
                bool islock = false;
                bool status;
                
                try
                {
                    Monitor.Enter(repairTimerStatusLocker, ref islock);

                    status = isRepairMode;
                }
                finally
                { 
                    if (islock)
                        Monitor.Exit(repairTimerStatusLocker);
                }
                return status;
            }
            set 
            {
                bool islock = false;

                try
                {
                    Monitor.Enter(repairTimerStatusLocker, ref islock);

                    isRepairMode = value;
                }
                finally
                {
                    if (islock)
                        Monitor.Exit(repairTimerStatusLocker);
                }
            }
        }

        #endregion

        private object RequestRegistrationStatusLocker = new object();
        private bool isNowRegistering = false; 
        /// <summary>
        /// state while a registration request is in progress
        /// </summary>
        public bool IsNowRequestRegistration
        {
            get
            {
                bool locked = false;
                bool status;
                try
                {
                    Monitor.Enter(RequestRegistrationStatusLocker, ref locked);

                    status = isNowRegistering;
                }
                finally
                {
                    if (locked)
                        Monitor.Exit(RequestRegistrationStatusLocker);
                }
                return status;

            }
            set
            {
                bool locked = false;
                try
                {
                    Monitor.Enter(RequestRegistrationStatusLocker, ref locked);

                    isNowRegistering = value;
                }
                finally
                {
                    if (locked)
                        Monitor.Exit(RequestRegistrationStatusLocker);
                }
            }
        }
        #endregion

        #region private methods for Activation
        /// <summary>
        /// start to request registration of client to server
        /// </summary>
        /// <returns>success / failed code</returns>
        /// <remarks></remarks>
        private ERROR_CODE RequestRegistration(bool doInitializationAction, bool checkServerConnection, bool useTimeout)
        {
            // Both NIC lists are checked before the server is touched, so a down NIC is reported
            // with its own NIC code rather than as a connection failure. The code is queued and
            // also returned to the caller.
            ERROR_CODE network_status;
            if ((network_status = AllNetworkAvailable()) != ERROR_CODE.ERROR_0000)
            {
                log.Error("[ClientServiceController] RequestRegistration : RedisMessageHandler Start Timeout - NIC Status Down or Invalid");
                //notify to client service
                OnErrorStatus(new ErrorInfo(network_status));
                return network_status;
            }

            if (messageHandler == null)
            {
                InitMessageHandler();
            }

            bool isSuccessAlive = false;
            // With checkServerConnection the server is probed first, with HAStartTimeout when
            // useTimeout is set and -1L otherwise. A failed probe queues HA_SERVER_CONNECT_FAIL,
            // which leads to a failure disable with repair. When FailureRepair is the caller, the
            // repair timer is still running here, so ErrorHandler drops that error and the next
            // repair tick simply tries again.
            if (checkServerConnection)
            {
                if (useTimeout)
                {
                    isSuccessAlive = messageHandler.IsServerAlive(configuration.ClientAddress,
                        configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC, configuration.HAStartTimeout);
                }
                else
                {
                    isSuccessAlive = messageHandler.IsServerAlive(configuration.ClientAddress,
                        configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC, -1L);
                }

                if (isSuccessAlive == true)
                {
                    return RequestRegistration(doInitializationAction);
                }
                else
                {
                    log.Error("[ClientServiceController] RequestRegistration : Server Connection Failed(Timeout)");
                    //notify to client service
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.HA_SERVER_CONNECT_FAIL));
                    return ERROR_CODE.HA_SERVER_CONNECT_FAIL;
                }
            }
            else
            {
                return RequestRegistration(doInitializationAction);
            }
        }
        /// <summary>
        /// Starts the message handler if needed and sends the register request for the configured
        /// role. A return of ERROR_0000 only means the request was sent. The outcome arrives later
        /// as a CLIENT_LOGIN_ACTIVE or CLIENT_LOGIN_STANDBY reply handled in OnReceiveRedisMessage.
        /// </summary>
        private ERROR_CODE RequestRegistration(bool doInitializationAction)
        {
            ERROR_CODE network_status;

            // Recreating and then stopping the repair timer ends any repair cycle before a new
            // attempt. It also clears IsRepairModeRunning, so errors raised by this attempt reach
            // ErrorHandler's disable logic again.
            InitFailureRepairTimer();
            log.Debug("[ClientServiceController] RequestRegistration : FailureRepairTimer Stop");
            FailureRepairTimerStop();

            // The NICs are checked again because the server probe in the other overload can take
            // up to HAStartTimeout.
            network_status = AllNetworkAvailable();
            if (network_status != ERROR_CODE.ERROR_0000)
            {
                log.Error(string.Format("[ClientServiceController] RequestRegistration : NIC Status is not UP[{0}]", network_status));
                //notify to client service
                OnErrorStatus(new ErrorInfo(network_status));
                return network_status;
            }

            // Start is skipped while the handler is already Starting or Started, so a repeated
            // registration reuses the running handler.
            if (messageHandler != null)
            {
                if (messageHandler.GetStatus != ModuleStatus.Starting &&
                    messageHandler.GetStatus != ModuleStatus.Started)
                {
                    messageHandler.Start(configuration.ClientAddress,
                        configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC);
                    log.Debug("[ClientSerivceController] RequestRegistration : messageHandler Wait Started..");
                }
            }

            // Polls every 300 ms until the handler leaves Starting. An exception from the sleep
            // recreates the handler and starts it again, and the loop then waits on the new
            // instance. A final status other than Started is queued and returned as ERROR_0020.
            while (messageHandler.GetStatus == ModuleStatus.Starting)
            {
                if (messageHandler.GetStatus == ModuleStatus.Started)
                {
                    break;
                }
                try
                {
                    Thread.Sleep(300);
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[ClientSerivceController] RequestRegistration : exception - e{0}\n{1}", e.Message, e.StackTrace));

                    // recreate the message handler on failure
                    InitMessageHandler();

                    messageHandler.Start(configuration.ClientAddress,
                        configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC);
                }
            }

            if (messageHandler.GetStatus != ModuleStatus.Started)
            {
                log.Debug("[ClientSerivceController] RequestRegistration : messageHandler can't start.");
                //notify to client service
                OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0020));
                return ERROR_CODE.ERROR_0020;
            }

            log.Debug("[ClientSerivceController] RequestRegistration : messageHandler Started");
            
            // The state becomes WAITING with the awaited role recorded, so the heartbeat callbacks
            // stay silent until an approved reply sets ACTIVE or STANDBY. The active request
            // carries the configured target addresses and subnets, while the standby request
            // carries none.
            if (configuration.IsActive == true) // in case of Active
            {
                log.Debug("RequestRegistration : registeration request to Active state");
                ChangeState(HAClientState.WAITING, HAClientState.ACTIVE);
                messageHandler.RequestRegisterActive(configuration.GetAllTargetAddress(), configuration.GetAllTargetSubnet());
            }
            else // in case of Standby
            {
                ChangeState(HAClientState.WAITING, HAClientState.STANDBY);
                log.Debug("RequestRegistration : registeration request to Standby state");
                messageHandler.RequestRegisterStandby();
            }

            log.Debug(" RequestRegistration end ");

            return ERROR_CODE.ERROR_0000;
        }
        /// <summary>
        /// Asks the server to unregister this node and returns true only when that request was
        /// sent. Every false return has already disabled the node locally, including CompleteLogout
        /// deleting the registration marker.
        /// </summary>
        private bool RequestUnregisteration()
        {
            bool bRet = false;

            log.Debug("[ClientServiceController] RequestUnregisteration : RequestUnregisteration Start ");

            // As in RequestRegistration, any running repair cycle is ended first so that it cannot
            // register the node again during the unregistration.
            InitFailureRepairTimer();
            log.Debug("[ClientServiceController] RequestUnregisteration : FailureRepairTimer Stop");
            FailureRepairTimerStop();

            // A node that is already disabled, or waiting with DISABLE as its previous state, is
            // only disabled locally and the server is not contacted.
            if ((clientStatus.State == HAClientState.DISABLE) ||
                (clientStatus.State == HAClientState.WAITING && clientStatus.OldState == HAClientState.DISABLE))
            {
                DisableState(HAClientDisableMode.DISABLE, true);
                bRet = false;
            }
            else
            {
                // The node moves to waiting-for-disable before checking the NIC. The final DISABLE
                // then arrives through the server's DISABLED reply, or is set here when the client
                // NIC is down.
                ChangeState(HAClientState.WAITING, HAClientState.DISABLE);

                // Only the client NIC is checked here; a down target NIC does not stop the
                // unregistration request.
                ERROR_CODE network_status = HANetworkAvailable();
                if (network_status != ERROR_CODE.ERROR_0000)
                {
                    log.Error(string.Format("[ClientServiceController] RequestUnregisteration : HA NIC Status is not UP[{0}]", network_status));
                    //notify to client service, with the local disable; a queued error would later
                    //run a repair-driven disable whose repair timer registers the node again
                    clientStatus.ErrInfo = new ErrorInfo(network_status);
                    DisableState(HAClientDisableMode.DISABLE, true);
                    bRet = false;
                }
                else
                {
                    messageHandler.RequestUnregistration();
                    bRet = true;
                }
            }
            
            log.Debug("[ClientServiceController] RequestUnregisteration : RequestUnregisteration End ");

            return bRet;
        }

        /// <summary>
        /// create the fakeactive state file
        /// </summary>
        /// <remarks></remarks>
        private void CreateFakeActiveStateFile()
        {
            // The fake-active marker file exists only while the node runs as FAKEACTIVE.
            // FakeActiveState creates it, and DisableState, ActiveState and StandbyState delete
            // it. Both operations hold fakeactiveStateFileLocker, and file errors are only logged,
            // so a failed create or delete does not stop the state change.
            bool locked = false;
            try
            {
                Monitor.Enter(fakeactiveStateFileLocker, ref locked);

                if (File.Exists(HAEnvironment.CLIENT_FAKEACTIVE_STATE_FILEPATH) == false)
                {
                    // File.Create returns an open stream; disposing it at once leaves an empty
                    // file and releases the handle so a later delete can succeed.
                    File.Create(HAEnvironment.CLIENT_FAKEACTIVE_STATE_FILEPATH).Dispose();
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] CreateFakeActiveStateFile : Exception - {0} \n {1}", e.Message, e.StackTrace));
            }
            finally
            {
                if (locked)
                    Monitor.Exit(fakeactiveStateFileLocker);
            }
        }
        /// <summary>
        /// Removes the fake-active marker if it is present. It runs at the start of DisableState,
        /// ActiveState and StandbyState, so leaving FAKEACTIVE through any of them clears the file.
        /// </summary>
        private void DeleteFakeActiveStateFile()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(fakeactiveStateFileLocker, ref locked);

                if (File.Exists(HAEnvironment.CLIENT_FAKEACTIVE_STATE_FILEPATH) == true)
                {
                    log.Error(string.Format("[ClientServiceController] DeleteFakeActiveStateFile : File Exist"));
                    File.Delete(HAEnvironment.CLIENT_FAKEACTIVE_STATE_FILEPATH);
                    log.Error(string.Format("[ClientServiceController] DeleteFakeActiveStateFile : File Deleted"));
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] DeleteFakeActiveStateFile : Exception - {0} \n {1}", e.Message, e.StackTrace));
            }
            finally
            {
                if (locked)
                    Monitor.Exit(fakeactiveStateFileLocker);
            }
        }

        /// <summary>
        /// Moves the node to DISABLE. FAILURE mode always proceeds and may start auto repair, while
        /// DISABLE mode proceeds only with isApproval, so an unapproved CLIENT_LOGOUT only deletes
        /// the fake-active file. Only DISABLE mode calls CompleteLogout, so after a failure the
        /// registration marker survives and GetInitialClientState registers again on the next
        /// service start. Exceptions are logged and swallowed.
        /// </summary>
        private void DisableState(HAClientDisableMode disableMode, bool isApproval)
        {
            try
            {
                DeleteFakeActiveStateFile();

                if (isApproval == true || disableMode == HAClientDisableMode.FAILURE)
                {
                    log.Debug("[ClientServiceController] DisableState : FailureRepairTimer Stop");
                    // The repair timer is stopped first so that a FailureRepair tick cannot
                    // register the node while it is being torn down; it may be started again
                    // further down.
                    FailureRepairTimerStop();
                    ChangeState(HAClientState.WAITING, HAClientState.DISABLE);

                    // Whether the target IP comes off depends on the stored error and the role
                    // (see IsTargetIPRemoveCondition). Removal also needs a logged-on session and
                    // a configured target address.
                    if (IsTargetIPRemoveCondition() == true)
                    {
                        // remove the target IP
                        if (CheckLogon() == true && string.IsNullOrEmpty(configuration.GetAllTargetAddress()) == false)
                        {
                            NetworkConfigurator.NETWORKCONFIGURATOR_ERROR error = NetworkConfigurator.RemoveIP(configuration.GetAllTargetNetworCard(), configuration.GetAllTargetAddress());
                            if (error == NetworkConfigurator.NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                            {
                                log.Debug(string.Format("[ClientSerivceController] ClientServiceController : Target IP({0}) Remove Success",
                                    configuration.GetAllTargetAddress()));
                            }
                        }

                        if (clientStatus.OldState == HAClientState.FAKEACTIVE ||
                            clientStatus.OldState == HAClientState.STANDBY)
                        {
                            serviceHandler.InitializationCommandLine();
                        }
                    }

                    // StopHAClient stops file monitoring, the heartbeat timer and the message
                    // handler. It leaves the target services alone; FailureRepair and
                    // StopActiveClient stop those separately.
                    StopHAClient();

                    // ErrorHandler stores the error in clientStatus.ErrInfo before calling here,
                    // so IsAutoRepaireCondition sees the error that caused this disable. The
                    // started timer runs FailureRepair at once and then once every
                    // FAILURE_REPAIR_PERIOD.
                    if (disableMode == HAClientDisableMode.FAILURE && IsAutoRepaireCondition() == true)
                    {
                        log.Debug("[ClientServiceController] DisableState : FailureRepairTimer Start");
                        FailureRepairTimerStart();
                    }

                    // notify to ui : disable
                    log.Debug("[ClientServiceController] DisableState : NotifyServiceStatus - DISABLE");
                    // Sets State to DISABLE and pushes the status to the UI. CompleteLogout below
                    // depends on this, because it deletes the marker only in DISABLE.
                    ChangeState(HAClientState.DISABLE);

                    if (disableMode == HAClientDisableMode.DISABLE)
                    {
                        CompleteLogout();
                    }

                    log.Debug("[ClientServiceController] DisableState : end ");
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] ClientServiceController : Exception - {0}\n{1}", e.Message, e.StackTrace));
            }
        }
        /// <summary>
        /// Handles the server's CLIENT_LOGIN_ACTIVE reply. Without approval it sends the active
        /// registration request again and stays WAITING, so each declined or WAIT reply leads
        /// straight to another request. With approval, a node waiting for ACTIVE gets its target IP
        /// and active services; a failed start becomes a failure-mode disable. Returns true only
        /// when the node ends up ACTIVE.
        /// </summary>
        private bool ActiveState(string targetAddress, string targetSubnet, bool isApproval)
        {
            try
            {
                DeleteFakeActiveStateFile();

                log.Debug("[ClientServiceController] ActiveState : FailureRepairTimer Stop");
                FailureRepairTimerStop();

                ERROR_CODE network_status;
                // A down NIC stops the method before any state change. The repair timer was
                // stopped just above, so ErrorHandler will not drop this NIC error, and it leads
                // to a failure disable.
                if ((network_status = AllNetworkAvailable()) != ERROR_CODE.ERROR_0000)
                {
                    log.Error(string.Format("[ClientServiceController] ActiveState : Network is not Available[{0}]", network_status));
                    //notify error status
                    OnErrorStatus(new ErrorInfo(network_status));
                    return false;
                }

                if (isApproval == false)
                {
                    log.Debug("[ClientServiceController] ActiveState : ActiveState Pending... ");
                    ChangeState(HAClientState.WAITING, HAClientState.ACTIVE);

                    //Approval Retry Request
                    log.Debug("[ClientServiceController] ActiveState : Retry Request Enable Active");
                    messageHandler.RequestRegisterActive(configuration.GetAllTargetAddress(), configuration.GetAllTargetSubnet());
                    OnServiceProgressChanged("Try to|register||");
                    return false;
                }
                else
                {
                    log.Debug("[ClientServiceController] ActiveState : Target IP - " + targetAddress);

                    if (clientStatus.State == HAClientState.ACTIVE)
                    {
                        log.Debug(string.Format(" ActiveState : Already Active Client Registered [STATE = {0}]",
                            clientStatus.State.ToString()));
                        CompleteLogin();
                        return true; //already activeregistered
                    }
                    else if (clientStatus.State == HAClientState.WAITING &&
                        clientStatus.WaitingState == HAClientState.ACTIVE)
                    {
                        // State is set to ACTIVE before StartActiveClient, without a UI notice, so
                        // the heartbeat timer started there sends active heartbeats from its first
                        // tick. The UI sees ACTIVE only once the start has succeeded.
                        clientStatus.State = HAClientState.ACTIVE;
                        bool isStartSuccess = StartActiveClient(targetAddress, targetSubnet);
                        if (isStartSuccess == true)
                        {
                            ChangeState(HAClientState.ACTIVE);
                            CompleteLogin();
                            return true;
                        }
                        else
                        {
                            // Whether auto repair starts here depends on the error already stored
                            // in clientStatus.ErrInfo. The error StartActiveClient just queued
                            // reaches ErrorHandler on a later tick.
                            DisableState(HAClientDisableMode.FAILURE, true);

                            return false;
                        }
                    }
                    else
                    {
                        log.Error(string.Format("[ClientServiceController] ActiveState : Failed - Client State is Not READY or PENDING_ACTIVE_REGISTERED! [STATE = {0}]",
                            clientStatus.State.ToString()));
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] ClientServiceController : Exception - {0}\n{1}", e.Message, e.StackTrace));
                return false;
            }
        }
        /// <summary>
        /// Handles an approved standby registration or the server's command to change to standby;
        /// only an approved call changes anything. It accepts three starting points: already
        /// STANDBY, WAITING for STANDBY, and FAKEACTIVE, which first tears down the active side.
        /// The recording server client-info file and the fake-active file are deleted on every
        /// call, approved or not.
        /// </summary>
        private bool StandbyState(bool isApproval)
        {
            try
            {
                // the RecordingServer client info must be reset before becoming standby
                DeleteRecordingServerClientInfoFile();

                DeleteFakeActiveStateFile();

                log.Debug("[ClientServiceController] StandbyState : FailureRepairTimer Stop");
                FailureRepairTimerStop();

                if (isApproval == true)
                {
                    HAClientState oldClientState = clientStatus.State;

                    log.Debug("[ClientServiceController] StandbyState : Start ");
                    if (oldClientState == HAClientState.STANDBY)
                    {
                        log.Debug(string.Format(" ActiveState : Already Standby Client Registered [STATE = {0}]",
                            oldClientState.ToString()));
                        CompleteLogin();
                        return true;
                    }

                    if (clientStatus.State == HAClientState.WAITING &&
                        clientStatus.WaitingState == HAClientState.STANDBY)
                    {
                        // A waiting node is shown as STANDBY before the standby client starts.
                        // StartStandbyClient reports its own failure as ERROR_0020 without
                        // changing state, so this path still returns true and calls CompleteLogin.
                        ChangeState(HAClientState.STANDBY);
                        StartStandbyClient();
                        log.Debug("[ClientServiceController] StandbyState : End ");
                        CompleteLogin();
                        return true;
                    }

                    // From fake active back to standby, StopActiveClient removes the target IP
                    // only when IsTargetIPRemoveCondition allows it. StartStandbyClient then
                    // removes any configured target IP regardless and clears it from the
                    // configuration.
                    if (clientStatus.State == HAClientState.FAKEACTIVE) // fake active -> standby
                    {
                        ChangeState(HAClientState.WAITING, HAClientState.STANDBY);
                        StopActiveClient();
                        StartStandbyClient();
                        ChangeState(HAClientState.STANDBY);
                        CompleteLogin();
                        return true;
                    }
                    log.Debug(string.Format("[ClientServiceController] StandbyState : State[{0}] WaitingState[{1}]", clientStatus.State, clientStatus.WaitingState));
                    return false;
                }
                else
                {
                    log.Debug(string.Format("[ClientServiceController] StandbyState : Failed, Approval({0})", isApproval));
                    return false;
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] ClientServiceController : Exception - {0}\n{1}", e.Message, e.StackTrace));
                return false;
            }
        }
        /// <summary>
        /// Handles the server's command to take over as active while configured as standby, and
        /// only a STANDBY node may switch. It stops the standby heartbeat and handler, stores the
        /// given addresses and subnet in the configuration without validation, and starts the
        /// active side. A failed start is tried once more after 5 s. A second failure disables the
        /// node, waits 10 s and registers again, all on the calling thread.
        /// </summary>
        private void FakeActiveState(string targetAddresses, string targetSubnet)
        {
            try
            {
                if (clientStatus.State != HAClientState.STANDBY)
                {
                    log.Debug(string.Format("[ClientServiceController] FakeActiveState : incorrect call, now client [state ={0}]", clientStatus.State));
                    // CompleteLogin keeps the marker in place for an ACTIVE node. In any state
                    // other than ACTIVE or STANDBY it writes nothing and returns false.
                    CompleteLogin();
                    return;
                }

                CreateFakeActiveStateFile();
                log.Debug(string.Format("[ClientServiceController] FakeActiveState : FakeActiveState targetAddress: {0}", targetAddresses));

                log.Debug("[ClientServiceController] FakeActiveState : FailureRepairTimer Stop");
                FailureRepairTimerStop();

                // WAITING for FAKEACTIVE matters inside StartActiveClient, where
                // InitializationCommandLine runs only for ACTIVE or for WAITING with ACTIVE
                // awaited. A fake-active start therefore skips it and goes straight to
                // StartCommandLine.
                ChangeState(HAClientState.WAITING, HAClientState.FAKEACTIVE);
                StopStandbyClient();

                configuration.SetAllTargetAddress(targetAddresses);
                configuration.SetAllTargetSubnet(targetSubnet);
                UpdateConfigFile(false);

                if (StartActiveClient(targetAddresses, targetSubnet) == true)
                {
                    log.Debug("[ClientServiceController] FakeActiveState : targetAddresses add SUCCESS 111");
                    ChangeState(HAClientState.FAKEACTIVE);
                    // CompleteLogin returns false in FAKEACTIVE, so this success neither creates
                    // nor removes the registration marker.
                    CompleteLogin();
                }
                else
                {
                    // Each StartActiveClient attempt restarts the heartbeat timer and calls AddIP
                    // again. A failed attempt has already queued an error, which ErrorHandler may
                    // handle during this 5 s sleep.
                    Thread.Sleep(5000);
                    if (StartActiveClient(targetAddresses, targetSubnet) == true)
                    {
                        log.Debug("[ClientServiceController] FakeActiveState : targetAddresses add SUCCESS 222");
                        ChangeState(HAClientState.FAKEACTIVE);
                        CompleteLogin();
                    }
                    else
                    {
                        log.Debug("[ClientServiceController] FakeActiveState : targetAddresses add FAIL DISABLE START");
                        // DISABLE mode deletes the registration marker. The timed registration
                        // below runs on this same thread after a 10 s pause.
                        DisableState(HAClientDisableMode.DISABLE, true);

                        Thread.Sleep(10000);
                        RequestRegistration(false, true, true);
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] ClientServiceController : Exception - {0}\n{1}", e.Message, e.StackTrace));
            }
        }
        /// <summary>
        /// Repair timer callback, run on a pool thread once at start and then every
        /// FAILURE_REPAIR_PERIOD. An active-role node waits until the session is logged on and
        /// every configured NIC is Up, then clears leftovers and registers again. A standby-role
        /// node registers again at once unless it is FAKEACTIVE, in which case repair stops.
        /// Registration recreates and stops this timer, so a successful attempt ends the cycle,
        /// while a failed server probe leaves it running.
        /// </summary>
        private void FailureRepair(Object obj)
        {
            // The stored error decides below whether the command line and target services are
            // stopped before the retry.
            ERROR_CODE errorCode = clientStatus.ErrInfo.errorType;
            log.Debug(string.Format("[ClientSerivceController] FailureRepair : Received ERROR_CODE =====================>{0}", errorCode));
            if (configuration.IsActive == true)
            {
                OnServiceProgressChanged("Repair Timer|Working..||");
                
                // When the session is not logged on or a NIC is not Up, this tick does nothing and
                // the timer tries again next period.
                if (CheckLogon() == true && AllNetworkAvailable() == ERROR_CODE.ERROR_0000)
                {
                    // remove the target IP
                    if (IsTargetIPRemoveCondition() == true && string.IsNullOrEmpty(configuration.GetAllTargetAddress()) == false)
                    {
                        NetworkConfigurator.NETWORKCONFIGURATOR_ERROR error = NetworkConfigurator.RemoveIP(configuration.GetAllTargetNetworCard(), configuration.GetAllTargetAddress());
                        if (error == NetworkConfigurator.NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                        {
                            log.Debug(string.Format("[ClientSerivceController] FailureRepair : Target IP({0}) Remove Success",
                                configuration.GetAllTargetAddress()));
                            OnServiceProgressChanged("TARGET_IP|Removed||");
                        }
                        else
                        {
                            OnErrorStatus(new ErrorInfo(ERROR_CODE.FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS));
                            OnServiceProgressChanged("TARGET_IP|Remove|failed|");
                        }
                    }

                    // After a server connection failure or a handler start failure the services
                    // are left running; any other stored error stops the command line and target
                    // services before registering again.
                    if ((errorCode == ERROR_CODE.HA_SERVER_CONNECT_FAIL) ||
                        (errorCode == ERROR_CODE.ERROR_0020))
                    {
                        log.Debug("[ClientServiceConrtoller] StateControl :: server is down, don't start serviceHandler.StopCommandLine###########");
                    }
                    else
                    {
                        log.Debug("[ClientServiceConrtoller] StateControl :: serviceHandler.StopCommandLine start###########");
                        serviceHandler.StopCommandLine();
                        serviceHandler.StopTargetServices();
                        log.Debug("[ClientServiceConrtoller] StateControl :: serviceHandler.StopCommandLine end############");
                    }

                    OnServiceProgressChanged("Try to|Auto Failback..||");
                    // Timed server probe. On success RequestRegistration ends this repair cycle
                    // before sending the register request.
                    RequestRegistration(false, true, true);
                    return;
                }
            }
            else
            {
                // A standby-role node retries without the logon and NIC checks. A NIC error found
                // by RequestRegistration is auto-repairable, so ErrorHandler drops it while repair
                // is still running.
                if (clientStatus.State != HAClientState.FAKEACTIVE)
                {
                    RequestRegistration(false, true, true);
                    return;
                }
                else
                {
                    // In FAKEACTIVE the repair cycle is ended without a retry.
                    FailureRepairTimerStop();
                }
            }
        }

        /// <summary>
        /// Tears down the shared HA parts without touching the target IP or services. File
        /// monitoring is stopped with false as its last argument, the heartbeat timer is killed and
        /// the message handler stopped, and a fixed 300 ms pause follows.
        /// </summary>
        private void StopHAClient()
        {
            fileHandler.StopMonitoring(configuration.GetAllTargetAddress(), configuration.ServerAddress, configuration.ServerPort, false);
            log.Debug("[ClientSerivceController] StopHAClient : Stop Monitoring Configuration File");

            if (heartbeatTimer_ID != 0)
                timeKillEvent(heartbeatTimer_ID);
            OnServiceProgressChanged("HeartBeat|Stopped||");
            log.Debug("[ClientSerivceController] StopHAClient : Stop Heartbeat");

            messageHandler.Stop();
            log.Debug("[ClientSerivceController] StopHAClient : messageHandler Wait Stopped..");
            Thread.Sleep(300);
            log.Debug("[ClientSerivceController] StopHAClient : messageHandler Stopped");
        }

        /// <summary>
        /// Brings up the active side in this order: heartbeat timer, target IP on the target NIC,
        /// saved target address, message handler, file retrieval, file monitoring, then command
        /// line and target services. A failure before the file step queues an error and returns
        /// false at that point; the caller decides whether to disable.
        /// </summary>
        private bool StartActiveClient(string targetAddress, string targetSubnet)
        {
            log.Debug("StartActiveClient : Active Client Start");

            if (heartbeatTimer_ID != 0)
                timeKillEvent(heartbeatTimer_ID);
            // Periodic 1000 ms heartbeat with resolution 0, the finest Winmm allows. The callback
            // checks the state itself, so heartbeats start only once the state permits them.
            heartbeatTimer_ID = timeSetEvent(1000, 0, lpWakeupTimer, 0, (int)fuEvent.TIME_PERIODIC);
            log.Debug("StartActiveClient : Start Heartbeat");
            OnServiceProgressChanged("HeartBeat|Started||");

            // The target address is bound to the configured target NIC list. On success it is
            // written back and the config file is saved with validation, and a failed save fails
            // the whole start.
            NetworkConfigurator.NETWORKCONFIGURATOR_ERROR error = NetworkConfigurator.AddIP(configuration.GetAllTargetNetworCard(), targetAddress, targetSubnet);
            if (error == NetworkConfigurator.NETWORKCONFIGURATOR_ERROR.ERROR_NO)
            {
                configuration.SetAllTargetAddress(targetAddress);
                ERROR_CODE errCode = UpdateConfigFile(true);
                if (errCode != ERROR_CODE.ERROR_0000)
                {
                    OnErrorStatus(new ErrorInfo(errCode));
                    log.Error("[ClientSerivceController] StartActiveClient : configuration UpdateConfiguration Error..");
                    OnServiceProgressChanged("TARGET_IP|Add|failed|" + errCode.ToString());
                    return false;
                }
            }
            else
            {
                OnErrorStatus(new ErrorInfo(ERROR_CODE.FAILURE_ADD_IP));
                log.Error(string.Format("[ClientSerivceController] StartActiveClient : Error AddIP - {0}", error));
                OnServiceProgressChanged("TARGET_IP|Add|failed|" + error.ToString());
                return false;
            }

            if (messageHandler != null &&
                messageHandler.GetStatus != ModuleStatus.Starting &&
                messageHandler.GetStatus != ModuleStatus.Started)
            {
                messageHandler.Start(configuration.ClientAddress,
                    configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC);
            }
            log.Debug("[ClientSerivceController] StartActiveClient : messageHandler Wait Started..");

            // Waits in 500 ms steps while the handler reports Starting. Any status other than
            // Started after the wait is queued as ERROR_0020 and fails the start.
            while (messageHandler.GetStatus == ModuleStatus.Starting && messageHandler.GetStatus != ModuleStatus.Started)
            {
                if (messageHandler.GetStatus == ModuleStatus.Error)
                {
                    log.Error("[ClientSerivceController] StartActiveClient : messageHandler Start Error, StartActiveClient End");
                    return false;
                }
                Thread.Sleep(500);
            }

            if (messageHandler.GetStatus != ModuleStatus.Started)
            {
                log.Debug("[ClientSerivceController] StartActiveClient : messageHandler can't start.");
                OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0020));
                return false;
            }
            log.Debug("[ClientSerivceController] StartActiveClient : messageHandler Started");

            // RetrieveFiles runs with the target address and the server endpoint before
            // StartMonitoring begins watching the files.
            fileHandler.RetrieveFiles(targetAddress, configuration.ServerAddress, configuration.ServerPort);
            log.Debug("StartActiveClient : Update Configuration File");

            fileHandler.StartMonitoring();
            log.Debug("StartActiveClient : Start Configuration File Monitoring");

            // InitializationCommandLine runs only for an ACTIVE node or one waiting for ACTIVE, so
            // a fake-active start skips it.
            if (clientStatus.State == HAClientState.ACTIVE ||
                (clientStatus.State == HAClientState.WAITING && clientStatus.WaitingState == HAClientState.ACTIVE))
            {
                serviceHandler.InitializationCommandLine();
            }
            serviceHandler.StartCommandLine();
            serviceHandler.StartTargetServices();
            log.Debug("StartActiveClient : Media Server Start");

            return true;
        }

        /// <summary>
        /// Reverses StartActiveClient. The target IP is removed only when IsTargetIPRemoveCondition
        /// allows it, and monitoring stops with true for an active-role node and false otherwise.
        /// The heartbeat, message handler, command line and target services are then shut down,
        /// ending with TerminationCommandLine. A RemoveIP failure is queued but does not stop the
        /// remaining steps.
        /// </summary>
        private void StopActiveClient()
        {
            log.Debug("StopActiveClient : Stop Active Client");

            if (IsTargetIPRemoveCondition() == true && string.IsNullOrEmpty(configuration.GetAllTargetAddress()) == false)
            {
                NetworkConfigurator.NETWORKCONFIGURATOR_ERROR error = NetworkConfigurator.RemoveIP(configuration.GetAllTargetNetworCard(), configuration.GetAllTargetAddress());
                if (error == NetworkConfigurator.NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                {
                    log.Debug("[ClientSerivceController] StopActiveClient : Remove Target IP - Success");
                }
                else
                {
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS));
                    log.Error(string.Format("[ClientSerivceController] StopActiveClient : Error RemoveIP - {0}", error));
                }
            }

            if (configuration.IsActive == true)
            {
                fileHandler.StopMonitoring(configuration.GetAllTargetAddress(), configuration.ServerAddress, configuration.ServerPort, true);
            }
            else
            {
                fileHandler.StopMonitoring(configuration.GetAllTargetAddress(), configuration.ServerAddress, configuration.ServerPort, false);
            }
            log.Debug("[ClientSerivceController] StopActiveClient : Stop Monitoring Configuration File");

            if (heartbeatTimer_ID != 0)
                timeKillEvent(heartbeatTimer_ID);
            log.Debug("[ClientSerivceController] StopActiveClient : Stop Heartbeat");

            messageHandler.Stop();
            log.Debug("[ClientSerivceController] StopActiveClient : messageHandler Wait Stopped..");
            Thread.Sleep(300);
            log.Debug("[ClientSerivceController] StopActiveClient : messageHandler Stopped");

            serviceHandler.StopCommandLine();
            serviceHandler.StopTargetServices();
            serviceHandler.TerminationCommandLine();
        }

        /// <summary>
        /// Starts the standby side. It waits for the message handler, sends one standby heartbeat
        /// at once and then one every second, stops the command line and target services, and
        /// removes any configured target IP. If the handler cannot start, ERROR_0020 is queued and
        /// the method returns before the heartbeat and service steps.
        /// </summary>
        private void StartStandbyClient()
        {
            log.Debug("StartStandbyClient : Standby Client Start");

            if (messageHandler != null &&
                messageHandler.GetStatus != ModuleStatus.Starting &&
                messageHandler.GetStatus != ModuleStatus.Started)
            {
                messageHandler.Start(configuration.ClientAddress,
                    configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC);
            }
            log.Debug("[ClientSerivceController] StartStandbyClient : messageHandler Wait Started..");

            while (messageHandler.GetStatus == ModuleStatus.Starting && messageHandler.GetStatus != ModuleStatus.Started)
            {
                try
                {
                    Thread.Sleep(300);
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[ClientSerivceController] messageHandler : exception - e{0}\n{1}", e.Message, e.StackTrace));

                    InitMessageHandler();

                    messageHandler.Start(configuration.ClientAddress,
                        configuration.ServerAddress, configuration.ServerPort, configuration.ClientNetworkCardMAC);
                }
            }

            if (messageHandler.GetStatus != ModuleStatus.Started)
            {
                log.Debug("[ClientSerivceController] StartStandbyClient : messageHandler can't start.");
                OnErrorStatus(new ErrorInfo(ERROR_CODE.ERROR_0020));
                return;
            }
            log.Debug("[ClientSerivceController] StartStandbyClient : messageHandler Started");

            // One heartbeat is sent before the first periodic timer tick.
            messageHandler.StandbyHeartBeat();

            if (heartbeatTimer_ID != 0)
                timeKillEvent(heartbeatTimer_ID);
            heartbeatTimer_ID = timeSetEvent(1000, 0, lpWakeupTimer, 0, (int)fuEvent.TIME_PERIODIC);
            log.Debug("StartStandbyClient : Start Heartbeat");

            serviceHandler.StopCommandLine();
            serviceHandler.StopTargetServices();
            serviceHandler.TerminationCommandLine();

            // Unlike StopActiveClient, this removal ignores IsTargetIPRemoveCondition. On success
            // the address and subnet are cleared and saved without validation, so a later start
            // finds no leftover target. On failure they stay in the configuration and
            // FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS is queued.
            if (string.IsNullOrEmpty(configuration.GetAllTargetAddress()) == false)
            {
                NetworkConfigurator.NETWORKCONFIGURATOR_ERROR error = NetworkConfigurator.RemoveIP(configuration.GetAllTargetNetworCard(), configuration.GetAllTargetAddress());
                if (error == NetworkConfigurator.NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                {
                    configuration.SetAllTargetAddress(null);
                    configuration.SetAllTargetSubnet(null);
                    UpdateConfigFile(false);
                    log.Debug("[ClientSerivceController] StartStandbyClient : Remove Target IP - Success");
                    return;
                }
                OnErrorStatus(new ErrorInfo(ERROR_CODE.FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS));
                log.Error(string.Format("[ClientSerivceController] StartStandbyClient : Error RemoveIP - {0}", error));
            }
        }

        /// <summary>
        /// Stops only the heartbeat and the message handler; the target IP and services are left as
        /// they are. FakeActiveState follows it with StartActiveClient, which starts the handler
        /// again.
        /// </summary>
        private void StopStandbyClient()
        {
            log.Debug("[ClientSerivceController] StopStandbyClient : Standby Client Stop");

            if (heartbeatTimer_ID != 0)
                timeKillEvent(heartbeatTimer_ID);
            log.Debug("StopStandbyClient : Stop Heartbeat");

            messageHandler.Stop();
            log.Debug("[ClientSerivceController] StopStandbyClient : messageHandler Wait Stopped..");
            Thread.Sleep(300);
            log.Debug("[ClientSerivceController] StopStandbyClient : messageHandler Stopped");
        }
        #endregion

        #region Repair timer lock
        /// <summary>
        /// Guards both the FailureRepairTimer Change calls and the isRepairMode flag.
        /// </summary>
        private object repairTimerStatusLocker = new object();
        #endregion
        #region DUAL lock
        /// <summary>
        /// Serialises creating and deleting the fake-active state file.
        /// </summary>
        private object fakeactiveStateFileLocker = new object();
        #endregion

        #region RecordingServer ClientInfo
        // the RecordingServer reads the previously registered ClientInfo, even after a reboot
        private object rsClientInfoLocker = new object();
        /// <summary>
        /// Runs at the start of every StandbyState call under rsClientInfoLocker. A missing file is
        /// not an error, and delete failures are logged only.
        /// </summary>
        private void DeleteRecordingServerClientInfoFile()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(rsClientInfoLocker, ref locked);

                if (File.Exists(HAEnvironment.RECORDINGSERVER_CLIENTINFO_INI))
                {
                    File.Delete(HAEnvironment.RECORDINGSERVER_CLIENTINFO_INI);
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] DeleteRecordingServerClientInfoFile : Exception - {0}\n {1}", e.Message, e.StackTrace));
            }
            finally
            {
                if (locked)
                    Monitor.Exit(rsClientInfoLocker);
            }
        }
        #endregion

        #region RescoveryServiceCheck
        /// <summary>
        /// Restarts the watchdog: an existing thread is aborted before a new one starts, so these
        /// calls leave at most one running.
        /// </summary>
        public void StartRecoveryServiceCheck()
        {
            if (recoveryServiceCheckThread != null)
            {
                recoveryServiceCheckThread.Abort();
            }
            recoveryServiceCheckThread = new Thread(new ThreadStart(RecoveryServiceLifeCheckThread));
            recoveryServiceCheckThread.Start();
        }

        /// <summary>
        /// Called from Stop. It clears the field so that a later StartRecoveryServiceCheck starts
        /// fresh.
        /// </summary>
        public void DisposeRecoveryServiceCheck()
        {
            if (recoveryServiceCheckThread != null)
            {
                recoveryServiceCheckThread.Abort();
                recoveryServiceCheckThread = null;
            }
        }

        /// <summary>
        /// Every 5 s, starts the recovery service if it is neither running nor starting. The loop
        /// ends only by Thread.Abort. The null check always passes, and an exception from the
        /// lookup or Start is logged and the check goes on.
        /// </summary>
        public void RecoveryServiceLifeCheckThread()
        {
            while (true)
            {
                Thread.Sleep(5000);
                try
                {
                    // ServiceController here is the HostServiceControl class named in the using
                    // alias, not the System.ServiceProcess one, although its Status is compared
                    // with ServiceControllerStatus values.
                    ServiceController sc = new ServiceController(HAEnvironment.HA_RECOVERY_SERVICE_NAME);
                    if (sc != null)
                    {
                        if (sc.Status != ServiceControllerStatus.Running && sc.Status != ServiceControllerStatus.StartPending)
                        {
                            sc.Start(); // restart the service if it is not running
                        }
                        sc.Dispose();
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[ClientServiceController] RecoveryServiceLifeCheckThread : Exception - {0}", e.Message));
                }
            }
        }
        #endregion

        #region Public Methods - Controller
        /// <summary>
        /// multimedia timer callback
        /// </summary>
        /// <param name="id"></param>
        /// <param name="msg"></param>
        /// <param name="user"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        public void WakeUp_MultimediaTimer(int id, int msg, int user, int param1, int param2)
        {
            // heart-beat is sent
            // -. active: when state is ACTIVE_REGISTERED
            // -. standby: when state is STANDBY_REGISTERED or FAKEACTIVE_REGISTERED
            // -. else: no heart-beat

            if (clientStatus == null)
                return;

            // State is read once, so every check in this tick sees the same value even if another
            // thread changes it meanwhile.
            HAClientState state = clientStatus.State;

            if (state != HAClientState.FAKEACTIVE &&
               state != HAClientState.ACTIVE &&
               state != HAClientState.STANDBY)
               return;

            long curTimer = System.DateTime.Now.Ticks;
            // The configured role and the current state together pick the heartbeat. For example,
            // an active-role node in STANDBY or FAKEACTIVE passes the check above but sends
            // nothing.
            if (configuration.IsActive == true)
            {
                if (state == HAClientState.ACTIVE)
                {
                    messageHandler.ActiveHeartBeat(configuration.GetAllTargetAddress(), configuration.GetAllTargetSubnet());
                }
            }
            else
            {
                if (state == HAClientState.STANDBY)
                {
                    messageHandler.StandbyHeartBeat();
                }

                if (state == HAClientState.FAKEACTIVE)
                {
                    messageHandler.FakeActiveHeartBeat(configuration.GetAllTargetAddress(), configuration.GetAllTargetSubnet());
                }
            }
            // timeSendHB is updated even on ticks where no heartbeat was sent.
            timeSendHB = curTimer;
        }

        /// <summary>
        /// Treats the existence of the login status file as a logged-on session. This gates target
        /// IP removal in DisableState, FailureRepair and the constructor.
        /// </summary>
        public bool CheckLogon()
        {
            if (File.Exists(HAEnvironment.LOGIN_STATUS_FILE_PATH))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Public Constructors
        /// <summary>
        /// default constructor
        /// </summary>
        /// <remarks></remarks>
        public ClientServiceController()
        {
            // The recovery-service watchdog starts only on machines that have the recording server
            // folder.
            DirectoryInfo recordingServerFolder = new DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);
            if (recordingServerFolder.Exists == true)
                StartRecoveryServiceCheck();

            // wait up to 15 seconds for the client UI process
            Process[] allproc = Process.GetProcessesByName("HAClientUi");
            // Polls once a second for the UI process. The count passes 15 on the sixteenth poll,
            // so startup waits at most about 16 s, plus 3 s more whenever any wait happened. Found
            // on the second poll, for example, the total delay is about 2 s plus 3 s.
            int currentLoopCount = 0;
            while (allproc.Length == 0)
            {
                Thread.Sleep(1000);
                allproc = Process.GetProcessesByName("HAClientUi");
                currentLoopCount++;
                if (currentLoopCount == 1)
                {
                    log.Info("[ClientServiceController] -------------------------------------------------------------------------------------------------");
                    log.Info("[ClientServiceController] ClientServiceController : Wait for running Client UI...");
                    log.Info("[ClientServiceController] -------------------------------------------------------------------------------------------------");
                }
                if (currentLoopCount > 15)
                {
                    break;
                }
            }
            if (currentLoopCount > 0)
            {
                System.Threading.Thread.Sleep(3000);
            }

            log.Info("[ClientServiceController] -------------------------------------------------------------------------------------------------");
            log.Info("[ClientServiceController] ClientServiceController : HA Client Start");
            log.Info("[ClientServiceController] -------------------------------------------------------------------------------------------------");

            try
            {
                // The configuration is loaded without validation. The result only gates the
                // leftover-IP cleanup below, and a failed load still goes on to build all
                // handlers.
                configuration = ClientConfigurations.GetInstance();

                ERROR_CODE errorCode = configuration.LoadConfiguration(false);

                // register event handler
                configuration.OnFileChanged += new ConfigFileChangedEventHandler(OnConfigFileChanged);

                errorQueue = new Queue<ErrorInfo>();
                
                // The error timer starts before any handler exists, so its first ticks see an
                // empty queue; errors queued later are handled one per 300 ms.
                ErrorHandleTimer = new System.Threading.Timer(ErrorHandler);
                ErrorHandleTimer.Change(0, 300);

                fileInterface = new FileInterface(
                HA_SERVICE_TYPE.CLIENT,
                new OnFileMessage(OnReceiveFileRequest));
                
                // The pipe handler must exist before any UI notice: InitFailureRepairTimer below
                // already sends a progress message through it, as do ChangeState and
                // OnServiceProgressChanged.
                pipeHandler = new PipeHandler(this);
                serviceHandler = new TargetServiceHandler(this);
                timer = new System.Threading.Timer(WakeUp);

                lpWakeupTimer = new TimeProc(WakeUp_MultimediaTimer);

                InitMessageHandler();
                fileHandler = new FileHandler(this);
                networkStatusMonitor = new NetworkStatusMonitor();

                InitFailureRepairTimer();
                fileInterface.Start();

                // Any start timeout below 20, zero and negatives included, is replaced by
                // HAEnvironment.HA_START_TIMEOUT and saved. A configured 10, for example, becomes
                // the default.
                if (configuration.HAStartTimeout <= 0 || configuration.HAStartTimeout < 20)
                {
                    configuration.HAStartTimeout = HAEnvironment.HA_START_TIMEOUT;
                    UpdateConfigFile(false);
                }
                
                // Runs only with a successfully loaded configuration and a logged-on session. The
                // address is removed from the NIC only and stays in the configuration.
                if (errorCode == ERROR_CODE.ERROR_0000 && CheckLogon())
                {
                    // remove the target IP left from a previous run
                    if (string.IsNullOrEmpty(configuration.GetAllTargetAddress()) == false)
                    {
                        NetworkConfigurator.NETWORKCONFIGURATOR_ERROR error = NetworkConfigurator.RemoveIP(configuration.GetAllTargetNetworCard(), configuration.GetAllTargetAddress());
                        if (error == NetworkConfigurator.NETWORKCONFIGURATOR_ERROR.ERROR_NO)
                        {
                            OnServiceProgressChanged("TARGET_IP|Removed||");
                            log.Debug(string.Format("[ClientSerivceController] ClientServiceController : Target IP({0}) Remove Success", configuration.GetAllTargetAddress()));
                        }
                        else
                        {
                            OnServiceProgressChanged("TARGET_IP|Remove|failed|" + error.ToString());
                            log.Error(string.Format("[ClientSerivceController] ClientServiceController : Error RemoveIP - {0}", error));
                        }
                    }
                    else
                    {
                        OnServiceProgressChanged("TARGET_IP|Removed|already|");
                        log.Debug(string.Format("[ClientSerivceController] ClientServiceController : Target IP Already Removed(Can not find it from config file)"));
                    }
                }
                else
                {
                    log.Error(string.Format("[ClientSerivceController] GetInitialClientState : Config File Load Error - {0}", errorCode));
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] ClientServiceController : Exception - {0}\n{1}", e.Message, e.StackTrace));
                // On any setup exception construction ends here, with no initial registration and
                // no NIC monitoring, and later handler fields may still be null.
                return;
            }
            
            // The registration marker and IsHAEnable decide the start. A node that had completed
            // registration registers again with a timed server probe, and every other node is
            // disabled, which also deletes the marker.
            switch (GetInitialClientState())
            {
                case HAClientState.ACTIVE:
                    {
                        log.Debug("[ClientServiceController] ClientServiceController : CheckFinalRegistrationState() -> ACTIVE");
                        RequestRegistration(false, true, true);
                        break;
                    }
                case HAClientState.STANDBY:
                    {
                        log.Debug("[ClientServiceController] ClientServiceController : CheckFinalRegistrationState() -> STANDBY");
                        RequestRegistration(false, true, true);
                        break;
                    }
                case HAClientState.DISABLE:
                    {
                        log.Debug("[ClientServiceController] ClientServiceController : CheckFinalRegistrationState() -> DISABLE");
                        DisableState(HAClientDisableMode.DISABLE, true);
                        break;
                    }
                default:
                    {
                        log.Debug("[ClientServiceController] ClientServiceController : incorrect CheckFinalRegistrationState() return value");
                        DisableState(HAClientDisableMode.DISABLE, true);
                        break;
                    }
            }

            // NIC monitoring starts only when both the target NIC list and the client NIC are
            // configured. They are joined with HAEnvironment.DELIMITER into one key list, and a
            // start failure is queued as a monitoring error.
            if (string.IsNullOrEmpty(configuration.GetAllTargetNetworCard()) == false &&
                string.IsNullOrEmpty(configuration.ClientNetworkCard) == false)
            {
                try
                {
                    networkStatusMonitor.StartNICMonitorThread(configuration.GetAllTargetNetworCard() + HAEnvironment.DELIMITER + configuration.ClientNetworkCard);
                    networkStatusMonitor.OnNICStatusChange += new OnNICStatusChangeEventHandler(OnNICStatusChange);
                    log.Debug("[ClientServiceController] ClientServiceController : Start NICMonitorThread");
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[ClientServiceController] ClientServiceController : StartNICMonitorThread Failed, Exception Message - {0}", e.Message));
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.CLIENT_SERVICE_FAIL_CONFIG_CHANGED_MONITORING_THREAD, ErrorMessageType.STRING, e.Message));
                }
            }
        }
        #endregion

        #region Public Methods - Functions
        /// <summary>
        /// (re)creates the message handler
        /// </summary>
        /// <remarks></remarks>
        public void InitMessageHandler()
        {
            // An existing handler is stopped before it is replaced. The new one sends server
            // messages to OnReceiveRedisMessage and its errors to OnErrorStatus, which only queues
            // them.
            if (messageHandler != null)
            {
                messageHandler.Stop();
                messageHandler = null;
            }
            messageHandler = new RedisMessageHandler(new OnReceiveMessage(OnReceiveRedisMessage), new ErrorCallback(OnErrorStatus));
        }

        #region Failure Repair Timer
        /// <summary>
        /// Disposes any earlier repair timer and creates a new one bound to FailureRepair. The
        /// single-argument Timer constructor leaves it idle until FailureRepairTimerStart gives it
        /// a due time. IsRepairModeRunning is not touched here, so callers follow with
        /// FailureRepairTimerStop.
        /// </summary>
        public void InitFailureRepairTimer()
        {
            if (FailureRepairTimer != null)
            {
                FailureRepairTimer.Dispose();
                FailureRepairTimer = null;
            }

            FailureRepairTimer = new Timer(FailureRepair);

            OnServiceProgressChanged("Repair Timer|Init||");
        }

        /// <summary>
        /// failure repairTimer Start
        /// </summary>
        /// <remarks></remarks>
        void FailureRepairTimerStart()
        {
            bool locked = false;

            try
            {
                Monitor.Enter(repairTimerStatusLocker, ref locked);

                // Due time 0 runs FailureRepair at once on a pool thread, then every
                // FAILURE_REPAIR_PERIOD milliseconds.
                FailureRepairTimer.Change(0, HAEnvironment.FAILURE_REPAIR_PERIOD);
            }
            finally
            { 
                if (locked)
                    Monitor.Exit(repairTimerStatusLocker); 
            }
            // The flag is set after the lock is released; the property takes the same lock again
            // on its own.
            IsRepairModeRunning = true;

            OnServiceProgressChanged("Repair Timer|Started||");
        }
        /// <summary>
        /// failure repairTimer Stop
        /// </summary>
        /// <remarks></remarks>
        void FailureRepairTimerStop()
        {
            bool locked = false;

            try
            {
                Monitor.Enter(repairTimerStatusLocker, ref locked);

                // Passing -1 as both due time and period disables the timer. A FailureRepair call
                // that is already running is not interrupted.
                FailureRepairTimer.Change(-1, -1);
            }
            finally
            { 
                if (locked)
                    Monitor.Exit(repairTimerStatusLocker); 
            }
            IsRepairModeRunning = false;

            OnServiceProgressChanged("Repair Timer|Stopped||");
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// Config-file watcher callback. In NULL or DISABLE it only reloads without validation.
        /// Otherwise a deleted or renamed file, or a reload that fails validation, forces a
        /// failure-mode disable. A valid reload restarts NIC monitoring with the possibly changed
        /// NIC names and attaches OnNICStatusChange again.
        /// </summary>
        private void OnConfigFileChanged(WatcherChangeTypes chageType)
        {
            log.Debug(string.Format("[ClientServiceController] OnConfigFileChanged : ConfigFile Changed State[{0}] ChangeType[{1}]", clientStatus.State, chageType));

            if (clientStatus.State == HAClientState.NULL || clientStatus.State == HAClientState.DISABLE)
            {
                configuration.LoadConfiguration(false);
                return;
            }

            if (chageType == WatcherChangeTypes.Deleted || chageType == WatcherChangeTypes.Renamed)
            {
                log.Error(string.Format("[ClientServiceController] OnConfigFileChanged : Config File Invalied, Change State - {0} -> Disable", clientStatus.State));
                DisableState(HAClientDisableMode.FAILURE, true);
                return;
            }

            if (configuration.LoadConfiguration(true) != ERROR_CODE.ERROR_0000)
            {
                log.Error(string.Format("[ClientServiceController] OnConfigFileChanged : Config File Invalied, Change State - {0} -> Disable", clientStatus.State));
                DisableState(HAClientDisableMode.FAILURE, true);
                return;
            }

            // restart NIC monitoring
            try
            {
                string nicKeyList = configuration.GetAllTargetNetworCard() + HAEnvironment.DELIMITER + configuration.ClientNetworkCard;
                networkStatusMonitor.StopNICMonitorThread();
                networkStatusMonitor.StartNICMonitorThread(nicKeyList);
                networkStatusMonitor.OnNICStatusChange += new OnNICStatusChangeEventHandler(OnNICStatusChange);
                log.Debug("[ClientServiceController] ConfigFileMonitor : Restart NICMonitorThread");
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] OnConfigFileChanged : RestartNICMonitorThread Failed, Exception Message - {0}", e.Message));
            }
        }

        /// <summary>
        /// updates the configuration file and notifies the UI
        /// </summary>
        /// <param name="validation"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private ERROR_CODE UpdateConfigFile(bool validation, ClientConfigurations config)
        {
            // Copies the given settings into the shared configuration and saves them. The UI is
            // told the configuration changed whether or not the save succeeded, and the save
            // result is returned.
            configuration.SetConfigData(config);
            ERROR_CODE errCode = configuration.UpdateConfiguration(validation);
            pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_CONFIG_UPDATED);
            return errCode;
        }
        /// <summary>
        /// Saves the current configuration as it stands, with or without validation, and notifies
        /// the UI the same way.
        /// </summary>
        private ERROR_CODE UpdateConfigFile(bool validation)
        {
            ERROR_CODE errCode = configuration.UpdateConfiguration(validation);
            pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_CONFIG_UPDATED);
            return errCode;
        }

        /// <summary>
        /// heart-beat timer callback
        /// </summary>
        /// <param name="obj"></param>
        /// <remarks></remarks>
        private void WakeUp(Object obj)
        {
            // Follows the same role and state rules as WakeUp_MultimediaTimer, and also logs the
            // ticks since the previous heartbeat.
            HAClientState state = clientStatus.State;
            if (state != HAClientState.FAKEACTIVE &&
                state != HAClientState.ACTIVE &&
               state != HAClientState.STANDBY)
                return;
            
            long curTimer = System.DateTime.Now.Ticks;
            if (configuration.IsActive == true)
            {
                if (state == HAClientState.ACTIVE)
                {
                    messageHandler.ActiveHeartBeat(configuration.GetAllTargetAddress(), configuration.GetAllTargetSubnet());
                    log.Debug(string.Format("[ClientServiceController] WakeUp : HeartBeat [ACTIVE] - {0} {1}", curTimer - timeSendHB, state));
                }
            }
            else
            {
                if (state == HAClientState.STANDBY)
                {
                    messageHandler.StandbyHeartBeat();
                }
                if (state == HAClientState.FAKEACTIVE)
                {
                    messageHandler.FakeActiveHeartBeat(configuration.GetAllTargetAddress(), configuration.GetAllTargetSubnet());
                }
                log.Debug(string.Format("[ClientServiceController] WakeUp : HeartBeat [STANDBY] - {0} {1}", curTimer - timeSendHB, state));
            }
            timeSendHB = curTimer;
        }

        /// <summary>
        /// Creates the empty registration-complete marker in HA_HOME_PATH, but only in ACTIVE or
        /// STANDBY. An existing marker is left alone and still counts as success, and
        /// GetInitialClientState reads the file on the next start. File errors are not caught here.
        /// </summary>
        private bool CompleteLogin()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(lockRegisteredFileAccess, ref locked);

                if (clientStatus.State == HAClientState.ACTIVE || clientStatus.State == HAClientState.STANDBY)
                {
                    string folder = HAEnvironment.HA_HOME_PATH;
                    string path = HAEnvironment.CLIENT_COMPLETE_REGISTRATION_FILENAME;
                    string confile = Path.Combine(folder, path);

                    if (!File.Exists(confile))
                    {
                        // The using block disposes the new stream at once, leaving an empty file.
                        using (FileStream fs = File.Create(confile))
                        {
                        }
                        log.Debug(string.Format("[ClientServiceController] CompleteLogin : Complete Making file[{0}]", confile));
                    }
                    else
                    {
                        log.Debug(string.Format("[ClientServiceController] CompleteLogin : already exist file[{0}]", confile));
                    }
                    return true;
                }
                else
                {
                    log.Debug(string.Format("[ClientServiceController] CompleteLogin : Incorrect Augument - {0}", clientStatus.State));
                    return false;
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockRegisteredFileAccess);
            }
        }

        /// <summary>
        /// decides the initial client state
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private HAClientState GetInitialClientState()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(lockRegisteredFileAccess, ref locked);

                // With the marker present and HA enabled, the configured role decides between
                // ACTIVE and STANDBY. Any other combination, such as HA enabled but no marker,
                // gives DISABLE.
                if (File.Exists(Path.Combine(HAEnvironment.HA_HOME_PATH, HAEnvironment.CLIENT_COMPLETE_REGISTRATION_FILENAME)))
                {
                    if (configuration.IsHAEnable == true)
                    {
                        if (configuration.IsActive == true)
                        {
                            log.Debug("[ClientServiceController] GetInitialClientState : decided initial State - ACTIVE_REGISTERED");
                            return HAClientState.ACTIVE;
                        }
                        else
                        {
                            log.Debug("[ClientServiceController] GetInitialClientState : decided initial State - STANDBY_REGISTERED");
                            return HAClientState.STANDBY;
                        }
                    }
                    else
                    {
                        log.Debug("[ClientServiceController] GetInitialClientState : decided initial State - DISABLE");
                        return HAClientState.DISABLE;
                    }
                }
                else
                {
                    log.Debug("[ClientServiceController] GetInitialClientState : decided initial State - DISABLE");
                    return HAClientState.DISABLE;
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockRegisteredFileAccess);
            }
        }

        /// <summary>
        /// Deletes the registration marker only when State is DISABLE, which is why DisableState
        /// calls it after its final ChangeState. A missing file still returns true. An IOException
        /// is logged, while other exceptions from File.Delete reach the caller.
        /// </summary>
        private bool CompleteLogout()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(lockRegisteredFileAccess, ref locked);

                if (clientStatus.State == HAClientState.DISABLE)
                {
                    string folder = HAEnvironment.HA_HOME_PATH;
                    string path = HAEnvironment.CLIENT_COMPLETE_REGISTRATION_FILENAME;
                    string confile = Path.Combine(folder, path);
                    if (File.Exists(confile))
                    {
                        try
                        {
                            File.Delete(confile);
                            log.Debug(string.Format("[ClientServiceController] CompleteLogout : Complete Deleting file[{0}]", confile));
                        }
                        catch (IOException e)
                        {
                            log.Error(string.Format("[ClientServiceController] CompleteLogout : Filed Deleting.. Occur Execption - {0}", e.Message));
                        }
                    }
                    else
                    {
                        log.Debug(string.Format("[ClientServiceController] CompleteLogout : already not exist file[{0}]", confile));
                    }
                    return true;
                }
                else
                {
                    log.Debug(string.Format("[ClientServiceController] CompleteLogout : incorrect arguments - {0}", clientStatus.State));
                    return false;
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockRegisteredFileAccess);
            }
        }

        /// <summary>
        /// NIC monitor callback. Down and Unknown queue their NIC error, which ErrorHandler turns
        /// into a failure disable with repair. Up is only logged, and recovery then comes from the
        /// repair timer's own NIC check. An exception is queued as a monitoring error.
        /// </summary>
        private void OnNICStatusChange(NetworkConfigurator.NIC_STATUS nicStatus)
        {
            try
            {
                OnServiceProgressChanged("NIC|Status:|" + nicStatus.ToString() + "|");

                HAClientState currentState = clientStatus.State;

                if (nicStatus == NetworkConfigurator.NIC_STATUS.Down)
                {
                    log.Debug("[ClientSerivceController] OnNICStatusChange : NIC Status - Down");
                    log.Debug("[ClientSerivceController] OnNICStatusChange : NotifyServiceStatus to UI - Network Error");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS));
                }
                else if (nicStatus == NetworkConfigurator.NIC_STATUS.Unknown)
                {
                    log.Debug("[ClientSerivceController] OnNICStatusChange : NIC Status - Invalid");
                    log.Debug("[ClientSerivceController] OnNICStatusChange : NotifyServiceStatus to UI - Network Error");
                    OnErrorStatus(new ErrorInfo(ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS));
                }
                else if (nicStatus == NetworkConfigurator.NIC_STATUS.Up)
                {
                    log.Debug("[ClientSerivceController] OnNICStatusChange : NIC Status - Up");
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientSerivceController] OnNICStatusChange : Exception - {0}", e.Message));
                OnErrorStatus(new ErrorInfo(ERROR_CODE.CLIENT_SERVICE_FAIL_CONFIG_CHANGED_MONITORING_THREAD, ErrorMessageType.STRING, e.Message));
            }
        }
        #endregion
        #region IPipeListener Member
        /// <summary>
        /// Response function for PIPE messages
        /// </summary>
        /// <remarks></remarks>
        public void OnRegistrationRequest()
        {
            log.Debug(" OnRegistrationRequest Start ");

            // A registration from the UI probes the server without a timeout (-1) before sending
            // the request.
            RequestRegistration(true, true, false);
            
            log.Debug(" OnRegistrationRequest End ");
        }
        /// <summary>
        /// Response function for PIPE messages
        /// </summary>
        /// <remarks></remarks>
        public void OnUnregistrationRequest()
        {
            log.Debug(" OnUnregistrationRequest Start ");

            // When HA is already disabled or any error is stored, the server is not contacted and
            // the node is disabled locally. Otherwise RequestUnregisteration either sends the
            // request or disables locally itself.
            if (clientStatus.State == HAClientState.DISABLE ||
                (clientStatus.ErrInfo != null &&
                clientStatus.ErrInfo.errorType != ERROR_CODE.ERROR_0000))
            {
                DisableState(HAClientDisableMode.DISABLE, true);
            }
            else
            {
                RequestUnregisteration();
            }

            log.Debug(" OnUnregistrationRequest End ");
        }

        /// <summary>
        ///  Response function for PIPE messages
        /// </summary>
        /// <remarks></remarks>
        public void OnStatusReportRequest()
        {
            log.Debug(" OnStatusReportRequest Start ");

            // Sends the shared status object as it stands, including any stored error.
            pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, clientStatus);

            log.Debug(" OnStatusReportRequest End ");
        }

        public void OnHADisableRequest()
        {
            log.Debug(" OnHADisableRequest Start ");

            // Disables at once without telling the server.
            DisableState(HAClientDisableMode.DISABLE, true);

            log.Debug(" OnDisableStateRequest End ");
        }
        #endregion

        #region IFileListener Member
        // process web admin request
        private void OnReceiveFileRequest(RequestFileInfo requestFileInfo)
        {
            // The request data is cast to RequestToClient and ProcessRequest is upper-cased, so
            // "enable" and "ENABLE" are handled alike. Each recognised or unrecognised request
            // ends with one Response carrying an ERROR_CODE; an exception skips it.
            FileMessage.RequestToClient message = (FileMessage.RequestToClient)requestFileInfo.Data;

            string processRequest = message.ProcessRequest.ToUpper();
            string fileName = requestFileInfo.FileName;

            ERROR_CODE response = ERROR_CODE.ERROR_0000;

            try
            {
                if (processRequest == "ENABLE")
                {
                    // An already registered node only records IsHAEnable = true and saves it; the
                    // settings sent with the request are not applied.
                    if (clientStatus.State == HAClientState.ACTIVE ||
                        clientStatus.State == HAClientState.STANDBY)
                    {
                        log.Debug("[ClientServiceController] OnReceiveFileRequest : Already Enabled");
                        response = ERROR_CODE.ERROR_0000;

                        configuration.IsHAEnable = true;
                        UpdateConfigFile(false);
                    }
                    else
                    {
                        // re-request registeration
                        message.ClientConfig.IsHAEnable = true;
                        // Otherwise the sent settings replace the configuration with HA forced on
                        // and are saved with validation, whose result is not checked. Registration
                        // then probes the server without a timeout.
                        configuration.SetConfigData(message.ClientConfig);
                        UpdateConfigFile(true);

                        log.Debug("[ClientServiceController] OnReceiveFileRequest : Request Registeration..");
                        response = RequestRegistration(true, true, false);

                        if (response == ERROR_CODE.ERROR_0000)
                        {
                            log.Debug("[ClientServiceController] OnReceiveFileRequest : Request Registeration - Wait Response ");
                            // The wait in seconds is the larger of HA_START_TIMEOUT and the
                            // configured HAStartTimeout.
                            int waitTime = HAEnvironment.HA_START_TIMEOUT;
                            if (configuration.HAStartTimeout < HAEnvironment.HA_START_TIMEOUT)
                            {
                                waitTime = HAEnvironment.HA_START_TIMEOUT;
                            }
                            else
                            {
                                waitTime = configuration.HAStartTimeout;
                            }
                            int timeCount = 0;
                            // Polls once a second until the state is ACTIVE or STANDBY, a non-zero
                            // error is stored, or the count passes waitTime. An error already
                            // stored before the request ends the wait at the first check. With
                            // waitTime 60, for example, at most 61 one-second sleeps happen.
                            while (clientStatus.ErrInfo == null ||
                                (clientStatus.ErrInfo.errorType == ERROR_CODE.ERROR_0000 &&
                                (clientStatus.State != HAClientState.ACTIVE || clientStatus.State != HAClientState.STANDBY)))
                            {
                                if ((clientStatus.ErrInfo != null && clientStatus.ErrInfo.errorType != ERROR_CODE.ERROR_0000) ||
                                    (clientStatus.State == HAClientState.ACTIVE || clientStatus.State == HAClientState.STANDBY))
                                {
                                    break;
                                }
                                timeCount++;
                                log.Debug(string.Format("[ClientServiceController] OnReceiveFileRequest : Wait Active or Standby State({0})", timeCount));

                                System.Threading.Thread.Sleep(1000); // wait until the client state is active_registered or standby_registered
                                if (timeCount > waitTime)
                                {
                                    log.Error("[RedisMessageHandler] OnReceiveFileRequest :  timeout Active or Standby State");
                                    break;
                                }
                            }

                            // ACTIVE or STANDBY gives success. Otherwise the stored error is
                            // returned, or CONFIRM_FAILED_FILE_NOT_COMPLETE when the wait timed
                            // out with no error.
                            if (clientStatus.State == HAClientState.ACTIVE || clientStatus.State == HAClientState.STANDBY)
                            {
                                log.Debug("[ClientServiceController] OnReceiveFileRequest : Request Registeration - Success ");
                                response = ERROR_CODE.ERROR_0000;
                            }
                            else
                            {
                                if (clientStatus.ErrInfo != null && clientStatus.ErrInfo.errorType != ERROR_CODE.ERROR_0000)
                                {
                                    response = clientStatus.ErrInfo.errorType;
                                }
                                else
                                {
                                    response = ERROR_CODE.CONFIRM_FAILED_FILE_NOT_COMPLETE;
                                }
                                log.Debug(string.Format("[ClientServiceController] OnReceiveFileRequest : Request Registeration - Failed({0}) ", LangManager.TransLanguage((int)response)));
                            }
                        }
                    }
                }
                else if (processRequest == "DISABLE")
                {
                    // An already disabled node only records IsHAEnable = false and saves it.
                    if (clientStatus.State == HAClientState.DISABLE)
                    {
                        log.Debug("[ClientServiceController] OnReceiveFileRequest : Already Disabled");
                        response = ERROR_CODE.ERROR_0000;

                        configuration.IsHAEnable = false;
                        UpdateConfigFile(false);
                    }
                    else
                    {
                        // Otherwise the sent settings are applied with HA forced off and saved
                        // without validation before unregistering. A false return from
                        // RequestUnregisteration runs a local disable here as well, and the reply
                        // is success either way.
                        message.ClientConfig.IsHAEnable = false;
                        configuration.SetConfigData(message.ClientConfig);
                        UpdateConfigFile(false);

                        if (RequestUnregisteration() == false)
                        {
                            DisableState(HAClientDisableMode.DISABLE, true);
                        }

                        log.Debug("[ClientServiceController] OnReceiveFileRequest : Disabled");
                        response = ERROR_CODE.ERROR_0000;
                    }
                }
                else if (processRequest == "SAVE")
                {
                    // SAVE applies the settings and returns the save result without changing any
                    // state.
                    configuration.SetConfigData(message.ClientConfig);
                    response = UpdateConfigFile(false, message.ClientConfig);

                    log.Debug(string.Format("[ClientServiceController] OnReceiveFileRequest : Config Update Result - {0}", LangManager.TransLanguage((int)response)));
                }
                else
                {
                    log.Debug(string.Format("[ClientServiceController] OnReceiveFileRequest : Invalid Request[{0}] - {1}", processRequest, LangManager.TransLanguage((int)ERROR_CODE.CLIENT_SERVICE_RESPONSECODE_INVALID_VALUE)));
                    response = ERROR_CODE.CLIENT_SERVICE_RESPONSECODE_INVALID_VALUE;
                }
                fileInterface.Response(fileName, response);
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] OnReceiveFileRequest : exception - e{0}\n{1}", e.Message, e.StackTrace));
            }
        }
        #endregion

        #region IRedisMessageListener Member
        /// <summary>
        /// Server reply callback; the message is cloned before use. An OK reply carries an
        /// ErrorInfo that is queued like any other error and becomes the stored error once
        /// ErrorHandler dequeues it. OK replies are not dispatched further. WAIT, APPROVAL and NO
        /// replies are dispatched by message type, and only APPROVAL can set isApproval to true.
        /// </summary>
        private void OnReceiveRedisMessage(object recvMessage)
        {
            try
            {
                REDIS_MESSAGE message = ((REDIS_MESSAGE)recvMessage).Clone() as REDIS_MESSAGE;
                MESSAGE_RESPONSE resp = message.MessageResponse;
                RESPONSE_TYPE responseType = resp.ResponseType;
                bool isApproval = false;

                if (responseType == RESPONSE_TYPE.OK)
                {
                    OnErrorStatus((ErrorInfo)resp.ResponseMessage);
                }
                else
                {
                    if (responseType == RESPONSE_TYPE.WAIT)
                    {
                        log.Debug(string.Format("[RedisMessageHandler] OnMessage : Server Command Wait.. -> {0}", message.MessageType));
                        // WAIT blocks this callback for 3 s and then dispatches as not approved.
                        // For CLIENT_LOGIN_ACTIVE this means ActiveState sends the registration
                        // request again.
                        System.Threading.Thread.Sleep(3000);
                    }
                    else if (responseType == RESPONSE_TYPE.APPROVAL)
                    {
                        isApproval = (bool)message.MessageResponse.ResponseMessage;
                        log.Debug(string.Format("[RedisMessageHandler] OnMessage : Server Approval -> {0}({1})", message.MessageType, isApproval));
                    }
                    else if (responseType == RESPONSE_TYPE.NO)
                    {
                        // A NO reply is answered through Respond, then dispatched as not approved.
                        messageHandler.Respond(message);
                    }

                    switch (message.MessageType)
                    {
                        case REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE:
                            log.Debug(string.Format("[RedisMessageHandler] OnMessage : Server Approval -> {0}({1})",
                                message.ServiceAddress, message.ServiceSubnet));
                            ActiveState(message.ServiceAddress, message.ServiceSubnet, isApproval);
                            break;
                        case REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY:
                            StandbyState(isApproval);
                            break;
                        // An unapproved CLIENT_LOGOUT only deletes the fake-active file inside
                        // DisableState.
                        case REDIS_MESSAGE_TYPE.CLIENT_LOGOUT:
                            DisableState(HAClientDisableMode.DISABLE, isApproval);
                            break;
                        case REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_ACTIVE:
                            // The change-to-active command is acted on whatever the reply type;
                            // FakeActiveState itself refuses it unless the node is STANDBY.
                            FakeActiveState(message.ServiceAddress, message.ServiceSubnet);
                            break;
                        case REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_STANDBY:
                            // another client is alive : change directly to standby
                            StandbyState(true);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] OnReceiveRedisMessage : exception - e{0}\n{1}", e.Message, e.StackTrace));
            }
        }
        #endregion

        #region Error Handling
        /// <summary>
        /// Drops all pending errors under the queue lock. Stop calls it after the error timer has
        /// been disabled.
        /// </summary>
        private void ClearErrorQueue()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(lockErrorQueue, ref locked);

                if (errorQueue != null)
                {
                    try
                    {
                        errorQueue.Clear();
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("[ClientServiceController] ClearErrorQueue : errorQueue.Clear Exception - {0}", e.Message));
                    }
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockErrorQueue);
            }
        }

        /// <summary>
        /// Entry point for every error: the ErrorInfo is queued unless an error of the same type is
        /// already waiting. A NIC down reported by the NIC monitor and again by a registration
        /// attempt before the next 300 ms tick is queued once. The object itself is queued, and
        /// ErrorHandler may change its errorType.
        /// </summary>
        private void OnErrorStatus(ErrorInfo errorInfo)
        {
            bool locked = false;
            try
            {
                Monitor.Enter(lockErrorQueue, ref locked);

                ErrorInfo[] errinfos = errorQueue.ToArray();
                foreach (ErrorInfo _e in errinfos)
                {
                    if (_e.errorType.Equals(errorInfo.errorType) == true)
                    {
                        log.Debug(string.Format("[ClientSerivceController] OnErrorStatus : Same Error is Exist in Queue / Discard Err[{0}]", errorInfo.errorType));
                        return;
                    }
                }
                errorQueue.Enqueue(errorInfo);
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockErrorQueue);
            }
        }

        /// <summary>
        /// handles the queued errors
        /// </summary>
        /// <param name="obj"></param>
        /// <remarks></remarks>
        private void ErrorHandler(Object obj)
        {
            // Takes at most one error per tick under the queue lock and handles it after releasing
            // the lock, so a slow disable does not block OnErrorStatus.
            ErrorInfo errorInfo = null;
            bool locked = false;
            
            try
            {
                Monitor.Enter(lockErrorQueue, ref locked);

                if (errorQueue != null && errorQueue.Count > 0)
                {
                    try
                    {
                        errorInfo = errorQueue.Dequeue();
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("[ClientServiceController] ErrorHandler : errorQueue.Dequeue Exception - {0}", e.Message));
                        return;
                    }
                }
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockErrorQueue);
            }

            if (errorInfo != null)
            {
                log.Debug(string.Format("[ClientSerivceController] OnErrorStatus : ErrorType before convert. {0}", errorInfo.errorType));
                // A server-down or server-disabled error is reported as HA_SERVER_CONNECT_FAIL
                // when every checked NIC is Up. With a NIC not Up the original server error stays.
                if (errorInfo.errorType == ERROR_CODE.HA_SERVER_DOWN ||
                    errorInfo.errorType == ERROR_CODE.HA_SERVER_DISABLE)
                {
                    // if the network is available, the server connection failed
                    ERROR_CODE network_status = AllNetworkAvailable();
                    if (network_status == ERROR_CODE.ERROR_0000)
                    {
                        // reset error code
                        errorInfo.errorType = ERROR_CODE.HA_SERVER_CONNECT_FAIL;
                    }
                }
                else if (errorInfo.errorType == ERROR_CODE.FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS ||
                    errorInfo.errorType == ERROR_CODE.FAILURE_ADD_IP)
                {
                    // An IP-setting failure with a NIC not Up is reported as that NIC's status.
                    // FAILURE_ADD_IP with the client NIC Down, for example, becomes
                    // CLIENT_SERVICE_NIC_DOWN_STATUS, which does disable the node, while
                    // FAILURE_ADD_IP alone does not.
                    ERROR_CODE network_status = AllNetworkAvailable();
                    if (network_status != ERROR_CODE.ERROR_0000)
                    {
                        // reset error code
                        errorInfo.errorType = network_status;
                    }
                }

                try
                {
                    // While a repair cycle runs, repairable errors are dropped entirely: they are
                    // not stored, not sent to the UI and cause no disable.
                    if (IsRepairModeRunning == true &&
                    IsAutoRepaireCondition(errorInfo.errorType) == true)
                    {
                        log.Debug(string.Format("[ClientSerivceController] OnErrorStatus : Now, Auto repair is running. So, ignore the error(e:{0})",
                            errorInfo.errorType));
                        return;
                    }

                    string latestErrorMessage = errorInfo.GetErrorMessage();
                    // A clone is stored, so the queued object changed above is not shared with the
                    // status.
                    clientStatus.ErrInfo = (ErrorInfo)errorInfo.Clone();
                    pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, clientStatus);
                    log.Debug(string.Format("[ClientSerivceController] OnErrorStatus : SendToUi[SERVICE_NOTIFY_STATUS_UPDATED, {0}]", clientStatus.ErrInfo.errorType));
                    log.Error(string.Format("[ClientSerivceController] OnErrorStatus :{0}", latestErrorMessage));

                    // The listed errors force a failure-mode disable; all others only update the
                    // stored error and the UI. TARGET_SERVICE_RUN_ERROR, TARGET_SERVICE_STOP_ERROR
                    // and CLIENT_SERVICE_NIC_CABLE_DISCONNECTED disable without auto repair,
                    // because IsAutoRepaireCondition leaves them out.
                    switch (errorInfo.errorType)
                    {
                        case ERROR_CODE.CLIENT_FILE_NOT_FOUND:
                        case ERROR_CODE.ERROR_0020:
                        case ERROR_CODE.TARGET_SERVICE_RUN_ERROR:
                        case ERROR_CODE.TARGET_SERVICE_STOP_ERROR:
                        case ERROR_CODE.CLIENT_SERVICE_RESPONSECODE_DUPLICATE_REGISTERED:
                        case ERROR_CODE.HA_SERVER_DOWN:
                        case ERROR_CODE.HA_SERVER_DISABLE:
                        case ERROR_CODE.HA_SERVER_CONNECT_FAIL:
                        case ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS:
                        case ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS:
                        case ERROR_CODE.CLIENT_SERVICE_NIC_CABLE_DISCONNECTED:
                            {
                                DisableState(HAClientDisableMode.FAILURE, true);
                                break;
                            }
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[ClientServiceController] ErrorHandler : error handling Exception - {0}", e.Message));
                }
            }
            
        }

        /// <summary>
        /// checks the status of the client NIC
        /// </summary>
        private ERROR_CODE HANetworkAvailable()
        {
            // Checks only the client NIC list, and the first NIC that is not Up decides the
            // result: Down gives NIC_DOWN, and any other status gives NIC_UNKNOWN. An empty client
            // NIC setting returns ERROR_0000, and lookup exceptions are not caught here.
            ERROR_CODE error = ERROR_CODE.ERROR_0000;
            Dictionary<string, NetworkConfigurator.NIC_STATUS> statuses;
            if (string.IsNullOrEmpty(configuration.ClientNetworkCard) == false)
            {
                NetworkConfigurator.GetNICStatus(configuration.ClientNetworkCard, out statuses);
                foreach (KeyValuePair<string, NetworkConfigurator.NIC_STATUS> pair in statuses)
                {
                    if (pair.Value != NetworkConfigurator.NIC_STATUS.Up)
                    {
                        if (pair.Value == NetworkConfigurator.NIC_STATUS.Down)
                        {
                            error = ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS;
                        }
                        else if (pair.Value == NetworkConfigurator.NIC_STATUS.Unknown)
                        {
                            error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                        }
                        else
                        {
                            error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                        }
                        log.Error(string.Format("[ClientServiceController] HANetworkAvailable : Client NIC Status - {0} / {1}", pair.Key, pair.Value));
                        return error;
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// Same check as HANetworkAvailable, applied to TargetNetworkCard1.
        /// </summary>
        private ERROR_CODE TargetNetworkAvailable()
        {
            ERROR_CODE error = ERROR_CODE.ERROR_0000;
            Dictionary<string, NetworkConfigurator.NIC_STATUS> statuses;
            if (string.IsNullOrEmpty(configuration.TargetNetworkCard1) == false)
            {
                NetworkConfigurator.GetNICStatus(configuration.TargetNetworkCard1, out statuses);
                foreach(KeyValuePair<string,NetworkConfigurator.NIC_STATUS> pair in statuses)
                {
                    if (pair.Value != NetworkConfigurator.NIC_STATUS.Up)
                    {
                        if (pair.Value == NetworkConfigurator.NIC_STATUS.Down)
                        {
                            error = ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS;
                        }
                        else if (pair.Value == NetworkConfigurator.NIC_STATUS.Unknown)
                        {
                            error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                        }
                        else
                        {
                            error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                        }
                        log.Error(string.Format("[ClientServiceController] TargetNetworkAvailable : Client NIC Status - {0} / {1}", pair.Key, pair.Value));
                        return error;
                    }
                }
            }
            return error;
        }

        /// <summary>
        /// Checks the client NIC list first and then TargetNetworkCard1, returning the code of the
        /// first NIC that is not Up. An empty setting skips that side, and an exception on either
        /// side returns CLIENT_SERVICE_NIC_UNKNOWN_STATUS. Used before registration, activation and
        /// repair, and when remapping errors.
        /// </summary>
        private ERROR_CODE AllNetworkAvailable()
        {
            ERROR_CODE error = ERROR_CODE.ERROR_0000;
            Dictionary<string, NetworkConfigurator.NIC_STATUS> clientNICStatuses, targetNICStatuses;
            try
            {
                if (string.IsNullOrEmpty(configuration.ClientNetworkCard) == false)
                {
                    NetworkConfigurator.GetNICStatus(configuration.ClientNetworkCard, out clientNICStatuses);
                    foreach (KeyValuePair<string, NetworkConfigurator.NIC_STATUS> pair in clientNICStatuses)
                    {
                        if (pair.Value != NetworkConfigurator.NIC_STATUS.Up)
                        {
                            if (pair.Value == NetworkConfigurator.NIC_STATUS.Down)
                            {
                                error = ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS;
                            }
                            else if (pair.Value == NetworkConfigurator.NIC_STATUS.Unknown)
                            {
                                error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                            }
                            else
                            {
                                error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                            }
                            log.Error(string.Format("[ClientServiceController] AllNetworkAvailable : Client NIC Status - {0} / {1}", pair.Key, pair.Value));

                            return error;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] AllNetworkAvailable : Client NIC Status Check Exception - {0}", e.Message));

                return ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
            }

            try
            {
                if (string.IsNullOrEmpty(configuration.TargetNetworkCard1) == false)
                {
                    NetworkConfigurator.GetNICStatus(configuration.TargetNetworkCard1, out targetNICStatuses);
                    foreach (KeyValuePair<string, NetworkConfigurator.NIC_STATUS> pair in targetNICStatuses)
                    {
                        if (pair.Value != NetworkConfigurator.NIC_STATUS.Up)
                        {
                            if (pair.Value == NetworkConfigurator.NIC_STATUS.Down)
                            {
                                error = ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS;
                            }
                            else if (pair.Value == NetworkConfigurator.NIC_STATUS.Unknown)
                            {
                                error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                            }
                            else
                            {
                                error = ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
                            }
                            log.Error(string.Format("[ClientServiceController] AllNetworkAvailable : Target NIC Status - {0} / {1}", pair.Key, pair.Value));

                            return error;
                        }
                    }
                }

                return error;
            }
            catch (Exception e)
            {
                log.Error(string.Format("[ClientServiceController] AllNetworkAvailable : Target NIC Status Check Exception - {0}", e.Message));

                return ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS;
            }
        }

        /// <summary>
        /// File handler callback for a changed target-service file. Only an ACTIVE or FAKEACTIVE
        /// node calls UpdateFiles with its target address and the server endpoint, and the UI gets
        /// the worker's path with CONFIG_FILE|Synced or CONFIG_FILE|SyncFailed. Other states ignore
        /// the change.
        /// </summary>
        public void OnTargetServiceConfigurationChanged(FileHandlerWorker worker)
        {
            HAClientState state = clientStatus.State;
            log.Debug(string.Format("[ClientServiceController] OnTargetServiceConfigurationChanged : Start / [STATE = {0}]", state));
            
            if (worker == null)
            {
                log.Error("[ClientServiceController] OnTargetServiceConfigurationChanged : worker handle is null");
                return;
            }

            if (state == HAClientState.ACTIVE || state == HAClientState.FAKEACTIVE)
            {
                try
                {
                    log.Debug(string.Format("[ClientServiceController] OnTargetServiceConfigurationChanged : worker.UpdateFiles( {0}, {1}, {2} )",
                    configuration.GetAllTargetAddress(), configuration.ServerAddress, configuration.ServerPort));
                    if (worker.UpdateFiles(configuration.GetAllTargetAddress(), configuration.ServerAddress, configuration.ServerPort) == true)
                    {
                        OnTargetServiceFileListChanged(worker.filePath + "|CONFIG_FILE|Synced");
                    }
                    else
                    {
                        OnTargetServiceFileListChanged(worker.filePath + "|CONFIG_FILE|SyncFailed");
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[ClientServiceController] OnTargetServiceConfigurationChanged : Exception - {0}", e.Message));
                }
            }
            log.Debug("[ClientServiceController] OnTargetServiceConfigurationChanged : End ");
        }
        #endregion

        #region OnTargetServiceFileListChanged
        /// <summary>
        /// Target Service FileList Changed Handler
        /// </summary>
        /// <param name="fileLst"></param>
        /// <remarks></remarks>
        public void OnTargetServiceFileListChanged(string fileLst)
        {
            // Forwards the '|'-separated file status string unchanged to the UI.
            pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_FILEINFO_UPDATED, fileLst);
        }
        #endregion

        #region OnServiceProgressChanged
        /// <summary>
        /// Progress text for the UI has four '|'-separated fields, as in "Repair Timer|Started||".
        /// Send failures are logged and swallowed, so a broken pipe never aborts a state change.
        /// </summary>
        public void OnServiceProgressChanged(string srvProgress)
        {
            try
            {
                pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_PROGRESS_UPDATED, srvProgress);
            }
            catch(Exception e)
            {
                log.Error(string.Format("[ClientServiceController] OnServiceProgressChanged : exception - e : {0}\n{1}", e.Message, e.StackTrace));
            }
        }
        #endregion

        /// <summary>
        /// stop ha monitoring
        /// </summary>
        public void Stop()
        {
            // Shutdown under lockObj. The NIC handler is detached first so no new NIC errors
            // arrive. Then the message handler, pipe and NIC monitor stop, the heartbeat and both
            // timers halt, pending errors are dropped, and the file interface, configuration and
            // watchdog are released.
            bool locked = false;
            
            try
            {
                Monitor.Enter(lockObj, ref locked);

                // A new delegate for the same method on this instance compares equal, so -=
                // removes the handler attached earlier.
                networkStatusMonitor.OnNICStatusChange -= new OnNICStatusChangeEventHandler(OnNICStatusChange);

                messageHandler.Stop();
                pipeHandler.Stop();
                networkStatusMonitor.StopNICMonitorThread();

                // kill the multimedia timer
                if (heartbeatTimer_ID != 0)
                    timeKillEvent(heartbeatTimer_ID);

                if (FailureRepairTimer != null)
                {
                    // FailureRepairTimerStop also sends a progress message over the pipe stopped
                    // just above; OnServiceProgressChanged swallows any error from that.
                    FailureRepairTimerStop();
                    FailureRepairTimer.Dispose();
                }

                if (ErrorHandleTimer != null)
                {
                    ErrorHandleTimer.Change(-1, -1);
                    ErrorHandleTimer.Dispose();
                }

                // error queue clear
                ClearErrorQueue();

                fileInterface.Dispose();
                configuration.Dispose();
                DisposeRecoveryServiceCheck();
            }
            finally
            {
                if (locked)
                    Monitor.Exit(lockObj);
            }
        }
        #region ChangeState
        /// <summary>
        /// WAITING records the awaited role and tells the UI only when no error is stored, so an
        /// error the UI is showing is not replaced by a waiting status. Any other newState ignores
        /// waitingState and sets State directly.
        /// </summary>
        private void ChangeState(HAClientState newState, HAClientState waitingState)
        {
            if (newState == HAClientState.WAITING)
            {
                clientStatus.SetWaitingState(waitingState);
                if (clientStatus.ErrInfo == null ||
                    clientStatus.ErrInfo.errorType == ERROR_CODE.ERROR_0000)
                {
                    pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, clientStatus);
                }
            }
            else
            {
                ChangeState(newState);
            }
        }

        /// <summary>
        /// Sets State and pushes the whole status to the UI. Exceptions are logged, so a failed
        /// notice does not abort the calling state change.
        /// </summary>
        private void ChangeState(HAClientState newState)
        {
            log.Debug(string.Format(" ChangeState Start newState : {0}", newState));
            try
            {
                clientStatus.State = newState;
                pipeHandler.SendToUi(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, clientStatus);
            }
            catch(Exception e)
            {
                log.Error(string.Format("ChangeState Error : {0}", e));
            }
            log.Debug(string.Format(" ChangeState End newState : {0}", newState));
        }
        #endregion

        /// <summary>
        /// Decides whether the target IP comes off, and the stored error wins. Handler-start,
        /// duplicate-registration and server-connection failures keep the IP, while NIC,
        /// server-down and IP-setting failures remove it. Without a listed error the role decides:
        /// an active-role node keeps it and a standby-role node removes it. An active node with
        /// HA_SERVER_CONNECT_FAIL keeps its address; with CLIENT_SERVICE_NIC_DOWN_STATUS it loses
        /// it.
        /// </summary>
        private bool IsTargetIPRemoveCondition()
        {
            if (clientStatus.ErrInfo != null && clientStatus.ErrInfo.errorType != ERROR_CODE.ERROR_0000)
            {
                switch (clientStatus.ErrInfo.errorType)
                {
                    case ERROR_CODE.ERROR_0020:
                    case ERROR_CODE.CLIENT_SERVICE_RESPONSECODE_DUPLICATE_REGISTERED:
                    case ERROR_CODE.HA_SERVER_CONNECT_FAIL:
                        return false;
                    case ERROR_CODE.FAILURE_SET_NETWORK_CARD_TARGET_ADDRESS:
                    case ERROR_CODE.HA_SERVER_DOWN:
                    case ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS:
                    case ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS:
                    case ERROR_CODE.CLIENT_SERVICE_NIC_CABLE_DISCONNECTED:
                        return true;
                }
            }
            
            if (configuration.IsActive == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Repair decision based on the stored error; no error, or ERROR_0000, means no repair.
        /// </summary>
        private bool IsAutoRepaireCondition()
        {
            if (clientStatus.ErrInfo != null && clientStatus.ErrInfo.errorType != ERROR_CODE.ERROR_0000)
            {
                return IsAutoRepaireCondition(clientStatus.ErrInfo.errorType);
            }
            return false;
        }

        /// <summary>
        /// Errors that allow auto repair: missing client file, handler start failure, duplicate
        /// registration, server down, disabled or unreachable, and NIC down or unknown. Every other
        /// code returns false, cable disconnect included.
        /// </summary>
        private bool IsAutoRepaireCondition(ERROR_CODE errorType)
        {
            switch (errorType)
            {
                case ERROR_CODE.CLIENT_FILE_NOT_FOUND:
                case ERROR_CODE.ERROR_0020:
                case ERROR_CODE.CLIENT_SERVICE_RESPONSECODE_DUPLICATE_REGISTERED:
                case ERROR_CODE.HA_SERVER_DOWN:
                case ERROR_CODE.HA_SERVER_DISABLE:
                case ERROR_CODE.HA_SERVER_CONNECT_FAIL:
                case ERROR_CODE.CLIENT_SERVICE_NIC_DOWN_STATUS:
                case ERROR_CODE.CLIENT_SERVICE_NIC_UNKNOWN_STATUS:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
    }
}
