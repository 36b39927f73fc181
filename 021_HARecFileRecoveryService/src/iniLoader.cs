using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// One INI file, read and written through kernel32's profile functions.
    /// </summary>
    public class iniLoader
    {
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        private readonly string path;

        public iniLoader(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The value, or an empty string when the file, section or key is missing.
        /// </summary>
        public string Get(string section, string key)
        {
            StringBuilder value = new StringBuilder(1024);
            GetPrivateProfileString(section, key, "", value, value.Capacity, path);
            return value.ToString();
        }

        public bool Set(string section, string key, string value)
        {
            return WritePrivateProfileString(section, key, value, path);
        }

        public void RemoveFile()
        {
            if (File.Exists(path))
                File.Delete(path);
        }
    }
}
