using System;
using System.Threading;
using System.Windows.Forms;
using XTile;
using LannoRia;
using CommonLib.Control;

namespace XScreenCtrl
{
    /// <summary>
    /// The mouse handlers XScreen.Designer.cs wires (move, wheel, click, double click) and the
    /// wheel-zoom timer that XScreen.Initialize.cs creates: the map tile under the pointer gets the
    /// event; the wheel zooms the selected PTZ tile until the wheel rests.
    /// </summary>
    public partial class XScreen
    {
        private const int WHEEL_ZOOM_REST_MS = 300;

        private void XScreen_MouseMove(object sender, MouseEventArgs e)
        {
            BaseTile mapTile = m_TileCenter.GetMapTileByMousePoint(e.X, e.Y);
            if (mapTile != null && mapTile.GetType() == typeof(MapTile))
                ((MapTile)mapTile).XMapControls_MouseMove(sender, e, m_TileCenter.IsMousePointOnCameraTile(e.X, e.Y));
        }

        private void XScreen_MouseWheel(object sender, MouseEventArgs e)
        {
            BaseTile mapTile = m_TileCenter.GetMapTileByMousePoint(e.X, e.Y);
            if (mapTile != null && mapTile.GetType() == typeof(MapTile))
            {
                ((MapTile)mapTile).XMapControls_MouseWheel(sender, e);
                return;
            }

            BaseTile tile = m_TileCenter.GetSelectedTile();
            if (tile == null || tile.GetType() != typeof(Tile) || !tile.Status.IsPtz || e.Delta == 0)
                return;

            PTZ_ACTION nAction = e.Delta > 0 ? PTZ_ACTION.ZOOM_IN : PTZ_ACTION.ZOOM_OUT;
            if (!m_bWheelZoommingNow || m_nWheelAction != nAction)
            {
                m_nWheelAction = nAction;
                m_bWheelZoommingNow = true;
                Req_PtzControl((Tile)tile, nAction);
            }
            if (m_timerWheelZoom != null)
                m_timerWheelZoom.Change(WHEEL_ZOOM_REST_MS, Timeout.Infinite);
        }

        private void OnTimer_WheelZoom(object state)
        {
            if (!m_bWheelZoommingNow)
                return;
            m_bWheelZoommingNow = false;
            m_nWheelAction = PTZ_ACTION.PTZ_ZOOM_STOP;
            BaseTile tile = m_TileCenter == null ? null : m_TileCenter.GetSelectedTile();
            if (tile != null && tile.GetType() == typeof(Tile))
                Req_PtzControl((Tile)tile, PTZ_ACTION.ZOOM_STOP);
        }

        private void XScreen_MouseClick(object sender, MouseEventArgs e)
        {
            BaseTile mapTile = m_TileCenter.GetMapTileByMousePoint(e.X, e.Y);
            if (mapTile != null && mapTile.GetType() == typeof(MapTile))
                ((MapTile)mapTile).XMapControls_MouseClick(sender, e);
        }

        private void XScreen_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            BaseTile mapTile = m_TileCenter.GetMapTileByMousePoint(e.X, e.Y);
            if (mapTile != null && mapTile.GetType() == typeof(MapTile))
            {
                ((MapTile)mapTile).XMapControls_MouseDoubleClick(sender, e);
                return;
            }
            BaseTile tile = m_TileCenter.GetTileByMousePoint(e.X, e.Y);
            if (tile != null && tile.GetType() == typeof(Tile))
                m_TileCenter.SetFullScreen(!tile.bFullScreen, tile.nTileID, 0, true);
        }
    }
}
