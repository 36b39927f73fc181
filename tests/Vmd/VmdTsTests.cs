using System;
using System.Diagnostics;
using System.IO;
using global::CommonLib;
using global::CommonLib.Channels;
using global::CommonLib.Control;
using Newtonsoft.Json.Linq;
using Tests.TSMan;
using Xunit;

namespace Tests.Vmd
{
    /// <summary>
    /// The IP wall's start at an SM that holds a transaction server (its address: the TS stand-in,
    /// stubs/TransactionServer, on port 22120) with a door controller and its door.
    /// </summary>
    public sealed class IpWallWithTsAtSm : VmdAtSmRun, IDisposable
    {
        public const int TsPort = 22120;
        public static readonly Guid Ts = Guid.NewGuid(), Controller = Guid.NewGuid(), Door = Guid.NewGuid();
        public static readonly string TsLog = Path.Combine(Path.GetTempPath(), "vmd-ts-" + Guid.NewGuid().ToString("N") + ".log");
        Process m_Ts;

        public IpWallWithTsAtSm() : base(false, false) { }

        protected override void Seed()
        {
            m_Ts = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --uid {2} --name Doors --oid 00:11:22:33:44:55 --door {3} --log \"{4}\"",
                TSManTests.StandIn, TsPort, Ts, Door, TsLog)) { UseShellExecute = false });
            TSManTests.WaitForLog(TsLog, "listening");
            JObject net = new JObject { { "addressList", new JObject { { "tcp", "127.0.0.1" } } }, { "portList", new JObject { { "tcpPort", TsPort } } }, { "macAddress", "00:11:22:33:44:55" } };
            Sm.Add("/v2/servers", new JObject { { "guid", Ts.ToString() }, { "type", (long)CHANNEL_TYPE.TRANSACTION_SERVER }, { "name", "Doors" }, { "networkInfo", net } });
            Sm.Add("/v2/servers/" + Ts + "/components", new JObject { { "guid", Controller.ToString() } });
            Sm.Add("/v2/components", new JObject { { "guid", Controller.ToString() }, { "name", "ACU" }, { "parentGuid", Ts.ToString() } });
            Sm.Add("/v2/components/" + Controller + "/channels", new JObject { { "guid", Door.ToString() }, { "type", (int)UNIT_TYPE.RELAY }, { "name", "Door 1" }, { "parentGuid", Controller.ToString() } });
        }

        public new void Dispose()
        {
            try { base.Dispose(); }
            finally
            {
                try { m_Ts.Kill(); } catch (Exception) { }
                m_Ts.WaitForExit(5000);
            }
        }
    }

    /// <summary>The VMD's login registers the SM's transaction server to that SM; an alarm-out reaches it.</summary>
    public class VmdTsTests : IClassFixture<IpWallWithTsAtSm>
    {
        readonly IpWallWithTsAtSm m_At;

        public VmdTsTests(IpWallWithTsAtSm at)
        {
            m_At = at;
            Assert.True(VmdRun.Until(() => m_At.ViewMan.IsLogin, 20000), "the VMD did not log in");
        }

        [Fact]
        public void TheSmsTransactionServerIsRegisteredAfterTheLoginAndTakesTheAlarmOut()
        {
            TSManTests.WaitForLog(IpWallWithTsAtSm.TsLog, "REGISTRATION to SM 127.0.0.1:" + m_At.SmPort + ", broker 127.0.0.1:61616");
            // the TS manager reads the server's status once it has its answer
            Assert.True(VmdRun.Until(() => DataCenter.GetInstance().GetChannel(IpWallWithTsAtSm.Ts).Status == ENTITY_STATUS.CONNECT, 10000), "the TS does not read connected");

            // Nothing in the VMD sends REQ_TYPE.DO: it is handed to the system manager's MAN_TS link here.
            RequestObj alarmOut = new RequestObj(REQ_TYPE.DO);
            alarmOut.m_lstData.Add(new AlarmOutCtrl { Uuid = IpWallWithTsAtSm.Door, m_nStatus = 0 });
            Assert.Equal(0, m_At.Run.Field<DllSystemMan.SystemMan>("m_SysMan").RequestEx(ref alarmOut, MAN_TYPE.MAN_TS));
            TSManTests.WaitForLog(IpWallWithTsAtSm.TsLog, "COMMAND AC_LOCK_DO " + IpWallWithTsAtSm.Door);
        }
    }
}
