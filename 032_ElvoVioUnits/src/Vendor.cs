using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 제조사
	[Serializable]
	public class Vendor : BaseObj
	{
		public string		m_strVendorName;	// 제조사 이름
		public string		m_strDeviceName;	// 장치 이름
		public int			m_nDeviceID;		// 장치 ID
		public int			m_nExistMAC;
		public int			m_nUpdate;			// 업데이트 Flag
		/// <summary>
		/// Chooses whether m_strIP or m_strURL is the address to use. Both start empty.
		/// </summary>
		public string		m_strAddressType;	// IP주소, URL 지정
		public string		m_strIP;			// IP	
		public string		m_strURL;			// URL
		public string		m_strSamsungDDNS;	// 사용될 DDNS
		public string		m_striPOLiSDDNS;	// 사용될 DDNS
		
		/// <summary>
		/// Every string starts empty and every number 0, including m_nExistMAC and m_nUpdate. A new
		/// entry therefore carries no address, DDNS name or update flag.
		/// </summary>
		public Vendor()
		{
			m_strVendorName = "";
			m_strDeviceName = "";
			m_nDeviceID = 0;
			m_nExistMAC = 0;
			m_nUpdate = 0;
			m_strAddressType = "";
			m_strIP = "";
			m_strURL = "";
			m_strSamsungDDNS = "";
			m_striPOLiSDDNS = "";
		}
	}
}
