/*
 * Exposes a fixed demo vendor code as text, and as a fresh byte array encoded with
 * Encoding.Default on every read of Code.
 */
using System.Text;

namespace DllLicenseMan.LicenseInfo
{
    public class VendorCodeDemo
    {
        private const string vendorCodeString = "<HASP_DEMO_VENDOR_CODE>";
        public static byte[] Code
        {
            get { return Encoding.Default.GetBytes(vendorCodeString); }
        }

        public static string CodeToString
        {
            get { return vendorCodeString; }
        }
    }
}
