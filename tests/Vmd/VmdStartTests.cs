using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using global::CommonLib;
using global::CommonLib.IManager;
using global::CommonLib.Network;
using DllSystemMan;
using DllVmdViewMan;
using Xunit;

namespace Tests.Vmd
{
    /// <summary>
    /// The jobs of VMD.exe's start, through the managers its host form creates and joins: one run
    /// of the agent (VmdRun) serves the five checks.
    /// </summary>
    public class VmdStartTests : IClassFixture<VmdRun>
    {
        readonly VmdRun m_Run;

        public VmdStartTests(VmdRun run)
        {
            m_Run = run;
        }

        [Fact]
        public void HostFormJoinsTheSevenManagersStartsThemAndShowsTheWall()
        {
            SystemMan sysMan = m_Run.Field<SystemMan>("m_SysMan");
            VmdViewMan viewMan = m_Run.Field<VmdViewMan>("m_VmdViewMan");
            BaseFormMan instantMan = m_Run.Field<BaseFormMan>("m_InstantMan");

            // the system manager's four outputs are taken up by the media, data, TS and agent managers
            IManInput[] inputs = sysMan.GetInputList();
            Assert.Equal(4, inputs.Length);
            Assert.All(inputs, input => Assert.NotNull(input.Request));
            foreach (string name in new[] { "m_MedMan", "m_DataMan", "m_TSMan", "m_VmdAgentMan" })
            {
                BaseMan man = m_Run.Field<BaseMan>(name);
                Assert.Contains(man.GetInputSinkList(), s => ReferenceEquals(s.DestMan, sysMan));
            }

            // the view and instant managers feed the system manager
            IManInputSink[] sinks = sysMan.GetInputSinkList();
            Assert.Contains(sinks, s => ReferenceEquals(s.DestMan, viewMan));
            Assert.Contains(sinks, s => ReferenceEquals(s.DestMan, instantMan));

            Assert.Equal(SERVICE_STATUS.SERVICE_IDLE, sysMan.Status);
            Assert.Equal(SERVICE_STATUS.SERVICE_IDLE, viewMan.Status);
            Assert.True(m_Run.OnUi(() => !viewMan.Visible && viewMan.ViewForms.Count > 0 && viewMan.ViewForms.All(f => f.Visible && f.m_xScreen.IsHandleCreated)));
        }

        [Fact]
        public void AgentTakesTheFirstFreePortFromTheGivenOneAndRecordsIt()
        {
            string ini = File.ReadAllText(m_Run.IniFile);
            Assert.Contains("port=" + m_Run.AgentPort, ini);
            Assert.DoesNotContain("port=" + m_Run.HeldPort + "\n", ini + "\n");
            Assert.Equal(m_Run.AgentPort, m_Run.Field<int>("iTcpPort"));
        }

        [Fact]
        public void AgentListenerAcceptsTheWallController()
        {
            using (TcpClient controller = new TcpClient())
            {
                controller.Connect(IPAddress.Loopback, m_Run.AgentPort);
                Assert.True(controller.Connected);
            }
        }

        static byte[] Probe(ushort unitType)
        {
            CS_AUTOSCAN_PACKET probe = new CS_AUTOSCAN_PACKET();
            probe.m_nUnitType = (CHANNEL_TYPE)unitType;
            probe.m_strMACAddress = "";
            probe.m_strIPAddress = "";
            probe.m_strGatewayAddress = "";
            probe.m_strSubnetMask = "";
            int size = Marshal.SizeOf(typeof(CS_AUTOSCAN_PACKET));
            byte[] bytes = new byte[size];
            IntPtr p = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(probe, p, false);
            Marshal.Copy(p, bytes, 0, size);
            Marshal.FreeHGlobal(p);
            return bytes;
        }

        /// <summary>
        /// The answer goes out by broadcast to 9066, which is not sent here (no VMDNIC set: only
        /// loopback traffic): what shows on loopback is that a VMD probe on 9057 is taken up (the
        /// answer's MAC is fixed in the registry) and a probe for another unit type is not.
        /// </summary>
        [Fact]
        public void DiscoveryProbeOn9057IsTakenUpOnlyForTheVmd()
        {
            using (UdpClient scanner = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                byte[] other = Probe((ushort)UNIT_TYPE.SVM + 1);
                scanner.Send(other, other.Length, new IPEndPoint(IPAddress.Loopback, DEF_VALUE.AUTOSCAN_SERVER_VMD_PORT));
                Assert.False(VmdRun.Until(() => VmdRun.ReadReg("MACAddress") != null, 1000));

                byte[] vmd = Probe((ushort)UNIT_TYPE.SVM);
                scanner.Send(vmd, vmd.Length, new IPEndPoint(IPAddress.Loopback, DEF_VALUE.AUTOSCAN_SERVER_VMD_PORT));
                Assert.True(VmdRun.Until(() => VmdRun.ReadReg("MACAddress") != null, 3000));
            }
        }

        /// <summary>The watchdog's heartbeat: written at once, then renewed every 10 s.</summary>
        [Fact]
        public void AgentRenewsItsLastCheckTicks()
        {
            string name = "LastCheckTicks:" + m_Run.AgentPort;
            object first = VmdRun.ReadReg(name);
            Assert.NotNull(first);
            Assert.True(Math.Abs(DateTime.Now.Ticks - Convert.ToInt64(first)) < TimeSpan.FromSeconds(60).Ticks);

            VmdRun.WriteReg(name, "0");
            Assert.True(VmdRun.Until(() => Convert.ToInt64(VmdRun.ReadReg(name)) > 0, 12000));
            Assert.True(Math.Abs(DateTime.Now.Ticks - Convert.ToInt64(VmdRun.ReadReg(name))) < TimeSpan.FromSeconds(5).Ticks);
        }
    }
}
