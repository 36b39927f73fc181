using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.IManager;
using DxLibDirect3D;
using XTile;
using Xunit;

namespace Tests.MediaMan
{
    /// <summary>
    /// The system manager's end of MediaMan's link, as the VMD joins them (SystemMan.GetInput(MAN_MEDIA)
    /// handed to MediaMan.AcceptInput): answers and events are kept for the test, and each frame goes
    /// to the tile that opened its camera under the media id the gateway gave, as the system
    /// manager's media provider hands frames on (GetMediaAgent(camera, media id) → D_OnMedia).
    /// </summary>
    class SystemSide : IManInput
    {
        public BlockingCollection<RequestObj> Responses = new BlockingCollection<RequestObj>();
        public BlockingCollection<EventObj> Events = new BlockingCollection<EventObj>();
        public ConcurrentDictionary<string, DeleOnMedia> Agents = new ConcurrentDictionary<string, DeleOnMedia>();

        public SystemSide() { m_nManType = MAN_TYPE.SYSTEM; }

        public override int OnResponse(RequestObj ResObj) { Responses.Add(ResObj); return 0; }
        public override int OnEvent(EventObj EvtObj) { Events.Add(EvtObj); return 0; }
        public override int OnMedia(MediaObj MedObj)
        {
            DeleOnMedia agent;
            if (Agents.TryGetValue(MedObj.m_Uuid + "/" + MedObj.m_nMediaID, out agent)) agent(MedObj);
            return 0;
        }

        public RequestObj Answer(REQ_TYPE cmd)
        {
            RequestObj res;
            while (Responses.TryTake(out res, 10000))
                if (res.m_nCommand == cmd) return res;
            throw new TimeoutException("no answer to " + cmd);
        }
    }

    /// <summary>
    /// The media gateway stand-in (stubs/MediaGateway) on ports 22010/22011 with one camera, and a
    /// MediaMan that knows the gateway as the VMD's data manager loads it after the SM login: the
    /// units (management server, gateway, recorder, camera), the federation site whose management
    /// id the control session logs in with, the user group's site table, then ADD_OBJECT MG_ALL.
    /// </summary>
    public class GatewayFixture : IDisposable
    {
        public const int Port = 22010;
        public readonly Guid Mgmt = Guid.NewGuid(), Site = Guid.NewGuid(), Group = Guid.NewGuid();
        public readonly Guid Gateway = Guid.NewGuid(), Recorder = Guid.NewGuid(), Camera = Guid.NewGuid(), Unserved = Guid.NewGuid();
        public readonly string Log = Path.Combine(Path.GetTempPath(), "mediagateway-" + Guid.NewGuid().ToString("N") + ".log");
        internal SystemSide Sys = new SystemSide();
        internal DllMediaMan.MediaMan Media;
        Process m_Gateway;

        public static string StandIn
        {
            get
            {
                for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                {
                    string bin = Path.Combine(d.FullName, "stubs", "MediaGateway", "bin");
                    if (Directory.Exists(bin))
                        foreach (string f in Directory.GetFiles(bin, "MediaGateway.exe", SearchOption.AllDirectories)) return f;
                }
                throw new FileNotFoundException("stubs/MediaGateway has not been built");
            }
        }

