/*
 * Declares fixed-layout structs for wall, monitor-layout, device-status and time data, plus
 * numeric enumerations that name event, response, disk, log, codec, schedule and analytics codes.
 * No type here has methods, so all behaviour comes from field order, marshaling attributes and
 * enum values. Structs marked Pack = 1 are laid out byte for byte with fixed-length strings and
 * arrays, so inserting, reordering or resizing a field shifts every later offset that native code
 * sees. Many enums number their members implicitly from zero, so a value depends on its position.
 * Others pin explicit values, several of them single bits combined with bitwise OR.
 */
using System;
using System.Runtime.InteropServices;

using CommonLib.SVM;

namespace CommonLib.NetworkSVM
{
    /// <summary>
    /// Pack = 1 removes all padding, so the marshaled size is 32 bytes for the two Guids plus the
    /// size of WALLMODE, and m_WallItemUuid starts directly after the enum.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_WALLLAYOUT_PACKET
    {
        public Guid m_WallUuid;
        public WALLMODE m_WallMode;
        public Guid m_WallItemUuid;
    }

    /// <summary>
    /// Same field list and layout as SC_VMG_WALLLAYOUT_PACKET, but a distinct type: a value of one
    /// cannot be assigned or cast to the other, so converting means copying the three fields one by
    /// one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_WALLMODE_PACKET
    {
        public Guid m_WallUuid;
        public WALLMODE m_WallMode;
        public Guid m_WallItemUuid;
    }

    /// <summary>
    /// With Pack = 1 and the default ANSI character set, the marshaled size is 16 + 16 + 1024 + 128
    /// × 16 = 3104 bytes. A default-initialized packet leaves m_MonitorLayoutUuid null, so it has
    /// to be allocated as new Guid[128] before it is filled; an array shorter than 128 makes
    /// Marshal.StructureToPtr throw.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_WALLLAYOUT_EX_PACKET
    {
        // m_MonitorLayoutUuid의 개수(m_MonitorLayoutUuid의 index) = 모니터의 개수
        public Guid m_WallUuid;                // RS VA 전용.
        public Guid m_WallLayoutUuid;          // RS VA 전용.

        /// <summary>
        /// ByValTStr reserves the string inline; under the default ANSI character set that is 1024
        /// bytes, and a longer string is truncated so that it and its terminating null fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strWallPattern;                        // RS VA 전용.

        /// <summary>
        /// Each of the 128 slots is a 16-byte Guid, so the array occupies 2048 bytes starting at
        /// offset 1056.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.Struct)]
        public Guid[] m_MonitorLayoutUuid;
    }

    /// <summary>
    /// The first three fields match SC_VMG_WALLLAYOUT_EX_PACKET, so the first 1056 bytes line up.
    /// The tail holds 128 whole structMonitorLayoutInfoEx records instead of Guids, so the total
    /// size follows that record's size, including its enum fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_WALLLAYOUT_EX2_PACKET
    {
        public Guid m_WallUuid;                // RS VA 전용.
        public Guid m_WallLayoutUuid;          // RS VA 전용.

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strWallPattern;          // RS VA 전용.

        /// <summary>
        /// Like any ByValArray, this managed array must not be shorter than 128 elements when
        /// marshaled to native memory. Each element's nested m_arrCamUUID must likewise hold 64
        /// entries.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.Struct)]
        public structMonitorLayoutInfoEx[] m_MonitorLayoutInfoEx;    // RS VA 전용.
    }

    /// <summary>
    /// Header-only form: the same Guid, Guid and 1024-byte pattern sequence that opens the EX
    /// packets, 1056 bytes in all, with no monitor data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_WALLLAYOUT_INFO_EX_PACKET
    {
        public Guid m_WallUuid;
        public Guid m_WallLayoutUuid;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string m_strWallPattern;
    }

    /// <summary>
    /// Extends the header with the full 128-slot record array followed by m_nListCount. The count's
    /// offset is fixed after the array whatever its value, so it can report how many leading
    /// records carry data while the array length stays constant.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_VMG_WALL_INFO_EX_PACKET
    {
        public Guid m_WallUuid;
        public Guid m_WallLayoutUuid;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string m_strWallPattern;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.Struct)]
        public structMonitorLayoutInfoEx[] m_listML;

        public uint m_nListCount;
    }
}

namespace CommonLib
{
    namespace SVM
    {
        /// <summary>
        /// The six one-byte fields follow the Int16 year; with the default sequential layout this
        /// totals 8 bytes with no padding. Nothing here checks ranges, so month or hour accept any
        /// value from 0 to 255.
        /// </summary>
        public struct structTimeStart
        {
            // 년
            public Int16 year;
            // 월
            public byte month;
            // 일
            public byte day;
            // 시
            public byte hour;
            // 분
            public byte minute;
            // 초
            public byte second;
            // 서머타임(Daylight saving time), 1이면 서머타임을 사용중이라는 의미입니다.
            public byte dst;
        }

        /// <summary>
        /// Field for field identical to structTimeStart, yet a separate type, so a start time
        /// cannot be assigned to an end time directly; copy each field instead.
        /// </summary>
        public struct structTimeEnd
        {
            // 년
            public Int16 year;
            // 월
            public byte month;
            // 일
            public byte day;
            // 시
            public byte hour;
            // 분
            public byte minute;
            // 초
            public byte second;
            // 서머타임(Daylight saving time), 1이면 서머타임을 사용중이라는 의미입니다.
            public byte dst;
        }

