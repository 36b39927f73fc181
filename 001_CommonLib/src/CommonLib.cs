using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Windows.Forms;

using Newtonsoft.Json;
using System.Xml.XPath;


namespace CommonLib
{
    #region Enums
    /// <summary>
    /// Bit flags that can be combined with bitwise OR. A value of 0 means no capability is set.
    /// </summary>
    public enum ACTIVE_MONITOR_CAP
    {
        ACTIVE_FLAG = 0x00000001,           // Y/N 상태
        VIEWER_CAP_FLAG = 0x00000002,       // Viewer 활성화
        OSD_CAP_FLAG = 0x00000004,
        VIDEO_CAP_FLAG = 0x00000008,
        TILE_PATTERN_CAP_FLAG = 0x00000010,
    }
    /// <summary>
    /// These values are sequential codes, not flags, so a value holds exactly one address type.
    /// </summary>
    public enum ADDRESS_TYPE
    {
        NONE = 0x00,
        TCP = 0x01,
        WAN = 0x02,
        HTTP = 0x03,
        HTTPS = 0x04,
        RTSP = 0x05,
        // members the callers name
        AT_MEDIA = 0x6,
        DDNS = 0x7,
        DEFAULT = 0x8,
        DEVICE = 0x9,
        DEVICE_LAN = 0xa,
        EVENT = 0xb,
        GCLIENT = 0xc,
        IP = 0xd,
        LIVE = 0xe,
        LOCAL = TCP,
        NETWORK_ADDRESS = 0x10,
        OUTER_IP = TCP,
        OUTER_TCP = TCP,
        PUBLIC = WAN,
    }
    public enum ALARMIN_SUBTYPE
    {
        NONE = 0x0,		//!< 기타 센서
        IR = 0x1,		//!< 적외선 센서
        ACS = 0x2,		//!< 출입통제 시스템
        ID = 0x3,		//!< 식별 센서
        INTERCOM = 0x4,	//!< 원격 경비 장치
    }
    public enum ALARMOUT_SUBTYPE
    {
        NONE = 0x0,		//!< 기타 스피커
        SIREN = 0x1,		//!< 사이렌
        LIGHT = 0x2,		//!< 전등
        DOOR = 0x3,		//!< 문 개폐
    }
    public enum ANNOUNCEMENT_QUERY_TYPE
    {
        NONE,	//!< 없음
        DAY,		//!< 일별 (Query에 날짜값을 사용)
        KEYWORD,	//!< 공지사항 Keyword 값
        ID,		//!< Config에 등록된 공지사항 ID
    }
    /// <summary>
    /// Bit flags. One value can report several detected sounds at once, for example SCREAM |
    /// GLASSBREAK = 0x09.
    /// </summary>
    public enum AUDIO_ANALYSIS_EVENT_TYPE
    {
        NONE = 0x00,
        SCREAM = 0x01,
        GUNSHOT = 0x02,
        EXPLOSION = 0x04,
        GLASSBREAK = 0x08,
    }
    public enum AUTOTRACKING_PARAM
    {
        NONE = 0x00, ///!<Invalid
        TARGETLOCKCOORDINATE = 0x01, ///!< 타겟락 좌표
        ENABLE = 0x2, ///!< Enable
        // members the callers name
        AUTO_TRACKING_LOCKON = 0x3,
    };
    /// <summary>
    /// This enum has the same two names as BITRATE_TYPE but different numbers. Here VBR is 1 and
    /// CBR is 2; in BITRATE_TYPE CBR is 0 and VBR is 1. Convert between them by name, never by
    /// casting the number.
    /// </summary>
    public enum BITRATE_CONTROL_TYPE
    {
        NONE = 0x00,
        VBR = 0x1,	//!< Variable bitrate
        CBR = 0x2,	//!< Constant bitrate
    }
    /// <summary>
    /// CBR is 0 here, so a zero-initialised field reads as CBR rather than as "not set".
    /// </summary>
    public enum BITRATE_TYPE
    {
        CBR = 0x0,	//!< Constant bitrate
        VBR = 0x1,	//!< Variable bitrate
    }
    public enum CAMERA_INSTALL_TYPE
    {
        NONE = 0x00,
        WALL = 0x1,	//!< Wall installed camera
        CEILING = 0x2,	//!< Ceiling installed camera
        GROUND = 0x3,	//!< Ground installed camera
    }
    /// <summary>
    /// Bit flags. A profile can carry several modes, for example RECORD | CBR_ONLY = 0x0C.
    /// </summary>
    public enum CAMERA_PROFILE_MODE
    {
        NONE = 0x00,
        DEFAULT = 0x1,
        EMAIL_FTP = 0x2,
        RECORD = 0x4,
        CBR_ONLY = 0x8,   ///!<CBR로만 변경할 수 있다.
    }
    public enum CAMERA_RESOLUTION
    {
        NONE = 0x00,
        QCIF = 0x01,
        CIF = 0x02,
        HALF_D1 = 0x03,
        VGA = 0x04,
        D1 = 0x05,
        SXGA = 0x06,
        UXGA = 0x07,
        QXGA = 0x08,
    }
    /// <summary>
    /// Bit flags, each one a power of two up to CHECK = 0x1000. An action mask is the OR of these
    /// values.
    /// </summary>
    public enum CAMERA_SETTING_ACTION
    {
        NONE = 0x00,
        VIEW = 0x01,	//!< \brief View

        SET = 0x02,	//!< \brief Set
        CONTROL = 0x04,	//!< \brief Control

        ADD = 0x08,	//!< \brief Add		(미구현)
        REMOVE = 0x10,	//!< \brief Remove	(미구현)
        UPDATE = 0x20,	//!< \brief Update	(미구현)	

        INSTALL = 0x40,	//!< \brief Install
        MEMORIZE = 0x80,	//!< \brief Memorize
        RENAME = 0x100,//!< \brief Rename

        TEST = 0x200, //!< \brief Test(미구현)

        MONITOR = 0x400,//!< \brief Monitor
        MONITORDIFF = 0x800,//!< \brief MonitorDiff
        CHECK = 0x1000,//!< \brief Check
    }
    /// <summary>
    /// FISHEYE is 0x200 here, while CAMERA_TYPE.FISHEYE is 0x100. IMMERVISION is likewise 0x100
    /// here and 0x200 in CAMERA_TYPE. Map between the two enums by name, not by number.
    /// </summary>
    public enum CAMERA_SUBTYPE
    {
        NONE = 0x00,			//!< 지원 하지 않는 타입
        BOX = 0x01,				//!< BOX Camera
        DOME = 0x02,			//!< DOME Camera
        PTZ = 0x03,				//!< PTZ Camera
        PT_DRIVER = 0x04,		//!< PT Driver
        TS_CHANNEL = 0x05,		//!< TS Container channel
        IMMERVISION = 0x100,	//!< ImmerVision Camera or DeWarp Camera
        FISHEYE = 0x200,		//!< Fisheye Camera or DeWarp Camera
    }
    /// <summary>
    /// The low bits 0x100 and 0x200 give the lens kind. The bits from 0x00010000 up give the zoom
    /// range and panorama. Both groups can be ORed into one value.
    /// </summary>
    public enum CAMERA_TYPE
    {
        NONE = 0x00,
        FISHEYE = 0x100,		//!< 어안렌즈 카메라
        IMMERVISION = 0x200,	//!< ImmerVision 카메라

        // See:ACTI_IProtocolExtension.h
        RANGE_SHORT = 0x00010000,	//!< Zoom-Out <----> Zoom-In
        RANGE_MIDDLE = 0x00020000,
        RANGE_LONG = 0x00040000,

        PANORAMA = 0x00080000,
    }
    /// <summary>
    /// Stored as ushort, so casting a value above 65535 into this type drops the high bits.
    /// </summary>
    public enum CAMERA_VIEW_MODE : ushort
    {
        UNKNOWN = 0x00,	//!< Invalid

        NORMAL = 0x01,	//!< Normal
        CROPED = 0x02,	//!< Croped

        FISHEYE_OVERVIEW = 0x03,	//!< Normal Overview Mode
        FISHEYE_PANORAMA = 0x04,	//!< Panorama Overview Mode
        FISHEYE_DOUBLE_PANORAMA = 0x05,	//!< Double panorama overview mode
        FISHEYE_QUARDVIEW = 0x06,	//!< Quard view mode
        FISHEYE_SINGLEVIEW = 0x07,	//!< Fisheye singleview mode
        FISHEYE_ONEOVERVIEW_TREERECTANGLE = 0x08,	//!< Fisheye oneoverview threerectangle mode
        FISHEYE_ONEPANORAMA_TWORECTANGLE = 0x09,	//!< Fisheye onepanorama tworectangle mode
        FISHEYE_ONEOVERVIEW_OCTARECTANGLE = 0x0A,	//!< Fisheye oneoverview octarectangle mode
        FISHEYE_360_PANORAMA = 0x0B,	//!< 360 panorama mode
        AUTOPANORAMA,
        BACK_CHUM,
        CEILING_CHUM,
        ONE_CHUM,
        PANORAMA,
        PTZ,
        _nCamera_2PtzView,
        EPTZMODE = 0xf,
    }
    /// <summary>
    /// Bit flags. An import selection is the OR of the sections to apply.
    /// </summary>
    public enum CFG_IMPORT_TYPE
    {
        NONE = 0x0,		//!< 미지정
        HARDWARE = 0x1,		//!< Hardware
        RECORDING = 0x2,		//!< Recording
        EVENT = 0x4,		//!< Event
        BACKUP = 0x8,		//!< Backup
        NETWORK = 0x10,	//!< Network
        SYSTEM = 0x20,		//!< System
    }
    /// <summary>
    /// A 64-bit flag set, stored as ulong. Bits 0x8 and 0x100 through 0x800 are not assigned. When
    /// storing or sending a mask, keep the full 64-bit width; narrowing to int or uint would drop
    /// bits above 0xFFFFFFFF if any are added later.
    /// </summary>
    public enum CHANNEL_PERMISSION : ulong
    {
        /// <summary>
        /// 0 means no permission. Test a permission with (mask &amp; flag) == flag, never with mask
        /// == flag, because a mask usually holds several bits.
        /// </summary>
        NONE = 0x0000000000000000,	//!< 집합로서 사용                          

        LIVE = 0x0000000000000001,	//!< 실시간 영상 조회
        LIVE_COVERT = 0x0000000000000002,	//!< 실시간 영상 암호화 보기
        LIVE_PRIVACY_MASK = 0x0000000000000004,	//!< 사생활 보호

        PLAYBACK = 0x0000000000000010,	//!< 녹화 영상 조회(UI메뉴 적용 X)
        PLAYBACK_COVERT = 0x0000000000000020,	//!< 녹화 영상 암호화 보기
        PLAYBACK_PRIVACY_MASK = 0x0000000000000040,	//!< 사생활 보호

        BACKUP = 0x0000000000000080,	//!< 백업

        LISTEN = 0x0000000000001000,	//!< 청취(VoiceIn)
        TALK = 0x0000000000002000,	//!< 통화(VoiceOut)

        BOOKMARK = 0x0000000000004000,	//!< 북마크
        DEVICE_RECORD = 0x0000000000008000,	//!< 장치 단위 Record

        TRANSCODING = 0x0000000000010000,	//!< 트랜스 코딩

        PTZ_CONTROL = 0x0000000000100000,	//!> PTZ Control
        RELAY_CONTROL = 0x0000000000200000,	//!> 릴레이 Control
        DECORDERWALL_CONTROL = 0x0000000000400000,	//!> 월 제어
    }
    /// <summary>
    /// Plain codes grouped by range. 0x1xxx are servers, 0x2xxx are end devices, and 0x3xxx are
    /// wall and display outputs. New values should stay inside their group's range.
    /// </summary>
    public enum CHANNEL_TYPE : uint
    {
        NONE = 0,     //!< N/A (Use dummy )

        SITE = 0x1,     //!< SITE 구분인자
        GROUP = 0x2,     //!< GROUP 구분인자

        MANAGEMENT_SERVER = 0x1000,  //!< Server 장치군. 채널타입 정보 1000 부터는 장치군만 존재
        MEDIA_GATEWAY = 0x1001,  //!< 실시간 영상정보 관리
        DECODER_SERVER = 0x1002,  //!< Decoder Server
        VM_GATEWAY = 0x1003,  //!< Video Manager Gateway
        TRANSACTION_SERVER = 0x1004,  //!< Transaction 정보 관리
        AC_SERVER = 0x1005,  //!< AC 정보 관리(Non Standalone)
        VA_SERVER = 0x1006,  //!< VA/Forensic Event/Meta 정보 관리(Non Standalone)
        META_SERVER = 0x1007,  //!< Forensic Meta 정보 관리(Non Standalone)
        RECORDER_SERVER = 0x1008,
        HA_SERVER = 0x1009,
        EXTERNAL_COMPONENT_SERVER = 0x100A,  //!< ISayhi Message Server

