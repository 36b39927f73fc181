/*
 * Configuration record for one backup schedule: cycle type, time window, a slot array, record
 * type, target path and the camera ids it covers.
 */
using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Channels
{
    [Serializable]
    public class BackupSchedule : BaseConfig
    {
        public BACKUP_SCHEDULE_CYCLE_TYPE m_nCycleType;
        public DateTime m_tStart;
        public DateTime m_tEnd;

        /// <summary>
        /// Seven slots, each starting at Int32.MaxValue, 2147483647, which converts to UInt32
        /// unchanged.
        /// </summary>
        public UInt32[] m_tSchedule_ = { Int32.MaxValue, Int32.MaxValue, Int32.MaxValue, Int32.MaxValue, Int32.MaxValue, Int32.MaxValue, Int32.MaxValue };
        public RECORD_TYPE m_nRecordType = (RECORD_TYPE)55;

        public string m_strPath = "";

        public List<Guid> m_lstCamUuid = new List<Guid>();

        public BackupSchedule()
        {
            m_nConfigType = CONFIGURATION_TYPE.BACKUP_SCHEDULE;
        }
    }
}
