/*
 * Keeps the whole on-screen and media state of one video tile in public fields that callers read
 * and write directly. ResetMediaStatus clears this state at two depths. A fake close drops event,
 * recording, zoom and playback flags but keeps which camera the tile shows. A full reset also
 * forgets the camera, its capabilities and the view options. IsPtz works out PTZ availability from
 * stream type, user and unit capability flags, channel subtype and dewarp settings, and IsSwPtz
 * narrows that result.
 */
using System;
using System.Drawing;

namespace CommonLib.Control
{
    /// <summary>
    /// Unlike the other types here it has no BaseObj base; [Serializable] lets runtime serializers
    /// copy every field, including the private posName.
    /// </summary>
    [System.Serializable]
    public class TileStatus
    {
        // 재생 bounds (TileID)
        public UInt32 m_nTileID = 0; // VideoClient ID
        public int m_nDispLevel = 0; // Z-Order
        /// <summary>
        /// The placement and selection flags here through m_bPtzMenu, like m_nDispLevel, are not
        /// touched by either branch of ResetMediaStatus, so a tile keeps its position and selection
        /// across resets.
        /// </summary>
        public bool m_bLocated = false;
        public bool m_bOSD = true;
        public bool m_bVisible = false; // 배치 심볼 표출 여부
        public bool m_bFullScreen = false; // Fullscreen 상태 여부
        public bool m_bSelect = false; // 선택된 Tile 여부
        public bool m_bPtzMenu = false;

