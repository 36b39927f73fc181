using System.Text;

namespace LicenseManager.ZenleNor
{
	/// <summary>
	/// Holds the software-licence vendor code; RSConfig passes the text form to Hasp.GetInfo.
	/// </summary>
	public class SW_VendorCode
	{
		private const string vendorCodeString = "<SW_VENDOR_CODE>";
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
