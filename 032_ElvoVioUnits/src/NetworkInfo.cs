using System;
using System.Collections.Generic;
using CommonLib;
using SolralixInfo = HAUtility.SolralixInfo;

namespace ElvoVio.Units
{
	// 네트워크 설정
	[Serializable]
	public class NetworkInfo : BaseObj
	{
		//////////////////////////////////////////////////////////////////////////
		public int							m_nNicUseCount;		// 사용하는 Nic 개수
		public List<NicInfo>				m_lstNicInfo;		// 인터넷 설정 항목
		public int							m_nStorageRemotePort;	// 스토리지 리모트 포트
		public int							m_nMasterControlPort;	// 마스터 컨트롤 포트
		public int							m_nStorageControlPort;	// 스토리지 컨트롤 포트
		public int							m_nStorageMediaPort;	// 미디어 회전 포트
		public int							m_nReservedPort;		// 예약 포트
		public int							m_nHTTPPort;			// Http 포트
		public int							m_nRTSPPort;			// RTSP 포트
		//////////////////////////////////////////////////////////////////////////
		public int							m_nMaxUserCount;		// 최대 제어 연결 개수
		public CLIENT_PROTOCOL_TYPE			m_nProtocolType;			// 프로토콜 타입
		public string						m_strMulticastAddress;		// Multicast 주소
		public int							m_nMulticastPort;			// Multicast 포트
		public int							m_nMulticastTTL;			// Multicast TTL
		public int							m_nSearchUserCount;			// 라이브(1CH당) 최대 허용 제어 연결 개수
		public int							m_nSearchChannelCount;		// 라이브 최대 채널 수
		public int							m_nBackupChannelCount;		// 최대 백업 연결 개수

		public NetworkInfo()
		{	
			// Two NIC entries are added before Initialize, so the list is never empty, even on the
			// model that skips the reset below.
			m_lstNicInfo = new List<NicInfo>();
			m_lstNicInfo.Add(new NicInfo());
			m_lstNicInfo.Add(new NicInfo());
			Initialize(MODEL_TYPE.SNS_SF000);
		}
		private void Initialize(MODEL_TYPE model)
		{	
			// For SRN_0000, m_nNicUseCount is never set and stays 0.
			if(model != MODEL_TYPE.SRN_0000)	m_nNicUseCount = 1;
			m_nStorageRemotePort = 4508;
			m_nMasterControlPort = 4505;
			m_nStorageControlPort = 4506;
			m_nStorageMediaPort = 4507;
			m_nReservedPort = 4509;
			m_nHTTPPort = 80;
			m_nRTSPPort = 1554;

			m_nMaxUserCount = 20;
			m_nProtocolType = CLIENT_PROTOCOL_TYPE.TCP;
			m_strMulticastAddress = String.Format("224.0.0.1");
			m_nMulticastPort = 4504;
			m_nMulticastTTL = 3;

			if(model != MODEL_TYPE.SRN_0000)
			{	
				// Rebuilds the list with two fresh entries. This drops the ones added in the
				// constructor.
				m_lstNicInfo.Clear();

				m_lstNicInfo.Add(new NicInfo());
				m_lstNicInfo.Add(new NicInfo());
			}

			m_nSearchUserCount = 16;
			m_nSearchChannelCount = 4;
			
			// An empty value keeps the default of 4. A non-numeric value makes Convert.ToInt32
			// throw a FormatException.
			string strBuf = SolralixInfo.SolralixInfoManager.IniReadValue(SolralixInfo.SolralixInfoManager.CommonSession, "SearchChannel");
			if(strBuf !="")
			{
				m_nSearchChannelCount = System.Convert.ToInt32(strBuf);
			}
			
			strBuf = SolralixInfo.SolralixInfoManager.IniReadValue(SolralixInfo.SolralixInfoManager.CommonSession, "BackupChannel");
			if(strBuf !="")
			{
				// m_nBackupChannelCount has no default, so it stays 0 unless the INI value is
				// present.
				m_nBackupChannelCount = System.Convert.ToInt32(strBuf);
			}
		}
		/// <summary>
		/// MemberwiseClone is shallow. The copy shares m_lstNicInfo, so editing a NIC in one
		/// changes both.
		/// </summary>
		public NetworkInfo Copy()
		{
			return (NetworkInfo)MemberwiseClone();
		}
	};
}
