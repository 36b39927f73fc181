using System;
using System.Reflection;
using System.Windows.Forms;
using global::CommonLib;
using Xunit;

namespace Tests.MediaMan
{
    /// <summary>
    /// The live-video start with the gateway's PTZ camera shown on a tile: the screen's own mouse
    /// handlers take the press on the tile's up arrow, its release and the wheel.
    /// </summary>
    public class PtzTests : IClassFixture<LiveVmd>
    {
        readonly LiveVmd m_Vmd;

        public PtzTests(LiveVmd vmd)
        {
            m_Vmd = vmd;
        }

        [Fact]
        public void ThePtzCamerasArrow_PressedThenReleased_MovesThenStops_AndTheWheelZooms()
        {
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            Assert.Equal(0, LiveVideoTests.Show(m_Vmd.Run.AgentPort, m_Vmd.Rec, m_Vmd.PtzCam));
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.Run.OnUi(() => m_Vmd.Tile0.nCamUID == m_Vmd.PtzCam && m_Vmd.Tile0.Status.m_bMediaRecved && m_Vmd.Tile0.Status.IsPtz), 15000),
                "the tile's camera capabilities " + m_Vmd.Tile0.Status.m_nUnitCapV2 + ", PTZ " + m_Vmd.Tile0.Status.m_nPtzCapV2);

            string ptz = "MEDIA_PTZ camera " + m_Vmd.PtzCam + " command PTZ_CMD_LIVE_ACTION action ";
            System.Drawing.Rectangle rect = m_Vmd.Run.OnUi(() => m_Vmd.Tile0.TileRect);
            // a click selects the tile, then the up arrow (16x16, 20 px below the tile's top edge) is pressed
            Mouse("OnMouseDown", MouseButtons.Left, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            Mouse("OnMouseUp", MouseButtons.Left, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            Mouse("OnMouseDown", MouseButtons.Left, rect.X + rect.Width / 2, rect.Y + 28, 0);
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains(ptz + "TILT_UP"), 15000), m_Vmd.ReadLog());
            Mouse("OnMouseUp", MouseButtons.Left, rect.X + rect.Width / 2, rect.Y + 28, 0);
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().IndexOf(ptz + "CONTROL_STOP", m_Vmd.ReadLog().IndexOf(ptz + "TILT_UP")) > 0, 15000), m_Vmd.ReadLog());

            Mouse("OnMouseWheel", MouseButtons.None, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 120);
            Assert.True(Tests.Vmd.VmdRun.Until(() => m_Vmd.ReadLog().Contains(ptz + "ZOOM_IN"), 15000), m_Vmd.ReadLog());
        }

        void Mouse(string handler, MouseButtons button, int x, int y, int delta)
        {
            m_Vmd.Run.OnUi(() => typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(m_Vmd.Monitor1.m_xScreen, new object[] { new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, x, y, delta) }));
        }
    }
}
