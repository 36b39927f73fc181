using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using global::CommonLib;
using global::CommonLib.Channels;
using global::CommonLib.Control;
using global::CommonLib.Network;
using global::CommonLib.NetworkSVM;
using global::CommonLib.SVM;
using Newtonsoft.Json.Linq;
using DllSystemMan;
using DllVmdViewMan;
using XScreenCtrl;
using XTile;
using Xunit;

namespace Tests.Vmd
{
    /// <summary>
    /// VMD.exe's wall as the IP wall's watchdog starts it, registered and logged in at the SM
    /// stand-in (IpWallAtSm), so its agent runs. A wall controller then plays its commands over
    /// the agent's TCP port.
    /// </summary>
    public sealed class LoggedInVmd : IDisposable
    {
        readonly IpWallWithLayoutsAtSm m_At = new IpWallWithLayoutsAtSm();
        public readonly Guid Camera = Guid.NewGuid(), Device = Guid.NewGuid();

        public LoggedInVmd()
        {
            if (!VmdRun.Until(() => m_At.Run.Field<global::DllVmdAgentMan.VmdAgentMan>("m_VmdAgentMan").Status == SERVICE_STATUS.SS_RUNNING, 20000))
            {
                m_At.Dispose();
                throw new TimeoutException("the VMD did not log in: " + string.Join(" | ", m_At.Served));
            }
        }

        public VmdRun Run
        {
            get { return m_At.Run; }
        }

        public VmdViewForm Monitor1
        {
            get { return m_At.ViewMan.ViewForms[0]; }
        }

        public List<VmdViewForm> Monitors
        {
            get { return m_At.ViewMan.ViewForms; }
        }

        public TileCenter Tiles
        {
            get { return Tests.ScreenCtrl.ScreenRunner.Tiles(Monitor1.m_xScreen); }
        }

        public void Dispose()
        {
            m_At.Dispose();
        }
    }

    /// <summary>The IP wall's start at an SM holding two monitor layouts: a 2x2 and a 3x3.</summary>
    public sealed class IpWallWithLayoutsAtSm : VmdAtSmRun
    {
        public static readonly Guid Quad = Guid.NewGuid(), Nine = Guid.NewGuid();

        public IpWallWithLayoutsAtSm() : base(false, false) { }

        protected override void Seed()
        {
            foreach (var layout in new[] { Tuple.Create(Quad, LAYOUT_PATTERN.SQURE_2X2), Tuple.Create(Nine, LAYOUT_PATTERN.SQURE_3X3) })
                Sm.Add("/V1/Management/Preference/Layout", new JObject { { "LAYOUT", new JObject { { "UID", layout.Item1.ToString() },
                    { "Name", layout.Item2.ToString() }, { "ScreenMode", (int)SCREEN_MODE.TILE }, { "PatternID", (int)layout.Item2 } } } });
        }
    }

    public class WallCommandTests : IClassFixture<LoggedInVmd>
    {
        readonly LoggedInVmd m_Vmd;
        static uint s_nSeqID = 100;

        public WallCommandTests(LoggedInVmd vmd)
        {
            m_Vmd = vmd;
        }

        TcpClient Controller()
        {
            return Controller(m_Vmd.Run.AgentPort);
        }

        internal static TcpClient Controller(int port)
        {
            TcpClient controller = new TcpClient();
            controller.Connect(IPAddress.Loopback, port);
            controller.ReceiveTimeout = 15000;
            return controller;
        }

        internal static uint Send(TcpClient controller, REQ_TYPE nCommand, REQ_TYPE nSubCommand, object body)
        {
            SC_HEADER_PACKET header = new SC_HEADER_PACKET();
            header.delimeter = new byte[] { (byte)'S', (byte)'V', (byte)'M', 0 };
            header.nBodyType = (ushort)CS_PACKET_TYPE.CONTROL_PACKET_TYPE;
            header.nCommand = (ushort)nCommand;
            header.nSubCommand = (ushort)nSubCommand;
            header.nSeqID = ++s_nSeqID;
            byte[] packet = SC_HEADER_PACKET.Binary_StructuresToBytes(header, body);
            controller.GetStream().Write(packet, 0, packet.Length);
            return header.nSeqID;
        }

