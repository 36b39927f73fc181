/*
 * Holds a time server's URL and its time, defaulting to an empty URL and 1970-01-01.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 시간 서버
	[Serializable]
	public class SystemTimeServer : BaseObj
	{
		// 서버 URL
		public string				m_strURL;
		// 서버 시간
		public DateTime				m_tDateTime;
		
		public SystemTimeServer()
		{
			m_strURL = "";
			m_tDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		}	
	};
}
