/*
 * Reads and writes a per-product UI settings file in the database directory. The file is named
 * from the model type's enum name plus _UIConfig.ini, so the CONSOLE model uses
 * CONSOLE_UIConfig.ini. Unlike INI_VALUE, the caller picks the section, such as a viewer name, and
 * the path is rebuilt on every call.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonLib
{
    /// <summary>
    /// UIConfig.ini 파일을 처리하기 위함.
    /// </summary>
    public class UI_INI_CONFIG
    {
        [DllImport("kernel32.dll", EntryPoint = ("GetPrivateProfileString"))]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string path);
        [DllImport("kernel32.dll", EntryPoint = ("WritePrivateProfileString"))]
        private static extern long WritePrivateProfileString(string section, string key, string val, string path);

        /// <summary>
        /// ui ini에 key, value를 설정
        /// </summary>
        public static long SetIniValue(string strViewer, string strKey, string value)
        {
            string strModelSection = CommUtil.GetModelType().ToString();
            String strIniPath = CommUtil.GetDBPath() + "\\" + strModelSection + "_UIConfig.ini";
            // Passes the Win32 result back unchanged; when the file or section does not exist yet,
            // the API creates it on write.
            return WritePrivateProfileString(strViewer, strKey, value, strIniPath);
        }

        /// <summary>
        /// UI ini config 파일에서 key값의 value를 획득.
        /// </summary>
        public static string GetInitValue(string strSection, string strKey)
        {
            // Returns the trimmed value, cut to 1999 characters. When the key is missing or any
            // step throws, it returns an empty string, and failures are logged through
            // System.Diagnostics.Trace.
            try
            {
                string strModelSection = CommUtil.GetModelType().ToString();
                String strIniPath = CommUtil.GetDBPath() + "\\" + strModelSection + "_UIConfig.ini";
                StringBuilder stbMgIni = new StringBuilder(2000);
                try
                {
                    GetPrivateProfileString(strSection, strKey, "", stbMgIni, stbMgIni.Capacity, strIniPath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue : " + ex.Message);
                    return "";
                }
                return stbMgIni.ToString().Trim();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue(2) : " + ex.Message);
                return "";
            }
        }

    }
}
