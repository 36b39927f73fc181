using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 장치 Ip Install
	[Serializable]
	public class DeviceIpInstall : BaseCtrl
	{
		public int			m_nResWaitTime;	// 장치의 응답할 때까지의 시간
		
		public string		m_strVendorName;	// 제조사 이름
		public string		m_strModelName;		// 모델명
		public string		m_strDeviceName;		// 유저가 정의한 이름
		public string		m_strMACAddress;		// MAC Address
		public string		m_strIPAddress;		// IP Address
		public string		m_strSubnetMask;		// 서브넷 마스트
		public string		m_strGateway;			// 게이트웨이
		
		public ushort		m_nPort;				// 제어 포트
		public ushort		m_nHttpPort;			// Http 포트
		
		public string		m_strPassword;			// 카메라 비밀번호
		
		public RES_CODE		m_nResCode;	// 결과 코드
		
		/// <summary>
		/// m_strModelType has no counterpart here. The ports stay 0 and m_nResCode keeps its enum's
		/// zero value until a response sets it.
		/// </summary>
		public DeviceIpInstall()
		{
			m_nResWaitTime = 0;

			m_strVendorName = "";
			m_strModelName = "";
			m_strDeviceName = "";
			m_strMACAddress = "";
			m_strIPAddress = "";
			m_strSubnetMask = "";
			m_strGateway = "";

			// The password starts empty, not null, so it can be sent as is when the camera has
			// none set.
			m_strPassword = "";
		}
	};	
}
