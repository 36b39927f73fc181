/*
 * Encrypts and decrypts strings with AES in CBC mode and PKCS7 padding, passing ciphertext as
 * Base64. Decrypt only reverses Encrypt when both get the same key string, since the cipher setup
 * in the two methods is identical.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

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
            // The Key setter accepts 16, 24 or 32 bytes and resets KeySize to match; any other
            // UTF-8 length throws here, outside the try, so the caller gets an exception instead
            // of null.
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = new byte[16];

            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;

            try
            {
                using (var ms = new MemoryStream())
                {
                    // Disposing the CryptoStream writes the final padded block, so ToArray must
                    // come after this using closes; a 5-byte input yields 16 bytes and 24 Base64
                    // characters, a 16-byte input 32 bytes and 44 characters.
                    using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                    {
                        byte[] xXml = Encoding.UTF8.GetBytes(Input);
                        cs.Write(xXml, 0, xXml.Length);
                    }
                    xBuff = ms.ToArray();
                }

                return Convert.ToBase64String(xBuff);
            }
            catch (Exception)
            {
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

            // Invalid Base64, or padding that does not check out when the stream closes, ends in
            // the catch and returns null.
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
                return null;
            }
        }
    }
}
