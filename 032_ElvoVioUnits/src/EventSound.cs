using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 이벤트 사운드
	[Serializable]
	public class EventSound : BaseObj
	{
		// 경고 사운드 파일
		public string				m_strDeviceEventSound;
		// 녹화 사운드 파일
		public string				m_strRecordEventSound;
		// 이벤트 사운드 지정
		public EVENT_SOUND_TYPE 	m_UseEventSoundType;
		
		/// <summary>
		/// m_UseEventSoundType is not set, so it holds the enum value 0.
		/// </summary>
		public EventSound()
		{
			m_strDeviceEventSound = "";
			m_strRecordEventSound = "";
		}	
	};
}
