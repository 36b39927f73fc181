/*
 * Encrypts and decrypts strings with AES and carries the ciphertext as Base64 text. The key and IV
 * are the UTF-8 bytes of two constants. The public methods build the key, IV and Base64, and the
 * private helpers run the stream transforms. Null or empty input gives empty output, and
 * decryption turns any failure into "".
 */
using System;
using System.Linq;
using System.Text;

using System.IO;
using System.Security.Cryptography;

namespace MSLib.Utility
{
    public static class Encrypt
    {
        const string strKey = "PLACEHOLDER_KEY_0123456789ABCDEF";
        const string strIV = "PLACEHOLDER_IV__";

        /// <summary>
        /// There is no try block here, so a bad key or IV length throws to the caller. Null or
        /// empty text gives zero bytes, and Base64 of zero bytes is "".
        /// </summary>
        public static string EncryptString(string InputText)
        {
            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = Encoding.UTF8.GetBytes(strKey);
                aesAlg.IV = Encoding.UTF8.GetBytes(strIV);

                return Convert.ToBase64String (EncryptStringToBytes_Aes(InputText, aesAlg.Key, aesAlg.IV));
            }
        }

        /// <summary>
        /// Invalid Base64, a wrong key or IV, and bad padding all end up in the catch and return
        /// "". So an empty result looks the same as a string that decrypted to empty text.
        /// </summary>
        public static string DecryptString(string InputText)
        {
            using (AesManaged aesAlg = new AesManaged())
            {
                try
                {
                    aesAlg.Key = Encoding.UTF8.GetBytes(strKey);
                    aesAlg.IV = Encoding.UTF8.GetBytes(strIV);

                    byte[] data = Convert.FromBase64String(InputText);

                    return DecryptStringFromBytes_Aes(data, aesAlg.Key, aesAlg.IV);

                }
                catch (Exception)
                {
                    return "";
                }
            }
        }


        /// <summary>
        /// Builds its own AesManaged instance, because the one in EncryptString only serves to
        /// convert the key and IV. The guards return an empty array instead of throwing.
        /// </summary>
        static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            if (plainText == null || plainText.Length <= 0)
                return new byte[0];

            if (Key == null || Key.Length <= 0)
                return new byte[0];

            if (IV == null || IV.Length <= 0)
                return new byte[0];

            byte[] encrypted;

            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream memStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write))
                    {
                        // StreamWriter writes UTF-8 without a byte order mark, and the
                        // StreamReader used for decryption reads UTF-8 by default, so the text
                        // comes back the same.
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(plainText);
                        }

                        // Runs only after the writer has been disposed. Disposing the writer also
                        // closes the CryptoStream, which writes the final padded block. Reading
                        // the array before that would lose the last block. MemoryStream.ToArray
                        // still works after the stream is closed.
                        encrypted = memStream.ToArray();
                    }
                }
            }

            return encrypted;
        }

        static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            if (cipherText == null || cipherText.Length <= 0)
                return "";

            if (Key == null || Key.Length <= 0)
                return "";

            if (IV == null || IV.Length <= 0)
                return "";


            string plaintext = null;

            // Create a decrytor to perform the stream transform.
            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // A wrong key or corrupt data usually fails here with a padding error, which
                // becomes "".
                try
                {
                    using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return "";
                }
            }

            // Removes every NUL character from the text, wherever it appears. For example,
            // "ab\0\0" becomes "ab".
            if (plaintext != null)
                return plaintext.Replace("\0", "");

            return plaintext;
        }
    }
}
