using System;
using System.Collections.Generic;

namespace CommonLib
{
	/// <summary>
	/// One directory of an IP-wall VMD's disk, as the VMD reports it: its path, its sub-directories
	/// and its files (names only).
	/// </summary>
	[Serializable()]
	public class IPWallDirInfo : BaseObj
	{
		public string m_strPath = "";
		public List<string> m_lstDirectory = new List<string>();
		public List<string> m_lstFile = new List<string>();
	}

	/// <summary>A wall's state as a VMD reports it: mode, layout, what each monitor shows.</summary>
	[Serializable()]
	public class WallInfoEx2 : BaseObj
	{
		public Guid m_WallUuid = Guid.Empty;
		public Guid m_WallItemUuid = Guid.Empty;
		public Guid m_WallLayoutUuid = Guid.Empty;
		public WALLMODE m_nWallMode;
		public string strWallPattern = "";
		public uint m_nSourceIndex;
		public string m_strSourceName = "";
		public Guid[] m_MonitorItemUuid = new Guid[0];
		public List<MonitorLayoutInfoEx> m_lstMonitorLayoutInfoEx = new List<MonitorLayoutInfoEx>();
	}

	/// <summary>The monitor layout a VMD shows on one wall monitor.</summary>
	[Serializable()]
	public class VmgMonitorLayoutInfoEx : BaseObj
	{
		public uint m_nWallMonitorIndex;
		public MonitorLayoutInfoEx m_MonitorLayoutInfoEx = new MonitorLayoutInfoEx();
	}
}
