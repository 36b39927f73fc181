using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CommonLib
{
    /// <summary>
    /// Password encryption of the stored IDs and passwords: AES with the product key and a fresh
    /// IV; the result is the 16-byte IV followed by the cipher text. Stored as Base64 text.
    /// </summary>
    public class StrongPW
    {
        const int IV_LENGTH = 16;

        byte[] SetKey()
        {
            byte[] plainbytes = {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };
            return plainbytes;
        }

        public byte[] EncryptPW(string password)
        {
            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                rijndael.Key = SetKey();
                rijndael.GenerateIV();
                using (MemoryStream mStream = new MemoryStream())
                {
                    mStream.Write(rijndael.IV, 0, IV_LENGTH);
                    using (CryptoStream cStream = new CryptoStream(mStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write))
                    using (StreamWriter sWriter = new StreamWriter(cStream))
                    {
                        sWriter.Write(password ?? "");
                    }
                    return mStream.ToArray();
                }
            }
        }

        /// <summary>
        /// The password EncryptPW made (IV + cipher text).
        /// </summary>
        public string DecryptPW(byte[] encrypted)
        {
            using (RijndaelManaged rijndael = new RijndaelManaged())
            {
                byte[] iv = new byte[IV_LENGTH];
                Array.Copy(encrypted, 0, iv, 0, IV_LENGTH);
                rijndael.Key = SetKey();
                rijndael.IV = iv;
                using (MemoryStream mStream = new MemoryStream(encrypted, IV_LENGTH, encrypted.Length - IV_LENGTH))
                using (CryptoStream cStream = new CryptoStream(mStream, rijndael.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader sReader = new StreamReader(cStream))
                {
                    return sReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// The bytes of a stored (Base64) encrypted password.
        /// </summary>
        public byte[] GetByte(string strStored)
        {
            return Convert.FromBase64String(strStored);
        }
    }
}