        CAMERA = 0x2000,  //!< 영상 단말
        SENSOR = 0x2001,  //!< 비디오 센서(안개감지기 등), 오디오 센서(음폭 측정기 등)
        RELAY = 0x2002,  //!< 릴레이
        POS = 0x2003,  //!< POS

        VIDEO_WALL = 0x3000,  //!< VIDEO WALL
        WALL_MONITOR = 0x3001,  //!< 월모니터
        DECODER_MONITOR = 0x3002,  //!< 디코딩이 되는 모니터
        // members the callers name
        ALARM_CHANNEL = 0x3003,
        BASE_UNIT = SITE,
        CHANNELTYPE_ALARM_IN = SENSOR,
        CHANNELTYPE_ALARM_OUT = RELAY,
        CHANNELTYPE_CAMERA = CAMERA,
        CHANNEL_TYPE_ALARMINPUT = SENSOR,
        CHANNEL_TYPE_ALARMOUTPUT = RELAY,
        CHANNEL_TYPE_CAMERA = CAMERA,
        CHANNEL_TYPE_CLIENT = 0x300b,
        CHANNEL_TYPE_DECODER = DECODER_SERVER,
        CHANNEL_TYPE_DECODERSERVER = DECODER_SERVER,
        CHANNEL_TYPE_DECODER_SERVER = DECODER_SERVER,
        CHANNEL_TYPE_DEVICE = RECORDER_SERVER,
        CHANNEL_TYPE_MANAGEMENT_SERVER = MANAGEMENT_SERVER,
        CHANNEL_TYPE_RECORDER = 0x3011,
        CHANNEL_TYPE_ROOT = SITE,
        CHANNEL_TYPE_SITE = SITE,
        CHANNEL_TYPE_VIDEO_WALL = VIDEO_WALL,
        CHANNEL_TYPE_VMG = VM_GATEWAY,
        CHANNEL_TYPE_VMS = VM_GATEWAY,
        CHANNEL_TYPE_WALL = VIDEO_WALL,
        CHANNEL_TYPE_WALLDEVICE = VIDEO_WALL,
        CHANNEL_TYPE_WALL_MONITOR = WALL_MONITOR,
        CHANNEL_VIDEOWALL = VIDEO_WALL,
        CHN_VIDEO_WALL = VIDEO_WALL,
        CH_ALARM_IN = SENSOR,
        CH_ALARM_OUT = RELAY,
        CH_CAM = CAMERA,
        CH_DECODER = DECODER_SERVER,
        CH_MANAGEMENT_SERVER = MANAGEMENT_SERVER,
        CH_MEDIA_GATEWAY = MEDIA_GATEWAY,
        CH_RECORDER = RECORDER_SERVER,
        CH_SITE = SITE,
        CH_VIDEOWALL = VIDEO_WALL,
        CH_VMG = VM_GATEWAY,
        COM = VIDEO_WALL,
        CT_CAMERA = CAMERA,
        CT_CONFIG_RECORDER = RECORDER_SERVER,
        CT_DECODER = DECODER_SERVER,
        CT_SITE = SITE,
        DATACENTER = VM_GATEWAY,
        DECODER = DECODER_SERVER,
        DEVICE_DECODER = 0x302d,
        DEV_VIDEOWALL = VIDEO_WALL,
        DecoderServer = DECODER_SERVER,
        ECHN_UNIT_DECODER = DECODER_SERVER,
        EPOS = 0x3031,
        GENERAL_SERVER = 0x3032,
        HDECODERSERVER = DECODER_SERVER,
        MANAGEMENT_SERVER_CHANNEL = 0x3034,
        MAP_SERVER = 0x3035,
        MEDIA_DEVICE_CHANNEL = 0x3036,
        MEDIA_RECORDER_CHANNEL = 0x3037,
        MEDIA_SERVER = 0x3038,
        MEDIA_SESSION_CHANNEL = 0x3039,
        MODULE_CHANNEL = 0x303a,
        PACKETSERVER = 0x303b,
        RECORD = RECORDER_SERVER,
        RECORDER = RECORDER_SERVER,
        RECORDER_CHANNEL = 0x303e,
        SCHEDULE_NODE = RECORDER_SERVER,
        SITE_CHANNEL = 0x3040,
        STORAGE_SERVER = RECORDER_SERVER,
        STREAMING_DECODER = DECODER_SERVER,
        SVS_VIDEO_WALL = VIDEO_WALL,
        TS = TRANSACTION_SERVER,
        TYPE_MEDIA_GATEWAY = 0x3045,
        TYPE_MULTICAST = 0x3046,
        TYPE_SS = 0x3047,
        UNIFIED_CLIENT = 0x3048,
        USER_DEVICE = DECODER_SERVER,
        USER_VMG = VM_GATEWAY,
        VIDEOWALL = VIDEO_WALL,
        VIDEOWALLSCREEN = VIDEO_WALL,
        VIDEO_MANAGEMENT_GATEWAY = VM_GATEWAY,
        VMG = VM_GATEWAY,
        VMMPORT = 0x304f,
        VUMS_DEVICE = 0x3050,
        WALL = VIDEO_WALL,
        WALL_DEVICE = VIDEO_WALL,
    }
    /// <summary>
    /// Video codecs sit in the low bits (0x01 to 0x800) and audio codecs from 0x10000 up, so one
    /// int can carry both a video flag and an audio flag. AAC = 0x20000000 is the highest bit in
    /// use below the sign bit of int.
    /// </summary>
    public enum CODEC_TYPE : int
    {
        NONE = 0x00,		//!< 미지정
        JPEG = 0x01,		//!< JPEG
        MJPEG = 0x02,		//!< Motion JPEG
        MPEG = 0x04,		//!< MPEG
        MPEG_ASP = 0x08,		//!< MPEG ASP
        MPEG_PENTA = 0x10,		//!< MPEG PENTA
        MPEG_SOLO = 0x20,		//!< MPEG SOLO
        H264 = 0x40,		//!< H.264
        JP2K = 0x80,		//!< JPEG 2000
        H265 = 0x100,		//!< H.265
        VP8 = 0x400,		//!< VP8
        RAW_BGRA = 0x800,		//!< RAW data - BGRA
        PCM = 0x10000,		//!< PCM
        IMA_ADPCM = 0x20000,		//!< IMA ADPCM (Applied to MPEG+4 and H.26X)
        G711_PENTA = 0x40000,		//!< G.711 Audio (Applied to MPEG+4 and H.26X)
        G711_IPCAM = 0x80000,		//!< G.711 Audio (Applied to MP1, H.264, H.265)
        G723_SOLO = 0x100000,		//!< G.723 Audio (Applied to MP1)
        G726_4XXX = 0x200000,		//!<  G.726-32 (Applied to MP1, H.264, H.265)
        G726_504X = 0x400000,		//!<  Quavilor 4-bit ADPCM Audio (Applied to MP1, H.264)
        G723_SVR = 0x800000,		//!< Quavilor Proprietary G.723 Audio
        PCM_WESP = 0x1000000,		//!< Quavilor Proprietary PCM Audio(40:64, 8K Sampling)
        G726_SNR = 0x2000000,		//!< Quavilor Proprietary G.726 Audio(24k, 40:64, 8K Sampling)
        DVI4_HISILICON = 0x4000000, //!< DVI4_HISILICON
        G711U_HISILICON = 0x8000000, //!< G711U
        G726_VER = 0x10000000,	    //!< VER G.726
        AAC = 0x20000000, //!< AAC
        // members the callers name
        ADPCM = 0x40000000,
        AUDIO_FREE_SCAPE = 0x40000001,
        AUDIO_G711_ALAW = 0x40000002,
        AUDIO_G711_ULAW = 0x40000003,
        AUDIO_G726_32K = 0x40000004,
        AUDIO_IMA_ADPCM = 0x40000005,
        AUDIO_WAZAAR = 0x40000006,
        AUDIO_WM9 = 0x40000007,
        AUDIO_XIPH_SPEEX = 0x40000008,
        AUDIO_XIPH_VORBIS = 0x40000009,
        AV1 = 0x4000000a,
        AV1V2 = 0x4000000b,
        CODEC_TYPE_ADPCM_16 = 0x4000000c,
        CODEC_TYPE_ADPCM_4 = 0x4000000d,
        CODEC_TYPE_DVI4 = 0x4000000e,
        CODEC_TYPE_G711A = 0x4000000f,
        CODEC_TYPE_G711A_8kHz = 0x40000010,
        CODEC_TYPE_G711U = 0x40000011,
        CODEC_TYPE_G7231 = 0x40000012,
        CODEC_TYPE_G7231_6_3 = 0x40000013,
        CODEC_TYPE_G726_16 = 0x40000014,
        CODEC_TYPE_G726_24 = 0x40000015,
        CODEC_TYPE_G726_32 = 0x40000016,
        CODEC_TYPE_G726_40 = 0x40000017,
        CODEC_TYPE_H264 = 0x40000018,
        CODEC_TYPE_H264_DC = 0x40000019,
        CODEC_TYPE_H264_RM = 0x4000001a,
        CODEC_TYPE_H264_SM = 0x4000001b,
        CODEC_TYPE_H264_VM = 0x4000001c,
        CODEC_TYPE_H265 = 0x4000001d,
        CODEC_TYPE_MJPEG = 0x4000001e,
        CODEC_TYPE_MPEG4 = 0x4000001f,
        CODEC_TYPE_NONE = 0x40000020,
        CODEC_TYPE_PCM_16KHZ = 0x40000021,
        Codec_H264 = 0x40000022,
        Codec_H265 = 0x40000023,
        Codec_Intel_JPEG = 0x40000024,
        Codec_Jpeg = 0x40000025,
        Codec_Jpeg2000 = 0x40000026,
        Codec_Mpeg4 = 0x40000027,
        Codec_Mpeg4_ASP = 0x40000028,
        Codec_Mpeg4_HD = 0x40000029,
        Codec_Mpeg4_NVR = 0x4000002a,
        Codec_Vp8 = 0x4000002b,
        G711 = 0x4000002c,
        G723 = 0x4000002d,
        G726 = 0x4000002e,
        G726_16K = 0x4000002f,
        H264V2 = 0x40000030,
        H265V2 = 0x40000031,
        MJPG = 0x40000032,
        MPEG2 = 0x40000033,
        MPEG4 = 0x40000034,
        MPEG4_10 = 0x40000035,
        MULAW = 0x40000036,
        PCMU_G711 = 0x40000037,
        QUAL = 0x40000038,
        RAONVIDEO = 0x40000039,
        VIDEO_JPEG = 0x4000003a,
        VIDEO_JPEG2000 = 0x4000003b,
        XNPE_CODEC_TYPE_H264 = 0x4000003c,
    }
    /// <summary>
    /// No explicit values are given, so the members are numbered 0, 1, 2… in declaration order.
    /// Adding or reordering members changes every later number.
    /// </summary>
    public enum COMMONVIEW_BUTTON_TYPE
    {
        MULTIMONITORONOFF,                         // 멀티모니터 사용 시, SubLive, 혹은 Playback 모니터 On/Off
        SCREENSAVE,                                // Image파일 저장 화면 캡쳐 기능
        SCREENPRINT,                               // 프린트 기능
        REC,                                       // 온라인 카메라 수동 녹화
        DVRREC,                                    // 녹화서버 수동 녹화 기능
        SPEAKER,                                   // 스피커 음소거
        VOLUME,                                    // 스피커 볼륨 조절
        MIKE,                                      // 카메라 마이크 켜기/끄기
        ALARM,                                     // 비디오 알림(Event 상태이벤트) 알림
        REDUCTION,                                 // 미사용
        EXPANSION,                                 // 미사용
        BASICVALUE,                                // PTZ 속도 조절 설정
        FULLSCREEN,                                // FullScreen 사용 가능
        FOURTHREE,                                 // 4:3 비율 조정 기능
        SIXTEENNINE,                               // 16:9 비율 조정 기능
        SEQUENCE,                                  // 스퀀스 기능
        OSDONOFF,                                  // 해당 카메라 또는 Viewer에서 사용가능한 OSD에 대한 설정
        BRIGHT,                                    // 밝기 조정
        DEFINITION,                                // 해상도 조정
        DELETEIMAGEVIEW,                           // ImageView 지우기
    }
    /// <summary>
    /// OR is 0, so a default-initialised value means OR.
    /// </summary>
    public enum COMPOSITE_EVENT_TYPE
    {
        OR = 0X00,				//!< OR
        AND = 0x01,				//!< AND
        SEQUENCE = 0x02,				//!< Sequence
    }
    /// <summary>
    /// Bit flags. ALL = 0xffff covers every defined bit (0x1 to 0x40) plus bits not yet assigned.
    /// </summary>
    public enum CONFIG_TYPE
    {
        NONE = 0x0,			//!< NONE
        DEVICE = 0x1,			//!< Device
        LAYOUT = 0x2,			//!< Layout
        EVENT = 0x4,			//!< Event
        USER = 0x8,			//!< User(ACM, OFS)
        BACKUP = 0x10,			//!< Backup
        VIEWER = 0x20,			//!< Viewer
        SYSTEM = 0x40,			//!< 시스템
        ALL = 0xffff,			//!< 전체(PushConfig 에서만 적용)
    }
    /// <summary>
    /// ALL = 0xFFFF is a mask covering every flag, so test it with &amp; rather than comparing it
    /// to single values.
    /// </summary>
    public enum CONFIRM_KEYWORD
    {
        NONE = 0x0,
        ALL = 0xFFFF,
        NORMAL = 0x0001,
        ABNORMAL = 0x0002,
        ETC = 0x0004
    }
    /// <summary>
    /// Bit flags for filtering by status. ALL = 0xFFFF selects every status bit.
    /// </summary>
    public enum CONFIRM_STATUS : int
    {
        NONE = 0x0,
        ALL = 0xFFFF,
        LOG = 0x0001,
        NEW = 0x0002,
        TRANSFER = 0x0004,
        RESOLVED = 0x0008,
        CONFIRMED = 0x0010,
        CLOSE = 0x0020,
        // members the callers name
        ALARM_STATUS_CONFIRMED = 0x10000,
        ALARM_STATUS_NEW = 0x10001,
        CONFIRM = 0x10002,
        CONFIRM_STATUS_FAIL = 0x10003,
        CONFIRM_STATUS_NONE = 0x10004,
        CONFIRM_STATUS_NOT_CHECK = 0x10005,
        FORWARDING = 0x10006,
        M_CONF = 0x10007,
        _COMPLETED_ = 0x10008,
    }
    public enum CONFIRM_TIME_TYPE
    {
        NONE = 0x0,
        OCCUR = 0x0001,        // 이벤트 발생
        OCCUR_DEVICE = 0x0002, // 디바이스 동작 시간
        CONFIRM = 0x0004,       // confirm되는 시간
        // members the callers name
        AddedTime = 0x8,
        CT_TIMESTRING = 0x10,
        M_RESULT = 0x20,
    }


