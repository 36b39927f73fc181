/*
 * Declares the callback signatures, native-facing structs and shared enumerations that tile,
 * rendering, playback and fisheye code pass between each other; no executable logic lives here.
 * The delegates fix the shapes of notifications and requests raised per tile, such as media
 * open/close, audio listen/talk, decoded frames and playback time. Several enums carry alias
 * members that reuse existing values under other names, so two names can denote the same number.
 * Vertex index enums are derived from their buffer-index counterparts by fixed strides, so the
 * paired enums must be edited together.
 */
using System;
using System.Windows.Forms;

using CommonLib;

namespace XTile
{
    #region - Delegate definition -

    /// <summary>
    /// Called with the Tile whose media has arrived; returns nothing, so the handler cannot report
    /// failure back to the raiser.
    /// </summary>
    public delegate void Del_NotifyReceiveMedia(Tile tile);
    public delegate void Del_NotifySelectedTileStatus(BaseTile tile, bool bMouseClick);
    public delegate void Del_RestoreDxSound();
    /// <summary>
    /// Listen and talk share one shape: the Tile plus an enable flag, with an int result the caller
    /// receives from the handler.
    /// </summary>
    public delegate int Del_MediaListen(Tile tile, bool bEnable);
    public delegate int Del_MediaTalk(Tile tile, bool bEnable);
    /// <summary>
    /// The optional defaults here belong to the delegate type, so invoking it with only the tile
    /// passes false for all four flags; defaults declared on the bound target method are not used
    /// by such calls.
    /// </summary>
    public delegate int Del_MediaClose(Tile tile, bool bFake = false, bool bVMD_notify = false, bool bFireClose = false, bool bNeedReopen = false);
    public delegate void DeleInsertLogRecordStop(BaseTile tile);
    /// <summary>
    /// Returns the handler's bool result. The singleton key and located Screen travel with every
    /// call even when isSingletone is false.
    /// </summary>
    public delegate bool DeleShowMessage(MessageBoxIcon iconType, MessageBoxButtons buttonType, String title, String message, bool isModal, bool isSingletone, String singletoneKey, Screen locatedScreen);
    public delegate int Del_GetIVRuleInfo(Tile tile);
    public delegate int Del_GetVideoInfo(Tile tile);

    /// <summary>
    /// Carries one encoded frame as a byte array tagged with tile, camera, profile, device and
    /// codec identifiers.
    /// </summary>
    public delegate void Del_TalkMediaData(uint nTileID, System.Guid nCamUID, uint nProfile, System.Guid nDeviceID, CODEC_TYPE nCodec, byte[] btFrame);
    public delegate void DeleNotifyVerifyComplete(bool bIsCompleted);
    public delegate void DeleNotifyProgress(double nProgress);

    /// <summary>
    /// Reports a recording timestamp as the SYSTEM_TIME struct, together with the tile and media
    /// identifiers it belongs to.
    /// </summary>
    public delegate void Del_PlaybackTime(uint nTileID, uint nMediaID, SYSTEM_TIME tRecTime);

    /// <summary>
    /// Width and height are UInt16, so frame dimensions above 65535 cannot be expressed; the bool
    /// result goes back to whoever invokes the delegate.
    /// </summary>
    public delegate bool Del_DecodedVideoFrame(uint nMediaID, System.UInt16 nWidth, System.UInt16 nHeight, SYSTEM_TIME tRecTime, byte[] btFrame);

    #endregion - Delegate definition -

    #region - Class Supporting CAgent -

    /// <summary>
    /// Sequential layout makes the marshaled field order follow the declaration order below, so
    /// reordering, inserting or removing fields changes the layout seen by any unmanaged side. The
    /// bool fields marshal as 4-byte Win32 BOOL values by default in struct marshaling.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct XParams
    {
        public USER_CAP nUserCap;
        public SCREEN_MODE nScreenMode;
        public SCREEN_TYPE nScreenType;
        public MAN_TYPE nViewerType;
        public DISPLAY_OSD_TYPE nDisplayOSD;
        public DATE_FORMAT_TYPE nDateFormat;
        public TIME_FORMAT_TYPE nTimeFormat;
        public bool bViewCamName2;
        public bool bKeepAspectRatio;
        public bool bUserDigitalSigniture;
        /// <summary>
        /// The int fields are plain counters and modes with no range checks in this struct; any
        /// limits are applied by whatever code reads them.
        /// </summary>
        public int nEventSingleMode;
        public int nLowProfileTileNum;
        public int nFullDecTileNum;
        public int nDeblockingTileNum;
        public int nBufferingSec;
    }

