/*
 * Keeps each registered VMD instance running. A periodic timer reads the port list from
 * IPWallInfo.ini in the VMD setup folder and finds the process whose main window title carries
 * each port. It kills and relaunches that process when it is missing or its registry heartbeat is
 * stale. A WMI watcher records when any vmd.exe process is created, and that one shared timestamp
 * gives every instance a one-minute grace period. Start and Stop only switch the timer; the
 * watcher runs from construction onward.
 */
using System;
using System.Collections;
using System.Linq;
using System.Timers;
using System.Diagnostics;
using System.Management;

namespace ServiceManager
{
    class IPVMDService
    {
        /// <summary>
        /// Null while stopped; StopTimer disposes the instance and clears this field, and
        /// StartTimer always builds a fresh one.
        /// </summary>
        private Timer ipvmdCheckTimer = null;
        private bool isStarted = false;
        ManagementEventWatcher m_ProcessWatcher; // for Process starttime
        /// <summary>
        /// Ticks of construction or of the latest vmd.exe creation, written on the WMI event thread
        /// and read on the timer thread; one value serves all ports.
        /// </summary>
        private long m_ProcessStartTime = 0;
        
        public IPVMDService()
        {
            // for process start time
            m_ProcessStartTime = DateTime.Now.Ticks;

            // WQL query polled every second (WITHIN 1) for newly created Win32_Process instances
            // named vmd.exe.
            string queryString =
                     "SELECT * FROM __InstanceCreationEvent WITHIN  1 " +
                     "WHERE TargetInstance ISA 'Win32_Process' " +
                     "AND TargetInstance.Name = 'vmd.exe'";

            m_ProcessWatcher = new ManagementEventWatcher(queryString);
            m_ProcessWatcher.EventArrived +=
                new EventArrivedEventHandler(watcher_EventArrived);
            m_ProcessWatcher.Start();
        }

        public bool Start()
        {
            // Repeated Start calls do nothing, so a second timer is never created.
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
            // Disposing any earlier timer first keeps at most one timer alive when this is called
            // again from the tick handler.
            StopTimer();

            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            uint durationVMDAliveCheck = 0;
            try
            {
                // The registry holds seconds. "30" gives 30000 ms, which is kept; "5" gives 5000,
                // which is below range, so 10000 is used and "10" is written back. A missing value
                // converts to 0 and is reset the same way.
                durationVMDAliveCheck = Convert.ToUInt32(regUtil.ReadVMDReg("durationVMDAliveCheck")) * 1000;
                if (durationVMDAliveCheck < 10000 || durationVMDAliveCheck > 300000) // 10sec ~ 300sec 
                {
                    durationVMDAliveCheck = 10000;
                    regUtil.WriteVMDReg("durationVMDAliveCheck", "10");
                }
            }
            catch
            {
                // Non-numeric text throws during conversion and lands here; the registry value is
                // left as it was.
                durationVMDAliveCheck = 10000; // default
            }

            this.ipvmdCheckTimer = new Timer(durationVMDAliveCheck); // 10초마다 체크
            this.ipvmdCheckTimer.Elapsed += new ElapsedEventHandler(ipvmdCheckTimer_Elapsed);
            this.ipvmdCheckTimer.Start();

        }

        private void StopTimer()
        {
            if (this.ipvmdCheckTimer != null)
            {
                this.ipvmdCheckTimer.Stop();
                this.ipvmdCheckTimer.Elapsed -= new ElapsedEventHandler(ipvmdCheckTimer_Elapsed);

                this.ipvmdCheckTimer.Dispose();
                this.ipvmdCheckTimer = null;
            }
        }
              
        private void watcher_EventArrived(object sender, EventArrivedEventArgs e)
        {
            m_ProcessStartTime = DateTime.Now.Ticks;
        }
         
