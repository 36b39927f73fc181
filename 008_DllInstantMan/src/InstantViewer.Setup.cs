/*
 * Sets up an instant-viewer popup form and its playback, e-POS receipt and screen-menu behaviour.
 * The constructor builds the XScreen video surface in code, wires form, timeline and tile events,
 * and creates the property panel. Timeline helpers reset repeat and overlap state and lay out the
 * toolbar from right to left, depending on how many track ids are held. An optional receipt panel
 * hosts a WPF ReceiptListControl; media callbacks that carry metadata are turned into receipts,
 * filtered during playback by the e-POS media id that open responses record and successful close
 * responses reset to 0. Screen menu notifications dispatch to record, capture, properties or
 * print; print builds a bitmap from the selected tile, masks privacy figures when the user lacks
 * the masking capability, and shows a print information form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Linq;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonCustomControlLib;
using CommonCustomControlLib.CustomControls;
using CommonCustomControlLib.PrintManager;
using CommonCustomControlLib.WPFControls.ReceiptControls.View;
using CommonMessageForms;
using CommonMenuControlLib;
using CustomDatePicker;
using XScreenCtrl;
using CommonCustomControlLib.CustomControls.EventControl;
namespace DllInstantMan
{
    public partial class InstantViewer : CustomForm
    {
        #region Playback TimeLine
        private readonly int BIG_SIZE_MODE = 1;

        /// <summary>
        /// Starts at -1, the same value Req_MetaDataClose uses as its default trackId.
        /// </summary>
        private int m_nCurTrackId = -1;
       
        /// <summary>
        /// Each time field starts as a constructed SYSTEM_TIME rather than null, so its members can
        /// be read before any range is set.
        /// </summary>
        private SYSTEM_TIME m_EndRepeatTime=new SYSTEM_TIME();
        private SYSTEM_TIME m_StartRepeatTime = new SYSTEM_TIME();
        private SYSTEM_TIME m_CurStartTime = new SYSTEM_TIME();
        private SYSTEM_TIME m_CurEndTime = new SYSTEM_TIME();

        /// <summary>
        /// ShowOverlapComboBox reads only this list's Count: more than one entry shows the overlap
        /// combo and shifts the toolbar left.
        /// </summary>
        public List<int> m_lstTrackID = new List<int>();
        public List<SearchTime> m_lstSearchTime = new List<SearchTime>();

        
        #endregion
        #region Member value
        private int m_nSpeed = 1;
        
        private Point m_ptInitBtLocation = Point.Empty;
        /// <summary>
        /// Subscriptions are forwarded to the delegate field m_CloseEvent, so callers attach to the same
        /// invocation list that field holds.
        /// </summary>
        public event EventHandler CloseEvent
        {
            add
            {
                m_CloseEvent += value;
            }
            remove
            {
                m_CloseEvent -= value;
            }
        }
        private uint m_xScreenID = 11;
        public float ZoomRatio = 1f;
        private Guid m_nCurrentPlayCamId = Guid.Empty;
        private Guid m_nCurrentPtzAuthId = Guid.Empty;
        public List<string> m_LinkedCamList = new List<string>();
        public List<Guid> m_ListAlaramCam = new List<Guid>();

        private Guid m_nCurrentEventId = Guid.Empty;
        public bool m_bAvailable = true;
        private int m_nLocationIndex = -1;

        private Point m_PtPrePos = new Point(0, 0);


        public List<string> KeyWordList = new List<string>();

        private string CurrentZoomRate = "1.0";
        /// <summary>
        /// A default instance, so the print form caption in the menu handler has a language object
        /// even if SetComponentText is never called.
        /// </summary>
        private InstantViewerLanguage m_InstantLanguage = new InstantViewerLanguage();

        public string m_CardId = "";
        private string strTile = "Instant Viewer";
        public Guid confimrid = Guid.Empty;
        #region event lock value
        private object playbacktimelock = new object();
        #endregion

        public List<uint> m_ActionCamList = new List<uint>();
        public InstantViewerPopupInfo m_CurInsPopUpInfo = new InstantViewerPopupInfo();

        bool bExportClose = true;

        #endregion
        #region Component value
        private int nXscreenHeight = 280;

        /// <summary>
        /// The host is created once with the form; CreatEPOSPanel(true) configures it and adds it
        /// to FormBody, CreatEPOSPanel(false) removes it, and each enable gives it a fresh
        /// ReceiptListControl as its Child.
        /// </summary>
        ElementHost m_ElementHostReceiptList = new ElementHost();
        private readonly int nMinimumWidth = 440;
        private readonly int nMinimumHeight = 584;
        
        private readonly int nTSControlWidth = 231;
        /// <summary>
        /// Used as the receipt host width (231 px) in CreatEPOSPanel.
        /// </summary>
        private readonly int nEposControlWidth = 231;
        #endregion

        #region Properties
       
        /// <summary>
        /// The properties below pass straight through to their backing fields with no validation or
        /// change notification; MediaClosed alone has no setter.
        /// </summary>
        public bool MediaClosed
        {
            get
            {
                return bMediaClose;
            }
        }
        public int MediaOpenCount
        {
            get
            {
                return m_nMediaOpenCount;
            }
            set
            {
                m_nMediaOpenCount = value;
            }
        }
        public uint Level
        {
            get
            {
                return nLevel;
            }
            set
            {
                nLevel = value;
            }
        }
        public Log CurrentLog
        {
            get
            {
                return m_CurrentLog;
            }
            set
            {
                m_CurrentLog = value;
            }
        }

        public bool UsePrePos
        {
            get
            {
                return m_bUsePrePos;
            }
            set
            {
                m_bUsePrePos = value;
            }
        }

        public Point PrePopupLocation
        {
            get
            {
                return m_PtPrePos;
            }
            set
            {
                m_PtPrePos = value;
            }
        }
        public DateTime StartTime
        {
            get
            {
                return m_dtStartTime;
            }
            set
            {
                m_dtStartTime = value;
            }
        }

        public int LocationIndex
        {
            get
            {
                return m_nLocationIndex;
            }
            set
            {
                m_nLocationIndex = value;
            }
        }

        public Guid CurrentEventId
        {
            get
            {
                return m_nCurrentEventId;
            }
            set
            {
                m_nCurrentEventId = value;
            }
        }

        public Guid CurrentCamId
        {
            get
            {
                return m_nCurrentPlayCamId;
            }
            set
            {
                m_nCurrentPlayCamId = value;
            }
        }
        public LAYOUT_PATTERN CurLayoutPattern
        {
            get
            {
                return m_CurLayoutPattern;
            }
            set
            {
                m_CurLayoutPattern = value;
            }
        }

        public int Order
        {
            get
            {
                return m_Order;
            }
            set
            {
                m_Order = value;
            }
        }
        #endregion
        public InstantViewer()
        {
            // Must run first: m_ScreenPanel, PlayerTimeLine, FormBody, m_cbCamera and the other
            // controls used below are created here.
            InitializeComponent();

            // The video screen is created in code, configured, and then docked into m_ScreenPanel.
            m_InsXScreen = new XScreen();
            m_InsXScreen.AllowDrop = true;
            m_InsXScreen.bParentFormClosing = false;
            m_InsXScreen.bSelectedScreen = true;
            m_InsXScreen.bSequence = false;
            m_InsXScreen.EnablePTZ = false;
            m_InsXScreen.Font = new System.Drawing.Font(CommUtil.GetDefaultFont(), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_InsXScreen.fPtzSpeedVal = 0F;
            m_InsXScreen.Location = new System.Drawing.Point(10, 34);
            m_InsXScreen.Name = "m_InsXScreen";
            m_InsXScreen.nLayputUID = System.Guid.Empty;
            m_InsXScreen.HoldXScreenDisplay();
            // Dock is set to Fill just below, so once the screen is in m_ScreenPanel the panel's
            // size governs it; this fixed Location and Size only hold until layout runs.
            m_InsXScreen.Size = new System.Drawing.Size(380, 285);
            m_InsXScreen.TabIndex = 32;
            m_InsXScreen.Dock = DockStyle.Fill;
            m_ScreenPanel.Controls.Add(m_InsXScreen);

            // Captures the client size that InitializeComponent set up, as a baseline before any
            // later resizing.
            m_nInitWidth = ClientSize.Width;
            m_nInitHeight = ClientSize.Height;
            this.FormClosed += new FormClosedEventHandler(InstantViewer_FormClosed);
            this.FormClosing += new FormClosingEventHandler(InstantViewer_FormClosing);
            // The timeline's refresh and zoom buttons are routed to this form's handlers rather
            // than handled inside the timeline.
            this.PlayerTimeLine.m_btnTimLineRefresh.Click += new EventHandler(m_btnTimLineRefresh_Click);
            this.PlayerTimeLine.m_btnTimelineZoomIn.Click += new EventHandler(m_btnTimelineZoomIn_Click);
            this.PlayerTimeLine.m_btnTimelineZoomOut.Click += new EventHandler(m_btnTimelineZoomOut_Click);
            // A list holding this one screen; it is passed to PropertyManager.SetXScreenHandle and
            // by ref to CommonFunction.ScreenRecord, so both work on the same screen.
            m_lstScreen = new List<XScreen>();
            m_lstScreen.Add(m_InsXScreen);
            CommonLanguage = Language.GetInstance();
            #region Component event handleing
            m_InsXScreen.OnNotifySelectedTileStatus += new NotifySelectedTile(m_InsXScreen_OnNotifySelectedTileStatus);

            #endregion
            // Each image set has three pieces in order: left edge, stretchable center, right edge.
            BackgroundImageSet = new Image[]
            {
                Resource.popup_contents_btn_left,
                Resource.popup_contents_btn_center,
                Resource.popup_contents_btn_right
            };
            InstantPlayerPlayBoxImageset = new Image[]
            {
                Resource.popup_instant_play_box_left,
                Resource.popup_instant_play_box_center,
                Resource.popup_instant_play_box_right
            };
            // The info box reuses the play box's left and right pieces and differs only in its
            // center image.
            InstantPlayerInfoBoxImageset = new Image[]
            {
                Resource.popup_instant_play_box_left,
                Resource.popup_instant_play_msg_center,
                Resource.popup_instant_play_box_right
            };

            SmallImageSet = new Image[]
            {
                Resource.popup_instant_play_box_left_Small,
                Resource.popup_instant_play_box_center_Small,
                Resource.popup_instant_play_box_right_Small
            };
            m_cbCamera.ExType = true;
            m_InsXScreen.bSelectedScreen = true;
            m_InsXScreen.OnNotifyMenuFunction += new NotifyMenuFunction(m_InsXScreen_OnNotifyMenuFunction);

            // The property panel is a child of this form, typed as a playback manager and given
            // the screen list so the properties menu action can target it; SetDataCenter later
            // hands it the same data center.
            PropertyManager = new ShowProperty();
            Controls.Add(PropertyManager);
            PropertyManager.m_mantype = MAN_TYPE.PLAYBACK_MANAGER;
            PropertyManager.SetXScreenHandle(m_lstScreen);
            // Read from the console INI settings once, at construction.
            bGOPProject = INI_VALUE.CONSOLE_USEGOPGUI;
            
            PlayerTimeLine.TimeLineCtrl.bDrawEventLocation = true;
            // Mouse forwarding is wired before fonts are applied; both need the designer controls
            // that InitializeComponent created.
            SetChildeControl();
            SetDefaultFont();

        }
        /// <summary>
        /// Every listed control gets a new Font built from CommUtil.GetDefaultFont() at 9 points,
        /// except m_btConfirm at 8; it is public, so the fonts can be reapplied after construction.
        /// </summary>
        public void SetDefaultFont()
        {
            m_lbLinkedCam.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_EvtInfoBox.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbDescription.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbDeviceTime.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbDeviceName.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbConfirmTime.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbUserName.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbStatus.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbEvtType.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_lbTime.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_MsgConfrimBox.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_txtComfirmMsg.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_btConfirm.Font = new Font(CommUtil.GetDefaultFont(), 8F);
            
            m_cbConfirmMsgKind.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            m_cbCamera.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            GotoTimePicker.Font = new Font(CommUtil.GetDefaultFont(), 9F);
            Gotolabel.Font = new Font(CommUtil.GetDefaultFont(), 9F);
        }


        /// <summary>
        /// Forwards FormBody's mouse events to the ChildeControl_* handlers; each call adds another
        /// subscription, so the constructor calls it once.
        /// </summary>
        public void SetChildeControl()
        {
            FormBody.MouseDoubleClick += new MouseEventHandler(ChildeControl_MouseDoubleClick);
            FormBody.MouseDown += new MouseEventHandler(ChildeControl_MouseDown);
            FormBody.MouseEnter += new EventHandler(ChildeControl_MouseEnter);
            FormBody.MouseLeave += new EventHandler(ChildeControl_MouseLeave);
            FormBody.MouseMove += new MouseEventHandler(ChildeControl_MouseMove);
            FormBody.MouseUp += new MouseEventHandler(ChildeControl_MouseUp);
        }
        #region Show/Refresh TimeBar
        /// <summary>
        /// Returns the timeline to its empty state: repeat playback off both in the flag and in the
        /// toggle button, UI positions reset, overlap choices cleared and recorded data dropped.
        /// </summary>
        public void InitTimeLineCtrl()
        {
            m_bRepeatPlayBack = false;
            PlayerTimeLine.TimeLineCtrl.bDrawingRepeatSection = false;
            m_btnRepeatPlay.ButtonToggled = false;
            PlayerTimeLine.ResetUILocation();
            // The selection handler is detached while the index is reset and the items cleared, so
            // the reset doesn't fire combo_Overlap_SelectedIndexChanged; it is attached again
            // afterwards.
            combo_Overlap.SelectionChanged -= new EventHandler(combo_Overlap_SelectedIndexChanged);
            combo_Overlap.SelectedIndex = 0;
            combo_Overlap.Clear();
            combo_Overlap.SelectionChanged += new EventHandler(combo_Overlap_SelectedIndexChanged);
            // The data is cleared before the redraw, so the control paints the empty state.
            PlayerTimeLine.TimeLineCtrl.ClearRecData();
            PlayerTimeLine.TimeLineCtrl.ReDrawControl();

        }
        /// <summary>
        /// Lays out the toolbar from right to left, each control placed relative to the one to its
        /// right, with the label at Y 8 and the rest at Y 4.
        /// </summary>
        public void ShowOverlapComboBox()
        {
            // Several tracks make room for the overlap combo at the right edge. Its X is computed
            // from the repeat button's width, not its own: FormBody 600 wide and button 30 give
            // 600-30-23 = 547, and a 60-wide combo then puts the repeat button at 547-60+8 = 495.
            if (m_lstTrackID.Count>1)
            {
                combo_Overlap.Visible = true;
                combo_Overlap.Location =
                    new System.Drawing.Point(FormBody.Width - m_btnRepeatPlay.Width-23, 4);
                m_btnRepeatPlay.Location =
                    new System.Drawing.Point(combo_Overlap.Location.X-combo_Overlap.Width+8, 4);
                m_picSeparteIndicator.Location = new Point(m_btnRepeatPlay.Location.X-5,4);
                SearchBtn.Location=new Point(m_picSeparteIndicator.Location.X-SearchBtn.Width-2,4);
                GotoTimePicker.Location=new Point(SearchBtn.Location.X-GotoTimePicker.Width-3,4);
                Gotolabel.Location=new Point(GotoTimePicker.Location.X-Gotolabel.Width+4,8);
            }
            else
            {
                // Single track: FormBody 600, button 30 gives repeat X 555 and separator 550; a
                // 24-wide SearchBtn goes to 550-24-2 = 524, a 100-wide picker to 524-100-3 = 421
                // and a 40-wide label to 421-40+4 = 385.
                combo_Overlap.Visible = false;
                m_btnRepeatPlay.Location =
                    new System.Drawing.Point(FormBody.Width - m_btnRepeatPlay.Width - 15, 4);
                m_picSeparteIndicator.Location = new Point(m_btnRepeatPlay.Location.X - 5, 4);
                SearchBtn.Location = new Point(m_picSeparteIndicator.Location.X - SearchBtn.Width - 2, 4);
                GotoTimePicker.Location = new Point(SearchBtn.Location.X - GotoTimePicker.Width - 3, 4);
                Gotolabel.Location = new Point(GotoTimePicker.Location.X - Gotolabel.Width + 4, 8);

            }
        }

        #endregion
        /// <summary>
        /// The same data center is stored here and forwarded to PropertyManager; it must follow the
        /// constructor, which creates PropertyManager. The media and menu handlers read
        /// m_DataCenter.
        /// </summary>
        public void SetDataCenter(DataCenter dataCenter)
        {
            m_DataCenter = dataCenter;
            PropertyManager.SetDataCenter(dataCenter);
        }
        /// <summary>
        /// Only stores the language object; nothing is re-rendered, and the text is read when the
        /// print form is built.
        /// </summary>
        public void SetComponentText(InstantViewerLanguage language)
        {
            m_InstantLanguage = language;
        }
        /// <summary>
        /// Callable from any thread. When off the UI thread it re-enters itself through Invoke on
        /// this form, which blocks until the UI thread has run it, then returns.
        /// </summary>
        public void CreatEPOSPanel(bool bEPos)
        {
            if (ZoomInBt.InvokeRequired)
            {
                DeleChangeUI dele = CreatEPOSPanel;
                this.Invoke(dele, bEPos);
                return;
            }
            // Records the requested state before the panel is built or removed.
            m_bCreateEPosPanel = bEPos;

            if (bEPos)
            {
                m_ElementHostReceiptList.Font = new Font(CommUtil.GetDefaultFont(), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                m_ElementHostReceiptList.ForeColor = System.Drawing.Color.FromArgb(56, 56, 56);
                m_ElementHostReceiptList.Margin = new Padding(0);
                m_ElementHostReceiptList.Name = "receiptListHost";
                // The host is nEposControlWidth by 450 and placed at the form's Width minus 210,
                // 36 px down, inside FormBody.
                m_ElementHostReceiptList.Size = new System.Drawing.Size(nEposControlWidth, 450);
                m_ElementHostReceiptList.Location = new System.Drawing.Point(Width - 210,36);
                m_ElementHostReceiptList.TabIndex = 0;

                // Each enable builds a new receipt list and sets it as the host's Child, replacing
                // the one set by an earlier enable; AddPosReceipt adds receipts to this control.
                m_ReceiptListControl = new ReceiptListControl();
                m_ReceiptListControl.ListBoxMargin = new System.Windows.Thickness(0, 0, 2, 0);
                m_ReceiptListControl.ReceiptTitleFontColor = System.Windows.Media.Brushes.Black;
                m_ReceiptListControl.BorderThickness = new System.Windows.Thickness(1d);
                m_ReceiptListControl.BorderBrush = System.Windows.Media.Brushes.SlateGray;
                m_ElementHostReceiptList.Child = m_ReceiptListControl;
                FormBody.Controls.Add(m_ElementHostReceiptList);
                // Brings the host to the front so it draws over FormBody's other children.
                m_ElementHostReceiptList.BringToFront();
            }
            else
            {
                // Disabling removes the host from FormBody and sets the client area to the current
                // outer Width minus 200 and the outer Height; m_ReceiptListControl is left as it
                // is.
                FormBody.Controls.Remove(m_ElementHostReceiptList);
                ClientSize = new System.Drawing.Size(Width - 200, Height);
            }
            Refresh();
        }
        private void AddTempReceipt()
        {
            m_ReceiptListControl.MaxReceiptCount = 10;
            string strData = string.Empty;
            strData = "10-01-97  2:43P\r\nROBIN  0004   24536\r\nWES C OIL48Z   1.78\r\nCLASSIC COKE    .99\r\n";
            strData += "MUSTARD GRN    1.38\r\n2@0.69\r\nCILANTRO        .39\r\nJALAPENOS       .39\r\n.44LB @.89/LB\r\n";
            strData += "BANANAS         .44\r\n3.48LB @1.00/4LB\r\nSM TOMATOES     .48\r\nPLUM RED        .68\r\nNECTARINES     1.69\r\n";
            strData += "   SUBTOTAL    8.65\r\n        TAX     .08\r\n      TOTAL    8.73\r\n       CASH   10.00\r\n     CHANGE    1.27\r\n";
			int frameIamge = 0;
            MetaFrame metaFrame = new MetaFrame();
            frameIamge++;
        }

        /// <summary>
        /// Sets the flag and builds the detail control from m_CurrentLog, so CurrentLog should be
        /// set before this runs. The control fills m_MenuPanel, which is added to FormBody and
        /// shown.
        /// </summary>
        private void CreateTSEventControl()
        {
            m_bCreateTSEventControl = true;
            TsEventControl = new TSEventDetailControl(m_CurrentLog);
            TsEventControl.Location = new System.Drawing.Point(0, 0);
            TsEventControl.Dock = System.Windows.Forms.DockStyle.Fill;
            TsEventControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_MenuPanel.Controls.Add(TsEventControl);
            FormBody.Controls.Add(m_MenuPanel);
            m_MenuPanel.Visible = true;
        }

        #region e-Pos MetaData Control
        /// <summary>
        /// Builds one REQ_CLOSE_MEDIA request for the stored e-POS media id, naming the unit and
        /// its parent, and sends it through Del_Request; trackId defaults to -1.
        /// </summary>
        void Req_MetaDataClose(CommonLib.Channels.Epos EposUnit, STREAM_TYPE streamType, int trackId = -1)
        {
            RequestObj Reqobj = new RequestObj();
            Reqobj.m_nCommand = REQ_TYPE.REQ_CLOSE_MEDIA;
            MediaReq MedReqData = new MediaReq();
            MedReqData.m_nMediaID = m_nEposMediaID;
            MedReqData.Uuid = EposUnit.Uuid;
            MedReqData.ParentUuid = EposUnit.ParentUuid;
            MedReqData.m_nStreamType = streamType;
            MedReqData.m_nTrackID = trackId;
            // Exactly one MediaReq is sent, so the response handled by Res_MetaDataClose refers to
            // this media id.
            Reqobj.m_lstData.Add(MedReqData);
            Del_Request(ref Reqobj);

        }
        /// <summary>
        /// On success, stores the media id of the first entry whose runtime type is exactly
        /// MediaReq; on any error code the stored id is left unchanged. It returns 0 on every path.
        /// </summary>
        public int Res_MetaDataOpen(RequestObj ResObj)
        {
            if (ResObj.m_nResCode != RES_CODE.NO_ERROR)
            {
                
            }
            else
            {
                // GetType() equality skips subclasses of MediaReq, and break keeps the first match
                // when several are present.
                foreach (BaseObj baseobj in ResObj.m_lstData)
                {
                    if (baseobj.GetType() == typeof(MediaReq))
                    {
                        MediaReq getdata = (MediaReq)baseobj;
                        m_nEposMediaID = getdata.m_nMediaID;
                        break;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// On success the id is reset to 0, so later playback frames are dropped by OnMedia unless
        /// their media id is also 0; on error the id is kept.
        /// </summary>
        public int Res_MetaDataClose(RequestObj ResObj)
        {
            if (ResObj.m_nResCode != RES_CODE.NO_ERROR)
            {
                
            }
            else
            {
                // 0 marks no open e-POS media in this form's state.
                m_nEposMediaID = 0;
            }
            return 0;
        }

        #endregion

        #region Media Callback
        /// <summary>
        /// Turns a media object that carries metadata into a receipt. It needs at least one frame
        /// and non-null metadata bytes; anything else is ignored. It returns 65535 on every path.
        /// </summary>
        public int OnMedia(MediaObj MedObj)
        {

            if ((MedObj.m_lstFrame.Count != 0) && (MedObj.m_MetaInfo != null) && (MedObj.m_MetaInfo.m_btMetaData != null))
            {
                MetaFrame metaFrame = new MetaFrame();
                metaFrame.m_btFrame = MedObj.m_MetaInfo.m_btMetaData;

                // The timestamp comes from the first frame only; if that entry is null the
                // MetaFrame keeps its default timestamp.
                if (MedObj.m_lstFrame[0] != null)
                {
                    metaFrame.m_nTimeStamp = MedObj.m_lstFrame[0].m_nTimeStamp;
                }

                // Live view accepts metadata from any media. During playback only the stream whose
                // id matches m_nEposMediaID is used: if the open response stored 7, frames from
                // media 7 become receipts and frames from media 8 are dropped.
                bool IsAddReceipt = false;
                if (m_CurInsPopUpInfo.bPlayBack == false)
                {
                    IsAddReceipt = true;
                }
                else if (m_nEposMediaID == MedObj.m_nMediaID)
                {
                    IsAddReceipt = true;
                }

                if (IsAddReceipt)
                {
                    AddPosReceipt(MedObj.m_Uuid, metaFrame);
                }
            }

            return 65535;
        }
        /// <summary>
        /// Adds the receipt under the POS id as a string. The display name is empty when the
        /// channel is missing or isn't an Epos, because the as-cast then yields null.
        /// </summary>
        private void AddPosReceipt(Guid posId, MetaFrame metadata)
        {
            string strPosName = "";

            CommonLib.Channels.Epos unit = m_DataCenter.GetChannel(posId) as CommonLib.Channels.Epos;

            if (unit != null)
            {
                strPosName = unit.Name;
            }

            // Needs m_ReceiptListControl to exist; CreatEPOSPanel(true) creates it.
            m_ReceiptListControl.AddReceipt(posId.ToString(), strPosName, metadata);
        }

        #endregion
        #region screen functions
        /// <summary>
        /// Acts on the currently selected tile and returns early if no tile status or system info
        /// is available.
        /// </summary>
        void m_InsXScreen_OnNotifyMenuFunction(object sender, MenuEventArgs args)
        {
            SystemInfo SysInfo = m_DataCenter.SysInfo;
            TileStatus status = m_InsXScreen.GetSelectedTileStatus();
            Guid camUID = Guid.Empty;
            Guid devUID = Guid.Empty;
            
            if (status == null || SysInfo == null)
                return;
            // The flags are checked in a fixed order (record, capture, properties, print), and
            // each branch returns, so the first true flag wins: args with both m_bRecord and
            // m_bPrint only start a recording.
            if (args.m_bRecord)  //record
            {
                CommonFunction.ScreenRecord(ref m_lstScreen,GetDeviceName(status.m_DeviceUuid,false),Screen.FromControl(this),SysInfo, true);
                
                return;
            }
            if(args.m_bCapture)
            {
                ScreenCapture();
                return;
            }
            if (args.m_bProperites) //properties
            {
                // The properties window opens on the monitor that holds this form.
                Screen scr = Screen.FromControl(this);
                PropertyManager.ShowProperites(args.m_nCamUID, args, scr);
                return;
            }
            
            
            if (args.m_bPrint)      //print
            {
                int nWidth = 0;
                int nHeight = 0;
                byte[] btBitmap = null;
                SYSTEM_TIME stTime = new SYSTEM_TIME();
                // Fills width, height, pixel bytes and capture time by ref; if either size is 0 or
                // the bytes are null, nothing is printed.
                m_InsXScreen.GetSelectedTileCaptureImage(ref nWidth, ref nHeight, ref btBitmap, ref stTime);

                camUID = status.m_CamUuid;
                devUID = status.m_DeviceUuid;
                if (nWidth != 0 && nHeight != 0 && btBitmap != null)
                {
                    Bitmap captureBitmap = null;

                    // Masking depends on the permission found for the camera's parent. When the
                    // CAP_DEVICE_MASKING bit is absent, privacy figures are burned into the image;
                    // when it is present, the raw image is printed.
                    USER_CAP _userAuth = m_DataCenter.FindParentUserPermission(status.m_CamUuid);
                    if((_userAuth & USER_CAP.CAP_DEVICE_MASKING) != USER_CAP.CAP_DEVICE_MASKING)
                    {
                        List<XTile.Figure> lstFigure = m_InsXScreen.GetSelecteTileFigure();

                        // The bitmap is built before the figure loop, because each DrawMaskRect
                        // call takes the current bitmap and returns the one that replaces it.
                        captureBitmap = CommonFunction.CopyDataToBitmap(nWidth, nHeight, btBitmap);

                        if (lstFigure != null)
                        {
                            foreach (XTile.Figure fig in lstFigure)
                            {
                                // Only privacy-zone figures (mask type 0) and objeculation-area
                                // figures (mask type 1) are drawn; other figure types are skipped.
                                if (fig.m_nFigureType == XTile.Figure.FIGURE_TYPE.FIG_PRIVACYZONE || fig.m_nFigureType == XTile.Figure.FIGURE_TYPE.FIG_OBJECULATION_AREA)
                                {
                                    int nType = 0;
                                    if (fig.m_nFigureType == XTile.Figure.FIGURE_TYPE.FIG_PRIVACYZONE)
                                    {
                                        nType = 0;
                                    }
                                    else if (fig.m_nFigureType == XTile.Figure.FIGURE_TYPE.FIG_OBJECULATION_AREA)
                                    {
                                        nType = 1;
                                    }

                                    captureBitmap = CustomImageConveter.DrawMaskRect(captureBitmap, fig.m_lstPoints, fig.m_SizeOrg, fig.m_bOvered, fig.m_bSeleted, nType);
                                }
                            }
                        }
                    }
                    else
                    {
                        captureBitmap = CommonFunction.CopyDataToBitmap(nWidth, nHeight, btBitmap);
                    }

                    #region Print Info box from
                    // Both branches end with a new form built with the same arguments; an existing
                    // one is disposed first, so each print shows a fresh form with the current
                    // image and time.
                    if (PrintInformationForm == null)
                    {
                        PrintInformationForm = new DisplayInfoForm.DisplayInfoFormEx(m_InstantLanguage.strPrintInfoFromText, false, null, Del_Request, stTime,camUID,devUID);
                    }
                    else
                    {
                        PrintInformationForm.Dispose();
                        PrintInformationForm = null;
                        PrintInformationForm = new DisplayInfoForm.DisplayInfoFormEx(m_InstantLanguage.strPrintInfoFromText, false, null, Del_Request, stTime, camUID, devUID);
                    }
                    PrintInformationForm.strCamName = status.m_strCamName;

                    PrintInformationForm.strCamName2 = status.m_strCamName2;
                    PrintInformationForm.PrintModelName = GetDeviceName(status.m_DeviceUuid,false);
                    PrintInformationForm.bViewCamName2 = SysInfo.m_bViewCamName2;
                    PrintInformationForm.bPrintForm = true;

                    PrintInformationForm.SetBitmapInfo(captureBitmap, stTime);
                    // Kept on top and owned by this form, on the monitor that holds this form.
                    PrintInformationForm.TopMost = true;
                    PrintInformationForm.ParentScreeen = Screen.FromControl(this);
                    PrintInformationForm.Show(this);
                    #endregion
                }
            }

        }
        #endregion
    
    }
}
