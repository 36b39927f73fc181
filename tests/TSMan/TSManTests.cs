using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using Tests.MediaMan;
using Xunit;

namespace Tests.TSMan
{
    /// <summary>
    /// The TS manager (014) joined to the system's link as the VMD joins it (SystemMan's MAN_TS input),
    /// against the transaction-server stand-in (stubs/TransactionServer) on port 22020: the TS is
    /// registered to this SM (ADD/MGMT with the TS and the SM's assignment), then an alarm output
    /// (REQ_TYPE.DO) of one of its doors reaches it as a TS command.
    /// </summary>
    public class TSManTests
    {
        const int Port = 22020;

        internal static string StandIn
        {
            get
            {
                for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                {
                    string bin = Path.Combine(d.FullName, "stubs", "TransactionServer", "bin");
                    if (Directory.Exists(bin))
                        foreach (string f in Directory.GetFiles(bin, "TransactionServer.exe", SearchOption.AllDirectories)) return f;
                }
                throw new FileNotFoundException("stubs/TransactionServer has not been built");
            }
        }

        internal static string WaitForLog(string log, string text)
        {
            for (int i = 0; i < 200; i++, Thread.Sleep(50))
            {
                if (!File.Exists(log)) continue;
                using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    string all = new StreamReader(fs).ReadToEnd();
                    if (all.Contains(text)) return all;
                }
            }
            throw new TimeoutException("TS log has no '" + text + "':\n" + (File.Exists(log) ? File.ReadAllText(log) : ""));
        }

        [Fact]
        public void AlarmOut_ReachesTheRegisteredTransactionServer()
        {
            Guid mgmt = Guid.NewGuid(), ts = Guid.NewGuid(), door = Guid.NewGuid();
            string log = Path.Combine(Path.GetTempPath(), "ts-" + Guid.NewGuid().ToString("N") + ".log");
            Process server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --uid {2} --name Doors --oid 00:11:22:33:44:55 --door {3} --log \"{4}\"",
                StandIn, Port, ts, door, log)) { UseShellExecute = false });
            try
            {
                WaitForLog(log, "listening");
                DataCenter center = new DataCenter();
                TransactionServer unit = new TransactionServer(ts, mgmt);
                unit.NetInfo.SetAddress(ADDRESS_TYPE.OUTER_IP, "127.0.0.1");
                unit.NetInfo.SetPort(ADDRESS_TYPE.OUTER_TCP, Port);
                foreach (BaseUnit u in new BaseUnit[] { new ManagementServer(mgmt, Guid.Empty), unit, new Relay(door, ts) })
                {
                    BaseUnit add = u;
                    center.AddChannel(ref add);
                }
                DllTSMan.TSMan tsMan = new DllTSMan.TSMan(center);
                SystemSide sys = new SystemSide();
                tsMan.AcceptInput(sys);

                RequestObj reg = new RequestObj(REQ_TYPE.ADD, SUB_REQ_TYPE.MGMT);
                reg.m_lstData.Add(unit);
                reg.m_lstData.Add(new SmAssignInfo { m_strAddress = "127.0.0.1", m_nPort = 9999 });
                reg.PushRequestor(MAN_TYPE.SYSTEM);
                sys.Request(ref reg);
                RequestObj res = sys.Answer(REQ_TYPE.ADD);
                Assert.Equal(RES_CODE.NOERR, res.m_nResCode);
                Assert.Equal(ts, ((TransactionServer)res.m_lstData[0]).Uuid);
                WaitForLog(log, "REGISTRATION to SM 127.0.0.1:9999, broker 127.0.0.1:61616");

                RequestObj alarmOut = new RequestObj(REQ_TYPE.DO);
                alarmOut.m_lstData.Add(new AlarmOutCtrl { Uuid = door, m_nStatus = 0 });
                Assert.Equal(0, sys.Request(ref alarmOut));
                WaitForLog(log, "COMMAND AC_LOCK_DO " + door);
                tsMan.Release();
            }
            finally
            {
                try { server.Kill(); } catch (Exception) { }
                server.WaitForExit(5000);
            }
        }
    }
}
