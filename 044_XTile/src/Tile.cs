using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Control;
using DxLibDirect3D;
using LogLib;

namespace XTile
{
    /// <summary>Whether a tile is closed for real or only hidden while its stream stays open.</summary>
    public enum CONDITION
    {
        NONE = 0,
        FAKE_CLOSED = 1,
    }

    /// <summary>
    /// The video tile: one camera stream shown in one place of the screen. It owns what the tile
    /// needs for that stream, which nothing else creates: the VideoRender that draws it, the
    /// Decoder, the AudioRender (speaker) and AudioCapture (microphone), the FilterMgr
    /// (fisheye / panomorph dewarping, defog, stabilizer), the playback bar (TilePlayback) and
    /// the figures drawn on it. Frames come in through OnMedia; the screen's decode threads call
    /// DecodeNextVideoFrame_advRen and RenderNextVideoFrame_advRen, and its render pass calls
    /// Render.
    /// </summary>
    public class Tile : BaseTile
    {
        /// <summary>Video frames received and not yet decoded; older ones are dropped past this.</summary>
        private const int MAX_QUEUED_FRAMES = 60;

        internal VideoRender m_VideoRender;
        public Decoder m_Decoder;
        public AudioRender m_AudioRender;
        public AudioCapture m_AudioCapture;
        public FilterMgr m_FilterMgr = new FilterMgr();
        private TilePlayback m_TilePlayback;
        private DxSound.Device m_rDsDevice;
        private Brush[] m_lstBrush;

        private readonly Queue<VideoFrame> m_VideoQueue = new Queue<VideoFrame>();
        private readonly object m_hDecodedLock = new object();
        private byte[] m_btDecoded = new byte[0];
        private int m_nDecodedWidth;
        private int m_nDecodedHeight;
        private bool m_bDecodedReady;
        private SYSTEM_TIME m_tDecodedRecTime;

        #region delegates the screen hands in
        public Del_NotifyReceiveMedia OnNotifyReceiveMedia;
        public Del_NotifySelectedTileStatus OnNotifySelectedTileStatus;
        public Del_RestoreDxSound Fire_RestoreDxSound;
        public Del_MediaListen Fire_MediaListen;
        public Del_MediaTalk Fire_MediaTalk;
        public Del_MediaClose Fire_MediaClose;
        public DeleInsertLogRecordStop InsertLogRecordStop;
        public DeleShowMessage ShowMessage;
        public Del_GetIVRuleInfo OnGetIVRuleInfo;
        public Del_GetVideoInfo OnGetVideoInfo;
        public DeleNotifyVerifyComplete OnNotifyVerifyComplete;
        public DeleNotifyProgress OnNotifyProgress;
        public Del_DecodedVideoFrame OnDecodedVideoFrame;

        public Del_TalkMediaData OnTalkMediaData
        {
            get { return m_AudioCapture.OnTalkMediaData; }
            set { m_AudioCapture.OnTalkMediaData = value; }
        }

        public Del_PlaybackTime OnPlaybackTime
        {
            get { return m_VideoRender.OnPlaybackTime; }
            set { m_VideoRender.OnPlaybackTime = value; }
        }
        #endregion

        #region state kept by the screen
        public bool m_bEnableIMV;
        public bool m_bProfileChanging;
        public bool m_bMergeEvent;
        public int m_nFirstFrameDecoded;
        public CONDITION m_nFakeCloseState = CONDITION.NONE;
        public LAYOUT_PATTERN m_nLayoutPattern;
        public DEFOG_MODE m_CamDefogMode;
        public uint m_nCamDefogLevel;
        public Rectangle m_XScreenFullRect
        {
            get { return m_VideoRender.m_XScreenFullRect; }
            set { m_VideoRender.m_XScreenFullRect = value; }
        }
        public Rectangle m_XScreenDispRect
        {
            get { return m_VideoRender.m_XScreenDispRect; }
            set { m_VideoRender.m_XScreenDispRect = value; }
        }
        public bool bWaitPlayback;
        public bool bReqMediaClose;
        public bool bKeepRecord;
        public bool bKeepSpeaker;
        public bool bKeepMic;
        public bool bSequenceMode;
        public bool bFullDecoding = true;
        public bool bDeblocking = true;
        public bool EnableDefog;
        public bool EnableStabilizer;
        public string PosName;
        public float X3D;
        public float Y3D;
        public float Z3D;
        public float fTileSizeRatio = 1f;
        public float MapZoomRatioRatio = 1f;
        public CommonLib.Backup.BaseReader PbReader;
        private string m_strDigitalSignPassword;
        private string m_strDigitalSignPath;
        private bool m_bVerifyingSignature;
        #endregion

        public Tile(uint nTileID,
                    DxDevice dxDevice,
                    DxSprite dxSprite,
                    DxLine dxLine,
                    DxFont dxFont,
                    Format PixFormat,
                    DxSound.Device DsDevice,
                    DxTexture[] lstTexture,
                    ref DxTexture[] lstVideoTexture,
                    ref DxTexture[] lstIVTexture,
                    ref DxTexture[] lstMetaTexture,
                    ref DxTexture[] lstFigureTexture,
                    ref DxTexture[] lstIVIDTexture)
            : base(nTileID, dxDevice, dxSprite, dxLine, dxFont, PixFormat, DsDevice, lstTexture,
                   ref lstVideoTexture, ref lstIVTexture, ref lstMetaTexture, ref lstFigureTexture, ref lstIVIDTexture)
        {
            m_rDsDevice = DsDevice;
            m_Decoder = new Decoder(m_Status, PixFormat);
            m_AudioRender = new AudioRender(m_Status, DsDevice);
            m_AudioCapture = new AudioCapture(m_Status);
        }

