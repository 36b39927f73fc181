using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CommonLib;
using CommonLib.Channels;
using CommonLib.IManager;
using XScreenCtrl;

namespace DllVmdViewMan
{
    /// <summary>
    /// One monitor of the wall: a borderless window over the monitor holding the XScreen whose
    /// tiles show the cameras. Tile requests (media open/close ...) go up through the view
    /// manager's Request delegate.
    /// </summary>
    public class VmdViewForm : Form
    {
        public XScreen m_xScreen;

        private readonly uint m_nMonitorIndex;
        private readonly DeleRequest m_Request;
        private readonly int m_nMaxTileCount;

        public VmdViewForm(uint nMonitorIndex, DeleRequest request, int nMaxTileCount)
        {
            m_nMonitorIndex = nMonitorIndex;
            m_Request = request;
            m_nMaxTileCount = nMaxTileCount;

            Text = "VMD " + nMonitorIndex;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.Black;

            m_xScreen = new XScreen();
            m_xScreen.OnNotifyMenuFunction += new NotifyMenuFunction(XScreen_OnNotifyMenuFunction);
            // a tile's rights (its menu's capture, print ...) are those of the user group the camera is seen by
            m_xScreen.DeleGetUserCap = new XScreen.GetUserCapDelegate(DataCenter.GetInstance().FindParentUserPermission);
            Controls.Add(m_xScreen);
        }

        public uint MonitorIndex
        {
            get { return m_nMonitorIndex; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            m_xScreen.Initialize(m_nMonitorIndex, (int)m_nMonitorIndex, m_Request, m_nMaxTileCount,
                SCREEN_TYPE.VIDEO_WALL, MAN_TYPE.MAN_VMD_VIEW, ShowMessage);
            SetXScreenPositionSize(0, 0, (uint)ClientSize.Width, (uint)ClientSize.Height);
        }

        /// <summary>Places the screen at (x, y) in the window with the given size, and its display area over all of it.</summary>
        public void SetXScreenPositionSize(uint x, uint y, uint width, uint height)
        {
            m_xScreen.HoldXScreenDisplay();
            m_xScreen.SetBounds((int)x, (int)y, (int)width, (int)height);
            m_xScreen.SetFullRect(new Rectangle((int)x, (int)y, (int)width, (int)height));
            m_xScreen.SetDispRect(new Rectangle(0, 0, m_xScreen.Width, m_xScreen.Height));
        }

        /// <summary>
        /// The tile menu's capture: the selected tile's picture saved as a bitmap named after its
        /// camera and time, in the system's capture folder (else Capture beside the program).
        /// </summary>
        private void XScreen_OnNotifyMenuFunction(object sender, MenuEventArgs args)
        {
            if (!args.m_bCapture)
                return;

            int nWidth = 0, nHeight = 0;
            byte[] btFrame = null;
            SYSTEM_TIME tRecTime = new SYSTEM_TIME();
            m_xScreen.GetSelectedTileCaptureImage(ref nWidth, ref nHeight, ref btFrame, ref tRecTime);
            if (btFrame == null || nWidth <= 0 || nHeight <= 0)
                return;

            SystemInfo sysInfo = DataCenter.GetInstance().SysInfo;
            string strFolder = (sysInfo != null && !string.IsNullOrEmpty(sysInfo.m_strCapturePath)) ? sysInfo.m_strCapturePath
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Capture");
            Directory.CreateDirectory(strFolder);
            string strFile = string.Format("{0}_{1:D4}{2:D2}{3:D2}_{4:D2}{5:D2}{6:D2}.bmp", args.m_nCamUID,
                tRecTime.wYear, tRecTime.wMonth, tRecTime.wDay, tRecTime.wHour, tRecTime.wMinute, tRecTime.wSecond);
            using (Bitmap bmp = CustomImageConveter.CopyDataToBitmap(nWidth, nHeight, btFrame))
                bmp.Save(Path.Combine(strFolder, strFile), System.Drawing.Imaging.ImageFormat.Bmp);
        }

        /// <summary>The wall shows no dialogs: a tile's message is written to the trace and not confirmed.</summary>
        private bool ShowMessage(MessageBoxIcon icon, MessageBoxButtons buttons, string strTitle, string strMessage,
            bool bModal, bool bSingleton, string strKey, Screen screen)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("[VMD {0}] {1}: {2}", m_nMonitorIndex, strTitle, strMessage));
            return false;
        }
    }
}