    /// <summary>
    /// DDNS = 0x10 is separate from the concrete DDNS providers, 0x03 to 0x05.
    /// </summary>
    public enum CONNECT_TYPE
    {
        NONE = 0x00,
        IP = 0x01,
        URL = 0x02,

        QUAVILOR_DDNS = 0x03,   ///< Quavilor DDNS 사용
        DALBEREX_DDNS = 0x04,   ///< dalbeRex DDNS 사용
        S1_DDNS = 0x05,   ///< S1 DDNS 사용

        DDNS = 0x10,   ///< 템프값, DDNS 를 위한...
        // members the callers name
        SAMSUNG_DDNS = QUAVILOR_DDNS,
    }
    /// <summary>
    /// Only NONE has an explicit value. Every later command is numbered by position (1, 2, 3…), so
    /// inserting, removing or reordering a member shifts the codes of all later commands that
    /// clients and servers exchange. Add new commands only at the end.
    /// </summary>
    public enum CONTROLLER_COMMAND
    {
        NONE = 0x00,
        CONTROLLER_CHANGE_ENABLE,
        CONTROLLER_RECONNECT,
        CONTROLLER_CHANGE_MODE,

        GET_CONNECT_STATUS,
        SET_CONNECT_STATUS,

        CONTROL_SELECT_TILE,
        CONTROL_SELECT_SCREEN,
        CONTROL_SELECT_LAYOUT,
        CONTROL_SELECT_PATTERN,
        CONTROL_MEDIA_OPEN,
        CONTROL_FULL_SCREEN,
        CONTROL_RESET_EVENT,

        CONTROL_MOUSE_CURSOR,
        CONTROL_MOUSE_LBUTTON,
        CONTROL_MOUSE_RBUTTON,
        PTZ_MOVE_SYNC,
        PTZ_MOVE_PRESET,
        PTZ_MOVE_AXIS,
        PTZ_MOVE_3AXIS,
        PTZ_MOVE_ZOOM,
        PTZ_MOVE_FOCUS_NEAR,
        PTZ_MOVE_FOCUS_FAR,
        PTZ_STOP,

        CONTROL_ADD_BOOKMARK,
        CONTROL_CHANGE_LIVE_PLAYBACK,
        CONTROL_SAVE_CAPTURE,
        CONTROL_PLAY_PAUSE,
        CONTROL_DAY_BEFORE,
        CONTROL_DAY_AFTER,
        CONTROL_SHUTTLE,
        CONTROL_JOG,
        CONTROL_SEEK_TIME,
        SET_3AXIS,
        RELEASE_3AXIS,
        PTZ_MOVE_SCAN,
        PTZ_MOVE_PATTERN,
        PTZ_MOVE_IRIS_OPEN,
        PTZ_MOVE_IRIS_CLOSE,
        CONTROL_LOCAL_RECORDING,
        CONTROL_FAVOIRTE,
        CONTROLLER_CHANGE_TARGETMODE,

        PTZ_ZOOM_WIDE,
        PTZ_ZOOM_TELE,
        PTZ_ZOOM_STOP,

        CONTROL_PLAYBACK_STOP,
        LIVE_PLAYBACK_TOGGLE,
        NEXT_DAY,
        PAUSE_STEP_CONTROL,
        PLAY_BACKWARD,
        PLAY_FORWARD,
        PREV_DAY,
        TIME_CHANGE,
    }
    public enum CONTROLLER_MODE
    {
        NONE = 0x00,
        PTZ = 0x01,
        CONTROL = 0x02,
        MOUSE = 0x03,
    }
    public enum CONTROLLER_MODEL
    {
        NONE = 0x00,
        SPC_2000 = 0x01,
        T8310 = 0x02,
        SPC_7000 = 0x03,
    }
    public enum CONTROLLER_SUBCOMMAND
    {
        NONE = 0x00,
        UP = 0x01,
        DOWN = 0x02,
        LEFT = 0x03,
        RIGHT = 0x04,
    }
    public enum CONTROLLER_TARGET_MODE
    {
        NONE = 0x00,
        CONSOLE = 0x01,
        VM = 0x02
    }
    /// <summary>
    /// A plain value struct, so copies are independent. A default instance has nUID equal to
    /// Guid.Empty and bPlayBack false.
    /// </summary>
    public struct CloseInfo
    {
        public uint xsreenid;     // 스크린 리스트의 인덱스
        public int order;         // 버튼의 1번째 버튼, 2번째 버튼
        public int LastPtX;       // 닫기 전의 X값
        public int LastPtY;       // 닫기 전의 Y값
        public int LocationIndex; // 닫기 전의 인덱스
        public int Width;         // 닫기 전의 X크기
        public int Height;        // 닫기 전의 Y크기
        public Guid nUID;         // uid 
        public bool bPlayBack;    // 재생 여부
    }
    public enum DATA_TYPE
    {
        NONE = 0x00,
        COMPONENT = 0x01,
        CHANNEL = 0x02,
        ENTITY = 0x03,
        CONFIGURATION = 0x04,
        COMMAND = 0x05,
        ROLE = 0x06,
        // members the callers name
        CONFIG = CONFIGURATION,
        CONFIG_TYPE = CONFIGURATION,
        DATA_TYPE_COMPONENT = COMPONENT,
        DATA_TYPE_CONFIG = CONFIGURATION,
        DEVICE_CHANNEL = CHANNEL,
        DEVICE_COMPONENT = COMPONENT,
        DEVICE_TYPE = COMPONENT,
        UNIT_TYPE = CHANNEL,
    }
    public enum DATE_FORMAT_TYPE
    {
        NONE = 0x00,
        YYYYMMDD = 0x01,
        MMDDYYYY = 0x02,
        DDMMYY = 0x03,
        eDF_YMMDD = 0x04,
        CYYMMDD = 5,
        DATE_FORMAT_DMY = 6,
        DATE_FORMAT_MDY = 7,
        DATE_FORMAT_TYPE_YYYYMMDD = 8,
        DATE_FORMAT_YMD = 9,
        DDMMYYYY = 10,
    }
    public enum DAY_WEEK_TYPE
    {
        NONE = 0x00,		//!< 미정
        SUN = 0x01,		//!< 일요일
        MON = 0x02,		//!< 월요일
        TUE = 0x03,		//!< 화요일
        WED = 0x04,		//!< 수요일
        THU = 0x05,		//!< 목요일
        FRI = 0x06,		//!< 금요일
        SAT = 0x07,		//!< 토요일
    }
    /// <summary>
    /// NONE is 2 here, not 0, so a default-initialised DECODER_TYPE means SW_DECODER.
    /// </summary>
    public enum DECODER_TYPE
    {
        SW_DECODER = 0x00,
        HW_DECODER = 0x01,
        NONE = 0x02,
        IP_DECODER = 0x03,
        SPD_1600RP = 0x04,
        // members the callers name
        AD = 0x5,
        CASTOR = 0x6,
        DECODER_4K = 0x7,
        DECODER_BYTE_TYPE = 0x8,
        DECODER_SNODE = 0x9,
        DECODER_SNODE_PLUS = 0xa,
        DECODER_TYPE_ANALOG = 0xb,
        DECODER_TYPE_DECODERKIT = 0xc,
        DECODER_TYPE_DIGITAL = 0xd,
        DECODER_TYPE_GENE_INTEL = 0xe,
        DECODER_TYPE_HDMIENCODER = 0xf,
        DECODER_TYPE_HDMIONLY = 0x10,
        DECODER_TYPE_MGW = 0x11,
        DECODER_TYPE_MIP = 0x12,
        DECODER_TYPE_MIP_ZALNORO = 0x13,
        DECODER_TYPE_NONE = 0x14,
        DECODER_TYPE_PC_INTEL = 0x15,
        DECODER_TYPE_SPD = 0x16,
        DEVICE_TYPE_NVR = 0x17,
        HD = 0x18,
        INVALID_DECODER = 0x19,
        LIVEBOX = 0x1a,
        NONE_DECODER_TYPE = 0x1b,
        ODD = 0x1c,
        RS232_ADDSVR = 0x1d,
        RS232_PIDS = 0x1e,
        SVM = 0x1f,
        TYPE_NYX1_4_S = 0x20,
        TYPE_NYX1_9_S = 0x21,
        TYPE_NYX_EXTERNAL = 0x22,
        TYPE_NYX_K = 0x23,
        TYPE_NYX_L = 0x24,
        VIDEOMATRIX = 0x25,
        VIDEOWALL = 0x26,
    }
    public enum DECODER_UNIT_CAP
    {
        CAP_UNIT_NONE = 0x00,
        CAP_UPGRADE = 0x01,	//!< 업그레이드 가능
        CAP_UNIT_GET_LAYOUT_INFO = 0x02,	//!< 유닛의 레이아웃을 가져올 수 있는 지 (설정된 네트워크 정보를 채워 줌)
        CAP_UNIT_IDENTIFY = 0x04,	//!< Identify (LED가 켜지거나 OSD가 표시됨)
        CAP_UNIT_SHOW_CAMERA_OSD = 0x08,	//!< 장치 모니터링이 아닌 Video Source OSD를 표시
        CAP_UNIT_SHOW_MEDIA_OSD = 0x10,	//!< 장치 모니터링에서 미디어 OSD를 표시

        CAP_UNIT_DECODER_LISTEN = 0x20, //!< 장치의 Listen 동작을 수행할지
    }
    /// <summary>
    /// Implicit numbering: OFF = 0, AUTO = 1, MANUAL = 2.
    /// </summary>
    public enum DEFOG_MODE
    {
        OFF = 0,
        AUTO,
        MANUAL,
        DEFOG_MODE_AUTO = AUTO,
        DEFOG_MODE_MANUAL = MANUAL,
        DEFOG_MODE_OFF = OFF,
        DEFOG_AUTO = 3,
        DEFOG_MANUAL = 4,
        DEFOG_NORMAL = 8,
    }

    /// <summary>
    /// These are fixed lengths and counts used for buffers and limits. Several members share the
    /// same value, for example ID and PWD are both 32.
    /// </summary>
    public enum DEF_LEN
    {
        ID = 32,
        PWD = 32,
        NAME = 64,
        DESCRIPTION = 128,
        MAC_ADDR = 18,
        IP_ADDR = 16,
        URL = 128,
        OID = 20,	//!<NMS 장치의 OID 크기
        VENDOR = 64,
        MODEL_NAME = 64,
        VERSION = 64,
        FILE_PATH = 255,
        EMAIL_SUBJECT = 128,
        EMAIL_ADDRESS = 64,
        EMAIL_SENDER_ID = 32,
        PHONE_NUMBER = 32,
        META_RECT = 50,		    //!< 메타데이터 Rect 타입 최대 개수
        META_RECT_POINT = 4,		//!< 메타데이터 Rect 타입의 Point 개수
        META_POLYGON = 50,		//!< 메타데이터 Polygon 타입 최대 개수
        META_POLYGON_POINT = 16,	//!< 메타데이터 Polygon 타입의 Point 개수