        /// <summary>
        /// Keeps the device objects (base) and builds the VideoRender on them, with its three
        /// output buffers.
        /// </summary>
        public override void InitDirect3D(DxDevice dxDevice, DxSprite dxSprite, DxLine dxLine, DxFont dxFont, DxTexture[] lstTexture,
                                          ref DxTexture[] lstVideoTexture, ref DxTexture[] lstIVTexture, ref DxTexture[] lstMetaTexture,
                                          ref DxTexture[] lstFigureTexture, ref DxTexture[] lstIVIDTexture)
        {
            base.InitDirect3D(dxDevice, dxSprite, dxLine, dxFont, lstTexture, ref lstVideoTexture, ref lstIVTexture, ref lstMetaTexture, ref lstFigureTexture, ref lstIVIDTexture);
            bool bRebuild = m_VideoRender != null;
            if (m_VideoRender != null)
                m_VideoRender.Dispose();
            m_VideoRender = new VideoRender(m_Status, dxDevice, dxSprite, dxLine, dxFont, m_PixFormat, lstTexture,
                                            ref lstVideoTexture, ref lstIVTexture, ref lstMetaTexture, ref lstFigureTexture, ref lstIVIDTexture);
            for (int i = 0; i < m_VideoRender.m_lstVideoOutBuf.Length; i++)
                m_VideoRender.m_lstVideoOutBuf[i] = new VideoOutBuffer();
            // a rebuilt render (device reset) keeps the tile's settings, place and brushes
            if (bRebuild)
            {
                m_VideoRender.SetXParams(m_Params);
                m_VideoRender.SetTileRect(m_TileRect, m_DxDeviceSize, m_TileRect);
                m_VideoRender.SetCommonResource(m_lstBrush);
            }
        }

        public override void Dispose()
        {
            MediaClose();
            if (m_TilePlayback != null) m_TilePlayback.Dispose();
            m_TilePlayback = null;
            m_AudioCapture.Dispose();
            m_AudioRender.Dispose();
            m_Decoder.Dispose();
            m_VideoRender.Dispose();
            base.Dispose();
        }

        #region layout and drawing
        public override void SetTileRect(Rectangle TileRect, Size DxDeviceRect)
        {
            base.SetTileRect(TileRect, DxDeviceRect);
            m_VideoRender.SetTileRect(TileRect, DxDeviceRect, TileRect);
        }

        public override void SetXParams(XParams Params)
        {
            base.SetXParams(Params);
            m_VideoRender.SetXParams(Params);
            m_Decoder.m_nViewerType = Params.nViewerType;
            m_Status.m_bKeepAspectRatio = Params.bKeepAspectRatio;
            if (m_TilePlayback != null) m_TilePlayback.Set_XParams(Params);
        }

        public XParams GetParams()
        {
            return m_Params;
        }

        public override bool bSetupMode
        {
            get { return m_bSetupMode; }
            set { m_bSetupMode = value; m_VideoRender.bSetupMode = value; }
        }

        public override bool bFullScreen
        {
            get { return m_Status.m_bFullScreen; }
            set { m_Status.m_bFullScreen = value; m_VideoRender.SetFullScreen(value); }
        }

        public override bool bKeepAspectRatio
        {
            get { return m_Status.m_bKeepAspectRatio; }
            set { m_Status.m_bKeepAspectRatio = value; m_VideoRender.SetAspectRatio(value); }
        }

        public override bool bSelected
        {
            get { return m_Status.m_bSelect; }
            set
            {
                m_Status.m_bSelect = value;
                if (value) m_VideoRender.RefrehSelectedTick();
            }
        }

        public override void Render(bool bSelectedScreen)
        {
            // a tile out of sight (the others while one is full screen) is not drawn over the shown ones
            if (!m_Status.m_bVisible)
                return;
            m_VideoRender.Render(bSelectedScreen);
            if (m_TilePlayback != null && m_Status.m_bLivePlayback)
                m_TilePlayback.Render(m_TileRect);
        }

        public override REGION_TYPE FindRegion(int nX, int nY)
        {
            if (!m_TileRect.Contains(nX, nY))
                return REGION_TYPE.NONE;
            Point local = new Point(nX - m_TileRect.Left, nY - m_TileRect.Top);
            if (m_VideoRender.UpArrowRect.Contains(local)) return REGION_TYPE.ARROW_UP;
            if (m_VideoRender.DownArrowRect.Contains(local)) return REGION_TYPE.ARROW_DOWN;
            if (m_VideoRender.LeftArrowRect.Contains(local)) return REGION_TYPE.ARROW_LEFT;
            if (m_VideoRender.RightArrowRect.Contains(local)) return REGION_TYPE.ARROW_RIGHT;
            return REGION_TYPE.TILE;
        }

        public Rectangle DispRect { get { return m_VideoRender.DispRect; } }
        public DxVector3 vecTile3DPos { get { return m_VideoRender.m_vecTile3DPos; } }
        public REGION_TYPE ArrowStatus { set { m_VideoRender.SetArrowStatus(value); } }

        public void Set3DPointInMap(float X, float Y, float Z)
        {
            m_VideoRender.Set3DPointInMap(X, Y, Z);
        }

        public void SetCommonResource(Brush[] lstBrush)
        {
            m_lstBrush = lstBrush;
            m_VideoRender.SetCommonResource(lstBrush);
        }

