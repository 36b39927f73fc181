/*
 * Declares the callback and event signatures, a render-state enum and two small value types used
 * by the XScreen user control. Nested delegates describe calls through which the control asks its
 * host for data or user input (popups, layouts, user capabilities) and reports results such as PTZ
 * areas, progress and capture bytes. Delegates at namespace level follow the sender-plus-arguments
 * event pattern.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Pipes;
using System.Media;

using System.Runtime.InteropServices;

using System.Net.Sockets;



using System.Text.RegularExpressions;

using DxLibDirect3D;
using System.Drawing.Imaging;

using XTile;

namespace XScreenCtrl
{
    #region XScreen
    // 20141224: DX11 Render state
    public enum DxGraphics_State
    {
        /// <summary>
        /// RENDER_SCENE is an alias of RENDER_RUN, so both share the value 0, while RENDER_HOLD_REQ
        /// is 1 and RENDER_LESS is 2; a switch cannot list both RENDER_RUN and RENDER_SCENE as case
        /// labels.
        /// </summary>
        RENDER_RUN,
        RENDER_HOLD_REQ,
        RENDER_LESS,
        RENDER_SCENE = RENDER_RUN,
    }

    // FIGURE_SCREEN_TYPE and FIGURE_MODE: XTile's (044) fuller versions are the ones built

    public partial class XScreen : System.Windows.Forms.UserControl
    {
        #region 대화 핸들러 
        public delegate System.Collections.Generic.List<CommonLib.Channels.Layout> ReqLinkedEventMapDelegate(Guid nEvtUID, Guid LayoutUid);
        public delegate bool GetPanoramaLayoutCamUID(Guid UID);
        /// <summary>
        /// The password is passed by ref, so a handler can read the current text and replace it,
        /// and it signals the outcome through the bool result.
        /// </summary>
        public delegate bool OnPasswordPopup(ref string strPassword);
        /// <summary>
        /// The current event type goes in by value, and the handler must assign the chosen type to
        /// the out parameter before returning, even when it returns false.
        /// </summary>
        public delegate bool ShowFigureEventPopup(XTile.Figure.FIGURE_TYPE nFigureType, XTile.Figure.EVENT_TYPE nEventTypeNow, out XTile.Figure.EVENT_TYPE nEventTypeSet);
        /// <summary>
        /// The handler receives the start and end times and must assign both out values on every
        /// path.
        /// </summary>
        public delegate bool ShowMaskTimePopup(CommonLib.SYSTEM_TIME tStart, CommonLib.SYSTEM_TIME tEnd, out CommonLib.SYSTEM_TIME tStartOut, out CommonLib.SYSTEM_TIME tEndOut);

        public delegate CommonLib.USER_CAP GetUserCapDelegate(Guid nUID);

        // 20180827 Delegate for PTZ Tracking with Area  -->
        public delegate void DeleNotifyPTZArea(System.Drawing.Rectangle rect);
        public delegate void DeleNotifyPTZAreaSetPosition(System.Drawing.Point pos);
        // 20180827 <--

        #endregion

        public ToolStripMenuItem pub_Menu_Record
        {
            // The property hands out the backing menu item itself, so a caller that sets it
            // replaces the control's own reference.
            get { return m_Menu_Record; }
            set { m_Menu_Record = value; }
        }

        /// <summary>
        /// Being static, this value is shared by every XScreen instance, and changing it affects
        /// all of them at once.
        /// </summary>
        private static uint tArrangeGap = 18;
        private delegate void del_SetVideoProfileMenuActivate(CommonLib.Control.VideoProfile videoprofile);
        private delegate object DeleReq_MapOrderToXScreen(ref CommonLib.Control.MapOrder order);
        /// <summary>
        /// The byte array is passed by ref, so a handler may replace the caller's array rather than
        /// only fill it.
        /// </summary>
        public delegate void DeleResScreenCapture(ref byte[] arrBitmap);

        public delegate void NotifyLoadLayout(Guid LayoutUID);
        public delegate void ChangeListDelegate(CommonLib.Control.MapOrder order);
        public delegate int OnResponseDelegate(CommonLib.RequestObj ResObj);
        public delegate string ChangeIconNameDelegate(string oldName);

        /// <summary>
        /// Longitude and latitude each arrive as three float parts, with the bools bEast and bNorth
        /// giving the hemisphere.
        /// </summary>
        public delegate void GetGpsDataDelegate(Guid Id, CommonLib.MAP_COORD_TYPE nMapCoordType, bool bEast, float lonDo, float lonBun, float lonCho, bool bNorth, float latDo, float latBun, float latCho);

        public delegate void OnChangePlaybackProfile(CommonLib.TRANSCODER_PROFILE_TYPE selectedProfile);
        public delegate void OnChangeSearhMode(CommonLib.SEARCH_MODE_CONTEXT nSearchMode);

        public delegate void DeleNotifyProgress(double nProgress);
        public delegate void ReqTilePlaybackCtrl(XTile.Tile tile, XTile.PLAYBACK_CONTROL nCtrl);

        // Screen Capture
        public struct IMV_RECT
        {
            /// <summary>
            /// Each edge is a C# long, which is 64 bits wide.
            /// </summary>
            public long left;
            public long top;
            public long right;
            public long bottom;
        }
        public struct Ray
        {
            public DxVector3 origin;
            public DxVector3 direction;
        }

    }

    /// <summary>
    /// These delegates are declared outside XScreen, so other code can name them without qualifying
    /// them by the class.
    /// </summary>
    public delegate void NotifyDecodedVideoFrame(object sender, DecodedFrameEventArgs frame);

    public delegate void NotifySelectedTile(object sender, TileEventArgs args);
    public delegate void NotifyMenuFunction(object sender, MenuEventArgs args);

    /// <summary>
    /// This delegate passes a Guid and a flag directly instead of wrapping them in an EventArgs
    /// object.
    /// </summary>
    public delegate void NotifyAlarmInClick(object sender, Guid uid, bool bInstantPlayer);
    public delegate void NotifyInstantPlayer(object sender, TileEventArgs args);
    public delegate void NotifyPlaybackTime(object sender, PlaybackEventArgs args);
    #endregion
    
}
