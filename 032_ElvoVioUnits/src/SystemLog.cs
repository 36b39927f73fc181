using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;

namespace ElvoVio.Units
{
	// 시스템 로그
	[Serializable]
	public class SystemLog : BaseObj
	{
		// 스토리지 UID
		public uint				m_nStorageUID;
		// 로그를 검색하기 위하여 필요한 시작 시간
		public DateTime			m_tStart;
		// 로그를 검색하기 위하여 필요한 종료 시간
		public DateTime			m_tEnd;
		// 로그 검색을 위한 Filter
		public LOG_FILTER_TYPE 	m_LogFilter;
		// 로그
		public List<Log>		m_lstLog;	// 로그

		/// <summary>
		/// The list starts empty, not null. m_tStart and m_tEnd stay at DateTime.MinValue until
		/// set.
		/// </summary>
		public SystemLog()
		{
			m_lstLog = new List<Log>();
		}	
	}	
}
