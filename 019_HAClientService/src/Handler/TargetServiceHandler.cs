/*
 * Starts and stops a set of Windows services and runs lists of shell commands, reporting each step
 * to an IFileListener as a pipe-separated "item|KIND|Result" string. The constructor reads the
 * lists from TargetService.ini files and a main list file, then aligns each start service's
 * startup mode with the client's active flag. StartTargetServices and StopTargetServices arm a
 * periodic timer whose ticks keep requesting the target state until every listed service reads it
 * or a tick limit passes; a timed-out stop run then ends several named processes. The four command
 * methods run their lists through cmd, one process per line, each with a 15 second limit.
 */
using HAClientService.Handler;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using log4net;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using ServiceController = HostServiceControl.ServiceController;
using ManagementPath = HostServiceControl.ManagementPath;
using ManagementObject = HostServiceControl.ManagementObject;
using ManagementBaseObject = HostServiceControl.ManagementBaseObject;
using ManagementObjectSearcher = HostServiceControl.ManagementObjectSearcher;
using ManagementObjectCollection = HostServiceControl.ManagementObjectCollection;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace HAClientService.Handler
{
    /// <summary>
    /// The six lists are filled once by the constructor and only read afterwards. The timer fields
    /// are shared between the caller's thread and thread-pool ticks.
    /// </summary>
    internal class TargetServiceHandler
    {
        /// <summary>
        /// Service names from [Service Start] sections, in file order; only names that
        /// DoesServiceExist finds at load time are kept. A name listed twice is stored twice, and
        /// each occurrence is counted on its own, so the all-running check in
        /// ServiceStatusController still compares like with like.
        /// </summary>
        private readonly List<string> servicesToStart = new List<string>();
        /// <summary>
        /// Service names from [Service Stop] sections, filtered the same way. The stop branch of
        /// ServiceStatusController works only on this list, so a service may be started through one
        /// list and stopped through another, or appear in neither.
        /// </summary>
        private readonly List<string> servicesToStop = new List<string>();
        /// <summary>
        /// This and the next three lists hold command lines for StartCommandLine, StopCommandLine,
        /// InitializationCommandLine and TerminationCommandLine. They are stored exactly as read,
        /// with only empty lines skipped, and nothing checks them at load time.
        /// </summary>
        private readonly List<string> commandToStart = new List<string>();
        private readonly List<string> commandToStop = new List<string>();
        private readonly List<string> commandToInitialization = new List<string>();
        private readonly List<string> commandToTermination = new List<string>();

        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Singleton read on every tick through UpdateTimeoutMaxCount, so a changed HAStartTimeout
        /// takes effect on the next tick without re-arming the timer. GetServiceStartMode does not
        /// use it and reads the configuration file itself through getClientConfig.
        /// </summary>
        private ClientConfigurations config = ClientConfigurations.GetInstance();

        /// <summary>
        /// Gets every report, from the constructor while loading and from timer ticks on
        /// thread-pool threads. The kind part is one of START_SERVICE, STOP_SERVICE, START_COMMAND,
        /// STOP_COMMAND, INIT_COMMAND or FINISH_COMMAND.
        /// </summary>
        private readonly IFileListener fileMessageListener;
        
        /// <summary>
        /// At most one timer exists at a time. ServiceStatusControlStart replaces it under
        /// ServiceStatusControlLock, and ServiceStatusControlStop removes it.
        /// </summary>
        private Timer ServiceStatusControlTimer;
        /// <summary>
        /// Guards ServiceStatusControlTimer, ServiceStatusControlState and TimeoutCount.
        /// TimeoutMaxCount and the lists are read without it.
        /// </summary>
        private readonly object ServiceStatusControlLock = new object();
        /// <summary>
        /// Boxed ServiceControllerStatus given to the current timer as its state. Each arming boxes
        /// a new object, so ReferenceEquals against this field tells a tick of the current timer
        /// from a late tick of a replaced one, even when both runs requested the same status.
        /// </summary>
        private object ServiceStatusControlState;
        /// <summary>
        /// Number of ticks in the current run that ended without reaching the target state. It is
        /// reset to 0 when a run is armed and only incremented under the lock by a tick whose state
        /// still matches. Ticks that reach the target return early and do not add to it.
        /// </summary>
        private int TimeoutCount;
        /// <summary>
        /// Number of unfinished ticks allowed before a run times out. The check is TimeoutCount
        /// &gt; TimeoutMaxCount, so one tick past this value is still allowed.
        /// </summary>
        private int TimeoutMaxCount;

        /// <summary>
        /// The listener is assigned before LoadServiceList runs because loading reports every
        /// parsed entry through it. Loading runs synchronously here. It can take several seconds
        /// for each start service whose startup mode is changed, because of the retry sleeps in
        /// SetServiceStartTypeByObject and GetRealStartupType.
        /// </summary>
        public TargetServiceHandler(IFileListener fileMessageListener)
        {
            this.fileMessageListener = fileMessageListener;
            UpdateTimeoutMaxCount();
            LoadServiceList();            
        }

        /// <summary>
        /// Turns HAStartTimeout into a tick count by dividing it by the timer period in whole
        /// seconds, using integer division. For example, 60 with a 5000 ms period gives 60 / 5 =
        /// 12, and 62 also gives 12 because the remainder is dropped. The period must be at least
        /// 1000 ms, since a smaller one makes the divisor 0 and the division throws.
        /// </summary>
        private void UpdateTimeoutMaxCount()
        {
            TimeoutMaxCount = config.HAStartTimeout / (HAEnvironment.TARGET_SERVICE_CONTROL_PERIOD / 1000);
        }

        /// <summary>
        /// Timer callback for one tick of a start or stop run. A state of Running works through
        /// servicesToStart, Stopped works through servicesToStop, and any other status returns at
        /// once. A tick that finds every service in the target state stops the timer and returns.
        /// Otherwise, once the count passes TimeoutMaxCount, the run is stopped as failed, and stop
        /// runs also end the remaining processes by name. The timer does not wait for one tick to
        /// finish before firing the next.
        /// </summary>
        private void ServiceStatusController(object obj)
        {
            ServiceControllerStatus controlStatus = ServiceControllerStatus.Stopped;
            try
            {
                // A state that is not a boxed ServiceControllerStatus makes the unboxing cast
                // throw. The tick is then abandoned without touching the timer or the counter.
                controlStatus = (ServiceControllerStatus)obj;
            }
            catch
            {
                return;
            }

            // Recomputed on each tick so the limit follows the current configuration. TimeoutCount
            // itself is not reset here.
            UpdateTimeoutMaxCount();

            try
            {
                if (controlStatus == ServiceControllerStatus.Running)
                {
                    // With an empty start list the tick does nothing but increment TimeoutCount.
                    // Neither the success check nor the timeout check is reached, so the timer
                    // keeps firing until ServiceStatusControlStart replaces it.
                    if (servicesToStart.Count > 0)
                    {
                        ServiceController sc = null;

                        try
                        {
                            // Counts the services whose Status reads Running on this tick. An
                            // entry still in StartPending is not counted, so the run succeeds only
                            // on a tick where every entry already reads Running.
                            int runningCount = 0;

                            foreach (string serviceName in servicesToStart)
                            {
                                sc = new ServiceController(serviceName);

                                // Start is sent only to services that are neither Running nor
                                // StartPending, so later ticks do not send a second start while a
                                // service is pending. A failing Start is logged, and the loop goes
                                // on to the same Running check and then the next service.
                                if ((sc.Status != ServiceControllerStatus.Running) && (sc.Status != ServiceControllerStatus.StartPending))
                                {
                                    try
                                    {							            
                                        log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : {0} Send Start Command ", serviceName));
                                        sc.Start();

                                        // Reported as soon as Start returns, which may be before
                                        // the service reaches Running. The same service can also
                                        // be reported as AlreadyStarted on this tick if its Status
                                        // reads Running below.
                                        fileMessageListener.OnTargetServiceFileListChanged(serviceName + "|START_SERVICE|Started");
                                    }
                                    catch (Exception e)
                                    {
                                        log.Error(string.Format("[TargetServiceHandler] ServiceStatusController : Service Start Exception -{0}/ Service Status - {1}", e.Message, sc.Status));
                                    }
                                }

                                // Checked after the start attempt, so a service that was already
                                // running and one that reached Running during this tick are both
                                // counted and reported as AlreadyStarted. Running services are
                                // reported again on every tick until the run ends.
                                if (sc.Status == ServiceControllerStatus.Running)
                                {
                                    log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : {0} - Running", serviceName));
                                    runningCount++;
                                    fileMessageListener.OnTargetServiceFileListChanged(serviceName + "|START_SERVICE|AlreadyStarted");
                                }

                            }

                            // sc holds the controller from the last loop pass. It is disposed and
                            // cleared here so the finally block below does not dispose it again.
                            if (sc != null)
                            {
                                sc.Dispose();
                                sc = null;
                            }
                            
                            // Success is measured against the list length: with three entries, the
                            // run ends on the first tick where all three read Running. The early
                            // return skips the TimeoutCount increment at the end.
                            // ServiceStatusControlStopIfCurrent leaves the timer alone when this
                            // tick belongs to a replaced run.
                            if (runningCount == servicesToStart.Count)
                            {
                                log.Debug("[TargetServiceHandler] ServiceStatusController : All Services Status - Running");
                                ServiceStatusControlStopIfCurrent(obj, true);
                                return;
                            }
                            else
                            {
                                // Worked example with TimeoutMaxCount 12: tick 1 sees TimeoutCount
                                // 0, and each unfinished tick adds one, so tick 14 is the first to
                                // see 13 > 12. With a 5000 ms period and the first tick at time 0,
                                // that is about 65 seconds after arming. The start branch does not
                                // use the result of the stop call.
                                if (TimeoutCount > TimeoutMaxCount)
                                {
                                    log.Error("[TargetServiceHandler] ServiceStatusController : Service Status Control Timeout");
                                    ServiceStatusControlStopIfCurrent(obj, false);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error(string.Format("[TargetServiceHandler] ServiceStatusController : Exception - {0}", e.Message));
                        }
                        finally
                        {
                            if (sc != null)
                            {
                                sc.Dispose();
                                sc = null;
                            }
                        }
                    }
                }
                else if (controlStatus == ServiceControllerStatus.Stopped)
                {
                    if (servicesToStop.Count > 0)
                    {
                        ServiceController sc = null;

                        try
                        {
                            // Mirrors the start branch. A service in StopPending gets no further
                            // Stop and is not counted; only services that read Stopped count
                            // toward StoppedCount.
                            int StoppedCount = 0;

                            foreach (string serviceName in servicesToStop)
                            {
                                sc = new ServiceController(serviceName);

                                if ((sc.Status != ServiceControllerStatus.Stopped) && (sc.Status != ServiceControllerStatus.StopPending))
                                {
                                    try
                                    { 							            
                                        log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : {0} Send Stop Command ", serviceName));
                                        sc.Stop();

                                        // Reported as soon as Stop returns, whether or not the
                                        // service has finished stopping.
                                        fileMessageListener.OnTargetServiceFileListChanged(serviceName + "|STOP_SERVICE|Stopped");
                                    }
                                    catch (Exception e)
                                    {
                                        log.Error(string.Format("[TargetServiceHandler] ServiceStatusController : Service Stop Exception - {0}/ Service Status - {1}", e.Message, sc.Status));
                                    }
                                }

                                if (sc.Status == ServiceControllerStatus.Stopped)
                                {
                                    log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : {0} - Stopped", serviceName));
                                    StoppedCount++;
                                    fileMessageListener.OnTargetServiceFileListChanged(serviceName + "|STOP_SERVICE|AlreadyStopped");
                                }

                            }

                            if (sc != null)
                            {
                                sc.Dispose();
                                sc = null;
                            }

                            // Every listed service reads Stopped on this tick, so the current
                            // timer is stopped as a success and the counter step is skipped.
                            if (StoppedCount == servicesToStop.Count)
                            {
                                log.Debug("[TargetServiceHandler] ServiceStatusController : All Services Status - Stopped");							
                                ServiceStatusControlStopIfCurrent(obj, true);
                                return;
                            }
                            else
                            {
                                if (TimeoutCount > TimeoutMaxCount)
                                {
                                    log.Error("[TargetServiceHandler] ServiceStatusController : Service Status Control Timeout");
                                    // Processes are ended only by the tick that actually stopped
                                    // the current run. A late tick from a replaced run gets false
                                    // here and returns, so it cannot kill processes that a newer
                                    // start run is bringing up.
                                    if (!ServiceStatusControlStopIfCurrent(obj, false))
                                    {
                                        return;
                                    }
                                                                     
                                    try
                                    {                                        
                                        // After a stop timeout, five fixed process names are
                                        // looked up in turn, whatever services are in
                                        // servicesToStop. Each instance still alive gets up to
                                        // 1000 ms to exit on its own before Kill is called, so
                                        // this step can take about one second per running
                                        // instance. An exception anywhere in the sequence is
                                        // caught below and skips the remaining names.
                                        Process[] targetProcesses = Process.GetProcessesByName("RSRecordService");

                                        if (targetProcesses.Length > 0)
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : Try to kill the RecordService Processes (Count) - {0}", targetProcesses.Length));

                                            foreach (Process tp in targetProcesses)
                                            {
                                                if (!tp.HasExited)
                                                {
                                                    log.Debug("[TargetServiceHandler] ServiceStatusController : Try to kill the RecordService Processes (WaitForExit..)");
                                                    // WaitForExit(1000) returns true as soon as the
                                                    // process exits, so Kill is called only on a process
                                                    // still alive after one second.
                                                    bool processExited = tp.WaitForExit(1000);                                                    
                                                    if (!processExited)
                                                    {
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The RecordService Processes was Killing..");
                                                        tp.Kill();
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The RecordService Processes was Killed");                                                        
                                                    }
                                                    // Close and Dispose release this Process object once
                                                    // the wait or kill is done.
                                                    tp.Close();
                                                    tp.Dispose();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : RecordService is not running.."));
                                        }

                                        // The same wait-then-kill sequence is used for each
                                        // following name. The names are ended in the order they
                                        // appear here.
                                        targetProcesses = Process.GetProcessesByName("RSWatchDogService");

                                        if (targetProcesses.Length > 0)
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : Try to kill the RSWatchDogService Processes (Count) - {0}", targetProcesses.Length));

                                            foreach (Process tp in targetProcesses)
                                            {
                                                if (!tp.HasExited)
                                                {
                                                    log.Debug("[TargetServiceHandler] ServiceStatusController : Try to kill the RSWatchDogService Processes (WaitForExit..)");
                                                    bool processExited = tp.WaitForExit(1000);
                                                    if (!processExited)
                                                    {
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The RSWatchDogService Processes was Killing..");
                                                        tp.Kill();
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The RSWatchDogService Processes was Killed");
                                                    }
                                                    tp.Close();
                                                    tp.Dispose();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : StorageService is not running.."));
                                        }

                                        targetProcesses = Process.GetProcessesByName("RSStorageService");

                                        if (targetProcesses.Length > 0)
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : Try to kill the StorageService Processes (Count) - {0}", targetProcesses.Length));

                                            foreach (Process tp in targetProcesses)
                                            {
                                                if (!tp.HasExited)
                                                {
                                                    log.Debug("[TargetServiceHandler] ServiceStatusController : Try to kill the StorageService Processes (WaitForExit..)");
                                                    bool processExited = tp.WaitForExit(1000);
                                                    if (!processExited)
                                                    {
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The StorageService Processes was Killing..");
                                                        tp.Kill();
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The StorageService Processes was Killed");
                                                    }
                                                    tp.Close();
                                                    tp.Dispose();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : StorageService is not running.."));
                                        }

                                        targetProcesses = Process.GetProcessesByName("RSMasterService");

                                        if (targetProcesses.Length > 0)
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : Try to kill the MasterService Processes (Count) - {0}", targetProcesses.Length));

                                            foreach (Process tp in targetProcesses)
                                            {
                                                if (!tp.HasExited)
                                                {
                                                    log.Debug("[TargetServiceHandler] ServiceStatusController : Try to kill the MasterService Processes (WaitForExit..)");
                                                    bool processExited = tp.WaitForExit(1000);
                                                    if (!processExited)
                                                    {
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The MasterService Processes was Killing..");
                                                        tp.Kill();
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The MasterService Processes was Killed");
                                                    }
                                                    tp.Close();
                                                    tp.Dispose();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : MasterService is not running.."));
                                        }

                                        // Last name in the sequence. After it, the tick falls
                                        // through to the counter step at the end of the method.
                                        targetProcesses = Process.GetProcessesByName("MediaGatewayService");

                                        if (targetProcesses.Length > 0)
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : Try to kill the MediaGatewayService Processes (Count) - {0}", targetProcesses.Length));

                                            foreach (Process tp in targetProcesses)
                                            {
                                                if (!tp.HasExited)
                                                {
                                                    log.Debug("[TargetServiceHandler] ServiceStatusController : Try to kill the MediaGatewayService Processes (WaitForExit..)");
                                                    bool processExited = tp.WaitForExit(1000);
                                                    if (!processExited)
                                                    {
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The MediaGatewayService Processes was Killing..");
                                                        tp.Kill();
                                                        log.Debug("[TargetServiceHandler] ServiceStatusController : The MediaGatewayService Processes was Killed");
                                                    }
                                                    tp.Close();
                                                    tp.Dispose();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : MediaGatewayService is not running.."));
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        log.Error(string.Format("[TargetServiceHandler] ServiceStatusController : The Service Processes was Killed : Exception - {0}", e.Message));
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error(string.Format("[TargetServiceHandler] ServiceStatusController : Exception - {0}", e.Message));
                        }
                        finally
                        {
                            if (sc != null)
                            {
                                sc.Dispose();
                                sc = null;
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception e)
            {
                // Catches anything the branch handlers let through, so no exception leaves the
                // timer callback, where an unhandled exception would end the process. The counter
                // step below still runs.
                log.Error(string.Format("[TargetServiceHandler] ServiceStatusController : Exception - {0}", e.Message));
            }
            
            // Counts this tick as unfinished, but only if it belongs to the current run, so ticks
            // from a replaced timer cannot advance the new run's timeout.
            lock (ServiceStatusControlLock)
            {
                if (ReferenceEquals(obj, ServiceStatusControlState))
                {
                    TimeoutCount++;
                }
            }
        
        }

        /// <summary>
        /// Returns as soon as the timer is armed. The first tick starts immediately on a
        /// thread-pool thread because the due time is 0, and progress shows only through listener
        /// reports.
        /// </summary>
        public void StartTargetServices()
        {
            log.Debug("[TargetServiceHandler] StartTargetServices : Service Control Status Change - Running");
            ServiceStatusControlStart(ServiceControllerStatus.Running);
        }

        /// <summary>
        /// Works like StartTargetServices but for servicesToStop. Calling it during a start run
        /// replaces that run, and a start tick still in progress is recognised as stale by its
        /// state reference.
        /// </summary>
        public void StopTargetServices()
        {
            log.Debug("[TargetServiceHandler] StopTargetServices : Service Control Status Change - Stopped");            
            ServiceStatusControlStart(ServiceControllerStatus.Stopped);
        }

        /// <summary>
        /// Arms a new run: resets the counter, tears down any previous timer and creates a new one
        /// with a freshly boxed state. All of this happens under ServiceStatusControlLock, so no
        /// tick can stop or count against a half-replaced run.
        /// </summary>
        private void ServiceStatusControlStart(ServiceControllerStatus controlStatus)
        {
            lock (ServiceStatusControlLock)
            {
                // Reset before the new state is published. A stale tick that reaches its counter
                // step afterwards fails the reference check and cannot add to this value.
                TimeoutCount = 0;
            

                if (ServiceStatusControlTimer != null)
                {
                    // Change(-1, -1) stops further callbacks before Dispose; a callback already
                    // executing on a pool thread can still finish after this point, but it no
                    // longer matches ServiceStatusControlState and leaves the new timer alone.
                    ServiceStatusControlTimer.Change(-1, -1);
                    ServiceStatusControlTimer.Dispose();
                    ServiceStatusControlTimer = null;
                }

                // The Timer field and the current state object are changed under
                // ServiceStatusControlLock from both the caller's thread and the callback thread.
                object state = controlStatus;
                ServiceStatusControlState = state;
                // The state field is assigned before the timer is created, so even a tick that
                // starts at once finds its own object current.
                ServiceStatusControlTimer = new Timer(new TimerCallback(ServiceStatusController), state, 0, HAEnvironment.TARGET_SERVICE_CONTROL_PERIOD);
            }
        }

        /// <summary>
        /// Stops the timer only if the given state is still the current one, and returns whether it
        /// did. The check and the stop happen under one lock, so a concurrent
        /// ServiceStatusControlStart cannot slip in between them.
        /// </summary>
        private bool ServiceStatusControlStopIfCurrent(object state, bool controlSuccess)
        {
            lock (ServiceStatusControlLock)
            {
                if (!ReferenceEquals(state, ServiceStatusControlState))
                {
                    return false;
                }

                ServiceStatusControlStop(controlSuccess);
                return true;
            }
        }

        /// <summary>
        /// Must be called with ServiceStatusControlLock held, as ServiceStatusControlStopIfCurrent
        /// does, because it reads and clears the shared timer field. It leaves
        /// ServiceStatusControlState unchanged, so a finishing tick of the stopped run still passes
        /// the reference check and adds to TimeoutCount until the next run resets it.
        /// </summary>
        private void ServiceStatusControlStop(bool controlSuccess)
        {
            if (ServiceStatusControlTimer != null)
            {
                ServiceStatusControlTimer.Change(-1, -1);
                ServiceStatusControlTimer.Dispose();
                ServiceStatusControlTimer = null;
            }
        }
        
        /// <summary>
        /// Runs each commandToStart line in its own cmd process, one after another, waiting up to
        /// 15 seconds for each. An exception on one line is caught inside the loop and the next
        /// line still runs. In the stop, initialization and termination variants, the first
        /// exception ends the whole list instead.
        /// </summary>
        public void StartCommandLine()
        {
            if (commandToStart.Count > 0)
            {
                Process p = null;
                
                try
                {
                    // A single ProcessStartInfo is shared by every line. cmd starts with no
                    // arguments, shows no window and reads its commands from redirected standard
                    // input.
                    ProcessStartInfo procStartInfo = new ProcessStartInfo();
                    procStartInfo.FileName = "cmd";
                    procStartInfo.RedirectStandardInput = true;
                    procStartInfo.RedirectStandardOutput = true;
                    procStartInfo.RedirectStandardError = true;
                    procStartInfo.UseShellExecute = false;
                    procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procStartInfo.CreateNoWindow = true;

                    foreach (string cmdLine in commandToStart)
                    {                        
                        try
                        {
                            p = new Process();
                            p.StartInfo = procStartInfo;
                            p.Start();
                            p.BeginOutputReadLine();
                            p.BeginErrorReadLine();

                            // A line containing ':' or '%' runs as written from cmd's inherited
                            // working directory. Any other line runs after cd /d into
                            // HA_HOME_PATH, where /d also lets cd switch drives. For example, net
                            // start X has neither character and runs from HA_HOME_PATH, while
                            // C:\tools\a.bat has a colon and runs as written.
                            if (cmdLine.Contains(":") || cmdLine.Contains("%"))
                            {
                                // The command line is written as configured, so cmd separates
                                // the program from its arguments.
                                p.StandardInput.Write(cmdLine + Environment.NewLine);
                            }
                            else
                            {
                                p.StandardInput.Write("cd /d " + HAEnvironment.HA_HOME_PATH + Environment.NewLine);
                                p.StandardInput.Write(cmdLine + Environment.NewLine);
                            }

                            log.Debug(string.Format("[TargetServiceHandler] StartCommandLine : cmd - {0}", cmdLine));
                            // Executed is reported once the line has been written to cmd, before
                            // it has run. A later Timeout report for the same line means cmd had
                            // not exited within 15 seconds.
                            fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|START_COMMAND|Excuted");


                            // Closing standard input gives cmd end of input, so it exits after
                            // running the written lines. Without this, cmd would keep waiting for
                            // input until the 15 second limit.
                            p.StandardInput.Dispose();

                            // Standard output and error are drained asynchronously and discarded,
                            // so a command that writes a lot of output does not block on a full
                            // pipe.
                            bool isExited = p.WaitForExit(15000);
                            if (!isExited)
                            {
                                // Kill() with no argument ends only the cmd process; programs that
                                // the command started are not ended by this call.
                                p.Kill();
                                log.Error(string.Format("[TargetServiceHandler] StartCommandLine: Timeout,  Command :{0}", cmdLine));
                                fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|START_COMMAND|Timeout");
                            }

                            p.Dispose();
                            p = null;
                        }
                        catch (Exception e)
                        {
                            // Logs the failing line and continues with the next one.
                            log.Error(string.Format("[TargetServiceHandler] StartCommandLine : Command :{0}, Exception Msg : {1}", cmdLine, e.Message));
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[TargetServiceHandler] StartCommandLine : Exception {0}", e.Message));
                }
                finally
                {
                    // p is non-null here only if a command did not reach its own Dispose. That
                    // process is killed if it is still running, then disposed.
                    if (p != null)
                    {
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                log.Debug("[TargetServiceHandler] StartCommandLine : Start Command Line Count 0");
            }
        }

        /// <summary>
        /// Runs commandToStop with the same sequence as StartCommandLine and reports under
        /// STOP_COMMAND. There is no per-line catch, so an exception on one line skips every later
        /// line, and finally kills and disposes the process that was in use.
        /// </summary>
        public void StopCommandLine()
        {
            if (commandToStop.Count > 0)
            {
                Process p = null;
                
                try
                {
                    ProcessStartInfo procStartInfo = new ProcessStartInfo();
                    procStartInfo.FileName = "cmd";
                    procStartInfo.RedirectStandardInput = true;
                    procStartInfo.RedirectStandardOutput = true;
                    procStartInfo.RedirectStandardError = true;
                    procStartInfo.UseShellExecute = false;
                    procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procStartInfo.CreateNoWindow = true;

                    foreach (string cmdLine in commandToStop)
                    {                        
                        p = new Process();
                        p.StartInfo = procStartInfo;
                        p.Start();
                        p.BeginOutputReadLine();
                        p.BeginErrorReadLine();

                        // Same rule as in StartCommandLine: lines with ':' or '%' run as written,
                        // and others run after cd /d into HA_HOME_PATH.
                        if (cmdLine.Contains(":") || cmdLine.Contains("%"))
                        {
                            p.StandardInput.Write(cmdLine + Environment.NewLine);
                        }
                        else
                        {
                            p.StandardInput.Write("cd /d " + HAEnvironment.HA_HOME_PATH + Environment.NewLine);
                            p.StandardInput.Write(cmdLine + Environment.NewLine);
                        }
                        log.Debug(string.Format("[TargetServiceHandler] StopCommandLine : cmd - {0}", cmdLine));
                        fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|STOP_COMMAND|Excuted");

                        p.StandardInput.Dispose();

                        // Each line gets up to 15000 ms, so four lines that all hang hold the
                        // caller for about a minute.
                        bool isExited = p.WaitForExit(15000);
                        if (!isExited)
                        {
                            p.Kill();
                            log.Error(string.Format("[TargetServiceHandler] StopCommandLine : Timeout,  Command :{0}", cmdLine));
                            fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|STOP_COMMAND|Timeout");
                        }

                        p.Dispose();
                        p = null;
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[TargetServiceHandler] StopCommandLine : Exception {0}", e.Message));
                }
                finally
                {
                    if (p != null)
                    {
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                log.Debug("[TargetServiceHandler] StopCommandLine : Stop Command Line Count 0");
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the ServiceName of every service that
        /// GetServices returns. A configured entry must match that name in the same case; any other
        /// spelling or case is reported as LoadFailed.
        /// </summary>
        private bool DoesServiceExist(string serviceName)
        {
            ServiceController[] services = ServiceController.GetServices();
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceName)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Runs commandToInitialization the same way as StopCommandLine and reports under
        /// INIT_COMMAND; the first exception ends the list.
        /// </summary>
        public void InitializationCommandLine()
        {
            if (commandToInitialization.Count > 0)
            {
                Process p = null;
                
                try
                {
                    ProcessStartInfo procStartInfo = new ProcessStartInfo();
                    procStartInfo.FileName = "cmd";
                    procStartInfo.RedirectStandardInput = true;
                    procStartInfo.RedirectStandardOutput = true;
                    procStartInfo.RedirectStandardError = true;
                    procStartInfo.UseShellExecute = false;
                    procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procStartInfo.CreateNoWindow = true;

                    foreach (string cmdLine in commandToInitialization)
                    {                        
                        p = new Process();
                        p.StartInfo = procStartInfo;
                        p.Start();
                        p.BeginOutputReadLine();
                        p.BeginErrorReadLine();

                        if (cmdLine.Contains(":") || cmdLine.Contains("%"))
                        {
                            p.StandardInput.Write(cmdLine + Environment.NewLine);
                        }
                        else
                        {
                            p.StandardInput.Write("cd /d " + HAEnvironment.HA_HOME_PATH + Environment.NewLine);
                            p.StandardInput.Write(cmdLine + Environment.NewLine);
                        }
                        log.Debug(string.Format("[TargetServiceHandler] InitializationCommandLine : cmd - {0}", cmdLine));
                        fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|INIT_COMMAND|Excuted");

                        p.StandardInput.Dispose();

                        // Timeout is reported after the earlier Executed report for the same line,
                        // so the listener sees both.
                        bool isExited = p.WaitForExit(15000);
                        if (!isExited)
                        {
                            p.Kill();
                            log.Error(string.Format("[TargetServiceHandler] InitializationCommandLine: Timeout,  Command : {0}", cmdLine));
                            fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|INIT_COMMAND|Timeout");
                        }

                        p.Dispose();
                        p = null;
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[TargetServiceHandler] InitializationCommandLine : Exception {0}", e.Message));
                }
                finally
                {
                    if (p != null)
                    {
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                log.Debug("[TargetServiceHandler] InitializationCommandLine : Initialization Command Line Count 0");
            }
        }

        /// <summary>
        /// Runs commandToTermination the same way as InitializationCommandLine and reports under
        /// FINISH_COMMAND.
        /// </summary>
        public void TerminationCommandLine()
        {
            if (commandToTermination.Count > 0)
            {
                Process p = null;
                
                try
                {
                    ProcessStartInfo procStartInfo = new ProcessStartInfo();
                    procStartInfo.FileName = "cmd";
                    procStartInfo.RedirectStandardInput = true;
                    procStartInfo.RedirectStandardOutput = true;
                    procStartInfo.RedirectStandardError = true;
                    procStartInfo.UseShellExecute = false;
                    procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procStartInfo.CreateNoWindow = true;

                    foreach (string cmdLine in commandToTermination)
                    {                        
                        p = new Process();
                        p.StartInfo = procStartInfo;
                        p.Start();
                        p.BeginOutputReadLine();
                        p.BeginErrorReadLine();

                        if (cmdLine.Contains(":") || cmdLine.Contains("%"))
                        {
                            p.StandardInput.Write(cmdLine + Environment.NewLine);
                        }
                        else
                        {
                            p.StandardInput.Write("cd /d " + HAEnvironment.HA_HOME_PATH + Environment.NewLine);
                            p.StandardInput.Write(cmdLine + Environment.NewLine);
                        }
                        log.Debug(string.Format("[TargetServiceHandler] TerminationCommandLine : cmd - {0}", cmdLine));
                        fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|FINISH_COMMAND|Excuted");

                        p.StandardInput.Dispose();

                        bool isExited = p.WaitForExit(15000);
                        if (!isExited)
                        {
                            p.Kill();
                            log.Error(string.Format("[TargetServiceHandler] TerminationCommandLine: Timeout,  Command : {0}", cmdLine));
                            fileMessageListener.OnTargetServiceFileListChanged(cmdLine + "|FINISH_COMMAND|Timeout");
                        }

                        p.Dispose();
                        p = null;
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[TargetServiceHandler] TerminationCommandLine : Exception {0}", e.Message));
                }
                finally
                {
                    if (p != null)
                    {
                        if (!p.HasExited)
                        {
                            p.Kill();
                        }

                        p.Dispose();
                        p = null;
                    }
                }
            }
            else
            {
                log.Debug("[TargetServiceHandler] TerminationCommandLine : Termination Command Line Count 0");
            }
        }

        /// <summary>
        /// Applies one startup type to every start service through sc config. Results are not
        /// collected, so a failure on one service does not stop the rest and shows only in the log.
        /// An empty list does nothing.
        /// </summary>
        public void ChangeTargetServiceStartType(ServiceStartType startType)
        {
            if (servicesToStart.Count > 0)
            {
                foreach (string serviceName in servicesToStart)
                {
                    SetServiceStartType(serviceName, startType);
                }
            }
        }

        /// <summary>
        /// Resolves the name through GetServiceName, then runs sc config with the string form of
        /// startType. A true result only means cmd ran without an exception, not that sc accepted
        /// the change. A name that resolves to null gives false without running anything.
        /// </summary>
        private bool SetServiceStartType(string serviceName, ServiceStartType startType)
        {
            try
            {
                serviceName = GetServiceName(serviceName);

                bool result = false;                

                if (serviceName != null)
                {
                    // The name is quoted so a name containing spaces stays one argument. sc
                    // expects a space between start= and its value, which is why the space is
                    // written after the equals sign.
                    result = cmdExcuter("sc config \"" + serviceName + "\" start= " + startType);
                }

                return result;
            }
            catch (Exception e)
            {
                log.Error(string.Format("[TargetServiceHandler] SetServiceStartType : Exception - {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Runs one command through cmd from HA_HOME_PATH and waits up to 15 seconds, killing cmd
        /// if it has not exited by then. It returns true whenever no exception was thrown,
        /// including after a timeout kill, and false only when starting or writing failed. Standard
        /// error is not redirected.
        /// </summary>
        private bool cmdExcuter(string strCmd)
        {
            try
            {
                Process oProcess = new Process();

                oProcess.StartInfo.FileName = "cmd.exe";
                oProcess.StartInfo.UseShellExecute = false;
                oProcess.StartInfo.RedirectStandardInput = true;
                oProcess.StartInfo.RedirectStandardOutput = true;
                oProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                oProcess.StartInfo.CreateNoWindow = true;
                oProcess.Start();

                // Changing to HA_HOME_PATH first makes relative paths in the command resolve
                // there.
                oProcess.StandardInput.Write("cd /d " + HAEnvironment.HA_HOME_PATH + Environment.NewLine);
                oProcess.StandardInput.WriteLine(strCmd);

                // Closing input lets cmd exit after the command instead of waiting for more input
                // until the timeout.
                oProcess.StandardInput.Dispose();

                bool isExited = oProcess.WaitForExit(15000);
                if (!isExited)
                {
                    oProcess.Kill();
                }

                oProcess.Dispose();

                return true;
            }
            catch (Exception e)
            {
                log.Error(string.Format("[TargetServiceHandler] cmdExcuter : Exception - {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Returns the ServiceName reported by a controller built from the given name. It returns
        /// null for null input, and also when building or reading the controller throws.
        /// </summary>
        private string GetServiceName(string name)
        {
            if (name != null)
            {
                ServiceController service = null;

                try
                {
                    string serviceName = null;

                    service = new ServiceController(name);
                    serviceName = service.ServiceName;

                    return serviceName;
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[TargetServiceHandler] GetServiceName : Exception - {0}", e.Message));
                    return null;
                }
                finally
                {
                    service.Dispose();
                }
            }

            return null;
        }


        /// <summary>
        /// Fills all six lists from a chain of readers, then aligns the startup mode of each start
        /// service. The readers are processed in order: one TargetService.ini per directory listed
        /// in CLIENT_TARGETSERVICE_PATH, then the main list file, so directory entries come first.
        /// If opening any file throws, loading stops before parsing, every list stays empty, and no
        /// startup mode is changed.
        /// </summary>
        private void LoadServiceList()
        {
            string line = null;

            FileStream istrm = null;
            StreamReader sr = null;

            List<StreamReader> srReader = new List<StreamReader>();

            string servicePath;

            DirectoryInfo rsFolder = new DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);
            DirectoryInfo nsaFolder = new DirectoryInfo(HAEnvironment.NETI_WARE_FOLDER);

            // The alternate list path is used only when RECORDINGSERVER_FOLDER is missing and
            // NETI_WARE_FOLDER exists. Every other combination, including both folders missing,
            // uses SERVICE_LIST_CONFIGURATION_PATH.
            if (false == rsFolder.Exists && true == nsaFolder.Exists)
            {
                servicePath = HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH_SOLRALIX;
            }
            else
            {
                servicePath = HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH;
            }
            log.Info(string.Format("[TargetServiceHandler] LoadServiceList : servicePath - {0}", servicePath));

            try
            {
                // Each non-empty line of this file is a directory path. FileShare.ReadWrite lets
                // another process keep the file open for writing while it is read.
                StreamReader clistReader = new StreamReader(new FileStream(HAEnvironment.CLIENT_TARGETSERVICE_PATH, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default);

                string directoryName;
                while ((directoryName = clistReader.ReadLine()) != null)
                {
                    if (directoryName != null)
                    {
                        if (directoryName.Length != 0)
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
                            log.Debug(string.Format("[TargetServiceHandler] LoadServiceList : exist folder {0}///{1}", directoryName,directoryInfo.Exists));

                            // Both the directory and its TargetService.ini must exist at the
                            // moment of the check. The file path is built by appending a backslash
                            // and the file name to the line as written.
                            if (directoryInfo.Exists && File.Exists(directoryName + "\\TargetService.ini"))
                            {
                                // A listed directory without TargetService.ini is skipped.
                                srReader.Add(new StreamReader(new FileStream(directoryName + "\\TargetService.ini", FileMode.Open, FileAccess.Read, FileShare.Read), Encoding.Default));                                
                            }
                        }
                    }
                }
                
                // The main list file is read last. If it is missing, the exception discards the
                // directory readers already collected and nothing is loaded.
                istrm = new FileStream(servicePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(istrm, Encoding.Default);
                srReader.Add(sr);
                
            }
            catch (Exception e)
            {
                log.Error(string.Format("[TargetServiceHandler] LoadServiceList : Exception - {0}", e.Message));
                return;
            }

            // itemIndex is shared by all readers and is not reset for each file. Lines before the
            // first header of a file therefore go to the section where the previous file ended. In
            // the first file such lines keep index 0, fall to the default case and are dropped.
            int itemIndex = 0;

            foreach (StreamReader actSR in srReader)
            {
                while ((line = actSR.ReadLine()) != null)
                {
                    // Headers must match exactly, including case, with no leading or trailing
                    // spaces. Any other line is treated as an entry of the current section.
                    if (line == "[Service Start]")
                    {
                        itemIndex = 1;
                    }
                    else if (line == "[Service Stop]")
                    {
                        itemIndex = 2;
                    }
                    else if (line == "[Command Line Service Start]")
                    {
                        itemIndex = 3;
                    }
                    else if (line == "[Command Line Service Stop]")
                    {
                        itemIndex = 4;
                    }
                    else if (line == "[Command Line Initialization]")
                    {
                        itemIndex = 5;
                    }
                    else if (line == "[Command Line Termination]")
                    {
                        itemIndex = 6;
                    }
                    else
                    {
                        // Only truly empty lines are skipped. A line of spaces is kept as an
                        // entry, and in a service section it then fails the existence check.
                        if (line == "")
                        {
                            continue;
                        }
                        // Service entries are checked against the installed services before they
                        // are stored; command entries are stored without a check. For example,
                        // under [Service Start] an installed name A is added and reported as
                        // A|START_SERVICE|Loaded. A name B that is not installed is reported as
                        // B|START_SERVICE|LoadFailed and left out.
                        if ((itemIndex == 1) || (itemIndex == 2))
                        {
                            log.Debug(string.Format("[TargetServiceHandler] ServiceStatusController : serviceName {0}// {1}", line, DoesServiceExist(line)));
                            if (DoesServiceExist(line) == false)
                            {
                                if (itemIndex == 1)
                                {
                                    fileMessageListener.OnTargetServiceFileListChanged(line + "|START_SERVICE|LoadFailed");
                                }
                                else
                                { fileMessageListener.OnTargetServiceFileListChanged(line + "|STOP_SERVICE|LoadFailed"); }
                                continue;
                            }
                        }


                        switch (itemIndex)
                        {
                            case 1:
                                servicesToStart.Add(line);
                                fileMessageListener.OnTargetServiceFileListChanged(line + "|START_SERVICE|Loaded");
                                break;

                            case 2:
                                servicesToStop.Add(line);
                                fileMessageListener.OnTargetServiceFileListChanged(line + "|STOP_SERVICE|Loaded");
                                break;

                            case 3:
                                commandToStart.Add(line);
                                fileMessageListener.OnTargetServiceFileListChanged(line + "|START_COMMAND|Loaded");
                                break;

                            case 4:
                                commandToStop.Add(line);
                                fileMessageListener.OnTargetServiceFileListChanged(line + "|STOP_COMMAND|Loaded");
                                break;

                            case 5:
                                commandToInitialization.Add(line);
                                fileMessageListener.OnTargetServiceFileListChanged(line + "|INIT_COMMAND|Loaded");
                                break;

                            case 6:
                                commandToTermination.Add(line);
                                fileMessageListener.OnTargetServiceFileListChanged(line + "|FINISH_COMMAND|Loaded");
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            // For each start service, the desired mode from GetServiceStartMode is compared
            // case-insensitively with the current mode from GetRealStartupType.
            // SetServiceStartTypeByObject is called only when they differ. For example, desired
            // Automatic against a current Auto, which is normalised to Automatic, matches and
            // changes nothing. Desired Manual against Automatic triggers a change.
            if (servicesToStart.Count > 0)
            {
                foreach (string serviceName in servicesToStart)
                {
                    string getServiceStartMode = GetServiceStartMode(serviceName);
                    log.Info(string.Format("[TargetServiceHandler] LoadServiceList : Startup Type Result by Client Mode :::{0}", getServiceStartMode));

                    string getCurrentType = GetRealStartupType(serviceName);
                    log.Info(string.Format("[TargetServiceHandler] LoadServiceList : Startup Type Result by Current :::{0}", getCurrentType));

                    // When GetRealStartupType finds no matching service it returns an empty
                    // string, which never matches. The change is then attempted, with all its
                    // retries, on every load.
                    if (string.Compare(getServiceStartMode, getCurrentType, true) != 0)
                    {
                        SetServiceStartTypeByObject(serviceName, getServiceStartMode);
                    }
                }
            }
        }

        /// <summary>
        /// Escapes a value for a single-quoted WQL string literal: backslashes are doubled first,
        /// then each single quote gets a backslash. The order matters, because escaping quotes
        /// first would let the second step double the backslash just added. For example, a\b'c
        /// becomes a\\b\'c. Null stays null, and the callers' string concatenation turns it into an
        /// empty name.
        /// </summary>
        private static string EscapeWql(string value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Sets the startup mode with ChangeStartMode on the Win32_Service object for servicename,
        /// then checks the result by reading the mode back. The object is addressed by service
        /// Name, while GetRealStartupType looks services up by display name plus " Service". The
        /// read-back therefore matches only when both lookups reach the same service.
        /// </summary>
        private void SetServiceStartTypeByObject(string servicename, string startType)
        {
            ManagementPath wmiPath = new ManagementPath();
            ManagementBaseObject outParams = null;

            wmiPath.Server = Environment.MachineName;
            wmiPath.NamespacePath = @"root\CIMV2";
            // The object path uses the escaped key name inside single quotes, on the local
            // machine's name in the root\CIMV2 namespace.
            wmiPath.RelativePath = @"Win32_Service.Name='" + EscapeWql(servicename) + "'";

            using (ManagementObject service = new ManagementObject(wmiPath))
            {
                ManagementBaseObject _inParams = null;
                int paramsTryCount = 0;
                // Makes up to six attempts, with tryCount 0 through 5 and one second apart, to get
                // the method parameters. If every attempt fails, _inParams stays null and the
                // method returns without changing anything.
                while (_inParams == null && paramsTryCount <= 5)
                {
                    try
                    {
                        _inParams = service.GetMethodParameters("ChangeStartMode");
                    }
                    catch
                    {
                        paramsTryCount++;
                        Thread.Sleep(1000);
                        log.Error(string.Format("[TargetServiceHandler] SetServiceStartTypeByObject : service.GetMethodParameters retry:{0}", paramsTryCount));
                    }
                }
                if (_inParams != null)
                {
                    // startType is the Automatic or Manual string produced by GetServiceStartMode.
                    _inParams["startmode"] = startType;

                    int tryCount = 0;
                    bool Updated = false;

                    // Each pass invokes ChangeStartMode, reads the mode back and adds one to
                    // tryCount on both the match and the mismatch path. The loop therefore runs
                    // seven passes, tryCount 0 to 6, and breaks on the seventh after its
                    // invocation. A match sleeps 1000 ms and a mismatch 1500 ms, so the six sleeps
                    // take between about 6 and 9 seconds. Updated stays true once any of the first
                    // six reads has matched.
                    while (true)
                    {
                        log.Info(string.Format("[TargetServiceHandler] SetServiceStartTypeByObject : InvokeMethod ChangeStartMode {0} tryCount {1}", startType, tryCount));

                        // Invoked on every pass, including passes after the mode already matched.
                        // Its output parameters are not inspected.
                        outParams = service.InvokeMethod("ChangeStartMode", _inParams, null);

                        string realLevel = GetRealStartupType(servicename);
                        log.Info(string.Format("[TargetServiceHandler] SetServiceStartTypeByObject : GetReal Startup type {0}", realLevel));

                        if (tryCount > 5)
                        {
                            if (Updated)
                            {
                                log.Info(string.Format("[TargetServiceHandler] SetServiceStartTypeByObject : change startup type ok - {0}", startType));
                            }
                            else
                            {
                                log.Info(string.Format("[TargetServiceHandler] SetServiceStartTypeByObject : Startup type change Fail"));
                            }
                            if (_inParams != null)
                            {
                                _inParams.Dispose();
                            }
                            if (outParams != null)
                            {
                                outParams.Dispose();
                            }

                            if (wmiPath != null)
                            {

                                wmiPath = null;
                            }


                            break;
                        }

                        if (string.Compare(realLevel, startType, true) == 0)
                        {
                            tryCount = tryCount + 1;
                            Updated = true;
                            Thread.Sleep(1000);

                            if (tryCount < 6)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            Thread.Sleep(1500);
                            tryCount = tryCount + 1;
                            log.Info(string.Format("[TargetServiceHandler] SetServiceStartTypeByObject : retry {0}", tryCount));
                        }

                    }//end while

                }

            }
        }

        /// <summary>
        /// Maps the client's IsActive flag, read fresh from the configuration file, to a
        /// Win32_Service start mode. An active or unreadable configuration gives Automatic, and an
        /// inactive one gives Manual. servicename is only logged.
        /// </summary>
        private string GetServiceStartMode(string servicename)
        {

            ClientConfigurations configData = getClientConfig();

            log.Info(string.Format("[TargetServiceHandler] getServiceStartMode : configData.IsActive:::{0}", configData != null ? (object)configData.IsActive : "null"));
            log.Info(string.Format("[TargetServiceHandler] getServiceStartMode : servicename:::{0}", servicename));

            string retMode = "Manual";
            bool isActive = true;

            // When the configuration cannot be read, isActive stays true, so the default is
            // "Automatic".
            if (configData != null)
            {
                isActive = configData.IsActive;
            }

            if (isActive == true)
            {
                retMode = "Automatic";

            }

            if (configData != null)
            {
                configData.Dispose();
            }
            return retMode;
        }

        /// <summary>
        /// Starts each service in servicesToStart. A service reading Running or StartPending is
        /// reported as Started(Active) and left alone. A Stopped or StopPending service gets Start,
        /// a wait of up to 10 seconds for Running, a Retry(n) report and a 3 second pause.
        /// InvalidOperationException ends the attempts for that service, and any other exception
        /// counts as an attempt.
        /// </summary>
        private void startServiceByActiveMode()
        {
            foreach (string serviceName in servicesToStart)
            {
                ServiceController sc = new ServiceController(serviceName);
                TimeSpan timeout = TimeSpan.FromMilliseconds(10000);
                int ReTryCount = 1;
                // ReTryCount starts at 1 and the loop condition requires it to be at most 5. Since
                // every Start call or caught exception adds one, each service gets at most five
                // start attempts.
                do
                {
                    try
                    {
                        if (ReTryCount > 5)
                        {
                            log.Info(string.Format("[TargetServiceHandler] startServiceByActiveMode serviceName {0} over retry count {1}", serviceName, ReTryCount));
                            fileMessageListener.OnTargetServiceFileListChanged(serviceName + "|START_SERVICE|Failed(Active)");
                            break;
                        }

                        // Running or StartPending counts as done: Started(Active) is reported and
                        // the loop for this service ends.
                        if (sc.Status == ServiceControllerStatus.Running || sc.Status == ServiceControllerStatus.StartPending)
                        {
                            log.Info(string.Format("[TargetServiceHandler] startServiceByActiveMode{0} start end //{1}", serviceName, sc.Status));
                            fileMessageListener.OnTargetServiceFileListChanged(serviceName + "|START_SERVICE|Started(Active)");
                            break;
                        }

                        if (sc.Status == ServiceControllerStatus.Stopped || sc.Status == ServiceControllerStatus.StopPending)
                        {
                            log.Info(string.Format("[TargetServiceHandler] startServiceByActiveMode {0} Start try {1}", serviceName, ReTryCount));
                            sc.Start();
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            log.Info(string.Format("[TargetServiceHandler] startServiceByActiveMode waitForStatus After"));
                            fileMessageListener.OnTargetServiceFileListChanged(serviceName + string.Format("|START_SERVICE|Retry({0})", ReTryCount));
                            Thread.Sleep(3000);
                            ReTryCount++;
                        }
                    }
                    catch (System.InvalidOperationException)
                    {
                        // An InvalidOperationException ends the attempts for this service without
                        // a Started report.
                        log.Error(string.Format("[TargetServiceHandler] startServiceByActiveMode : info: alerady starting by StartUp Type automatic"));
                        break;
                    }
                    catch (Exception se)
                    {
                        log.Error(string.Format("[TargetServiceHandler] startServiceByActiveMode : error: {0}", se.ToString()));
                        ReTryCount++;
                    }

                } while (ReTryCount <= 5 && (sc.Status != ServiceControllerStatus.Running && sc.Status != ServiceControllerStatus.StartPending));

                if (sc != null)
                {
                    sc.Dispose();
                    sc = null;
                }
            }
        }


        /// <summary>
        /// Deserializes ClientConfigurations from CLIENT_CONFIGURATION_PATH, returning null when
        /// reading fails. OpenOrCreate creates a missing file empty, and deserializing an empty
        /// stream throws. So on a machine without the file, this returns null and leaves an empty
        /// file behind, and GetServiceStartMode then falls back to Automatic.
        /// </summary>
        private ClientConfigurations getClientConfig()
        {
            ClientConfigurations configData = null;
            FileStream fs = null;
            XmlSerializer xmlSerializer = null;

            try
            {
                fs = new FileStream(HAEnvironment.CLIENT_CONFIGURATION_PATH, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                xmlSerializer = new XmlSerializer(typeof(ClientConfigurations));

                configData = (ClientConfigurations)xmlSerializer.Deserialize(fs);

                return configData;

            }
            catch (Exception e)
            {
                log.Error(string.Format("[TargetServiceHandler] LoadConfiguration : Exception - {0}", e.Message));
                return configData;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }

                if (configData != null)
                {
                    configData.Dispose();
                    configData = null;
                }

                if (xmlSerializer != null)
                {
                    xmlSerializer = null;
                }
            }
        }

        /// <summary>
        /// Returns the current start mode of the service whose display name is serviceName followed
        /// by " Service", or an empty string when none matches. If several services match, the last
        /// one returned wins.
        /// </summary>
        private string GetRealStartupType(string serviceName)
        {

            log.Info(string.Format("[TargetServiceHandler] Get real StartupType : start!!"));
            string mode = String.Empty;

            // The query matches DisplayName, not Name. For example, an entry X matches only a
            // service whose display name is exactly "X Service".
            string wmiQuery = @"Select StartMode from Win32_Service where DisplayName='" + EscapeWql(serviceName) + " Service'";
            ManagementObjectSearcher wmiSearcher = null;
            ManagementObjectCollection queryCollection = null;

            int tryCount = 0;
            // Makes up to six attempts, one second apart, to run the query.
            while (queryCollection == null && tryCount <= 5)
            {
                try
                {
                    wmiSearcher = new ManagementObjectSearcher(wmiQuery);
                    queryCollection = wmiSearcher.Get();
                }
                catch
                {
                    tryCount++;
                    Thread.Sleep(1000);
                    log.Error(string.Format("[TargetServiceHandler] GetRealStartupType : wmi.Get retry:{0}", tryCount));
                }
            }

            foreach (ManagementBaseObject item in queryCollection)
            {
                mode = item["StartMode"].ToString();
            }

            if (wmiSearcher != null)
            {
                wmiSearcher.Dispose();
            }
            if (queryCollection != null)
            {
                queryCollection.Dispose();
            }

            // Win32_Service reports automatic start as Auto, while ChangeStartMode and
            // GetServiceStartMode use Automatic. Rewriting it here lets LoadServiceList and
            // SetServiceStartTypeByObject compare the two with a case-insensitive match. Manual
            // and other values pass through as reported.
            if (string.Compare(mode, "Auto", true) == 0)
            {
                mode = "Automatic";
            }

            log.Info(string.Format("[TargetServiceHandler] Get real StartupType : {0}", mode));
            return mode;
        }

    }
}