    #endregion - Class Supporting CAgent -

    #region - enum & struct  -

    //! -------------------------------------------------------------------
    //!                            Resouce definition
    //! -------------------------------------------------------------------
    #region ORIGIN_RESOURCE
    public enum COMMON_TEXTURE_INDEX
    {
        /// <summary>
        /// Members after BLACK take implicit values, each one more than the previous, so the list
        /// covers slots 0 to 41 (42 slots, EVENT_FOG_DETECT being 41). Inserting a member in the
        /// middle shifts every later value, and the aliases below follow automatically because they
        /// are defined by name.
        /// </summary>
        BLACK = 0,
        WHITE,
        BACKGROUND,
        EVENT1,
        EVENT2,
        EVENT3,
        EVENT4,
        EVENT_AUDIO_DETECT,
        ARROW_UP,
        ARROW_DOWN,
        ARROW_LEFT,
        ARROW_RIGHT,
        ICON_PTZ,
        ICON_SOUND,
        ICON_MIC,
        ICON_ALARM,
        ICON_MOTION,
        ICON_IV,
        ICON_REC,
        ICON_DEVICE_REC,
        ICON_AUDIO_DETECT,
        ICON_BG_LEFT,
        ICON_BG_CENTER,
        ICON_BG_RIGHT,
        STAT_LOGO,
        STAT_DISABLE,
        STAT_CONNECT_ERROR,
        STAT_USER_FULL,
        STAT_VIDEOLOSS,
        STAT_NO_FILE,
        ICON_PTZ_BOX,
        ICON_PTZ_DOME,
        ICON_PTZ_HOUSING,
        ICON_PTZ_FISHEYE,
        EVENT_EXTERNAL,
        SELECT_LINE,
        EVENT_INTRUSION_DETECT,
        EVENT_VA_DWELLTIME,
        EVENT_VA_OCCUPANCY,
        STAT_NO_RIGHT,
        STAT_PANORAMA_ERR,
        EVENT_FOG_DETECT,
        // the tile's render passes' names for the same slots
        EVENT_AA = EVENT_AUDIO_DETECT, EVENT_DI = EVENT1, EVENT_EX_FOG = EVENT_FOG_DETECT, EVENT_MD = EVENT2,
        /// <summary>
        /// EVENT_VA and EVENT_VA_DFC both equal EVENT4 (6), and EVENT_DI, EVENT_DEVICE_SENSOR and
        /// EVENT1 all equal 3; converting such a value to a string may yield any of its names, so
        /// code should compare values rather than names.
        /// </summary>
        EVENT_VA = EVENT4, EVENT_VA_DFC = EVENT4, EVENT_VA_DWELL = EVENT_VA_DWELLTIME,
        EVENT_VA_INTRUSIVE = EVENT_INTRUSION_DETECT, EVENT_VA_OCCUPY = EVENT_VA_OCCUPANCY, EVENT_VL = EVENT3,
        MINT = SELECT_LINE, WHITE1PX = WHITE,
        // 043's DXGraphics names for the same slots (its texture array holds the first 42)
        NORMAL = BLACK, NOSIGNAL = WHITE, NOSIGNALBACK = BACKGROUND,
        EVENT_DEVICE_SENSOR = EVENT1, EVENT_CAMERA_MOTION_DETECTION = EVENT2, EVENT_CAMERA_VIDEO_LOSS = EVENT3,
        EVENT_CAMERA_VIDEO_ANALYSIS = EVENT4, EVENT_CAMERA_AUDIO_DETECTION = EVENT_AUDIO_DETECT,
        ICON_UP = ARROW_UP, ICON_DOWN = ARROW_DOWN, ICON_LEFT = ARROW_LEFT, ICON_RIGHT = ARROW_RIGHT,
        ICON_SPEAKER = ICON_SOUND, ICON_RECORDING = ICON_REC, ICON_DEVICE_RECORDING = ICON_DEVICE_REC,
        TILE_BOTTOM_BACKGROUND_LEFT = ICON_BG_LEFT, TILE_BOTTOM_BACKGROUND_CENTER = ICON_BG_CENTER,
        TILE_BOTTOM_BACKGROUND_RIGHT = ICON_BG_RIGHT, CUSTOM_TEXTURE = STAT_LOGO, TILE_DISABLED = STAT_DISABLE,
        TILE_CONNECT_ERROR = STAT_CONNECT_ERROR, USER_FULL = STAT_USER_FULL, VIDEO_LOSS = STAT_VIDEOLOSS,
        NOFILE_SAVE = STAT_NO_FILE, ICON_PTZ_BOX_CAMERA = ICON_PTZ_BOX, ICON_PTZ_DOME_CAMERA = ICON_PTZ_DOME,
        ICON_PTZ_HOUSING_CAMERA = ICON_PTZ_HOUSING, ICON_PTZ_FISHEYE_CAMERA = ICON_PTZ_FISHEYE,
        EXTERNAL_DISABLE_COLOR = EVENT_EXTERNAL, GREEN_COLOR = SELECT_LINE, INTRUSION_DETECTION = EVENT_INTRUSION_DETECT,
        CAMERA_VA_DWELL = EVENT_VA_DWELLTIME, CAMERA_VA_OCCUPY = EVENT_VA_OCCUPANCY, NO_RIGHT = STAT_NO_RIGHT,
        CONNECT_WARNING = STAT_PANORAMA_ERR, EVENT_CAMERA_FOG_DETECTION = EVENT_FOG_DETECT
    };

