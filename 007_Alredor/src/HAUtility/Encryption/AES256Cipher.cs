/*
 * Converts UTF-8 text to Base64 AES ciphertext (CBC, PKCS7) and back. Both methods build the
 * cipher the same way, with the key string's UTF-8 bytes as key and a new zero-filled 16-byte IV,
 * so Decrypt reverses Encrypt given the same key string, and equal inputs under one key give equal
 * output.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace HAUtility.Encryption
{
    public class AES256Cipher
    {
        public static string Encrypt(string Input, string key)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // The key string must encode to 32 bytes for a 256-bit key; a length AES rejects
            // throws here, outside the try, so the caller gets the exception rather than null.
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = new byte[16];
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            try
            {
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                    {
                        byte[] xXml = Encoding.UTF8.GetBytes(Input);
                        cs.Write(xXml, 0, xXml.Length);
                    }
                    // ToArray follows the CryptoStream's using block because disposing it writes
                    // the final padded block.
                    xBuff = ms.ToArray();
                }
                return Convert.ToBase64String(xBuff);
            }
            catch (Exception)
            {
                // A null Input ends here as a null result.
                return null;
            }
        }

        public static string Decrypt(string Input, string key)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = new byte[16];
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;
            try
            {
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                    {
                        byte[] xXml = Convert.FromBase64String(Input);
                        cs.Write(xXml, 0, xXml.Length);
                    }
                    xBuff = ms.ToArray();
                }
                return Encoding.UTF8.GetString(xBuff);

            }
            catch (Exception)
            {
                // Bad Base64, a wrong key or corrupt padding all end here as null.
                return null;
            }
        }
    }
}
