using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using global::CommonLib;
using global::CommonLib.Channels;
using global::CommonLib.Network;
using global::CommonLib.NetworkSVM;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Vmd
{
    /// <summary>The controller's side of the agent's TCP port: SVM-framed packets.</summary>
    static class Controller
    {
        public static NetworkStream Connect(int port)
        {
            TcpClient client = new TcpClient();
            client.Connect(IPAddress.Loopback, port);
            client.ReceiveTimeout = 15000;
            return client.GetStream();
        }

        public static void Send(NetworkStream stream, REQ_TYPE nCommand, object body)
        {
            RequestObj req = new RequestObj(nCommand);
            req.m_nSeqID = 1;
            SC_HEADER_PACKET header = new SC_HEADER_PACKET();
            header.SetHeader(0, CS_PACKET_TYPE.CONTROL_PACKET_TYPE, req, Marshal.SizeOf(body));
            byte[] bytes = SC_HEADER_PACKET.Binary_StructuresToBytes(header, body);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The answer's header and its body as T.</summary>
        public static SC_HEADER_PACKET Read<T>(NetworkStream stream, out T body)
        {
            int nHeader = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
            int nBody = Marshal.SizeOf(typeof(T));
            byte[] buffer = new byte[nHeader + nBody];
            int nRead = 0;
            while (nRead < buffer.Length)
            {
                int n = stream.Read(buffer, nRead, buffer.Length - nRead);
                if (n == 0) throw new SocketException((int)SocketError.ConnectionReset);
                nRead += n;
            }
            IntPtr p = Marshal.AllocHGlobal(nBody);
            Marshal.Copy(buffer, nHeader, p, nBody);
            body = (T)Marshal.PtrToStructure(p, typeof(T));
            Marshal.FreeHGlobal(p);
            return SC_HEADER_PACKET.Read_BytesToHeader(buffer);
        }

        /// <summary>VMD_LOGIN: the controller's login at the VMD; the answer names the VMD's Uuid.</summary>
        public static Guid LogIn(int port)
        {
            using (NetworkStream stream = Connect(port))
            {
                SC_SVM_LOGIN_PACKET login = new SC_SVM_LOGIN_PACKET();
                login.m_Uuid = Guid.NewGuid();
                login.m_strHostName = "";
                Send(stream, REQ_TYPE.VMD_LOGIN, login);
                SC_SVM_LOGIN_PACKET answer;
                SC_HEADER_PACKET header = Read(stream, out answer);
                Assert.Equal((ushort)REQ_TYPE.VMD_LOGIN, header.nCommand);
                return answer.m_Uuid;
            }
        }
    }

    /// <summary>
    /// The IP wall's start against the SM stand-in: the VMD registers, logs in as that device,
    /// and its agent runs.
    /// </summary>
    public class VmdIpWallLoginTests : IClassFixture<IpWallAtSm>
    {
        readonly IpWallAtSm m_At;

        public VmdIpWallLoginTests(IpWallAtSm at)
        {
            m_At = at;
            Assert.True(VmdRun.Until(() => m_At.ViewMan.IsLogin, 20000), "the VMD did not log in");
        }

        JObject Registered()
        {
            return Assert.Single(m_At.Sm.List(global::SM.SmServer.COMPONENT_PATH));
        }

        [Fact]
        public void VmdRegistersWithItsOidAddressAndAgentPort()
        {
            JObject component = Registered();

            DecoderServer own = new DecoderServer();
            own.NetInfo.m_strMacAddress = CommUtil.GetMacAddressList()[0];
            string strOid = "";
            CommUtil.ConvertbyteOIDTostrOID(ref strOid, CommUtil.GetOIDFromBaseUnit(own));
            Assert.Equal(strOid, (string)component["oid"]);
            Assert.Contains(global::Vmd.Util.NetworkInfo.GetFirstIPv4(), component["networkInfo"].ToString());
            Assert.Contains(m_At.Run.AgentPort.ToString(), component["networkInfo"].ToString());
        }

        [Fact]
        public void VmdLogsInAsThatDevice()
        {
            Assert.True(m_At.Count("POST /V1/Session 200") >= 1);
            Assert.Equal(0, m_At.Count("POST /V1/Session 401"));
        }

        [Fact]
        public void AfterTheLoginTheAgentAnswersTheControllersLoginWithTheVmdsUuid()
        {
            Assert.Equal(new Guid((string)Registered()["guid"]), Controller.LogIn(m_At.Run.AgentPort));
        }
    }

    /// <summary>A VMD the SM does not know is refused, retries, and stays up.</summary>
    public class VmdUnknownLoginTests : IClassFixture<UnknownVmdAtSm>
    {
        readonly UnknownVmdAtSm m_At;

        public VmdUnknownLoginTests(UnknownVmdAtSm at)
        {
            m_At = at;
        }

        [Fact]
        public void UnknownVmdIsRefusedAndRetriesWithoutClosing()
        {
            Assert.True(VmdRun.Until(() => m_At.Count("POST /V1/report/component") >= 3, 15000), "the login was not retried: " + string.Join(" | ", m_At.Served));
            Assert.Equal(0, m_At.Count("POST /v2/components"));
            Assert.Equal(0, m_At.Count("POST /V1/Session"));
            Assert.False(m_At.ViewMan.IsLogin);
            Assert.True(m_At.Run.OnUi(() => !m_At.Run.Form.IsDisposed && m_At.Run.Form.IsHandleCreated));
        }
    }

    /// <summary>The standalone start: the controller's DEVICE_REG names the SM.</summary>
    public class VmdStandaloneRegistrationTests : IClassFixture<StandaloneAtSm>
    {
        readonly StandaloneAtSm m_At;

        public VmdStandaloneRegistrationTests(StandaloneAtSm at)
        {
            m_At = at;
        }

        [Fact]
        public void ControllersDeviceRegIsAnsweredAndTheVmdRegistersAndLogsInThere()
        {
            Guid vmd = Guid.NewGuid();
            Guid group = Guid.NewGuid();
            using (NetworkStream stream = Controller.Connect(m_At.Run.AgentPort))
            {
                SC_REGISTER_DEVICE_PACKET reg = new SC_REGISTER_DEVICE_PACKET();
                reg.m_nType = CHANNEL_TYPE.DECODER_SERVER;
                reg.m_DeviceIP = "127.0.0.1";
                reg.m_nDevicePort = (uint)m_At.Run.AgentPort;
                reg.m_strID = "";
                reg.m_strPass = "";
                reg.m_strSMIPaddr = "127.0.0.1";
                reg.m_nSMPort = (uint)m_At.SmPort;
                reg.m_strSession = "";
                reg.m_strName = "";
                reg.m_strDescription = "";
                reg.m_Uuid = vmd;
                reg.m_UserGroupUuid = group;
                Controller.Send(stream, REQ_TYPE.DEVICE_REG, reg);

                SC_REGISTER_DEVICE_PACKET answer;
                SC_HEADER_PACKET header = Controller.Read(stream, out answer);
                Assert.Equal((ushort)REQ_TYPE.DEVICE_REG, header.nCommand);
                Assert.Equal(0, header.nResCode);
            }

            Assert.True(VmdRun.Until(() => m_At.Sm.Find(global::SM.SmServer.COMPONENT_PATH, vmd.ToString()) != null, 10000), "the VMD did not register");
            JObject component = m_At.Sm.Find(global::SM.SmServer.COMPONENT_PATH, vmd.ToString());
            Assert.Equal(group.ToString(), (string)component["svmComponent"]["userGroupGuid"]);
            Assert.True(VmdRun.Until(() => m_At.ViewMan.IsLogin, 10000), "the VMD did not log in");
            Assert.Equal(vmd, Controller.LogIn(m_At.Run.AgentPort));
        }
    }
}
