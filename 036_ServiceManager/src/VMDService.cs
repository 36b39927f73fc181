/*
 * Keeps a VMD process running. When the useVMDAliveCheck setting contains "on", a timer
 * periodically checks whether VMD is alive; if it is not, the code kills any VMD processes and
 * relaunches VMD.exe from the registered Path folder. VMD is judged alive by process presence for
 * one minute after construction or after a vmd.exe start is seen, and afterwards by how fresh the
 * LastCheckTicks registry value is. Settings come from SVMRegistryUtil.Instance, and outcomes
 * reach subscribers through eventOccured.
 */
using System;
using System.Timers;
using System.Management;
using System.Diagnostics;

namespace ServiceManager
{
    public class VMDServiceEvtArg : EventArgs
    {
        public string Title;
        public string Detail;

        public VMDServiceEvtArg( string title, string detail )
        {
            Title = title;
            Detail = detail;
        }
    }

    class VMDService
    {
        public delegate void VMDServiceEvtArgHandler(Object sender, VMDServiceEvtArg e);
        /// <summary>
        /// Raised from the timer's Elapsed handler, which runs on a thread-pool thread because no
        /// SynchronizingObject is set, so UI subscribers have to marshal the call themselves.
        /// </summary>
        public event VMDServiceEvtArgHandler eventOccured;

        private System.Timers.Timer vmdCheckTimer = null;
        private bool isStarted = false;
        private uint vmdCheckTimerDuration = 10000;

        private ManagementEventWatcher m_ProcessWatcher;
        /// <summary>
        /// DateTime ticks (100 ns units) marking the start of the grace window that IsVMDAlive
        /// uses.
        /// </summary>
        private long m_ProcessStartTime = 0;

        public VMDService()
        {
            m_ProcessStartTime = DateTime.Now.Ticks;

            // WMI polls every second for new Win32_Process instances named vmd.exe. The watcher
            // runs from construction onward, independent of Start and Stop.
            string queryStr = @"SELECT * FROM __InstanceCreationEvent WITHIN  1 WHERE TargetInstance ISA 'Win32_Process' AND TargetInstance.Name = 'vmd.exe'";
            m_ProcessWatcher = new ManagementEventWatcher(queryStr);
            m_ProcessWatcher.EventArrived += new EventArrivedEventHandler(watcher_EventArrived);
            m_ProcessWatcher.Start();
        }

        ~VMDService()
        {
            m_ProcessWatcher.Stop();
        }

        private  void watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Reopens the one-minute window, so a newly started VMD is judged by process presence
            // before IsVMDAlive switches to checking LastCheckTicks.
            m_ProcessStartTime = DateTime.Now.Ticks;
        }

        /// <summary>
        /// A second Start while running does nothing; both Start and Stop always return true.
        /// </summary>
        public bool Start()
        {
            if (isStarted) return true;

            StartTimer();

            isStarted = true;
            return true;
        }

        public bool Stop()
        {
            if (!isStarted) return true;

            StopTimer();

            isStarted = false;
            return true;
        }

        private void StartTimer()
        {
            StopTimer();

            SVMRegistryUtil util = SVMRegistryUtil.Instance;

            try
            {
                // The registry holds seconds, so "30" gives 30000 ms. A missing value converts to
                // 0, fails the 10–300 s range check and is rewritten as "10". Text that is not a
                // number throws and falls back to 10000 ms without a rewrite.
                vmdCheckTimerDuration = Convert.ToUInt32(util.ReadVMDReg("durationVMDAliveCheck")) * 1000;

                if (vmdCheckTimerDuration < 10000 || vmdCheckTimerDuration > 300000)
                {
                    vmdCheckTimerDuration = 10000;
                    util.WriteVMDReg("durationVMDAliveCheck", "10");
                }
            }
            catch
            {
                vmdCheckTimerDuration = 10000;
            }

            // A fresh timer is built each cycle, so a changed duration setting takes effect at the
            // next start.
            vmdCheckTimer = new System.Timers.Timer(vmdCheckTimerDuration);
            vmdCheckTimer.Elapsed += new ElapsedEventHandler( vmdCheckTimer_Elapsed );
            vmdCheckTimer.Start();
        }

