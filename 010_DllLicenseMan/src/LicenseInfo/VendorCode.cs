/*
 * Exposes a fixed vendor code as text, and as a fresh byte array encoded with Encoding.Default on
 * every read of Code.
 */
using System.Text;

namespace DllLicenseMan.LicenseInfo
{
    public class VendorCode
    {
        private const string vendorCodeString = "<HASP_VENDOR_CODE>";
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
