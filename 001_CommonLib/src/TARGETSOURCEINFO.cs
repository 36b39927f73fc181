using System;

namespace CommonLib
{
	/// <summary>
	/// One source placed on an IP-wall window: the window (WinUnit) and what it shows.
	/// </summary>
	[Serializable()]
	public class TARGETSOURCEINFO : BaseObj
	{
		public uint nTargetUID;
		public WIN_UNIT_TYPE nSourceType;
		public MONITOR_ITEM_TYPE nMonitorItemType;
		public LAYOUT_PATTERN nPattern;
		public SCREEN_MODE nScreenMode;
		public Guid[] nlstCamUID = new Guid[DEF_VALUE.MAX_SCREEN_TILE_NUM];
		public WINUNIT WinUnit = new WINUNIT();
	}
}