    /// <summary>
    /// Twenty slots numbered 0 to 19; VERTEX_INDEX gives each slot's starting vertex at four
    /// vertices per slot.
    /// </summary>
    public enum VERTEX_BUFFER_INDEX
    {
        BASE_PLAIN = 0,
        VIDEO_PLAIN,
        PIP,
        ICON_PTZ,
        ICON_SPEAKER,
        ICON_MIC,
        ICON_ALARM,
        ICON_MOTION,
        ICON_IV,
        ICON_RECORD,
        ICON_RECORD_DEVICE,
        ICON_AUDIO_DETECT,
        ICON_BG_LEFT,
        ICON_BG_CENTER,
        ICON_BG_RIGHT,
        ARROW_UP,
        ARROW_DOWN,
        ARROW_LEFT,
        ARROW_RIGHT,
        VIDEO_STATUS
    };

    public enum VERTEX_BUFFER_INDEX2
    {
        SELECT_TILE = 0,
        EVENT_RECT,
        PIP_RECT,
        DIGITAL_ZOOM_RECT,
        DIGITAL_ZOOM_RECT2,
        AREA_ZOOM_RECT
    };

    /// <summary>
    /// Each value is the matching VERTEX_BUFFER_INDEX times 4, one quad per slot; for example
    /// ICON_MIC is buffer 5, so its vertices start at 5 * 4 = 20.
    /// </summary>
    public enum VERTEX_INDEX
    {
        BASE_PLAIN = 0,
        VIDEO_PLAIN = 4,
        PIP = 8,
        ICON_PTZ = 12,
        ICON_SPEAKER = 16,
        ICON_MIC = 20,
        ICON_ALARM = 24,
        ICON_MOTION = 28,
        ICON_IV = 32,
        ICON_RECORD = 36,
        ICON_RECORD_DEVICE = 40,
        ICON_AUDIO_DETECT = 44,
        ICON_BG_LEFT = 48,
        ICON_BG_CENTER = 52,
        ICON_BG_RIGHT = 56,
        ARROW_UP = 60,
        ARROW_DOWN = 64,
        ARROW_LEFT = 68,
        ARROW_RIGHT = 72,
        VIDEO_STATUS = 76,
        SCREEN = VIDEO_PLAIN,
        PIP_BLACK_BORDER = PIP,
        /// <summary>
        /// COUNT equals 76, the first vertex of the VIDEO_STATUS quad; the four VIDEO_STATUS
        /// vertices run from 76 to 79.
        /// </summary>
        COUNT = VIDEO_STATUS,
        /// <summary>
        /// This second group reuses 0 to 44 in steps of four and so overlaps the first group
        /// numerically, for example YELLOW_BORDER and BASE_PLAIN are both 0. A switch over
        /// VERTEX_INDEX cannot list two such names as separate cases, because duplicate case values
        /// do not compile.
        /// </summary>
        YELLOW_BORDER = 0,
        WHITE_BORDER = 4,
        WHITE_BORDER1 = 8,
        BLACK_BORDER1 = 12,
        PIP_WHITE_BORDER = 16,
        PIP_WHITE_BORDER1 = 20,
        PIP_AZ_WHITE_BORDER = 24,
        PIP_AZ_WHITE_BORDER1 = 28,
        PIP_AZ_BLACK_BORDER = 32,
        PIP_AZ_BLACK_BORDER1 = 36,
        AZ_BLACK_BORDER = 40,
        AZ_BLACK_BORDER1 = 44,
        /// <summary>
        /// The cast makes this 40, the same value as AZ_BLACK_BORDER; changing AREA_ZOOM_RECT in
        /// VERTEX_INDEX2 changes it too.
        /// </summary>
        AZ_WHITE_BORDER = (int)VERTEX_INDEX2.AREA_ZOOM_RECT
    }

