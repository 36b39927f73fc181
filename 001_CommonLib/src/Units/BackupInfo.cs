using System;

namespace CommonLib
{
	// 백업 관리 정보 공통값
	[Serializable]
	public class BackupInfo : BaseObj
	{
		// 백업 재시도 시간 time_t, 분단위
		public int			m_nRetryCycle;
		// 백업 재시도 횟수
		public int			m_nRetryCount;
		
		// 자동 파일 삭제 사용 유/무
		public int			m_nUseAutoRemoveFile;
		// 자동 파일 삭제 조건값
		public int			m_nAutoRemoveDay;
		
		public BackupInfo()
		{
			Initialize();
		}
		/// <summary>
		/// Private, so the defaults are applied only on construction. Retrying every 10 minutes up
		/// to 6 times covers 10 x 6 = 60 minutes.
		/// </summary>
		private void Initialize()
		{
			m_nRetryCycle = 10;
			m_nRetryCount = 6;

			m_nUseAutoRemoveFile = 0;
			m_nAutoRemoveDay = 30;
		}
		
	};
}
