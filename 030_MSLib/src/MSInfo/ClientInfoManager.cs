/*
 * Finds the install root from where this assembly was loaded and reads and writes values in
 * ClientInfo.ini under its Config folder, through the Win32 private profile functions. Every path
 * property is built on the static Path field, so all of them follow the assembly's location.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace MSLib.MSInfo
{
    public static class ClientInfoManager
    {
        public static string Path = Assembly.GetExecutingAssembly().Location.ToLower().Replace(@"bin\service\mslib.dll", "").Replace(@"bin\setup\mslib.dll", "").Replace(@"bin\updater\mslib.dll", "");
        /// <summary>
        /// The removal is case-sensitive, so this keeps the original casing and ends with a
        /// backslash.
        /// </summary>
        public static string SystemPath = Assembly.GetExecutingAssembly().Location.Replace(@"MSLib.dll", "");

        public static string MediaGatewaySession
        {
            get
            {
                return "MediaGateway";
            }
        }
        public static string ConfigPath
        {
            get
            {
                // Has no trailing backslash, unlike ClientInfoPath, which adds one before the file
                // name.
                return ClientInfoManager.Path + @"Config";
            }
        }
        public static string ClientInfoPath
        {
            get
            {
                return ClientInfoManager.Path + @"Config\ClientInfo.ini";
            }
        }
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        public static bool IsExist()
        {
            if (File.Exists(ClientInfoManager.ClientInfoPath))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true whenever File.Delete does not throw, so the result never signals that no
        /// file existed.
        /// </summary>
        public static bool RemoveFile()
        {
            if (File.Exists(ClientInfoManager.ClientInfoPath))
            {
                File.Delete(ClientInfoManager.ClientInfoPath);
            }
            return true;
        }

        public static void IniWriteValue(string Section, string Key, string Value)
        {
            ClientInfoManager.WritePrivateProfileString(Section, Key, Value, ClientInfoManager.ClientInfoPath);
        }
        public static void IniWriteValue(string Section, string Key, string Value, string avsPath)
        {
            ClientInfoManager.WritePrivateProfileString(Section, Key, Value, avsPath);
        }

        public static string IniReadValue(string Section, string Key)
        {
            // The buffer holds 1999 characters plus the terminator. Longer values are cut, and a
            // missing key yields the empty default.
            StringBuilder retVal = new StringBuilder(2 * 1000);
            ClientInfoManager.GetPrivateProfileString(Section, Key, "", retVal, 2 * 1000, ClientInfoManager.ClientInfoPath);
            return retVal.ToString();
        }
        public static string IniReadValue(string Section, string Key, string avsPath)
        {
            StringBuilder retVal = new StringBuilder(2 * 1000);
            ClientInfoManager.GetPrivateProfileString(Section, Key, "", retVal, 2 * 1000, avsPath);
            return retVal.ToString();
        }
    }
}