        // 비전 옵션
        public bool m_bFlip = false;
        /// <summary>
        /// Flip, aspect, deinterlace, PTZ-autho, dewarp and crop options are all cleared by a full
        /// reset; a fake close clears only dewarp and crop.
        /// </summary>
        public bool m_bKeepAspectRatio = false;
        public bool m_bDeinterlacing = false;
        public bool m_bPTZautho = false;
        public bool m_bFishEyeDewarpOn = false;
        public bool m_bCrop = false;
        // 재생 미디어 정보
        public Guid m_CamUuid = Guid.Empty;
        /// <summary>
        /// Profile numbers for the two streams and the current one survive a fake close and are
        /// zeroed by a full reset.
        /// </summary>
        public UInt32 m_nProfileHigh = 0;
        public UInt32 m_nProfileLow = 0;
        public UInt32 m_nCurProfile = 0; //High or Low
        public Guid m_DeviceUuid = Guid.Empty;
        public string m_strCamName = "";
        public string m_strCamName2 = "";
        public string m_strCamNameExt = "";
        public string m_strFileName = "";
        public int m_nDevideVideo = 1;
        public UInt32 m_nMediaID = 0;
        public STREAM_TYPE m_nStreamType = STREAM_TYPE.NONE;
        public int m_nImgWidth = 0;
        public int m_nImgHeight = 0;
        /// <summary>
        /// Capability flags from here to m_nQualityCap survive a fake close; a full reset sets them
        /// to NONE or 0, except m_nPlaySpeedSlowCapV2, which neither branch resets.
        /// </summary>
        public ENTITY_CAPABILITY m_nUnitCapV2 = ENTITY_CAPABILITY.NONE;
        public CommonLib.Channels.Entities.PLAYBACK_CAP m_nPlayCapV2 = CommonLib.Channels.Entities.PLAYBACK_CAP.NONE;
        public CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP m_nPlaySpeedCapV2 = CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.NONE;
        public CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP m_nPlaySpeedSlowCapV2 = CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.NONE;
        public CommonLib.Channels.Entities.PTZ_CAP_TYPE m_nPtzCapV2 = CommonLib.Channels.Entities.PTZ_CAP_TYPE.NONE;
        public UInt32 m_nResolutionCap = 0;
        public UInt32 m_nFrameRateCap = 0;
        public UInt32 m_nQualityCap = 0;
        /// <summary>
        /// Codec and talk audio settings down to m_nTalkFrameSize are not cleared by either reset
        /// branch.
        /// </summary>
        public CODEC_TYPE m_nVideoCodec = CODEC_TYPE.NONE;
        public CODEC_TYPE m_nAudioCodec = CODEC_TYPE.NONE;
        public CODEC_TYPE m_nTalkCodec = CODEC_TYPE.NONE;
        public int m_nTalkSampleRate = 0;
        public Int16 m_nTalkBitsPerSample = 0;
        public Int16 m_nTalkChannel = 0;
        public int m_nTalkFrameSize = 0;
        /// <summary>
        /// The value -1 means no track; a full reset restores -1, not 0, so code that tests for a
        /// track compares with -1.
        /// </summary>
        public int m_nTrackID = -1; // Supplier 측에서 정의한 track ID
        public bool m_bMediaOpen = false;
        /// <summary>
        /// Only a fake close sets this true and only a full reset sets it false, so it tells
        /// whether media was closed while the camera identity was kept.
        /// </summary>
        public bool m_bFakeMediaClosed = false;
        /// <summary>
        /// Neither reset branch touches this tick or m_bMediaRecved, so both keep their values from
        /// the last open.
        /// </summary>
        public UInt32 m_tMediaOpenTick = 0;
        public bool m_bMediaRecved = false;
        public bool m_bConnect = false;
        public bool m_bDisable = false;
        public bool m_bCameraOff = false;
        public bool m_bCovert = false;
        /// <summary>
        /// m_bMotion, m_bAlarm, m_bVideoLoss, m_bPanoramaErr, m_bNoRight, m_bUserFull, m_bIV,
        /// m_bFog, m_bVA and m_nEventStatus are cleared by both branches. m_bDisable, m_bCameraOff,
        /// m_bCovert, m_bNoData, m_bPanoramaLayoutTile and m_bDigitalSign are cleared only by a
        /// full reset. m_bExternalEvent is cleared by neither.
        /// </summary>
        public bool m_bMotion = false;
        public bool m_bAlarm = false;
        public bool m_bVideoLoss = false;
        public bool m_bPanoramaErr = false; // 파노라마 교정 잘못됨 표시
        public bool m_bPanoramaLayoutTile = false;
        public bool m_bDigitalSign = false;
        public bool m_bIV = false;
        public bool m_bVA = false;
        public bool m_bFog = false;
        public bool m_bNoData = false;
        public bool m_bNoRight = false;
        public bool m_bUserFull = false;
        public bool m_bExternalEvent = false;
        public EVENT_TYPE m_nEventStatus = EVENT_TYPE.NONE;
        /// <summary>
        /// Recording and detection flags here through m_bATCEnable are cleared by both branches,
        /// m_bLivePlayback by neither, and the speaker, audio request and mic flags only by a full
        /// reset.
        /// </summary>
        public bool m_bRecord = false;
        public bool m_bRecordStopNotify = false;
        public bool m_bDeviceRecord = false;
        public bool m_bAudioDetect = false;
        public bool m_bATCEnable = false;
        public bool m_bLivePlayback = false;
        public bool m_bSpeaker = false;
        public bool m_bAudioReq = false;
        public bool m_bMic = false;
        /// <summary>
        /// m_bDigitalZoom and m_bRealSize are cleared by both branches; m_bAreaZoom, m_bIVRuleInfo
        /// and m_bMotionGrid only by a full reset.
        /// </summary>
        public bool m_bDigitalZoom = false;
        public bool m_bAreaZoom = false;    //  TILE ZOOM
        public bool m_bRealSize = false;
        public bool m_bIVRuleInfo = false;
        public bool m_bReceiveMobileStream;         // the stream comes transcoded for mobile
        public int m_UuidSize;                      // length of the camera id handed to the decoder
        public int m_nStreamCnt;                    // streams received on this tile
        public SCREEN_TYPE m_nScreenType;
        public bool m_bTearDown;                    // the stream is being torn down
        public bool m_bMotionGrid = false;
        /// <summary>
        /// A full reset restores 100, the same as this initial value, while the brightness and
        /// contrast below keep their values through both branches.
        /// </summary>
        public int m_nVolume = 100;
        /// <summary>
        /// Both reset branches set this to 0 and m_nPbCtrl to STOP.
        /// </summary>
        public int m_nPbSpeed = 0;
        public int m_nBrightness = 50;
        public int m_nContrast = 50;
        public float m_fDzRatio = 1.0F;
        public MEDIA_CONTROL m_nPbCtrl;
        /// <summary>
        /// Camera subtype, install type and lens type are cleared by a full reset.
        /// m_nChannelSubType and m_nPtzInstType are not, and IsPtz still reads m_nChannelSubType
        /// afterwards.
        /// </summary>
        public CAMERA_SUBTYPE m_nCameraType = CAMERA_SUBTYPE.NONE;
        public CAMERA_INSTALL_TYPE m_nInstType = CAMERA_INSTALL_TYPE.NONE;
        public CommonLib.Channels.CHANNEL_SUB_TYPE m_nChannelSubType = CommonLib.Channels.CHANNEL_SUB_TYPE.NONE;
        public CommonLib.Channels.Entities.PTZ_INSTALL_TYPE m_nPtzInstType = CommonLib.Channels.Entities.PTZ_INSTALL_TYPE.NONE;
        public UInt32 m_nLensType = 0;
        /// <summary>
        /// A full reset clears only the blink flag; m_bEventColorChanged and m_color_EventColor
        /// keep their values.
        /// </summary>
        public bool m_bEventLineBlink = false;
        public bool m_bEventColorChanged = false;
        public Color m_color_EventColor = Color.Black;
        public string m_strPassword = "";
        /// <summary>
        /// Private backing field for PosName; a full reset sets it back to empty.
        /// </summary>
        private string posName = string.Empty;
        /// <summary>
        /// Six auxiliary on/off flags. A full reset clears them in place rather than replacing the
        /// array, so any other holder of this array reference sees the cleared values.
        /// </summary>
        public bool[] m_lstAuxOnOff = new [] { false, false, false, false, false, false };
        public bool m_bSaveProfile = false;
        public USER_CAP m_nUserCap = USER_CAP.NONE;

