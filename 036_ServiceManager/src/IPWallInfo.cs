/*
 * Reads and edits the list of VMD ports kept in an INI file through the Win32 profile-string API.
 * Ports live in numbered sections "0", "1" and so on, each holding a port key. The list ends at
 * the first section without a port and is capped at 50 sections. The file path is one static value
 * shared by every caller, so SetFilePath must run before the readers and writers.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace ServiceManager
{
    class IPWallInfo
    {
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string section,
             string key, string def, StringBuilder retVal,
                int size, string filePath);

        // Ini 파일에 기록할 때 사용하는 API
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section, string key,
                       string val, string filePath);

        /// <summary>
        /// Relative path used until SetFilePath replaces it for all callers.
        /// </summary>
        private static string iniFilePath = @".\IPWallInfo.ini";
        private static readonly int maximumVMDCount = 50; 

        /// <summary>
        /// This function sets path for ini file
        /// </summary>
        /// <param name="filePath"></param>
        public static void SetFilePath(string filePath)
        {
            iniFilePath = filePath;
        }

        /// <summary>
        /// This function gets value of key in section
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static string GetIniValue(string Section, string Key)
        {
            StringBuilder strBuilder = new StringBuilder(255);

            // The empty default means a missing file, section or key yields an empty string;
            // values longer than the 255-character buffer are cut short.
            int ret = GetPrivateProfileString(Section, Key, "", strBuilder, 255, iniFilePath);

            return strBuilder.ToString();
        }

        /// <summary>
        /// This function sets key and value in section
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        public static void SetIniValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, iniFilePath);
        }


        /// <summary>
        /// Get VMD registred port number array
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetRegistredPorts()
        {
            ArrayList retValue = new ArrayList();
            // Sections are read in order and stop at the first gap. With [0] port=8001, [1]
            // port=8002 and no [2], the result is "8001","8002", and a port in [3] would never be
            // seen.
            for (int i = 0; i < maximumVMDCount; i++)
            {
                string port = GetIniValue(i.ToString(), "port");
                if (port != string.Empty)
                {
                    retValue.Add(port);
                }
                else
                {
                    break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Delete port from ini file
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool DeletePort(int port)
        {
            bool retValue = false;
            ArrayList existPorts = GetRegistredPorts();

            // Index of the removed section; later entries are each moved down one slot. For
            // 8001,8002,8003 and port 8002: i=1 matches and deletes section 1. Then i=2 writes
            // 8003 into section 1 and deletes section 2, leaving 8001,8003.
            int deletedColumnIndex = -1;
            for (int i = 0; i < existPorts.Count; i++)
            {
                if (deletedColumnIndex > -1)
                {
                    // The shift runs before the match test in each pass, so the entry found at i
                    // is only moved from the next iteration on.
                    SetIniValue((deletedColumnIndex++).ToString(), "port", Convert.ToInt32(existPorts[i]).ToString());
                    if (deletedColumnIndex == (existPorts.Count - 1))
                    {
                        // delelte last item
                        SetIniValue(deletedColumnIndex.ToString(), null, null);
                    }
                }
                if (Convert.ToInt32(existPorts[i]) == port)
                {
                    SetIniValue(i.ToString(), null, null);
                    deletedColumnIndex = i;
                    retValue = true;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Add port to ini file
        /// </summary>
        public static bool AddRegistredPort(int port)
        {
            // Only the count of filled consecutive sections is used, not the stored items.
            ArrayList retValue = new ArrayList();
            for (int i = 0; i < maximumVMDCount; i++)
            {
                string tempPort = GetIniValue(i.ToString(), "port");
                if (tempPort != string.Empty)
                {
                    retValue.Add(port);
                }
                else
                {
                    break;
                }
            }
            // The new port goes into the first free slot: with sections 0 and 1 filled, it is
            // written as [2] port=<port>.
            SetIniValue(retValue.Count.ToString(), "port", port.ToString());
            return false;
        }


    }
}
