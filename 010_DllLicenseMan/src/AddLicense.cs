/*
 * Keeps a static, shared list of license keys and a running channel total, then writes them out to
 * the dongle and to a license file. AddKey, DelKey, ClearKey and InitKeyFromFile change the list
 * and the total together. setupLicenseUSB checks the first key and builds a combined key from the
 * channel total and the key count. It must run before either setupLicenseFile overload, because
 * those return false while the combined key is still empty. setupLicenseFile then clears the
 * entries already registered in the file and writes every listed key plus the combined key.
 */
using System;
using System.Collections.Generic;


using CommonLib;
using CommonLib.Control;
using DllLicenseMan.Utility;

namespace DllLicenseMan
{
    public class AddLicense
    {
        /// <summary>
        /// Stays empty until setupLicenseUSB runs with at least one listed key; both
        /// setupLicenseFile overloads refuse to write while it is empty.
        /// </summary>
        private static string m_strLicenseKey = "";

        // 뷰에서 가지고 있을 리스트
        private static List<string> m_listKey = new List<string>();
        /// <summary>
        /// Running channel sum maintained by AddKey, DelKey, ClearKey and InitKeyFromFile; a
        /// special key loaded from file adds nothing to it.
        /// </summary>
        private static int         m_nChannel = 0;
        /// <summary>
        /// Upper bound on the channel total checked in AddKey, not a limit on how many keys the
        /// list holds.
        /// </summary>
        private const int          MAXKEY     = 128;

        public static int Channels
        {
            get { return m_nChannel; }
        }

        // Key를 갖고오기 위한 프로퍼티
        public static List<string> ListKey
        {
            // Hands out the live list, so a caller that changes it directly leaves m_nChannel out
            // of step.
            get { return m_listKey; } 
        }
        
        /// <summary>
        /// USB Login
        /// </summary>
        /// <returns></returns>
        public static bool login()
        {
            return USBLicense.login();
        }        

        /// <summary>
        /// USB logout
        /// </summary>
        public static void logout()
        {
            USBLicense.logout();
        }

        public static int GetMaxKey()
        {
            return MAXKEY;
        }

