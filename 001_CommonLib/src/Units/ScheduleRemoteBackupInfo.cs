using System;

namespace CommonLib
{
	// 원격 백업 스케줄 관리 정보
	[Serializable]
	public class ScheduleRemoteBackupInfo : BaseObj
	{
		// 기록 파일의 크기 MB 단위
		public int			m_nFileSize;
		// 최소 여유 공간 확보량
		public int			m_nMinFreeSpace;
		// 자동 파일 삭제 사용 유/무
		public int			m_nUseAutoRemoveFile;
		// 자동 파일 삭제 조건값
		public int			m_nAutoRemoveDay;
		// 덮어쓰기 사용 유/무
		public int			m_nUseOverwrite;

		// 백업 재시도 시간 time_t, 분단위
		public int			m_nRetryCycle;
		
		public ScheduleRemoteBackupInfo()
		{
			Initialize();
		}
		/// <summary>
		/// These defaults differ from RecordInfo: 1024 minimum free space instead of 2048, and
		/// auto-remove on with a 30 day threshold.
		/// </summary>
		private void Initialize()
		{
			m_nFileSize = 300;
			m_nMinFreeSpace =1024;
			m_nUseAutoRemoveFile = 1;
			m_nAutoRemoveDay = 30;
			m_nUseOverwrite = 1;

			m_nRetryCycle = 10;
		}
	};
}
