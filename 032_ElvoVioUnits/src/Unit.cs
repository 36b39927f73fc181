/*
 * Defines Unit, a serializable BaseObj that carries an id, a type tag, two depth and parent pairs,
 * a name, a bit-flag status, a description and an event type. Each subclass constructor runs the
 * Unit constructor first and then overwrites m_nType, which tags the object as a server, alarm
 * input or output, video, schedule, holiday and so on. Server creates all of its settings objects
 * up front, so none of them starts out null. Every Copy method uses MemberwiseClone, so lists,
 * arrays and settings objects stay shared between the copy and the original.
 */
using System;
using System.Collections.Generic;
using ElvoVio.Diagnostics;

namespace ElvoVio.Units
{
    [Serializable]
    public class Unit : BaseObj
    {
        /// <summary>
        /// Starts at 0 for every unit; among the classes below, only StorageServer sets a fixed id.
        /// </summary>
        public UInt32 m_nUID;
        public UNIT_TYPE m_nType;

        public int m_nDepthP;   // UNIT_PTR 에서의 Depth
        public int m_nDepthL;   // 로그 리스트서비스에서의 깊이

        public UInt32 m_nParentPID;     // UNIT_PTR 에서의 Parent_ID
        public UInt32 m_nParentLID;     // 로그 리스트서비스에서의 Parent_ID

        public String m_strName;        //name

        /// <summary>
        /// STORAGE SERVER Online/OffLine Status Save
        /// </summary>
        public int m_nStatus;

        public String m_strDescription;

        public EVENT_TYPE m_nEventType; // EVENT_TYPE

        /// <summary>
        /// Sets the BaseObj type tag to UNIT and m_nType to NONE; a subclass constructor replaces
        /// m_nType afterwards.
        /// </summary>
        public Unit()
            : base()
        {
            m_nBaseType = BASE_OBJ_TYPE.UNIT;
            m_nUID = 0;
            m_nType = UNIT_TYPE.NONE;

            m_nDepthP = 0;
            m_nParentPID = 0;

            m_nDepthL = 0;
            m_nParentLID = 0;

            m_strName = "";
            m_nStatus = 0;
            m_strDescription = "";

            m_nEventType = EVENT_TYPE.NONE;
        }

        /// <summary>
        /// Overwrites the whole status rather than single bits. The trace line runs only for camera
        /// units and shows the new value twice, because the assignment happens first.
        /// </summary>
        public void SetUnitStatus(int status)
        {
            m_nStatus = status;                     
            if (m_nType == UNIT_TYPE.CAMERA)
                SOLRALIXDebug.WriteLine(string.Format(" Unit.SetUnitStatus {0} [{1}.{2}] ",
                    this.m_strName, status, this.m_nStatus), "NULL", "NULL", Level._2);
        }

        /// <summary>
        /// ORs the given bits in, so a status of 0b0001 with 0b0100 added becomes 0b0101. Adding
        /// bits that are already set leaves the value unchanged, and the trace shows the old and
        /// new values.
        /// </summary>
        public void AddUnitStatus(int status)
        {
            int prevStatus = m_nStatus;
            m_nStatus |= status;
            if (m_nType == UNIT_TYPE.CAMERA)
                SOLRALIXDebug.WriteLine(string.Format(" Unit.AddUnitStatus {0} [{1}.{2}] ",
                    this.m_strName, prevStatus, this.m_nStatus), "NULL", "NULL", Level._2);
        }

        /// <summary>
        /// Clears only the given bits, so 0b0101 minus 0b0100 becomes 0b0001. Clearing bits that
        /// are not set, or passing 0, leaves the status as it was.
        /// </summary>
        public void SubtractUnitStatus(int status)
        {
            int prevStatus = m_nStatus;
            m_nStatus &= ~(status);
            if (m_nType == UNIT_TYPE.CAMERA)
                SOLRALIXDebug.WriteLine(string.Format(" Unit.SubtractUnitStatus {0} [{1}.{2}] ", 
                    this.m_strName, prevStatus, this.m_nStatus), "NULL", "NULL", Level._2);
        }

