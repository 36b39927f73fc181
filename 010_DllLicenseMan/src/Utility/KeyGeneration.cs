using System;

namespace DllLicenseMan.Utility
{
    // the licence library's key helpers (027's LicenseManager carries its own version without makeKey)
    public class KeyGeneration
    {
        // key, production-date, feature and type characters, at the places of the reassembled key
        public static String GetInfo(String cdkey)
        {
            try
            {
                if (cdkey.Length < 26) return "";
                int keyIdLength = Convert.ToInt32(cdkey[2]) % 10;
                int checkCodeLength = Convert.ToInt32(cdkey[25]) % 10;
                string cdkey2 = cdkey.Substring(0, 2) + cdkey[2] + cdkey[25]
                    + cdkey.Substring(cdkey.Length - keyIdLength - 1, keyIdLength)
                    + cdkey.Substring(cdkey.Length - keyIdLength - checkCodeLength - 1, checkCodeLength)
                    + cdkey.Substring(3, cdkey.Length - keyIdLength - checkCodeLength - 4);
                return "" + cdkey2[8] + cdkey2[14] + cdkey2[16] + cdkey2[20];
            }
            catch
            {
                return "";
            }
        }

        public static String decToHex(int dec)
        {
            String hex = Convert.ToString(dec, 16);
            return hex.Length == 1 ? "0" + hex : hex;
        }

        // a 30-character key for the channel count with the four info characters where GetInfo reads them
        // ('Z' at 2 and 25: no KeyID/CheckCode double-check parts)
        public static String makeKey(int channel, String info)
        {
            char[] key = ("00Z" + channel.ToString("x3")).PadRight(30, '0').ToCharArray();
            key[25] = 'Z';
            key[7] = info[0]; key[13] = info[1]; key[15] = info[2]; key[19] = info[3];
            return new String(key);
        }
    }
}
