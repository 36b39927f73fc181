using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using global::CommonLib;
using global::CommonLib.NetworkSVM;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.MediaMan
{
    /// <summary>
    /// The README's live-video start: the SM stand-in holding a media gateway (its recorder, a
    /// camera, the federation site whose management id the gateway is logged in with), the gateway
    /// stand-in under that id, then VMD.exe registered and logged in at the SM; a controller shows
    /// the camera on a tile.
    /// </summary>
    public class LiveVideoTests
    {
        [Fact]
        public void ShowCamera_StreamsFromTheGatewayToTheTile_AndAnotherCameraClosesItAtTheGateway()
        {
            Guid site = Guid.NewGuid(), mgmtId = Guid.NewGuid(), gw = Guid.NewGuid(), rec = Guid.NewGuid(), cam = Guid.NewGuid();
            const int MgPort = 22060;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int smPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (global::SM.SmServer sm = new global::SM.SmServer("127.0.0.1", smPort))
            {
                sm.Add("/v2/servers", new JObject { { "guid", gw.ToString() }, { "name", "Gateway" }, { "type", 4097 }, { "currentDomainGuid", sm.ServerUid.ToString() }, { "systemGuid", site.ToString() },
                    { "networkInfo", new JObject { { "addressList", new JObject { { "tcp", "127.0.0.1" }, { "wan", "127.0.0.1" } } }, { "portList", new JObject { { "tcpPort", MgPort }, { "wanPort", MgPort } } } } } });
                JObject recorder = new JObject { { "guid", rec.ToString() }, { "name", "Recorder" }, { "parentGuid", gw.ToString() }, { "systemGuid", site.ToString() } };
                sm.Add("/v2/servers/" + gw + "/components", (JObject)recorder.DeepClone());
                sm.Add("/v2/components", recorder);
                sm.Add("/v2/components/" + rec + "/channels", new JObject { { "guid", cam.ToString() }, { "name", "Camera 1" }, { "type", 8 }, { "EntityList", new JArray() }, { "parentGuid", rec.ToString() } });
                sm.Add("/v2/federation/sites", new JObject { { "guid", site.ToString() }, { "parentguid", Guid.Empty.ToString() }, { "ip", "127.0.0.1" }, { "port", smPort.ToString() }, { "siteName", "local" }, { "domainGuid", mgmtId.ToString() } });
                sm.Start();

                string log = Path.Combine(Path.GetTempPath(), "mediagateway-" + Guid.NewGuid().ToString("N") + ".log");
                using (Process gateway = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --id {2} --password \"\" --recorder {3} --camera {4} --log \"{5}\"",
                    Tests.MediaMan.GatewayFixture.StandIn, MgPort, mgmtId, rec, cam, log)) { UseShellExecute = false }))
                {
                    try
                    {
                        using (Tests.Vmd.VmdRun run = new Tests.Vmd.VmdRun(smPort, false))
                        {
                            Assert.True(Tests.Vmd.VmdRun.Until(() => ReadLog(log).Contains("GET_OBJECT MG_LNK_CAM"), 30000), ReadLog(log));

                            Assert.Equal(0, Show(run.AgentPort, rec, cam));
                            Assert.True(Tests.Vmd.VmdRun.Until(() => ReadLog(log).Contains("MEDIA_OPEN camera " + cam), 15000), ReadLog(log));
                            global::DllVmdViewMan.VmdViewForm form = run.Field<global::DllVmdViewMan.VmdViewMan>("m_VmdViewMan").ViewForms[0];
                            Assert.True(Tests.Vmd.VmdRun.Until(() => Tests.ScreenCtrl.ScreenRunner.Tiles(form.m_xScreen).GetTileByTileIndex(0) is global::XTile.Tile && ((global::XTile.Tile)Tests.ScreenCtrl.ScreenRunner.Tiles(form.m_xScreen).GetTileByTileIndex(0)).bConnect, 15000));

                            Show(run.AgentPort, rec, Guid.NewGuid());
                            Assert.True(Tests.Vmd.VmdRun.Until(() => ReadLog(log).Contains("MEDIA_CLOSE camera " + cam), 15000), ReadLog(log));
                        }
                    }
                    finally
                    {
                        try { gateway.Kill(); } catch (Exception) { }
                    }
                }
            }
        }

        static ushort Show(int port, Guid device, Guid camera)
        {
            using (NetworkStream stream = Tests.Vmd.Controller.Connect(port))
            {
                SC_SHOW_CAMERA_VMD_PACKET show = new SC_SHOW_CAMERA_VMD_PACKET();
                show.m_nMonitorIndex = 1;
                show.m_DeviceUuid = device;
                show.m_CameraUuid = camera;
                Tests.Vmd.Controller.Send(stream, REQ_TYPE.VMD_SHOW_CAMERA, show);
                // the answer is a header of the command
                byte[] header = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(SC_HEADER_PACKET))];
                for (int nRead = 0, n; nRead < header.Length; nRead += n)
                    Assert.True((n = stream.Read(header, nRead, header.Length - nRead)) > 0);
                SC_HEADER_PACKET answer = SC_HEADER_PACKET.Read_BytesToHeader(header);
                Assert.Equal((ushort)REQ_TYPE.VMD_SHOW_CAMERA, answer.nCommand);
                return answer.nResCode;
            }
        }

        static string ReadLog(string log)
        {
            if (!File.Exists(log)) return "";
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(fs).ReadToEnd();
        }
    }
}