        /// <summary>
        /// Two 8-byte time structs back to back, 16 bytes; nothing in the type enforces that
        /// timeStart precedes timeEnd.
        /// </summary>
        public struct structTimeList
        {
            public structTimeStart timeStart;
            public structTimeEnd timeEnd;
        }

        /// <summary>
        /// Five uint fields with Pack = 1 give a fixed 20-byte record, with nMonitorIndex at offset
        /// 0 and nColumn at offset 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structVmdMergeInfo
        {
            public uint nMonitorIndex;
            public uint nWidthResizeRatio;
            public uint nHeightResizeRatio;
            public uint nRow;
            public uint nColumn;
        }

        /// <summary>
        /// m_nUUID sits between two enum fields, so its offset equals the size of CHANNEL_TYPE, and
        /// m_nConnected starts 16 bytes after it; changing either enum's underlying type shifts the
        /// layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structDeviceStatus
        {
            public CHANNEL_TYPE m_nDeviceType;
            public Guid m_nUUID;
            public UNIT_STATUS m_nConnected;
        }

        /// <summary>
        /// m_strMonitorName reserves 64 bytes under the default ANSI character set, so a name is
        /// truncated to fit together with its terminating null; m_nWallLayoutUUID follows
        /// immediately because Pack = 1 leaves no gap.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structMonitorLayoutInfo
        {
            public uint m_nMonitorIndex;                // m_nMonitorIndex가 0이면 UnAvailable로 간주
            public MONITOR_ITEM_TYPE m_nMonitorItemType;
            public Guid m_nMonitorLayoutUUID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string m_strMonitorName;
            public Guid m_nWallLayoutUUID;              // RS VA 전용.
        }

        /// <summary>
        /// Begins with the same five fields, in the same order, as structMonitorLayoutInfo, then
        /// appends the pattern, a 64-entry camera Guid array taking 1024 bytes, and a sequence
        /// flag. Because the shared prefix is laid out identically, only the appended tail differs
        /// between the two records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structMonitorLayoutInfoEx
        {
	        public uint m_nMonitorIndex;				// m_nMonitorIndex가 0이면 UnAvailable로 간주
	        public MONITOR_ITEM_TYPE m_nMonitorItemType;						

            public Guid m_nMonitorLayoutUUID;		
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string m_strMonitorName;		

            public Guid m_nWallLayoutUUID;              // RS VA 전용.

            public LAYOUT_PATTERN m_nPattern;
            /// <summary>
            /// Sixty-four fixed slots: a default-initialized record leaves this array null, so it
            /// has to be allocated as new Guid[64] before marshaling, and a shorter array causes an
            /// exception.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.Struct)]
            public Guid[] m_arrCamUUID;
            /// <summary>
            /// With no MarshalAs attribute, a bool field marshals as a 4-byte Win32 BOOL, so this
            /// flag adds 4 bytes, and any nonzero value read back becomes true.
            /// </summary>
            public bool m_bIsSequence;                  // RS VA 전용.
        };

        /// <summary>
        /// Under Pack = 1 the layout is a 4-byte index, a 256-byte flag string, then three 4-byte
        /// sizes, 272 bytes in all; m_nOsdTextSize starts at offset 260.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct structMonitorOsdInfo
        {
            public UInt32 m_nVmdMonitorIndex;                // m_nMonitorIndex가 0이면 UnAvailable로 간주
            /// <summary>
            /// Holds at most 255 ANSI bytes plus a terminating null; longer text is truncated.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strWallOsdFlag;
            public UInt32 m_nOsdTextSize;
            public UInt32 m_nOsdIconSize;
            public UInt32 m_nMapTileSize;
        }
    }
}

namespace CommonLib.NetworkSVM
{
    /// <summary>
    /// Two UInt32 identifiers with no padding, 8 bytes; walls and layouts are named here by numeric
    /// id instead of by the Guids used in the SC_VMG packets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_WALLLAYOUT_PACKET
    {
        public UInt32 nWallId;              // RS VA 전용.
        public UInt32 nWallLayoutId;        // RS VA 전용.
    }

    /// <summary>
    /// Same 8-byte shape as SC_WALLLAYOUT_PACKET, with the second id naming a spot rather than a
    /// layout; the two types are not interchangeable without copying fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_WALLSPOT_PACKET
    {
        public UInt32 nWallId;              // RS VA 전용.
        public UInt32 nWallSpotId;          // RS VA 전용.
    }

    /// <summary>
    /// [Serializable] lets runtime formatters serialize this struct by field name, so renaming
    /// nSMIdx or nPattern would stop such formatters from matching previously stored data.
    /// </summary>
    [Serializable]
    public struct SvmPattern
    {
        public UInt32 nSMIdx;                       // 스마트뷰어창 인덱스.
        public LAYOUT_PATTERN nPattern;   // 분할 분활 패턴.
    }
}

namespace DataManMS
{
    namespace Enumerations
    {
        /// <summary>
        /// Implicit values are Disconnect 0, Register 1, Connect 2 and Event 3; a
        /// default-initialized ConnectType reads as Disconnect.
        /// </summary>
        public enum ConnectType
        {
            Disconnect = 0,
            Register,
            Connect,
            Event,
        };

