using System;
using System.Collections.Generic;
using System.Management;

namespace LicenseManager.ZenleNor.Utility
{
    public class KeyGeneration
    {

        /// <summary>
        /// Rearranges a serial key into its logical order and drops the four info characters that
        /// GetInfo reads. Returns an empty string on any failure, including keys too short to
        /// index.
        /// </summary>
        public static String removeInfoKey(String cdkey)
        {
            int keyIdLength, checkCodeLength, extraLength;
            String header, keyIdInfo, keyIdCheck, checkCodeInfo, checkCodeCheck, importKey, result, cdkey2;

            try
            {
                // The character's code point, not its digit value, is taken mod 10. For example,
                // '7' is 55, giving a length of 5.
                keyIdLength = Convert.ToInt32(cdkey[2]) % 10;              //	Get info length, split KeyID
                checkCodeLength = Convert.ToInt32(cdkey[25]) % 10;             //	Get info length, split CheckCode
                // The 4 covers the two-character header, the KeyID info character and the final
                // character. For a 30-character key with lengths 5 and 3, that is 12, leaving an
                // 18-character importKey taken from indices 3 to 20.
                extraLength = keyIdLength + checkCodeLength + 4;                 //	The length of useless key

                //	Split  key
                header = cdkey.Substring(0, 2);               //	Random header
                keyIdInfo = Convert.ToString(cdkey[2]);              //	KeyID infomation	
                keyIdCheck = cdkey.Substring(cdkey.Length - keyIdLength - 1, keyIdLength);  //	KeyID double-check
                checkCodeInfo = Convert.ToString(cdkey[25]);             //	CheckCode infomation
                checkCodeCheck = cdkey.Substring(cdkey.Length - keyIdLength - checkCodeLength - 1, checkCodeLength);   //	CheckCode double-check
                importKey = cdkey.Substring(3, cdkey.Length - extraLength);            //	Import key
                // The reassembled key keeps the input length: 2 + 1 + 1 + 5 + 3 + 18 = 30 in the
                // example above.
                cdkey2 = header + keyIdInfo + checkCodeInfo + keyIdCheck + checkCodeCheck + importKey;

                //	Remove double-check infomation
                cdkey2 = cdkey2.Remove(20, 1);
                // Removals run from the highest index down so each earlier Remove does not shift
                // the positions still to be removed.
                cdkey2 = cdkey2.Remove(16, 1);
                cdkey2 = cdkey2.Remove(14, 1);
                cdkey2 = cdkey2.Remove(8, 1);

                result = cdkey2;
                return result;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the key, date, feature and type characters at the same indices of the
        /// reassembled key that removeInfoKey strips.
        /// </summary>
        public static String GetInfo(String cdkey)
        {
            int keyIdLength, checkCodeLength, extraLength;
            String header, keyIdInfo, keyIdCheck, checkCodeInfo, checkCodeCheck, importKey, cdkey2, info, result;

            try
            {
                // Index 25 is read below, so anything shorter has no CheckCode length character.
                if (cdkey.Length < 26)
                {
                    return "";
                }
                keyIdLength = Convert.ToInt32(cdkey[2]) % 10;              //Получить значение длины информации, сначала разделить KeyID
                checkCodeLength = Convert.ToInt32(cdkey[25]) % 10;             //Получить значение длины информации, затем разделить CheckCode
                extraLength = keyIdLength + checkCodeLength + 4;                 //Длина бесполезного ключа

                //Ключ разделения
                header = cdkey.Substring(0, 2);               //Случайный заголовок
                keyIdInfo = Convert.ToString(cdkey[2]);              //Информация о KeyID                 
                keyIdCheck = cdkey.Substring(cdkey.Length - keyIdLength - 1, keyIdLength);  //KeyID Двойная проверка
                checkCodeInfo = Convert.ToString(cdkey[25]);             //Информация с кодом проверки
                checkCodeCheck = cdkey.Substring(cdkey.Length - keyIdLength - checkCodeLength - 1, checkCodeLength);   //CheckCode Двойная проверка
                importKey = cdkey.Substring(3, cdkey.Length - extraLength);            //Импорт ключа
                cdkey2 = header + keyIdInfo + checkCodeInfo + keyIdCheck + checkCodeCheck + importKey;

                info = "";
                info += cdkey2[8];                              //Информация о ключе
                info += cdkey2[14];                             //Информация о дате производства
                info += cdkey2[16];                             //Информация о функции
                info += cdkey2[20];                             //Информация типа

                result = info;
                return result;
            }
            catch
            {
                return "";
            }
        }


        // Десятичный преобразование шестнадцатеричный
        public static String decToHex(int dec)
        {
            try
            {
                String hex = Convert.ToString(dec, 16);
                // Pads to at least two digits: 10 gives "0a". Negative input yields eight-digit
                // two's-complement text.
                return hex.Length == 1 ? "0" + hex : hex;
            }
            catch
            {

            }

            return "";
        }

        // Шестнадцатеричный преобразование в десятичный
        public static int hexToDec(String hex)
        {
            try
            {
                return Convert.ToInt32(hex, 16);
            }
            catch
            {
            }
            // Returned when the text is not valid hexadecimal or does not fit in 32 bits.
            return -1;
        }

    }
}
