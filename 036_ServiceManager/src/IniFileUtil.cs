/*
 * Holds the service settings as static fields backed by Vmgconfig.ini in the folder given by Path,
 * all under the COMMON section. ReadIniConfig loads every field at once, with a fixed fallback
 * whenever a number fails to parse. SetIniValue updates one field and writes it back to the file.
 * When Path is empty, the readers show a message box and return the text "null", and SetIniValue
 * returns -1. Other classes read the fields directly, so they reflect the file only after
 * ReadIniConfig has run.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;


namespace ServiceManager
{
    class IniFileUtil
    {
    }

    public class INI_VALUE
    {
        #region InitFileControl
        /// <summary>
        /// Initial values apply until ReadIniConfig runs, and several differ from its parse
        /// fallbacks: MAX_VMM 0 vs 2, SM_PORT 0 vs 9999, SVMS_PORT 0 vs 19191, SPOT_DISCARD_TIME 0
        /// vs 5.
        /// </summary>
        public static int LOG_LEVEL = 0;
        public static int LICENSE_CHANNEL = 0;
        public static int SM_PORT = 0;
        public static int SPOT_DISCARD_TIME = 0;
        public static int SVMS_PORT = 0;
        public static uint UID = 0;
        public static string VMGNIC = "Any Address";
        public static int VMD_RECONNECT_TIME = 10;
        public static string SYSTEMDB = "dalbeRex_SVM_SYSTEM";
        public static string MACADDRESS = "";
        public static int DURATION_VMG_ALIVECHECK = 10;
        public static bool USE_VMG_ALIVE_CHECK = true; //on/off
        public static int MAX_VMM = 0;
        public static string SM_ADDRESS = "";
        public static bool USE_MAPPING_UID = true;
        public static bool IS_PROMOTION = false;
        /// <summary>
        /// Starts null. GetInitValue rejects null or empty, while GetIniValue and SetIniValue test
        /// only for the empty string.
        /// </summary>
        private static string path;

        // Ini 파일에서 읽어들일 때 사용 하는 API
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string section,
             string key, string def, StringBuilder retVal,
            int size, string path);

        // Ini 파일에 기록할 때 사용하는 API
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section, string key, string val, string path);
        /// <summary>
        /// Ini Control Path
        /// </summary>
        public static string Path
        {
            get { return INI_VALUE.path; }
            set { INI_VALUE.path = value; }
        }

         public static void ReadIniConfig()
        {
            string strRead = "";

            strRead = GetInitValue("COMMON", "DURATION_VMG_ALIVECHECK");
            // TryParse stores 0 on failure and the fallback then overwrites it. A missing key
            // reads as "" and fails to parse, so DURATION_VMG_ALIVECHECK becomes 10.
            if (int.TryParse(strRead,out INI_VALUE.DURATION_VMG_ALIVECHECK) == false)
                INI_VALUE.DURATION_VMG_ALIVECHECK = 10;

            strRead = GetInitValue("COMMON", "LICENSE_CHANNEL");
            if (int.TryParse(strRead, out INI_VALUE.LICENSE_CHANNEL) == false)
                INI_VALUE.LICENSE_CHANNEL = 0;

            strRead = GetInitValue("COMMON", "LOG_LEVEL");
            if (int.TryParse(strRead, out INI_VALUE.LOG_LEVEL) == false)
                INI_VALUE.LOG_LEVEL = 0;

            strRead = GetInitValue("COMMON", "MAX_VMM");
            if (int.TryParse(strRead, out INI_VALUE.MAX_VMM) == false)
                INI_VALUE.MAX_VMM = 2;

            strRead = GetInitValue("COMMON", "SM_PORT");
            if (int.TryParse(strRead, out INI_VALUE.SM_PORT) == false)
                INI_VALUE.SM_PORT = 9999;

            strRead = GetInitValue("COMMON", "SPOT_DISCARD_TIME");
            if (int.TryParse(strRead, out INI_VALUE.SPOT_DISCARD_TIME) == false)
                INI_VALUE.SPOT_DISCARD_TIME = 5;

            strRead = GetInitValue("COMMON", "SVMS_PORT");
            if (int.TryParse(strRead, out INI_VALUE.SVMS_PORT) == false)
                INI_VALUE.SVMS_PORT = 19191;

            strRead = GetInitValue("COMMON", "VMD_RECONNECT_TIME");
            if (int.TryParse(strRead, out INI_VALUE.VMD_RECONNECT_TIME) == false)
                INI_VALUE.VMD_RECONNECT_TIME = 10;

            strRead = GetInitValue("COMMON", "UID");
            if (uint.TryParse(strRead, out INI_VALUE.UID) == false)
                INI_VALUE.UID = 0;

            // Text settings are copied with no fallback, so a missing key replaces the initial
            // value with "". With no Path set they receive the text "null".
            INI_VALUE.MACADDRESS = GetInitValue("COMMON", "MACADDRESS");
            INI_VALUE.SYSTEMDB = GetInitValue("COMMON", "SYSTEMDB");
            INI_VALUE.VMGNIC = GetInitValue("COMMON", "VMGNIC");
            INI_VALUE.SM_ADDRESS = GetInitValue("COMMON", "SM_ADDRESS");

            // Anything except "0" or "false" (any case) turns this on, including a missing key.
            INI_VALUE.USE_MAPPING_UID = !IsOffText(GetInitValue("COMMON", "USE_MAPPING_UID"));

            // Only "on" in any case enables this; "true", "1" or a missing key turn it off, unlike
            // the field's initial true.
            INI_VALUE.USE_VMG_ALIVE_CHECK = (GetInitValue("COMMON", "USE_VMG_ALIVE_CHECK").ToLower() == "on" ? true : false);
            INI_VALUE.IS_PROMOTION = !IsOffText(GetInitValue("COMMON", "IS_PROMOTION"));
        }

        // 해당 INI 파일명으로 설정
        /// <summary>
        /// INI파일의 [ ]부분 문자값
        /// </summary>
        /// <returns></returns>
        private static string GetModelSection()
        {
            return "COMMON";
        }

        /// <summary>
        /// Examples: "0", "false" and "FALSE" are off, while "", "no" and "null" are not.
        /// </summary>
        private static bool IsOffText(string text)
        {
            return text == "0" || string.Equals(text, "false", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The cached field is updated before the file is written. A value that int.Parse,
        /// uint.Parse or bool.Parse rejects throws first, leaving both unchanged. An unknown key is
        /// only written to the file. Returns the API result, nonzero on success.
        /// </summary>
        public static long SetIniValue(string strKey, string value)
        {
            if (Path == "")
            {
                MessageBox.Show("set Path");
                return -1;
            }

            // Path is joined with a backslash, so a Path of "cfg" gives "cfg\Vmgconfig.ini".
            string strFilePath = Path + "\\Vmgconfig.ini";



            switch (strKey)
            {
                case "DURATION_VMG_ALIVECHECK":
                    INI_VALUE.DURATION_VMG_ALIVECHECK = int.Parse(value);
                    break;
                case "IS_PROMOTION":
                    // bool.Parse accepts only "True"/"False" text, while ReadIniConfig reads any
                    // stored value other than "0" or "false" as true.
                    INI_VALUE.IS_PROMOTION = bool.Parse(value);
                    break;
                case "LICENSE_CHANNEL":
                    INI_VALUE.LICENSE_CHANNEL = int.Parse(value);
                    break;
                case "LOG_LEVEL":
                    INI_VALUE.LOG_LEVEL = int.Parse(value);
                    break;
                case "MACADDRESS":
                    INI_VALUE.MACADDRESS = value;
                    break;
                case "MAX_VMM":
                    INI_VALUE.MAX_VMM = int.Parse(value);
                    break;
                case "SM_ADDRESS":
                    INI_VALUE.SM_ADDRESS = value;
                    break;
                case "SM_PORT":
                    INI_VALUE.SM_PORT = int.Parse(value);
                    break;
                case "SPOT_DISCARD_TIME":
                    INI_VALUE.SPOT_DISCARD_TIME = int.Parse(value);
                    break;
                case "SVMS_PORT":
                    INI_VALUE.SVMS_PORT = int.Parse(value);
                    break;
                case "SYSTEMDB":
                    INI_VALUE.SYSTEMDB = value;
                    break;
                case "UID":
                    INI_VALUE.UID = uint.Parse(value);
                    break;
                case "USE_MAPPING_UID":
                    INI_VALUE.USE_MAPPING_UID = bool.Parse(value);
                    break;
                case "USE_VMG_ALIVE_CHECK":
                    INI_VALUE.USE_VMG_ALIVE_CHECK = (value.ToLower() == "on" ? true : false);
                    break;
                case "VMD_RECONNECT_TIME":
                    INI_VALUE.VMD_RECONNECT_TIME = int.Parse(value);
                    break;
                case "VMGNIC":
                    INI_VALUE.VMGNIC = value;
                    break;
                default: break;

            }



            // The raw value text is stored, so ReadIniConfig later reinterprets it by its own
            // rules.
            return WritePrivateProfileString(GetModelSection(), strKey, value, strFilePath);
        }

        // INI 파일에서 Key에 해당하는 값을 추출할 때 사용
        public static string GetIniValue(string strKey)
        {
            try
            {
                if (Path == "")
                {
                    MessageBox.Show("set Path");
                    return "null";
                }

                string strFilePath = Path + "\\Vmgconfig.ini";

                // Buffer of 2000 characters; longer values are cut short by the API, and the
                // result is trimmed of surrounding whitespace.
                const int intSize = 2000;
                StringBuilder objStrBuilder = new StringBuilder(intSize);
                int reVal = 0;
                try
                {
                    reVal = GetPrivateProfileString(GetModelSection(), strKey, "", objStrBuilder, objStrBuilder.Capacity, strFilePath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue : " + ex.Message);
                    return "";
                }

                return objStrBuilder.ToString().Trim();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue(2) : " + ex.Message);
            }

            return "";
        }

        /// <summary>
        /// Used by ReadIniConfig. Its "null" return for an unset Path makes every number fall back,
        /// leaves USE_VMG_ALIVE_CHECK off and turns USE_MAPPING_UID and IS_PROMOTION on.
        /// </summary>
        private static string GetInitValue(string strSection, string strKey)
        {
            try
            {
                if (Path == null || Path == "")
                {
                    MessageBox.Show("set Path");
                    return "null";
                }

                string strFilePath =  Path + "\\Vmgconfig.ini";

                const int intSize = 2000;
                StringBuilder objStrBuilder = new StringBuilder(intSize);
                int reVal = 0;
                try
                {
                    reVal = GetPrivateProfileString(strSection, strKey, "", objStrBuilder, objStrBuilder.Capacity, strFilePath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue : " + ex.Message);
                    return "";
                }

                return objStrBuilder.ToString().Trim();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue(2) : " + ex.Message);
            }

            return "";
        }
        #endregion


    }
}
