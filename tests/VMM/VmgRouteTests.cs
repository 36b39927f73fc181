using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using Xunit;

namespace Tests.VMM
{
    /// <summary>
    /// The VMM's commands for a VMG: a VMM logged in to the SM stand-in (VmmJobTests) registers the
    /// VMG (127.0.0.1, its port) at the SM, which puts it in the data center; SystemManager sends each
    /// command to the VMG the data center names, here the VMG stand-in (stubs/VMG) started as its own
    /// process on a free port. What it received is what it prints; its answer comes back to the views
    /// (registered on the data center).
    /// </summary>
    [Collection("Broker")]
    public class VmgRouteTests : IDisposable
    {
        private readonly VmmJobTests m_sm;
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "vmg-" + Guid.NewGuid().ToString("N"));
        private readonly BlockingCollection<string> m_printed = new BlockingCollection<string>();
        private readonly Process m_vmg;
        private readonly int m_nPort = Tests.Vmd.VmdRun.FreePort();
        private readonly BlockingCollection<RequestObj> m_replies = new BlockingCollection<RequestObj>();
        private readonly BlockingCollection<EventObj> m_events = new BlockingCollection<EventObj>();
        private readonly BlockingCollection<RequestObj> m_viewHeard = new BlockingCollection<RequestObj>();
        private Guid m_vmgUuid;
        private global::VMM.DataCenter m_dataCenter;

        public VmgRouteTests(Tests.DataMan.BrokerFixture broker)
        {
            m_sm = new VmmJobTests(broker);
            Directory.CreateDirectory(m_strDir);
            File.WriteAllText(Path.Combine(m_strDir, "Vmgconfig.ini"), "[COMMON]\nSVMS_PORT=" + m_nPort + "\nVMGNIC=127.0.0.1\n");
            ProcessStartInfo start = new ProcessStartInfo(Tests.ServiceManager.Svm.StandIn)
            {
                WorkingDirectory = m_strDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(m_strDir, "registry");
            m_vmg = Process.Start(start);
            m_vmg.OutputDataReceived += (s, e) => { if (e.Data != null) m_printed.Add(e.Data); };
            m_vmg.BeginOutputReadLine();
            Printed("VMG listening on 127.0.0.1:" + m_nPort);
        }

        public void Dispose()
        {
            if (!m_vmg.HasExited) m_vmg.Kill();
            m_vmg.WaitForExit(5000);
            Directory.Delete(m_strDir, true);
            m_sm.Dispose();
        }

        /// <summary>A VMM logged in to the SM, which has registered the VMG (127.0.0.1 and the port given) there.</summary>
        private global::VMM.Model.SystemManager Vmm(int nVmgPort)
        {
            global::VMM.DataCenter dataCenter = m_dataCenter = new global::VMM.DataCenter();
            global::VMM.Model.SystemManager systemManager = m_sm.LogIn(dataCenter, m_replies);
            dataCenter.SetEventHandler(evt => { m_events.Add(evt); return 0; }, res => { m_viewHeard.Add(res); return 0; });	// as the views register
            Vmg vmg = new Vmg { Name = "VMG 1" };
            vmg.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "127.0.0.1", (ushort)nVmgPort);
            Answered(systemManager.SVMC_AddVMG(vmg), REQ_TYPE.REQ_REGISTER_OBJECT_RESPONSE);
            m_vmgUuid = vmg.Uuid;
            Assert.NotNull(dataCenter.SelectItem(CHANNEL_TYPE.CHANNEL_TYPE_VMS, m_vmgUuid));
            return systemManager;
        }

        /// <summary>The next line the stand-in printed that starts so (others before it skipped).</summary>
        private string Printed(string strStart)
        {
            string line;
            while (m_printed.TryTake(out line, 10000))
                if (line.StartsWith(strStart)) return line;
            throw new Xunit.Sdk.XunitException("the VMG stand-in printed no " + strStart);
        }

        /// <summary>The next answer the view heard under the command (others before it skipped).</summary>
        private RequestObj ViewHeard(REQ_TYPE nCommand)
        {
            RequestObj heard;
            do Assert.True(m_viewHeard.TryTake(out heard, 10000), "the view heard no " + nCommand);
            while (heard.m_nCommand != nCommand);
            return heard;
        }

        /// <summary>How the stand-in names a request: its command and sub command (where it has one).</summary>
        private static string Line(REQ_TYPE nCommand, SUB_REQ_TYPE nSubCommand) { return nCommand + (nSubCommand != SUB_REQ_TYPE.NONE ? "/" + nSubCommand : ""); }

        private RequestObj Answered(bool bSent, REQ_TYPE nCommand, RES_CODE nResCode = RES_CODE.SUCCESS)
        {
            RequestObj res;
            Assert.True(m_replies.TryTake(out res, 10000), "no answer for " + nCommand);
            Assert.Equal(nCommand, res.m_nCommand);
            Assert.Equal(nResCode, res.m_nResCode);
            Assert.True(bSent || nResCode != RES_CODE.SUCCESS);
            return res;
        }

