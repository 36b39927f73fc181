/*
 * Serializable status snapshot that groups heartbeat times for master, storage and record with
 * license and network-interface details. Because every class here is marked [Serializable],
 * ObjectManager can turn a snapshot into bytes for a pipe message.
 */
using System;

namespace PipeLibrary
{
    [Serializable] public class SolralixStatus
    {
        public MasterHeartBeatUnit MasterHeartBeatUnit { get; set; }
        public StorageHeartBeatUnit StorageHeartBeatUnit { get; set; }
        public RecordHeartBeatUnit RecordHeartBeatUnit { get; set; }
        public LicenseUnit LicenseUnit { get; set; }
        public NicInfoUnit NicInfoUnit { get; set; }

        /// <summary>
        /// The constructor creates all five units, so a newly constructed snapshot has no null
        /// members. After deserialization, the members hold whatever the sender had.
        /// </summary>
        public SolralixStatus()
        {
            MasterHeartBeatUnit = new MasterHeartBeatUnit();
            StorageHeartBeatUnit = new StorageHeartBeatUnit();
            RecordHeartBeatUnit = new RecordHeartBeatUnit();

            LicenseUnit = new LicenseUnit();

            NicInfoUnit = new NicInfoUnit();
        }
    }

    [Serializable]
    public class MasterHeartBeatUnit
    {
        /// <summary>
        /// Heartbeat times are unsigned and start at zero until a sender sets them.
        /// </summary>
        public UInt32 time = 0;
    }


    [Serializable]
    public class StorageHeartBeatUnit
    {
        public UInt32 time = 0;
        public Boolean DoRestartRecord = false;
    }

    [Serializable]
    public class RecordHeartBeatUnit
    {
        public UInt32 time = 0;
    }

    [Serializable]
    public class NicInfoUnit
    {
        public string strNic1;
        public string strMacAddress1;
        public string strIPAddress1;

        public string strNic2;
        public string strMacAddress2;
        public string strIPAddress2;

        public int nNicUseCount;

        public bool bSignalToStorage;
    }

    [Serializable]
    public class LicenseUnit
    {
        public Boolean IsActivated;

        public LicenseUnit()
        {
        }
    }
}