        public static bool setupLicenseFile()
        {
            if (m_strLicenseKey == "") return false;
            
            // 등록되어 있는 파일에서 키를 읽어서 키를 지운다.
            string strKeyTmp = USBLicense.GetCdkeyFromFile();

            // The key already in the file decides how many entries to clear: one for a special
            // key, or the two digits at positions 1-2 of its info plus one for a full key; any
            // other product type aborts before writing.
            if (strKeyTmp != "")
            {
                int count = 0;
                if (USBLicense.IsSpecialFromFile()) // SpecialKey
                {
                    count = 1;
                }
                else if (USBLicense.GetProductType(strKeyTmp) == "r") // FullKey
                {
                    // For example, info digits "03" give 3 + 1 = 4 clears, which covers the full
                    // key plus the sub keys that InitKeyFromFile reads at depths 2 to 4.
                    count = Convert.ToInt32(KeyGeneration.GetInfo(strKeyTmp).Substring(1,2)) + 1;
                }
                else
                {
                    return false;
                }

                for (int i = 0; i < count; ++i)
                    USBLicense.clearFile();
            }            

            try
            {
                // Any exception raised while writing is reported as false.
                return WriteFileFromListKey();
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 장비보증 라이선스 파일을 만드는 작업
        /// </summary>
        /// <param name="filepath">라이선스파일이 있는곳 경로</param>
        /// <returns></returns>
        public static bool setupLicenseFile(string filepath)
        {
            if (m_strLicenseKey == "") return false;

            // Same steps as the parameterless overload, but the file reads, clears and writes
            // below act on this path.
            USBLicense.initFilepath(filepath);

            // 등록되어 있는 파일에서 키를 읽어서 키를 지운다.
            string strKeyTmp = USBLicense.GetCdkeyFromFile();

            if (strKeyTmp != "")
            {
                int count = 0;
                if (USBLicense.IsSpecialFromFile()) // SpecialKey
                {
                    count = 1;
                }
                else if (USBLicense.GetProductType(strKeyTmp) == "r") // FullKey
                {
                    count = Convert.ToInt32(KeyGeneration.GetInfo(strKeyTmp).Substring(1, 2)) + 1;
                }
                else
                {
                    return false;
                }

                for (int i = 0; i < count; ++i)
                    USBLicense.clearFile();
            }

            try
            {
                return WriteFileFromListKey();
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        
        public static bool setupLicenseUSB()
        {
            try
            {
                // With an empty list nothing is written and the method still returns true.
                if (m_listKey.Count > 0)
                {
                    string strFullkey = m_listKey[0];

                    NVRUtil.OutputDebugString(NVRDebugType.E_TRACE, null,
                                "KEYDBG2 strFullkey length " + strFullkey.Length.ToString());

                    // capi generate 값 Licenece key 정상체크 로직 추가
                    if (USBLicense.IsKeyValid(strFullkey) == false)
                    {
                        return false; 
                    }

                    // Wraps the hex form of the key count between "r" and "z"; with 3 keys this is
                    // "r" + decToHex(3) + "z".
                    string strChannel = "r" + "##z".Replace("##", KeyGeneration.decToHex(m_listKey.Count));
                    
                    m_strLicenseKey = KeyGeneration.makeKey(m_nChannel, strChannel);

                    NVRUtil.OutputDebugString(NVRDebugType.E_TRACE, null,
                        "KEYDBG : " + m_nChannel.ToString() + " : " + strChannel);

                    USBLicense.SetupLicenseUSB(m_strLicenseKey);
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool WriteFileFromListKey()
        {
            bool ret = true;

            // Writes keys from the last one down to index 1, then index 0, then the combined key.
            // Each SetupLicenseFILE call sits left of &&, so every write is tried even after an
            // earlier failure.
            for (int i = m_listKey.Count - 1; i > 0; --i)
            {
                ret = (USBLicense.SetupLicenseFILE(m_listKey[i]) && ret);
            }
            ret = (USBLicense.SetupLicenseFILE(m_listKey[0]) && ret);
            ret = (USBLicense.SetupLicenseFILE(m_strLicenseKey) && ret);
            
            return ret;
        }

        // 파일에서 키를 읽어 들여 Key와 Channel을 초기화 시킨다.
        public static bool InitKeyFromFile()
        {
            string strKeyTmp = USBLicense.GetCdkeyFromFile();

            // An empty file key returns false and leaves the list and total untouched.
            if (strKeyTmp == "") return false;

            m_listKey.Clear();
            m_nChannel = 0;

            // A special key becomes the only list entry and the channel total stays 0; a key of
            // any other non-full type leaves the list empty and still returns true.
            if (USBLicense.IsSpecialFromFile())   // SpecialKey
            {
                m_listKey.Add(strKeyTmp);
            }
            else if (USBLicense.GetProductType(strKeyTmp) == "r")    // FullKey
            {
                string strNumTmp = KeyGeneration.GetInfo(strKeyTmp).Substring(1,2);
                int count = Convert.ToInt32(strNumTmp);
                // Sub keys sit at depths 2 through count+1, so info digits "03" read depths 2, 3
                // and 4.
                for (int i = 2; i <= count + 1; ++i)
                {
                    strKeyTmp = ReadFile(i);
                    m_listKey.Add(strKeyTmp);

                    m_nChannel += USBLicense.GetChannelNoCheck(strKeyTmp);
                }
            }

            return true;
        }

        public static int AddKey( string strKey )
        {
            // The return codes are 1 if the key carries 16 or fewer channels, 3 for a duplicate, 2
            // if the total would pass MAXKEY, and 0 once the key is added. For example, 112 + 32 =
            // 144 > 128 gives 2.
            int remainCh = USBLicense.GetChannelNoCheck(strKey);
            
            if (remainCh <= 16) return 1; //채널 부족
            if (m_listKey.Contains(strKey)) return 3; 
            
            // 채널 초과
            if (m_nChannel + remainCh > MAXKEY) return 2;
            
            m_listKey.Add(strKey);
            m_nChannel += remainCh;
            return 0;
        }

        public static void ClearKey()
        {
            m_listKey.Clear();
            m_nChannel = 0;
        }

        public static int DelKey( string key )
        {
            try
            {
                int itemIndex = m_listKey.IndexOf(key);
                // A missing key (-1) and the first key (0) both return 3, so the first entry
                // cannot be removed through this method.
                if (itemIndex <= 0) return 3;

                return DelKey(itemIndex);
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                NVRUtil.OutputDebugString(NVRDebugType.E_TRACE, null, e.ToString());
                return 3;
            }
        }

        private static int DelKey( int index )
        {
            try
            {
                // Returns 1 for a negative channel count, 2 if the total would drop below zero, 3
                // for an index outside the list, and 0 after removing the key and its channels.
                int remainCh = USBLicense.GetChannelNoCheck(m_listKey[index]);
                if (remainCh < 0) return 1;

                if (m_nChannel - remainCh < 0)  return 2;
                
                m_listKey.RemoveAt(index);

                m_nChannel -= remainCh;
                

                return 0;
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                NVRUtil.OutputDebugString(NVRDebugType.E_TRACE, null, e.ToString());
                return 3;
            }
        }

        /// <summary>
        /// USB에 써져있는 LicenseKey를 string으로 return
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public static string ReadFile(int depth)
        {
            return USBLicense.readFile(depth);
        }

        /// <summary>
        /// USB 메모리에서 문자열 읽음
        /// </summary>
        /// <returns>string</returns>
        public static string ReadMem()
        {
            // Reads 29 characters from offset 0 of the dongle memory.
            return USBLicense.readMem(0, 29, true);
        }

        // USB에 License의 Setup Type(USB)가 입력되어 있는지 확인한다.
        public static bool IsWrited()
        {
            string Info = ReadMem();

            // The method returns false only when characters 26-28 equal the name of the USB setup
            // type; shorter data also counts as written.
            if (Info.Length < 29) return true;

            string str = Info.Substring(26, 3);

            if (str == LicenseInfo.SetupType.USB.ToString()) return false;

            return true;
        }

        public static bool IsSpecial()
        {
            // The list counts as special only when it holds exactly one key and that key is
            // special.
            return ((m_listKey.Count == 1) && (USBLicense.IsSpecial(m_listKey[0])));
        }

        public static int GetSpecialChannel()
        {
            // Returns -1 unless the list holds exactly one key.
            if (m_listKey.Count == 1)
                return USBLicense.GetSpecialChannel(m_listKey[0]);

            return -1;
        }

        public static bool IsAddValid()
        {
            return false;
        }

        public static bool ClearUSB()
        {
            return USBLicense.ClearUsb();
        }

        public static bool CheckFile()
        {
            return false;
        }

        public static string GetModelName()
        {
            try
            {
                // With an empty list, indexing throws and the catch returns "".
                return USBLicense.GetModelName(m_listKey[0]);
            }
            catch
            {
                return "";
            }
        }

        public static string GetModelName(string cdkey)
        {
            return USBLicense.GetModelName(cdkey);
        }
    }
}
