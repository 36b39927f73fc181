using System;
using CommonLib;

namespace ElvoVio.Units
{
	// NTP 서버 상태 사건
	[Serializable]
	public class NTPServerEvt : BaseObj
	{
		// OID
		public byte[]					m_byteOID;			
		// 상태
		public NTP_SERVER_STATUS		m_nStatus;
	
		public NTPServerEvt()
		{
			m_byteOID = new byte[10];

			m_nStatus = NTP_SERVER_STATUS.STOP;
		}
	};	
}
