// Stand-in for the USB licence key (a hardware dongle) that DllLicenseMan reads and writes.
// No key is attached: login fails, nothing is read or written, no licence passes.
namespace DllLicenseMan
{
    public class USBLicense
    {
        private static string m_strFilePath = "";

        public static bool NET_iwareStart() { return login(); }
        public static bool NET_iwareEnd() { logout(); return true; }
        public static bool login() { return false; }
        public static bool IsLoggedIn() { return false; }
        public static void logout() { }
        public static string GetHASPID() { return ""; }
        public static void initFilepath(string filepath) { m_strFilePath = filepath; }
        public static string GetCdkeyFromFile() { return ""; }
        public static bool IsSpecialFromFile() { return false; }
        public static string GetProductType(string cdkey) { return ""; }
        public static void clearFile() { }
        public static string readFile(int depth) { return ""; }
        public static string readMem(int offset = 0, int length = 29, bool decrypt = true) { return ""; }
        public static bool IsKeyValid(string cdkey) { return false; }
        public static bool SetupLicenseUSB(string cdkey) { return false; }
        public static bool SetupLicenseFILE(string cdkey) { return false; }
        public static int GetChannelNoCheck(string cdkey) { return 0; }
        public static bool IsSpecial(string cdkey) { return false; }
        public static int GetSpecialChannel(string cdkey) { return 0; }
        public static bool ClearUsb() { return false; }
        public static string GetModelName(string cdkey) { return ""; }
    }
}
