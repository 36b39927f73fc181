using System;

namespace ElvoVio.Units
{
	// 장치 Ip scan
	[Serializable]
	public class DeviceIpScan : BaseCtrl
	{
		/// <summary>
		/// 0 is the default. Nothing here stops a caller sending a scan with no wait time.
		/// </summary>
		public int			m_nScanWaitTime;	// 장치가 응답할 때까지의 시간
		public string		m_strVendorName;	// 제조사 이름
		public string		m_strModelName;		// 모델명
		public string		m_strDeviceName;		// 유저가 정의한 이름
		public string		m_strMACAddress;		// MAC Address
		public string		m_strIPAddress;		// IP Address
		public string		m_strSubnetMask;		// 서브넷 마스트
		public string		m_strGateway;			// 게이트웨이

		public ushort		m_nPort;				// 제어 포트
		public ushort		m_nHttpPort;			// Http 포트
		public bool			m_bIpInstall;
		
		public string 		m_strModelType;
		/// <summary>
		/// Strings start empty rather than null. The ports stay 0 and m_bIpInstall stays false
		/// until a scan answer fills them in.
		/// </summary>
		public DeviceIpScan()
		{
			m_nScanWaitTime = 0;
			m_bIpInstall = false;

			m_strVendorName = "";
			m_strModelName = "";
			m_strDeviceName = "";
			m_strMACAddress = "";
			m_strIPAddress = "";
			m_strSubnetMask = "";
			m_strGateway = "";
			m_strModelType = "";

		}
	};	
}