        /// <summary>
        /// Values are positional: Default is 0, DiskFull is 9 and InvalidPacket, the last, is 46.
        /// Inserting a member anywhere but the end renumbers every later one, so a stored or
        /// transmitted number would then decode as a different event.
        /// </summary>
        public enum EventCode
        {
            Default = 0,
            StorageServerAutoScan,
            DeviceAutoScan,
            DeviceIpInstall,
            ObjectEvent,
            DeviceEvent,
            MediaEvent,
            MediaInfoChangeEvent,
            VideoInfoChangeEvent,
            DiskFull,
            DiskFailure,
            InsufficientDiskSpace,
            SystemLogEvent,
            ConnectionCloseEvent,
            MasterServerReconnectStart,
            MasterServerReconnectSuccess,
            StorageServerReconnectStart,
            StorageServerReconnectSuccess,
            InvalidLicense,
            MaxPreRecChangeEvent,
            IV_RULE_INFO,
            MasterServerAutoScan,
            DeviceAreaZoomEvent,
            RecordDiskChangeEvent,
            DeviceDisconnect,
            NTPStatusEvent,
            SetupAuthEvent,
            HttpPortChangeEvent,
            MasterServerReconnectFailed,
            StorageServerReconnectFailed,
            MediaReadyEvent,
            PowerFailEvent,
            NetworkConnectEvent,
            NetworkDisconnectEvent,
            RAIDStatusInfo,
            RAIDStatusError,
            RAIDStatusRebuildFailed,
            MSServiceStart,
            MSServiceStop,
            DiskAdded,
            DiskRemoved,
            TimeChanged,
            SystemReset,
            SystemRestart,
            ProfileChanged,
            RecordFail,
            InvalidPacket,
        };

        /// <summary>
        /// RES_SUCCESS is 0, so a default-initialized value means success; the error codes follow
        /// as 1 and 2, and RES_CHANGE_DEVICE_INFO is 3.
        /// </summary>
        public enum DeviceSetup
        {
            RES_SUCCESS = 0,
            RES_ERR_SAMEVALUE,
            RES_ERR_WITHOUTMODELNAME, 
			// 장치 셋업시 모델 이름이 없는 경우  
			// 디바이스 종류 NVR/DRV 별로 한가지 모델만 연결가능하다는 제약 조건에 의한 에러임  
			// 따라서, 기 연결된 장치 명을 알려준다.  
            RES_CHANGE_DEVICE_INFO,
			// 장치 셋업시 이전당 연결된 장치와 다른 장치인 경우 변경된 장치 명을 여기에 넣어 준다.  
        };

        #region Response code (기존)
        /// <summary>
        /// Seventy members numbered from 0. NoErr is 66, not 0; the zero value is Default, so a
        /// zero description reads as Default rather than NoErr. RecordDiskTotalChannelExcess (68)
        /// and AddressConflictedInNetwork (69) close the list, and appending after them keeps every
        /// earlier number intact.
        /// </summary>
        public enum Description
        {
            Default = 0,
            ConnectionNotEstablished,
            ConnectionForciblyClosed,
            UserNotFound,
            PasswordInvalid,
            UserCountExceeded,
            UserAlreadyConnected,
            NoUserPermissions,
            AddressNotIncluded,
            VersionMismatch,
            InvalidLicense,
            FailedToSend,
            FailedToReceive,
            ObjectNotExist,
            NotConnected,
            NetworkError,
            ParameterInvalid,
            DeviceModelMismatch,
            MacMismatch,
            DuplicateAddressesNotAllowed,
            DuplicateNamesNotAllowed,
            DuplicateItemEncountered,
            DBError,
            DDNSConnectionRefused,
            UnauthorizedUserAccount,
            BannedUserAccount,
            WindowsLogonFailed,
            DeviceFull,
            UserGroupFull,
            UserFull,
            MediaFull,
            NoAllocatedDisks,
            RecordingTimeTooShort,
            NotEnoughDiskSpace,
            UseSystemRestart,
            InvalidFile,
            RequestDenied,
            SocketFull,
            ServiceUnavailable,
            MinDiskSpaceInsufficient,
            DiskNoMoreFreeSpace,
            InvalidPacket,
            ServiceStart,
            ServiceStop,
            DdnsIDNotFound,
            NTPAddressError,
            InvalidDrivePath,
            CameraAuthority,
            IPOLISDDNSIDNotFound,
            InvalidUSBHDDPath,
            InvalidNetworkDrivePath,
            GracefulShutdown,
            Exception,
            NotSupportModel,
            BandwidthLimitFull,
            MacConflicted,
            DiskRemoved,
            VersionIncompatible,
            VideoLoss,
            LoginTimeMismatch,
            NotSupportOnvifModel,
            LoginOidMismatch,
            LoginNotAllowed,
            DdnsError,
            LoginNotsupportProtocol,
            DeviceSystem,
            NoErr,
            Login,
			RecordDiskTotalChannelExcess,
            AddressConflictedInNetwork
        };
        #endregion