        /// <summary>
        /// 1024 * 1024 * 1024 = 1,073,741,824. This is a constant expression that still fits in
        /// int, whose maximum is 2,147,483,647. Doubling it would overflow and fail to compile.
        /// </summary>
        VAM_XML_BUFFER = 1024 * 1024 * 1024, //메타 추가정보 리스트 xml로 버퍼 값을 줌  
        SVM_MAX_MONITOR = 4,  //!< SVM에서 모니터(창) 최대 개수
        SVM_MAX_TILE = 64, //!< SVM에서 TILE 최대 개수
        SVM_MAX_WALL_MONITOR = 128, //!< SVM에서 월모니터 화면 의 최대 개수

        VMG_MAX_CAM = 64, //!< VMG에서 하나의 VM이 사용할 수 있는 최대 카메라 개수

        VMG_MAX_WALL_PATTERN = 1024, //!< VMG의 최대 월패턴 개수

        SVM_MAX_DEVICE = 256,
    }
    /// <summary>
    /// A single-member enum used as a named constant.
    /// </summary>
    public enum DEF_TEX_MIP
    {
        LV = 1, // Mip level
    }
    public enum DEVICE_PROTOCOL_TYPE
    {
        NONE = 0x00,
        SUNAPI = 0x01,
        SVNP = 0x02,
    }
    public enum DEVICE_STATUS
    {
        UNKNOWN = 0x00,
        DEVICE_WAIT = 0x01,			//!< Device의 로그인 준비단계
        DEVICE_LOGIN = 0x02,			//!< Device 의 로그인
        SERVICE_START = 0x03,			//!< Device의 서비스 시작단계
    }
    public enum DEVICE_TYPE
    {
        NONE = 0x00,			//!< N/A
        DVR = 0x01,			//!< DVR
        IPCAM = 0x02,			//!< IP-Cam
        NVR = 0x03,			//!< NVR
        ENCODER = 0x04,			//!< Encoder
        MEDIASERVER = 0x05,			//!< MediaServer
        ADAM = 0x06,			//!< ADAM
        TS_CONTAINER = 0x07,			//!< TS Container
        MOXA = 0x08,			//!< MOXA
        PANORAMA = 0x09,			//!< 파노라마 (SVM TILE 전용)
    }
    /// <summary>
    /// Here NONE = 1 means the normal view, while UNKNOWN = 0 is the unset value. Numbers differ
    /// from CAMERA_VIEW_MODE, which starts the fisheye modes at 0x03.
    /// </summary>
    public enum DEWARP_VIEWMODE_TYPE : uint
    {
        UNKNOWN = 0x00,			//!< N/A
        NONE = 0x01,			//!< Normal
        OVERVIEW = 0x02,			//!< Fisheye Normal Overview
        PANORAMA = 0x03,			//!< Fisheye Panorama Overview
        DOUBLE_PANORAMA = 0x04,			//!< Fisheye Double Panorama Overview
        QUARDVIEW = 0x05,			//!< Fisheye Quard View
        SINGLEVIEW = 0x06,			//!< Fisheye Single View
        ONEOVERVIEW_TREERECTANGLE = 0x07,			//!< Fisheye oneoverview threerectangle
        ONEPANORAMA_TWORECTANGLE = 0x08,			//!< Fisheye onepanorama tworectangle
        ONEOVERVIEW_OCTARECTANGLE = 0x09,			//!< Fisheye oneoverview octarectangle
        CROPVIEW = 0x0A,			//!< Crop Normal View
        ONEOVERVIEW_FOURRECTANGLE = 0x0B,		//!< ImmerVision oneoverview fourrectangle
        BOOWONQUAD,
        CYNELOR5,
        DP,
        QUAD,
        SP,
        SP_2R,
        SP_3R,
        SR,
        _360,
        CORRIDOR,
        DEWARP_VIEWMODE_2PANEL,
        DEWARP_VIEWMODE_DOUBLE_PANORAMA,
        DEWARP_VIEWMODE_ORIGINAL,
        DEWARP_VIEWMODE_PANNEL,
        DEWARP_VIEWMODE_PANORAMA,
        DEWARP_VIEWMODE_QUAD,
        DEWARP_VIEWMODE_WALL,
        DEWARP_VIEWMODE_WALL_2P,
        DEWARP_VIEWMODE_WALL_8P,
        DOUBLE_PANORAMA1,
        DOUBLE_PANORAMA2,
        IDV2_DUAL_180,
        QUAD_HORIZONTAL,
        VM_360,
        VM_360_3R,
        VM_360_4R,
        VM_360_8R,
        VM_DOUBLE_PANORAMA,
        VM_PANORAMA,
        VM_QUAD,
        VM_SP_2R,
        VM_SR,
        DWMODE_VIEW_NONE = 0x1b,
        DWMODE_VIEW_PERI = 0x1c,
        DWMODE_VIEW_QUAD = 0x1d,
    }
    public enum DE_BLOCKING
    {
        OFF = 0x00,
        ON = 0x01,
    }
    public enum DISK_TYPE
    {
        NONE = 0x00,	//!< N/A
        HDD = 0x01,	//!< HDD (DAS)
        SD_CARD = 0x02,	//!< SD-Card (Embedded)
        NAS = 0x03,	//!< NAS (Storage)
    }
    /// <summary>
    /// Bit flags for which OSD items to show. ALL = 0xffff turns on every current and future bit.
    /// </summary>
    public enum DISPLAY_OSD_TYPE
    {
        NONE = 0x00,
        DATE_TIME = 0x01,
        ICON = 0x02,
        CAMERA_NAME = 0x04,
        EVENT = 0x08,
        IP_ADDR = 0x10,
        IPS = 0x20,
        META_DATA = 0x40,
        ALL = 0xffff,
        RECORD = 0x80,
        CAMERA_NAME_EXT = 0x100,
        eOSD_ALL = ALL,
        CAM_NAME = CAMERA_NAME,
        IP_ADDRESS = IP_ADDR,
        DISPLAY_OSD_CAMERA_NAME = 0x10001,
        DISPLAY_OSD_DATE = 0x10002,
        DISPLAY_OSD_ICON = 0x10003,
        DISPLAY_OSD_MULTI = 0x10004,
        DISPLAY_OSD_TITLE = 0x10005,
        DOT_BMP = 0x10006,
        OSD_ALERT = 0x10007,
        OSD_BATTERY = 0x10008,
        OSD_CAMERA = 0x10009,
        OSD_SIGNAL = 0x1000a,
        OSD_TIME = 0x1000b,
        SHOW_FRAME_RATE = 0x1000d,
    }
    /// <summary>
    /// Implicit numbering from 0 in declaration order. ALL = 7.
    /// </summary>
    public enum DisplayOption
    {
        NONE,
        CamName,
        DateTime,
        CamDateTimeName,
        Description,
        CamDescription,
        DateTimeDescription,
        ALL
    }
    /// <summary>
    /// A 64-bit capability mask, stored as ulong. Values from BOOKMARK = 0x100000000 upward do not
    /// fit in int or uint, so a capability field must stay 64-bit end to end.
    /// </summary>
    public enum ENTITY_CAPABILITY : ulong
    {
        NONE = 0x0000000000000000,

        DEACTIVATE = 0x0000000000000001,	//!< 비활성화 기능 제공
        VIDEO_OFF = 0x0000000000000002,	//!< 영상화면 끄기 기능 제공

        LIVE = 0x0000000000000004,	//!< Live 기능 제공
        PLAYBACK = 0x0000000000000008,	//!< Playback 기능 제공
        BACKUP = 0x0000000000000010,	//!< Backup 기능 제공
        LISTEN = 0x0000000000000020,	//!< Listen(Audio In) 기능 제공
        TALK = 0x0000000000000040,	//!< Talk(Audio OUT) 기능 제공
        PTZ_CONTROL = 0x0000000000000080,	//!< PTZ 제어 기능 제공

        PLAYBACK_ASYNC = 0x0000000000000100,	//!< 재생시 장치간 자유로운 재생 제공
        MULTI_CH_TIMELINE = 0x0000000000000200,	//!< 재생시 다채널 타임라인 제공
        SEARCH_MOTION = 0x0000000000000400,	//!< Motion 영역 기능 제공(일단 이벤트에서 사용)
        SEARCH_THUMBNAIL = 0x0000000000000800,	//!< 썸네일 검색
        SEARCH_OVERLAP_TRACK = 0x0000000000001000,	//!< 트랙킹 기능 제공
        SEARCH_FORENSIC = 0x0000000000002000,	//!< Forensic 검색
        SEARCH_VIDEO_SUMMARY = 0x0000000000004000,	//!< Video Summary 기능
        SEARCH_POS = 0x0000000000008000,	//!< POS 검색
        SEARCH_EPOS = 0x0000000000010000,	//!< E-POS 검색
        SEARCH_HEATMAP_GRID = 0x0000000000020000, //!< Heatmap Grid 검색

        BACKUP_MULTI = 0x0000000000040000,	//!< 백업 다중 지원

        MANUAL_RECORD = 0x0000000000080000,	//!< 수동녹화 기능 제공

        GET_VIDEO_INFO = 0x0000000000100000,	//!< mParameter 취득을 위해 mVideoData의 원본 사이즈 크기를 요청하기 위한 Capability
        GET_VIDEO_INFO_EX = 0x0000000000200000,
        GET_VIDEO_INFO_EX2 = 0x0000000000400000,
        VIDEO_COVERT_LIVE = 0x0000000000800000,	//!< 비디오 실시간 암호화
        VIDEO_COVERT_PLAYBACK = 0x0000000001000000,	//!< 비디오 재생 암호화

        VIDEO_MULTI_PROFILE = 0x0000000002000000,	//!< 비디오 프로파일 정보 통해 카메라 프로파일 조정
        VIDEO_TRANSCODE_PROFILE = 0x0000000004000000,	//!< 비디오 프로파일 정보 통해 트랜스코딩 프로파일 조정

        VIDEO_EXACT_TIMESTAMP = 0x0000000008000000,	//!< 비디오의 정밀 시간 필드 제공

        VIDEO_ANALYTIC = 0x0000000010000000,	//!< 영상보안솔루션
        AUDIO_ANALYTIC = 0x0000000020000000,	//!< 오디오보안솔루션

        AUDIO_REQUEST = 0x0000000040000000,	//!< Request 방식의 청취 기능 제공
        TALK_BROADCAST = 0x0000000080000000,	//!< Broadcast 방식의 통화 기능 제공

        BOOKMARK = 0x0000000100000000,	//!< 북마크 기능 제공
        FISHEYE = 0x0000000200000000,	//!< 어안렌즈 카메라의 DeWarp 지원
        ATC = 0x0000000400000000,	//!< Audio Talk Control 지원
        DEFOG = 0x0000000800000000,	//!< 안개제거 기능 제공
        DEFOCUSED = 0x0000001000000000,	//!< 초점흐림현상 이벤트 제공
        ALARM_RESET = 0x0000002000000000,  //!< 알람 리셋 제공

        RELAY_CONTROL = 0x0000004000000000,	//!< 릴레이_ON/OFF 기능 제공
        EXTERNAL_AUX_CONTROL = 0x0000008000000000,	//!< 외부 AUX 장치를 PTZ 를 이용해 제어 (예: 서치라이트, 워셔)

        DAY_NIGHT_MODE = 0x0000010000000000,	//!< 주간/야간 모드(카메라 내부 동작) 제공
        IMAGE_ENHANCEMENT = 0x0000020000000000,	//!< 영상 효과 제공
        IMAGE_CAMERA = 0x0000040000000000,	//!< 카메라 이미지(역광보정, 하이라이트 보정, 배광보정, 화이트 밸런스 등) 제공
        AUTOTRACKING = 0x0000080000000000,	//!< 자동추적
        IMAGE_FOCUS = 0x0000100000000000,	//!< Auto/Manual/One Push 포커 기능 제공

        DIGITAL_PTZ = 0x0000200000000000,	//!< 카메라의 Digital PTZ 지원
        MOTION_ROI = 0x0000400000000000,	//!< Motion Region 제공 (이벤트 영역만)
        DIGITAL_PTZ_PROFILE = 0x0000800000000000,	//!< Digital PTZ Profile 제공

        SW_UPDATE = 0x0001000000000000,	//!< SW_UPDATE 기능 제공

        CFG_EXPORT = 0x0002000000000000,	//!< Configuration Export 기능 제공
        CFG_IMPORT = 0x0004000000000000,	//!< Configuration Import 기능 제공
        CFG_IMPORT_EXCLUDE_NETWORK = 0x0008000000000000,	//!< Configuration Import 시에 Network 정보를 제외하고 가져 오는 기능 제공

        SETUP_URL_TYPE_KEY = 0x0010000000000000,
        POWER_RESTART = 0x0020000000000000,	//!< Power Restart 기능 제공

