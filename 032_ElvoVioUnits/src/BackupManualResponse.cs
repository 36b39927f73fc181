using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 백업 수동요청 정보
	[Serializable]
	public class BackupManualResponse : BaseObj
	{
		public BACKUP_DEVICE_TYPE	m_nDeviceType;
		public uint					m_nBackupSize;	// 백업할 기록 파일의 예상 사이즈
		public uint					m_nDiskFreeSize;	// 백업 디스크 여유 공간
		public uint					m_nDiskTotalSize;	// 백업 디스크 전체 공간
		
		public string				m_strJob;
		public uint					m_nProgress;	// 백업 진행률
		public string				m_strDisk;
		
		public BACKUP_JOB			m_nJob;
		public BACKUP_JOB			m_nResult;
		
		/// <summary>
		/// Sizes are uint, so a disk size must fit in 32 bits of whatever unit the sender uses.
		/// </summary>
		public BackupManualResponse()
		{
			// 미션 타입
			m_nDeviceType = BACKUP_DEVICE_TYPE.DVD;
			m_nBackupSize = 0;

			m_nDiskFreeSize = 0;
			m_nDiskTotalSize = 0;

			m_strJob = "";
			m_nJob = BACKUP_JOB.NONE;
			m_nProgress = 0;
			m_nResult = BACKUP_JOB.NONE;

			m_strDisk = "";
		}
	};
}