        // Response이 false는 server에서 처리에 실패, retCode와 Description을 참조해야한다.
        public enum ResponseCode
        {
            // 대분류 메시지의 Request<Message명> 와 Response<Message명>을 연달아 작성한다.
            Default = 0,
            // Application to Server
            Connect_OK,
            /// <summary>
            /// Numbering continues from Default = 0 and Connect_OK = 1, which makes this 2. Each
            /// later member is one higher than the previous, so an inserted member shifts every
            /// code after it.
            /// </summary>
            Connect_Failed,
            Authenticate_OK,
            Authenticate_Failed,
            Disconnect_OK,
            Disconnect_Failed,
            ObjectList_OK,
            ObjectList_Failed,
            DiskInfoList_OK,
            DiskInfoList_Failed,
            StorageServerAutoScan_OK,
            StorageServerAutoScan_Failed,
            DeviceAutoScan_OK,
            DeviceAutoScan_Failed,
            DeviceIpInstall_OK,
            DeviceIpInstall_Failed,
            CreateObject_OK,
            CreateObject_Failed,
            DeleteObject_OK,
            DeleteObject_Failed,
            ChangeObject_OK,
            ChangeObject_Failed,
            ChangeVideoSettings_OK, //supports :Bitrate,Frame rate,Quality,Resolution
            ChangeVideoSettings_Failed,
            WindowsLogon_OK,
            WindowsLogon_Failed,
            MediaInfo_OK,  // multi client
            MediaInfo_Failed,
            MediaOpen_OK,
            MediaOpen_Failed,
            MediaClose_OK,
            MediaClose_Failed,
            StartRecording_OK,
            StartRecording_Failed,
            StopRecording_OK,
            StopRecording_Failed,
            SearchAuthority_OK,
            SearchAuthority_Failed,
            DaySearch_OK,
            DaySearch_Failed,
            TimeSearch_OK,
            TimeSearch_Failed,
            EventSearch_OK,
            EventSearch_Failed,
            /// <summary>
            /// The InProgress member breaks the OK/Failed pairing: ConfigImport_OK is 45,
            /// ConfigImport_InProgress 46 and ConfigImport_Failed 47, so from here on OK codes can
            /// be even. Success cannot be read from parity and has to be matched member by member.
            /// </summary>
            ConfigImport_OK,
            ConfigImport_InProgress,
            ConfigImport_Failed,
            ConfigExport_OK,
            ConfigExport_InProgress,
            ConfigExport_Failed,
            FirmwareUpgrade_OK,
            FirmwareUpgrade_InProgress,
            FirmwareUpgrade_Failed,
            TestEmail_OK,
            TestEmail_Failed,
            TestDDNS_OK,
            TestDDNS_Failed,
            TestFTPBackup_OK,
            TestFTPBackup_Failed,
            CalculateManualBackupSize_OK,
            CalculateManualBackupSize_Failed,
            ManualBackup_OK,
            ManualBackup_InProgress,
            ManualBackup_Canceled,
            ManualBackup_Failed,
            CancelManualBackup_OK,
            CancelManualBackup_Failed,
            SystemInitialization_OK,
            SystemInitialization_Failed,
            LogSearch_OK,
            LogSearch_Failed,
            DeleteLogSearchResults_OK,
            DeleteLogSearchResults_Failed,
            InternetTime_OK,
            InternetTime_Failed,
            DeleteRecordingFiles_OK,
            DeleteRecordingFiles_Failed,
            PTZMenuControl_OK,
            PTZMenuControl_Failed,
            PTZControl_OK,
            PTZControl_Failed,
            PowerPTZ_OK,
            PowerPTZ_Failed,
            Preset_OK,
            Preset_Failed,
            AutoPan_OK,
            AutoPan_Failed,
            Scan_OK,
            Scan_Failed,
            Pattern_OK,
            Pattern_Failed,
            AutoDiskDistribution_OK,
            AutoDiskDistribution_Failed,
            AlarmOutControl_OK,
            AlarmOutControl_Failed,
            DeviceConnection_OK,
            DeviceConnection_Failed,
            Talk_OK,
            Talk_Failed,
            /// <summary>
            /// An unpaired member: Talk_Failed is 99, this is 100, and every following pair shifts
            /// parity once more.
            /// </summary>
            SearchAuthority_Already_Existed,
            Get_IV_Rule_OK,
            Get_IV_Rule_Failed,
            Get_Panorama_OK,
            Get_Panorama_Failed,
            Get_TimeZoneInformation_OK,
            Get_TimeZoneInformation_Failed,
            Swing_OK,
            Swing_Failed,
            Tour_OK,
            Tour_Failed,
            NTPStatus_OK,
            NTPStatus_Failed,
            GetSetupAuth_OK,
            GetSetupAuth_Failed,
            GetABSSetupAuth_OK,
            GetABSSetupAuth_Failed,
            Get_External_Control_Info_OK,
            Get_External_Control_Info_Failed,
            External_Control_OK,
            External_Control_Failed,
            SetPtzPos_OK,
            SetPtzPos_Failed,
            GetPtzPos_OK,
            GetPtzPos_Failed,
            AutoRun_OK,				// 보고서에는 없으나 Merge시 필요함.
            AutoRun_Failed,			// 보고서에는 없으나 Merge시 필요함.
            PowerRestart_OK,		// 보고서에는 없으나 Merge시 필요함.
            PowerRestart_Failed,	// 보고서에는 없으나 Merge시 필요함.
            GetPtzPosSpeed_OK,
            GetPtzPosSpeed_Failed,
            SetPtzPosSpeed_OK,
            SetPtzPosSpeed_Failed,
            OverlapTrackNum_OK,
            OverlapTrackNum_Failed,
            GetPassword_OK,
            GetPassword_Failed,
            MediaLink_OK,
            MediaLink_Failed,
            /// <summary>
            /// GetDayNight and SetDayNight carry no _OK or _Failed suffix, so classifying results
            /// by name suffix places them in neither group.
            /// </summary>
            GetDayNight,
            SetDayNight,
            GetPtzPosSpeedFocus_OK,
            GetPtzPosSpeedFocus_Failed,
            SetPtzPosSpeedFocus_OK,
            SetPtzPosSpeedFocus_Failed,
            /// <summary>
            /// Another unpaired code, following the SetPtzPosSpeedFocus pair directly.
            /// </summary>
            Preset_Duplicated,
            RecExpHourInfo_OK,
            RecExpHourInfo_Failed,
            GetSNMP_OK,
            GetSNMP_Failed,
            MGConnected_OK,
            MGConnected_Failed,
            ForensicSearch_OK,
            ForensicSearch_Failed,
            MediaOpen2_OK,
            MediaOpen2_Failed,
            ImageInhanmentsOptions_OK,
            ImageInhanmentsOptions_Failed,
            ImageInhanmentsGet_OK,
            ImageInhanmentsGet_Failed,
            ImageInhanmentsSet_OK,
            ImageInhanmentsSet_Failed,
            ImageCameraOptions_OK,
            ImageCameraOptions_Failed,
            ImageCameraGet_OK,
            ImageCameraGet_Failed,
            ImageCameraSet_OK,
            ImageCameraSet_Failed,