        GET_ALL_VIDEO_PROFILE = 0x0040000000000000,	//!< 시간 타입별 Video profile을 요청할 수 있는 기능 제공

        PLAYBACK_AUTHORITY = 0x0080000000000000,	//!< playback 권한 메뉴를 제어할지 여부

        MULTI_PASSWORD = 0x0100000000000000,	//!< solvivik 사용시 비밀번호 추가시키기 여부
        COVERT = VIDEO_COVERT_LIVE,
        COVERT_CAMERA = VIDEO_COVERT_LIVE,
        ECAP_COVERT = VIDEO_COVERT_LIVE,
        COVERT_PLAYBACK = VIDEO_COVERT_PLAYBACK,
        ECAP_COVERT_PLAYBACK = VIDEO_COVERT_PLAYBACK,
        NOVIDEO = VIDEO_OFF,
        VIDEO_SHUT = VIDEO_OFF,
        AUDIO = LISTEN,
        ECAP_AUDIO_STREAM = LISTEN,
        INTERCOM = TALK,
        CAPA_INTERCOM = TALK,
        RECORDING_SEARCH = PLAYBACK,
        ECAP_VIDEO_STREAM = LIVE,
        RECV_AV = LIVE | LISTEN,
        MEDIAOUT = 0x0200000000000000,
        ECAP_DELETED = 0x0400000000000000,
        ECAP_USER_CAP_SHOW_COVERT = 0x0800000000000000,
        ECAP_USER_CAP_SHOW_COVERT_PB = 0x1000000000000000,
        CAP_SUB_STREAM = VIDEO_MULTI_PROFILE,
        CAP_DISCONTINUOUS = 1152921504606846977,
        CAP_LIVE_VIDEO = LIVE,
        // 043's names (its DEVICE_CAP_V2 / DEVICE_CAPABILITIES_V2) for the same capabilities
        CAN_UPDATE_USER_BOOKMARK = BOOKMARK,
        HAS_AUDIOIN = LISTEN,
        HAS_AUDIOPLAY = AUDIO_REQUEST,
        HAS_FORENSIC_SEARCH = SEARCH_FORENSIC,
        HAS_HEATMAP_SEARCH = SEARCH_HEATMAP_GRID,
        HAS_INTERCOM_RECORD = TALK,
        HAS_MOVING_OBJECT_INDEXING = SEARCH_VIDEO_SUMMARY,
        HAS_VIDEO_DEHAZE = DEFOG,
        HAS_VIDEO_PROFILE_MANAGE = VIDEO_MULTI_PROFILE,
        HAS_VIDEO_PROFILE_PLAY = GET_ALL_VIDEO_PROFILE,
        SUPPORT_ALARMPANEL = ALARM_RESET,
        SUPPORT_RECORD = MANUAL_RECORD,
        SINGLE_CHANNEL_Vm = 0x2000000000000000,
        PROFILE_MULTIVIEW_SUPPORT = 0x4000000000000000,
        PROFILE_DIGITAL_PTZ_SUPPORT = DIGITAL_PTZ_PROFILE,
        IS_ALARM = 0x8000000000000000,	// a camera that is an alarm input (VMM leaves it out of camera lists)
    }
    /// <summary>
    /// NONE and DISCONNECT share the value 0, so converting 0 to a name may return either one.
    /// CONNECT and the other bits are flags, so "connected and recording" is 0x5.
    /// </summary>
    public enum ENTITY_STATUS : ulong
    {
        NONE = 0x0000000000000000,
        DISCONNECT = 0x0000000000000000,		//!< 연결 안됨
        CONNECT = 0x0000000000000001,		//!< 연결 됨
        VIDEOLOSS = 0x0000000000000002,		//!< 영상신호 끊김
        RECORD = 0x0000000000000004,		//!< 녹화 중
        RELAY_ON = 0x0000000000000008,		//!< 릴레이 On 상태
        CONNECTION_CONNECTED = CONNECT,
        CONNECTION_DISCONNECTED = DISCONNECT,
        RELAY_STATUS_OP_ON = RELAY_ON,
        CHANNEL_STATUS_CONNECTED = CONNECT,
        RELAY_STATUS_CONTROL = RELAY_ON,
        CONNECTED = 0x10,
        DEVS_LOSS = 0x80,
        DEVS_RECORD = 0x100,
        DISCONNECTED = 0x200,
        ENTITY_ON = 0x400,
        ENTITY_STATUS_DISCONNECTED = 0x800,
        ES_READY = 0x1000,
        INSTALL = 0x2000,
        Normal = 0x4000,
        STATUS_CONNECT = 0x10000,
        STATUS_DISCONNECT = 0x20000,
        STATUS_INUSE = 0x40000,
        STATUS_REC = 0x80000,
    }
    public enum ENTROPY_CODING
    {
        CAVLC = 0x0,	//!< CAVLC
        CABAC = 0x1,	//!< CABAC
    }
    /// <summary>
    /// Bit flags. One event can trigger several actions, for example POPUP_MESSAGE | PLAY_SOUND =
    /// 0x05.
    /// </summary>
    public enum EVENT_ACTION_TYPE : int
    {
        NONE = 0x00,                   ///< N/A
        POPUP_MESSAGE = 0x01,		   ///< 팝업 메시지 표시
        POPUP_INSTANTVEWER = 0x02,		   ///< InstantViewer 띄우기 
        PLAY_SOUND = 0x04,		   ///< 사운드 재생
        IMV_PRESET = 0x08,		   ///< 프리셋 이동
        VIDEO_EXPORT = 0x10,		   ///< 이벤트 영상 export
        POPUP_INSTANTPLAYER = 0x20,		   ///< InstantPlayer 띄우기
        SHOW_THUMBNAIL = 0x40,		   ///< 썸네일 보이기
    }
    public enum EVENT_COLOR_TYPE
    {
        USER = 0x00,		///< 사용자 이벤트
        SYSTEM = 0x01,		///< 시스템 이벤트

        DEVICE_SYSTEM = 0x02,		///< 장치 시스템 이벤트

        CAMERA_VIDEOLOSS = 0x03,		///< 카메라 영상 손실 이벤트
        CAMERA_MOTIONDETECT = 0x04,		///< 카메라 동작 감지 이벤트
        CAMERA_VA = 0x05,		///< 카메라 영상 분석 이벤트
        CAMERA_AUDIODETECT = 0x06,      ///< 카메라 오디오 감지 이벤트

        DEVICE_SENSOR = 0x07,		///< 카메라 센서 감지 이벤트
        DEVICE_ALARMOUT = 0x08,		///< 카메라 알람아웃 이벤트
    }
    /// <summary>
    /// MAX_CNT equals the number of table types before it (6), so it can size arrays indexed by
    /// this enum. Add new types before it and raise its value to match.
    /// </summary>
    public enum EVENT_TABLE_TYPE
    {
        USER = 0x00,		//!< 사용자 이벤트
        SYSTEM = 0x01,		//!< 시스템 이벤트

        DEVICE = 0x02,		//!< 장치 이벤트

        CAMERA = 0x03,		//!< 카메라 이벤트
        SENSOR = 0x04,		//!< 센서 이벤트
        ALARM_OUT = 0x05,		//!< 알람아웃 이벤트

        MAX_CNT = 0x06,
    }
    /// <summary>
    /// Codes are grouped by range. 1 to 59 are core events, 0x1000 to 0x1027 are device events,
    /// 0x1500 to 0x1522 are server and feature events, 0x1600 up are network and site events,
    /// 0x2000 up are wall and VMG events, and 0x10000 up are external and client events. These are
    /// plain codes, not flags.
    /// </summary>
    public enum EVENT_TYPE : int
    {
        NONE = 0x00,                //!< N/A

        SERVICE_START = 1,          // [0x1] 서비스가 시작됨
        SERVICE_STOP = 2,           // [0x2] 서비스가 종료됨
        LOG_IN = 3,                 // [0x3] 서비스에 login됨
        LOG_OUT = 4,                // [0x4] 서비스에서 logout됨
        UI_LOCK = 5,		        // [0x5] UI 잠김
        UI_UNLOCK = 6,		        // [0x6] UI 잠김 해제
        ADD_OBJECT = 7,		        // [0x7] 데이터베이스에 추가됨
        DELETE_OBJECT = 8,		    // [0x8] 데이터베이스에서 삭제됨
        UPDATE_OBJECT = 9,		    // [0x9] 데이터베이스에서 변경됨
        DEVICE_CONNECT = 10,        // [0xA] 장치가 연결됨
        DEVICE_DISCONNECT = 11,     // [0xB] 장치의 연결이 끊김
        DEVICE_AUTOSCAN = 12,       // [0xC] 장치의 AutoScan 요청
        DEVICE_IPINSTALL = 13,      // [0xD] 장치의 IP Install 요청
        DEVICE_LOG = 14,		    // [0xE] 장치로그 발생
        DEVICE_RECORD_START = 15,   // [0xF] 장치의 녹화가 시작됨
        DEVICE_RECORD_STOP = 16,    // [0x10] 장치의 녹화가 종료됨
        DEVICE_RECORD_FAIL = 17,    // [0x11] 장치의 녹화 실패
        DEVICE_DISK_FULL = 18,      // [0x12] 장치의 디스크 꽉참
        DEVICE_DISK_ERASE = 19,     // [0x13] 장치의 디스크 삭제됨
        DEVICE_DISK_FAIL = 20,      // [0x14] 장치의 디스크 고장
        CAMERA_ON = 21,             // [0x15] 카메라가 on됨 비디오 신호 연결됨
        CAMERA_OFF = 22,            // [0x16] 카메라가 off됨 비디오 신호 끊김
        CODEC_CHANGE = 23,		    // [0x17] 카메라/센서 장치의 코덱 종류 변경
        MEDIA_CONNECT = 24,		    // [0x18] Media Session 이 연결됨
        MEDIA_DISCONNECT = 25,	    // [0x19] Media Session 이 끊김
        MEDIA_DISABLE = 26,         // [0x1A] 미디어 비활성화
        MEDIA_OPEN = 27,            // [0x1B] 미디어 Open. 특정장치 실시간/재생 요청. 연결 이전 단계
        MEDIA_CLOSE = 28,           // [0x1C] 미디어 닫기
        MEDIA_CONTROL = 29,         // [0x1D] 미디어 제어 (일시정지/미리볼기/속도/시간변경)
        MEDIA_COVERT = 30,          // [0x1E] 카메라/센서 장치의 unmask 영상 요청
        MEDIA_RECORD = 31,          // [0x1F] ffmpeg record 옵션에 대한 응답
        MEDIA_TIME_CHANGED = 32,	// [0x20] 시간 변경
        MEDIA_PROFILE_CHANGE = 33,	// [0x21] Camera Profile 변경
        ALARM = 34,                 // [0x22] 경보
        ALARM_IN = 35,              // [0x23] 경보입력
        ALARM_OUT_ON = 36,          // [0x24] 알람아웃 on
        ALARM_OUT_OFF = 37,         // [0x25] 알람아웃 off
        MOTION_DETECT = 38,         // [0x26] 동작 감지
        VIDEO_LOSS = 39,		    // [0x27] 영상 신호 손실 발생
        VIDEO_LOSS_END = 40,        // [0x28] 영상 신호 손실 종료
        IV_DETECT = 41,             // [0x29] VA 이벤트 발생
        IV_RULE_INFO = 42,          // [0x2A] VA 룰 정보
        IV_META_DATA = 43,          // [0x2B] VA 메타 데이터
        IV_META_DATA2 = 44,         // [0x2C] VA 메타 데이터 version 2
        INTRUSION_DETECT = 45,      // [0x2D] 침입 감지
        SHOW_VIEWER = 46,           // [0x2E] 이벤트에 대한 이벤트 액션으로 인해 뷰어 출력
        LOG = 47,                   // [0x2F] Log 관련 정보에 대한 이벤트
        DOCKING = 48,               // [0x30] 모니터 도킹 발생 요청/해제에 대한 이벤트
        PTZ_AUTHORITY = 49,         // [0x31] Ptz 제어권한 요청에 대한 이벤트
        ACM = 50,		            // [0x32] ACM 이벤트 전송
        OFS = 51,		            // [0x33] OFS 이벤트 전송
        INSTANT_VIEWER = 52,        // [0x34] USER 로그인 상태 및 Permission 변경 사항 알림. Operator 간 간단한 메시지 전달 (Popup)
        INSTANT_PLAYER = 53,        // [0x35] V2 Live 이벤트. 연결 alert, caption, site
        ACTION = 54,			    // [0x36] 액션
        SNMP_INFO = 55,             // [0x37] SNMP값을 한번에 보여주는 이벤트
        RAID_STATUS = 56,           // [0x38] Raid Controller & Disk 상태
        DEVICE_DISK_FORMAT = 57,    // [0x39] 장치의 디스크 포맷됨
        DEVICE_DISK_CONNECT = 58,   // [0x3a] 장치의 디스크 연결됨
        DEVICE_DISK_DISCONNECT = 59,// [0x3b] 장치의 디스크 끊김

