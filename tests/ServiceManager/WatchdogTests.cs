using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.ServiceManager
{
    [Collection("SVM")]
    public class WatchdogTests
    {
        private static readonly long Second = TimeSpan.TicksPerSecond;

        /// <summary>A VMDService whose 60 s grace after its start is over (the check itself runs as written).</summary>
        private static object VmdServiceAfterGrace()
        {
            object service = Svm.New("VMDService");
            Svm.SetField(service, "m_ProcessStartTime", DateTime.Now.Ticks - 61 * Second);
            return service;
        }

        private static void RunCheck(object service, string check)
        {
            Svm.Call(service, "Start");          // the check re-arms the timer; Stop below ends it
            try { Svm.Call(service, check, null, null); }
            finally
            {
                Svm.Call(service, "Stop");
                Svm.Call(Svm.Field<object>(service, "m_ProcessWatcher"), "Stop");
            }
        }

        [Fact]
        public void VmdWithAHeartbeatOlderThan30sIsEndedAndStartedAgainFromItsSetupFolder()
        {
            using (Svm svm = new Svm())
            {
                svm.Install("VMD.exe");
                Svm.SetReg(Svm.VmdKey, "Path", svm.Dir);
                Svm.SetReg(Svm.VmdKey, "useVMDAliveCheck", "on");
                Process hung = svm.Start("VMD.exe");
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks") > 0));
                Svm.Freeze(hung.Id);
                Svm.SetReg(Svm.VmdKey, "LastCheckTicks", (DateTime.Now.Ticks - 31 * Second).ToString());

                object service = VmdServiceAfterGrace();
                string told = null;
                Type handler = service.GetType().GetNestedType("VMDServiceEvtArgHandler");
                EventHandler<EventArgs> record = (s, e) => told = (string)e.GetType().GetField("Detail").GetValue(e);
                service.GetType().GetEvent("eventOccured").AddEventHandler(service, Delegate.CreateDelegate(handler, record.Target, record.Method));
                long before = DateTime.Now.Ticks;
                RunCheck(service, "vmdCheckTimer_Elapsed");
                svm.Track("VMD");

                Assert.True(Svm.Exited(hung.Id));
                Assert.Equal("Turn on VMD", told);
                Assert.Contains(Process.GetProcessesByName("VMD"), p => p.Id != hung.Id);
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks") > before), "the new VMD writes its heartbeat");
            }
        }

        [Fact]
        public void WithinTheGraceARunningVmdCountsAsAliveWhateverItsHeartbeat()
        {
            using (Svm svm = new Svm())
            {
                svm.Install("VMD.exe");
                Svm.SetReg(Svm.VmdKey, "Path", svm.Dir);
                Svm.SetReg(Svm.VmdKey, "useVMDAliveCheck", "on");
                Process running = svm.Start("VMD.exe");
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks") > 0));
                Svm.Freeze(running.Id);
                Svm.SetReg(Svm.VmdKey, "LastCheckTicks", (DateTime.Now.Ticks - 31 * Second).ToString());

                RunCheck(Svm.New("VMDService"), "vmdCheckTimer_Elapsed");

                Assert.False(Svm.Exited(running.Id));
                Assert.Single(Process.GetProcessesByName("VMD"));
            }
        }

        [Fact]
        public void VmgWithAHeartbeatOlderThan30sIsEndedAndStartedAgainFromItsSetupFolder()
        {
            using (Svm svm = new Svm())
            {
                svm.Install("VMG.exe");
                Svm.SetReg(Svm.VmgKey, "Path", svm.Dir);
                Svm.SetStatic("INI_VALUE", "USE_VMG_ALIVE_CHECK", true);
                Process hung = svm.Start("VMG.exe");
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmgKey, "LastCheckTicks") > 0));
                Svm.Freeze(hung.Id);
                Svm.SetReg(Svm.VmgKey, "LastCheckTicks", (DateTime.Now.Ticks - 31 * Second).ToString());

                object service = Svm.New("VMGService");
                Svm.SetField(service, "m_ProcessStartTime", DateTime.Now.Ticks - 61 * Second);
                long before = DateTime.Now.Ticks;
                RunCheck(service, "vmgCheckTimer_Elapsed");
                svm.Track("VMG");

                Assert.True(Svm.Exited(hung.Id));
                Assert.Contains(Process.GetProcessesByName("VMG"), p => p.Id != hung.Id);
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmgKey, "LastCheckTicks") > before), "the new VMG writes its heartbeat");
            }
        }

        [Fact]
        public void IpWallStartsOneVmdPerPortListedInIPWallInfoAtTheConfiguredServer()
        {
            using (Svm svm = new Svm())
            {
                svm.Install("VMD.exe");
                Svm.SetReg(Svm.VmdKey, "Path", svm.Dir);
                Svm.SetReg(Svm.VmdKey, "useVMDAliveCheck", "on");
                File.WriteAllText(Path.Combine(svm.Dir, "IPWallInfo.ini"), "[0]\r\nport=5001\r\n[1]\r\nport=5002\r\n");

                RunCheck(Svm.New("IPVMDService"), "ipvmdCheckTimer_Elapsed");
                svm.Track("VMD");

                Process[] vmds = Process.GetProcessesByName("VMD");
                Assert.Equal(2, vmds.Length);
                string[] commandLines = vmds.Select(p => File.ReadAllText("/proc/" + p.Id + "/cmdline").Replace('\0', ' ')).ToArray();
                Assert.Contains(commandLines, c => c.Contains("/serverip 127.0.0.1 /serverport 9999 /port 5001"));
                Assert.Contains(commandLines, c => c.Contains("/serverip 127.0.0.1 /serverport 9999 /port 5002"));
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks:5001") > 0 && Svm.Beat(Svm.VmdKey, "LastCheckTicks:5002") > 0));
            }
        }

        [Fact]
        public void IpWallPortListStopsAtTheFirstGapAndDeletingAPortMovesTheLaterOnesDown()
        {
            using (Svm svm = new Svm())
            {
                string ini = Path.Combine(svm.Dir, "IPWallInfo.ini");
                File.WriteAllText(ini, "[0]\r\nport=10\r\n[1]\r\nport=20\r\n[3]\r\nport=40\r\n");
                Svm.CallStatic("IPWallInfo", "SetFilePath", ini);
                Assert.Equal(new object[] { "10", "20" }, ((System.Collections.ArrayList)Svm.CallStatic("IPWallInfo", "GetRegistredPorts")).ToArray());

                Svm.CallStatic("IPWallInfo", "AddRegistredPort", 30);
                Assert.True((bool)Svm.CallStatic("IPWallInfo", "DeletePort", 20));
                Assert.Equal(new object[] { "10", "30", "40" }, ((System.Collections.ArrayList)Svm.CallStatic("IPWallInfo", "GetRegistredPorts")).ToArray());
            }
        }
    }
}
