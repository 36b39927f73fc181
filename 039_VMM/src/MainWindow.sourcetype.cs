namespace VMM
{
	public partial class MainWindow
	{
		/// <summary>The source kinds written into a wall's monitor-tile pattern string ("R,...,E").</summary>
		public enum SOURCE_TYPE
		{
			EMPTY = CommonLib.SOURCE_TYPE.NONE,
		}
	}
}
