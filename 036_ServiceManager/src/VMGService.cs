/*
 * Keeps the single VMG process running. A periodic timer checks liveness and, when VMG is judged
 * dead, kills every process named VMG and launches VMG.exe from the registry's Path. Within a
 * minute of construction or of the latest VMG.exe creation seen by a WMI watcher, any running VMG
 * process counts as alive. After that, a registry heartbeat must be under 30 s old. The interval
 * and on/off switch come from INI_VALUE, so the initial values (10 s, on) apply unless
 * ReadIniConfig has run.
 */
using System;
using System.Timers;
using System.Diagnostics;
using System.Management;
using System.IO;



namespace ServiceManager
{
    public class VMGServiceEvtArg : EventArgs
    {
        public string Title;
        public string Detail;

        public VMGServiceEvtArg(string title, string detail)
        {
            this.Title = title;
            this.Detail = detail;
        }
    }

    class VMGService
    {
        public delegate void VMGServiceEvtArgHandler(object sender, VMGServiceEvtArg e);

        /// <summary>
        /// Raised on the timer's thread-pool thread, not on the thread that subscribed.
        /// </summary>
        public event VMGServiceEvtArgHandler eventOccured;

        private Timer vmgCheckTimer = null;
        private bool isStarted = false;
        private uint vmgCheckTimerDuration = 10000; // 10초
        ManagementEventWatcher m_ProcessWatcher; // for Process starttime
        private long m_ProcessStartTime = 0;

        public VMGService()
        {
            m_ProcessStartTime = DateTime.Now.Ticks;
            string queryString =
                    "SELECT * FROM __InstanceCreationEvent WITHIN  1 " +
                     "WHERE TargetInstance ISA 'Win32_Process' " +
                     "AND TargetInstance.Name = 'VMG.exe'";
            m_ProcessWatcher = new ManagementEventWatcher(queryString);
            m_ProcessWatcher.EventArrived +=  new EventArrivedEventHandler(watcher_EventArrived);
            m_ProcessWatcher.Start();
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object; until then the watcher keeps
        /// polling.
        /// </summary>
        ~VMGService()
        {
            this.m_ProcessWatcher.Stop();
        }
        
        private void watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            m_ProcessStartTime = DateTime.Now.Ticks;
        }    
        public bool Start()
        {
            if (isStarted) return true;
            else
            {
                StartTimer();
                this.isStarted = true;
                return true;
            }
        }
        public bool Stop()
        {
            if (isStarted == false) return true;
            else
            {
                StopTimer();
                this.isStarted = false;
            }
            return true;
        }

        private void StartTimer()
        {
            StopTimer();

            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            try
            {
                // INI_VALUE holds seconds: 30 gives 30000 ms. An out-of-range 5 gives 5000, so
                // 10000 is used and "10" goes through SetIniValue, which also updates the cached
                // field. That write needs Path; otherwise a message box appears and -1 is
                // returned.
                vmgCheckTimerDuration = (uint)(INI_VALUE.DURATION_VMG_ALIVECHECK * 1000);
                if (vmgCheckTimerDuration < 10000 || vmgCheckTimerDuration > 300000) // 10sec ~ 300sec 
                {
                    vmgCheckTimerDuration = 10000;
                    INI_VALUE.SetIniValue("DURATION_VMG_ALIVECHECK", (vmgCheckTimerDuration / 1000).ToString());
                }                
            }
            catch
            {
                vmgCheckTimerDuration = 10000; // default
            }
            this.vmgCheckTimer = new Timer(vmgCheckTimerDuration); // 10초마다 체크
            this.vmgCheckTimer.Elapsed += new ElapsedEventHandler(vmgCheckTimer_Elapsed);
            this.vmgCheckTimer.Start();
        }
        private void StopTimer()
        {
            if (this.vmgCheckTimer != null)
            {
                this.vmgCheckTimer.Stop();
                this.vmgCheckTimer.Elapsed -= new ElapsedEventHandler(vmgCheckTimer_Elapsed);

                this.vmgCheckTimer.Dispose();
                this.vmgCheckTimer = null;
            }
        }

        private void vmgCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped even when the check is disabled; the catch below ensures the
            // restart at the end always runs.
            StopTimer(); // 10초마다 체크하는 타이머지만 점검이 10초 이상 걸릴 수 있기 때문에
            try
            {
            if (INI_VALUE.USE_VMG_ALIVE_CHECK)
            {
                if (IsVMGAlive() == false)
                {
                    // eventOccured fires only when the setup folder is null. An exception from
                    // Process.Start is caught below, and StartTimer still runs.
                    if (TurnOnVMG())
                    {
                    }
                    else
                    {
                        Console.WriteLine("Cannot turn on VMG!!");
                        VMGServiceEvtArg args = new VMGServiceEvtArg("Error", "Cannot turn on VMG");
                        if (eventOccured != null) eventOccured(this, args);
                    }
                }
            }
            }
            catch (Exception ex)
            {
                Console.WriteLine("VMG alive check failed: " + ex.Message);
            }
            StartTimer(); // restart
        }

        private bool IsVMGAlive()
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            string aliveTimeStr = regUtil.ReadVMGReg("LastCheckTicks");
            long aliveTime = 0;

            // 600,000,000 ticks is 60 s. In this window the heartbeat is ignored and the presence
            // of any process named VMG decides; when none exists, a restart follows and its
            // creation event opens a new window.
            if (DateTime.Now.Ticks - m_ProcessStartTime < 600000000) // 60sec = 60*10000000
            {
                // 프로세스 실행후 시간체크 전이라도 vmg가 프로세스가 있으면 1분 까지는 살아 있다 친다.(경쟁실험)
                // taskman으로 실행한 프로세스를 watcher로 체크를 못해서 추가한 코드                
                Process[] vmgprocess = Process.GetProcessesByName("VMG");
                if (vmgprocess.Length == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            // The heartbeat must be under 30 s old; a missing or unparsable value counts as dead.
            if (aliveTimeStr != null && long.TryParse(aliveTimeStr, out aliveTime))
            {
                if (DateTime.Now.Ticks - aliveTime < 300000000) // 30sec = 30*10000000
                {
                    return true;
                }
            }
            return false;
        }

        private bool TurnOnVMG()
        {
            // kill exist process
            Process[] vmgprocess = Process.GetProcessesByName("VMG");
            if (vmgprocess.Length > 0)
            {
                // Every process named VMG is killed; a failed Kill throws before the launch and is
                // caught by the tick handler.
                foreach (Process proc in vmgprocess)
                {
                    // kill process
                    proc.Kill();
                }
            }
            System.Threading.Thread.Sleep(2000); // 2초 대기
            // start vmg app
            string setupPath = GetVMGSetupFolder();
            if (setupPath != null)
            {
                // VMG.exe is started with no arguments.
                Process.Start(System.IO.Path.Combine(setupPath, "VMG.exe"));
                return true;
            }
            return false;
        }

        private string GetVMGSetupFolder()
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            return regUtil.ReadVMGReg("Path");
        }
    }
}
