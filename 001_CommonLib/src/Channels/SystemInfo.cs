using System;
using System.Collections.Generic;

namespace CommonLib.Channels
{
    /// <summary>
    /// The client's own settings (configuration SYSTEM_INFO, kept by the DataCenter under an
    /// empty Uuid): what XMLManager stores in the System and Monitor entries of its XML store.
    /// </summary>
    [Serializable()]
    public class SystemInfo : BaseConfig
    {
        // members the data managers (014, 018) name
        public bool m_bUseDDNS;

        public SystemInfo Copy()
        {
            return (SystemInfo)MemberwiseClone();
        }

        /// <summary>
        /// One output monitor: whether it is used, its tile count and its layout sequence.
        /// </summary>
        [Serializable()]
        public class Monitor
        {
            public int m_nIndex;
            public bool m_bEnable;
            public int m_nMonitorIndex;
            public int m_nMaxTile;
            public int m_nSequenceDuration;
            public List<Guid> m_lstSequence = new List<Guid>();
        }

        public Monitor[] m_Monitor;

        public string m_strMACAddress = null;
        public string m_strNIC = null;
        public string m_strIPAddress = null;

        public string m_strVersion = "";
        public LANGUAGE_TYPE m_nLanguage;
        public bool m_bKeepAspectRatio;
        public bool m_bKeepLastEnvironment;
        public bool m_bUseInstantViewer;
        public bool m_bViewDisconnectedCamera;
        public bool m_bViewCamName2;
        /// <summary>The site's confirm-type names by id (the report's Normal/Abnormal/Etc labels).</summary>
        public Dictionary<uint, string> m_dicConfirmTypeItem = new Dictionary<uint, string>();
        public bool m_bFullScreen;
        public int m_nFullDecChannel;
        public int m_nUseLowVideoUID;
        public DATE_FORMAT_TYPE m_nDateFormat;
        public TIME_FORMAT_TYPE m_nTimeFormat;
        public DISPLAY_OSD_TYPE m_nDisplayOSD;
        public string m_strCapturePath = "";
        public bool m_bShowCapturePath;
        public string m_strRecordPath = "";
        public bool m_bShowRecordPath;
        public int m_nRecordDuration;
        public int m_nEventSingleMode;
        public PRINT_FORMAT_TYPE m_nPrintFormat;
        public RECORD_FILE_TYPE m_nRecFileType;
        public bool m_bSecBackupPassword;
        public int m_nAutoLock;
        public int m_nAutoLockType;
        public int m_nBufferingSec;
        public bool m_bUseCUDADecoder;
        public int m_nCUDADecChannelCnt;
        public bool m_bDefog;
        public bool m_bStabilizer;
        public int m_bPlaySpeed;
        public uint m_XProfile;
        public Level m_LevelMode;
        public int m_nInstantViewerCount;
        public int m_nInstantDiscardDuration;
        public int m_nInstantPlayDuration;
        public int m_nInstantAutoRecord;
        public int m_nInstantLocation;
        public int m_nInstantSize;
        public SOUND_LOOP_TYPE m_nSoundLoopType;
        public string m_strSoundFileName = "";
        public bool m_bDisplayIVRule;
        public bool m_bDisplayIVResult;
        public bool m_bMediaCloseInSingle;
        public bool m_bEventSingleScreenAllCamera;
        public bool m_bEventMapLink;
        public int m_nDeblockingChannel;
        public int m_nRecordMinFreeSpace;
        public bool m_bEventMoveMapIcon;
        public int m_nSeqPlayPreTime;
        public int m_nSeqPlayPostTime;
        public int m_nInstantPlayPreTime;
        public bool m_bEnableMiniMapMode;
        public float m_fMiniMapSizeRatio = 0.5f;
        public MINIMAP_POSITION m_nMiniMapPos;
        public bool m_bAtuoSequence;
        public CONTROLLER_MODEL m_nControllerModel;
        public bool m_bControllerEnable;
        public int m_nNewEventDiscardTime;
        public bool m_bMulticast;
        public bool m_bUseDigitSignature;
        public bool m_bUseDocking;

        /// <summary>
        /// Every monitor slot (MAX_MULTIPLE_MONITOR) holds a Monitor, as XMLManager writes them all.
        /// </summary>
        public SystemInfo()
            : base(Guid.Empty, Guid.Empty, CONFIGURATION_TYPE.SYSTEM_INFO)
        {
            m_Monitor = new Monitor[DEF_VALUE.MAX_MULTIPLE_MONITOR];
            for (int i = 0; i < m_Monitor.Length; i++)
            {
                m_Monitor[i] = new Monitor();
                m_Monitor[i].m_nIndex = i;
            }
        }
    }
}

namespace CommonLib
{
    /// <summary>Decoder level the client asks for (SystemInfo.m_LevelMode); AUTO lets the decoder choose.</summary>
    public enum Level
    {
        LEVEL_AUTO = 0
    }
}
