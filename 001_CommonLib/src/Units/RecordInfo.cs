using System;

namespace CommonLib
{
	// 기록 관리 정보 공통값
	[Serializable]
	public class RecordInfo : BaseObj
	{
		// 기록 파일의 크기 MB 단위
		public int			m_nFileSize;
		// 자동 파일 삭제 사용 유/무
		public int			m_nUseAutoRemoveFile;
		// 자동 파일 삭제 조건값
		public int			m_nAutoRemoveDay;
		// 덮어쓰기 사용 유/무
		public int			m_nUseOverwrite;
		// 오디오 사용 유/무
		public int			m_nUseAudio;
		
		// 최소 여유 공간 확보량
		public int			m_nMinFreeSpace;
		// 최대 사전 기록 시간
		public uint			m_nMaxPreRec;
		// 기록분리를 위해 FlashStorage에서 사용됨, 상황에 따라 실제 에러가 발생할수 있으므로 전체삭제를 막기 위함
		public int			m_bDelRecFile;
		// 잘못된 레코드 파일 복구 유/무
		public int			m_nUseRecoverRec;
		
		public RecordInfo()
		{
			Initialize();
		}
		
		/// <summary>
		/// Public so a caller can reset to defaults: 300 MB files, 2048 minimum free space, 60
		/// pre-record, and overwrite, audio and recovery on. Auto-remove is off, with a 10 day
		/// threshold ready if it is turned on.
		/// </summary>
		public void Initialize()
		{
			m_nFileSize = 300;
			m_nUseAutoRemoveFile = 0;
			m_nAutoRemoveDay = 10;
			m_nUseOverwrite = 1;
			m_nUseAudio = 1;
			m_nMinFreeSpace = 2048;
			m_nMaxPreRec = 60;
			// Stays 0 by default so a full delete of record files is blocked unless set on
			// purpose.
			m_bDelRecFile = 0;
			m_nUseRecoverRec = 1;
		}
	};
}