        private void StopTimer()
        {
            if (vmdCheckTimer != null)
            {
                vmdCheckTimer.Stop();
                vmdCheckTimer.Elapsed -= new ElapsedEventHandler(vmdCheckTimer_Elapsed);
                vmdCheckTimer.Dispose();
                vmdCheckTimer = null;
            }
        }

        private void vmdCheckTimer_Elapsed( Object sender, ElapsedEventArgs e )
        {
            // Stopping first turns the periodic timer into one shot per cycle, covering the time
            // this handler spends in process and registry calls and in the sleep inside TurnOnVMD.
            StopTimer();            

            try
            {
            // 하는 일 : VMD 가 실행중인지 판단하여, 실행중이지 않다면 VMD 를 실행시킨다.
            if ( (GetVMDAliveCheckStatus() ?? "").ToLower().Contains("on"))
            {
                if (!IsVMDAlive())
                {
                    if (TurnOnVMD())
                    {
                    }
                    else
                    {
                        Console.WriteLine("Cannot turn on VMD!!");
                        VMDServiceEvtArg evt = new VMDServiceEvtArg("Error", "Cannot turn on VMD");
                        eventOccured(this, evt);
                    }
                }
            }

            }
            catch (Exception ex)
            {
                Console.WriteLine("VMD alive check failed: " + ex.Message);
            }

            // Restarting after the catch keeps the checks going even when a check or a launch
            // throws, for example when Process.Start cannot find VMD.exe.
            StartTimer();
        }

        private bool IsVMDAlive()
        {
            SVMRegistryUtil util = SVMRegistryUtil.Instance;
            string aliveTimeStr = util.ReadVMDReg("LastCheckTicks");

            long aliveTime = 0;

            // 600000000 ticks is 60 seconds. Within that window after construction or a vmd.exe
            // start, any running process named vmd counts as alive.
            if (DateTime.Now.Ticks - m_ProcessStartTime < 600000000)
            {
                Process[] processes = Process.GetProcessesByName("vmd");
                // 실행중이지 않음
                if ( processes.Length == 0 )
                {
                    return false;
                }

                // 실행중이면 무조건 true 를 리턴함
                return true;
            }
            else if ( aliveTimeStr != null && Int64.TryParse( aliveTimeStr, out aliveTime ))
            {
                // After the window, VMD counts as alive only if LastCheckTicks parses as a tick
                // count less than 300000000 ticks (30 seconds) old. A missing or unparsable value
                // means not alive.
                if ( DateTime.Now.Ticks - aliveTime < 300000000 )
                {
                    return true;
                }
            }

            return false;
        }

        // Returns whether the VMD setup folder is registered.
        private bool TurnOnVMD()
        {
            // Kill failures, such as for a process that has already exited, are ignored so the
            // relaunch still goes ahead.
            Process[] vmdProcess = Process.GetProcessesByName("VMD");
            if (vmdProcess.Length > 0)
            {
                foreach (Process p in vmdProcess)
                {
                    try
                    {
                        p.Kill();
                    }
                    catch
                    {
                    }
                }
            }

            // VMD 프로세스를 종료한 후, 2초 기다린다.
            System.Threading.Thread.Sleep(2000);

            string vmdSetupFolder = GetVMDSetupFolder();
            if (vmdSetupFolder != null)
            {
                // Path is the install folder read from the VMD key. The "Turn on VMD" event and
                // the true result follow only if Process.Start does not throw.
                Process.Start(System.IO.Path.Combine(vmdSetupFolder, "VMD.exe"));

                VMDServiceEvtArg evt = new VMDServiceEvtArg("Event", "Turn on VMD");
                eventOccured(this, evt);

                return true;
            }

            return false;
        }

        private string GetVMDSetupFolder()
        {
            SVMRegistryUtil util = SVMRegistryUtil.Instance;
            return util.ReadVMDReg("Path");
        }

        private string GetVMDAliveCheckStatus()
        {
            SVMRegistryUtil util = SVMRegistryUtil.Instance;
            return util.ReadVMDReg("useVMDAliveCheck");
        }
    }
}