            /// <summary>
            /// Blank lines between groups do not affect numbering: ImageCameraSet_Failed is 167, so
            /// this member is 168.
            /// </summary>
            AutotrackingOptions_OK,
            AutotrackingOptions_Failed,
            AutotrackingGet_OK,
            AutotrackingGet_Failed,
            AutotrackingSet_OK,
            AutotrackingSet_Failed,
            AutotrackingControl_OK,
            AutotrackingControl_Failed,

            ImageFocusOptions_OK,
            ImageFocusOptions_Failed,
            ImageFocusControl_OK,
            ImageFocusControl_Failed,
            PtzGetPosNormalize_OK,
            PtzGetPosNormalize_Failed,
            PtzSetPosNormalize_OK,
            PtzSetPosNormalize_Failed,
            MediaControl_OK,            // 네트워크 연결을 유지하면서 Play, Pause, Skip 등을 요청시 사용
            MediaControl_Failed,
            Defog_OK,
            Defog_Failed,
            AddBookmark_OK,
            /// <summary>
            /// The bookmark, thumbnail, mapping and monitoring-info codes end in _Fail, while the
            /// camera-config, SSL, archiving, NAS and tracking codes after them return to _Failed,
            /// so a name-based match needs both spellings.
            /// </summary>
            AddBookmark_Fail,

            UpdateBookmark_OK,
            UpdateBookmark_Fail,

            DeleteBookmark_OK,
            DeleteBookmark_Fail,

            GetBookmark_OK,
            GetBookmark_Fail,

            Thumbnail_OK,
            Thumbnail_Fail,

            ChangeVaMapping_OK,
            ChangeVaMapping_Fail,

            GetMonitoringInfo_OK,
            GetMonitoringInfo_Fail,

            CameraConfigImport_OK,
            CameraConfigImport_InProgress,
            CameraConfigImport_Failed,

            CameraConfigExport_OK,
            CameraConfigExport_InProgress,
            CameraConfigExport_Failed,

            SSLConfig_OK,
            SSLConfig_Failed,

            GetSSLConfig_OK,
            GetSSLConfig_Failed,

            AddArchivingSchedule_OK,
            AddArchivingSchedule_Failed,

            UpdateArchivingSchedule_OK,
            UpdateArchivingSchedule_Failed,

            DeleteArchivingSchedule_OK,
            DeleteArchivingSchedule_Failed,

            CheckNasConnection_OK,
            CheckNasConnection_Failed,

            DigitalAutoTracking_OK,
            DigitalAutoTracking_Failed,
        };

        /// <summary>
        /// NONE is 0 and the two vendors that follow take 1 and 2 by position; a zero value means
        /// no controller vendor.
        /// </summary>
        public enum RAID_CONTROLLER_VENDOR
        {
            NONE = 0,  
            INTEL,
            LSI,
        };
    
        /// <summary>
        /// Every member has an explicit value from 0 to 7, so reordering the lines keeps each
        /// number intact; OFFLINE at 0 is also what an uninitialized field reads as.
        /// </summary>
        public enum INTEL_RAID_VIRTUAL_STATUS
        {
            OFFLINE              =0,
            ONLINE               =1,
            UNCONFIGURED_GOOD    =2,
            UNCONFIGURED_BAD     =3,
            FAILED               =4,
            REBUILD              =5,
            FOREIGN              =6,
            HOT_SPARE            =7,
        };
    
        /// <summary>
        /// OFFLINE is 0 in both RAID status enums, yet the higher values name different states, so
        /// a number is meaningful only together with the enum it came from.
        /// </summary>
        public enum INTEL_RAID_PHYSICAL_STATUS
        {
            OFFLINE              =0,
            OPTIMAL              =1,
            PARTIALLY_DEGRADED   =2,
            DEGRADED             =3,
        };

        // 녹화제외시간 설정 ExceptionHour structure 관련
        public enum VNPE_BACKUP_CYCLE_TYPE
        {
            /// <summary>
            /// NONE 0, day 1, week 2 by position.
            /// </summary>
            BACKUP_CYCLE_NONE = 0,
            BACKUP_CYCLE_DAY,
            BACKUP_CYCLE_WEEK,
        };

        // 녹화제외시간 설정 ExceptionHour structure 관련
        public enum VNPE_BACKUP_TARGET_DATA_TYPE
        {
            BACKUP_TARGET_DATA_NONE = 0, //	녹화 제외 시간 설정에 모니터에는 영향이 없을 때 사용하는 표시 (모니터 셋업에서 녹화 제외 시간 설정을 선택했지만 적용되는 영상이 없음)
            /// <summary>
            /// YESTERDAY is 1 and TODAY is 2, following NONE by position.
            /// </summary>
            BACKUP_TARGET_DATA_YESTERDAY,
            BACKUP_TARGET_DATA_TODAY,
        };

