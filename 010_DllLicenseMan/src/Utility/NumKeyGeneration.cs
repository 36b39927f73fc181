/*
 * Builds a numeric key from a dongle ID and can later recover that ID from the key. GetKey pads or
 * trims the ID to 10 characters and frames two copies of it with three check strings. It then
 * rotates the result left once for each digit of strBasicKey, in order. GetHsapID and IsNum undo
 * those rotations in reverse order by rotating by length minus each digit. IsNum then checks the
 * three check strings, and GetHsapID cuts out the first copy of the ID. GetChannel and GetKey log
 * in to the dongle first if no session is open.
 */
using System;
using System.Collections.Generic;

using CommonLib;
using System.Security.Cryptography;
using System.Windows.Forms;
// 숫자키
namespace DllLicenseMan.Utility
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
                if (!USBLicense.IsLoggedIn())
                    USBLicense.login();

                // Reads 35 characters and parses the last three (index 32 on) as the channel
                // count; any failure returns 0.
                string readtemp = USBLicense.readMem(0, 35, false);  
                string str = readtemp.Substring(32);
                return Convert.ToInt32(str);
            }
            catch
            {
                return 0;
            }
        }

        public static string GetKey()
        {
            if (!USBLicense.IsLoggedIn())
                USBLicense.login();

            string strHaspID = USBLicense.GetHASPID();

            return GetKey(strHaspID);
        }

        public static string GetKey(string haspID)
        {
            // "12345" becomes "0000012345"; a longer ID is cut to its first 10 characters.
            if (haspID.Length < 10)
                haspID = haspID.PadLeft(10, '0');

            haspID = haspID.Substring(0, 10);
                        
            // The result is 2 + 10 + 2 + 10 + 2 = 26 characters.
            string wstrCDKeyTemp = numCheck1 + haspID + numCheck2 + haspID + numCheck3;

            for (int i = 0; i < strBasicKey.Length; ++i)
            {
                wstrCDKeyTemp = shuffle(wstrCDKeyTemp, Convert.ToInt32(strBasicKey[i].ToString()));
            }

            return wstrCDKeyTemp;
        }

        public static string GetHsapID(string key)
        {
            string orgKey = key;
            int orgValue = orgKey.Length;
            
            for (int i = strBasicKey.Length - 1; i >= 0; i--)
            {
                // Rotating by length minus n undoes a rotation by n, and walking the digits
                // backwards reverses GetKey's order.
                orgKey = shuffle(orgKey, orgValue - Convert.ToInt32(strBasicKey[i].ToString()));
            }
            
            // Once the rotations are undone, the first copy of the ID follows the 2-character
            // prefix.
            orgKey = orgKey.Substring(2, 10);

            return orgKey;
        }

        public static string shuffle(string key, int value)
        {
            try
            {
                // Rotates left: ("abcdef", 2) gives "cdefab". A value outside 0..length throws,
                // and the catch returns "".
                string wstrTemp = key.Substring(value);
                string wstrTemp2 = key.Remove(value);
                
                return wstrTemp + wstrTemp2;
            }
            catch
            {}

            return "";
        }

        public static bool IsNum(string key)
        {
            try
            {
                string orgKey = key;
                int orgValue = orgKey.Length;
                
                for (int i = strBasicKey.Length - 1; i >= 0; i--)
                {
                    orgKey = shuffle(orgKey, orgValue - Convert.ToInt32(strBasicKey[i].ToString()));
                }
                
                // 복구한 키가 숫자키 admin check를 통과하는가 확인
                if(orgKey.StartsWith(numCheck1) && orgKey.EndsWith(numCheck3) && 
                    orgKey.Substring(orgValue/2 - 1,2).Equals(numCheck2))
                    return true;
            }
            catch{}

            return false;
        }
    }
}