        public void SetOSD_Size(int FontSize, int IconSize)
        {
            m_VideoRender.SetOSD_Size(FontSize, IconSize);
        }

        public void CheckTexture()
        {
            m_VideoRender.CheckTexture();
        }

        public bool bRestore
        {
            get { return m_VideoRender.bRestore; }
            set { m_VideoRender.bRestore = value; }
        }

        public void GetCaptureImage(ref int nWidth, ref int nHeight, ref byte[] btFrame)
        {
            m_VideoRender.GetCaptureImage(ref nWidth, ref nHeight, ref btFrame);
        }

        public void SetTileEventColor(Color color_DeviceSensor, Color color_CameraMotionDetect, Color color_CameraVideoLoss,
            Color color_CameraVideoAnalysis, Color color_CameraAudioDetect, Color color_External, Color color_Intrusion,
            Color color_VA_Dwell, Color color_VA_Occupy, Color color_FogDetect)
        {
            // The event line takes the colour of the event the tile shows.
            if (m_Status.m_bExternalEvent) m_Status.m_color_EventColor = color_External;
            else if (m_Status.m_bAlarm) m_Status.m_color_EventColor = color_DeviceSensor;
            else if (m_Status.m_bMotion) m_Status.m_color_EventColor = color_CameraMotionDetect;
            else if (m_Status.m_bVideoLoss) m_Status.m_color_EventColor = color_CameraVideoLoss;
            else if (m_Status.m_bIV) m_Status.m_color_EventColor = color_Intrusion;
            else if (m_Status.m_bVA) m_Status.m_color_EventColor = color_CameraVideoAnalysis;
            else if (m_Status.m_bAudioDetect) m_Status.m_color_EventColor = color_CameraAudioDetect;
            else if (m_Status.m_bFog) m_Status.m_color_EventColor = color_FogDetect;
            m_Status.m_bEventColorChanged = true;
        }
        #endregion

        #region stream state
        public Guid nCamUID { get { return m_Status.m_CamUuid; } set { m_Status.m_CamUuid = value; } }
        public Guid nDeviceUID { get { return m_Status.m_DeviceUuid; } set { m_Status.m_DeviceUuid = value; } }
        public uint nMediaID { get { return m_Status.m_nMediaID; } set { m_Status.m_nMediaID = value; } }
        public STREAM_TYPE nStreamType { get { return m_Status.m_nStreamType; } set { m_Status.m_nStreamType = value; } }
        public uint nCurProfile { get { return m_Status.m_nCurProfile; } set { m_Status.m_nCurProfile = value; } }
        public int nDispLevel { get { return m_Status.m_nDispLevel; } set { m_Status.m_nDispLevel = value; } }
        public USER_CAP nUserCap { get { return m_Status.m_nUserCap; } set { m_Status.m_nUserCap = value; } }
        public SYSTEM_TIME tRecTime { get { return m_VideoRender.tRecTime; } set { m_VideoRender.tRecTime = value; } }

        public bool bMediaOpen { get { return m_Status.m_bMediaOpen; } set { m_Status.m_bMediaOpen = value; } }
        public bool bMediaRecved { get { return m_Status.m_bMediaRecved; } set { m_Status.m_bMediaRecved = value; } }
        public bool bConnect { get { return m_Status.m_bConnect; } set { m_Status.m_bConnect = value; } }
        public bool bDisable { get { return m_Status.m_bDisable; } set { m_Status.m_bDisable = value; } }
        public bool bCameraOff { get { return m_Status.m_bCameraOff; } set { m_Status.m_bCameraOff = value; } }
        public bool bCovert { get { return m_Status.m_bCovert; } set { m_Status.m_bCovert = value; } }
        public bool bVideoLoss { get { return m_Status.m_bVideoLoss; } set { m_Status.m_bVideoLoss = value; } }
        public bool bUserFull { get { return m_Status.m_bUserFull; } set { m_Status.m_bUserFull = value; } }
        public bool bRecord { get { return m_Status.m_bRecord; } set { m_Status.m_bRecord = value; } }
        public bool bDeviceRecord { get { return m_Status.m_bDeviceRecord; } set { m_Status.m_bDeviceRecord = value; } }
        public bool bAudioReq { get { return m_Status.m_bAudioReq; } set { m_Status.m_bAudioReq = value; } }
        public bool bOSD { get { return m_Status.m_bOSD; } set { m_Status.m_bOSD = value; } }
        public bool bPtzMenu { get { return m_Status.m_bPtzMenu; } set { m_Status.m_bPtzMenu = value; } }
        public bool bFlip { get { return m_Status.m_bFlip; } set { m_Status.m_bFlip = value; } }
        public bool bDeinterlacing { get { return m_Status.m_bDeinterlacing; } set { m_Status.m_bDeinterlacing = value; } }
        public bool bRealSize { get { return m_Status.m_bRealSize; } set { m_Status.m_bRealSize = value; } }
        public bool bMotionGrid { get { return m_Status.m_bMotionGrid; } set { m_Status.m_bMotionGrid = value; } }
        public bool bSaveProfile { get { return m_Status.m_bSaveProfile; } set { m_Status.m_bSaveProfile = value; } }
        public bool bDisplayIvRule { get { return m_VideoRender.m_bDisplayIvRule; } set { m_VideoRender.m_bDisplayIvRule = value; m_bDisplayIvRule = value; } }

        public bool bEnableFisheye
        {
            get { return m_bEnableFisheye; }
            set { m_bEnableFisheye = value; m_Status.m_bFishEyeDewarpOn = value; }
        }