        // 녹화제외시간 설정 ExceptionHour structure 관련
        public enum VNPE_BACKUP_JOB_CODE
        {
            /// <summary>
            /// BJ_NONE is 0 and each BJ_n follows in order, so the number in the name equals the
            /// value: BJ_1 is 1 and BJ_83 is 83. A job number can be cast directly, but casting
            /// never checks range, so 84 or more yields an unnamed value.
            /// </summary>
            BJ_NONE = 0,
            BJ_1,
            BJ_2,
            BJ_3,
            BJ_4,
            BJ_5,
            BJ_6,
            BJ_7,
            BJ_8,
            BJ_9,
            BJ_10,
            BJ_11,
            BJ_12,
            BJ_13,
            BJ_14,
            BJ_15,
            BJ_16,
            BJ_17,
            BJ_18,
            BJ_19,
            BJ_20,
            BJ_21,
            BJ_22,
            BJ_23,
            BJ_24,
            BJ_25,
            BJ_26,
            BJ_27,
            BJ_28,
            BJ_29,
            BJ_30,
            BJ_31,
            BJ_32,
            BJ_33,
            BJ_34,
            BJ_35,
            BJ_36,
            BJ_37,
            BJ_38,
            BJ_39,
            BJ_40,
            BJ_41,
            BJ_42,
            BJ_43,
            BJ_44,
            BJ_45,
            BJ_46,
            BJ_47,
            BJ_48,
            BJ_49,
            BJ_50,
            BJ_51,
            BJ_52,
            BJ_53,
            BJ_54,
            BJ_55,
            BJ_56,
            BJ_57,
            BJ_58,
            BJ_59,
            BJ_60,
            BJ_61,
            BJ_62,
            BJ_63,
            BJ_64,
            BJ_65,
            BJ_66,
            BJ_67,
            BJ_68,
            BJ_69,
            BJ_70,
            BJ_71,
            BJ_72,
            BJ_73,
            BJ_74,
            BJ_75,
            BJ_76,
            BJ_77,
            BJ_78,
            BJ_79,
            BJ_80,
            BJ_81,
            BJ_82,
	        BJ_83, 
        };

        public enum RS_VIDEO_SUMMARY
        {
            /// <summary>
            /// The single member pins the constant 16; using it as an int needs an explicit cast
            /// such as (int)RS_VIDEO_SUMMARY.MULTI_BACKUP_COUNT.
            /// </summary>
            MULTI_BACKUP_COUNT = 16,    // set the amount of multi backup files to be created at same time
        };

        // 녹화제외시간 설정 ExceptionHour structure 관련
        public enum VNPE_BANDWIDTH_TYPE
        {
            /// <summary>
            /// BANDWIDTH_NONE is 0 and the rates follow by position, from BW_128K at 1 through
            /// BW_1000M at 12.
            /// </summary>
            BANDWIDTH_NONE = 0,
            BW_128K,
            BW_256K,
            BW_512K,
            BW_1M,
            BW_2M,
            BW_4M,
            BW_8M,
            BW_16M,
            BW_32M,
            BW_64M,
            BW_100M,
            BW_1000M,
            /// <summary>
            /// An alias with the same value, 12, as BW_1000M: the two compare equal, cannot both be
            /// case labels in one switch, and ToString on 12 may print either name.
            /// </summary>
            BW_UNLIMITED = BW_1000M,
        };

        // 녹화제외시간 설정 ExceptionHour structure 관련
        public enum VNPE_BACKUP_TYPE
        {
            /// <summary>
            /// NONE 0, MOVIE 1, PICTURE 2 by position.
            /// </summary>
            BACKUP_TYPE_NONE = 0,
            BACKUP_TYPE_MOVIE,
            BACKUP_TYPE_PICTURE,
        };

        public enum DISK_STATUS
        {
            /// <summary>
            /// Explicit values from 0 to 6; DISK_STATUS_NONE at 0 is what a default field holds.
            /// </summary>
            DISK_STATUS_NONE    = 0,
            RECORD              = 1,
            RELEASE             = 2,
            FREE                = 3,
            SYSTEM              = 4,
            ARCHIVE             = 5,
            RESTORE             = 6,
        };

        public enum FILE_STATUS
        {
            /// <summary>
            /// FILE_COMPLETE is 0, so a default-initialized status reads as complete rather than in
            /// progress (FILE_ING, 2) or failed (FILE_FAIL, 4).
            /// </summary>
            FILE_COMPLETE = 0,
            FILE_USE_SYSTEM_RESTART,
            FILE_ING,
            FILE_INVALID,
            FILE_FAIL,
            FILE_CANCEL,
        };