    /// <summary>
    /// Each value is the matching VERTEX_BUFFER_INDEX2 times 8, giving eight vertices per
    /// rectangle; for example PIP_RECT is 2, so it starts at 2 * 8 = 16.
    /// </summary>
    public enum VERTEX_INDEX2
    {
        SELECT_TILE = 0,
        EVENT_RECT = 8,
        PIP_RECT = 16,
        DIGITAL_ZOOM_RECT = 24,
        DIGITAL_ZOOM_RECT2 = 32,
        AREA_ZOOM_RECT = 40,
    }
    #endregion ORIGIN_RESOURCE


    //! -------------------------------------------------------------------
    //!                            Screen definition
    //! -------------------------------------------------------------------
    #region DEVICE_SCREEN

    [Flags]
    public enum TILE_STATUS
    {
        /// <summary>
        /// Each status is a separate bit, so a tile can carry several at once and callers test bits
        /// with &amp; or HasFlag. For example CONNECT | VIDEO_LOSS is 0x80 | 0x10 = 0x90. NONE is
        /// zero, so HasFlag(NONE) is true for every value.
        /// </summary>
        NONE                = 0x00000000,    // default
        QUAVILOR_LOGO        = 0x00000001,    // "only JPEG"
        DISABLE             = 0x00000002,
        CONNECT_ERROR       = 0x00000004,

        USER_FULL           = 0x00000008,    // 접속정원초과
        VIDEO_LOSS          = 0x00000010,        
        
        COVERT              = 0x00000020,    // 시스템관리자 Covert
        NO_FILE             = 0x00000040,    // all video no file

        CONNECT             = 0x00000080,    // 접속중
        
        NO_RIGHT            = 0x00000100,    // 볼 수 있는 카메라가 아닌 경우...
        PANORAMA_ERROR      = 0x00000200,    // 파노라마관련 설정/초기화 오류
        eTS_None = NONE,
        /// <summary>
        /// Placed after the alias but still the next free bit; a new status needs the next unused
        /// power of two (0x800) to stay independent of the others.
        /// </summary>
        CAM_CONTROL = 0x00000400
    }

    /// <summary>
    /// Not a flags enum: the values are distinct codes, so combining them with | produces another
    /// code instead of a set. For example TILE | PIP is 3, which is MAPTILE.
    /// </summary>
    public enum REGION_TYPE
    {
        NONE                = 0x00000000,
        PIP                 = 0x00000001,
        TILE                = 0x00000002,
        MAPTILE             = 0x00000003,
        ARROW_UP            = 0x00000004,   //! stay
        ARROW_DOWN          = 0x00000005,   //! stay
        ARROW_LEFT          = 0x00000006,
        ARROW_RIGHT         = 0x00000007,
        REGION_TYPE_NONE = NONE,
        REGION_TYPE_TILE = TILE,
        MAP_TILE = MAPTILE,
        /// <summary>
        /// AREA takes 8 and IMV_SELECT takes 10; no member has 9. TOP, BOTTOM, LEFT and RIGHT are
        /// aliases of the arrow values 4 to 7.
        /// </summary>
        AREA = 8,
        BOTTOM = ARROW_DOWN,
        IMV_SELECT = 10,
        LEFT = ARROW_LEFT,
        RIGHT = ARROW_RIGHT,
        TOP = ARROW_UP,
        eRGTTop = TOP,
        eRGTBottom = BOTTOM,
        eRGTLeft = LEFT,
        eRGTRight = RIGHT
    }

