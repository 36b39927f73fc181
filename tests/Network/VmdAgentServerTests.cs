using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using CommonLib;
using CommonLib.Channels;
using CommonLib.IManager;
using CommonLib.Network;
using CommonLib.NetworkSVM;
using DllVmdAgentMan;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The display agent's TCP server as the wall controller meets it: SVM-framed packets on a
    /// loopback port become events for the display, and the display's answers go back framed.
    /// </summary>
    public class VmdAgentServerTests : IDisposable
    {
        /// <summary>The system manager's side of the link: records what the agent raises.</summary>
        class SystemInput : IManInput
        {
            public readonly BlockingCollection<EventObj> Events = new BlockingCollection<EventObj>();
            public SystemInput() { m_nManType = MAN_TYPE.MAN_SYSTEM; }
            public override int OnResponse(RequestObj ResObj) { return 0; }
            public override int OnEvent(EventObj EvtObj) { Events.Add(EvtObj); return 0; }
        }

        readonly VmdAgentMan m_Agent = new VmdAgentMan();
        readonly SystemInput m_System = new SystemInput();
        readonly int m_nPort;
        TcpClient m_Controller;

        public VmdAgentServerTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            m_nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            m_Agent.AcceptInput(m_System);
            m_Agent.Req_StartService(m_nPort);

            // The system tells the agent that the server may run (no SSL on either side).
            RequestObj start = new RequestObj(REQ_TYPE.REQ_START_SERVER);
            start.m_nResCode = RES_CODE.SUCCESS;
            start.m_lstData.Add(new ManagementServer(Guid.NewGuid(), Guid.Empty));
            start.m_lstData.Add(new Vmg());
            m_System.Request(ref start);
        }

        public void Dispose()
        {
            if (m_Controller != null) m_Controller.Close();
            m_Agent.StopService();
        }

        NetworkStream ConnectController()
        {
            m_Controller = new TcpClient();
            m_Controller.Connect(IPAddress.Loopback, m_nPort);
            m_Controller.ReceiveTimeout = 3000;
            return m_Controller.GetStream();
        }

        static byte[] Packet(REQ_TYPE nCommand, uint nSeqID, object body)
        {
            RequestObj req = new RequestObj(nCommand);
            req.m_nSeqID = nSeqID;
            SC_HEADER_PACKET header = new SC_HEADER_PACKET();
            header.SetHeader(0, CS_PACKET_TYPE.CONTROL_PACKET_TYPE, req, Marshal.SizeOf(body));
            return SC_HEADER_PACKET.Binary_StructuresToBytes(header, body);
        }

        static byte[] ReadExactly(NetworkStream stream, int nLength)
        {
            byte[] buffer = new byte[nLength];
            int nRead = 0;
            while (nRead < nLength)
            {
                int n = stream.Read(buffer, nRead, nLength - nRead);
                if (n == 0) throw new SocketException((int)SocketError.ConnectionReset);
                nRead += n;
            }
            return buffer;
        }

        EventObj NextEvent()
        {
            EventObj evt;
            Assert.True(m_System.Events.TryTake(out evt, 3000), "no event from the agent");
            return evt;
        }

        [Fact]
        public void ControllerLoginBecomesLoginEventOfThatSession()
        {
            NetworkStream stream = ConnectController();
            Guid controller = Guid.NewGuid();
            SC_SVM_LOGIN_PACKET login = new SC_SVM_LOGIN_PACKET();
            login.m_Uuid = controller;
            login.m_strHostName = "";
            stream.Write(Packet(REQ_TYPE.VMD_LOGIN, 1, login), 0, Marshal.SizeOf(typeof(SC_HEADER_PACKET)) + Marshal.SizeOf(login));

            EventObj evt = NextEvent();
            Assert.Equal(EVENT_TYPE.EVT_SM_STATUS, evt.m_nCommand);
            Assert.Equal(SUB_EVENT_TYPE.SUB_EVT_VMD_LOGIN, evt.m_nSubCommand);
            Assert.Equal(controller, Assert.IsType<VmdLogInInfo>(Assert.Single(evt.m_lstData)).Uuid);
            Assert.NotEqual(0u, evt.m_nSessID);
        }

        [Fact]
        public void PacketsInOneWriteAreSplitByTheirHeaders()
        {
            NetworkStream stream = ConnectController();
            SC_VMDOPTION_PACKET option = new SC_VMDOPTION_PACKET();
            option.m_nVmdMonitorCount = 4;
            option.m_nLowResolutionCount = 9;
            option.m_nBufferingDuration = 300;
            option.m_bUseCudaDecoder = true;

            SC_CONFIG_OSD_VMD_PACKET osd = new SC_CONFIG_OSD_VMD_PACKET();
            osd.m_lstMonitorOsdInfo = new global::CommonLib.SVM.structMonitorOsdInfo[4];
            for (int i = 0; i < 4; i++) osd.m_lstMonitorOsdInfo[i].strWallOsdFlag = "";
            osd.m_lstMonitorOsdInfo[0].m_nVmdMonitorIndex = 3;
            // OSD on, rules off, date, no title, icon, camera name, M/D/Y, 24 h, no multi, name 2.
            osd.m_lstMonitorOsdInfo[0].strWallOsdFlag = "1010112201";
            osd.m_lstMonitorOsdInfo[0].m_nOsdTextSize = 12;
            osd.m_lstCount = 1;

            byte[] first = Packet(REQ_TYPE.VMD_CHANGE_OPTION, 7, option);
            byte[] second = Packet(REQ_TYPE.VMD_CHANGE_OSD_CONFIG, 8, osd);
            byte[] both = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, both, 0, first.Length);
            Buffer.BlockCopy(second, 0, both, first.Length, second.Length);
            stream.Write(both, 0, both.Length);

            EventObj evt = NextEvent();
            Assert.Equal(EVENT_TYPE.VIEWER_VMD_OPTION, evt.m_nCommand);
            VmdOption got = Assert.IsType<VmdOption>(Assert.Single(evt.m_lstData));
            Assert.Equal(4u, got.m_nVmdMonitorCount);
            Assert.Equal(9u, got.m_nLowResolutionCount);
            Assert.Equal(300u, got.m_nBufferingDuration);
            Assert.True(got.m_bUseCudaDecoder);

            evt = NextEvent();
            Assert.Equal(EVENT_TYPE.VIEWER_VMD_MONITOR, evt.m_nCommand);
            VmdViewerOsdInfo info = Assert.IsType<VmdViewerOsdInfo>(Assert.Single(evt.m_lstData));
            Assert.Equal(3u, info.m_nVmdMonitorIndex);
            Assert.True(info.m_bOsdEnable);
            Assert.False(info.m_bIVRuleEnable);
            Assert.Equal(DISPLAY_OSD_TYPE.DISPLAY_OSD_DATE | DISPLAY_OSD_TYPE.DISPLAY_OSD_ICON | DISPLAY_OSD_TYPE.DISPLAY_OSD_CAMERA_NAME, info.m_nDisplayOSD);
            Assert.Equal(DATE_FORMAT_TYPE.DATE_FORMAT_MDY, info.m_nDateFormat);
            Assert.Equal(TIME_FORMAT_TYPE.TIME_FORMAT_24H, info.m_nTimeFormat);
            Assert.True(info.m_bViewCamName2);
            Assert.Equal(12u, info.m_nOSD_TextSize);
        }

        [Fact]
        public void WrongDelimiterClosesTheConnection()
        {
            NetworkStream stream = ConnectController();
            byte[] bad = Packet(REQ_TYPE.VMD_LOGIN, 1, new SC_SVM_LOGIN_PACKET { m_strHostName = "" });
            bad[0] = (byte)'T';
            stream.Write(bad, 0, bad.Length);

            byte[] buffer = new byte[16];
            int n;
            try { n = stream.Read(buffer, 0, buffer.Length); }
            catch (System.IO.IOException) { n = 0; }
            Assert.Equal(0, n);
            EventObj evt;
            Assert.False(m_System.Events.TryTake(out evt, 200));
        }
    }
}