        private void ipvmdCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A missing value counts as on, and any text containing "on" in any case, such as
            // "ON", enables the check. When it is off the timer is not stopped and keeps firing.
            if ((GetVMDAliveCheckStatus() ?? "on").ToLower().Contains("on")) // off / on(default)
            {
                StopTimer(); // 10초마다 체크하는 타이머지만 점검이 10초 이상 걸릴 수 있기 때문에
                try
                {
                // The path is set again on every tick, so a changed Path registry value takes
                // effect on the next round.
                IPWallInfo.SetFilePath(GetVMDSetupFolder() + "\\IPWallInfo.ini");

                ArrayList portArray = IPWallInfo.GetRegistredPorts();
                foreach(string portStr in portArray)
                {
                    // The timer is recreated in the finally block after the loop, even when an
                    // exception occurs here or in TurnOnVMD.
                    int processId = SearchProcessFromPortNum(Convert.ToInt32(portStr));
                    if (processId > 0)
                    {
                        if (IsAliveVMD(Convert.ToInt32(portStr), processId) == false)
                        {
                            //Kill & Restart VMD
                            TurnOnVMD(portStr, processId);
                        }
                    }
                    else
                    {
                        // 실행 안되고 있음 실행시킴
                        TurnOnVMD(portStr, -1);
                    }                   
                }                

                }
                finally
                {
                StartTimer(); // restart
                }
            }
        }

        /// <summary>
        /// Only processes with a main window are examined, and the first title containing the
        /// marker wins. For port 80 the marker is "VMDPORT(80)", which a title with "VMDPORT(8080)"
        /// does not contain. Returns -1 when nothing matches.
        /// </summary>
        private int SearchProcessFromPortNum(int port)
        {
            int id = -1;

            // Get Proc list
            Process[] allProcess = Process.GetProcesses();
            foreach (Process process in allProcess)
            {
                if (process.MainWindowHandle.ToInt32() != 0)
                {
                    string title = process.MainWindowTitle;
                    if (title.Contains("VMDPORT(" + port.ToString() + ")"))
                    {
                        return process.Id;
                    }
                }
            }
            return id;
        }

        private bool IsAliveVMD(int portNum, int processId)
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            // Heartbeat key per port, e.g. "LastCheckTicks:8001", holding a tick count as text.
            string aliveTimeStr = regUtil.ReadVMDReg("LastCheckTicks:"+portNum.ToString());
            long aliveTime = 0;                                 
            // 600,000,000 ticks is 60 s. While inside this window every port counts as alive,
            // whichever vmd.exe was started.
            if (DateTime.Now.Ticks - m_ProcessStartTime < 600000000) // 60sec = 60*10000000
            {
                // 프로세스는 실행 후 1분 까지만 타임체크 지연을 용인
                return true;
            }
            if(aliveTimeStr!=null && long.TryParse(aliveTimeStr,out aliveTime))
            {
                // The heartbeat must be under 30 s old: a stored value 250,000,000 ticks behind
                // now (25 s) is alive. A missing or unparsable value counts as dead.
                if (DateTime.Now.Ticks - aliveTime < 300000000) // 30sec = 30*10000000
                {
                    return true;
                }
            }
            return false;
        }

        private bool TurnOnVMD(string port, int processId)
        {
            // GetProcessById throws if the process has exited since the search. That exception
            // ends the port loop for this round, and the caller's finally block restarts the
            // timer.
            if (processId > 0)
            {
                // kill process
                Process proc = Process.GetProcessById(processId);
                proc.Kill();
            }
            // The pause runs even when nothing was killed, so each relaunch blocks the timer
            // thread for 2 s.
            System.Threading.Thread.Sleep(2000); // 2초 대기
            // start vmd app
            string setupPath = GetVMDSetupFolder();
            string IP = HAUtility.SolralixInfo.SolralixInfoManager.IniReadValue("IPWall", "ServerIP");
            string serverPort = "9999";
            if (setupPath != null)
            {
                try
                {
                    // For port "8001" the arguments are "/serverip <ip> /serverport 9999 /port
                    // 8001", where the IP comes from the IPWall section's ServerIP key.
                    Process.Start(System.IO.Path.Combine(setupPath, "VMD.exe"), "/serverip " + IP + " /serverport " + serverPort + " /port " + port.ToString());
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // Launch failures are only logged; the tick handler ignores this return value.
                    return false;
                }
                return true;
            }
            return false;
        }

        private string GetVMDSetupFolder()
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            return regUtil.ReadVMDReg("Path");
        }

        private string GetVMDAliveCheckStatus()
        {
            SVMRegistryUtil regUtil = SVMRegistryUtil.Instance;
            return regUtil.ReadVMDReg("useVMDAliveCheck");
        }

    }
}