        public enum LOG_TYPE
        {
            /// <summary>
            /// Each member after NONE is a distinct single bit, from 0x1 up to 0x10000000, so log
            /// types combine with | and are tested with &amp;; for example LOG_IN | LOG_OUT is 3.
            /// Without [Flags], ToString on such a combination prints the number rather than member
            /// names.
            /// </summary>
            NONE             = 0x00000000,
            LOG_IN           = 0x00000001,
            LOG_OUT          = 0x00000002,
            VIDEO_LOSS       = 0x00000004,
            MOTION_DETECT    = 0x00000008,
            ALARM            = 0x00000010,
            ALARM_IN         = 0x00000020,
            ALARM_OUT        = 0x00000040,
            SERVICE_START    = 0x00000080,
            SERVICE_STOP     = 0x00000100,
            SERVICE_FAIL     = 0x00000200,
            SERVICE_SHUTDOWN = 0x00000400,
            DISK_FULL        = 0x00000800,
            DISK_FAIL        = 0x00001000,
            RECORD_START     = 0x00002000,
            RECORD_STOP      = 0x00004000,
            BACKUP_START     = 0x00008000,
            BACKUP_STOP      = 0x00010000,
            TIME_CHANGED     = 0x00020000,
            BACKUP_FAIL		 = 0x00040000, // VNPE에는 해당 내역이 없음
            SYSTEM_RESET     = 0x00080000,
            DEVICE_CONNECT   = 0x00100000,
            DEVICE_DISCONNECT= 0x00200000,
            RECORD_FAIL      = 0x00400000, /* 녹화 에러(DiskUsageFull, DiskFail, etc.)*/
            IV				 = 0x00800000, // VNPE에는 해당 내역이 없음
            SCHEDULE_SYS_RESTART = 0x01000000,
            AUDIO            = 0x02000000,
		    DISK_REMOVED     = 0x04000000,
		    DISK_ADDED       = 0x08000000,
            VIDEO_PROFILE_CHANGED = 0x10000000,
        }

        // 매뉴얼 백업 녹화화면/이미지 옵션 structure 관련
        public enum RECORD_ENCRYPT_TYPE
        {
            /// <summary>
            /// Encryption types use the high nibble (0x10, 0x20, 0xF0) while the algorithm enum
            /// below uses the low nibble (0x01, 0x02, 0x0F). The two never overlap, so STRONG |
            /// AES256 gives 0x22, and each part is recovered with mask 0xF0 or 0x0F.
            /// </summary>
            NONE         = 0x00,
            WEAK         = 0x10,
            STRONG       = 0x20,
            ERROR        = 0xF0,
        }

        // 매뉴얼 백업 녹화화면/이미지 옵션 structure 관련
        public enum RECORD_ENCRYPT_ALGORITHM
        {
            /// <summary>
            /// ERROR fills the whole low nibble, 0x0F, just as the type enum's ERROR fills the
            /// whole high nibble, 0xF0.
            /// </summary>
            NONE         = 0x00,
            AES128       = 0x01,
            AES256       = 0x02,
            ERROR        = 0x0F,
        }

        // input의 결과 파일명을 계산할 때 도움을 준다.
        // PullDirectInfo에서 변환시 사용하는 convertDirectInfo에서 사용함.
        public enum MEDIA_CODEC_TYPE
        {
            /// <summary>
            /// Codes are grouped by range rather than packed: images 0x01 to 0x02, video 0x03 to
            /// 0x04 and then 0x11 to 0x14, audio 0x41 to 0x4A. A value cannot be found by counting
            /// members, and UNKNOWN at 0 is the default.
            /// </summary>
            MEDIA_CODEC_UNKNOWN         = 0x00,

            // Image
            MEDIA_CODEC_JPEG            = 0x01,
            MEDIA_CODEC_MJPEG           = 0x02,

            // Video
            MEDIA_CODEC_MPEG            = 0x03,
            MEDIA_CODEC_MPEG_ASP        = 0x04,
            MEDIA_CODEC_MPEG_PENTA      = 0x11,
            MEDIA_CODEC_MPEG_SOLO       = 0x12,

            MEDIA_CODEC_H264            = 0x13,
            MEDIA_CODEC_H265            = 0x14,

            // Audio
            MEDIA_CODEC_PCM             = 0x41,
            MEDIA_CODEC_ADPCM           = 0x42,
            MEDIA_CODEC_G711_PENTA      = 0x43,
            MEDIA_CODEC_G711_IPCAM      = 0x44,
            MEDIA_CODEC_G723_SOLO       = 0x45,
            MEDIA_CODEC_G726_4XXX       = 0x46,
            MEDIA_CODEC_G726_504X       = 0x47,
            MEDIA_CODEC_ADPCM_IMA       = 0x48,
            MEDIA_CODEC_G726_VER        = 0x49,
            MEDIA_CODEC_AAC             = 0x4A,
        };

        public enum RS_METADATA_TYPE
        {
            /// <summary>
            /// Explicit values from 0 to 3; METADATA_NONE is the default zero.
            /// </summary>
            METADATA_NONE       = 0x00,
            METADATA_VA         = 0x01,
            METADATA_EPOS       = 0x02,
            METADATA_VIDEO_SUMMERY = 0x03,
        };

        public enum DISPLAY_OPTION
        {
            /// <summary>
            /// A one-bit option set: NONE is 0 and the warning is bit 0x01, which leaves the other
            /// bits free for further options.
            /// </summary>
            NONE = 0x00,
            WARNING_WRITE_BANDWIDTH_EXCEED  = 0x01,
        }

        public enum SCHEDULE_TYPE
        {
            /// <summary>
            /// One bit per trigger, from 0x01 to 0x20; CONTINUOUS | MOTION is 3, all six together
            /// are 0x3F, and NONE (0) has no trigger set.
            /// </summary>
            NONE            = 0x00,

            CONTINUOUS      = 0x01,
            MOTION          = 0x02,
            ALARM           = 0x04,
            VIDEOLOSS       = 0x08,
            IV              = 0x10,
            AUDIO           = 0x20,
        };

        public enum TriState
        {
            /// <summary>
            /// True is -1, not 1, so a bool turned into the integer 1 and cast to TriState matches
            /// no member; map true and false explicitly. UseDefault, -2, is a third state distinct
            /// from both.
            /// </summary>
            UseDefault = -2,
            True = -1,
            False = 0,
        };

