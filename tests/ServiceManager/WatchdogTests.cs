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

        /// <summary>One pass of a service's check, as its timer runs it (the check re-arms the timer; Stop ends it).</summary>
        private static void Check(object service, string check)
        {
            Svm.Call(service, "Start");
            try { Svm.Call(service, check, null, null); }
            finally { Svm.Call(service, "Stop"); }
        }

        [Fact]
        public void VmdWatchdogStartsOneVmdAndBringsItBackWhenKilledOrWhenItsHeartbeatGoesStale()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallVmd();
                svm.InstallKeys();
                object service = Svm.New("VMDService");
                // The Service Manager's form listens to the service's events (raising one with no listener throws).
                Type handler = service.GetType().GetNestedType("VMDServiceEvtArgHandler");
                EventHandler<EventArgs> ignore = (s, e) => { };
                service.GetType().GetEvent("eventOccured").AddEventHandler(service, Delegate.CreateDelegate(handler, ignore.Target, ignore.Method));
                try
                {
                    long before = DateTime.Now.Ticks;
                    Check(service, "vmdCheckTimer_Elapsed");
                    int first = Assert.Single(svm.Vmds()).Key;
                    Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks") > before, 20000), "038's VMD writes its heartbeat");

                    Check(service, "vmdCheckTimer_Elapsed");
                    Assert.Equal(first, Assert.Single(svm.Vmds()).Key);

                    Process.GetProcessById(first).Kill();
                    Assert.True(Svm.Until(() => Svm.Exited(first)));
                    Check(service, "vmdCheckTimer_Elapsed");
                    int second = Assert.Single(svm.Vmds()).Key;
                    Assert.NotEqual(first, second);

                    // After the first minute the heartbeat decides: a VMD that stopped writing it is ended and started again.
                    Svm.Freeze(second);
                    Svm.SetReg(Svm.VmdKey, "LastCheckTicks", (DateTime.Now.Ticks - 31 * Second).ToString());
                    Svm.SetField(service, "m_ProcessStartTime", DateTime.Now.Ticks - 61 * Second);
                    before = DateTime.Now.Ticks;
                    Check(service, "vmdCheckTimer_Elapsed");
                    Assert.True(Svm.Exited(second));
                    Assert.NotEqual(second, Assert.Single(svm.Vmds()).Key);
                    Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks") > before, 20000), "the new VMD writes its heartbeat");
                }
                finally { Svm.Call(Svm.Field<object>(service, "m_ProcessWatcher"), "Stop"); }
            }
        }

        [Fact]
        public void WithinTheGraceARunningVmdCountsAsAliveWhateverItsHeartbeat()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallVmd();
                svm.InstallKeys();
                Process running = svm.Start("VMD.exe");
                Assert.True(Svm.Until(() => Svm.Beat(Svm.VmdKey, "LastCheckTicks") > 0, 20000));
                Svm.Freeze(running.Id);
                Svm.SetReg(Svm.VmdKey, "LastCheckTicks", (DateTime.Now.Ticks - 31 * Second).ToString());

                RunCheck(Svm.New("VMDService"), "vmdCheckTimer_Elapsed");

                Assert.False(Svm.Exited(running.Id));
                Assert.Equal(running.Id, Assert.Single(svm.Vmds()).Key);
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
        public void IpWallStartsOneVmdPerRegisteredPortUpToTheFirstGapAtTheConfiguredServer()
        {
            using (Svm svm = new Svm())
            {
                svm.InstallVmd();
                svm.InstallKeys();
                // The VMD keeps its IPWallInfo.ini in its current folder, the watchdog reads the one in the
                // setup folder: the Service Manager is started from the setup folder, where the installer puts both.
                File.WriteAllText(Path.Combine(svm.Dir, "IPWallInfo.ini"), "[0]\r\nport=22201\r\n[1]\r\nport=22202\r\n[3]\r\nport=22204\r\n");
                string cwd = Environment.CurrentDirectory;
                Environment.CurrentDirectory = svm.Dir;
                try { RunCheck(Svm.New("IPVMDService"), "ipvmdCheckTimer_Elapsed"); }
                finally { Environment.CurrentDirectory = cwd; }

                string[] commandLines = svm.Vmds().Values.OrderBy(c => c).ToArray();
                Assert.Equal(new[] { Path.Combine(svm.Dir, "VMD.exe") + " /serverip 127.0.0.1 /serverport 9999 /port 22201",
                                     Path.Combine(svm.Dir, "VMD.exe") + " /serverip 127.0.0.1 /serverport 9999 /port 22202" }, commandLines);
                // Each writes its port's heartbeat. Mono keeps a key in one file that each process rewrites whole,
                // so one agent's value can be overwritten by the other's next write: each is seen at least once.
                bool beat1 = false, beat2 = false;
                Assert.True(Svm.Until(() => (beat1 |= Svm.Beat(Svm.VmdKey, "LastCheckTicks:22201") > 0) & (beat2 |= Svm.Beat(Svm.VmdKey, "LastCheckTicks:22202") > 0), 25000));
                // Each found its port among the registered ones and registered nothing more.
                Assert.Equal("22202", svm.Ini("IPWallInfo.ini", "1", "port"));
                Assert.Null(svm.Ini("IPWallInfo.ini", "2", "port"));
                // The next pass would look the agents up by the VMDPORT(N) title of their main window, which
                // Mono's Process does not give (MainWindowHandle is 0 for every process here): the README says so.
            }
        }

        [Fact]
        public void AWatchdogPassThatCannotCheckStillArmsTheNextPass()
        {
            using (Svm svm = new Svm())
            {
                // No VMD key at all: the alive-check value reads as null.
                object vmd = Svm.New("VMDService");
                Svm.Call(vmd, "Start");          // started, so that Stop below ends the timer the pass arms
                try
                {
                    Svm.Call(vmd, "vmdCheckTimer_Elapsed", null, null);
                    Assert.NotNull(Svm.Field<object>(vmd, "vmdCheckTimer"));
                }
                finally
                {
                    Svm.Call(vmd, "Stop");
                    Svm.Call(Svm.Field<object>(vmd, "m_ProcessWatcher"), "Stop");
                }

                // An IP wall port entry that is not a number.
                Svm.SetReg(Svm.VmdKey, "Path", svm.Dir);
                File.WriteAllText(Path.Combine(svm.Dir, "IPWallInfo.ini"), "[0]\r\nport=abc\r\n");
                object ipvmd = Svm.New("IPVMDService");
                Svm.Call(ipvmd, "Start");
                try
                {
                    // The timer drops what its handler throws; the pass has to arm the next one anyway.
                    try { Svm.Call(ipvmd, "ipvmdCheckTimer_Elapsed", null, null); }
                    catch (System.Reflection.TargetInvocationException) { }
                    Assert.NotNull(Svm.Field<object>(ipvmd, "ipvmdCheckTimer"));
                }
                finally
                {
                    Svm.Call(ipvmd, "Stop");
                    Svm.Call(Svm.Field<object>(ipvmd, "m_ProcessWatcher"), "Stop");
                }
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
