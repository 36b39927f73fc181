using System;
using System.Collections.Generic;
using MSLib.Diagnostics;
using MSLib.Diagnostics.Log;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using CommonLib;
using ElvoVio.Units;
using NetworkInfo = ElvoVio.Units.NetworkInfo;
using RegInfo = CommonLib.Control.RegInfo;
using DDNSInfo = CommonLib.Units.DDNSInfo;
using SystemCfg = CommonLib.Units.SystemCfg;
using UNIT_TYPE = ElvoVio.Units.UNIT_TYPE;

namespace MSLib.Units
{
    /// <summary>
    /// Base of every managed unit. m_nStatus is used as a set of bit flags, which the Add and
    /// Subtract methods change one flag at a time.
    /// </summary>
    [Serializable]
    public class Unit : BaseObj
    {
        public UInt32 m_nUID;			// UID
		public UNIT_TYPE m_nType;			// 종류
		public Int32 m_nDepthP;				// 물리적 단계(ServerStuct, Dvr:0, Cam:1) : 하이아라키 트리에서의 위치 계산
		public Int32 m_nDepthL;				// 논리적 단계(MSInfo, MastServer:0, Dvr:1, Cam:2)
		public UInt32 m_nParentPID;		// 상위 물리적 부모 UID
		public UInt32 m_nParentLID;		// 상위 논리적 부모 UID
		public String m_strName;		// 이름
		public Int32 m_nStatus;			// 유닛 연결 상태
		public String m_strDescription;	// 유닛설명
		public EVENT_TYPE m_nEventType;



        public Unit()
        {
            m_nBaseType = BASE_OBJ_TYPE.UNIT;
            m_nUID = 0;
            m_nType = UNIT_TYPE.NONE;
            m_nDepthP = 0;
            m_nDepthL = 0;
            m_nParentPID = 0;
            m_nParentLID = 0;
            m_strName = "";
            m_nStatus = 0;
            m_strDescription = "";
            m_nEventType = EVENT_TYPE.NONE;
        }

        /// <summary>
        /// Overwrites every status flag at once. Only camera units are logged, and both bracketed
        /// values show the new status.
        /// </summary>
        public void SetUnitStatus(int status)
        {
            m_nStatus = status;
            if (m_nType == UNIT_TYPE.CAMERA)
                SOLRALIXDebug.WriteLine(String.Format(" Unit.SetUnitStatus {0} [{1}.{2}] ", this.m_strName, status, m_nStatus), "NULL", "NULL", 2);
        }

        /// <summary>
        /// Sets the given bits and keeps the others. Example: status 0x1 plus 0x4 gives 0x5. Adding
        /// a bit that is already set leaves the value unchanged. Cameras log the old and new
        /// values.
        /// </summary>
        public void AddUnitStatus(int status)
        {
            int prevStatus = m_nStatus;
            m_nStatus |= status;
            if (m_nType == UNIT_TYPE.CAMERA)
                SOLRALIXDebug.WriteLine(String.Format(" Unit.AddUnitStatus {0} [{1}.{2}] ", this.m_strName, prevStatus, m_nStatus), "NULL", "NULL", 2);
        }

        /// <summary>
        /// Clears the given bits and keeps the others. Example: status 0x5 minus 0x4 gives 0x1.
        /// Clearing a bit that is not set leaves the value unchanged.
        /// </summary>
        public void SubtractUnitStatus(int status)
        {
            int prevStatus = m_nStatus;
            m_nStatus &= ~status;
            if (m_nType == UNIT_TYPE.CAMERA)
                SOLRALIXDebug.WriteLine(String.Format(" Unit.SubtractUnitStatus {0} [{1}.{2}] ", this.m_strName, prevStatus, m_nStatus), "NULL", "NULL", 2);
        }

