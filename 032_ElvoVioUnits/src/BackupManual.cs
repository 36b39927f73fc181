using System;
using System.Collections.Generic;
using CommonLib;

namespace ElvoVio.Units
{
	// 백업 수동요청 정보
	[Serializable]
	public class BackupManual : BaseObj
	{
		public DateTime				m_tRangeStartTime;
		public DateTime				m_tRangeEndTime;
		public BACKUP_FILE_TYPE		m_nFileFormat;
		public BACKUP_DEVICE_TYPE	m_nDeviceType;
		public string				m_strPath;
		public uint					m_nSize;	// 백업할 기록 파일의 예상 사이즈
		public uint					m_nProgress;	// 백업 진행률
		public List<uint>			m_lstCameraUID;
		
		/// <summary>
		/// m_nSize and m_nProgress start at 0.
		/// </summary>
		public BackupManual()
		{
			// 백업 검색 기간
			m_tRangeStartTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			// Start and end are equal here, so the search range is empty until both are set.
			m_tRangeEndTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			
			// 백업 저장 형식
			m_nFileFormat = BACKUP_FILE_TYPE.REC1;
			
			// 미션 타입
			m_nDeviceType = BACKUP_DEVICE_TYPE.DVD;
			
			// 저장 위치
			m_strPath = "";
			
			// 카메라 리스트
			m_lstCameraUID = new List<uint>();
		}
	};
}