    /// <summary>
    /// Values 0 to 13 are the original commands, 14 to 28 are explicit additions, and the remaining
    /// names alias existing numbers.
    /// </summary>
    public enum PLAYBACK_CONTROL
    {
        NONE                = 0,
        PLAY                = 1,
        BACK                = 2,
        STOP                = 3,
        SPEED_F             = 4,
        SPEED_B             = 5,
        SLOW_F              = 6,
        SLOW_B              = 7,
        NEXT_STEP           = 8,
        BACK_STEP           = 9,
        RESTART             = 10,
        ACTIVE              = 11,
        DEACTIVE            = 12,
        CLOSE               = 13,
        X_NONE = NONE,
        BACKWARD = 14,
        FAST = 15,
        FORWARD = 16,
        PAUSE = 17,
        PLAYBACK_EXIT = 18,
        PLAYBACK_OFF = 19,
        PLAYBACK_ON = 20,
        REQUEST_SINGLE_PLAY = 21,
        REQUEST_TILE_CLOSE = 22,
        REVERSE = 23,
        SLOW = 24,
        /// <summary>
        /// OPEN equals PLAYBACK_ON (20) and CLOSED equals PLAYBACK_EXIT (18), so handlers that
        /// switch on these values must treat each pair as a single case.
        /// </summary>
        OPEN = PLAYBACK_ON,
        CLOSED = PLAYBACK_EXIT,
        // 008's names
        SLOW_FORWARD = SLOW_F,
        SLOW_BACKWARD = SLOW_B,
        NEXT = NEXT_STEP,
        /// <summary>
        /// LIVE through END continue the numbering from 25 to 28 after the aliases, so the next new
        /// command would take 29.
        /// </summary>
        LIVE = 25,
        REFRESH = 26,
        BEGIN = 27,
        END = 28
    }
    #endregion DEVICE_SCREEN




    //! -------------------------------------------------------------------
    //!                            PTZ definition
    //! -------------------------------------------------------------------
    #region 벽면보완 추가
    //! DLL Test용 PTZ Mode
    public enum FIGURE_MODE
    {
        /// <summary>
        /// The modes SET_ROI_RECT to SET_BACKUP_MASK are 1 to 6 and DRAW_MODE is 7; every other
        /// name here is an alias of one of these.
        /// </summary>
        NONE                            = 0,            // Normal Mode
        SET_ROI_RECT                    = 1,            // Zone Mode
        SET_ROI_POLY                    = 2,        // PZT polygon Mode
        SET_ROI_LINE                    = 3,        // PTZ line Mode
        SET_EX_POLY                     = 4,        // Exclude Mode
        SET_MASK_RECT                   = 5,        // Mask area mode
        SET_BACKUP_MASK                 = 6,        // Mask area mode
        eFM_NONE = NONE,
        NONE_MODE = NONE,
        SET_RECT = SET_ROI_RECT,
        SET_POLY = SET_ROI_POLY,
        SET_LINE = SET_ROI_LINE,
        SET_POLY_EX = SET_EX_POLY,
        SET_BACKUP_MASK_RECT = SET_BACKUP_MASK,
        DRAW_MODE = 7,
        /// <summary>
        /// MODE_IDLE, eFM_NONE and NONE_MODE all equal NONE (0), so checks for the idle state match
        /// any of the four names.
        /// </summary>
        MODE_IDLE = NONE
    };

    /// <summary>
    /// eFST_VIDEO is 3, directly after VIDEO_SUMMURY (2).
    /// </summary>
    public enum FIGURE_SCREEN_TYPE
    {
        NONE                            = 0,
        SMART_SEARCH                    = 1,
        VIDEO_SUMMURY                   = 2,
        eFST_VIDEO = 3
    };
    #endregion 벽면보완 추가

