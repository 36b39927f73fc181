using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 공급되는 제조사 별 장치 ID
	[Serializable]
	public class DeviceID : BaseObj
	{
		public int				m_nDeviceID;	// 장치 ID
		public string			m_strSPPath;	// SP 라이브러리의 경로
		
		/// <summary>
		/// ID 0 and an empty library path are the defaults for an entry that has not been filled in
		/// yet.
		/// </summary>
		public DeviceID()
		{
			m_nDeviceID = 0;
			m_strSPPath = "";
		}
	};
}