        public GatewayFixture()
        {
            m_Gateway = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" --port {1} --id {2} --password \"\" --camera {3} --log \"{4}\"",
                StandIn, Port, Mgmt, Camera, Log)) { UseShellExecute = false });
            try { Connect(); }
            catch (Exception) { Dispose(); throw; }
        }

        void Connect()
        {
            WaitForLog("listening");

            CommUtil.SetModelType(MODEL_TYPE.MODEL_VMD);
            DataCenter center = new DataCenter();
            center.SysInfo = new SystemInfo();
            center.UserGroupUuid = Group;
            MediaGateway mg = new MediaGateway(Gateway, Mgmt);
            mg.SystemUuid = Site;
            mg.NetInfo.SetAddress(ADDRESS_TYPE.PUBLIC, "127.0.0.1", Port);
            foreach (BaseUnit u in new BaseUnit[] { new ManagementServer(Mgmt, Guid.Empty), mg, new Recorder(Recorder, Gateway, RECORDER_TYPE.NONE),
                                                     new Camera(Camera, Recorder), new Camera(Unserved, Recorder) })
            {
                BaseUnit unit = u;
                center.AddChannel(ref unit);
            }
            FederationSiteInfo site = new FederationSiteInfo(Site, Guid.Empty);
            site.m_MgmtUuid = Mgmt;
            BaseConfig config = site;
            center.AddConfig(ref config);
            SiteTable table = new SiteTable(Group, Guid.Empty);
            table.AddNode(new Camera(Camera, Recorder));
            center.AddSiteTable(Group, table);

            Media = new DllMediaMan.MediaMan(center);
            Media.AcceptInput(Sys);

            RequestObj add = new RequestObj(REQ_TYPE.ADD_OBJECT, SUB_REQ_TYPE.MG_ALL);
            add.m_nSeqID = CommUtil.GetNextSeqID();
            add.m_lstData.Add(mg);
            Sys.Request(ref add);

            // The control session has logged in when MediaMan reports the gateway connected.
            EventObj evt;
            string seen = "";
            while (Sys.Events.TryTake(out evt, 15000))
            {
                if (evt.m_nCommand == EVENT_TYPE.DEVICE_CONNECT && evt.m_Uuid == Gateway) return;
                seen += evt.m_nCommand + "/" + evt.m_nSubCommand + " ";
            }
            throw new TimeoutException("the gateway did not connect (events: " + seen + "):\n" + File.ReadAllText(Log));
        }

        public string WaitForLog(string text, int ms = 10000)
        {
            for (int i = 0; i < ms / 50; i++, Thread.Sleep(50))
            {
                if (!File.Exists(Log)) continue;
                using (FileStream fs = new FileStream(Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    string all = new StreamReader(fs).ReadToEnd();
                    if (all.Contains(text)) return all;
                }
            }
            throw new TimeoutException("gateway log has no '" + text + "':\n" + (File.Exists(Log) ? File.ReadAllText(Log) : ""));
        }

        /// <summary>A media request as the screen makes it for a tile, sent on the system's link.</summary>
        internal RequestObj Send(REQ_TYPE cmd, BaseObj data)
        {
            RequestObj req = new RequestObj(cmd);
            req.m_nSeqID = CommUtil.GetNextSeqID();
            req.m_lstData.Add(data);
            req.PushRequestor(MAN_TYPE.SYSTEM);
            Sys.Request(ref req);
            return req;
        }

        public void Dispose()
        {
            if (Media != null) Media.Release();
            try { m_Gateway.Kill(); } catch (Exception) { }
            m_Gateway.WaitForExit(5000);
        }
    }

    [CollectionDefinition("MediaGateway", DisableParallelization = true)]
    public class MediaGatewayCollection : ICollectionFixture<GatewayFixture> { }

    [Collection("MediaGateway")]
    public class MediaManTests
    {
        readonly GatewayFixture gw;
        public MediaManTests(GatewayFixture fixture) { gw = fixture; }

        MediaReq Open(STREAM_TYPE type, Guid cam, uint mediaID)
        {
            MediaReq req = new MediaReq();
            req.Uuid = cam;
            req.ParentUuid = gw.Recorder;
            req.m_nStreamType = type;
            req.m_nMediaID = mediaID;
            return req;
        }

        [Fact]
        public void LiveCamera_FramesFromTheGatewayAreDecodedAndDrawnOnTheTile()
        {
            Tests.XTile.TileTests.Channels_SystemInfo();
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(20, 20);
                form.ClientSize = new Size(160, 120);
                form.Show();
                Application.DoEvents();
                DxDevice device = new DxDevice(form.Handle);
                device.Reset(form.Handle, 160, 120);
                DxTexture[] common = new DxTexture[Enum.GetValues(typeof(COMMON_TEXTURE_INDEX)).Length];
                for (int i = 0; i < common.Length; i++)
                    common[i] = new DxTexture(device.PtrOutDevice, 1, 1, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
                DxTexture[] video = new DxTexture[4], iv = new DxTexture[4], meta = new DxTexture[4], figure = new DxTexture[4], ivid = new DxTexture[4];
                Tile tile = new Tile(1, device, new DxSprite(device.PtrOutDevice), new DxLine(device.PtrOutDevice),
                                     new DxFont(device.PtrOutDevice, 12, 0, FontWeight.SemiBold, 1, false, CharacterSet.Default, Precision.Default, FontQuality.Default, PitchAndFamily.Default, "Arial"),
                                     Format.X8R8G8B8, new DxSound.Device(), common, ref video, ref iv, ref meta, ref figure, ref ivid);
                tile.SetXParams(new XParams { nScreenMode = SCREEN_MODE.SCREEN_MODE_2D });
                tile.SetTileRect(new Rectangle(0, 0, 160, 120), new Size(160, 120));
                tile.bVisible = true;
                tile.bOSD = false;
                Assert.True(tile.MediaOpen(STREAM_TYPE.LIVE, gw.Recorder, gw.Camera, 0, 11, new SYSTEM_TIME(), false, 0, default(CHANNEL_SUB_TYPE)));

                gw.Send(REQ_TYPE.MEDIA_OPEN, Open(STREAM_TYPE.LIVE, gw.Camera, 11));
                RequestObj res = gw.Sys.Answer(REQ_TYPE.MEDIA_OPEN);
                Assert.Equal(RES_CODE.NOERR, res.m_nResCode);
                MediaReq opened = (MediaReq)res.m_lstData[0];
                Assert.Equal(11u, opened.m_nMediaID);
                gw.Sys.Agents[gw.Camera + "/" + opened.m_nAgentMID] = tile.OnMedia;

                // Frames arrive at 10/s: decode what came for a second, then draw.
                Thread.Sleep(1200);
                Assert.True(tile.bConnect);
                for (int i = 0; i < 10; i++) { tile.DecodeNextVideoFrame_advRen(); tile.RenderNextVideoFrame_advRen(); }
                DxMatrix proj = new DxMatrix();
                proj.OrthoLH(device.nWidth, device.nHeight, -100f, 100f);
                device.SetDeviceProjMatrix(proj.PtrOutMatrix);
                device.SetDeviceViewMatrix(new DxMatrix().PtrOutMatrix);
                device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, 0xff, 0, 0, 0);
                device.BeginScene();
                tile.Render(true);
                device.EndScene();
                device.Present(Rectangle.Empty, Rectangle.Empty);
                Application.DoEvents();

                // The clip's test pattern: many colours across the tile, not a flat fill.
                HashSet<int> colours = new HashSet<int>();
                using (Bitmap screen = new Bitmap(160, 120))
                {
                    using (Graphics g = Graphics.FromImage(screen))
                        g.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                    for (int x = 4; x < 160; x += 8)
                        for (int y = 4; y < 120; y += 8)
                            colours.Add(screen.GetPixel(x, y).ToArgb() & 0xe0e0e0);
                }
                Assert.True(colours.Count >= 6, "the tile shows " + colours.Count + " colours");

                tile.Dispose();
                device.Dispose();
            }
        }
    
        [Fact]
        public void CameraTheGatewayDoesNotHave_IsRefused()
        {
            gw.Send(REQ_TYPE.MEDIA_OPEN, Open(STREAM_TYPE.LIVE, gw.Unserved, 14));
            Assert.Equal(RES_CODE.ERR_NO_OBJECT, gw.Sys.Answer(REQ_TYPE.MEDIA_OPEN).m_nResCode);
        }
    }
}