        public enum VNPE_CFG_IMPORT_TYPE
        {
            /// <summary>
            /// Six single-bit categories from 0x01 to 0x20, so all of them together are 0x3F; no
            /// member has the value 0, so a default-initialized value names no category.
            /// </summary>
            CFG_IMPORT_HARDWARE         = 0x01,
            CFG_IMPORT_RECORDING        = 0x02,
            CFG_IMPORT_EVENT            = 0x04,
            CFG_IMPORT_BACKUP           = 0x08,
            CFG_IMPORT_NETWORK          = 0x10,
            CFG_IMPORT_SYSTEM           = 0x20,
        };

        public enum RS_IV_RULE_TYPE
        {
            // 값이 1부터 시작하는 이유는  Message를 그대로 복사해오기 때문이다.
            NONE            = 0x00,
            IV_RULE_LINE    = 0x01,    // CM_Definition.h의 TYPE_IMAPP_RULE TYPE_IMAPP_RULE::enDetectionReadConfig
            IV_RULE_AREA    = 0x02,    // CM_Definition.h의 TYPE_IMAPP_RULE TYPE_IMAPP_RULE::enDetectionReadConfig
            /// <summary>
            /// IV_RULE_FULL is 3, not a separate bit, and IV_RULE_LINE | IV_RULE_AREA also equals
            /// 3, so a rule type has to be compared with == rather than tested by masking.
            /// </summary>
            IV_RULE_FULL    = 0x03,
            IV_RULE_SIZEFILTER = 0x04,    // structSizeFilter
        };

        /* versatilepro 카메라 상세 ROI/ROE ImActions.TYPE_IMAPP_RULE넘길때 곱할값 */
        /* 값1로 isValidBitmask에서 필터링 해준다음 2곱해서 ImApp TYPE_IMAPP_RULE에 넘김. */
        // 개별 Rule별로 존재해야하는 상세옵션 필드
        public enum RS_IV_RULE_DETECTION_AREA_TYPE
        {
            /// <summary>
            /// ROI 0x01 and ROE 0x02 are separate bits, so the two together read as 3, which no
            /// member names.
            /// </summary>
            NONE        = 0x00,
            ROI 		= 0x01, // include
            ROE	 		= 0x02, // exclude
        }

        /* 선택된 규칙의 상세 옵션에 대한 선택 상태값(bitmask) */
        /* ex) line의 양방향이면 if( structRule.isValidBitmask(enValue)) { structRule.nDetectionOption = enDetactionOption } */
        // 개별 rule마다 필요 없음, Unity에서 종합적으로 처리해주지만
        // 기존 Unity코드에 사용되고 있는 상황이라 enum을 삭제할 수 없음.
        public enum RS_IV_RULE_DETECT_TYPE
        {
            // 값이 1, 2, 4, 8... 으로 증가하는 이유는 Unity VMS V2.0 code 호환 때문.
            // Line의 Bitmask 값 (line right만 선택: 2, line left만 선택: 1, 둘다 선택: 3)
            // Area의 enter: 8, exit: 16, appear: 32, disappear: 64
            // Full appear: 128, Full disappear: 256
            NONE                    = 0x00,
            /// <summary>
            /// The bits run without a gap from 0x01 to 0x400, eleven in all, so every member ORed
            /// together is 0x7FF. LINE_LEFT | LINE_RIGHT evaluates to 3, whereas LINE_BOTH is its
            /// own bit, 4, so (value &amp; LINE_BOTH) != 0 is false for 3, and code must handle
            /// whichever form it receives.
            /// </summary>
            LINE_LEFT				= 0x01,
            LINE_RIGHT				= 0x02,
            LINE_BOTH				= 0x04, // right & left
            AREA_ENTER		        = 0x08,
            AREA_EXIT   			= 0x10,
            AREA_APPEAR 			= 0x20,
            AREA_DISAPPEAR          = 0x40,
            /// <summary>
            /// FULL_DISAPPEAR, 0x100, is the first bit above a single byte, so once it or any later
            /// member is set the value no longer fits in one byte.
            /// </summary>
            FULL_APPEAR             = 0x80,
            FULL_DISAPPEAR          = 0x100,
            FULL_SCENE_CHANGED      = 0x200,    // ITS에 해당 하는거 같은데....? enum RS_IV_TYPE에 기존에 IV_FULL_SCENE_CHANGE참조해보니 ITS에 해당하는거 같음 
            // V1.10 부터는 append되는 형태로 진행해야함. 
            AREA_MD                 = 0x400, // ITS엔진의 AND에 AREA에서의 MD 타입을 OR함. RS에서도 몇 해봤는데 단순 AND필드에 따른 이벤트 발생일 뿐 ITS엔진도 OR형태로 관리되지는 않는 거 같음.. 뭐 설명 확신이 조금 부족함.
        }

        // command 종류 관련 상수
        //controlling RS
        public enum VNPE_CHANGE_TYPE
        {
            /// <summary>
            /// One bit per setting, from 0x01 to 0x40: changing frame rate and bitrate together is
            /// CHANGE_FRAME_RATE | CHANGE_BITRATE = 0x12, and all seven are 0x7F. No member is
            /// zero, so 0 names no change type.
            /// </summary>
            CHANGE_CODEC            = 0x01,
            CHANGE_FRAME_RATE       = 0x02,
            CHANGE_QUALITY          = 0x04,
            CHANGE_RESOLUTION       = 0x08,
            CHANGE_BITRATE          = 0x10,
            CHANGE_BITRATE_CONTROL  = 0x20,
            CHANGE_GOP_SIZE         = 0x40,
        };
    }
}