        /// <summary>The agent's answer: a header of the request's command and sequence id.</summary>
        static SC_HEADER_PACKET Answer(TcpClient controller)
        {
            byte[] buffer = new byte[Marshal.SizeOf(typeof(SC_HEADER_PACKET))];
            int nRead = 0;
            while (nRead < buffer.Length)
            {
                int n = controller.GetStream().Read(buffer, nRead, buffer.Length - nRead);
                if (n == 0)
                    throw new IOException("the session was closed");
                nRead += n;
            }
            return SC_HEADER_PACKET.Read_BytesToHeader(buffer);
        }

        /// <summary>The agent closed the session (not merely no answer within the read timeout).</summary>
        static bool Closed(TcpClient controller)
        {
            try
            {
                return controller.GetStream().Read(new byte[1], 0, 1) == 0;
            }
            catch (IOException ex)
            {
                SocketException se = ex.InnerException as SocketException;
                return se != null && se.SocketErrorCode == SocketError.ConnectionReset;
            }
        }

        T OnUi<T>(Func<T> f)
        {
            return m_Vmd.Run.OnUi(f);
        }

        int LaidOutTiles()
        {
            return LaidOutTiles(m_Vmd.Monitor1);
        }

        int LaidOutTiles(VmdViewForm monitor)
        {
            return OnUi(() => Tests.ScreenCtrl.ScreenRunner.Tiles(monitor.m_xScreen).GetTileList().Count(t => t.bVisible && t.TileRect.Width > 0));
        }

        /// <summary>A VMD_CHANGE_CONFIG command: the result its answer (matched to it) carries.</summary>
        internal static int Configure(TcpClient controller, REQ_TYPE nSubCommand, object body)
        {
            uint nSeqID = Send(controller, REQ_TYPE.VMD_CHANGE_CONFIG, nSubCommand, body);
            SC_HEADER_PACKET answer = Answer(controller);
            Assert.Equal((ushort)REQ_TYPE.VMD_CHANGE_CONFIG, answer.nCommand);
            Assert.Equal(nSeqID, answer.nSeqID);
            return answer.nResCode;
        }

        /// <summary>A layout command's packet: the layout on the monitors given, its other entries monitor 0.</summary>
        internal static SC_SHOWLAYOUT_PACKET ShowLayout(Guid layout, params uint[] monitors)
        {
            SC_SHOWLAYOUT_PACKET packet = new SC_SHOWLAYOUT_PACKET();
            packet.nListCount = (uint)monitors.Length;
            packet.lstLayout = new structMonitorLayoutInfo[4];
            for (int i = 0; i < monitors.Length; i++)
            {
                packet.lstLayout[i].m_nMonitorIndex = monitors[i];
                packet.lstLayout[i].m_nMonitorItemType = MONITOR_ITEM_TYPE.MONITOR_LAYOUT;
                packet.lstLayout[i].m_nMonitorLayoutUUID = layout;
            }
            return packet;
        }

        static SC_CHANGE_PATTERN_PACKET Step(LAYOUT_PATTERN nPattern)
        {
            SC_CHANGE_PATTERN_PACKET packet = new SC_CHANGE_PATTERN_PACKET();
            packet.nListCount = 1;
            packet.lstPattern = new SvmPattern[4];
            packet.lstPattern[0].nSMIdx = 1;
            packet.lstPattern[0].nPattern = nPattern;
            return packet;
        }

        /// <summary>How many colours an area of the screen shows (every second pixel).</summary>
        static int Colours(Rectangle area)
        {
            HashSet<int> colours = new HashSet<int>();
            using (Bitmap shot = new Bitmap(area.Width, area.Height))
            {
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(area.Location, Point.Empty, shot.Size);
                for (int y = 0; y < shot.Height; y += 2)
                    for (int x = 0; x < shot.Width; x += 2)
                        colours.Add(shot.GetPixel(x, y).ToArgb());
            }
            return colours.Count;
        }

        [Fact]
        public void TheWallDrawsItsTileFrames()
        {
            Rectangle bounds = OnUi(() => m_Vmd.Monitor1.RectangleToScreen(m_Vmd.Monitor1.ClientRectangle));
            HashSet<int> colours = new HashSet<int>();
            VmdRun.Until(() =>
            {
                using (Bitmap shot = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(bounds.Location, Point.Empty, shot.Size);
                    for (int x = 0; x < shot.Width; x += 1)
                        colours.Add(shot.GetPixel(x, shot.Height / 3).ToArgb());
                }
                return colours.Count > 1;
            }, 10000);
            Assert.True(colours.Count > 1, "the wall is one colour");
        }

