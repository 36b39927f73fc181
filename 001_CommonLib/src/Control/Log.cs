using System;

namespace CommonLib.Control
{
	// 로그
	[Serializable]
	public class Log : BaseObj
	{
		public long			m_nLogID;	// 로그 번호
		public LOG_TYPE		m_nType;	// 로그 이벤트
		/// <summary>No log: what an object that has no event holds.</summary>
		public static readonly Log OFF = null;
		public DateTime		m_nTime;	// 시간, UTC 사용
		public DateTime		m_nStartTime;	// 시간, UTC 사용
		public DateTime		m_nEndTime;	// 시간, UTC 사용
		public string		m_strUser;	// 사용자 ID
		public string		m_strWhat;	// 문제의 대상
		public string		m_strBefore;	// 문제의 이전값
		public string		m_strAfter;	// 문제 이후값
		public string		m_strDescription;	// 설명값
		public string		m_strLogMsg;	// log message (InsertCustomLog: its time)
		public string		m_strKeyword;	// result keyword of a confirmed event
		public uint			m_nKeyword;		// result keyword as a number
		public uint			m_nUID;			// source id
		public CONFIRM_STATUS	m_nStatus;		// confirm status
		public object		m_evtExtraInfo;	// extra event data (an MQ_Event)
		// members the data managers (014, 018) name: the SM's event log fields
		public Guid			m_DeviceUuid;	// parent (device) of the source
		public Guid			m_nElementID;
		public Guid			m_systemUuid;
		public string		m_strName;		// classification
		public ulong		m_nDeviceTime;	// occurrence time on the device (time_t)
		public DateTime		m_tTime;		// detection time
		public DateTime		m_tConfirmTime;
		public DateTime		m_tLocalTime;
		public RES_CODE		m_nResCode;
		public uint			m_nSubLogType;
		public ulong		m_nSourceType;
		public ulong		PlayTimeTick;
	
		/// <summary>
		/// Each UtcNow call reads the clock again, so the three times can differ by a few ticks.
		/// </summary>
		public Log()
		{
			m_nLogID = 0;

			// 로그 이벤트
			m_nType = LOG_TYPE.NONE;
			
			// 시간, UTC 사용
			m_nTime = DateTime.UtcNow;
			m_nStartTime = DateTime.UtcNow;
			m_nEndTime = DateTime.UtcNow;
			
			// 사용자 ID
			m_strUser = "";
			
			// 문제의 대상
			m_strWhat = "";
			
			// 문제의 이전값
			m_strBefore = "";
			
			// 문제 이후값
			m_strAfter = "";
			
			// 설명값
			m_strDescription = "";
		}
	};	
}