        /// <summary>
        /// Output size and view mode for fisheye dewarping; a full reset zeroes all three, and
        /// IsPtz gives a view mode of 2 its own handling.
        /// </summary>
        public int m_nOutWidth = 0; // For Fisheye Dewarp
        public int m_nOutHeight = 0; // For Fisheye Dewarp
        public UInt32 m_nDewarpViewMode = 0; // For Fisheye Dewarp

        public TRANSCODER_PROFILE_TYPE m_nTranscoderProfile = TRANSCODER_PROFILE_TYPE.NONE;
        public ENTITY_CAPABILITY m_nProfileCap = ENTITY_CAPABILITY.NONE;

        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value until a full reset sets
        /// UNKNOWN.
        /// </summary>
        public CAMERA_VIEW_MODE m_nCameraViewMode;

        /// <summary>
        /// With bFake true it does a light reset that keeps camera identity, profiles, capabilities
        /// and connection flags; with bFake false it empties the tile. Fields not named in a branch
        /// keep their values, so a new field stays set unless it is added to the right branch.
        /// </summary>
        public void ResetMediaStatus(bool bFake)
        {
            if (bFake)
            {
                m_bFakeMediaClosed = true;
                m_bRecord = false;
                m_bDeviceRecord = false;
                m_bMotion = false;
                m_bAlarm = false;
                m_bVideoLoss = false;
                m_bPanoramaErr = false;
                m_bNoRight = false;
                m_bUserFull = false;
                m_bIV = false;
                m_bFog = false;
                m_bVA = false;
                m_nEventStatus = EVENT_TYPE.NONE;
                m_bAudioDetect = false;
                m_bATCEnable = false;
                m_bRecordStopNotify = false;
                m_nPbSpeed = 0;
                m_bRealSize = false;
                m_fDzRatio = 1.0f;
                m_bDigitalZoom = false;
                m_nPbCtrl = MEDIA_CONTROL.STOP; // 미디어 콘트롤 상태
                // m_nMediaID is zeroed in both branches, while m_bMediaOpen and m_bConnect keep
                // their values in this one.
                m_nMediaID = 0;
                m_bFishEyeDewarpOn = false;
                m_bCrop = false; //Crop적용 status 줌 트앤틸 Crop으로 바뀜.
            }
            else
            {
                m_bFakeMediaClosed = false;
                m_strCamName = "";
                m_strCamName2 = "";
                m_strCamNameExt = "";
                m_strFileName = "";
                m_CamUuid = Guid.Empty;
                m_nProfileHigh = 0;
                m_nProfileLow = 0;
                m_nCurProfile = 0;
                m_DeviceUuid = Guid.Empty;
                m_nMediaID = 0;
                m_nStreamType = STREAM_TYPE.NONE;
                m_nImgWidth = 0;
                m_nImgHeight = 0;
                m_nOutWidth = 0;
                m_nOutHeight = 0;
                m_nUnitCapV2 = ENTITY_CAPABILITY.NONE;
                m_nPlayCapV2 = CommonLib.Channels.Entities.PLAYBACK_CAP.NONE;
                m_nPlaySpeedCapV2 = CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.NONE;
                m_nPtzCapV2 = CommonLib.Channels.Entities.PTZ_CAP_TYPE.NONE;
                m_nResolutionCap = 0;
                m_nFrameRateCap = 0;
                m_nQualityCap = 0;

                m_nTrackID = -1;
                m_bMediaOpen = false;
                m_bConnect = false;
                m_bDisable = false;
                m_bCameraOff = false;
                m_bCovert = false;
                m_bRecord = false;
                m_bDeviceRecord = false;
                m_bMotion = false;
                m_bAlarm = false;
                m_bVideoLoss = false;
                m_bPanoramaErr = false;
                m_bNoData = false;
                m_bNoRight = false;
                m_bUserFull = false;
                m_bIV = false;
                m_bFog = false;
                m_bVA = false;
                m_bPTZautho = false;
                m_nEventStatus = EVENT_TYPE.NONE;
                m_bAudioDetect = false;
                m_bATCEnable = false;
                m_bRecordStopNotify = false;
                m_bSpeaker = false;
                m_bAudioReq = false;
                m_bMic = false;
                m_bDigitalZoom = false;
                m_bAreaZoom = false;
                m_bRealSize = false;
                m_bIVRuleInfo = false;
                m_bMotionGrid = false;
                m_bDeinterlacing = false;
                m_bFlip = false;
                m_bKeepAspectRatio = false;
                m_bFishEyeDewarpOn = false;
                m_bCrop = false; //Crop적용 status 줌 트앤틸 Crop으로 바뀜.

                m_nPbSpeed = 0;
                m_nPbCtrl = MEDIA_CONTROL.STOP; // 미디어 콘트롤 상태
                m_nVolume = 100;

                m_nCameraType = CAMERA_SUBTYPE.NONE;
                m_nInstType = CAMERA_INSTALL_TYPE.NONE;
                m_nLensType = 0;
                m_bEventLineBlink = false;

                m_strPassword = "";

                m_bPanoramaLayoutTile = false;
                m_bDigitalSign = false;
                m_bSaveProfile = false;

                m_nTranscoderProfile = TRANSCODER_PROFILE_TYPE.NONE;
                m_nProfileCap = ENTITY_CAPABILITY.NONE;

                m_nCameraViewMode = CAMERA_VIEW_MODE.UNKNOWN;

                m_nUserCap = USER_CAP.NONE;
                m_nDewarpViewMode = 0;

                posName = string.Empty;
                // Loops over Length, so the loop still covers every flag if the array is replaced
                // with one of another size.
                for (int i = 0; i < m_lstAuxOnOff.Length; i++)
                {
                    m_lstAuxOnOff[i] = false;
                }
            }
        }

