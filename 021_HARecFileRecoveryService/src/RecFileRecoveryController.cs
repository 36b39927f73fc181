/*
 * Coordinates recording-file recovery for one HA client: it chooses an active or standby
 * RecoveryScheduler from the client configuration, sends progress and errors to the HA client UI
 * through PipeHandler, and takes start and stop commands from the pipe and from Redis. Pipe
 * commands, Redis commands and calls through the public delegate fields all end in Action or
 * ErrorAction. These first run the controller's own handler, looked up in a static table, and then
 * forward the same call to the current scheduler. Start must run after construction: it builds the
 * pipe and Redis handlers before the scheduler starts, because starting the scheduler can read
 * Redis. File watchers and network events reload configuration, swap the scheduler when the
 * active/standby role changes, and stop or restart the Redis consumer. Two string fields remember
 * the last drive-related error, so a repeat of the same error is not sent twice in a row.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceProcess;
using System.Threading;
using System.Reflection;
using HAUtility;
using HAUtility.Configuration;
using PipeLibrary;
using log4net;
using HAUtility.DataDefinition;


namespace HARecFileRecoveryService
{
    /// <summary>
    /// Implements both listener interfaces so it can pass itself to PipeHandler and RedisHandler;
    /// OnPipeMessage and OnRedisMessage are the entry points for commands from outside.
    /// </summary>
    class RecFileRecoveryController : IPipeListener, IRedisListener
    {

        private readonly log4net.ILog LOG = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Singleton
        public static readonly RecFileRecoveryController Inst = new RecFileRecoveryController();

        /// <summary>
        /// The public delegate fields below are bound to this instance's methods in the
        /// constructor, so other code can call the controller without a direct method reference.
        /// They stay null if the constructor returns early.
        /// </summary>
        public delegate void delegate_UpdateUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE type, object data = null, string message = null, bool reTry = true);
        public RecFileRecoveryController.delegate_UpdateUi UPDATE_UI = null;
        public delegate void delegate_Action(RecoveryScheduler.SchedulerAction action, object data = null, string extra = null);
        public RecFileRecoveryController.delegate_Action ACTION = null;
        public delegate void delegate_ErrorAction(RecoveryScheduler.SchedulerError error, object data = null, string extra = null);
        public RecFileRecoveryController.delegate_ErrorAction ERROR_ACTION = null;
        public delegate void delegate_SetStep(RecoveryScheduler.SchedulerStep step);
        public RecFileRecoveryController.delegate_SetStep SET_STEP = null;
        public delegate bool delegate_SendRedisMessage(HAUtility.DataDefinition.RECOVERY_REDIS_MESSAGE message, string extra = null);
        public RecFileRecoveryController.delegate_SendRedisMessage SEND_REDISMESSAGE = null;

        public bool bForceStart = false;
        private PipeHandler pipeHandler = null;
        private RedisHandler redisHandler = null;
        private System.IO.FileSystemWatcher configFileWatcher = null;
        private HAUtility.Configuration.ClientConfigurations configuration = null;
        private System.IO.FileSystemWatcher _recoveryConfigFileWatcher = null;
        private HAUtility.Configuration.RecoveryConfigurationHandler _recoveryConfigHandler = null;
        
        private RecoveryScheduler scheduler = null;

        private System.Threading.Thread redisFailBackCheckThread = null;

        public delegate void dele_Action(object data = null, string extra = null);
        /// <summary>
        /// Lookup tables from action, error and message enums to handlers. They are static but are
        /// filled from instance methods, so they hold delegates bound to whichever instance built
        /// them last. Keys missing from a table make the matching dispatcher drop the call.
        /// </summary>
        private static System.Collections.Generic.Dictionary<RecoveryScheduler.SchedulerAction, RecFileRecoveryController.dele_Action> actionFunc;

        public delegate void dele_ErrorAction(object data = null, string extra = null);
        private static System.Collections.Generic.Dictionary<RecoveryScheduler.SchedulerError, RecFileRecoveryController.dele_ErrorAction> errorActionFunc;

        public delegate void dele_PipeMessage(object data);
        private static System.Collections.Generic.Dictionary<HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE, RecFileRecoveryController.dele_PipeMessage> pipeMessageFunc;

        public delegate void dele_RedisMessage(object data);
        private static System.Collections.Generic.Dictionary<HAUtility.DataDefinition.REDIS_MESSAGE_TYPE, RecFileRecoveryController.dele_RedisMessage> redisMessageFunc;


        /**
         * Creator
         */
        private string prevPIPE_MESSAGE = string.Empty;
        /// <summary>
        /// Together with prevPIPE_MESSAGE, this stores the last repeat-suppressed message: the UI
        /// error string for the pipe and the Redis event type for Redis. An empty value means
        /// nothing is being suppressed, and both are cleared when a pipe start or stop command is
        /// accepted.
        /// </summary>
        private string prevCALDAVIO_MESSAGE = string.Empty;
        /// <summary>
        /// If the recording server folder does not exist, the constructor returns before it builds
        /// the dispatch tables, the delegates, the watchers or the configuration. Start checks the
        /// same folder and then also does nothing, so the scheduler stays null and Action,
        /// ErrorAction and SetStep return at once.
        /// </summary>
        public RecFileRecoveryController()
        {
            System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(HAUtility.HAEnvironment.RECORDINGSERVER_FOLDER);

            if ( Directory.Exists(directoryInfo.FullName) == false )
            {
                return;
            }

            // The tables must exist before any dispatch, because Action, ErrorAction,
            // OnPipeMessage and OnRedisMessage look handlers up in them.
            this.createActionFunctionDictionary();
            this.createErrorActionFunctionDictionary();
            this.createPipeMessageFunctionDictionary();
            this.createRedisMessageFunctionDictionary();

            this.UPDATE_UI = new RecFileRecoveryController.delegate_UpdateUi(this.UpdateHAClientUi);
            this.ACTION = new RecFileRecoveryController.delegate_Action(this.Action);
            this.ERROR_ACTION = new RecFileRecoveryController.delegate_ErrorAction(this.ErrorAction);
            this.SET_STEP = new RecFileRecoveryController.delegate_SetStep(this.SetStep);
            this.SEND_REDISMESSAGE = new RecFileRecoveryController.delegate_SendRedisMessage(this.SendRedisMessageToServer);

            // Watches only the client configuration file in the HA home folder. Each change can
            // switch the scheduler between active and standby through ConfigFileChanged.
            this.configFileWatcher = new System.IO.FileSystemWatcher(HAUtility.HAEnvironment.HA_HOME_PATH, HAUtility.HAEnvironment.CLIENT_CONFIGURATION_FILE_NAME);
            this.configFileWatcher.Changed += new System.IO.FileSystemEventHandler(ConfigFileChanged);
            this.configFileWatcher.EnableRaisingEvents = true;

            this._recoveryConfigFileWatcher = new System.IO.FileSystemWatcher(HAUtility.HAEnvironment.HA_HOME_PATH, HAUtility.HAEnvironment.RECOVERY_CONFIGURATION_FILE_NAME);
            this._recoveryConfigFileWatcher.Changed += new FileSystemEventHandler(this.RecoveryConfigFileChanged);
            this._recoveryConfigFileWatcher.EnableRaisingEvents = true;

            // Network events restart or stop the Redis consumer. They use redisHandler, which
            // Start creates.
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

            // The client configuration is loaded once here. IsActive, ClientAddress and the server
            // fields are read from it later, and ConfigFileChanged replaces it.
            this.configuration = HAUtility.Configuration.ClientConfigurations.GetInstance();
            this.configuration.LoadConfiguration(false);
            _recoveryConfigHandler = RecoveryConfigurationHandler.GetInstance();
            _recoveryConfigHandler.Load(false);
        }

        /// <summary>
        /// When the network goes away, only the Redis consumer is stopped. When it comes back, the
        /// whole Redis handler is started again through Start.
        /// </summary>
        void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            LOG.Debug("[HARecFileRecovery][NetworkChange_NetworkAvailabilityChanged] IsAvailable = " + e.IsAvailable.ToString());

            if (e.IsAvailable == false)
            {
                redisHandler.RedisConsumerStop();
            }
            else
            {
                redisHandler.Start();
            }
        }

        /// <summary>
        /// An address change restarts Redis only when some network is available. Losing all
        /// networks is handled by the availability handler above.
        /// </summary>
        void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable() == true)
            {
                LOG.Debug("[HARecFileRecovery][NetworkChange_NetworkAddressChanged]");
                redisHandler.Start();
            }
        }

        /// <summary>
        /// FileSystemWatcher raises Changed on a thread-pool thread and can raise it more than once
        /// for a single save. The mode comparison makes repeat events do nothing, and events that
        /// arrive before StartScheduler has created a scheduler are ignored.
        /// </summary>
        private void ConfigFileChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            if (this.scheduler == null)
            {
                return;
            }

            LOG.Debug("[HARecFileRecovery][ConfigFileChanged]");

            configuration = HAUtility.Configuration.ClientConfigurations.GetInstance();
            configuration.LoadConfiguration(false);

            // IsActive true asks for an ActiveClientScheduler and false asks for a
            // StandbyClientScheduler. The scheduler is rebuilt only when its current mode differs.
            if (configuration.IsActive == true)
            {
                if (scheduler.GetMode() != HAUtility.DataDefinition.HAClientState.ACTIVE)
                {
                    this.SetSchedulerMode(HAUtility.DataDefinition.HAClientState.ACTIVE);
                }
            }
            else
            {
                if (scheduler.GetMode() != HAUtility.DataDefinition.HAClientState.STANDBY)
                {
                    this.SetSchedulerMode(HAUtility.DataDefinition.HAClientState.STANDBY);
                }
            }
        }

        /// <summary>
        /// This only reloads the recovery configuration singleton. Nothing else in this class is
        /// changed, and changes that arrive before a scheduler exists are ignored.
        /// </summary>
        void RecoveryConfigFileChanged(object sender, FileSystemEventArgs e)
        {
            if (scheduler == null)
            {
                return;
            }

            LOG.Debug("[HARecFileRecovery][RecoveryConfigFileChanged]");

            _recoveryConfigHandler = RecoveryConfigurationHandler.GetInstance();
            _recoveryConfigHandler.Load(false);
        }

        /// <summary>
        /// After Dispose the scheduler field is null. GetStep then reports NONE, and Action,
        /// ErrorAction and SetStep do nothing, until a new scheduler is set.
        /// </summary>
        public void Dispose()
        {
            if (this.redisFailBackCheckThread != null)
            {
                this.redisFailBackCheckThread.Abort();
            }

            if (this.scheduler != null)
            {
                this.scheduler.Dispose();
            }

            this.scheduler = null;
        }

        /// <summary>
        /// The order matters. The pipe handler must exist before any UI update, and the Redis
        /// handler must be started before StartScheduler, because UpdateRedisRecoveryInfo reads and
        /// writes Redis keys through it.
        /// </summary>
        public void Start()
        {
            System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(HAUtility.HAEnvironment.RECORDINGSERVER_FOLDER);

            if (Directory.Exists(directoryInfo.FullName) == false)
            {
                return;
            }

            this.pipeHandler = new PipeHandler(this);

            this.redisHandler = new RedisHandler(this);
            this.redisHandler.Start();
            
            this.StartScheduler();
            LOG.Debug("[HARecFileRecovery][RecFileRecoveryController] Start");
           
        }

        /// <summary>
        /// The mode comes from configuration. For an active client, any recovery request stored in
        /// Redis is queued first. Then RECOVERY_START is dispatched with the stealth extra, so the
        /// start itself sends nothing to the UI (Action_RECOVERY_START is empty) and only the
        /// scheduler acts on it.
        /// </summary>
        private void StartScheduler()
        {
            HAUtility.DataDefinition.HAClientState tobeMode = HAUtility.DataDefinition.HAClientState.ACTIVE;

            if (this.configuration.IsActive == false)
            {
                tobeMode = HAUtility.DataDefinition.HAClientState.STANDBY;
            }

            this.SetSchedulerMode(tobeMode);

            if (this.configuration.IsActive == true)
            {
                UpdateRedisRecoveryInfo();
            }
            this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_START, null, RecoveryScheduler.DEF_EXTRA_STEALTH);
            LOG.Debug("[HARecFileRecovery][StartScheduler] SchedulerMode : " + tobeMode.ToString());
        }

        /// <summary>
        /// When a scheduler of the other mode is running, three steps happen in order: the old run
        /// is reported as stopped with the stealth extra (sent only if its step is past IDLE), the
        /// old scheduler is disposed, and a new one of the requested type is created. If the
        /// requested mode already matches, the existing scheduler is kept. Action_RECOVERY_DOSTOP
        /// is called directly, so the old scheduler never receives the stop action; it is disposed
        /// instead.
        /// </summary>
        private void SetSchedulerMode(HAUtility.DataDefinition.HAClientState state)
        {
            if (HAUtility.DataDefinition.HAClientState.ACTIVE == state)
            {

                if (this.scheduler != null)
                {
                    if (HAUtility.DataDefinition.HAClientState.ACTIVE != this.scheduler.GetMode())
                    {
                        this.Action_RECOVERY_DOSTOP(null, RecoveryScheduler.DEF_EXTRA_STEALTH);
                        this.scheduler.Dispose();
                        this.scheduler = null;
                        this.scheduler = new ActiveClientScheduler();
                    }
                }
                else
                {
                    this.scheduler = new ActiveClientScheduler();
                }
            }
            else if (HAUtility.DataDefinition.HAClientState.STANDBY == state)
            {
                
                if (this.scheduler != null)
                {
                    if (HAUtility.DataDefinition.HAClientState.STANDBY != this.scheduler.GetMode())
                    {
                        this.Action_RECOVERY_DOSTOP(null, RecoveryScheduler.DEF_EXTRA_STEALTH);
                        this.scheduler.Dispose();
                        this.scheduler = null;
                        this.scheduler = new StandbyClientScheduler();
                    }
                }
                else
                {
                    this.scheduler = new StandbyClientScheduler();
                }
            }
            else
            {
                // A state that is neither ACTIVE nor STANDBY disposes the scheduler and leaves
                // none, so later dispatches become no-ops.
                this.scheduler.Dispose();
                this.scheduler = null;
            }
        }


        /// <summary>
        /// NONE stands for "no scheduler", and callers also read it as "recovery not running". The
        /// start and stop guards below depend on it.
        /// </summary>
        public RecoveryScheduler.SchedulerStep GetStep()
        {
            if (this.scheduler == null)
            {
                return RecoveryScheduler.SchedulerStep.NONE;
            }

            return this.scheduler.GetStep();
        }
        /// <summary>
        /// Forwards only the step. The scheduler receives null data and extra.
        /// </summary>
        public void SetStep(RecoveryScheduler.SchedulerStep step)
        {
            if (this.scheduler == null)
            {
                return;
            }

            this.scheduler.SetStep(step, null, null);
        }
        /// <summary>
        /// The controller's handler runs before the scheduler sees the action, so UI messages for a
        /// step go out before the scheduler moves on. An action with no entry in actionFunc is
        /// dropped and does not reach the scheduler either.
        /// </summary>
        public void Action(RecoveryScheduler.SchedulerAction action, object data = null, string extra = null)
        {
            if (this.scheduler == null)
            {
                return;
            }

            RecFileRecoveryController.dele_Action act = this.GetActionFunc(action);
            if (act == null)
            {
                return;
            }

            act(data, extra);
            this.scheduler.Action(action, data, extra);
        }

        /// <summary>
        /// The empty handlers below still matter: their table entries let Action forward these
        /// actions to the scheduler.
        /// </summary>
        public void Action_RECOVERY_START(object data, string extra = null)
        {
        }
        public void Action_RECFILES_INFO_REQ(object data, string extra = null)
        {
        }
        public void Action_RECFILES_INFO_RES(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILES_INFO, data);
        }

        public void Action_RECFILE_REQ(object data, string extra = null)
        {
        }
        public void Action_RECFILE_RES(object data, string extra = null)
        {
            HAUtility.DataDefinition.RecFileInfo recFileInfo = (HAUtility.DataDefinition.RecFileInfo)data;
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_INFO, recFileInfo);
        }

        public void Action_RECFILE_TRANSLATION_REQ(object data, string extra = null)
        {
        }
        /// <summary>
        /// Only every hundredth buffer is reported. For example, buffIndex 0, 100 and 200 send
        /// RECFILE_PROGRESS, while 1 to 99 send nothing. The UI receives a new
        /// RecFileTranslationData built from the incoming one, not the incoming object itself.
        /// </summary>
        public void Action_RECFILE_TRANSLATION_RES(object data, string extra = null)
        {
            HAUtility.DataDefinition.RecFileTranslationData transInfo = (HAUtility.DataDefinition.RecFileTranslationData)data;
            if (transInfo.buffIndex % 100 == 0)
            {
                HAUtility.DataDefinition.RecFileTranslationData transInfoSend = new HAUtility.DataDefinition.RecFileTranslationData(transInfo);

                this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_PROGRESS, transInfoSend);
            }
        }

        public void Action_RECFILE_SUCCESS_REQ(object data, string extra = null)
        {
        }
        public void Action_RECFILE_SUCCESS_RES(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_SUCCESS, data);
        }
     
        public void Action_RECOVERY_COMPLETE(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_COMPLETE, data);
        }

        /// <summary>
        /// The extra decides when a stop stays silent. With the failover extra, the UI is skipped
        /// only at step NONE. With the stealth or stealth-disable extra, it is skipped at NONE or
        /// IDLE. Any other extra, including null from a pipe stop command, always sends
        /// RECOVERY_STOP. Example: a Redis disable that arrives while the scheduler is IDLE sends
        /// nothing.
        /// </summary>
        public void Action_RECOVERY_DOSTOP(object data, string extra = null)
        {
            if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_FAILOVER, extra, true) == 0)
            {
                if (GetStep() == RecoveryScheduler.SchedulerStep.NONE)
                {
                    return;
                }
            }
            else if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH, extra, true) == 0
                || string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH_DISABLE, extra, true) == 0)
            {
                if (GetStep() == RecoveryScheduler.SchedulerStep.NONE
                    || GetStep() == RecoveryScheduler.SchedulerStep.IDLE)
                {
                    return;
                }
            }

            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP, data);
        }
        /// <summary>
        /// Only the plain stealth extra hides the finished stop. Every other extra sends the same
        /// RECOVERY_STOP message type as Action_RECOVERY_DOSTOP.
        /// </summary>
        public void Action_RECOVERY_DONESTOP(object data, string extra = null)
        {
            if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH, extra, true) == 0)
            {
                return;
            }
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP, data);
        }

        public void Action_RECOVERY_RESUME(object data, string extra = null)
        {
        }

        /// <summary>
        /// Works like Action: it runs the UI handler for the error and then forwards the error to
        /// the scheduler. Errors not in errorActionFunc reach neither.
        /// </summary>
        public void ErrorAction(RecoveryScheduler.SchedulerError error, object data = null, string extra = null)
        {
            if (this.scheduler == null)
            {
                return;
            }

            RecFileRecoveryController.dele_ErrorAction act = this.GetErrorActionFunc(error);
            if (act == null) 
            {
                return;
            }

            act(data, extra);
            this.scheduler.ErrorAction(error, data, extra);
        }

        /// <summary>
        /// Each ErrorAction_* handler below sends an ERROR pipe message whose text is one fixed
        /// error string. UpdateHAClientUi may suppress a repeat of the three drive-related strings.
        /// </summary>
        private void ErrorAction_ERR_NOTEXIST_FILE(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR, 
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILE);
        }
        private void ErrorAction_ERR_NOTEXIST_FILES(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR, 
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILES);
        }
        private void ErrorAction_ERR_FILE_OPEN(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_FILE_OPEN);
        }
        private void ErrorAction_ERR_FILE_DELETE(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_FILE_DELETE);
        }
        private void ErrorAction_ERR_FILE_CREATE(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_FILE_CREATE);
        }
        private void ErrorAction_ERR_DRIVE_SETTINGINFO(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_DRIVE_SETTINGINFO);
        }
        private void ErrorAction_ERR_NOTEXIST_DRIVE(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_DRIVE);
        }
        private void ErrorAction_ERR_HDD_FULL(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_HDD_FULL);
        }
        private void ErrorAction_ERR_TRANSLATION_DISCONNECTED(object data, string extra = null)
        {
            this.UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.ERROR,
                data,
                HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_TRANSLATION_DISCONNECTED);
        }
        /// <summary>
        /// ERR_NO_RESPONSE and ERR_ETC send nothing to the UI. Because their table entries exist,
        /// ErrorAction still forwards them to the scheduler.
        /// </summary>
        private void ErrorAction_ERR_NO_RESPONSE(object data, string extra = null)
        {
        }
        private void ErrorAction_ERR_ETC(object data, string extra = null)
        {

        }

        /// <summary>
        /// Returns null for an unmapped action, and Action treats null as "drop".
        /// </summary>
        public RecFileRecoveryController.dele_Action GetActionFunc(RecoveryScheduler.SchedulerAction action)
        {
            RecFileRecoveryController.dele_Action action_func;

            if (false == RecFileRecoveryController.actionFunc.TryGetValue(action, out action_func))
            {
                return null;
            }

            return action_func;
        }

        private void createActionFunctionDictionary()
        {
            RecFileRecoveryController.actionFunc = new System.Collections.Generic.Dictionary<RecoveryScheduler.SchedulerAction, dele_Action>
            {
                {RecoveryScheduler.SchedulerAction.RECOVERY_START,
                    new RecFileRecoveryController.dele_Action(this.Action_RECOVERY_START)},
                {RecoveryScheduler.SchedulerAction.RECFILES_INFO_REQ,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILES_INFO_REQ)},
                {RecoveryScheduler.SchedulerAction.RECFILES_INFO_RES,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILES_INFO_RES)},
                {RecoveryScheduler.SchedulerAction.RECFILE_REQ,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILE_REQ)},
                {RecoveryScheduler.SchedulerAction.RECFILE_RES,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILE_RES)},
                {RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_REQ,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILE_TRANSLATION_REQ)},
                {RecoveryScheduler.SchedulerAction.RECFILE_TRANSLATION_RES,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILE_TRANSLATION_RES)},
                {RecoveryScheduler.SchedulerAction.RECFILE_SUCCESS_REQ,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILE_SUCCESS_REQ)},
                {RecoveryScheduler.SchedulerAction.RECFILE_SUCCESS_RES,
                    new RecFileRecoveryController.dele_Action(this.Action_RECFILE_SUCCESS_RES)},
                {RecoveryScheduler.SchedulerAction.RECOVERY_COMPLETE,
                    new RecFileRecoveryController.dele_Action(this.Action_RECOVERY_COMPLETE)},
                {RecoveryScheduler.SchedulerAction.RECOVERY_DOSTOP,
                    new RecFileRecoveryController.dele_Action(this.Action_RECOVERY_DOSTOP)},
                {RecoveryScheduler.SchedulerAction.RECOVERY_DONESTOP,
                    new RecFileRecoveryController.dele_Action(this.Action_RECOVERY_DONESTOP)},
                {RecoveryScheduler.SchedulerAction.RECOVERY_RESUME,
                    new RecFileRecoveryController.dele_Action(this.Action_RECOVERY_RESUME)}
            };
        }

        public RecFileRecoveryController.dele_ErrorAction GetErrorActionFunc(RecoveryScheduler.SchedulerError error)
        {
            RecFileRecoveryController.dele_ErrorAction action_func;

            if (false == RecFileRecoveryController.errorActionFunc.TryGetValue(error, out action_func))
            {
                return null;
            }

            return action_func;
        }

        private void createErrorActionFunctionDictionary()
        {
            RecFileRecoveryController.errorActionFunc = new System.Collections.Generic.Dictionary<RecoveryScheduler.SchedulerError, dele_ErrorAction>
            {
                {RecoveryScheduler.SchedulerError.ERR_NOTEXIST_FILE,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_NOTEXIST_FILE)},
                {RecoveryScheduler.SchedulerError.ERR_NOTEXIST_FILES,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_NOTEXIST_FILES)},
                {RecoveryScheduler.SchedulerError.ERR_FILE_OPEN,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_FILE_OPEN)},
                {RecoveryScheduler.SchedulerError.ERR_FILE_DELETE,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_FILE_DELETE)},
                {RecoveryScheduler.SchedulerError.ERR_FILE_CREATE,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_FILE_CREATE)},
                {RecoveryScheduler.SchedulerError.ERR_DRIVE_SETTINGINFO,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_DRIVE_SETTINGINFO)},
                {RecoveryScheduler.SchedulerError.ERR_NOTEXIST_DRIVE,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_NOTEXIST_DRIVE)},
                {RecoveryScheduler.SchedulerError.ERR_HDD_FULL,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_HDD_FULL)},
                {RecoveryScheduler.SchedulerError.ERR_TRANSLATION_DISCONNECTED,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_TRANSLATION_DISCONNECTED)},
                {RecoveryScheduler.SchedulerError.ERR_NO_RESPONSE,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_NO_RESPONSE)},
                {RecoveryScheduler.SchedulerError.ERR_ETC,
                    new RecFileRecoveryController.dele_ErrorAction(ErrorAction_ERR_ETC)}
            };
        }

        public RecFileRecoveryController.dele_PipeMessage GetPipeMessageFunc(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE msg)
        {
            RecFileRecoveryController.dele_PipeMessage msg_func;

            if (false == RecFileRecoveryController.pipeMessageFunc.TryGetValue(msg, out msg_func))
            {
                return null;
            }

            return msg_func;
        }

        /// <summary>
        /// Only RECOVERY_START and RECOVERY_STOP are accepted from the pipe. OnPipeMessage ignores
        /// every other message type.
        /// </summary>
        private void createPipeMessageFunctionDictionary()
        {
            RecFileRecoveryController.pipeMessageFunc = new System.Collections.Generic.Dictionary<HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE, dele_PipeMessage>
            {
                {HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_START,
                    new RecFileRecoveryController.dele_PipeMessage(this.PipeMessage_RECOVERY_START)},
                {HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECOVERY_STOP,
                    new RecFileRecoveryController.dele_PipeMessage(this.PipeMessage_RECOVERY_STOP)}
            };
        }

        /// <summary>
        /// Deserializes the raw bytes and then dispatches on the message type. Only the data
        /// payload reaches the handler, not the message text.
        /// </summary>
        public void OnPipeMessage(Byte[] message)
        {
            HAUtility.DataDefinition.RECFILERECOVERY_MESSAGE recvMsg = HAUtility.DataDefinition.RECFILERECOVERY_MESSAGE.Deserialize(message);

            RecFileRecoveryController.dele_PipeMessage msg_func = this.GetPipeMessageFunc(recvMsg.GetMessageType());
            if (msg_func == null)
            {
                return;
            }

            msg_func(recvMsg.GetData());
        }

        /// <summary>
        /// A start is accepted only when no recovery is running (step NONE). Clearing both dedup
        /// memories lets a new run report a drive error again even if the last run ended on the
        /// same error. Because no extra is passed, the start is not stealth.
        /// </summary>
        public void PipeMessage_RECOVERY_START(object data)
        {
            LOG.Error("[RecFileRecoveryController][PipeMessage_RECOVERY_START]");

            if ( GetStep() == RecoveryScheduler.SchedulerStep.NONE )
            {
                prevPIPE_MESSAGE = string.Empty;
                prevCALDAVIO_MESSAGE = string.Empty;

                this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_START);
            }
        }

        /// <summary>
        /// A stop is accepted only while the scheduler is past IDLE. The null extra means
        /// Action_RECOVERY_DOSTOP always sends RECOVERY_STOP to the UI.
        /// </summary>
        public void PipeMessage_RECOVERY_STOP(object data)
        {
            LOG.Error("[RecFileRecoveryController][PipeMessage_RECOVERY_STOP]");

            if (GetStep() != RecoveryScheduler.SchedulerStep.IDLE &&
                    GetStep() != RecoveryScheduler.SchedulerStep.NONE)
            {
                prevPIPE_MESSAGE = string.Empty;
                prevCALDAVIO_MESSAGE = string.Empty;

                this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_DOSTOP);
            }

        }

        
        /// <summary>
        /// Only the HDD-full, drive-setting and missing-drive strings are deduplicated. The same
        /// one sent twice in a row is dropped. Any other message clears the memory. Example:
        /// HDD_FULL, HDD_FULL sends one message, while HDD_FULL, a progress update, HDD_FULL sends
        /// all three. The check ignores case.
        /// </summary>
        public void UpdateHAClientUi(HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_TYPE type, object data = null, string message = null, bool reTry = true)
        {
            if ( string.Compare(HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_HDD_FULL, message, true) == 0
                || string.Compare(HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_DRIVE_SETTINGINFO, message, true) == 0
                || string.Compare(HAUtility.DataDefinition.HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_DRIVE, message, true) == 0 )
            {
                if ( string.Compare(prevPIPE_MESSAGE, message, true) == 0)
                {
                    return;
                }

                prevPIPE_MESSAGE = message;
            }
            else 
            {
                prevPIPE_MESSAGE = string.Empty;
            }

            // RECFILERECOVERY_PIPE_MESSAGE_MANAGER supplies the message object for the type, and
            // its data and text are set before sending.
            HAUtility.DataDefinition.RECFILERECOVERY_MESSAGE msg = HAUtility.DataDefinition.RECFILERECOVERY_PIPE_MESSAGE_MANAGER.Get(type);
            msg.SetData(data);
            msg.SetMessage(message);

            // A failed send is only logged. The caller is not told, and the dedup memory has
            // already been updated.
            PipeLibrary.PipeErrCode err_code = this.pipeHandler.Send(msg, reTry);
            if (err_code != PipeErrCode.Success)
            {
                LOG.Error(String.Format("[RecFileRecoveryController][UpdateHAClientUi] Send Fail : {0}({1})"
                    , err_code.ToString()
                    , msg.GetMessageType().ToString()));
            }
        }

        /// <summary>
        /// Deduplicates Redis events on their type. Disk-full and no-restore-disk events are always
        /// subject to it. A common-fail event is subject to it only when its message is the
        /// not-exist-drive code; other common-fail messages and all other types clear the memory.
        /// It returns true when a message is suppressed; otherwise it returns the result of
        /// Publish.
        /// </summary>
        public bool SendRedisMessageToServer(HAUtility.DataDefinition.RECOVERY_REDIS_MESSAGE messge, string extra = null)
        {
            if ( string.Compare(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_ACTIVE_FAIL_DISKFULL, messge.type, true) == 0
                    || string.Compare(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_NO_SETTING_RESTORE_DISK, messge.type, true) == 0 )
            {
                if (string.Compare(prevCALDAVIO_MESSAGE, messge.type, true) == 0)
                {
                    return true;
                }
                
                prevCALDAVIO_MESSAGE = messge.type;
            }
            else if (string.Compare(HAUtility.HAEnvironment.HA_EVENT_RECOVERY_COMMON_FAIL, messge.type, true) == 0)
            {
                // The stored value is the type, not the code. A common-fail with a different code
                // therefore clears it, and the next not-exist-drive common-fail is published
                // again.
                if (string.Compare(HARecFileRecoveryServiceCommonErrorCode.ERRCODE_COMMON_NOTEXIST_DRIVE.ToString(), messge.message, true) == 0)
                {
                    if (string.Compare(prevCALDAVIO_MESSAGE, messge.type, true) == 0)
                    {
                        return true;
                    }

                    prevCALDAVIO_MESSAGE = messge.type;
                }
                else
                {
                    prevCALDAVIO_MESSAGE = string.Empty;
                }
            }
            else
            {
                prevCALDAVIO_MESSAGE = string.Empty;
            }
            
            // A STEALTH extra still updates prevCALDAVIO_MESSAGE above but publishes nothing and
            // reports true. A later non-stealth message of the same type can therefore be
            // suppressed.
            if (string.Compare(RecoveryScheduler.DEF_EXTRA_STEALTH, extra, true) == 0)
            {
                return true;
            }

            return this.redisHandler.Publish(messge);
        }

        public RecFileRecoveryController.dele_RedisMessage GetRedisMessageFunc(HAUtility.DataDefinition.REDIS_MESSAGE_TYPE msg)
        {
            RecFileRecoveryController.dele_RedisMessage msg_func;

            if (false == RecFileRecoveryController.redisMessageFunc.TryGetValue(msg, out msg_func))
            {
                return null;
            }

            return msg_func;
        }

        private void createRedisMessageFunctionDictionary()
        {
            RecFileRecoveryController.redisMessageFunc = new System.Collections.Generic.Dictionary<HAUtility.DataDefinition.REDIS_MESSAGE_TYPE, dele_RedisMessage>
            {
                {HAUtility.DataDefinition.REDIS_MESSAGE_TYPE.HA_RECOVERY_ENABLE,
                    new RecFileRecoveryController.dele_RedisMessage(this.RedisMessage_HA_RECOVERY_ENABLE)},
                {HAUtility.DataDefinition.REDIS_MESSAGE_TYPE.HA_RECOVERY_DISABLE,
                    new RecFileRecoveryController.dele_RedisMessage(this.RedisMessage_HA_RECOVERY_DISABLE)},
                {HAUtility.DataDefinition.REDIS_MESSAGE_TYPE.HA_RECOVERY_FAILOVER_SUCCESS,
                    new RecFileRecoveryController.dele_RedisMessage(this.RedisMessage_HA_RECOVERY_FAILOVER_SUCCESS)},
                {HAUtility.DataDefinition.REDIS_MESSAGE_TYPE.HA_RECOVERY_FAILBACK_SUCCESS,
                    new RecFileRecoveryController.dele_RedisMessage(this.RedisMessage_HA_RECOVERY_FAILBACK_SUCCESS)}
            };
        }

        /// <summary>
        /// Redis messages are addressed by Id, and only those whose Id matches this client's
        /// configured address are handled (case-insensitive). Unmapped message types are ignored
        /// after logging.
        /// </summary>
        public void OnRedisMessage(HAUtility.DataDefinition.REDIS_MESSAGE message)
        {
            if (string.Compare(this.configuration.ClientAddress, message.Id, true) != 0)
            {
                return;
            }

            LOG.Debug(String.Format("[RecFileRecoveryController][OnRedisMessage] {0}({1})", message.MessageType.ToString(), message.Id));

            RecFileRecoveryController.dele_RedisMessage msg_func = this.GetRedisMessageFunc(message.MessageType);
            if (msg_func == null)
            {
                return;
            }

            msg_func(message);
        }

        /// <summary>
        /// Enabling starts recovery only when none is running. For an active client, pending Redis
        /// recovery data is queued first, so the stealth start already sees it.
        /// </summary>
        public void RedisMessage_HA_RECOVERY_ENABLE(object data)
        {
            if (GetStep() == RecoveryScheduler.SchedulerStep.NONE)
            {
                if (this.configuration.IsActive == true)
                {
                    UpdateRedisRecoveryInfo();
                }
                this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_START, null, RecoveryScheduler.DEF_EXTRA_STEALTH);
            }
        }

        /// <summary>
        /// Disable and failover-success both stop with the stealth-disable extra. A run that is
        /// still IDLE is stopped without a UI message.
        /// </summary>
        public void RedisMessage_HA_RECOVERY_DISABLE(object data)
        {
            if ( GetStep() != RecoveryScheduler.SchedulerStep.NONE )
            {
                this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_DOSTOP, null, RecoveryScheduler.DEF_EXTRA_STEALTH_DISABLE);
            }
        }

        public void RedisMessage_HA_RECOVERY_FAILOVER_SUCCESS(object data)
        {
            if ( GetStep() != RecoveryScheduler.SchedulerStep.NONE )
            {
                this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_DOSTOP, null, RecoveryScheduler.DEF_EXTRA_STEALTH_DISABLE);
            }
         }

        /// <summary>
        /// After failback, an active client queues any pending Redis recovery entry and asks
        /// RecFileManager for server information before recovery starts. The start happens only if
        /// no recovery is running.
        /// </summary>
        public void RedisMessage_HA_RECOVERY_FAILBACK_SUCCESS(object data)
        {
            if (this.configuration.IsActive == true)
            {
                UpdateRedisRecoveryInfo();
                RecFileManager.Inst.GetRedisMSInfo(
                    this.configuration.ServerAddress,
                    this.configuration.ServerPort,
                    this.configuration.TargetAddress1);
            }
            
            if (GetStep() == RecoveryScheduler.SchedulerStep.NONE)
            {
                this.Action(RecoveryScheduler.SchedulerAction.RECOVERY_START, null, RecoveryScheduler.DEF_EXTRA_STEALTH);
            }
        }
        /// <summary>
        /// Needs all three Redis keys to be non-empty, otherwise it returns false and queues
        /// nothing. Despite the local names, fileFullPath holds the FAILURE_TIME value and
        /// prevDrvPath holds the REPLACE value. They are added as (REPLACE, FAILURE_TIME,
        /// RECOVERY_TIME, 0). Clearing the two time keys afterwards makes the next call return
        /// false at the first check, so the same request is not queued twice; REPLACE is left as it
        /// is.
        /// </summary>
        public bool UpdateRedisRecoveryInfo()
        {
            // UpdateRedisRecoveryInfo repeats the IsActive check, so a standby client never reads
            // or clears these keys even if a caller skips its own check.
            if (this.configuration.IsActive == false)
            {
                return false;
            }

            string recoveryTimes = redisHandler.Get(HAUtility.DataDefinition.REDIS_KEY_DEF.RECOVERY_TIME.ToString());
            if (string.IsNullOrEmpty(recoveryTimes) == true)
            {
                return false;
            }
            LOG.Debug("[UpdateRedisRecoveryInfo] RECOVERY_TIME : " + recoveryTimes);

            string fileFullPath = redisHandler.Get(HAUtility.DataDefinition.REDIS_KEY_DEF.FAILURE_TIME.ToString());
            if (string.IsNullOrEmpty(fileFullPath) == true)
            {
                LOG.Debug("[UpdateRedisRecoveryInfo] FAILURE_TIME is Empty");
                return false;
            }
            LOG.Debug("[UpdateRedisRecoveryInfo] FAILURE_TIME : " + fileFullPath);


            string prevDrvPath = redisHandler.Get(HAUtility.DataDefinition.REDIS_KEY_DEF.REPLACE.ToString());
            if (string.IsNullOrEmpty(prevDrvPath) == true)
            {
                LOG.Debug("[UpdateRedisRecoveryInfo] REPLACE is Empty");
                return false;
            }
            LOG.Debug("[UpdateRedisRecoveryInfo] REPLACE : " + prevDrvPath);
            

            RecFileRecoveryList.Inst.Add(prevDrvPath, fileFullPath, recoveryTimes, 0);

            UpdateRedisRecoveryTimeInitialize();

            return true;
        }


        /// <summary>
        /// Clears FAILURE_TIME before RECOVERY_TIME, with a 500 ms sleep between them, so the
        /// calling thread blocks for at least half a second.
        /// </summary>
        public void UpdateRedisRecoveryTimeInitialize()
        {
            string recoveryTimes = "";
            redisHandler.Set(HAUtility.DataDefinition.REDIS_KEY_DEF.FAILURE_TIME.ToString(), recoveryTimes);
            System.Threading.Thread.Sleep(500);
            redisHandler.Set(HAUtility.DataDefinition.REDIS_KEY_DEF.RECOVERY_TIME.ToString(), recoveryTimes);
        }

        /// <summary>
        /// The step's integer value indexes WebStep, so WebStep needs an entry for every
        /// SchedulerStep in enum order.
        /// </summary>
        public void UpdateRedisRecoveryState(RecoveryScheduler.SchedulerStep step)
        {
            redisHandler.Set(HAUtility.DataDefinition.REDIS_KEY_DEF.RECOVERY_STATE.ToString(), RecoveryScheduler.WebStep[(int)step]);
        }

        /// <summary>
        /// Reads another host's keys by IP. It reports busy unless that host's STATE is Standby (a
        /// missing state also counts as busy). A standby with no recovery state is free. Otherwise
        /// it is busy unless the state equals IDLE's WebStep string. Example: STATE Standby and
        /// RECOVERY_STATE equal to the IDLE text returns false.
        /// </summary>
        public bool IsBusyStandby(string ip)
        {
            string state = redisHandler.Get(ip, HAUtility.DataDefinition.REDIS_KEY_DEF.STATE.ToString());
            if (string.Compare(state, RecoveryScheduler.SchedulerState.Standby.ToString(), true) != 0)
            {
                return true;
            }
            LOG.Debug("[IsBusyStandby] Standby State : " + state);

            string recoveryState = redisHandler.Get(ip, HAUtility.DataDefinition.REDIS_KEY_DEF.RECOVERY_STATE.ToString());
            if (string.IsNullOrEmpty(recoveryState) == true)
            {
                LOG.Debug("[IsBusyStandby] Recovery State : Null" + recoveryState);
                return false;
            }
            LOG.Debug("[IsBusyStandby] Recovery State : " + recoveryState);

            string idle = RecoveryScheduler.WebStep[(int)RecoveryScheduler.SchedulerStep.IDLE].ToString();
            if (String.Compare(recoveryState, idle, true) != 0)
            {
                return true;
            }
            return false;
        }

    }

}
