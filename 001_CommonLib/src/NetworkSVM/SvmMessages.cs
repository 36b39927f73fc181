using System;

using CommonLib.SVM;

namespace CommonLib
{
    // The message objects that the wall controller's packets (CommonLib.NetworkSVM) become when
    // they travel in a RequestObj/EventObj; each carries the fields of its packet struct.

    /// <summary>One monitor's layout (structMonitorLayoutInfo as a message).</summary>
    [Serializable]
    public class MonitorLayoutInfo : BaseObj
    {
        public uint m_nMonitorIndex;
        public MONITOR_ITEM_TYPE m_nMonitorItemType;
        public Guid m_nMonitorItemUUID;
        public string m_strMonitorName;
        public Guid m_WallLayoutUuid;

        public MonitorLayoutInfo() { }

        public MonitorLayoutInfo(uint nMonitorIndex, MONITOR_ITEM_TYPE nItemType, Guid itemUuid, string strName, Guid wallLayoutUuid)
        {
            m_nMonitorIndex = nMonitorIndex;
            m_nMonitorItemType = nItemType;
            m_nMonitorItemUUID = itemUuid;
            m_strMonitorName = strName;
            m_WallLayoutUuid = wallLayoutUuid;
        }
    }

    /// <summary>One monitor's layout with its pattern and cameras (structMonitorLayoutInfoEx).</summary>
    [Serializable]
    public class MonitorLayoutInfoEx : BaseObj
    {
        public uint m_nMonitorIndex;
        public MONITOR_ITEM_TYPE m_nMonitorItemType;
        public Guid m_nMonitorLayoutUUID;
        public string m_strMonitorName;
        public Guid m_WallLayoutUuid;
        public LAYOUT_PATTERN m_nPattern;
        public Guid[] m_arrCamUuid = new Guid[64];
        public bool m_bIsSequence;

        public MonitorLayoutInfoEx() { }

        public MonitorLayoutInfoEx(uint nMonitorIndex, MONITOR_ITEM_TYPE nItemType, Guid itemUuid, string strName, Guid wallLayoutUuid,
            LAYOUT_PATTERN nPattern, Guid[] arrCamUuid, bool bIsSequence)
        {
            m_nMonitorIndex = nMonitorIndex;
            m_nMonitorItemType = nItemType;
            m_nMonitorLayoutUUID = itemUuid;
            m_strMonitorName = strName;
            m_WallLayoutUuid = wallLayoutUuid;
            m_nPattern = nPattern;
            if (arrCamUuid != null)
                m_arrCamUuid = (Guid[])arrCamUuid.Clone();
            m_bIsSequence = bIsSequence;
        }
        /// <summary>A monitor layout that is not part of a sequence.</summary>
        public MonitorLayoutInfoEx(uint nMonitorIndex, MONITOR_ITEM_TYPE nItemType, Guid itemUuid, string strName, Guid wallLayoutUuid,
            LAYOUT_PATTERN nPattern, Guid[] arrCamUuid)
            : this(nMonitorIndex, nItemType, itemUuid, strName, wallLayoutUuid, nPattern, arrCamUuid, false)
        {
        }
        
        /// <summary>The item (monitor layout, sequence, ...) shown: m_nMonitorLayoutUUID.</summary>
        public Guid m_MonitorItemUuid { get { return m_nMonitorLayoutUUID; } set { m_nMonitorLayoutUUID = value; } }
    }

    /// <summary>How one monitor is merged with its neighbours (structVmdMergeInfo).</summary>
    [Serializable]
    public class VmdMergeInfo : BaseObj
    {
        public uint nMonitorIndex;
        public uint nWidthResizeRatio;
        public uint nHeightResizeRatio;
        public uint nRow;
        public uint nColumn;

        public VmdMergeInfo Copy()
        {
            return (VmdMergeInfo)MemberwiseClone();
        }
    }

    /// <summary>A viewer window's split pattern (NetworkSVM.SvmPattern).</summary>
    [Serializable]
    public class CSvmPattern : BaseObj
    {
        public UInt32 nSMIdx;
        public LAYOUT_PATTERN nPattern;
    }

    /// <summary>Decoding options of the display agent (SC_VMDOPTION_PACKET).</summary>
    [Serializable]
    public class VmdOption : BaseObj
    {
        public UInt32 m_nVmdMonitorCount;
        public UInt32 m_nGisMonitorIndex;
        public UInt32 m_nIFrameCount;
        public UInt32 m_nLowResolutionCount;
        public UInt32 m_nBufferingDuration;
        public bool m_bUseCudaDecoder;
        public UInt32 m_nCudaDecoderChannel;
        public Guid m_VmdUuid;                  // the display agent the options are for
    }

    /// <summary>A camera put on a monitor tile (SC_SHOW_CAMERA_VMD_PACKET, SC_PLAYBACK_CAMERA_VMD_PACKET).</summary>
    [Serializable]
    public class CameraItem : BaseObj
    {
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nTileIndex;
        public Guid m_DeviceUuid;
        public Guid m_CameraUuid;
        public LOG_TYPE m_nEventType;
        public UInt32 m_nPlaybackMediaID;
    }

