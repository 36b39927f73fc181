using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using global::CommonLib;
using global::CommonLib.Network;
using global::CommonLib.NetworkSVM;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.MediaMan
{
    /// <summary>
    /// The README's live-video start: the SM stand-in holding a media gateway (its recorder, a
    /// camera, the federation site whose management id the gateway is logged in with), the gateway
    /// stand-in under that id, then VMD.exe registered and logged in at the SM; a controller shows
    /// the camera on a tile. The SM holds the VMD as the wall manager registered it, serving a user
    /// group with every right. The gateway also serves a PTZ camera (--ptz-camera). The SM also holds
    /// two monitor layouts of the camera (the wall-commands start): a 2x2 with it on tile 2, a 3x3 on tile 0.
    /// </summary>
    public sealed class LiveVmd : IDisposable
    {
        public readonly int MgPort;
        public readonly Guid Site = Guid.NewGuid(), MgmtId = Guid.NewGuid(), Gw = Guid.NewGuid(), Rec = Guid.NewGuid(), Cam = Guid.NewGuid(), Lacking = Guid.NewGuid(), PtzCam = Guid.NewGuid(), Group = Guid.NewGuid(), Quad = Guid.NewGuid(), Nine = Guid.NewGuid();
        public readonly string Log = Path.Combine(Path.GetTempPath(), "mediagateway-" + Guid.NewGuid().ToString("N") + ".log");
        public readonly global::SM.SmServer Sm;
        public readonly Process Gateway;
        public readonly Tests.Vmd.VmdRun Run;

        public LiveVmd()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int smPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // the gateway's control port and the media port after it, both free
            MgPort = Tests.HAServer.HAServerRun.FreePortPair();

            Sm = new global::SM.SmServer("127.0.0.1", smPort);
            Sm.Add("/v2/servers", new JObject { { "guid", Gw.ToString() }, { "name", "Gateway" }, { "type", 4097 }, { "currentDomainGuid", Sm.ServerUid.ToString() }, { "systemGuid", Site.ToString() },
                { "networkInfo", new JObject { { "addressList", new JObject { { "tcp", "127.0.0.1" }, { "wan", "127.0.0.1" } } }, { "portList", new JObject { { "tcpPort", MgPort }, { "wanPort", MgPort } } } } } });
            JObject recorder = new JObject { { "guid", Rec.ToString() }, { "name", "Recorder" }, { "parentGuid", Gw.ToString() }, { "systemGuid", Site.ToString() } };
            Sm.Add("/v2/servers/" + Gw + "/components", (JObject)recorder.DeepClone());
            Sm.Add("/v2/components", recorder);
            Sm.Add("/v2/components/" + Rec + "/channels", new JObject { { "guid", Cam.ToString() }, { "name", "Camera 1" }, { "type", 8 }, { "EntityList", new JArray() }, { "parentGuid", Rec.ToString() } });
            Sm.Add("/v2/components/" + Rec + "/channels", new JObject { { "guid", PtzCam.ToString() }, { "name", "PTZ camera" }, { "type", 8 }, { "EntityList", new JArray() }, { "parentGuid", Rec.ToString() } });
            // a camera the SM holds under the recorder but the gateway does not serve
            Sm.Add("/v2/components/" + Rec + "/channels", new JObject { { "guid", Lacking.ToString() }, { "name", "Camera 2" }, { "type", 8 }, { "EntityList", new JArray() }, { "parentGuid", Rec.ToString() } });
            Sm.Add("/v2/federation/sites", new JObject { { "guid", Site.ToString() }, { "parentguid", Guid.Empty.ToString() }, { "ip", "127.0.0.1" }, { "port", smPort.ToString() }, { "siteName", "local" }, { "domainGuid", MgmtId.ToString() } });
            // the user group under the SM with every right, and the VMD as the wall manager registered it there
            // (its OID made of the MAC the VMD takes, serving that group)
            Sm.Add(global::SM.SmServer.USERGROUP_PATH, new JObject { { "UID", Group.ToString() }, { "Name", "Wall" }, { "ParentUID", Sm.ServerUid.ToString() }, { "Permission", (long)uint.MaxValue } });
            global::CommonLib.Channels.DecoderServer decoder = new global::CommonLib.Channels.DecoderServer(Guid.NewGuid(), Guid.Empty);
            decoder.Name = Environment.MachineName;
            decoder.m_UserGroupUuid = Group;
            decoder.NetInfo.m_strMacAddress = CommUtil.GetMacAddressList()[0];
            Sm.Add("/v2/components", JObject.FromObject(global::DllDataMan.ObjConverter.convert(decoder), new Newtonsoft.Json.JsonSerializer { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }));
            foreach (var layout in new[] { Tuple.Create(Quad, LAYOUT_PATTERN.SQURE_2X2, 3), Tuple.Create(Nine, LAYOUT_PATTERN.SQURE_3X3, 1) })
                Sm.Add("/V1/Management/Preference/Layout", new JObject { { "LAYOUT", new JObject { { "UID", layout.Item1.ToString() }, { "Name", layout.Item2.ToString() }, { "ScreenMode", (int)SCREEN_MODE.TILE },
                    { "PatternID", (int)layout.Item2 }, { "LayoutItem", new JArray { new JObject { { "Channel", layout.Item3 }, { "CamUID", Cam.ToString() } } } } } } });
            Sm.Start();

            Gateway = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --id {2} --password \"\" --recorder {3} --camera {4} --ptz-camera {6} --log \"{5}\"",
                Tests.MediaMan.GatewayFixture.StandIn, MgPort, MgmtId, Rec, Cam, Log, PtzCam)) { UseShellExecute = false });
            try
            {
                Run = new Tests.Vmd.VmdRun(smPort, true);
                // the camera reads as connected once the system manager has taken the gateway's DEVICE_CONNECT
                Tests.Vmd.VmdRun.Until(() => { global::CommonLib.BaseUnit c = global::CommonLib.Channels.DataCenter.GetInstance().GetChannel(Cam);
                    return c != null && (c.Status & ENTITY_STATUS.CONNECT) == ENTITY_STATUS.CONNECT; }, 30000);
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        public global::DllVmdViewMan.VmdViewForm Monitor1
        {
            get { return Run.Field<global::DllVmdViewMan.VmdViewMan>("m_VmdViewMan").ViewForms[0]; }
        }

        public global::XTile.Tile Tile0
        {
            get { return Tests.ScreenCtrl.ScreenRunner.Tiles(Monitor1.m_xScreen).GetTileByTileIndex(0) as global::XTile.Tile; }
        }

        public string ReadLog()
        {
            if (!File.Exists(Log)) return "";
            using (FileStream fs = new FileStream(Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(fs).ReadToEnd();
        }

        public void Dispose()
        {
            if (Run != null) Run.Dispose();
            try { Gateway.Kill(); } catch (Exception) { }
            Gateway.Dispose();
            Sm.Dispose();
        }
    }

    public class LiveVideoTests : IClassFixture<LiveVmd>
    {
        readonly LiveVmd m_Vmd;

        public LiveVideoTests(LiveVmd vmd)
        {
            m_Vmd = vmd;
        }

        [Fact]
        public void ShowCamera_StreamsFromTheGatewayToTheTile_AndAnotherCameraClosesItAtTheGateway()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());

            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Cam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("MEDIA_OPEN camera " + m_Vmd.Cam), 15000), m_Vmd.ReadLog());
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Tile0 != null && m_Vmd.Tile0.bConnect, 15000));

            Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, Guid.NewGuid());
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("MEDIA_CLOSE camera " + m_Vmd.Cam), 15000), m_Vmd.ReadLog());
        }

        [Fact]
        public void ACameraTheGatewayLacks_LeavesTheTileInItsConnectError()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Lacking));
            // the gateway did not report the camera: the media provider answers it offline and
            // the tile, open on it but never connected, draws its CONNECT_ERROR picture
            System.Threading.Thread.Sleep(3000);
            Assert.True(m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nCamUID == m_Vmd.Lacking && m_Vmd.Tile0.bMediaOpen && !m_Vmd.Tile0.bConnect && !m_Vmd.Tile0.Status.m_bMediaRecved),
                "tile on " + m_Vmd.Tile0.nCamUID + ", open " + m_Vmd.Tile0.bMediaOpen + ", connected " + m_Vmd.Tile0.bConnect);
        }

        [Fact]
        public void ATileShowingACamera_IsTitledByIt()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Cam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.Status.m_bMediaRecved && m_Vmd.Tile0.Status.m_strCamName == "Camera 1"), 15000),
                "title '" + m_Vmd.Tile0.Status.m_strCamName + "', pictures " + m_Vmd.Tile0.Status.m_bMediaRecved);
        }

        [Fact]
        public void ATileShowingACamera_CapturesToAFileFromItsMenu()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Cam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.Status.m_bMediaRecved && m_Vmd.Tile0.Status.m_strCamName == "Camera 1"), 15000));

            // the right button over the tile opens its menu; its Capture is clicked
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Capture");
            string pattern = m_Vmd.Cam + "_*.bmp";
            bool enabled = m_Vmd.Run.OnUi(() =>
            {
                XScreenCtrl.XScreen screen = m_Vmd.Monitor1.m_xScreen;
                System.Drawing.Rectangle rect = m_Vmd.Tile0.TileRect;
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 3, 0);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { click });
                ToolStripMenuItem capture = Tests.ScreenCtrl.ScreenRunner.Field<ToolStripMenuItem>(screen, "m_Menu_Capture");
                bool bEnabled = capture.Enabled;
                capture.PerformClick();
                Tests.ScreenCtrl.ScreenRunner.Field<ContextMenuStrip>(screen, "m_TileMenu").Close();
                return bEnabled;
            });
            Assert.True(enabled, "Capture is not offered: the tile's rights " + m_Vmd.Tile0.nUserCap);
            Assert.True(Tests.Vmd.VmdRun.Until(() => Directory.Exists(folder) && Directory.GetFiles(folder, pattern).Length > 0, 5000));
            foreach (string file in Directory.GetFiles(folder, pattern))
            {
                Assert.Matches(@"_\d{8}_\d{6}\.bmp$", file);
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(file))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp.Guid, bmp.RawFormat.Guid);
                    Assert.Equal(m_Vmd.Tile0.Status.m_nImgWidth, bmp.Width);
                }
                File.Delete(file);
            }
        }

        [Fact]
        public void TheTileMenusMicOnALiveCamera_ReachesTheGatewaysTalk()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Cam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nStreamType == STREAM_TYPE.LIVE && m_Vmd.Tile0.Status.m_bMediaRecved), 15000), m_Vmd.ReadLog());

            global::XScreenCtrl.XScreen screen = m_Vmd.Monitor1.m_xScreen;
            // the right button over the tile opens its menu; the gateway's camera has audio in, so its Mic is offered and clicked
            bool enabled = m_Vmd.Run.OnUi(() =>
            {
                System.Drawing.Rectangle rect = m_Vmd.Tile0.TileRect;
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 3, 0);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { click });
                ToolStripMenuItem mic = Tests.ScreenCtrl.ScreenRunner.Field<ToolStripMenuItem>(screen, "m_Menu_Mic");
                bool bEnabled = mic.Enabled;
                mic.PerformClick();
                Tests.ScreenCtrl.ScreenRunner.Field<ContextMenuStrip>(screen, "m_TileMenu").Close();
                return bEnabled;
            });
            Assert.True(enabled, "Mic is not offered: the camera's capabilities " + m_Vmd.Tile0.Status.m_nUnitCapV2 + ", stream " + m_Vmd.Tile0.Status.m_nStreamType);
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("MEDIA_TALK_SEND control TALK_ON") && m_Vmd.ReadLog().Contains("cameras " + m_Vmd.Cam), 15000), m_Vmd.ReadLog());
        }

        [Fact]
        public void PlaybackFromTheController_OpensTheRecordedStreamAtTheTime_AndTheTileShowsIt()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            global::CommonLib.SVM.structTimeStart from = new global::CommonLib.SVM.structTimeStart { year = 2026, month = 12, day = 1, hour = 8, minute = 30 };
            using (NetworkStream stream = Tests.Vmd.Controller.Connect(m_Vmd.Run.AgentPort))
            {
                SC_PLAYBACK_CAMERA_VMD_PACKET playback = new SC_PLAYBACK_CAMERA_VMD_PACKET { m_nMonitorIndex = 1, m_DeviceUuid = m_Vmd.Rec, m_CameraUuid = m_Vmd.Cam };
                Send(stream, REQ_TYPE.VMD_VIEW_PLAYBACK, 0, playback);
                Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nStreamType == STREAM_TYPE.PLAYBACK && m_Vmd.Tile0.Status.m_bMediaRecved), 15000), m_Vmd.ReadLog());

                // the controller moves the tile's playback to the time
                SC_VMD_PLAYBACK_DISPLAY_PACKET time = new SC_VMD_PLAYBACK_DISPLAY_PACKET { m_nMonitorIndex = 1, m_DeviceUuid = m_Vmd.Rec, m_CameraUuid = m_Vmd.Cam };
                time.m_TimeList.timeStart = from;
                Send(stream, REQ_TYPE.VMD_TILE_CONTROL, REQ_TYPE.VMD_PLAYBACK_DISPLAY_TIME, time);
            }
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("control SEEK from 2026-12-01 08:30:00\n"), 15000), m_Vmd.ReadLog());
            // the frames the gateway serves from then on are stamped from the time
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.tRecTime.ToDateTime() > new DateTime(2026, 12, 1, 8, 30, 0) && m_Vmd.Tile0.tRecTime.ToDateTime() < new DateTime(2026, 12, 1, 8, 30, 10)), 15000),
                "the tile shows " + m_Vmd.Tile0.tRecTime.ToDateTime());
        }

        [Fact]
        public void ACameraLive_PlayedBack_ShownAgain_IsLiveAgain_OnTheGatewaysSameMediaSessions()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            int nLogStart = m_Vmd.ReadLog().Length;
            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Cam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nStreamType == STREAM_TYPE.LIVE && m_Vmd.Tile0.Status.m_bMediaRecved), 15000), m_Vmd.ReadLog());
            using (NetworkStream stream = Tests.Vmd.Controller.Connect(m_Vmd.Run.AgentPort))
                Send(stream, REQ_TYPE.VMD_VIEW_PLAYBACK, 0, new SC_PLAYBACK_CAMERA_VMD_PACKET { m_nMonitorIndex = 1, m_DeviceUuid = m_Vmd.Rec, m_CameraUuid = m_Vmd.Cam });
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nStreamType == STREAM_TYPE.PLAYBACK && m_Vmd.Tile0.Status.m_bMediaRecved), 15000), m_Vmd.ReadLog());

            // the wall's screen is the VMD client: the shown camera opens on the tile, not kept as the tile plays it
            int nLiveOpens = LiveOpens();
            Assert.Equal(0, Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.Cam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => LiveOpens() > nLiveOpens, 15000), m_Vmd.ReadLog());
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nStreamType == STREAM_TYPE.LIVE && m_Vmd.Tile0.Status.m_bMediaRecved), 15000), m_Vmd.ReadLog());
            // one media session per gateway and kind: no open replaced (logged out) the one before
            Assert.DoesNotContain("LOGOUT media session", m_Vmd.ReadLog().Substring(nLogStart));
        }

        int LiveOpens()
        {
            return System.Text.RegularExpressions.Regex.Matches(m_Vmd.ReadLog(), "MEDIA_OPEN camera " + m_Vmd.Cam + " stream LIVE_STREAM").Count;
        }

        /// <summary>A controller's command with its sub-command (the tile controls).</summary>
        static void Send(NetworkStream stream, REQ_TYPE nCommand, REQ_TYPE nSubCommand, object body)
        {
            SC_HEADER_PACKET header = new SC_HEADER_PACKET();
            header.delimeter = new byte[] { (byte)'S', (byte)'V', (byte)'M', 0 };
            header.nBodyType = (ushort)CS_PACKET_TYPE.CONTROL_PACKET_TYPE;
            header.nCommand = (ushort)nCommand;
            header.nSubCommand = (ushort)nSubCommand;
            header.nSeqID = 1;
            byte[] packet = SC_HEADER_PACKET.Binary_StructuresToBytes(header, body);
            stream.Write(packet, 0, packet.Length);
        }

        internal static ushort Show(int port, Guid device, Guid camera)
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
    }
}
