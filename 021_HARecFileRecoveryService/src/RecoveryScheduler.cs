/*
 * Holds the state of a recovery scheduler: the current recovery step and its data, plus a
 * scheduling cycle read from an ini file. Step changes made through SetStep are pushed to Redis
 * via RecFileRecoveryController.Inst. Each incoming action rearms a resume timer while a recovery
 * step is running, and if no further action arrives within SocketDef.TIMEOUT, RECOVERY_RESUME is
 * sent back through the same controller. Error turns error strings into SchedulerError values for
 * the controller, and the virtual hooks here only log or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.IO;

using log4net;

using HAUtility;
using HAUtility.DataDefinition;
using HAUtility.Configuration;
using HARecFileRecoveryService;

namespace HARecFileRecoveryService
{
    public class RecoveryScheduler
    {
        // delegate 
        public delegate void dele_Action(object data = null, string extra = null);
        public delegate void dele_ErrorAction(object data = null, string extra = null);
        public delegate void dele_SetStep(object data = null);
        public enum SchedulerMode   { Active = 0, Standby, None };
        public enum SchedulerStep   { NONE = 0, IDLE, RECFILES_INFO_REQ, RECFILE_REQ, RECFILE_TRANLATION };
        public enum SchedulerState  { Active = 0, Disable, Standby, FakeActive };
        public enum SchedulerAction { RECOVERY_START = 0,
                                      RECFILES_INFO_REQ,
                                      RECFILES_INFO_RES,
                                      RECFILE_REQ,
                                      RECFILE_RES,
                                      RECFILE_TRANSLATION_REQ,
                                      RECFILE_TRANSLATION_RES,
                                      RECFILE_SUCCESS_REQ,
                                      RECFILE_SUCCESS_RES,
                                      RECOVERY_COMPLETE,
                                      RECOVERY_DOSTOP,
                                      RECOVERY_DONESTOP,
                                      RECOVERY_RESUME};
        public enum SchedulerError  { ERR_NOTEXIST_FILE = 0,
                                      ERR_NOTEXIST_FILES,
                                      ERR_FILE_OPEN,
                                      ERR_FILE_DELETE,
                                      ERR_FILE_CREATE,
                                      ERR_DRIVE_SETTINGINFO,
                                      ERR_NOTEXIST_DRIVE,
                                      ERR_HDD_FULL,                                   
                                      ERR_TRANSLATION_DISCONNECTED,
                                      ERR_NO_RESPONSE,
                                      ERR_ETC };
        /// <summary>
        /// There are five labels, one for each SchedulerStep in declaration order: indexed by step
        /// value, NONE (0) gives Stop, IDLE and RECFILES_INFO_REQ give Ready, and RECFILE_REQ and
        /// RECFILE_TRANLATION give Running.
        /// </summary>
        public static string[] WebStep = { 
                                      "Stop", 
                                      "Ready", 
                                      "Ready",
                                      "Running",
                                      "Running" };

        public static readonly string DEF_EXTRA_STEALTH = "STEALTH";
        public static readonly string DEF_EXTRA_STEALTH_ENABLE = "STEALTH_ENABLE";
        public static readonly string DEF_EXTRA_STEALTH_DISABLE = "STEALTH_DISABLE";
        public static readonly string DEF_EXTRA_STEALTH_FAILOVER = "STEALTH_FAILOVER";
        public static readonly string DEF_EXTRA_STEALTH_FAILBACK = "STEALTH_FAILBACK";


        /// <summary>
        /// Dispose disposes this controller and drops the reference; nothing in this class creates
        /// it.
        /// </summary>
        protected SocketController socketController;
        protected SchedulerStep schedulerStep;
       
        /// <summary>
        /// Holds the payload of the latest SetStep call; it is replaced on every call, even when
        /// the step is unchanged.
        /// </summary>
        protected object stepData;

        /// <summary>
        /// System Clock
        /// </summary>
        protected System.Threading.Timer timerRecoverySchedule;
        /// <summary>
        /// Defaults to 10000; the constructor replaces it with SCHEDULER_CYCLE from the ini file
        /// when that value is present and non-empty.
        /// </summary>
        public int SCHEDULER_CYCLE = 10000;

        protected System.Threading.Timer timerResume;
        protected HAUtility.DataDefinition.HAClientState mode;

        /// <summary>
        /// These tables are static, so every scheduler instance shares them; they start out null
        /// here.
        /// </summary>
        protected static Dictionary<SchedulerStep, dele_SetStep> stepFunc = null;
        protected static Dictionary<SchedulerAction, dele_Action> actionFunc = null;
        protected static Dictionary<SchedulerError, dele_ErrorAction> errorActionFunc = null;

        /// <summary>
        /// This initializer runs inside this class's constructor, so DeclaringType is
        /// RecoveryScheduler and derived schedulers log under this name too.
        /// </summary>
        protected readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected ClientConfigurations configuration = null;

        public RecoveryScheduler()
        {
            // The callback-only Timer constructor leaves both timers unarmed until Change is
            // called.
            timerRecoverySchedule = new System.Threading.Timer(OnSchedule);
            timerResume = new System.Threading.Timer(OnTimerResume);


            // iniFile Load
            string startPath = Application.StartupPath;
            // The ini file is read from the parent of the startup folder: for a startup path
            // ending in bin, it is ConfigFile\HARecFileRecovery.ini next to bin.
            DirectoryInfo parentDir = System.IO.Directory.GetParent(startPath);
            string configFile = parentDir.ToString() + "\\ConfigFile\\HARecFileRecovery.ini";
            iniLoader loader = new iniLoader(configFile);
            string strValue;
            strValue = loader.Get("HA Client Rec File Recovery", "SCHEDULER_CYCLE");
            if (!string.IsNullOrEmpty(strValue))
            {
                // Convert.ToInt32 throws FormatException on non-numeric text, and that exception
                // leaves the constructor.
                SCHEDULER_CYCLE = Convert.ToInt32(strValue);
            }  

            configuration = ClientConfigurations.GetInstance();

        }

        public virtual void Dispose()
        {
            // The step is set directly rather than through SetStep, so Redis is not updated and no
            // step change is logged.
            schedulerStep = SchedulerStep.NONE;

            // dispose socket controller
            if (socketController != null)
            {
                socketController.Dispose();
            }

            socketController = null;
            stepData = null;

            // Stopping the timer before disposing it ends further OnSchedule ticks.
            timerRecoverySchedule.Change(Timeout.Infinite, Timeout.Infinite); // stop      
            timerRecoverySchedule.Dispose();
            timerRecoverySchedule = null;

        }


        public HAUtility.DataDefinition.HAClientState GetMode()
        {
            return mode;
        }

        public virtual void SchedulerStart(bool bUseDueTime = false)
        {
           
        }

        public virtual void SchedulerStop()
        {
        }

        /// <summary>
        /// Only a real change of step is logged and sent to Redis; repeating the current step just
        /// replaces stepData. The extra argument is not read.
        /// </summary>
        public virtual void SetStep(SchedulerStep step, object data = null, string extra = null)
        {
            if (schedulerStep != step)
            {
                LOG.Debug("[RecoveryScheduler][SetStep] " + step);

                RecFileRecoveryController.Inst.UpdateRedisRecoveryState(step);
                schedulerStep = step;
            }

            stepData = data;

            

        }

        public virtual SchedulerStep GetStep()
        {
            return schedulerStep;
        }

        public virtual object GetStepData()
        {
            return stepData;
        }

        public virtual void Action(SchedulerAction action, object data = null, string extra = null)
        {
            // The timer is disarmed first, so the timeout restarts on every action. It is rearmed
            // only during a recovery step (anything except NONE or IDLE), with SocketDef.TIMEOUT
            // as both the due time and the period.
            timerResume.Change(Timeout.Infinite, Timeout.Infinite);            

            if(SchedulerStep.NONE != GetStep() && SchedulerStep.IDLE != GetStep())
            {
                timerResume.Change(SocketDef.TIMEOUT, SocketDef.TIMEOUT);  
            }


            // During RECFILE_TRANLATION only the two stop actions are logged, which keeps the
            // repeated transfer actions out of the debug log.
            if (     SchedulerStep.RECFILE_TRANLATION != schedulerStep 
                  || SchedulerAction.RECOVERY_DOSTOP == action
                  || SchedulerAction.RECOVERY_DONESTOP == action)
            {
               
                LOG.Debug("[RecoveryScheduler][Action] " + action);
            }

        }


        /// <summary>
        /// Compares the text case-insensitively with each HARecFileRecoveryServiceErrorString
        /// constant in turn and passes the matching SchedulerError, with data and extra unchanged,
        /// to RecFileRecoveryController.Inst.ERROR_ACTION. Text that matches no constant is ignored
        /// without a log entry.
        /// </summary>
        public void Error(string error, object data = null, string extra = null)
        {
            if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILE, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NOTEXIST_FILE, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_FILES, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NOTEXIST_FILES, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_FILE_OPEN, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_OPEN, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_FILE_DELETE, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_DELETE, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_FILE_CREATE, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_FILE_CREATE, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_DRIVE_SETTINGINFO, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_DRIVE_SETTINGINFO, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NOTEXIST_DRIVE, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NOTEXIST_DRIVE, data, extra);
            } 
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_HDD_FULL, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_HDD_FULL, data, extra);
            } 
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_TRANSLATION_DISCONNECTED, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_TRANSLATION_DISCONNECTED, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_NO_RESPONSE, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_NO_RESPONSE, data, extra);
            }
            else if (string.Compare(HARecFileRecoveryServiceErrorString.ERR_ETC, error, true) == 0)
            {
                RecFileRecoveryController.Inst.ERROR_ACTION(SchedulerError.ERR_ETC, data, extra);
            }

            

            
        }

        public virtual void ErrorAction(SchedulerError error, object data = null, string extra = null)
        {

            LOG.Debug("[RecoveryScheduler][ErrorAction] " + error);
        }


        /// <summary>
        /// This is the timerRecoverySchedule callback; it is empty here, so a schedule tick does
        /// nothing unless it is overridden.
        /// </summary>
        protected virtual void OnSchedule(object status)
        {

           

        }


        public void OnTimerResume(object status)
        {
            // Disarming first stops the periodic timer from firing again. RECOVERY_RESUME is sent
            // only if a recovery step is still current, so a step reset to NONE or IDLE in the
            // meantime cancels the resume.
            timerResume.Change(Timeout.Infinite, Timeout.Infinite); 

            if (SchedulerStep.NONE != GetStep() && SchedulerStep.IDLE != GetStep())
            {
                RecFileRecoveryController.Inst.ACTION(SchedulerAction.RECOVERY_RESUME, null);
            }
        }
    }
}