        public int nBrightness { get { return m_Status.m_nBrightness; } set { m_Status.m_nBrightness = value; } }
        public int nContrast { get { return m_Status.m_nContrast; } set { m_Status.m_nContrast = value; } }

        public int nVolume
        {
            get { return m_Status.m_nVolume; }
            set { m_Status.m_nVolume = value; m_AudioRender.SetVolume(value); }
        }

        /// <summary>Speaker on or off: on asks the screen to listen, off stops the sound.</summary>
        public bool bSpeaker
        {
            get { return m_Status.m_bSpeaker; }
            set
            {
                if (m_Status.m_bSpeaker == value) return;
                m_Status.m_bSpeaker = value;
                if (Fire_MediaListen != null) Fire_MediaListen(this, value);
            }
        }

        /// <summary>Microphone on or off: on starts capturing and asks the screen to talk.</summary>
        public bool bMic
        {
            get { return m_Status.m_bMic; }
            set
            {
                if (m_Status.m_bMic == value) return;
                m_Status.m_bMic = value;
                if (value) m_AudioCapture.CreateCaptureBuffer();
                else m_AudioCapture.Dispose();
                if (Fire_MediaTalk != null) Fire_MediaTalk(this, value);
            }
        }

        /// <summary>The camera the tile shows: profiles, names, identity, state and capabilities.</summary>
        public void SetCameraInfo(uint nProfileHigh, uint nProfileLow, string strName, string strName2, string strAddress, Guid CamUuid, Guid DeviceUuid,
                                  ENTITY_STATUS nStatus, ENTITY_CAPABILITY nCap, CommonLib.Channels.CHANNEL_SUB_TYPE nChannelSubType,
                                  CommonLib.Channels.Entities.PTZ_INSTALL_TYPE nInstType, uint nLensType, bool bDisable)
        {
            m_Status.m_nProfileHigh = nProfileHigh;
            m_Status.m_nProfileLow = nProfileLow;
            m_Status.m_strCamName = strName;
            m_Status.m_strCamName2 = strName2;
            m_Status.m_strCamNameExt = strAddress;
            m_Status.m_CamUuid = CamUuid;
            m_Status.m_DeviceUuid = DeviceUuid;
            m_Status.m_nUnitCapV2 = nCap;
            m_Status.m_nChannelSubType = nChannelSubType;
            m_Status.m_nPtzInstType = nInstType;
            m_Status.m_nLensType = nLensType;
            m_Status.m_bDisable = bDisable;
            m_Status.m_bCovert = (nCap & ENTITY_CAPABILITY.COVERT_CAMERA) == ENTITY_CAPABILITY.COVERT_CAMERA;
            m_Status.m_bCameraOff = (nCap & ENTITY_CAPABILITY.NOVIDEO) == ENTITY_CAPABILITY.NOVIDEO;
        }

        public void SetUserCap(USER_CAP nUserCap)
        {
            m_Status.m_nUserCap = nUserCap;
        }

        public void SetCameraCapability(ENTITY_CAPABILITY nCap, CommonLib.Channels.Entities.PTZ_CAP_TYPE nPtzCap)
        {
            m_Status.m_nUnitCapV2 = nCap;
            m_Status.m_nPtzCapV2 = nPtzCap;
        }

        public void SetLiveEntityInfo(CODEC_TYPE nVideoCodecCap, CODEC_TYPE nAudioCodecCap)
        {
            m_Status.m_nVideoCodec = nVideoCodecCap;
            m_Status.m_nAudioCodec = nAudioCodecCap;
        }

        public void SetPlaybackEntityInfo(CommonLib.Channels.Entities.PLAYBACK_CAP nPlayCap, CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP nSpeedCap, CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP nSlowSpeedCap)
        {
            m_Status.m_nPlayCapV2 = nPlayCap;
            m_Status.m_nPlaySpeedCapV2 = nSpeedCap;
            m_Status.m_nPlaySpeedSlowCapV2 = nSlowSpeedCap;
        }

        public void SetTalkEntityInfo(CODEC_TYPE nCodec, int nSampleRate, short nBitsPerSample, short nChannel, int nFrameSize)
        {
            m_Status.m_nTalkCodec = nCodec;
            m_Status.m_nTalkSampleRate = nSampleRate;
            m_Status.m_nTalkBitsPerSample = nBitsPerSample;
            m_Status.m_nTalkChannel = nChannel;
            m_Status.m_nTalkFrameSize = nFrameSize;
        }

        public void SetPlaybackProfile(TRANSCODER_PROFILE_TYPE nProfile)
        {
            m_Status.m_nTranscoderProfile = nProfile;
        }

        public void SetProfileInfo(int cropX, int cropY, int cropWidth, int cropHeight, int lensWidth, int lensHeight, bool truncated,
                                   ENTITY_CAPABILITY nProfileCap, CAMERA_VIEW_MODE nCameraViewMode)
        {
            m_Status.m_nProfileCap = nProfileCap;
            m_Status.m_nCameraViewMode = nCameraViewMode;
            m_VideoRender.SetProfileInfo(cropX, cropY, cropWidth, cropHeight, lensWidth, lensHeight, truncated);
            m_FilterMgr.SetLensSize(lensWidth, lensHeight);
        }

        public void SetIVRuleInfo(IVRuleInfo RuleInfo)
        {
            m_VideoRender.SetIVRuleInfo(RuleInfo);
        }

        public void SetRestoreDxSound()
        {
            if (Fire_RestoreDxSound != null) Fire_RestoreDxSound();
        }

        public void RestoreDxSound(DxSound.Device DsDevice)
        {
            m_rDsDevice = DsDevice;
            m_AudioRender.RestoreDxSound(DsDevice);
        }
        #endregion