        /// <summary>
        /// Plain wrapper around posName with no check, so null can be stored and returned.
        /// </summary>
        public string PosName
        {
            get
            {
                return posName;
            }
            set
            {
                posName = value;
            }
        }

        /// <summary>
        /// True only when IsPtz holds and the channel is CAMERA_IMMERVISION or dewarping is on.
        /// Example: a fisheye channel with m_bFishEyeDewarpOn true and m_nDewarpViewMode 0 makes
        /// IsPtz true through its second branch, so this is true. A hardware PTZ camera with dewarp
        /// off makes IsPtz true but this false.
        /// </summary>
        public bool IsSwPtz // Software PTZ
        {
            get
            {
                return IsPtz && (m_nChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION || m_bFishEyeDewarpOn);
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the result has two branches. The live branch needs
        /// a LIVE stream, the LIVE_PTZ user cap, a subtype other than CAMERA_IMMERVISION or
        /// CAMERA_FISHEYE, the PTZ_CONTROL unit cap, and any of pan, tilt or zoom. The other branch
        /// holds for CAMERA_IMMERVISION, or for CAMERA_FISHEYE with dewarp on and a view mode other
        /// than 2, or with DIGITAL_PTZ_PROFILE in m_nProfileCap. It ignores stream type and user
        /// cap.
        /// </summary>
        public bool IsPtz // HW Or SW Ptz
        {
            get
            {
                // Example: a standard camera on a LIVE stream, a user with LIVE_PTZ, a unit with
                // PTZ_CONTROL and only ZOOM in m_nPtzCapV2 gives true; a fisheye channel with
                // dewarp off and no DIGITAL_PTZ_PROFILE gives false.
                return (m_nStreamType == STREAM_TYPE.LIVE
                    && (m_nUserCap & USER_CAP.LIVE_PTZ) == USER_CAP.LIVE_PTZ
                    && (m_nChannelSubType != CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION && m_nChannelSubType != CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_FISHEYE)
                    && ((m_nUnitCapV2 & ENTITY_CAPABILITY.PTZ_CONTROL) == ENTITY_CAPABILITY.PTZ_CONTROL)
                    && (((m_nPtzCapV2 & CommonLib.Channels.Entities.PTZ_CAP_TYPE.PAN) == CommonLib.Channels.Entities.PTZ_CAP_TYPE.PAN)
                    || ((m_nPtzCapV2 & CommonLib.Channels.Entities.PTZ_CAP_TYPE.TILT) == CommonLib.Channels.Entities.PTZ_CAP_TYPE.TILT)
                    || ((m_nPtzCapV2 & CommonLib.Channels.Entities.PTZ_CAP_TYPE.ZOOM) == CommonLib.Channels.Entities.PTZ_CAP_TYPE.ZOOM)))
                    || (m_nChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_IMMERVISION
                    || (m_nChannelSubType == CommonLib.Channels.CHANNEL_SUB_TYPE.CAMERA_FISHEYE && ((m_bFishEyeDewarpOn && m_nDewarpViewMode != 2u) || (m_nProfileCap & ENTITY_CAPABILITY.DIGITAL_PTZ_PROFILE) == ENTITY_CAPABILITY.DIGITAL_PTZ_PROFILE)));
            }
        }
    }
}
