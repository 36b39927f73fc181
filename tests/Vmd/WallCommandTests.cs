using System;
using System.Collections.Generic;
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
        readonly IpWallAtSm m_At = new IpWallAtSm();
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

        public TileCenter Tiles
        {
            get { return Tests.ScreenCtrl.ScreenRunner.Tiles(Monitor1.m_xScreen); }
        }

        public void Dispose()
        {
            m_At.Dispose();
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
            TcpClient controller = new TcpClient();
            controller.Connect(IPAddress.Loopback, m_Vmd.Run.AgentPort);
            controller.ReceiveTimeout = 5000;
            return controller;
        }

        static uint Send(TcpClient controller, REQ_TYPE nCommand, REQ_TYPE nSubCommand, object body)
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
            return OnUi(() => m_Vmd.Tiles.GetTileList().Count(t => t.bVisible && t.TileRect.Width > 0));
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
                    SC_CHANGE_PATTERN_PACKET packet = new SC_CHANGE_PATTERN_PACKET();
                    packet.nListCount = 1;
                    packet.lstPattern = new SvmPattern[4];
                    packet.lstPattern[0].nSMIdx = 1;
                    packet.lstPattern[0].nPattern = step.Item1;
                    uint nSeqID = Send(controller, REQ_TYPE.VMD_CHANGE_CONFIG, REQ_TYPE.VMD_CHANGE_MULTISCREEN_STEP, packet);

                    SC_HEADER_PACKET answer = Answer(controller);
                    Assert.Equal((ushort)REQ_TYPE.VMD_CHANGE_CONFIG, answer.nCommand);
                    Assert.Equal(nSeqID, answer.nSeqID);
                    Assert.Equal(0, answer.nResCode);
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
    }
}