        #region media
        /// <summary>
        /// Opens the tile for a stream: the status takes the stream's identity and the tile waits
        /// for its first frame.
        /// </summary>
        public bool MediaOpen(STREAM_TYPE nStreamType, Guid nDeviceUID, Guid nCamUID, uint nProfile, uint nMediaID, SYSTEM_TIME tStart,
                              bool bLivePlayback, int nTrackID, CommonLib.Channels.CHANNEL_SUB_TYPE nChannelSubType)
        {
            lock (m_VideoQueue)
                m_VideoQueue.Clear();
            m_Status.m_nStreamType = nStreamType;
            m_Status.m_DeviceUuid = nDeviceUID;
            m_Status.m_CamUuid = nCamUID;
            m_Status.m_nCurProfile = nProfile;
            m_Status.m_nMediaID = nMediaID;
            m_Status.m_nTrackID = nTrackID;
            m_Status.m_nChannelSubType = nChannelSubType;
            m_Status.m_bLivePlayback = bLivePlayback;
            m_Status.m_bMediaOpen = true;
            m_Status.m_bMediaRecved = false;
            m_Status.m_bVideoLoss = false;
            m_Status.m_bNoData = false;
            m_Status.m_bTearDown = false;
            m_Status.m_tMediaOpenTick = Win32API.GetTickCount();
            m_nFakeCloseState = CONDITION.NONE;
            m_nFirstFrameDecoded = 0;
            bReqMediaClose = false;
            if (tStart.wYear > 0)
                m_VideoRender.tRecTime = tStart;
            return true;
        }

        /// <summary>
        /// Opens the tile for a recorded file (backup player): the file name and its password go
        /// to the status, the rest as for a stream.
        /// </summary>
        public bool MediaOpen(STREAM_TYPE nStreamType, string strFileName, Guid nCamUID, uint nMediaID, SYSTEM_TIME tStart, bool bFakeToggle,
                              CommonLib.Channels.CHANNEL_SUB_TYPE nChannelSubType, string strPassword)
        {
            m_Status.m_strFileName = strFileName;
            m_Status.m_strPassword = strPassword;
            return MediaOpen(nStreamType, Guid.Empty, nCamUID, 0, nMediaID, tStart, false, 0, nChannelSubType);
        }

        /// <summary>Asks the screen to change playback (play, pause, speed, seek) of this tile's stream.</summary>
        public void MediaControl(MEDIA_CONTROL nControl, int nSpeed, SYSTEM_TIME tStart, int TrackID)
        {
            m_Status.m_nPbCtrl = nControl;
            m_Status.m_nPbSpeed = nSpeed;
            m_Status.m_nTrackID = TrackID;
            BufferFlush(false);
            if (tStart.wYear > 0)
                m_VideoRender.tRecTime = tStart;
        }

        /// <summary>Closes the stream on the tile: the decoder, sound and queued frames go.</summary>
        public void MediaClose()
        {
            m_Status.m_bTearDown = true;
            if (m_Status.m_bMic) bMic = false;
            m_Status.m_bSpeaker = false;
            BufferFlush(false);
            m_Decoder.Release();
            m_Decoder.ResetTotalVideo();
            m_VideoRender.ReleaseVideoTexture();
            m_VideoRender.TileReset();
            m_Status.m_bMediaOpen = false;
            m_Status.m_bMediaRecved = false;
            m_Status.m_bConnect = false;
            m_Status.m_bRecord = false;
            m_nFakeCloseState = CONDITION.NONE;
        }

        /// <summary>Hides the tile while its stream stays open (decoding stops).</summary>
        public void MediaCloseFakeTile()
        {
            m_nFakeCloseState = CONDITION.FAKE_CLOSED;
            m_Status.m_bFakeMediaClosed = true;
            BufferFlush(false);
        }

        public void MediaCloseHideTile()
        {
            MediaCloseFakeTile();
            m_bHide = true;
        }

        /// <summary>
        /// Local recording of the stream on or off; the file names are the recorder's, the tile
        /// keeps the state and tells the screen when it stops.
        /// </summary>
        public void MediaRecord(bool bRecord, string strFilePath, string strFileName, string strDevName, string strCamName, string strPassword, RECORD_FILE_TYPE nRecType, int nDuration = 0)
        {
            bool bWasRecording = m_Status.m_bRecord;
            m_Status.m_bRecord = bRecord;
            if (bWasRecording && !bRecord && InsertLogRecordStop != null)
                InsertLogRecordStop(this);
        }

        public override void BufferFlush(bool bKeepNoBuffering)
        {
            lock (m_VideoQueue)
                m_VideoQueue.Clear();
            lock (m_hDecodedLock)
                m_bDecodedReady = false;
            m_Decoder.bWaitNextIFrame = true;
        }

