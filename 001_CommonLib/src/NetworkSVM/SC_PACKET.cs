/*
 * Binary layouts of the packets for video walls, monitors, tiles, decoders and VMD clients: tile
 * and GIS objects, monitor settings, camera display and playback on a tile, layouts, OSD, decoder
 * registration and IP-wall windows. The packed structs carry no padding and hold strings, byte
 * arrays and lists as fixed inline buffers, so each such packet has one constant size. Walls,
 * layouts, devices and cameras are named by Guid (16 bytes), monitors and tiles by a numeric
 * index, and list packets pair a count with a fixed number of slots.
 */
using System;
using System.Runtime.InteropServices;
using CommonLib.SVM;

namespace CommonLib.NetworkSVM
{
    /// <summary>
    /// Marked Serializable but with no StructLayout, so it gets the default sequential layout with
    /// default packing. The name marshals as a 64-byte inline buffer that keeps up to 63
    /// characters.
    /// </summary>
    [Serializable]
    public struct CTileObj
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string strName;  //64
        public UInt32 nTileId;  //4
        public UInt32 nCamId;   //4
    }

    [Serializable]
    public struct CGisObject
    {
        public UInt32 m_nUID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string strName;  //64
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_STATUS_PACKET
    {
        private UInt32 nSMonitorId;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITORSPOT_PACKET
    {
        public UInt32 nWallId;
        public UInt32 nMonitorSpotId;
    }

    /// <summary>
    /// A Boolean field marshals by default as a 4-byte BOOL, so this packet is 16 + 4 + 2 + 64 = 86
    /// bytes, with the port at offset 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_SVM_LOGIN_PACKET
    {
        public Guid m_Uuid;
        public Boolean m_bUseSSL;
        public UInt16 m_nSSLPort;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strHostName;
    }

    /// <summary>
    /// nListCount tells how many of the four lstLayout slots are used. The array itself must still
    /// have exactly four elements when marshaled, and a fifth layout needs another packet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_SHOWLAYOUT_PACKET
    {
        public UInt32 nListCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public structMonitorLayoutInfo[] lstLayout;	//낱장 단위로
    }

    /// <summary>
    /// Same count-plus-four-slots shape as SC_SHOWLAYOUT_PACKET, with the Ex layout entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_SHOWCUSTOM_LAYOUT_PACKET
    {
        public UInt32 nListCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public structMonitorLayoutInfoEx[] lstLayout;	//낱장 단위로
    }

    /// <summary>
    /// Eight 256-byte string buffers make up 2048 of this packet's 2064 bytes. The wait time and
    /// server UID come first, the two UInt16 ports follow the strings, and the Boolean ends the
    /// packet as 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_DEVICE_AUTOSCAN_PACKET
    {
        public Int32 m_nScanWaitTime;

        public UInt32 m_nMediaServerUID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strVendorName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strModelName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strModelType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strDeviceName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strMACAddress;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strIPAddress;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strSubnetMask;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strGateway;

        public UInt16 m_nPort;
        public UInt16 m_nHttpPort;

        public bool m_bIpInstall;

    }

    /// <summary>
    /// The monitor and object IDs are raw 10-byte arrays rather than strings, and both must have
    /// exactly ten elements to marshal. The whole packet is 4 + 10 + 4 + 10 + 4 + 16 = 48 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_DECODER_EVENT_PACKET
    {
        public UInt32 m_nEventType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] m_btMonitorID;

        public UInt32 m_nCellID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] m_btObjectID;

        public UInt32 m_tEventTime;
        public System.Guid m_DecoderUuid;

    }

    #region Licensing

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_FACTORY_RESET_PACKET
    {
        public UInt32 m_nUID;
    }

    #endregion

    #region Matrix

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MATRIX_SET_PACKET
    {
        public UInt32 m_nUID;

        /// <summary>
        /// Holds at most 1023 characters of mapping data; longer text is cut when marshaled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string m_strMappingData;
    }

    #endregion

    #region Monitor

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITOR_ANALOG_AUTOPHASE_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITOR_BEZEL_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
        /// <summary>
        /// Zoom and offset are signed, so negative values pass through unchanged.
        /// </summary>
        public Int32 m_nXZoom;
        public Int32 m_nYZoom;
        public Int32 m_nXOffset;
        public Int32 m_nYOffset;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITOR_MODE_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nMode;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITOR_COLOR_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
        /// <summary>
        /// m_nOptionType names the color setting that m_nValue belongs to, so one packet carries
        /// one setting.
        /// </summary>
        public MONITOR_COLOR_MODE m_nOptionType;
        public UInt32 m_nValue;
    }

    /// <summary>
    /// Carries every monitor setting in one packet. The picture values are unsigned, while the zoom
    /// and offset values are signed, as in SC_MONITOR_BEZEL_PACKET.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITOR_GET_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nVideoMode;
        public UInt32 m_nWhiteBalance;
        public UInt32 m_nContrast;
        public UInt32 m_nColor;
        public UInt32 m_nSharpness;
        public UInt32 m_nTint;
        public UInt32 m_nColorTemp;
        public UInt32 m_nBrightness;
        public Int32 m_nXZoom;
        public Int32 m_nYZoom;
        public Int32 m_nXOffset;
        public Int32 m_nYOffset;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_MONITOR_TEST_PATTERN_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nTestPatternMode;
        public UInt32 m_nType;
    }



    /// <summary>
    /// A tile is located by the wall Guid, the monitor index m_nWMIndex and the tile index. The
    /// device and camera Guids name the source, and m_nPlaybackMediaID names the playback stream.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_PLAYBACK_CAMERA_PACKET
    {
        public Guid m_WallUuid;
        public UInt32 m_nWMIndex;

        public UInt32 m_nTileIndex;
        public Guid m_DeviceUuid;
        public Guid m_CameraUuid;
        public UInt32 m_nPlaybackMediaID;
    }

    /// <summary>
    /// The VMD variant names the monitor by index alone, with no wall Guid.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_PLAYBACK_CAMERA_VMD_PACKET
    {
        public UInt32 m_nMonitorIndex;

        public UInt32 m_nTileIndex;
        public Guid m_DeviceUuid;
        public Guid m_CameraUuid;
        public UInt32 m_nPlaybackMediaID;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_POWER_SAVING_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
        public UInt32 m_nType;
    }

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_SET_PATTERN_PACKET
    {
        public Guid m_WallUuid;
        public Guid m_WallLayoutUuid;
        public UInt32 m_nWMIndex;
        public LAYOUT_PATTERN m_nLayoutPattern;
    }

    /// <summary>
    /// Addresses a tile fully: the wall, the wall layout, the monitor index on that wall, the
    /// monitor's layout and the tile index, followed by the device and camera to show there.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_SHOW_CAMERA_PACKET
    {
        public Guid m_WallUuid;
        public Guid m_WallLayoutUuid;
        public UInt32 m_nWMIndex;

        public Guid m_MonitorLayoutUuid;
        public UInt32 m_nTileIndex;
        public Guid m_DeviceUuid;
        public Guid m_CameraUuid;
    }

    /// <summary>
    /// VMD variant: it carries only a monitor index and a tile index, plus an event type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct SC_SHOW_CAMERA_VMD_PACKET
    {
        public UInt32 m_nMonitorIndex;

        public UInt32 m_nTileIndex;
        public Guid m_DeviceUuid;
        public Guid m_CameraUuid;
        public LOG_TYPE m_nEventType;
    }

    #endregion

    #region SVM

    /// <summary>
    /// Up to four patterns per packet; nListCount says how many slots hold data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_CHANGE_PATTERN_PACKET
    {
        public UInt32 nListCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public SvmPattern[] lstPattern;	//낱장 단위로
    }

    /// <summary>
    /// Here the count follows the four-slot array instead of leading it, so unlike the other list
    /// packets it sits after the array's bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_CONFIG_OSD_VMD_PACKET
    {
        // 모니터 OSD 정보
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public structMonitorOsdInfo[] m_lstMonitorOsdInfo;

        // 개수
        public Int32 m_lstCount;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_POWER_SAVING_OFF_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_POWER_SAVING_ON_PACKET
    {
        public UInt32 m_nUID;
        public UInt32 m_nMonitorIndex;
    }

    /// <summary>
    /// m_bUseCudaDecoder marshals as a 4-byte BOOL, so m_nCudaDecoderChannel starts at offset 24.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMDOPTION_PACKET
    {
        public UInt32    m_nVmdMonitorCount;
        public UInt32    m_nGisMonitorIndex;
        public UInt32    m_nIFrameCount;
        public UInt32    m_nLowResolutionCount;
        public UInt32    m_nBufferingDuration;
        public Boolean m_bUseCudaDecoder;
        public UInt32   m_nCudaDecoderChannel;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_CONFIG_OSD_PACKET
    {
        public Guid m_WallUuid;
        public UInt32 m_nWMIndex;

        /// <summary>
        /// The wall OSD flags travel as text in a 256-byte buffer of at most 255 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strWallOsdFlags;
        public UInt32 m_nOsdTextSize;
        public UInt32 m_nOsdIconSize;
        public UInt32 m_nMapTileSize;
    }

    /// <summary>
    /// m_nLength gives how many of the 256 device status slots are valid. The array must still have
    /// 256 elements when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_DEVICE_STATUS_PACKET
    {
        public Int32 m_nLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.Struct)]
        public structDeviceStatus[] m_arrDevice;
    }

    /// <summary>
    /// Names the wall, wall layout and camera of a log entry by Guid; the name buffer keeps up to
    /// 127 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_LOG_PACKET
    {
        public UInt32 m_nType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
        public string m_strName;

        public Guid m_WallUuid;
        public Guid m_WLUuid;
        public Guid m_CameraUuid;
        public EVENT_TYPE m_nEvtType;
    }

    /// <summary>
    /// Registers a matrix wall by Guid with its address and port, its row and column counts and a
    /// maximum source count. The address and name each keep up to 255 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_MATRIXREGIST_PACKET
    {
        public Guid m_WallUuid;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
        public string m_strWallAddress;
        public UInt32 m_nWallPort;
        public UInt32 m_nRow;
        public UInt32 m_nColumn;
        public UInt32 m_nMaxSource;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
        public string m_strName;
    }

    /// <summary>
    /// Same header as SC_VMG_MONITORLAYOUT_PACKET plus screen mode, pattern and 64 inline camera
    /// Guids (1024 bytes). As a result, m_nMonitorItemType sits at a different offset than in the
    /// short form, and the two layouts are not interchangeable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_MONITORLAYOUT_EX_PACKET
    {
        public Guid m_WallUuid;
        public Guid m_WallLayoutUuid;
        public UInt32 m_nWMIndex;

        public Guid m_MonitorItemUuid;
        public UInt32 m_nVmdMonitorIndex;
        public SCREEN_MODE m_nScreenMode;
        public LAYOUT_PATTERN m_nPattern;
         /// <summary>
         /// m_CamUuid must have exactly 64 elements when marshaled, and every slot is sent whether
         /// filled or not.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.Struct)]
        public Guid[] m_CamUuid;
        public UInt32 m_nMonitorItemType;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_MONITORLAYOUT_PACKET
    {
        public Guid m_WallUuid;
        public Guid m_WallLayoutUuid;
        public UInt32 m_nWMIndex;

        public Guid m_MonitorItemUuid;
        public UInt32 m_nMonitorItemType;
    }

    /// <summary>
    /// Two groups of fields: first the device address, port, ID and password, then m_strSMIPaddr,
    /// m_nSMPort, a session string, a name and a description, followed by two Guids. Strings keep
    /// up to 255 characters, except the name, which keeps up to 127.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_REGISTER_DECODER_PACKET
    {
        public DECODER_TYPE m_nType;

        #region SMVLogin

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_DeviceIP;

        public UInt32 m_nDevicePort;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strPass;

        #endregion

        #region RegisterDecoder

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strSMIPaddr;

        public UInt32 m_nSMPort;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strSession;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string m_strName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string m_strDescription;

        #endregion

        public System.Guid m_Uuid;
        public System.Guid m_UsergroupUuid;
    }

    /// <summary>A monitor of a wall put into or out of power saving (the VMM's SVMC_PowerSaving to the VMG).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_POWER_SAVING_PACKET
    {
        public Guid m_WallUuid;
        public UInt32 m_nWMIndex;
        public UInt32 m_nType;
    }

    /// <summary>A tile of a wall's monitor shown full screen or back (the VMM's SVMC_SetVmdFullScreen to the VMG).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_FULLSCREEN_PACKET
    {
        public Guid m_WallUuid;
        public UInt32 m_nWMIndex;
        public UInt32 m_nTileIndex;
        public Guid m_CameraUuid;
        /// <summary>
        /// Both Booleans marshal as 4-byte BOOL values, making the packet 16 + 4 + 4 + 16 + 4 + 4 =
        /// 48 bytes.
        /// </summary>
        public Boolean m_bFullScreen;
        public Boolean m_bPopup;
    }

    /// <summary>A window of an IP wall moved, resized, closed or brought up (the VMM's SVMC_SetIPWallWindow to the VMG).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_IPWALL_WINDOW_PACKET
    {
        public Guid m_WallUuid;
        public UInt32 m_nTargetActionType;
        public MONITOR_ITEM_TYPE m_nMonitorItemType;
        public WIN_UNIT_TYPE m_nWinUnitType;
        public UInt32 m_nWinUnitUID;
        /// <summary>
        /// The title keeps up to 63 characters and the path up to 254.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_strWindowTitle;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string m_strPath;
        /// <summary>
        /// Position is signed, so a window may sit at negative coordinates; size and z-order are
        /// unsigned.
        /// </summary>
        public Int32 m_nX;
        public Int32 m_nY;
        public UInt32 m_nWidth;
        public UInt32 m_nHeight;
        public UInt32 m_nZOrder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.Struct)]
        public Guid[] m_CamUuid;
    }

    /// <summary>
    /// VMD form of the full-screen packet, which addresses the monitor by index alone; each Boolean
    /// is 4 bytes when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMD_FULLSCREEN_PACKET
    {
        public UInt32 m_nMonitorIndex;

        public UInt32 m_nTileIndex;
        public Guid m_CameraUuid;
        public Boolean m_bFullScreen;
        public Boolean m_bFullScreenMediaClose;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMD_MERGE_PACKET
    {
        /// <summary>
        /// m_nCount says how many of the four merge entries hold data.
        /// </summary>
        public UInt32 m_nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.Struct)]
        public structVmdMergeInfo[] m_lstMergeInfo;	//낱장 단위로
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMD_OPTION_PACKET
    {
        public System.Guid VmdUuid;
        public UInt32  nIFrame;         //전송 감시 모니터 수 (전송시 추가)
        public UInt32  nResolution;     //전송 감시 모니터 수 (전송시 추가)
        public UInt32  nVmdMCount;      //VMD Client에 표시되는 모니터 갯수
        public UInt32  nGisMonitorIndex;    //VMD Client에 표시되는 GIS 모니터 인덱스
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMD_PLAYBACK_CONTROL_PACKET
    {
        /// <summary>
        /// Indexes here are signed Int32, unlike the UInt32 indexes of the wall packets. m_nControl
        /// picks the action, and m_nSpeed is the speed value sent with it.
        /// </summary>
        public Int32 m_nMonitorIndex;

        public Int32 m_nTileIndex;
        public System.Guid m_DeviceUuid;
        public System.Guid m_CameraUuid;
        public MEDIA_CONTROL m_nControl;
        public Int32 m_nSpeed;

        public structTimeList m_TimeList;
        // Ids the decoder proxy plays by (device, camera, recording track).
        public Int32 m_nDeviceUID;
        public Int32 m_nCameraUID;
        public Int32 m_nTrackID;
    }

    /// <summary>
    /// Same addressing, time list and UID fields as SC_VMD_PLAYBACK_CONTROL_PACKET, without the
    /// control and speed fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMD_PLAYBACK_DISPLAY_PACKET
    {
        public Int32 m_nMonitorIndex;

        public Int32 m_nTileIndex;
        public System.Guid m_DeviceUuid;
        public System.Guid m_CameraUuid;

        public structTimeList m_TimeList;
        // Ids the decoder proxy plays by (device, camera, recording track).
        public Int32 m_nDeviceUID;
        public Int32 m_nCameraUID;
        public Int32 m_nTrackID;
    }

    #endregion
}