        PTZ_CONTROL = 0x1000,   ///< PTZ 제어 이벤트 (End It)
        TIMER = 0x1001,          ///< Timer 이벤트 (미구현)
        SOUND_ACTION_OFF = 0x1002,          ///< EMG 사운드 끄기
        MULTICAST_INFO = 0x1003, ///< 멀티캐스트 포트 정보 (내용x)
        MULTICAST_CHECK = 0x1004, ///< 멀티캐스트 체크 (내용x)
        CONFIG_INITIALIZE = 0x1005,         ///< Config 초기화  (End It)(내용x)
        RFID = 0x1006, ///<RFID 이벤트  
        AUDIO_DETECT = 0x1007, ///<AUDIO_DETECT 이벤트  
        DEVICE_NO_DISK = 0x1008,///< 장치 이벤트 : 장착된 HDD가 없음
        BATTERT_FAIL = 0x1009,///< 장치 이벤트 : Battery 고장
        BEING_UPDATE = 0x100A,///< 장치 이벤트 : Upgrage 중
        OVERWRITE_DECODING = 0x100B, ///< OverWriteRec의 Max값보다 큰 값이 들어왔을 경우
        RECORD_FILTERING_SKIP_START = 0x100C,///< 장치 이벤트 : 녹화 영상 필터링이 스킵됨(시작)
        RECORD_FILTERING_SKIP_END = 0x100D,///< 장치 이벤트 : 녹화 영상 필터링이 스킵됨(종료)
        NETWORK_TRAFFIC_OVERFLOW = 0x100E,///< 장치 이벤트 : 전송율 초과
        NETWORK_TRAFFIC_OVERFLOW_RECOVER = 0x100F,///< 장치 이벤트 : 전송율 초과 회복
        FAN_STATUS_BREAKDOWN = 0x1010,///< 장치 이벤트 : FAN 상태 고장
        FAN_STATUS_RECOVER = 0x1011,///< 장치 이벤트 : FAN 상태 회복
        RAID_MODE_ENABLE = 0x1012,///< 장치 이벤트 : RAID 켜짐
        RAID_MODE_DISABLE = 0x1013,///< 장치 이벤트 : RAID 꺼짐
        RAID_SETUP_CHANGE = 0x1014,///< 장치 이벤트 : RAID 설정 변경 확인
        RAID_BUILD_CANCEL = 0x1015,///< 장치 이벤트 : RAID 빌드 취소
        RAID_BUILD_FAIL = 0x1016,///< 장치 이벤트 : RAID 빌드 오류
        RAID_REBUILDING_START = 0x1017,///< 장치 이벤트 : RAID  리빌드 시작
        RAID_REBUILDING_END = 0x1018,///< 장치 이벤트 : RAID  리빌드 끝
        RAID_REBUILDING_FAIL = 0x1019,///< 장치 이벤트 : RAID  리빌드 오류
        RAID_DEGRADED = 0x101A,///< 장치 이벤트 : RAID  디스크 에러 
        RAID_FAIL = 0x101B,///< 장치 이벤트 : RAID  에러
        ISCSI_CONNECTED = 0x101C,///< 장치 이벤트 : ISCSI 연결
        ISCSI_DISCONNECTED = 0x101D,///< 장치 이벤트 : ISCSI 연결 해제
        POWER_FAIL = 0x101E,///< 장치 이벤트 : 파워 고장
        NETWORK_CONNECT = 0x101F,///< 장치 이벤트 : 네트워크 장애 회복
        NETWORK_DISCONNECT = 0x1020,///< 장치 이벤트 : 네트워크 장애
        SERVER_SERVICE_START = 0x1021,///< 장치 이벤트 : Channel 서비스 시작
        SERVER_SERVICE_STOP = 0x1022,///< 장치 이벤트 : Channel 서비스 종료
        SYSTEM_TIME_CHANGED = 0x1023, ///< 장치 이벤트 : 시스템 시간 변경됨.
        SYSTEM_RESTART = 0x1024, ///< 장치 이벤트 : 시스템 재시작.
        SYSTEM_RESET = 0x1025, ///< 장치 이벤트 : 시스템 리셋.(부분리셋)

        PROFILE_CHANGED = 0x1026,    ///< 장치 이벤트 : 카메라 프로파일 변경됨.

        DEVICE_DISK_ADD = 0x1027, ///< 장치 이벤트 : 장치에 디스크 추가됨.

        HDD_NUM_CHANGED = 0x1500, ///< HDD 번호 변경
        MEDIASERVER_CONFIG = 0x1501, ///< Config 변경 Event (Media Server)
        GET_VIDEO_PROFILE = 0x1502, ///< Video Profile Get 요청이 왔을 때 출력
        UPDATE_EVENTTABLE = 0x1503, ///< mere condition 변경 시 출력 될 이벤트
        ADD_EVENTTYPE = 0x1504, ///< Event Type 추가
        DELETE_EVENTTYPE = 0x1505, ///< Event Type 삭제 
        CONNECT_FAIL = 0x1506, ///< 장치 연결 실패
        CAMERA_CONNECT = 0x1507, ///< 카메라와 연결됨
        CAMERA_DISCONNECT = 0x1508, ///< 카메라와 연결이 끊어짐
        CHANGE_MEDIAGATEWAY = 0x1509, ///< 카메라 이전 중
        UPDATE_CAMERA_MASK = 0x150A, ///< Meta에서 Camera Mask 정보 수신
        CHANGE_MEDIAGATEWAY_COMPLETE = 0x150B, ///< 카메라 이전 완료
        VA_ZONE_DWELLTIME = 0x150C, ///< VA Zone Dwell Time
        VA_ZONE_OCCUPANCY = 0x150D, ///< VA Zone Occupancy
        ANNOUNCEMENT = 0x150E, ///< 운영자 공지 이벤트
        ADD_BOOKMARK = 0x150F, ///< 북마크 추가
        UPDATE_BOOKMARK = 0x1510, ///< 북마크 정보 수정
        DELETE_BOOKMARK = 0x1511, ///< 북마크 삭제

        SHOW_HEALTHCHEK = 0x1512,		///< HealthCheck 팝업 요청
        HEALTHCHECK_INFO = 0x1513,		///< 다른 IPS UI에 Healthcheck 장치 추가

        ARB_FAILED = 0x1514,                     ///< ARB FAILED (내Log용)
        ARB_FAILED_NO_RESPONSE = 0x1515,                     ///< ARB FAILED 응답없음
        ARB_FAILED_NO_BACKUP_DATA = 0x1516,                     ///< ARB FAILED 업무 백업 기한 경과
        ARB_FAILED_DISK_FULL = 0x1517,                     ///< ARB FAILED 업무 백업 실패
        ARB_FAILED_NO_SERVICE = 0x1518,                     ///< ARB FAILED 업무 백업 액션 실패(서비스 꺼짐)
        ARB_FAILED_DISCONNECTED = 0x1519,                     ///< ARB FAILED 업무 백업 실패
        ARB_START = 0x151A,                     ///< ARB 시작
        ARB_STOP = 0x151B,                     ///< ARB 중지

        EPOS_OCCUR = 0x151C, ///< EPOS Event

        ADD_ONETIME_SCHEDULEBACKUP = 0x151D, ///< 타임 스케줄 백업 단발성 요청 리턴

        DEFOCUSED = 0x151E, ///< 초점 흐림 이벤트

        DIGITAL_AUTO_TRACKING = 0x151F,					///< Digital Auto Tracking
        DIGITAL_AUTO_TRACKING_END = 0x1520,					///< Digital Auto Tracking End

        FOG_DETECTION = 0x1521,                    ///< 안개감지 이벤트

        AUDIO_ANALYTICS_OCCUR = 0x1522,                    ///< 오디오 분석 이벤트

        DRAW_SITE_TREE = 0x1600, ///< SiteTree 그리기
        DDNS_REGISTER = 0x1601, ///< DDNS 등록
        DDNS_TEST = 0x1602, ///< DDNS에서 받은 VND, PRD 테스트
        INTERCOM = 0x1603, ///< 인터콤
        MEDIA_REOPENED = 0x1604,//에러 발생 후 스트리밍을 복구 하기 위해 MediaDisconnect 가 발생 했을 경우 스트리밍을 자동으로 재생하도록 요청하는 이벤트

        REGISTER_TO_SM = 0x2000, ///< 서비스 시작 필요 없음.

        VMD_CHANGE_CAMERA = 0x2001, ///< Camera 변경
        VMD_CHANGE_LAYOUT = 0x2002, ///< Layout 변경
        VMD_SHOW_OSD = 0x2003, ///< OSD 표시
        VMD_SET_OPTION = 0x2004, ///< Attribute 변경
        DECODER_EVENT = 0x2005, ///< Decoder관련 이벤트
        RESERVED_2001 = 0x2006, ///< 예약2001 
        ZEROCONFIG_BROWSE = 0x2007, ///< zeroconf로 주변 장치 찾아오기
        DEVICE_STATUS = 0x2008, ///< 장치 등록 상태
        WALL_MODE_CHANGED = 0x2009,		///< VMG 모니터링 월모드 이벤트 (현황판 띄우기, DB갱신)
        RESERVED_2002 = 0x200A, ///< VMG FileName Downlaod OSD 이벤트
        SVM_UI_CHANGED = 0x200B, ///< VMG UI Count 가 변경되었을 때 전달 되는 이벤트
        SPREAD_EVENT = 0x200C, ///< Spread Event

        VMD_MONITOR_LAYOUT_EVENT_CLEAR = 0x2100, ///< 모니터에 적용된 화면분할, 적용카메라 등을 지운다.
        VMD_CHANGE_TILE_EVENT = 0x2101,		///< 모니터에 타일이동 이벤트

        UPDATE_VMG_LAYOUT = 0x2200,	///< VMG 레이아웃을 DB에 넣지 않고 XML에서 읽기
        VMD_SET_FULLSCREEN = 0x2201,                          ///< 전체화면 모드 설정
        VMD_SET_MERGE = 0x2202,                          ///< 화면 합치기 UI
        VMD_PLAYBACK_DISPLAY = 0x2203,	///< VW 녹화영상 조회 기능 
        VMD_PLAYBACK_CAMERA = 0x2204,	///< VW 녹화영상 카메라 리스트 얻어오기
        VMD_PLAYBACK_CONTROL = 0x2205,	///< VW 녹화영상 제어 기능
        VMD_BOOKMARK_SET = 0x2206,	///< VW 북마크 설정
        VMD_BOOKMARK_GET = 0x2207,	///< VW 북마크 요청
        SVM_LOGIN = 0x2208,	///< SVM LOGIN

        EXTERNAL = 0x00010000, ///< 서비스 시작 필요없음, 사용자 플러그인이 사용

        MULTI_MONITOR = 0x00010001, ///< 멀티모니터 화면을 열도록 요청하는 이벤트

        ADD_PANORAMA_ASSIGN_INFO = 0x00010002,	///< 파노라마 지정 다른 IPS UI에 추가
        DELETE_PANORAMA_ASSIGN_INFO = 0x00010003,	///< 파노라마 지정 다른 IPS UI에서 제거
        UPDATE_PANORAMA_MAP_INFO = 0x00010004,	///< 파노라마 맵 정보 다른 IPS UI에 갱신

        CONTROLLER_CONTROL = 0x00010005, ///< 비디오 콘트롤러 이벤트(UI Client)

        ENCRYPT_ERROR = 0x00010006,		///< 암호화 이벤트 DH KEY Transmit Failed

        UPDATE_LICENSE = 0x00010007,		///< 라이센스 갱신