        /// <summary>
        /// Takes a stream's media: video frames are queued for the decode thread, audio goes to the
        /// speaker when it is on. Returns 0.
        /// </summary>
        public int OnMedia(MediaObj MedObj)
        {
            if (MedObj == null || !m_Status.m_bMediaOpen || m_Status.m_bTearDown)
                return 0;
            bool bFirst = !m_Status.m_bMediaRecved;
            foreach (BaseFrame frame in MedObj.m_lstFrame)
            {
                VideoFrame vFrame = frame as VideoFrame;
                if (vFrame != null)
                {
                    lock (m_VideoQueue)
                    {
                        // an I-frame starts a new group: what is still queued can go
                        if (m_VideoQueue.Count >= MAX_QUEUED_FRAMES)
                            m_VideoQueue.Clear();
                        m_VideoQueue.Enqueue(vFrame);
                    }
                    m_nReceivedFPS_calc++;
                    m_nBandwidth_calc += vFrame.nLength;
                    m_nTotalRcvFPS++;
                    m_nLastTimeStamp = vFrame.m_nTimeStamp;
                    m_nLastRecievedFrameTime = Win32API.GetTickCount();
                    m_Status.m_bMediaRecved = true;
                    m_Status.m_bConnect = true;
                    m_Status.m_bVideoLoss = false;
                    continue;
                }
                AudioFrame aFrame = frame as AudioFrame;
                if (aFrame != null && m_Status.m_bSpeaker)
                {
                    int nSampleRate;
                    byte[] btPcm = m_Decoder.DecodeAudio(aFrame, out nSampleRate);
                    if (btPcm != null)
                        m_AudioRender.OnAudio(nSampleRate, 16, (short)Math.Max(1, aFrame.m_nChannel), btPcm);
                }
            }
            if (bFirst && m_Status.m_bMediaRecved && OnNotifyReceiveMedia != null)
                OnNotifyReceiveMedia(this);
            return 0;
        }

        /// <summary>
        /// Decodes the next queued video frame (decode thread): the frame goes to the decoder with
        /// its 20-byte head, and the picture comes back as 32-bit pixels, kept until
        /// RenderNextVideoFrame_advRen hands it to the VideoRender.
        /// </summary>
        public void DecodeNextVideoFrame_advRen()
        {
            if (m_nFakeCloseState == CONDITION.FAKE_CLOSED)
                return;
            VideoFrame frame = null;
            lock (m_VideoQueue)
            {
                if (m_VideoQueue.Count > 0)
                    frame = m_VideoQueue.Dequeue();
            }
            if (frame == null || frame.m_btFrame == null || frame.m_btFrame.Length == 0)
                return;

            bool bKey = frame.m_nFrameType == FRAME_TYPE.I_FRAME || frame.m_nFrameType == FRAME_TYPE.IFRAME;
            if (m_Decoder.bWaitNextIFrame && !bKey && m_Decoder.m_pVDecID == IntPtr.Zero)
                return;
            if (m_Status.m_nVideoCodec == CODEC_TYPE.NONE)
                m_Status.m_nVideoCodec = frame.m_nCodecType;

            // the received size; a sequence header in the frame says it again (BitReader)
            XTile.RECV_WIDTH = frame.m_nWidth;
            XTile.RECV_HEIGHT = frame.m_nHeight;
            byte[] btIn = MakeChunk(frame, bKey);
            GCHandle hIn = GCHandle.Alloc(btIn, GCHandleType.Pinned);
            int nRet;
            try
            {
                nRet = m_Decoder.PushVideoFrame(hIn.AddrOfPinnedObject(), btIn.Length, (int)(bKey ? FRAME_TYPE.I_FRAME : FRAME_TYPE.P_FRAME), m_Status.m_bDeinterlacing, bDeblocking);
            }
            finally
            {
                hIn.Free();
            }
            if (nRet != 0)
            {
                m_nLossFPS_calc++;
                return;
            }

            int nWidth = m_Decoder.nWidth, nHeight = m_Decoder.nHeight;
            if (nWidth <= 0 || nHeight <= 0)
                return;
            int nPitch = nWidth * 4;
            byte[] btOut = new byte[nPitch * nHeight];
            int nOutLen = btOut.Length;
            GCHandle hOut = GCHandle.Alloc(btOut, GCHandleType.Pinned);
            try
            {
                nRet = m_Decoder.GetVideoFrame(nPitch, hOut.AddrOfPinnedObject(), 1, m_Status.m_bDeinterlacing, ref nOutLen, m_Decoder.m_nFourCC);
            }
            finally
            {
                hOut.Free();
            }
            if (nRet != 0)
            {
                m_nLossFPS_calc++;
                return;
            }
            SetDecodedFrame(nWidth, nHeight, btOut, frame.m_tRecTime);
        }

        /// <summary>The frame as the decoder takes it: FrameHead, then the coded bytes.</summary>
        private byte[] MakeChunk(VideoFrame frame, bool bKey)
        {
            FrameHead head = new FrameHead();
            head.m_nFrameType = bKey ? FRAME_TYPE.VIDEO_I_FRAME : FRAME_TYPE.P_FRAME;
            head.m_nDataSequence = (ushort)frame.m_nSequence;
            head.m_nWidth = frame.m_nWidth;
            head.m_nHeight = frame.m_nHeight;
            head.m_nTimeStamp = frame.m_nTimeStamp;
            head.m_nDataLength = (uint)frame.m_btFrame.Length;
            head.m_nFrameRate = (ushort)frame.m_nFrameRate;
            head.m_nCodec = (byte)frame.m_nCodecType;
            head.m_nVideoFlag = (byte)(frame.m_nCodecType == CODEC_TYPE.H264 ? DvrConfig.VideoFrameFlag.H264_STREAM :
                                       frame.m_nCodecType == CODEC_TYPE.H265 ? DvrConfig.VideoFrameFlag.H265_STREAM : DvrConfig.VideoFrameFlag.NONE);
            byte[] bt = new byte[FrameHead.SIZE + frame.m_btFrame.Length];
            GCHandle h = GCHandle.Alloc(bt, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(head, h.AddrOfPinnedObject(), false);
            }
            finally
            {
                h.Free();
            }
            Buffer.BlockCopy(frame.m_btFrame, 0, bt, FrameHead.SIZE, frame.m_btFrame.Length);
            return bt;
        }