    /// <summary>A device (decoder) to register with the wall controller (SC_REGISTER_DEVICE_PACKET).</summary>
    [Serializable]
    public class RegisterDevice : BaseObj
    {
        public CHANNEL_TYPE m_nType;
        public string m_strAddress = "";
        public UInt32 m_nPort;
        public string m_strID = "";
        public string m_strPW = "";
        public string m_strSMIPaddr = "";
        public UInt32 m_nSMPort;
        public string m_strSession = "";
        public string m_strName = "";
        public string m_strDescription = "";
        public Guid m_UserGroupUuid;

        public RegisterDevice Copy()
        {
            return (RegisterDevice)MemberwiseClone();
        }
    }

    /// <summary>OSD settings of one monitor as the controller sends them (structMonitorOsdInfo).</summary>
    [Serializable]
    public class MonitorOsdInfo : BaseObj
    {
        public UInt32 m_nVmdMonitorIndex;
        public string strWallOsdFlag = "";
        public UInt32 m_nOsdTextSize;
        public UInt32 m_nOsdIconSize;
        public UInt32 m_nMapTileSize;
    }

    /// <summary>A decoder tile shown full screen, or back (SC_VMD_FULLSCREEN_PACKET).</summary>
    [Serializable]
    public class VmdFullScreenInfo : BaseObj
    {
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nTileIndex;
        public Guid m_CameraUuid;
        public bool m_bFullScreen;
        public bool m_bFullScreenMediaClose;
    }

    /// <summary>Frame drawing of one decoder monitor and its tiles (structFrameColorInfo).</summary>
    [Serializable]
    public class FrameColorInfo : BaseObj
    {
        public UInt32 m_nVmdMonitorIndex;
        public FRAME_DRAW_TYPE m_nMonitorFrameDrawType;
        public UInt32 m_nMonitorColorRed;
        public UInt32 m_nMonitorColorGreen;
        public UInt32 m_nMonitorColorBlue;
        public FRAME_DRAW_TYPE[] m_arrTileFrameDrawType = new FRAME_DRAW_TYPE[64];
        public UInt32 m_nTileColorRed;
        public UInt32 m_nTileColorGreen;
        public UInt32 m_nTileColorBlue;
    }

    /// <summary>How a monitor or tile frame is drawn.</summary>
    public enum FRAME_DRAW_TYPE : uint
    {
        NONE = 0,
        LINE = 1,
        BLINK = 2,
    }

    /// <summary>The controller's log-in, and the SSL settings the agent answers it with.</summary>
    [Serializable]
    public class VmdLogInInfo : BaseObj
    {
        public bool m_bUseSSL;
        public ushort m_nSSLPort;
        public string m_strHostName = "";
    }

    /// <summary>OSD settings of one monitor, decoded from the controller's flag string.</summary>
    [Serializable]
    public class VmdViewerOsdInfo : BaseObj
    {
        public uint m_nVmdMonitorIndex;
        public bool m_bOsdEnable;
        public bool m_bIVRuleEnable;
        public DISPLAY_OSD_TYPE m_nDisplayOSD;
        public DATE_FORMAT_TYPE m_nDateFormat;
        public TIME_FORMAT_TYPE m_nTimeFormat;
        public bool m_bViewCamName2;
        public uint m_nOSD_TextSize;
        public uint m_nOSD_IconSize;
        public uint m_nMapTileSize;
    }

    /// <summary>A tile shown full screen, or back (SC_VMD_FULLSCREEN_PACKET).</summary>
    [Serializable]
    public class VmdViewerFullScreenInfo : BaseObj
    {
        public uint m_nVmdMonitorIndex;
        public uint m_nTileIndex;
        public Guid m_CameraUuid;
        public bool m_bFullScreen;
        public bool m_bFullScreenMediaClose;
    }

    /// <summary>The time span a playback tile shows (SC_VMD_PLAYBACK_DISPLAY_PACKET).</summary>
    [Serializable]
    public class VmdPlaybackDisplayInfo : BaseObj
    {
        public int nMonitorIndex;
        public int nTileIndex;
        public Guid nDeviceUUID;
        public Guid nCameraUUID;
        public structTimeList timeList;
    }

    /// <summary>A play, pause or speed command for a playback tile (SC_VMD_PLAYBACK_CONTROL_PACKET).</summary>
    [Serializable]
    public class VmdPlaybackControlInfo : VmdPlaybackDisplayInfo
    {
        public MEDIA_CONTROL nControl;
        public int nSpeed;
    }
}

namespace CommonLib.SVM
{
    /// <summary>ASN.1 (BER) tags that begin an agent's object id.</summary>
    public enum ASN1_SVM_OID : byte
    {
        BER_INTERGER = 0x02,
    }
}
