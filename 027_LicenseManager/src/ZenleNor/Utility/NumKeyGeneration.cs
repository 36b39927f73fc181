/*
 * Builds a key string from the dongle's HASP ID and reads a channel count from dongle memory, both
 * through RS_USBLicense, which it logs in on demand. GetKey wraps the ID between three check
 * codes, then rotates the result once for each digit of a fixed key string.
 */
using LicenseManager;
using System;
using System.Collections.Generic;

namespace LicenseManager.ZenleNor.Utility
{
    public class NumKeyGeneration
    {
        private static string strBasicKey = "46537271657212";            
        
        private static string numCheck1 = "88";
        private static string numCheck2 = "09";
        private static string numCheck3 = "08";     

        public static int GetChannel()
        {
            try
            {
                if (RS_USBLicense.IsLoggedIn() == false)
                    RS_USBLicense.login();

                // Reads 35 unencrypted bytes from offset 0 and parses the characters from index 32
                // onward. A short read, non-numeric text or any other exception yields 0.
                string strTmp = RS_USBLicense.readMem(0, 35,false).Substring(32);
                return Convert.ToInt32(strTmp);
            }
            catch
            {
                return 0;
            }
        }

        public static string GetKey()
        {
            if (RS_USBLicense.IsLoggedIn() == false)
                RS_USBLicense.login();

            string strHASP = RS_USBLicense.GetHASPID();
            return GetKey(strHASP);
        }

        public static string GetKey(string haspID)
        {
            // Shorter IDs are left-padded with '0' and longer ones are cut to ten characters. The
            // joined string is therefore always 26 characters long: 2+10+2+10+2.
            if (haspID.Length < 10) 
                haspID = haspID.PadLeft(10, '0');

            haspID = haspID.Substring(0, 10);

            // 체크코드를 합포
            string keywithCheck = numCheck1 + haspID + numCheck2 + haspID + numCheck3;

            for (int i = 0; i < strBasicKey.Length; i++)
            {
                keywithCheck = shuffle(keywithCheck, Convert.ToInt32(strBasicKey[i].ToString()));
            }
            return keywithCheck;
        }

        /// <summary>
        /// Rotates left by value; for example, shuffle("ABCDEF", 2) gives "CDEFAB". A value equal
        /// to the length returns the string unchanged, and a larger value throws inside Substring,
        /// so the method returns "".
        /// </summary>
        public static string shuffle(string key, int value)
        {
            try
            {
                string str1 = key.Substring(value);
                string str2 = key.Remove(value);
                return str1 + str2;
            }
            catch { }
            return "";
        }
    }
}
