using System.Text;

namespace LicenseManager.ZenleNor
{
	/// <summary>
	/// Holds the demo vendor code as text and as system-default-encoded bytes, for Sentinel HASP
	/// calls.
	/// </summary>
	public class Demo_VendorCode
	{
		private const string vendorCodeString = "<DEMO_VENDOR_CODE>";
		public static byte[] Code
		{
			get { return System.Text.Encoding.Default.GetBytes(vendorCodeString); }
		}
		public static string CodeToString
		{
			get { return vendorCodeString; }
		}

	}
}
