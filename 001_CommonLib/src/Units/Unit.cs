/*
 * Defines the serializable unit hierarchy. Unit carries identity, tree position and a bit-flag
 * status word, and Server adds per-server configuration objects. MasterServer and StorageServer
 * then set their own type and defaults. Construction runs down the chain, so each subclass
 * constructor relies on Server having already created m_lstPeerAddress and the other member
 * objects before it appends the local address. Each level's Copy uses MemberwiseClone, which gives
 * a shallow copy that shares its lists, arrays and configuration objects with the original.
 */
using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    [Serializable]
    public class Unit : BaseObj
    {
        public uint         m_nUID;
        public UNIT_TYPE    m_nType;
        public int          m_nDepthP;
        public int          m_nDepthL;
        public uint         m_nParentPID;
        public uint         m_nParentLID;
        public string       m_strName;
        /// <summary>
        /// Bit-flag word. The three methods below replace its bits, set some of them or clear some
        /// of them.
        /// </summary>
        public int          m_nStatus;
        public string       m_strDescription;
        public EVENT_TYPE   m_nEventType;

        /// <summary>
        /// Replaces every bit at once, so SetUnitStatus(0) clears all flags.
        /// </summary>
        public void SetUnitStatus(int status)
        {
            m_nStatus = status;
        }
        /// <summary>
        /// ORs in the given bits and keeps the others. With status 0b0101, AddUnitStatus(0b0010)
        /// gives 0b0111. Adding a bit that is already set changes nothing.
        /// </summary>
        public void AddUnitStatus(int status)
        {
            m_nStatus |= status;
        }
        /// <summary>
        /// Clears only the given bits by ANDing with their complement. With status 0b0111,
        /// SubtractUnitStatus(0b0100) gives 0b0011. Bits that are not currently set stay as they
        /// are.
        /// </summary>
        public void SubtractUnitStatus(int status)
        {
            m_nStatus &= ~status;
        }
    }

    [Serializable]
    public class Server : Unit
    {
        public byte[]                               m_byteOID;
        public SERVER_MODE                          m_nServerMode;
        public List<string>                         m_lstPeerAddress;
        public string                               m_strVersion;
        public RegInfo                              m_regInfo;
        public List<DiskInfo>                       m_lstDiskInfo;
        public RecordInfo                           m_RecordInfo;
        public NetworkInfo                          m_NetworkInfo;
        public DDNSInfo                             m_DDNSInfo;
        public SystemCfg                            m_SystemCfg;
        public EventSound                           m_EventSound;
        public string                               m_strModel;
        public BackupInfo                           m_BackupInfo;
        public ScheduleRemoteBackupInfo             m_SRBackupInfo;
        public NTPInfo                              m_NTPInfo;
        public List<RaidDriveGroupInfo>             m_lstRaidDriveGroupInfo;

        /// <summary>
        /// Creates every reference field, so none is null after construction. The OID array is 10
        /// zero bytes and the mode starts as MAIN. Subclass constructor bodies run after this one.
        /// </summary>
        public Server()
        {
            m_byteOID                   = new byte[10];
            m_nServerMode               = SERVER_MODE.MAIN;
            m_lstPeerAddress            = new List<string>();
            m_strVersion                = "";
            m_regInfo                   = new RegInfo();
            m_lstDiskInfo               = new List<DiskInfo>();
            m_RecordInfo                = new RecordInfo();
            m_NetworkInfo               = new NetworkInfo();
            m_DDNSInfo                  = new DDNSInfo();
            m_SystemCfg                 = new SystemCfg();
            m_EventSound                = new EventSound();
            m_strModel                  = "";
            m_BackupInfo                = new BackupInfo();
            m_SRBackupInfo              = new ScheduleRemoteBackupInfo();
            m_NTPInfo                   = new NTPInfo();
            m_lstRaidDriveGroupInfo     = new List<RaidDriveGroupInfo>();
        }
        /// <summary>
        /// MemberwiseClone copies field values only, so the clone shares m_byteOID, every list and
        /// every configuration object with the original. Changing one of them through the copy also
        /// changes the source. MemberwiseClone keeps the runtime type, so the result is a
        /// MasterServer or StorageServer when called on one.
        /// </summary>
        public Server Copy()
        {
            return (Server)MemberwiseClone();
        }
    }

    [Serializable]
    public class MasterServer : Server
    {
        public string                               m_strClientOID;
        public Boolean                              m_bClientConnect;

        /// <summary>
        /// Runs after Server's constructor, so m_lstPeerAddress already exists and ends up with
        /// exactly one entry: the local address as a string.
        /// </summary>
        public MasterServer()
        {
            m_nType             = UNIT_TYPE.MASTER_SERVER;
            m_lstPeerAddress.Add(string.Format("{0}",DEF_NETWORK.LOCAL_ADDRESS));

            m_strClientOID      = "";
            m_bClientConnect    = false;
        }
        /// <summary>
        /// Hides Server.Copy rather than overriding it. Which Copy runs depends on the declared
        /// type of the reference, but both return the same shallow clone.
        /// </summary>
        public MasterServer Copy()
        {
            return (MasterServer)MemberwiseClone();
        }
    }

    [Serializable]
    public class StorageServer : Server
    {
        public string                   m_strUserID;
        public string                   m_strPassword;
        public string                   m_strMasterMAC;
        public uint[]                   m_arrActivatedCamUID;
        public uint[]                   m_arrActivatedAlarmOutUID;
        public uint[]                   m_arrActivatedCamBitrate;
        public uint[]                   m_arrActivatedCamRecHour;
        public DRIVE_INDEX              m_RemovedAllocateDisk;
        public DRIVE_INDEX              m_RemovedArchiveDisk;
        public DRIVE_INDEX              m_RemovedRestoreDisk;
        public UNIT_CAP                 m_nUnitCap;
        public string                   m_strLicenseKeyInfo;
        
        /// <summary>
        /// Sets the defaults for a recording server: UID 9, its name, the account "admin" with the
        /// DEFAULT_PASSWORD constant, and a single local peer address. The three activated-camera
        /// arrays have 512 slots each and the alarm-output array has 32, all zero. The three
        /// removed-disk markers start at NONE.
        /// </summary>
        public StorageServer()
        {
            m_nType                     = UNIT_TYPE.STORAGE_SERVER;
            m_nUID                      = 9;
            m_strName                    = "Recording Server";
            m_strUserID                 = "admin";
            m_strPassword               = DEF_NETWORK.DEFAULT_PASSWORD;
            m_strMasterMAC              = "";
            m_lstPeerAddress.Add(string.Format("{0}",DEF_NETWORK.LOCAL_ADDRESS));
            m_arrActivatedCamUID        = new uint[512];
            m_arrActivatedAlarmOutUID   = new uint[32];
            m_arrActivatedCamBitrate    = new uint[512];
            m_arrActivatedCamRecHour    = new uint[512];
            m_RemovedAllocateDisk       = DRIVE_INDEX.NONE;
            m_RemovedArchiveDisk        = DRIVE_INDEX.NONE;
            m_RemovedRestoreDisk        = DRIVE_INDEX.NONE;
            m_nUnitCap                  = UNIT_CAP.DEFAULT;
            m_strLicenseKeyInfo         = "";
        }
        /// <summary>
        /// Hides Server.Copy in the same way as MasterServer.Copy. The four uint arrays are shared
        /// with the original rather than duplicated.
        /// </summary>
        public StorageServer Copy()
        {
            return (StorageServer)MemberwiseClone();
        }
    }
}
