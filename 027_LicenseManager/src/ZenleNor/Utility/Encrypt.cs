/*
 * Decrypts Base64 text with Rijndael, deriving the key and IV from a password through
 * PasswordDeriveBytes and reading the plaintext as UTF-16. The one-argument overload supplies the
 * class's fixed password. RS_USBLicense.readFile applies it twice in a row to the stored license
 * data.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LicenseManager.ZenleNor.Utility
{
    public static class Encrypt
    {

        static readonly string key = "ENCRYPTION_KEY_PLACEHOLDER";

        public static string DecryptString(string InputText)
        {
            return DecryptString(InputText, key);
        }

        /// <summary>
        /// Decrypts a Base64-encoded string using the given key (specified as a plain string). 
        /// The decrypted string is interpreted as Unicode.
        /// </summary> 
        public static string DecryptString(string InputText, string Password)
        {
            // Null characters are stripped first, since callers pass text decoded from fixed-size
            // zero-padded buffers. Input made only of nulls returns the empty string without
            // reaching the cipher.
            InputText = InputText.Replace("\0", "");

            if (InputText == "")
                return InputText;

            RijndaelManaged RijndaelCipher = new RijndaelManaged();
            Byte[] EncryptedData = Convert.FromBase64String(InputText);

            // The salt is the ASCII digits of the password length; for example, a 12-character
            // password gives the bytes of "12". The first 32 derived bytes become the key and the
            // next 16 become the IV.
            Byte[] Salt = Encoding.ASCII.GetBytes(Password.Length.ToString());
            PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(Password, Salt);
            ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

            string DecryptedData = "";

            using (MemoryStream memoryStream = new MemoryStream(EncryptedData))
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Decryptor, CryptoStreamMode.Read))
            {
                // Plaintext is never longer than the ciphertext, so this buffer fits. Only
                // DecryptedCount bytes are decoded.
                Byte[] PlainText = new Byte[EncryptedData.Length];
                int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);
                DecryptedData = Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);
            }

            if (SecretKey != null)
            {
                SecretKey.Dispose();
            }

            if (DecryptedData != null)
                return DecryptedData.Replace("\0", "");
            else
                return DecryptedData;
        }
    }
}
