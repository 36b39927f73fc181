namespace LicenseManager.ZenleNor
{
	/// <summary>
	/// Class library of DriverInfo globals
	/// </summary>
	public class DriverInfo
	{
		/// <summary>
		/// Define the Safenet driver version requried by R3(6.6)
		/// </summary>
		public const double SAFENET_VERSION = 6.6;
	}
}
