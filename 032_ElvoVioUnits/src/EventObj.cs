using System;
using System.Collections.Generic;

namespace ElvoVio.Units
{
    [Serializable]
    public class EventObj : BaseObj
    {
        public EVENT_TYPE m_nCommand;

        public SUB_EVENT_TYPE m_nSubCommand;

        public DateTime m_tEvent;

        public int m_nParam;

        public int m_nParam2;

        public uint m_nUID;

        public string m_strLogMsg;

        public List<BaseObj> m_lstData;

        /// <summary>
        /// Identifies the client session this event came from and where query results go back.
        /// </summary>
        public ushort m_lSessionID; // Event 가 어떤 client 에서 왔는지 확인, Server 에서 query 결과 Byte 를 어떤 Session 하고 통신해야 하는지 결정

        public EventObj()
        {
            this.m_nCommand = EVENT_TYPE.NONE;
            this.m_nUID = 0u;
            this.m_strLogMsg = null;
            this.m_nBaseType = BASE_OBJ_TYPE.EVENT;
            // Event time is taken in UTC at construction, not local time.
            this.m_tEvent = DateTime.UtcNow;
            this.m_lstData = new List<BaseObj>();
        }

        ~EventObj()
        {
            this.m_lstData = null;
        }

        /// <summary>
        /// Shallow copy: the copy shares m_lstData with the original, so list changes show in both.
        /// </summary>
        public EventObj Copy()
        {
            return (EventObj)base.MemberwiseClone();
        }
    }
}