        public String Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                if (this != null)
                    m_strName = value;
            }
        }
    }



    //  ==========================================================================
    //! Server 클래스 정의부
    [Serializable]
    public class Server : Unit
    {
        public byte[] m_byteOID;
        public SERVER_MODE m_nServerMode;
        public List<String> m_lstPeerAddress;   
		public String m_strVersion;
        public RegInfo m_regInfo;
        public List<DiskInfo> m_lstDiskInfo;
        public RecordInfo m_RecordInfo;
        public NetworkInfo m_NetworkInfo;
		public DDNSInfo m_DDNSInfo;
		public SystemCfg m_SystemCfg;
		public EventSound m_EventSound;
        public String m_strModel;
		public BackupInfo m_BackupInfo;

        public ScheduleRemoteBackupInfo m_SRBackupInfo;
        public NTPInfo m_NTPInfo;


        public Server()
        {
            m_byteOID = new byte[10];
            m_nServerMode = SERVER_MODE.MAIN;
            m_lstPeerAddress = new List<String>();
            m_strVersion = "";
            m_regInfo = new RegInfo();
            m_lstDiskInfo = new List<DiskInfo>();
            m_RecordInfo = new RecordInfo();
            m_NetworkInfo = new NetworkInfo();
			m_DDNSInfo = new DDNSInfo();
			m_SystemCfg = new SystemCfg();
			m_EventSound = new EventSound();
            m_strModel = "";
            m_BackupInfo = new BackupInfo();

            m_SRBackupInfo = new ScheduleRemoteBackupInfo();
            m_NTPInfo = new NTPInfo();

        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the lists, arrays and info objects with
        /// the original. Changing m_lstPeerAddress on the copy also changes the original.
        /// </summary>
        public Server Copy()
        {
            return (Server)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class MasterServer : Server
    {
        public MasterServer()
        {
            m_nType = UNIT_TYPE.MASTER_SERVER;
            // This runs after the Server constructor has created the empty peer list, so the
            // loopback address is always the first entry.
            m_lstPeerAddress.Add(String.Format("{0}", "127.0.0.1"));
        }
        
        /// <summary>
        /// Being private, this is only reachable inside MasterServer. Other callers get
        /// Server.Copy, which still returns a MasterServer object, because MemberwiseClone keeps
        /// the runtime type.
        /// </summary>
        private MasterServer Copy()
        {
            return (MasterServer)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class StorageServer : Server
    {
        public String m_strUserID;
        public String m_strPassword;
        public String m_strMasterMAC;
        public uint[] m_arrActivatedCamUID;
        public uint[] m_arrActivatedAlarmOutUID;

        public StorageServer()
        {
            m_nType = UNIT_TYPE.STORAGE_SERVER;
            // Every StorageServer starts with this same UID until it is assigned another.
            m_nUID = 9;
            m_strName = "Recording Server"; 
            m_strUserID = "admin";
            m_strPassword = "<encrypted-default-password>";
            m_strMasterMAC = "";
            m_lstPeerAddress.Add(String.Format("{0}", "127.0.0.1"));        // root
            // These are fixed capacities, and every slot starts at 0. An index past 511 or 31
            // throws IndexOutOfRangeException.
            m_arrActivatedCamUID = new uint[512];
            m_arrActivatedAlarmOutUID = new uint[32];
        }
        public StorageServer Copy()
        {
            return (StorageServer)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class Device : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public String m_strVendorName;
        public String m_strModelName;
        public String m_strVersion;
        public String m_strMACAddress;
        public Int32 m_nAddressType;
        public String m_strAddress;
        public Int32 m_nDevicePort;
        public Int32 m_nHttpPort;
        public String m_strUserID;
        public String m_strPassword;
		public Int32 m_nEnc;
		public Int32 m_nPriority;
		public Int32 m_nActivateCameraCount;
		public Boolean m_bReconnect;
        public String m_strDDNSID;
        public String m_strDisplayName;


        /// <summary>
        /// This constructor does not set m_nType, so it stays UNIT_TYPE.NONE from Unit until the
        /// creator sets it. The same holds for EmailReceiver and EmailCC.
        /// </summary>
        public Device()
        {
            m_nUnitCap = UNIT_CAP.NONE;
            m_strVendorName = "";
            m_strModelName = "";
            m_strVersion = "";
            m_strMACAddress = "";
            m_nAddressType = 0;
            m_strAddress = "";

            m_nDevicePort = 0;
            m_nHttpPort = 0;
            m_strUserID = "";
            m_strPassword = "";
            m_nEnc = 0;
            m_byteOID = new byte[10];
            m_nActivateCameraCount = 0;
            m_bReconnect = false;
            m_strDDNSID = "";
            m_strDisplayName = "";
        }

        public Device Copy()
        {
            return (Device)this.MemberwiseClone();
        }
        ~Device()
        {
        }
    }

    [Serializable]
    public class AlarmIn : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public UInt32 m_nParam;
        public Int32 m_nPreset;

        public AlarmIn() 
        {
            m_nType = UNIT_TYPE.ALARM_IN;
            m_nUnitCap = UNIT_CAP.NONE;
            m_byteOID = new byte[10];
            // Starts at -1 rather than 0, so that the default can be told apart from a preset of
            // 0.
            m_nPreset = -1;
        }
        public AlarmIn Copy()
        {
            return (AlarmIn)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class AlarmOut : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public Int32 m_nEventStatus;
        public Int32 m_bActivated;
        public Int32 m_nActivationIndex;

        public AlarmOut()
        {
            m_nType = UNIT_TYPE.ALARM_OUT;
            m_nUnitCap = UNIT_CAP.NONE;
            m_nEventStatus = 0;
            m_byteOID = new byte[10];
            m_bActivated = 0;
            m_nActivationIndex = 0;
        }
        public AlarmOut Copy()
        {
            return (AlarmOut)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class Video : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public Int32 m_nResolutionCap;
        public Int32 m_nFrameRateCap;
        public Int32 m_nQualityCap;
        public VideoGetInfo m_VideoGetInfo;

        public Video()
        {
            m_nType = UNIT_TYPE.VIDEO;
            m_nUnitCap = UNIT_CAP.NONE;
            m_byteOID = new byte[10];
            m_VideoGetInfo = new VideoGetInfo();
        }
        public Video Copy()
        {
            return (Video)this.MemberwiseClone();
        }
    }


    [Serializable]
    public class ScheduleLine : Unit
    {
        public Int32 m_nDayOfWeek;
        /// <summary>
        /// Times are derived from seconds since midnight. Example: 45900 s gives 45900 / 3600 = 12
        /// hours, and (45900 % 3600) / 60 = 45 minutes.
        /// </summary>
        public Int32 m_nStartHour;  // nStartTime / 3600;
        public Int32 m_nStartMin;   // (nStartTime % 3600) / 60;
        public Int32 m_nEndHour;    // nEndTime / 3600;
        public Int32 m_nEndMin;     // (nEndTime % 3600) / 60;
        public SCHEDULE_TYPE m_ScheduleType;        // record type
        private Int32 m_bUseHoliday;

        public ScheduleLine()
        {
            m_nType = UNIT_TYPE.SCHEDULE_LINE;
            m_ScheduleType = SCHEDULE_TYPE.CONTINUOUS;
            m_bUseHoliday = 0;
        }
    }

    [Serializable]
    public class ScheduleRecord : Unit		// 스케줄
    {
        public List<ScheduleLine>[] m_aScheduleLineList;     // 스케줄 라인
        public List<UInt32> m_lstCameraUID;
        
        private String m_strGUID;
        private Int32 m_nRevisionNumber;

        public ScheduleRecord()
        {
            m_nType = UNIT_TYPE.SCHEDULE;
            // Each of the eight slots gets its own empty list, so callers can Add without null
            // checks. An index outside 0 to 7 throws.
            m_aScheduleLineList = new List<ScheduleLine>[8];
            for (int i = 0; i < 8; i++)
            {
                m_aScheduleLineList[i] = new List<ScheduleLine>();
            }
            m_lstCameraUID = new List<UInt32>();
            m_strGUID = "";
            m_nRevisionNumber = 0;
        }
    }

    [Serializable]
    public class Holiday : Unit
    {
        public DateTime m_tDate;
        public HOLIDAY_CYCLE_TYPE m_nCycleType;   // 반복 타입
        public Int32 m_nCycleCount;               // 반복 주기
        public DateTime m_tRangeStart;            // 반복 범위 시작
        public HOLIDAY_RANGE_TYPE m_nRangeType;   // 반복 범위 타입
        public Int32 m_nRangeCount;               // 반복 범위 횟수
        public DateTime m_tRangeEnd;              // 반복 범위 마지막
		public String m_strRule;

        public Holiday()
        {
            m_nType = UNIT_TYPE.HOLIDAY;
            m_strName = "Holiday";
            // All three dates start at 1970-01-01 00:00 with DateTimeKind.Unspecified.
            m_tDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tRangeStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tRangeEnd = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			m_strRule = "";
        }
    }

#if MSLIB_OWN_EMAIL // EmailReceiver, EmailCC, Email are built once, in CommonLib.Units (Email.cs); this repeat stays out
    [Serializable]
    public class EmailReceiver : Unit
    {
        public String m_strAddress;

        public EmailReceiver()
        {
            m_strAddress = "";
        }
    }

    [Serializable]
    public class EmailCC : Unit
    {
        public String m_strAddress;

        public EmailCC()
        {
            m_strAddress = "";
        }
    }

    [Serializable]
    public class Email : Unit
    {
        public String m_strSubject;			// 표제
        public List<EmailReceiver> m_lstReceiver;
        public List<EmailCC> m_lstCC;

        public List<Camera> m_lstCamera;

        public String m_strSenderName;
        public String m_strSenderAddr;
        public String m_strSenderServer;
        public Int32 m_nUseAuthentication;
        public String m_strSenderID;
        public String m_strSenderPwd;
        public Int32 m_nSMTPPort;
        public Int32 m_bUseSSL;

        /// <summary>
        /// The event fields below are not set by the constructor. m_Camera and m_btEventImage stay
        /// null until an event fills them.
        /// </summary>
        public Camera m_Camera;
        public CAMERA_EVENT_TYPE m_CameraEventType;
        public DateTime m_tEventTime;
        public RECORD_TYPE m_nRecType;
        public Int32 m_nWidth;					// 분배기로 부터 넘어온 넓이
        public Int32 m_nHeight;				// 분배기로 부터 넘어온 높이
        public Byte[] m_btEventImage;			// 이벤트 시점에 캡쳐된 이미지 (jpeg)

        public Email()
        {
            m_nType = UNIT_TYPE.EMAIL;
            m_strSubject = "";
            m_lstReceiver = new List<EmailReceiver>();
            m_lstCC = new List<EmailCC>();

            m_lstCamera = new List<Camera>();

            m_strSenderName = "";
            m_strSenderAddr = "";
            m_strSenderServer = "";
            m_nUseAuthentication = 0;
            m_strSenderID = "";
            m_strSenderPwd = "";
            // Defaults to 25, the standard SMTP port, with SSL off.
            m_nSMTPPort = 25;
            m_bUseSSL = 0;
        }
    }

#endif
    [Serializable]
    public class BackupSchedule : Unit
    {
		/// <summary>
		/// Enum fields that are not set here keep the enum value 0.
		/// </summary>
		public BACKUP_SCHEDULE_CYCLE_TYPE m_nCycleType;
		public DAY_WEEK_TYPE m_nBackupDayOfWeek;		// BK_SC_CYCLE_TYPE_WEEK일때만 해당
		public DateTime m_tBackupTime;
		public DAY_WEEK_TYPE m_nRangeStartDayOfWeek;	// BK_SC_CYCLE_TYPE_CONTINUOSLY일때만 해당
		public DateTime m_tRangeStartTime;				// BK_SC_CYCLE_TYPE_CONTINUOSLY일때만 해당
		public DAY_WEEK_TYPE m_nRangeEndDayOfWeek;		// BK_SC_CYCLE_TYPE_CONTINUOSLY일때만 해당
		public DateTime m_tRangeEndTime;					// BK_SC_CYCLE_TYPE_CONTINUOSLY일때만 해당
		public BACKUP_SCHEDULE_SERVER_TYPE m_nServerType;		// usb 저장인지 ext server에 저장인지 구분
		public String m_strFTPAddress;						// server type이 ext server일때 사용
		public Int32 m_nFTPPort;								// server type이 ext server일때 사용
		public String m_strFTPID;							// server type이 ext server일때 사용
		public String m_strFTPPassword;						// server type이 ext server일때 사용
		public String m_strNASID;							// M2백업 MS-EDIT
		public String m_strNASPassword;						// M2백업 MS-EDIT
		public String m_strPath;								// server type이 ext server일때 서버내의 경로
        public String m_strDrivePath;							// usb로 저장하도록 지시되었을 때 백업될 드라이브의 경로 (mount path)
        public List<UInt32> m_lstCameraUID;							// 백업대상이 될 카메라 UID
        public BACKUP_SCHEDULE_PROGRESS_TYPE m_nProgressType;						// 백업 진행상태, read only

        public BackupSchedule()
        {
            m_nType = UNIT_TYPE.BACKUP_SCHEDULE;
            m_tBackupTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tRangeStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tRangeEndTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// The default target is USB, so the FTP fields below are ignored until the server type
			// changes.
			m_nServerType = BACKUP_SCHEDULE_SERVER_TYPE.USB_HDD;
			m_strFTPAddress = "";
			// Defaults to 21, the standard FTP control port.
			m_nFTPPort = 21;
			m_strFTPID = "";
			m_strFTPPassword = "";
			m_strNASID = "";
			m_strNASPassword = "";
			m_strPath = "";
			m_strDrivePath = "";
			m_lstCameraUID = new List<UInt32>();
            m_nProgressType = BACKUP_SCHEDULE_PROGRESS_TYPE.COMPELETED;
        }
    }
}
