/*
 * Defines the state and start-up of a Windows Forms control that shows video tiles. Most of the
 * work goes to a TileCenter, which is built from the XParams object m_Params. The constructor
 * fills m_Params with defaults, creates the TileCenter from it, localizes the context menus and
 * removes the defog and stabilizer items when the INI flags disable them. It then loads a zoom
 * cursor and wires a TimeSynchronizer to three of this control's own methods. Once the window
 * exists, OnCreateControl subscribes to the parent form's closing and pushes the control size and
 * layout to the TileCenter. A close that goes through clears m_bRenderThread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

using XTile;

using CommonControlLib = CommonCustomControlLib.InputText;
using MessageForms = CommonMessageForms;

namespace XScreenCtrl
{
    public partial class XScreen : UserControl
    {
        #region Enum...

        private const int WHEEL_ZOOM_GAP = 500;

        #endregion

        #region IXCtrl

        /// <summary>
        /// Public callback slots that the hosting code assigns. They are ordinary delegate fields,
        /// not events, so each one is null until it is set and can be overwritten by any caller.
        /// </summary>
        public ChangeListDelegate DeleChangeList;
        public GetUserCapDelegate DeleGetUserCap;
        public ReqLinkedEventMapDelegate DelReqLinkedEventMap;
        public OnResponseDelegate DeleOnResponse;
        public ChangeIconNameDelegate DeleChangeIconName;
        public GetGpsDataDelegate DeleGetGpsData;
        public OnPasswordPopup DeleOnPasswordPopup;
        public OnChangeSearhMode DeleOnChangeSearhMode;
        public ReqTilePlaybackCtrl DeleTilePlayBackCtrl;
        public DeleResScreenCapture deleResScreenCapture;
        public OnChangePlaybackProfile DeleOnChangePlaybackProfile;
        public ShowFigureEventPopup DeleShowFigureEventPopup;
        public ShowMaskTimePopup DeleShowMaskTimePopup;
        public DeleNotifyProgress OnNotifyProgress;
        public DeleNotifyPTZArea NotifyPTZArea;
        public DeleNotifyPTZAreaSetPosition NotifyPTZAreaSetPos;
        public NotifyLoadLayout Dele_NotifyLoadLayout;
        public GetPanoramaLayoutCamUID Dele_GetPanoramaLayoutCamUID;
        public Del_NotifyReceiveMedia del_OnNotifyReceiveMedia;

        // the backing fields of the events in XScreen.PropertiesAndEvents.cs
        private NotifySelectedTile m_NotifySelectedTileStatus;
        private NotifyPlaybackTime m_NotifyPlaybackTime;
        private NotifyMenuFunction m_NotifyMenuFunction;
        private NotifyAlarmInClick m_NotifyAlarmInClick;
        private NotifyDecodedVideoFrame m_NotifyDecodedVideoFrame;

        #endregion

        #region Attributes...

        #region XCtrl

        /// <summary>
        /// Stays 0 unless set elsewhere; nothing in the constructor assigns it.
        /// </summary>
        private uint m_nScreenID = 0;
        public CommonLib.MAN_TYPE m_nViewerType = CommonLib.MAN_TYPE.CMS_LIVE_XHD;
        /// <summary>
        /// Request delegate. It stays null until it is assigned, so code that calls it has to
        /// tolerate an unset value.
        /// </summary>
        private CommonLib.IManager.DeleRequest RequestEx = null;

        /// <summary>
        /// Created at field initialization, so it exists before the constructor body runs. The
        /// constructor fills it before building the TileCenter, and SetScreenType changes it and
        /// sends it to the TileCenter again.
        /// </summary>
        private XTile.XParams m_Params = new XTile.XParams();
        /// <summary>
        /// Null until the constructor builds it from m_Params. bMergeEvent, OnCreateControl and
        /// SetScreenType all dereference it, so none of them can run before construction finishes.
        /// </summary>
        private TileCenter m_TileCenter = null;
        private DXGraphics m_DxGraphics = null;
        /// <summary>
        /// Cleared by ParentForm_FormClosing when the parent form's close is not cancelled. It
        /// pairs with m_hRenderThread, which holds the Thread object itself.
        /// </summary>
        private bool m_bRenderThread = false;
        private Thread m_hRenderThread = null;
        private bool m_bEnablePTZ = false;
        private bool m_LeftMouseBtnDowned = false;
        private bool m_LeftMouseBtnDownedOnMapTile = false;
        private bool m_bRenderMiniMap = false;
        private CommonLib.LAYOUT_PATTERN m_nInitLayoutPattern = CommonLib.LAYOUT_PATTERN.T_1X1;
        private float m_fPTSpeedVal = 50.0F;
        private float m_fZoomSpeedVal = 50.0F;

        private bool m_bSelected = true; // 화면 선택 여부
        /// <summary>
        /// Keeps no value of its own. Both the getter and the setter go straight to the
        /// TileCenter's m_bMergeEvent field.
        /// </summary>
        public bool bMergeEvent
        {
            get { return m_TileCenter.m_bMergeEvent; }
            set { m_TileCenter.m_bMergeEvent = value; }
        }

        private FIGURE_MODE m_nFigureMode = FIGURE_MODE.MODE_IDLE;

        /// <summary>
        /// Starts at 1, which matches the default single-tile screen mode that the constructor sets
        /// in m_Params.
        /// </summary>
        private int m_nMaxTileCount = 1;
        /// <summary>
        /// Guid.Empty until a layout identifier is assigned.
        /// </summary>
        public Guid m_nLayoutUID = Guid.Empty;

        /// <summary>
        /// These four fields together hold a snapshot of a left mouse press: the region that was
        /// hit, the press point, the tile rectangle and an image center vector. They start as NONE,
        /// an empty point and a zero-sized rectangle.
        /// </summary>
        XTile.REGION_TYPE m_MouseLDownRegion
            = XTile.REGION_TYPE.NONE;

        Point m_ptMouseLDown
            = Point.Empty;

        Rectangle m_rcMouseLDownTileRect
            = new Rectangle();        

        DxLibDirect3D.DxVector2 m_ptTImageCenter
            = new DxLibDirect3D.DxVector2();

        /// <summary>
        /// A fixed palette of twelve solid brushes, picked by index. Several colors are repeated,
        /// so changing one entry affects only that index, not every use of that color. The array is
        /// built once per control instance.
        /// </summary>
        private System.Drawing.Brush[] m_lstBrush = new Brush[]{
            new SolidBrush(Color.FromArgb(255, 255, 255)),
            new SolidBrush(Color.FromArgb(58, 58, 58)),
            new SolidBrush(Color.FromArgb(245, 145, 69)),
            new SolidBrush(Color.FromArgb(0, 186, 255)),
            new SolidBrush(Color.FromArgb(208, 84, 198)),
            new SolidBrush(Color.FromArgb(121, 131, 223)),
            new SolidBrush(Color.FromArgb(56, 225, 255)),
            new SolidBrush(Color.FromArgb(255, 225, 255)),
            new SolidBrush(Color.FromArgb(255, 225, 255)),
            new SolidBrush(Color.FromArgb(255, 225, 255)),
            new SolidBrush(Color.FromArgb(255, 225, 255)),
            new SolidBrush(Color.FromArgb(121, 131, 223))
        };

        /// <summary>
        /// Grid coordinates for a press and for a later move. They start at -1, a value that no
        /// zero-based grid cell uses.
        /// </summary>
        private int m_nDownGridX = -1;
        private int m_nDownGridY = -1;
        private int m_nMovedGridX = -1;
        private int m_nMovedGridY = -1;

        /// <summary>
        /// Win32 call that loads a cursor from a .cur file and returns its handle. The constructor
        /// wraps that handle in a Cursor.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr LoadCursorFromFile(String fileName);

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// Win32 multimedia timer that returns the system time in milliseconds as an unsigned
        /// 32-bit value. The value wraps around, so intervals should be found by unsigned
        /// subtraction.
        /// </summary>
        [DllImport("winmm.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 timeGetTime();

        /// <summary>
        /// Win32 call that asks for a minimum timer resolution in milliseconds. With SetLastError
        /// the failure code can be read through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod", SetLastError = true)]
        public static extern uint TimeBeginPeriod(uint uMilliseconds);

        // IMV Import Function
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_CreateCameraInterface();

        /// <summary>
        /// Takes back the handle that IMV_CreateCameraInterface returned. Both use the cdecl
        /// calling convention.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_ReleaseCameraInterface(IntPtr hIMVID);

        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IMV_GetLensDescriptionCount(IntPtr hIMVID);

        /// <summary>
        /// The lens description at index nLensDescIdx goes into two native buffers. The two lengths
        /// are passed by reference, so the native side can both read and write them.
        /// </summary>
        [DllImport("FilterLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr IMV_GetLensDescription(IntPtr hIMVID, int nLensDescIdx, IntPtr RPL, IntPtr Name, ref int pLenRPL, ref int pLenName);

        private XScreen.IMV_RECT m_ImvSelectRect;
        private int m_nImvViewNum;

        /// <summary>
        /// Created in the constructor from the loaded cursor handle. m_curOld keeps the cursor the
        /// control had at that moment. If anything in that block throws, the later assignments are
        /// skipped, so either field may remain null.
        /// </summary>
        private Cursor m_curZoomIn = null;
        private Cursor m_curOld = null;

        #endregion

        string m_strUserID = "";
        string m_strPassword = "";

        private bool m_bSequence = false;

        bool m_bNowProfileChanging = false;

        /// <summary>
        /// Public and created per instance, so it is never null unless a caller sets it to null.
        /// </summary>
        public CommonLib.Control.VideoProfile m_videoProfile = new CommonLib.Control.VideoProfile();
        private bool m_bParentFormClosing = false;

        public DeleShowMessage ShowMessage = null;
        private bool m_bNeedUpdateFontColor = false;
        private bool m_bEventLineBlink = false;
        private bool m_bEventSingleScreenAllCamera = false;

        /// <summary>
        /// Set in the constructor from the shared DataCenter instance, not created per screen.
        /// </summary>
        CommonLib.Channels.DataCenter m_DataCenter;

        #region PTZ Control

        public bool m_bPtzKeyDown = false;

        /// <summary>
        /// Null until it is created. m_nWheelAction starts at the zoom-stop action and
        /// m_bWheelZoommingNow starts false, so no wheel zoom is in progress at first.
        /// </summary>
        private System.Threading.Timer m_timerWheelZoom = null;
        private CommonLib.Control.PTZ_ACTION m_nWheelAction = CommonLib.Control.PTZ_ACTION.PTZ_ZOOM_STOP;
        private bool m_bWheelZoommingNow = false;

        private bool m_bAutoTrackKeyPressed = false;

        #endregion

        private bool m_bDoRender = true;
        bool m_bShowSearchModeMenu = false;
        private int m_nMapTileSize = 1; // Map Tile's Size

        /// <summary>
        /// Built at the end of the constructor with three callbacks that are methods of this
        /// control: media control by camera identifier, tile status by camera identifier, and
        /// OnMedia.
        /// </summary>
        private TimeSynchronize.TimeSynchronizer m_TimeSynchronizer;
        private PanoramaView.PanoramaViewMediator m_PanoramaViewMediator;

        private object m_objWaitPlaybackLocker = new object();

        private CommonLib.SYSTEM_TIME m_timeRecordStart;
        private bool m_bAutoRecord = false;
        public bool m_bLayoutGroupLoaded = true;
        public uint m_nSubViewIndex = 0;

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Properties;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Speaker;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Mic;
        /// <summary>
        /// Tile context menu. The constructor may remove the defog and stabilizer items from its
        /// Items collection, but their fields still refer to those removed items.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip m_TileMenu;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Flip;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_OSD;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_AspectRatio;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Deinterlacing;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_MediaClose;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Capture;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Print;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Record;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_DeviceRecord;
        private System.Windows.Forms.ToolStripSeparator m_Menu_Separator1;
        private System.Windows.Forms.ToolStripSeparator m_Menu_Separator2;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_TileSize;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_1X;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_2X;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_3X;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_InstantPlayer;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_RealSize;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_DeviceAlarmReset;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile;
        /// <summary>
        /// Profile items that InitLanguage labels by their position in m_Menu_Video_Profile's
        /// drop-down, not by these field names.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile1;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile2;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile3;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile4;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile5;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile6;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile7;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile8;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile9;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile10;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Profile_Auto;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_ExtAux;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Aux1;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Aux2;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Aux3;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Aux4;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Aux5;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Aux6;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Defog;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_DefogAll;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Stabilizer;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_StabilizerAll;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_PTZ;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_Peri;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_Quad;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_AA;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_AA_Enable;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_AA_Enable_OnStop;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_IMV_AA_Disable;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_360;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_Panorama_;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_Quad;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_SR;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_360_3R;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_SP_2R;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_360_8R;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_360_4R;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_DoublePanorama;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Fisheye_Dewarp;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefog;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogOff;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogAuto;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_1;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_2;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_3;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_4;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_5;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_6;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_7;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_8;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_9;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_CamDefogManual_10;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Play_Profile;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Play_Profile_None;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Play_Profile_High;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Play_Profile_Medium;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Play_Profile_Low;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Advanced_Search;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Video_Summary;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Forensic_Search;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Motion_Search;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Heatmap;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Mask_Backup;
        /// <summary>
        /// A separate context menu with event, time-of-day and delete items.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip m_FigureMenu;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_FigureEvent;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_FigureTime;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_FigureDelete;
        private System.Windows.Forms.ToolStripMenuItem m_Menu_Bookmark;
        private BookmarkPopup m_formBookmark;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the controls, sets default parameters and helpers, and applies the INI-driven
        /// menu trimming.
        /// </summary>
        public XScreen()
        {
            // The menu fields have no initializer in this class, and InitLanguage and the Remove
            // calls below dereference them. This call must therefore come before every other step.
            InitializeComponent();

            // These defaults must be set before the TileCenter is created on the next lines,
            // because the TileCenter is built from this same XParams object.
            m_Params.nScreenMode = CommonLib.SCREEN_MODE.MODE_1x1;
            // Five OSD flags combined with bitwise OR. Adding or removing a flag here changes
            // which overlays are on by default.
            m_Params.nDisplayOSD = (CommonLib.DISPLAY_OSD_TYPE.OSD_TIME | CommonLib.DISPLAY_OSD_TYPE.OSD_CAMERA 
                | CommonLib.DISPLAY_OSD_TYPE.OSD_ALERT | CommonLib.DISPLAY_OSD_TYPE.OSD_BATTERY | CommonLib.DISPLAY_OSD_TYPE.OSD_SIGNAL );
            m_Params.nDateFormat = CommonLib.DATE_FORMAT_TYPE.CYYMMDD;
            m_Params.nTimeFormat = CommonLib.TIME_FORMAT_TYPE.HHMMSS;

            m_Params.nEventSingleMode = 0;

            // From here on m_TileCenter is non-null, so bMergeEvent and the other TileCenter calls
            // can be used.
            m_TileCenter = new TileCenter(m_Params);
            m_DataCenter = CommonLib.Channels.DataCenter.GetInstance();

            this.InitLanguage();

            // Items are removed from the menu rather than hidden. The defog pair is removed when
            // DEFOG is off, and the stabilizer pair when STABILIZER is off.
            if (!CommonLib.INI_VALUE.DEFOG)
            {
                m_TileMenu.Items.Remove(m_Menu_Defog);
                m_TileMenu.Items.Remove(m_Menu_DefogAll);                
            }
            
            if (!CommonLib.INI_VALUE.STABILIZER)
            {
                m_TileMenu.Items.Remove(m_Menu_Stabilizer);
                m_TileMenu.Items.Remove(m_Menu_StabilizerAll);
            }
            
            // 커서 로드
            try
            {
                // The cursor path is the returned install path with \System\zoomin.cur appended,
                // so the returned path must not end with a separator.
                string sInstPath = CommonLib.CommUtil.GetInstPathRegValue();
                IntPtr ptr = LoadCursorFromFile(sInstPath + @"\System\zoomin.cur");
                m_curZoomIn = new Cursor(ptr);
                m_curOld = Cursor;
            }
            catch (Exception ex)
            {
                // A failure to load the cursor is only logged, so construction still completes
                // without the zoom cursor.
                LogLib.LogManager.OutputDebugString(LogLib.SrcLevels.ERROR, this, @"[EXCEPTION] XScreen.InitializeComponent() : " + ex.Message, LogLib.SUB_LOG_TYPE.LOGLIB_SIMPLE);
            }

            // Time Synchronizer
            m_TimeSynchronizer = new TimeSynchronize.TimeSynchronizer(MediaControlWithCamUID, GetTileStatusFromCamUID, OnMedia);
		}

        /// <summary>
        /// Finalizer that calls Release and swallows every exception. An exception that escapes a
        /// finalizer on the finalizer thread ends the process.
        /// </summary>
        ~XScreen()
        {
            try
            {
                Release();
            }
            catch
            {

            }
        }

        /// <summary>
        /// The base call comes first so the normal control creation and the CreateControl event
        /// happen before the TileCenter is sized.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // ParentForm is null when the control is not yet hosted in a form. In that case no
            // closing handler is attached and m_bRenderThread is not cleared by a form close.
            if (this.ParentForm != null)
            {
                this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }

            // The size is set before the layout is applied, so the layout is computed for the
            // current client size. The TileCenter's own current pattern is passed back to it with
            // the screen mode from m_Params. With the defaults this is MODE_1x1.
            this.m_TileCenter.SetScreenSize(this.Size.Width, this.Size.Height);
            this.m_TileCenter.SetLayoutPattern(this.m_Params.nScreenMode, this.m_TileCenter.nLayoutPattern);
        }

        /// <summary>
        /// Closing handlers run in the order they were subscribed, so this one sees any Cancel set
        /// by earlier handlers. It stops rendering only when the close will actually go ahead.
        /// </summary>
        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (false == e.Cancel)
            {
                m_bRenderThread = false;
            }
        }

        /// <summary>
        /// Sets each menu caption from the shared Language instance by string key. A few captions
        /// are built from a key plus fixed text.
        /// </summary>
        private void InitLanguage()
        {
            m_Menu_MediaClose.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_REMOVE_TILE");
            m_Menu_OSD.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_OSD");
            m_Menu_Capture.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_SCREEN_CAPTURE");
            m_Menu_Print.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_SCREEN_PRINT");
            m_Menu_Record.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_RECORING");
            m_Menu_DeviceRecord.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DEVICE_REC");
            m_Menu_Speaker.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_SPEAKER");
            m_Menu_Mic.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_MIC");
            m_Menu_InstantPlayer.Text = string.Format("{0}({1})", CommonLib.Language.GetInstance().GetText("IDS_CMS_INSTANT_VIEWER"), CommonLib.Language.GetInstance().GetText("IDS_CMS_PLAYBACK"));
            m_Menu_AspectRatio.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_CONTEXT_KEEP_ASPECT_RATIO");
            m_Menu_RealSize.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_CONTEXT_REALSIZE");
            m_Menu_Deinterlacing.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_CONTEXT_DEINTERLACING");
            m_Menu_Flip.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_CONTEXT_FLIP");
            m_Menu_TileSize.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_TILE_SIZE");
            m_Menu_ExtAux.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX");
            m_Menu_DeviceAlarmReset.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DEVICE_ALARM_RESET");
            // The six AUX entries share one translated word plus a fixed digit, so every item's
            // text begins with the same label.
            m_Menu_Aux1.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX") + "1";
            m_Menu_Aux2.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX") + "2";
            m_Menu_Aux3.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX") + "3";
            m_Menu_Aux4.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX") + "4";
            m_Menu_Aux5.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX") + "5";
            m_Menu_Aux6.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUX") + "6";

            // Panomorph
            m_Menu_IMV.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PANOMORPH_MODE");
            m_Menu_IMV_PTZ.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_SINGLE_VIEW");
            m_Menu_IMV_Peri.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PERIMETER_VIEW");
            m_Menu_IMV_Quad.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_QUAD_VIEW");
            m_Menu_IMV_AA.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AA_MODE");
            m_Menu_IMV_AA_Enable.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_ENABLED");
            m_Menu_IMV_AA_Enable_OnStop.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_ENABLED_ONSTOP");
            m_Menu_IMV_AA_Disable.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DISABLED");

            // Defog
            m_Menu_CamDefog.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DEFOG");
            m_Menu_CamDefogOff.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_OFF");
            m_Menu_CamDefogAuto.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_AUTO");

            // Fisheye
            m_Menu_Fisheye.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_FISHEYE_VIEWMODE");
            m_Menu_Fisheye_360.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_OVERVIEW");
            m_Menu_Fisheye_Panorama_.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PANORAMA");
            m_Menu_Fisheye_DoublePanorama.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DOUBLE_PANORAMA");
            m_Menu_Fisheye_Quad.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_QUAD_VIEW");
            m_Menu_Fisheye_SR.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_SINGLE_VIEW");
            m_Menu_Fisheye_360_3R.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_360_3R");
            m_Menu_Fisheye_360_4R.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_360_4R");
            m_Menu_Fisheye_360_8R.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_360_8R");
            m_Menu_Fisheye_SP_2R.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PANO_2R");

            m_Menu_Bookmark.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_BOOKMARK");

            //AutoSelect & Profile 1~10
            m_Menu_Video_Profile.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PROFILE");
            // The labels are assigned by position. Item 0 gets the auto-select text and item i
            // gets the profile word, a space and i; for example, item 3 becomes the profile label
            // followed by " 3". Reordering the drop-down items in the designer changes which item
            // shows which number.
            for (int i = 0; i < m_Menu_Video_Profile.DropDownItems.Count; i++)
            {
                if (0 == i)
                {
                    m_Menu_Video_Profile.DropDownItems[i].Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PROFILE_AUTO_SELECT");
                }
                else
                {
                    m_Menu_Video_Profile.DropDownItems[i].Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PROFILE") + " " + i;
                }
            }
            // The manual defog levels are plain digits that are not translated.
            m_Menu_CamDefogManual_1.Text = "1";
            m_Menu_CamDefogManual_2.Text = "2";
            m_Menu_CamDefogManual_3.Text = "3";
            m_Menu_CamDefogManual_4.Text = "4";
            m_Menu_CamDefogManual_5.Text = "5";
            m_Menu_CamDefogManual_6.Text = "6";
            m_Menu_CamDefogManual_7.Text = "7";
            m_Menu_CamDefogManual_8.Text = "8";
            m_Menu_CamDefogManual_9.Text = "9";
            m_Menu_CamDefogManual_10.Text = "10";

            m_Menu_Properties.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PROPERTIES");

            m_Menu_Advanced_Search.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_ADVANCED_SEARCH");
            m_Menu_Forensic_Search.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_FORENSIC_SEARCH");
            m_Menu_Heatmap.Text = CommonLib.Language.GetInstance().GetText("IDS_HEATMAP");
            m_Menu_Motion_Search.Text = CommonLib.Language.GetInstance().GetText("IDS_SMART_SEARCH");

            m_Menu_Video_Summary.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_VIDEO_SUMMARY");

            m_Menu_Mask_Backup.Text = CommonLib.Language.GetInstance().GetText("IDS_MASKING_BACKUP");

            m_Menu_FigureEvent.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_EVENT");
            m_Menu_FigureTime.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_TIME_OF_DAY");
            m_Menu_FigureDelete.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_DELETE");

            m_Menu_Play_Profile.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_PLAYBACK_PROFILE");
            m_Menu_Play_Profile_None.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_ORIGINAL");
            // The translated quality word is followed by fixed resolution and frame-rate text that
            // is not translated.
            m_Menu_Play_Profile_High.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_HIGH") + " (800x600:20f)";
            m_Menu_Play_Profile_Medium.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_MEDIUM") + " (640x480:25f)";
            m_Menu_Play_Profile_Low.Text = CommonLib.Language.GetInstance().GetText("IDS_CMS_LOW") + " (320x240:30f)";
        }

        /// <summary>
        /// Stores the screen type, then sends the whole XParams to the TileCenter again, so any
        /// other changes already made in m_Params go along with it.
        /// </summary>
        public void SetScreenType(CommonLib.SCREEN_TYPE nScreenType)
        {
            m_Params.nScreenType = nScreenType;
            m_TileCenter.SetXParams(m_Params);
        }

        #endregion
    }
}