        /// <summary>
        /// Keeps a decoded picture (32-bit pixels, rows packed) for the next
        /// RenderNextVideoFrame_advRen, and tells OnDecodedVideoFrame.
        /// </summary>
        public void SetDecodedFrame(int nWidth, int nHeight, byte[] btPixels, SYSTEM_TIME tRecTime)
        {
            lock (m_hDecodedLock)
            {
                m_nDecodedWidth = nWidth;
                m_nDecodedHeight = nHeight;
                m_btDecoded = btPixels;
                m_tDecodedRecTime = tRecTime;
                m_bDecodedReady = true;
            }
            m_nDecFPS_calc++;
            if (m_nFirstFrameDecoded < int.MaxValue) m_nFirstFrameDecoded++;
            if (OnDecodedVideoFrame != null)
                OnDecodedVideoFrame(m_Status.m_nMediaID, (ushort)nWidth, (ushort)nHeight, tRecTime, btPixels);
        }

        /// <summary>
        /// Hands the last decoded picture to the VideoRender (render side of the decode thread):
        /// it goes into the next of the render's output buffers, which the next Render draws.
        /// </summary>
        public void RenderNextVideoFrame_advRen()
        {
            byte[] btPixels;
            int nWidth, nHeight;
            SYSTEM_TIME tRecTime;
            lock (m_hDecodedLock)
            {
                if (!m_bDecodedReady)
                    return;
                m_bDecodedReady = false;
                btPixels = m_btDecoded;
                nWidth = m_nDecodedWidth;
                nHeight = m_nDecodedHeight;
                tRecTime = m_tDecodedRecTime;
            }

            // Filters (defog, stabilizer, dewarping) work on the picture before it is shown.
            if (EnableDefog || EnableStabilizer || m_bEnableFisheye || m_bEnableIMV)
                btPixels = RunFilters(btPixels, nWidth, nHeight);

            lock (m_VideoRender.VideoTxtLock)
            {
                if (!m_VideoRender.CheckVideoTexture(nWidth, nHeight))
                    return;
                VideoOutBuffer[] bufs = m_VideoRender.m_lstVideoOutBuf;
                int nLength = nWidth * nHeight * 4 + sizeof(double) * 2;
                // A new size gets new buffers (black), so no slot holds a picture of another size;
                // the render side then has nothing older to show than the picture written now.
                if (bufs[0].m_btVideoBuf.Length != nLength)
                {
                    foreach (VideoOutBuffer buf in bufs)
                    {
                        buf.m_btVideoBuf = new byte[nLength];
                        buf.m_nVideoBufStartIdx = 0;
                    }
                    m_VideoRender.m_nVideoBufEndIdx = m_VideoRender.m_nVideoBufFrontIdx;
                }
                int nNext = (m_VideoRender.m_nVideoBufFrontIdx + 1) % bufs.Length;
                Buffer.BlockCopy(btPixels, 0, bufs[nNext].m_btVideoBuf, 0, Math.Min(btPixels.Length, nLength - sizeof(double) * 2));
                m_VideoRender.m_nVideoBufFrontIdx = nNext;
            }
            if (tRecTime.wYear > 0)
                m_VideoRender.SetRecordTime(tRecTime);
            m_Status.m_nImgWidth = nWidth;
            m_Status.m_nImgHeight = nHeight;
        }

        private byte[] RunFilters(byte[] btPixels, int nWidth, int nHeight)
        {
            if (EnableDefog)
            {
                m_FilterMgr.CreateDefog(nWidth, nHeight);
                GCHandle h = GCHandle.Alloc(btPixels, GCHandleType.Pinned);
                try { m_FilterMgr.RunDefog(h.AddrOfPinnedObject(), h.AddrOfPinnedObject()); }
                finally { h.Free(); }
            }
            if (EnableStabilizer)
            {
                m_FilterMgr.CreateStabilizer(nWidth, nHeight);
                GCHandle h = GCHandle.Alloc(btPixels, GCHandleType.Pinned);
                try { m_FilterMgr.RunStabilizer(h.AddrOfPinnedObject(), h.AddrOfPinnedObject()); }
                finally { h.Free(); }
            }
            return btPixels;
        }
        #endregion

        #region zoom, figures, grid
        public void SetDigitalZoom(bool bDigitalZoom, bool bReset, ref float fRatio)
        {
            bDigitalZoom = bDigitalZoom && !bReset;
            this.bDigitalZoom = bDigitalZoom;
            if (!bDigitalZoom || bReset)
                fRatio = 1f;
            m_Status.m_fDzRatio = fRatio;
            m_VideoRender.SetDigitalZoomRatio(fRatio);
        }

        public void GetDigitalZoomCenter(ref float fX, ref float fY)
        {
            DxVector3 center = m_VideoRender.DzTCenterPos;
            fX = center.X;
            fY = center.Y;
        }

        public void SetAreaZoomRect(int nX, int nY, int nWidth, int nHeight, bool bAreaZoom)
        {
            this.bAreaZoom = bAreaZoom;
            m_VideoRender.AreaZoomRect = new Rectangle(nX, nY, nWidth, nHeight);
        }

        public FIGURE_MODE nFigureMode { get { return m_VideoRender.nFigureMode; } set { m_VideoRender.nFigureMode = value; } }
        public FIGURE_SCREEN_TYPE nFigureScreenType { get { return m_VideoRender.nFigureScreenType; } set { m_VideoRender.nFigureScreenType = value; } }
        public Figure.FIGURE_TYPE SelectedFigureType { get { return m_VideoRender.SelectedFigureType; } }
        public Figure.EVENT_TYPE SelectedFigureEvent { get { return m_VideoRender.SelectedFigureEvent; } }
        public SYSTEM_TIME SelectedFigureTimeStart { get { return m_VideoRender.SelectedFigureTimeStart; } }
        public SYSTEM_TIME SelectedFigureTimeEnd { get { return m_VideoRender.SelectedFigureTimeEnd; } }