        [Fact]
        public void WallCommandsReachTheVmgWithTheirWallAndValuesAndAreAnswered()
        {
            global::VMM.Model.SystemManager vmm = Vmm(m_nPort);
            Guid wall = Guid.NewGuid(), layout = Guid.NewGuid(), monitorLayout = Guid.NewGuid();

            Answered(vmm.SVMC_SetWallPattern(m_vmgUuid, wall, "2x2"), REQ_TYPE.REQ_SAVE_WALL_LAYOUT);
            Assert.Equal(Line(REQ_TYPE.REQ_SAVE_WALL_LAYOUT, SUB_REQ_TYPE.WALLLAYOUT) + " wall=" + wall + " m_strWallPattern=2x2", Printed(Line(REQ_TYPE.REQ_SAVE_WALL_LAYOUT, SUB_REQ_TYPE.WALLLAYOUT)));

            Answered(vmm.SVMC_SetWallMode(m_vmgUuid, wall, WALLMODE.LAYOUT, layout), REQ_TYPE.WALLMODE_ADD);
            Assert.EndsWith("m_WallItemUuid=" + layout, Printed(Line(REQ_TYPE.WALLMODE_ADD, SUB_REQ_TYPE.WALLLAYOUT) + " wall=" + wall));
            global::VMM.WallInfo mode = Assert.IsType<global::VMM.WallInfo>(Assert.Single(Answered(vmm.SVMC_GetLastWallMode(m_vmgUuid, wall), REQ_TYPE.REQ_GET_LAST_WALLMODE).m_lstData));
            Assert.Equal(WALLMODE.LAYOUT, mode.m_nWallMode);
            Assert.Equal(layout, mode.m_WallItemUuid);

            RequestObj shown = Answered(vmm.SVMC_ShowWallLayout(m_vmgUuid, wall, layout), REQ_TYPE.SCREEN_GET);
            Assert.Equal(layout, Assert.IsType<WallLayout>(Assert.Single(shown.m_lstData)).Uuid);
            Assert.EndsWith("m_WallItemUuid=" + layout, Printed(Line(REQ_TYPE.SCREEN_GET, SUB_REQ_TYPE.WALLLAYOUT) + " wall=" + wall));

            Answered(vmm.SVMC_ShowMonitorLayout(m_vmgUuid, wall, 2u, MONITOR_ITEM_TYPE.LAYOUT, monitorLayout), REQ_TYPE.REQ_CHANGELAYOUT);
            Assert.Contains("m_nWMIndex=2 m_MonitorItemUuid=" + monitorLayout, Printed(Line(REQ_TYPE.REQ_CHANGELAYOUT, SUB_REQ_TYPE.LAYOUT) + " wall=" + wall));

            Answered(vmm.SVMC_SetOSD(m_vmgUuid, wall, Guid.Empty, "name,time", 12, 16, 3), REQ_TYPE.REQ_SHOWOSD);
            Assert.Equal(Line(REQ_TYPE.REQ_SHOWOSD, SUB_REQ_TYPE.NONE) + " wall=" + wall + " m_strWallOsdFlags=name,time m_nOsdTextSize=12 m_nOsdIconSize=16 m_nMapTileSize=3", Printed(Line(REQ_TYPE.REQ_SHOWOSD, SUB_REQ_TYPE.NONE)));
        }

        /// <summary>A VMG is registered as registrationVMgateway does it: the SM session asked for, then read from the data center.</summary>
        [Fact]
        public void AVmgIsRegisteredAtItsAddressWithTheSmSessionOfTheLoginAndADecoderThroughTheVmg()
        {
            global::VMM.Model.SystemManager vmm = Vmm(m_nPort);
            Guid group = Guid.NewGuid();

            Assert.True(vmm.SVMC_GetServerSession());
            RequestObj registered = Answered(vmm.SVMC_RegisterVmg(CHANNEL_TYPE.VMG, "127.0.0.1", (uint)m_nPort, "admin", "pw", "127.0.0.2", 9999, m_dataCenter.GetSession(),
                "VMG east", "", group), REQ_TYPE.REGISTER_VMG);
            Assert.Equal("VMG east", Assert.IsType<RegisterDevice>(Assert.Single(registered.m_lstData)).m_strName);
            ViewHeard(REQ_TYPE.REGISTER_VMG);
            string vmgLine = Printed(Line(REQ_TYPE.REGISTER_VMG, SUB_REQ_TYPE.NONE));
            Assert.Contains("m_DeviceIP=127.0.0.1 m_nDevicePort=" + m_nPort + " m_strID=admin", vmgLine);
            Assert.Contains("m_strName=VMG east", vmgLine);
            string strSession = System.Text.RegularExpressions.Regex.Match(vmgLine, "m_strSession=(\\S+)").Groups[1].Value;
            Assert.True(m_sm.Sm.IsSession(strSession), "the VMG was given no session of the SM: " + vmgLine);

            RequestObj connected = Answered(vmm.SVMS_RegisterDecoder(m_vmgUuid, DECODER_TYPE.DECODER_TYPE_MIP_ZALNORO, "127.0.0.9", 5000, "admin", "pw", 80,
                "VMD 1", "", group), REQ_TYPE.REQ_CONNECT_DECODERSERVER);
            Assert.Equal(SUB_REQ_TYPE.SUB_CONNECT_VMG, connected.m_nSubCommand);
            string decoderLine = Printed(Line(REQ_TYPE.REQ_CONNECT_DECODERSERVER, SUB_REQ_TYPE.SUB_CONNECT_VMG));
            Assert.Contains("m_DeviceIP=127.0.0.9 m_nDevicePort=5000", decoderLine);
            Assert.Contains("m_strName=VMD 1", decoderLine);
        }

