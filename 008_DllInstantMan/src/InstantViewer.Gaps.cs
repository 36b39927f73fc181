using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonMenuControlLib;
using XScreenCtrl;

namespace DllInstantMan
{
    /// <summary>
    /// What the viewer's owner learns when a pop-up closes (CloseEvent's sender): the screen,
    /// its place among the pop-ups, the camera and the size to reopen at.
    /// </summary>
    public class CloseInfo
    {
        public uint xsreenid;
        public int order;
        public int LocationIndex;
        public Guid nUID;
        public bool bPlayBack;
        public int Width;
        public int Height;
    }

    /// <summary>
    /// The members InstantViewer's pieces call and none of them holds: the close-event store,
    /// the handlers it wires, the camera lookup, the camera combo, the metadata request and the
    /// still capture of the selected tile.
    /// </summary>
    public partial class InstantViewer
    {
        private delegate void DeleChangeUI(bool bEPos);

        /// <summary>CloseEvent's subscribers.</summary>
        private EventHandler m_CloseEvent;
        private readonly object m_CloseLocker = new object();
        private Control dalbeRexTitle = null;
        private Point m_ptDragStart;
        private bool m_bDragging;

        /// <summary>The owner's request path (InstantMan's): media, authority, search.</summary>
        public void SetRequest(CommonLib.IManager.DeleRequest request)
        {
            Del_Request = request;
        }

        /// <summary>The one-tile screen, made with the window: its requests go the owner's way (SetRequest), its messages to the trace.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_InsXScreen.Initialize(m_xScreenID, 0, Del_Request, 1, SCREEN_TYPE.eST_Normal, MAN_TYPE.MAN_INSTANT_EVENT,
                (icon, buttons, strTitle, strMessage, bModal, bSingleton, strKey, screen) => { System.Diagnostics.Trace.WriteLine(strTitle + ": " + strMessage); return false; });
            m_InsXScreen.SetLayoutPattern(SCREEN_MODE.TILE, LAYOUT_PATTERN.TILE_1_1);
        }

        /// <summary>Live view of the first of the cameras (the camera combo's choice).</summary>
        public void Start(List<Guid> lstCamUID)
        {
            if (lstCamUID != null && lstCamUID.Count > 0)
                PlayLive(lstCamUID[0]);
        }

        public Camera FindCameraObj(Guid uid)
        {
            return m_DataCenter == null ? null : m_DataCenter.GetChannel(uid) as Camera;
        }

        private void SetTileText(bool bPlayBack)
        {
            Text = bPlayBack ? m_InstantLanguage.strTitle + " - " + m_InstantLanguage.strRepeatPlayback : m_InstantLanguage.strTitle;
        }

        private void SetCamreaCombo(List<string> lstCamName)
        {
            m_cbCamera.Clear();
            foreach (string name in lstCamName)
                m_cbCamera.Add(name);
        }

        private void SetSensroCamUidList(List<Guid> lstCamUID)
        {
            m_ListAlaramCam = new List<Guid>(lstCamUID);
        }

        private void Req_MetaDataOpen(Epos EposUnit, STREAM_TYPE streamType, int trackId)
        {
            RequestObj Reqobj = new RequestObj();
            Reqobj.m_nCommand = REQ_TYPE.MEDIA_OPEN;
            MediaReq MedReqData = new MediaReq();
            MedReqData.Uuid = EposUnit.Uuid;
            MedReqData.ParentUuid = EposUnit.ParentUuid;
            MedReqData.m_nStreamType = streamType;
            MedReqData.m_nTrackID = trackId;
            Reqobj.m_lstData.Add(MedReqData);
            if (Del_Request != null)
                Del_Request(ref Reqobj);
        }

        private void InstantViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            MediaClose();
        }

        private void m_InsXScreen_OnNotifySelectedTileStatus(object sender, TileEventArgs args)
        {
            bool bOpen = args.Status != null && args.Status.m_bMediaOpen;
            ZoomInBt.Enabled = bOpen;
            ZoomOutBt.Enabled = bOpen;
            ZoomBackToBasicBt.Enabled = bOpen;
        }

        /// <summary>Saves the selected tile's picture as a file named after the camera and time.</summary>
        private void ScreenCapture()
        {
            int nWidth = 0, nHeight = 0;
            byte[] btFrame = null;
            SYSTEM_TIME tRecTime = new SYSTEM_TIME();
            m_InsXScreen.GetSelectedTileCaptureImage(ref nWidth, ref nHeight, ref btFrame, ref tRecTime);
            if (btFrame == null || nWidth <= 0 || nHeight <= 0)
                return;
            using (Bitmap bmp = CommonFunction.CopyDataToBitmap(nWidth, nHeight, btFrame))
            {
                string strFile = CommonFunction.AddSystemTime(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Capture.bmp"), tRecTime);
                bmp.Save(strFile);
            }
        }

        // The body moves the borderless window: press, drag, release; a double click maximises
        // or restores it.
        private void ChildeControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            m_bDragging = true;
            m_ptDragStart = e.Location;
        }

        private void ChildeControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_bDragging || WindowState != FormWindowState.Normal) return;
            Location = new Point(Location.X + e.X - m_ptDragStart.X, Location.Y + e.Y - m_ptDragStart.Y);
        }

        private void ChildeControl_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDragging = false;
        }

        private void ChildeControl_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void ChildeControl_MouseLeave(object sender, EventArgs e)
        {
            m_bDragging = false;
        }

        private void ChildeControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }
    }

    /// <summary>Window messages the viewer's WndProc reacts to.</summary>
    internal static class CommonClass
    {
        public const int WM_ACTIVATE = 0x0006;
    }

    /// <summary>Drawing helper of the viewer's owner-drawn boxes.</summary>
    internal static class InsCommonLib
    {
        /// <summary>Draws the source part of the image stretched onto the destination rectangle.</summary>
        public static void DrawImage(Graphics g, Image img, int nDstX, int nDstY, int nDstW, int nDstH, int nSrcX, int nSrcY, int nSrcW, int nSrcH)
        {
            if (img == null) return;
            g.DrawImage(img, new Rectangle(nDstX, nDstY, nDstW, nDstH), new Rectangle(nSrcX, nSrcY, nSrcW, nSrcH), GraphicsUnit.Pixel);
        }
    }

    /// <summary>Text of a broker (MQ) event appended to the event's description.</summary>
    internal static class ParseMqEvent
    {
        public static void GetDescription(MQ_Event evt, ref string strText)
        {
            if (evt == null) return;
            strText = string.Format("{0} [{1}/{2}] {3}", strText, evt.type, evt.subType, evt.sourceID).TrimEnd();
        }
    }
}
