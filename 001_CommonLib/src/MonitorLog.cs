/*
 * Holds per-name video and audio counts, an m_nMID and a life counter that starts at LIFE_MAX
 * (10).
 */
namespace CommonLib
{
	public class MonitorLog
	{
		public uint		m_nVideoCnt;
		public uint		m_nAudioCnt;
		public string	m_sName;
		public uint		m_nMID;
		public int		m_nLife;
		public static int LIFE_MAX = 10;

		public MonitorLog(string name)
		{
			m_nVideoCnt = 0;
			m_nAudioCnt = 0;
			m_sName		= name;
			m_nMID		= 0;
			m_nLife		= LIFE_MAX;
		}
	}
}