        /// <summary>A wall mode set, and an IP-wall window moved (the sheet's move handler sends TARGET_ACTION_CHANGE_WVI), as LayoutManagement hears them.</summary>
        [Fact]
        public void AWallModeAndAWindowMoveReachTheViewUnderTheSubCommandsItSwitchesOn()
        {
            global::VMM.Model.SystemManager vmm = Vmm(m_nPort);
            Guid wall = Guid.NewGuid(), layout = Guid.NewGuid();

            Assert.True(vmm.SVMC_SetWallMode(m_vmgUuid, wall, WALLMODE.LAYOUT, layout));
            RequestObj mode = ViewHeard(REQ_TYPE.WALLMODE_ADD);
            Assert.Equal(SUB_REQ_TYPE.WALLLAYOUT, mode.m_nSubCommand);
            Assert.Equal(RES_CODE.SUCCESS, mode.m_nResCode);

            global::VMM.VmgIPWallItemInfo move = new global::VMM.VmgIPWallItemInfo { m_nTargetActionType = global::VMM.TARGET_ACTION_TYPE.TARGET_ACTION_CHANGE_WVI };
            move.m_TargetWinUnit.nX = 640;
            move.m_TargetWinUnit.nY = 360;
            Assert.True(vmm.SVMC_SetIPWallWindow(m_vmgUuid, wall, move, MONITOR_ITEM_TYPE.NONE, null));
            Assert.Contains("m_nX=640 m_nY=360", Printed(Line(REQ_TYPE.CHANGED_WINDOW_DATA, SUB_REQ_TYPE.CHANGED_TARGET_POSITION) + " wall=" + wall));
            RequestObj moved = ViewHeard(REQ_TYPE.CHANGED_WINDOW_DATA);
            Assert.Equal(SUB_REQ_TYPE.CHANGED_TARGET_POSITION, moved.m_nSubCommand);
            Assert.Same(move, Assert.Single(moved.m_lstData));
        }

        [Fact]
        public void AnAutoScanForVmdsIsAnsweredAndItsEventReachesTheView()
        {
            global::VMM.Model.SystemManager vmm = Vmm(m_nPort);

            Answered(vmm.SVMC_AutoScanVMD(m_vmgUuid), REQ_TYPE.DEVICE_AUTOSCAN);
            EventObj scan;
            do Assert.True(m_events.TryTake(out scan, 10000), "no scan event");
            while (scan.m_nCommand != EVENT_TYPE.EVENT_TYPE_AUTOSEARCH_RESPONSE);
            Assert.Empty(scan.m_lstData);
            Assert.Equal(Line(REQ_TYPE.DEVICE_AUTOSCAN, SUB_REQ_TYPE.NONE) + " m_strModelType=DECODER_SERVER", Printed(Line(REQ_TYPE.DEVICE_AUTOSCAN, SUB_REQ_TYPE.NONE)));
        }

        /// <summary>A VMG not running, and one the data center doesn't hold: each is answered with an error.</summary>
        [Fact]
        public void ACommandForAVmgThatCantBeReachedIsAnsweredWithAnError()
        {
            global::VMM.Model.SystemManager vmm = Vmm(Tests.Vmd.VmdRun.FreePort());
            Guid wall = Guid.NewGuid();

            Assert.True(vmm.SVMC_SetWallPattern(m_vmgUuid, wall, "2x2"));
            Answered(true, REQ_TYPE.REQ_SAVE_WALL_LAYOUT, RES_CODE.CONNECT_ERR);
            Assert.False(vmm.SVMC_ShowWallLayout(Guid.NewGuid(), wall, Guid.NewGuid()));
            Answered(false, REQ_TYPE.SCREEN_GET, RES_CODE.CONNECT_ERR);
        }
    }
}