    #region Fisheye view mode
    public enum FisheyeCynelorViewMode
    {
        BYPASS                         = 0,            // bypass
        CEILING_PANORAMA                = 1,            // ceiling panorama view mode
        CEILING_PANORAMA_DOUBLE         = 2,            // ceiling panorama double view mode
        CEILING_ORIGINAL_3PTZ           = 3,            // ceiling original + 3 ptz mode
        CEILING_ORIGINAL_4PTZ           = 4,            // ceiling original + 4 ptz mode
        CEILING_PANORAMA_2PTZ           = 5,            // ceiling panorama + 2 ptz mode
        CEILING_ORIGINAL_8PTZ           = 6,            // ceiling original + 8 ptz mode
        WALL_PANORAMA                   = 7,            // wall panorama mode
        WALL_ORIGINAL_3PTZ              = 8,            // wall original + 3 ptz mode
        WALL_ORIGINAL_4PTZ              = 9,            // wall original + 4 ptz mode
        WALL_PANORAMA_2PTZ              = 10,           // wall panorama + 2 ptz mode
        WALL_ORIGINAL_8PTZ              = 11,           // wall original + 8 ptz mode
        MULTI_ORIGINAL_3PTZ             = 12,           // multi original + 3 ptz mode
        /// <summary>
        /// Equals the number of real modes before it (0 to 12), so a valid mode satisfies value
        /// &lt; END_OF_VIEW_MODE.
        /// </summary>
        END_OF_VIEW_MODE                = 13,           // end of view mode
    };

    public enum FisheyeCynelorMouseEvent
    {
        /// <summary>
        /// Members after the first take implicit values 1, 2 and 3.
        /// </summary>
        MOUSE_LBUTTON_DOWN           = 0,               //마우스 버튼
        MOUSE_LBUTTON_UP,
        MOUSE_DOUBLE_CLICK,
        MOUSE_MOVE,                                    //마우스 포커스 (반전용)
    };
    #endregion Fisheye view mode

    #region q2fix Fisheye Object
    public enum eCoordinates
    {
        E_COOR_ABSOLUTE             = 0,        // ABSOLUTE coordinates
        E_COOR_RELATIVE             = 1,        // RELATIVE coordinates [0 ~ 3000]
    };

    // lens type
    public enum FisheyeLensType
    {
        E_STEREOGRAPHIC_LENS        = 0,        // stereographic lens
        E_EQUIDISTANT_LENS          = 1,        // equidistance lens
    };

    // view type
    public enum FisheyeViewType
    {
        E_VIEW_360                  = 0,        // Circular 360 (original image view)
        E_VIEW_SP                   = 1,        // Single Panorama
        E_VIEW_DP                   = 2,        // Double Panorama
        E_VIEW_QUAD                 = 3,        //(3/4/8) quadview
        E_VIEW_SR                   = 4,        //22 * 2-row (with original)
        E_VIEW_360_3R               = 5,        //(w/o original) 360 single view (3R)
        E_VIEW_SP_2R                = 6,        //(w/o original) Single Panorama (2R) 
    };

    // fisheye position type
    public enum FisheyePositionType
    {
        E_POS_CEILING               = 0,        // fistheye position : ceiling
        E_POS_GROUND                = 1,        // fistheye position : ground
        E_POS_WALL                  = 2,        // fistheye position : wall
    };

    // fisheye color format
    public enum FisheyeColorFormat
    {
        E_COLOR_RGB_888             = 0,
        E_COLOR_ARGB_8888           = 1,
        E_COLOR_RGB_565             = 2,
        E_COLOR_YUV                 = 3,
    };

    //출력영상종류
    public enum eViewType
    {
        /// <summary>
        /// The first three are explicit; QUAD and the members after it take implicit values 3 to 7,
        /// so E_VTYPE_QUAD (1) and QUAD (3) are different values despite their names.
        /// </summary>
        E_VTYPE_PTZ                 = 0,      //single PTZ
        E_VTYPE_QUAD                = 1,      //single Quad-View
        E_VTYPE_PERI                = 2,      //single Periphery
        QUAD,
        VIEW_TYPE_PANNEL,
        VIEW_TYPE_PANO,
        VIEW_TYPE_PTZ,
        eViewType_Dewarped
    };