        [Fact]
        public void LayoutSteps_ChangeTheMonitorsTiles_AndEachIsAnswered()
        {
            using (TcpClient controller = Controller())
            {
                foreach (var step in new[] { Tuple.Create(LAYOUT_PATTERN.SQURE_1X1, 1), Tuple.Create(LAYOUT_PATTERN.SQURE_2X2, 4), Tuple.Create(LAYOUT_PATTERN.SQURE_3X3, 9) })
                {
                    Assert.Equal(0, Configure(controller, REQ_TYPE.VMD_CHANGE_MULTISCREEN_STEP, Step(step.Item1)));
                    Assert.Equal(step.Item2, LaidOutTiles());
                }
            }
        }

        [Fact]
        public void ShowCamera_PutsItOnTheTileAndIsAnswered_AnUnknownCommandIsIgnored_AWrongDelimiterCloses()
        {
            using (TcpClient controller = Controller())
            {
                Send(controller, (REQ_TYPE)0x7FEE, 0, new byte[8]);

                SC_SHOW_CAMERA_VMD_PACKET show = new SC_SHOW_CAMERA_VMD_PACKET();
                show.m_nMonitorIndex = 1;
                show.m_nTileIndex = 0;
                show.m_DeviceUuid = m_Vmd.Device;
                show.m_CameraUuid = m_Vmd.Camera;
                uint nSeqID = Send(controller, REQ_TYPE.VMD_SHOW_CAMERA, 0, show);

                // the first answer is the camera's: the unknown command got none
                SC_HEADER_PACKET answer = Answer(controller);
                Assert.Equal((ushort)REQ_TYPE.VMD_SHOW_CAMERA, answer.nCommand);
                Assert.Equal(nSeqID, answer.nSeqID);
                TileStatus status = OnUi(() => m_Vmd.Tiles.GetTileByTileIndex(0).Status);
                Assert.Equal(m_Vmd.Camera, status.m_CamUuid);
                Assert.True(status.m_bMediaOpen);

                byte[] wrong = new byte[Marshal.SizeOf(typeof(SC_HEADER_PACKET))];
                wrong[0] = (byte)'X';
                controller.GetStream().Write(wrong, 0, wrong.Length);
                Assert.True(Closed(controller));
            }
        }