        MONITORING_INFO = 0x00010008,		///< 대시보드에 알려줄 자원 사용량(CPU,Mem.Disk,Net) 정보
        NVR_SNMP_INFO = 0x00010009,		///< NVR SNMP 값 이벤트
        DVR_SNMP_INFO = 0x0001000A,		///< DVR SNMP 값 이벤트
        // members the callers name
        ADD = 0x1000b,
        ADD_VMG = 0x1000c,
        AUTHORITY = 0x1000d,
        AUTH_EVT = 0x1000e,
        AUTO_SCAN_IP = 0x1000f,
        BANDWIDTH_CONTROL_EVT = 0x10010,
        CAMERA_BUSY = 0x10011,
        CAMERA_READY = 0x10012,
        CHANNEL_MANAGER_ADD = 0x10013,
        CHANNEL_MANAGER_DELETE = 0x10014,
        CHANNEL_MANAGER_UPDATE = 0x10015,
        CHANNEL_STATUS_AUTH_FAIL = 0x10016,
        CHANNEL_STATUS_AUTH_OK = 0x10017,
        CHANNEL_STATUS_CONN_FAIL = 0x10018,
        COMBINED_ITEM_CHNAGED = 0x10019,
        CONNECT = 0x1001a,
        CONNECTED = 0x1001b,
        CONSOLE = 0x1001c,
        CONTROL_CAMERAS = 0x1001d,
        CONTROL_TRIPWIRE = 0x1001e,
        DELETE = 0x1001f,
        DEL_VMG = 0x10020,
        DEVICESTATUS = 0x10021,
        DEVICE_EVENT = 0x10022,
        DEVICE_FAIL_EVENT = 0x10023,
        DEVICE_GET_EVENT = 0x10024,
        DEV_STATUS = 0x10025,
        DISCONNECTED = 0x10026,
        DISCONNECT_CAMERA = 0x10027,
        DISCONNECT_RECORDER = 0x10028,
        DISK_MGMT_EVT = 0x10029,
        DVR_NOT_FOUND_FILE = 0x1002a,
        ENT_ADD_BOX_CAM_TO_A_PANORAMA = 0x1002b,
        ENT_CHANNEL_REMOVED = 0x1002c,
        ENT_CHANNEL_UPDATED = 0x1002d,
        ENT_DELETE_BOX_CAM_FROM_A_PANORAMA = 0x1002e,
        ENT_PANORAMA_PANOMAP = 0x1002f,
        ETYPE_SCREEN_OSD = 0x10030,
        EVENTCONTROLLER_EVENT = 0x10031,
        EVENT_ADD_OBJECT = 0x10032,
        EVENT_ALARM = 0x10033,
        EVENT_ALARM_END = 0x10034,
        EVENT_ALARM_START = 0x10035,
        EVENT_ALPR = 0x10036,
        EVENT_BEHAVIOR = 0x10037,
        EVENT_CAMERA_TAMPERING = 0x10038,
        EVENT_CAM_CTRL_RESULT = 0x10039,
        EVENT_CAM_PROFILE = 0x1003a,
        EVENT_CHANGE_MEDIAGATEWAY_INFO = 0x1003b,
        EVENT_CHANGE_SYSTEMSTATUS = 0x1003c,
        EVENT_CHANNEL = 0x1003d,
        EVENT_CHANNEL_CFG = 0x1003e,
        EVENT_CHANNEL_CONNECT = 0x1003f,
        EVENT_CHANNEL_DEL = 0x10040,
        EVENT_CHANNEL_DISCONNECT = 0x10041,
        EVENT_CONFIGURATION = 0x10042,
        EVENT_CONTROL = 0x10043,
        EVENT_DDNS_START_TEST_RESULT = 0x10044,
        EVENT_DEL = 0x10045,
        EVENT_DELETE_OBJECT = 0x10046,
        EVENT_DEVICE_CONNECT = 0x10047,
        EVENT_DEVICE_RECORDER = 0x10048,
        EVENT_DEVICE_RECORDER_STATUS = 0x10049,
        EVENT_DEVICE_STATUS = 0x1004a,
        EVENT_DIGITALINPUT = 0x1004b,
        EVENT_EVENTTABLE_DEL = 0x1004c,
        EVENT_EVENTTABLE_GET = 0x1004d,
        EVENT_EVENTTABLE_SET = 0x1004e,
        EVENT_EVENT_TABLE = 0x1004f,
        EVENT_EVENT_TABLE_ADD = 0x10050,
        EVENT_EVENT_TABLE_DELETE = 0x10051,
        EVENT_EVT_DEF_ADD = 0x10052,
        EVENT_EVT_DEF_DELETE = 0x10053,
        EVENT_EVT_DEF_SET = 0x10054,
        EVENT_GET = 0x10055,
        EVENT_HOTSPOT = 0x10056,
        EVENT_MAP_INFO = 0x10057,
        EVENT_MOTION_START = 0x10058,
        EVENT_NOTIFY_ACCESS_EVENT = 0x10059,
        EVENT_NOTIFY_ADD_OBJECT = 0x1005a,
        EVENT_NOTIFY_ALARM_INPUT = 0x1005b,
        EVENT_NOTIFY_AUDIO_DETECTION = 0x1005c,
        EVENT_NOTIFY_DELETE_OBJECT = 0x1005d,
        EVENT_NOTIFY_DISK_STATUS = 0x1005e,
        EVENT_NOTIFY_EXTERNAL_ALARM = 0x1005f,
        EVENT_NOTIFY_HEALTH_CHECK = 0x10060,
        EVENT_NOTIFY_IV_EVENT = 0x10061,
        EVENT_NOTIFY_LPR = 0x10062,
        EVENT_NOTIFY_MEDIA_DISCONNECT = 0x10063,
        EVENT_NOTIFY_MEDIA_ERROR = 0x10064,
        EVENT_NOTIFY_MEDIA_EVENT = 0x10065,
        EVENT_NOTIFY_MEDIA_RECONNECT = 0x10066,
        EVENT_NOTIFY_MEDIA_START = 0x10067,
        EVENT_NOTIFY_MEDIA_STOP = 0x10068,
        EVENT_NOTIFY_MEDIA_TIMEOUT = 0x10069,
        EVENT_NOTIFY_MOTION_DETECTION = 0x1006a,
        EVENT_NOTIFY_NETWORK_STATUS = 0x1006b,
        EVENT_NOTIFY_RECORD_STATUS = 0x1006c,
        EVENT_NOTIFY_SENSOR = 0x1006d,
        EVENT_NOTIFY_SYSTEM_STATUS = 0x1006e,
        EVENT_NOTIFY_TAMPERING = 0x1006f,
        EVENT_NOTIFY_VIDEO_LOSS = 0x10070,
        EVENT_OBJECT = 0x10071,
        EVENT_PANORAMAVIEW_CHANGE_MODE = 0x10072,
        EVENT_PANORAMAVIEW_ETC_MESSAGE = 0x10073,
        EVENT_PANORAMAVIEW_FIND_CAM_IN_POLYGON = 0x10074,
        EVENT_PROTOCOL_ERROR = 0x10075,
        EVENT_REBOOT = 0x10076,
        EVENT_RECORDING_NOTIFY = 0x10077,
        EVENT_RECORD_START = 0x10078,
        EVENT_REQUEST_FROM_MEDIA_COMPONENT_MAUKNOWN_CERTI = 0x10079,
        EVENT_REQ_LIVE_PLAYBACK_FROM_SYSTEM_KEYBOARD = 0x1007a,
        EVENT_SET = 0x1007b,
        EVENT_TYPE_ADD_OBJECT = 0x1007c,
        EVENT_TYPE_AUTOSEARCH_RESPONSE = 0x1007d,
        EVENT_TYPE_DELETE_OBJECT = 0x1007e,
        EVENT_TYPE_DEVICE_STATUS = 0x1007f,
        EVENT_TYPE_RUN_SVM_PROCESS = 0x10080,
        EVENT_TYPE_STOP_SVM_PROCESS = 0x10081,
        EVENT_TYPE_UPDATE_OBJECT = 0x10082,
        EVENT_TYPE_USER_DEF = 0x10083,
        EVENT_UPDATE_OBJECT = 0x10084,
        EVENT_USER_LOGIN_INFO = 0x10085,
        EVENT_USER_LOGIN_NOTIFY_MASK = 0x10086,
        EVENT_VIDEO_ANALYTICS = 0x10087,
        EVENT_VIDEO_LOSS = 0x10088,
        EVENT_VIDEO_RECOVERY = 0x10089,
        EVENT_VK_EXTERNAL_HANDLE_COMMAND = 0x1008a,
        EVE_SET_PTZ_AUTHORITY = 0x1008b,
        EVT_ADD = 0x1008c,
        EVT_ALARM = 0x1008d,
        EVT_CAMERA_PASSWORD = 0x1008e,
        EVT_CHANGE = 0x1008f,
        EVT_CHANGE_FOCUS_OUT = 0x10090,
        EVT_CHANGE_MEDIA_GATEWAY = 0x10091,
        EVT_CONNECT = 0x10092,
        EVT_DATA_IPV_PROXY = 0x10093,
        EVT_DATA_IPV_SEND_NETPC_LIST = 0x10094,
        EVT_DATA_IPV_SEND_UNIT_LIST = 0x10095,
        EVT_DATA_IPV_SEND_WIN_CREATE = 0x10096,
        EVT_DATA_IPV_SEND_WIN_DESTROY = 0x10097,
        EVT_DATA_IPV_SEND_WIN_TEXT = 0x10098,
        EVT_DATA_IPV_SEND_WIN_TOP = 0x10099,
        EVT_DATA_IPV_SEND_WIN_UNIT = 0x1009a,
        EVT_DELETE = 0x1009b,
        EVT_DEVICE = 0x1009c,
        EVT_DEVICE_ADP = 0x1009d,
        EVT_DEVICE_ALARM = 0x1009e,
        EVT_DEVICE_AUDIO1 = 0x1009f,
        EVT_DEVICE_AVP = 0x100a0,
        EVT_DEVICE_BRP = 0x100a1,
        EVT_DEVICE_CONNECT = DEVICE_CONNECT,
        EVT_DEVICE_DETECT = 0x100a3,
        EVT_DEVICE_DISCONNECT = DEVICE_DISCONNECT,
        EVT_DEVICE_EXTENDED = 0x100a5,
        EVT_DEVICE_METADATA = 0x100a6,
        EVT_DEVICE_MOTION = 0x100a7,
        EVT_DEVICE_SST = 0x100a8,
        EVT_DEVICE_VIDEO = 0x100a9,
        EVT_DEVICE_VMP = 0x100aa,
        EVT_DIALOG = 0x100ab,
        EVT_DISCONNECT = 0x100ac,
        EVT_DISCONNECTED = 0x100ad,
        EVT_EVENTTABLE = 0x100ae,
        EVT_EXTENDEDEVT = 0x100af,
        EVT_EXTSENSOR = 0x100b0,
        EVT_FILE_RECEIVE_CONFIG = 0x100b1,
        EVT_FILE_RECEIVE_DEVICE = 0x100b2,
        EVT_FILE_RECEIVE_EXTRA = 0x100b3,
        EVT_FILE_RECEIVE_MODEL = 0x100b4,
        EVT_FILE_RECEIVE_SEVMODEL = 0x100b5,
        EVT_FILE_SEND_ALL = 0x100b6,
        EVT_FILE_SEND_CONFIG = 0x100b7,
        EVT_FILE_SEND_EXTRA = 0x100b8,
        EVT_FILE_SEND_LANG = 0x100b9,
        EVT_FILE_SEND_MAP = 0x100ba,
        EVT_FILE_SEND_MODEL = 0x100bb,
        EVT_FILE_SEND_SEVMODEL = 0x100bc,
        EVT_FILE_SEND_TIME = 0x100bd,
        EVT_IPSCAN = 0x100be,
        EVT_LOG = 0x100bf,
        EVT_LOGGED = 0x100c0,
        EVT_LOGOUT = 0x100c1,
        EVT_MEDIA_CONNECTION_BEG = 0x100c2,
        EVT_MEDIA_CONNECTION_END = 0x100c3,
        EVT_MEDIA_CONNECTION_FAILED = 0x100c4,
        EVT_MEDIA_CONNECTION_TIMEOUT = 0x100c5,
        EVT_MEDIA_NO_MEDIA_FILE = 0x100c6,
        EVT_MEDIA_VIDEO_LOSS_BEG = 0x100c7,
        EVT_MEDIA_VIDEO_LOSS_END = 0x100c8,
        EVT_MED_STATUS = 0x100c9,
        EVT_METADATA = 0x100ca,
        EVT_MOTION = 0x100cb,
        EVT_MSG = 0x100cc,
        EVT_MSG_POPUP = 0x100cd,
        EVT_NOTIFY = 0x100ce,
        EVT_NOTIFY_ADD = 0x100cf,
        EVT_NOTIFY_COMM_STATE = 0x100d0,
        EVT_NOTIFY_CONNECT = 0x100d1,
        EVT_NOTIFY_CONNECT_SERVERLIST = 0x100d2,
        EVT_NOTIFY_DATACENTER = 0x100d3,
        EVT_NOTIFY_DELETE = 0x100d4,
        EVT_NOTIFY_DEVICE_STATUS = 0x100d5,
        EVT_NOTIFY_DISCONNECT = 0x100d6,
        EVT_NOTIFY_SERVER_STATE = 0x100d7,
        EVT_NOTIFY_SPOT_EVENT = 0x100d8,
        EVT_NOTIFY_STATUS = 0x100d9,
        EVT_NOTIFY_UPDATE = 0x100da,
        EVT_NOTIFY_VMS_ADD = 0x100db,
        EVT_NOTIFY_VMS_DELETE = 0x100dc,
        EVT_NOTIFY_VMS_UPDATE = 0x100dd,
        EVT_NOTIFY_VMS_WALLMODE = 0x100de,
        EVT_RECORDING = 0x100df,
        EVT_REFRESH_LAYOUT_BUTTON = 0x100e0,
        EVT_SHOW_ERROR = 0x100e1,
        EVT_SHUTDOWN_DEVICE = 0x100e2,
        EVT_SM_STATUS = 0x100e3,
        EVT_STATEMENT = 0x100e4,
        EVT_STATE_CHANGED = 0x100e5,
        EVT_STATUS_CHANGE = 0x100e6,
        EVT_SYS_DEVICE_DISCOVERED = 0x100e7,
        EVT_SYS_EXIT_MEDIASERVER = 0x100e8,
        EVT_SYS_REPORT_STATUS = 0x100e9,
        EVT_TAB = 0x100ea,
        EVT_UPDATE = 0x100eb,
        EVT_UPDATE_DEVICEACC = 0x100ec,
        EVT_UPDATE_LOCK_STATE = 0x100ed,
        EVT_UPDATE_MOUSETICK = 0x100ee,
        EVT_UPDATE_USER_MASK = 0x100ef,
        EVT_VIDEOLOST = 0x100f0,
        EVT_VIDEO_SPLIT = 0x100f1,
        EVT_VMD_LOGIN = 0x100f2,
        EditUI = 0x100f3,
        LAYOUT_CONTROL = 0x100f4,
        LOGIN = 0x100f5,
        LOGOUT = 0x100f6,
        MEDIA_EVENT_DEVICE_OFFLINE = 0x100f7,
        MEDIA_PLAY_TO_END = 0x100f8,
        MEDIA_REQUEST_RESULT = 0x100f9,
        MEDIA_STATUS_EVENT = 0x100fa,
        MEDIA_STREAM_DISCONNECT = 0x100fb,
        MEDIA_TALK_CTRL_NOTIFY = 0x100fc,
        MEDIA_TALK_CTRL_REQUEST = 0x100fd,
        MED_CONTROL = 0x100fe,
        MODIFY = 0x100ff,
        MODIFY_SYS_CFG_CMD = 0x10100,
        MODIFY_SYS_CFG_RES = 0x10101,
        NEW_DEVICE_CONNECTED = 0x10102,
        NOPERMISSION_MEDIA_OPEN = 0x10103,
        NOTIFY_ALL_MODIFY_ITEM = 0x10104,
        NOTIFY_SAME_MODIFY_ITEM = 0x10105,
        OBJECT_ADD = 0x10106,
        OBJECT_DELETE = 0x10107,
        OBJECT_UPDATE = 0x10108,
        OTHER_ADD_SCHEDULE_BACKUP = 0x10109,
        OTHER_SHOW_DLG_HEALTHCHECK = 0x1010a,
        PLUS = 0x1010b,
        POLICY_EVT = 0x1010c,
        REPORT_DBSERVER_STATUS = 0x1010d,
        REPORT_MEDIA_ANALYTICS_EVENT = 0x1010e,
        REPORT_MEDIA_STORAGE_ERROR = 0x1010f,
        REPORT_RECORD_STARTING = 0x10110,
        REPORT_REC_FAIL = 0x10111,
        REPORT_REC_SUCCESS = 0x10112,
        REPORT_SERVER_CONFIG = 0x10113,
        REPORT_TALK_STREAM = 0x10114,
        REQ_CHANGE_MEDIA = 0x10115,
        SET_BOX = 0x10116,
        SET_CONFIG = 0x10117,
        SET_DEV_STATUS = 0x10118,
        SLAVE_STATUS = 0x10119,
        START_THIRDPARTY_RECORD = 0x1011a,
        STOP_THIRDPARTY_RECORD = 0x1011b,
        STORAGE_NOTIFY = 0x1011c,
        SVM_EVENT_SYSTEM = 0x1011d,
        SYSTEM = 0x1011e,
        SYSTEM_APPSTATUS = 0x1011f,
        SYSTEM_CLEAR_NOTIFY = 0x10120,
        SYSTEM_CMD_EVT = 0x10121,
        SYSTEM_CTL = 0x10122,
        SYSTEM_EVENT_MULTI_MONITOR = 0x10123,
        SYSTEM_RUNNING_START = 0x10124,
        SYSTEM_RUNNING_STAUTS = 0x10125,
        SYSTEM_TIMER = 0x10126,
        UICOMMAND_EVENT = 0x10127,
        UI_SOUND_OFF = 0x10128,
        UI_START_INSTANT_PLAYER = 0x10129,
        UI_START_INSTANT_VIEWER = 0x1012a,
        UNIT_COMM = 0x1012b,
        UNIT_COMM_LOSS = 0x1012c,
        UNKNOWN = 0x1012d,
        UN_KNOWN = 0x1012e,
        UPDATE = 0x1012f,
        UPDATE_DEVICE_STATUS = 0x10130,
        UPGRADE_SW = 0x10131,
        USER_EVT = 0x10132,
        VIEWER_LAYOUT = 0x10133,
        VIEWER_MONITOR = 0x10134,
        VIEWER_PLAYBACK = 0x10135,
        VIEWER_VMD_MERGE = 0x10136,
        VIEWER_VMD_MONITOR = 0x10137,
        VIEWER_VMD_OPTION = 0x10138,
        VIEWER_VMD_PALYBACK_DISPLAY = 0x10139,
        VIEWER_VMD_PLAYBACK_CONTROL = 0x1013a,
        VIEWER_VMD_SUB_TILE = 0x1013b,
        WALL = 0x1013c,
        WALL_CONFIG_DATAMANAGER = 0x1013d,
        WINUNIT_CHANGED = 0x1013e,
        EVT_SVM_VIDEO_METADATA = 0x1013f,
        EVT_VMD_TASKLIST_ADD = 0x10140,
        CAMERA_AUDIO_DETECT,
        CAMERA_FOG_DETECT,
        CAMERA_MOTION_DETECT,
        CAMERA_VIDEO_ANALYSIS,
        CAMERA_VIDEO_LOSS,
        DEVICE_ALARM_IN,
        DIRECTION_MATCHING,
        EVT_ADMIN,
        EVT_ANR,
        EVT_BYPASS,
        EVT_ENCODER,
        EVT_FOG,
        EVT_FTP,
        EVT_RESTART,
        EVT_SENSOR,
        EVT_SYSTEM,
        EVT_TAMPER,
        VA_DWELL_TIME,
        VA_OCCUPY,
        VIDEO_ANALYSIS_INTRUSIVE_PROTECTION,
        eEVENT_None = NONE
    }
    /// <summary>
    /// ONLY_EVENTACTION restricts the event type to the event-action setup.
    /// </summary>
    public enum EVENT_USE_TYPE
    {
        NONE = 0x00,    ///< N/A
        USE = 0x01,    ///< 사용
        ONLY_EVENTACTION = 0x02,    ///< [EventActionSetup] 이벤트 액션 이외의 메뉴에서는 사용해서는 안됨
    }
    /// <summary>
    /// Implicit numbering from 0 in declaration order.
    /// </summary>
    public enum FILE_TYPE
    {
        EMG_WAVE_FILE = 0,
        LOG_CSV_FILE,
        GOOGLE_MAP,
        SSL_CERTIFICATION,
        PANORAMA_TEXTURE,
        DIGITALSIGN,
        CERTIFICATE = 5,
        CHANNEL_OSD_SOUND = 6,
        COMMON = 7,
        COMMON_DATA = 8,
        EVENT_SOUND = 10,
        FILETYPE_MEDIA = 11,
    }
    public enum FISHEYE_LENS_TYPE : uint
    {
        NONE = 0x00,//!< N/A
        CBC = 0x01,//!< Quavilor
        AMBARELLA = 0x02,//!< Quavilor
        BOOWONOPTICALS = 0x03,//!< Quavilor
        CEILING,
        DEFAULT,
    }
    public enum FISHEYE_LOCATION_TYPE : uint
    {
        NONE = 0x00,			//!< N/A
        WALL = 0x01,			//!< Wall installed camera
        CEILING = 0x02,			//!< Ceiling installed camera
        GROUND = 0x03,			//!< Ground installed camera
        FISHEYE_LOCATION_WALL = WALL,
        FISHEYE_LOCATION_WOLL = WALL,
    }
    /// <summary>
    /// This numbering differs from DEWARP_VIEWMODE_TYPE and CAMERA_VIEW_MODE for modes with similar
    /// names. Convert between them explicitly rather than by casting.
    /// </summary>
    public enum FISHEYE_VIEWMODE_TYPE_SEC : uint
    {
        VIEWTYPE_UNKNOWN = 0x00,			//!< N/A
        VIEWTYPE_NONE = 0x01,			//!< Normal
        VIEWTYPE_OVERVIEW = 0x02,			//!< SEC Fisheye Normal Overview
        VIEWTYPE_SINGLE_PANORAMA = 0x03,			//!< SEC Fisheye Panorama Overview
        VIEWTYPE_DOUBLE_PANORAMA = 0x04,			//!< SEC Fisheye Double Panorama Overview
        VIEWTYPE_QUARD = 0x05,			//!< SEC Fisheye Quard View
        VIEWTYPE_OVERVIEW_TREE_RECTANGLE = 0x06,			//!< SEC Fisheye oneoverview threerectangle
        VIEWTYPE_RECTANGLE = 0x07,			//!< SEC Fisheye singleview
        VIEWTYPE_PANORAMA_TWO_RECTANGLE = 0x08,			//!< SEC Fisheye onepanorama twoverview
        VIEWTYPE_TWO_RECTANGLE_PANORAMA = 0x09,			//!< SEC Fisheye quard view가 추가된 onepanorama twoverview
        VIEWTYPE_OVERVIEW_EIGHT_RECTANGLE = 0x0A,			//!< SEC Fisheye oneoverview octarectangle
        CEILING_PANORAMA_2PTZ,
        QUAD,
        SEC_PTZ,
        SP_1R,
        SP_2R,
        SR,
        VIEWMODE_360_3R,
        WALL_PANORAMA_2PTZ,
        _360,
    }

