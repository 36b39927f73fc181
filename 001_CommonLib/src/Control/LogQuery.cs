/*
 * Carries a log search both ways. The caller fills filters such as status, event types, time range
 * and time type, device UUIDs, keyword, user and paging index. The same object brings back
 * per-type counts, log rows, a total count and backup file details. Copy is a MemberwiseClone, so
 * every list, including m_lstLog and m_lstResCount, stays shared with the original.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [System.Serializable]
    public class LogQuery : BaseObj
    {
        [System.Serializable]
        public class LogTypeInfo
        {
            public LOG_TYPE m_nType;

            public LogTypeInfo(LOG_TYPE nType)
            {
                m_nType = nType;
            }

            /// <summary>
            /// The parameterless constructor leaves m_nType at the enum's zero value, for code that
            /// needs to create an instance without arguments.
            /// </summary>
            public LogTypeInfo()
            {
            }
        };

        [System.Serializable]
        public class ResCount
        {
            public LOG_TYPE m_nType;
            /// <summary>
            /// Pairs a log type with its total and new counts in a result.
            /// </summary>
            public uint m_nCount;
            public uint m_nNewCount;
        };

        public CONFIRM_STATUS m_nStatus;
        public bool m_bLocalTime = false;
        public List<LogTypeInfo> m_lstEvtTypeInfo = new List<LogTypeInfo>();
        public CONFIRM_TIME_TYPE m_nTimeType = CONFIRM_TIME_TYPE.OCCUR;
        public DateTime m_tStart;
        public DateTime m_tEnd;

        public List<Guid> m_lstDevUuid = new List<Guid>();

        public List<Guid> m_lstDevUuidforAllCh = new List<Guid>();

        public uint m_nResStartIndex = 0;      // request index
        /// <summary>
        /// A signed Int16 lets -1 stand for all, per its comment, but limits a request to 32767
        /// rows.
        /// </summary>
        public Int16 m_nResCount = 0;          // -1 : all  Temporary -> 10
        public string m_strKeyword = "";
        public uint m_nKeyword = 0;

        public bool m_bReport = false;
        public bool m_bHistory = false;
        public bool m_bLogBackup = false;

        public string m_strUser = "";
        public Guid m_nSMKey;
        public string m_nLogUID = "";
        public uint m_nTotalCount = 0;
        public uint m_nSubType = 0;

        public LogQuery Copy()
        {
            return (LogQuery)MemberwiseClone();
        }

        public List<ResCount> m_lstResCount = new List<ResCount>();
        public List<Log> m_lstLog = new List<Log>();

        public string m_xmlBuffer = "";
        public string m_strResultEndTime = "";

        public string m_strLogBackupFileName = "";
        public string m_strLogBackupFilePath = "";
    }
}