        [Fact]
        public void RightClickOnATileShowingACamera_OpensItsMenu()
        {
            using (TcpClient controller = Controller())
            {
                SC_SHOW_CAMERA_VMD_PACKET show = new SC_SHOW_CAMERA_VMD_PACKET();
                show.m_nMonitorIndex = 1;
                show.m_nTileIndex = 0;
                show.m_DeviceUuid = m_Vmd.Device;
                show.m_CameraUuid = m_Vmd.Camera;
                Send(controller, REQ_TYPE.VMD_SHOW_CAMERA, 0, show);
                Answer(controller);
            }

            // the press and release of the right button over the tile, as the window hands them on
            ContextMenuStrip menu = OnUi(() =>
            {
                XScreen screen = m_Vmd.Monitor1.m_xScreen;
                Rectangle rect = m_Vmd.Tiles.GetTileByTileIndex(0).TileRect;
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 3, 0);
                foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, new object[] { click });
                return Tests.ScreenCtrl.ScreenRunner.Field<ContextMenuStrip>(screen, "m_TileMenu");
            });
            try
            {
                Assert.True(OnUi(() => menu.Visible));
                Assert.True(OnUi(() => Tests.ScreenCtrl.ScreenRunner.Field<ToolStripMenuItem>(m_Vmd.Monitor1.m_xScreen, "m_Menu_MediaClose").Enabled));
            }
            finally
            {
                OnUi(() => { menu.Close(); return 0; });
            }
        }

        [Fact]
        public void OsdAndOptionChanges_ReachTheScreen()
        {
            using (TcpClient controller = Controller())
            {
                SC_CONFIG_OSD_VMD_PACKET osd = new SC_CONFIG_OSD_VMD_PACKET();
                osd.m_lstMonitorOsdInfo = new structMonitorOsdInfo[4];
                for (int i = 0; i < 4; i++)
                    osd.m_lstMonitorOsdInfo[i].strWallOsdFlag = "";
                osd.m_lstCount = 1;
                // OSD off; date and camera name shown, year-month-day, 24 hours
                osd.m_lstMonitorOsdInfo[0].m_nVmdMonitorIndex = 1;
                osd.m_lstMonitorOsdInfo[0].strWallOsdFlag = "0010011200";
                Send(controller, REQ_TYPE.VMD_CHANGE_OSD_CONFIG, 0, osd);

                SC_VMDOPTION_PACKET option = new SC_VMDOPTION_PACKET();
                option.m_nLowResolutionCount = 3;
                option.m_nIFrameCount = 5;
                option.m_nBufferingDuration = 2;
                Send(controller, REQ_TYPE.VMD_CHANGE_OPTION, 0, option);

                Assert.True(VmdRun.Until(() => OnUi(() => m_Vmd.Monitor1.m_xScreen.Params.nBufferingSec) == 2, 5000));
                XParams param = OnUi(() => m_Vmd.Monitor1.m_xScreen.Params);
                Assert.Equal(DISPLAY_OSD_TYPE.DISPLAY_OSD_DATE | DISPLAY_OSD_TYPE.DISPLAY_OSD_CAMERA_NAME, param.nDisplayOSD);
                Assert.Equal(DATE_FORMAT_TYPE.DATE_FORMAT_YMD, param.nDateFormat);
                Assert.Equal(TIME_FORMAT_TYPE.TIME_FORMAT_24H, param.nTimeFormat);
                Assert.Equal(3, param.nLowProfileTileNum);
                Assert.Equal(5, param.nFullDecTileNum);
                Assert.False(OnUi(() => m_Vmd.Tiles.GetTileByTileIndex(0).Status.m_bOSD));
            }
        }

        [Fact]
        public void ACustom2x2OnOneMonitor_IsDrawnAndAnswered0()
        {
            SC_SHOWCUSTOM_LAYOUT_PACKET custom = new SC_SHOWCUSTOM_LAYOUT_PACKET();
            custom.nListCount = 1;
            custom.lstLayout = new structMonitorLayoutInfoEx[4];
            for (int i = 0; i < custom.lstLayout.Length; i++)
                custom.lstLayout[i].m_arrCamUUID = new Guid[64];
            // monitor 1 only: the other three entries are monitor 0, as the controller leaves them
            custom.lstLayout[0].m_nMonitorIndex = 1;
            custom.lstLayout[0].m_nPattern = LAYOUT_PATTERN.SQURE_2X2;

            using (TcpClient controller = Controller())
                Assert.Equal(0, Configure(controller, REQ_TYPE.VMD_CHANPGE_CUSTOM_LAYOUT, custom));
            Assert.Equal(4, LaidOutTiles());
        }

        [Fact]
        public void LayoutsSavedAtTheSm_AreShownAndAnswered0_LayoutAllShowsOneOnEveryMonitor_AnUnknownOneIsAnError()
        {
            using (TcpClient controller = Controller())
            {
                Assert.Equal(0, Configure(controller, REQ_TYPE.VMD_CHANGE_LAYOUT, ShowLayout(IpWallWithLayoutsAtSm.Quad, 1)));
                Assert.Equal(4, LaidOutTiles());
                Assert.Equal(0, Configure(controller, REQ_TYPE.VMD_CHANGE_LAYOUT, ShowLayout(IpWallWithLayoutsAtSm.Nine, 1)));
                Assert.Equal(9, LaidOutTiles());
                Assert.Equal(unchecked((ushort)RES_CODE.ERR_WRONG_PARAM), Configure(controller, REQ_TYPE.VMD_CHANGE_LAYOUT, ShowLayout(Guid.NewGuid(), 1)));

                // not answered: every monitor of the wall comes to the layout
                Send(controller, REQ_TYPE.VMD_MANS_CHANGE_LAYOUT_ALL, 0, ShowLayout(IpWallWithLayoutsAtSm.Quad, 1, 2, 3, 4));
                Assert.True(VmdRun.Until(() => m_Vmd.Monitors.All(monitor => LaidOutTiles(monitor) == 4), 10000));
            }
        }

        [Fact]
        public void AMerge_GivesTheScreenTheMergedPictureAndTheMonitorsPartOfIt()
        {
            Size size = OnUi(() => m_Vmd.Monitor1.ClientSize);
            Func<string, object> screen = name => OnUi(() =>
            {
                object graphics = Tests.ScreenCtrl.ScreenRunner.Field<object>(m_Vmd.Monitor1.m_xScreen, "m_DxGraphics");
                return graphics.GetType().GetField(name).GetValue(graphics);
            });
            Func<string, Rectangle> screenRect = name => (Rectangle)screen(name);
            SC_VMD_MERGE_PACKET merge = new SC_VMD_MERGE_PACKET();
            merge.m_nCount = 1;
            merge.m_lstMergeInfo = new structVmdMergeInfo[4];
            // monitor 1 is the right half of two monitors side by side
            merge.m_lstMergeInfo[0] = new structVmdMergeInfo { nMonitorIndex = 1, nWidthResizeRatio = 2, nHeightResizeRatio = 1, nRow = 0, nColumn = 1 };

            using (TcpClient controller = Controller())
            {
                Send(controller, REQ_TYPE.VMD_MONITOR_CONFIG, 0, merge);
                try
                {
                    Assert.True(VmdRun.Until(() => screenRect("m_DispRect") == new Rectangle(size.Width, 0, size.Width, size.Height), 10000));
                    Assert.Equal(new Rectangle(0, 0, 2 * size.Width, size.Height), screenRect("m_FullRect"));
                }
                finally
                {
                    merge.m_lstMergeInfo[0] = new structVmdMergeInfo { nMonitorIndex = 1, nWidthResizeRatio = 1, nHeightResizeRatio = 1 };
                    Send(controller, REQ_TYPE.VMD_MONITOR_CONFIG, 0, merge);
                    // the screen draws again once its device is made anew (the change of size held it)
                    VmdRun.Until(() => screenRect("m_FullRect").Width == size.Width && Convert.ToInt32(screen("m_DxState")) == 0 /* RENDER_RUN */, 10000);
                }
            }
        }

        [Fact]
        public void FullScreenOfATileAfterA2x2_LeavesNoneOfTheOldPicture()
        {
            Rectangle monitor = OnUi(() => m_Vmd.Monitor1.RectangleToScreen(m_Vmd.Monitor1.ClientRectangle));
            // the middle of tile 3's place in the 2x2, where its box shows a mark; clear of the
            // monitor's middle, where the full-screen tile's box shows its own
            Rectangle quarter = new Rectangle(monitor.X + monitor.Width * 5 / 8, monitor.Y + monitor.Height * 5 / 8, monitor.Width / 4, monitor.Height / 4);
            SC_VMD_FULLSCREEN_PACKET full = new SC_VMD_FULLSCREEN_PACKET();
            full.m_nMonitorIndex = 1;
            full.m_nTileIndex = 0;
            full.m_bFullScreen = true;

            using (TcpClient controller = Controller())
            {
                Assert.Equal(0, Configure(controller, REQ_TYPE.VMD_CHANGE_MULTISCREEN_STEP, Step(LAYOUT_PATTERN.SQURE_2X2)));
                Assert.True(VmdRun.Until(() => Colours(quarter) > 1, 10000), "tile 3 was not drawn");

                Send(controller, REQ_TYPE.VMD_CHANGE_TILE_OPTION, 0, full);
                try
                {
                    // tile 0 over the whole monitor: its empty box, one colour there
                    Assert.True(VmdRun.Until(() => Colours(quarter) == 1, 10000), "tile 3's picture is left");
                }
                finally
                {
                    full.m_bFullScreen = false;
                    Send(controller, REQ_TYPE.VMD_CHANGE_TILE_OPTION, 0, full);
                    VmdRun.Until(() => LaidOutTiles() == 4, 10000);
                }
            }
        }
    }

    /// <summary>The live-video start (the SM also holding its camera's 2x2 and 3x3 layouts): saved layouts and a live tile's overlay on the wall.</summary>
    public class LiveWallTests : IClassFixture<Tests.MediaMan.LiveVmd>
    {
        readonly Tests.MediaMan.LiveVmd m_Wall;
        readonly Guid m_Cam;

        public LiveWallTests(Tests.MediaMan.LiveVmd wall)
        {
            m_Wall = wall;
            m_Cam = wall.Cam;
        }

        List<VmdViewForm> Monitors
        {
            get { return m_Wall.Run.Field<VmdViewMan>("m_VmdViewMan").ViewForms; }
        }

        Tile TileOf(VmdViewForm monitor, int index)
        {
            return m_Wall.Run.OnUi(() => Tests.ScreenCtrl.ScreenRunner.Tiles(monitor.m_xScreen).GetTileByTileIndex(index) as Tile);
        }

        bool Playing(VmdViewForm monitor, int index)
        {
            Tile tile = TileOf(monitor, index);
            return m_Wall.Run.OnUi(() => tile.nCamUID == m_Cam && tile.Status.m_bMediaRecved);
        }

        int LiveOpens()
        {
            return System.Text.RegularExpressions.Regex.Matches(m_Wall.ReadLog(), "MEDIA_OPEN camera " + m_Cam + " stream LIVE_STREAM").Count;
        }

        [Fact]
        public void ASavedLayout_OpensItsCameraLiveAtTheGateway_LayoutAllOpensItsOwn()
        {
            List<VmdViewForm> monitors = Monitors;
            // the camera on tile 0 first, as the README's run has it there before the saved layouts
            Assert.Equal(0, Tests.MediaMan.LiveVideoTests.Show(m_Wall.Run.AgentPort, m_Wall.Rec, m_Cam));
            using (TcpClient controller = WallCommandTests.Controller(m_Wall.Run.AgentPort))
            {
                int nOpens = LiveOpens();
                Assert.Equal(0, WallCommandTests.Configure(controller, REQ_TYPE.VMD_CHANGE_LAYOUT, WallCommandTests.ShowLayout(m_Wall.Quad, 1)));
                Assert.True(VmdRun.Until(() => LiveOpens() > nOpens && Playing(monitors[0], 2), 15000), m_Wall.ReadLog());

                // not answered: the 3x3 on every monitor, the camera on each one's tile 0 (on monitor 1 the tile the 2x2 closed)
                nOpens = LiveOpens();
                WallCommandTests.Send(controller, REQ_TYPE.VMD_MANS_CHANGE_LAYOUT_ALL, 0, WallCommandTests.ShowLayout(m_Wall.Nine, 1, 2, 3, 4));
                Assert.True(VmdRun.Until(() => LiveOpens() >= nOpens + monitors.Count && monitors.All(monitor => Playing(monitor, 0)), 15000), m_Wall.ReadLog());
            }
        }

        [Fact]
        public void ALiveTile_DrawsItsTextOverlay_AfterTheScreensDeviceRestore()
        {
            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Equal(0, Tests.MediaMan.LiveVideoTests.Show(m_Wall.Run.AgentPort, m_Wall.Rec, m_Cam));
                Tile tile = TileOf(Monitors[0], 0);
                object render = typeof(Tile).GetField("m_VideoRender", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tile);
                // the overlay's statistics text is kept once drawn into its texture (with the tile's brush)
                Assert.True(VmdRun.Until(() => Playing(Monitors[0], 0) && (string)render.GetType().GetField("m_strFPS", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(render) != "", 15000));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.DoesNotContain("Render2DText", log.ToString());
        }
    }

    /// <summary>The agent's queue of controller requests that wait for their answers.</summary>
    public class AgentRequestQueueTests
    {
        [Fact]
        public void RequestPushedWhileAPopWaitsForTheQueueIsKept()
        {
            Type type = typeof(global::DllVmdAgentMan.VmdAgentMan).Assembly.GetType("DllVmdAgentMan.RequestQueue");
            object queue = Activator.CreateInstance(type, new DataCenter());
            object list = type.GetField("m_lstToken", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(queue);
            MethodInfo pop = type.GetMethod("PopRequest", new[] { typeof(uint) });
            RequestObj request = new RequestObj(REQ_TYPE.VMD_SHOW_CAMERA);
            request.m_nSeqID = 7;
            request.m_lstData.Add(new CameraItem());

            System.Threading.Thread popper = new System.Threading.Thread(() => pop.Invoke(queue, new object[] { 6u }));
            lock (list)
            {
                // the pop for another answer waits for the queue while the request is pushed
                popper.Start();
                Assert.True(VmdRun.Until(() => (popper.ThreadState & System.Threading.ThreadState.WaitSleepJoin) != 0, 5000));
                System.Threading.Thread.Sleep(50);
                type.GetMethod("PushRequest").Invoke(queue, new object[] { request });
            }
            popper.Join();
            Assert.Same(request, pop.Invoke(queue, new object[] { 7u }));
        }
    }
}
