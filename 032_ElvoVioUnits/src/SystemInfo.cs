using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 시스템 정보
	[Serializable]
	public class SystemInfo : BaseObj
	{
		public string			m_strMACAddress;	// 약속된 MAC Address
		public string			m_strNIC;			// NIC 번호
		public string			m_strIPAddress;		// IP Address
	
		/// <summary>
		/// All three strings start empty, never null, so callers can compare them with "" without a
		/// null check.
		/// </summary>
		public SystemInfo()
		{
			// 약속된 MAC Address
			m_strMACAddress = "";
			
			//  NIC 번호
			m_strNIC = "";
			
			// IP Address
			m_strIPAddress = "";
		}
	};
}
