/*
 * Holds NTP time settings: server status, set mode, address, a date and time split into fields,
 * and a schedule flag with a cycle.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class NTPInfo : BaseObj
    {
        public NTP_SERVER_STATUS m_nServerStatus;   // NTP 서버 상태 정보
        public NTP_SET_MODE m_nSetMode;
        public string m_strAddress;     // NTP 정보, IP Address
        public int m_nYear;				// 시간 정보
        public int m_nMonth;
        public int m_nDay;
        public int m_nHour;
        public int m_nMinute;
        public int m_nSecond;
        // 일정 설정
        public int m_nUseSchedule;
        public int m_nCycle;


        public NTPInfo()
            : base()
        {
            // The status is set only in the constructor, so a later Initialize call resets the
            // mode, address and schedule but keeps the status and the date and time fields
            // unchanged.
            m_nServerStatus = NTP_SERVER_STATUS.START;
            Initialize();
        }

        public void Initialize()
        {
            m_nSetMode = NTP_SET_MODE.ADDRESS;

            m_strAddress = "";
            m_nUseSchedule = 0;
            m_nCycle = 3600; // 1시간
        }
    }
}