        /// <summary>
        /// Reads and writes the same m_strName field that the constructors fill.
        /// </summary>
        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                if (this != null)
                    this.m_strName = value;
            }
        }

    }


    [Serializable]
    public class Server : Unit
    {
        /// <summary>
        /// Allocated as 10 bytes, which is the only length NVRUtil.ConvertbyteOIDTostrOID turns
        /// into hex text.
        /// </summary>
        public byte[] m_byteOID;
        public SERVER_MODE m_nServerMode;       // SERVER_MODE
        public List<string> m_lstPeerAddress;    // List<String>

        public String m_strVersion;

        // Register info
        public RegInfo m_regInfo;

        // Disk Info
        public List<DiskInfo> m_lstDiskInfo;

        // Record info
        public RecordInfo m_RecordInfo;

        // Network info
        public NetworkInfo m_NetworkInfo;

        // DDNS info
        public DDNSInfo m_DDNSInfo;

        // System Config info
        public SystemCfg m_SystemCfg;

        // Event Sound info
        public EventSound m_EventSound;

        // 모델명
        public string m_strModel;

        // Backup 정보
        public BackupInfo m_BackupInfo; // SCHEDULE BACKUP

        public ScheduleRemoteBackupInfo m_SRBackupInfo;

        // NTP 정보
        public NTPInfo m_NTPInfo;

        /// <summary>
        /// Every settings object and list is created here, so code can use fields such as m_NTPInfo
        /// without a null check. m_nType is still NONE until a subclass constructor sets it.
        /// </summary>
        public Server()
            : base()
        {
            m_byteOID = new byte[10];
            m_nServerMode = SERVER_MODE.MAIN;
            m_lstPeerAddress = new List<string>();
            m_strVersion = "";

            // Register info
            m_regInfo = new RegInfo();

            // Disk Info
            m_lstDiskInfo = new List<DiskInfo>();

            // Record Info
            m_RecordInfo = new RecordInfo();

            // Network Info
            m_NetworkInfo = new NetworkInfo();

            // DDNS Info
            m_DDNSInfo = new DDNSInfo();

            // System Config Info
            m_SystemCfg = new SystemCfg();

            // Event Sound Info
            m_EventSound = new EventSound();

            // 모델명
            m_strModel = "";

            // Backup Info
            m_BackupInfo = new BackupInfo();

            // 원격 백업 정보
            m_SRBackupInfo = new ScheduleRemoteBackupInfo();

            // NTP 정보
            m_NTPInfo = new NTPInfo();
        }

        /// <summary>
        /// This is a shallow copy: adding to the copy's m_lstPeerAddress, or changing its
        /// m_NTPInfo, also changes the original.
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
            : base()
        {
            m_nType = UNIT_TYPE.MASTER_SERVER;
            // The list from the Server constructor is empty, so the loopback address becomes the
            // only peer entry.
            m_lstPeerAddress.Add(string.Format("{0}", "127.0.0.1"));
        }

        /// <summary>
        /// This method is private, so calls from outside the class resolve to Server.Copy. That
        /// still clones the runtime type and returns a MasterServer typed as Server.
        /// </summary>
        private MasterServer Copy()
        {
            return (MasterServer)this.MemberwiseClone();
        }

    }

    [Serializable]
    public class StorageServer : Server
    {
        public string m_strUserID;				// User ID
        public string m_strPassword;			// Password
        public string m_strMasterMAC;           // MASTER MAC ADDRESS

        public UInt32[] m_arrActivatedCamUID;
        public UInt32[] m_arrActivatedAlarmOutUID;


        public StorageServer()
            : base()
        {
            m_nType = UNIT_TYPE.STORAGE_SERVER;

            m_nUID = 9;							// 9 fix Storage Server ID
            m_strName = "NET-i ware";

            m_strUserID = "admin";
            m_strPassword = "4321";
            m_strMasterMAC = "";

            m_lstPeerAddress.Add(string.Format("{0}", "127.0.0.1"));
            // Fixed sizes of 128 and 32 slots, all zero at the start; nothing in this class
            // resizes them.
            m_arrActivatedCamUID = new uint[128];
            m_arrActivatedAlarmOutUID = new uint[32];
        }

        public StorageServer Copy()
        {
            return (StorageServer)this.MemberwiseClone();
        }
    }

    //-----------------------------------------------------------------------------//
    [Serializable]
    public class AlarmIn : Unit
    {
        /// <summary>
        /// AlarmIn does not derive from Server, so it declares its own 10-byte identifier.
        /// </summary>
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public UInt32 m_nParam;

        // 알람 인 프리셋
        public int m_nPreset;



        public AlarmIn()
            : base()
        {
            this.m_nType = UNIT_TYPE.ALARM_IN;
            m_nUnitCap = UNIT_CAP.NONE;
            m_byteOID = new byte[10];

            // Starts at -1 rather than the int default of 0.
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
        public int m_nEventStatus;

		/// <summary>
		///　AOAssignedSchedule 에서 alarmOut의 수동제어시 변경값을 미리 적용하기 위한 값.
		/// 진짜 값인 m_bActivated 은 수동제어를 한다고 해도 저장하지 않았다면 변하지 않는데, AOAssignedSchedule UI상에서는 
		/// 수동제어를 하면 바로 알라모드 아이콘이 바뀌어야 하기 때문에 따로 변수를 선언한 것.
		/// </summary>
		public int m_bActivated;

        public int m_nActivationIndex;

        public AlarmOut()
            : base()
        {
            this.m_nType = UNIT_TYPE.ALARM_OUT;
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

        /// <summary>
        /// These three capability values are never set in the constructor, so they start at 0.
        /// </summary>
        public int m_nResolutionCap;
        public int m_nFrameRateCap;
        public int m_nQualityCap;

        // Video의 STREAMTYPE, GETMODE, MAXFRAMERATE 를 따로 저장한다.
        public VideoGetInfo m_VideoGetInfo;

        public Video()
            : base()
        {
            this.m_nType = UNIT_TYPE.VIDEO;
            m_nUnitCap = UNIT_CAP.NONE;
            m_byteOID = new byte[10];
            // Created here so it is never null; Copy leaves it shared with the clone.
            m_VideoGetInfo = new VideoGetInfo();
        }

        public Video Copy()
        {
            return (Video)this.MemberwiseClone();
        }
    }

    //-----------------------------------------------------------------------------//
    [Serializable]
    public class ScheduleLine : Unit
    {
        public int m_nDayOfWeek;
        public int m_nStartHour;
        public int m_nStartMin;
        public int m_nEndHour;
        public int m_nEndMin;
        public SCHEDULE_TYPE m_ScheduleType;

        /// <summary>
        /// The day and the start and end times stay at 0 until a caller sets them; only the type
        /// tag and the CONTINUOUS schedule type are assigned here.
        /// </summary>
        public ScheduleLine()
            : base()
        {
            this.m_nType = UNIT_TYPE.SCHEDULE_LINE;
            this.m_ScheduleType = SCHEDULE_TYPE.CONTINUOUS;
        }
    }

    [Serializable]
    public class ScheduleRecord : Unit
    {
        public List<ScheduleLine>[] m_aScheduleLineList;
        public List<UInt32> m_lstCameraUID;

        public ScheduleRecord()
            : base()
        {
            this.m_nType = UNIT_TYPE.SCHEDULE;
            // Eight slots, each created empty so callers can Add without a null check. An index
            // outside 0 to 7 throws IndexOutOfRangeException.
            this.m_aScheduleLineList = new List<ScheduleLine>[8];
            for (int i = 0; i < 8; i++)
            {
                this.m_aScheduleLineList[i] = new List<ScheduleLine>();
            }
            this.m_lstCameraUID = new List<UInt32>();
        }
    }

    //-----------------------------------------------------------------------------//
    [Serializable]
    public class Holiday : Unit
    {
        public DateTime m_tDate;
        public HOLIDAY_CYCLE_TYPE m_nCycleType;
        public int m_nCycleCount;
        public DateTime m_tRangeStart;
        public HOLIDAY_RANGE_TYPE m_nRangeType;
        public int m_nRangeCount;
        public DateTime m_tRangeEnd;

        public Holiday()
            : base()
        {
            this.m_nType = UNIT_TYPE.HOLIDAY;
            this.m_strName = "Holiday";
            // All three dates start at the same fixed midnight with DateTimeKind.Unspecified, not
            // at DateTime.MinValue.
            m_tDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tRangeStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tRangeEnd = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        }
    }

    //------------------------------- Email -------------------------//
    [Serializable]
    public class EmailReceiver : Unit
    {
        /// <summary>
        /// The address starts as an empty string, not null. EmailCC below has the same shape but is
        /// a separate type with no base class of its own in common beyond Unit.
        /// </summary>
        public EmailReceiver()
            : base()
        {
            this.m_strAddress = "";
        }
        public string m_strAddress;
    }

    [Serializable]
    public class EmailCC : Unit
    {
        public EmailCC()
            : base()
        {
            this.m_strAddress = "";
        }
        public string m_strAddress;
    }


}
