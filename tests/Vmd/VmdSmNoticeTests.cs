using System;
using System.Reflection;
using global::CommonLib;
using global::CommonLib.Channels;
using Newtonsoft.Json.Linq;
using Tests.DataMan;
using WebServiceStubDll;
using Xunit;

namespace Tests.Vmd
{
    /// <summary>The IP wall's start at an SM that holds a media gateway with a recorder and its camera.</summary>
    public sealed class IpWallWithCameraAtSm : VmdAtSmRun
    {
        public static readonly Guid Gateway = Guid.NewGuid(), Recorder = Guid.NewGuid(), Camera = Guid.NewGuid();

        public IpWallWithCameraAtSm() : base(false, false) { }

        protected override void Seed()
        {
            Sm.AddUser("op", "pw", "Operators");
            Sm.Add("/v2/servers", new JObject { { "guid", Gateway.ToString() }, { "type", (long)CHANNEL_TYPE.MEDIA_GATEWAY }, { "name", "MG" } });
            Sm.Add("/v2/servers/" + Gateway + "/components", new JObject { { "guid", Recorder.ToString() } });
            Sm.Add("/v2/components", new JObject { { "guid", Recorder.ToString() }, { "name", "NVR" } });
            Sm.Add("/v2/components/" + Recorder + "/channels", new JObject { { "guid", Camera.ToString() }, { "type", (int)UNIT_TYPE.CAMERA }, { "name", "Gate" }, { "parentGuid", Recorder.ToString() }, { "EntityList", new JArray() } });
        }
    }

    /// <summary>A camera changed at the SM reaches the VMD over the SM's broker.</summary>
    [Collection("Broker")]
    public class VmdSmNoticeTests : IClassFixture<IpWallWithCameraAtSm>
    {
        readonly IpWallWithCameraAtSm m_At;

        public VmdSmNoticeTests(BrokerFixture broker, IpWallWithCameraAtSm at)
        {
            Assert.True(broker.StartError == null, "broker not started: " + broker.StartError);
            m_At = at;
            Assert.True(VmdRun.Until(() => m_At.ViewMan.IsLogin, 20000), "the VMD did not log in: " + string.Join(" | ", m_At.Served));
        }

        /// <summary>The camera's name in the data center the VMD's media manager holds.</summary>
        string HeldName()
        {
            BaseUnit camera = MediaManData().GetChannel(IpWallWithCameraAtSm.Camera);
            return camera == null ? null : camera.Name;
        }

        DataCenter MediaManData()
        {
            DllMediaMan.MediaMan mediaMan = m_At.Run.Field<DllMediaMan.MediaMan>("m_MedMan");
            return (DataCenter)typeof(DllMediaMan.MediaMan).GetField("m_DataCenter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mediaMan);
        }

        /// <summary>An operator logged in at the SM (017's calls, as the VMM sends them).</summary>
        WebServiceStub Operator()
        {
            WebServiceStub op = new WebServiceStub("127.0.0.1", m_At.SmPort.ToString(), true);
            string response = null;
            uint failCnt = 0, lockTime = 0;
            Assert.Equal(HTTP_STATUS_CODE.HTTP_OK, op.POST_SESSION(false, "op", "pw", "127.0.0.1", 3, "1.0", ref failCnt, ref lockTime, ref response));
            string user = "", group = "", site = "", session = "";
            uint period = 0, licStatus = 0, licFeature = 0, licCap = 0;
            Assert.Equal(0u, op.GET_LOGIN_RESULT(response, ref user, ref group, ref site, ref period, ref session, ref licStatus, ref licFeature, ref licCap));
            return op;
        }

        /// <summary>The address and port the media manager's control session of the gateway connects to.</summary>
        string GatewaySessionAddress()
        {
            DllMediaMan.MediaMan mediaMan = m_At.Run.Field<DllMediaMan.MediaMan>("m_MedMan");
            object sessions = typeof(DllMediaMan.MediaMan).GetField("m_SessCenter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mediaMan);
            Type sessionType = typeof(DllMediaMan.MediaMan).Assembly.GetType("DllMediaMan.SESSION_TYPE");
            MethodInfo getSession = sessions.GetType().GetMethod("GetSession", new[] { typeof(Guid), sessionType });
            global::NetworkLib.BaseSession session = (global::NetworkLib.BaseSession)getSession.Invoke(sessions, new object[] { IpWallWithCameraAtSm.Gateway, Enum.Parse(sessionType, "CONTROL") });
            if (session == null)
                return null;
            return session.GetType().GetField("m_strLANAddress", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(session) + ":" + session.nPort;
        }

        [Fact]
        public void GatewayChangedAtTheSmMovesTheMediaManagersSessionToItsNewAddress()
        {
            Assert.True(VmdRun.Until(() => GatewaySessionAddress() != null, 10000), "the VMD has no session to the SM's gateway");

            // An operator gives the gateway its address at the SM (017's PUT_SERVER).
            ComponentStubModel changed = new ComponentStubModel();
            changed.guid = IpWallWithCameraAtSm.Gateway.ToString();
            changed.type = (long)CHANNEL_TYPE.MEDIA_GATEWAY;
            changed.name = "MG";
            changed.networkInfo = new NetworkInfoStubModel { addressList = new AddressStubModel { tcp = "127.0.0.1" }, portList = new PortStubModel { tcpPort = 21811 } };
            Assert.Equal(HTTP_STATUS_CODE.HTTP_OK, Operator().PUT_SERVER(IpWallWithCameraAtSm.Gateway, changed));

            Assert.True(VmdRun.Until(() => GatewaySessionAddress() == "127.0.0.1:21811", 10000), "the gateway's session is at " + GatewaySessionAddress() + ": " + string.Join(" | ", m_At.Served));
        }

        [Fact]
        public void CameraChangedAtTheSmChangesWhatTheMediaManagerHolds()
        {
            Assert.True(VmdRun.Until(() => HeldName() == "Gate", 10000), "the VMD does not hold the SM's camera");

            // An operator renames the camera at the SM (017's PUT_CHANNEL, as the VMM sends it).
            WebServiceStub op = Operator();
            ChannelStubModel changed = new ChannelStubModel();
            changed.guid = IpWallWithCameraAtSm.Camera.ToString();
            changed.type = (int)UNIT_TYPE.CAMERA;
            changed.name = "Gate East";
            changed.parentGuid = IpWallWithCameraAtSm.Recorder.ToString();
            changed.EntityList = new System.Collections.Generic.List<EntityStubModel>();
            Assert.Equal(HTTP_STATUS_CODE.HTTP_OK, op.PUT_CHANNEL(IpWallWithCameraAtSm.Recorder, IpWallWithCameraAtSm.Camera, changed));

            Assert.True(VmdRun.Until(() => HeldName() == "Gate East", 10000), "the change did not reach the VMD: " + string.Join(" | ", m_At.Served));
            Assert.Equal(IpWallWithCameraAtSm.Recorder, MediaManData().GetChannel(IpWallWithCameraAtSm.Camera).ParentUuid);
        }
    }
}