    /// <summary>
    /// Stored as ushort.
    /// </summary>
    public enum FRAME_TYPE : ushort
    {
        NONE = 0x00,
        I_FRAME = 0x01,
        P_FRAME = 0x02,
        B_FRAME = 0x03,
        PANO_FRAME = 0x04,
        // members the callers name
        IFRAME = 0x5,
        NIP_FRAME = 0x6,
        NOT_DEFINED = 0x7,
        PFRAME = 0x8,
        PIP_FIRST_FRAME = 0x9,
        PIP_FRAME = 0xa,
        UNKNOWN_FRAME = 0xb,
        VIDEO_I_FRAME = 0xc,
    }
    /// <summary>
    /// Pending = 0 is the default. Approved and Rejected are numbered implicitly as 1 and 2.
    /// Failure is fixed at 100, and Defederated is negative.
    /// </summary>
    public enum FederationStatus
    {
        Defederated = -1,
        Pending = 0,
        Approved,
        Rejected,
        Failure = 100
    }
    /// <summary>
    /// The values are not in declaration order. The tens digit gives the disk role, with 1x for
    /// master and 2x for slave, and the units digit gives the state. NO_HDD = 3 stands outside both
    /// groups.
    /// </summary>
    public enum HDD_CONDITION
    {
        MASTER_OK = 10,	// 정상
        MASTER_SMART_CHECK_ERROR = 11,	// SMARD_CHECK Error
        MASTER_HDD_FULL = 12,	// 녹화량 1기가초과

        NO_HDD = 3,	// 하드가 없음

        SLAVE_OK = 20,	// 정상
        SLAVE_SMART_CHECK_ERROR = 21,	// SMARD_CHECK Error
        SLAVE_HDD_FULL = 22,	// 녹화량 1기가초과
    }

    /// <summary>
    /// Bit flags naming which backlight parameters a request carries.
    /// </summary>
    public enum IMAGE_CAMERA_BACKLIGHT_PARAM
    {
        NONE = 0x00,    ///< N/A
        COMPENSATIONMODE = 0x01,    ///< Disable용 파라미터(OFF, BLC, HLC, WDR)
        BLCLEVEL = 0x02,    ///< BLC level
        BLCAREA = 0x04,    ///< BLC 영역
        HLCMODE = 0x08,    ///< HLC Mode(Low,Mid,High)
        HLCLEVEL = 0x10,    ///< HLC level
        HLCMASKTONE = 0x20,    ///< HLC Mask Tone
        HLCMASKCOLOR = 0x40,    ///< HLC Mask Color
        WDRLEVEL = 0x80,    ///< WDR level(Low,Mid,High)
        WDRLIMIT = 0x100,   ///< WDR Limit
        WDRBLACKLEVEL = 0x200,   ///< WDR Black level
        WDRWHITELEVEL = 0x400,   ///< WDR White level
        // members the callers name
        BACKLIGHT = 0x800,
    };

    /// <summary>
    /// Bit flags. NONE = 0 is distinct from OFF = 1.
    /// </summary>
    public enum IMAGE_CAMERA_COMPENSATION_MODE
    {
        NONE = 0x00,    ///< N/A
        OFF = 0x01,    ///< OFF
        BLC = 0x02,    ///< Back Light Compensation
        HLC = 0x04,    ///< Highlight conpensation
        WDR = 0x08,    ///< Wide Dynamic Range(역광 보정)
    }
    #endregion
}
