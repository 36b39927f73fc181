using Aladdin.HASP;
using LicenseManager.ZenleNor;
using LicenseManager.ZenleNor.Utility;
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Management;
using System.Xml;
using System.Diagnostics;

using LMLangLib;

namespace LicenseManager
{
    public class RS_USBLicense
    {
        private const int DATALENGTH = 256;
        private const int USBLENGTH = 29;

        private static Hasp Hasp = null;

        private static FeatureOptions haspOptions = FeatureOptions.Default;
        private static HaspFeature haspFeature = HaspFeature.ProgNumDefault;

        private static string Filename { get; set; }

        private static System.Timers.Timer timerCheck = new System.Timers.Timer();
        private static System.Timers.Timer timerWaiter = new System.Timers.Timer();

        public static bool NET_iwareEnd()
        {
            if (timerWaiter != null)
            {
                timerWaiter.Enabled = false;
                timerWaiter.Dispose();
            }

            return true;
        }

        public static void Set_LicenseCheckTimer()
        {
            // 5초마다 HASP 체크
            timerWaiter.BeginInit();
            timerWaiter.Interval = 5000;
            timerWaiter.EndInit();
            timerWaiter.Enabled = true;
        }

        public static void initRSMasterOldFilepath(String FilePath)
        {
          
            Filename = FilePath;
        }

        public static int GetChannelNoCheck(String _cdkey)
        {
            if (_cdkey.Length < 26)
                return -1;

            string tmpCdKey = _cdkey.Substring(0, 26);
            return GetChannel(tmpCdKey);
        }

        public static bool isExistHaspUSB()
        {
            ManagementObjectSearcher MOS = new ManagementObjectSearcher("SELECT * FROM Win32_USBHub");
            foreach (ManagementObject WmiDevice in MOS.Get())
            {
                if (WmiDevice["Name"].ToString().Contains("HASP Key"))
                {
                    // Dongle이 꽂혀 있으면.
                    return true;
                }
            }
            return false;
        }

        public static int GetChannels()
        {
            int intChannel;
            intChannel = NumKeyGeneration.GetChannel();
            return intChannel;
        }

        public static bool login()
        {
            // Dongle이 꽂혀 있지 않으면.
            if (isExistHaspUSB() == false)
                return false;

            if (Hasp != null)
                Hasp.Dispose();

            haspFeature.SetOptions(haspOptions, 0);
            Hasp = new Aladdin.HASP.Hasp(haspFeature);

            if (Hasp != null)
            {
                HaspStatus status = Hasp.Login(SW_VendorCode.CodeToString);
                Debug.WriteLine("[LM] login(), status = : " + status.ToString());

                if (Hasp.IsLoggedIn() == false)
                    return false;

                return true;
            }
            Debug.WriteLine("[LM] login(), Hasp = null");
            return false;
        }

        public static bool IsLoggedIn()
        {
            if (Hasp != null && Hasp.IsLoggedIn())
                return true;
            else
                return false;
        }

        public static void logout()
        {
            if (Hasp == null)
                return;

            Hasp.Logout();
        }

        public static void Dispose()
        {
            if (Hasp == null)
                return;

            Hasp.Logout();
            Hasp.Dispose();
        }

        private static int GetChannel(String _cdkey)
        {
            if (_cdkey.Length == 0)
                return -1;

            string tmp = KeyGeneration.removeInfoKey(_cdkey);

            string strTmp1;
            strTmp1 = tmp[12].ToString() + tmp[18].ToString();

            return KeyGeneration.hexToDec(strTmp1);
        }

        private static string GetCdkeyFromUSB()
        {
            try
            {
                String strRead = readMem(0, USBLENGTH, true).Substring(0, 26);
                return strRead;
            }
            catch
            {
                return "";
            }
        }

        public static string GetHASPID()
        {
            try
            {
                if (login() == false)
                    return "";

                String output = null;
                Hasp.GetSessionInfo(Hasp.KeyInfo, ref output);

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(output);
                XmlNode node = doc.DocumentElement.SelectSingleNode("/hasp_info/keyspec/hasp/haspid");
                return node.InnerText;
            }
            catch
            {
            }
            return "";
        }

        public static string GetCdkeyFromFile()
        {
            string strTmp = readFile();
            if (strTmp != null && (strTmp.Length >= 26))
                return strTmp.Substring(0, 26);
            else
                return "";
        }

        public static void clearFile()
        {
            clearFile(1);
        }

