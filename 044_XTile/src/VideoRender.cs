/*
 * Sets up the rendering object for one video tile and holds the state that the rest of the partial
 * class reads and writes while drawing. The constructor first sets the OSD scale ratio from the
 * configured font size, then calls InitGraphics, so fonts and OSD texture sizes are scaled from
 * the start. InitGraphics takes the shared DirectX device, sprite, line and font objects, assigns
 * the texture arrays through InitTexture, and builds vertex and index buffers, materials and GDI
 * brushes and pens. ReleaseGraphics undoes this and runs at the start of InitGraphics, in Dispose
 * and in the finalizer. Texture groups are guarded by separate lock objects, while lock(this)
 * covers whole setup and teardown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using DxLibDirect3D;
using LogLib;

namespace XTile
{
    /// <summary>
    /// VideoRender 객체는 VideoCtrl 객체안에 1개만 생성되며, VideoCtrl 객체가 Render() 함수 호출 시 차례로 호출되어 Video Frame을 Rendering 처리하는 역할을 수행한다.
    /// </summary>
    internal partial class VideoRender : IDisposable
    {
        /// <summary>Meta 정보 유지 시간 10초</summary>
        private const int META_KEEP_TIME = 10000;

        // Constructor & Destructor

        /// <summary>
        /// VideoRender 객체 생성자
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="dxDevice"></param>
        /// <param name="dxSprite"></param>
        /// <param name="dxLine"></param>
        /// <param name="dxFont"></param>
        /// <param name="PixFormat"></param>
        /// <param name="lstTexture"></param>
        /// <param name="lstVideoTexture"></param>
        /// <param name="lstIVTexture"></param>
        /// <param name="lstMetaTexture"></param>
        /// <param name="lstFigureTexture"></param>
        /// <param name="lstIVIDTexture"></param>
        public VideoRender(TileStatus Status, DxDevice dxDevice, DxSprite dxSprite, DxLine dxLine, DxFont dxFont, Format PixFormat,
                           DxTexture[] lstTexture, ref DxTexture[] lstVideoTexture, ref DxTexture[] lstIVTexture, ref DxTexture[] lstMetaTexture, ref DxTexture[] lstFigureTexture, ref DxTexture[] lstIVIDTexture)
        {
            // Font size is expressed relative to a base of 9 points, so a configured size of 12
            // gives 12 / 9 = 1.333, and a size of 9 gives exactly 1.0. This must run before
            // InitGraphics, which sizes the OSD font and every OSD texture from this ratio.
            m_fOSD_Size_ratio = INI_VALUE.TILE_OSD_FONT_SIZE / 9f;
            // The temporary copy starts equal to the live ratio, so any later comparison between
            // the two sees no change until one of them is altered.
            m_fOSD_Size_ratio_temp = m_fOSD_Size_ratio;
            // The caller's texture arrays are passed by ref and stored as references, not copied.
            // The textures are owned by the caller and only borrowed by this tile.
            InitGraphics(Status, dxDevice, dxSprite, dxLine, dxFont, PixFormat,
                         lstTexture, ref lstVideoTexture, ref lstIVTexture, ref lstMetaTexture, ref lstFigureTexture, ref lstIVIDTexture);
            // Created after InitGraphics, so it is not affected by the ReleaseGraphics call that
            // InitGraphics makes first. It starts at the origin.
            m_vecTile3DPos = new DxVector3(0.0f, 0.0f, 0.0f);
            // The figure list starts empty. Dispose and the finalizer lock this list object itself
            // while disposing its entries.
            m_lstFigures = new List<Figure>();
        }

        /// <summary>
        /// VideoRender 객체 소멸자
        /// </summary>
        ~VideoRender()
        {
            // The finalizer repeats the Dispose steps, so resources are still released when
            // Dispose is never called. It also clears m_lstBrush, which Dispose leaves as is.
            ReleaseGraphics();
            if (m_vecTile3DPos != null) m_vecTile3DPos.Dispose();
            m_vecTile3DPos = null;
            m_lstBrush = null;

            // Each figure is disposed while the list is locked. The list is then cleared and the
            // field set to null, so the null check above skips this block on any later call.
            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    foreach (Figure obj in m_lstFigures)
                        obj.Dispose();
                    m_lstFigures.Clear();
                    m_lstFigures = null;
                }
            }

            // The lock is taken on the temporary figure object itself before it is disposed and
            // the field is cleared.
            if (m_FigureTemp != null)
            {
                lock (m_FigureTemp)
                {
                    m_FigureTemp.Dispose();
                    m_FigureTemp = null;
                }
            }

            // -1 means no figure is selected, the same value the field starts with.
            m_nSelectedFigureIndex = -1;
        }

        /// <summary>
        /// 비디오 렌더 객체 소멸자
        /// </summary>
        public void Dispose()
        {
            // Frees GPU buffers, fonts and brushes first, then the position vector and the
            // figures. Every step checks for null and then sets the field to null, so a second
            // call does no further work.
            ReleaseGraphics();
            if (m_vecTile3DPos != null) m_vecTile3DPos.Dispose();
            m_vecTile3DPos = null;

            if (m_lstFigures != null)
            {
                lock (m_lstFigures)
                {
                    foreach (Figure obj in m_lstFigures)
                        obj.Dispose();
                    m_lstFigures.Clear();
                    m_lstFigures = null;
                }
            }

            if (m_FigureTemp != null)
            {
                lock (m_FigureTemp)
                {
                    m_FigureTemp.Dispose();
                    m_FigureTemp = null;
                }
            }

            m_nSelectedFigureIndex = -1;

            // Dispose has already done the finalizer's work, so the finalizer is kept from running
            // it a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Tile status, screen mode and IV rule state that the rendering code in the other parts of
        /// this partial class reads between frames.
        /// </summary>
        TileStatus m_rStatus;
        SCREEN_MODE m_nScreenMode;
        bool m_bViewCamName2;
        uint m_tSelectedTick;
        IVRuleInfo m_IVRuleInfo;
        REGION_TYPE m_PreArrowStatus;
        REGION_TYPE m_ArrowStatus;

        #region DirectX 객체 관련
        /// <summary>DirectX Texture Lock</summary>
        public object m_VideoTxtLock = new object();
        /// <summary>
        /// Each lock object guards one group of textures. ReleaseGraphics also uses m_IVTxtLock for
        /// the GDI brushes and pens, and InitTexture uses m_ColorTxtLock for the brightness,
        /// contrast and event textures.
        /// </summary>
        public object m_TitleTxtLock = new object();
        public object m_IVTxtLock = new object();
        public object m_MetaTxtLock = new object();
        public object m_FigureTxtLock = new object();
        public object m_ColorTxtLock = new object();

        DxDevice m_rDxDevice = null;

        DxSprite m_rDxSprite = null;

        DxLine m_rDxLine = null;

        DxFont m_rDxFont = null;

        /// <summary>Shader Pix Format</summary>
        Format m_PixFormat;

        /// <summary>비디오 영상 Texture 객체</summary>
        DxTexture m_TxtVideo = null;
        /// <summary>비디오 영상 Texture 객체</summary>
        DxTexture[] m_lstVideoTexture = null;
        ///<summary>화면 방향 전환되었을시, IV Canvas Size 위치 재설정 필요 유무</summary>
        public bool m_bNeedChangeAspectRatio = false;

        /// <summary>IV Edit Texture 객체</summary>
        DxTexture[] m_lstIVTexture;

        /// <summary>IV Edit ID Texture 객체</summary>
        DxTexture[] m_lstIVIDTexture = null;

        /// <summary>Meta Data Information Texture 객체</summary>
        DxTexture[] m_lstMetaTexture;

        /// <summary>Figure Information Texture 객체</summary>
        DxTexture[] m_lstFigureTexture;

        /// <summary>OSD Title Texture 객체</summary>
        DxTexture m_TxtTitle = null;
        /// <summary>OSD 현재 날짜 시간 Texture 객체</summary>
        DxTexture m_TxtRecDate = null;
        /// <summary>OSD 현재 날짜 시간 Texture 객체</summary>
        DxTexture m_TxtRecTime = null;
        /// <summary>OSD FPS Texture 객체</summary>
        DxTexture m_TxtFPS = null;
        /// <summary>
        /// The two buffer sets below are filled in InitGraphics: m_Vertex and m_Index hold the
        /// CPU-side data for m_VertexBuf and m_IndexBuf, and the same pairing holds for the "2"
        /// set.
        /// </summary>
        DxTexture m_TxtPanomorphError = null;
        TILE_STATUS m_Video2Status = TILE_STATUS.eTS_None;
        bool m_bSetupMode = false;
        DxVertexBuffer m_VertexBuf = null;
        DxIndexBuffer[] m_IndexBuf = null;
        int[][] m_Index;
        POSITIONEDTEXTURED[] m_Vertex;
        /// <summary>나 자신의 크기, 위치를 그리기 위한 Polyline 용 VertexBuffer</summary>
        DxVertexBuffer m_VertexBuf2 = null;
        /// <summary>나 자신의 크기, 위치를 그리기 위한 Polyline 용 IndexBuffer</summary>
        DxIndexBuffer[] m_IndexBuf2 = null;
        /// <summary>
        /// One index array per index buffer in m_IndexBuf2, each of 8 * 3 = 24 entries.
        /// </summary>
        int[][] m_Index2;
        POSITIONEDCOLORED[] m_Vertex2;

        /// <summary>
        /// 그래픽 객체(Texture 등) 생성 요청 상태
        /// </summary>
        bool m_bRestore = false;
        #endregion // DirectX 객체 관련

        DxTexture[] m_lstTexture = null;

        Brush[] m_lstBrush = null;
        Font m_fntOSD = null;
        Font m_errorfntOSD = null;

        /// <summary>
        /// Video Screen Type
        /// </summary>
        SCREEN_TYPE m_nScreenType = SCREEN_TYPE.eST_Normal;

        public bool m_bUseFreeStyleMap = false;
        int m_nMotGridCol = 0;
        int m_nMotGridRow = 0;
        int m_nHeatmapCol = 0;
        int m_nHeatmapRow = 0;
        Color[,] m_arrHeatmapColor = null;

        //Player
        public Del_PlaybackTime OnPlaybackTime = null;
        //Player

        EVENT_TYPE m_nLastEventStatus = EVENT_TYPE.eEVENT_None;

        int m_nDecIPS = 0;
        int m_nRenIPS = 0;

        bool CreateBuffersFailed = false;

        /// <summary>그래픽 객체(Texture 등) 삭제 요청 상태</summary>
        bool m_bReadyToReleaseTexture = false;

        /// <summary>
        /// 디지털 줌여부
        /// </summary>
        bool m_bDigitalZoomed = false;

        bool m_bFliped = false;
        float m_fTileWidthBefore = 0;
        List<MetaRect> m_lstMetaRect = null;
        DxTexture m_texMetaData = null;
        bool m_bMetaDataRender = false;
        long m_lMetaKeppTick = 0;
        long m_nMetaDrawTick = 0;
        List<MetaRule> m_lstMetaRule = null;

        bool m_bFigureRender = false;
        bool m_bResetFigure = false;

        DxTexture m_texFigure = null;

        List<Figure> m_lstFigures = null;
        Figure m_FigureTemp = null;

        FIGURE_MODE m_nFigureMode = FIGURE_MODE.eFM_NONE;
        FIGURE_SCREEN_TYPE m_nFigureScreenType = FIGURE_SCREEN_TYPE.eFST_VIDEO;

        /// <summary>IV 룰을 표시할지 유무</summary>
        public bool m_bDisplayIvRule = false;

        private System.Drawing.SolidBrush SolidLine;
        private System.Drawing.SolidBrush SolidArrow;
        private System.Drawing.SolidBrush SolidPoly;
        private System.Drawing.SolidBrush SolidPolyForEx;
        private System.Drawing.SolidBrush SolidLineWithMeta;
        private System.Drawing.SolidBrush SolidPolyWithMeta;
        private System.Drawing.Pen PenLine;
        private System.Drawing.Pen PenArrow;
        private System.Drawing.Pen PenPoly;
        private System.Drawing.Drawing2D.HatchBrush hBrush;
        private System.Drawing.Drawing2D.HatchBrush hBrushForEx;

        /// <summary>IV Rule OSD용 Texture</summary>
        private DxTexture m_txtIVRule;

        /// <summary>TV IPS 표기 여부</summary>
        private bool m_bRenderIPS = false;
        private bool m_bInterlaceScan = false;

        /// <summary>IV 정보 Update 필요 유무</summary>
        private bool m_bNeedIVRuleUpdate = false;

        /// <summary>밝기 UI OSD용 Texture</summary>
        private DxTexture m_TxtBrightness;
        /// <summary>대비 UI OSD용 Texture</summary>
        private DxTexture m_TxtContrast;

        public DxVector3 m_vecTile3DPos = null;

        /// <summary>
        /// Used together with m_nVideoBufFrontIdx as a position into the three-entry
        /// m_lstVideoOutBuf array declared further down.
        /// </summary>
        public int m_nVideoBufEndIdx = 0;
        
        /// <summary>초당 영상 수신 수</summary>
        int m_nReceivedFPS = 0;
        /// <summary>초당 영상 손실 수</summary>
        int m_nLossFPS = 0;

        /// <summary>대역폭</summary>
        int m_nBandwidth = 0;
        /// <summary>버퍼 등록 수</summary>
        int m_nBufferCnt = 0;
        /// <summary>평균 수신 수</summary>
        int m_nAvgRcvCnt = 0;
        /// <summary>버퍼 삭제 수</summary>
        int m_nDelCnt = 0;
        /// <summary>평균 수신 간격</summary>
        int m_nAvgRcvGap = 0;
        /// <summary>최대 수신 간격</summary>
        int m_nMaxRcvGap = 0;
        /// <summary>Video Buffer Shortage</summary>
        int m_nShortage = 0;

        /// <summary>Fullscreen 모드 유무</summary>
        bool m_bFullScreen = false;

        /// <summary>Fullscreen 모드 변경 필요 유무.</summary>
        bool m_bNeedChangeFullScreen = false;

        ///<summary>화면 방향 전환되었을시, DxVertex 재설정 필요 유무</summary>
        private bool m_bNeedSetVertex = false;

        /// <summary>파노모프 렌즈 관련 에러 알림 표시 여부</summary>
        bool m_bRenderPanomorphError = false;

        /// <summary>파노라마 렌즈 관련 에러 알림 표시 여부</summary>
        bool m_bRenderPanoramaError = false;
        
        bool m_bEventScreenColor = false;
        DxTexture m_texEvent = null;

        /// <summary>Event가 병합되어 표시할 화면인지 알림</summary>
        public bool m_bMergeEvent = false;

        /// <summary>Truncate?</summary>
        bool m_bTruncated = false;
        #region Public Setting 관련

        /// <summary>관리대상 화면 형식</summary>
        public LAYOUT_PATTERN m_nLayoutPattern;
        #endregion // Setting 관련

        #region 변수 초기화용

        /// <summary>OSD Title String</summary>
        private string m_strTitle = "";
        /// <summary>
        /// m_tOldRecTime is reset at the end of each InitGraphics call, so the previously shown
        /// recording time is cleared whenever graphics are rebuilt.
        /// </summary>
        private SYSTEM_TIME m_tRecTime = new SYSTEM_TIME();
        private SYSTEM_TIME m_tOldRecTime = new SYSTEM_TIME();
        private string m_strFPS = "";
        private string m_strError = "";

        private System.Drawing.Size m_WndSize = new System.Drawing.Size(0, 0);
        private System.Drawing.Rectangle m_TileRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_OrgTileRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_DispRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_PipRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_AzRect = new System.Drawing.Rectangle(0, 0, 0, 0);

        private System.Drawing.Rectangle m_rcUpArrow = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_rcDownArrow = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_rcLeftArrow = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_rcRightArrow = new System.Drawing.Rectangle(0, 0, 0, 0);

        private MAN_TYPE m_nViewerType = MAN_TYPE.SVR_SERVER_NONE;
        private DISPLAY_OSD_TYPE m_nDisplayOSD = DISPLAY_OSD_TYPE.eOSD_ALL;
        private DATE_FORMAT_TYPE m_nDateFormat = DATE_FORMAT_TYPE.eDF_YMMDD;
        private DATE_FORMAT_TYPE m_nCurDateFormat = DATE_FORMAT_TYPE.eDF_YMMDD;
        private TIME_FORMAT_TYPE m_nTimeFormat = TIME_FORMAT_TYPE.eTF_HHMMSS;

        /// <summary>Digital 줌 중심 좌표</summary>
        DxVector3 m_DzTCenterPos = new DxVector3(0.5f, 0.5f, 0.0f);
        /// <summary>
        /// Both materials get their colours in InitGraphics, not here. Before InitGraphics runs
        /// they hold only the DxMaterial defaults.
        /// </summary>
        DxMaterial m_MatTranslucent = new DxMaterial();
        DxMaterial m_MatTransparent = new DxMaterial();
        #endregion // 변수 초기화용

        /// <summary>
        /// 비디오 객체 초기화 함수
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="dxDevice"></param>
        /// <param name="dxSprite"></param>
        /// <param name="dxLine"></param>
        /// <param name="dxFont"></param>
        /// <param name="PixFormat"></param>
        /// <param name="lstTexture"></param>
        /// <param name="lstVideoTexture"></param>
        /// <param name="lstIVTexture"></param>
        /// <param name="lstMetaTexture"></param>
        /// <param name="lstFigureTexture"></param>
        /// <param name="lstIVIDTexture"></param>
        public void InitGraphics(TileStatus Status, DxDevice dxDevice, DxSprite dxSprite, DxLine dxLine, DxFont dxFont, Format PixFormat,
                                 DxTexture[] lstTexture, ref DxTexture[] lstVideoTexture, ref DxTexture[] lstIVTexture, ref DxTexture[] lstMetaTexture, ref DxTexture[] lstFigureTexture, ref DxTexture[] lstIVIDTexture)
        {
            // Any exception is logged and swallowed, so a failed setup can leave some fields
            // created and others still null.
            try
            {
                // ReleaseGraphics also locks this. Monitor locks in .NET are reentrant, so the
                // nested lock on the same thread does not block.
                lock (this)
                {
                    // Releasing first lets InitGraphics run more than once, for example after a
                    // device change, without leaving the previous buffers, fonts and brushes
                    // alive.
                    ReleaseGraphics();
                    m_rStatus = Status;
                    m_rDxDevice = dxDevice;
                    m_rDxSprite = dxSprite;
                    m_PixFormat = PixFormat;
                    m_rDxLine = dxLine;
                    m_rDxFont = dxFont;
                    m_bUseFreeStyleMap = false;

                    // With no device, the references above are still stored, but no fonts,
                    // textures, buffers or brushes are created. Those fields stay null after
                    // ReleaseGraphics.
                    if (dxDevice == null)
                        return;

                    string sFontFamily = CommUtil.GetDefaultFont_Arial();
                    // Multiplying the ratio back by 9 gives the configured point size, for example
                    // 1.333 * 9 = 12. The error font is fixed at 8 points and does not scale.
                    m_fntOSD = new Font(sFontFamily, m_fOSD_Size_ratio * 9, FontStyle.Bold);
                    m_errorfntOSD = new Font(sFontFamily, 8, FontStyle.Bold);
                                        
                    // InitTexture sizes the OSD textures with m_fOSD_Size_ratio and
                    // m_TitleTexWidth, so both must already hold their values here.
                    InitTexture(dxDevice, lstTexture, ref lstVideoTexture, ref lstIVTexture, ref lstMetaTexture, ref lstFigureTexture, ref lstIVIDTexture);

                    // Vertex Buffer 초기화
                    m_Vertex = new POSITIONEDTEXTURED[4 * (3 * 6 + 2)];
                    // 4 * (3 * 6 + 2) = 80 textured vertices, which is four for each of the 20
                    // index buffers created below. The same count is used for the array, this loop
                    // and the vertex buffer, so all three must change together.
                    for (int i = 0; i < (4 * (3 * 6 + 2)); i++)
                    {
                        m_Vertex[i] = new POSITIONEDTEXTURED();
                    }
                    // The vertex format is XYZ position plus one texture coordinate, which matches
                    // the POSITIONEDTEXTURED elements in m_Vertex.
                    m_VertexBuf = new DxVertexBuffer((4 * (3 * 6 + 2)), dxDevice.PtrOutDevice, VertexFormat.D3DFVF_XYZ_TEX1);
                    OnCreateVertexBuffer();
                    // Index Buffer 초기화
                    m_IndexBuf = new DxIndexBuffer[20];
                    // Each of the 20 index buffers holds 3 * 2 = 6 indices, which is two
                    // triangles' worth. Each has its own CPU-side array in m_Index.
                    m_Index = new int[20][];
                    for (int i = 0; i < m_IndexBuf.Length; i++)
                    {
                        m_Index[i] = new int[3 * 2];
                        m_IndexBuf[i] = new DxIndexBuffer(3 * 2, dxDevice.PtrOutDevice);
                        OnCreateIndexBuffer(m_IndexBuf[i]);
                    }

                    // Vertex-Colored Buffer 초기화
                    m_Vertex2 = new POSITIONEDCOLORED[8 * 6];
                    // 8 * 6 = 48 coloured vertices for the polyline buffer.
                    for (int i = 0; i < (8 * 6); i++)
                    {
                        m_Vertex2[i] = new POSITIONEDCOLORED();
                    }
                    m_VertexBuf2 = new DxVertexBuffer((8 * 6), dxDevice.PtrOutDevice);
                    OnCreateVertexBuffer2();
                    // Index Buffer 초기화
                    m_IndexBuf2 = new DxIndexBuffer[3 * 2];
                    m_Index2 = new int[3 * 2][];
                    // Six index buffers of 8 * 3 = 24 indices each, matching the dimensions of the
                    // m_Index2 jagged array.
                    for (int i = 0; i < (3 * 2); i++)
                    {
                        m_Index2[i] = new int[8 * 3];
                        m_IndexBuf2[i] = new DxIndexBuffer(8 * 3, dxDevice.PtrOutDevice);
                        OnCreateIndexBuffer2(m_IndexBuf2[i]);
                    }

                    // 배경 반투명(Transparent) 효과 적용시 Translucent 색으로 선색이 지정되는데 색 표현이 미약하다.
                    // 이에 Translucent 시 선색을 강하게 하도록 DxMaterial을 초기화한다.(SDR과는 다름)
                    m_MatTransparent.SetDiffuseColor(255.0f, 255.0f, 255.0f, 255.0f);
                    m_MatTransparent.SetAmbientColor(255.0f, 255.0f, 255.0f, 255.0f);
                    m_MatTransparent.SetSpecularColor(255.0f, 255.0f, 255.0f, 255.0f);
                    // The translucent material differs from the transparent one only in its first
                    // colour component, 80 instead of 255. The other three components stay at full
                    // value.
                    m_MatTranslucent.SetDiffuseColor(80.0f, 255.0f, 255.0f, 255.0f);
                    m_MatTranslucent.SetAmbientColor(80.0f, 255.0f, 255.0f, 255.0f);
                    m_MatTranslucent.SetSpecularColor(80.0f, 255.0f, 255.0f, 255.0f);
                    // These GDI+ brushes and pens are released in ReleaseGraphics under
                    // m_IVTxtLock. Code that draws with them must take the same lock so they are
                    // not disposed while in use.
                    SolidLine = new System.Drawing.SolidBrush(System.Drawing.Color.YellowGreen);
                    SolidArrow = new System.Drawing.SolidBrush(System.Drawing.Color.Cyan);
                    SolidPoly = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0xff, 0x0B, 0x71, 0x00));
                    SolidPolyForEx = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0xff, 0x8e, 0x71, 0x00)); // 의심 영역으로 잡힌 MVD 박스를 색으로 표시할 때 사용.
                    SolidLineWithMeta = new System.Drawing.SolidBrush(System.Drawing.Color.OrangeRed);
                    SolidPolyWithMeta = new System.Drawing.SolidBrush(System.Drawing.Color.IndianRed);
                    // The line and arrow pens are 2 pixels wide and the polygon pen is 1 pixel
                    // wide. Each pen takes its colour from the brush created just above it.
                    PenLine = new System.Drawing.Pen(SolidLine, 2);
                    PenArrow = new System.Drawing.Pen(SolidArrow, 2);
                    PenPoly = new System.Drawing.Pen(SolidPoly, 1);

                    // 사각형 영역 면적 계산 후 넘어가느게 선박스 그림. 너무 많은 계산으로 CPU 점유율 상승. 이에 사각형을 그려버림. 
                    hBrush = new System.Drawing.Drawing2D.HatchBrush(
                                                                System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal,
                                                                System.Drawing.Color.FromArgb(150, 0x0E, 0x90, 0x00),
                                                                System.Drawing.Color.FromArgb(0, 0, 0, 0)
                    );
                    // 29 미만으로 들어오는 가중치 의심박스 맵듯이랑 겹치지 않기 위함.
                    hBrushForEx = new System.Drawing.Drawing2D.HatchBrush(
                                                                System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal,
                                                                System.Drawing.Color.FromArgb(150, 0x8B, 0x90, 0x00),
                                                                System.Drawing.Color.FromArgb(0, 0, 0, 0)
                    );

                    // Clearing the title under its lock makes the next title draw start from an
                    // empty string instead of text from before the rebuild.
                    lock (m_TitleTxtLock)
                        m_strTitle = "";
                    m_tOldRecTime.Reset();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so callers cannot tell from this method whether setup
                // succeeded.
                LogManager.OutputDebugString(LOG_DEPTH.eLD_Error, this, "[EXCEPTION] VideoRender.InitGraphics() : " + ex.Message);
            }
        }

        /// <summary>
        /// 그래픽 객체 제거(Texture, Sprite) 함수
        /// <para case="IGNORE">AddFont or RemoveFont 호출 시 Viewer 상태 null로 변경하여 Render() 함수 무시 구현됨</para>
        /// </summary>
        private void ReleaseGraphics()
        {
            try
            {
                lock (this)
                {
                    // Textures are released before the buffers, and all of this happens inside
                    // lock(this), so no other code locking on this object sees a half-released
                    // state.
                    ReleaseTexture();
                    ReleaseVideoTexture();

                    // DirectX Dispose (Font/Buffer)
                    if (m_fntOSD != null)
                    {
                        m_fntOSD.Dispose();
                        m_fntOSD = null;
                    }
                    // The null assignment sits outside the if, so the field is cleared even when
                    // it was already null.
                    if (m_VertexBuf != null) m_VertexBuf.Dispose(); m_VertexBuf = null;
                    if (m_VertexBuf2 != null) m_VertexBuf2.Dispose(); m_VertexBuf2 = null;
                    // Each index buffer in the array is disposed, skipping null slots, and then
                    // the array reference itself is dropped. The same is done for m_IndexBuf2.
                    if (m_IndexBuf != null)
                        foreach (DxIndexBuffer buf in m_IndexBuf) if (buf != null) buf.Dispose();
                    m_IndexBuf = null;
                    if (m_IndexBuf2 != null)
                        foreach (DxIndexBuffer buf in m_IndexBuf2) if (buf != null) buf.Dispose();
                    m_IndexBuf2 = null;
                }

                // The brushes are released under m_IVTxtLock rather than lock(this), matching the
                // lock that guards the IV drawing which uses them.
                lock (m_IVTxtLock)
                {
                    if (SolidLine != null) SolidLine.Dispose(); SolidLine = null;
                    if (SolidArrow != null) SolidArrow.Dispose(); SolidArrow = null;
                    if (SolidPoly != null) SolidPoly.Dispose(); SolidPoly = null;
                    if (SolidPolyForEx != null) SolidPolyForEx.Dispose(); SolidPolyForEx = null;
                    if (SolidLineWithMeta != null) SolidLineWithMeta.Dispose(); SolidLineWithMeta = null;
                    if (SolidPolyWithMeta != null) SolidPolyWithMeta.Dispose(); SolidPolyWithMeta = null;

                    if (PenLine != null) PenLine.Dispose(); PenLine = null;
                    if (PenArrow != null) PenArrow.Dispose(); PenArrow = null;
                    if (PenPoly != null) PenPoly.Dispose(); PenPoly = null;

                    if (hBrush != null) hBrush.Dispose(); hBrush = null;
                    if (hBrushForEx != null) hBrushForEx.Dispose(); hBrushForEx = null;
                }
                
            }
            catch (Exception ex)
            {
                CreateBuffersFailed = true;
                LogManager.OutputDebugString(LOG_DEPTH.eLD_Error, this, "[EXCEPTION] XTile.VideoRender.ReleaseGraphics() : " + ex.Message);
            }

            CreateBuffersFailed = false;
        }
        /// <summary>
        /// 초기화 전달된 GPU Texture를 Tile 객체에 할당하는 함수
        /// </summary>
        /// <param name="dxDevice"></param>
        /// <param name="lstTexture"></param>
        /// <param name="lstVideoTexture"></param>
        /// <param name="lstIVTexture"></param>
        /// <param name="lstMetaTexture"></param>
        /// <param name="lstFigureTexture"></param>
        /// <param name="lstIVIDTexture"></param>
        private void InitTexture(DxDevice dxDevice, DxTexture[] lstTexture, ref DxTexture[] lstVideoTexture, ref DxTexture[] lstIVTexture, ref DxTexture[] lstMetaTexture, ref DxTexture[] lstFigureTexture, ref DxTexture[] lstIVIDTexture)
        {
            // Existing textures are released before new ones are created, so calling this more
            // than once does not leave the old OSD textures allocated.
            ReleaseTexture();

            // Render Common Texture 초기화
            m_lstTexture = lstTexture;

            // OSD Title/RecTime Texture 초기화 (INI 사용자 Data Scalable.)

            lock (m_TitleTxtLock)
            {
                // The title width comes from m_TitleTexWidth, 1500 by default, and only the height
                // scales. At a ratio of 1.333 the height is (int)(16 * 1.333) = 21, because the
                // cast truncates toward zero.
                m_TxtTitle = new DxTexture(dxDevice.PtrOutDevice, m_TitleTexWidth, (int)(16 * m_fOSD_Size_ratio), 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                m_TxtRecDate = new DxTexture(dxDevice.PtrOutDevice, (int)(70 * m_fOSD_Size_ratio), (int)(16 * m_fOSD_Size_ratio), 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                m_TxtRecTime = new DxTexture(dxDevice.PtrOutDevice, (int)(70 * m_fOSD_Size_ratio), (int)(16 * m_fOSD_Size_ratio), 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                // The FPS texture is 140 by 64 before scaling, four times the height of the title
                // texture. At a ratio of 1.0 that is 140 x 64 pixels.
                m_TxtFPS = new DxTexture(dxDevice.PtrOutDevice, (int)(140 * m_fOSD_Size_ratio), (int)(64 * m_fOSD_Size_ratio), 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                m_TxtPanomorphError = new DxTexture(dxDevice.PtrOutDevice, (int)(210 * m_fOSD_Size_ratio), (int)(32 * m_fOSD_Size_ratio), 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
            }

            // 밝기, 대비 UI용 OSD Title Texture 초기화
            lock(m_ColorTxtLock)
            {
                // These start at 1 x 1 pixel and are dynamic, so they can be written each frame.
                m_TxtBrightness = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                m_TxtContrast = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
                m_texEvent = new DxTexture(dxDevice.PtrOutDevice, 1, 1, 1, Usage.D3DUSAGE_DYNAMIC, Format.D3DFMT_A8R8G8B8, Pool.D3DPOOL_DEFAULT);
            }

            // Video Texture 초기화
            lock (VideoTxtLock)
            {
                // When an array is already assigned, the lock is taken on that old array before
                // the field is swapped, not on the incoming one. On first use the field is null
                // and is assigned without the inner lock.
                if (m_lstVideoTexture != null)
                {
                    lock (m_lstVideoTexture)
                    {
                        m_lstVideoTexture = lstVideoTexture;
                    }
                }
                else
                {
                    m_lstVideoTexture = lstVideoTexture;
                }
            }

            // IV Texture 초기화
            lock (m_IVTxtLock)
            {
                if (m_lstIVTexture != null)
                {
                    lock (m_lstIVTexture)
                    {
                        m_lstIVTexture = lstIVTexture;
                    }
                }
                else
                {
                    m_lstIVTexture = lstIVTexture;
                }
                // The IV ID array uses the same old-array locking and is swapped under m_IVTxtLock
                // together with the IV texture array.
                if (m_lstIVIDTexture != null)
                {
                    lock (m_lstIVIDTexture)
                    {
                        m_lstIVIDTexture = lstIVIDTexture;
                    }
                }
                else
                {
                    m_lstIVIDTexture = lstIVIDTexture;
                }
            }

            // PD Texture 초기화
            lock (m_MetaTxtLock)
            {
                if (m_lstMetaTexture != null)
                {
                    lock (m_lstMetaTexture)
                    {
                        m_lstMetaTexture = lstMetaTexture;
                    }
                }
                else
                {
                    m_lstMetaTexture = lstMetaTexture;
                }
            }

            // Fugure Texture 초기화
            lock (m_FigureTxtLock)
            {
                if (m_lstFigureTexture != null)
                {
                    lock (m_lstFigureTexture)
                    {
                        m_lstFigureTexture = lstFigureTexture;
                    }
                }
                else
                {
                    m_lstFigureTexture = lstFigureTexture;
                }
            }
        }

        /// <summary>
        /// OSD Title Texture 제거 함수
        /// </summary>
        public void ReleaseTitleTexture()
        {
            try
            {
                lock (m_TitleTxtLock)
                {
                    if (m_TxtTitle != null) m_TxtTitle.Dispose();
                    m_TxtTitle = null;
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebugString(LOG_DEPTH.eLD_Error, this, "[EXCEPTION] XTile.VideoRender.ReleaseTitleTexture() : " + ex.Message);
            }
        }
        /// <summary>
        /// Starts at 0 x 0, so no video texture size is known until it is assigned.
        /// </summary>
        private System.Drawing.Size m_VideoTxtSize = new System.Drawing.Size(0, 0);
        /// <summary>
        /// A fixed 64 x 64 byte grid, which is 4096 cells, no matter what motion grid size is
        /// stored in m_nMotGridCol and m_nMotGridRow.
        /// </summary>
        private byte[,] m_ucMotionGrid = new byte[64, 64];

        /// <summary>
        /// Field initializers run before the constructor body, so InitTexture always sees this
        /// value unless it is changed before InitGraphics is called again.
        /// </summary>
        int m_TitleTexWidth = 1500; // Init data. will be replace with settings.simpleviewerstyle's titlewidth value

        /// <summary>
        /// Both the title and time start at 200 x 16. That 16 matches the unscaled height used for
        /// the OSD title and date textures.
        /// </summary>
        Rectangle TitleRect = new Rectangle(0, 0, 200, 16);
        System.Drawing.Size TitleSize = new System.Drawing.Size(200, 16);
        Rectangle TimeRect = new Rectangle(0, 0, 200, 16);
        System.Drawing.Size TimeSize = new System.Drawing.Size(200, 16);

        /// <summary>
        /// The default of 1.0 is replaced in the constructor with the configured font size divided
        /// by 9.
        /// </summary>
        float m_fOSD_Size_ratio = 1.0f;
        float m_fOSD_Icon_Size = 1.0f;

        float m_fOSD_Size_ratio_temp = 1.0f;
        float m_fOSD_Icon_Size_temp = 1.0f;

        #region Event Color
        /// <summary>
        /// Each event category has its own colour. The fields are public, so other code can change
        /// a colour before it is drawn.
        /// </summary>
        public System.Drawing.Color m_color_CameraVideoLoss = System.Drawing.Color.FromArgb(208, 84, 198); // Pink
        public System.Drawing.Color m_color_CameraMotionDetect = System.Drawing.Color.FromArgb(0, 186, 255);
        public System.Drawing.Color m_color_CameraVideoAnalysis = System.Drawing.Color.FromArgb(121, 131, 223);
        public System.Drawing.Color m_color_CameraAudioDetect = System.Drawing.Color.FromArgb(56, 225, 255);
        public System.Drawing.Color m_color_DeviceSensor = System.Drawing.Color.FromArgb(245, 145, 69);
        public System.Drawing.Color m_color_External = Color.Black;


        //IV 침입 감지 전용
        public System.Drawing.Color m_color_Intrusion_Detect = Color.White;

        //도착 체류
        public System.Drawing.Color m_color_VA_Dwell = Color.White;

        //점유 숫자
        public System.Drawing.Color m_color_VA_Occupy = Color.White;
        //VA 안개 전용
        public System.Drawing.Color m_color_FogDetect = System.Drawing.Color.FromArgb(121, 131, 223);
        #endregion
        

        /// <summary>Camera Resolution</summary>
        private System.Drawing.Rectangle m_rectCrop = new System.Drawing.Rectangle(1, 1, 1, 1);
        /// <summary>Augmentation 적용시 원본 크기</summary>
        private System.Drawing.Size m_sizeLens = new System.Drawing.Size(1, 1);


        /// <summary>Meta Texture 크기</summary>
        private System.Drawing.Size m_sizeMetaTexture = new System.Drawing.Size(128, 128);
        /// <summary>
        /// Starts at 0 x 0, unlike the meta texture size above, which starts at 128 x 128.
        /// </summary>
        private System.Drawing.SizeF m_sizeMetaScreenOrg = new System.Drawing.SizeF(0, 0);

        // Start Figure Variables
        /// <summary>Figure Texture 크기</summary>
        private System.Drawing.Size m_sizeFigureTexture = new System.Drawing.Size(128, 128);
        /// <summary>
        /// -1 means no figure is selected. Dispose and the finalizer set it back to this value.
        /// </summary>
        private int m_nSelectedFigureIndex = -1;
        // End Figure Variables

        /// <summary>IV ID 텍스쳐와 그려지는 영역 쌍 정보</summary>
        private Dictionary<DxTexture, System.Drawing.Rectangle> m_lstTxtIVID = new Dictionary<DxTexture, System.Drawing.Rectangle>();

        /// <summary>IV Texture 크기</summary>
        private System.Drawing.Size m_sizeIVTexture = new System.Drawing.Size(128, 128);

        /// <summary>비디오 Front Texture 정보</summary>
        public VideoOutBuffer[] m_lstVideoOutBuf = new VideoOutBuffer[3];
        /// <summary>Render의 Main화면 처리용 Buffer Index</summary>
        public int m_nVideoBufFrontIdx = 1;

        /// <summary>
        /// Both public rectangles start empty at 0, 0, 0, 0 until other code assigns them.
        /// </summary>
        public System.Drawing.Rectangle m_XScreenFullRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        public System.Drawing.Rectangle m_XScreenDispRect = new System.Drawing.Rectangle(0, 0, 0, 0);
    }
}