    // color format
    public enum eColorFormat
    {
        // RGB format
        E_RGB_16                    = 0,        // 16bit RGB
        E_RGB_24                    = 1,        // 24bit RGB
        E_RGB_32                    = 2,        // 32bit RGB : azure & ptz wincodec require RGBA format
        E_RGB_16_STD                = 3,        // 16bit RGB
        E_RGB_24_STD                = 4,        // 24bit RGB
        /// <summary>
        /// Within each family, a _STD member is offset by the family's size from its base: +3 for
        /// the three RGB and three planar YUV formats (E_RGB_24 1 to E_RGB_24_STD 4), and +4 for
        /// the four packed formats (E_YUV_UYVY 12 to E_YUV_UYVY_STD 16).
        /// </summary>
        E_RGB_32_STD                = 5,        // 32bit RGB : windows standard format

        // YCbCr  format
        E_YUV_YV12                  = 6,        // YV12  format ( format1 )
        E_YUV_IYUV                  = 7,        // IYUV  format ( format2 )
        E_YUV_I420                  = 8,        // I420  format ( format3 )
        E_YUV_YV12_STD              = 9,        // YV12  format ( format1 )
        E_YUV_IYUV_STD              = 10,       // IYUV  format ( format2 )
        E_YUV_I420_STD              = 11,       // I420  format ( format3 )

        // YUV format ( packed )
        E_YUV_UYVY                  = 12,       // UYVY
        E_YUV_YUYV                  = 13,       // YUYV
        E_YUV_YVYU                  = 14,       // YVYU
        E_YUV_YUY2                  = 15,       // YUY2
        E_YUV_UYVY_STD              = 16,       // UYVY
        E_YUV_YUYV_STD              = 17,       // YUYV
        E_YUV_YVYU_STD              = 18,       // YVYU
        E_YUV_YUY2_STD              = 19        // YUY2
    };

    // filter type
    public enum eFilterType
    {
        E_FILTER_NONE               = 0,        // No filter
        E_FILTER_BILINEAR           = 1,        // Simple Bi-linear interpolation type
        E_FILTER_BILINEAR_ONSTOP    = 2, // Bi-linear interpolation between stop frames
        /// <summary>
        /// These three continue implicitly after E_FILTER_BILINEAR_ONSTOP, taking 3, 4 and 5.
        /// </summary>
        FILTER_TYPE_AA_OFF,
        FILTER_TYPE_AA_ON,
        FILTER_TYPE_AA_ON_STOP
    };
    #endregion q2fix Fisheye Object

    #endregion - enum & struct  -


    #region Wincodec

    //에러코드
    public enum ErrorCode 
    {
        /// <summary>
        /// ERR_OK is the only zero value, so a nonzero result from code returning these codes
        /// indicates one of the errors 1 to 11.
        /// </summary>
        ERR_OK                      = 0,      // no error
        ERR_OUT_OF_MEMORY           = 1,      // out of memory
        ERR_NO_BUFFER               = 2,      // buffer parameter is NULL
        ERR_VIEW_TYPE_INVALID       = 3,      // invalid view type
        ERR_CAMERA_POS_INVALID      = 4,      // invalid camera position
        ERR_COLOR_INVALID           = 5,      // invalid color format
        ERR_IN_BUF_INVALID          = 6,      // input buffer is NULL
        ERR_OUT_BUF_INVALID         = 7,      // output buffer is NULL
        ERR_INDEX_INVALID           = 8,      // invalid ptz index
        ERR_NOT_INITALIZED          = 9,      // zoom engine does not initalized
        ERR_NOT_PANOMORPH           = 10,     // zoom engine does not initalized for panomorph lens
        ERR_NOT_SUPPORT             = 11,     // not supported
    };

    //PTZ 파라메터 구조
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct RECT
    {
        /// <summary>
        /// Each field is a 64-bit integer, so the sequential struct is 32 bytes with fields in
        /// left, top, right, bottom order; any code that maps raw memory onto it must use that size
        /// and order.
        /// </summary>
        public Int64     left;
        public Int64     top;
        public Int64     right;
        public Int64     bottom;
    };

    #endregion Wincodec
}