        public static void clearFile(int Depth)
        {

            try
            {
                using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite))
                {
                    const int dataLength = DATALENGTH;
                    fs.SetLength(fs.Length - (dataLength * Depth + Depth));
                    fs.Close();
                }
            }
            catch
            {
            }
        }

        public static string readFile(int Depth)
        {
            string resultString;
            byte[] info = new byte[DATALENGTH];
            try
            {
                using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                {
                    const int dataLength = DATALENGTH;
                    fs.Seek(-dataLength * Depth - (Depth - 1), SeekOrigin.End);
                    fs.Read(info, 0, dataLength);
                    fs.Close();
                }

                resultString = Encoding.UTF8.GetString(info);

                if (resultString != null && resultString.Length > 0)
                    resultString = Encrypt.DecryptString(resultString);

                if (resultString != null && resultString.Length > 0)
                    resultString = Encrypt.DecryptString(resultString);

                return resultString;
            }
            catch
            {
                return "";
            }
        }

        public static int GetPromotionDataLength()
        {
            const int dataLength = DATALENGTH;
            return dataLength;
        }

        public static void readLicenseFile(int Depth, ref byte[] dataByte)
        {
            if (dataByte != null && dataByte.Length == DATALENGTH)
            {
                try
                {
                    using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                    {
                        const int dataLength = DATALENGTH;
                        fs.Seek(-dataLength * Depth - (Depth - 1), SeekOrigin.End);
                        fs.Read(dataByte, 0, dataLength);
                        fs.Close();
                    }
                }
                catch
                {
                    dataByte = null;
                }
            }
        }

        public static string readFile()
        {
            return readFile(1);
        }

        public static string readMem(int offset = 0, int length = 29, bool decrypt = true)
        {
            try
            {
                if (IsLoggedIn())
                    logout();

                login();

#if DEBUG
                Debug.WriteLine("[LM] readMem - (1) hasp login = " + IsLoggedIn().ToString());
#endif

                byte[] buf = new byte[length];

                HaspFile file = Hasp.GetFile(HaspFileId.Main);

                HaspStatus stat = file.Read(buf, offset, buf.Length);

#if DEBUG
                Debug.WriteLine("[LM] readMem - (2) file read status = " + stat.ToString());
#endif

                if (stat == HaspStatus.StatusOk)
                {
                    if (decrypt)
                        stat = Hasp.Decrypt(buf);

                    string ret = System.Text.Encoding.Default.GetString(buf);
                    return ret;
                }
                else
                    return "";
            }
            catch
            {
#if DEBUG
                Debug.WriteLine("[LM] readMem - catch return =\"\"");
#endif
                return "";
            }
        }

        public static int MemSize()
        {
            int size = 0;
            HaspFile file = Hasp.GetFile(HaspFileId.Main);

            file.FileSize(ref size);

            return size;
        }
        
        public static bool writeMem(string data, bool encrypt = true)
        {
            try
            {
                byte[] buf = Encoding.Default.GetBytes(data);
                HaspFile file = Hasp.GetFile(HaspFileId.Main);

                if (encrypt)
                    Hasp.Encrypt(buf);

                HaspStatus stat = file.Write(buf, 0, buf.Length);

                return (stat == HaspStatus.StatusOk) ? true : false;
            }
            catch
            {
                return false;
            }
        }

        private static bool messageBox(String message, bool useAskOkCancel)
        {
            if (useAskOkCancel)
            {
                DialogResult dr = MessageBox.Show(message, "Recording Server", MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                if (dr == DialogResult.Cancel)
                    return false;
            }
            else
                MessageBox.Show(message);
            return true;
        }

        public static bool IsSpecial(string cdkey)
        {
            if (cdkey == "")
                return false;

            string info = KeyGeneration.GetInfo(cdkey).Substring(1, 3);

            if (info[0] != "S##"[0])
                return false;

            return true;
        }

        public static bool IsSpecialFromFile()
        {
            bool retVal = false;
            try
            {
                string readBuf = readFile(1);
                if (readBuf != null && readBuf.Length > 0)
                    retVal = IsSpecial(readBuf);

            }
            catch
            {
                return false;
            }

            return retVal;
        }

        public static bool IsNum()
        {
            string buf = readMem(0, 32, false);
#if DEBUG
            Debug.WriteLine("[LM] IsNum(), readMem = : " + buf.ToString());
#endif
            byte[] buf2 = Encoding.UTF8.GetBytes(buf);

#if DEBUG
            Debug.WriteLine("[LM] IsNum(), length of buf = " + buf2.Length);
#endif

            if (buf2.Length >= USBLENGTH)
            {

                int start = buf2.Length - 3;

                string res = Encoding.UTF8.GetString(buf2, start, buf2.Length - start);

                if (res == "NUM")
                    return true;
                else
                    return false;
            }
#if DEBUG
            Debug.WriteLine("[LM] IsNum(), buf.Length < 29 ");
#endif
            return false;
        }

        /// <summary>
        /// Check whether this USB-key is for VM-Manager or not
        /// </summary>
        /// <returns></returns>
        public static bool IsVMKey()
        {
            string buf = readMem(0, 32, false);
            byte[] buf2 = Encoding.UTF8.GetBytes(buf);

            if (buf2.Length >= USBLENGTH)
            {
                int start = buf2.Length - 3;

                string res = Encoding.UTF8.GetString(buf2, start, buf2.Length - start);

                if (res == "SVM")
                    return true;
                else
                    return false;
            }

            return false;
        }

        public static string GetModelName(String cdkey)
        {
            try
            {
                if (IsSpecial(cdkey) == true)
                {
                    string Key_17to18 = KeyGeneration.GetInfo(cdkey).Substring(2, 2);

                    switch (Key_17to18)
                    {
                        case "01":
                            return ModelName.Special01;
                        case "02":
                            return ModelName.Special02;
                        case "03":
                            return ModelName.Special03;
                        case "04":
                            return ModelName.Special04;
                        case "05":
                            return ModelName.Special05;
                        case "06":
                            return ModelName.Special06;
                        case "07":
                            return ModelName.Special07;
                        default:
                            return "";
                    }
                }
                else
                {
                    int iChannel = GetChannelNoCheck(cdkey);
                    if (iChannel == 128)
                        return ModelName.Normal_MS30;
                    else if (iChannel == 72)
                        return ModelName.Normal_MS20;
                    else if (iChannel == 36)
                        return ModelName.Normal_MS10;
                    else
                        return ModelName.Normal_MS00;
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// check Usb valid
        /// </summary>
        public static bool IsUsbValid()
        {
            try
            {
                String output = "";
                Hasp.GetSessionInfo(Hasp.KeyInfo, ref output);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// check Key valid
        /// </summary>
        public static bool IsKeyValid(String _cdkey)
        {
            try
            {
                
                String cdkey = NumKeyGeneration.GetKey();
                bool retVal;
                retVal = _cdkey.Equals(cdkey);
                return retVal;
            }
            catch
            {
                return false;
            }

        }
    }
}