        public void ResetFigure() { m_VideoRender.ResetFigure(true, true); }
        public List<Figure> GetFigures() { return m_VideoRender.GetFigures(); }
        public void SetFigureList(List<Figure> lstFigures) { m_VideoRender.SetFigureList(lstFigures); }
        public void DelSelectedFigure() { m_VideoRender.DelSelecteFigure(); }
        public void SetFigureTime(SYSTEM_TIME tStart, SYSTEM_TIME tEnd) { m_VideoRender.SetFigureTime(tStart, tEnd); }
        public void SetFigureEvent(Figure.EVENT_TYPE nEventType) { m_VideoRender.SetFigureEvent(nEventType); }
        public void SetMotionGrid(int nCol, int nRow, byte[,] ucGrid) { m_VideoRender.SetMotionGrid(nCol, nRow, ucGrid); }
        public void GetMotionGrid(ref int nCol, ref int nRow, ref byte[,] ucGrid) { m_VideoRender.GetMotionGrid(ref nCol, ref nRow, ref ucGrid); }
        public void SetHeatmap(int col, int raw, Color[,] ColorArray) { m_VideoRender.SetHeatmap(col, raw, ColorArray); }
        public void ClearHeatmap() { m_VideoRender.ClearHeatmap(); }

        /// <summary>A point on the tile in video pixels (for auto-lock on a spot of the picture).</summary>
        public Point Get_AutoLockPoint(int X, int Y)
        {
            Rectangle disp = m_VideoRender.DispRect;
            if (disp.Width == 0 || disp.Height == 0 || m_Status.m_nImgWidth == 0 || m_Status.m_nImgHeight == 0)
                return Point.Empty;
            return new Point((X - disp.Left) * m_Status.m_nImgWidth / disp.Width, (Y - disp.Top) * m_Status.m_nImgHeight / disp.Height);
        }

        /// <summary>
        /// How much a picture of the given size is scaled down for this tile (1, 2 or 4): by the
        /// whole factor it is larger than the tile, unless the tile decodes in full.
        /// </summary>
        public int GetImageDevideValue(int nWidth, int nHeight)
        {
            if (bFullDecoding || nWidth <= 0 || nHeight <= 0 || m_TileRect.Width == 0 || m_TileRect.Height == 0)
                return 1;
            int nDevide = Math.Min(nWidth / m_TileRect.Width, nHeight / m_TileRect.Height);
            return nDevide >= 4 ? 4 : nDevide >= 2 ? 2 : 1;
        }

        public bool CheckIMVPanomorphImage()
        {
            return m_Status.m_nImgWidth > 0 && m_Status.m_nImgWidth == m_Status.m_nImgHeight;
        }
        #endregion

        #region playback bar
        public void InitTilePlayBack(DxDevice dxDevice)
        {
            if (m_TilePlayback == null)
                m_TilePlayback = new TilePlayback(dxDevice, m_Status, m_Params);
            else
                m_TilePlayback.InitGraphics(dxDevice);
        }

        public void SetTilePlayBackActive(bool bActive)
        {
            m_Status.m_bLivePlayback = bActive;
        }

        public PLAYBACK_CONTROL Mouse_Down_For_Playback(MouseEventArgs e)
        {
            if (m_TilePlayback == null || !m_Status.m_bLivePlayback)
                return PLAYBACK_CONTROL.NONE;
            return m_TilePlayback.On_MouseDown(e);
        }
        #endregion

        #region digital signature of a backup file
        public void SetDigitalSignitureInfo(string strPassword, string strPath)
        {
            m_strDigitalSignPassword = strPassword;
            m_strDigitalSignPath = strPath;
            m_Status.m_strPassword = strPassword;
        }

        /// <summary>
        /// Checks the signed backup file the tile plays (SetDigitalSignitureInfo) against its
        /// signature on a worker thread, reporting progress and the result; a file that cannot be
        /// checked counts as not verified.
        /// </summary>
        public void Request_verifySignature()
        {
            string strPath = m_strDigitalSignPath;
            m_bVerifyingSignature = true;
            System.Threading.Thread th = new System.Threading.Thread(() =>
            {
                bool bVerified = false;
                try
                {
                    CommonLib.Backup.VerifySignature verify = new CommonLib.Backup.VerifySignature(strPath);
                    verify.NotifyProgress = p => { if (m_bVerifyingSignature && OnNotifyProgress != null) OnNotifyProgress(p); };
                    if (verify.init_Signature())
                        bVerified = verify.verifyingSignature() == 1;
                    verify.Close();
                }
                catch (Exception e)
                {
                    LogManager.OutputDebugString(LOG_LEVEL.LEVEL_ERROR, this, "[EXCEPTION] Tile.Request_verifySignature : " + e.Message);
                }
                m_Status.m_bDigitalSign = bVerified;
                if (m_bVerifyingSignature && OnNotifyVerifyComplete != null)
                    OnNotifyVerifyComplete(bVerified);
                m_bVerifyingSignature = false;
            });
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>Stops reporting the running check; its result is dropped.</summary>
        public void Cancel_verifySignature()
        {
            m_bVerifyingSignature = false;
        }
        #endregion
    }
}
